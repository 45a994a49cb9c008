/*
 * Binds a Java exception class that extends PPCompException, pointing class_ref and both Threshold
 * members at its own Java class. Its parameterless constructor creates the matching Java object.
 */
using System;
using Android.Runtime;
using static Android.Runtime.JNIEnv;

namespace BR.Com.Gertec.Ppcomp.Exceptions
{
	[global::Android.Runtime.RegisterAttribute("br/com/gertec/ppcomp/exceptions/PPCompVCInvCurrException", DoNotGenerateAcw = true)]
	public class PPCompVCInvCurrException : global::BR.Com.Gertec.Ppcomp.Exceptions.PPCompException
	{
		internal static new IntPtr java_class_handle;

		internal static new IntPtr class_ref
		{
			get
			{
				return FindClass("br/com/gertec/ppcomp/exceptions/PPCompVCInvCurrException", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass => class_ref;

		protected override Type ThresholdType => typeof(PPCompVCInvCurrException);

		protected PPCompVCInvCurrException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='br.com.gertec.ppcomp.exceptions']/class[@name='PPCompVCInvCurrException']/constructor[@name='PPCompVCInvCurrException' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe PPCompVCInvCurrException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Java object that is already bound means no new one is created.
			if (Handle != IntPtr.Zero)
				return;

				// A managed subclass creates an instance of its own Java peer type. It passes no
				// arguments, so nothing needs to be kept alive.
				if (GetType () != typeof (PPCompVCInvCurrException)) {
					SetHandle (
							StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
					FinishCreateInstance (Handle, "()V");
					return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
			FinishCreateInstance (Handle, class_ref, id_ctor);
		}

	}
}

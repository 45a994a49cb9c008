/*
 * Exposes a Java object handle through the IPPCompConstants interface and declares no members
 * beyond type checking and class-reference bookkeeping.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace BR.Com.Gertec.Ppcomp {
	[global::Android.Runtime.Register ("br/com/gertec/ppcomp/IPPCompConstants", DoNotGenerateAcw=true)]
	internal class IPPCompConstantsInvoker : global::Java.Lang.Object, global::BR.Com.Gertec.Ppcomp.IPPCompConstants {

		static IntPtr java_class_ref = JNIEnv.FindClass ("br/com/gertec/ppcomp/IPPCompConstants");

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IPPCompConstantsInvoker); }
		}

		IntPtr class_ref;

		/// <summary>
		/// Asks the runtime for the managed peer of the handle, with transfer saying whether
		/// ownership of the JNI reference passes to the result; the trailing ! only suppresses the
		/// nullable warning.
		/// </summary>
		public static IPPCompConstants GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Ppcomp.IPPCompConstants> (handle, transfer)!;
		}

		/// <summary>
		/// Throws InvalidCastException naming both the actual Java class and the expected one when
		/// the handle is not an instance; otherwise returns the handle unchanged so it can feed the
		/// base constructor.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "br.com.gertec.ppcomp.IPPCompConstants"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

	
		public IPPCompConstantsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}
	}
}

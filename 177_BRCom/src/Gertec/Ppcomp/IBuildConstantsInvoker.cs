/*
 * Wraps a Java object handle as the IBuildConstants interface. The Java class reference is looked
 * up once, when the type initialises. It is used only to check, before the base constructor runs,
 * that the handle really is an instance of that class. The constructor then holds a global
 * reference to the object's own class, which ThresholdClass reports and Dispose releases.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace BR.Com.Gertec.Ppcomp {
	[global::Android.Runtime.Register ("br/com/gertec/ppcomp/BuildConstants", DoNotGenerateAcw=true)]
	internal class IBuildConstantsInvoker : global::Java.Lang.Object, global::BR.Com.Gertec.Ppcomp.IBuildConstants {

		static IntPtr java_class_ref = JNIEnv.FindClass ("br/com/gertec/ppcomp/BuildConstants");

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IBuildConstantsInvoker); }
		}

		IntPtr class_ref;

		public static IBuildConstants GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Ppcomp.IBuildConstants> (handle, transfer)!;
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "br.com.gertec.ppcomp.BuildConstants"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing after release keeps a second Dispose from deleting the same global reference
			// twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

	
		public IBuildConstantsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}
	}
}

/*
 * Adapts a Java handle to the IPPCompDSPCallbacks interface, adding no callable members, only type
 * checking and class-reference bookkeeping.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace BR.Com.Gertec.Ppcomp {
	[global::Android.Runtime.Register ("br/com/gertec/ppcomp/IPPCompDSPCallbacks", DoNotGenerateAcw=true)]
	internal class IPPCompDSPCallbacksInvoker : global::Java.Lang.Object, global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks {

		static IntPtr java_class_ref = JNIEnv.FindClass ("br/com/gertec/ppcomp/IPPCompDSPCallbacks");

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IPPCompDSPCallbacksInvoker); }
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class, set by the constructor and
		/// reported as ThresholdClass; it is IntPtr.Zero once disposed.
		/// </summary>
		IntPtr class_ref;

		public static IPPCompDSPCallbacks GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks> (handle, transfer)!;
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "br.com.gertec.ppcomp.IPPCompDSPCallbacks"));
			return handle;
		}

		/// <summary>
		/// Releases this wrapper's class reference before passing control to the base disposal.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

	
		/// <summary>
		/// Order matters: the object class arrives as a local reference, is copied to a global one
		/// that outlives the current JNI frame, and only then is the local one deleted.
		/// </summary>
		public IPPCompDSPCallbacksInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}
	}
}

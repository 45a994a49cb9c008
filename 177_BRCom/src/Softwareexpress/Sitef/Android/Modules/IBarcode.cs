/*
 * Lets .NET code use a Java object that implements the IBarcode interface, and lets Java call a
 * managed implementation of it. IBarcodeInvoker checks a Java handle's class, wraps it, and
 * forwards BarcodeType and Validate(string) over JNI. It looks up each Java method id on first use
 * and caches it per wrapper. The static n_ methods work in the other direction: Java reaches them
 * through delegates built by the Get...Handler methods named in the interface's Register
 * attributes, and they forward to the managed IBarcode found for the Java object.
 */
using System;
using System.Text;
using Android.Runtime;

namespace BR.Com.Softwareexpress.Sitef.Android.Modules
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/interface[@name='IBarcode']"
    [Register ("br/com/softwareexpress/sitef/android/modules/IBarcode", "", "BR.Com.Softwareexpress.Sitef.Android.Modules.IBarcodeInvoker")]
    public partial interface IBarcode : IJavaObject {
    
    	// This is type with default lifetime (Local on Android)
    	// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/interface[@name='IBarcode']/method[@name='getBarcodeType' and count(parameter)=0]"
    	[Register ("getBarcodeType", "()I", "GetGetBarcodeTypeHandler:BR.Com.Softwareexpress.Sitef.Android.Modules.IBarcodeInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
    	int BarcodeType { get; }
    	
    	// This is type with default lifetime (Local on Android)
    	// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/interface[@name='IBarcode']/method[@name='validate' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
    	[Register ("validate", "(Ljava/lang/String;)I", "GetValidate_Ljava_lang_String_Handler:BR.Com.Softwareexpress.Sitef.Android.Modules.IBarcodeInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
    	int Validate (string p0);
    }

    [global::Android.Runtime.Register ("br/com/softwareexpress/sitef/android/modules/IBarcode", DoNotGenerateAcw=true)]
    internal class IBarcodeInvoker : global::Java.Lang.Object, IBarcode {

        /// <summary>
        /// Resolved once when the type initializes and used only by the instance check in
        /// Validate(IntPtr), never for method lookups.
        /// </summary>
        static IntPtr java_class_ref = JNIEnv.FindClass ("br/com/softwareexpress/sitef/android/modules/IBarcode");

        /// <summary>
        /// Global reference to the wrapped object's own runtime class, which may be any class
        /// implementing the interface; the per-instance method ids below are looked up against it.
        /// </summary>
        IntPtr class_ref;

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (IBarcodeInvoker); }
        }

        public static IBarcode GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IBarcode> (handle, transfer);
        }

        /// <summary>
        /// Runs as the base constructor's argument, so a handle whose object does not implement
        /// IBarcode throws InvalidCastException before the wrapper binds to it. It overloads by
        /// parameter type with the instance Validate(string), which is the bound Java method.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "br.com.softwareexpress.sitef.android.modules.IBarcode"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // Deletes the global class reference and zeroes the field, so a second Dispose does
            // not try to delete it again.
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public IBarcodeInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // The local reference from GetObjectClass would not outlive the current JNI frame, so
            // it is promoted to a global reference and the local one is freed at once.
            IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
            class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        static Delegate cb_getBarcodeType;
#pragma warning disable 0169
        static Delegate GetGetBarcodeTypeHandler ()
        {
            if (cb_getBarcodeType == null)
                cb_getBarcodeType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetBarcodeType);
            return cb_getBarcodeType;
        }

        static int n_GetBarcodeType (IntPtr jnienv, IntPtr native__this)
        {
            global::BR.Com.Softwareexpress.Sitef.Android.Modules.IBarcode __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.Modules.IBarcode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.BarcodeType;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached per instance rather than statically, because class_ref is each object's runtime
        /// class and can differ between wrappers.
        /// </summary>
        IntPtr id_getBarcodeType;
        public int BarcodeType {
            get {
                if (id_getBarcodeType == IntPtr.Zero)
                    id_getBarcodeType = JNIEnv.GetMethodID (class_ref, "getBarcodeType", "()I");
                return JNIEnv.CallIntMethod (Handle, id_getBarcodeType);
            }
        }

        static Delegate cb_validate_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetValidate_Ljava_lang_String_Handler ()
        {
            if (cb_validate_Ljava_lang_String_ == null)
                cb_validate_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_Validate_Ljava_lang_String_);
            return cb_validate_Ljava_lang_String_;
        }

        static int n_Validate_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::BR.Com.Softwareexpress.Sitef.Android.Modules.IBarcode __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.Modules.IBarcode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Copies the Java string into a .NET string; DoNotTransfer leaves the caller's
            // reference with the caller.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            int __ret = __this.Validate (p0);
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_validate_Ljava_lang_String_;
        public unsafe int Validate (string p0)
        {
            if (id_validate_Ljava_lang_String_ == IntPtr.Zero)
                id_validate_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "validate", "(Ljava/lang/String;)I");
            // The Java string is a local reference created here and deleted once CallIntMethod
            // returns.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            int __ret = JNIEnv.CallIntMethod (Handle, id_validate_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
            return __ret;
        }
    }
}

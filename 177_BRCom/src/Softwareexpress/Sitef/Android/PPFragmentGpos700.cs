/*
 * Binds the Java class PPFragmentGpos700, a PPFragment subclass that implements
 * IPPCompDSPCallbacks, so .NET code can call and override Clear, MenuShow, MenuStart and Text.
 * Each method has two paths. The public method caches its Java method id, converts its arguments
 * to JNI values and calls Java. The static n_ method, reached through the delegate its
 * Get...Handler builds, lets Java call back into a managed override. Calls are virtual when the
 * object is exactly this type and nonvirtual against ThresholdClass otherwise. InterfaceConsts
 * mirrors the callback interface's int fields.
 */
using System;
using Android.Runtime;
using Java.Util.Concurrent.Atomic;
using Java.Interop;

namespace BR.Com.Softwareexpress.Sitef.Android
{
    // Metadata.xml XPath class reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']"
    [global::Android.Runtime.Register("br/com/softwareexpress/sitef/android/PPFragmentGpos700", DoNotGenerateAcw = true)]
    public class PPFragmentGpos700 : global::BR.Com.Softwareexpress.Sitef.Android.PPFragment, global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks
    {
        /// <summary>
        /// Hides the base class's field of the same name, giving this class its own cache of the
        /// Java class handle, which class_ref fills on first use.
        /// </summary>
        internal static new IntPtr java_class_handle;
        internal static new IntPtr class_ref {
            get {
                // FindClass with a ref argument looks the class up only while java_class_handle is
                // zero, then keeps returning the stored handle.
                return JNIEnv.FindClass("br/com/softwareexpress/sitef/android/PPFragmentGpos700", ref java_class_handle);
            }
        }

        /// <summary>
        /// The Java class whose own method bodies the nonvirtual calls below invoke when the object
        /// is a managed subclass.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// Compared with GetType() in every bound method: when they are equal the object is exactly
        /// this type, and a plain virtual Java call is made.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return typeof (PPFragmentGpos700); }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java object; transfer says whether the wrapper
        /// takes over the given reference.
        /// </summary>
        protected PPFragmentGpos700 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/constructor[@name='PPFragmentGpos700' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public PPFragmentGpos700 () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means the managed peer is already bound to a Java object, for
            // example one created from Java, so no second Java instance is made.
            if (Handle != IntPtr.Zero)
                return;

            // A managed subclass needs the Java wrapper class for that subclass, not
            // PPFragmentGpos700 itself, so that Java virtual calls reach the managed overrides;
            // the runtime type and the ()V signature are passed instead of a cached method id.
            if (GetType () != typeof (PPFragmentGpos700)) {
                SetHandle (
                        JNIEnv.StartCreateInstance (GetType (), "()V"),
                        JniHandleOwnership.TransferLocalRef);
                // Construction is split so that SetHandle registers the peer before the Java
                // constructor runs, letting callbacks made during construction find the managed
                // object.
                JNIEnv.FinishCreateInstance (Handle, "()V");
                return;
            }

            // Looked up once and kept in the static id_ctor; only this exact-type path reads it.
            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
            // TransferLocalRef hands the new local reference to the wrapper, which takes over its
            // lifetime.
            SetHandle (
                    JNIEnv.StartCreateInstance (class_ref, id_ctor),
                    JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
        }

        /// <summary>
        /// One marshaling delegate per bound method, created on first request and reused for every
        /// later registration.
        /// </summary>
        static Delegate cb_Clear;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute on Clear, which is how the runtime finds it when
        /// registering native methods for a managed subclass.
        /// </summary>
        static Delegate GetClearHandler ()
        {
            if (cb_Clear == null)
                cb_Clear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Clear);
            return cb_Clear;
        }

        /// <summary>
        /// Entry point when Java calls Clear on an object with a managed peer; the peer is looked
        /// up with DoNotTransfer because the JNI reference belongs to the caller.
        /// </summary>
        static void n_Clear (IntPtr jnienv, IntPtr native__this)
        {
            // The managed call is virtual, so a subclass override of Clear runs here.
            global::BR.Com.Softwareexpress.Sitef.Android.PPFragmentGpos700 __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragmentGpos700> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Clear ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Static because a method id belongs to the class, so one lookup serves every instance.
        /// </summary>
        static IntPtr id_Clear;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/method[@name='Clear' and count(parameter)=0]"
        [global::Android.Runtime.Register ("Clear", "()V", "GetClearHandler")]
        public virtual void Clear ()
        {
            if (id_Clear == IntPtr.Zero)
                id_Clear = JNIEnv.GetMethodID (class_ref, "Clear", "()V");

            // For a subclass, the id is looked up against ThresholdClass on each call and invoked
            // nonvirtually, which runs this class's Java body. A virtual call would reach the
            // subclass's Java wrapper and come back into the managed override, so an override that
            // calls base.Clear would recurse without end.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod (Handle, id_Clear);
            else
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "Clear", "()V"));
        }

        static Delegate cb_MenuShow_JLjava_util_List_I;
#pragma warning disable 0169
        static Delegate GetMenuShow_JLjava_util_List_IHandler ()
        {
            if (cb_MenuShow_JLjava_util_List_I == null)
                cb_MenuShow_JLjava_util_List_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLI_I) n_MenuShow_JLjava_util_List_I);
            return cb_MenuShow_JLjava_util_List_I;
        }

        /// <summary>
        /// p0 arrives as a Java long and passes through unchanged; the int the managed MenuShow
        /// returns goes straight back to Java.
        /// </summary>
        static int n_MenuShow_JLjava_util_List_I (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2)
        {
            global::BR.Com.Softwareexpress.Sitef.Android.PPFragmentGpos700 __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragmentGpos700> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Turns the java.util.List handle into an IList<string>, leaving the caller's
            // reference with the caller.
            global::System.Collections.Generic.IList<string> p1 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
            int __ret = __this.MenuShow (p0, p1, p2);
            return __ret;
        }
#pragma warning restore 0169

        static IntPtr id_MenuShow_JLjava_util_List_I;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/method[@name='MenuShow' and count(parameter)=3 and parameter[1][@type='long'] and parameter[2][@type='java.util.List'] and parameter[3][@type='int']]"
        [global::Android.Runtime.Register ("MenuShow", "(JLjava/util/List;I)I", "GetMenuShow_JLjava_util_List_IHandler")]
        public virtual unsafe int MenuShow (long p0, global::System.Collections.Generic.IList<string>? p1, int p2)
        {
            if (id_MenuShow_JLjava_util_List_I == IntPtr.Zero)
                id_MenuShow_JLjava_util_List_I = JNIEnv.GetMethodID (class_ref, "MenuShow", "(JLjava/util/List;I)I");
            // Makes a local JNI reference for the list, which the finally block deletes after the
            // call.
            IntPtr native_p1 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p1);
            // The try/finally deletes the local reference even when the call throws.
            try {
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (native_p1);
                __args [2] = new JValue (p2);
                int __ret;
                if (GetType () == ThresholdType)
                    __ret = JNIEnv.CallIntMethod (Handle, id_MenuShow_JLjava_util_List_I, __args);
                else
                    __ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "MenuShow", "(JLjava/util/List;I)I"), __args);
                return __ret;
            } finally {
                // Keeps the managed list reachable until the Java call has finished using the
                // reference made from it.
                global::System.GC.KeepAlive (p1);
                JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        static Delegate cb_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_;
#pragma warning disable 0169
        /// <summary>
        /// Named by the Register attribute on MenuStart; the delegate is built on first request and
        /// reused.
        /// </summary>
        static Delegate GetMenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_Handler ()
        {
            if (cb_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_ == null)
                cb_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_I) n_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_);
            return cb_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_;
        }

        /// <summary>
        /// The AtomicLong wrapper refers to the same Java object the caller passed, so a value the
        /// managed override stores into it is visible to the Java caller after return.
        /// </summary>
        static int n_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::BR.Com.Softwareexpress.Sitef.Android.PPFragmentGpos700 __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragmentGpos700> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // GetString copies the Java string into a .NET string; both p0 and p1 may be null.
            string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            global::Java.Util.Concurrent.Atomic.AtomicLong? p1 = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.Atomic.AtomicLong> (native_p1, JniHandleOwnership.DoNotTransfer);
            int __ret = __this.MenuStart (p0, p1);
            return __ret;
        }
#pragma warning restore 0169

        static IntPtr id_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/method[@name='MenuStart' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.concurrent.atomic.AtomicLong']]"
        [global::Android.Runtime.Register ("MenuStart", "(Ljava/lang/String;Ljava/util/concurrent/atomic/AtomicLong;)I", "GetMenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_Handler")]
        public virtual unsafe int MenuStart (string? p0, global::Java.Util.Concurrent.Atomic.AtomicLong? p1)
        {
            if (id_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_ == IntPtr.Zero)
                id_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_ = JNIEnv.GetMethodID (class_ref, "MenuStart", "(Ljava/lang/String;Ljava/util/concurrent/atomic/AtomicLong;)I");
            // NewString makes a local reference for p0, which the finally block deletes.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_p0);
                // p1 is already a Java object, so its own handle is passed and no extra reference
                // is created; only native_p0 needs deleting afterwards.
                __args [1] = new JValue (p1);
                int __ret;
                if (GetType () == ThresholdType)
                    __ret = JNIEnv.CallIntMethod (Handle, id_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_, __args);
                else
                    __ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "MenuStart", "(Ljava/lang/String;Ljava/util/concurrent/atomic/AtomicLong;)I"), __args);
                return __ret;
            } finally {
                // Only p1's raw handle sits in __args, so the wrapper is kept alive until the Java
                // call returns.
                global::System.GC.KeepAlive (p1);
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        static Delegate cb_Text_JLjava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetText_JLjava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_Text_JLjava_lang_String_Ljava_lang_String_ == null)
                cb_Text_JLjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLL_V) n_Text_JLjava_lang_String_Ljava_lang_String_);
            return cb_Text_JLjava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Callback for Text: the long passes through, both strings are copied to .NET strings, and
        /// nothing is returned because the Java method is void.
        /// </summary>
        static void n_Text_JLjava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, IntPtr native_p2)
        {
            global::BR.Com.Softwareexpress.Sitef.Android.PPFragmentGpos700 __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragmentGpos700> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            __this.Text (p0, p1, p2);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached on the first call like the other ids; (JLjava/lang/String;Ljava/lang/String;)V
        /// means long, String, String in and void out.
        /// </summary>
        static IntPtr id_Text_JLjava_lang_String_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/method[@name='Text' and count(parameter)=3 and parameter[1][@type='long'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("Text", "(JLjava/lang/String;Ljava/lang/String;)V", "GetText_JLjava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe void Text (long p0, string? p1, string? p2)
        {
            if (id_Text_JLjava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_Text_JLjava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "Text", "(JLjava/lang/String;Ljava/lang/String;)V");
            // Each string becomes its own local reference, and both are deleted in the finally
            // block.
            IntPtr native_p1 = JNIEnv.NewString (p1);
            IntPtr native_p2 = JNIEnv.NewString (p2);
            try {
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (native_p1);
                __args [2] = new JValue (native_p2);
                if (GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_Text_JLjava_lang_String_Ljava_lang_String_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "Text", "(JLjava/lang/String;Ljava/lang/String;)V"), __args);
            } finally {
                // Both local references are freed whether or not the call succeeds, so repeated
                // Text calls do not pile up local references in the JNI frame.
                JNIEnv.DeleteLocalRef (native_p1);
                JNIEnv.DeleteLocalRef (native_p2);
            }
        }

        /// <summary>
        /// Constructor id for the exact-type path of the parameterless constructor; subclasses are
        /// created by signature instead and never read it.
        /// </summary>
        static IntPtr id_ctor;

        /// <summary>
        /// Constants copied from IPPCompDSPCallbacks, because a C# interface cannot hold them.
        /// Several values share bits and act as fields packed into one int: DspFIconmask 255 covers
        /// the low byte, DspFAlignmask 12288 covers 4096 and 8192, and DspFTxtnmask 983040 covers
        /// bits 16 to 19. For example DspFTxtinspsc 196608 is 3 × 65536, a value inside that text
        /// field, not a single flag. DspFRight 8192 and DspFCenter 4096 are distinct values within
        /// the alignment field.
        /// </summary>
        public static class InterfaceConsts {

            // The following are fields from: br.com.gertec.ppcomp.IPPCompDSPCallbacks

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_FREETXT']"
            [global::Android.Runtime.Register ("DSP_F_FREETXT")]
            public const int DspFFreetxt = (int) 0;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXT2X16']"
            [global::Android.Runtime.Register ("DSP_F_TXT2X16")]
            public const int DspFTxt2x16 = (int) 256;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTINSSC']"
            [global::Android.Runtime.Register ("DSP_F_TXTINSSC")]
            public const int DspFTxtinssc = (int) 131072;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTSEL']"
            [global::Android.Runtime.Register ("DSP_F_TXTSEL")]
            public const int DspFTxtsel = (int) 262144;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTPROCESSING']"
            [global::Android.Runtime.Register ("DSP_F_TXTPROCESSING")]
            public const int DspFTxtprocessing = (int) 65536;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTINSPSC']"
            [global::Android.Runtime.Register ("DSP_F_TXTINSPSC")]
            public const int DspFTxtinspsc = (int) 196608;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTINVPASS']"
            [global::Android.Runtime.Register ("DSP_F_TXTINVPASS")]
            public const int DspFTxtinvpass = (int) 393216;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTOKPASS']"
            [global::Android.Runtime.Register ("DSP_F_TXTOKPASS")]
            public const int DspFTxtokpass = (int) 655360;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTAPPINV']"
            [global::Android.Runtime.Register ("DSP_F_TXTAPPINV")]
            public const int DspFTxtappinv = (int) 327680;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTBLKCARD']"
            [global::Android.Runtime.Register ("DSP_F_TXTBLKCARD")]
            public const int DspFTxtblkcard = (int) 458752;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTBLKPASS']"
            [global::Android.Runtime.Register ("DSP_F_TXTBLKPASS")]
            public const int DspFTxtblkpass = (int) 524288;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTREMOVCARD']"
            [global::Android.Runtime.Register ("DSP_F_TXTREMOVCARD")]
            public const int DspFTxtremovcard = (int) 720896;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTNEXTBLK']"
            [global::Android.Runtime.Register ("DSP_F_TXTNEXTBLK")]
            public const int DspFTxtnextblk = (int) 589824;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTLTABLE']"
            [global::Android.Runtime.Register ("DSP_F_TXTLTABLE")]
            public const int DspFTxtltable = (int) 786432;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTSELECTED']"
            [global::Android.Runtime.Register ("DSP_F_TXTSELECTED")]
            public const int DspFTxtselected = (int) 851968;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_BLOCK']"
            [global::Android.Runtime.Register ("DSP_F_BLOCK")]
            public const int DspFBlock = (int) 4194304;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_HOTKEY']"
            [global::Android.Runtime.Register ("DSP_F_HOTKEY")]
            public const int DspFHotkey = (int) 8388608;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_LEFT']"
            [global::Android.Runtime.Register ("DSP_F_LEFT")]
            public const int DspFLeft = (int) 0;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_RIGHT']"
            [global::Android.Runtime.Register ("DSP_F_RIGHT")]
            public const int DspFRight = (int) 8192;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_CENTER']"
            [global::Android.Runtime.Register ("DSP_F_CENTER")]
            public const int DspFCenter = (int) 4096;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_ALIGNMASK']"
            [global::Android.Runtime.Register ("DSP_F_ALIGNMASK")]
            public const int DspFAlignmask = (int) 12288;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_BHAVMASK']"
            [global::Android.Runtime.Register ("DSP_F_BHAVMASK")]
            public const int DspFBhavmask = (int) 3840;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_DATAENTRY']"
            [global::Android.Runtime.Register ("DSP_F_DATAENTRY")]
            public const int DspFDataentry = (int) 512;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_DE_LEFT']"
            [global::Android.Runtime.Register ("DSP_F_DE_LEFT")]
            public const int DspFDeLeft = (int) 0;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_DE_RIGHT']"
            [global::Android.Runtime.Register ("DSP_F_DE_RIGHT")]
            public const int DspFDeRight = (int) 32768;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_DE_CENTER']"
            [global::Android.Runtime.Register ("DSP_F_DE_CENTER")]
            public const int DspFDeCenter = (int) 16384;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_DE_ALIGNMASK']"
            [global::Android.Runtime.Register ("DSP_F_DE_ALIGNMASK")]
            public const int DspFDeAlignmask = (int) 49152;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_TXTNMASK']"
            [global::Android.Runtime.Register ("DSP_F_TXTNMASK")]
            public const int DspFTxtnmask = (int) 983040;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_SHOWIMAGE']"
            [global::Android.Runtime.Register ("DSP_F_SHOWIMAGE")]
            public const int DspFShowimage = (int) 1024;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_ICONMASK']"
            [global::Android.Runtime.Register ("DSP_F_ICONMASK")]
            public const int DspFIconmask = (int) 255;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_ICOCTLS']"
            [global::Android.Runtime.Register ("DSP_F_ICOCTLS")]
            public const int DspFIcoctls = (int) 3;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_ICORMC']"
            [global::Android.Runtime.Register ("DSP_F_ICORMC")]
            public const int DspFIcormc = (int) 1;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_ICOPCRD']"
            [global::Android.Runtime.Register ("DSP_F_ICOPCRD")]
            public const int DspFIcopcrd = (int) 2;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_ICOERROR']"
            [global::Android.Runtime.Register ("DSP_F_ICOERROR")]
            public const int DspFIcoerror = (int) 4;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_ICOANIM']"
            [global::Android.Runtime.Register ("DSP_F_ICOANIM")]
            public const int DspFIcoanim = (int) 130;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSP_F_ICOSTANIM']"
            [global::Android.Runtime.Register ("DSP_F_ICOSTANIM")]
            public const int DspFIcostanim = (int) 129;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSPMNU_UPARROW']"
            [global::Android.Runtime.Register ("DSPMNU_UPARROW")]
            public const int DspmnuUparrow = (int) 1;

            // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragmentGpos700']/field[@name='DSPMNU_DOWNARROW']"
            [global::Android.Runtime.Register ("DSPMNU_DOWNARROW")]
            public const int DspmnuDownarrow = (int) 2;
        }
    }
}

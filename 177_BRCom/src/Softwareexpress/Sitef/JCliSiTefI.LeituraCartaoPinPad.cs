/*
 * Exposes a set of Java methods that return int to .NET, so managed code can call them and managed
 * subclasses can override them. Each Java method gets three members. A public virtual wrapper
 * caches a JNI method ID, marshals any string and short arguments, and makes the call. A static n_
 * callback is run from Java: it rewraps the Java receiver and calls that wrapper. A static
 * Get...Handler builds and caches the callback's delegate. Method IDs and delegates are kept in
 * static id_ and cb_ fields that all instances share.
 */
using System;
using Android.Runtime;

namespace BR.Com.Softwareexpress.Sitef
{
    public partial class JCliSiTefI : global::Java.Lang.Object
    {
        /// <summary>
        /// Entry point from Java for a managed override: jnienv is the calling thread's JNI
        /// environment and native__this is the Java receiver, which is mapped back to its managed
        /// peer.
        /// </summary>
        private static int n_InterrompeLeCartaoDireto(nint jnienv, nint native__this)
        {
            // DoNotTransfer leaves the receiver reference owned by the JNI caller, so the wrapper
            // never deletes it. The null-forgiving operator assumes a peer exists for every
            // receiver Java calls back with.
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // This call is virtual, so a subclass override of InterrompeLeCartaoDireto runs rather
            // than the base Java code.
            return __this.InterrompeLeCartaoDireto();
        }
        /// <summary>
        /// The JNI signature "()I" means no arguments and an int result. The third argument names
        /// the static method the runtime uses to get the callback delegate when a subclass
        /// overrides this method.
        /// </summary>
        [Register("interrompeLeCartaoDireto", "()I", "GetInterrompeLeCartaoDiretoHandler")]
        public virtual int InterrompeLeCartaoDireto()
        {
            // The method ID is looked up once against class_ref and then reused from the static
            // field by every later call on any instance.
            if (id_interrompeLeCartaoDireto == IntPtr.Zero)
            {
                id_interrompeLeCartaoDireto = JNIEnv.GetMethodID(class_ref, "interrompeLeCartaoDireto", "()I");
            }
            // If the runtime type is exactly the bound type, a normal virtual Java call is
            // correct. For a managed subclass, a virtual call could reach a Java override that
            // calls back into this managed method and recurse, so the base Java implementation is
            // invoked directly.
            if (GetType() == ThresholdType)
            {
                // The int from Java is passed back unchanged; nothing here interprets it.
                return JNIEnv.CallIntMethod(Handle, id_interrompeLeCartaoDireto);
            }
            else
            {
                // Unlike the cached ID, this ID is looked up against ThresholdClass on every call,
                // so the non-virtual path does a JNI lookup each time.
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "interrompeLeCartaoDireto", "()I"));
            }
        }

        /// <summary>
        /// Builds the callback delegate on first use and then returns the same cached instance, so
        /// the delegate stays referenced for as long as Java may call it.
        /// </summary>
        static Delegate GetLeCampoCriptografadoPinPadHandler()
        {
            if (cb_leCampoCriptografadoPinPad == null)
            {
                // The delegate type has to match n_LeCampoCriptografadoPinPad exactly: two native
                // pointers in and an int out.
                cb_leCampoCriptografadoPinPad = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_LeCampoCriptografadoPinPad);
            }

            return cb_leCampoCriptografadoPinPad;
        }

        /// <summary>
        /// Java invokes this when a managed subclass overrides the parameterless
        /// LeCampoCriptografadoPinPad, and it forwards to the virtual method.
        /// </summary>
        static int n_LeCampoCriptografadoPinPad(nint jnienv, nint native__this)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;

            return __this.LeCampoCriptografadoPinPad();
        }

        /// <summary>
        /// This overload and the four-argument overload below share one Java name but have
        /// different signatures, so each has its own id_ and cb_ fields.
        /// </summary>
        [Register("leCampoCriptografadoPinPad", "()I", "GetLeCampoCriptografadoPinPadHandler")]
        public virtual int LeCampoCriptografadoPinPad()
        {
            if (id_leCampoCriptografadoPinPad == IntPtr.Zero)
            {
                id_leCampoCriptografadoPinPad = JNIEnv.GetMethodID(class_ref, "leCampoCriptografadoPinPad", "()I");
            }

            if (GetType() == ThresholdType)
            {
                return JNIEnv.CallIntMethod(Handle, id_leCampoCriptografadoPinPad);
            }
            else
            {
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCampoCriptografadoPinPad", "()I"));
            }
        }

        /// <summary>
        /// Same caching as the other handlers, but the delegate shape adds one pointer per string
        /// and carries the two shorts as they are.
        /// </summary>
        static Delegate GetLeCampoCriptografadoPinPad_Ljava_lang_String_Ljava_lang_String_SSHandler()
        {
            if (cb_leCampoCriptografadoPinPad_Ljava_lang_String_Ljava_lang_String_SS == null)
            {
                cb_leCampoCriptografadoPinPad_Ljava_lang_String_Ljava_lang_String_SS = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLSS_I)n_LeCampoCriptografadoPinPad_Ljava_lang_String_Ljava_lang_String_SS);
            }

            return cb_leCampoCriptografadoPinPad_Ljava_lang_String_Ljava_lang_String_SS;
        }

        /// <summary>
        /// Each Java string argument is turned into a managed string before dispatch. The shorts p2
        /// and p3 arrive as primitives and need no conversion.
        /// </summary>
        static int n_LeCampoCriptografadoPinPad_Ljava_lang_String_Ljava_lang_String_SS(nint jnienv, nint native__this, nint native_p0, nint native_p1, short p2, short p3)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // DoNotTransfer is used because the string references belong to the JNI call frame;
            // Java frees them when this callback returns.
            string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            string? p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            return __this.LeCampoCriptografadoPinPad(p0, p1, p2, p3);
        }

        /// <summary>
        /// The signature "(Ljava/lang/String;Ljava/lang/String;SS)I" means two Strings, then two
        /// Java shorts, with an int result. The argument order below has to follow it exactly.
        /// </summary>
        [Register("leCampoCriptografadoPinPad", "(Ljava/lang/String;Ljava/lang/String;SS)I", "GetLeCampoCriptografadoPinPad_Ljava_lang_String_Ljava_lang_String_SSHandler")]
        public virtual unsafe int LeCampoCriptografadoPinPad(string? p0, string? p1, short p2, short p3)
        {
            if (id_leCampoCriptografadoPinPad_Ljava_lang_String_Ljava_lang_String_SS == IntPtr.Zero)
            {
                id_leCampoCriptografadoPinPad_Ljava_lang_String_Ljava_lang_String_SS = JNIEnv.GetMethodID(class_ref, "leCampoCriptografadoPinPad", "(Ljava/lang/String;Ljava/lang/String;SS)I");
            }

            // Each managed string becomes a new JNI local reference that this method owns and must
            // free. They are created before the try block, so the finally block frees both.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                // The four slots are filled in signature order: slot 0 gets native_p0, slot 1 gets
                // native_p1, and slots 2 and 3 get the shorts. Swapping p2 and p3 would give Java
                // the wrong values with no error.
                JValue* __args = stackalloc JValue[4];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(p2);
                __args[3] = new JValue(p3);
                int __ret;
                // Same dispatch rule as the parameterless methods: a virtual call for the exact
                // bound type, and a non-virtual call to the Java base for managed subclasses.
                if (GetType() == ThresholdType)
                    __ret = JNIEnv.CallIntMethod(Handle, id_leCampoCriptografadoPinPad_Ljava_lang_String_Ljava_lang_String_SS, __args);
                else
                    __ret = JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCampoCriptografadoPinPad", "(Ljava/lang/String;Ljava/lang/String;SS)I"), __args);
                return __ret;
            }
            finally
            {
                // Local references are freed even if the Java call throws. The JNI local reference
                // table is limited, so leaking one reference per call could overflow it on a
                // long-lived thread.
                JNIEnv.DeleteLocalRef(native_p0);
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        /// <summary>
        /// Caches the delegate for the parameterless LeCampoPinPad callback.
        /// </summary>
        static Delegate GetLeCampoPinPadHandler()
        {
            if (cb_leCampoPinPad == null)
            {
                cb_leCampoPinPad = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_LeCampoPinPad);
            }

            return cb_leCampoPinPad;
        }

        /// <summary>
        /// Rewraps the Java receiver and calls the virtual LeCampoPinPad, which runs a managed
        /// override if one exists.
        /// </summary>
        static int n_LeCampoPinPad(nint jnienv, nint native__this)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;

            return __this.LeCampoPinPad();
        }

        /// <summary>
        /// The Java method takes no arguments and returns int, following the same lookup and
        /// dispatch steps as the other parameterless wrappers.
        /// </summary>
        [Register("leCampoPinPad", "()I", "GetLeCampoPinPadHandler")]
        public virtual int LeCampoPinPad()
        {
            if (id_leCampoPinPad == IntPtr.Zero)
            {
                id_leCampoPinPad = JNIEnv.GetMethodID(class_ref, "leCampoPinPad", "()I");
            }

            if (GetType() == ThresholdType)
            {
                return JNIEnv.CallIntMethod(Handle, id_leCampoPinPad);
            }
            else
            {
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCampoPinPad", "()I"));
            }
        }

        static Delegate GetLeCampoPinPad_Ljava_lang_String_SSHandler()
        {
            if (cb_leCampoPinPad_Ljava_lang_String_SS == null)
            {
                cb_leCampoPinPad_Ljava_lang_String_SS = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLSS_I)n_LeCampoPinPad_Ljava_lang_String_SS);
            }

            return cb_leCampoPinPad_Ljava_lang_String_SS;
        }

        /// <summary>
        /// Only p0 needs converting from a JNI reference; p1 and p2 are plain shorts.
        /// </summary>
        static int n_LeCampoPinPad_Ljava_lang_String_SS(nint jnienv, nint native__this, nint native_p0, short p1, short p2)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.LeCampoPinPad(p0, p1, p2);
        }

        /// <summary>
        /// The signature "(Ljava/lang/String;SS)I" means one String and two shorts, giving three
        /// arguments.
        /// </summary>
        [Register("leCampoPinPad", "(Ljava/lang/String;SS)I", "GetLeCampoPinPad_Ljava_lang_String_SSHandler")]
        public virtual unsafe int LeCampoPinPad(string? p0, short p1, short p2)
        {
            if (id_leCampoPinPad_Ljava_lang_String_SS == IntPtr.Zero)
            {
                id_leCampoPinPad_Ljava_lang_String_SS = JNIEnv.GetMethodID(class_ref, "leCampoPinPad", "(Ljava/lang/String;SS)I");
            }

            // This single local reference is freed in the finally block below.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                // Three slots in signature order: the string reference, then p1, then p2.
                JValue* __args = stackalloc JValue[3];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                int __ret;
                if (GetType() == ThresholdType)
                    __ret = JNIEnv.CallIntMethod(Handle, id_leCampoPinPad_Ljava_lang_String_SS, __args);
                else
                    __ret = JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCampoPinPad", "(Ljava/lang/String;SS)I"), __args);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// The handler, its callback and the public method are all marked Obsolete. Because an
        /// obsolete member can use other obsolete members without warnings, only outside callers of
        /// LeCartaoDireto get one.
        /// </summary>
        [Obsolete]
        static Delegate GetLeCartaoDiretoHandler()
        {
            if (cb_leCartaoDireto == null)
            {
                cb_leCartaoDireto = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_LeCartaoDireto);
            }

            return cb_leCartaoDireto;
        }

        [Obsolete]
        static int n_LeCartaoDireto(nint jnienv, nint native__this)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;

            return __this.LeCartaoDireto();
        }

        /// <summary>
        /// Calling this from managed code causes a compiler warning, but Register still binds it to
        /// the Java method, and it behaves the same as the other wrappers.
        /// </summary>
        [Obsolete("deprecated")]
        [Register("leCartaoDireto", "()I", "GetLeCartaoDiretoHandler")]
        public virtual int LeCartaoDireto()
        {
            if (id_leCartaoDireto == IntPtr.Zero)
            {
                id_leCartaoDireto = JNIEnv.GetMethodID(class_ref, "leCartaoDireto", "()I");
            }

            if (GetType() == ThresholdType)
            {
                return JNIEnv.CallIntMethod(Handle, id_leCartaoDireto);
            }
            else
            {
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCartaoDireto", "()I"));
            }
        }

        [Obsolete]
        static Delegate GetLeCartaoDireto_Ljava_lang_String_Handler()
        {
            if (cb_leCartaoDireto_Ljava_lang_String_ == null)
            {
                cb_leCartaoDireto_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_I)n_LeCartaoDireto_Ljava_lang_String_);
            }

            return cb_leCartaoDireto_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the one Java string argument and forwards to the one-argument overload.
        /// </summary>
        [Obsolete]
        static int n_LeCartaoDireto_Ljava_lang_String_(nint jnienv, nint native__this, nint native_p0)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.LeCartaoDireto(p0);
        }

        /// <summary>
        /// The signature "(Ljava/lang/String;)I" means a single String argument and an int result.
        /// </summary>
        [Obsolete("deprecated")]
        [Register("leCartaoDireto", "(Ljava/lang/String;)I", "GetLeCartaoDireto_Ljava_lang_String_Handler")]
        public virtual unsafe int LeCartaoDireto(string? p0)
        {
            if (id_leCartaoDireto_Ljava_lang_String_ == IntPtr.Zero)
            {
                id_leCartaoDireto_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "leCartaoDireto", "(Ljava/lang/String;)I");
            }

            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                // A single JValue carries the string reference, which stays valid until the
                // finally block deletes it.
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_p0);
                int __ret;
                if (GetType() == ThresholdType)
                    __ret = JNIEnv.CallIntMethod(Handle, id_leCartaoDireto_Ljava_lang_String_, __args);
                else
                    __ret = JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCartaoDireto", "(Ljava/lang/String;)I"), __args);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Obsolete]
        static Delegate GetLeCartaoDiretoExHandler()
        {
            if (cb_leCartaoDiretoEx == null)
            {
                cb_leCartaoDiretoEx = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_LeCartaoDiretoEx);
            }

            return cb_leCartaoDiretoEx;
        }

        [Obsolete]
        static int n_LeCartaoDiretoEx(nint jnienv, nint native__this)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;

            return __this.LeCartaoDiretoEx();
        }

        /// <summary>
        /// A parameterless obsolete wrapper; it is separate from the string-and-short overload of
        /// the same Java name further down.
        /// </summary>
        [Obsolete("deprecated")]
        [Register("leCartaoDiretoEx", "()I", "GetLeCartaoDiretoExHandler")]
        public virtual int LeCartaoDiretoEx()
        {
            if (id_leCartaoDiretoEx == IntPtr.Zero)
            {
                id_leCartaoDiretoEx = JNIEnv.GetMethodID(class_ref, "leCartaoDiretoEx", "()I");
            }

            if (GetType() == ThresholdType)
            {
                return JNIEnv.CallIntMethod(Handle, id_leCartaoDiretoEx);
            }
            else
            {
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCartaoDiretoEx", "()I"));
            }
        }

        [Obsolete]
        static Delegate GetLeCartaoDiretoEx_Ljava_lang_String_SHandler()
        {
            if (cb_leCartaoDiretoEx_Ljava_lang_String_S == null)
            {
                cb_leCartaoDiretoEx_Ljava_lang_String_S = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLS_I)n_LeCartaoDiretoEx_Ljava_lang_String_S);
            }

            return cb_leCartaoDiretoEx_Ljava_lang_String_S;
        }

        [Obsolete]
        static int n_LeCartaoDiretoEx_Ljava_lang_String_S(nint jnienv, nint native__this, nint native_p0, short p1)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.LeCartaoDiretoEx(p0, p1);
        }

        [Obsolete("deprecated")]
        [Register("leCartaoDiretoEx", "(Ljava/lang/String;S)I", "GetLeCartaoDiretoEx_Ljava_lang_String_SHandler")]
        public virtual unsafe int LeCartaoDiretoEx(string? p0, short p1)
        {
            if (id_leCartaoDiretoEx_Ljava_lang_String_S == IntPtr.Zero)
            {
                id_leCartaoDiretoEx_Ljava_lang_String_S = JNIEnv.GetMethodID(class_ref, "leCartaoDiretoEx", "(Ljava/lang/String;S)I");
            }

            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                // Two slots: the string reference first and the short second, as the signature
                // requires.
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                int __ret;
                if (GetType() == ThresholdType)
                    __ret = JNIEnv.CallIntMethod(Handle, id_leCartaoDiretoEx_Ljava_lang_String_S, __args);
                else
                    __ret = JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCartaoDiretoEx", "(Ljava/lang/String;S)I"), __args);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Unlike LeCartaoDireto and LeCartaoDiretoEx, this handler and its methods carry no
        /// Obsolete attribute.
        /// </summary>
        static Delegate GetLeCartaoDiretoSeguroHandler()
        {
            if (cb_leCartaoDiretoSeguro == null)
            {
                cb_leCartaoDiretoSeguro = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_LeCartaoDiretoSeguro);
            }

            return cb_leCartaoDiretoSeguro;
        }

        /// <summary>
        /// Rewraps the receiver and calls the virtual parameterless LeCartaoDiretoSeguro.
        /// </summary>
        static int n_LeCartaoDiretoSeguro(nint jnienv, nint native__this)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;

            return __this.LeCartaoDiretoSeguro();
        }

        [Register("leCartaoDiretoSeguro", "()I", "GetLeCartaoDiretoSeguroHandler")]
        public virtual int LeCartaoDiretoSeguro()
        {
            if (id_leCartaoDiretoSeguro == IntPtr.Zero)
            {
                id_leCartaoDiretoSeguro = JNIEnv.GetMethodID(class_ref, "leCartaoDiretoSeguro", "()I");
            }

            if (GetType() == ThresholdType)
            {
                return JNIEnv.CallIntMethod(Handle, id_leCartaoDiretoSeguro);
            }
            else
            {
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCartaoDiretoSeguro", "()I"));
            }
        }

        static Delegate GetLeCartaoDiretoSeguro_Ljava_lang_String_SHandler()
        {
            if (cb_leCartaoDiretoSeguro_Ljava_lang_String_S == null)
            {
                cb_leCartaoDiretoSeguro_Ljava_lang_String_S = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLS_I)n_LeCartaoDiretoSeguro_Ljava_lang_String_S);
            }

            return cb_leCartaoDiretoSeguro_Ljava_lang_String_S;
        }

        /// <summary>
        /// Converts the string argument and passes the short through to the two-argument
        /// LeCartaoDiretoSeguro.
        /// </summary>
        static int n_LeCartaoDiretoSeguro_Ljava_lang_String_S(nint jnienv, nint native__this, nint native_p0, short p1)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.LeCartaoDiretoSeguro(p0, p1);
        }

        [Register("leCartaoDiretoSeguro", "(Ljava/lang/String;S)I", "GetLeCartaoDiretoSeguro_Ljava_lang_String_SHandler")]
        public virtual unsafe int LeCartaoDiretoSeguro(string? p0, short p1)
        {
            if (id_leCartaoDiretoSeguro_Ljava_lang_String_S == IntPtr.Zero)
            {
                id_leCartaoDiretoSeguro_Ljava_lang_String_S = JNIEnv.GetMethodID(class_ref, "leCartaoDiretoSeguro", "(Ljava/lang/String;S)I");
            }

            // The local reference made here belongs to this call and is deleted in the finally
            // block.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                int __ret;
                if (GetType() == ThresholdType)
                    __ret = JNIEnv.CallIntMethod(Handle, id_leCartaoDiretoSeguro_Ljava_lang_String_S, __args);
                else
                    __ret = JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCartaoDiretoSeguro", "(Ljava/lang/String;S)I"), __args);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// The handler for the obsolete parameterless LeCartaoInterativo. It is marked Obsolete so
        /// that referring to the obsolete callback causes no warning.
        /// </summary>
        [Obsolete]
        static Delegate GetLeCartaoInterativoHandler()
        {
            if (cb_leCartaoInterativo == null)
            {
                cb_leCartaoInterativo = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_LeCartaoInterativo);
            }

            return cb_leCartaoInterativo;
        }

        [Obsolete]
        static int n_LeCartaoInterativo(nint jnienv, nint native__this)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;

            return __this.LeCartaoInterativo();
        }

        /// <summary>
        /// Obsolete for managed callers, but it still makes a real JNI call with the same dispatch
        /// rules.
        /// </summary>
        [Obsolete("deprecated")]
        [Register("leCartaoInterativo", "()I", "GetLeCartaoInterativoHandler")]
        public virtual int LeCartaoInterativo()
        {
            if (id_leCartaoInterativo == IntPtr.Zero)
            {
                id_leCartaoInterativo = JNIEnv.GetMethodID(class_ref, "leCartaoInterativo", "()I");
            }

            if (GetType() == ThresholdType)
            {
                return JNIEnv.CallIntMethod(Handle, id_leCartaoInterativo);
            }
            else
            {
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCartaoInterativo", "()I"));
            }
        }

        [Obsolete]
        static Delegate GetLeCartaoInterativo_Ljava_lang_String_Handler()
        {
            if (cb_leCartaoInterativo_Ljava_lang_String_ == null)
            {
                cb_leCartaoInterativo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_I)n_LeCartaoInterativo_Ljava_lang_String_);
            }

            return cb_leCartaoInterativo_Ljava_lang_String_;
        }

        [Obsolete]
        static int n_LeCartaoInterativo_Ljava_lang_String_(nint jnienv, nint native__this, nint native_p0)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.LeCartaoInterativo(p0);
        }

        [Obsolete("deprecated")]
        [Register("leCartaoInterativo", "(Ljava/lang/String;)I", "GetLeCartaoInterativo_Ljava_lang_String_Handler")]
        public virtual unsafe int LeCartaoInterativo(string? p0)
        {
            if (id_leCartaoInterativo_Ljava_lang_String_ == IntPtr.Zero)
            {
                id_leCartaoInterativo_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "leCartaoInterativo", "(Ljava/lang/String;)I");
            }

            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_p0);
                int __ret;
                if (GetType() == ThresholdType)
                    __ret = JNIEnv.CallIntMethod(Handle, id_leCartaoInterativo_Ljava_lang_String_, __args);
                else
                    __ret = JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCartaoInterativo", "(Ljava/lang/String;)I"), __args);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Only the parameterless LeCartaoSeguro is obsolete; the string overload below has no such
        /// marking, so it causes no warnings.
        /// </summary>
        [Obsolete]
        static Delegate GetLeCartaoSeguroHandler()
        {
            if (cb_leCartaoSeguro == null)
            {
                cb_leCartaoSeguro = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_LeCartaoSeguro);
            }

            return cb_leCartaoSeguro;
        }

        [Obsolete]
        static int n_LeCartaoSeguro(nint jnienv, nint native__this)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;

            return __this.LeCartaoSeguro();
        }

        /// <summary>
        /// A parameterless wrapper marked Obsolete; callers get a compiler warning, and it still
        /// reaches the Java method.
        /// </summary>
        [Obsolete("deprecated")]
        [Register("leCartaoSeguro", "()I", "GetLeCartaoSeguroHandler")]
        public virtual int LeCartaoSeguro()
        {
            if (id_leCartaoSeguro == IntPtr.Zero)
            {
                id_leCartaoSeguro = JNIEnv.GetMethodID(class_ref, "leCartaoSeguro", "()I");
            }

            if (GetType() == ThresholdType)
            {
                return JNIEnv.CallIntMethod(Handle, id_leCartaoSeguro);
            }
            else
            {
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCartaoSeguro", "()I"));
            }
        }

        /// <summary>
        /// Not marked Obsolete, because neither its callback nor the overload it reaches is
        /// obsolete.
        /// </summary>
        static Delegate GetLeCartaoSeguro_Ljava_lang_String_Handler()
        {
            if (cb_leCartaoSeguro_Ljava_lang_String_ == null)
            {
                cb_leCartaoSeguro_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_I)n_LeCartaoSeguro_Ljava_lang_String_);
            }

            return cb_leCartaoSeguro_Ljava_lang_String_;
        }

        static int n_LeCartaoSeguro_Ljava_lang_String_(nint jnienv, nint native__this, nint native_p0)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.LeCartaoSeguro(p0);
        }

        [Register("leCartaoSeguro", "(Ljava/lang/String;)I", "GetLeCartaoSeguro_Ljava_lang_String_Handler")]
        public virtual unsafe int LeCartaoSeguro(string? p0)
        {
            if (id_leCartaoSeguro_Ljava_lang_String_ == IntPtr.Zero)
            {
                id_leCartaoSeguro_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "leCartaoSeguro", "(Ljava/lang/String;)I");
            }

            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_p0);
                int __ret;
                if (GetType() == ThresholdType)
                    __ret = JNIEnv.CallIntMethod(Handle, id_leCartaoSeguro_Ljava_lang_String_, __args);
                else
                    __ret = JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leCartaoSeguro", "(Ljava/lang/String;)I"), __args);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Caches the delegate for LeDigitoPinPad, the last method in this group, using the same
        /// (env, this) to int shape as the other parameterless callbacks.
        /// </summary>
        static Delegate GetLeDigitoPinPadHandler()
        {
            if (cb_leDigitoPinPad == null)
            {
                cb_leDigitoPinPad = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_LeDigitoPinPad);
            }

            return cb_leDigitoPinPad;
        }

        /// <summary>
        /// Forwards to the virtual LeDigitoPinPad, so a managed override runs instead of the Java
        /// code.
        /// </summary>
        static int n_LeDigitoPinPad(nint jnienv, nint native__this)
        {
            JCliSiTefI __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;

            return __this.LeDigitoPinPad();
        }

        [Register("leDigitoPinPad", "()I", "GetLeDigitoPinPadHandler")]
        public virtual int LeDigitoPinPad()
        {
            // The method ID is looked up once against class_ref and kept in id_leDigitoPinPad for
            // all instances.
            if (id_leDigitoPinPad == IntPtr.Zero)
            {
                id_leDigitoPinPad = JNIEnv.GetMethodID(class_ref, "leDigitoPinPad", "()I");
            }

            if (GetType() == ThresholdType)
            {
                return JNIEnv.CallIntMethod(Handle, id_leDigitoPinPad);
            }
            else
            {
                // The non-virtual path for managed subclasses looks up the ID against
                // ThresholdClass on each call rather than using the cached field.
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "leDigitoPinPad", "()I"));
            }
        }
    }
}

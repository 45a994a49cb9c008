/*
 * Lets managed code call a set of Java setter methods on the bound class, and lets managed
 * subclasses override them. Each Java method has three cooperating pieces. A public virtual
 * wrapper packs the argument into a JValue and calls into Java through JNI. A static n_ callback
 * is what Java calls back into; it finds the managed peer and invokes the virtual wrapper. A
 * static Get...Handler, named in the Register attribute, builds and caches the delegate for that
 * callback. The wrappers share lazily cached method IDs in id_ fields and cached delegates in cb_
 * fields, and they use ThresholdType and ThresholdClass to choose between virtual and non-virtual
 * Java dispatch.
 */
using System;
using Android.Runtime;

namespace BR.Com.Softwareexpress.Sitef
{
    public partial class JCliSiTefI
    {
        /// <summary>
        /// Java calls this when setQuantidade(short) runs on an object whose managed peer overrides
        /// it. GetObject with DoNotTransfer finds the managed peer for native__this without taking
        /// ownership of the JNI reference, so that reference remains the Java caller's and is not
        /// released here.
        /// </summary>
        private static void n_SetQuantidade_S(IntPtr jnienv, IntPtr native__this, short p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // This goes through the virtual wrapper so that a managed override runs. Because p0 is
            // a short, overload resolution picks SetQuantidade(short), matching the (S)V signature
            // Java used.
            __this.SetQuantidade(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setQuantidade' and count(parameter)=1 and parameter[1][@type='short']]"
        [global::Android.Runtime.Register("setQuantidade", "(S)V", "GetSetQuantidade_SHandler")]
        public virtual unsafe void SetQuantidade(short p0)
        {
            // IntPtr.Zero means the ID has not been resolved yet. It is looked up once against
            // class_ref and then reused by every later call on any instance.
            if (id_setQuantidade_S == IntPtr.Zero)
                id_setQuantidade_S = JNIEnv.GetMethodID(class_ref, "setQuantidade", "(S)V");
            // A one-element argument block on the stack is enough here, because JNI reads the
            // arguments only during the call below.
            JValue* __args = stackalloc JValue[1];
            // new JValue(short) stores p0 as a Java short, so a value such as -5 arrives in Java
            // unchanged.
            __args[0] = new JValue(p0);
            // If the runtime type is exactly the bound type, a normal virtual Java call is
            // correct. For a managed subclass, a virtual call would reach the Java-side override,
            // come back through n_SetQuantidade_S and re-enter this wrapper without end. The
            // non-virtual call on ThresholdClass instead runs the bound class's own setQuantidade,
            // which is what base.SetQuantidade inside an override needs. In that branch the method
            // ID is looked up on every call rather than cached.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setQuantidade_S, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setQuantidade", "(S)V"), __args);
        }

        /// <summary>
        /// This is the connector named in the Register attribute of SetQuantidadeProduto(int). The
        /// runtime uses the delegate it returns when binding a managed subclass that overrides the
        /// method, so Java calls to setQuantidadeProduto(I)V land in n_SetQuantidadeProduto_I.
        /// </summary>
        private static Delegate GetSetQuantidadeProduto_IHandler()
        {
            // The delegate is built once and kept in cb_setQuantidadeProduto_I. Holding it in a
            // static field also keeps it from being garbage-collected while Java still holds the
            // native entry point created from it.
            if (cb_setQuantidadeProduto_I == null)
                cb_setQuantidadeProduto_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetQuantidadeProduto_I));
            return cb_setQuantidadeProduto_I;
        }

        /// <summary>
        /// The parameters mirror the JNI call: the environment pointer, the Java object reference
        /// and the int argument, in the same order as the delegate type built in the handler above.
        /// </summary>
        private static void n_SetQuantidadeProduto_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // This dispatches virtually, so a managed subclass's override receives the value Java
            // passed.
            __this.SetQuantidadeProduto(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setQuantidadeProduto' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register("setQuantidadeProduto", "(I)V", "GetSetQuantidadeProduto_IHandler")]
        public virtual unsafe void SetQuantidadeProduto(int p0)
        {
            // This ID is kept separately from the others; mixing up the id_ fields would call the
            // wrong Java method or a method with the wrong signature.
            if (id_setQuantidadeProduto_I == IntPtr.Zero)
                id_setQuantidadeProduto_I = JNIEnv.GetMethodID(class_ref, "setQuantidadeProduto", "(I)V");
            JValue* __args = stackalloc JValue[1];
            // new JValue(int) carries the full int range. For example, 70000 reaches Java as
            // 70000, a value none of the short overloads in this class could carry.
            __args[0] = new JValue(p0);
            // This is the same dispatch choice as in the other wrappers. Virtual dispatch is used
            // only for the exact bound type; subclasses go non-virtually to ThresholdClass so that
            // the managed override is not re-entered.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setQuantidadeProduto_I, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setQuantidadeProduto", "(I)V"), __args);
        }

        /// <summary>
        /// This is the connector for the int overload of setRedeDestino. The short overload has its
        /// own connector and cached delegate further down, because each Java overload registers
        /// separately.
        /// </summary>
        private static Delegate GetSetRedeDestino_IHandler()
        {
            if (cb_setRedeDestino_I == null)
                cb_setRedeDestino_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetRedeDestino_I));
            return cb_setRedeDestino_I;
        }

        /// <summary>
        /// Java enters here only for setRedeDestino(I)V. The (S)V overload arrives through
        /// n_SetRedeDestino_S.
        /// </summary>
        private static void n_SetRedeDestino_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // p0 is an int, so this resolves to SetRedeDestino(int), keeping Java's choice of
            // overload.
            __this.SetRedeDestino(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setRedeDestino' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register("setRedeDestino", "(I)V", "GetSetRedeDestino_IHandler")]
        public virtual unsafe void SetRedeDestino(int p0)
        {
            // The int and short overloads use separate ID fields because setRedeDestino (I)V and
            // (S)V are distinct Java methods with distinct method IDs.
            if (id_setRedeDestino_I == IntPtr.Zero)
                id_setRedeDestino_I = JNIEnv.GetMethodID(class_ref, "setRedeDestino", "(I)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0);
            // The virtual call uses the ID cached from class_ref. The else branch resolves "(I)V"
            // on ThresholdClass, so a subclass still reaches the int overload rather than the
            // short one.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setRedeDestino_I, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setRedeDestino", "(I)V"), __args);
        }

        /// <summary>
        /// This connector is for the short overload. Its delegate type takes a short where the int
        /// handler's takes an int, matching the (S)V signature.
        /// </summary>
        private static Delegate GetSetRedeDestino_SHandler()
        {
            if (cb_setRedeDestino_S == null)
                cb_setRedeDestino_S = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPS_V(n_SetRedeDestino_S));
            return cb_setRedeDestino_S;
        }

        /// <summary>
        /// Java's short argument arrives here as a C# short, with no widening.
        /// </summary>
        private static void n_SetRedeDestino_S(IntPtr jnienv, IntPtr native__this, short p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // p0 is a short, so this resolves to SetRedeDestino(short). If it were widened to int
            // first, a managed override of the int overload would run instead.
            __this.SetRedeDestino(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setRedeDestino' and count(parameter)=1 and parameter[1][@type='short']]"
        [global::Android.Runtime.Register("setRedeDestino", "(S)V", "GetSetRedeDestino_SHandler")]
        public virtual unsafe void SetRedeDestino(short p0)
        {
            // The signature string must match the Java declaration exactly. Using "(I)V" here
            // would resolve the other overload, and a signature that exists on neither would make
            // GetMethodID fail.
            if (id_setRedeDestino_S == IntPtr.Zero)
                id_setRedeDestino_S = JNIEnv.GetMethodID(class_ref, "setRedeDestino", "(S)V");
            JValue* __args = stackalloc JValue[1];
            // A managed caller writing SetRedeDestino(300) gets the int overload, because the
            // literal is an int. Only an explicit short such as (short)300 or a short variable
            // reaches this wrapper.
            __args[0] = new JValue(p0);
            // The non-virtual branch passes the same stack-allocated argument as the virtual
            // branch, so both paths see an identical short value.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setRedeDestino_S, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setRedeDestino", "(S)V"), __args);
        }

        /// <summary>
        /// This is the connector for setRestricoes. Its delegate takes a third IntPtr because a
        /// Java String arrives as an object reference rather than a primitive.
        /// </summary>
        private static Delegate GetSetRestricoes_Ljava_lang_String_Handler()
        {
            if (cb_setRestricoes_Ljava_lang_String_ == null)
                cb_setRestricoes_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetRestricoes_Ljava_lang_String_));
            return cb_setRestricoes_Ljava_lang_String_;
        }

        /// <summary>
        /// native_p0 is a JNI reference to the Java string, or IntPtr.Zero when Java passed null.
        /// </summary>
        private static void n_SetRestricoes_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The Java string is converted to a managed string before the override runs.
            // DoNotTransfer leaves native_p0 owned by the Java caller, so it is not deleted here.
            var p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetRestricoes(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setRestricoes' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register("setRestricoes", "(Ljava/lang/String;)V", "GetSetRestricoes_Ljava_lang_String_Handler")]
        public virtual unsafe void SetRestricoes(string? p0)
        {
            // The ID is resolved before any Java string is created, so a failed lookup throws
            // before a local reference exists that would need cleanup.
            if (id_setRestricoes_Ljava_lang_String_ == IntPtr.Zero)
                id_setRestricoes_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setRestricoes", "(Ljava/lang/String;)V");
            // This creates a new Java string holding p0 and returns a JNI local reference to it.
            // That reference belongs to this method and must be released, which the finally block
            // does.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            // The try/finally releases the local reference even when the Java call throws. Without
            // it, repeated calls on a long-lived thread could fill the JNI local reference table.
            try
            {
                JValue* __args = stackalloc JValue[1];
                // JValue wraps the object reference itself, so Java receives the string created
                // just above rather than a copy made here.
                __args[0] = new JValue(native_p0);
                // The dispatch choice is the same as in the primitive setters. Only the argument
                // type differs.
                if (((object)this).GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setRestricoes_Ljava_lang_String_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setRestricoes", "(Ljava/lang/String;)V"), __args);
            }
            finally
            {
                // Deleting the local reference after the call leaves the string object in Java's
                // hands. The Java side keeps it alive as long as it holds its own reference.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// This is the connector for setSenhaPinPad. It is built and cached the same way as the
        /// other string-setter connectors, in its own cb_ field.
        /// </summary>
        private static Delegate GetSetSenhaPinPad_Ljava_lang_String_Handler()
        {
            if (cb_setSenhaPinPad_Ljava_lang_String_ == null)
                cb_setSenhaPinPad_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetSenhaPinPad_Ljava_lang_String_));
            return cb_setSenhaPinPad_Ljava_lang_String_;
        }

        /// <summary>
        /// This is the callback Java uses for setSenhaPinPad when a managed subclass overrides it.
        /// </summary>
        private static void n_SetSenhaPinPad_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The string is converted to managed form before the virtual call, so an override
            // works with a plain string and never sees the JNI reference.
            var p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetSenhaPinPad(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setSenhaPinPad' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register("setSenhaPinPad", "(Ljava/lang/String;)V", "GetSetSenhaPinPad_Ljava_lang_String_Handler")]
        public virtual unsafe void SetSenhaPinPad(string? p0)
        {
            // The ID comes from class_ref and is cached for every later call on any instance.
            if (id_setSenhaPinPad_Ljava_lang_String_ == IntPtr.Zero)
                id_setSenhaPinPad_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setSenhaPinPad", "(Ljava/lang/String;)V");
            // This local reference is released in the finally block below, whatever the outcome of
            // the Java call.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_p0);
                // For a subclass, the non-virtual call makes base.SetSenhaPinPad inside an
                // override reach Java's implementation rather than loop back into managed code.
                if (((object)this).GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setSenhaPinPad_Ljava_lang_String_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setSenhaPinPad", "(Ljava/lang/String;)V"), __args);
            }
            finally
            {
                // This frees only the local reference created in this method. The managed string
                // p0 is untouched.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// This is the connector for setSequencial, which has only an int overload here.
        /// </summary>
        private static Delegate GetSetSequencial_IHandler()
        {
            if (cb_setSequencial_I == null)
                cb_setSequencial_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetSequencial_I));
            return cb_setSequencial_I;
        }

        /// <summary>
        /// This is the callback for setSequencial(I)V.
        /// </summary>
        private static void n_SetSequencial_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The value passes to the managed override exactly as Java sent it.
            __this.SetSequencial(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setSequencial' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register("setSequencial", "(I)V", "GetSetSequencial_IHandler")]
        public virtual unsafe void SetSequencial(int p0)
        {
            // Each wrapper caches its own ID. This one is used only for setSequencial with
            // signature (I)V.
            if (id_setSequencial_I == IntPtr.Zero)
                id_setSequencial_I = JNIEnv.GetMethodID(class_ref, "setSequencial", "(I)V");
            JValue* __args = stackalloc JValue[1];
            // Any int, including negative values or zero, is passed through; this wrapper itself
            // applies no range check.
            __args[0] = new JValue(p0);
            // This uses the same exact-type test as the other wrappers. A subclass whose own type
            // differs from ThresholdType takes the non-virtual path.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setSequencial_I, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setSequencial", "(I)V"), __args);
        }

        /// <summary>
        /// This is the connector for setSupervisor. Its cached delegate is kept in
        /// cb_setSupervisor_Ljava_lang_String_ once it is first built.
        /// </summary>
        private static Delegate GetSetSupervisor_Ljava_lang_String_Handler()
        {
            if (cb_setSupervisor_Ljava_lang_String_ == null)
                cb_setSupervisor_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetSupervisor_Ljava_lang_String_));
            return cb_setSupervisor_Ljava_lang_String_;
        }

        /// <summary>
        /// This is the callback for setSupervisor(Ljava/lang/String;)V.
        /// </summary>
        private static void n_SetSupervisor_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The converted string is a managed value independent of native_p0, which stays owned
            // by the Java caller.
            var p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetSupervisor(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setSupervisor' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register("setSupervisor", "(Ljava/lang/String;)V", "GetSetSupervisor_Ljava_lang_String_Handler")]
        public virtual unsafe void SetSupervisor(string? p0)
        {
            // The lookup happens ahead of NewString, so nothing needs freeing if resolution fails.
            if (id_setSupervisor_Ljava_lang_String_ == IntPtr.Zero)
                id_setSupervisor_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setSupervisor", "(Ljava/lang/String;)V");
            // This allocates a Java string and a local reference that the finally block below must
            // delete.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_p0);
                // The same argument block serves both dispatch paths; only the target method ID
                // and the class used differ.
                if (((object)this).GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setSupervisor_Ljava_lang_String_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setSupervisor", "(Ljava/lang/String;)V"), __args);
            }
            finally
            {
                // This cleanup runs on both success and exception, keeping the local reference
                // count balanced per call.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// This is the connector for setTamDadosEntrada, which is bound here with an int parameter
        /// only.
        /// </summary>
        private static Delegate GetSetTamDadosEntrada_IHandler()
        {
            if (cb_setTamDadosEntrada_I == null)
                cb_setTamDadosEntrada_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetTamDadosEntrada_I));
            return cb_setTamDadosEntrada_I;
        }

        /// <summary>
        /// Java reaches this only when a managed subclass overrides setTamDadosEntrada.
        /// </summary>
        private static void n_SetTamDadosEntrada_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // This calls the int wrapper, matching the (I)V signature registered in the attribute
            // below.
            __this.SetTamDadosEntrada(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setTamDadosEntrada' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register("setTamDadosEntrada", "(I)V", "GetSetTamDadosEntrada_IHandler")]
        public virtual unsafe void SetTamDadosEntrada(int p0)
        {
            // The ID is resolved once from class_ref and reused.
            if (id_setTamDadosEntrada_I == IntPtr.Zero)
                id_setTamDadosEntrada_I = JNIEnv.GetMethodID(class_ref, "setTamDadosEntrada", "(I)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0);
            // Exact type means a plain Java call. Otherwise the call is non-virtual on
            // ThresholdClass, so an overriding subclass does not recurse through the callback
            // above.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setTamDadosEntrada_I, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTamDadosEntrada", "(I)V"), __args);
        }

        /// <summary>
        /// This is the connector for the int overload of setTamDadosTx. The short overload is
        /// registered separately just below.
        /// </summary>
        private static Delegate GetSetTamDadosTx_IHandler()
        {
            if (cb_setTamDadosTx_I == null)
                cb_setTamDadosTx_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetTamDadosTx_I));
            return cb_setTamDadosTx_I;
        }

        /// <summary>
        /// This is the callback for setTamDadosTx(I)V.
        /// </summary>
        private static void n_SetTamDadosTx_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // p0 is an int, so this resolves to the int overload of SetTamDadosTx.
            __this.SetTamDadosTx(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setTamDadosTx' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register("setTamDadosTx", "(I)V", "GetSetTamDadosTx_IHandler")]
        public virtual unsafe void SetTamDadosTx(int p0)
        {
            // id_setTamDadosTx_I and id_setTamDadosTx_S hold different method IDs for the two Java
            // overloads.
            if (id_setTamDadosTx_I == IntPtr.Zero)
                id_setTamDadosTx_I = JNIEnv.GetMethodID(class_ref, "setTamDadosTx", "(I)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0);
            // The non-virtual path resolves "(I)V" on ThresholdClass, so it keeps to the int
            // overload.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setTamDadosTx_I, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTamDadosTx", "(I)V"), __args);
        }

        /// <summary>
        /// This is the connector for the short overload of setTamDadosTx.
        /// </summary>
        private static Delegate GetSetTamDadosTx_SHandler()
        {
            if (cb_setTamDadosTx_S == null)
                cb_setTamDadosTx_S = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPS_V(n_SetTamDadosTx_S));
            return cb_setTamDadosTx_S;
        }

        /// <summary>
        /// This is the callback for setTamDadosTx(S)V, with the argument arriving as a C# short.
        /// </summary>
        private static void n_SetTamDadosTx_S(IntPtr jnienv, IntPtr native__this, short p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Resolves to SetTamDadosTx(short), because p0 is a short, so an override of the short
            // overload runs.
            __this.SetTamDadosTx(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setTamDadosTx' and count(parameter)=1 and parameter[1][@type='short']]"
        [global::Android.Runtime.Register("setTamDadosTx", "(S)V", "GetSetTamDadosTx_SHandler")]
        public virtual unsafe void SetTamDadosTx(short p0)
        {
            // The ID is kept in a field distinct from the int overload's, since "(S)V" names a
            // different Java method.
            if (id_setTamDadosTx_S == IntPtr.Zero)
                id_setTamDadosTx_S = JNIEnv.GetMethodID(class_ref, "setTamDadosTx", "(S)V");
            JValue* __args = stackalloc JValue[1];
            // A caller passing 5 as an int literal lands in the int overload. Only (short)5 or a
            // short variable reaches this wrapper and Java's (S)V method.
            __args[0] = new JValue(p0);
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setTamDadosTx_S, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTamDadosTx", "(S)V"), __args);
        }

        /// <summary>
        /// This is the connector for the int overload of setTamMaxDadosRx.
        /// </summary>
        private static Delegate GetSetTamMaxDadosRx_IHandler()
        {
            if (cb_setTamMaxDadosRx_I == null)
                cb_setTamMaxDadosRx_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetTamMaxDadosRx_I));
            return cb_setTamMaxDadosRx_I;
        }

        /// <summary>
        /// This is the callback for setTamMaxDadosRx(I)V.
        /// </summary>
        private static void n_SetTamMaxDadosRx_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // p0 is an int, so this resolves to SetTamMaxDadosRx(int).
            __this.SetTamMaxDadosRx(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setTamMaxDadosRx' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register("setTamMaxDadosRx", "(I)V", "GetSetTamMaxDadosRx_IHandler")]
        public virtual unsafe void SetTamMaxDadosRx(int p0)
        {
            // This ID is separate from id_setTamMaxDadosRx_S because the int and short Java
            // overloads resolve independently.
            if (id_setTamMaxDadosRx_I == IntPtr.Zero)
                id_setTamMaxDadosRx_I = JNIEnv.GetMethodID(class_ref, "setTamMaxDadosRx", "(I)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0);
            // This is the same exact-type test as the other wrappers. The non-virtual branch looks
            // up "(I)V" on ThresholdClass each time it is taken.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setTamMaxDadosRx_I, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTamMaxDadosRx", "(I)V"), __args);
        }

        /// <summary>
        /// This is the connector for the short overload of setTamMaxDadosRx.
        /// </summary>
        private static Delegate GetSetTamMaxDadosRx_SHandler()
        {
            if (cb_setTamMaxDadosRx_S == null)
                cb_setTamMaxDadosRx_S = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPS_V(n_SetTamMaxDadosRx_S));
            return cb_setTamMaxDadosRx_S;
        }

        /// <summary>
        /// This is the callback for setTamMaxDadosRx(S)V.
        /// </summary>
        private static void n_SetTamMaxDadosRx_S(IntPtr jnienv, IntPtr native__this, short p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // With a short p0, this resolves to the short wrapper and keeps the overload Java
            // chose.
            __this.SetTamMaxDadosRx(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setTamMaxDadosRx' and count(parameter)=1 and parameter[1][@type='short']]"
        [global::Android.Runtime.Register("setTamMaxDadosRx", "(S)V", "GetSetTamMaxDadosRx_SHandler")]
        public virtual unsafe void SetTamMaxDadosRx(short p0)
        {
            // The lookup uses "(S)V", so the short Java method is bound here.
            if (id_setTamMaxDadosRx_S == IntPtr.Zero)
                id_setTamMaxDadosRx_S = JNIEnv.GetMethodID(class_ref, "setTamMaxDadosRx", "(S)V");
            JValue* __args = stackalloc JValue[1];
            // A short holds -32768 to 32767. A value such as 40000 can only be sent through the
            // int overload, and casting it to short would turn it into -25536.
            __args[0] = new JValue(p0);
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setTamMaxDadosRx_S, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTamMaxDadosRx", "(S)V"), __args);
        }

        /// <summary>
        /// This is the connector for the int overload of setTamMaxDadosServico.
        /// </summary>
        private static Delegate GetSetTamMaxDadosServico_IHandler()
        {
            if (cb_setTamMaxDadosServico_I == null)
                cb_setTamMaxDadosServico_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetTamMaxDadosServico_I));
            return cb_setTamMaxDadosServico_I;
        }

        /// <summary>
        /// This is the callback for setTamMaxDadosServico(I)V.
        /// </summary>
        private static void n_SetTamMaxDadosServico_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // p0 is an int, so the int overload handles it.
            __this.SetTamMaxDadosServico(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setTamMaxDadosServico' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register("setTamMaxDadosServico", "(I)V", "GetSetTamMaxDadosServico_IHandler")]
        public virtual unsafe void SetTamMaxDadosServico(int p0)
        {
            // This resolves the int overload once against class_ref.
            if (id_setTamMaxDadosServico_I == IntPtr.Zero)
                id_setTamMaxDadosServico_I = JNIEnv.GetMethodID(class_ref, "setTamMaxDadosServico", "(I)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0);
            // Subclasses take the non-virtual path, so base calls from an override reach Java's
            // implementation.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setTamMaxDadosServico_I, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTamMaxDadosServico", "(I)V"), __args);
        }

        /// <summary>
        /// This is the connector for the short overload of setTamMaxDadosServico.
        /// </summary>
        private static Delegate GetSetTamMaxDadosServico_SHandler()
        {
            if (cb_setTamMaxDadosServico_S == null)
                cb_setTamMaxDadosServico_S = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPS_V(n_SetTamMaxDadosServico_S));
            return cb_setTamMaxDadosServico_S;
        }

        /// <summary>
        /// This is the callback for setTamMaxDadosServico(S)V.
        /// </summary>
        private static void n_SetTamMaxDadosServico_S(IntPtr jnienv, IntPtr native__this, short p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // With p0 a short, this resolves to SetTamMaxDadosServico(short).
            __this.SetTamMaxDadosServico(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setTamMaxDadosServico' and count(parameter)=1 and parameter[1][@type='short']]"
        [global::Android.Runtime.Register("setTamMaxDadosServico", "(S)V", "GetSetTamMaxDadosServico_SHandler")]
        public virtual unsafe void SetTamMaxDadosServico(short p0)
        {
            // "(S)V" selects the short Java overload and is cached in its own field.
            if (id_setTamMaxDadosServico_S == IntPtr.Zero)
                id_setTamMaxDadosServico_S = JNIEnv.GetMethodID(class_ref, "setTamMaxDadosServico", "(S)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0);
            // The exact-type check means a managed subclass never uses the cached virtual ID in
            // this wrapper.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setTamMaxDadosServico_S, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTamMaxDadosServico", "(S)V"), __args);
        }

        /// <summary>
        /// This is the connector for setTamanhoMaximo, which has only an int overload in this
        /// binding.
        /// </summary>
        private static Delegate GetSetTamanhoMaximo_IHandler()
        {
            if (cb_setTamanhoMaximo_I == null)
                cb_setTamanhoMaximo_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetTamanhoMaximo_I));
            return cb_setTamanhoMaximo_I;
        }

        /// <summary>
        /// This is the callback for setTamanhoMaximo(I)V.
        /// </summary>
        private static void n_SetTamanhoMaximo_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The value goes unchanged to the managed override.
            __this.SetTamanhoMaximo(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setTamanhoMaximo' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register("setTamanhoMaximo", "(I)V", "GetSetTamanhoMaximo_IHandler")]
        public virtual unsafe void SetTamanhoMaximo(int p0)
        {
            // The ID is resolved once and reused for all instances.
            if (id_setTamanhoMaximo_I == IntPtr.Zero)
                id_setTamanhoMaximo_I = JNIEnv.GetMethodID(class_ref, "setTamanhoMaximo", "(I)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0);
            // This wrapper only forwards the value; it does not compare it with the value set
            // through SetTamanhoMinimo.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setTamanhoMaximo_I, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTamanhoMaximo", "(I)V"), __args);
        }

        /// <summary>
        /// This is the connector for setTamanhoMinimo, with its delegate cached in
        /// cb_setTamanhoMinimo_I.
        /// </summary>
        private static Delegate GetSetTamanhoMinimo_IHandler()
        {
            if (cb_setTamanhoMinimo_I == null)
                cb_setTamanhoMinimo_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetTamanhoMinimo_I));
            return cb_setTamanhoMinimo_I;
        }

        /// <summary>
        /// This is the callback for setTamanhoMinimo(I)V.
        /// </summary>
        private static void n_SetTamanhoMinimo_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The value is forwarded to the virtual wrapper so that an override runs.
            __this.SetTamanhoMinimo(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setTamanhoMinimo' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register("setTamanhoMinimo", "(I)V", "GetSetTamanhoMinimo_IHandler")]
        public virtual unsafe void SetTamanhoMinimo(int p0)
        {
            // This ID is distinct from the one used by SetTamanhoMaximo, even though both
            // signatures are (I)V, because the method names differ.
            if (id_setTamanhoMinimo_I == IntPtr.Zero)
                id_setTamanhoMinimo_I = JNIEnv.GetMethodID(class_ref, "setTamanhoMinimo", "(I)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0);
            // This uses the same dispatch split as the other wrappers: virtual for the exact bound
            // type, non-virtual on ThresholdClass otherwise.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setTamanhoMinimo_I, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTamanhoMinimo", "(I)V"), __args);
        }

        /// <summary>
        /// This is the connector for setTempoEsperaRx, which is bound with an int parameter.
        /// </summary>
        private static Delegate GetSetTempoEsperaRx_IHandler()
        {
            if (cb_setTempoEsperaRx_I == null)
                cb_setTempoEsperaRx_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetTempoEsperaRx_I));
            return cb_setTempoEsperaRx_I;
        }

        /// <summary>
        /// This is the callback for setTempoEsperaRx(I)V.
        /// </summary>
        private static void n_SetTempoEsperaRx_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<JCliSiTefI>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The value passes to the managed override as Java sent it, with no unit conversion in
            // this layer.
            __this.SetTempoEsperaRx(p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setTempoEsperaRx' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register("setTempoEsperaRx", "(I)V", "GetSetTempoEsperaRx_IHandler")]
        public virtual unsafe void SetTempoEsperaRx(int p0)
        {
            // The ID is resolved from class_ref on first use and cached in id_setTempoEsperaRx_I.
            if (id_setTempoEsperaRx_I == IntPtr.Zero)
                id_setTempoEsperaRx_I = JNIEnv.GetMethodID(class_ref, "setTempoEsperaRx", "(I)V");
            JValue* __args = stackalloc JValue[1];
            // Zero and negative values pass through unchanged; any checking of the value happens
            // on the Java side, if at all.
            __args[0] = new JValue(p0);
            // For a subclass, the non-virtual call keeps base.SetTempoEsperaRx from re-entering
            // the managed override through n_SetTempoEsperaRx_I.
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)(object)this).Handle, id_setTempoEsperaRx_I, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)(object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTempoEsperaRx", "(I)V"), __args);
        }
    }
}

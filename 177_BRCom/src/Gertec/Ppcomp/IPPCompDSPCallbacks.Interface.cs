/*
 * Declares the .NET view of a Java display-callback interface, so C# can implement it for a Java
 * library to call, or call a Java implementation through the invoker type named in the interface
 * attribute. Each member pairs a Java method name and JNI signature with the invoker handler that
 * routes calls.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;

namespace BR.Com.Gertec.Ppcomp
{
    [global::Android.Runtime.Register ("br/com/gertec/ppcomp/IPPCompDSPCallbacks", "", "BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacksInvoker")]
    public partial interface IPPCompDSPCallbacks : global::Android.Runtime.IJavaObject, IDisposable
    {
        [global::Android.Runtime.Register ("Clear", "()V", "GetClearHandler:BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacksInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        void Clear ();

        /// <summary>
        /// The java.util.List argument in the JNI signature is surfaced here as
        /// IList&lt;string&gt;.
        /// </summary>
        [global::Android.Runtime.Register ("MenuShow", "(JLjava/util/List;I)I", "GetMenuShow_JLjava_util_List_IHandler:BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacksInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        int MenuShow (long p0, global::System.Collections.Generic.IList<string> p1, int p2);

        /// <summary>
        /// AtomicLong is a mutable Java object, so the implementation can hand a value back through
        /// it besides the int result.
        /// </summary>
        [global::Android.Runtime.Register ("MenuStart", "(Ljava/lang/String;Ljava/util/concurrent/atomic/AtomicLong;)I", "GetMenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_Handler:BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacksInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        int MenuStart (string p0, global::Java.Util.Concurrent.Atomic.AtomicLong p1);

        [global::Android.Runtime.Register ("Text", "(JLjava/lang/String;Ljava/lang/String;)V", "GetText_JLjava_lang_String_Ljava_lang_String_Handler:BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacksInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        void Text (long p0, string p1, string p2);
    }
}

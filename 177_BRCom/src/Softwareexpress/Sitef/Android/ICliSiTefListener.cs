/*
 * Declares two Java interfaces for .NET use: a listener that receives data and transaction-result
 * events, and a driver with byte-array read and write calls plus start, flush and terminate. Each
 * member's attribute binds a Java method name and JNI signature to a handler on the matching
 * invoker type, which wraps Java objects implementing the interface.
 */
using Android.Runtime;
using Java.Util;
using System;
using Java.Interop;

namespace BR.Com.Softwareexpress.Sitef.Android
{
    [global::Android.Runtime.Register("br/com/softwareexpress/sitef/android/ICliSiTefListener", "", "BR.Com.Softwareexpress.Sitef.Android.ICliSiTefListenerInvoker")]
    public partial interface ICliSiTefListener : global::Java.Util.IEventListener, global::Android.Runtime.IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Signature (IIIII[B)V: five ints and a Java byte array, nothing returned.
        /// </summary>
        [global::Android.Runtime.Register("onData", "(IIIII[B)V", "GetOnData_IIIIIarrayBHandler:BR.Com.Softwareexpress.Sitef.Android.ICliSiTefListenerInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        void OnData(int p0, int p1, int p2, int p3, int p4, byte[] p5);

        /// <summary>
        /// Signature (II)V: two ints, nothing returned.
        /// </summary>
        [global::Android.Runtime.Register("onTransactionResult", "(II)V", "GetOnTransactionResult_IIHandler:BR.Com.Softwareexpress.Sitef.Android.ICliSiTefListenerInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        void OnTransactionResult(int p0, int p1);
    }




    [global::Android.Runtime.Register("br/com/softwareexpress/sitef/android/IPinPadDriver", "", "BR.Com.Softwareexpress.Sitef.Android.IPinPadDriverInvoker")]
    public partial interface IPinPadDriver : IJavaObject, IDisposable
    {
        [global::Android.Runtime.Register("flush", "()V", "GetFlushHandler:BR.Com.Softwareexpress.Sitef.Android.IPinPadDriverInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        void Flush();

        /// <summary>
        /// Signature ([BII)I: a byte array and two ints in, an int out.
        /// </summary>
        [global::Android.Runtime.Register("read", "([BII)I", "GetRead_arrayBIIHandler:BR.Com.Softwareexpress.Sitef.Android.IPinPadDriverInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        int Read(byte[] p0, int p1, int p2);

        /// <summary>
        /// Returns the Java boolean from start, signature ()Z.
        /// </summary>
        [global::Android.Runtime.Register("start", "()Z", "GetStartHandler:BR.Com.Softwareexpress.Sitef.Android.IPinPadDriverInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        bool Start();

        [global::Android.Runtime.Register("terminate", "()V", "GetTerminateHandler:BR.Com.Softwareexpress.Sitef.Android.IPinPadDriverInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        void Terminate();

        /// <summary>
        /// Signature ([BI)I: a byte array and one int in, an int out.
        /// </summary>
        [global::Android.Runtime.Register("write", "([BI)I", "GetWrite_arrayBIHandler:BR.Com.Softwareexpress.Sitef.Android.IPinPadDriverInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        int Write(byte[] p0, int p1);
    }
}

/*
 * Declares the .NET binding for the Java IPinPad interface: a presence check, a yes/no read that
 * takes a string, and display-message calls, each routed to a handler on the named invoker type.
 */
using System;
using Android.Runtime;

namespace BR.Com.Softwareexpress.Sitef.Android.Modules
{

    [global::Android.Runtime.Register("br/com/softwareexpress/sitef/android/modules/IPinPad", "", "BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPadInvoker")]
    public partial interface IPinPad : global::Android.Runtime.IJavaObject, IDisposable
    {
        /// <summary>
        /// Maps the Java boolean getter isPresent to a get-only property.
        /// </summary>
        bool IsPresent
        {
            [global::Android.Runtime.Register("isPresent", "()Z", "GetIsPresentHandler:BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPadInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
            get;
        }

        /// <summary>
        /// Signature (Ljava/lang/String;)I: a string in, an int result.
        /// </summary>
        [global::Android.Runtime.Register("readYesNo", "(Ljava/lang/String;)I", "GetReadYesNo_Ljava_lang_String_Handler:BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPadInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        int ReadYesNo(string p0);

        [global::Android.Runtime.Register("setDisplayMessage", "(Ljava/lang/String;)I", "GetSetDisplayMessage_Ljava_lang_String_Handler:BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPadInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        int SetDisplayMessage(string p0);

        /// <summary>
        /// Overloads the Java setDisplayMessage by JNI signature; this form adds a boolean and uses
        /// a distinct handler name ending in _ZHandler.
        /// </summary>
        [global::Android.Runtime.Register("setDisplayMessage", "(Ljava/lang/String;Z)I", "GetSetDisplayMessage_Ljava_lang_String_ZHandler:BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPadInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        int SetDisplayMessage(string p0, bool p1);

    }
}

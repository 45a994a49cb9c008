/*
 * Declares the .NET binding for the Java IBarcode interface, with a read-only type getter and a
 * string validator, both routed through the named invoker type.
 */
using System;
using Android.Runtime;

namespace BR.Com.Softwareexpress.Sitef.Android.Modules
{
    [global::Android.Runtime.Register("br/com/softwareexpress/sitef/android/modules/IBarcode", "", "BR.Com.Softwareexpress.Sitef.Android.Modules.IBarcodeInvoker")]
    public partial interface IBarcode : global::Android.Runtime.IJavaObject, IDisposable
    {
        /// <summary>
        /// Exposes the Java getter getBarcodeType as a get-only property; there is no setter
        /// binding.
        /// </summary>
        int BarcodeType
        {
            [global::Android.Runtime.Register("getBarcodeType", "()I", "GetGetBarcodeTypeHandler:BR.Com.Softwareexpress.Sitef.Android.Modules.IBarcodeInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
            get;
        }

        [global::Android.Runtime.Register("validate", "(Ljava/lang/String;)I", "GetValidate_Ljava_lang_String_Handler:BR.Com.Softwareexpress.Sitef.Android.Modules.IBarcodeInvoker, Draberix.Solus.Pdv.Infrastructure.Payment.Bindings.Gertec")]
        int Validate(string p0);

    }
}

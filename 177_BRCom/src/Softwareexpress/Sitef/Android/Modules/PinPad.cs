/*
 * Exposes the int status and key codes of the Java IPinPad class to .NET as constants, so pin pad
 * results can be compared by name. Each constant's Register attribute ties it to the Java field
 * with the matching upper-case name. The values are neither contiguous nor declared in numeric
 * order: PinpadInvalidCall 10 follows PinpadNoApplication 22, and PinpadNoCard 43 follows
 * PinpadBusy 44. Code should therefore test against the names rather than assume ranges. Every
 * value is distinct, so each code maps back to exactly one name, and PinPadConsts exists only as a
 * name that no code can compile against.
 */
using System;
using Android.Runtime;

namespace BR.Com.Softwareexpress.Sitef.Android.Modules
{
    // Metadata.xml XPath class reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']"
    [Register ("br/com/softwareexpress/sitef/android/modules/IPinPad", DoNotGenerateAcw=true)]
    public  abstract class PinPad : global::Java.Lang.Object
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_OK']"
        [Register ("PINPAD_OK")]
        public const int PinpadOk = (int) 0;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_PROCESSING']"
        [Register ("PINPAD_PROCESSING")]
        public const int PinpadProcessing = (int) 1;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_NOTIFY']"
        [Register ("PINPAD_NOTIFY")]
        public const int PinpadNotify = (int) 2;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_F1']"
        [Register ("PINPAD_F1")]
        public const int PinpadF1 = (int) 4;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_F2']"
        [Register ("PINPAD_F2")]
        public const int PinpadF2 = (int) 5;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_F3']"
        [Register ("PINPAD_F3")]
        public const int PinpadF3 = (int) 6;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_F4']"
        [Register ("PINPAD_F4")]
        public const int PinpadF4 = (int) 7;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_BACKSPACE']"
        [Register ("PINPAD_BACKSPACE")]
        public const int PinpadBackspace = (int) 8;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_CANCEL']"
        [Register ("PINPAD_CANCEL")]
        public const int PinpadCancel = (int) 13;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_ALREADY_OPEN']"
        [Register ("PINPAD_ALREADY_OPEN")]
        public const int PinpadAlreadyOpen = (int) 14;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_NOT_OPEN']"
        [Register ("PINPAD_NOT_OPEN")]
        public const int PinpadNotOpen = (int) 15;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_EXEC_ERROR']"
        [Register ("PINPAD_EXEC_ERROR")]
        public const int PinpadExecError = (int) 16;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_INVALID_MODEL']"
        [Register ("PINPAD_INVALID_MODEL")]
        public const int PinpadInvalidModel = (int) 17;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_NO_FUNCTION']"
        [Register ("PINPAD_NO_FUNCTION")]
        public const int PinpadNoFunction = (int) 18;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_TABLE_EXPIRED']"
        [Register ("PINPAD_TABLE_EXPIRED")]
        public const int PinpadTableExpired = (int) 20;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_TABLE_ERROR']"
        [Register ("PINPAD_TABLE_ERROR")]
        public const int PinpadTableError = (int) 21;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_NO_APPLICATION']"
        [Register ("PINPAD_NO_APPLICATION")]
        public const int PinpadNoApplication = (int) 22;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_INVALID_CALL']"
        [Register ("PINPAD_INVALID_CALL")]
        public const int PinpadInvalidCall = (int) 10;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_INVALID_PARAMETER']"
        [Register ("PINPAD_INVALID_PARAMETER")]
        public const int PinpadInvalidParameter = (int) 11;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_TIMEOUT']"
        [Register ("PINPAD_TIMEOUT")]
        public const int PinpadTimeout = (int) 12;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_PORT_ERROR']"
        [Register ("PINPAD_PORT_ERROR")]
        public const int PinpadPortError = (int) 30;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_COMMUNICATION_ERROR']"
        [Register ("PINPAD_COMMUNICATION_ERROR")]
        public const int PinpadCommunicationError = (int) 31;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_UNKNOWN_STAT']"
        [Register ("PINPAD_UNKNOWN_STAT")]
        public const int PinpadUnknownStat = (int) 32;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_BUSY']"
        [Register ("PINPAD_BUSY")]
        public const int PinpadBusy = (int) 44;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_NO_CARD']"
        [Register ("PINPAD_NO_CARD")]
        public const int PinpadNoCard = (int) 43;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_ERROR_PIN']"
        [Register ("PINPAD_ERROR_PIN")]
        public const int PinpadErrorPin = (int) 42;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_SAM_ERROR']"
        [Register ("PINPAD_SAM_ERROR")]
        public const int PinpadSamError = (int) 50;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_NO_SAM']"
        [Register ("PINPAD_NO_SAM")]
        public const int PinpadNoSam = (int) 51;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_SAM_INVALID']"
        [Register ("PINPAD_SAM_INVALID")]
        public const int PinpadSamInvalid = (int) 52;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_CARD_INVALID']"
        [Register ("PINPAD_CARD_INVALID")]
        public const int PinpadCardInvalid = (int) 62;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_CARD_BLOCKED']"
        [Register ("PINPAD_CARD_BLOCKED")]
        public const int PinpadCardBlocked = (int) 63;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_CARD_NOT_AUTHORIZED']"
        [Register ("PINPAD_CARD_NOT_AUTHORIZED")]
        public const int PinpadCardNotAuthorized = (int) 64;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_CARD_EXPIRED']"
        [Register ("PINPAD_CARD_EXPIRED")]
        public const int PinpadCardExpired = (int) 65;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_DUMB_CARD']"
        [Register ("PINPAD_DUMB_CARD")]
        public const int PinpadDumbCard = (int) 60;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_CARD_PROBLEMS']"
        [Register ("PINPAD_CARD_PROBLEMS")]
        public const int PinpadCardProblems = (int) 68;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_CARD_INVALID_DATA']"
        [Register ("PINPAD_CARD_INVALID_DATA")]
        public const int PinpadCardInvalidData = (int) 69;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_LIMIT_EXCEEDED']"
        [Register ("PINPAD_LIMIT_EXCEEDED")]
        public const int PinpadLimitExceeded = (int) 73;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_CARDNOTEFFECT']"
        [Register ("PINPAD_CARDNOTEFFECT")]
        public const int PinpadCardnoteffect = (int) 74;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_NO_BALANCE']"
        [Register ("PINPAD_NO_BALANCE")]
        public const int PinpadNoBalance = (int) 72;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_ERROR_FALLBACK']"
        [Register ("PINPAD_ERROR_FALLBACK")]
        public const int PinpadErrorFallback = (int) 76;

        // Metadata.xml XPath field reference: path="/api/package[@name='br.com.softwareexpress.sitef.android.modules']/class[@name='IPinPad']/field[@name='PINPAD_VCINVCURR']"
        [Register ("PINPAD_VCINVCURR")]
        public const int PinpadVcinvcurr = (int) 75;

        /// <summary>
        /// Internal and parameterless, so code outside this assembly cannot derive from the
        /// abstract class; with DoNotGenerateAcw the type maps onto the existing Java class and
        /// serves only as a holder for the constants.
        /// </summary>
        internal PinPad ()
        {
        }
    }

    /// <summary>
    /// The true argument makes any reference to PinPadConsts a compile error that points to PinPad,
    /// while inheriting from PinPad means the same constant names would resolve to the same values.
    /// </summary>
    [Obsolete ("Use the 'PinPad' type. This type will be removed in a future release.", true)]
    [global::Android.Runtime.Register ("br/com/softwareexpress/sitef/android/modules/IPinPad", DoNotGenerateAcw=true)]
    public  abstract class PinPadConsts : global::BR.Com.Softwareexpress.Sitef.Android.Modules.PinPad
    {
        /// <summary>
        /// Private, so this type can be neither instantiated nor subclassed.
        /// </summary>
        private PinPadConsts ()
        {
        }
    }
}

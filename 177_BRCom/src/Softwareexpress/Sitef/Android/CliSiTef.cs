/*
 * Exposes a Java class to C# through JNI. Each property and method looks up a JNI field or method
 * ID on first use and caches it in a static field. It then turns its arguments into JValue
 * entries, calls the matching Java member on the object's Handle (or on the class, for Instance)
 * and converts the result back to a managed value. All IDs are resolved against class_ref, which
 * lazily finds the Java class and keeps it, so every member depends on that one lookup. Java
 * strings and arrays made for a call are released in finally blocks. Context, Activity, Handler
 * and listener arguments are held with GC.KeepAlive until the Java call returns.
 */
using System;
using Android.Runtime;

namespace BR.Com.Softwareexpress.Sitef.Android
{
    /// <summary>
    /// Ties this managed type to the existing Java class at that path. DoNotGenerateAcw tells the
    /// build not to emit a Java callable wrapper, so this type wraps the Java class rather than
    /// defining a new Java type of its own.
    /// </summary>
    [Register("br/com/softwareexpress/sitef/android/CliSiTef", DoNotGenerateAcw = true)]
    public sealed class CliSiTef : Java.Lang.Object
    {
        /// <summary>
        /// These constants copy the Java static fields named in their Register attributes. A C#
        /// const is inlined into each caller at compile time, so a caller keeps the value it was
        /// built with even if the Java side later changes. The values in the CMD group are all
        /// distinct, so a switch over them has no duplicate case labels.
        /// </summary>
        [Register("CMD_ABORT_REQUEST")]
        public const int CmdAbortRequest = 23;

        [Register("CMD_CLEAR_HEADER")]
        public const int CmdClearHeader = 16;

        [Register("CMD_CLEAR_MENU_TITLE")]
        public const int CmdClearMenuTitle = 14;

        [Register("CMD_CLEAR_MSG_CASHIER")]
        public const int CmdClearMsgCashier = 11;

        [Register("CMD_CLEAR_MSG_CASHIER_CUSTOMER")]
        public const int CmdClearMsgCashierCustomer = 13;

        [Register("CMD_CLEAR_MSG_CUSTOMER")]
        public const int CmdClearMsgCustomer = 12;

        [Register("CMD_CONFIRMATION")]
        public const int CmdConfirmation = 20;

        [Register("CMD_CONFIRM_GO_BACK")]
        public const int CmdConfirmGoBack = 19;

        [Register("CMD_GET_FIELD")]
        public const int CmdGetField = 30;

        [Register("CMD_GET_FIELD_BARCODE")]
        public const int CmdGetFieldBarcode = 35;

        [Register("CMD_GET_FIELD_CHEQUE")]
        public const int CmdGetFieldCheque = 31;

        [Register("CMD_GET_FIELD_CURRENCY")]
        public const int CmdGetFieldCurrency = 34;

        [Register("CMD_GET_FIELD_INTERNAL")]
        public const int CmdGetFieldInternal = 29;

        [Register("CMD_GET_FIELD_PASSWORD")]
        public const int CmdGetFieldPassword = 33;

        [Register("CMD_GET_FIELD_TRACK")]
        public const int CmdGetFieldTrack = 32;

        [Register("CMD_GET_MASKED_FIELD")]
        public const int CmdGetMaskedField = 41;

        [Register("CMD_GET_MENU_OPTION")]
        public const int CmdGetMenuOption = 21;

        [Register("CMD_GET_PINPAD_CONFIRMATION")]
        public const int CmdGetPinpadConfirmation = 37;

        [Register("CMD_PRESS_ANY_KEY")]
        public const int CmdPressAnyKey = 22;

        [Register("CMD_RESULT_DATA")]
        public const int CmdResultData = 0;

        [Register("CMD_SHOW_HEADER")]
        public const int CmdShowHeader = 15;

        [Register("CMD_SHOW_MENU_TITLE")]
        public const int CmdShowMenuTitle = 4;

        [Register("CMD_SHOW_MSG_CASHIER")]
        public const int CmdShowMsgCashier = 1;

        [Register("CMD_SHOW_MSG_CASHIER_CUSTOMER")]
        public const int CmdShowMsgCashierCustomer = 3;

        [Register("CMD_SHOW_MSG_CUSTOMER")]
        public const int CmdShowMsgCustomer = 2;

        /// <summary>
        /// In the CONFIG group, ConfigOk is 0 and the other codes fill 1 through 13 with no gaps
        /// and no repeats.
        /// </summary>
        [Register("CONFIG_ERROR_CLISITEF_LIBRARY_NOT_FOUND")]
        public const int ConfigErrorClisitefLibraryNotFound = 8;

        [Register("CONFIG_ERROR_INITIALIZING_FILES")]
        public const int ConfigErrorInitializingFiles = 10;

        [Register("CONFIG_ERROR_INVALID_FIELD")]
        public const int ConfigErrorInvalidField = 11;

        [Register("CONFIG_ERROR_INVALID_PATH")]
        public const int ConfigErrorInvalidPath = 13;

        [Register("CONFIG_ERROR_INVALID_SITEF_ADDRESS")]
        public const int ConfigErrorInvalidSitefAddress = 1;

        [Register("CONFIG_ERROR_INVALID_STORE_ID")]
        public const int ConfigErrorInvalidStoreId = 2;

        [Register("CONFIG_ERROR_INVALID_TERMINAL_ID")]
        public const int ConfigErrorInvalidTerminalId = 3;

        [Register("CONFIG_ERROR_MAX_SITEF_IP_REACHED")]
        public const int ConfigErrorMaxSitefIpReached = 9;

        [Register("CONFIG_ERROR_MISSING_COLLECT_FUNCTION")]
        public const int ConfigErrorMissingCollectFunction = 4;

        [Register("CONFIG_ERROR_MISSING_RECEIVE_FUNCTION")]
        public const int ConfigErrorMissingReceiveFunction = 5;

        [Register("CONFIG_ERROR_OUT_OF_MEMORY")]
        public const int ConfigErrorOutOfMemory = 7;

        [Register("CONFIG_ERROR_SECURE_MODE")]
        public const int ConfigErrorSecureMode = 12;

        [Register("CONFIG_ERROR_TCPIP_SETUP")]
        public const int ConfigErrorTcpipSetup = 6;

        [Register("CONFIG_OK")]
        public const int ConfigOk = 0;

        /// <summary>
        /// The EVT group uses each value from 1 through 7 exactly once.
        /// </summary>
        [Register("EVT_BEGIN_BT_STARTUP")]
        public const int EvtBeginBtStartup = 1;

        [Register("EVT_BEGIN_PP_CONFIG")]
        public const int EvtBeginPpConfig = 5;

        [Register("EVT_BEGIN_PP_CONNECT")]
        public const int EvtBeginPpConnect = 3;

        [Register("EVT_BT_PP_DISCONNECT")]
        public const int EvtBtPpDisconnect = 7;

        [Register("EVT_END_BT_STARTUP")]
        public const int EvtEndBtStartup = 2;

        [Register("EVT_END_PP_CONFIG")]
        public const int EvtEndPpConfig = 6;

        [Register("EVT_END_PP_CONNECT")]
        public const int EvtEndPpConnect = 4;

        /// <summary>
        /// Zero until class_ref is first read. FindClass fills it through the ref parameter, so
        /// later reads reuse the stored class reference instead of searching again.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Every GetFieldID, GetMethodID and GetStaticMethodID call below passes this, so the class
        /// lookup runs at most once per successful first use. It is shared by all members and
        /// instances.
        /// </summary>
        internal static IntPtr class_ref => JNIEnv.FindClass("br/com/softwareexpress/sitef/android/CliSiTef", ref java_class_handle);

        /// <summary>
        /// ThresholdClass and ThresholdType tell the Java.Lang.Object base class which Java class
        /// and which managed type this wrapper stands for. Both point at CliSiTef.
        /// </summary>
        protected override IntPtr ThresholdClass => class_ref;

        protected override Type ThresholdType => typeof(CliSiTef);

        /// <summary>
        /// Reads and writes the Java instance field directly, not through a getter or setter
        /// method. The field ID is resolved on the first get or set and cached in barcode_jfieldId.
        /// The type signature string must match the Java field's declared type, or the field lookup
        /// fails.
        /// </summary>
        [Register("barcode")]
        public BR.Com.Softwareexpress.Sitef.Android.Modules.IBarcode Barcode
        {
            get
            {
                if (barcode_jfieldId == IntPtr.Zero)
                    barcode_jfieldId = JNIEnv.GetFieldID(class_ref, "barcode", "Lbr/com/softwareexpress/sitef/android/modules/IBarcode;");
                // GetObjectField returns a local reference. TransferLocalRef hands it to
                // GetObject, which takes ownership and releases it while producing the managed
                // wrapper for the field's current value.
                return Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.Android.Modules.IBarcode>(JNIEnv.GetObjectField(Handle, barcode_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (barcode_jfieldId == IntPtr.Zero)
                    barcode_jfieldId = JNIEnv.GetFieldID(class_ref, "barcode", "Lbr/com/softwareexpress/sitef/android/modules/IBarcode;");
                // The value becomes a local reference only for the duration of SetField. The Java
                // field holds its own reference afterwards, so the local one is deleted in finally
                // even if SetField throws; otherwise repeated sets would fill the thread's local
                // reference table.
                IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    JNIEnv.SetField(Handle, barcode_jfieldId, native_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Field IDs belong to the class, not to an object, so one static ID serves every instance.
        /// </summary>
        static IntPtr barcode_jfieldId;

        /// <summary>
        /// Follows the same pattern as Barcode: a cached field ID, ownership-transferring reads,
        /// and writes through a temporary local reference.
        /// </summary>
        [Register("pinpad")]
        public BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad Pinpad
        {
            get
            {
                if (pinpad_jfieldId == IntPtr.Zero)
                    pinpad_jfieldId = JNIEnv.GetFieldID(class_ref, "pinpad", "Lbr/com/softwareexpress/sitef/android/modules/IPinPad;");
                return Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad>(JNIEnv.GetObjectField(Handle, pinpad_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (pinpad_jfieldId == IntPtr.Zero)
                    pinpad_jfieldId = JNIEnv.GetFieldID(class_ref, "pinpad", "Lbr/com/softwareexpress/sitef/android/modules/IPinPad;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    JNIEnv.SetField(Handle, pinpad_jfieldId, native_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        static IntPtr pinpad_jfieldId;

        /// <summary>
        /// Used when a Java object already exists and needs a managed wrapper. The transfer
        /// argument decides whether this wrapper takes over javaReference or leaves the caller's
        /// reference alone.
        /// </summary>
        internal CliSiTef(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        static IntPtr id_ctor_Landroid_content_Context_;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/constructor[@name='CliSiTef' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe CliSiTef(global::Android.Content.Context p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The base constructor starts with a zero handle. A non-zero Handle here means this
            // instance already has a Java peer, so creating a second Java object is skipped.
            if (Handle != IntPtr.Zero)
                return;

            // The Context is passed as its JNI handle inside a one-element JValue array that both
            // creation calls share.
            var __args = new JValue[1];
            __args[0] = new JValue(p0);
            if (GetType() != typeof(CliSiTef)) {
                SetHandle(
                        JNIEnv.StartCreateInstance(GetType(), "(Landroid/content/Context;)V", __args),
                        JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "(Landroid/content/Context;)V", __args);
                return;
            }

            // JNI names every constructor "<init>"; the signature picks the overload that takes a
            // single Context and returns void.
            if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
                id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Landroid/content/Context;)V");
            // StartCreateInstance allocates the Java object, and SetHandle adopts that local
            // reference as this wrapper's Handle. FinishCreateInstance then runs the Java
            // constructor on that Handle, so this order cannot be swapped.
            SetHandle(
                    JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_, __args),
                    JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_, __args);
            // Keeps the managed Context wrapper reachable until the Java constructor has finished
            // using its handle.
            GC.KeepAlive(p0);
        }

        static IntPtr id_getBuffer;
        static IntPtr id_setBuffer_Ljava_lang_String_;
        /// <summary>
        /// The getter and setter call separate Java methods, so each keeps its own cached method ID
        /// in the two statics above.
        /// </summary>
        public unsafe string Buffer {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getBuffer' and count(parameter)=0]"
            [Register("getBuffer", "()Ljava/lang/String;", "")]
            get {
                if (id_getBuffer == IntPtr.Zero)
                    id_getBuffer = JNIEnv.GetMethodID (class_ref, "getBuffer", "()Ljava/lang/String;");
                // GetString copies the returned Java string into a managed string and, under
                // TransferLocalRef, releases the local reference.
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getBuffer), JniHandleOwnership.TransferLocalRef);
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='setBuffer' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register("setBuffer", "(Ljava/lang/String;)V", "")]
            set {
                if (id_setBuffer_Ljava_lang_String_ == IntPtr.Zero)
                    id_setBuffer_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setBuffer", "(Ljava/lang/String;)V");
                // The value is copied into a new Java string whose local reference lives only
                // until the finally block below.
                IntPtr native_p0 = JNIEnv.NewString (value);
                try {
                    // stackalloc avoids a heap array for the single argument. The JValue buffer is
                    // valid only inside this setter, which is enough because CallVoidMethod
                    // finishes before the setter returns.
                    JValue* __args = stackalloc JValue [1];
                    __args [0] = new JValue (native_p0);
                    JNIEnv.CallVoidMethod (Handle, id_setBuffer_Ljava_lang_String_, __args);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }
        }

        static IntPtr id_getCliSiTefIVersion;
        /// <summary>
        /// CliSiTefIVersion, CliSiTefVersion and Version each call a different Java getter with its
        /// own cached ID; none derives from another.
        /// </summary>
        public unsafe string CliSiTefIVersion {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getCliSiTefIVersion' and count(parameter)=0]"
            [Register("getCliSiTefIVersion", "()Ljava/lang/String;", "")]
            get {
                if (id_getCliSiTefIVersion == IntPtr.Zero)
                    id_getCliSiTefIVersion = JNIEnv.GetMethodID (class_ref, "getCliSiTefIVersion", "()Ljava/lang/String;");
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCliSiTefIVersion), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr id_getCliSiTefVersion;
        public unsafe string CliSiTefVersion {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getCliSiTefVersion' and count(parameter)=0]"
            [Register("getCliSiTefVersion", "()Ljava/lang/String;", "")]
            get {
                if (id_getCliSiTefVersion == IntPtr.Zero)
                    id_getCliSiTefVersion = JNIEnv.GetMethodID (class_ref, "getCliSiTefVersion", "()Ljava/lang/String;");
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCliSiTefVersion), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr id_getCommand;
        /// <summary>
        /// Returns the Java int exactly as CallIntMethod yields it, with no mapping applied on this
        /// side.
        /// </summary>
        public unsafe int Command {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getCommand' and count(parameter)=0]"
            [Register("getCommand", "()I", "")]
            get {
                if (id_getCommand == IntPtr.Zero)
                    id_getCommand = JNIEnv.GetMethodID (class_ref, "getCommand", "()I");
                return JNIEnv.CallIntMethod (Handle, id_getCommand);
            }
        }

        static IntPtr id_getFieldId;
        public unsafe int FieldId {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getFieldId' and count(parameter)=0]"
            [Register("getFieldId", "()I", "")]
            get {
                if (id_getFieldId == IntPtr.Zero)
                    id_getFieldId = JNIEnv.GetMethodID (class_ref, "getFieldId", "()I");
                return JNIEnv.CallIntMethod (Handle, id_getFieldId);
            }
        }

        static IntPtr id_getInstance;
        /// <summary>
        /// Static, so it uses GetStaticMethodID and CallStaticObjectMethod on class_ref and needs
        /// no existing instance or Handle. The returned local reference is handed to GetObject,
        /// which wraps it as CliSiTef.
        /// </summary>
        public static unsafe global::BR.Com.Softwareexpress.Sitef.Android.CliSiTef Instance {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getInstance' and count(parameter)=0]"
            [Register("getInstance", "()Lbr/com/softwareexpress/sitef/android/CliSiTef;", "")]
            get {
                if (id_getInstance == IntPtr.Zero)
                    id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lbr/com/softwareexpress/sitef/android/CliSiTef;");
                return Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.CliSiTef>(JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr id_getMaxLength;
        /// <summary>
        /// The Java short maps to a C# short, so MaxLength, MinLength and ResponseCode each range
        /// from -32768 to 32767; a caller that widens these to int keeps the sign.
        /// </summary>
        public unsafe short MaxLength {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getMaxLength' and count(parameter)=0]"
            [Register("getMaxLength", "()S", "")]
            get {
                if (id_getMaxLength == IntPtr.Zero)
                    id_getMaxLength = JNIEnv.GetMethodID (class_ref, "getMaxLength", "()S");
                return JNIEnv.CallShortMethod (Handle, id_getMaxLength);
            }
        }

        static IntPtr id_getMinLength;
        public unsafe short MinLength {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getMinLength' and count(parameter)=0]"
            [Register("getMinLength", "()S", "")]
            get {
                if (id_getMinLength == IntPtr.Zero)
                    id_getMinLength = JNIEnv.GetMethodID (class_ref, "getMinLength", "()S");
                return JNIEnv.CallShortMethod (Handle, id_getMinLength);
            }
        }

        static IntPtr id_getResponseCode;
        public unsafe short ResponseCode {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getResponseCode' and count(parameter)=0]"
            [Register("getResponseCode", "()S", "")]
            get {
                if (id_getResponseCode == IntPtr.Zero)
                    id_getResponseCode = JNIEnv.GetMethodID (class_ref, "getResponseCode", "()S");
                return JNIEnv.CallShortMethod (Handle, id_getResponseCode);
            }
        }

        static IntPtr id_getServiceCode;
        public unsafe string ServiceCode {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getServiceCode' and count(parameter)=0]"
            [Register("getServiceCode", "()Ljava/lang/String;", "")]
            get {
                if (id_getServiceCode == IntPtr.Zero)
                    id_getServiceCode = JNIEnv.GetMethodID (class_ref, "getServiceCode", "()Ljava/lang/String;");
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getServiceCode), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr id_getServiceData;
        public unsafe string ServiceData {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getServiceData' and count(parameter)=0]"
            [Register("getServiceData", "()Ljava/lang/String;", "")]
            get {
                if (id_getServiceData == IntPtr.Zero)
                    id_getServiceData = JNIEnv.GetMethodID (class_ref, "getServiceData", "()Ljava/lang/String;");
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getServiceData), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr id_getTrack1;
        /// <summary>
        /// Obsolete mirrors the Java deprecation. Callers get a compiler warning, but the call
        /// still goes through to getTrack1 as usual.
        /// </summary>
        [Obsolete("deprecated")]
        public unsafe string Track1 {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getTrack1' and count(parameter)=0]"
            [Register("getTrack1", "()Ljava/lang/String;", "")]
            get {
                if (id_getTrack1 == IntPtr.Zero)
                    id_getTrack1 = JNIEnv.GetMethodID (class_ref, "getTrack1", "()Ljava/lang/String;");
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getTrack1), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr id_getTrack2;
        [Obsolete("deprecated")]
        public unsafe string Track2 {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getTrack2' and count(parameter)=0]"
            [Register("getTrack2", "()Ljava/lang/String;", "")]
            get {
                if (id_getTrack2 == IntPtr.Zero)
                    id_getTrack2 = JNIEnv.GetMethodID (class_ref, "getTrack2", "()Ljava/lang/String;");
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getTrack2), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr id_getVersion;
        public unsafe string Version {
            // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getVersion' and count(parameter)=0]"
            [Register("getVersion", "()Ljava/lang/String;", "")]
            get {
                if (id_getVersion == IntPtr.Zero)
                    id_getVersion = JNIEnv.GetMethodID (class_ref, "getVersion", "()Ljava/lang/String;");
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getVersion), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr id_abortTransaction_I;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='abortTransaction' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register("abortTransaction", "(I)I", "")]
        public unsafe int AbortTransaction(int p0)
        {
            // FinishTransaction, LoadTranslationFile and the other methods with arguments share
            // one shape. They look up the method ID once, wrap each argument in a JValue at the
            // index matching the Java parameter order, and return the Java int result.
            if (id_abortTransaction_I == IntPtr.Zero)
                id_abortTransaction_I = JNIEnv.GetMethodID(class_ref, "abortTransaction", "(I)I");
            var __args = new JValue[1];
            __args[0] = new JValue(p0);
            var __rm = JNIEnv.CallIntMethod(Handle, id_abortTransaction_I, __args);
            return __rm;
        }

        static IntPtr id_closePinPad;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='closePinPad' and count(parameter)=0]"
        [Register("closePinPad", "()I", "")]
        [Obsolete("deprecated")]
        public int ClosePinPad()
        {
            // The no-argument CallIntMethod overload is used because closePinPad takes no
            // parameters.
            if (id_closePinPad == IntPtr.Zero)
                id_closePinPad = JNIEnv.GetMethodID(class_ref, "closePinPad", "()I");
            return JNIEnv.CallIntMethod(Handle, id_closePinPad);
        }

        static IntPtr id_configure_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='configure' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
        [Register("configure", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I", "")]
        public unsafe int Configure(string p0, string p1, string p2, string p3)
        {
            if (id_configure_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_configure_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "configure", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I");
            // All four Java strings are created before the call. Because the return sits inside
            // try, the finally block deletes all four local references before the result reaches
            // the caller.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            IntPtr native_p2 = JNIEnv.NewString(p2);
            IntPtr native_p3 = JNIEnv.NewString(p3);
            try
            {
                // Index i holds the Java string made from parameter pi, matching the four String
                // slots of the registered signature.
                var __args = new JValue[4];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(native_p2);
                __args[3] = new JValue(native_p3);
                var __rm = JNIEnv.CallIntMethod(Handle, id_configure_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                JNIEnv.DeleteLocalRef(native_p1);
                JNIEnv.DeleteLocalRef(native_p2);
                JNIEnv.DeleteLocalRef(native_p3);
            }
        }

        static IntPtr id_continueTransaction_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='continueTransaction' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("continueTransaction", "(Ljava/lang/String;)I", "")]
        public unsafe int ContinueTransaction(string p0)
        {
            if (id_continueTransaction_Ljava_lang_String_ == IntPtr.Zero)
                id_continueTransaction_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "continueTransaction", "(Ljava/lang/String;)I");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                var __args = new JValue[1];
                __args[0] = new JValue(native_p0);
                var __rm = JNIEnv.CallIntMethod(Handle, id_continueTransaction_Ljava_lang_String_, __args);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        static IntPtr id_execSendReceiveSiTefDirectly_SSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='execSendReceiveSiTefDirectly' and count(parameter)=8 and parameter[1][@type='short'] and parameter[2][@type='short'] and parameter[3][@type='short'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='short']]"
        [Register("execSendReceiveSiTefDirectly", "(SSSLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;S)I", "")]
        public unsafe int ExecSendReceiveSiTefDirectly(short p0, short p1, short p2, string p3, string p4, string p5, string p6, short p7)
        {
            // The signature "(SSS…S)I" lays out the arguments. Slots 0–2 are shorts passed by
            // value, slots 3–6 are the four strings passed as handles, and slot 7 is a short; the
            // JValue indexes below follow that order.
            if (id_execSendReceiveSiTefDirectly_SSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S == IntPtr.Zero)
                id_execSendReceiveSiTefDirectly_SSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S = JNIEnv.GetMethodID(class_ref, "execSendReceiveSiTefDirectly", "(SSSLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;S)I");
            IntPtr native_p3 = JNIEnv.NewString(p3);
            IntPtr native_p4 = JNIEnv.NewString(p4);
            IntPtr native_p5 = JNIEnv.NewString(p5);
            IntPtr native_p6 = JNIEnv.NewString(p6);
            try
            {
                var __args = new JValue[8];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                __args[3] = new JValue(native_p3);
                __args[4] = new JValue(native_p4);
                __args[5] = new JValue(native_p5);
                __args[6] = new JValue(native_p6);
                __args[7] = new JValue(p7);
                var __rm = JNIEnv.CallIntMethod(Handle, id_execSendReceiveSiTefDirectly_SSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S, __args);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p3);
                JNIEnv.DeleteLocalRef(native_p4);
                JNIEnv.DeleteLocalRef(native_p5);
                JNIEnv.DeleteLocalRef(native_p6);
            }
        }

        static IntPtr id_finishTransaction_I;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='finishTransaction' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register("finishTransaction", "(I)I", "")]
        public unsafe int FinishTransaction(int p0)
        {
            // Java tells overloads apart by signature, so this one-int finishTransaction and the
            // five-argument version each need their own cached method ID.
            if (id_finishTransaction_I == IntPtr.Zero)
                id_finishTransaction_I = JNIEnv.GetMethodID(class_ref, "finishTransaction", "(I)I");
            var __args = new JValue[1];
            __args[0] = new JValue(p0);
            var __rm = JNIEnv.CallIntMethod(Handle, id_finishTransaction_I, __args);
            return __rm;
        }

        static IntPtr id_finishTransaction_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='finishTransaction' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String']]"
        [Register("finishTransaction", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I", "")]
        public unsafe int FinishTransaction(int p0, string p1, string p2, string p3, string p4)
        {
            // Slot 0 carries the int directly; slots 1–4 carry the local references for the four
            // strings, which are deleted in finally.
            if (id_finishTransaction_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_finishTransaction_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "finishTransaction", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I");
            IntPtr native_p1 = JNIEnv.NewString(p1);
            IntPtr native_p2 = JNIEnv.NewString(p2);
            IntPtr native_p3 = JNIEnv.NewString(p3);
            IntPtr native_p4 = JNIEnv.NewString(p4);
            try
            {
                var __args = new JValue[5];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(native_p2);
                __args[3] = new JValue(native_p3);
                __args[4] = new JValue(native_p4);
                var __rm = JNIEnv.CallIntMethod(Handle, id_finishTransaction_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p1);
                JNIEnv.DeleteLocalRef(native_p2);
                JNIEnv.DeleteLocalRef(native_p3);
                JNIEnv.DeleteLocalRef(native_p4);
            }
        }

        static IntPtr id_getQttPendingTransactions_Ljava_lang_String_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getQttPendingTransactions' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [Register("getQttPendingTransactions", "(Ljava/lang/String;Ljava/lang/String;)I", "")]
        public unsafe int GetQttPendingTransactions(string p0, string p1)
        {
            // Both string arguments become local references that are released in finally whether
            // or not the Java call throws.
            if (id_getQttPendingTransactions_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_getQttPendingTransactions_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getQttPendingTransactions", "(Ljava/lang/String;Ljava/lang/String;)I");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                var __args = new JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(native_p1);
                var __rm = JNIEnv.CallIntMethod(Handle, id_getQttPendingTransactions_Ljava_lang_String_Ljava_lang_String_, __args);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        static IntPtr id_getRxData;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getRxData' and count(parameter)=0]"
        [Register("getRxData", "()[B", "")]
        public byte[] GetRxData()
        {
            if (id_getRxData == IntPtr.Zero)
                id_getRxData = JNIEnv.GetMethodID(class_ref, "getRxData", "()[B");
            // GetArray copies the Java byte array into a new managed byte[] and releases the local
            // reference. Later changes to the Java array are not reflected in the returned copy.
            return (byte[])JNIEnv.GetArray(JNIEnv.CallObjectMethod(Handle, id_getRxData), JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        static IntPtr id_getSendReceiveSiTefDirectlyResult_S;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='getSendReceiveSiTefDirectlyResult' and count(parameter)=1 and parameter[1][@type='short']]"
        [Register("getSendReceiveSiTefDirectlyResult", "(S)I", "")]
        [Obsolete("deprecated")]
        public unsafe int GetSendReceiveSiTefDirectlyResult(short p0)
        {
            // Deprecated on the Java side; the short argument is passed by value in slot 0.
            if (id_getSendReceiveSiTefDirectlyResult_S == IntPtr.Zero)
                id_getSendReceiveSiTefDirectlyResult_S = JNIEnv.GetMethodID(class_ref, "getSendReceiveSiTefDirectlyResult", "(S)I");
            var __args = new JValue[1];
            __args[0] = new JValue(p0);
            var __rm = JNIEnv.CallIntMethod(Handle, id_getSendReceiveSiTefDirectlyResult_S, __args);
            return __rm;
        }

        static IntPtr id_loadTranslationFile_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='loadTranslationFile' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("loadTranslationFile", "(Ljava/lang/String;)I", "")]
        public unsafe int LoadTranslationFile(string p0)
        {
            // Like the two-string overload below, it differs from that one only in its signature
            // and so keeps its own cached ID.
            if (id_loadTranslationFile_Ljava_lang_String_ == IntPtr.Zero)
                id_loadTranslationFile_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "loadTranslationFile", "(Ljava/lang/String;)I");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                var __args = new JValue[1];
                __args[0] = new JValue(native_p0);
                var __rm = JNIEnv.CallIntMethod(Handle, id_loadTranslationFile_Ljava_lang_String_, __args);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        static IntPtr id_loadTranslationFile_Ljava_lang_String_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='loadTranslationFile' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [Register("loadTranslationFile", "(Ljava/lang/String;Ljava/lang/String;)I", "")]
        public unsafe int LoadTranslationFile(string p0, string p1)
        {
            if (id_loadTranslationFile_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_loadTranslationFile_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "loadTranslationFile", "(Ljava/lang/String;Ljava/lang/String;)I");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                var __args = new JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(native_p1);
                var __rm = JNIEnv.CallIntMethod(Handle, id_loadTranslationFile_Ljava_lang_String_Ljava_lang_String_, __args);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        static IntPtr id_readCardDirectly_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='readCardDirectly' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("readCardDirectly", "(Ljava/lang/String;)I", "")]
        [Obsolete("deprecated")]
        public unsafe int ReadCardDirectly(string p0)
        {
            // Deprecated like StopReadCardDirectly; the string is released in finally after the
            // call.
            if (id_readCardDirectly_Ljava_lang_String_ == IntPtr.Zero)
                id_readCardDirectly_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "readCardDirectly", "(Ljava/lang/String;)I");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                var __args = new JValue[1];
                __args[0] = new JValue(native_p0);
                var __rm = JNIEnv.CallIntMethod(Handle, id_readCardDirectly_Ljava_lang_String_, __args);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        static IntPtr id_sendReceiveSiTefDirectly_SSSarrayBSSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='sendReceiveSiTefDirectly' and count(parameter)=12 and parameter[1][@type='short'] and parameter[2][@type='short'] and parameter[3][@type='short'] and parameter[4][@type='byte[]'] and parameter[5][@type='short'] and parameter[6][@type='short'] and parameter[7][@type='short'] and parameter[8][@type='java.lang.String'] and parameter[9][@type='java.lang.String'] and parameter[10][@type='java.lang.String'] and parameter[11][@type='java.lang.String'] and parameter[12][@type='short']]"
        [Register("sendReceiveSiTefDirectly", "(SSS[BSSSLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;S)I", "")]
        public unsafe int SendReceiveSiTefDirectly(short p0, short p1, short p2, byte[] p3, short p4, short p5, short p6, string p7, string p8, string p9, string p10, short p11)
        {
            if (id_sendReceiveSiTefDirectly_SSSarrayBSSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S == IntPtr.Zero)
                id_sendReceiveSiTefDirectly_SSSarrayBSSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S = JNIEnv.GetMethodID(class_ref, "sendReceiveSiTefDirectly", "(SSS[BSSSLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;S)I");
            // NewArray copies the managed bytes into a fresh Java byte array. The Java method
            // works on that copy, not on p3 itself.
            IntPtr native_p3 = JNIEnv.NewArray(p3);
            IntPtr native_p7 = JNIEnv.NewString(p7);
            IntPtr native_p8 = JNIEnv.NewString(p8);
            IntPtr native_p9 = JNIEnv.NewString(p9);
            IntPtr native_p10 = JNIEnv.NewString(p10);
            // Declared outside try so the result is still available after the finally block and
            // the KeepAlive call that follow.
            int __rm;
            try
            {
                var __args = new JValue[12];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                // Per the signature "(SSS[BSSS…S)I", slot 3 is the byte-array handle, slots 4–6
                // are shorts, slots 7–10 are the four strings and slot 11 is the last short.
                __args[3] = new JValue(native_p3);
                __args[4] = new JValue(p4);
                __args[5] = new JValue(p5);
                __args[6] = new JValue(p6);
                __args[7] = new JValue(native_p7);
                __args[8] = new JValue(native_p8);
                __args[9] = new JValue(native_p9);
                __args[10] = new JValue(native_p10);
                __args[11] = new JValue(p11);
                __rm = JNIEnv.CallIntMethod(Handle, id_sendReceiveSiTefDirectly_SSSarrayBSSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S, __args);
            }
            finally
            {
                // CopyArray writes the Java array's contents back into p3, so any bytes the Java
                // method changed show up in the caller's array. This is skipped when p3 is null,
                // since no managed array exists to receive them.
                if (p3 != null)
                {
                    JNIEnv.CopyArray(native_p3, p3);
                    JNIEnv.DeleteLocalRef(native_p3);
                }
                JNIEnv.DeleteLocalRef(native_p7);
                JNIEnv.DeleteLocalRef(native_p8);
                JNIEnv.DeleteLocalRef(native_p9);
                JNIEnv.DeleteLocalRef(native_p10);
            }
            // Keeps p3 reachable until after the copy-back has written into it.
            GC.KeepAlive(p3);
            return __rm;
        }

        static IntPtr id_setActivity_Landroid_app_Activity_;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='setActivity' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
        [Register("setActivity", "(Landroid/app/Activity;)V", "")]
        public unsafe void SetActivity(global::Android.App.Activity p0)
        {
            // The Activity goes over as its handle. KeepAlive stops the managed wrapper from being
            // collected while Java is still using that handle during the call.
            if (id_setActivity_Landroid_app_Activity_ == IntPtr.Zero)
                id_setActivity_Landroid_app_Activity_ = JNIEnv.GetMethodID(class_ref, "setActivity", "(Landroid/app/Activity;)V");
            var __args = new JValue[1];
            __args[0] = new JValue(p0);
            JNIEnv.CallVoidMethod(Handle, id_setActivity_Landroid_app_Activity_, __args);
            GC.KeepAlive(p0);
        }

        static IntPtr id_setContinueFlag_I;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='setContinueFlag' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register("setContinueFlag", "(I)V", "")]
        public unsafe void SetContinueFlag(int p0)
        {
            // The int is passed unchanged and nothing is returned, so the caller gets no status
            // from setContinueFlag.
            if (id_setContinueFlag_I == IntPtr.Zero)
                id_setContinueFlag_I = JNIEnv.GetMethodID(class_ref, "setContinueFlag", "(I)V");
            var __args = new JValue[1];
            __args[0] = new JValue(p0);
            JNIEnv.CallVoidMethod(Handle, id_setContinueFlag_I, __args);
        }

        static IntPtr id_setDebug_Z;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='setDebug' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register("setDebug", "(Z)V", "")]
        public unsafe void SetDebug(bool p0)
        {
            if (id_setDebug_Z == IntPtr.Zero)
                id_setDebug_Z = JNIEnv.GetMethodID(class_ref, "setDebug", "(Z)V");
            // JValue(bool) fills the JNI boolean slot that the "(Z)V" signature expects.
            var __args = new JValue[1];
            __args[0] = new JValue(p0);
            JNIEnv.CallVoidMethod(Handle, id_setDebug_Z, __args);
        }

        static IntPtr id_setMessageHandler_Landroid_os_Handler_;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='setMessageHandler' and count(parameter)=1 and parameter[1][@type='android.os.Handler']]"
        [Register("setMessageHandler", "(Landroid/os/Handler;)V", "")]
        public unsafe void SetMessageHandler(global::Android.OS.Handler p0)
        {
            if (id_setMessageHandler_Landroid_os_Handler_ == IntPtr.Zero)
                id_setMessageHandler_Landroid_os_Handler_ = JNIEnv.GetMethodID(class_ref, "setMessageHandler", "(Landroid/os/Handler;)V");
            // Passed by handle like the Activity in SetActivity, and held by the KeepAlive below
            // until the call completes.
            var __args = new JValue[1];
            __args[0] = new JValue(p0);
            JNIEnv.CallVoidMethod(Handle, id_setMessageHandler_Landroid_os_Handler_, __args);
            GC.KeepAlive(p0);
        }

        static IntPtr id_setSendReceiveSiTefDirectlyParameter_SLjava_lang_String_SS;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='setSendReceiveSiTefDirectlyParameter' and count(parameter)=4 and parameter[1][@type='short'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='short'] and parameter[4][@type='short']]"
        [Register("setSendReceiveSiTefDirectlyParameter", "(SLjava/lang/String;SS)I", "")]
        public unsafe int SetSendReceiveSiTefDirectlyParameter(short p0, string p1, short p2, short p3)
        {
            if (id_setSendReceiveSiTefDirectlyParameter_SLjava_lang_String_SS == IntPtr.Zero)
                id_setSendReceiveSiTefDirectlyParameter_SLjava_lang_String_SS = JNIEnv.GetMethodID(class_ref, "setSendReceiveSiTefDirectlyParameter", "(SLjava/lang/String;SS)I");
            // Only slot 1 needs a Java string. Slots 0, 2 and 3 carry shorts directly, per the
            // "(SLjava/lang/String;SS)I" signature.
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                var __args = new JValue[4];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                __args[2] = new JValue(p2);
                __args[3] = new JValue(p3);
                var __rm = JNIEnv.CallIntMethod(Handle, id_setSendReceiveSiTefDirectlyParameter_SLjava_lang_String_SS, __args);
                return __rm;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        static IntPtr id_startTransaction_Lbr_com_softwareexpress_sitef_android_ICliSiTefListener_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='startTransaction' and count(parameter)=8 and parameter[1][@type='br.com.softwareexpress.sitef.android.ICliSiTefListener'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='java.lang.String']]"
        [Register("startTransaction", "(Lbr/com/softwareexpress/sitef/android/ICliSiTefListener;ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I", "")]
        public unsafe int StartTransaction(global::BR.Com.Softwareexpress.Sitef.Android.ICliSiTefListener p0, int p1, string p2, string p3, string p4, string p5, string p6, string p7)
        {
            // startTransaction takes the listener, an int and six strings. The listener is not a
            // reference created here, so it is not deleted in finally.
            if (id_startTransaction_Lbr_com_softwareexpress_sitef_android_ICliSiTefListener_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_startTransaction_Lbr_com_softwareexpress_sitef_android_ICliSiTefListener_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "startTransaction", "(Lbr/com/softwareexpress/sitef/android/ICliSiTefListener;ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I");
            IntPtr native_p2 = JNIEnv.NewString(p2);
            IntPtr native_p3 = JNIEnv.NewString(p3);
            IntPtr native_p4 = JNIEnv.NewString(p4);
            IntPtr native_p5 = JNIEnv.NewString(p5);
            IntPtr native_p6 = JNIEnv.NewString(p6);
            IntPtr native_p7 = JNIEnv.NewString(p7);
            int __rm;
            try
            {
                var __args = new JValue[8];
                // The listener goes in slot 0 as its handle and the int in slot 1. The six strings
                // follow in slots 2–7 in parameter order.
                __args[0] = new JValue(p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(native_p2);
                __args[3] = new JValue(native_p3);
                __args[4] = new JValue(native_p4);
                __args[5] = new JValue(native_p5);
                __args[6] = new JValue(native_p6);
                __args[7] = new JValue(native_p7);
                __rm = JNIEnv.CallIntMethod(Handle, id_startTransaction_Lbr_com_softwareexpress_sitef_android_ICliSiTefListener_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p2);
                JNIEnv.DeleteLocalRef(native_p3);
                JNIEnv.DeleteLocalRef(native_p4);
                JNIEnv.DeleteLocalRef(native_p5);
                JNIEnv.DeleteLocalRef(native_p6);
                JNIEnv.DeleteLocalRef(native_p7);
            }
            // Runs after the finally block, keeping the listener wrapper alive until the Java call
            // has returned, so its handle stays valid throughout.
            GC.KeepAlive(p0);
            return __rm;
        }

        static IntPtr id_stopReadCardDirectly;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='stopReadCardDirectly' and count(parameter)=0]"
        [Register("stopReadCardDirectly", "()I", "")]
        [Obsolete("deprecated")]
        public int StopReadCardDirectly()
        {
            // Deprecated like ReadCardDirectly; this is a no-argument call that returns the Java
            // int as is.
            if (id_stopReadCardDirectly == IntPtr.Zero)
                id_stopReadCardDirectly = JNIEnv.GetMethodID(class_ref, "stopReadCardDirectly", "()I");
            return JNIEnv.CallIntMethod(Handle, id_stopReadCardDirectly);
        }

        static IntPtr id_submitPendingMessages;
        // Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='CliSiTef']/method[@name='submitPendingMessages' and count(parameter)=0]"
        [Register("submitPendingMessages", "()I", "")]
        public int SubmitPendingMessages()
        {
            // Another no-argument call. It returns Java's int result unchanged and passes no state
            // from this wrapper other than Handle.
            if (id_submitPendingMessages == IntPtr.Zero)
                id_submitPendingMessages = JNIEnv.GetMethodID(class_ref, "submitPendingMessages", "()I");
            return JNIEnv.CallIntMethod(Handle, id_submitPendingMessages);
        }
    }
}

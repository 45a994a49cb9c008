/*
 * Exposes a Java enum with the three constants EN, PT and SP to managed code. Each property reads
 * its static field through a field ID that is cached in a static the first time it is used. Value
 * calls the constant's getValue. ValueOf by name and Values call the enum's static methods. Unlike
 * the KeyType and KeyPurpose wrappers, this one has no ValueOf(int) overload, so the only
 * name-based lookup goes through a Java string.
 */
using System;
using Android.Runtime;
using static Android.Runtime.JNIEnv;

namespace BR.Com.Gertec.Ppcomp.Enums
{
	[global::Android.Runtime.RegisterAttribute("br/com/gertec/ppcomp/enums/LANGUAGE", DoNotGenerateAcw = true)]
	public sealed class LANGUAGE : global::Java.Lang.Enum
	{
		static IntPtr EN_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp.enums']/class[@name='LANGUAGE']/field[@name='EN']"
		[Register ("EN")]
		public static global::BR.Com.Gertec.Ppcomp.Enums.LANGUAGE En {
			get {
				// The field ID is cached after the first read. The field is still read, and a new
				// local reference is wrapped, on every access.
				if (EN_jfieldId == IntPtr.Zero)
					EN_jfieldId = GetStaticFieldID (class_ref, "EN", "Lbr/com/gertec/ppcomp/enums/LANGUAGE;");
				return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Ppcomp.Enums.LANGUAGE> (GetStaticObjectField (class_ref, EN_jfieldId), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static IntPtr PT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp.enums']/class[@name='LANGUAGE']/field[@name='PT']"
		[Register ("PT")]
		public static global::BR.Com.Gertec.Ppcomp.Enums.LANGUAGE Pt {
			get {
				// PT follows the same pattern as EN: one cached ID and a fresh field read each
				// time.
				if (PT_jfieldId == IntPtr.Zero)
					PT_jfieldId = GetStaticFieldID (class_ref, "PT", "Lbr/com/gertec/ppcomp/enums/LANGUAGE;");
				return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Ppcomp.Enums.LANGUAGE> (GetStaticObjectField (class_ref, PT_jfieldId), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static IntPtr SP_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp.enums']/class[@name='LANGUAGE']/field[@name='SP']"
		[Register ("SP")]
		public static global::BR.Com.Gertec.Ppcomp.Enums.LANGUAGE Sp {
			get {
				if (SP_jfieldId == IntPtr.Zero)
					SP_jfieldId = GetStaticFieldID (class_ref, "SP", "Lbr/com/gertec/ppcomp/enums/LANGUAGE;");
				return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Ppcomp.Enums.LANGUAGE> (GetStaticObjectField (class_ref, SP_jfieldId), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// class_ref fills this handle on the first call through FindClass and returns it
		/// afterwards. It hides the base field of the same name.
		/// </summary>
		internal static new IntPtr java_class_handle;

		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("br/com/gertec/ppcomp/enums/LANGUAGE", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LANGUAGE); }
		}

		/// <summary>
		/// Wraps a Java reference returned by the members below, with ownership set by transfer.
		/// </summary>
		internal LANGUAGE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		static IntPtr id_getValue;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp.enums']/class[@name='LANGUAGE']/method[@name='getValue' and count(parameter)=0]"
		public unsafe int Value {
			[Register ("getValue", "()I", "")]
			get {
				// The class is sealed, so getValue is called directly on Handle without a subclass
				// check.
				if (id_getValue == IntPtr.Zero)
					id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getValue);
			}
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp.enums']/class[@name='LANGUAGE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lbr/com/gertec/ppcomp/enums/LANGUAGE;", "")]
		public static unsafe global::BR.Com.Gertec.Ppcomp.Enums.LANGUAGE ValueOf (string name)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lbr/com/gertec/ppcomp/enums/LANGUAGE;");
			// The Java string made from name is freed in the finally block even if valueOf throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_name);
				return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Ppcomp.Enums.LANGUAGE> (JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp.enums']/class[@name='LANGUAGE']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lbr/com/gertec/ppcomp/enums/LANGUAGE;", "")]
		public static BR.Com.Gertec.Ppcomp.Enums.LANGUAGE[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lbr/com/gertec/ppcomp/enums/LANGUAGE;");
			// GetArray builds a managed LANGUAGE array from the returned Java array and takes over
			// its local reference.
			return (BR.Com.Gertec.Ppcomp.Enums.LANGUAGE[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (BR.Com.Gertec.Ppcomp.Enums.LANGUAGE))!;
		}
	}
}

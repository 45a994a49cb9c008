/*
 * Exposes a Java enum with the four constants DES, DUKPT_DES, DUKPT_TDES and TDES; one of these
 * values is passed to GPOS.KeyPresenceTest as the key type. Each constant property reads its Java
 * static field through a field ID that is cached on first use, then wraps the returned reference.
 * Value calls getValue on the constant. ValueOf(int), ValueOf(string) and Values reach the enum's
 * static methods through method IDs held in static fields. All lookups start from class_ref, which
 * resolves and caches the Java class handle.
 */
using System;
using Android.Runtime;
using static Android.Runtime.JNIEnv;

namespace BR.Com.Gertec.Gpos.Constants
{
	[global::Android.Runtime.RegisterAttribute("br/com/gertec/gpos/constants/KeyType", DoNotGenerateAcw = true)]
	public sealed class KeyType : global::Java.Lang.Enum
	{
		static IntPtr DES_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyType']/field[@name='DES']"
		[Register ("DES")]
		public static global::BR.Com.Gertec.Gpos.Constants.KeyType Des {
			get {
				// A zero field ID means the lookup has not run yet. After the first access, only
				// GetStaticObjectField is repeated.
				if (DES_jfieldId == IntPtr.Zero)
					DES_jfieldId = GetStaticFieldID (class_ref, "DES", "Lbr/com/gertec/gpos/constants/KeyType;");
				// Each access is a fresh JNI round trip that returns a new local reference.
				// TransferLocalRef hands that reference to the wrapper, so storing the result in a
				// local variable saves repeated reads in a loop.
				return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.Constants.KeyType> (GetStaticObjectField (class_ref, DES_jfieldId), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static IntPtr DUKPT_DES_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyType']/field[@name='DUKPT_DES']"
		[Register ("DUKPT_DES")]
		public static global::BR.Com.Gertec.Gpos.Constants.KeyType DukptDes {
			get {
				if (DUKPT_DES_jfieldId == IntPtr.Zero)
					DUKPT_DES_jfieldId = GetStaticFieldID (class_ref, "DUKPT_DES", "Lbr/com/gertec/gpos/constants/KeyType;");
				// This property works like the other three: the DUKPT_DES field is read on every
				// access, and its ID is cached once.
				return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.Constants.KeyType> (GetStaticObjectField (class_ref, DUKPT_DES_jfieldId), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static IntPtr DUKPT_TDES_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyType']/field[@name='DUKPT_TDES']"
		[Register ("DUKPT_TDES")]
		public static global::BR.Com.Gertec.Gpos.Constants.KeyType DukptTdes {
			get {
				if (DUKPT_TDES_jfieldId == IntPtr.Zero)
					DUKPT_TDES_jfieldId = GetStaticFieldID (class_ref, "DUKPT_TDES", "Lbr/com/gertec/gpos/constants/KeyType;");
				return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.Constants.KeyType> (GetStaticObjectField (class_ref, DUKPT_TDES_jfieldId), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static IntPtr TDES_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyType']/field[@name='TDES']"
		[Register ("TDES")]
		public static global::BR.Com.Gertec.Gpos.Constants.KeyType Tdes {
			get {
				if (TDES_jfieldId == IntPtr.Zero)
					TDES_jfieldId = GetStaticFieldID (class_ref, "TDES", "Lbr/com/gertec/gpos/constants/KeyType;");
				return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.Constants.KeyType> (GetStaticObjectField (class_ref, TDES_jfieldId), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// FindClass fills this handle on the first lookup and reuses it afterwards. It hides the
		/// base field of the same name.
		/// </summary>
		internal static new IntPtr java_class_handle;

		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("br/com/gertec/gpos/constants/KeyType", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (KeyType); }
		}

		/// <summary>
		/// Wraps a Java reference returned by the members below, with ownership decided by
		/// transfer.
		/// </summary>
		internal KeyType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		static IntPtr id_getValue;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyType']/method[@name='getValue' and count(parameter)=0]"
		public unsafe int Value {
			[Register ("getValue", "()I", "")]
			get {
				// The class is sealed, so getValue is called directly on Handle with no subclass
				// check.
				if (id_getValue == IntPtr.Zero)
					id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getValue);
			}
		}

		static IntPtr id_valueOf_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("valueOf", "(I)Lbr/com/gertec/gpos/constants/KeyType;", "")]
		public static unsafe global::BR.Com.Gertec.Gpos.Constants.KeyType ValueOf (int value)
		{
			// The static method ID is looked up once, and later calls pass the int straight to the
			// Java valueOf(int).
			if (id_valueOf_I == IntPtr.Zero)
				id_valueOf_I = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(I)Lbr/com/gertec/gpos/constants/KeyType;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (value);
			return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.Constants.KeyType> (JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_I, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lbr/com/gertec/gpos/constants/KeyType;", "")]
		public static unsafe global::BR.Com.Gertec.Gpos.Constants.KeyType ValueOf (string name)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lbr/com/gertec/gpos/constants/KeyType;");
			// The Java string is a local reference. The finally block frees it whether the call
			// returns or throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_name);
				return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.Constants.KeyType> (JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lbr/com/gertec/gpos/constants/KeyType;", "")]
		public static BR.Com.Gertec.Gpos.Constants.KeyType[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lbr/com/gertec/gpos/constants/KeyType;");
			// GetArray turns the returned Java array into a KeyType array and takes ownership of
			// the array reference.
			return (BR.Com.Gertec.Gpos.Constants.KeyType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (BR.Com.Gertec.Gpos.Constants.KeyType))!;
		}
	}
}

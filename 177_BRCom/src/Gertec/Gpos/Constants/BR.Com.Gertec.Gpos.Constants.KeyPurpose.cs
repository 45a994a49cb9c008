/*
 * Exposes a Java enum with the constants DATA and PIN to managed code; one of these values is
 * passed to GPOS.KeyPresenceTest as the key purpose. Each constant property reads the Java static
 * field through a cached field ID and wraps the object that comes back. Value reads the constant's
 * int. The ValueOf overloads and Values call the enum's static methods by int, by name or for the
 * full set. Every JNI ID is looked up on first use and kept in a static field, so later calls skip
 * the lookup.
 */
using System;
using Android.Runtime;
using static Android.Runtime.JNIEnv;

namespace BR.Com.Gertec.Gpos.Constants
{
	[global::Android.Runtime.RegisterAttribute("br/com/gertec/gpos/constants/KeyPurpose", DoNotGenerateAcw = true)]
	public sealed class KeyPurpose : global::Java.Lang.Enum
	{
		static IntPtr DATA_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyPurpose']/field[@name='DATA']"
		[Register ("DATA")]
		public static global::BR.Com.Gertec.Gpos.Constants.KeyPurpose Data {
			get {
				// Only the field ID is cached. The field itself is read again on every access, and
				// the local reference it returns is handed to the wrapper with TransferLocalRef.
				if (DATA_jfieldId == IntPtr.Zero)
					DATA_jfieldId = GetStaticFieldID (class_ref, "DATA", "Lbr/com/gertec/gpos/constants/KeyPurpose;");
				// The ! only silences the nullable warning. It adds no runtime check.
				return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.Constants.KeyPurpose> (GetStaticObjectField (class_ref, DATA_jfieldId), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static IntPtr PIN_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyPurpose']/field[@name='PIN']"
		[Register ("PIN")]
		public static global::BR.Com.Gertec.Gpos.Constants.KeyPurpose Pin {
			get {
				if (PIN_jfieldId == IntPtr.Zero)
					PIN_jfieldId = GetStaticFieldID (class_ref, "PIN", "Lbr/com/gertec/gpos/constants/KeyPurpose;");
				return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.Constants.KeyPurpose> (GetStaticObjectField (class_ref, PIN_jfieldId), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// FindClass fills this handle on the first lookup, and class_ref returns it from then on.
		/// Every ID lookup in this class starts from it.
		/// </summary>
		internal static new IntPtr java_class_handle;

		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("br/com/gertec/gpos/constants/KeyPurpose", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (KeyPurpose); }
		}

		/// <summary>
		/// Called when a Java reference returned by one of the members below is wrapped. The
		/// transfer argument decides who owns that reference.
		/// </summary>
		internal KeyPurpose (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		static IntPtr id_getValue;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyPurpose']/method[@name='getValue' and count(parameter)=0]"
		public unsafe int Value {
			[Register ("getValue", "()I", "")]
			get {
				// The class is sealed, so there is no subclass check, and getValue is always
				// called directly on Handle.
				if (id_getValue == IntPtr.Zero)
					id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getValue);
			}
		}

		static IntPtr id_valueOf_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyPurpose']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("valueOf", "(I)Lbr/com/gertec/gpos/constants/KeyPurpose;", "")]
		public static unsafe global::BR.Com.Gertec.Gpos.Constants.KeyPurpose ValueOf (int value)
		{
			// The int is passed unchanged to the Java static valueOf(int), and the constant it
			// returns is wrapped.
			if (id_valueOf_I == IntPtr.Zero)
				id_valueOf_I = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(I)Lbr/com/gertec/gpos/constants/KeyPurpose;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (value);
			return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.Constants.KeyPurpose> (JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_I, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyPurpose']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lbr/com/gertec/gpos/constants/KeyPurpose;", "")]
		public static unsafe global::BR.Com.Gertec.Gpos.Constants.KeyPurpose ValueOf (string name)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lbr/com/gertec/gpos/constants/KeyPurpose;");
			// NewString makes a local reference that has to be freed. The finally block deletes it
			// even when the Java call throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_name);
				return global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.Constants.KeyPurpose> (JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.gpos.constants']/class[@name='KeyPurpose']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lbr/com/gertec/gpos/constants/KeyPurpose;", "")]
		public static BR.Com.Gertec.Gpos.Constants.KeyPurpose[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lbr/com/gertec/gpos/constants/KeyPurpose;");
			// GetArray turns the returned Java array into a managed KeyPurpose array and takes
			// over the array's local reference.
			return (BR.Com.Gertec.Gpos.Constants.KeyPurpose[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (BR.Com.Gertec.Gpos.Constants.KeyPurpose))!;
		}
	}
}

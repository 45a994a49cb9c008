/*
 * Lets .NET code call a Java IPinPad object, and lets Java call into a managed IPinPad. Outbound,
 * each member lazily looks up a JNI method ID on the object's runtime class, which the constructor
 * saves in class_ref, and invokes it with marshalled arguments. Inbound, the static n_ methods
 * resolve the managed peer for a Java handle, convert arguments and forward the call. Their
 * wrapper delegates are created on first request and cached in static fields.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace BR.Com.Softwareexpress.Sitef.Android.Modules
{

	[Register ("br/com/softwareexpress/sitef/android/modules/IPinPad", DoNotGenerateAcw=true)]
	internal class IPinPadInvoker : global::Java.Lang.Object, global::BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad {

		static IntPtr java_class_ref = JNIEnv.FindClass ("br/com/softwareexpress/sitef/android/modules/IPinPad");

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IPinPadInvoker); }
		}

		IntPtr class_ref;

		/// <summary>
		/// Unlike the sibling invokers, this returns a nullable result instead of forcing it
		/// non-null.
		/// </summary>
		public static global::BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "br.com.softwareexpress.sitef.android.modules.IPinPad"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

	
		/// <summary>
		/// Validate runs inside the base-constructor argument, so a handle of the wrong Java type
		/// throws before any peer exists. The local class reference is promoted to a global one so
		/// it stays valid after this JNI frame, and Dispose frees it.
		/// </summary>
		public IPinPadInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Shared by all instances; GetIsPresentHandler fills it on first request and returns the
		/// same delegate afterwards.
		/// </summary>
		static Delegate? cb_isPresent;
#pragma warning disable 0169
		static Delegate GetIsPresentHandler ()
		{
			if (cb_isPresent == null)
				cb_isPresent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsPresent);
			return cb_isPresent;
		}

		/// <summary>
		/// Entry point for Java calling isPresent on a managed implementation. DoNotTransfer leaves
		/// ownership of the incoming handle with the caller, and the property value goes back as a
		/// JNI boolean.
		/// </summary>
		static bool n_IsPresent (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsPresent;
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID, zero until the first read; it is looked up with signature ()Z,
		/// meaning no arguments and a boolean result.
		/// </summary>
		IntPtr id_isPresent;
		public bool IsPresent {
			get {
				if (id_isPresent == IntPtr.Zero)
					id_isPresent = JNIEnv.GetMethodID (class_ref, "isPresent", "()Z");
				return JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_isPresent);
			}
		}

		static Delegate? cb_readYesNo_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetReadYesNo_Ljava_lang_String_Handler ()
		{
			if (cb_readYesNo_Ljava_lang_String_ == null)
				cb_readYesNo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_ReadYesNo_Ljava_lang_String_);
			return cb_readYesNo_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies Java's string argument into a .NET string without taking ownership of its
		/// reference, then forwards it to the managed ReadYesNo.
		/// </summary>
		static int n_ReadYesNo_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.ReadYesNo (p0);
		}
#pragma warning restore 0169

		IntPtr id_readYesNo_Ljava_lang_String_;
		/// <summary>
		/// Creates a Java string as a local reference and passes it as the single JValue argument
		/// of readYesNo. The local reference is deleted after the call so repeated calls do not
		/// accumulate references in the JNI local table. The int result is returned unchanged.
		/// </summary>
		public unsafe int ReadYesNo (string? p0)
		{
			if (id_readYesNo_Ljava_lang_String_ == IntPtr.Zero)
				id_readYesNo_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "readYesNo", "(Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			int __ret = JNIEnv.CallIntMethod  (((global::Java.Lang.Object) this).Handle, id_readYesNo_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Kept apart from the two-argument callback's delegate because each overload needs a
		/// marshalling delegate matching its own native signature.
		/// </summary>
		static Delegate? cb_setDisplayMessage_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetDisplayMessage_Ljava_lang_String_Handler ()
		{
			if (cb_setDisplayMessage_Ljava_lang_String_ == null)
				cb_setDisplayMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_SetDisplayMessage_Ljava_lang_String_);
			return cb_setDisplayMessage_Ljava_lang_String_;
		}

		static int n_SetDisplayMessage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SetDisplayMessage (p0);
		}
#pragma warning restore 0169

		IntPtr id_setDisplayMessage_Ljava_lang_String_;
		public unsafe int SetDisplayMessage (string? p0)
		{
			if (id_setDisplayMessage_Ljava_lang_String_ == IntPtr.Zero)
				id_setDisplayMessage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setDisplayMessage", "(Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			int __ret = JNIEnv.CallIntMethod  (((global::Java.Lang.Object) this).Handle, id_setDisplayMessage_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate? cb_setDisplayMessage_Ljava_lang_String_Z;
#pragma warning disable 0169
		static Delegate GetSetDisplayMessage_Ljava_lang_String_ZHandler ()
		{
			if (cb_setDisplayMessage_Ljava_lang_String_Z == null)
				cb_setDisplayMessage_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_I) n_SetDisplayMessage_Ljava_lang_String_Z);
			return cb_setDisplayMessage_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Same inbound path as the one-argument callback; the boolean arrives already as a .NET
		/// bool, so only the string needs converting.
		/// </summary>
		static int n_SetDisplayMessage_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.Modules.IPinPad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SetDisplayMessage (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_setDisplayMessage_Ljava_lang_String_Z;
		/// <summary>
		/// Follows the one-argument overload with two JValue slots, the string reference first and
		/// then the boolean, matching the signature's parameter order. Only the string needs
		/// releasing afterwards, since the boolean is passed by value.
		/// </summary>
		public unsafe int SetDisplayMessage (string? p0, bool p1)
		{
			if (id_setDisplayMessage_Ljava_lang_String_Z == IntPtr.Zero)
				id_setDisplayMessage_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "setDisplayMessage", "(Ljava/lang/String;Z)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			int __ret = JNIEnv.CallIntMethod  (((global::Java.Lang.Object) this).Handle, id_setDisplayMessage_Ljava_lang_String_Z, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

	}
}

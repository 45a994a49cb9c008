/*
 * Lets C# code call a Java object that implements the IPPCompDSPCallbacks interface, and lets Java
 * call back into a managed implementation of it. Outgoing calls (Clear, MenuShow, MenuStart, Text)
 * look up their method ID on first use against class_ref. They turn strings and lists into JNI
 * local references, make the call and then delete those references. Incoming calls reach the
 * static n_ methods through delegates that the Get...Handler methods build once; each one finds
 * the managed object for the Java handle and forwards the converted arguments. The constructor
 * checks the handle before taking it, and class_ref stays alive as a global reference until
 * Dispose.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;

namespace BR.Com.Gertec.Ppcomp {
	/// <summary>
	/// DoNotGenerateAcw marks that no Java callable wrapper is produced for this class; it only
	/// wraps existing Java objects.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("br/com/gertec/ppcomp/IPPCompDSPCallbacks", DoNotGenerateAcw=true)]
	internal class IPPCompDSPCallbacksInvoker : global::Java.Lang.Object, global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks {

		/// <summary>
		/// Resolved once when the type is initialized and used only by Validate; method IDs come
		/// from the per-object class_ref instead.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("br/com/gertec/ppcomp/IPPCompDSPCallbacks");

		/// <summary>
		/// Global reference to the wrapped object's concrete Java class, set in the constructor and
		/// released in Dispose; every GetMethodID call looks methods up on it.
		/// </summary>
		IntPtr class_ref;

		public static new global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a handle of the wrong type is rejected with
		/// InvalidCastException before the wrapper takes ownership of it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "br.com.gertec.ppcomp.IPPCompDSPCallbacks"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the delete means a repeated Dispose does not delete the same global
			// reference twice.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IPPCompDSPCallbacksInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that dies with the current JNI frame, so it
			// is promoted to a global one and the local copy is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IPPCompDSPCallbacksInvoker); }
		}

		/// <summary>
		/// Cached marshalling delegate, null until GetClearHandler first builds it; later requests
		/// reuse the same instance.
		/// </summary>
		static Delegate cb_Clear;
		
#pragma warning disable 0169
		static Delegate GetClearHandler ()
		{
			if (cb_Clear == null)
				cb_Clear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Clear);
			return cb_Clear;
		}

		/// <summary>
		/// Java-to-managed entry point; DoNotTransfer leaves ownership of the incoming handle with
		/// the Java caller.
		/// </summary>
		static void n_Clear (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Clear ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID cache; zero means not yet resolved.
		/// </summary>
		IntPtr id_Clear;
		public void Clear ()
		{
			if (id_Clear == IntPtr.Zero)
				id_Clear = JNIEnv.GetMethodID (class_ref, "Clear", "()V");

			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_Clear);
		}

		static Delegate cb_MenuShow_JLjava_util_List_I;
#pragma warning disable 0169
		static Delegate GetMenuShow_JLjava_util_List_IHandler ()
		{
			if (cb_MenuShow_JLjava_util_List_I == null)
				cb_MenuShow_JLjava_util_List_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLI_I) n_MenuShow_JLjava_util_List_I);
			return cb_MenuShow_JLjava_util_List_I;
		}

		/// <summary>
		/// The long and int pass through unchanged, the list handle is wrapped as
		/// IList&lt;string&gt; without taking ownership, and the managed result is returned to Java
		/// as the int.
		/// </summary>
		static int n_MenuShow_JLjava_util_List_I (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, int p2)
		{
			global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<string>? p1 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.MenuShow (p0, p1, p2);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_MenuShow_JLjava_util_List_I;
		public unsafe int MenuShow (long p0, global::System.Collections.Generic.IList<string>? p1, int p2)
		{
			if (id_MenuShow_JLjava_util_List_I == IntPtr.Zero)
				id_MenuShow_JLjava_util_List_I = JNIEnv.GetMethodID (class_ref, "MenuShow", "(JLjava/util/List;I)I");
			IntPtr native_p1 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p1);
			// Three slots in the order of the signature (J, List, I): long, list handle, int.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			var __rm = JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_MenuShow_JLjava_util_List_I, __args);
			JNIEnv.DeleteLocalRef (native_p1);
			return __rm;
		}

		static Delegate cb_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_;
#pragma warning disable 0169
		static Delegate GetMenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_Handler ()
		{
			if (cb_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_ == null)
				cb_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_I) n_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_);
			return cb_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_;
		}

		/// <summary>
		/// The AtomicLong handle is wrapped, not copied, so a value the implementation stores in it
		/// lands in the same Java object the caller holds.
		/// </summary>
		static int n_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.Concurrent.Atomic.AtomicLong? p1 = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.Atomic.AtomicLong> (native_p1, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.MenuStart (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_;
		public unsafe int MenuStart (string? p0, global::Java.Util.Concurrent.Atomic.AtomicLong? p1)
		{
			if (id_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_ == IntPtr.Zero)
				id_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_ = JNIEnv.GetMethodID (class_ref, "MenuStart", "(Ljava/lang/String;Ljava/util/concurrent/atomic/AtomicLong;)I");
			// Only the string needs a new local reference; p1 is already a Java object and goes
			// into its JValue directly, so just native_p0 is deleted afterwards.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			var __rm = JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_MenuStart_Ljava_lang_String_Ljava_util_concurrent_atomic_AtomicLong_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}

		static Delegate cb_Text_JLjava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetText_JLjava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_Text_JLjava_lang_String_Ljava_lang_String_ == null)
				cb_Text_JLjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLL_V) n_Text_JLjava_lang_String_Ljava_lang_String_);
			return cb_Text_JLjava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both string handles are read as managed strings without ownership transfer; the long is
		/// forwarded as is.
		/// </summary>
		static void n_Text_JLjava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string? p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.Text (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_Text_JLjava_lang_String_Ljava_lang_String_;
		public unsafe void Text (long p0, string? p1, string? p2)
		{
			if (id_Text_JLjava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_Text_JLjava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "Text", "(JLjava/lang/String;Ljava/lang/String;)V");
			// Each string gets its own local reference; both are deleted after CallVoidMethod so
			// repeated calls do not fill the local reference table.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_Text_JLjava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
		}

	}
}

/*
 * Exposes a Java dialog-fragment class to C#, so C# code can read and write its button fields,
 * call its methods, and override those methods in subclasses. Each bound member first resolves a
 * JNI handle lazily: the class through class_ref, and fields or methods through IDs cached in
 * static fields that start as IntPtr.Zero. It then forwards the call over JNI against the
 * instance's Handle. Calls made from C# choose a virtual or a non-virtual JNI call by comparing
 * the runtime type with ThresholdType. Calls made from Java reach C# through the static n_
 * handlers, which the Register attributes name through their Get...Handler methods.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace BR.Com.Softwareexpress.Sitef.Android {
	// Metadata.xml XPath class reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']"
	[global::Android.Runtime.Register ("br/com/softwareexpress/sitef/android/PPFragment", DoNotGenerateAcw=true)]
	public class PPFragment : global::Android.App.DialogFragment {
		/// <summary>
		/// Holds the Java class handle. It is passed by ref to FindClass, so the lookup result is
		/// stored here and later reads of class_ref can reuse it instead of searching by name
		/// again.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every field, method and constructor ID lookup in this class resolves against this class
		/// reference, so it must succeed before any member can reach Java.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("br/com/softwareexpress/sitef/android/PPFragment", ref java_class_handle);
			}
		}

		/// <summary>
		/// Names the Java class whose own implementations are called non-virtually when the
		/// instance is a C# subclass. This keeps a call from re-entering an override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each wrapper compares this with GetType(). Equality means the object is exactly
		/// PPFragment, so a plain virtual JNI call is made and Java picks the implementation.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (PPFragment); }
		}

		/// <summary>
		/// Field ID cache for btn0. It stays IntPtr.Zero until the first get or set, when
		/// GetButtonField or SetButtonField fills it through its ref parameter. Each
		/// btn..._jfieldId below works the same way.
		/// </summary>
		static IntPtr btn0_jfieldId;
		/// <summary>
		/// The getter and setter read and write the Java field directly on each access. No managed
		/// copy of the button is kept, so a value set from Java is seen on the next get.
		/// </summary>
		[Register ("btn0")]
		protected global::Android.Widget.Button? Btn0 {
			get { return GetButtonField (ref btn0_jfieldId, "btn0"); }
			set { SetButtonField (ref btn0_jfieldId, "btn0", value); }
		}

		static IntPtr btn1_jfieldId;
		[Register ("btn1")]
		protected global::Android.Widget.Button? Btn1 {
			get { return GetButtonField (ref btn1_jfieldId, "btn1"); }
			set { SetButtonField (ref btn1_jfieldId, "btn1", value); }
		}

		static IntPtr btn2_jfieldId;
		[Register ("btn2")]
		protected global::Android.Widget.Button? Btn2 {
			get { return GetButtonField (ref btn2_jfieldId, "btn2"); }
			set { SetButtonField (ref btn2_jfieldId, "btn2", value); }
		}

		static IntPtr btn3_jfieldId;
		[Register ("btn3")]
		protected global::Android.Widget.Button? Btn3 {
			get { return GetButtonField (ref btn3_jfieldId, "btn3"); }
			set { SetButtonField (ref btn3_jfieldId, "btn3", value); }
		}

		static IntPtr btn4_jfieldId;
		[Register ("btn4")]
		protected global::Android.Widget.Button? Btn4 {
			get { return GetButtonField (ref btn4_jfieldId, "btn4"); }
			set { SetButtonField (ref btn4_jfieldId, "btn4", value); }
		}

		static IntPtr btn5_jfieldId;
		[Register ("btn5")]
		protected global::Android.Widget.Button? Btn5 {
			get { return GetButtonField (ref btn5_jfieldId, "btn5"); }
			set { SetButtonField (ref btn5_jfieldId, "btn5", value); }
		}

		static IntPtr btn6_jfieldId;
		[Register ("btn6")]
		protected global::Android.Widget.Button? Btn6 {
			get { return GetButtonField (ref btn6_jfieldId, "btn6"); }
			set { SetButtonField (ref btn6_jfieldId, "btn6", value); }
		}

		static IntPtr btn7_jfieldId;
		[Register ("btn7")]
		protected global::Android.Widget.Button? Btn7 {
			get { return GetButtonField (ref btn7_jfieldId, "btn7"); }
			set { SetButtonField (ref btn7_jfieldId, "btn7", value); }
		}

		static IntPtr btn8_jfieldId;
		[Register ("btn8")]
		protected global::Android.Widget.Button? Btn8 {
			get { return GetButtonField (ref btn8_jfieldId, "btn8"); }
			set { SetButtonField (ref btn8_jfieldId, "btn8", value); }
		}

		static IntPtr btn9_jfieldId;
		[Register ("btn9")]
		protected global::Android.Widget.Button? Btn9 {
			get { return GetButtonField (ref btn9_jfieldId, "btn9"); }
			set { SetButtonField (ref btn9_jfieldId, "btn9", value); }
		}

		/// <summary>
		/// BtnCancel, BtnClear and BtnConfirm use the same helpers as the digit buttons. Each has
		/// its own cached field ID.
		/// </summary>
		static IntPtr btnCancel_jfieldId;
		[Register ("btnCancel")]
		protected global::Android.Widget.Button? BtnCancel {
			get { return GetButtonField (ref btnCancel_jfieldId, "btnCancel"); }
			set { SetButtonField (ref btnCancel_jfieldId, "btnCancel", value); }
		}

		static IntPtr btnClear_jfieldId;
		[Register ("btnClear")]
		protected global::Android.Widget.Button? BtnClear {
			get { return GetButtonField (ref btnClear_jfieldId, "btnClear"); }
			set { SetButtonField (ref btnClear_jfieldId, "btnClear", value); }
		}

		static IntPtr btnConfirm_jfieldId;
		[Register ("btnConfirm")]
		protected global::Android.Widget.Button? BtnConfirm {
			get { return GetButtonField (ref btnConfirm_jfieldId, "btnConfirm"); }
			set { SetButtonField (ref btnConfirm_jfieldId, "btnConfirm", value); }
		}

		/// <summary>
		/// The BtnF1 to BtnF4 properties follow the same per-field caching and direct Java field
		/// access as the other buttons.
		/// </summary>
		static IntPtr btnF1_jfieldId;
		[Register ("btnF1")]
		protected global::Android.Widget.Button? BtnF1 {
			get { return GetButtonField (ref btnF1_jfieldId, "btnF1"); }
			set { SetButtonField (ref btnF1_jfieldId, "btnF1", value); }
		}

		static IntPtr btnF2_jfieldId;
		[Register ("btnF2")]
		protected global::Android.Widget.Button? BtnF2 {
			get { return GetButtonField (ref btnF2_jfieldId, "btnF2"); }
			set { SetButtonField (ref btnF2_jfieldId, "btnF2", value); }
		}

		static IntPtr btnF3_jfieldId;
		[Register ("btnF3")]
		protected global::Android.Widget.Button? BtnF3 {
			get { return GetButtonField (ref btnF3_jfieldId, "btnF3"); }
			set { SetButtonField (ref btnF3_jfieldId, "btnF3", value); }
		}

		static IntPtr btnF4_jfieldId;
		[Register ("btnF4")]
		protected global::Android.Widget.Button? BtnF4 {
			get { return GetButtonField (ref btnF4_jfieldId, "btnF4"); }
			set { SetButtonField (ref btnF4_jfieldId, "btnF4", value); }
		}

		/// <summary>
		/// Reads a Button-typed Java field of this instance. The descriptor
		/// "Landroid/widget/Button;" is the JNI type signature for android.widget.Button, so
		/// GetFieldID fails if the Java field has any other type.
		/// </summary>
		global::Android.Widget.Button? GetButtonField (ref IntPtr fieldId, string name)
		{
			// Because the cache arrives by ref, one helper fills whichever static the caller
			// passed. For example, the first read of Btn3 stores the ID in btn3_jfieldId, and
			// later reads skip the lookup.
			if (fieldId == IntPtr.Zero)
				fieldId = JNIEnv.GetFieldID (class_ref, name, "Landroid/widget/Button;");
			IntPtr __ret = JNIEnv.GetObjectField (Handle, fieldId);
			// GetObjectField returns a local reference. TransferLocalRef hands it to the returned
			// wrapper, so no separate delete is needed here.
			return global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (__ret, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Writes a Button into a Java field. It converts the managed wrapper to a temporary local
		/// JNI reference just for the duration of the SetField call.
		/// </summary>
		void SetButtonField (ref IntPtr fieldId, string name, global::Android.Widget.Button? value)
		{
			// Uses the same lazy, by-ref ID caching as GetButtonField, so whichever of the getter
			// or setter runs first fills the shared cache.
			if (fieldId == IntPtr.Zero)
				fieldId = JNIEnv.GetFieldID (class_ref, name, "Landroid/widget/Button;");
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				JNIEnv.SetField (Handle, fieldId, native_value);
			} finally {
				// The local reference is released in finally, so it is freed even if SetField
				// throws. The Java field holds its own reference to the object, so deleting the
				// local one does not clear the field.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Used to wrap an existing Java object. The transfer argument tells the base class whether
		/// it takes ownership of javaReference or must leave it to the caller.
		/// </summary>
		protected PPFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/constructor[@name='PPFragment' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public PPFragment ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already attached to this instance, no new Java object is created.
			if (Handle != IntPtr.Zero) {
				return;
			}

			// For a C# subclass, the Java instance is created from the Java type registered for
			// GetType(), using the no-argument signature "()V". This makes the Java object the
			// subclass's type, so Java virtual calls can reach its overrides.
			if (GetType () != typeof (PPFragment)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V", new JValue[]{}),
						JniHandleOwnership.TransferLocalRef);
				// Start allocates the object and Finish runs its constructor. SetHandle sits
				// between them so the managed peer is already linked when the Java constructor
				// runs, in case that constructor calls members the subclass overrides.
				JNIEnv.FinishCreateInstance (Handle, "()V", new JValue[]{});
				return;
			}

			// The exact-type path caches the no-argument constructor ID in id_ctor and creates a
			// plain instance of the Java class through class_ref.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");

			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue[]{}),
					JniHandleOwnership.TransferLocalRef);

			// As in the subclass path, the handle is set before the constructor is invoked, so the
			// two-step creation order must be kept.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue[]{});
		}

		/// <summary>
		/// Cached delegate for Java-to-C# calls of getKey. It is created on the first request and
		/// reused after that.
		/// </summary>
		static Delegate cb_getKey;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on Key's getter. It supplies the native callback that
		/// lets a Java call to getKey on a subclass instance reach the C# Key property.
		/// </summary>
		static Delegate GetGetKeyHandler ()
		{
			if (cb_getKey == null)
				cb_getKey = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetKey);
			return cb_getKey;
		}

		/// <summary>
		/// Recovers the managed object for native__this with DoNotTransfer, because that reference
		/// belongs to the Java caller. Reading Key then runs a C# override if one exists.
		/// </summary>
		static int n_GetKey (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Key;
		}
#pragma warning restore 0169

		static IntPtr id_getKey;
		/// <summary>
		/// The JNI signature "()I" means no arguments and an int result. The method ID is looked up
		/// once and kept in id_getKey.
		/// </summary>
		public virtual unsafe int Key {
			// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='getKey' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getKey", "()I", "GetGetKeyHandler")]
			get {
				if (id_getKey == IntPtr.Zero)
					id_getKey = JNIEnv.GetMethodID (class_ref, "getKey", "()I");
				try {
					// For a subclass, getKey runs non-virtually on ThresholdClass. With a virtual
					// call, an override that reads base.Key would dispatch back to Java, into
					// n_GetKey, and into the override again, recursing without end. This branch
					// looks up the method ID on each call, since only id_getKey is cached.
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (Handle, id_getKey);
					else
						return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getKey", "()I"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the getMenuSelectedItem callback. It follows the same lazy creation
		/// as cb_getKey.
		/// </summary>
		static Delegate cb_getMenuSelectedItem;
#pragma warning disable 0169
		static Delegate GetGetMenuSelectedItemHandler ()
		{
			if (cb_getMenuSelectedItem == null)
				cb_getMenuSelectedItem = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMenuSelectedItem);
			return cb_getMenuSelectedItem;
		}

		/// <summary>
		/// Returns the int from the MenuSelectedItem property to the Java caller, so a C#
		/// override's value is what Java sees.
		/// </summary>
		static int n_GetMenuSelectedItem (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MenuSelectedItem;
		}
#pragma warning restore 0169

		static IntPtr id_getMenuSelectedItem;
		/// <summary>
		/// Uses the same cached-ID and threshold dispatch as Key, against the Java method
		/// getMenuSelectedItem with signature "()I".
		/// </summary>
		public virtual unsafe int MenuSelectedItem {
			// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='getMenuSelectedItem' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getMenuSelectedItem", "()I", "GetGetMenuSelectedItemHandler")]
			get {
				if (id_getMenuSelectedItem == IntPtr.Zero)
					id_getMenuSelectedItem = JNIEnv.GetMethodID (class_ref, "getMenuSelectedItem", "()I");
				try {
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (Handle, id_getMenuSelectedItem);
					else
						return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMenuSelectedItem", "()I"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the getMenuStatus callback, created on the first request.
		/// </summary>
		static Delegate cb_getMenuStatus;
#pragma warning disable 0169
		static Delegate GetGetMenuStatusHandler ()
		{
			if (cb_getMenuStatus == null)
				cb_getMenuStatus = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMenuStatus);
			return cb_getMenuStatus;
		}

		/// <summary>
		/// Forwards a Java call of getMenuStatus to the MenuStatus property of the managed
		/// instance.
		/// </summary>
		static int n_GetMenuStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MenuStatus;
		}
#pragma warning restore 0169

		static IntPtr id_getMenuStatus;
		/// <summary>
		/// Same pattern as Key: a virtual call for the exact type, or a non-virtual call on
		/// ThresholdClass for subclasses.
		/// </summary>
		public virtual unsafe int MenuStatus {
			// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='getMenuStatus' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getMenuStatus", "()I", "GetGetMenuStatusHandler")]
			get {
				if (id_getMenuStatus == IntPtr.Zero)
					id_getMenuStatus = JNIEnv.GetMethodID (class_ref, "getMenuStatus", "()I");
				try {
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (Handle, id_getMenuStatus);
					else
						return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMenuStatus", "()I"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Method ID cache for the static dpiIndependentDip. This member has no Get...Handler and
		/// no callback delegate, so it cannot be overridden from C#.
		/// </summary>
		static IntPtr id_dpiIndependentDip_FLandroid_util_DisplayMetrics_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='dpiIndependentDip' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='android.util.DisplayMetrics']]"
		[global::Android.Runtime.Register ("dpiIndependentDip", "(FLandroid/util/DisplayMetrics;)F", "")]
		public static unsafe float DpiIndependentDip (float p0, global::Android.Util.DisplayMetrics? p1)
		{
			// A static method needs GetStaticMethodID rather than GetMethodID. The signature
			// "(FLandroid/util/DisplayMetrics;)F" means a float and a DisplayMetrics argument with
			// a float result.
			if (id_dpiIndependentDip_FLandroid_util_DisplayMetrics_ == IntPtr.Zero)
				id_dpiIndependentDip_FLandroid_util_DisplayMetrics_ = JNIEnv.GetStaticMethodID (class_ref, "dpiIndependentDip", "(FLandroid/util/DisplayMetrics;)F");
			try {
				// The two JNI arguments are laid out on the stack in Java parameter order. The
				// float goes in slot 0 and the DisplayMetrics object in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				float __ret = JNIEnv.CallStaticFloatMethod  (class_ref, id_dpiIndependentDip_FLandroid_util_DisplayMetrics_, __args);
				// Only p1's handle went into __args. KeepAlive stops p1 from being collected
				// before the Java call finishes using that handle.
				GC.KeepAlive (p1);
				return __ret;
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the execMenu callback, whose Java parameters are a String and a
		/// String array.
		/// </summary>
		static Delegate cb_execMenu_Ljava_lang_String_arrayLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetExecMenu_Ljava_lang_String_arrayLjava_lang_String_Handler ()
		{
			if (cb_execMenu_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_execMenu_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ExecMenu_Ljava_lang_String_arrayLjava_lang_String_);
			return cb_execMenu_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string and array into managed copies before calling ExecMenu. Because
		/// the array is a copy, changes made by an override would otherwise be lost to the Java
		/// caller.
		/// </summary>
		static void n_ExecMenu_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string[]? p1 = (string[]?) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
			__this.ExecMenu (p0, p1);
			// Copies the managed array back into the Java array after the override runs. For
			// example, if the override sets p1[0] to "x", the Java array's element 0 becomes "x".
			// A null array skips the copy.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}
#pragma warning restore 0169

		static IntPtr id_execMenu_Ljava_lang_String_arrayLjava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='execMenu' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String[]']]"
		[global::Android.Runtime.Register ("execMenu", "(Ljava/lang/String;[Ljava/lang/String;)V", "GetExecMenu_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public virtual unsafe void ExecMenu (string? p0, string?[]? p1)
		{
			// The signature "(Ljava/lang/String;[Ljava/lang/String;)V" means a String and a String
			// array with no result.
			if (id_execMenu_Ljava_lang_String_arrayLjava_lang_String_ == IntPtr.Zero)
				id_execMenu_Ljava_lang_String_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "execMenu", "(Ljava/lang/String;[Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Builds a new Java array from p1. Java code writes into this array, not into p1
			// directly.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_execMenu_Ljava_lang_String_arrayLjava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "execMenu", "(Ljava/lang/String;[Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// Copies the Java array back into p1 so that element changes made on the Java
					// side reach the C# caller. It then releases the array's local reference. The
					// string's local reference is released in every case.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
					GC.KeepAlive (p1);
				}
			}
		}

		/// <summary>
		/// Delegate cache for the hidePinpad callback, which takes no arguments.
		/// </summary>
		static Delegate cb_hidePinpad;
#pragma warning disable 0169
		static Delegate GetHidePinpadHandler ()
		{
			if (cb_hidePinpad == null)
				cb_hidePinpad = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_HidePinpad);
			return cb_hidePinpad;
		}

		/// <summary>
		/// Forwards a Java call of hidePinpad to the virtual HidePinpad, so a subclass override
		/// runs.
		/// </summary>
		static void n_HidePinpad (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.HidePinpad ();
		}
#pragma warning restore 0169

		static IntPtr id_hidePinpad;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='hidePinpad' and count(parameter)=0]"
		[global::Android.Runtime.Register ("hidePinpad", "()V", "GetHidePinpadHandler")]
		public virtual unsafe void HidePinpad ()
		{
			// The signature "()V" means no arguments and no result. The ID is cached on first use.
			if (id_hidePinpad == IntPtr.Zero)
				id_hidePinpad = JNIEnv.GetMethodID (class_ref, "hidePinpad", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_hidePinpad);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hidePinpad", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setPinpadEnabled. The Java boolean is delivered to the callback as a
		/// C# bool.
		/// </summary>
		static Delegate cb_setPinpadEnabled_Z;
#pragma warning disable 0169
		static Delegate GetSetPinpadEnabled_ZHandler ()
		{
			if (cb_setPinpadEnabled_Z == null)
				cb_setPinpadEnabled_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetPinpadEnabled_Z);
			return cb_setPinpadEnabled_Z;
		}

		/// <summary>
		/// Passes the Java boolean straight through to SetPinpadEnabled on the managed instance.
		/// </summary>
		static void n_SetPinpadEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetPinpadEnabled (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setPinpadEnabled_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='setPinpadEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setPinpadEnabled", "(Z)V", "GetSetPinpadEnabled_ZHandler")]
		public virtual unsafe void SetPinpadEnabled (bool p0)
		{
			if (id_setPinpadEnabled_Z == IntPtr.Zero)
				id_setPinpadEnabled_Z = JNIEnv.GetMethodID (class_ref, "setPinpadEnabled", "(Z)V");
			try {
				// One JValue carries the bool. It matches the "(Z)V" signature, where Z is the JNI
				// code for boolean.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setPinpadEnabled_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPinpadEnabled", "(Z)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the no-argument showPinpad overload.
		/// </summary>
		static Delegate cb_showPinpad;
#pragma warning disable 0169
		static Delegate GetShowPinpadHandler ()
		{
			if (cb_showPinpad == null)
				cb_showPinpad = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ShowPinpad);
			return cb_showPinpad;
		}

		static void n_ShowPinpad (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowPinpad ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for showPinpad with signature "()V". It is kept separate from
		/// id_showPinpad_ZZ because the two Java overloads differ only in signature.
		/// </summary>
		static IntPtr id_showPinpad;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='showPinpad' and count(parameter)=0]"
		[global::Android.Runtime.Register ("showPinpad", "()V", "GetShowPinpadHandler")]
		public virtual unsafe void ShowPinpad ()
		{
			if (id_showPinpad == IntPtr.Zero)
				id_showPinpad = JNIEnv.GetMethodID (class_ref, "showPinpad", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showPinpad);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showPinpad", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// The two-boolean overload of showPinpad has its own delegate cache and handler. Sharing
		/// the no-argument one would bind Java calls to the wrong overload.
		/// </summary>
		static Delegate cb_showPinpad_ZZ;
#pragma warning disable 0169
		static Delegate GetShowPinpad_ZZHandler ()
		{
			if (cb_showPinpad_ZZ == null)
				cb_showPinpad_ZZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZZ_V) n_ShowPinpad_ZZ);
			return cb_showPinpad_ZZ;
		}

		/// <summary>
		/// Hands both Java booleans, in order, to the two-argument ShowPinpad.
		/// </summary>
		static void n_ShowPinpad_ZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowPinpad (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_showPinpad_ZZ;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='showPinpad' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("showPinpad", "(ZZ)V", "GetShowPinpad_ZZHandler")]
		public virtual unsafe void ShowPinpad (bool p0, bool p1)
		{
			// Resolves "(ZZ)V", the showPinpad overload taking two booleans. Using "()V" here
			// would find the other overload.
			if (id_showPinpad_ZZ == IntPtr.Zero)
				id_showPinpad_ZZ = JNIEnv.GetMethodID (class_ref, "showPinpad", "(ZZ)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showPinpad_ZZ, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showPinpad", "(ZZ)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for showPinpadDisplayOnly. The no-argument delegate pattern is the same
		/// as for hidePinpad.
		/// </summary>
		static Delegate cb_showPinpadDisplayOnly;
#pragma warning disable 0169
		static Delegate GetShowPinpadDisplayOnlyHandler ()
		{
			if (cb_showPinpadDisplayOnly == null)
				cb_showPinpadDisplayOnly = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ShowPinpadDisplayOnly);
			return cb_showPinpadDisplayOnly;
		}

		static void n_ShowPinpadDisplayOnly (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowPinpadDisplayOnly ();
		}
#pragma warning restore 0169

		static IntPtr id_showPinpadDisplayOnly;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='showPinpadDisplayOnly' and count(parameter)=0]"
		[global::Android.Runtime.Register ("showPinpadDisplayOnly", "()V", "GetShowPinpadDisplayOnlyHandler")]
		public virtual unsafe void ShowPinpadDisplayOnly ()
		{
			// Same lazy ID lookup and threshold dispatch as the other no-argument methods, against
			// showPinpadDisplayOnly.
			if (id_showPinpadDisplayOnly == IntPtr.Zero)
				id_showPinpadDisplayOnly = JNIEnv.GetMethodID (class_ref, "showPinpadDisplayOnly", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showPinpadDisplayOnly);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showPinpadDisplayOnly", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for showPinpadFuncOnly, created on the first request.
		/// </summary>
		static Delegate cb_showPinpadFuncOnly;
#pragma warning disable 0169
		static Delegate GetShowPinpadFuncOnlyHandler ()
		{
			if (cb_showPinpadFuncOnly == null)
				cb_showPinpadFuncOnly = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ShowPinpadFuncOnly);
			return cb_showPinpadFuncOnly;
		}

		static void n_ShowPinpadFuncOnly (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowPinpadFuncOnly ();
		}
#pragma warning restore 0169

		static IntPtr id_showPinpadFuncOnly;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='showPinpadFuncOnly' and count(parameter)=0]"
		[global::Android.Runtime.Register ("showPinpadFuncOnly", "()V", "GetShowPinpadFuncOnlyHandler")]
		public virtual unsafe void ShowPinpadFuncOnly ()
		{
			// Resolves showPinpadFuncOnly with "()V", then dispatches virtually or non-virtually
			// according to the runtime type.
			if (id_showPinpadFuncOnly == IntPtr.Zero)
				id_showPinpadFuncOnly = JNIEnv.GetMethodID (class_ref, "showPinpadFuncOnly", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showPinpadFuncOnly);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showPinpadFuncOnly", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for showPinpadNumericOnly.
		/// </summary>
		static Delegate cb_showPinpadNumericOnly;
#pragma warning disable 0169
		static Delegate GetShowPinpadNumericOnlyHandler ()
		{
			if (cb_showPinpadNumericOnly == null)
				cb_showPinpadNumericOnly = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ShowPinpadNumericOnly);
			return cb_showPinpadNumericOnly;
		}

		static void n_ShowPinpadNumericOnly (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowPinpadNumericOnly ();
		}
#pragma warning restore 0169

		static IntPtr id_showPinpadNumericOnly;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='showPinpadNumericOnly' and count(parameter)=0]"
		[global::Android.Runtime.Register ("showPinpadNumericOnly", "()V", "GetShowPinpadNumericOnlyHandler")]
		public virtual unsafe void ShowPinpadNumericOnly ()
		{
			// Follows the same cached-ID and dispatch rules as ShowPinpad().
			if (id_showPinpadNumericOnly == IntPtr.Zero)
				id_showPinpadNumericOnly = JNIEnv.GetMethodID (class_ref, "showPinpadNumericOnly", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showPinpadNumericOnly);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showPinpadNumericOnly", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the one-argument showText overload. Three showText overloads exist,
		/// and each is told apart by its JNI signature.
		/// </summary>
		static Delegate cb_showText_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetShowText_Ljava_lang_String_Handler ()
		{
			if (cb_showText_Ljava_lang_String_ == null)
				cb_showText_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ShowText_Ljava_lang_String_);
			return cb_showText_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the incoming Java string to a managed string, without taking ownership of the
		/// caller's reference, before calling ShowText.
		/// </summary>
		static void n_ShowText_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ShowText (p0);
		}
#pragma warning restore 0169

		static IntPtr id_showText_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='showText' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("showText", "(Ljava/lang/String;)V", "GetShowText_Ljava_lang_String_Handler")]
		public virtual unsafe void ShowText (string? p0)
		{
			if (id_showText_Ljava_lang_String_ == IntPtr.Zero)
				id_showText_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "showText", "(Ljava/lang/String;)V");
			// Creates a Java string for p0. The finally block deletes its local reference after
			// the call, even if the call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showText_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showText", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for showText with a string and a Layout.Alignment. The $ in the
		/// signature's Layout$Alignment is the JNI form of the nested Java class.
		/// </summary>
		static Delegate cb_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_;
#pragma warning disable 0169
		static Delegate GetShowText_Ljava_lang_String_Landroid_text_Layout_Alignment_Handler ()
		{
			if (cb_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_ == null)
				cb_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ShowText_Ljava_lang_String_Landroid_text_Layout_Alignment_);
			return cb_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_;
		}

		static void n_ShowText_Ljava_lang_String_Landroid_text_Layout_Alignment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The alignment is wrapped without taking ownership, since the reference belongs to
			// the Java caller.
			global::Android.Text.Layout.Alignment? p1 = global::Java.Lang.Object.GetObject<global::Android.Text.Layout.Alignment> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowText (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='showText' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.text.Layout.Alignment']]"
		[global::Android.Runtime.Register ("showText", "(Ljava/lang/String;Landroid/text/Layout$Alignment;)V", "GetShowText_Ljava_lang_String_Landroid_text_Layout_Alignment_Handler")]
		public virtual unsafe void ShowText (string? p0, global::Android.Text.Layout.Alignment? p1)
		{
			if (id_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_ == IntPtr.Zero)
				id_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_ = JNIEnv.GetMethodID (class_ref, "showText", "(Ljava/lang/String;Landroid/text/Layout$Alignment;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The alignment goes in as its existing Java object reference. Unlike the string,
				// no new JNI object is created, so there is nothing to delete for it afterwards.
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showText", "(Ljava/lang/String;Landroid/text/Layout$Alignment;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Only p1's handle went into __args. KeepAlive keeps p1 reachable until the Java
				// call has returned.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Delegate cache for the four-argument showText, which takes two string and alignment
		/// pairs.
		/// </summary>
		static Delegate cb_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_Ljava_lang_String_Landroid_text_Layout_Alignment_;
#pragma warning disable 0169
		static Delegate GetShowText_Ljava_lang_String_Landroid_text_Layout_Alignment_Ljava_lang_String_Landroid_text_Layout_Alignment_Handler ()
		{
			if (cb_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_Ljava_lang_String_Landroid_text_Layout_Alignment_ == null)
				cb_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_Ljava_lang_String_Landroid_text_Layout_Alignment_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_V) n_ShowText_Ljava_lang_String_Landroid_text_Layout_Alignment_Ljava_lang_String_Landroid_text_Layout_Alignment_);
			return cb_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_Ljava_lang_String_Landroid_text_Layout_Alignment_;
		}

		/// <summary>
		/// Rebuilds both pairs in Java parameter order: string, alignment, string, alignment. It
		/// then passes them to the managed overload in that same order.
		/// </summary>
		static void n_ShowText_Ljava_lang_String_Landroid_text_Layout_Alignment_Ljava_lang_String_Landroid_text_Layout_Alignment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::BR.Com.Softwareexpress.Sitef.Android.PPFragment __this = global::Java.Lang.Object.GetObject<global::BR.Com.Softwareexpress.Sitef.Android.PPFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Text.Layout.Alignment? p1 = global::Java.Lang.Object.GetObject<global::Android.Text.Layout.Alignment> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Android.Text.Layout.Alignment? p3 = global::Java.Lang.Object.GetObject<global::Android.Text.Layout.Alignment> (native_p3, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowText (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		static IntPtr id_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_Ljava_lang_String_Landroid_text_Layout_Alignment_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef.android']/class[@name='PPFragment']/method[@name='showText' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.text.Layout.Alignment'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='android.text.Layout.Alignment']]"
		[global::Android.Runtime.Register ("showText", "(Ljava/lang/String;Landroid/text/Layout$Alignment;Ljava/lang/String;Landroid/text/Layout$Alignment;)V", "GetShowText_Ljava_lang_String_Landroid_text_Layout_Alignment_Ljava_lang_String_Landroid_text_Layout_Alignment_Handler")]
		public virtual unsafe void ShowText (string? p0, global::Android.Text.Layout.Alignment? p1, string? p2, global::Android.Text.Layout.Alignment? p3)
		{
			if (id_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_Ljava_lang_String_Landroid_text_Layout_Alignment_ == IntPtr.Zero)
				id_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_Ljava_lang_String_Landroid_text_Layout_Alignment_ = JNIEnv.GetMethodID (class_ref, "showText", "(Ljava/lang/String;Landroid/text/Layout$Alignment;Ljava/lang/String;Landroid/text/Layout$Alignment;)V");
			// Two new Java strings are created here. The finally block deletes both local
			// references after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// Argument slots must follow the Java signature order. Swapping a string slot with
				// an alignment slot would pass the wrong object types to Java.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				__args [3] = new JValue (p3);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showText_Ljava_lang_String_Landroid_text_Layout_Alignment_Ljava_lang_String_Landroid_text_Layout_Alignment_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showText", "(Ljava/lang/String;Landroid/text/Layout$Alignment;Ljava/lang/String;Landroid/text/Layout$Alignment;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
				// Both alignments were passed only as handles, so each is kept alive until the
				// call returns.
				GC.KeepAlive (p1);
				GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Constructor ID cache, filled only by the exact-type path of the default constructor. The
		/// subclass path creates its Java object from GetType() and does not use it.
		/// </summary>
		static IntPtr id_ctor;
	}
}
#pragma warning restore 1591

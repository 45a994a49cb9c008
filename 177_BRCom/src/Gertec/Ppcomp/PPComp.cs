/*
 * Wraps a Java PPComp object so managed code can call its PP_ methods through JNI, and so managed
 * subclasses can override them. Each public method caches a JNI method ID against the Java class
 * and turns its arguments into JValue slots; string arguments become local references that a
 * finally block deletes. It then calls the Java method, virtually for an exact PPComp or
 * nonvirtually on the Java class for a subclass, and copies back any string result. Static n_
 * callbacks carry calls the other way, from Java into managed overrides. Shared state is limited
 * to static caches and each instance's Handle; no call order is tracked.
 */
using System;
using Android.Runtime;

namespace BR.Com.Gertec.Ppcomp
{
	// Metadata.xml XPath class reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']"
	[global::Android.Runtime.Register ("br/com/gertec/ppcomp/PPComp", DoNotGenerateAcw=true)]
	public class PPComp : global::Java.Lang.Object
	{

		/// <summary>
		/// Filled by JNIEnv.FindClass on the first read of class_ref with a global reference to the
		/// Java class, then reused by every instance and every method; nothing in this class
		/// releases it.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every method-ID lookup below goes through this property, so the Java class is resolved
		/// once, lazily, when a member first needs it rather than when the managed type loads.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("br/com/gertec/ppcomp/PPComp", ref java_class_handle);
			}
		}

		/// <summary>
		/// Always the Java PPComp class, even for a managed subclass. The nonvirtual branches use
		/// it to name the class whose method body must run.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The methods compare GetType() against this. The test is true only for a plain PPComp; a
		/// subclass instance reports its own type and takes the nonvirtual branch.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (PPComp); }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes over the JNI reference it is given or leaves it with the caller.
		/// </summary>
		protected PPComp (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Constructor ID used only on the exact-PPComp path. The subclass path passes a type and
		/// signature instead, so it never reads this cache.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/constructor[@name='PPComp' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe PPComp (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle here means a Java peer already exists and the runtime is activating
			// this wrapper for it, so creating a second Java object is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// The Context travels as its Java handle in a one-slot JValue array on the stack,
			// which stays valid until the constructor returns.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (context);
			// For a managed subclass the Java object has to be an instance of the subclass's own
			// Java type, so Java can reach its overrides. StartCreateInstance therefore gets
			// GetType() and the signature and resolves that class itself.
			if (GetType () != typeof (PPComp)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;)V", __args),
						JniHandleOwnership.TransferLocalRef);
				// The object is allocated first and its Java constructor runs second, so this
				// wrapper already holds the handle while the Java constructor executes. The early
				// return also keeps this path away from the cached-ID code below.
				JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;)V", __args);
				return;
			}

			// Looked up on the first construction of a plain PPComp; later constructions reuse it.
			if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
			// TransferLocalRef gives this wrapper the local reference returned by
			// StartCreateInstance, making it the owner of the Java object reference; the caller
			// must not delete it.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_, __args),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_, __args);
			// After new JValue(context) only the raw handle is in use, so this keeps the managed
			// Context wrapper reachable until the JNI calls have finished.
			global::System.GC.KeepAlive (context);
		}

		/// <summary>
		/// Connector delegate for Java-to-managed calls of PP_Abort. It is built once on demand and
		/// held in a static field, so it stays reachable for as long as Java may call through it.
		/// </summary>
		static Delegate cb_PP_Abort;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the Register attribute on PP_Abort. The runtime finds it
		/// by that name when it registers native methods for a managed subclass, which is why
		/// nothing in this class calls it directly.
		/// </summary>
		static Delegate GetPP_AbortHandler ()
		{
			// Lazy initialization without a lock; concurrent first calls may each build a
			// delegate, and the last assignment wins.
			if (cb_PP_Abort == null)
				cb_PP_Abort = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PP_Abort);
			return cb_PP_Abort;
		}

		/// <summary>
		/// Runs when Java calls PP_Abort on the Java peer of a managed subclass. It finds the
		/// managed wrapper for that Java object and calls the virtual PP_Abort, so the override
		/// executes.
		/// </summary>
		static void n_PP_Abort (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the JNI call frame; the lookup must
			// neither take ownership of it nor delete it. The ! operator only silences nullable
			// analysis and adds no runtime check.
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_Abort ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for PP_Abort, resolved against the Java PPComp class; IntPtr.Zero means
		/// it has not been looked up yet.
		/// </summary>
		static IntPtr id_PP_Abort;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_Abort' and count(parameter)=0]"
		[Register ("PP_Abort", "()V", "GetPP_AbortHandler")]
		public virtual unsafe void PP_Abort ()
		{
			// The check and the assignment have no lock, so two threads arriving together may both
			// look up the ID and store the same value.
			if (id_PP_Abort == IntPtr.Zero)
				id_PP_Abort = JNIEnv.GetMethodID (class_ref, "PP_Abort", "()V");
			// A plain PPComp takes an ordinary virtual call. For a subclass, the Java peer
			// overrides PP_Abort to re-enter through n_PP_Abort, so a virtual call made from
			// base.PP_Abort() would come straight back; the nonvirtual call runs the Java PPComp
			// body instead.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_PP_Abort);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_Abort", "()V"));
		}

		/// <summary>
		/// Connector for Java calls of PP_ChangeParameter, whose single String argument is
		/// converted before the managed method sees it.
		/// </summary>
		static Delegate cb_PP_ChangeParameter_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Resolved by name from the Register attribute below, like every Get...Handler in this
		/// class.
		/// </summary>
		static Delegate GetPP_ChangeParameter_Ljava_lang_String_Handler ()
		{
			if (cb_PP_ChangeParameter_Ljava_lang_String_ == null)
				cb_PP_ChangeParameter_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_ChangeParameter_Ljava_lang_String_);
			return cb_PP_ChangeParameter_Ljava_lang_String_;
		}

		/// <summary>
		/// Java passes the String as a JNI reference; it is copied into a managed string before the
		/// possibly overridden PP_ChangeParameter runs.
		/// </summary>
		static void n_PP_ChangeParameter_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString with DoNotTransfer copies the characters and leaves the caller-owned local
			// reference in place for the JNI frame to release.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_ChangeParameter (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// One ID per Java method and signature; this one matches PP_ChangeParameter with a single
		/// String argument.
		/// </summary>
		static IntPtr id_PP_ChangeParameter_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_ChangeParameter' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_ChangeParameter", "(Ljava/lang/String;)V", "GetPP_ChangeParameter_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_ChangeParameter (string? p0)
		{
			if (id_PP_ChangeParameter_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_ChangeParameter_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_ChangeParameter", "(Ljava/lang/String;)V");
			// NewString creates a Java string plus a local reference that this method owns; the
			// finally block below is what releases it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The try starts after NewString, so the finally only ever frees a reference that was
			// actually created.
			try {
				// The stackalloc block lives until the method returns, which covers the
				// synchronous Java call below.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Same virtual/nonvirtual split as in PP_Abort. The nonvirtual branch looks its
				// method ID up again on each call rather than caching it.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_ChangeParameter_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_ChangeParameter", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Runs even when the Java call throws. On a thread that never returns to Java,
				// local references are not released automatically, so repeated calls without this
				// delete would keep adding to the local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_CheckEvent, which takes no arguments and returns a String to Java.
		/// </summary>
		static Delegate cb_PP_CheckEvent;
#pragma warning disable 0169
		static Delegate GetPP_CheckEventHandler ()
		{
			if (cb_PP_CheckEvent == null)
				cb_PP_CheckEvent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PP_CheckEvent);
			return cb_PP_CheckEvent;
		}

		/// <summary>
		/// The override's managed string goes back to Java as a new local reference from NewString.
		/// That reference becomes the native method's return value, so it is not deleted here.
		/// </summary>
		static IntPtr n_PP_CheckEvent (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_CheckEvent ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_CheckEvent with signature ()Ljava/lang/String;.
		/// </summary>
		static IntPtr id_PP_CheckEvent;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_CheckEvent' and count(parameter)=0]"
		[Register ("PP_CheckEvent", "()Ljava/lang/String;", "GetPP_CheckEventHandler")]
		public virtual unsafe string? PP_CheckEvent ()
		{
			if (id_PP_CheckEvent == IntPtr.Zero)
				id_PP_CheckEvent = JNIEnv.GetMethodID (class_ref, "PP_CheckEvent", "()Ljava/lang/String;");
			// CallObjectMethod returns a local reference to the Java result. GetString with
			// TransferLocalRef copies it into a managed string and deletes that reference, so
			// nothing is left behind per call.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_CheckEvent), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_CheckEvent", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Connector for PP_ChipDirect; same shape as PP_CheckEvent, with no arguments and a String
		/// result.
		/// </summary>
		static Delegate cb_PP_ChipDirect;
#pragma warning disable 0169
		static Delegate GetPP_ChipDirectHandler ()
		{
			if (cb_PP_ChipDirect == null)
				cb_PP_ChipDirect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PP_ChipDirect);
			return cb_PP_ChipDirect;
		}

		/// <summary>
		/// Calls the managed, possibly overridden PP_ChipDirect and converts its result into a
		/// fresh Java string for the caller.
		/// </summary>
		static IntPtr n_PP_ChipDirect (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_ChipDirect ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_ChipDirect, shared across all instances once set.
		/// </summary>
		static IntPtr id_PP_ChipDirect;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_ChipDirect' and count(parameter)=0]"
		[Register ("PP_ChipDirect", "()Ljava/lang/String;", "GetPP_ChipDirectHandler")]
		public virtual unsafe string? PP_ChipDirect ()
		{
			if (id_PP_ChipDirect == IntPtr.Zero)
				id_PP_ChipDirect = JNIEnv.GetMethodID (class_ref, "PP_ChipDirect", "()Ljava/lang/String;");
			// Exact PPComp dispatches virtually; a subclass goes through
			// CallNonvirtualObjectMethod on ThresholdClass. In both cases the returned reference
			// is consumed by GetString.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_ChipDirect), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_ChipDirect", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Connector for PP_Close with one String argument and no result.
		/// </summary>
		static Delegate cb_PP_Close_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_Close_Ljava_lang_String_Handler ()
		{
			if (cb_PP_Close_Ljava_lang_String_ == null)
				cb_PP_Close_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_Close_Ljava_lang_String_);
			return cb_PP_Close_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java argument into a managed string and forwards it to PP_Close, so a
		/// subclass override receives ordinary managed data.
		/// </summary>
		static void n_PP_Close_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_Close (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_Close(String).
		/// </summary>
		static IntPtr id_PP_Close_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_Close' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_Close", "(Ljava/lang/String;)V", "GetPP_Close_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_Close (string? p0)
		{
			if (id_PP_Close_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_Close_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_Close", "(Ljava/lang/String;)V");
			// PP_Close passes its argument the same way PP_ChangeParameter does: a new local
			// reference created here and owned by this call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The branch only picks how the Java method is reached; the argument array is the
				// same in both cases.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_Close_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_Close", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Deleting the argument reference does not affect the Java string object if the
				// Java method has kept its own reference to it.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_DefineWKPAN, the first method here that both takes and returns a
		/// String.
		/// </summary>
		static Delegate cb_PP_DefineWKPAN_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_DefineWKPAN_Ljava_lang_String_Handler ()
		{
			if (cb_PP_DefineWKPAN_Ljava_lang_String_ == null)
				cb_PP_DefineWKPAN_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_PP_DefineWKPAN_Ljava_lang_String_);
			return cb_PP_DefineWKPAN_Ljava_lang_String_;
		}

		/// <summary>
		/// Conversions go both ways: the argument is copied in with GetString, and the override's
		/// result goes back out with NewString.
		/// </summary>
		static IntPtr n_PP_DefineWKPAN_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_DefineWKPAN (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_DefineWKPAN(String) returning String.
		/// </summary>
		static IntPtr id_PP_DefineWKPAN_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_DefineWKPAN' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_DefineWKPAN", "(Ljava/lang/String;)Ljava/lang/String;", "GetPP_DefineWKPAN_Ljava_lang_String_Handler")]
		public virtual unsafe string? PP_DefineWKPAN (string? p0)
		{
			if (id_PP_DefineWKPAN_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_DefineWKPAN_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_DefineWKPAN", "(Ljava/lang/String;)Ljava/lang/String;");
			// The argument reference is created before the try and released in the finally,
			// independently of the result reference handled below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// __ret is assigned in both branches and returned from inside the try. The finally
				// still runs after the result has already been copied into a managed string.
				string? __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_DefineWKPAN_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_DefineWKPAN", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Only the argument reference needs deleting here; the returned reference was
				// already consumed by GetString with TransferLocalRef.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_Display(String).
		/// </summary>
		static Delegate cb_PP_Display_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_Display_Ljava_lang_String_Handler ()
		{
			if (cb_PP_Display_Ljava_lang_String_ == null)
				cb_PP_Display_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_Display_Ljava_lang_String_);
			return cb_PP_Display_Ljava_lang_String_;
		}

		/// <summary>
		/// Forwards the copied string to the virtual PP_Display, so a Java caller reaches a managed
		/// override.
		/// </summary>
		static void n_PP_Display_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_Display (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_Display; distinct from PP_DisplayEx even though both share the
		/// signature (Ljava/lang/String;)V.
		/// </summary>
		static IntPtr id_PP_Display_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_Display' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_Display", "(Ljava/lang/String;)V", "GetPP_Display_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_Display (string? p0)
		{
			if (id_PP_Display_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_Display_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_Display", "(Ljava/lang/String;)V");
			// One local reference per call, freed in the finally below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_Display_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_Display", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_DisplayEx. It is a separate Java method from PP_Display with the same
		/// signature, so it has its own delegate, handler and ID; the two caches cannot be merged.
		/// </summary>
		static Delegate cb_PP_DisplayEx_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_DisplayEx_Ljava_lang_String_Handler ()
		{
			if (cb_PP_DisplayEx_Ljava_lang_String_ == null)
				cb_PP_DisplayEx_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_DisplayEx_Ljava_lang_String_);
			return cb_PP_DisplayEx_Ljava_lang_String_;
		}

		/// <summary>
		/// Same pattern as n_PP_Display but dispatches to PP_DisplayEx.
		/// </summary>
		static void n_PP_DisplayEx_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_DisplayEx (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_DisplayEx(String).
		/// </summary>
		static IntPtr id_PP_DisplayEx_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_DisplayEx' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_DisplayEx", "(Ljava/lang/String;)V", "GetPP_DisplayEx_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_DisplayEx (string? p0)
		{
			if (id_PP_DisplayEx_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_DisplayEx_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_DisplayEx", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// A subclass that overrides PP_DisplayEx and calls base.PP_DisplayEx reaches this
				// nonvirtual branch, which runs the Java PPComp body instead of re-entering the
				// override.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_DisplayEx_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_DisplayEx", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_EncryptBuffer, which maps one String to another.
		/// </summary>
		static Delegate cb_PP_EncryptBuffer_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_EncryptBuffer_Ljava_lang_String_Handler ()
		{
			if (cb_PP_EncryptBuffer_Ljava_lang_String_ == null)
				cb_PP_EncryptBuffer_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_PP_EncryptBuffer_Ljava_lang_String_);
			return cb_PP_EncryptBuffer_Ljava_lang_String_;
		}

		/// <summary>
		/// The managed override's return value is converted with NewString. If the override returns
		/// null, that value is what is handed to JNI.
		/// </summary>
		static IntPtr n_PP_EncryptBuffer_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_EncryptBuffer (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_EncryptBuffer(String) returning String.
		/// </summary>
		static IntPtr id_PP_EncryptBuffer_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_EncryptBuffer' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_EncryptBuffer", "(Ljava/lang/String;)Ljava/lang/String;", "GetPP_EncryptBuffer_Ljava_lang_String_Handler")]
		public virtual unsafe string? PP_EncryptBuffer (string? p0)
		{
			if (id_PP_EncryptBuffer_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_EncryptBuffer_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_EncryptBuffer", "(Ljava/lang/String;)Ljava/lang/String;");
			// The input string lives in a local reference until the finally below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Holds the copied Java result so it can be returned from inside the try while the
				// argument cleanup still runs.
				string? __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_EncryptBuffer_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_EncryptBuffer", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_FinishChip, which takes two Strings and returns one.
		/// </summary>
		static Delegate cb_PP_FinishChip_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_FinishChip_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_PP_FinishChip_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_PP_FinishChip_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_PP_FinishChip_Ljava_lang_String_Ljava_lang_String_);
			return cb_PP_FinishChip_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both Java arguments are copied into managed strings in order, p0 then p1, before the
		/// override runs.
		/// </summary>
		static IntPtr n_PP_FinishChip_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_FinishChip (p0, p1));
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for PP_FinishChip with signature (String, String) returning String; both parameters
		/// are part of the lookup key.
		/// </summary>
		static IntPtr id_PP_FinishChip_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_FinishChip' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("PP_FinishChip", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetPP_FinishChip_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe string? PP_FinishChip (string? p0, string? p1)
		{
			if (id_PP_FinishChip_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_FinishChip_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_FinishChip", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;");
			// p0 and p1 each get their own local reference, in the same order as the JNI
			// signature.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Two slots, one per String parameter. Slot 0 must hold p0 and slot 1 must hold
				// p1, or the Java method receives them swapped.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				string? __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_FinishChip_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_FinishChip", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Both references are deleted separately in the finally; the order of the two
				// deletes has no effect.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Connector for PP_GenericCmd, which takes no arguments and returns a String.
		/// </summary>
		static Delegate cb_PP_GenericCmd;
#pragma warning disable 0169
		static Delegate GetPP_GenericCmdHandler ()
		{
			if (cb_PP_GenericCmd == null)
				cb_PP_GenericCmd = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PP_GenericCmd);
			return cb_PP_GenericCmd;
		}

		/// <summary>
		/// Calls the managed PP_GenericCmd and returns its result to Java as a new string.
		/// </summary>
		static IntPtr n_PP_GenericCmd (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_GenericCmd ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_GenericCmd().
		/// </summary>
		static IntPtr id_PP_GenericCmd;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_GenericCmd' and count(parameter)=0]"
		[Register ("PP_GenericCmd", "()Ljava/lang/String;", "GetPP_GenericCmdHandler")]
		public virtual unsafe string? PP_GenericCmd ()
		{
			if (id_PP_GenericCmd == IntPtr.Zero)
				id_PP_GenericCmd = JNIEnv.GetMethodID (class_ref, "PP_GenericCmd", "()Ljava/lang/String;");
			// No argument array is needed here; only the result reference is produced and then
			// consumed by GetString.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_GenericCmd), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_GenericCmd", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Connector for PP_GetCard, which takes no arguments and returns a String.
		/// </summary>
		static Delegate cb_PP_GetCard;
#pragma warning disable 0169
		static Delegate GetPP_GetCardHandler ()
		{
			if (cb_PP_GetCard == null)
				cb_PP_GetCard = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PP_GetCard);
			return cb_PP_GetCard;
		}

		/// <summary>
		/// Converts the override's string result into a Java string returned to the caller.
		/// </summary>
		static IntPtr n_PP_GetCard (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_GetCard ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_GetCard. It is independent of the one for PP_StartGetCard, and this
		/// class keeps nothing linking the two calls.
		/// </summary>
		static IntPtr id_PP_GetCard;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_GetCard' and count(parameter)=0]"
		[Register ("PP_GetCard", "()Ljava/lang/String;", "GetPP_GetCardHandler")]
		public virtual unsafe string? PP_GetCard ()
		{
			if (id_PP_GetCard == IntPtr.Zero)
				id_PP_GetCard = JNIEnv.GetMethodID (class_ref, "PP_GetCard", "()Ljava/lang/String;");
			// The result arrives as a local reference that GetString copies and frees; a null Java
			// result reaches GetString as a zero handle.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_GetCard), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_GetCard", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Connector for PP_GetDUKPT, which maps one String to another.
		/// </summary>
		static Delegate cb_PP_GetDUKPT_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_GetDUKPT_Ljava_lang_String_Handler ()
		{
			if (cb_PP_GetDUKPT_Ljava_lang_String_ == null)
				cb_PP_GetDUKPT_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_PP_GetDUKPT_Ljava_lang_String_);
			return cb_PP_GetDUKPT_Ljava_lang_String_;
		}

		/// <summary>
		/// Forwards the copied argument to PP_GetDUKPT and hands its result back to Java with
		/// NewString.
		/// </summary>
		static IntPtr n_PP_GetDUKPT_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_GetDUKPT (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_GetDUKPT(String) returning String.
		/// </summary>
		static IntPtr id_PP_GetDUKPT_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_GetDUKPT' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_GetDUKPT", "(Ljava/lang/String;)Ljava/lang/String;", "GetPP_GetDUKPT_Ljava_lang_String_Handler")]
		public virtual unsafe string? PP_GetDUKPT (string? p0)
		{
			if (id_PP_GetDUKPT_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_GetDUKPT_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_GetDUKPT", "(Ljava/lang/String;)Ljava/lang/String;");
			// Argument reference owned by this call and deleted in the finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				string? __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_GetDUKPT_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_GetDUKPT", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_GetInfo, which maps one String to another.
		/// </summary>
		static Delegate cb_PP_GetInfo_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_GetInfo_Ljava_lang_String_Handler ()
		{
			if (cb_PP_GetInfo_Ljava_lang_String_ == null)
				cb_PP_GetInfo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_PP_GetInfo_Ljava_lang_String_);
			return cb_PP_GetInfo_Ljava_lang_String_;
		}

		/// <summary>
		/// Same two-way string conversion as n_PP_GetDUKPT, targeting PP_GetInfo.
		/// </summary>
		static IntPtr n_PP_GetInfo_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_GetInfo (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_GetInfo(String) returning String.
		/// </summary>
		static IntPtr id_PP_GetInfo_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_GetInfo' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_GetInfo", "(Ljava/lang/String;)Ljava/lang/String;", "GetPP_GetInfo_Ljava_lang_String_Handler")]
		public virtual unsafe string? PP_GetInfo (string? p0)
		{
			if (id_PP_GetInfo_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_GetInfo_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_GetInfo", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Receives the copied result in either branch before the finally releases the
				// argument reference.
				string? __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_GetInfo_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_GetInfo", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_GetKey, the only method here that returns a primitive int.
		/// </summary>
		static Delegate cb_PP_GetKey;
#pragma warning disable 0169
		static Delegate GetPP_GetKeyHandler ()
		{
			if (cb_PP_GetKey == null)
				cb_PP_GetKey = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_PP_GetKey);
			return cb_PP_GetKey;
		}

		/// <summary>
		/// An int needs no conversion, so the override's value goes straight back to Java with no
		/// reference to create.
		/// </summary>
		static int n_PP_GetKey (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.PP_GetKey ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_GetKey with signature ()I.
		/// </summary>
		static IntPtr id_PP_GetKey;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_GetKey' and count(parameter)=0]"
		[Register ("PP_GetKey", "()I", "GetPP_GetKeyHandler")]
		public virtual int PP_GetKey ()
		{
			if (id_PP_GetKey == IntPtr.Zero)
				id_PP_GetKey = JNIEnv.GetMethodID (class_ref, "PP_GetKey", "()I");
			// CallIntMethod returns the Java int itself. No reference is produced, and the method
			// needs no unsafe block because it builds no argument array.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_PP_GetKey);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_GetKey", "()I"));
		}

		/// <summary>
		/// Connector for PP_GetPIN, which takes no arguments and returns a String.
		/// </summary>
		static Delegate cb_PP_GetPIN;
#pragma warning disable 0169
		static Delegate GetPP_GetPINHandler ()
		{
			if (cb_PP_GetPIN == null)
				cb_PP_GetPIN = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PP_GetPIN);
			return cb_PP_GetPIN;
		}

		/// <summary>
		/// Calls the managed PP_GetPIN and returns its string to Java as a new local reference.
		/// </summary>
		static IntPtr n_PP_GetPIN (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_GetPIN ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_GetPIN(). This class holds nothing that ties it to PP_StartGetPIN; any
		/// required sequence lies with the caller and the Java object.
		/// </summary>
		static IntPtr id_PP_GetPIN;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_GetPIN' and count(parameter)=0]"
		[Register ("PP_GetPIN", "()Ljava/lang/String;", "GetPP_GetPINHandler")]
		public virtual unsafe string? PP_GetPIN ()
		{
			if (id_PP_GetPIN == IntPtr.Zero)
				id_PP_GetPIN = JNIEnv.GetMethodID (class_ref, "PP_GetPIN", "()Ljava/lang/String;");
			// The string result is copied into managed memory and its JNI reference released
			// within the same expression.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_GetPIN), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_GetPIN", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Connector for PP_GetTimeStamp, which maps one String to another.
		/// </summary>
		static Delegate cb_PP_GetTimeStamp_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_GetTimeStamp_Ljava_lang_String_Handler ()
		{
			if (cb_PP_GetTimeStamp_Ljava_lang_String_ == null)
				cb_PP_GetTimeStamp_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_PP_GetTimeStamp_Ljava_lang_String_);
			return cb_PP_GetTimeStamp_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java argument, calls the override and converts its result back.
		/// </summary>
		static IntPtr n_PP_GetTimeStamp_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_GetTimeStamp (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_GetTimeStamp(String) returning String.
		/// </summary>
		static IntPtr id_PP_GetTimeStamp_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_GetTimeStamp' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_GetTimeStamp", "(Ljava/lang/String;)Ljava/lang/String;", "GetPP_GetTimeStamp_Ljava_lang_String_Handler")]
		public virtual unsafe string? PP_GetTimeStamp (string? p0)
		{
			if (id_PP_GetTimeStamp_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_GetTimeStamp_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_GetTimeStamp", "(Ljava/lang/String;)Ljava/lang/String;");
			// The argument's local reference is created here and deleted in the finally, whichever
			// branch runs.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				string? __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_GetTimeStamp_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_GetTimeStamp", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_GetVersion, which takes no arguments and returns a String.
		/// </summary>
		static Delegate cb_PP_GetVersion;
#pragma warning disable 0169
		static Delegate GetPP_GetVersionHandler ()
		{
			if (cb_PP_GetVersion == null)
				cb_PP_GetVersion = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PP_GetVersion);
			return cb_PP_GetVersion;
		}

		/// <summary>
		/// Returns the managed result to Java through NewString.
		/// </summary>
		static IntPtr n_PP_GetVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_GetVersion ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_GetVersion().
		/// </summary>
		static IntPtr id_PP_GetVersion;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_GetVersion' and count(parameter)=0]"
		[Register ("PP_GetVersion", "()Ljava/lang/String;", "GetPP_GetVersionHandler")]
		public virtual unsafe string? PP_GetVersion ()
		{
			if (id_PP_GetVersion == IntPtr.Zero)
				id_PP_GetVersion = JNIEnv.GetMethodID (class_ref, "PP_GetVersion", "()Ljava/lang/String;");
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_GetVersion), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_GetVersion", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Connector for PP_GoOnChip, which takes no arguments and returns a String.
		/// </summary>
		static Delegate cb_PP_GoOnChip;
#pragma warning disable 0169
		static Delegate GetPP_GoOnChipHandler ()
		{
			if (cb_PP_GoOnChip == null)
				cb_PP_GoOnChip = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PP_GoOnChip);
			return cb_PP_GoOnChip;
		}

		/// <summary>
		/// Converts the override's string into a Java string for the Java caller.
		/// </summary>
		static IntPtr n_PP_GoOnChip (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_GoOnChip ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_GoOnChip(); kept apart from PP_StartGoOnChip, which takes three
		/// Strings.
		/// </summary>
		static IntPtr id_PP_GoOnChip;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_GoOnChip' and count(parameter)=0]"
		[Register ("PP_GoOnChip", "()Ljava/lang/String;", "GetPP_GoOnChipHandler")]
		public virtual unsafe string? PP_GoOnChip ()
		{
			if (id_PP_GoOnChip == IntPtr.Zero)
				id_PP_GoOnChip = JNIEnv.GetMethodID (class_ref, "PP_GoOnChip", "()Ljava/lang/String;");
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_GoOnChip), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_GoOnChip", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Connector for the no-argument PP_Open overload.
		/// </summary>
		static Delegate cb_PP_Open;
#pragma warning disable 0169
		static Delegate GetPP_OpenHandler ()
		{
			if (cb_PP_Open == null)
				cb_PP_Open = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PP_Open);
			return cb_PP_Open;
		}

		/// <summary>
		/// Dispatches to the parameterless managed PP_Open; the string overload has its own
		/// callback.
		/// </summary>
		static void n_PP_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_Open ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate from id_PP_Open_Ljava_lang_String_ because the two PP_Open overloads differ
		/// only in their JNI signatures, and each signature has its own method ID.
		/// </summary>
		static IntPtr id_PP_Open;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_Open' and count(parameter)=0]"
		[Register ("PP_Open", "()V", "GetPP_OpenHandler")]
		public virtual unsafe void PP_Open ()
		{
			if (id_PP_Open == IntPtr.Zero)
				id_PP_Open = JNIEnv.GetMethodID (class_ref, "PP_Open", "()V");
			// The nonvirtual branch names the signature "()V", so it reaches this overload and not
			// PP_Open(String).
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_PP_Open);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_Open", "()V"));
		}

		/// <summary>
		/// Connector for the PP_Open(String) overload.
		/// </summary>
		static Delegate cb_PP_Open_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_Open_Ljava_lang_String_Handler ()
		{
			if (cb_PP_Open_Ljava_lang_String_ == null)
				cb_PP_Open_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_Open_Ljava_lang_String_);
			return cb_PP_Open_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java argument and calls the string overload of PP_Open.
		/// </summary>
		static void n_PP_Open_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_Open (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_Open with signature (Ljava/lang/String;)V.
		/// </summary>
		static IntPtr id_PP_Open_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_Open' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_Open", "(Ljava/lang/String;)V", "GetPP_Open_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_Open (string? p0)
		{
			if (id_PP_Open_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_Open_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_Open", "(Ljava/lang/String;)V");
			// The argument reference is freed in the finally, as with the other single-String void
			// methods.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_Open_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_Open", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_RemoveCard, which takes no arguments and returns nothing.
		/// </summary>
		static Delegate cb_PP_RemoveCard;
#pragma warning disable 0169
		static Delegate GetPP_RemoveCardHandler ()
		{
			if (cb_PP_RemoveCard == null)
				cb_PP_RemoveCard = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PP_RemoveCard);
			return cb_PP_RemoveCard;
		}

		/// <summary>
		/// Calls the managed PP_RemoveCard for the Java object's wrapper.
		/// </summary>
		static void n_PP_RemoveCard (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_RemoveCard ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_RemoveCard(). PP_StartRemoveCard(String) has its own ID, and no state
		/// links the two.
		/// </summary>
		static IntPtr id_PP_RemoveCard;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_RemoveCard' and count(parameter)=0]"
		[Register ("PP_RemoveCard", "()V", "GetPP_RemoveCardHandler")]
		public virtual unsafe void PP_RemoveCard ()
		{
			if (id_PP_RemoveCard == IntPtr.Zero)
				id_PP_RemoveCard = JNIEnv.GetMethodID (class_ref, "PP_RemoveCard", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_PP_RemoveCard);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_RemoveCard", "()V"));
		}

		/// <summary>
		/// Connector for PP_ResumeGetCard, which takes no arguments and returns nothing.
		/// </summary>
		static Delegate cb_PP_ResumeGetCard;
#pragma warning disable 0169
		static Delegate GetPP_ResumeGetCardHandler ()
		{
			if (cb_PP_ResumeGetCard == null)
				cb_PP_ResumeGetCard = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PP_ResumeGetCard);
			return cb_PP_ResumeGetCard;
		}

		/// <summary>
		/// Forwards to the managed PP_ResumeGetCard, which an override may replace.
		/// </summary>
		static void n_PP_ResumeGetCard (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_ResumeGetCard ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_ResumeGetCard().
		/// </summary>
		static IntPtr id_PP_ResumeGetCard;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_ResumeGetCard' and count(parameter)=0]"
		[Register ("PP_ResumeGetCard", "()V", "GetPP_ResumeGetCardHandler")]
		public virtual unsafe void PP_ResumeGetCard ()
		{
			if (id_PP_ResumeGetCard == IntPtr.Zero)
				id_PP_ResumeGetCard = JNIEnv.GetMethodID (class_ref, "PP_ResumeGetCard", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_PP_ResumeGetCard);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_ResumeGetCard", "()V"));
		}

		/// <summary>
		/// Connector for PP_SelectLanguage, whose argument is a Java LANGUAGE object rather than a
		/// string.
		/// </summary>
		static Delegate cb_PP_SelectLanguage_Lbr_com_gertec_ppcomp_enums_LANGUAGE_;
#pragma warning disable 0169
		static Delegate GetPP_SelectLanguage_Lbr_com_gertec_ppcomp_enums_LANGUAGE_Handler ()
		{
			if (cb_PP_SelectLanguage_Lbr_com_gertec_ppcomp_enums_LANGUAGE_ == null)
				cb_PP_SelectLanguage_Lbr_com_gertec_ppcomp_enums_LANGUAGE_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_SelectLanguage_Lbr_com_gertec_ppcomp_enums_LANGUAGE_);
			return cb_PP_SelectLanguage_Lbr_com_gertec_ppcomp_enums_LANGUAGE_;
		}

		static void n_PP_SelectLanguage_Lbr_com_gertec_ppcomp_enums_LANGUAGE_ (IntPtr jnienv, IntPtr native__this, IntPtr native_language)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The enum value arrives as a Java object reference. GetObject returns the managed
			// wrapper for it without taking ownership of that reference.
			global::BR.Com.Gertec.Ppcomp.Enums.LANGUAGE? language = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.Enums.LANGUAGE> (native_language, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_SelectLanguage (language);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_SelectLanguage taking a LANGUAGE object.
		/// </summary>
		static IntPtr id_PP_SelectLanguage_Lbr_com_gertec_ppcomp_enums_LANGUAGE_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_SelectLanguage' and count(parameter)=1 and parameter[1][@type='br.com.gertec.ppcomp.enums.LANGUAGE']]"
		[Register ("PP_SelectLanguage", "(Lbr/com/gertec/ppcomp/enums/LANGUAGE;)V", "GetPP_SelectLanguage_Lbr_com_gertec_ppcomp_enums_LANGUAGE_Handler")]
		public virtual unsafe void PP_SelectLanguage (global::BR.Com.Gertec.Ppcomp.Enums.LANGUAGE? language)
		{
			if (id_PP_SelectLanguage_Lbr_com_gertec_ppcomp_enums_LANGUAGE_ == IntPtr.Zero)
				id_PP_SelectLanguage_Lbr_com_gertec_ppcomp_enums_LANGUAGE_ = JNIEnv.GetMethodID (class_ref, "PP_SelectLanguage", "(Lbr/com/gertec/ppcomp/enums/LANGUAGE;)V");
			// new JValue(language) reads the wrapper's existing Java handle. No new reference is
			// created, so unlike the string methods there is no try/finally cleanup.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (language);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_PP_SelectLanguage_Lbr_com_gertec_ppcomp_enums_LANGUAGE_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_SelectLanguage", "(Lbr/com/gertec/ppcomp/enums/LANGUAGE;)V"), __args);
			// Keeps the managed LANGUAGE wrapper, and with it its handle, reachable until the Java
			// call has returned.
			global::System.GC.KeepAlive (language);
		}

		/// <summary>
		/// Connector for PP_SendCmd, which maps one String to another.
		/// </summary>
		static Delegate cb_PP_SendCmd_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_SendCmd_Ljava_lang_String_Handler ()
		{
			if (cb_PP_SendCmd_Ljava_lang_String_ == null)
				cb_PP_SendCmd_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_PP_SendCmd_Ljava_lang_String_);
			return cb_PP_SendCmd_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java argument, calls PP_SendCmd and turns its result back into a Java string.
		/// </summary>
		static IntPtr n_PP_SendCmd_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PP_SendCmd (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_SendCmd(String) returning String.
		/// </summary>
		static IntPtr id_PP_SendCmd_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_SendCmd' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_SendCmd", "(Ljava/lang/String;)Ljava/lang/String;", "GetPP_SendCmd_Ljava_lang_String_Handler")]
		public virtual unsafe string? PP_SendCmd (string? p0)
		{
			if (id_PP_SendCmd_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_SendCmd_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_SendCmd", "(Ljava/lang/String;)Ljava/lang/String;");
			// Owned local reference for the command string, released in the finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				string? __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_PP_SendCmd_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_SendCmd", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
				// Returned from inside the try; native_p0 is still deleted by the finally after
				// this point.
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_SetDspCallbacks, whose argument is an IPPCompDSPCallbacks object.
		/// </summary>
		static Delegate cb_PP_SetDspCallbacks_Lbr_com_gertec_ppcomp_IPPCompDSPCallbacks_;
#pragma warning disable 0169
		static Delegate GetPP_SetDspCallbacks_Lbr_com_gertec_ppcomp_IPPCompDSPCallbacks_Handler ()
		{
			if (cb_PP_SetDspCallbacks_Lbr_com_gertec_ppcomp_IPPCompDSPCallbacks_ == null)
				cb_PP_SetDspCallbacks_Lbr_com_gertec_ppcomp_IPPCompDSPCallbacks_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_SetDspCallbacks_Lbr_com_gertec_ppcomp_IPPCompDSPCallbacks_);
			return cb_PP_SetDspCallbacks_Lbr_com_gertec_ppcomp_IPPCompDSPCallbacks_;
		}

		static void n_PP_SetDspCallbacks_Lbr_com_gertec_ppcomp_IPPCompDSPCallbacks_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetObject resolves the Java reference to a managed object usable through
			// IPPCompDSPCallbacks, without taking ownership of the reference.
			global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks? p0 = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_SetDspCallbacks (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_SetDspCallbacks taking an IPPCompDSPCallbacks object.
		/// </summary>
		static IntPtr id_PP_SetDspCallbacks_Lbr_com_gertec_ppcomp_IPPCompDSPCallbacks_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_SetDspCallbacks' and count(parameter)=1 and parameter[1][@type='br.com.gertec.ppcomp.IPPCompDSPCallbacks']]"
		[Register ("PP_SetDspCallbacks", "(Lbr/com/gertec/ppcomp/IPPCompDSPCallbacks;)V", "GetPP_SetDspCallbacks_Lbr_com_gertec_ppcomp_IPPCompDSPCallbacks_Handler")]
		public virtual unsafe void PP_SetDspCallbacks (global::BR.Com.Gertec.Ppcomp.IPPCompDSPCallbacks? p0)
		{
			if (id_PP_SetDspCallbacks_Lbr_com_gertec_ppcomp_IPPCompDSPCallbacks_ == IntPtr.Zero)
				id_PP_SetDspCallbacks_Lbr_com_gertec_ppcomp_IPPCompDSPCallbacks_ = JNIEnv.GetMethodID (class_ref, "PP_SetDspCallbacks", "(Lbr/com/gertec/ppcomp/IPPCompDSPCallbacks;)V");
			JValue* __args = stackalloc JValue [1];
			// The JValue carries the handle of p0's Java object; no reference is created here, so
			// none is deleted.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_PP_SetDspCallbacks_Lbr_com_gertec_ppcomp_IPPCompDSPCallbacks_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_SetDspCallbacks", "(Lbr/com/gertec/ppcomp/IPPCompDSPCallbacks;)V"), __args);
			// Keeps p0 alive only across this call. The wrapper stores no managed reference to p0,
			// so nothing in this class holds it alive after the call returns.
			global::System.GC.KeepAlive (p0);
		}

		/// <summary>
		/// Connector for PP_SetGPinTout, which takes one int.
		/// </summary>
		static Delegate cb_PP_SetGPinTout_I;
#pragma warning disable 0169
		static Delegate GetPP_SetGPinTout_IHandler ()
		{
			if (cb_PP_SetGPinTout_I == null)
				cb_PP_SetGPinTout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_PP_SetGPinTout_I);
			return cb_PP_SetGPinTout_I;
		}

		/// <summary>
		/// The int arrives by value, so there is no reference lookup for the argument, only for
		/// native__this.
		/// </summary>
		static void n_PP_SetGPinTout_I (IntPtr jnienv, IntPtr native__this, int iToutSec)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_SetGPinTout (iToutSec);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_SetGPinTout with signature (I)V.
		/// </summary>
		static IntPtr id_PP_SetGPinTout_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_SetGPinTout' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("PP_SetGPinTout", "(I)V", "GetPP_SetGPinTout_IHandler")]
		public virtual unsafe void PP_SetGPinTout (int iToutSec)
		{
			if (id_PP_SetGPinTout_I == IntPtr.Zero)
				id_PP_SetGPinTout_I = JNIEnv.GetMethodID (class_ref, "PP_SetGPinTout", "(I)V");
			JValue* __args = stackalloc JValue [1];
			// The JValue carries the number itself. PP_SetGPinTout(30) puts 30 in slot 0, and no
			// range check happens here, so 0 or a negative value is passed on unchanged to the
			// Java method.
			__args [0] = new JValue (iToutSec);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_PP_SetGPinTout_I, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_SetGPinTout", "(I)V"), __args);
		}

		/// <summary>
		/// Connector for PP_SetKbd, the widest method here: thirteen Button arguments and an
		/// Activity.
		/// </summary>
		static Delegate cb_PP_SetKbd_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_app_Activity_;
#pragma warning disable 0169
		static Delegate GetPP_SetKbd_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_app_Activity_Handler ()
		{
			if (cb_PP_SetKbd_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_app_Activity_ == null)
				cb_PP_SetKbd_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLLLLLLLLLLL_V) n_PP_SetKbd_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_app_Activity_);
			return cb_PP_SetKbd_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_app_Activity_;
		}

		/// <summary>
		/// Fourteen references arrive in JNI order, btn1 to btn9, btn0, btnCancel, btnConfirm,
		/// btnClear, then activity. Each is wrapped without taking ownership before the override
		/// runs.
		/// </summary>
		static void n_PP_SetKbd_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_btn1, IntPtr native_btn2, IntPtr native_btn3, IntPtr native_btn4, IntPtr native_btn5, IntPtr native_btn6, IntPtr native_btn7, IntPtr native_btn8, IntPtr native_btn9, IntPtr native_btn0, IntPtr native_btnCancel, IntPtr native_btnConfirm, IntPtr native_btnClear, IntPtr native_activity)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btn1 = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btn1, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btn2 = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btn2, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btn3 = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btn3, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btn4 = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btn4, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btn5 = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btn5, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btn6 = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btn6, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btn7 = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btn7, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btn8 = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btn8, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btn9 = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btn9, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btn0 = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btn0, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btnCancel = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btnCancel, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btnConfirm = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btnConfirm, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.Button? btnClear = global::Java.Lang.Object.GetObject<global::Android.Widget.Button> (native_btnClear, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Activity? activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer)!;
			// Arguments are passed on in exactly the order they arrived; an override receives the
			// same parameter positions as the Java method.
			__this.PP_SetKbd (btn1, btn2, btn3, btn4, btn5, btn6, btn7, btn8, btn9, btn0, btnCancel, btnConfirm, btnClear, activity);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID keyed on the full fourteen-parameter signature; the signature string must list
		/// the types in the same order as the parameters.
		/// </summary>
		static IntPtr id_PP_SetKbd_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_app_Activity_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_SetKbd' and count(parameter)=14 and parameter[1][@type='android.widget.Button'] and parameter[2][@type='android.widget.Button'] and parameter[3][@type='android.widget.Button'] and parameter[4][@type='android.widget.Button'] and parameter[5][@type='android.widget.Button'] and parameter[6][@type='android.widget.Button'] and parameter[7][@type='android.widget.Button'] and parameter[8][@type='android.widget.Button'] and parameter[9][@type='android.widget.Button'] and parameter[10][@type='android.widget.Button'] and parameter[11][@type='android.widget.Button'] and parameter[12][@type='android.widget.Button'] and parameter[13][@type='android.widget.Button'] and parameter[14][@type='android.app.Activity']]"
		[Register ("PP_SetKbd", "(Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/app/Activity;)V", "GetPP_SetKbd_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_app_Activity_Handler")]
		public virtual unsafe void PP_SetKbd (global::Android.Widget.Button? btn1, global::Android.Widget.Button? btn2, global::Android.Widget.Button? btn3, global::Android.Widget.Button? btn4, global::Android.Widget.Button? btn5, global::Android.Widget.Button? btn6, global::Android.Widget.Button? btn7, global::Android.Widget.Button? btn8, global::Android.Widget.Button? btn9, global::Android.Widget.Button? btn0, global::Android.Widget.Button? btnCancel, global::Android.Widget.Button? btnConfirm, global::Android.Widget.Button? btnClear, global::Android.App.Activity? activity)
		{
			if (id_PP_SetKbd_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_app_Activity_ == IntPtr.Zero)
				id_PP_SetKbd_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "PP_SetKbd", "(Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/app/Activity;)V");
			// One slot per parameter, and slot n holds parameter n+1. For example btn9 sits in
			// slot 8 and btn0 in slot 9, not slot 0, so reordering these lines would shift every
			// button the Java side receives.
			JValue* __args = stackalloc JValue [14];
			__args [0] = new JValue (btn1);
			__args [1] = new JValue (btn2);
			__args [2] = new JValue (btn3);
			__args [3] = new JValue (btn4);
			__args [4] = new JValue (btn5);
			__args [5] = new JValue (btn6);
			__args [6] = new JValue (btn7);
			__args [7] = new JValue (btn8);
			__args [8] = new JValue (btn9);
			__args [9] = new JValue (btn0);
			__args [10] = new JValue (btnCancel);
			__args [11] = new JValue (btnConfirm);
			__args [12] = new JValue (btnClear);
			// The last slot, index 13, is the Activity, matching the final Landroid/app/Activity;
			// entry in the signature.
			__args [13] = new JValue (activity);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_PP_SetKbd_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_widget_Button_Landroid_app_Activity_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_SetKbd", "(Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/widget/Button;Landroid/app/Activity;)V"), __args);
			// The slots hold only raw handles, so each of the fourteen managed wrappers is kept
			// reachable until the Java call has returned.
			global::System.GC.KeepAlive (btn1);
			global::System.GC.KeepAlive (btn2);
			global::System.GC.KeepAlive (btn3);
			global::System.GC.KeepAlive (btn4);
			global::System.GC.KeepAlive (btn5);
			global::System.GC.KeepAlive (btn6);
			global::System.GC.KeepAlive (btn7);
			global::System.GC.KeepAlive (btn8);
			global::System.GC.KeepAlive (btn9);
			global::System.GC.KeepAlive (btn0);
			global::System.GC.KeepAlive (btnCancel);
			global::System.GC.KeepAlive (btnConfirm);
			global::System.GC.KeepAlive (btnClear);
			global::System.GC.KeepAlive (activity);
		}

		/// <summary>
		/// Connector for PP_StartCheckEvent, which takes one String and returns nothing.
		/// </summary>
		static Delegate cb_PP_StartCheckEvent_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_StartCheckEvent_Ljava_lang_String_Handler ()
		{
			if (cb_PP_StartCheckEvent_Ljava_lang_String_ == null)
				cb_PP_StartCheckEvent_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_StartCheckEvent_Ljava_lang_String_);
			return cb_PP_StartCheckEvent_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the argument and calls the managed PP_StartCheckEvent.
		/// </summary>
		static void n_PP_StartCheckEvent_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_StartCheckEvent (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_StartCheckEvent(String). It is unrelated to the ID for PP_CheckEvent,
		/// which the caller invokes separately.
		/// </summary>
		static IntPtr id_PP_StartCheckEvent_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_StartCheckEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_StartCheckEvent", "(Ljava/lang/String;)V", "GetPP_StartCheckEvent_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_StartCheckEvent (string? p0)
		{
			if (id_PP_StartCheckEvent_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_StartCheckEvent_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_StartCheckEvent", "(Ljava/lang/String;)V");
			// Owned local reference, deleted in the finally whether or not the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_StartCheckEvent_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_StartCheckEvent", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_StartChipDirect, which takes one String and returns nothing.
		/// </summary>
		static Delegate cb_PP_StartChipDirect_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_StartChipDirect_Ljava_lang_String_Handler ()
		{
			if (cb_PP_StartChipDirect_Ljava_lang_String_ == null)
				cb_PP_StartChipDirect_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_StartChipDirect_Ljava_lang_String_);
			return cb_PP_StartChipDirect_Ljava_lang_String_;
		}

		/// <summary>
		/// Forwards the copied string to the managed PP_StartChipDirect.
		/// </summary>
		static void n_PP_StartChipDirect_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_StartChipDirect (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_StartChipDirect(String).
		/// </summary>
		static IntPtr id_PP_StartChipDirect_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_StartChipDirect' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_StartChipDirect", "(Ljava/lang/String;)V", "GetPP_StartChipDirect_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_StartChipDirect (string? p0)
		{
			if (id_PP_StartChipDirect_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_StartChipDirect_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_StartChipDirect", "(Ljava/lang/String;)V");
			// This call returns nothing to managed code; any later result has to be fetched
			// through another call such as PP_ChipDirect, and this wrapper keeps no state between
			// the two.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_StartChipDirect_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_StartChipDirect", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_StartGenericCmd, which takes one String and returns nothing.
		/// </summary>
		static Delegate cb_PP_StartGenericCmd_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_StartGenericCmd_Ljava_lang_String_Handler ()
		{
			if (cb_PP_StartGenericCmd_Ljava_lang_String_ == null)
				cb_PP_StartGenericCmd_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_StartGenericCmd_Ljava_lang_String_);
			return cb_PP_StartGenericCmd_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the argument and dispatches to the managed PP_StartGenericCmd.
		/// </summary>
		static void n_PP_StartGenericCmd_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_StartGenericCmd (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_StartGenericCmd(String).
		/// </summary>
		static IntPtr id_PP_StartGenericCmd_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_StartGenericCmd' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_StartGenericCmd", "(Ljava/lang/String;)V", "GetPP_StartGenericCmd_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_StartGenericCmd (string? p0)
		{
			if (id_PP_StartGenericCmd_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_StartGenericCmd_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_StartGenericCmd", "(Ljava/lang/String;)V");
			// Argument reference released in the finally below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_StartGenericCmd_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_StartGenericCmd", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_StartGetCard, which takes one String and returns nothing.
		/// </summary>
		static Delegate cb_PP_StartGetCard_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_StartGetCard_Ljava_lang_String_Handler ()
		{
			if (cb_PP_StartGetCard_Ljava_lang_String_ == null)
				cb_PP_StartGetCard_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_StartGetCard_Ljava_lang_String_);
			return cb_PP_StartGetCard_Ljava_lang_String_;
		}

		/// <summary>
		/// Calls the managed PP_StartGetCard with the copied argument.
		/// </summary>
		static void n_PP_StartGetCard_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_StartGetCard (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_StartGetCard(String); it shares no cache with PP_GetCard.
		/// </summary>
		static IntPtr id_PP_StartGetCard_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_StartGetCard' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_StartGetCard", "(Ljava/lang/String;)V", "GetPP_StartGetCard_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_StartGetCard (string? p0)
		{
			if (id_PP_StartGetCard_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_StartGetCard_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_StartGetCard", "(Ljava/lang/String;)V");
			// Only p0 is passed and nothing comes back. Whether PP_GetCard must follow is not
			// enforced here; each call is forwarded on its own.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_StartGetCard_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_StartGetCard", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_StartGetKey, which takes no arguments and returns nothing.
		/// </summary>
		static Delegate cb_PP_StartGetKey;
#pragma warning disable 0169
		static Delegate GetPP_StartGetKeyHandler ()
		{
			if (cb_PP_StartGetKey == null)
				cb_PP_StartGetKey = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PP_StartGetKey);
			return cb_PP_StartGetKey;
		}

		/// <summary>
		/// Forwards to the managed PP_StartGetKey.
		/// </summary>
		static void n_PP_StartGetKey (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_StartGetKey ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_StartGetKey().
		/// </summary>
		static IntPtr id_PP_StartGetKey;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_StartGetKey' and count(parameter)=0]"
		[Register ("PP_StartGetKey", "()V", "GetPP_StartGetKeyHandler")]
		public virtual unsafe void PP_StartGetKey ()
		{
			if (id_PP_StartGetKey == IntPtr.Zero)
				id_PP_StartGetKey = JNIEnv.GetMethodID (class_ref, "PP_StartGetKey", "()V");
			// No arguments and no result, so there is nothing to convert or free around this
			// dispatch.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_PP_StartGetKey);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_StartGetKey", "()V"));
		}

		/// <summary>
		/// Connector for PP_StartGetPIN, which takes one String and returns nothing.
		/// </summary>
		static Delegate cb_PP_StartGetPIN_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_StartGetPIN_Ljava_lang_String_Handler ()
		{
			if (cb_PP_StartGetPIN_Ljava_lang_String_ == null)
				cb_PP_StartGetPIN_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_StartGetPIN_Ljava_lang_String_);
			return cb_PP_StartGetPIN_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the argument and calls the managed PP_StartGetPIN.
		/// </summary>
		static void n_PP_StartGetPIN_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_StartGetPIN (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_StartGetPIN(String).
		/// </summary>
		static IntPtr id_PP_StartGetPIN_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_StartGetPIN' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_StartGetPIN", "(Ljava/lang/String;)V", "GetPP_StartGetPIN_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_StartGetPIN (string? p0)
		{
			if (id_PP_StartGetPIN_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_StartGetPIN_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_StartGetPIN", "(Ljava/lang/String;)V");
			// The argument reference is freed in the finally; nothing from this call is kept for a
			// later PP_GetPIN.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_StartGetPIN_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_StartGetPIN", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_StartGoOnChip, which takes three Strings and returns nothing.
		/// </summary>
		static Delegate cb_PP_StartGoOnChip_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_StartGoOnChip_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_PP_StartGoOnChip_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_PP_StartGoOnChip_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_PP_StartGoOnChip_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_PP_StartGoOnChip_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// The three Java strings are copied in order, p0, p1, p2, before the override is called.
		/// </summary>
		static void n_PP_StartGoOnChip_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_StartGoOnChip (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID keyed on the three-String signature.
		/// </summary>
		static IntPtr id_PP_StartGoOnChip_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_StartGoOnChip' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("PP_StartGoOnChip", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetPP_StartGoOnChip_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_StartGoOnChip (string? p0, string? p1, string? p2)
		{
			if (id_PP_StartGoOnChip_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_StartGoOnChip_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_StartGoOnChip", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			// Three local references created in parameter order, all owned by this call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// Three slots in signature order; slot 2 must hold p2, or the Java method receives
				// its arguments rotated.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_StartGoOnChip_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_StartGoOnChip", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V"), __args);
			} finally {
				// All three references are released in the finally, each with its own
				// DeleteLocalRef.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Connector for PP_StartRemoveCard, which takes one String and returns nothing.
		/// </summary>
		static Delegate cb_PP_StartRemoveCard_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_StartRemoveCard_Ljava_lang_String_Handler ()
		{
			if (cb_PP_StartRemoveCard_Ljava_lang_String_ == null)
				cb_PP_StartRemoveCard_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_StartRemoveCard_Ljava_lang_String_);
			return cb_PP_StartRemoveCard_Ljava_lang_String_;
		}

		/// <summary>
		/// Forwards the copied argument to the managed PP_StartRemoveCard.
		/// </summary>
		static void n_PP_StartRemoveCard_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_StartRemoveCard (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_StartRemoveCard(String); it is separate from the one for
		/// PP_RemoveCard().
		/// </summary>
		static IntPtr id_PP_StartRemoveCard_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_StartRemoveCard' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_StartRemoveCard", "(Ljava/lang/String;)V", "GetPP_StartRemoveCard_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_StartRemoveCard (string? p0)
		{
			if (id_PP_StartRemoveCard_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_StartRemoveCard_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_StartRemoveCard", "(Ljava/lang/String;)V");
			// Local reference owned by this call and deleted in the finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_StartRemoveCard_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_StartRemoveCard", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_TableLoadEnd, which takes no arguments and returns nothing.
		/// </summary>
		static Delegate cb_PP_TableLoadEnd;
#pragma warning disable 0169
		static Delegate GetPP_TableLoadEndHandler ()
		{
			if (cb_PP_TableLoadEnd == null)
				cb_PP_TableLoadEnd = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PP_TableLoadEnd);
			return cb_PP_TableLoadEnd;
		}

		/// <summary>
		/// Calls the managed PP_TableLoadEnd.
		/// </summary>
		static void n_PP_TableLoadEnd (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_TableLoadEnd ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for PP_TableLoadEnd(). The wrapper tracks no table-load state, so calling it
		/// without a PP_TableLoadInit first is passed straight to Java.
		/// </summary>
		static IntPtr id_PP_TableLoadEnd;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_TableLoadEnd' and count(parameter)=0]"
		[Register ("PP_TableLoadEnd", "()V", "GetPP_TableLoadEndHandler")]
		public virtual unsafe void PP_TableLoadEnd ()
		{
			if (id_PP_TableLoadEnd == IntPtr.Zero)
				id_PP_TableLoadEnd = JNIEnv.GetMethodID (class_ref, "PP_TableLoadEnd", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_PP_TableLoadEnd);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_TableLoadEnd", "()V"));
		}

		/// <summary>
		/// Connector for PP_TableLoadInit, which takes one String and returns nothing.
		/// </summary>
		static Delegate cb_PP_TableLoadInit_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_TableLoadInit_Ljava_lang_String_Handler ()
		{
			if (cb_PP_TableLoadInit_Ljava_lang_String_ == null)
				cb_PP_TableLoadInit_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_TableLoadInit_Ljava_lang_String_);
			return cb_PP_TableLoadInit_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the argument and calls the managed PP_TableLoadInit.
		/// </summary>
		static void n_PP_TableLoadInit_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_TableLoadInit (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_TableLoadInit(String).
		/// </summary>
		static IntPtr id_PP_TableLoadInit_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_TableLoadInit' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_TableLoadInit", "(Ljava/lang/String;)V", "GetPP_TableLoadInit_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_TableLoadInit (string? p0)
		{
			if (id_PP_TableLoadInit_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_TableLoadInit_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_TableLoadInit", "(Ljava/lang/String;)V");
			// Argument reference freed in the finally below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_TableLoadInit_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_TableLoadInit", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for PP_TableLoadRec, which takes one String and returns nothing.
		/// </summary>
		static Delegate cb_PP_TableLoadRec_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPP_TableLoadRec_Ljava_lang_String_Handler ()
		{
			if (cb_PP_TableLoadRec_Ljava_lang_String_ == null)
				cb_PP_TableLoadRec_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PP_TableLoadRec_Ljava_lang_String_);
			return cb_PP_TableLoadRec_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the argument and calls the managed PP_TableLoadRec.
		/// </summary>
		static void n_PP_TableLoadRec_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PP_TableLoadRec (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for PP_TableLoadRec(String).
		/// </summary>
		static IntPtr id_PP_TableLoadRec_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='PP_TableLoadRec' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("PP_TableLoadRec", "(Ljava/lang/String;)V", "GetPP_TableLoadRec_Ljava_lang_String_Handler")]
		public virtual unsafe void PP_TableLoadRec (string? p0)
		{
			if (id_PP_TableLoadRec_Ljava_lang_String_ == IntPtr.Zero)
				id_PP_TableLoadRec_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "PP_TableLoadRec", "(Ljava/lang/String;)V");
			// Each record sent costs one local reference, deleted before the method returns, so a
			// loop of many calls does not accumulate them.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_PP_TableLoadRec_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "PP_TableLoadRec", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for SetDirectory, which takes no arguments and returns nothing.
		/// </summary>
		static Delegate cb_SetDirectory;
#pragma warning disable 0169
		static Delegate GetSetDirectoryHandler ()
		{
			if (cb_SetDirectory == null)
				cb_SetDirectory = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_SetDirectory);
			return cb_SetDirectory;
		}

		/// <summary>
		/// Lets a Java caller reach a managed SetDirectory override even though the managed method
		/// is protected.
		/// </summary>
		static void n_SetDirectory (IntPtr jnienv, IntPtr native__this)
		{
			global::BR.Com.Gertec.Ppcomp.PPComp __this = global::Java.Lang.Object.GetObject<global::BR.Com.Gertec.Ppcomp.PPComp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetDirectory ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Unlike the PP_ methods, SetDirectory is protected, so from managed code only PPComp and
		/// its subclasses can call it. Its ID is cached in the same way.
		/// </summary>
		static IntPtr id_SetDirectory;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='PPComp']/method[@name='SetDirectory' and count(parameter)=0]"
		[Register ("SetDirectory", "()V", "GetSetDirectoryHandler")]
		protected virtual unsafe void SetDirectory ()
		{
			if (id_SetDirectory == IntPtr.Zero)
				id_SetDirectory = JNIEnv.GetMethodID (class_ref, "SetDirectory", "()V");
			// The virtual/nonvirtual choice works as in the public methods, so a subclass calling
			// base.SetDirectory() runs the Java PPComp body.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_SetDirectory);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SetDirectory", "()V"));
		}

	}
}

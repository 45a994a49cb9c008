/*
 * Binds a group of setter methods of the Java class JCliSiTefI to managed code, in both
 * directions. Each public virtual Set method caches a JNI method ID and converts its single
 * argument (a Java string, a byte array, or an int or short). It puts that argument in a
 * stack-allocated JValue and invokes the Java method on this object's Handle, choosing a virtual
 * or a nonvirtual call by comparing the runtime type with ThresholdType. Each static n_ method
 * runs the other way: Java reaches it through the delegate that the matching Get...Handler builds
 * and caches. It finds the managed peer, converts the argument and calls the managed virtual
 * method, so a managed subclass override runs. The id_ and cb_ statics are shared by all instances
 * and filled lazily on first use.
 */
using System;
using Android.Runtime;

namespace BR.Com.Softwareexpress.Sitef
{
	public partial class JCliSiTefI : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setChaveSecreta' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setChaveSecreta", "(Ljava/lang/String;)V", "GetSetChaveSecreta_Ljava_lang_String_Handler")]
		public virtual unsafe void SetChaveSecreta (string? p0)
		{
			// The method ID is resolved once against class_ref and kept in a static field shared
			// by every instance, so later calls skip the JNI lookup. The ID only matches this
			// exact name and signature string, so any change to the Java parameter type needs this
			// string, the nonvirtual lookup below and the Register attribute changed together.
			if (id_setChaveSecreta_Ljava_lang_String_ == IntPtr.Zero)
				id_setChaveSecreta_Ljava_lang_String_ = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setChaveSecreta", "(Ljava/lang/String;)V");
			// Creates a Java string from p0 as a JNI local reference. It is created before the
			// try, so the finally block only runs once there is a reference to release.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				// A single JValue slot on the stack holds the one argument. It lives only until
				// this method returns, which is enough because the JNI call completes before then.
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (native_p0);
				// When the object is exactly the bound type, a normal virtual call is made. For a
				// managed subclass, the Java implementation on ThresholdClass is called
				// nonvirtually instead, so a base call from an override runs the Java code
				// directly. Dispatching virtually would land back in the Java-side override,
				// re-enter managed code and recurse.
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setChaveSecreta_Ljava_lang_String_, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setChaveSecreta", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Runs even when the Java call throws, so repeated calls do not pile up entries in
				// the JNI local reference table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		static Delegate GetSetChaveTrnCancelamento_Ljava_lang_String_Handler ()
		{
			// The delegate type has to match n_'s parameters, which are the JNI environment, the
			// Java this and one object reference, and its void return. Otherwise the native
			// callback would read its arguments wrongly.
			if (cb_setChaveTrnCancelamento_Ljava_lang_String_ == null)
				cb_setChaveTrnCancelamento_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetChaveTrnCancelamento_Ljava_lang_String_);
			return cb_setChaveTrnCancelamento_Ljava_lang_String_;
		}
#pragma warning restore 0169

		/// <summary>
		/// Called from Java when a managed subclass is in use. native__this and native_p0 are
		/// references borrowed from the calling Java frame.
		/// </summary>
		static void n_SetChaveTrnCancelamento_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer leaves ownership of the handle with Java, so the peer lookup neither
			// takes nor frees the reference.
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a managed string. The Java reference is not released
			// here because the calling frame still owns it.
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// A virtual call, so an override in a managed subclass receives the value. The base
			// implementation forwards it back to Java through the nonvirtual branch above.
			__this.SetChaveTrnCancelamento (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setChaveTrnCancelamento' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setChaveTrnCancelamento", "(Ljava/lang/String;)V", "GetSetChaveTrnCancelamento_Ljava_lang_String_Handler")]
		public virtual unsafe void SetChaveTrnCancelamento (string? p0)
		{
			// Same lazy lookup as the other setters, with its own static slot for this name and
			// signature.
			if (id_setChaveTrnCancelamento_Ljava_lang_String_ == IntPtr.Zero)
				id_setChaveTrnCancelamento_Ljava_lang_String_ = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setChaveTrnCancelamento", "(Ljava/lang/String;)V");
			// Local reference for the argument, released in the finally block below.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (native_p0);
				// Same dispatch choice as the other setters. The nonvirtual branch looks its
				// method ID up on ThresholdClass on every call rather than caching it.
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setChaveTrnCancelamento_Ljava_lang_String_, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setChaveTrnCancelamento", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Releases the string reference whether or not the Java call succeeded.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetCodigoAutorizacao, found by name through its Register attribute and
		/// cached after the first build.
		/// </summary>
		static Delegate GetSetCodigoAutorizacao_Ljava_lang_String_Handler ()
		{
			if (cb_setCodigoAutorizacao_Ljava_lang_String_ == null)
				cb_setCodigoAutorizacao_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCodigoAutorizacao_Ljava_lang_String_);
			return cb_setCodigoAutorizacao_Ljava_lang_String_;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reverse path for setCodigoAutorizacao: converts the borrowed Java string and hands it to
		/// the managed virtual method.
		/// </summary>
		static void n_SetCodigoAutorizacao_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetCodigoAutorizacao (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setCodigoAutorizacao' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setCodigoAutorizacao", "(Ljava/lang/String;)V", "GetSetCodigoAutorizacao_Ljava_lang_String_Handler")]
		public virtual unsafe void SetCodigoAutorizacao (string? p0)
		{
			// Method ID for setCodigoAutorizacao with a string parameter, resolved once and
			// reused.
			if (id_setCodigoAutorizacao_Ljava_lang_String_ == IntPtr.Zero)
				id_setCodigoAutorizacao_Ljava_lang_String_ = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setCodigoAutorizacao", "(Ljava/lang/String;)V");
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (native_p0);
				// Virtual dispatch for the exact bound type, and nonvirtual dispatch to the Java
				// implementation for subclasses, avoiding re-entry into a managed override.
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setCodigoAutorizacao_Ljava_lang_String_, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setCodigoAutorizacao", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Frees the string's local reference on every exit path.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetCodigoEmBarras, cached in cb_setCodigoEmBarras_Ljava_lang_String_ after
		/// the first request.
		/// </summary>
		static Delegate GetSetCodigoEmBarras_Ljava_lang_String_Handler ()
		{
			if (cb_setCodigoEmBarras_Ljava_lang_String_ == null)
				cb_setCodigoEmBarras_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCodigoEmBarras_Ljava_lang_String_);
			return cb_setCodigoEmBarras_Ljava_lang_String_;
		}
#pragma warning restore 0169

		static void n_SetCodigoEmBarras_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into managed memory before the override runs; the Java
			// reference stays with the caller.
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetCodigoEmBarras (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setCodigoEmBarras' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setCodigoEmBarras", "(Ljava/lang/String;)V", "GetSetCodigoEmBarras_Ljava_lang_String_Handler")]
		public virtual unsafe void SetCodigoEmBarras (string? p0)
		{
			// Lazily resolved ID for setCodigoEmBarras, shared by all instances.
			if (id_setCodigoEmBarras_Ljava_lang_String_ == IntPtr.Zero)
				id_setCodigoEmBarras_Ljava_lang_String_ = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setCodigoEmBarras", "(Ljava/lang/String;)V");
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (native_p0);
				// Chooses between virtual and nonvirtual invocation with the same rule as the
				// other setters.
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setCodigoEmBarras_Ljava_lang_String_, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setCodigoEmBarras", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Releases the local string reference created above.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetCodigoLoja, built once and reused.
		/// </summary>
		static Delegate GetSetCodigoLoja_Ljava_lang_String_Handler ()
		{
			if (cb_setCodigoLoja_Ljava_lang_String_ == null)
				cb_setCodigoLoja_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCodigoLoja_Ljava_lang_String_);
			return cb_setCodigoLoja_Ljava_lang_String_;
		}
#pragma warning restore 0169

		static void n_SetCodigoLoja_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Converts the borrowed Java string for the managed call; ownership stays with Java.
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetCodigoLoja (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setCodigoLoja' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setCodigoLoja", "(Ljava/lang/String;)V", "GetSetCodigoLoja_Ljava_lang_String_Handler")]
		public virtual unsafe void SetCodigoLoja (string? p0)
		{
			// ID for setCodigoLoja, resolved on the first call only.
			if (id_setCodigoLoja_Ljava_lang_String_ == IntPtr.Zero)
				id_setCodigoLoja_Ljava_lang_String_ = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setCodigoLoja", "(Ljava/lang/String;)V");
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (native_p0);
				// A subclass instance takes the nonvirtual branch, so the Java base implementation
				// runs without calling back into managed code.
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setCodigoLoja_Ljava_lang_String_, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setCodigoLoja", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Frees the local reference even if the Java method throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetCodigoProduto, cached after the first request.
		/// </summary>
		static Delegate GetSetCodigoProduto_Ljava_lang_String_Handler ()
		{
			if (cb_setCodigoProduto_Ljava_lang_String_ == null)
				cb_setCodigoProduto_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCodigoProduto_Ljava_lang_String_);
			return cb_setCodigoProduto_Ljava_lang_String_;
		}
#pragma warning restore 0169

		static void n_SetCodigoProduto_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Borrowed Java string turned into a managed string before dispatch.
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetCodigoProduto (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setCodigoProduto' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setCodigoProduto", "(Ljava/lang/String;)V", "GetSetCodigoProduto_Ljava_lang_String_Handler")]
		public virtual unsafe void SetCodigoProduto (string? p0)
		{
			// Method ID for setCodigoProduto, looked up once against class_ref.
			if (id_setCodigoProduto_Ljava_lang_String_ == IntPtr.Zero)
				id_setCodigoProduto_Ljava_lang_String_ = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setCodigoProduto", "(Ljava/lang/String;)V");
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (native_p0);
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setCodigoProduto_Ljava_lang_String_, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setCodigoProduto", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Releases the local string reference on every exit path.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// The int variant uses a delegate type taking the int by value, so
		/// n_SetConfiguraResultado_I needs no conversion or reference handling.
		/// </summary>
		static Delegate GetSetConfiguraResultado_IHandler ()
		{
			if (cb_setConfiguraResultado_I == null)
				cb_setConfiguraResultado_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetConfiguraResultado_I);
			return cb_setConfiguraResultado_I;
		}
#pragma warning restore 0169

		static void n_SetConfiguraResultado_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// p0 is an int, so this resolves to the int overload of SetConfiguraResultado.
			__this.SetConfiguraResultado (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setConfiguraResultado' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setConfiguraResultado", "(I)V", "GetSetConfiguraResultado_IHandler")]
		public virtual unsafe void SetConfiguraResultado (int p0)
		{
			// The "(I)V" signature selects the int overload on the Java side; its ID is cached
			// apart from the short overload.
			if (id_setConfiguraResultado_I == IntPtr.Zero)
				id_setConfiguraResultado_I = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setConfiguraResultado", "(I)V");
			// The finally block is empty because an int is passed by value inside the JValue,
			// leaving no JNI reference to release.
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setConfiguraResultado_I, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setConfiguraResultado", "(I)V"), __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the short overload. It has its own cache field, distinct from the int
		/// overload's, because each Java signature needs its own native callback.
		/// </summary>
		static Delegate GetSetConfiguraResultado_SHandler ()
		{
			if (cb_setConfiguraResultado_S == null)
				cb_setConfiguraResultado_S = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPS_V) n_SetConfiguraResultado_S);
			return cb_setConfiguraResultado_S;
		}
#pragma warning restore 0169

		/// <summary>
		/// Java passes the short directly; it arrives here as a C# short.
		/// </summary>
		static void n_SetConfiguraResultado_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Because p0 is a short, overload resolution picks SetConfiguraResultado(short). If
			// this parameter were changed to int, Java calls to the "(S)V" method would silently
			// reach the int overload instead.
			__this.SetConfiguraResultado (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setConfiguraResultado' and count(parameter)=1 and parameter[1][@type='short']]"
		[global::Android.Runtime.Register ("setConfiguraResultado", "(S)V", "GetSetConfiguraResultado_SHandler")]
		public virtual unsafe void SetConfiguraResultado (short p0)
		{
			// Cached separately from id_setConfiguraResultado_I, since a JNI method ID belongs to
			// one signature even when two methods share a name.
			if (id_setConfiguraResultado_S == IntPtr.Zero)
				id_setConfiguraResultado_S = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setConfiguraResultado", "(S)V");
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				// The short constructor fills the JValue's short slot, which is what the "(S)V"
				// method reads.
				__args [0] = new global::Android.Runtime.JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setConfiguraResultado_S, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setConfiguraResultado", "(S)V"), __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the int overload of SetConfirma, built once and kept in cb_setConfirma_I.
		/// </summary>
		static Delegate GetSetConfirma_IHandler ()
		{
			if (cb_setConfirma_I == null)
				cb_setConfirma_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetConfirma_I);
			return cb_setConfirma_I;
		}
#pragma warning restore 0169

		static void n_SetConfirma_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The int argument selects the int overload of SetConfirma.
			__this.SetConfirma (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setConfirma' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setConfirma", "(I)V", "GetSetConfirma_IHandler")]
		public virtual unsafe void SetConfirma (int p0)
		{
			// ID for setConfirma with signature "(I)V", independent of the short variant's ID.
			if (id_setConfirma_I == IntPtr.Zero)
				id_setConfirma_I = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setConfirma", "(I)V");
			// No cleanup is needed for a primitive argument, so the finally block stays empty.
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setConfirma_I, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setConfirma", "(I)V"), __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the short overload of SetConfirma, cached separately from the int one.
		/// </summary>
		static Delegate GetSetConfirma_SHandler ()
		{
			if (cb_setConfirma_S == null)
				cb_setConfirma_S = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPS_V) n_SetConfirma_S);
			return cb_setConfirma_S;
		}
#pragma warning restore 0169

		static void n_SetConfirma_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The short parameter keeps this call on SetConfirma(short), matching the Java
			// signature that invoked it.
			__this.SetConfirma (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setConfirma' and count(parameter)=1 and parameter[1][@type='short']]"
		[global::Android.Runtime.Register ("setConfirma", "(S)V", "GetSetConfirma_SHandler")]
		public virtual unsafe void SetConfirma (short p0)
		{
			// ID for the "(S)V" overload, resolved once.
			if (id_setConfirma_S == IntPtr.Zero)
				id_setConfirma_S = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setConfirma", "(S)V");
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (p0);
				// Same virtual or nonvirtual choice as the int overload.
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setConfirma_S, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setConfirma", "(S)V"), __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetContinuaNavegacao, which has only an int overload in this code.
		/// </summary>
		static Delegate GetSetContinuaNavegacao_IHandler ()
		{
			if (cb_setContinuaNavegacao_I == null)
				cb_setContinuaNavegacao_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetContinuaNavegacao_I);
			return cb_setContinuaNavegacao_I;
		}
#pragma warning restore 0169

		static void n_SetContinuaNavegacao_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Passes the int straight to the managed virtual method.
			__this.SetContinuaNavegacao (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setContinuaNavegacao' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setContinuaNavegacao", "(I)V", "GetSetContinuaNavegacao_IHandler")]
		public virtual unsafe void SetContinuaNavegacao (int p0)
		{
			// ID for setContinuaNavegacao, looked up on the first call.
			if (id_setContinuaNavegacao_I == IntPtr.Zero)
				id_setContinuaNavegacao_I = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setContinuaNavegacao", "(I)V");
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setContinuaNavegacao_I, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setContinuaNavegacao", "(I)V"), __args);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetDadosCaptura, cached after the first build.
		/// </summary>
		static Delegate GetSetDadosCaptura_Ljava_lang_String_Handler ()
		{
			if (cb_setDadosCaptura_Ljava_lang_String_ == null)
				cb_setDadosCaptura_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDadosCaptura_Ljava_lang_String_);
			return cb_setDadosCaptura_Ljava_lang_String_;
		}
#pragma warning restore 0169

		static void n_SetDadosCaptura_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Copies the borrowed Java string before calling the managed method.
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDadosCaptura (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setDadosCaptura' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setDadosCaptura", "(Ljava/lang/String;)V", "GetSetDadosCaptura_Ljava_lang_String_Handler")]
		public virtual unsafe void SetDadosCaptura (string? p0)
		{
			// Lazily resolved ID for setDadosCaptura.
			if (id_setDadosCaptura_Ljava_lang_String_ == IntPtr.Zero)
				id_setDadosCaptura_Ljava_lang_String_ = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setDadosCaptura", "(Ljava/lang/String;)V");
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (native_p0);
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setDadosCaptura_Ljava_lang_String_, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setDadosCaptura", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Releases the string's local reference on every exit path.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// A byte array is also an object reference to JNI, so the same delegate type as the string
		/// setters is used.
		/// </summary>
		static Delegate GetSetDadosEntrada_arrayBHandler ()
		{
			if (cb_setDadosEntrada_arrayB == null)
				cb_setDadosEntrada_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDadosEntrada_arrayB);
			return cb_setDadosEntrada_arrayB;
		}
#pragma warning restore 0169

		static void n_SetDadosEntrada_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java byte array into a new managed byte array; the Java array
			// itself stays with the caller.
			byte[]? p0 = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetDadosEntrada (p0);
			// Writes the managed array back into the Java array after the override returns, so
			// in-place edits made in managed code reach Java, as they would with a Java
			// implementation. For example, if the override sets p0[0] = 9 on {1,2,3}, Java then
			// sees {9,2,3}.
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setDadosEntrada' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("setDadosEntrada", "([B)V", "GetSetDadosEntrada_arrayBHandler")]
		public virtual unsafe void SetDadosEntrada (byte[]? p0)
		{
			// Method ID for setDadosEntrada with a byte-array parameter, cached after the first
			// call.
			if (id_setDadosEntrada_arrayB == IntPtr.Zero)
				id_setDadosEntrada_arrayB = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setDadosEntrada", "([B)V");
			// Creates a Java byte array holding a copy of p0 as a local reference, so the Java
			// method works on its own copy rather than on p0 directly.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (native_p0);
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setDadosEntrada_arrayB, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setDadosEntrada", "([B)V"), __args);
			} finally {
				// Only when a managed array was passed in: the Java array's contents, possibly
				// changed by the Java method, are copied back into p0 so the caller sees the
				// edits, and then the local reference is freed. For example, p0 = {1,2,3} with the
				// Java method setting element 2 to 0 leaves p0 as {1,2,0} here.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
					// Keeps p0 reachable until the copy-back has finished.
					global::System.GC.KeepAlive (p0);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetDadosTransacao, built once and cached.
		/// </summary>
		static Delegate GetSetDadosTransacao_Ljava_lang_String_Handler ()
		{
			if (cb_setDadosTransacao_Ljava_lang_String_ == null)
				cb_setDadosTransacao_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDadosTransacao_Ljava_lang_String_);
			return cb_setDadosTransacao_Ljava_lang_String_;
		}
#pragma warning restore 0169

		static void n_SetDadosTransacao_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a managed string; Java keeps ownership of the
			// original reference.
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDadosTransacao (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setDadosTransacao' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setDadosTransacao", "(Ljava/lang/String;)V", "GetSetDadosTransacao_Ljava_lang_String_Handler")]
		public virtual unsafe void SetDadosTransacao (string? p0)
		{
			// ID for setDadosTransacao, resolved against class_ref on the first call.
			if (id_setDadosTransacao_Ljava_lang_String_ == IntPtr.Zero)
				id_setDadosTransacao_Ljava_lang_String_ = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setDadosTransacao", "(Ljava/lang/String;)V");
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (native_p0);
				// Virtual call for the exact bound type, and nonvirtual on ThresholdClass for
				// subclasses.
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setDadosTransacao_Ljava_lang_String_, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setDadosTransacao", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Frees the local string reference whether or not the call succeeded.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for SetDadosTx, shaped like the other byte-array setter's connector.
		/// </summary>
		static Delegate GetSetDadosTx_arrayBHandler ()
		{
			if (cb_setDadosTx_arrayB == null)
				cb_setDadosTx_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDadosTx_arrayB);
			return cb_setDadosTx_arrayB;
		}
#pragma warning restore 0169

		static void n_SetDadosTx_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Copies the Java byte array into a managed array for the override.
			byte[]? p0 = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetDadosTx (p0);
			// Propagates changes made in managed code back into the caller's Java array.
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.softwareexpress.sitef']/class[@name='JCliSiTefI']/method[@name='setDadosTx' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("setDadosTx", "([B)V", "GetSetDadosTx_arrayBHandler")]
		public virtual unsafe void SetDadosTx (byte[]? p0)
		{
			// Method ID for setDadosTx, looked up once and shared.
			if (id_setDadosTx_arrayB == IntPtr.Zero)
				id_setDadosTx_arrayB = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "setDadosTx", "([B)V");
			// Java-side copy of p0, passed to the Java method as a local reference.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (native_p0);
				if (((object) this).GetType () == ThresholdType)
					global::Android.Runtime.JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setDadosTx_arrayB, __args);
				else
					global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setDadosTx", "([B)V"), __args);
			} finally {
				// Copies Java-side changes back into p0 and then frees the local array reference;
				// this whole step runs only when p0 is non-null.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
					global::System.GC.KeepAlive (p0);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Cache for the SetDataFiscal connector delegate: null until the handler is first
		/// requested, then reused for every later request.
		/// </summary>
		static Delegate? cb_setDataFiscal_Ljava_lang_String_;
		/// <summary>
		/// Connector named by the Register attribute of the SetDataFiscal binding; it returns the
		/// cached delegate once it has been created.
		/// </summary>
		static Delegate GetSetDataFiscal_Ljava_lang_String_Handler ()
		{
			// The delegate wraps n_SetDataFiscal_Ljava_lang_String_, and its type must match that
			// method's three parameters and void return.
			if (cb_setDataFiscal_Ljava_lang_String_ == null)
				cb_setDataFiscal_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDataFiscal_Ljava_lang_String_);
			return cb_setDataFiscal_Ljava_lang_String_;
		}
#pragma warning restore 0169

		/// <summary>
		/// Entry point from Java for setDataFiscal on a managed subclass; both handles are borrowed
		/// from the calling frame.
		/// </summary>
		static void n_SetDataFiscal_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			JCliSiTefI __this = global::Java.Lang.Object.GetObject<BR.Com.Softwareexpress.Sitef.JCliSiTefI> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The string is copied, and ownership of native_p0 stays with Java through
			// DoNotTransfer.
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// A virtual call, so a managed override of SetDataFiscal receives the converted
			// string.
			__this.SetDataFiscal (p0);
		}
	}
}

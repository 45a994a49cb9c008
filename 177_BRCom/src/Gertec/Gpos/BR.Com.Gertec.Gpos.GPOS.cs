/*
 * Lets managed code create a Java GPOS object from an Android Context and ask it, through
 * KeyPresenceTest, whether a key of a given KeyType and KeyPurpose exists at an index.
 * Managed-to-Java calls use JNI method IDs that are looked up on first use and then cached against
 * class_ref. When a managed subclass overrides KeyPresenceTest, Java calls come back through the
 * connector method, which wraps n_KeyPresenceTest in a cached delegate. All caches are static, and
 * a zero value means the lookup has not happened yet.
 */
using System;
using Android.Runtime;
using static Android.Runtime.JNIEnv;

namespace BR.Com.Gertec.Gpos
{
	[global::Android.Runtime.RegisterAttribute("br/com/gertec/gpos/GPOS", DoNotGenerateAcw = true)]
	public class GPOS : global::Java.Lang.Object
	{
		/// <summary>
		/// FindClass fills this Java class handle on the first lookup and returns the stored handle
		/// afterwards. It hides the base field of the same name, so this wrapper resolves its own
		/// class rather than the base class.
		/// </summary>
		internal static new IntPtr java_class_handle;

		internal static new IntPtr class_ref
		{
			get {
				return FindClass ("br/com/gertec/gpos/GPOS", ref java_class_handle);
			}
		}

		/// <summary>
		/// KeyPresenceTest compares ThresholdClass and ThresholdType with the runtime type to tell
		/// a plain GPOS from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType
		{
			get { return typeof (GPOS); }
		}

		/// <summary>
		/// Wraps a Java object that already exists, as GetObject does in n_KeyPresenceTest. The
		/// transfer argument says whether this wrapper takes over the JNI reference.
		/// </summary>
		protected GPOS (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		static Delegate? cb_KeyPresenceTest_Lbr_com_gertec_gpos_constants_KeyType_Lbr_com_gertec_gpos_constants_KeyPurpose_I;
		#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on KeyPresenceTest names this method as its connector. It builds
		/// the JNI-callable delegate once and returns that same instance on every later call.
		/// </summary>
		static Delegate GetKeyPresenceTest_Lbr_com_gertec_gpos_constants_KeyType_Lbr_com_gertec_gpos_constants_KeyPurpose_IHandler ()
		{
			if (cb_KeyPresenceTest_Lbr_com_gertec_gpos_constants_KeyType_Lbr_com_gertec_gpos_constants_KeyPurpose_I == null)
				cb_KeyPresenceTest_Lbr_com_gertec_gpos_constants_KeyType_Lbr_com_gertec_gpos_constants_KeyPurpose_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLI_Z) n_KeyPresenceTest_Lbr_com_gertec_gpos_constants_KeyType_Lbr_com_gertec_gpos_constants_KeyPurpose_I);
			return cb_KeyPresenceTest_Lbr_com_gertec_gpos_constants_KeyType_Lbr_com_gertec_gpos_constants_KeyPurpose_I;
		}

		/// <summary>
		/// The handles arrive with DoNotTransfer because the references belong to the Java caller.
		/// The call goes through the virtual KeyPresenceTest, so a managed override is the code
		/// that runs.
		/// </summary>
		static bool n_KeyPresenceTest_Lbr_com_gertec_gpos_constants_KeyType_Lbr_com_gertec_gpos_constants_KeyPurpose_I (IntPtr jnienv, IntPtr native__this, IntPtr native_keytype, IntPtr native_keypurpose, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.GPOS> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var keytype = global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.Constants.KeyType> (native_keytype, JniHandleOwnership.DoNotTransfer)!;
			var keypurpose = global::Java.Lang.Object.GetObject<BR.Com.Gertec.Gpos.Constants.KeyPurpose> (native_keypurpose, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.KeyPresenceTest (keytype, keypurpose, index);
			return __ret;
		}
		#pragma warning restore 0169

		static IntPtr id_ctor_Landroid_content_Context_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='br.com.gertec.gpos']/class[@name='GPOS']/constructor[@name='GPOS' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe GPOS (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already bound to this wrapper, there is nothing left to
			// construct.
			if (Handle != IntPtr.Zero)
				return;

			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (context);
				// A managed subclass needs a Java instance of its own registered peer type, so
				// that its overrides are reachable from Java. That path finds the constructor by
				// type and signature instead of through the cached ID.
				if (GetType () != typeof (GPOS)) {
					SetHandle (
							StartCreateInstance (GetType (), "(Landroid/content/Context;)V", __args), JniHandleOwnership.TransferLocalRef);
					FinishCreateInstance (Handle, "(Landroid/content/Context;)V", __args);
					return;
			}

			if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
			SetHandle (
					StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
			FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_, __args);
			// __args holds only the raw handle of context, so the wrapper is kept alive until the
			// Java constructor has returned.
			GC.KeepAlive (context);
		}

		static IntPtr id_KeyPresenceTest_Lbr_com_gertec_gpos_constants_KeyType_Lbr_com_gertec_gpos_constants_KeyPurpose_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='br.com.gertec.gpos']/class[@name='GPOS']/method[@name='KeyPresenceTest' and count(parameter)=3 and parameter[1][@type='br.com.gertec.gpos.constants.KeyType'] and parameter[2][@type='br.com.gertec.gpos.constants.KeyPurpose'] and parameter[3][@type='int']]"
		[Register ("KeyPresenceTest", "(Lbr/com/gertec/gpos/constants/KeyType;Lbr/com/gertec/gpos/constants/KeyPurpose;I)Z", "GetKeyPresenceTest_Lbr_com_gertec_gpos_constants_KeyType_Lbr_com_gertec_gpos_constants_KeyPurpose_IHandler")]
		public virtual unsafe bool KeyPresenceTest (global::BR.Com.Gertec.Gpos.Constants.KeyType keytype, global::BR.Com.Gertec.Gpos.Constants.KeyPurpose keypurpose, int index)
		{
			if (id_KeyPresenceTest_Lbr_com_gertec_gpos_constants_KeyType_Lbr_com_gertec_gpos_constants_KeyPurpose_I == IntPtr.Zero)
				id_KeyPresenceTest_Lbr_com_gertec_gpos_constants_KeyType_Lbr_com_gertec_gpos_constants_KeyPurpose_I = JNIEnv.GetMethodID (class_ref, "KeyPresenceTest", "(Lbr/com/gertec/gpos/constants/KeyType;Lbr/com/gertec/gpos/constants/KeyPurpose;I)Z");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (keytype);
			__args [1] = new JValue (keypurpose);
			__args [2] = new JValue (index);
			bool __rm;
			// An exact GPOS uses a normal virtual call. A subclass calls the base Java method
			// nonvirtually, so an override that calls base.KeyPresenceTest runs the Java code
			// instead of being dispatched back into itself.
			if (GetType () == ThresholdType)
				__rm =  JNIEnv.CallBooleanMethod (Handle, id_KeyPresenceTest_Lbr_com_gertec_gpos_constants_KeyType_Lbr_com_gertec_gpos_constants_KeyPurpose_I, __args);
			else
				__rm =  JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "KeyPresenceTest", "(Lbr/com/gertec/gpos/constants/KeyType;Lbr/com/gertec/gpos/constants/KeyPurpose;I)Z"), __args);
			bool __retval = __rm;
			// These calls keep both wrappers reachable until the Java call is done, because __args
			// holds only their handles.
			GC.KeepAlive (keytype);
			GC.KeepAlive (keypurpose);
			return __retval;
		}

	}
}

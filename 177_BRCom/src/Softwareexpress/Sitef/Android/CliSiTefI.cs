/*
 * Wraps a Java class as a .NET type through JNI, so managed Android code can create it, read its
 * state and call its methods. The integer constants copy the Java class's static fields, and each
 * carries a Register attribute naming that field. Each property or method follows the same steps.
 * It looks up its JNI method ID once and caches it in a static field. It converts string and array
 * arguments into JNI local references, then invokes the Java method. Instance members call through
 * this object's Handle, and static members call through class_ref. A finally block frees the local
 * references. Managed wrappers come from the two public constructors, from the static Instance
 * getter, or from the runtime through the internal handle constructor.
 */
using System;
using Android.Runtime;

namespace BR.Com.Softwareexpress.Sitef.Android {
	/// <summary>
	/// Binds this type to the Java class path given here. DoNotGenerateAcw=true stops the build
	/// from emitting a Java callable wrapper, so the Java class named here must be present at run
	/// time.
	/// </summary>
	[Register ("br/com/softwareexpress/sitef/android/CliSiTefI", DoNotGenerateAcw=true)]
	public sealed class CliSiTefI : Java.Lang.Object {
		/// <summary>
		/// Each Register attribute ties a C# constant to the Java static field of the same name. C#
		/// inlines const values into calling assemblies at build time, so callers keep the value
		/// they were compiled with until they are rebuilt.
		/// </summary>
		[Register ("CMD_CONFIRMA_CANCELA")]
		public const int CmdConfirmaCancela = 20;
		[Register ("CMD_EXIBE_CABECALHO")]
		public const int CmdExibeCabecalho = 15;
		[Register ("CMD_MENSAGEM")]
		public const int CmdMensagem = 3;
		[Register ("CMD_MENSAGEM_CLIENTE")]
		public const int CmdMensagemCliente = 2;
		[Register ("CMD_MENSAGEM_OPERADOR")]
		public const int CmdMensagemOperador = 1;
		[Register ("CMD_OBTEM_CAMPO")]
		public const int CmdObtemCampo = 30;
		[Register ("CMD_OBTEM_CAMPO_SEM_COLETA")]
		public const int CmdObtemCampoSemColeta = 29;
		[Register ("CMD_OBTEM_CHEQUE")]
		public const int CmdObtemCheque = 31;
		[Register ("CMD_OBTEM_CODIGO_EM_BARRAS")]
		public const int CmdObtemCodigoEmBarras = 35;
		[Register ("CMD_OBTEM_QUALQUER_TECLA")]
		public const int CmdObtemQualquerTecla = 22;
		[Register ("CMD_OBTEM_VALOR")]
		public const int CmdObtemValor = 34;
		[Register ("CMD_PERGUNTA_SE_INTERROMPE")]
		public const int CmdPerguntaSeInterrompe = 23;
		[Register ("CMD_REMOVE_CABECALHO")]
		public const int CmdRemoveCabecalho = 16;
		[Register ("CMD_REMOVE_MENSAGEM")]
		public const int CmdRemoveMensagem = 13;
		[Register ("CMD_REMOVE_MENSAGEM_CLIENTE")]
		public const int CmdRemoveMensagemCliente = 12;
		[Register ("CMD_REMOVE_MENSAGEM_OPERADOR")]
		public const int CmdRemoveMensagemOperador = 11;
		[Register ("CMD_REMOVE_TITULO_MENU")]
		public const int CmdRemoveTituloMenu = 14;
		/// <summary>
		/// CmdRetornoValor has the value 0, the same value as the private
		/// PpbtCmdConfiguraBiblioteca. A bare 0 therefore does not say which group of constants it
		/// came from.
		/// </summary>
		[Register ("CMD_RETORNO_VALOR")]
		public const int CmdRetornoValor = 0;
		[Register ("CMD_SELECIONA_MENU")]
		public const int CmdSelecionaMenu = 21;
		/// <summary>
		/// The Cmd and Evt families overlap. CmdTituloMenu and EvtFimAguardaConexaoPp are both 4,
		/// CmdMensagemOperador and EvtIniciaAtivacaoBt are both 1, and CmdRemoveCabecalho and
		/// EvtFimModoDiscoverBt are both 16. A value can only be read once the caller knows which
		/// family it belongs to.
		/// </summary>
		[Register ("CMD_TITULO_MENU")]
		public const int CmdTituloMenu = 4;
		/// <summary>
		/// The EVT_ constants are a separate numbering from the CMD_ constants above them. Their
		/// values are not in order of declaration; for example, 17 and 33 are next to each other.
		/// </summary>
		[Register ("EVT_CONTINUA_CADASTRO_PIN_BT")]
		public const int EvtContinuaCadastroPinBt = 17;
		[Register ("EVT_FALHA_CADASTRO_PIN_BT")]
		public const int EvtFalhaCadastroPinBt = 33;
		[Register ("EVT_FIM_AGUARDA_CONEXAO_PP")]
		public const int EvtFimAguardaConexaoPp = 4;
		[Register ("EVT_FIM_ATIVACAO_BT")]
		public const int EvtFimAtivacaoBt = 2;
		[Register ("EVT_FIM_MODO_DISCOVER_BT")]
		public const int EvtFimModoDiscoverBt = 16;
		[Register ("EVT_INICIA_AGUARDA_CONEXAO_PP")]
		public const int EvtIniciaAguardaConexaoPp = 3;
		[Register ("EVT_INICIA_ATIVACAO_BT")]
		public const int EvtIniciaAtivacaoBt = 1;
		[Register ("EVT_INICIO_MODO_DISCOVER_BT")]
		public const int EvtInicioModoDiscoverBt = 9;
		[Register ("EVT_PP_BT_CONFIGURADO")]
		public const int EvtPpBtConfigurado = 6;
		[Register ("EVT_PP_BT_CONFIGURANDO")]
		public const int EvtPpBtConfigurando = 5;
		[Register ("EVT_PP_BT_DESCONECTADO")]
		public const int EvtPpBtDesconectado = 7;
		[Register ("EVT_SUCESSO_CADASTRO_PIN_BT")]
		public const int EvtSucessoCadastroPinBt = 32;
		/// <summary>
		/// These two constants are private, so code outside this class cannot refer to them by
		/// name. They are registered like the public ones.
		/// </summary>
		[Register ("PPBT_CMD_CONFIGURA_BIBLIOTECA")]
		private const int PpbtCmdConfiguraBiblioteca = 0;
		[Register ("PPBT_CMD_TRACE")]
		private const int PpbtCmdTrace = 80;

		/// <summary>
		/// Holds the JNI global reference to the Java class. It stays IntPtr.Zero until class_ref
		/// first runs FindClass, which fills it through the ref argument. It is internal, so other
		/// binding code in the assembly can reuse the same reference.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Each id_ field caches one JNI method ID. IntPtr.Zero means the ID has not been looked up
		/// yet. The member that uses the field fills it on first use and reuses it on every later
		/// call.
		/// </summary>
		static IntPtr id_ctor_Landroid_app_Activity_;
		static IntPtr id_ctor_Landroid_content_Context_;
		static IntPtr id_getBuffer;
		static IntPtr id_setBuffer_Ljava_lang_String_;
		static IntPtr id_getCodigoResposta;
		static IntPtr id_getCodigoServico;
		static IntPtr id_getDadosServico;
		static IntPtr id_getInstance;
		static IntPtr id_isDebugOn;
		static IntPtr id_getProximoComando;
		static IntPtr id_getTamanhoMaximo;
		static IntPtr id_getTamanhoMinimo;
		static IntPtr id_getTipoCampo;
		static IntPtr id_getTipoCodigoEmBarras;
		static IntPtr id_getTrilha1;
		static IntPtr id_getTrilha2;
		static IntPtr id_getVersaoCliSiTef;
		static IntPtr id_getVersaoCliSiTefI;
		static IntPtr id_getVersion;
		/// <summary>
		/// JNI method IDs are tied to one exact signature. Each GeraTrace overload (byte array,
		/// int, string as the third argument) therefore needs its own cache field, and the same
		/// holds for the two log, logE, stackTrace, carregaArquivosTraducao and
		/// continuaFuncaoSiTefInterativo pairs.
		/// </summary>
		static IntPtr id_GeraTrace_Ljava_lang_String_Ljava_lang_String_arrayB;
		static IntPtr id_GeraTrace_Ljava_lang_String_Ljava_lang_String_I;
		static IntPtr id_GeraTrace_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_carregaArquivosTraducao_Ljava_lang_String_;
		static IntPtr id_carregaArquivosTraducao_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_configuraIntSiTefInterativoEx_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_continuaFuncaoSiTefInterativo;
		static IntPtr id_continuaFuncaoSiTefInterativo_Ljava_lang_String_I;
		static IntPtr id_correspondenteBancarioSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_descarregaMensagens;
		static IntPtr id_enviaRecebeSiTefDireto_SSSarrayBSSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S;
		static IntPtr id_escreveMensagemPermanentePinPad_Ljava_lang_String_;
		static IntPtr id_executaEnviaRecebeSiTefDireto_SSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S;
		static IntPtr id_fechaPinPad;
		static IntPtr id_finalizaTransacaoSiTefInterativoEx_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_forneceParametroExecutaEnviaRecebeSiTefDireto_SLjava_lang_String_SS;
		static IntPtr id_getDadosRx;
		static IntPtr id_iniciaFuncaoSiTefInterativo_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_interrompeLeCartaoDireto;
		static IntPtr id_leCartaoDireto_Ljava_lang_String_;
		static IntPtr id_leCartaoDiretoSeguro_Ljava_lang_String_;
		static IntPtr id_leSenhaDireto_Ljava_lang_String_;
		static IntPtr id_leSimNaoPinPad_Ljava_lang_String_;
		static IntPtr id_log_Ljava_lang_String_;
		static IntPtr id_log_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_logE_Ljava_lang_String_;
		static IntPtr id_logE_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_logStackTrace;
		static IntPtr id_logStackTrace_Ljava_lang_Throwable_;
		static IntPtr id_obtemInformacoesPinPad;
		static IntPtr id_obtemQuantidadeTransacoesPendentes_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_obtemRetornoExecutaEnviaRecebeSiTefDireto_S;
		static IntPtr id_obtemVersao;
		static IntPtr id_pinpadConecta;
		static IntPtr id_pinpadDesconecta;
		static IntPtr id_setActivity_Landroid_app_Activity_;
		static IntPtr id_setContinuaNavegacao_I;
		static IntPtr id_setDebug_Z;
		static IntPtr id_setDebugStatic_Z;
		static IntPtr id_setMessageHandler_Landroid_os_Handler_;
		static IntPtr id_stackTrace;
		static IntPtr id_stackTrace_Ljava_lang_Throwable_;
		static IntPtr id_validaCampoCodigoEmBarras_Ljava_lang_String_;
		static IntPtr id_verificaPresencaPinPad;

		/// <summary>
		/// Every member reaches this getter before it looks up an ID. The first call resolves the
		/// class by its slash-separated path and stores it in java_class_handle. Later calls get
		/// the cached handle back.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("br/com/softwareexpress/sitef/android/CliSiTefI", ref java_class_handle);
			}
		}

		/// <summary>
		/// Reports the Java class that this wrapper binds. The Java.Lang.Object base uses this
		/// value when it works with the handle.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Reports the managed type matching ThresholdClass. The base class uses the pair of values
		/// together.
		/// </summary>
		protected override Type ThresholdType {
			get { return typeof (CliSiTefI); }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists, for example
		/// the one Instance returns. The transfer argument decides whether the wrapper takes over
		/// the given reference or leaves it to the caller.
		/// </summary>
		internal CliSiTefI (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Marked obsolete. It follows the same steps as the Context constructor but calls the Java
		/// constructor that takes an Activity. In Android an Activity is a Context, and C# overload
		/// resolution picks this more specific overload whenever the argument's static type is
		/// Activity.
		/// </summary>
		[Register (".ctor", "(Landroid/app/Activity;)V", "")]
		[Obsolete ("deprecated")]
		public CliSiTefI (global::Android.App.Activity p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor was given IntPtr.Zero, so Handle is normally still zero here.
			// If a handle is already set, a Java object already backs this wrapper, and creating a
			// second one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// This JNI signature string must match the Java constructor exactly. Here it means one
			// Activity parameter and a void return.
			const string __id = "(Landroid/app/Activity;)V";

			// When the runtime type differs from CliSiTefI, the instance is created from that type
			// and the signature string rather than from the cached constructor ID.
			if (GetType () != typeof (CliSiTefI)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), __id, new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, __id, new JValue (p0));
				return;
			}

			// The constructor ID is looked up lazily and cached like the method IDs.
			if (id_ctor_Landroid_app_Activity_ == IntPtr.Zero)
				id_ctor_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;)V");
			// Creation happens in two steps. First the Java object is allocated and its local
			// reference is handed to SetHandle with TransferLocalRef, so the wrapper takes
			// ownership of it. FinishCreateInstance then runs the Java constructor on that handle.
			// As a result, the managed peer is registered before the Java constructor body runs.
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_, new JValue (p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_, new JValue (p0));
			// Keeps the managed argument reachable until the JNI calls that use its handle have
			// returned. Without this, it could be collected mid-call.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Builds a wrapper around a new Java object whose constructor takes a Context. The steps
		/// match the Activity constructor: skip if a handle is already set, allocate, set the
		/// handle, run the Java constructor, then keep the argument alive.
		/// </summary>
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public CliSiTefI (global::Android.Content.Context p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Landroid/content/Context;)V";

			if (GetType () != typeof (CliSiTefI)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), __id, new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, __id, new JValue (p0));
				return;
			}

			if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_, new JValue (p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_, new JValue (p0));
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Reads and writes a string held by the Java object through its getBuffer and setBuffer
		/// methods. Because the Java side keeps the value, a write is seen by later reads and by
		/// the Java methods that use it.
		/// </summary>
		public string Buffer {
			[Register ("getBuffer", "()Ljava/lang/String;", "")]
			get {
				if (id_getBuffer == IntPtr.Zero)
					id_getBuffer = JNIEnv.GetMethodID (class_ref, "getBuffer", "()Ljava/lang/String;");
				// CallObjectMethod returns a local reference to a Java string. GetString with
				// TransferLocalRef copies it into a .NET string and releases that reference.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getBuffer), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setBuffer", "(Ljava/lang/String;)V", "")]
			set {
				if (id_setBuffer_Ljava_lang_String_ == IntPtr.Zero)
					id_setBuffer_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setBuffer", "(Ljava/lang/String;)V");
				// NewString makes a Java string that exists only as a local reference. It is
				// deleted in the finally block even if the Java call throws, so repeated writes do
				// not pile up local references.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.CallVoidMethod (Handle, id_setBuffer_Ljava_lang_String_, new JValue (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Returns the Java short unchanged as a C# short, so the range is -32768 to 32767 with no
		/// widening.
		/// </summary>
		public short CodigoResposta {
			[Register ("getCodigoResposta", "()S", "")]
			get {
				if (id_getCodigoResposta == IntPtr.Zero)
					id_getCodigoResposta = JNIEnv.GetMethodID (class_ref, "getCodigoResposta", "()S");
				return JNIEnv.CallShortMethod (Handle, id_getCodigoResposta);
			}
		}

		/// <summary>
		/// Each string getter, this one and the ones below, makes a fresh Java call on every read.
		/// Nothing is cached on the managed side, so two reads can return different values if the
		/// Java state changes between them.
		/// </summary>
		public string CodigoServico {
			[Register ("getCodigoServico", "()Ljava/lang/String;", "")]
			get {
				if (id_getCodigoServico == IntPtr.Zero)
					id_getCodigoServico = JNIEnv.GetMethodID (class_ref, "getCodigoServico", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getCodigoServico), JniHandleOwnership.TransferLocalRef);
			}
		}

		public string DadosServico {
			[Register ("getDadosServico", "()Ljava/lang/String;", "")]
			get {
				if (id_getDadosServico == IntPtr.Zero)
					id_getDadosServico = JNIEnv.GetMethodID (class_ref, "getDadosServico", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getDadosServico), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static, so it needs no existing wrapper. It calls the Java static getInstance through
		/// class_ref. GetObject&lt;CliSiTefI&gt; returns the managed peer already registered for
		/// that Java object, or builds one through the internal handle constructor. A null Java
		/// result gives null.
		/// </summary>
		public static CliSiTefI Instance {
			[Register ("getInstance", "()Lbr/com/softwareexpress/sitef/android/CliSiTefI;", "")]
			get {
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lbr/com/softwareexpress/sitef/android/CliSiTefI;");
				return Java.Lang.Object.GetObject<CliSiTefI> (JNIEnv.CallStaticObjectMethod (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Calls the instance method isDebugOn, so the result belongs to this object.
		/// SetDebugStatic goes to a different, static Java method.
		/// </summary>
		public bool IsDebugOn {
			[Register ("isDebugOn", "()Z", "")]
			get {
				if (id_isDebugOn == IntPtr.Zero)
					id_isDebugOn = JNIEnv.GetMethodID (class_ref, "isDebugOn", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isDebugOn);
			}
		}

		/// <summary>
		/// Returns a Java int on every read. Callers comparing it with the constants above must
		/// keep in mind that the Cmd and Evt values overlap.
		/// </summary>
		public int ProximoComando {
			[Register ("getProximoComando", "()I", "")]
			get {
				if (id_getProximoComando == IntPtr.Zero)
					id_getProximoComando = JNIEnv.GetMethodID (class_ref, "getProximoComando", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getProximoComando);
			}
		}

		/// <summary>
		/// TamanhoMaximo and TamanhoMinimo each make their own JNI call. Reading both gives two
		/// separate snapshots of the Java state.
		/// </summary>
		public short TamanhoMaximo {
			[Register ("getTamanhoMaximo", "()S", "")]
			get {
				if (id_getTamanhoMaximo == IntPtr.Zero)
					id_getTamanhoMaximo = JNIEnv.GetMethodID (class_ref, "getTamanhoMaximo", "()S");
				return JNIEnv.CallShortMethod (Handle, id_getTamanhoMaximo);
			}
		}

		public short TamanhoMinimo {
			[Register ("getTamanhoMinimo", "()S", "")]
			get {
				if (id_getTamanhoMinimo == IntPtr.Zero)
					id_getTamanhoMinimo = JNIEnv.GetMethodID (class_ref, "getTamanhoMinimo", "()S");
				return JNIEnv.CallShortMethod (Handle, id_getTamanhoMinimo);
			}
		}

		/// <summary>
		/// A plain int read from the Java object on every access.
		/// </summary>
		public int TipoCampo {
			[Register ("getTipoCampo", "()I", "")]
			get {
				if (id_getTipoCampo == IntPtr.Zero)
					id_getTipoCampo = JNIEnv.GetMethodID (class_ref, "getTipoCampo", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getTipoCampo);
			}
		}

		/// <summary>
		/// Each access makes a new call to getTipoCodigoEmBarras.
		/// </summary>
		public int TipoCodigoEmBarras {
			[Register ("getTipoCodigoEmBarras", "()I", "")]
			get {
				if (id_getTipoCodigoEmBarras == IntPtr.Zero)
					id_getTipoCodigoEmBarras = JNIEnv.GetMethodID (class_ref, "getTipoCodigoEmBarras", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getTipoCodigoEmBarras);
			}
		}

		/// <summary>
		/// Trilha1 and Trilha2 each go through their own cached method ID and copy the Java string
		/// into a new .NET string on every read.
		/// </summary>
		public string Trilha1 {
			[Register ("getTrilha1", "()Ljava/lang/String;", "")]
			get {
				if (id_getTrilha1 == IntPtr.Zero)
					id_getTrilha1 = JNIEnv.GetMethodID (class_ref, "getTrilha1", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getTrilha1), JniHandleOwnership.TransferLocalRef);
			}
		}

		public string Trilha2 {
			[Register ("getTrilha2", "()Ljava/lang/String;", "")]
			get {
				if (id_getTrilha2 == IntPtr.Zero)
					id_getTrilha2 = JNIEnv.GetMethodID (class_ref, "getTrilha2", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getTrilha2), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The three version getters, VersaoCliSiTef, VersaoCliSiTefI and Version, each call a
		/// different Java method. ObtemVersao below returns an int rather than a string.
		/// </summary>
		public string VersaoCliSiTef {
			[Register ("getVersaoCliSiTef", "()Ljava/lang/String;", "")]
			get {
				if (id_getVersaoCliSiTef == IntPtr.Zero)
					id_getVersaoCliSiTef = JNIEnv.GetMethodID (class_ref, "getVersaoCliSiTef", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getVersaoCliSiTef), JniHandleOwnership.TransferLocalRef);
			}
		}

		public string VersaoCliSiTefI {
			[Register ("getVersaoCliSiTefI", "()Ljava/lang/String;", "")]
			get {
				if (id_getVersaoCliSiTefI == IntPtr.Zero)
					id_getVersaoCliSiTefI = JNIEnv.GetMethodID (class_ref, "getVersaoCliSiTefI", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getVersaoCliSiTefI), JniHandleOwnership.TransferLocalRef);
			}
		}

		public string Version {
			[Register ("getVersion", "()Ljava/lang/String;", "")]
			get {
				if (id_getVersion == IntPtr.Zero)
					id_getVersion = JNIEnv.GetMethodID (class_ref, "getVersion", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getVersion), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Passes two strings and a byte array to GeraTrace. The array is copied into a new Java
		/// array before the call and copied back afterwards, so any changes the Java method makes
		/// to it show up in p2.
		/// </summary>
		[Register ("GeraTrace", "(Ljava/lang/String;Ljava/lang/String;[B)V", "")]
		public void GeraTrace (string p0, string p1, byte[] p2)
		{
			if (id_GeraTrace_Ljava_lang_String_Ljava_lang_String_arrayB == IntPtr.Zero)
				id_GeraTrace_Ljava_lang_String_Ljava_lang_String_arrayB = JNIEnv.GetMethodID (class_ref, "GeraTrace", "(Ljava/lang/String;Ljava/lang/String;[B)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// NewArray copies the managed bytes into a Java byte array held as a local reference.
			// The managed array and the Java array are separate copies until CopyArray runs.
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			try {
				JNIEnv.CallVoidMethod (Handle, id_GeraTrace_Ljava_lang_String_Ljava_lang_String_arrayB,
						new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				// The copy-back and the deletion run only when p2 is not null. With a null p2
				// there is no managed array to write into.
				if (p2 != null) {
					// Copies the Java array's contents back over p2 before the local reference is
					// released. After this line the Java array can no longer be reached.
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
					GC.KeepAlive (p2);
				}
			}
		}

		/// <summary>
		/// The int overload passes p2 directly as a JNI int, so only the two strings need local
		/// references and cleanup.
		/// </summary>
		[Register ("GeraTrace", "(Ljava/lang/String;Ljava/lang/String;I)V", "")]
		public void GeraTrace (string p0, string p1, int p2)
		{
			if (id_GeraTrace_Ljava_lang_String_Ljava_lang_String_I == IntPtr.Zero)
				id_GeraTrace_Ljava_lang_String_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "GeraTrace", "(Ljava/lang/String;Ljava/lang/String;I)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JNIEnv.CallVoidMethod (Handle, id_GeraTrace_Ljava_lang_String_Ljava_lang_String_I,
						new JValue (native_p0), new JValue (native_p1), new JValue (p2));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// All three arguments are strings. Each becomes its own local reference, and all three are
		/// deleted in the finally block in the order they were created.
		/// </summary>
		[Register ("GeraTrace", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public void GeraTrace (string p0, string p1, string p2)
		{
			if (id_GeraTrace_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_GeraTrace_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "GeraTrace", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JNIEnv.CallVoidMethod (Handle, id_GeraTrace_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_,
						new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Returns the Java int result unchanged. The one-string and two-string overloads call
		/// different Java methods, each with its own cached ID.
		/// </summary>
		[Register ("carregaArquivosTraducao", "(Ljava/lang/String;)I", "")]
		public int CarregaArquivosTraducao (string p0)
		{
			if (id_carregaArquivosTraducao_Ljava_lang_String_ == IntPtr.Zero)
				id_carregaArquivosTraducao_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "carregaArquivosTraducao", "(Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				return JNIEnv.CallIntMethod (Handle, id_carregaArquivosTraducao_Ljava_lang_String_, new JValue (native_p0));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		[Register ("carregaArquivosTraducao", "(Ljava/lang/String;Ljava/lang/String;)I", "")]
		public int CarregaArquivosTraducao (string p0, string p1)
		{
			if (id_carregaArquivosTraducao_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_carregaArquivosTraducao_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "carregaArquivosTraducao", "(Ljava/lang/String;Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				return JNIEnv.CallIntMethod (Handle, id_carregaArquivosTraducao_Ljava_lang_String_Ljava_lang_String_,
						new JValue (native_p0), new JValue (native_p1));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Converts the four strings into local references in argument order p0 to p3. They must
		/// reach JNI in the same order as the signature, and all four are released whether the call
		/// returns or throws.
		/// </summary>
		[Register ("configuraIntSiTefInterativoEx", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I", "")]
		public int ConfiguraIntSiTefInterativoEx (string p0, string p1, string p2, string p3)
		{
			if (id_configuraIntSiTefInterativoEx_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_configuraIntSiTefInterativoEx_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "configuraIntSiTefInterativoEx", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				return JNIEnv.CallIntMethod (Handle, id_configuraIntSiTefInterativoEx_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_,
						new JValue (native_p0), new JValue (native_p1), new JValue (native_p2), new JValue (native_p3));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		/// <summary>
		/// The two continuaFuncaoSiTefInterativo overloads share a Java name but differ in
		/// signature. This one takes no arguments and needs no cleanup.
		/// </summary>
		[Register ("continuaFuncaoSiTefInterativo", "()I", "")]
		public int ContinuaFuncaoSiTefInterativo ()
		{
			if (id_continuaFuncaoSiTefInterativo == IntPtr.Zero)
				id_continuaFuncaoSiTefInterativo = JNIEnv.GetMethodID (class_ref, "continuaFuncaoSiTefInterativo", "()I");
			return JNIEnv.CallIntMethod (Handle, id_continuaFuncaoSiTefInterativo);
		}

		/// <summary>
		/// Sends a string and an int. Only the string needs a local reference, and it is freed
		/// after the call.
		/// </summary>
		[Register ("continuaFuncaoSiTefInterativo", "(Ljava/lang/String;I)I", "")]
		public int ContinuaFuncaoSiTefInterativo (string p0, int p1)
		{
			if (id_continuaFuncaoSiTefInterativo_Ljava_lang_String_I == IntPtr.Zero)
				id_continuaFuncaoSiTefInterativo_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "continuaFuncaoSiTefInterativo", "(Ljava/lang/String;I)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				return JNIEnv.CallIntMethod (Handle, id_continuaFuncaoSiTefInterativo_Ljava_lang_String_I,
						new JValue (native_p0), new JValue (p1));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Follows the same pattern with five string arguments, each freed in the finally block.
		/// </summary>
		[Register ("correspondenteBancarioSiTefInterativo", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I", "")]
		public int CorrespondenteBancarioSiTefInterativo (string p0, string p1, string p2, string p3, string p4)
		{
			if (id_correspondenteBancarioSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_correspondenteBancarioSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "correspondenteBancarioSiTefInterativo", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			try {
				return JNIEnv.CallIntMethod (Handle, id_correspondenteBancarioSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_,
						new JValue (native_p0), new JValue (native_p1), new JValue (native_p2), new JValue (native_p3), new JValue (native_p4));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
			}
		}

		/// <summary>
		/// Takes no arguments and returns the Java int result unchanged.
		/// </summary>
		[Register ("descarregaMensagens", "()I", "")]
		public int DescarregaMensagens ()
		{
			if (id_descarregaMensagens == IntPtr.Zero)
				id_descarregaMensagens = JNIEnv.GetMethodID (class_ref, "descarregaMensagens", "()I");
			return JNIEnv.CallIntMethod (Handle, id_descarregaMensagens);
		}

		/// <summary>
		/// Passes twelve mixed arguments in the order the JNI signature gives: three shorts, a byte
		/// array, three shorts, four strings and a final short. The byte array is copied back into
		/// p3 after the call, as in GeraTrace.
		/// </summary>
		[Register ("enviaRecebeSiTefDireto", "(SSS[BSSSLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;S)I", "")]
		public int EnviaRecebeSiTefDireto (short p0, short p1, short p2, byte[] p3, short p4, short p5, short p6, string p7, string p8, string p9, string p10, short p11)
		{
			if (id_enviaRecebeSiTefDireto_SSSarrayBSSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S == IntPtr.Zero)
				id_enviaRecebeSiTefDireto_SSSarrayBSSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S = JNIEnv.GetMethodID (class_ref, "enviaRecebeSiTefDireto", "(SSS[BSSSLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;S)I");
			// The array and string local references are created before the try block. If one of
			// these conversions throws, the finally block is never entered.
			IntPtr native_p3 = JNIEnv.NewArray (p3);
			IntPtr native_p7 = JNIEnv.NewString (p7);
			IntPtr native_p8 = JNIEnv.NewString (p8);
			IntPtr native_p9 = JNIEnv.NewString (p9);
			IntPtr native_p10 = JNIEnv.NewString (p10);
			// The result is stored in __ret rather than returned from inside the try block. The
			// copy-back into p3 therefore finishes before the method returns.
			int __ret;
			try {
				// With more arguments than the convenience overloads take, the JValue array is
				// filled by hand. Index 3 holds the array reference, indices 7 to 10 hold the
				// string references, and index 11 holds the last short. Reordering these entries
				// would send the values to the wrong Java parameters.
				JValue[] __args = new JValue [12];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (native_p3);
				__args [4] = new JValue (p4);
				__args [5] = new JValue (p5);
				__args [6] = new JValue (p6);
				__args [7] = new JValue (native_p7);
				__args [8] = new JValue (native_p8);
				__args [9] = new JValue (native_p9);
				__args [10] = new JValue (native_p10);
				__args [11] = new JValue (p11);
				__ret = JNIEnv.CallIntMethod (Handle, id_enviaRecebeSiTefDireto_SSSarrayBSSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S, __args);
			} finally {
				// Copies back and frees the array reference only when p3 was not null.
				if (p3 != null) {
					JNIEnv.CopyArray (native_p3, p3);
					JNIEnv.DeleteLocalRef (native_p3);
				}
				JNIEnv.DeleteLocalRef (native_p7);
				JNIEnv.DeleteLocalRef (native_p8);
				JNIEnv.DeleteLocalRef (native_p9);
				JNIEnv.DeleteLocalRef (native_p10);
			}
			// Keeps p3 reachable until after the copy-back, since the Java side wrote into a copy
			// of it.
			GC.KeepAlive (p3);
			return __ret;
		}

		[Register ("escreveMensagemPermanentePinPad", "(Ljava/lang/String;)I", "")]
		public int EscreveMensagemPermanentePinPad (string p0)
		{
			if (id_escreveMensagemPermanentePinPad_Ljava_lang_String_ == IntPtr.Zero)
				id_escreveMensagemPermanentePinPad_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "escreveMensagemPermanentePinPad", "(Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				return JNIEnv.CallIntMethod (Handle, id_escreveMensagemPermanentePinPad_Ljava_lang_String_, new JValue (native_p0));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Like EnviaRecebeSiTefDireto but with no byte array. It takes three shorts, four strings
		/// and a short, and the four string references are freed after the call.
		/// </summary>
		[Register ("executaEnviaRecebeSiTefDireto", "(SSSLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;S)I", "")]
		public int ExecutaEnviaRecebeSiTefDireto (short p0, short p1, short p2, string p3, string p4, string p5, string p6, short p7)
		{
			if (id_executaEnviaRecebeSiTefDireto_SSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S == IntPtr.Zero)
				id_executaEnviaRecebeSiTefDireto_SSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S = JNIEnv.GetMethodID (class_ref, "executaEnviaRecebeSiTefDireto", "(SSSLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;S)I");
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p5 = JNIEnv.NewString (p5);
			IntPtr native_p6 = JNIEnv.NewString (p6);
			try {
				return JNIEnv.CallIntMethod (Handle, id_executaEnviaRecebeSiTefDireto_SSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S,
						new JValue (p0), new JValue (p1), new JValue (p2),
						new JValue (native_p3), new JValue (native_p4), new JValue (native_p5), new JValue (native_p6),
						new JValue (p7));
			} finally {
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p5);
				JNIEnv.DeleteLocalRef (native_p6);
			}
		}

		/// <summary>
		/// Takes no arguments and returns the Java int result.
		/// </summary>
		[Register ("fechaPinPad", "()I", "")]
		public int FechaPinPad ()
		{
			if (id_fechaPinPad == IntPtr.Zero)
				id_fechaPinPad = JNIEnv.GetMethodID (class_ref, "fechaPinPad", "()I");
			return JNIEnv.CallIntMethod (Handle, id_fechaPinPad);
		}

		/// <summary>
		/// Sends an int followed by four strings. The int goes through directly, and the strings p1
		/// to p4 each get a local reference that is freed after the call.
		/// </summary>
		[Register ("finalizaTransacaoSiTefInterativoEx", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I", "")]
		public int FinalizaTransacaoSiTefInterativoEx (int p0, string p1, string p2, string p3, string p4)
		{
			if (id_finalizaTransacaoSiTefInterativoEx_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_finalizaTransacaoSiTefInterativoEx_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "finalizaTransacaoSiTefInterativoEx", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			try {
				return JNIEnv.CallIntMethod (Handle, id_finalizaTransacaoSiTefInterativoEx_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_,
						new JValue (p0), new JValue (native_p1), new JValue (native_p2), new JValue (native_p3), new JValue (native_p4));
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
			}
		}

		/// <summary>
		/// Sends a short, a string and two shorts in signature order. Only the string needs a local
		/// reference.
		/// </summary>
		[Register ("forneceParametroExecutaEnviaRecebeSiTefDireto", "(SLjava/lang/String;SS)I", "")]
		public int ForneceParametroExecutaEnviaRecebeSiTefDireto (short p0, string p1, short p2, short p3)
		{
			if (id_forneceParametroExecutaEnviaRecebeSiTefDireto_SLjava_lang_String_SS == IntPtr.Zero)
				id_forneceParametroExecutaEnviaRecebeSiTefDireto_SLjava_lang_String_SS = JNIEnv.GetMethodID (class_ref, "forneceParametroExecutaEnviaRecebeSiTefDireto", "(SLjava/lang/String;SS)I");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				return JNIEnv.CallIntMethod (Handle, id_forneceParametroExecutaEnviaRecebeSiTefDireto_SLjava_lang_String_SS,
						new JValue (p0), new JValue (native_p1), new JValue (p2), new JValue (p3));
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Returns a new managed copy of a Java byte array on each call. Changes to the returned
		/// array do not reach the Java object.
		/// </summary>
		[Register ("getDadosRx", "()[B", "")]
		public byte[] GetDadosRx ()
		{
			if (id_getDadosRx == IntPtr.Zero)
				id_getDadosRx = JNIEnv.GetMethodID (class_ref, "getDadosRx", "()[B");
			// GetArray copies the Java byte[] into a .NET array of the requested element type and
			// releases the local reference. The cast is needed because GetArray returns a general
			// Array.
			return (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_getDadosRx), JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Sends an int first, then six strings p1 to p6. The strings are converted in order and
		/// all freed in the finally block.
		/// </summary>
		[Register ("iniciaFuncaoSiTefInterativo", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I", "")]
		public int IniciaFuncaoSiTefInterativo (int p0, string p1, string p2, string p3, string p4, string p5, string p6)
		{
			if (id_iniciaFuncaoSiTefInterativo_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_iniciaFuncaoSiTefInterativo_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "iniciaFuncaoSiTefInterativo", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)I");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p5 = JNIEnv.NewString (p5);
			IntPtr native_p6 = JNIEnv.NewString (p6);
			try {
				return JNIEnv.CallIntMethod (Handle, id_iniciaFuncaoSiTefInterativo_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_,
						new JValue (p0), new JValue (native_p1), new JValue (native_p2), new JValue (native_p3),
						new JValue (native_p4), new JValue (native_p5), new JValue (native_p6));
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p5);
				JNIEnv.DeleteLocalRef (native_p6);
			}
		}

		/// <summary>
		/// Takes no arguments and returns the Java int result.
		/// </summary>
		[Register ("interrompeLeCartaoDireto", "()I", "")]
		public int InterrompeLeCartaoDireto ()
		{
			if (id_interrompeLeCartaoDireto == IntPtr.Zero)
				id_interrompeLeCartaoDireto = JNIEnv.GetMethodID (class_ref, "interrompeLeCartaoDireto", "()I");
			return JNIEnv.CallIntMethod (Handle, id_interrompeLeCartaoDireto);
		}

		/// <summary>
		/// Marked obsolete. It calls leCartaoDireto, while LeCartaoDiretoSeguro below calls a
		/// different Java method with the same string-only signature.
		/// </summary>
		[Obsolete ("deprecated")]
		[Register ("leCartaoDireto", "(Ljava/lang/String;)I", "")]
		public int LeCartaoDireto (string p0)
		{
			if (id_leCartaoDireto_Ljava_lang_String_ == IntPtr.Zero)
				id_leCartaoDireto_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "leCartaoDireto", "(Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				return JNIEnv.CallIntMethod (Handle, id_leCartaoDireto_Ljava_lang_String_, new JValue (native_p0));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Same one-string pattern as LeCartaoDireto, bound to a separate Java method and cache
		/// field.
		/// </summary>
		[Register ("leCartaoDiretoSeguro", "(Ljava/lang/String;)I", "")]
		public int LeCartaoDiretoSeguro (string p0)
		{
			if (id_leCartaoDiretoSeguro_Ljava_lang_String_ == IntPtr.Zero)
				id_leCartaoDiretoSeguro_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "leCartaoDiretoSeguro", "(Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				return JNIEnv.CallIntMethod (Handle, id_leCartaoDiretoSeguro_Ljava_lang_String_, new JValue (native_p0));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Sends one string and returns the Java int result. The string reference is freed after
		/// the call.
		/// </summary>
		[Register ("leSenhaDireto", "(Ljava/lang/String;)I", "")]
		public int LeSenhaDireto (string p0)
		{
			if (id_leSenhaDireto_Ljava_lang_String_ == IntPtr.Zero)
				id_leSenhaDireto_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "leSenhaDireto", "(Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				return JNIEnv.CallIntMethod (Handle, id_leSenhaDireto_Ljava_lang_String_, new JValue (native_p0));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Same one-string, int-returning pattern as the methods above.
		/// </summary>
		[Register ("leSimNaoPinPad", "(Ljava/lang/String;)I", "")]
		public int LeSimNaoPinPad (string p0)
		{
			if (id_leSimNaoPinPad_Ljava_lang_String_ == IntPtr.Zero)
				id_leSimNaoPinPad_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "leSimNaoPinPad", "(Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				return JNIEnv.CallIntMethod (Handle, id_leSimNaoPinPad_Ljava_lang_String_, new JValue (native_p0));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Static, so it uses GetStaticMethodID and CallStaticVoidMethod on class_ref and needs no
		/// wrapper instance. Mixing a static ID with an instance call, or the reverse, would not
		/// match the Java method.
		/// </summary>
		[Register ("log", "(Ljava/lang/String;)V", "")]
		public static void Log (string p0)
		{
			if (id_log_Ljava_lang_String_ == IntPtr.Zero)
				id_log_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "log", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JNIEnv.CallStaticVoidMethod (class_ref, id_log_Ljava_lang_String_, new JValue (native_p0));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The two-string overload of log, with its own static method ID.
		/// </summary>
		[Register ("log", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void Log (string p0, string p1)
		{
			if (id_log_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_log_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "log", "(Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JNIEnv.CallStaticVoidMethod (class_ref, id_log_Ljava_lang_String_Ljava_lang_String_,
						new JValue (native_p0), new JValue (native_p1));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// logE mirrors log: it is static, has one-string and two-string overloads, and returns
		/// nothing.
		/// </summary>
		[Register ("logE", "(Ljava/lang/String;)V", "")]
		public static void LogE (string p0)
		{
			if (id_logE_Ljava_lang_String_ == IntPtr.Zero)
				id_logE_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "logE", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JNIEnv.CallStaticVoidMethod (class_ref, id_logE_Ljava_lang_String_, new JValue (native_p0));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		[Register ("logE", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void LogE (string p0, string p1)
		{
			if (id_logE_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_logE_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "logE", "(Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JNIEnv.CallStaticVoidMethod (class_ref, id_logE_Ljava_lang_String_Ljava_lang_String_,
						new JValue (native_p0), new JValue (native_p1));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Calls the static no-argument logStackTrace and passes nothing from managed code.
		/// </summary>
		[Register ("logStackTrace", "()V", "")]
		public static void LogStackTrace ()
		{
			if (id_logStackTrace == IntPtr.Zero)
				id_logStackTrace = JNIEnv.GetStaticMethodID (class_ref, "logStackTrace", "()V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_logStackTrace);
		}

		/// <summary>
		/// Passes the Throwable wrapper's handle through JValue. No local reference is created
		/// here, so there is nothing to delete.
		/// </summary>
		[Register ("logStackTrace", "(Ljava/lang/Throwable;)V", "")]
		public static void LogStackTrace (Java.Lang.Throwable p0)
		{
			if (id_logStackTrace_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_logStackTrace_Ljava_lang_Throwable_ = JNIEnv.GetStaticMethodID (class_ref, "logStackTrace", "(Ljava/lang/Throwable;)V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_logStackTrace_Ljava_lang_Throwable_, new JValue (p0));
			// Keeps the Throwable wrapper alive until the static call has used its handle.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Takes no arguments and returns the Java int result.
		/// </summary>
		[Register ("obtemInformacoesPinPad", "()I", "")]
		public int ObtemInformacoesPinPad ()
		{
			if (id_obtemInformacoesPinPad == IntPtr.Zero)
				id_obtemInformacoesPinPad = JNIEnv.GetMethodID (class_ref, "obtemInformacoesPinPad", "()I");
			return JNIEnv.CallIntMethod (Handle, id_obtemInformacoesPinPad);
		}

		/// <summary>
		/// Sends two strings and returns the Java int result unchanged.
		/// </summary>
		[Register ("obtemQuantidadeTransacoesPendentes", "(Ljava/lang/String;Ljava/lang/String;)I", "")]
		public int ObtemQuantidadeTransacoesPendentes (string p0, string p1)
		{
			if (id_obtemQuantidadeTransacoesPendentes_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_obtemQuantidadeTransacoesPendentes_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "obtemQuantidadeTransacoesPendentes", "(Ljava/lang/String;Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				return JNIEnv.CallIntMethod (Handle, id_obtemQuantidadeTransacoesPendentes_Ljava_lang_String_Ljava_lang_String_,
						new JValue (native_p0), new JValue (native_p1));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Passes the short directly as a JNI short, so no cleanup is needed.
		/// </summary>
		[Register ("obtemRetornoExecutaEnviaRecebeSiTefDireto", "(S)I", "")]
		public int ObtemRetornoExecutaEnviaRecebeSiTefDireto (short p0)
		{
			if (id_obtemRetornoExecutaEnviaRecebeSiTefDireto_S == IntPtr.Zero)
				id_obtemRetornoExecutaEnviaRecebeSiTefDireto_S = JNIEnv.GetMethodID (class_ref, "obtemRetornoExecutaEnviaRecebeSiTefDireto", "(S)I");
			return JNIEnv.CallIntMethod (Handle, id_obtemRetornoExecutaEnviaRecebeSiTefDireto_S, new JValue (p0));
		}

		/// <summary>
		/// Returns an int. The string version values come from the Versao and Version properties
		/// instead.
		/// </summary>
		[Register ("obtemVersao", "()I", "")]
		public int ObtemVersao ()
		{
			if (id_obtemVersao == IntPtr.Zero)
				id_obtemVersao = JNIEnv.GetMethodID (class_ref, "obtemVersao", "()I");
			return JNIEnv.CallIntMethod (Handle, id_obtemVersao);
		}

		/// <summary>
		/// PinpadConecta and PinpadDesconecta each return the Java int result unchanged.
		/// </summary>
		[Register ("pinpadConecta", "()I", "")]
		public int PinpadConecta ()
		{
			if (id_pinpadConecta == IntPtr.Zero)
				id_pinpadConecta = JNIEnv.GetMethodID (class_ref, "pinpadConecta", "()I");
			return JNIEnv.CallIntMethod (Handle, id_pinpadConecta);
		}

		[Register ("pinpadDesconecta", "()I", "")]
		public int PinpadDesconecta ()
		{
			if (id_pinpadDesconecta == IntPtr.Zero)
				id_pinpadDesconecta = JNIEnv.GetMethodID (class_ref, "pinpadDesconecta", "()I");
			return JNIEnv.CallIntMethod (Handle, id_pinpadDesconecta);
		}

		/// <summary>
		/// Hands this Java object a reference to the given Activity. GC.KeepAlive holds the managed
		/// wrapper only for the length of the call, not for however long the Java side keeps the
		/// reference.
		/// </summary>
		[Register ("setActivity", "(Landroid/app/Activity;)V", "")]
		public void SetActivity (global::Android.App.Activity p0)
		{
			if (id_setActivity_Landroid_app_Activity_ == IntPtr.Zero)
				id_setActivity_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "setActivity", "(Landroid/app/Activity;)V");
			JNIEnv.CallVoidMethod (Handle, id_setActivity_Landroid_app_Activity_, new JValue (p0));
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Passes the int straight to the Java setter. Nothing is returned.
		/// </summary>
		[Register ("setContinuaNavegacao", "(I)V", "")]
		public void SetContinuaNavegacao (int p0)
		{
			if (id_setContinuaNavegacao_I == IntPtr.Zero)
				id_setContinuaNavegacao_I = JNIEnv.GetMethodID (class_ref, "setContinuaNavegacao", "(I)V");
			JNIEnv.CallVoidMethod (Handle, id_setContinuaNavegacao_I, new JValue (p0));
		}

		/// <summary>
		/// Instance setter whose value IsDebugOn reads back on this object. Compare SetDebugStatic,
		/// which calls a static Java method instead.
		/// </summary>
		[Register ("setDebug", "(Z)V", "")]
		public void SetDebug (bool p0)
		{
			if (id_setDebug_Z == IntPtr.Zero)
				id_setDebug_Z = JNIEnv.GetMethodID (class_ref, "setDebug", "(Z)V");
			JNIEnv.CallVoidMethod (Handle, id_setDebug_Z, new JValue (p0));
		}

		/// <summary>
		/// Static counterpart of SetDebug, called on class_ref with no instance.
		/// </summary>
		[Register ("setDebugStatic", "(Z)V", "")]
		public static void SetDebugStatic (bool p0)
		{
			if (id_setDebugStatic_Z == IntPtr.Zero)
				id_setDebugStatic_Z = JNIEnv.GetStaticMethodID (class_ref, "setDebugStatic", "(Z)V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_setDebugStatic_Z, new JValue (p0));
		}

		/// <summary>
		/// Registers an Android Handler with this Java object. As with SetActivity, the managed
		/// wrapper is kept alive only until the call returns.
		/// </summary>
		[Register ("setMessageHandler", "(Landroid/os/Handler;)V", "")]
		public void SetMessageHandler (global::Android.OS.Handler p0)
		{
			if (id_setMessageHandler_Landroid_os_Handler_ == IntPtr.Zero)
				id_setMessageHandler_Landroid_os_Handler_ = JNIEnv.GetMethodID (class_ref, "setMessageHandler", "(Landroid/os/Handler;)V");
			JNIEnv.CallVoidMethod (Handle, id_setMessageHandler_Landroid_os_Handler_, new JValue (p0));
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Static. It returns the Java string result copied into .NET, with the local reference
		/// released.
		/// </summary>
		[Register ("stackTrace", "()Ljava/lang/String;", "")]
		public static string StackTrace ()
		{
			if (id_stackTrace == IntPtr.Zero)
				id_stackTrace = JNIEnv.GetStaticMethodID (class_ref, "stackTrace", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_stackTrace), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Passes the Throwable's handle and copies the returned Java string. The result is held in
		/// __ret so that KeepAlive runs after the call but before returning.
		/// </summary>
		[Register ("stackTrace", "(Ljava/lang/Throwable;)Ljava/lang/String;", "")]
		public static string StackTrace (Java.Lang.Throwable p0)
		{
			if (id_stackTrace_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_stackTrace_Ljava_lang_Throwable_ = JNIEnv.GetStaticMethodID (class_ref, "stackTrace", "(Ljava/lang/Throwable;)Ljava/lang/String;");
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_stackTrace_Ljava_lang_Throwable_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Sends one string and returns the Java int result.
		/// </summary>
		[Register ("validaCampoCodigoEmBarras", "(Ljava/lang/String;)I", "")]
		public int ValidaCampoCodigoEmBarras (string p0)
		{
			if (id_validaCampoCodigoEmBarras_Ljava_lang_String_ == IntPtr.Zero)
				id_validaCampoCodigoEmBarras_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "validaCampoCodigoEmBarras", "(Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				return JNIEnv.CallIntMethod (Handle, id_validaCampoCodigoEmBarras_Ljava_lang_String_, new JValue (native_p0));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Takes no arguments and returns the Java int result unchanged.
		/// </summary>
		[Register ("verificaPresencaPinPad", "()I", "")]
		public int VerificaPresencaPinPad ()
		{
			if (id_verificaPresencaPinPad == IntPtr.Zero)
				id_verificaPresencaPinPad = JNIEnv.GetMethodID (class_ref, "verificaPresencaPinPad", "()I");
			return JNIEnv.CallIntMethod (Handle, id_verificaPresencaPinPad);
		}
	}
}

/*
 * Declares static entry points into one native library so managed code can call it directly. Each
 * call crosses into unmanaged code and returns an int. Data comes back through ref parameters,
 * VBByRefStr strings or StringBuilder buffers that the native side fills. The class holds no state
 * of its own. Strings are marshalled as ANSI, the DllImport default when no CharSet is set.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Automacao.Dual.Daruma.Drivers
{
	/// <summary>
	/// Has no instance members, so it is only ever used through its static methods; the loader
	/// binds each entry point on its first call, not when the class loads.
	/// </summary>
	internal class DarumaFramework
	{
		/// <summary>
		/// The library path is written out in every attribute, so relocating the DLL means changing
		/// each one of them.
		/// </summary>
		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int eBuscarPortaVelocidade_DUAL_DarumaFramework();

		/// <summary>
		/// With VBByRefStr the native side writes into a buffer sized from the string passed in, so
		/// callers must pass a string already long enough for the reply, for example one padded
		/// with spaces.
		/// </summary>
		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int rConsultaStatusImpressora_DUAL_DarumaFramework(string pszIndice, string pszTipoRetorno, [MarshalAs(UnmanagedType.VBByRefStr)] ref string pszRetornar);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int rStatusGuilhotina_DUAL_DarumaFramework();

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int rStatusDocumento_DUAL_DarumaFramework();

		/// <summary>
		/// The ref int is written back by the native call, so its value is meaningful only after
		/// the call returns.
		/// </summary>
		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int rStatusGaveta_DUAL_DarumaFramework(ref int pszGavetaStatus);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int rStatusImpressora_DUAL_DarumaFramework();

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int eVerificarVersaoDLL_Daruma([MarshalAs(UnmanagedType.VBByRefStr)] ref string versaoDLL);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regRetornaValorChave_DarumaFramework(string pszProduto, string pszChave, [MarshalAs(UnmanagedType.VBByRefStr)] ref string pszValor);

		/// <summary>
		/// Both counters come back by reference in one call, so a caller gets error and warning
		/// values from the same query.
		/// </summary>
		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int rStatusUltimoCmdInt_ECF_Daruma(ref int NumErro, ref int NumAviso);

		/// <summary>
		/// The native code writes into the StringBuilder's buffer, so its capacity must be set
		/// large enough before the call or the text may be cut short.
		/// </summary>
		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int eInterpretarErro_ECF_Daruma(int iErro, StringBuilder pszDescErro);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int eInterpretarAviso_ECF_Daruma(int iAviso, StringBuilder pszDescAviso);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int eInterpretarRetorno_ECF_Daruma(int iRetorno, StringBuilder pszDescRet);

		/// <summary>
		/// Overloaded with the by-value declaration further down; C# binds here only when the call
		/// site passes the argument with ref.
		/// </summary>
		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regModoGaveta_DUAL_DarumaFramework([MarshalAs(UnmanagedType.VBByRefStr)] ref string pszValor);

		/// <summary>
		/// Settings of this kind take every value as a string, numbers included, so callers convert
		/// them before calling.
		/// </summary>
		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regAguardarProcesso_DUAL_DarumaFramework(string pszParametro);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regCodePageAutomatico_DUAL_DarumaFramework(string Habilita);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regEnterFinal_DUAL_DarumaFramework(string EnterFinal);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regLinhasGuilhotina_DUAL_DarumaFramework(string Habilita);

		/// <summary>
		/// By-value overload of the same export; the string is copied in and no change made by the
		/// native side reaches the caller.
		/// </summary>
		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regModoGaveta_DUAL_DarumaFramework(string Gaveta);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regPortaComunicacao_DUAL_DarumaFramework(string Porta);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regTabulacao_DUAL_DarumaFramework(string Tabulacao);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regTermica_DUAL_DarumaFramework(string Termica);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regVelocidade_DUAL_DarumaFramework(string Velocidade);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regZeroCortado_DUAL_DarumaFramework(string Habilita);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int regAlterarValor_Daruma(string pszChave, string pszValor);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int eDefinirProduto(string pszProduto);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int eGerarQrCodeArquivo_DUAL_DarumaFramework(string Path, string Dados);

		/// <summary>
		/// The text and the int are passed separately; nothing here ties the int to the text's
		/// length, so callers must supply both.
		/// </summary>
		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int iImprimirTexto_DUAL_DarumaFramework(string Texto, int Tam);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int iImprimirArquivo_DUAL_DarumaFramework(string Path);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int iEnviarBMP_DUAL_DarumaFramework(string pszArqOrigem);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int iAcionarGaveta_DUAL_DarumaFramework();

		/// <summary>
		/// The timeout is passed as a string like the other arguments, not as an int.
		/// </summary>
		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int iAutenticarDocumento_DUAL_DarumaFramework(string pszString, string pszLocal, string pszTimeOut);

		[DllImport("\\Drivers\\Dual\\Daruma\\DarumaFrameWork.dll")]
		public static extern int iConfigurarGuilhotina_DUAL_DarumaFramework(string iHabilitar, string iQtdeLinha);
	}
}

/*
 * Declares the native entry points of BemaFI32.dll for use inside this assembly, one static extern
 * method per library function. Every call returns the library's int status and blocks the calling
 * thread until the library answers. Inputs go as strings. Outputs come back as ref strings
 * pre-sized by the caller, StringBuilders sized by Capacity, or ref/out ints. The library loads on
 * the first call of any member and stays loaded for the process, so its directory must be set
 * before that first call.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.ECF.Bematech
{
    /// <summary>
    /// Calls of the Bematech fiscal printer library (BemaFI32.dll), looked up in the current
    /// directory that ECF.EstruturaPastas sets (Drivers\ECF\Bematech). ref string parameters
    /// must hold a buffer the library can fill.
    /// </summary>
    internal static class BemaFi
    {
        /// <summary>
        /// No CharSet is given, so strings are marshaled as ANSI text in the system code page, and
        /// characters outside that page reach the library as substitutes. No EntryPoint is given
        /// either, so the method name is used as the export name.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_AbreComprovanteNaoFiscalVinculado(string p0, string p1, string p2);
        /// <summary>
        /// All six parameters are strings, so the compiler cannot catch two arguments passed in the
        /// wrong order; the order is the one the library expects.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_AbreComprovanteNaoFiscalVinculadoMFD(string p0, string p1, string p2, string p3, string p4, string p5);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_AbreCupom(string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_AbreCupomMFD(string p0, string p1, string p2);
        /// <summary>
        /// Takes no port argument, so the port it opens is decided inside the library, not by this
        /// call.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_AbrePortaSerial();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_AbreRecebimentoNaoFiscalMFD(string p0, string p1, string p2);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_AbreRelatorioGerencialMFD(string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_AcionaGaveta();
        /// <summary>
        /// p0 takes the eGuilhotinaCortar values cast to int: 0 for CorteParcial, 1 for CorteTotal.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_AcionaGuilhotinaMFD(int p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_AcrescimoDescontoItemMFD(string p0, string p1, string p2, string p3);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_AcrescimoItemNaoFiscalMFD(string p0, string p1, string p2, string p3);
        /// <summary>
        /// With ref string the marshaler copies the string into a native buffer of the same length,
        /// then builds a new string from that buffer on return, up to the first null character.
        /// Anything the library writes past the passed length overruns that buffer.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_CNPJMFD(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_CancelaAcrescimoDescontoItemMFD(string p0, string p1);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_CancelaAcrescimoNaoFiscalMFD(string p0, string p1);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_CancelaCupom();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_CancelaItemGenerico(string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_CancelaItemNaoFiscalMFD(string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_CancelaRecebimentoNaoFiscalMFD(string p0, string p1, string p2);
        /// <summary>
        /// A StringBuilder is passed as a buffer of its Capacity and read back up to the first
        /// null, so create it with enough room, as in new StringBuilder(256). A plain new
        /// StringBuilder() offers only 16 characters.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_ContadorComprovantesCreditoMFD(StringBuilder p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_ContadorCupomFiscalMFD(StringBuilder p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_ContadorFitaDetalheMFD(StringBuilder p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_ContadorOperacoesNaoFiscaisCanceladasMFD(StringBuilder p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_ContadorRelatoriosGerenciaisMFD(StringBuilder p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_ContadoresTotalizadoresNaoFiscaisMFD(StringBuilder p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_CupomAdicionalMFD();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_DadosUltimaReducaoMFD(StringBuilder p0);
        /// <summary>
        /// Both outputs need their own buffer string, each pre-sized for its answer.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_DataHoraImpressora(ref string p0, ref string p1);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_DataHoraReducao(ref string p0, ref string p1);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_DataMovimento(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_DataMovimentoUltimaReducaoMFD(ref string p0);
        /// <summary>
        /// Nothing comes back through these parameters, since none is ref, out or StringBuilder;
        /// only the int status reports the outcome.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_DownloadMFD(string p0, string p1, string p2, string p3, string p4);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_EfetuaFormaPagamento(string p0, string p1);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_EfetuaFormaPagamentoDescricaoForma(string p0, string p1, string p2);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_EfetuaRecebimentoNaoFiscalMFD(string p0, string p1);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_EstornoNaoFiscalVinculadoMFD(string p0, string p1, string p2);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_EstornoNaoFiscalVinculadoPosteriorMFD(string p0, string p1, string p2, string p3, string p4, string p5, string p6);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_FechaComprovanteNaoFiscalVinculado();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_FechaRecebimentoNaoFiscalMFD(string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_FechaRelatorioGerencial();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_GeraRegistrosCAT52MFD(string p0, string p1);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_GrandeTotal(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_HabilitaDesabilitaRetornoEstendidoMFD(string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_ImprimeConfiguracoesImpressora();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_IniciaFechamentoCupomMFD(string p0, string p1, string p2, string p3);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_IniciaFechamentoRecebimentoNaoFiscalMFD(string p0, string p1, string p2, string p3);
        /// <summary>
        /// Two output buffers are filled in one call, and each StringBuilder needs its Capacity set
        /// beforehand.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_InicioFimCOOsMFD(StringBuilder p0, StringBuilder p1);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_InicioFimGTsMFD(StringBuilder p0, StringBuilder p1);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_InscricaoEstadualMFD(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_InscricaoMunicipalMFD(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_LeituraMemoriaFiscalDataMFD(string p0, string p1, string p2);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_LeituraMemoriaFiscalReducaoMFD(string p0, string p1, string p2);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_LeituraX();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_NumeroCaixa(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_NumeroCupom(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_NumeroCuponsCancelados(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_NumeroLoja(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_NumeroOperacoesNaoFiscais(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_NumeroReducoes(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_NumeroSerie(ref string p0);
        /// <summary>
        /// NumeroSerieMFD uses a StringBuilder while NumeroSerie uses a ref string, so the two
        /// follow different buffer rules despite similar names.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_NumeroSerieMFD(StringBuilder p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_PercentualLivreMFD(StringBuilder p0);
        /// <summary>
        /// Both arguments are strings, so any format they need is checked only by the library and
        /// reported through the return value.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_ReducaoZ(string p0, string p1);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_ReducoesRestantesMFD(StringBuilder p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_RelatorioTipo60Mestre();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_RetornoAliquotas(ref string p0);
        /// <summary>
        /// ref int passes a pointer to each variable, so whatever the library writes there is
        /// visible to the caller after the call. C# requires a local to be assigned before it is
        /// passed by ref, and each argument must be a variable, not a constant.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_RetornoImpressora(ref int p0, ref int p1, ref int p2);
        /// <summary>
        /// Follows the same pointer pattern as RetornoImpressora, with a fourth int.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_RetornoImpressoraMFD(ref int p0, ref int p1, ref int p2, ref int p3);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_Sangria(string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_SegundaViaNaoFiscalVinculadoMFD();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_StatusEstendidoMFD(ref int p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_SubTotal(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_SubTotalizaCupomMFD();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_SubTotalizaRecebimentoMFD();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_Suprimento(string p0, string p1);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_TerminaFechamentoCupom(string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_TotalizaCupomMFD();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_TotalizaRecebimentoMFD();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_UltimoItemVendido(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_UsaComprovanteNaoFiscalVinculado(string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_UsaRelatorioGerencialMFD(string p0);
        /// <summary>
        /// Nine positional strings, the longest list here. Every argument is a string, so a swapped
        /// pair compiles and is caught, if at all, only by the library.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VendeItemDepartamento(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VerificaAliquotasIss(ref string p0);
        /// <summary>
        /// out lets the caller pass a variable without assigning it first; after the call the
        /// compiler treats it as assigned, whatever the library wrote.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VerificaEstadoGaveta(out int p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VerificaEstadoImpressora(ref int p0, ref int p1, ref int p2);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VerificaFormasPagamento(ref string p0);
        /// <summary>
        /// No output parameters: the int return alone carries the answer.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VerificaImpressoraLigada();
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VerificaModoOperacao(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VerificaRelatorioGerencialMFD(StringBuilder p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VerificaTotalizadoresNaoFiscais(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VerificaTotalizadoresParciaisMFD(StringBuilder p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VerificaTruncamento(ref string p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VerificaZPendente(ref string p0);
        /// <summary>
        /// Unlike VersaoFirmware, this uses a StringBuilder, so its buffer size comes from Capacity
        /// rather than from a pre-filled string.
        /// </summary>
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VersaoDll(StringBuilder p0);
        [DllImport("BemaFI32.dll")]
        public static extern int Bematech_FI_VersaoFirmware(ref string p0);
    }
}

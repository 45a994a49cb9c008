namespace Draberix.Automacao.ECF.Structs
{
    /// <summary>
    /// ECF settings as ElginEcf keeps them: ICFGECF plus the rounding rule under the name IatMode.
    /// </summary>
    public interface IEcfConfig : ICFGECF
    {
        IatMode IatMode { get; set; }
    }
}

namespace Draberix.Automacao.ECF
{
    /// <summary>Same values as IAT_IF.</summary>
    public enum IatMode
    {
        Arredondamento = 0,
        Truncamento = 1
    }
}

namespace Draberix.Automacao.ECF.Elgin
{
    using Draberix.Automacao.ECF.Structs;

    public partial class ElginEcf
    {
        ICFGECF IECF.Configuracao
        {
            get { return Configuracao; }
            set { Configuracao = value as IEcfConfig; }
        }
    }
}

namespace Draberix.Automacao.ECF.Elgin
{
    // Code names ElginEcf uses; the numbers are those of the RetornoIF message table or of the
    // IECF.RetornaStatus requests.

    internal static class CodigoMensagemIF
    {
        public const int HouveFalhaNaExecucaoDoComando = 0;
        public const int ExcecaoNaoEsperada = 2;
        public const int CupomNaoIniciado = 122;
        public const int MovimentoCupomNaoIniciado = 122;
        public const int SemComprovanteNaoFiscal = 123;
        public const int TotalZerado = 142;
        public const int TotalizarCupomNaoFiscal = 154;
        public const int AcrescimoOuDescontoEhMaiorOuIgualAoTotalDocumento = 157;
        public const int FormaPagamentoNaoIniciada = 159;
        public const int UltimoComprovantePDVNaoEECFECF = 165;
        public const int ImpressoraNaoPossuiPapelEstacaoDeRelatorioGerencial = 262;
        public const int ImpressoraNaoPossuiPapelNaEstacaoDeComprovanteNaoFiscalNaoVinculado = 262;
        public const int ImpressoraNaoPossuiPapelNaEstacaoDeComprovanteNaoFiscalVinculado = 262;
        public const int ImpressoraNaoPossuiPapelNasEstacoesDeRelatorioEComprovanteNaoFiscalNaoVinculado = 262;
        public const int DataIncialMaiorQueFINAL = 321;
        public const int AcrescimoOuDescontoNaoInformado = 369;
        public const int ArquivoNaoGerado = 466;
        public const int NaoEhPossivelConsultarDocCupomNaoFiscal = 568;
        public const int SegundaViaCupomNaoFiscal = 597;
    }

    internal enum EnumeradorMensagensRetorno { Falha = 0, Sucesso = 1, Exception = 2 }

    internal static class RetornoEnum
    {
        public const int Erro = 0;
        public const int Sucesso = 1;
        public const int ECF_UnidadeTamanhoInvalido = 221;
        public const int ECF_CodigoTamanhoInvalido = 579;
        public const int ECF_DescricaoTamanhoInvalido = 580;
    }

    /// <summary>IECF.RetornaStatus requests.</summary>
    internal enum ComandoECF { RetornarStatus = 27 }
}

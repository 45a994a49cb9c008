/*
 * Names the numbers the Daruma driver compares against: RetornoIF message codes, RetornaStatus and
 * RetornaInformacaoDaruma request codes, and DarumaFrameWork.dll return values. Most are public
 * const int, which other assemblies compile in as literals, so a changed number reaches them only
 * after they are rebuilt. The enums nested in ErrosEPSON, and INFORMACAO, are typed and need a
 * cast before being compared with an int.
 */
namespace Draberix.Automacao.ECF.Daruma
{
    // Code names DRFRECF uses; the numbers are those of the RetornoIF message table, or of the
    // RetornaStatus and RetornaInformacaoDaruma requests of this driver.

    public static class MensagensIF
    {
        public static class Mensagem
        {
            /// <summary>
            /// OPERACAO_FALHA and ERRO_GENERICO are both 0, so a result of 0 cannot tell the two
            /// apart.
            /// </summary>
            public const int OPERACAO_FALHA = 0;
            public const int ERRO_GENERICO = 0;
            public const int OPERACAO_SUCESSO = 1;
            public const int EXCESSAO = 2;
            public const int PARAMETRO_INVALIDO = 3;
            public const int TNO_APPS_NAO_ENCONTRADO = 14;
            public const int FORMAPGTO_NAO_ENCONTRADA = 13;
            public const int UNIDADE_OBRIGATORIA = 221;
            public const int TRATAR = 250;
            public const int PORCENTAGEM_INVALIDA = 257;
            public const int CONEXAO_FALHA = 258;
            public const int STATUS_INDISPONIVEL = 277;
            public const int MFD_INEXISENTE = 291;
            public const int VALOR_INVALIDO = 319;
            /// <summary>
            /// DIRETORIO_ARQUIVOS_INVALIDO and CHANGE_DISK share 323, so the two names denote one
            /// code.
            /// </summary>
            public const int DIRETORIO_ARQUIVOS_INVALIDO = 323;
            public const int CHANGE_DISK = 323;
            public const int FORMAPGTO_INVALIDA = 342;
            public const int ACBR_NFP_NAO_LEBIN = 453;
            public const int ACBR_NFP_NAO_WGET = 455;
            public const int ALIQUOTA_NAO_ENCONTRADA = 527;
            public const int COD_ITEM_INVALIDO = 579;
            public const int DESC_ITEM_INVALIDA = 580;
        }
    }

    public static class ErrosEPSON
    {
        public enum MensagemRetornoIF
        {
            SUCESSO = 1,
            ALIQUOTA_INEXISTENTE = 4,
            ECF_TIPO_PAGAMENTO_INEXISTENTE = 13,
            ECF_FALTA_PAPEL = 112,
            ECF_NAO_EM_CUPOM_FISCAL = 122,
            FORMAS_PAGTO_NAO_CADASTRADAS = 158,
            ERRO_GRAVE_FALHA_DESCONHECIDA = 229,
            ERRO_ACESSO_ECF = 258,
            ECF_ESPERANDO_FORMA_PGTO = 270,
            ECF_CAIXA_FECHADO = 303,
            ECF_REL_GERENCIANL_NAO_CONFIGURADO_CONSULTAR_RESPONSAVEL = 325,
            INICIADO_CUPOM_FISCAL_SEM_ITENS = 565
        }

        /// <summary>RetornaStatus requests.</summary>
        public enum StatusDaruma
        {
            StatusMFAdicional = 2,
            StatusCaixaAberto = 10,
            StatusPapelDoCupomFiscal = 13,
            StatusCupomFiscal = 22
        }

        /// <summary>DarumaFrameWork.dll return values.</summary>
        public enum RetornoDaruma
        {
            /// <summary>
            /// The only negative value in these tables. DLL returns are on their own scale, not
            /// RetornoIF message numbers, so FimPapel does not match ECF_FALTA_PAPEL (112).
            /// </summary>
            FimPapel = -6
        }

        /// <summary>RetornaInformacaoDaruma indexes: 27 is the COO at which the day's operation started (second counter of index 21).</summary>
        public enum MemoriaTrabalhoDaruma
        {
            pfCooReinicioOperacaoAtualFd = 27
        }
    }

    public static class FrameworkMensagemEnum
    {
        /// <summary>
        /// FALHA and SUCESSO repeat the 0 and 1 of Mensagem.OPERACAO_FALHA and
        /// Mensagem.OPERACAO_SUCESSO, and COMANDO_RETORNO_OK is another name for 1.
        /// </summary>
        public const int FALHA = 0;
        public const int SUCESSO = 1;
        public const int COMANDO_RETORNO_OK = 1;
        public const int ECF_DADOS_INVALIDOS = 231;
        public const int ECF_DLL_DARUMA_INEXISTENTE = 247;
    }

    public enum INFORMACAO
    {
        /// <summary>
        /// 247 and 263 are the same numbers as FrameworkMensagemEnum.ECF_DLL_DARUMA_INEXISTENTE and
        /// the Bematech DllFabricanteNaoEncontrada and DllFabricanteOk codes.
        /// </summary>
        RetornarInformacao_DLLNaoInstalada = 247,
        RetornarInformacao_DLLInstalada = 263
    }

    public static class DarumaFrameworkMetodos
    {
        /// <summary>RetornaStatus request for an open credit/debit voucher.</summary>
        public const int CCD = 23;
        /// <summary>RetornaStatus request for the MFD (read before uploading it).</summary>
        public const int UploadMFD = 2;
    }

    public static class Constantes
    {
        public const string DARUMA = "Daruma";
    }
}

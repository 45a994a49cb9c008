namespace Draberix.Automacao.ECF
{
    /// <summary>
    /// Code names the drivers use for the RetornoIF message table and the IECF.RetornaStatus
    /// requests (the numbers SIMUECF.RetornaStatus answers).
    /// </summary>
    public partial class ECF
    {
        public enum CODIGOS_RETORNO
        {
            RETORNO_NAO_PROCESSADO = -1,
            RETORNO_SUCESSO_COMANDO = 1,
            RETORNO_ERRO_EX = 2,
            RETORNO_ERRO_DESCONHECIDO = 620
        }

        public enum CODIGOS_STATUS
        {
            STATUS_MFD_PRESENTE = 1,
            STATUS_MF_ADICIONAL_PRESENTE = 2,
            STATUS_MF_ADICIONAL_DISPONIVEL = 4,
            STATUS_AUTENTICACAO_ACUMULADA = 7,
            STATUS_DIA_FISCAL = 10,
            STATUS_REDUCAO_Z = 11,
            STATUS_IMPRSSORA_PAPEL_PRESENTE = 13,
            STATUS_GAVETA_GUICHE_ABERTA = 14,
            STATUS_IMPRESSORA_LIGADA = 19,
            STATUS_ERRO = 20,
            STATUS_CUPOM_FISCAL_ABERTO = 22,
            STATUS_CUPOM_NAO_FISCAL_VINCULADO_ABERTO = 23,
            STATUS_DLL_FABRICANTE = 24,
            STATUS_MODO_FISCAL = 25,
            STATUS_IMPRESSORA_ONLINE = 26,
            STATUS_IMPRESSORA_LEITURA_OCUPADA = 27,
            STATUS_IMPRESSORA_LEITURA_OCUPADA_IMP_DOCUMENTO = 28,
            STATUS_IMPRESSORA_INICIO_LEITURA = 29,
            STATUS_IMPRESSORA_INICIO_IMPRESSAO_DOCUMENTO = 30,
            STATUS_IMPRESSORA_INICIALIZADA = 31,
            STATUS_IMPRESSORA_INICIO_LEITURA_X = 32,
            STATUS_IMPRESSORA_DOCUMENTO_ABERTO = 33,
            STATUS_IMPRESSORA_FAZENDO_LEITURA_X = 35,
            STATUS_REDUCAO_Z_AUTOMATICA = 36
        }

        public enum CODIGO_RETORNO_ECF
        {
            /// <summary>"Verificação da Leitura interna do ECF OK."</summary>
            CODIGO_IMPRESSORA_LIVRE = 283,
            /// <summary>"Código de status não catalogado."</summary>
            CODIGO_STATUS_INVALIDO = 277
        }

        public enum CODIGO_RETORNODARUMA
        {
            /// <summary>What the Daruma driver reports for the library's return -6.</summary>
            COD_DUMP_SEM_ESPACO_FAT = 258
        }
    }
}

/*
 * Gives names to the numbers exchanged through IECF.RetornaStatus: StatusECF holds the request
 * codes and Retorno holds the answer codes. Names pair up across the two. For example, the request
 * stsECF_Permitido_Realizar_Leitura_X (29) pairs with the answer
 * ematECF_Permitido_Realizar_Leitura_X (285), and stsECF_Status_Gaveta (14) pairs with 306 or 307.
 */
namespace Draberix.Automacao.ECF
{
    /// <summary>
    /// IECF.RetornaStatus requests by name (the numbers the drivers' and SIMUECF's RetornaStatus answer).
    /// </summary>
    public static class StatusECF
    {
        /// <summary>
        /// These are public const fields, so assemblies that use them compile the number in;
        /// changing a value means those assemblies must be rebuilt too.
        /// </summary>
        public const int stsECF_Data_Hora_Marco_ECF = 11;
        public const int stsECF_Com_Papel_Para_Impressao = 13;
        public const int stsECF_Status_Gaveta = 14;
        public const int stsECF_Verifica_Cupom_Aberto = 22;
        public const int stsECF_Verifica_Cupom_Cnf_Aberto = 23;
        public const int stsECF_Permitido_Realizar_Leituras_da_MF = 27;
        public const int stsECF_Permitido_Realizar_Leituras_em_Documento_Fiscal = 28;
        public const int stsECF_Permitido_Realizar_Leitura_X = 29;
        public const int stsECF_Permitido_Imprimir_Documento_Fiscal = 30;
        public const int stsECF_Permitido_Emissao_Reducao_Z = 36;
    }

    /// <summary>
    /// Answers of IECF.RetornaStatus by name (codes of the RetornoIF message table).
    /// </summary>
    public static class Retorno
    {
        /// <summary>
        /// Answers start at 54 while requests stay between 11 and 36, so a request code handed back
        /// by mistake never matches an answer name here.
        /// </summary>
        public const int ematECF_Comando_inválido_ou_não_suportado_pelo_modelo = 54;
        public const int ematECF_Cupom_fiscal_nao_fiscal_ou_CCD_CONF_aberto = 119;
        public const int ematECF_Nao_possui_cupom_Fiscal_nao_fiscal_ou_Not_Faiscal_Home_aberto = 122;
        public const int ematECF_Menor_que_5_Linhas_para_fim_da_fita_de_papel = 251;
        public const int ematECF_Com_Papel_Para_Impressao = 265;
        public const int ematECF_Permitido_Realizar_Leituras_da_MF = 283;
        public const int ematECF_Permitido_Realizar_Leituras_em_Documento_Fiscal = 284;
        public const int ematECF_Permitido_Realizar_Leitura_X = 285;
        public const int ematECF_Permitido_Imprimir_Documento_Fiscal = 286;
        public const int ematECF_Permitido_Emitir_a_Reducao_Z = 302;
        public const int ematECF_Gaveta_fechada = 306;
        public const int ematECF_Error_na_abertura_da_gaveta = 307;
        public const int ematECF_UJDD_Impress_o_Leitura_DD_Mf_rf_Legado = 322;
    }
}

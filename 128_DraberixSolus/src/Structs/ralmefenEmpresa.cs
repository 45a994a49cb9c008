/*
 * Holds a company's registration, address, contact, tax-rate and activity data as auto-properties
 * with no logic of their own.
 */
using System;

namespace Draberix.Solus.Structs
{
    /// <summary>
    /// Company registration data. Since this is a struct, default(ralmefenEmpresa) has every string
    /// null, not empty, and every number and flag zero or false, so readers must allow for null
    /// strings.
    /// </summary>
    public struct ralmefenEmpresa
    {
        public String CODLOJA { get; set; }
        public String NRREGISTRO { get; set; }
        public String RAZAOSOCIAL { get; set; }
        public String FANTASIA { get; set; }
        public String ENDERECO { get; set; }
        public String BAIRRO { get; set; }
        public String CEP { get; set; }
        public String CIDADE { get; set; }
        public String ESTADO { get; set; }
        public String EMAIL { get; set; }
        public String CNPJ { get; set; }
        public String IE { get; set; }
        public String FONE { get; set; }
        public String FAX { get; set; }
        public int PTL { get; set; }
        public String TIPOLOJADIA { get; set; }
        public String KEY_SKV { get; set; }
        /// <summary>
        /// Kept as a string, not a DateTime, so any parsing is left to whoever reads it.
        /// </summary>
        public String DT_SKV { get; set; }
        public String NRCASA { get; set; }
        public String COMPLEMENTO { get; set; }
        public String NOME_CONTATO { get; set; }
        public String WEBSITE { get; set; }
        public String IM { get; set; }
        /// <summary>
        /// REGIME_TRIBUTACAO and LAYOUT_IBPT are plain ints, 0 in a default value; no enum limits
        /// them here.
        /// </summary>
        public int REGIME_TRIBUTACAO { get; set; }
        public String CODIBGE_MUNICIPIO { get; set; }
        public String INSCRICAO_SUFRAMA { get; set; }
        /// <summary>
        /// Two pairs of PIS and COFINS rates, one plain and one for entrada. Nothing here fixes
        /// whether they are fractions or percentages.
        /// </summary>
        public decimal PERCCOFINS { get; set; }
        public decimal PERCPIS { get; set; }
        public decimal PERCCOFINS_ENTRADA { get; set; }
        public decimal PERCPIS_ENTRADA { get; set; }
        public String REGIME_INCIDENCIA { get; set; }
        /// <summary>
        /// Three independent flags; nothing stops all of them from being false or several from
        /// being true at once.
        /// </summary>
        public Boolean ATIVIDADE_COMERCIO { get; set; }
        public Boolean ATIVIDADE_INDUSTRIA { get; set; }
        public Boolean ATIVIDADE_SERVICO { get; set; }
        public int LAYOUT_IBPT { get; set; }
        public String CHAVE_IBPT { get; set; }
    }
}

/*
 * Carries one NFENTRADAITEM row: quantities, prices, per-tax bases, rates and values, plus product
 * and tax classification codes. Most members are plain storage. BASEICMS alone is computed on
 * read, consulting SITTRIBSAIDA and PERCICMSCR each time, so the order in which the three are set
 * does not matter. Clone copies the raw stored base, not the adjusted one.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    /// <summary>
    /// tabela NFENTRADAITEM
    /// </summary>
    public class NFENTRADAITEM : ICloneable
    {
        public int IDENFITENS { get; set; }
        public int IDENF { get; set; }
        public string CODBARRA { get; set; }
        public string DESCRNF { get; set; }
        /// <summary>
        /// ALIQ ICMS NORMAL
        /// </summary>
        public decimal? ALIQICMS { get; set; }
        /// <summary>
        /// BASE ICMS NORMAL. e (caso for CMs st, zerar)
        /// </summary>
        private decimal? _BASEICMS;
        /// <summary>
        /// The getter reduces SITTRIBSAIDA to a two-character code and returns 0 for 10, 60, 70 or
        /// 90 unless PERCICMSCR is above zero. Every other case returns the stored value untouched.
        /// Example: SITTRIBSAIDA "060", PERCICMSCR null and stored 150 give 0; with PERCICMSCR 12
        /// the result is 150.
        /// </summary>
        public decimal? BASEICMS
        {
            get
            {
                if (!String.IsNullOrEmpty(SITTRIBSAIDA))
                {
                    string tmpCst = null;
                    // Two characters are used as they are, and three keep the last two, so "160"
                    // becomes "60". Any other length leaves tmpCst null and falls through to the
                    // stored value.
                    if (SITTRIBSAIDA.Length == 2)
                        tmpCst = SITTRIBSAIDA;
                    else if (SITTRIBSAIDA.Length == 3)
                        tmpCst = SITTRIBSAIDA.Substring(1, 2);
                    if (!String.IsNullOrEmpty(tmpCst))
                    {
                        // The zero returned here replaces even a stored null, so a null base reads
                        // as 0 for these codes.
                        if (tmpCst == "10" || tmpCst == "60" || tmpCst == "70" || tmpCst == "90")//se CST do Icms for 10, 60, 70 ou 90 (sem alíquota de crédito) essa Base é zerada
                            if (PERCICMSCR.HasValue && PERCICMSCR.Value > 0)
                                return _BASEICMS;
                            else
                                return 0;
                        else
                            return _BASEICMS;
                    }
                    else return _BASEICMS;
                }
                else
                {
                    // A null or empty SITTRIBSAIDA skips the check entirely.
                    return _BASEICMS;
                }
            }
            // The setter stores the value unchanged, so a value read and written back under a
            // zeroing code persists as 0.
            set { _BASEICMS = value; }
        }
        /// <summary>
        ///  BASE ICMS DE ST. R$ VALOR DA BASE DE ICMS ST POR ITEM
        /// </summary>
        public decimal? BASESUBS { get; set; }
        /// <summary>
        ///  ALIQUOTA DE ICMS DE CRÉDITO EM % POR ITEM
        /// </summary>
        public decimal? PERCICMSCR { get; set; }
        public decimal? PERCOFINS { get; set; }
        public decimal? PERCPIS { get; set; }
        public decimal? QTDE { get; set; }
        public decimal? PRECOVENDA { get; set; }
        public decimal? QTDETOTAL { get; set; }
        public string UNIDADE { get; set; }
        public decimal? VLRCOFINS { get; set; }
        public decimal? VLRDESC { get; set; }
        public decimal? VLRDESPACES { get; set; }
        public decimal? VLRDESPFIN { get; set; }
        public decimal? VLRFRETE { get; set; }
        /// <summary>
        /// ICMS NORMAL (CMsST É ZERADO)
        /// </summary>
        public decimal? VLRICMS { get; set; }
        public decimal? VLRIPI { get; set; }
        public decimal? VLRPIS { get; set; }
        public decimal? VLRSEGUR { get; set; }
        public decimal? VLRTOTAL { get; set; }
        public decimal? VLRTOTIPI { get; set; }
        public decimal? VLRTOTSUBS { get; set; }
        /// <summary>
        /// CST DO ICMS
        /// </summary>
        public string SITTRIB { get; set; }
        public string CODNCM { get; set; }
        public decimal? BASECOFINS { get; set; }
        public decimal? BASEPIS { get; set; }
        public string COD_NAT_BC_CRED_COFINS { get; set; }
        public string COD_NAT_BC_CRED_PIS { get; set; }
        public string COD_TIPO_CREDITO_COFINS { get; set; }
        public string COD_TIPO_CREDITO_PIS { get; set; }
        public int? CODPROD { get; set; }
        public int? CSTCOFINS { get; set; }
        public int? CSTPIS { get; set; }
        public string EX_IPI { get; set; }
        public int? CODTIPOPRODUTO { get; set; }
        public int? CFOP_ENTRADA { get; set; }
        public decimal? PERCICMSREDUC { get; set; }
        public decimal? BASEPISCRED { get; set; }
        public decimal? VLRPISCRED { get; set; }
        public decimal? BASECOFINSCRED { get; set; }
        public decimal? VLRCOFINSCRED { get; set; }
        public decimal? PERCPISCRED { get; set; }
        public decimal? PERCCOFINSCRED { get; set; }
        public decimal? VL_OPR { get; set; }
        public decimal? VLRTOTDESPACES { get; set; }
        public decimal? VLRTOTDESPFIN { get; set; }
        public decimal? VLRTOTFRETE { get; set; }
        public decimal? VLRTOTSEGUR { get; set; }
        public string TIPOOPERACAO { get; set; }
        public int? CODTRIBSAIDA { get; set; }
        /// <summary>
        /// This is the CST that BASEICMS reads; the SITTRIB property above plays no part in that
        /// check.
        /// </summary>
        public string SITTRIBSAIDA { get; set; }
        public decimal? PERCSUBSNF { get; set; }
        /// <summary>
        /// Unlike its neighbours this is non-nullable, so it defaults to 0 and can never signal
        /// absence.
        /// </summary>
        public decimal VLRTOTFCPST { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            // MemberwiseClone copies the _BASEICMS field directly, so the clone keeps the stored
            // base and its getter re-applies the same rule.
            return this.MemberwiseClone();
        }

        #endregion
    }
}

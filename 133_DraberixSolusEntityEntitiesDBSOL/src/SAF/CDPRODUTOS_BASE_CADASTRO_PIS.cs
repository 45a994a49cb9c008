/*
 * Extends PRODUTO with PIS and COFINS CST codes, revenue-nature strings and nullable percentages.
 * Because the class lists ICloneable again, calls through that interface reach this new Clone,
 * which copies the inherited members as well.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    /// <summary>
    /// Cadastro de produtos
    /// </summary>
    public class CDPRODUTOS_BASE_CADASTRO_PIS : PRODUTO, ICloneable
    {
        public int? CODCSTPIS { get; set; }
        public int? CODCSTCOFINS { get; set; }
        public string NAT_RECEITA_COFINS { get; set; }
        public string NAT_RECEITA_PIS { get; set; }
        public decimal? PERCCOFINS { get; set; }
        public decimal? PERCPIS { get; set; }

        #region ICloneable Members
        public new object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}

using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Classe de VDAPDVITEM como base para o cálculo
    /// </summary>
    public class VDAPDVITEM_BASE : VDAPDVITEM_MAP_ICMS, ICloneable
    {
        public int IDVDAPDVITEM { get; set; }
        public decimal? PRECOVENDA { get; set; }
        public decimal? PERCICMS { get; set; }

        public string UNIDADE { get; set; }

        /// <summary>
        /// Codigo do tipo de item
        /// 0 – Mercadoria para Revenda
        /// 1 – Matéria-prima
        /// 2 – Embalagem
        /// 3 - Produto em Processo
        /// 4 - Produto Acabado
        /// 5 - Subproduto
        /// 6 - Rejeito
        /// 7 – Produto para Uso e Consumo
        /// 8 - Ativo Imobilizado
        /// 9 – Outros
        /// </summary>
        public int? CODTIPOPRODUTO { get; set; }

        /// <summary>
        /// Ex.: 011, 020...
        /// </summary>
        public string CSTICMS { get; set; }
        /// <summary>
        /// Kept as text, while CDPRODUTOS.CODCFOP is int?, so matching the two needs a conversion.
        /// </summary>
        public string CODCFOP { get; set; }

        public decimal? TOTALITEMLIQ { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            // Shallow copy: members inherited from VDAPDVITEM_MAP_ICMS that are reference types
            // stay shared with the original.
            return this.MemberwiseClone();
        }
        #endregion
    }
}

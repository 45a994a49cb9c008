using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    /// <summary>
    /// Cadastro de produtos
    /// </summary>
    public class CDPRODUTOS : ICloneable
    {
        public string CODBARRA { get; set; }
        public DateTime? DTCADAST { get; set; }
        public DateTime? DTALTER { get; set; }
        public string DESCRICAO { get; set; }
        public string DESCRNF { get; set; }
        public string UNIDADE { get; set; }
        public int? CODGRUPO { get; set; }
        public int? CODTRIB { get; set; }
        public decimal? PERCREDUC { get; set; }
        public string OBS { get; set; }
        public string INATIVO { get; set; }
        public int CODPROD { get; set; }
        /// <summary>
        /// 0 – Mercadoria para Revenda
        /// 1 – Matéria-prima
        /// 2 – Embalagem
        /// 3 – Produto em Processo
        /// 4 – Produto Acabado
        /// 5 – Subproduto
        /// 6 – Rejeito
        /// 7 – Produto para Uso e Consumo
        /// 8 – Ativo Imobilizado
        /// 9 – Outros
        /// </summary>
        public int? CODTIPOPRODUTO { get; set; }
        /// <summary>
        /// Integer here but text on CDCFOP and VDAPDVITEM_BASE, so matching needs a conversion.
        /// </summary>
        public int? CODCFOP { get; set; }
        /// <summary>
        /// CODNCM and IDNCM are numeric while NCM below is text; nothing here keeps them
        /// consistent.
        /// </summary>
        public int? CODNCM { get; set; }
        public int? IDNCM { get; set; }
        /// <summary>
        /// A numeric CST drops leading zeros: "01" is stored as 1 and must be padded to two digits
        /// to match fis_cst_pis.cod_cst_pis.
        /// </summary>
        public int? CODCSTPIS { get; set; }
        public int? CODCSTCOFINS { get; set; }
        /// <summary>
        /// De acordo com o Ato cód: 101
        /// </summary>
        public string COD_NAT_BC_CRED_COFINS { get; set; }
        /// <summary>
        /// De acordo com o Ato cód: 101
        /// </summary>
        public string COD_NAT_BC_CRED_PIS { get; set; }
        /// <summary>
        /// De acordo com o Ato cód: 01
        /// </summary>
        public string COD_TIPO_CREDITO_COFINS { get; set; }
        /// <summary>
        /// De acordo com o Ato cód: 01
        /// </summary>
        public string COD_TIPO_CREDITO_PIS { get; set; }
        public string EX_IPI { get; set; }
        /// <summary>
        /// Separate from NAT_REC_COFINS and NAT_REC_PIS further down; nothing in this class keeps
        /// the pairs equal.
        /// </summary>
        public string NAT_RECEITA_COFINS { get; set; }
        public string NAT_RECEITA_PIS { get; set; }
        public decimal? PERCCOFINS { get; set; }
        public decimal? PERCPIS { get; set; }
        public int? CODCFOP_ENTRADA { get; set; }
        public int? CODCSTPIS_ENTRADA { get; set; }
        public int? CODCSTCOFINS_ENTRADA { get; set; }
        public decimal? PERCICMS { get; set; }
        public string NCM { get; set; }
        public decimal? PERCPIS_ENTRADA { get; set; }
        public decimal? PERCCOFINS_ENTRADA { get; set; }
        public string GRUPO { get; set; }
        public string SITTRIB { get; set; }
        public string SITTRIBSN { get; set; }
        public string CODPLANOCONTAS { get; set; }
        public string CODCEST { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            // All members, including those declared below, are values or strings, so the copy is
            // independent.
            return this.MemberwiseClone();
        }
        #endregion

        public string NAT_REC_COFINS { get; set; }
        public string NAT_REC_PIS { get; set; }
        /// <summary>
        /// Text CSTs beside the numeric CODCSTPIS and CODCSTCOFINS; the two forms are not
        /// synchronised here.
        /// </summary>
        public string CST_PIS_ENTRADA { get; set; }
        public string CST_PIS_SAIDA { get; set; }
        public string CST_COFINS_ENTRADA { get; set; }
        public string CST_COFINS_SAIDA { get; set; }
    }
}

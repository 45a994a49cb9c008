/*
 * Carries a product row from a product search: ids, units, grouping, cost and sale prices, Int16
 * behaviour flags and a barcode. Two read-only properties give the sale and promotional prices as
 * display text. Each one rounds the stored price using the value-decimals setting in bsPdv, then
 * formats it with the mask built when the object was created.
 */
using Draberix.Solus.GB;
using PDV.DL;
using System;
using System.Reactive.Linq;
using Draberix.Framework.Core;

namespace PDV.BL
{
    public class CadProdutoPesquisa
    {
        public int IdEmpresa { get; set; }
        public int IdProduto { get; set; }
        public string UndVenda { get; set; }
        public string UndCompra { get; set; }
        public int IdGenero { get; set; }
        public int IdGrupo { get; set; }
        public int IdSubgrupo { get; set; }
        public int IdTipoFechProduto { get; set; }
        public DateTime DataHoraAlteracao { get; set; }
        public DateTime DataHoraInsercao { get; set; }
        public string Descricao { get; set; }
        public string CodFabric { get; set; }
        public Decimal VlrPrecoCusto { get; set; }
        public Decimal VlrPrecoVenda { get; set; }
        public Decimal VlrPrecoVendaWeb { get; set; }
        public Decimal PercComissao { get; set; }
        public Int16 Pesavel { get; set; }
        public Int16 Composicao { get; set; }
        public Int16 Embalagem { get; set; }
        public Int16 Auxiliar { get; set; }
        public Int16 GeraAuxiliar { get; set; }
        public Int16 SeparaUnidade { get; set; }
        public Int16 PegaPeso { get; set; }
        public Int16 InformaFechCego { get; set; }
        public Decimal PercTaxaServico { get; set; }
        public Int16 SolicitaNumSerie { get; set; }
        public Int16 SolicitNumReceita { get; set; }
        public Int16 SolicitaCliente { get; set; }
        public Decimal PercDescontoMax { get; set; }
        public Int16 PermiteFraciona { get; set; }
        public Int16 TributadoIss { get; set; }
        public String CodBarra { get; set; }
        public string VlrPrecoVendaFormatado
        {
            get
            {
                // Passes the price to ConvertType.ToDecimal with SYS_NUM_DEC_VLR and a rounding
                // rule: ToEven when SYS_REGRA_IAT is ABNT, AwayFromZero otherwise. The result is
                // written back into VlrPrecoVenda, so reading this property changes the stored
                // price. At two decimals, 2.345 becomes 2.34 under ToEven and 2.35 under
                // AwayFromZero.
                VlrPrecoVenda = ConvertType.ToDecimal(VlrPrecoVenda, bsPdv.SYS_NUM_DEC_VLR, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.ABNT ? Draberix.Framework.Core.RoundingRule.ToEven : Draberix.Framework.Core.RoundingRule.AwayFromZero);
                string s = VlrPrecoVenda.ToString(mask);
                return s;
            }
        }
        public string VlrPrecoPromoFormatado
        {
            get
            {
                // Uses the same rounding and write-back as the sale price, applied to
                // VlrPrecoPromo.
                VlrPrecoPromo = ConvertType.ToDecimal(VlrPrecoPromo, bsPdv.SYS_NUM_DEC_VLR, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.ABNT ? Draberix.Framework.Core.RoundingRule.ToEven : Draberix.Framework.Core.RoundingRule.AwayFromZero);
                
                string s = VlrPrecoPromo.ToString(mask);

                return s;
            }

        }

        public decimal PercDesconto { get; set; }

        public Decimal VlrPrecoPromo { get; set; }

        public Int16 VendepeloTotal { get; set; }

        /// <summary>
        /// The field initializer builds this once, at construction, so a later change to
        /// SYS_NUM_DEC_VLR does not reach existing objects. With 2 decimals the mask is "#,##0.00",
        /// and 1234.5 prints as 1,234.50 using the current culture's separators. A negative decimal
        /// count makes the String constructor throw.
        /// </summary>
        String mask = "#,##0." + new String('0', bsPdv.SYS_NUM_DEC_VLR);
    }
}

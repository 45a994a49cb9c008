/*
 * Wraps a searched product, exposed through Prod, with the sale-line data a PDV item needs. This
 * covers serial and prescription numbers, the seller, packaging and assembly ids, discounts and
 * surcharges, tax totals, comanda and order links, a cancellation reason and promotion flags. Two
 * computed properties derive net values from the wrapped product's VlrBruto.
 */
using Draberix.Solus.GB;
using System;

namespace PDV.BL
{
    public class Produto
    {
		public MdBuscaProd produto = new MdBuscaProd();
		/// <summary>
		/// Replaces the instance made by the field initializer with another new one, so each
		/// Produto starts with its own MdBuscaProd.
		/// </summary>
		public Produto()
		{
			produto = new MdBuscaProd();
		}
      
		public MdBuscaProd Prod
		{
			get
			{
				return produto;
			}
			set
			{
				produto = value;
			}
		}

        /// <summary>
        /// DtHrEmissao is nullable and starts null, which keeps an unset emission time distinct
        /// from a real DateTime.
        /// </summary>
        public DateTime? DtHrEmissao = null;
        public string NrSerie { get;set;}
        public string NrReceita { get; set; }
        public Boolean Importado { get; set; }
        public int CodVendedor { get;set;}
        public string NomeVendedor { get; set; }
        public int IdEmbalagem { get; set; }
        public int IdEmbalagemPai {get; set; }
        public int IdMontagem { get; set; }
        public bool Inativo { get; set; }
        public Decimal VlrDesconto { get; set; }
        public Decimal PercDesconto { get; set; }
        public Decimal VlrAcrescimo { get; set; }
        public Decimal PercAcrescimo { get; set; }
        public string ObsItemVenda { get; set; }

		public decimal VlrTotalTributos { get; set; }
        public decimal VlrTotalTributosFed { get; set; }
        public decimal VlrTotalTributosEst { get; set; }
        public decimal VlrTotalTributosMun { get; set; }

        public decimal PercTotalTributos { get; set; }

        public decimal VlrDescontoTotal { get; set; }
        public decimal VlrAcrescimoTotal { get; set; }
        public decimal VendePeloTotal { get; set; }

        public long codComanda { get; set; }
        public Int32 codPedido { get; set; }
        public Boolean itemTransferido { get; set; }

        public int idCfItem { get; set; }

        public bool produtoComandaDia { get; set; }

        public bool prodTaxa { get; set; }

        public decimal vlrProdTaxa { get; set; }
        public string justificativa_cancelamento { get; set; }
        public bool cartao_Promocao { get; set; }

        public decimal VlrLiquido
        {
            get
            {
                // Uses the item-level VlrAcrescimo and VlrDesconto, not the *Total fields. A
                // VlrBruto of 10.00 with a surcharge of 1.00 and a discount of 2.00 gives 9.00.
                // Reading this while Prod is null throws NullReferenceException.
                Decimal vlrLiquido = Prod.VlrBruto + VlrAcrescimo - VlrDesconto;
                return vlrLiquido;
            }
        }

        public decimal VlrLiquidoTotal
        {
            get
            {
                // Uses the same formula with VlrDescontoTotal and VlrAcrescimoTotal, so it differs
                // from VlrLiquido whenever the two sets of amounts differ. For example, 10.00 -
                // 2.50 + 0.50 gives 8.00.
                Decimal vlrLiquido = Prod.VlrBruto - VlrDescontoTotal + VlrAcrescimoTotal;
                return vlrLiquido;
            }
        }

		public int idPdvVendaCfItem { get; set; }
	}
}

/*
 * One item line of a sale, holding its per-item and total discount and surcharge amounts and
 * percentages, the salesperson and a cancellation marker.
 */
using PDV.DL.Tabelas;

namespace PDV.BL
{
	public class ProdutoCNF
	{
		public int IdPdvVendaCnfItem
		{
			get;
			set;
		}

		public int NumeroItem
		{
			get;
			set;
		}

		public string Totalizador
		{
			get;
			set;
		}

		public decimal VlrVenda
		{
			get;
			set;
		}

		public decimal VlrDesconto
		{
			get;
			set;
		}

		public decimal PercDesconto
		{
			get;
			set;
		}

		public decimal VlrAcrescimo
		{
			get;
			set;
		}

		public decimal PercAcrescimo
		{
			get;
			set;
		}

		public int CodVendedor
		{
			get;
			set;
		}

		public decimal VlrDescontoTotal
		{
			get;
			set;
		}

		public decimal VlrAcrescimoTotal
		{
			get;
			set;
		}

		/// <summary>
		/// A short rather than a bool, so it can hold more than two states.
		/// </summary>
		public short cancelado
		{
			get;
			set;
		}
	}
}

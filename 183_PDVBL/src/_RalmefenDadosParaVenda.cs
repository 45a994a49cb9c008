namespace PDV.BL
{
    /// <summary>
    /// One item of an imported order to be sold: the product barcode and quantity, its price with
    /// item surcharge and discount, flags for imported, assembled and sold-by-total products,
    /// packaging, points, salesperson, and the payment-method, condition and administrator codes.
    /// All fields are public and start at their defaults.
    /// </summary>
    public class _ralmefenDadosParaVenda
	{
		public int CodPedidoItem;
		public int CodPedido;
		public string CodBarra;
		public string CodObs;
		public decimal Qtde;
		public int IdVdaComb;
		public decimal VlrProduto;
		public decimal VlrAcresProduto;
		public decimal VlrDescProduto;
		public decimal PercDescProduto;
		public bool VendePeloTotal;
		public bool ProdImportado;
		public bool ProdMontado;
		public bool QtdeInfo;
		public string NrSerie;
		public string Receita;
		public bool Vender;
		public string CodBarraEmbalagem;
		public int idEmbalagem;
		public int Pontos;
		public bool SeparaUnidade;
		public int codVendedorItem;
		public int CodForma;
		public int CodCond;
		public int CodAdm;
		public bool DescontoCapa;
		public int IdMontagem;
		public string Obs;
    }
}

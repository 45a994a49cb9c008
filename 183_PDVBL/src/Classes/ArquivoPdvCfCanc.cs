/*
 * Holds four independent serializable records used around a sale: an operator action, a returned
 * item line, a payment that belongs to a renegotiated order, and the cancellation of an issued
 * document. None has behaviour, every field starts at its type default, and dates are kept as
 * strings.
 */
using System;

namespace PDV.BL.Classes
{
    [Serializable]
    public class ArqPdvAcoesOperador
    {
        public int IdAcao { get; set; }
        public string CodPdv { get; set; }
        public int IdOperadorCaixa { get; set; }
        public string DatahoraAutorizacao { get; set; }
        public string DescricaoAcao { get; set; }
        public string InfoAdicional { get; set; }
    }

    [Serializable]
    public class ArqPdvCfItemDevolucao
	{
        public int CodProd { get; set; }
        public string CodBarra { get; set; }
        public string Descricao { get; set; }
        public string Unidade { get; set; }
        public decimal Qtde { get; set; }
        public decimal VlrTotal { get; set; }
        public decimal VlrVenda { get; set; }
        public string Observacao { get; set; }
    }

    /// <summary>
    /// Collected in Arquivo100.CfPgtoPedidoRenegociado, beside the ordinary payments in CfPgto.
    /// </summary>
    [Serializable]
	public class ArqPdvCfPgtoPedidoRenegociado
	{
		public int CodPedido { get; set; }
		public int IdFormaPgto { get; set; }
		/// <summary>
		/// Nullable, so a renegotiated payment can carry no condition id instead of 0.
		/// </summary>
		public int? IdCondPgto { get; set; }
		public int IdAdministradora { get; set; }
		public decimal VlrForma_pgto { get; set; }
	}

    [Serializable]
    public class ArqPdvCanc
    {
        public int COO { get; set; }
        public string PDV { get; set; }
        public string DtMovto { get; set; }
        public int CodOperador { get; set; }
        public string NomeOperador { get; set; }
        public string NumSerieECF { get; set; }
        public string DatahoraEmissao { get; set; }
        public string DatahoraEmissaoCupom { get; set; }
        public string DatahoraAlteracao { get; set; }
        public string TipoDoc { get; set; }
        public string ModeloDoc { get; set; }
        public string AssinaturaQrCode { get; set; }
        public string ChaveAcesso { get; set; }
        public string VersaoPdv { get; set; }
        /// <summary>
        /// Null unless set; the class does not require a reason for the cancellation.
        /// </summary>
        public string JustificativaCancelamentoVenda { get; set; }
    }
}

/*
 * Holds the figures of one cash-register closing. These include the PDV, operator and movement
 * date, the opening amount, and running totals for sales, supplies, withdrawals, discounts,
 * cancellations, mobile top-ups, bills paid and change. It also holds lists of payment-method and
 * product lines. CalculaVlrTotalVenda is the only behaviour: it feeds VlrTotalVendaLiquida from a
 * payments DataSet.
 */
using PDV.DL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PDV.BL.Classes;

namespace PDV.BL
{
    public class FecCaixa
    {
        #region Atributos Públicos

        public int IdEmpresa { get; set; }
        public int IdPdvFechCaixa { get; set; }
        public string CodPdv { get; set; }
        public int IdOperadorCaixa { get; set; }
        public DateTime DatahoraEmissao { get; set; }
        public System.DateTime DataMovto { get; set; }
        public decimal VlrAbertura { get; set; }
        public decimal VlrTotalVendaLiquida { get; set; }
        public decimal VlrTotalVendaBruta { get; set; }
        public decimal VlrTotalSuprimento { get; set; }
        public decimal VlrTotalSangria { get; set; }
        public decimal VlrTotalSangriaCheque { get; set; }
        public decimal VlrTotalContraVale { get; set; }
        public decimal VlrTotalDescontoVenda { get; set; }
        public decimal VlrTotalAcrescimoVenda { get; set; }
        public decimal VlrTotalCancVenda { get; set; }
        public decimal VlrTotalCancItem { get; set; }
        public decimal VlrTotalRecargaCelular { get; set; }
        public decimal VlrTotalDescontoRecargaCelular { get; set; }
        public decimal VlrTotalAcrescimoRecargaCelular { get; set; }
        public decimal VlrTotalTrocoRecargaCelular { get; set; }
        public decimal VlrTotalBaixaTitulo { get; set; }
        public decimal VlrTotalTroco { get; set; }
        public decimal VlrTotalTrocoRecargaCelularOutrasFormas { get; set; }
        public decimal VlrTotalTrocoOutrasFormas
        {
            get; set;
        }
        public int NumTotalCancVenda { get; set; }
        public int NumTotalVendas { get; set; }
        public decimal VlrInformadoCaixa { get; set; }
        public DateTime DatahoraInsercao { get; set; }
        /// <summary>
        /// Pagamentos and Itens have no initializer and stay null until assigned, whereas
        /// ItensVendidos starts as an empty list.
        /// </summary>
        public List<FecCaixaForma> Pagamentos { get; set; }
        public List<FecCaixaProd> Itens { get; set; }
        /// <summary>
        /// Adds the vlrpago cell of each row in the first table of dsPgtos to VlrTotalVendaLiquida.
        /// It does not reset the total first, so a second call adds the same rows again. Rows of
        /// 30.00 and 12.50 raise a total of 0 to 42.50, and an empty table leaves the total
        /// unchanged.
        /// </summary>
        public void CalculaVlrTotalVenda(DataSet dsPgtos)
        {
            for (int i = 0; i < dsPgtos.Tables[0].Rows.Count; i++)
                this.VlrTotalVendaLiquida += dsPgtos.GetRowCell<decimal>(i, "vlrpago");
        }
        public List<FecCaixaProdutoVendido> ItensVendidos = new List<FecCaixaProdutoVendido>();

        #endregion
    }
}

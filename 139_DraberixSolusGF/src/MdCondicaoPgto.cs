using System;
using System.Collections.Generic;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.Core;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Holds one payment condition with its amounts, percentages and instalment lists.
    /// </summary>
    public class MdCondicaoPgto
    {
        /// <summary>
        /// Construtor da classe de condição de pagamento.
        /// </summary>
        /// <param name="vlrTroco">Valor.</param>
        public MdCondicaoPgto(decimal vlrTroco = 0)
        {
            // -1 marks no company and no condition chosen; every amount and percentage starts at
            // 0.
            this.IdEmpresa = -1;
            this.CodCondPagto = -1;
            this.Descricao = null;
            this.VlrLiquido = 0;
            this.VlrBruto = 0;
            this.VlrTaxa = 0;
            this.PercAcrescimo = 0;
            this.PercDesconto = 0;
            this.VlrAcrescimo = 0;
            this.VlrDesconto = 0;
            this.VlrVariacao = 0;
            this.NumParcelas = 0;
            // Both lists start empty and never null, so callers can Add without checking.
            this.ObjParcelas = new List<MdParcela>();
            this.ObjParcelasAdm = new List<MdParcelaAdm>();
            this.DescontoComissao = 0;
            // Change is the only value the caller can set at construction; it defaults to 0.
            this.VlrTroco = vlrTroco;
            this.VlrUsuario = 0;
        }
        #region Properties
        /// <summary>
        /// Id da empresa
        /// </summary>
        public Int32 IdEmpresa { get; set; }
        /// <summary>
        /// Código da Condição de Pagamento
        /// </summary>
        public int CodCondPagto { get; set; }
        /// <summary>
        /// Descrição da Condição de Pagamento
        /// </summary>
        public string Descricao { get; set; }
        /// <summary>
        /// Valor Líquido que a Condição de Pagamento tem para receber do cliente.
        /// </summary>
        public decimal VlrLiquido { get; set; }
        /// <summary>
        /// Valor Bruto da Condição de Pagamento.
        /// </summary>
        public decimal VlrBruto { get; set; }
        /// <summary>
        /// Valor da Taxa da Condição de Pagamento com a administradora/pagamento.
        /// </summary>
        public decimal VlrTaxa { get; set; }
        /// <summary>
        /// Porcentagem de Acréscimo a ser aplicado na Condição de Pagamento
        /// </summary>
        public decimal PercAcrescimo { get; set; }
        /// <summary>
        /// Porcentagem de Desconto a ser aplicado na Condição de Pagamento
        /// </summary>
        public decimal PercDesconto { get; set; }
        /// <summary>
        /// Valor de Acréscimo a ser aplicado na Condição de Pagamento
        /// </summary>
        public decimal VlrAcrescimo { get; set; }
        /// <summary>
        /// Valor de Desconto a ser aplicado na Condição de Pagamento
        /// </summary>
        public decimal VlrDesconto { get; set; }
        /// <summary>
        /// Variação de Valor existente na Condição de Pagamento.
        /// </summary>
        public decimal VlrVariacao { get; set; }
        /// <summary>
        /// Valor de Troco existente na Condição de Pagamento.
        /// </summary>
        public decimal VlrTroco { get; set; }
        /// <summary>
        /// Valor total pago pelo usuário na Condição de Pagamento.
        /// </summary>
        public decimal VlrUsuario { get; set; }
        /// <summary>
        /// Número de parcelas existentes na Condição de Pagamento
        /// </summary>
        public int NumParcelas { get; set; }
        /// <summary>
        /// Lista das Parcelas Referente a Condição de Pagamento
        /// </summary>
        public List<MdParcela> ObjParcelas { get; set; }
        /// <summary>
        /// Lista das Parcelas Administrativas Referente a Condição de Pagamento
        /// </summary>
        public List<MdParcelaAdm> ObjParcelasAdm { get; set; }
        public decimal DescontoComissao { get; set; }
        public string VlrLiquidoFormato
        {
            get
            {
                // The format groups thousands and keeps two decimals, using the current culture's
                // separators. Example: 1234.5 gives "1,234.50" under en-US. It is for display
                // only.
                return this.VlrLiquido.ToString("#,##0.00");
            }
        }
        public string VlrTaxaFormato
        {
            get
            {
                return this.VlrTaxa.ToString("#,##0.00");
            }
        }
        public string PercAcrescimoFormato
        {
            get
            {
                // Four decimals plus " %". Example: 2.5 gives "2.5000 %".
                return this.PercAcrescimo.ToString("#,##0.0000") + " %";
            }
        }
        public string PercDescontoFormato
        {
            get
            {
                return this.PercDesconto.ToString("#,##0.0000") + " %";
            }
        }
        #endregion
    }
}

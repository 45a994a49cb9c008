/*
 * Holds one payment-method entry of a financial posting as a mutable record. It carries codes,
 * gross, net, discount, surcharge, change and fee amounts, cost-centre and chart-of-accounts ids,
 * a card administrator and a payment condition. The constructor puts every member into a known
 * starting state. After that, all properties are plain get/set with no validation or
 * recalculation, so VlrLiquido is never derived here from VlrBruto, VlrDesconto or VlrAcrescimo;
 * whoever fills the object must keep those amounts consistent.
 */
using System;
namespace Draberix.Solus.Financeiro.ML
{
    public class FormaPagto
    {
        #region Globais
        private int _codLancamento;
        private int _codForma;
        private int _codOperacao;
        private string _descricao;
        private CondicaoPagto _objCondicao;
        private decimal _vlrBruto;
        private decimal _vlrLiquido;
        private decimal _vlrDesconto;
        private decimal _vlrAcrescimo;
        private decimal _vlrTroco;
        private DateTime _dtEmissao;
        private int _idxLancamento;
        private decimal _vlrTaxaDaForma;
        private DAL.Administradora _administradoraCartao;
        private int _idCentroCusto;
        private int _idPlanoContas;
        /// <summary>
        /// The PedVda ids are stored apart from IdCentroCusto and IdPlanoContas; nothing here
        /// copies one pair into the other, so each pair must be filled on its own.
        /// </summary>
        private int _idCentroCustoPedVda;
        private int _idPlanoContasPedVda;
        private decimal _descontoComissao;
        private bool _isDevolucao;
        private int _IdRefForma;
        #endregion
        /// <summary>
        /// Ids, codes and IdxLancamento start at -1 rather than 0, while amounts start at 0 and
        /// flags at false, so a -1 shows the member was never assigned after construction.
        /// </summary>
        public FormaPagto()
        {
            CodLancamento = -1;
            CodForma = -1;
            CodOperacao = -1;
            // Descricao is the only reference member left null, so code that formats or compares
            // it must handle null.
            Descricao = null;
            // Each new instance gets its own CondicaoPagto and Administradora, so a fresh instance
            // never shares them with another; passing one object to the setters of two instances
            // does share it.
            ObjCondicao = new CondicaoPagto(0);
            VlrBruto = 0;
            VlrLiquido = 0;
            VlrDesconto = 0;
            VlrAcrescimo = 0;
            VlrTroco = 0;
            // new DateTime() is DateTime.MinValue, not the current time, so an emission date that
            // was never set can be found by comparing with DateTime.MinValue.
            DtEmissao = new DateTime();
            IdxLancamento = -1;
            VlrTaxaDaForma = 0;
            // Built with id 0 and the SERVIDOR search type; whatever that constructor does runs
            // once for every FormaPagto created.
            AdministradoraCartao = new DAL.Administradora(0, DAL.enmTipoPesquisaFinanceiro.SERVIDOR);
            this.IdCentroCusto = -1;
            this.IdPlanoContas = -1;
            this.IdCentroCustoPedVda = -1;
            this.IdPlanoContasPedVda = -1;
            this.DescontoComissao = 0;
            this.IsDevolucao = false;
            this.IdRefForma = -1;
            // Tipo de calculo da forma de pagamento
            tipoCalculo = DAL.enmTipoCalculoFinanceiro.DENTRO;
        }

    
       
        public int CodOperacao
        {
            get { return _codOperacao; }
            set { _codOperacao = value; }
        }
        public DAL.Administradora AdministradoraCartao
        {
            get { return _administradoraCartao; }
            set { _administradoraCartao = value; }
        }
        public int CodForma
        {
            get { return _codForma; }
            set { _codForma = value; }
        }
        public int CodLancamento
        {
            get { return _codLancamento; }
            set { _codLancamento = value; }
        }
        public string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }
        public CondicaoPagto ObjCondicao
        {
            get { return _objCondicao; }
            set { _objCondicao = value; }
        }
        public decimal VlrBruto
        {
            get { return _vlrBruto; }
            set { _vlrBruto = value; }
        }
        public decimal VlrLiquido
        {
            get { return _vlrLiquido; }
            set { _vlrLiquido = value; }
        }
        public decimal VlrDesconto
        {
            get { return _vlrDesconto; }
            set { _vlrDesconto = value; }
        }
        public decimal VlrAcrescimo
        {
            get { return _vlrAcrescimo; }
            set { _vlrAcrescimo = value; }
        }
        public decimal VlrTroco
        {
            get { return _vlrTroco; }
            set { _vlrTroco = value; }
        }
        public DateTime DtEmissao
        {
            get { return _dtEmissao; }
            set { _dtEmissao = value; }
        }
        public int IdxLancamento
        {
            get { return _idxLancamento; }
            set { _idxLancamento = value; }
        }
        public decimal VlrTaxaDaForma
        {
            get { return _vlrTaxaDaForma; }
            set { _vlrTaxaDaForma = value; } 
        }
        public int IdCentroCusto
        {
            get { return _idCentroCusto; }
            set { _idCentroCusto = value; }
        }
        public int IdPlanoContas
        {
            get { return _idPlanoContas; }
            set { _idPlanoContas = value; }
        }
        public int IdCentroCustoPedVda
        {
            get { return _idCentroCustoPedVda; }
            set { _idCentroCustoPedVda = value; }
        }
        public int IdPlanoContasPedVda
        {
            get { return _idPlanoContasPedVda; }
            set { _idPlanoContasPedVda = value; }
        }
        public decimal DescontoComissao
        {
            get { return _descontoComissao; }
            set { _descontoComissao = value; }
        }
        public bool IsDevolucao
        {
            get { return _isDevolucao; }
            set { _isDevolucao = value; }
        }
        public int IdRefForma
        {
            get { return _IdRefForma; }
            set { _IdRefForma = value; }
        }
        // Tipo de calculo da forma de pagamento
        private DAL.enmTipoCalculoFinanceiro _tipoCalculo;
        /// <summary>
        /// Unlike the other properties, the name is lower-case. The constructor sets it to DENTRO,
        /// so that is its value unless a caller changes it; its backing field is declared just
        /// above, after the constructor, which C# allows.
        /// </summary>
        public DAL.enmTipoCalculoFinanceiro tipoCalculo
        {
            get { return _tipoCalculo; }
            set { _tipoCalculo = value; }
        }
    }
}

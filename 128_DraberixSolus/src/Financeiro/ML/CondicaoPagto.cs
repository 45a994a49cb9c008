/*
 * Holds the figures for one payment condition: a code, a description, gross, net, fee, surcharge,
 * discount, variation, change and user amounts, an installment count, and two installment lists.
 * The constructor seeds every field, and after that each property is a bare get/set with no
 * validation or derived values. Nothing in the class ties the percentages to the amounts or the
 * totals to each other, so whoever fills it must keep them consistent.
 */
using System.Collections.Generic;

namespace Draberix.Solus.Financeiro.ML
{
    public class CondicaoPagto
    {
        #region Constructors
        /// <summary>
        /// The only constructor takes the change amount, so VlrTroco is the one value a caller must
        /// decide up front. Every other field gets a fixed starting value.
        /// </summary>
        public CondicaoPagto(decimal vlrTroco)
        {
            // Starts at -1 instead of 0, so a code of 0 can still be told apart from one never
            // assigned.
            this.CodCondPagto = -1;
            // Left null, unlike ralmefenCondicao.Clear, which uses an empty string, so readers
            // must handle a null description.
            this.Descricao = null;
            this.VlrLiquido = 0;
            this.VlrBruto = 0;
            this.VlrTaxa = 0;
            this.PercAcrescimo = 0;
            this.PercDesconto = 0;
            this.VlrAcrescimo = 0;
            this.VlrDesconto = 0;
            this.VlrVariacao = 0;
            // Not linked to ObjParcelas.Count; setting one does not update the other.
            this.NumParcelas = 0;
            // Both lists are created here so callers can Add to them at once, though the setters
            // still accept null later.
            this.ObjParcelas = new List<Parcelas>();
            this.ObjParcelasAdm = new List<ParcelasAdm>();
            this.DescontoComissao = 0;
            this.VlrTroco = vlrTroco;
            this.VlrUsuario = 0;
        }
        #endregion


        #region Properties
        private int _codCondPagto;
        public int CodCondPagto
        {
            get { return _codCondPagto; }
            set { _codCondPagto = value; }
        }

        private string _descricao;
        public string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        private decimal _vlrLiquido;
        public decimal VlrLiquido
        {
            get { return _vlrLiquido; }
            set { _vlrLiquido = value; }
        }

        private decimal _vlrBruto;
        public decimal VlrBruto
        {
            get { return _vlrBruto; }
            set { _vlrBruto = value; }
        }

        private decimal _vlrTaxa;
        public decimal VlrTaxa
        {
            get { return _vlrTaxa; }
            set { _vlrTaxa = value; }
        }

        private decimal _percAcrescimo;
        public decimal PercAcrescimo
        {
            get { return _percAcrescimo; }
            set { _percAcrescimo = value; }
        }

        private decimal _percDesconto;
        public decimal PercDesconto
        {
            get { return _percDesconto; }
            set { _percDesconto = value; }
        }

        private decimal _vlrAcrescimo;
        public decimal VlrAcrescimo
        {
            get { return _vlrAcrescimo; }
            set { _vlrAcrescimo = value; }
        }

        private decimal _vlrDesconto;
        public decimal VlrDesconto
        {
            get { return _vlrDesconto; }
            set { _vlrDesconto = value; }
        }

        private decimal _vlrVariacao;
        public decimal VlrVariacao
        {
            get { return _vlrVariacao; }
            set { _vlrVariacao = value; }
        }

        private decimal _vlrTroco;
        public decimal VlrTroco
        {
            get { return _vlrTroco; }
            set { _vlrTroco = value; }
        }

        private decimal _vlrUsuario;
        public decimal VlrUsuario
        {
            get { return _vlrUsuario; }
            set { _vlrUsuario = value; }
        }

        private int _numParcelas;
        public int NumParcelas
        {
            get { return _numParcelas; }
            set { _numParcelas = value; }
        }

        /// <summary>
        /// The setter swaps the reference, so anyone still holding the old list stops seeing this
        /// object's installments.
        /// </summary>
        private List<Parcelas> _objParcelas;
        public List<Parcelas> ObjParcelas
        {
            get { return _objParcelas; }
            set { _objParcelas = value; }
        }

        private List<ParcelasAdm> _objParcelasAdm;
        public List<ParcelasAdm> ObjParcelasAdm
        {
            get { return _objParcelasAdm; }
            set { _objParcelasAdm = value; }
        }

        private decimal _descontoComissao;
        public decimal DescontoComissao
        {
            get { return _descontoComissao; }
            set { _descontoComissao = value; }
        }
        #endregion
    }
}

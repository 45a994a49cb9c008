using System;

namespace Draberix.Solus.Financeiro.ML
{
    /// <summary>
    /// Parcelas das Administradoras para o recebimento da taxa de administração
    /// </summary>
    public class ParcelasAdm
    {
        private Int32 _idParc;
        /// <summary>
        /// ID da linha da coleção
        /// </summary>
        public Int32 IdParc
        {
            get { return _idParc; }
            set { _idParc = value; }
        }

        private Int32 _codAdm;
        /// <summary>
        /// C.Forn da Administradora
        /// </summary>
        public Int32 CodAdm
        {
            get { return _codAdm; }
            set { _codAdm = value; }
        }

        private Int32 _codForn;
        /// <summary>
        /// C.Forn do Fornecedor objeto de venda em referência
        /// </summary>
        public Int32 CodForn
        {
            get { return _codForn; }
            set { _codForn = value; }
        }

        private DateTime _dtVenc;
        /// <summary>
        /// DtVencimento da parcela
        /// </summary>
        public DateTime DtVenc
        {
            get { return _dtVenc; }
            set { _dtVenc = value; }
        }

        private decimal _vlrParcela;
        /// <summary>
        /// Valor da parcela apresentada em tela
        /// </summary>
        public decimal VlrParcela
        {
            get { return _vlrParcela; }
            set { _vlrParcela = value; }
        }

        private bool _lancaBaixadoNoReceber;
        /// <summary>
        /// bln que define se esta tx deve ser lançado o título no PR como baixado ou não.
        /// </summary>
        public bool LancaBaixadoNoReceber
        {
            get { return _lancaBaixadoNoReceber; }
            set { _lancaBaixadoNoReceber = value; }
        }

        private int _idPlanoContas;
        ///<summary>
        /// Plano de Contas
        ///</summary>
        public int IdPlanoContas
        {
            get { return _idPlanoContas; }
            set { _idPlanoContas = value; }
        }

        private int _idCentroCusto;
        ///<summary>
        /// Centro de Custo
        ///</summary>
        public int IdCentroCusto
        {
            get { return _idCentroCusto; }
            set { _idCentroCusto = value; }
        }

        private bool _lancaBaixadoNoPagar;
        /// <summary>
        /// bln de controle para definir se esta parcela da administradora devera lançar títlo a pagar como baixado ou não
        /// </summary>
        public bool LancaBaixadoNoPagar
        {
            get { return _lancaBaixadoNoPagar; }
            set { _lancaBaixadoNoPagar = value; }
        }

        private Solus.Financeiro.DO.enmStatusFin _enmStatusFinanceiro;
        /// <summary>
        /// Enumerado que indica o status do título no contas a pagar ou receber
        /// </summary>
        public Solus.Financeiro.DO.enmStatusFin EnmStatusFinanceiro
        {
            get { return _enmStatusFinanceiro; }
            set { _enmStatusFinanceiro = value; }
        }
        /// <summary>
        /// Construtor
        /// </summary>
        public ParcelasAdm()
        {
            // -1 marks IdParc, CodAdm, CodForn, IdCentroCusto and IdPlanoContas as not yet set,
            // distinct from a real code of 0.
            IdParc = -1;
            CodAdm = -1;
            CodForn = -1;
            // default(DateTime) is 01/01/0001, so an unset due date is earlier than any real one.
            DtVenc = default(DateTime);
            VlrParcela = decimal.Zero;
            // Both flags start false, so no title is posted as baixado unless a caller sets them.
            // The two flags are independent and may both be true.
            LancaBaixadoNoReceber = false;
            LancaBaixadoNoPagar = false;
            IdCentroCusto = -1;
            IdPlanoContas = -1;
            // A new fee parcel starts as ABERTO.
            EnmStatusFinanceiro = Solus.Financeiro.DO.enmStatusFin.ABERTO;
        }
    }
}

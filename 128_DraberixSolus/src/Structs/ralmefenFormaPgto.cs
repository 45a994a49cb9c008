/*
 * Holds one payment-method record as a mutable value type. Each public property reads and writes
 * its own private field with no checks. Start builds a fresh record with zero codes, false flags,
 * an empty description and a zero fee. Because it is a struct, assigning it or passing it by value
 * copies every field, so a change made to a copy does not reach the caller's record.
 */
namespace Draberix.Solus.Structs
{
    public struct ralmefenFormaPgto
    {
        #region Private Fields
        /// <summary>
        /// Every field below starts at its type's default in new ralmefenFormaPgto(): 0 for
        /// numbers, false for flags, a null Descricao and the zero value of the status enum.
        /// </summary>
        private int _CodForma;
        private int _CodOperacao;
        private int _IdPlanoContas;
        private int _IdCentroCusto;
        private string _Descricao;
        private bool _Habilitado;
        private bool _ImprimeComprovante;
        private bool _PedeCli;
        private bool _VerificaSaldo;
        private decimal _VlrTaxa;
        private bool _MoviConta;
        private bool _Inativo;
        private bool _MovFechamento;
        private bool _PermiteNoPdv;
        private bool _PermiteTroco;
        private int _IdPlanoContasPedVda;
        private int _IdCentroCustoPedVda;
        private Draberix.Models.enmStatusForm _Status;

        #endregion Private Fields

        #region Public Properties

        public int CodForma
        {
            get { return _CodForma; }
            set { _CodForma = value; }
        }

        public int CodOperacao
        {
            get { return _CodOperacao; }
            set { _CodOperacao = value; }
        }

        public int IdPlanoContas
        {
            get { return _IdPlanoContas; }
            set { _IdPlanoContas = value; }
        }

        public int IdCentroCusto
        {
            get { return _IdCentroCusto; }
            set { _IdCentroCusto = value; }
        }

        public string Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }

        public bool Habilitado
        {
            get { return _Habilitado; }
            set { _Habilitado = value; }
        }

        public bool ImprimeComprovante
        {
            get { return _ImprimeComprovante; }
            set { _ImprimeComprovante = value; }
        }

        public bool PedeCli
        {
            get { return _PedeCli; }
            set { _PedeCli = value; }
        }

        public bool VerificaSaldo
        {
            get { return _VerificaSaldo; }
            set { _VerificaSaldo = value; }
        }

        public decimal VlrTaxa
        {
            get { return _VlrTaxa; }
            set { _VlrTaxa = value; }
        }

        /// <summary>
        /// Movi_Conta is backed by _MoviConta, so the property and field names differ by an
        /// underscore; Mov_Fechamento and _MovFechamento follow the same pattern.
        /// </summary>
        public bool Movi_Conta
        {
            get { return _MoviConta; }
            set { _MoviConta = value; }
        }

        public bool Inativo
        {
            get { return _Inativo; }
            set { _Inativo = value; }
        }

        public bool Mov_Fechamento
        {
            get { return _MovFechamento; }
            set { _MovFechamento = value; }
        }

        public bool PermiteNoPdv
        {
            get { return _PermiteNoPdv; }
            set { _PermiteNoPdv = value; }
        }

        public bool PermiteTroco
        {
            get { return _PermiteTroco; }
            set { _PermiteTroco = value; }
        }

        public int IdPlanoContasPedVda
        {
            get { return _IdPlanoContasPedVda; }
            set { _IdPlanoContasPedVda = value; }
        }

        public int IdCentroCustoPedVda
        {
            get { return _IdCentroCustoPedVda; }
            set { _IdCentroCustoPedVda = value; }
        }

        public Draberix.Models.enmStatusForm Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// Start never reads the instance it is called on and returns a new record, so the result
        /// must be assigned, as in f = f.Start(), or the caller's value stays as it was.
        /// </summary>
        public ralmefenFormaPgto Start()
        {
            // Most values here match the struct's default; Descricao differs, becoming empty
            // instead of null, and so does VlrTaxa, whose 0.00M keeps two decimal places so
            // ToString() gives "0.00" rather than "0". Status = 0 relies on the literal 0
            // converting implicitly to any enum, giving its zero value without naming a member.
            return new ralmefenFormaPgto()
            {
                Status = 0,
                CodForma = 0,
                CodOperacao = 0,
                Descricao = "",
                Habilitado = false,
                IdCentroCusto = 0,
                IdCentroCustoPedVda = 0,
                IdPlanoContas = 0,
                IdPlanoContasPedVda = 0,
                ImprimeComprovante = false,
                Inativo = false,
                Mov_Fechamento = false,
                Movi_Conta = false,
                PedeCli = false,
                PermiteNoPdv = false,
                PermiteTroco = false,
                VerificaSaldo = false,
                VlrTaxa = 0.00M
            };
        }

        #endregion Public Properties
    }
}

/*
 * Keeps the state of a financial posting in progress as process-wide static members. These cover
 * the lists of payment methods, cost apportionments and salesperson commissions, the items sold,
 * and scratch objects for the current payment method, condition, instalments, cheques and
 * card-administrator instalments, plus totals, codes and identifiers. Every member is a plain
 * static get/set, so all code in the process reads and writes the same values. Nothing here
 * computes totals or checks that VlrPago, VlrTroco and VlrRestante agree with the payment list.
 * Values carry over from one posting to the next until callers overwrite them, since nothing in
 * this class resets them.
 */
using System;
using System.Collections.Generic;
using static Draberix.Solus.Financeiro.FinanceiroBL.Comissao;

namespace Draberix.Solus.Financeiro.ML
{
    public static class Lancamento
    {
        #region Ônus estáticos
        /// <summary>
        /// Created once when the type is first used. Replacing it through FormaPagamento swaps the
        /// list for every caller, and Add on the returned list is seen by every caller too.
        /// </summary>
        private static List<FormaPagto> _formaPagamento = new List<FormaPagto>();
        private static List<Rateios> _rateios = new List<Rateios>();
        private static List<ComissaoVendedor> _objComissaoVendedor = new List<ComissaoVendedor>();
        /// <summary>
        /// Unlike the other lists, the items sold and the salesperson list start null, so code
        /// reading ObjItensVenda or ObjVendedores must check for null or assign them first.
        /// </summary>
        private static List<Prod> _objItensVenda;
        private static List<_VendedorComissao> _objVendedores;
        /// <summary>
        /// Default scratch objects are made once at type initialization and shared. The getters
        /// hand out the same instance, so an edit through one reference shows through all others
        /// until a setter replaces it.
        /// </summary>
        private static FormaPagto objForma = new FormaPagto();
        /// <summary>
        /// CondicaoPagto(0) matches the default condition that each FormaPagto builds for itself.
        /// </summary>
        private static CondicaoPagto objCond = new CondicaoPagto(0);
        private static Parcelas objParcelas = new Parcelas();
        private static Cheque objCheques = new Cheque();
        private static Rateios objRateios = new Rateios();
        private static ParcelasAdm objParcelasAdm = new ParcelasAdm();
        /// <summary>
        /// Starts null, whereas every FormaPagto builds its own Administradora in its constructor.
        /// </summary>
        private static DAL.Administradora objAdministradora;
        /// <summary>
        /// These enums start at their zero value, except MsgErro, which starts at NENHUM
        /// explicitly.
        /// </summary>
        private static DO.TipoTransEnum _enmTipoLancamento;
        private static DO.enmOrigemLancamento _enmOrigemLancamento;
        private static DO.enmStatusFin _enmStatusFin;
        private static DO.enmTipoErro _MsgErro = DO.enmTipoErro.NENHUM;
        /// <summary>
        /// NumParcelas and SituacaoTitulo start at 0 and are not validated here, so zero or
        /// negative counts are stored as given.
        /// </summary>
        private static int _numParcelas;
        private static int _situacaoTitulo;
        /// <summary>
        /// Totals are decimal and start at zero, and none is recomputed when FormaPagamento or the
        /// scratch objects change.
        /// </summary>
        private static decimal _vlrTotalBruto;
        private static decimal _vlrTotalLiquido;
        private static decimal _vlrPago;
        private static decimal _vlrTroco;
        private static decimal _vlrRestante;
        private static decimal _vlrTotalTaxa;
        /// <summary>
        /// The temporary figures are separate fields from VlrTaxa and VlrDescAcreCond; writing one
        /// never updates the other.
        /// </summary>
        private static decimal _vlrTaxaTemporaria;
        private static decimal _vlrTaxa;
        /// <summary>
        /// Historico and IdLancTelas start null while IdNumTitulo starts as an empty string, so
        /// empty checks must match each member.
        /// </summary>
        private static string _idLancTelas;
        private static int _codTela;
        private static int _administradora;
        private static int _idRef;
        private static int _idTela;
        private static DateTime _dtEmissao;
        private static int _codLoja;
        private static int _codUser;
        private static int _codCliente;
        private static int _codFornecedor;
        private static int _codVendedor;
        private static int _codSituacaoTitulo;
        private static string _historico;
        private static decimal _vlrDescAcreCond;
        private static decimal _vlrDescAcreCondTemporario;
        private static int _IndiceCondicaoPagamento;
        private static decimal _vlrCreditoCliente = 0;
        private static decimal _vlrPagoComCreditos = 0;
        private static string _idNumTitulo = "";
        private static bool _NaoCalcPercAcrescimoCond = false;
        /// <summary>
        /// Internal, unlike the other members, so only code in this assembly can read or replace
        /// the apportionment list.
        /// </summary>
        internal static List<Rateios> Rateios
        {
            get { return _rateios; }
            set { _rateios = value; }
        }
        public static List<FormaPagto> FormaPagamento
        {
            get { return _formaPagamento; }
            set { _formaPagamento = value; }
        }
        public static Rateios ObjRateios
        {
            get { return objRateios; }
            set { objRateios = value; }
        }
        public static FormaPagto ObjForma
        {
            get { return objForma; }
            set { objForma = value; }
        }
        public static ParcelasAdm ObjParcelasAdm
        {
            get { return objParcelasAdm; }
            set { objParcelasAdm = value; }
        }
        public static Cheque ObjCheques
        {
            get { return objCheques; }
            set { objCheques = value; }
        }
        public static Parcelas ObjParcelas
        {
            get { return objParcelas; }
            set { objParcelas = value; }
        }
        public static CondicaoPagto ObjCond
        {
            get { return objCond; }
            set { objCond = value; }
        }
        public static int CodSituacaoTitulo
        {
            get { return _codSituacaoTitulo; }
            set { _codSituacaoTitulo = value; }
        }
        public static string Historico
        {
            get { return _historico; }
            set { _historico = value; }
        }
        public static DAL.Administradora ObjAdministradora
        {
            get { return objAdministradora; }
            set { objAdministradora = value; }
        }


        public static DO.TipoTransEnum EnmTipoLancamento
        {
            get { return _enmTipoLancamento; }
            set { _enmTipoLancamento = value; }
        }
        public static DO.enmOrigemLancamento EnmOrigemLancamento
        {
            get { return _enmOrigemLancamento; }
            set { _enmOrigemLancamento = value; }
        }
        public static DO.enmStatusFin EnmStatusFin
        {
            get { return _enmStatusFin; }
            set { _enmStatusFin = value; }
        }
        public static DO.enmTipoErro MsgErro
        {
            get { return _MsgErro; }
            set { _MsgErro = value; }
        }
        public static int NumParcelas
        {
            get { return _numParcelas; }
            set { _numParcelas = value; }
        }
        // Quando setado, calcula somente o desconto da condição, sem acrescimo.
        public static bool NaoCalcularAcrescCondPagto
        { get { return _NaoCalcPercAcrescimoCond; } set { _NaoCalcPercAcrescimoCond = value; } }
        public static int CodFornecedor
        {
            get { return _codFornecedor; }
            set { _codFornecedor = value; }
        }
        public static int CodCliente
        {
            get { return _codCliente; }
            set { _codCliente = value; }
        }
        public static decimal VlrTotalTaxa
        {
            get { return _vlrTotalTaxa; }
            set { _vlrTotalTaxa = value; }
        }
        public static int SituacaoTitulo
        {
            get { return _situacaoTitulo; }
            set { _situacaoTitulo = value; }
        }
        public static decimal VlrTotalBruto
        {
            get { return _vlrTotalBruto; }
            set { _vlrTotalBruto = value; }
        }
        public static decimal VlrPago
        {
            get { return _vlrPago; }
            set { _vlrPago = value; }
        }
        public static decimal VlrTroco
        {
            get { return _vlrTroco; }
            set { _vlrTroco = value; }
        }
        public static decimal VlrRestante
        {
            get { return _vlrRestante; }
            set { _vlrRestante = value; }
        }
        public static decimal VlrTaxa
        {
            get { return _vlrTaxa; }
            set { _vlrTaxa = value; }
        }
        public static string IdLancTelas
        {
            get { return _idLancTelas; }
            set { _idLancTelas = value; }
        }
        public static int CodTela
        {
            get { return _codTela; }
            set { _codTela = value; }
        }
        public static int Administradora
        {
            get { return _administradora; }
            set { _administradora = value; }
        }
        public static int IdRef
        {
            get { return _idRef; }
            set { _idRef = value; }
        }
        public static int IdTela
        {
            get { return _idTela; }
            set { _idTela = value; }
        }
        public static DateTime DtEmissao
        {
            get { return _dtEmissao; }
            set { _dtEmissao = value; }
        }
        public static int CodLoja
        {
            get { return _codLoja; }
            set { _codLoja = value; }
        }
        public static int CodUser
        {
            get { return _codUser; }
            set { _codUser = value; }
        }
        public static int CodVendedor
        {
            get { return _codVendedor; }
            set { _codVendedor = value; }
        }
        public static decimal VlrDescAcreCond
        {
            get { return _vlrDescAcreCond; }
            set { _vlrDescAcreCond = value; }
        }
        public static decimal VlrTotalLiquido
        {
            get { return _vlrTotalLiquido; }
            set { _vlrTotalLiquido = value; }
        }
        public static List<Prod> ObjItensVenda { get { return _objItensVenda; } set { _objItensVenda = value; } }
        public static decimal VlrCreditoCliente { get { return _vlrCreditoCliente; } set { _vlrCreditoCliente = value; } }
        public static decimal VlrPagoComCreditos
        {
            get { return _vlrPagoComCreditos; }
            set { _vlrPagoComCreditos = value; }
        }
        public static string IdNumTitulo
        {
            get { return _idNumTitulo; }
            set { _idNumTitulo = value; }
        }
        public static decimal VlrTaxaTemporaria
        {
            get { return _vlrTaxaTemporaria; }
            set { _vlrTaxaTemporaria = value; }
        }
        public static decimal VlrDescAcreCondTemporario
        {
            get
            {
                return _vlrDescAcreCondTemporario;
            }
            set
            {
                _vlrDescAcreCondTemporario = value;
            }
        }
        /// <summary>
        /// Starts at 0 and is not range-checked here, so an unset value cannot be told apart from
        /// an explicit 0.
        /// </summary>
        public static int IndiceCondicaoPagamento
        {
            get { return _IndiceCondicaoPagamento; }
            set { _IndiceCondicaoPagamento = value; }
        }

        public static List<_VendedorComissao> ObjVendedores
        {
            get { return _objVendedores; }
            set { _objVendedores = value; }
        }

        public static List<ComissaoVendedor> ObjComissaoVendedor
        {
            get { return _objComissaoVendedor; }
            set { _objComissaoVendedor = value; }
        }
        #endregion
    }
}

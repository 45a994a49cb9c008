/*
 * Turns the installments of one financial posting into SQL INSERT statements for LANC_FIN,
 * LANC_CHEQUES and LANC_FIN_RATEIOS, and appends them to a list the caller owns instead of running
 * them. Lancar is the entry point. The constructor first asks VerificaTitulos.Pagos whether the
 * same IdRef and LancTelas already has settled credit entries, and if so passes them to
 * RemoverLancamento.Start. GravarLancamento then walks the installments: it queues an installment
 * row, a cheque row for cheque installments, and the apportionment rows whose parcel number
 * matches. ralmefenLancItem carries one installment, ralmefenAdministradora holds card-operator
 * fee and status settings, and CancelarLancamento marks stored entries as cancelled with direct
 * UPDATEs.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Financeiro.BLL
{
    /// <summary>
    /// Builds the insert statements for one posting, identified by IdRef and LancTelas. An instance
    /// is meant to be created and used once through Lancar.
    /// </summary>
    public class clsLancamentoFinanceiro
    {
        /// <summary>
        /// Holds the caller's own list object, so every statement appended here is visible to the
        /// caller. Nothing in this class executes these statements.
        /// </summary>
        private List<string> Sqls = null;
        private string codigoLoja;
        private int codigoUsuario;
        private int intID;
        private decimal dcmValorTotal;
        private string lanctelas;
        /// <summary>
        /// Holds the caller's list itself, not a copy, so it reflects any later changes the caller
        /// makes to that list.
        /// </summary>
        private List<ralmefenLancItem> Parcelas;
        /// <summary>
        /// A separate list filled in the constructor. Adding to or removing from the caller's list
        /// later does not change it, but the cls_Rateios objects themselves are shared.
        /// </summary>
        private List<cls_Rateios> Rateios_Lanc;
        private DateTime DtEmissao;
        /// <summary>
        /// Decides which party columns are filled and the C/D letter written to TIPOTRANS. Each
        /// installment's own TipoTrans is used separately, for the fee deduction and the status
        /// choice.
        /// </summary>
        private Draberix.Solus.Financeiro.DO.TipoTransEnum TipoTrans;
        private clsRemoverLancamento RemoverLancamento;

        /// <summary>
        /// The check for settled credit entries runs before any field is assigned, so an earlier
        /// posting under the same IdRef and LancTelas is handed to RemoverLancamento before new
        /// rows are queued.
        /// </summary>
        public clsLancamentoFinanceiro(int aIdRef, string aLancTelas, decimal aVlrTotal, DateTime aDtEmissao, List<ralmefenLancItem> aParcelas, List<cls_Rateios> aRateios, Draberix.Solus.Financeiro.DO.TipoTransEnum aTipoTrans, string aCodigoLoja, int aCodigoUsuario, ref List<string> aSqls)
        {
            RemoverLancamento = new clsRemoverLancamento(Global.Dados.db, Global.Dados.dbu);

            // True when at least one LANC_FIN row with TIPOTRANS 'C' and STATUS 'BT' exists for
            // this IdRef and LancTelas.
            if (VerificaTitulos.Pagos(Global.Dados.db, Global.Dados.dbu, aIdRef, aLancTelas))
            {
                RemoverLancamento.Start(aIdRef, aLancTelas);
            }

            Parcelas = aParcelas;
            Rateios_Lanc = new List<cls_Rateios>();
            lanctelas = aLancTelas;
            for (int i = 0; i <= aRateios.Count - 1; i++)
            {
                Rateios_Lanc.Add(aRateios[i]);
            }
            intID = aIdRef;
            dcmValorTotal = aVlrTotal;
            DtEmissao = aDtEmissao;
            TipoTrans = aTipoTrans;


            codigoLoja = aCodigoLoja;
            codigoUsuario = aCodigoUsuario;
            // Because List is a reference type, this keeps the caller's list, and GravaParcela,
            // GravaCheques and GravarRateio append to it directly.
            Sqls = aSqls;
        }

        /// <summary>
        /// Queues one LANC_FIN insert for Parc and returns true. Through ref it writes the new
        /// IdLancamento and, for credit, the fee-reduced ValorParcela back into the caller's
        /// variable. GravaCheques and GravarRateio read the id from there.
        /// </summary>
        private bool GravaParcela(ref ralmefenLancItem Parc)
        {
            int tentativas = 0;
            decimal PercTaxa;
            PercTaxa = 0;
            // Entry and change date and time come from the database server clock, not the local
            // machine, and are quoted once for reuse in the statement.
            var dtAtual = Global.Dados.db.DateTimeServer();
            string dataAtual      = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(Database.enmTypeDateField.Date, dtAtual));
            string horarioAtual   = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(Database.enmTypeDateField.Time,dtAtual));

            while (tentativas++ < 100)
            {
                // A fresh id is taken from the LANC_FIN generator for every installment. The
                // cheque and apportionment rows of this installment point to it.
                Parc.IdLancamento = Global.Dados.dbu.GeneratorID("LANC_FIN", "IDLANCFIN", Database.enmTypeGenerator.Writing);

                // For credit, the operator fee is taken off the installment before it is stored.
                // Example: ValorParcela 200 with PercTaxaAdm 2.5 gives PercTaxa 5 and a stored
                // value of 195. With a zero rate, PercTaxa stays 0 and the value is unchanged.
                if (Parc.TipoTrans == Financeiro.DO.TipoTransEnum.Credito)
                {
                    if (Parc.Administradora.PercTaxaAdm != 0)
                    {
                        PercTaxa = (Parc.ValorParcela * Parc.Administradora.PercTaxaAdm) / 100;
                    }
                    Parc.ValorParcela -= PercTaxa;
                }

                string sStatus = "";

                // With an operator set, the status follows that operator's flag for the
                // transaction direction: BT when the flag is true, AB otherwise. If TipoTrans is
                // neither credit nor debit, the status stays an empty string.
                if (Parc.Administradora.CodAdministradora != 0)
                {
                    if (Parc.TipoTrans == Financeiro.DO.TipoTransEnum.Credito)
                        sStatus = (Parc.Administradora.Lanc_Bt_Financ_Receber == true ? "BT" : "AB");
                    else if (Parc.TipoTrans == Financeiro.DO.TipoTransEnum.Debito)
                        sStatus = (Parc.Administradora.Lanc_Bt_Financ_Pagar == true ? "BT" : "AB");
                }
                else
                    sStatus = (Parc.CodFormaPgto == Global.Dados.par.Geral.CodFormaPgtoDinheiro && Parc.DtEmissao == Parc.DtVencimento ? "BT" : "AB");

                // The credit payment form always forces BT, overriding the choices above.
                if (Parc.CodFormaPgto == Global.Dados.par.Geral.Cod_FormaCredito)
                    sStatus = "BT";

                // For BT the paid amount equals the rounded installment value. Otherwise it is 0.
                // decimal.ToString follows the current culture, so a comma separator is replaced:
                // 195.456 rounded to 2 digits may print as 195,46 and becomes 195.46 for SQL.
                string sValorPago = sStatus == "BT" ? Math.Round(Parc.ValorParcela, Global.Dados.par.Geral.DigitsPrecoVenda).ToString().Replace(",", ".") : "0";

                // Debit fills CODFORN and leaves CODVENDEDOR and CODCLI null, and credit does the
                // opposite. DTVENC_INICIAL and DTVENC both receive the due date. DTPGTO gets the
                // issue date only when the status is BT. VLRTITULO and VLRINICIAL get the same
                // rounded value, VLRJUROS is 0, and a zero operator code is written as null.
                string insertSql = "INSERT INTO LANC_FIN(IDLANCFIN, IDREF, IDLANCTELAS, CODLOJA, CODFORN, CODVENDEDOR, CODCLI, " +
                    "CODOPERACAO, CODFORMA, CODSIT_TITULO, NRSEQPARC, NRTITULO, HISTORICO, TIPOTRANS, STATUS, DTENTRADA, DTEMISSAO, DTVENC_INICIAL, DTVENC, DTPGTO, VLRTITULO, VLRPAGO, VLRINICIAL, PERJUROS, VLRJUROS, DTALTER, HRALTER, CODADMINISTRADORA, EMITIU_BOLETO) VALUES(" +
                    Parc.IdLancamento.ToString() + ", " +
                    (this.intID != 0 ? this.intID.ToString() : "null") + ", " +
                    Global.Dados.dbu.QuotedStr(lanctelas) + ", " +
                    Global.Dados.dbu.QuotedStr(codigoLoja) + ", " +
                    (TipoTrans == Financeiro.DO.TipoTransEnum.Debito ? Parc.CodCliForn.ToString() : "null") + ", " +
                    (TipoTrans == Financeiro.DO.TipoTransEnum.Credito ? Parc.CodVendedor.ToString() : "null") + ", " +
                    (TipoTrans == Financeiro.DO.TipoTransEnum.Credito ? Parc.CodCliForn.ToString() : "null") + ", " +
                    Parc.CodOperacao.ToString() + ", " +
                    Parc.CodFormaPgto.ToString() + ", " +
                    Parc.CodSitTitulo.ToString() + ", " +
                    Parc.NrSeqParc.ToString() + ", " +
                    Global.Dados.dbu.QuotedStr(Parc.NumeroTitulo) + ", " +
                    Global.Dados.dbu.QuotedStr(Parc.Historico) + ", " +
                    (TipoTrans == Financeiro.DO.TipoTransEnum.Debito ? Global.Dados.dbu.QuotedStr("D") : Global.Dados.dbu.QuotedStr("C")) + ", " +
                    Global.Dados.dbu.QuotedStr(sStatus) + ", " +
                    dataAtual + ", " +
                    Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(Database.enmTypeDateField.Date, Parc.DtEmissao)) + ", " +
                    Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(Database.enmTypeDateField.Date, Parc.DtVencimento)) + ", " +
                    Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(Database.enmTypeDateField.Date, Parc.DtVencimento)) + ", " +
                    (sStatus == "BT" ? Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(Database.enmTypeDateField.Date, Parc.DtEmissao)) : "null") + ", " +
                    Math.Round(Parc.ValorParcela, Global.Dados.par.Geral.DigitsPrecoVenda).ToString().Replace(",", ".") + ", " +
                    sValorPago + ", " +
                    Math.Round(Parc.ValorParcela, Global.Dados.par.Geral.DigitsPrecoVenda).ToString().Replace(",", ".") + ", " +
                    Math.Round(Parc.PercJurosFinan, Global.Dados.par.Geral.DigitsPercentual).ToString().Replace(",", ".") + ", 0, " +
                    dataAtual + ", " +
                    horarioAtual + ", " +
                    (Parc.Administradora.CodAdministradora == 0 ? "null" : Parc.Administradora.CodAdministradora.ToString()) +
                    "," + Global.Dados.dbu.QuotedStr("N") + " );";

                Sqls.Add(insertSql);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Queues one LANC_CHEQUES row with a newly generated id and the cheque data of Parc. It
        /// must run after GravaParcela, because it reads the IdLancamento that call stored into the
        /// same variable.
        /// </summary>
        private void GravaCheques(ralmefenLancItem Parc)
        {
            int Tentativas = 0;
            var dtAtual = Global.Dados.db.DateTimeServer();
            string sData = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(Database.enmTypeDateField.Date, dtAtual));
            string sHora = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(Database.enmTypeDateField.Time, dtAtual));
            
            while (Tentativas++ < 100)
            {
                int iIdLancCheque = Global.Dados.dbu.GeneratorID("LANC_CHEQUES", "IDLANCCHEQUES", Database.enmTypeGenerator.Writing);

                string insertSql = "INSERT INTO LANC_CHEQUES(IDLANCCHEQUES, IDLANCFIN, CODBANCO, AGENCIA, CTACORRENTE, NRCHEQUE, DTALTER, HRALTER) VALUES(" +
                    iIdLancCheque.ToString() + ", " +
                    Parc.IdLancamento.ToString() + ", " +
                    Global.Dados.dbu.QuotedStr(Parc.CodBanco) + ", " +
                    Global.Dados.dbu.QuotedStr(Parc.Agencia) + ", " +
                    Global.Dados.dbu.QuotedStr(Parc.CtaCorrente) + ", " +
                    Global.Dados.dbu.QuotedStr(Parc.NrCheque) + ", " + sData + ", " +
                    sHora + ");";

                Sqls.Add(insertSql);

                break;
            }
        }

        /// <summary>
        /// Processes installments in list order and stops at the first one whose GravaParcela call
        /// returns false. An empty Parcelas list queues nothing and returns true.
        /// </summary>
        private bool GravarLancamento()
        {
            bool Retorno = true;

            for (int I = 0; I <= Parcelas.Count - 1; I++)
            {
                ralmefenLancItem ralmefenLanc;
                ralmefenLanc = Parcelas[I];

                //ignora lançamentos feitos com a finalidade de crédito em conta
                if (ralmefenLanc.CodFormaPgto == Global.Dados.par.Geral.Cod_FormaCredito)
                    continue;

                // Parcelas holds structs, so ralmefenLanc is a copy. The id and net value set through
                // ref stay in this copy and are never written back into the list.
                if (GravaParcela(ref ralmefenLanc))
                {
                    // The cheque row is queued right after its installment row, so it follows the
                    // LANC_FIN insert it references.
                    if (ralmefenLanc.IsCheque)
                    {
                        GravaCheques(ralmefenLanc);
                    }

                    // Every apportionment whose NrParcela equals this installment's NrSeqParc gets
                    // its own row linked to the new id. Several matches give several rows, and
                    // apportionments matching no installment are never written.
                    foreach (var Rat in Rateios_Lanc)
                    {
                        if (Rat.NrParcela == ralmefenLanc.NrSeqParc)
                        {
                            GravarRateio(Rat, ralmefenLanc.IdLancamento);
                        }
                    }
                }
                else
                {
                    // A failing installment is logged with its data, and no later installment is
                    // processed.
                    Retorno = false;
                    GravarLog(ralmefenLanc);
                    break;
                }
            }

            if (!Retorno)
            {
                // On failure, RemoverLancamento.Start is called for every installment in the list,
                // including ones skipped for the credit form. Each call uses the IdRef and
                // LancTelas stored in that installment.
                for (int I = 0; I <= this.Parcelas.Count - 1; I++)
                {
                    RemoverLancamento.Start(this.Parcelas[I].IdRef, this.Parcelas[I].LancTelas);
                }
            }

            return Retorno;
        }

        /// <summary>
        /// Queues one LANC_FIN_RATEIOS row tying the apportioned value, cost centre and
        /// chart-of-accounts id to aIdLancFin. The value is rounded to DigitsPrecoVenda digits with
        /// a dot as separator.
        /// </summary>
        private void GravarRateio(cls_Rateios aRateio, int aIdLancFin)
        {
            int tentativas = 0;
            var dtAtual = Global.Dados.db.DateTimeServer();

            string dataAtual      = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(Database.enmTypeDateField.Date, dtAtual));
            string horarioAtual   = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(Database.enmTypeDateField.Time,dtAtual));

            while (tentativas++ < 100)
            {

                int iIdLancRateio = Global.Dados.dbu.GeneratorID("LANC_FIN_RATEIOS", "IDLANCRATEIOS", Database.enmTypeGenerator.Writing);

                int iCodCusto = aRateio.IDCusto;
                int iCodPlano = aRateio.IDPlanoContas;

                decimal dValRateio = aRateio.VlrRateio;

                string insertSql = "INSERT INTO LANC_FIN_RATEIOS(IDLANCRATEIOS, IDLANCFIN, IDCUSTO, IDPLANOCONTAS, VLRRATEIO,DTALTER, HRALTER) VALUES(" +
                    iIdLancRateio.ToString() + ", " +
                    aIdLancFin.ToString() + ", " +
                    iCodCusto.ToString() + ", " +
                    iCodPlano.ToString() + ", " +
                    Math.Round(dValRateio, Global.Dados.par.Geral.DigitsPrecoVenda).ToString().Replace(",", ".") + ", " +
                    dataAtual + "," + 
                    horarioAtual +");";

                Sqls.Add(insertSql);
                break;
            }
        }

        /// <summary>
        /// Writes a text log entry for an installment that could not be posted. It takes the owner
        /// from LancTelas followed directly by IdRef, the total from ValorAPagar, and the date and
        /// time from the local clock rather than the server.
        /// </summary>
        private void GravarLog(ralmefenLancItem Parc)
        {
            new Draberix.Log_Events.LogEvents().Save("Não foi possível o lançamento no financeiroOwner: " + Parc.LancTelas + Parc.IdRef.ToString() +
                "\nCodCliForn: " + Parc.CodCliForn.ToString() +
                "\nCodForma: " + Parc.CodFormaPgto.ToString() +
                "\nCodCond: " + Parc.Condicao.CodCond.ToString() +
                "\nCodUsuario: " + codigoUsuario.ToString() +
                "\nDtEmissao: " + Parc.DtEmissao.ToString("dd/MM/yyyy") +
                "\nMáquina: " + Environment.MachineName +
                "\nValor total: " + Parc.ValorAPagar.ToString(Global.RetMascara(Global.Dados.par.Geral.DigitsValor)) +
                "\nIDLancFin:" + Parc.IdLancamento.ToString() +
                "\nNrTitulo: " + Parc.NumeroTitulo +
                "\nData Atual: " + DateTime.Now.ToString("dd/MM/yyyy") + 
                "\nHora Atual: " + DateTime.Now.ToString("HH:mm:ss"));
        }

        /// <summary>
        /// Static entry point. Statements are appended to aSqls, and the return value tells whether
        /// every installment was queued. When the constructor finds settled credit entries for
        /// aIdRef and aLancTelas, RemoverLancamento.Start runs before anything is queued.
        /// </summary>
        public static bool Lancar(int aIdRef, string aLancTelas, decimal aVlrTotal, DateTime aDtEmissao, List<ralmefenLancItem> aParcelas, List<cls_Rateios> aRateios, Draberix.Solus.Financeiro.DO.TipoTransEnum aTipoTrans, string aCodigoLoja, int aCodigoUsuario, ref List<string> aSqls)
        {
            return new clsLancamentoFinanceiro(aIdRef, aLancTelas, aVlrTotal, aDtEmissao, aParcelas, aRateios, aTipoTrans, aCodigoLoja, aCodigoUsuario, ref aSqls).GravarLancamento();
        }
    }

    /// <summary>
    /// Plain holder pairing a cost centre and an account plan with an apportioned value.
    /// </summary>
    public class cls_ResumoRateios
    {
        public int CodCusto = 0;
        public int CodPlano = 0;
        public decimal Valor_Rateio = 0;
    }

    /// <summary>
    /// One apportionment line. GravarLancamento matches NrParcela against an installment's
    /// NrSeqParc, and GravarRateio writes IDCusto, IDPlanoContas and VlrRateio.
    /// </summary>
    public class cls_Rateios
    {
        public int NrRateio = 0;
        public int NrParcela = 0;
        public int IDCusto = 0;
        public int IDPlanoContas = 0;
        public decimal VlrRateio = 0;
    }

    /// <summary>
    /// Plain holder for the bank data of a cheque and the parcel number it is bound to.
    /// </summary>
    public class cls_Parcelas_Cheques
    {
        public int NrParcela_Vinculada = 0;
        public string CodBanco = "";
        public string NrTitulo = "";
        public string Agencia = "";
        public string CtaCorrente = "";
        public string NrCheque = "";
    }

    
    /// <summary>
    /// Value type for one installment. Copies made by assignment or by reading a List element are
    /// independent, so changes reach a list only if the element is written back.
    /// </summary>
    public struct ralmefenLancItem
    {
        private Draberix.Solus.Financeiro.ML.clsParamLancamentoFinanceiro _ParamLancamento;

        private int _IdLancamento;
        private int _CodVendedor;
        private int _CodSitTitulo;
        private int _CodOperacao;
        private int _CodFormaPgto;
        private int _NrSeqParc;
        private int _IdRef; // IDRef
        private int _CodCliForn; // Cod. Cliente/Fornecedor

        private string _DescrCliForn;
        private string _DescrSitTitulo;
        private string _DescrFormaPgto;
        private string _DescrOperacao;
        private string _DescrVendedor;
        private string _Historico;
        private string _CodBanco;
        private string _DescrBanco;
        private string _Agencia;
        private string _CtaCorrente;
        private string _NrCheque;
        private string _NumeroTitulo;
        private string _LancTelas;

        private decimal _PercJurosFinan;
        private decimal _ValorForma;
        private decimal _ValorParcela;
        private decimal _ValorCompra;
        private decimal _ValorTaxaUn;            //Juros de parcelamento
        private decimal _ValorTaxaTotal;                //Juros de parcelamento

        private bool _IsCheque;

        private DateTime _DtVencimento;
        private DateTime _DtVencimentoOriginal;
        private DateTime _DtEmissao;

	    /// <summary>
	    /// Payment terms loaded once in the constructor from CDCONDPGTO.
	    /// </summary>
	    private Draberix.Solus.Financeiro.ML.ralmefenCondicao _Condicao;
        private Draberix.Solus.Financeiro.DO.TipoTransEnum _TipoTrans;
        private Draberix.Solus.Financeiro.BLL.ralmefenAdministradora _Administradora;


        /// <summary>
        /// Each construction runs several lookups against the database: for the client or supplier
        /// name, the title situation, the operation, the payment form, the bank and the seller.
        /// IdRef, LancTelas, CodCliForn, CodVendedor, DtEmissao, ValorCompra and TipoTrans come
        /// from aParams, not from separate arguments.
        /// </summary>
        public ralmefenLancItem(Draberix.Solus.Financeiro.ML.clsParamLancamentoFinanceiro aParams, 
            int aCodSitTitulo, 
            int aCodOperacao, 
            int aCodFormaPgto, 
            int aCondicao, 
            decimal aValorTaxaUn, 
            decimal aValorTaxaTotal, 
            decimal aValorForma, 
            decimal aValorParcela, 
            decimal aPercJurosFinan, 
            string aHistorico, 
            int aNrSeqParc, 
            string aNumeroTitulo, 
            DateTime aDtVencimento, 
            bool aIsCheque, 
            string aCodBanco, 
            string aAgencia, 
            string aCtaCorrente, 
            string aNrCheque, 
            int aCodVendedor, 
            Draberix.Solus.Financeiro.BLL.ralmefenAdministradora adm)
        {
            this._ParamLancamento = aParams;
            this._IdLancamento = 0;
            this._IdRef = aParams.IdRef;
            // LancTelas is taken from the parameter object's LetraNrTitulo. This same value later
            // goes to IDLANCTELAS and is used by VerificaTitulos and the removal calls.
            this._LancTelas = aParams.LetraNrTitulo;
            this._CodCliForn = aParams.CodCliForn;
            // Credit looks the name up in CDCLIENTES. Any other transaction type looks it up in
            // CDFORNECEDOR.
            this._DescrCliForn = aParams.TipoTrans == Financeiro.DO.TipoTransEnum.Credito ? Global.Dados.db.SQL("SELECT RAZAOSOCIAL FROM CDCLIENTES WHERE CODCLI = " + this._CodCliForn.ToString()).ToString() : Global.Dados.db.SQL("SELECT RAZAOSOCIAL FROM CDFORNECEDOR WHERE CODFORN = " + this._CodCliForn.ToString()).ToString();
            this._CodSitTitulo = aCodSitTitulo;
            this._CodOperacao = aCodOperacao;
            this._CodFormaPgto = aCodFormaPgto;
            this._DescrSitTitulo = Global.Dados.db.SQL("SELECT DESCRICAO FROM CDSIT_TITULO WHERE CODSIT_TITULO = " + aCodSitTitulo.ToString()).ToString();
            this._DescrOperacao = Global.Dados.db.SQL("SELECT DESCRICAO FROM CDOPERACAOFIN WHERE CODOPERACAO = " + aCodOperacao.ToString()).ToString();
            this._DescrFormaPgto = Global.Dados.db.SQL("SELECT DESCRICAO FROM CDFORMAPGTO WHERE CODFORMA = " + aCodFormaPgto.ToString()).ToString();
            this._ValorForma = aValorForma;
            this._ValorParcela = aValorParcela;
            this._ValorCompra = aParams.ValorCompra;
            this._ValorTaxaUn = aValorTaxaUn;
            this._ValorTaxaTotal = aValorTaxaTotal;
            this._PercJurosFinan = aPercJurosFinan;
            this._Historico = aHistorico;
            this._NrSeqParc = aNrSeqParc;
            this._NumeroTitulo = aNumeroTitulo;
            this._DtVencimento = aDtVencimento;
            // Both due dates start equal. Only DtVencimento is written to LANC_FIN, so
            // DtVencimentoOriginal keeps the first date if DtVencimento is changed afterwards.
            this._DtVencimentoOriginal = aDtVencimento;
            this._DtEmissao = aParams.DtEmissao;
            this._IsCheque = aIsCheque;
            this._CodBanco = aCodBanco;
            this._Agencia = aAgencia;
            this._CtaCorrente = aCtaCorrente;
            this._NrCheque = aNrCheque;
            // With a null or empty bank code no query is run and DescrBanco stays null.
            this._DescrBanco = String.IsNullOrEmpty(aCodBanco) ? null : Global.Dados.db.SQL("SELECT DESCRICAO FROM CDBANCOS WHERE CODBANCO = " + Global.Dados.dbu.QuotedStr(aCodBanco)).ToString();
            this._CodVendedor = aParams.CodVendedor; ;
            this._DescrVendedor = Global.Dados.db.SQL("SELECT C.NOME FROM CDCOLABORADORES C INNER JOIN CDVENDEDORES V ON (V.IDCDCOLABORADORES = C.IDCDCOLABORADORES) WHERE V.CODVENDEDOR = " + aParams.CodVendedor.ToString()).ToString();
            this._TipoTrans = aParams.TipoTrans;
            this._Administradora = adm;

            Draberix.Solus.Financeiro.ML.ralmefenCondicao RetCondicao;
            RetCondicao = new Draberix.Solus.Financeiro.ML.ralmefenCondicao();
            // If no payment-terms row matches, Condicao stays a default ralmefenCondicao with CodCond
            // 0.
            var dsCondPgto = Global.Dados.db.AsDataset("SELECT * FROM CDCONDPGTO WHERE CODCOND = " + aCondicao.ToString());
            if ((dsCondPgto != null) && (dsCondPgto.Tables.Count > 0) && (dsCondPgto.Tables[0].Rows.Count > 0))
            {
                RetCondicao.CodCond = Draberix.Class.ConvertValue.ToInt("CODCOND", dsCondPgto);
                RetCondicao.Descricao = Draberix.Class.ConvertValue.ToString("DESCRICAO", dsCondPgto);
                RetCondicao.PerAcresc = Draberix.Class.ConvertValue.ToDecimal("PERACRESC", dsCondPgto);
                RetCondicao.QtdParc = Draberix.Class.ConvertValue.ToInt("QTDPARC", dsCondPgto);
                RetCondicao.Venc1 = Draberix.Class.ConvertValue.ToInt("VENC1", dsCondPgto);
                RetCondicao.Venc2 = Draberix.Class.ConvertValue.ToInt("VENC2", dsCondPgto);
                RetCondicao.Venc3 = Draberix.Class.ConvertValue.ToInt("VENC3", dsCondPgto);
                RetCondicao.Venc4 = Draberix.Class.ConvertValue.ToInt("VENC4", dsCondPgto);
                RetCondicao.Venc5 = Draberix.Class.ConvertValue.ToInt("VENC5", dsCondPgto);
                RetCondicao.Venc6 = Draberix.Class.ConvertValue.ToInt("VENC6", dsCondPgto);
                RetCondicao.Venc7 = Draberix.Class.ConvertValue.ToInt("VENC7", dsCondPgto);
                RetCondicao.Venc8 = Draberix.Class.ConvertValue.ToInt("VENC8", dsCondPgto);
                RetCondicao.Venc9 = Draberix.Class.ConvertValue.ToInt("VENC9", dsCondPgto);
                RetCondicao.Venc10 = Draberix.Class.ConvertValue.ToInt("VENC10", dsCondPgto);
                RetCondicao.Venc11 = Draberix.Class.ConvertValue.ToInt("VENC11", dsCondPgto);
                RetCondicao.Venc12 = Draberix.Class.ConvertValue.ToInt("VENC12", dsCondPgto);
            }
            this._Condicao = RetCondicao;
        }
        
        public int IdRef
        {
            get { return this._IdRef; }
        }
        
        public string LancTelas
        {
            get { return this._LancTelas; }
        }

        public int CodFormaPgto
        {
            get { return this._CodFormaPgto; }
        }

        public string DescrFormaPgto
        {
            get { return this._DescrFormaPgto; }
        }

        /// <summary>
        /// Purchase value plus total financing interest. For example, ValorCompra 1000 and
        /// ValorTaxaTotal 30 give 1030. GravarLog uses this as the total.
        /// </summary>
        public decimal ValorAPagar
        {
            get { return this._ValorCompra + this._ValorTaxaTotal; }
        }

        public Draberix.Solus.Financeiro.ML.clsParamLancamentoFinanceiro ParamsLancamento
        {
            get { return this._ParamLancamento; }
        }

        public Draberix.Solus.Financeiro.BLL.ralmefenAdministradora Administradora
        {
            get { return this._Administradora; }
            set { this._Administradora = value; }
        }
        
        public int IdLancamento
        {
            get { return this._IdLancamento; }
            set { this._IdLancamento = value; }
        }

        public Draberix.Solus.Financeiro.DO.TipoTransEnum TipoTrans
        {
            get { return this._TipoTrans; }
            set { this._TipoTrans = value; }
        }

        public int NrSeqParc
        {
            get { return this._NrSeqParc; }
            set { this._NrSeqParc = value; }
        }

        public int CodVendedor
        {
            get { return this._CodVendedor; }
            set { this._CodVendedor = value; }
        }

        public string CodBanco
        {
            get { return this._CodBanco; }
            set { this._CodBanco = value; }
        }

        public string DescrBanco
        {
            get { return this._DescrBanco; }
            set { this._DescrBanco = value; }
        }

        public string Agencia
        {
            get { return this._Agencia; }
            set { this._Agencia = value; }
        }

        public string CtaCorrente
        {
            get { return this._CtaCorrente; }
            set { this._CtaCorrente = value; }
        }

        public string NrCheque
        {
            get { return this._NrCheque; }
            set { this._NrCheque = value; }
        }

        public int CodSitTitulo
        {
            get { return this._CodSitTitulo; }
            set { this._CodSitTitulo = value; }
        }

        public int CodOperacao
        {
            get { return this._CodOperacao; }
            set { this._CodOperacao = value; }
        }

        public string DescrOperacao
        {
            get { return this._DescrOperacao; }
            set { this._DescrOperacao = value; } 
        }

        public string DescrVendedor
        {
            get { return this._DescrVendedor; }
            set { this._DescrVendedor = value; } 
        }

        public string DescrSitTitulo
        {
            get { return this._DescrSitTitulo; }
            set { this._DescrSitTitulo = value; } 
        }

        public decimal ValorForma
        {
            get { return this._ValorForma; }
            set { this._ValorForma = value; } 
        }

        public decimal ValorParcela
        {
            get { return this._ValorParcela; }
            set { this._ValorParcela = value; } 
        }

        public decimal ValorTaxaTotal
        {
            get { return this._ValorTaxaTotal; }
            set { this._ValorTaxaTotal = value; } 
        }


        public string Historico
        {
            get { return this._Historico; }
            set { this._Historico = value; } 
        }

        public decimal PercJurosFinan
        {
            get { return this._PercJurosFinan; }
            set { this._PercJurosFinan = value; } 
        }

        public DateTime DtVencimento
        {
            get { return this._DtVencimento; }
            set { this._DtVencimento = value; } 
        }

        public DateTime DtVencimentoOriginal
        {
            get { return this._DtVencimentoOriginal; }
            set { this._DtVencimentoOriginal = value; }
        }

        public DateTime DtEmissao
        {
            get { return this._DtEmissao; }
            set { this._DtEmissao = value; } 
        }

        public bool IsCheque
        {
            get { return this._IsCheque; }
            set { this._IsCheque = value; } 
        }

        public string NumeroTitulo
        {
            get { return this._NumeroTitulo; }
            set { this._NumeroTitulo = value; } 
        }

        public Draberix.Solus.Financeiro.ML.ralmefenCondicao Condicao
        {
            get { return this._Condicao; }
            set { this._Condicao = value; }
        }

        public decimal ValorTaxaUn
        {
            get { return this._ValorTaxaUn; }
            set { this._ValorTaxaUn = value; }
        }

        public decimal ValorCompra
        {
            get { return this._ValorCompra; }
            set { this._ValorCompra = value; }
        }

        public int CodCliForn
        {
            get { return this._CodCliForn; }
            set { this._CodCliForn = value; }
        }

        public string DescrCliForn
        {
            get { return this._DescrCliForn; }
            set { this._DescrCliForn = value; }
        }
    }

    /// <summary>
    /// Card operator settings copied into each installment. CodAdministradora 0 means no operator,
    /// and GravaParcela then stores CODADMINISTRADORA as null.
    /// </summary>
    public struct ralmefenAdministradora
    {
	    public int CodAdministradora;
	    public string Nome;
        public int CodForn;

	    public int CodPlanoContaPagar;
	    public int CodCentroCustoPagar;
	    public int CodPlanoContaReceber;
	    public int CodCentroCustoReceber;

        public int CodFormaPgto;

        /// <summary>
        /// Percentage, not a fraction: 2.5 means 2.5 percent of the installment value.
        /// </summary>
        public decimal PercTaxaAdm;
        public bool PegaVenc_Cli;
        public int ForaQtdeDias;

        public int DiasReembolso;

        public bool Checa_Dados_Cli;
        /// <summary>
        /// When true, credit installments through this operator are stored as BT.
        /// Lanc_Bt_Financ_Pagar plays the same role for debit.
        /// </summary>
        public bool Lanc_Bt_Financ_Receber;
        public bool Lanc_Bt_Financ_Pagar;

        /// <summary>
        /// Returns an empty string instead of null when Nome is missing.
        /// </summary>
        public override string ToString()
        {
            return (!String.IsNullOrEmpty(Nome) ? Nome : "");
        }
    }

    /// <summary>
    /// Both Pagos overloads write their result to one static field, which ValorTitulos reads. That
    /// value is shared by every caller and only reflects the most recent call.
    /// </summary>
    public class VerificaTitulos
    {
        private static decimal dcmValorTitulos;

        public static decimal ValorTitulos
        {
            get { return dcmValorTitulos; }
        }
        
        /// <summary>
        /// Resets the total to 0, then sums VLRTITULO over all settled credit rows for this IdRef
        /// and LancTelas. Example: rows of 100 and 50 give ValorTitulos 150 and true. With no rows,
        /// the result is false and the total is 0.
        /// </summary>
        public static bool Pagos(Database.DatabaseConnection db, Database.dbUtils dbu, int aIDRef, string aLancTelas)
        {
            dcmValorTitulos = 0;
            var dsLanc = db.AsDataset("SELECT NRTITULO, VLRTITULO FROM LANC_FIN WHERE IDREF = " + aIDRef.ToString() + " AND IDLANCTELAS = " + dbu.QuotedStr(aLancTelas) + " AND TIPOTRANS = " + dbu.QuotedStr("C") + " AND STATUS = " + dbu.QuotedStr("BT"), "LANC_FIN");
            var Res = (dsLanc != null) && (dsLanc.Tables.Count > 0) && (dsLanc.Tables[0].Rows.Count > 0);
            if (Res)
            {
                for (int I = 0; I <= dsLanc.Tables[0].Rows.Count - 1; I++)
                {
                    dcmValorTitulos += Draberix.Class.ConvertValue.ToDecimal("VLRTITULO", I, dsLanc);
                }
            }

            return Res;
        }
        
        /// <summary>
        /// Checks settled credit entries by title number instead of by IdRef. Unlike the other
        /// overload, it does not reset ValorTitulos, so after a false result the total from an
        /// earlier call remains.
        /// </summary>
        public static bool Pagos(Database.DatabaseConnection db, Database.dbUtils dbu, string strTipoTitulo, string strNumeroTitulo)
        {
            var res = false;
            
            try
            {
                // The number is left-padded with zeros to ten characters and given a trailing
                // wildcard. Example: type V and number 123 match V0000000123 followed by anything.
                // Longer numbers are not cut.
                string nrTituloLike = strTipoTitulo + strNumeroTitulo.PadLeft(10, '0') + "%";
                var dsLanc = db.AsDataset("SELECT DISTINCT STATUS, VLRTITULO FROM LANC_FIN WHERE NRTITULO LIKE " + dbu.QuotedStr(nrTituloLike) + " AND TIPOTRANS = " + dbu.QuotedStr("C"), "LANC_FIN");
                if ((dsLanc != null) && (dsLanc.Tables.Count > 0) && (dsLanc.Tables[0].Rows.Count > 0))
                {
                    for (int I = 0; I <= dsLanc.Tables[0].Rows.Count - 1; I++)
                    {
                        if (Draberix.Class.ConvertValue.ToString("STATUS", I, dsLanc) == "BT")
                        {
                            // Each BT row overwrites the total instead of adding to it, so the
                            // last BT row read decides ValorTitulos. DISTINCT merges rows with the
                            // same status and value.
                            dcmValorTitulos = Draberix.Class.ConvertValue.ToDecimal("VLRTITULO", I, dsLanc);
                            res = true;
                        }
                    }
                }
                else
                    res = false;
            }
            catch (Exception ex)
            {
                // Any database or conversion error, including a null strNumeroTitulo, is logged
                // and reported as false.
                Global.logEv.Save(ex);
                res = false;
            }

            return res;
        }
    }

    /// <summary>
    /// Cancels stored entries by running UPDATEs right away, unlike clsLancamentoFinanceiro, which
    /// only queues statements.
    /// </summary>
    public static class CancelarLancamento
    {
        public static void Start(Database.DatabaseConnection aDatabase, Database.dbUtils aDbUtils, int idRef, string lancTelas)
        {
            List<int> lstLancamentos = new List<int>();

            // Collects every LANC_FIN id for the IdRef and LancTelas, whatever their status or
            // type. If nothing is found, nothing is updated.
            var dsLancamentos = aDatabase.AsDataset("SELECT IDLANCFIN FROM LANC_FIN WHERE IDREF = " + idRef.ToString() + " AND IDLANCTELAS = " + aDbUtils.QuotedStr(lancTelas), "LANC_FIN");
            if ((dsLancamentos != null) && (dsLancamentos.Tables.Count > 0) && (dsLancamentos.Tables[0].Rows.Count > 0))
            {
                foreach (System.Data.DataRow Row in dsLancamentos.Tables[0].Rows)
                {
                    try
                    {
                        // A row whose id cannot be converted is logged and skipped, and the
                        // remaining rows are still cancelled.
                        lstLancamentos.Add(Draberix.Class.ConvertValue.ToInt(Row["IDLANCFIN"].ToString()));
                    }
                    catch (Exception ex)
                    {
                        new Draberix.Log_Events.LogEvents().Save(ex);
                    }
                }

                if (lstLancamentos.Count > 0)
                {
                    foreach (int I in lstLancamentos)
                    {
                        Start(aDatabase, I);
                    }
                }
            }
        }

        /// <summary>
        /// The update runs on aDatabase, while the cancellation date comes from the server clock of
        /// Global.Dados.db.
        /// </summary>
        public static void Start(Database.DatabaseConnection aDatabase,int idLancamento)
        {
            var dtAtual = Global.Dados.db.DateTimeServer();
            string dataAtual = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(Database.enmTypeDateField.Date, dtAtual));

            // Sets STATUS to CA and stamps DTCANCEL. Rows stay in the table, and an unknown id
            // simply changes nothing.
            aDatabase.ToModify("UPDATE LANC_FIN SET STATUS = 'CA', DTCANCEL = " + dataAtual + " WHERE IDLANCFIN = " + idLancamento.ToString());
        }
    }

}

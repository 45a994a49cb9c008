/*
 * Builds one financial entry in memory before it is saved. iniciar resets the entry and setCredito
 * or setDebito fixes its direction. Each addForma call then adds a payment form, works out its
 * condition's discount, surcharge and fee, and splits the net amount into instalments with due
 * dates, plus fee instalments when there is an administradora; it then lowers the remaining
 * balance. The entry is reached through the MdLancamento type, not through an instance field, so
 * all these methods read and write the same state. Failures are logged through the
 * ExceptionHandler and become false, empty or zero results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Esta Classe disponibiliza metodos para que os dados de um lançamento financeiro
    /// sejam "montados", para possterior gravação no BD usando :
    /// Classe MdLancFinanceiro, que por sua vez, puxar para dentro todas as classes necessarias
    /// para efetuar a inserção do lançamento e seus Itens no BD 
    /// </summary>
    public class BsLancFinanceiro
    {
        /// <summary>
        /// Connection for every query here; its provider also picks the query variant in the
        /// constructor.
        /// </summary>
        private DatabaseConnection db;
        /// <summary>
        /// Company id handed to the three helper objects, used by the four-argument addAdmParcela
        /// and by the fallback administradora load in the five-argument one; addForma uses its own
        /// IdEmpresa argument instead.
        /// </summary>
        private int idEmpresa;
        /// <summary>
        /// Receives every logged failure, directly in iniciar and calcularRestante and otherwise
        /// through GravaLog.
        /// </summary>
        private ExceptionHandler trataErro;
        public MdLancFin Tab = new MdLancFin();
        public EnmTipoErro _msgErro = EnmTipoErro.Nenhum;
        /// <summary>
        /// The three helpers are created in the constructor with the same connection, handler and
        /// company id as this instance.
        /// </summary>
        public BsLancFinTituloRateio BsLancFinRateios;
        public BsLancFinCheque BsLancCheques;
        public BsLancFinConta BsLancContas;
        /// <summary>
        /// Pdv when the connection is Firebird, Servidor otherwise; addForma uses it to choose the
        /// form query, and setCreditoCliente looks up customer credit only when it is not Pdv.
        /// </summary>
        private EnmTipoPesquisaFinanceiro tipoPesquisaBanco;
        private int idLancFin;
        private int nrSequenciaParcela;
        /// <summary>
        /// Form code that addForma treats as payment with customer credit; with the constructor
        /// default of -99 only a form coded -99 takes that path.
        /// </summary>
        private int idFormaPgtoCredito;
        /// <summary>
        /// Set again by each addForma call and copied to the new form's IsDevolucao; it is true
        /// only when the form is the credit form and some credit was actually taken.
        /// </summary>
        private bool isDevolucao = false;

        public BsLancFinanceiro(DatabaseConnection Db, ExceptionHandler trataErro, int idFormaPgtoCredito = -99, int IdEmpresa = -1)
        {
            db = Db;
            // Chooses the query style once per instance, so a connection whose provider changes
            // later keeps the mode chosen here.
            tipoPesquisaBanco = (db.Provider == DbConnectionProvider.Firebird ? EnmTipoPesquisaFinanceiro.Pdv : EnmTipoPesquisaFinanceiro.Servidor);
            idEmpresa = IdEmpresa;
            this.trataErro = trataErro;
            this.idFormaPgtoCredito = idFormaPgtoCredito;
            BsLancFinRateios = new BsLancFinTituloRateio(db, trataErro, idEmpresa);
            BsLancCheques = new BsLancFinCheque(db, trataErro, idEmpresa);
            BsLancContas = new BsLancFinConta(db, trataErro, idEmpresa);
        }

        /// <summary>
        /// Base query with one row per condition allowed on a form: description, condition code,
        /// the highest instalment number as instalment count, the form's fixed fee, and the
        /// surcharge and discount percentages. Its aliases are the column names
        /// preencheCamposCondicao reads, so a simulation table given to the DataTable overloads
        /// must use the same names. Callers append a WHERE clause and then ordemPesquisaCondicao.
        /// </summary>
        public string selectPesquisaCondicao = " " +
                                                            " SELECT C.DESCRICAO, A.id_cond_pgto AS CODCOND, " +
                                                            " (SELECT MAX(num_parcela) FROM cad_cond_pgto_parcela WHERE id_cond_pgto = A.id_cond_pgto) AS QTDPARC,  " +
                                                            " F.vlr_taxa_pgto AS TAXA, " +
                                                            " A.perc_acrescimo AS ACRESCIMO, " +
                                                            " A.perc_desconto AS DESCONTO  " +
                                                            " FROM cad_forma_cond_pgto A " +
                                                            " INNER JOIN cad_cond_pgto C ON C.id_cond_pgto = A.id_cond_pgto " +
                                                            " INNER JOIN cad_forma_pgto F ON A.id_forma_pgto = F.id_forma_pgto ";
        /// <summary>
        /// Sorts by the third select column, QTDPARC, so conditions with fewer instalments come
        /// first, then by description.
        /// </summary>
        public string ordemPesquisaCondicao = " ORDER BY 3, C.DESCRICAO";

        /// <summary>
        /// % de desconto adicional da condição quendo for TEF
        /// </summary>
        public decimal PercDescTef { get; set; }
        /// <summary>
        /// Propriedade utilizada por alguns terminais de PDV onde não existe Condição de pagamento na venda
        /// </summary>
        public bool VendaSemCond { get; set; }
        /// <summary>
        /// Taxa para calculo da forma de pagamento, quando a mesma não possui condição de pagamento
        /// </summary>
        public decimal TaxaFormaCond { get; set; }
        /// <summary>
        /// Passa as informações iniciais para montar um novo lançamento financeiro em memória.
        /// </summary>
        /// <param name="stInicial">Estrutura que paramtetriza as primeiras transações no método</param>
        public bool iniciar(RalmefenInicial stInicial)
        {
            // Delegates with truncar false, so totals are rounded to two places away from zero
            // instead of truncated.
            return iniciar(stInicial, false);
        }
        /// <summary>
        /// Passa as informações iniciais para montar um novo lançamento financeiro em memória.
        /// </summary>
        /// <param name="stInicial">Estrutura que paramtetriza as primeiras transações no método</param>
        /// <param name="truncar">Se verdadeiro o decimal sera truncado após consultas no servidor</param>
        public bool iniciar(RalmefenInicial stInicial, bool truncar)
        {
            Boolean result;

            try
            {
                // The origin letter comes from retornaIdLanceTelas; an origin missing from its
                // switch stores an empty string.
                MdLancamento.IdLancTelas = retornaIdLanceTelas(stInicial.aOrigemLancamento);
                MdLancamento.DtEmissao = stInicial.dtEmissao;
                // With truncar the total is cut to two places, so 10.456 becomes 10.45; without
                // it, it becomes 10.46. VlrRestante gets the same rule, so gross and balance start
                // equal with nothing paid.
                MdLancamento.VlrTotalBruto = stInicial.vlrTotal.ToDecimal(2, truncar ? RoundingRule.Truncate : RoundingRule.AwayFromZero);                
                MdLancamento.VlrDescAcreCond = 0;
                MdLancamento.VlrRestante = stInicial.vlrTotal.ToDecimal(2, truncar ? RoundingRule.Truncate : RoundingRule.AwayFromZero);
                MdLancamento.CodLoja = stInicial.codLoja;
                MdLancamento.CodUser = stInicial.codUser;
                // Paid amount, change and fees are zeroed and the form list replaced so a reused
                // instance starts clean; leftovers from the previous entry would otherwise still
                // count in the balance.
                MdLancamento.VlrPago = 0;
                MdLancamento.VlrTroco = 0;
                MdLancamento.VlrTaxa = 0;
                MdLancamento.VlrTotalTaxa = 0;
                MdLancamento.FormaPagamento = new List<MdFormaPgto>();
                MdLancamento.EnmOrigemLancamento = stInicial.aOrigemLancamento;
                // Running instalment counter that montaNrTitulo uses for the "/n" suffix, so
                // numbering restarts with each entry.
                MdLancamento.NumParcelas = 0;
                MdLancamento.CodSituacaoTitulo = 0;
                MdLancamento.Rateios.Clear();
                // A caller idRef other than zero is kept; zero asks the database for the next
                // identity of lanc_fin_titulo, which also becomes the title number below when no
                // idNumTitulo is given.
                MdLancamento.IdRef = (stInicial.idRef != 0 ? stInicial.idRef : db.GetNextIdentID("lanc_fin_titulo"));
                MdLancamento.VlrCreditoCliente = 0;
                MdLancamento.VlrPagoComCreditos = 0;
                MdLancamento.NaoCalcularAcrescCondPagto = false;
                // The net total starts equal to gross; addCondicaoPagto and delForma later add
                // condition variation and fees to it.
                MdLancamento.VlrTotalLiquido = MdLancamento.VlrTotalBruto;
                MdLancamento.ObjForma = new MdFormaPgto();
                MdLancamento.VlrDescAcreCondTemporario = 0;
                MdLancamento.VlrTaxaTemporaria = 0;
                if (null != stInicial.ItensVenda)
                {
                    MdLancamento.ObjItensVenda = stInicial.ItensVenda;
                }
                else
                {
                    MdLancamento.ObjItensVenda = null;
                }

                // Only a credit entry stores the party as customer and loads its available credit;
                // every other type stores it as supplier. This branch does not set
                // MdLancamento.EnmTipoLancamento, which setCredito or setDebito must set before
                // addForma.
                if (stInicial.oTipoLancamento == EnmTipoLancamento.Credito)
                {
                    MdLancamento.CodCliente = stInicial.oCodCliForn;
                    // Runs after VlrCreditoCliente was zeroed above, so on the Pdv side, where
                    // setCreditoCliente queries nothing, the credit stays zero.
                    setCreditoCliente(MdLancamento.CodCliente);
                }
                else
                {
                    MdLancamento.CodFornecedor = stInicial.oCodCliForn;
                }
                // Compared only with the empty string; a null idNumTitulo is kept as null. With
                // idRef 1234 and no title the title number becomes "1234".
                MdLancamento.IdNumTitulo = (stInicial.idNumTitulo != "" ? stInicial.idNumTitulo : MdLancamento.IdRef.ToString());
                MdLancamento.IndiceCondicaoPagamento = stInicial.IndiceCondicaoPagamento;
                result = true;

            }
            catch (Exception error)
            {
                // Any failure, including the identity lookup, is reported with the "base" tag and
                // gives false; fields assigned before the failure keep their new values, so the
                // entry is only partly reset.
                trataErro.Handle(error, "base", "Falha ao executar o método iniciar! " + (!string.IsNullOrEmpty(error.Message) ? error.Message : string.Empty));
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Indica que o lancamento é do tipo CREDITO.
        /// </summary>
        /// <param name="codCliente">Código do cliente</param>
        public bool setCredito(int codCliente)
        {
            try
            {
                // Direction read by addForma to adjust administradora due dates and by
                // addAdmParcela to choose the receivable cost centre and account plan.
                MdLancamento.EnmTipoLancamento = EnmTipoTransacao.Credito;
                MdLancamento.CodCliente = codCliente;
                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Erro ao setar o lançamento como crédito!");
                return false;
            }
        }

        /// <summary>
        /// Indica que o lancamento é do tipo DEBITO.
        /// </summary>
        /// <param name="codFornecedor">Código do fornecedor</param>
        public bool setDebito(int codFornecedor)
        {
            try
            {
                // For a debit entry addAdmParcela uses the payable cost centre and account plan,
                // and addForma skips the administradora due-date adjustment.
                MdLancamento.EnmTipoLancamento = EnmTipoTransacao.Debito;
                MdLancamento.CodFornecedor = codFornecedor;
                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Erro ao setar o débito do lançamento!");
                return false;
            }
        }

        /// <summary>
        /// Adiciona uma nova forma de pagamento ao lançamento financeiro, prepara ele para ser gravado no banco.
        /// </summary>
        /// <param name="codForma">Código da forma</param>
        /// <param name="codCond">Código da condição</param>
        /// <param name="codAdm">Código de administradora</param>
        /// <param name="vlrTotal">Valor total da forma</param>
        /// <param name="vlrUsuario">Valor que usuário indicou</param>
        /// <param name="vlrTroco">Troco para a forma se for dinheiro</param>
        /// <param name="clsCheques">Classe que contém vários cheques.</param>
        /// <param name="tipoCalculo">Tipo do calculo da forma de pagamento</param>
        /// <returns>Verdadeiro e falso</returns>
        public bool addForma(int IdEmpresa, out string msgErro, int codForma, int codCond, int codAdm, decimal vlrTotal, decimal vlrUsuario, decimal vlrTroco, List<MdCheque> clsCheques = null, EnmTipoCalculo tipoCalculo = EnmTipoCalculo.Dentro)
        {
            try
            {
                // Both error channels are cleared: msgErro collects text from each step below, and
                // MdLancamento.MsgErro carries the credit-check result.
                msgErro = null;
                MdLancamento.MsgErro = EnmTipoErro.Nenhum;
                // Once nothing is left to pay the call adds nothing and, with msgErro still null,
                // returns true.
                if (MdLancamento.VlrRestante > 0)
                {
                    isDevolucao = false;                
                    // Customer-credit path. With credit 50.00, 30.00 already used and a request of
                    // 40.00 the check fails, so the amount becomes 50 − 30 = 20.00. With no credit
                    // at all the amount is zero and the method returns false with msgErro null;
                    // the reason is then only in MdLancamento.MsgErro.
                    if (codForma == idFormaPgtoCredito)
                    {
                        if (!verificaCreditoCliente(MdLancamento.CodCliente, vlrTotal))
                        {
                            vlrTotal = MdLancamento.VlrCreditoCliente - MdLancamento.VlrPagoComCreditos;
                        }
                        if (vlrTotal == 0)
                        {
                            return false;
                        }
                        // Recorded before the form is built, so a later credit form on the same
                        // entry is checked against the reduced credit.
                        MdLancamento.VlrPagoComCreditos += vlrTotal;
                        isDevolucao = true;
                    }
                    
                    string strSql = "";
                    // The Pdv query selects the constant -1 for the operation, cost-centre and
                    // account-plan columns, so the same GetCell reads below work on both kinds of
                    // database.
                    if (tipoPesquisaBanco == EnmTipoPesquisaFinanceiro.Pdv)
                    {
                        strSql = " SELECT id_forma_pgto, -1 AS id_opera_fin, descricao, vlr_taxa_pgto, " +
                                 " -1 AS IDCENTROCUSTO, -1 AS IDPLANOCONTAS, -1 AS IDCENTROCUSTOPEDVDA, -1 AS IDPLANOCONTASPEDVDA " +
                                 " FROM cad_forma_pgto WHERE id_forma_pgto = ";
                    }
                    else
                    {
                        strSql = " SELECT * FROM cad_forma_pgto WHERE id_forma_pgto = ";
                    }
                    // The form code is quoted with the framework's ToQuoted before it is appended
                    // to the WHERE clause.
                    DataSet dst = db.GetDataSet(strSql + codForma.ToString().ToQuoted());


                    // A new ObjForma is the target of every later step in this call:
                    // addCondicaoPagto, addParcelas and addCheques all write into it before it is
                    // appended to FormaPagamento.
                    MdLancamento.ObjForma = new MdFormaPgto();
                    MdLancamento.ObjForma.CodForma = dst.GetCell<int>("id_forma_pgto");
                    MdLancamento.ObjForma.CodOperacao = dst.GetCell<int>("id_opera_fin");
                    MdLancamento.ObjForma.Descricao = dst.GetCell<string>("descricao");
                    MdLancamento.ObjForma.VlrBruto = vlrTotal;
                    MdLancamento.ObjForma.VlrTroco = vlrTroco;
                    MdLancamento.ObjForma.DtEmissao = MdLancamento.DtEmissao;
                    // The index is the list size when the form is added, 0 for the first and 1 for
                    // the second; delForma matches forms by this value and instalments copy it as
                    // IdxForma. It is not renumbered when an earlier form is removed.
                    MdLancamento.ObjForma.IdxLancamento = MdLancamento.FormaPagamento.Count;
                    MdLancamento.ObjForma.IdCentroCusto = dst.GetCell<int>("IDCENTROCUSTO");
                    MdLancamento.ObjForma.IdPlanoContas = dst.GetCell<int>("IDPLANOCONTAS");
                    MdLancamento.ObjForma.IdCentroCustoPedVda = dst.GetCell<int>("IDCENTROCUSTOPEDVDA");
                    MdLancamento.ObjForma.IdPlanoContasPedVda = dst.GetCell<int>("IDPLANOCONTASPEDVDA");
                    MdLancamento.ObjForma.VlrTaxaDaForma = dst.GetCell<decimal>("vlr_taxa_pgto");
                    MdLancamento.ObjForma.IsDevolucao = isDevolucao;
                    MdLancamento.ObjForma.CodAdm = codAdm;
                    MdLancamento.ObjForma.tipoCalculo = tipoCalculo;

                    // Due dates are the condition's instalment day offsets added to the issue
                    // date; an empty list means the condition has no instalment rows or the lookup
                    // failed, and the form is rejected with that message.
                    List<DateTime> datasVencimento = getVencOfCond(MdLancamento.DtEmissao, codCond);

                    if (datasVencimento.Count == 0)
                    {
                        msgErro = "Não existem parcelas associadas a esta condição de pagamento.";
                        return false;
                    }

                    
                    // For a credit entry with an administradora the dates are moved to billing
                    // days. cliVenc starts as the day of the first computed due date and becomes
                    // the customer's card due day when the administradora uses customer due dates.
                    if (MdLancamento.EnmTipoLancamento == EnmTipoTransacao.Credito)
                    {
                        if (codAdm != 0)
                        {
                            int cliVenc = datasVencimento[0].Day;
                            MdLancamento.ObjAdministradora = new MdAdministradora(IdEmpresa, codAdm, db);
                            if (MdLancamento.ObjAdministradora.PegaVencCli)
                            {
                                cliVenc = getVctoCartaoCliente(MdLancamento.CodCliente);
                            }

                            // A failure here only adds a message; the remaining steps still run
                            // with the dates as they were left.
                            if (!ajustaDataVencimentoAdm(ref datasVencimento, MdLancamento.ObjAdministradora.PegaVencCli, cliVenc, MdLancamento.ObjAdministradora.ForaQtdeDias))
                            {
                                msgErro += "Erro ao calcular a data de vencimento da administradora " + (MdLancamento.ObjAdministradora.Nome) + ".\n";
                            }
                        }
                    }

                    // The fee comes from an earlier setTaxa call and is added to VlrTotalTaxa but
                    // not cleared here, so limparTaxaTemporaria must run before the next addForma
                    // or the same fee is counted again.
                    MdLancamento.VlrTaxa = MdLancamento.VlrTaxaTemporaria;
                    MdLancamento.VlrTotalTaxa += MdLancamento.VlrTaxa;
                    MdLancamento.VlrTroco += vlrTroco;

                    // Must come before addParcelas, which divides the condition's VlrLiquido and
                    // VlrVariacao set here. vlrTotal is passed by reference and, for the Dentro
                    // type, grows by the condition variation before calcularRestante uses it.
                    if (!addCondicaoPagto(codForma, codCond, ref vlrTotal, vlrUsuario, vlrTroco, tipoCalculo))
                    {
                        msgErro += "Erro ao adicionar R$ " + vlrTotal.ToString("#,##0.00") + " à forma de pagamento " + MdLancamento.ObjForma.Descricao + ".\n";
                    }
                    string outMsg;
                    // Steps after a failure still run and append their own text, so msgErro can
                    // hold several lines.
                    if (!addParcelas(codCond, datasVencimento, out outMsg))
                    {
                        msgErro += outMsg;
                    }
                    // Cheques are attached to the instalments just built, one per instalment by
                    // position.
                    if (clsCheques != null)
                    {
                        if (!addCheques(clsCheques))
                        {
                            msgErro += "Erro ao adicionar os cheques do pagamento de R$ " + vlrTotal.ToString("#,##0.00") + ".\n";
                        }
                    }
                    // Copies the condition totals onto the form, where delForma later sums them.
                    if (MdLancamento.ObjForma.ObjCondicao != null)
                    {
                        MdLancamento.ObjForma.VlrAcrescimo = MdLancamento.ObjForma.ObjCondicao.VlrAcrescimo;
                        MdLancamento.ObjForma.VlrDesconto = MdLancamento.ObjForma.ObjCondicao.VlrDesconto;
                        MdLancamento.ObjForma.VlrLiquido = MdLancamento.ObjForma.ObjCondicao.VlrLiquido;
                    }
                    MdLancamento.FormaPagamento.Add(MdLancamento.ObjForma);
                    // Example: gross 100.00 with a 5% discount condition, no fee and Dentro.
                    // vlrTotal 100 becomes 95, VlrDescAcreCond is −5, and the balance is 100 − 5 +
                    // 0 − 95 = 0.
                    if (!calcularRestante(vlrTotal))
                    {
                        msgErro += "Erro ao calcular o valor restante.\n";
                    }
                }
                // Success only when no step added text; the form was already added to
                // FormaPagamento, so it stays there even when this returns false.
                return string.IsNullOrEmpty(msgErro);
            }
            catch (Exception exc)
            {
                // An exception replaces any collected messages with one generic line.
                GravaLog(exc, "Falha ao adicionar uma forma no lançamento financeiro!");
                msgErro = "Exceção ao adicionar a forma de pagamento.\n";
                return false;
            }
        }

        /// <summary>
        /// Deletar uma forma de pagamento do lançamento.
        /// </summary>
        /// <param name="idxForma">Indice da forma de pagamento.</param>
        /// <returns>Verdadeiro ou falso.</returns>
        public bool delForma(int idxForma, out string msgErro)
        {
            msgErro = null;
            try
            {
                // Totals are rebuilt by summing every form except the removed one, matched by
                // IdxLancamento rather than by list position.
                int idxLanc = MdLancamento.FormaPagamento[idxForma].IdxLancamento;
                MdLancamento.VlrTotalTaxa = MdLancamento.FormaPagamento.Sum(f => (f.IdxLancamento == idxLanc) ? 0 : f.VlrTaxaDaForma);
                // Paid amount is each remaining form's net value plus its change.
                MdLancamento.VlrPago = MdLancamento.FormaPagamento.Sum(f => (f.IdxLancamento == idxLanc) ? 0 : f.VlrLiquido + f.VlrTroco);
                MdLancamento.VlrTroco = MdLancamento.FormaPagamento.Sum(f => (f.IdxLancamento == idxLanc) ? 0 : f.VlrTroco);
                MdLancamento.VlrDescAcreCond = MdLancamento.FormaPagamento.Sum(f => (f.IdxLancamento == idxLanc) ? 0 : (f.VlrAcrescimo - f.VlrDesconto));
                // Example: gross 100.00 with one remaining form of net 60.00 and no change, fee or
                // variation gives a balance of 100 + 0 + 0 + 0 − 60 = 40.00 and a net total of
                // 100.00.
                MdLancamento.VlrRestante = Math.Round(MdLancamento.VlrTotalBruto + MdLancamento.VlrDescAcreCond + MdLancamento.VlrTotalTaxa + MdLancamento.VlrTroco - MdLancamento.VlrPago, 2);
                MdLancamento.VlrTotalLiquido = Math.Round(MdLancamento.VlrTotalBruto + MdLancamento.VlrDescAcreCond + MdLancamento.VlrTotalTaxa, 2);
                // Removal comes after the sums; an index out of range throws at the first read
                // above, before any total is changed, and the method returns false.
                MdLancamento.FormaPagamento.RemoveAt(idxForma);                
                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao tentar realizar a exclusão de uma forma!");
                msgErro = "Exceção ao deletar a forma de pagamento";
                return false;
            }
        }

        /// <summary>
        /// Determina a condição de pagamento para a forma.
        /// </summary>
        /// <param name="oCodForma">Código da forma.</param>
        /// <param name="oCodCond">Código da condição.</param>
        /// <param name="oVlrTotal">Valor total da forma.</param>
        /// <param name="tipoCalculo">Tipo do calculo da forma.</param>
        /// <returns>Verdadeiro ou falso.</returns>
        private bool addCondicaoPagto(int oCodForma, int oCodCond, ref decimal oVlrTotal, decimal oVlrUsuario, decimal oVlrTroco, EnmTipoCalculo tipoCalculo)
        {
            try
            {
                // The condition is read from the database for this form and condition; when the
                // pair has no row, only the form's own fee is applied.
                MdLancamento.ObjForma.ObjCondicao = preencherCondicao(oCodForma, oCodCond, oVlrTotal, oVlrUsuario, oVlrTroco);
                // Variation minus fee leaves only surcharge minus discount. For a 5% discount on
                // 100.00 with a 2.00 fee, the variation is 2 + 0 − 5 = −3.00, and −5.00 is added
                // here.
                MdLancamento.VlrDescAcreCond += MdLancamento.ObjForma.ObjCondicao.VlrVariacao - MdLancamento.ObjForma.ObjCondicao.VlrTaxa;
                // The staged preview from setVlrDescAcreCond is dropped now that the real
                // condition is applied.
                MdLancamento.VlrDescAcreCondTemporario = 0;
                MdLancamento.VlrTotalLiquido = MdLancamento.VlrTotalBruto + MdLancamento.VlrDescAcreCond + MdLancamento.VlrTotalTaxa;

                // With Dentro the form amount absorbs the variation; with any other type the
                // amount stays as given and the variation shows only in the totals.
                if (tipoCalculo == EnmTipoCalculo.Dentro)
                {
                    oVlrTotal = oVlrTotal + MdLancamento.ObjForma.ObjCondicao.VlrVariacao;
                }

                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao adicionar a condição à forma de pagamento!");
                return false;
            }
        }

        /// <summary>
        /// Prenche a classe MdCondicaoPgto baseada na simulação do motor de pagamento.
        /// </summary>
        /// <param name="dtSimulCondPgto">Datatable com a simulação do draberix.</param>
        /// <param name="codForma">Código da forma a qual será calculada a condição.</param>
        /// <param name="codCond">Código da condição de pagamento.</param>
        /// <param name="vlrBruto">Valor sem os calculos de descontos e acréscimos.</param>
        /// <param name="vlrUsuario">Valor informado pelo usuário.</param>
        /// <param name="vlrTroco">Troco para a forma se for dinheiro.</param>
        /// <returns>A condição de pagamento.</returns>
        public MdCondicaoPgto preencherCondicao(DataTable dtSimulCondPgto, int codForma, int codCond, decimal vlrBruto, decimal vlrUsuario, decimal vlrTroco)
        {
            try
            {
                List<MdCondicaoPgto> condicoes = new List<MdCondicaoPgto>();
                // Keeps the simulated rows of this condition; only the first one is used below.
                DataTable dtCondicao = dtSimulCondPgto.Select("id_cond_pgto = " + codCond.ToString()).CopyToDataTable();
                MdCondicaoPgto condicao = new MdCondicaoPgto(vlrTroco);
                // With a row, the percentages and fee come from the simulation; otherwise the
                // form-only fallback reads the form's fee from the database.
                if (dtCondicao.Rows != null)
                    if (dtCondicao.Rows.Count > 0)
                        condicao = preencheCamposCondicao(dtCondicao, 0, vlrBruto, vlrUsuario, vlrTroco, false);
                    else
                        condicao = preencheCamposCondicao(codForma, vlrBruto, vlrUsuario, vlrTroco);
                else
                    condicao = preencheCamposCondicao(codForma, vlrBruto, vlrUsuario, vlrTroco);

                return condicao;
            }
            catch (Exception exc)
            {
                // Failure gives a bare MdCondicaoPgto(0) instead of null, so callers always get an
                // object.
                GravaLog(exc, "Falha ao calcular os valores das condição de pagamento!");
                return new MdCondicaoPgto(0);
            }
        }

        /// <summary>
        /// Prenche a classe MdCondicaoPgto baseada no banco de dados.
        /// </summary>
        /// <param name="codForma">Código da forma a qual será calculada a condição.</param>
        /// <param name="codCond">Código da condição de pagamento.</param>
        /// <param name="vlrBruto">Valor sem os calculos de descontos e acréscimos.</param>
        /// <param name="vlrUsuario">Valor informado pelo usuário.</param>
        /// <param name="vlrTroco">Troco para a forma se for dinheiro.</param>
        /// <returns>A condição de pagamento.</returns>
        public MdCondicaoPgto preencherCondicao(int codForma, int codCond, decimal vlrBruto, decimal vlrUsuario, decimal vlrTroco)
        {
                
            try
            {

                List<MdCondicaoPgto> condicoes = new List<MdCondicaoPgto>();
                string strSql = null;

                // Filters the shared base query on both the form and the condition code; only the
                // first row is used.
                strSql = selectPesquisaCondicao + " WHERE A.id_forma_pgto = " + codForma.ToString() + " AND A.id_cond_pgto = " + codCond.ToString() + ordemPesquisaCondicao;
                DataSet dst = db.GetDataSet(strSql);
                MdCondicaoPgto condicao = new MdCondicaoPgto(vlrTroco);
                //PEGA O VALOR FIXO DA TAXA DA FORMA
                if (dst.Tables.Count > 0 && dst.Tables[0].Rows.Count > 0)
                    condicao = preencheCamposCondicao(dst.Tables[0], 0, vlrBruto, vlrUsuario, vlrTroco, false);
                else
                    condicao = preencheCamposCondicao(codForma, vlrBruto, vlrUsuario, vlrTroco);

                return condicao;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao calcular os valores das condição de pagamento!");
                return new MdCondicaoPgto(0);
            }
        }

        /// <summary>
        /// Prenche a lista de condiçòes de pagamento baseado na simulação do DRABERIX.
        /// </summary>
        /// <param name="dtSimulCondPgto">Datatable com a simulação do draberix.</param>
        /// <param name="codForma">Código da forma a qual será calculado as condições.</param>
        /// <param name="vlrBruto">Valor bruto a ser calculado.</param>
        /// <returns>Lista de Condições de Pagamento.</returns>
        public List<MdCondicaoPgto> preencherCondicoes(DataTable dtSimulCondPgto, int codForma, decimal vlrBruto, bool pedido)
        {
            
            try
            {
                List<MdCondicaoPgto> condicoes = new List<MdCondicaoPgto>();
                // One condition per simulated row of the form, each on the same gross amount with
                // no user value and no change; pedido is passed through so order prices are
                // converted back before percentages apply.
                DataRow[] Rows = dtSimulCondPgto.Select("id_forma_pgto = " + codForma.ToString());
                if (Rows.Length != 0)
                {
                    DataTable dtCondicoes = dtSimulCondPgto.Select("id_forma_pgto = " + codForma.ToString()).CopyToDataTable();
                    if (dtCondicoes.Rows != null)
                    {
                        if (dtCondicoes.Rows.Count > 0)
                        {
                            //PEGA AS CONDIÇÕES QUE FORAM SIMULADAS PARA A FORMA
                            for (int i = 0; i < dtCondicoes.Rows.Count; i++)
                            {
                                condicoes.Add(preencheCamposCondicao(dtCondicoes, i, vlrBruto, 0, 0, pedido));
                            }
                            //VERIFICA SE O PDV ESTÁ VENDENDO SEM CONDIÇÃO DE PAGAMENTO
                            //E NÃO EXISTE NINGUÉM SIMULADO NO MOTOR DRABERIX
                            if (VendaSemCond && dtSimulCondPgto.Rows.Count == 0)
                            {
                                condicoes.Add(PreecheCondicaoInexistente(vlrBruto, condicoes));
                            }
                        }
                    }
                    else
                    {
                        //SE A PROPRIEDADE DE VENDER SEM CONDIÇÃO FOR VERDADEIRA 
                        //GERA A COMDIÇÃO COM CONDIÇÃO INEXISTENTE
                        if (VendaSemCond)
                        {
                            condicoes.Add(PreecheCondicaoInexistente(vlrBruto, condicoes));
                        }

                    }
                }
                else
                {
                    //SE A PROPRIEDADE DE VENDER SEM CONDIÇÃO FOR VERDADEIRA 
                    //GERA A COMDIÇÃO COM CONDIÇÃO INEXISTENTE
                    if (VendaSemCond)
                    {
                        condicoes.Add(PreecheCondicaoInexistente(vlrBruto, condicoes));
                    }
                }
                // An empty list means the form had no simulated rows and VendaSemCond is off, or
                // the calculation failed.
                return condicoes;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao calcular os valores das condições de pagamento!");
                return new List<MdCondicaoPgto>();
            }
        }


        /// <summary>
        /// Preenche a classe MdCondicaoPgto , retornando um objeto valido
        /// </summary>
        /// <param name="vlrBruto">Valor sem os calculos de descontos e acréscimos.</param>
        /// <param name="lstCondicoes">Lista de condições que já existe.</param>
        /// <returns></returns>
        private MdCondicaoPgto PreecheCondicaoInexistente(decimal vlrBruto, List<MdCondicaoPgto> lstCondicoes)
        {
            // No surcharge; the discount is only PercDescTef and the fee is TaxaFormaCond. Gross
            // 200.00 with PercDescTef 2 and TaxaFormaCond 1.50 gives base 201.50, discount 4.00,
            // net 197.50 and variation 1.50 − 4.00 = −2.50. A gross of zero or less gives zero
            // net, discount and surcharge.
            decimal percAcres = 0;
            decimal percDesc = PercDescTef + 0;
            decimal vlrBase = (vlrBruto > 0 ? vlrBruto + TaxaFormaCond : 0);
            decimal vlrAcres = (vlrBruto > 0 ? (percAcres > 0 ? Math.Round((vlrBruto * percAcres) / 100, 2) : 0) : 0);
            decimal vlrDesc = (vlrBruto > 0 ? (percDesc > 0 ? Math.Round((vlrBruto * percDesc) / 100, 2) : 0) : 0);
            decimal vlrLiquido = (vlrBruto > 0 ? vlrBase + vlrAcres - vlrDesc : 0);
            // The rounding check leaves that example unchanged, because 200 × 0.98 rounded plus
            // 1.50 is also 197.50.
            ajustaArredondamentosCalculos(vlrBruto, TaxaFormaCond, percDesc, percAcres, ref vlrLiquido, ref vlrDesc, ref vlrAcres);


            // Code −1 and zero instalments mark a condition not tied to a registered one; VlrTaxa
            // and VlrVariacao keep the fee even when the gross is zero.
            MdCondicaoPgto Condicao = new MdCondicaoPgto(0)
            {
                CodCondPagto = -1,
                DescontoComissao = 0,
                Descricao = "A VISTA",
                NumParcelas = 0,
                PercAcrescimo = percAcres,
                PercDesconto = percDesc,
                VlrAcrescimo = vlrAcres,
                VlrBruto = vlrBruto,
                VlrDesconto = vlrDesc,
                VlrLiquido = vlrLiquido,
                VlrTaxa = TaxaFormaCond,
                VlrTroco = 0,
                VlrUsuario = 0,
                VlrVariacao = TaxaFormaCond + vlrAcres - vlrDesc
            };




            return Condicao;
        }

        /// <summary>
        /// Preenche os campos da classe MdCondicaoPgto baseado na forma sem condição de pagamento.
        /// </summary>
        /// <param name="codForma">Código da forma.</param>
        /// <param name="vlrBruto">Valor sem os calculos de descontos e acréscimos.</param>
        /// <param name="vlrUsuario">Valor informado pelo usuário.</param>
        /// <param name="vlrTroco">Troco para a forma se for dinheiro.</param>
        /// <returns>A condição de pagamento.</returns>
        private MdCondicaoPgto preencheCamposCondicao(int codForma, decimal vlrBruto, decimal vlrUsuario, decimal vlrTroco)
        {
            try
            {
                // Reads only the form's fixed fee; no condition percentages apply on this path.
                string strSql = "select vlr_taxa_pgto from cad_forma_pgto where id_forma_pgto = " + codForma.ToString();

                DataSet dst = db.GetDataSet(strSql);
                decimal vlrTaxa = dst.GetCell<decimal>("vlr_taxa_pgto");

                // Net is gross plus fee, so 50.00 with a 0.80 fee gives 50.80; a gross of zero or
                // less gives zero net, but VlrVariacao below still carries the fee.
                decimal vlrVariacao = (vlrBruto > 0 ? vlrBruto + vlrTaxa : 0);
                decimal vlrLiquido = vlrVariacao;

                MdCondicaoPgto condicao = new MdCondicaoPgto(0);
                condicao.CodCondPagto = -1;
                condicao.DescontoComissao = 0;
                condicao.Descricao = null;
                condicao.NumParcelas = 0;
                condicao.PercAcrescimo = 0;
                condicao.PercDesconto = 0;
                condicao.VlrAcrescimo = 0;
                condicao.VlrBruto = vlrBruto;
                condicao.VlrDesconto = 0;
                condicao.VlrLiquido = vlrLiquido;
                condicao.VlrTaxa = vlrTaxa;
                condicao.VlrTroco = vlrTroco;
                condicao.VlrUsuario = vlrUsuario;
                condicao.VlrVariacao = vlrTaxa;

                return condicao;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao preencher os valores da condição de pagamento!");
                return new MdCondicaoPgto(0);
            }
        }
        /// <summary>
        /// Preenche os campos da classe MdCondicaoPgto baseado na simulação do DRABERIX.
        /// </summary>
        /// <param name="dstCondicoes">Datatable com a simulação do DRABERIX.</param>
        /// <param name="indice">Indice da linha da condição.</param>
        /// <param name="vlrBruto">Valor bruto a ser calculado.</param>
        /// <returns>A condição de pagamento.</returns>
        private MdCondicaoPgto preencheCamposCondicao(DataTable dstCondicoes, int indice, decimal vlrBruto, decimal vlrUsuario, decimal vlrTroco, bool pedido)
        {
            try
            {
                // Reads the row by the aliases of selectPesquisaCondicao. The condition discount
                // is raised by PercDescTef, so a 5% condition with PercDescTef 1 uses 6%.
                decimal percAcres = dstCondicoes.GetRowCell<decimal>(indice, "ACRESCIMO");
                decimal percDesc = dstCondicoes.GetRowCell<decimal>(indice, "DESCONTO") + PercDescTef;
                decimal vlrTaxa = dstCondicoes.GetRowCell<decimal>(indice, "TAXA");
                int codCond = dstCondicoes.GetRowCell<int>(indice, "CODCOND");
                int qtdParc = dstCondicoes.GetRowCell<int>(indice, "QTDPARC");
                string desc = dstCondicoes.GetRowCell<string>(indice, "DESCRICAO");

            // With pedido, an order value of 105.00 under a 5% surcharge becomes 105 × 100 / 105 =
            // 100.00, and the surcharge added below brings it back to 105.00. When the discount
            // exceeds the surcharge by exactly 100 points the divisor is zero, and the catch
            // returns an empty condition.
            if (pedido) // converte o valor vendido pelo cliente pra tratar juros e desconto resultante da forma de pagamento
            vlrBruto = ((vlrBruto * 100) / (100 + percAcres - percDesc)).ToDecimal(2);

                // Surcharge and discount are each rounded to cents from the gross alone, and the
                // fee is added once. Gross 1.10 with a 5% surcharge and a 10% discount gives 0.06
                // and 0.11, since Math.Round rounds halves to even, so the net is 1.05 before the
                // adjustment.
                decimal vlrBase = (vlrBruto > 0 ? vlrBruto + vlrTaxa : 0);
                decimal vlrAcres = (vlrBruto > 0 ? (percAcres > 0 ? Math.Round((vlrBruto * percAcres) / 100, 2) : 0) : 0);
                decimal vlrDesc = (vlrBruto > 0 ? (percDesc > 0 ? Math.Round((vlrBruto * percDesc) / 100, 2) : 0) : 0);
                decimal vlrLiquido = (vlrBruto > 0 ? vlrBase + vlrAcres - vlrDesc : 0);
                // Compares with a single rounding of the combined rate;
                // ajustaArredondamentosCalculos shows how the 1.05 above becomes 1.04.
                ajustaArredondamentosCalculos(vlrBruto, vlrTaxa, percDesc, percAcres, ref vlrLiquido, ref vlrDesc, ref vlrAcres);

                MdCondicaoPgto condicao = new MdCondicaoPgto(0);
                condicao.CodCondPagto = codCond;
                condicao.Descricao = desc;
                condicao.NumParcelas = qtdParc;
                condicao.PercAcrescimo = percAcres;
                condicao.PercDesconto = percDesc;
                condicao.VlrAcrescimo = vlrAcres;
                condicao.VlrBruto = vlrBruto;
                condicao.VlrDesconto = vlrDesc;
                condicao.VlrLiquido = vlrLiquido;
                condicao.VlrTaxa = vlrTaxa;
                condicao.VlrTroco = vlrTroco;
                condicao.VlrUsuario = vlrUsuario;
                // Variation is what is added on top of gross: fee plus surcharge minus discount,
                // after the rounding adjustment.
                condicao.VlrVariacao = vlrTaxa + vlrAcres - vlrDesc;

                return condicao;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao preencher os valores da condição de pagamento!");
                return new MdCondicaoPgto(0);
            }
        }

        /// <summary>
        /// Retorna a lista de dias de vencimento de uma cond pgto.
        /// </summary>
        /// <param name="CodCond">Código da condição.</param>
        /// <returns>Lista de dias de vencimento.</returns>
        public List<DateTime> getVencOfCond(DateTime DtEmissao, int CodCond)
        {
            try
            {
                List<DateTime> datasVencimento = new List<DateTime>();
                // Time of day is dropped so every due date falls at midnight.
                DtEmissao = DtEmissao.Date;
                //preencher as datas de vencimento das parcelas da dtcondpgto
                string strSql = "select dia_vcto from cad_cond_pgto_parcela where id_cond_pgto = " + CodCond.ToString() + " order by num_parcela";
                // Rows come in instalment order and each dia_vcto is added as a number of days, so
                // offsets 30 and 60 give dates 30 and 60 days after issue, not days of the month.
                DataSet dst = db.GetDataSet(strSql);
                if (dst != null && dst.Tables.Count > 0)
                {
                    datasVencimento.Clear();
                    for (int i = 0; i < dst.Tables[0].Rows.Count; i++)
                    {
                        datasVencimento.Add(DtEmissao.AddDays(dst.GetRowCell<int>(i, "dia_vcto")));
                    }
                }
                return datasVencimento;
            }
            catch
            {
                // Any failure gives an empty list, which addForma reports as a condition without
                // instalments.
                return new List<DateTime>();
            }
        }

        /// <summary>
        /// Adiciona uma parcela ao lançamento.
        /// </summary>
        /// <param name="codCond">Código da condição que a parcela pertence.</param>       
        /// <returns>Verdadeiro ou falso.</returns>
        private bool addParcelas(int codCond, out string msgErro)
        {
            // A single instalment due now, with its value taken from the current form's condition.
            List<DateTime> datasVenc = new List<DateTime>() { DateTime.Now };
            return addParcelas(codCond, datasVenc, out msgErro);
        }

        /// <summary>
        /// Adiciona uma parcela ao lançamento.
        /// </summary>
        /// <param name="codCond">Código da condição que a parcela pertence.</param>
        /// <param name="datasVencimento">Lista de datas de vencimento das parcelas.</param>
        /// <returns>Verdadeiro ou falso.</returns>
        private bool addParcelas(int codCond, List<DateTime> datasVencimento, out string msgErro)
        {
            try
            {

                msgErro = null; 
                decimal vlrAdm = 0;
                EnmStatusFin oStatusFin = EnmStatusFin.Aberto;
                DateTime date = db.GetDateTimeServer().Date;

                // IdParc shared by the customer and administradora instalments of this call; it is
                // read before the list is replaced below.
                int idParcela = MdLancamento.ObjForma.ObjCondicao.ObjParcelas.Count;
                #region ADICIONAR PARCELAS DA ADMINSTRADORA
                // An administradora takes its percentage of the condition net, split equally per
                // due date: 100.00 at 3% is 3.00, or 1.00 for each of three dates.
                if (MdLancamento.ObjForma.CodAdm != 0)
                {
                    vlrAdm = calculaValorAdministradora(MdLancamento.ObjForma.CodAdm, MdLancamento.ObjForma.CodForma, MdLancamento.ObjForma.ObjCondicao.VlrLiquido);

                    if (datasVencimento.Count > 0)
                    {
                        vlrAdm = Math.Round(vlrAdm / datasVencimento.Count, 2);
                    }
                    if (!addAdmParcela(MdLancamento.ObjForma.CodAdm, datasVencimento, vlrAdm, idParcela))
                    {
                        msgErro = "Erro ao adicionar as parcelas da taxa de R$ " + vlrAdm.ToString("#,##0.00") + " da administradora.\n";
                    }

                    // Customer instalments take the status of the last administradora instalment,
                    // so when the administradora posts as fully settled they are marked the same;
                    // with no administradora instalment they stay open.
                    if (MdLancamento.ObjForma.ObjCondicao.ObjParcelasAdm != null)
                    {
                        if (MdLancamento.ObjForma.ObjCondicao.ObjParcelasAdm.Count > 0)
                        {
                            oStatusFin = MdLancamento.ObjForma.ObjCondicao.ObjParcelasAdm[MdLancamento.ObjForma.ObjCondicao.ObjParcelasAdm.Count - 1].EnmStatusFinanceiro;
                        }
                    }
                }
                #endregion
                
                // Replaces any earlier list, so calling this twice for one form keeps only the
                // second set.
                MdLancamento.ObjForma.ObjCondicao.ObjParcelas = new List<MdParcela>();

                // An empty date list still yields one instalment, due now.
                if (datasVencimento.Count == 0)
                {
                    datasVencimento.Add(DateTime.Now);
                }

                
                decimal somaParcelas = 0;
                decimal somaVariacao = 0;
                for (int i = 0; i < datasVencimento.Count; i++)
                {
                    MdLancamento.NumParcelas++;
                    // Each instalment is the net divided by the count and rounded; the last one
                    // takes what is left, so the sum equals the net. 100.00 over three dates gives
                    // 33.33, 33.33 and 100 − 66.66 = 33.34, and the variation is split the same
                    // way.
                    decimal valorParcela = Math.Round(calcularParcela(MdLancamento.ObjForma.ObjCondicao.VlrLiquido, datasVencimento.Count), 2);
                    decimal variacao = Math.Round(calcularParcela(MdLancamento.ObjForma.ObjCondicao.VlrVariacao, datasVencimento.Count), 2);

                    // The Count > 0 test means a single instalment keeps the plain division, which
                    // for a count of one is the full value.
                    if (i == datasVencimento.Count - 1 && MdLancamento.ObjForma.ObjCondicao.ObjParcelas.Count > 0)
                    {
                        valorParcela = MdLancamento.ObjForma.ObjCondicao.VlrLiquido - somaParcelas;
                        variacao = MdLancamento.ObjForma.ObjCondicao.VlrVariacao - somaVariacao;
                    }

                    MdLancamento.ObjParcelas = new MdParcela();
                    MdLancamento.ObjParcelas.CodCond = codCond;
                    MdLancamento.ObjParcelas.DtVencimento = datasVencimento[i];
                    MdLancamento.ObjParcelas.EnmStatusFinanceiro = oStatusFin;
                    MdLancamento.ObjParcelas.IdxForma = MdLancamento.ObjForma.IdxLancamento;
                    MdLancamento.ObjParcelas.NrSequenciaParcela = i + 1;
                    MdLancamento.ObjParcelas.NumParcelas = datasVencimento.Count;
                    // The suffix uses the entry-wide counter, so numbering continues across forms:
                    // two instalments on the first form get /1 and /2, and the first instalment of
                    // the second form gets /3.
                    MdLancamento.ObjParcelas.NumTitulo = montaNrTitulo(MdLancamento.NumParcelas);
                    MdLancamento.ObjParcelas.VlrVariacao = variacao;
                    // Financial value is the instalment minus the administradora share for one
                    // date: 33.33 − 1.00 = 32.33, and 32.34 for the last instalment in the example
                    // above.
                    MdLancamento.ObjParcelas.VlrParcelaFin = Math.Round(valorParcela - vlrAdm, 2);
                    MdLancamento.ObjParcelas.VlrTotalParcela = valorParcela;
                    MdLancamento.ObjParcelas.VlrVariacao = variacao;
                    MdLancamento.ObjParcelas.IdParc = idParcela;
                    somaParcelas += valorParcela;
                    somaVariacao += variacao;
                    MdLancamento.ObjForma.ObjCondicao.ObjParcelas.Add(MdLancamento.ObjParcelas);
                }
                // Returns false only when the administradora step failed; msgErro then holds its
                // text.
                return string.IsNullOrEmpty(msgErro);
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao adicionar uma ou mais parcelas no lançamento!");
                msgErro = "Exceção ao adicionar as parcelas do pagamento à forma de pagamento.\n";
                return false;
            }
        }

        /// <summary>
        /// Gera uma list de parcelas para a administradora.
        /// </summary>
        /// <param name="codAdm">Código da administradora.</param>
        /// <param name="dtVenc">Data de vencimento.</param>
        /// <param name="vlrParcela">Valor da parcela.</param>
        /// <returns>Verdadeiro ou falso.</returns>
        public bool addAdmParcela(int codAdm, List<DateTime> dtVenc, decimal vlrParcela, int idParcela)
        {
            //pegar adm para montar as classes que a contem
            MdLancamento.ObjAdministradora = new MdAdministradora(idEmpresa, codAdm,db);
            // Loads the administradora again with this instance's company id and passes its
            // supplier code on, replacing any administradora addForma loaded earlier.
            return addAdmParcela(codAdm, MdLancamento.ObjAdministradora.CodForn, dtVenc, vlrParcela, idParcela);

        }

        /// <summary>
        /// Gera uma list de parcelas para a administradora.
        /// </summary>
        /// <param name="codAdm">Código da administradora.</param>
        /// <param name="codForn">Código do fornecedor.</param>
        /// <param name="dtVenc">Data de vencimento.</param>
        /// <param name="vlrParcela">Valor da parcela.</param>
        /// <returns>Verdadeiro ou falso.</returns>
        public bool addAdmParcela(int codAdm, int codForn, List<DateTime> dtVenc, decimal vlrParcela, int idParcela)
        {
            try
            {
                // A fee of zero or less adds nothing, leaves any existing administradora list
                // untouched and still returns true.
                if (vlrParcela > 0)
                {
                    MdLancamento.ObjForma.ObjCondicao.ObjParcelasAdm = new List<MdParcelaAdm>();

                    if (MdLancamento.ObjAdministradora == null)
                    {
                        MdLancamento.ObjAdministradora = new MdAdministradora(idEmpresa, codAdm, db);
                    }

                    // An empty date list gets one date of now, as in addParcelas.
                    if (dtVenc.Count == 0)
                    {
                        dtVenc.Add(DateTime.Now);
                    }

                    // Receivable cost centre and account plan for a credit entry, payable ones for
                    // anything else.
                    int idCentroCusto = (MdLancamento.EnmTipoLancamento == EnmTipoTransacao.Credito ? MdLancamento.ObjAdministradora.CodCentroCustoReceber : MdLancamento.ObjAdministradora.CodCentroCustoPagar);
                    int idPlanoContas = (MdLancamento.EnmTipoLancamento == EnmTipoTransacao.Credito ? MdLancamento.ObjAdministradora.CodPlanoContaReceber : MdLancamento.ObjAdministradora.CodPlanoContaPagar);
                    EnmStatusFin statusFin = EnmStatusFin.Aberto;

                    // Instalments are created as fully settled when the administradora posts
                    // settled on the side matching the entry, payable for debit and receivable for
                    // credit; otherwise they are open.
                    if ((MdLancamento.ObjAdministradora.LancBTFinancPagar && MdLancamento.EnmTipoLancamento == EnmTipoTransacao.Debito) || (MdLancamento.ObjAdministradora.LancBTFinancReceber && MdLancamento.EnmTipoLancamento == EnmTipoTransacao.Credito))
                    {
                        statusFin = EnmStatusFin.Baixa_total;
                    }
                    else
                    {
                        statusFin = EnmStatusFin.Aberto;
                    }

                    // One instalment per date, each with the same fee, so a fee of 1.00 split over
                    // three dates becomes 0.33 each and 0.99 in total.
                    for (int i = 0; i < dtVenc.Count; i++)
                    {
                        MdLancamento.ObjParcelasAdm = new MdParcelaAdm();
                        MdLancamento.ObjParcelasAdm.CodAdm = codAdm;
                        MdLancamento.ObjParcelasAdm.CodForn = codForn;
                        MdLancamento.ObjParcelasAdm.DtVenc = dtVenc[i];
                        MdLancamento.ObjParcelasAdm.EnmStatusFinanceiro = statusFin;
                        MdLancamento.ObjParcelasAdm.IdCentroCusto = idCentroCusto;
                        MdLancamento.ObjParcelasAdm.IdPlanoContas = idPlanoContas;
                        MdLancamento.ObjParcelasAdm.LancaBaixadoNoPagar = MdLancamento.ObjAdministradora.LancBTFinancPagar;
                        MdLancamento.ObjParcelasAdm.LancaBaixadoNoReceber = MdLancamento.ObjAdministradora.LancBTFinancReceber;
                        MdLancamento.ObjParcelasAdm.VlrParcela = Math.Round(vlrParcela, 2);
                        MdLancamento.ObjParcelasAdm.IdParc = idParcela;
                        MdLancamento.ObjForma.ObjCondicao.ObjParcelasAdm.Add(MdLancamento.ObjParcelasAdm);
                    }

                }
                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Ocorreu uma falha ao adicionar as parcelas da administradora à condição de pagamento!");
                return false;
            }
        }


        /// <summary>
        /// Retorna as parcelas que a forma no lançamento atual possui. 
        /// </summary>       
        /// <returns>Uma lista de parcelas.</returns>
        public List<MdParcela> getParcelas()
        {
            try
            {
                // Reads only the form built by the latest addForma, not the whole entry; an
                // exception is logged and gives an empty list.
                if (MdLancamento.ObjForma.ObjCondicao.ObjParcelas != null)
                {
                    return MdLancamento.ObjForma.ObjCondicao.ObjParcelas;
                }
                else
                {
                    return new List<MdParcela>();
                }
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Ocorreu uma falha ao recuperar as parcelas da forma de pagamento!");
                return new List<MdParcela>();
            }
        }

        /// <summary>
        /// Retorna as todas as as parcelas da administradora da forma no lançamento atual.
        /// </summary>       
        /// <returns>Uma lista de parcelas.</returns>
        public List<MdParcelaAdm> getParcelasAdm()
        {
            try
            {
                // Like getParcelas, limited to the latest form's administradora instalments.
                if (MdLancamento.ObjForma.ObjCondicao.ObjParcelasAdm != null)
                {
                    return MdLancamento.ObjForma.ObjCondicao.ObjParcelasAdm;
                }
                else
                {
                    return new List<MdParcelaAdm>();
                }
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Ocorreu uma falha ao recuperar as parcelas da administradora da forma de pagamento!");
                return new List<MdParcelaAdm>();
            }

        }

        private bool addCheques(List<MdCheque> clsCheques)
        {
            try
            {
                // Cheque i goes to instalment i of the current form, so there must be at least as
                // many instalments as cheques; with fewer, the index throws and the method returns
                // false after the earlier cheques were attached.
                for (int i = 0; i < clsCheques.Count; i++)
                {
                    // A cheque without a number is skipped, leaving that instalment without a
                    // cheque.
                    if (clsCheques[i].NumCheque != null)
                    {
                        MdCheque objMdCheque = new MdCheque();
                        // A new MdCheque is filled field by field, with the account copied through
                        // CopyInstance, so the instalment holds its own cheque object rather than
                        // the caller's.
                        clsCheques[i].Conta.CopyInstance(objMdCheque.Conta);
                        objMdCheque.Valor = clsCheques[i].Valor;
                        objMdCheque.Vencimento = clsCheques[i].Vencimento;
                        objMdCheque.NumCheque = clsCheques[i].NumCheque;
                        MdLancamento.ObjForma.ObjCondicao.ObjParcelas[i].ObjCheque = objMdCheque;

                    }
                }
                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao adicionar cheques às parcelas!");
                return false;
            }
        }

        /// <summary>
        /// Determina a taxa de um lançamento.
        /// </summary>
        /// <param name="vlrTaxa">Valor da taxa.</param>
        /// <returns>verdadeiro ou falso</returns>
        public bool setTaxa(decimal vlrTaxa)
        {
            try
            {
                // Only staged here: addForma moves it into VlrTaxa and VlrTotalTaxa, and
                // setVlrDescAcreCond subtracts it from the balance when it builds its base.
                MdLancamento.VlrTaxaTemporaria = vlrTaxa;
                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao determinar a taxa do lançamento!");
                return false;
            }
        }

        public bool limparTaxaTemporaria()
        {
            try
            {
                // Needed between forms, because addForma does not reset the staged fee.
                MdLancamento.VlrTaxaTemporaria = 0;
                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao reiniciar a taxa do lançamento!");
                return false;
            }
        }

        /// <summary>
        /// Determina a variação da condição de pagamento de um lançamento.
        /// </summary>
        /// <param name="fatorDescAcresc">Fator a ser descontado.</param>
        /// <returns>verdadeiro ou falso.</returns>
        public bool setVlrDescAcreCond(decimal fatorDescAcresc)
        {
            try
            {
                // Base is the balance minus the staged fee and the previously staged variation,
                // and the product is not rounded. Balance 100.00, staged fee 2.00, nothing staged
                // yet and factor −0.05 give 98 × −0.05 = −4.90. A second call without
                // limparVlrDescAcreCondTemporario uses a base of 102.90, so clear it first to
                // repeat the calculation.
                decimal valor = MdLancamento.VlrRestante - MdLancamento.VlrTaxaTemporaria - MdLancamento.VlrDescAcreCondTemporario;
                MdLancamento.VlrDescAcreCondTemporario = valor * fatorDescAcresc;
                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao setar a diferença da condição do lançamento!");
                return false;
            }
        }

        public bool limparVlrDescAcreCondTemporario()
        {
            try
            {
                // After this the next setVlrDescAcreCond starts from the plain balance minus the
                // staged fee; addCondicaoPagto also clears it when a form is added.
                MdLancamento.VlrDescAcreCondTemporario = 0;
                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao reiniciar a diferença da condição do lançamento!");
                return false;
            }
        }
        /// <summary>
        /// Module de suporte de cálculo e recalculo de valores de uma parcela.
        #region Methodos
        /// Monta o numero do título do lançamento, baseado na origem do lançamento e no Nº da parcela.
        /// </summary>
        /// <param name="nrParcela">Número da parcela</param>
        /// <returns>Id do título.</returns>
        private string montaNrTitulo(int nrParcela)
        {
            try
            {
                // Origins without a title rule, such as cupom, invoice reception, purchase order
                // and sales commission, get an empty title. The others get a letter, the number
                // filled to ten characters with '0', "/" and the instalment counter; IdRef 1234 on
                // an issued invoice gives "F", the filled 1234 and "/2" for the second instalment.
                switch (MdLancamento.EnmOrigemLancamento)
                {
                    case EnmOrigemLancamento.Pedido_Venda:
                        return montaNrTituloPedido() + "/" + nrParcela.ToString();

                    case EnmOrigemLancamento.Cupom:
                        return "";

                    case EnmOrigemLancamento.Recepcao_nota_fiscal:
                        return "";

                    case EnmOrigemLancamento.Pedido_Compra:
                        return "";

                    case EnmOrigemLancamento.Emissao_nota_fiscal:
                        return montarNrTituloFaturamento() + "/" + nrParcela.ToString();

                    case EnmOrigemLancamento.Pedido_mobCom:
                        return montaNrTituloPedido() + "/" + nrParcela.ToString();

                    case EnmOrigemLancamento.Pedido_web:
                        return montaNrTituloPedido() + "/" + nrParcela.ToString();

                    case EnmOrigemLancamento.Comissao_vendedor :                        
                        return "";

                    case EnmOrigemLancamento.Renegociacao:
                        return montaNrTituloRenegociacao() + "/" + nrParcela.ToString();

                    case EnmOrigemLancamento.Lancamento_financeiro:
                        return montarNrTituloLancamento() + "/" + nrParcela.ToString();
                    
                    case EnmOrigemLancamento.Lanacamento_financeiro_cheque_terceiros:
                        return montarNrTituloLancamento() + "/" + nrParcela.ToString();                    
                    default:
                        return "";
                }
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Ocorreu uma falha ao montar o número do título do lançamento!\nSrc: ");
                return "";
            }


        }
        /// <summary>
        /// Method para montar numero do titulo baseado no pedido
        /// </summary>
        /// <returns>Numero do titulo</returns>
        private string montaNrTituloPedido()
        {
            try
            {
                // Both branches yield IdRef's text: when IdNumTitulo differs IdRef is taken, and
                // when they match they are the same text. Order titles therefore always come from
                // IdRef, while invoice and lançamento titles prefer IdNumTitulo.
                string nr_titulo = (MdLancamento.IdNumTitulo != MdLancamento.IdRef.ToString() ? MdLancamento.IdRef.ToString() : MdLancamento.IdNumTitulo);
                return "P" + nr_titulo.Fill('0', 10);
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha o realizar a montagem do Nº do Titulo baseado no pedido");
                // The fallback is the letter plus today's date as ddMMyyyy, without the
                // ten-character fill.
                return "P" + DateTime.Now.ToString("ddMMyyyy");
            }
        }

        /// <summary>
        /// Method que monta o numero do titulo baseado na renegociação
        /// </summary>
        /// <returns>Numero do titulo</returns>
        private string montaNrTituloRenegociacao()
        {
            try
            {
                // Same rule as the order title, so renegotiation titles also always come from
                // IdRef, with the letter N.
                string nr_titulo = (MdLancamento.IdNumTitulo != MdLancamento.IdRef.ToString() ? MdLancamento.IdRef.ToString() : MdLancamento.IdNumTitulo);
                return "N" + nr_titulo.Fill('0', 10);
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha o realizar a montagem do Nº do Titulo baseado na renegociação");
                return "N" + DateTime.Now.ToString("ddMMyyyy");
            }
        }

        /// <summary>
        /// Method para montar numero do titulo baseado no faturamento.
        /// </summary>
        /// <returns>Numero do titulo.</returns>
        private string montarNrTituloFaturamento()
        {
            try
            {
                // Uses the caller's title number and falls back to IdRef only when it is the empty
                // string; iniciar already stores IdRef there when none was given.
                string nr_titulo = (MdLancamento.IdNumTitulo == "" ? MdLancamento.IdRef.ToString() : MdLancamento.IdNumTitulo);
                return "F" + nr_titulo.Fill('0', 10);
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao realizar a montagem do nº de Título baseado no faturamento");
                return "F" + DateTime.Now.ToString("ddMMyyyy");
            }
        }

        /// <summary>
        /// Method para montar numero do titulo baseado no lançamento.
        /// </summary>
        /// <returns>Numero do titulo.</returns>
        private string montarNrTituloLancamento()
        {
            try
            {
                // Same choice as the invoice title; both lançamento origins use the letter L.
                string nr_titulo = (MdLancamento.IdNumTitulo == "" ? MdLancamento.IdRef.ToString() : MdLancamento.IdNumTitulo);
                return "L" + nr_titulo.Fill('0', 10);
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao realizar a montagem do nº de Título baseado no lançamento financeiro");
                return "L" + DateTime.Now.ToString("ddMMyyyy");
            }
        }

        /// <summary>
        /// Calcula o que falta para pagar no lançamento.
        /// </summary>
        /// <param name="vlrLancamento">Valor atual do lançamento.</param>
        /// <returns></returns>
        private bool calcularRestante(decimal vlrLancamento)
        {
            try
            {
                // VlrPago accumulates each form amount after any Dentro variation. The balance is
                // gross plus variation plus fees minus paid, rounded to cents. A negative result
                // means more was paid than owed, and addForma adds forms only while the balance is
                // above zero.
                MdLancamento.VlrPago += vlrLancamento;
                MdLancamento.VlrRestante = Math.Round(MdLancamento.VlrTotalBruto + MdLancamento.VlrDescAcreCond + MdLancamento.VlrTotalTaxa - MdLancamento.VlrPago, 2);
                return true;
            }
            catch (ArithmeticException excArit)
            {
                // Arithmetic errors such as decimal overflow go straight to the handler without
                // the "base" tag; every other error goes through GravaLog.
                trataErro.Handle(excArit, "Ocorreu uma falha ao calcular o restante do lançamento!");
                return false;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Ocorreu uma falha no cálculo do saldo restante");
                return false;
            }
        }

        /// <summary>
        /// Calcula o valor da administradora.
        /// </summary>
        /// <param name="oCodAdm">Código da administradora.</param>
        /// <param name="oCodFormaPgto">Código da forma de pagamento.</param>
        /// <param name="oValorLancamento">Valor do lançamento.</param>
        /// <returns>Valor calculado pela adm.</returns>
        private decimal calculaValorAdministradora(int oCodAdm, int oCodFormaPgto, decimal oValorLancamento)
        {
            try
            {
                // Codes of zero or below mean no administradora and no fee.
                if (oCodAdm > 0)
                {
                    // The percentage comes from the administradora row for this form: 33.33 at 3%
                    // is 0.9999, which rounds away from zero to 1.00.
                    string strSql = "select perc_taxa_adm from cad_administradora where id_administradora = " + oCodAdm.ToString() + " and id_forma_pgto = " + oCodFormaPgto.ToString();
                    DataSet dstPlaco = db.GetDataSet(strSql);
                    decimal perc = dstPlaco.GetCell<decimal>("perc_taxa_adm");
                    decimal result = (oValorLancamento * (perc / 100));

                    return result.ToDecimal(2, RoundingRule.AwayFromZero);
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Houve uma falha ao calcular o valor da administradora!\nSrc:" + exc.Source);
                return 0;
            }
        }

        /// <summary>
        /// Calcula o valor da parcela.
        /// </summary>
        /// <param name="oVlrTotal">Valor total.</param>
        /// <param name="qtdeParcelas">Quantidades de parcelas.</param>
        /// <returns>O valor da parcela.</returns>
        private decimal calcularParcela(decimal oVlrTotal, int qtdeParcelas)
        {
            try
            {
                // A count of zero or less returns the total undivided. 10.00 / 3 = 3.333… gives
                // 3.33, and 0.05 / 2 = 0.025 rounds away from zero to 0.03.
                if (qtdeParcelas > 0)
                {
                    return (oVlrTotal / qtdeParcelas).ToDecimal(2, RoundingRule.AwayFromZero);
                }
                else
                {
                    return oVlrTotal;
                }
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Ocorreu uma falha ao tentar calcular o valor da parcela!");
                return 0;
            }
        }

        /// <summary>
        /// Calcula o valor de desconto e/ou acréscimo da condição de pagamento.
        /// </summary>
        /// <param name="vlrPago">Valor total da condição de pagamento.</param>
        /// <returns>O valor de desconto e/ou acréscimo.</returns>
        private decimal calcularAcresDescCondicao(decimal vlrPago)
        {
            try
            {
                // Net rate is surcharge minus discount of the current form's condition: 200.00
                // with a 3% surcharge and a 1% discount gives 200 × 2 / 100 = 4.00, and a larger
                // discount gives a negative result.
                decimal result = Math.Round((vlrPago * (MdLancamento.ObjForma.ObjCondicao.PercAcrescimo - MdLancamento.ObjForma.ObjCondicao.PercDesconto)) / 100, 2);
                return result;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Houve uma falha ao calcular o desconto e acréscimo da condição!");
                return 0;
            }
        }

        /// <summary>
        /// Moves due dates to a billing day in three passes: an optional rewrite into consecutive
        /// months from the current one; a push so the first date is not before today and no two
        /// dates share a month; and a final one-month push of every date when the billing day is
        /// too close. With setToEveryPaymentDay false, only the last pass changes any date.
        /// </summary>
        private bool ajustaDataVencimentoAdm(ref List<DateTime> datasVencimento, bool setToEveryPaymentDay, int diaPagamento, int foraQuantidadeDias)
        {
            try
            {
                // diaPagamento is either the customer's card day or the day of the first due date,
                // depending on the caller.
                int diaFix = diaPagamento;
                bool pegaVenc = (MdLancamento.ObjAdministradora != null ? MdLancamento.ObjAdministradora.PegaVencCli : false);

                // & on two bools evaluates both sides and acts as logical and; both the flag and
                // the loaded administradora's PegaVencCli must be true. With today on day 20 of
                // month 3 and billing day 10, three dates become day 10 of months 3, 4 and 5.
                if (setToEveryPaymentDay & pegaVenc) //Se a administradora, quiser usar os vencimentos do cliente
                {
                    int monthVencto = DateTime.Now.Month;
                    int yearVvenc = DateTime.Now.Year;
                    for (int i = 0; i < datasVencimento.Count; i++) //Percorrer a lista de datas     
                    {
                        int diaVenc = datasVencimento[i].Day;
                        int mesVenc = datasVencimento[i].Year;
                        DateTime dataVencCli = new DateTime(yearVvenc, monthVencto, 1);
                        if (!formataData(ref dataVencCli, diaPagamento))
                        {
                            return false;
                        }
                        datasVencimento[i] = dataVencCli;
                        monthVencto++;
                        if (monthVencto > 12)
                        {
                            yearVvenc++;
                            monthVencto = 1;
                        }
                    }
                }

                for (int i = 0; i < datasVencimento.Count; i++) //Percorrer a lista de datas     
                {
                    int diaVenc = datasVencimento[i].Day;     //Dia de vencimento.
                    int mesVenc = datasVencimento[i].Month;  //Mês de vencimento.
                    int anoVenc = datasVencimento[i].Year;    //Ano de vencimento.


                    // The first date moves a month when the billing day is already past today and
                    // its month is not later than the current one; month 12 wraps to month 1 of
                    // the next year. In the example, day 10 of month 3 becomes day 10 of month 4.
                    if (i == 0)   //Se for a primeira parcela.
                    {
                        if (diaFix < DateTime.Now.Day && !(mesVenc > DateTime.Now.Month)) //Se o dia de venc for menor que o atual.
                        {
                            mesVenc = datasVencimento[i].Month + 1;
                            if (mesVenc > 12)
                            {
                                mesVenc = 1;
                                anoVenc++;
                            }
                        }
                    }
                    else if (i > 0) //Se não for a primeira parcela.
                    {
                        // Later dates move a month when they share the month of the date before
                        // them, which already holds its adjusted value when the flag is set.
                        // Continuing the example, month 4 equals the adjusted 4 and becomes 5,
                        // then 5 becomes 6, giving months 4, 5 and 6.
                        if (mesVenc == datasVencimento[i - 1].Month)
                        {
                            if (mesVenc == 12)
                            {
                                mesVenc = 1;
                                anoVenc++;
                            }
                            else
                            {
                                mesVenc = datasVencimento[i].Month + 1;
                            }
                        }
                    }

                    // Dates are rewritten only with the flag; formataData clamps the day, so day
                    // 31 in a 30-day month becomes 30.
                    if (setToEveryPaymentDay)
                    {
                        DateTime dataAjustada = new DateTime(anoVenc, mesVenc, 1);
                        if (!formataData(ref dataAjustada, diaFix))
                        {
                            return false;
                        }
                        datasVencimento[i] = dataAjustada;
                    }
                }

                // When the billing day is still ahead this month by fewer days than
                // foraQuantidadeDias, every date moves one more month. With today on day 5,
                // billing day 8 and 5 days required, 8 − 5 = 3 < 5, so all dates shift. A billing
                // day already past gives −1 and no shift; a day equal to today gives 0, which
                // shifts.
                if (foraQuantidadeDias > 0)
                {
                    int qtdeDias = -1;
                    if (!(diaFix < DateTime.Now.Day))
                    {
                        qtdeDias = diaFix - DateTime.Now.Day;
                    }
                    if (qtdeDias < foraQuantidadeDias && !(qtdeDias == -1))
                    {
                        for (int i = 0; i < datasVencimento.Count; i++)
                        {
                            // AddMonths keeps the day where it exists and otherwise uses the last
                            // day of the target month.
                            datasVencimento[i] = datasVencimento[i].AddMonths(1);
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Houve um falha ao ajustar a data de vencimento da administradora!");
                return false;
            }
        }

        /// <summary>
        /// Formata a data para ser usada no cálculo de vencimento de parcela.
        /// </summary>
        /// <param name="data">Data a ser formatada.</param>        
        /// <returns>Verdadeiro ou falso</returns>
        private bool formataData(ref DateTime data, int diaFix)
        {
            // Sets the date's day to diaFix after clamping: 0 becomes 1, above 28 in month 2
            // becomes 28 even in leap years, above 30 in months 4, 6, 9 or 11 becomes 30, and
            // above 31 becomes 1. The checks run in that order, so 35 in month 2 gives 28 but 35
            // in month 1 gives 1.
            try
            {
                //Ajustar dias invalidos.
                if (diaFix == 0)
                {
                    diaFix = 1;
                }
                else if (diaFix > 28 && data.Month == 2) //29 31 se fevereiro.
                {
                    diaFix = 28;
                }
                else if (diaFix > 30 && (data.Month == 4 || data.Month == 6 || data.Month == 9 || data.Month == 11))
                {
                    diaFix = 30;
                }
                else if (diaFix > 31)
                {
                    diaFix = 1;
                }

                // The date is rebuilt as day/month/year text and parsed with the framework's
                // ToDateTime, so the result depends on that parser reading the day first.
                string strData = diaFix.ToString() + "/" + data.Month.ToString() + "/" + data.Year.ToString();
                data = strData.ToDateTime();

                return true;

            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao formatar a data!");
                return false;
            }
        }

        /// <summary>
        /// Recalcula somento a(s) parcelas com base na nova informação desta parcela.
        /// </summary>
        /// <param name="oNrTitulo">Número de controle da parcela.</param>
        /// <param name="oNovoValor">Novo valor da parcela</param>
        /// <returns></returns>
        private void recalcularParcelas(string oNrTitulo, decimal oNovoValor, DateTime novaData, int idParcelaCredito)
        {
            try
            {
                
                // Rebalances instalments after one is edited, found by its title number. Earlier
                // instalments keep their values and are summed, the edited one takes oNovoValor
                // and novaData, and the gap between the entry's net total and those two is spread
                // over the instalments after it.
                int indForma = 0;
                int indParcela = 0;
                int qtdPEndentes = 0;
                decimal valorPArcela = 0;
                decimal valorParcelaFin = 0;
                decimal percPostP = 0;
                decimal somaParcJoinAtual = 0;
                decimal diferencaCalc = 0;
                
                bool wPrimeiraParcela = true;
                bool isUltParc;
                decimal novoValorParcelaFin = 0;
                int idxIndParcCredito;
                //CONTAR QUANTAS PARCELAS RESTAM
                for (int i = 0; i < MdLancamento.FormaPagamento.Count; i++)
                {
                    for (int c = 0; c < MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas.Count; c++)
                    {
                        qtdPEndentes++;
                    }
                }

                // After this pass qtdPEndentes counts only the instalments after the edited one.
                // When no title matches, every instalment is summed as earlier, the indexes stay
                // 0, and the first instalment of the first form is the one changed.
                for (int i = 0; i < MdLancamento.FormaPagamento.Count; i++) //Percorrer formas?
                {
                    int c = 0;
                    while (c < MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas.Count)
                    {
                        if (MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].NumTitulo == oNrTitulo)  //Se for a parcela especificada.
                        {
                            qtdPEndentes--;
                            wPrimeiraParcela = false;
                            valorPArcela = MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].VlrTotalParcela;    //Pega o Valor da Parcela.
                            valorParcelaFin = MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].VlrParcelaFin;    //Pega o Valor da Parcela Financeira.
                            // percPostP is the share of the instalment outside the financial
                            // value: total 100.00 with financial value 97.00 gives 0.03. Equal
                            // values leave it at 0, and a zero instalment with a nonzero financial
                            // value divides by zero and ends in the catch.
                            if (valorPArcela != valorParcelaFin)  //Se Variacao for diferente de 0
                                percPostP = (1 - (valorParcelaFin / valorPArcela));   //Define percentual
                            indForma = i;                                                   //Grava o indice da forma.
                            indParcela = c;                                                //Grava o indice da parcela. 
                        }
                        else if (wPrimeiraParcela) //Enquanto ouver a primeira parcela.
                        {
                            somaParcJoinAtual += MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].VlrTotalParcela;  //Soma outras parcelas.
                            qtdPEndentes--;                                                                                                 //Diminui da variável
                        }
                        c++;
                    }
                }

                // Gap left for the later instalments. With a net of 300.00 in three instalments of
                // 100.00 and VlrPago 300.00, editing the first to 120.00 leaves 300 − 120 − 0 =
                // 180.00.
                diferencaCalc = MdLancamento.VlrTotalLiquido - (oNovoValor + somaParcJoinAtual); //Calcula a new diferença. 

                // Counts as last only when it is the final instalment of the final form.
                isUltParc = ((MdLancamento.FormaPagamento.Count - 1 == indForma) && (MdLancamento.FormaPagamento[indForma].ObjCondicao.ObjParcelas.Count - 1) == indParcela);  //Verifica se é a ultima parcela.

                //Salvar Data
                MdLancamento.FormaPagamento[indForma].ObjCondicao.ObjParcelas[indParcela].DtVencimento = novaData; //Salvar a data da parcela

                if (!isUltParc)
                {
                    // A gap between zero and the amount paid is split evenly over the later
                    // instalments before rounding, 180.00 / 2 = 90.00 in the example; with no
                    // later instalment the whole gap is kept.
                    if (diferencaCalc < MdLancamento.VlrPago && diferencaCalc > 0)  //Se a diferença é menor que o VlrPago e maior que 0.
                    {
                        diferencaCalc = (qtdPEndentes == 0 ? diferencaCalc : diferencaCalc / qtdPEndentes);  //Calcula antes de arredondar a diferença.
                        diferencaCalc = Math.Round(diferencaCalc, 2);   //Round para duas casas decimais.
                        MdLancamento.FormaPagamento[indForma].ObjCondicao.ObjParcelas[indParcela].VlrTotalParcela = oNovoValor;     //Joga a diferença na ultima parcela.
                        MdLancamento.FormaPagamento[indForma].VlrBruto = oNovoValor;
                        // With a nonzero balance, a gap plus balance equal to the new value sets
                        // the balance to zero and VlrPago to gap plus new value without
                        // redistributing. Otherwise, and whenever the balance is already zero,
                        // distribuiDifencaEntreParcelas writes the split values.
                        if (MdLancamento.VlrRestante != 0)
                        {
                            if ((diferencaCalc + MdLancamento.VlrRestante) != oNovoValor) //Se o valor calculado mais o restante não for igual ao valor da parcela
                            {
                                distribuiDifencaEntreParcelas(diferencaCalc, oNrTitulo);
                            }
                            else
                            {
                                MdLancamento.VlrRestante = 0;
                                MdLancamento.VlrPago = (diferencaCalc + oNovoValor);
                            }
                        }
                        else
                        {
                            distribuiDifencaEntreParcelas(diferencaCalc, oNrTitulo);
                        }

                        return;                          //Fim do processo.
                    }
                    else
                    {
                        // A gap above the net total or below zero ends the call with only the new
                        // date saved. A gap of zero, or at least VlrPago but within the total,
                        // falls through to the direct update below, as for the last instalment.
                        if (diferencaCalc > MdLancamento.VlrTotalLiquido || diferencaCalc < 0)
                        {
                            return;
                        }
                    }

                }

                // The financial value keeps the same outside share: with percPostP 0.03 and a new
                // value of 150.00 it becomes 150 − 4.50 = 145.50. The balance becomes the gap, so
                // lowering the last instalment leaves that difference still to be paid.
                novoValorParcelaFin = oNovoValor - (oNovoValor * percPostP);  //Calcula o novo valor financeiro.
                MdLancamento.VlrPago = somaParcJoinAtual + oNovoValor;              //Calcula o novo valor de pagamento
                MdLancamento.FormaPagamento[indForma].ObjCondicao.ObjParcelas[indParcela].VlrTotalParcela = oNovoValor;    //Atribui novo valor para a parcela.
                MdLancamento.FormaPagamento[indForma].ObjCondicao.ObjParcelas[indParcela].VlrParcelaFin = novoValorParcelaFin;       //Atribui novo valor financeiro para a parcela.
                MdLancamento.FormaPagamento[indForma].ObjCondicao.VlrBruto = oNovoValor;                                                                     //Atribui o novo Valor à condição.
                MdLancamento.FormaPagamento[indForma].VlrBruto = oNovoValor;
                MdLancamento.VlrRestante = diferencaCalc;
                // The administradora fee is rewritten only when an administradora instalment with
                // IdParc equal to idParcelaCredito exists. The fee becomes oNovoValor times
                // percPostP, which is 4.50 in the example, on the edited instalment's own
                // administradora instalment, at the same index.
                idxIndParcCredito = MdLancamento.FormaPagamento[indForma].ObjCondicao.ObjParcelasAdm.FindIndex(f => f.IdParc == idParcelaCredito);
                if (idxIndParcCredito >= 0)
                {
                    MdLancamento.FormaPagamento[indForma].ObjCondicao.ObjParcelasAdm[indParcela].VlrParcela = Math.Round(oNovoValor * percPostP, 2);
                }
                return;                                             //Fim do recalculo.
            }
            catch (Exception exc)
            {
                // Errors are only logged; changes made before the failure stay in place.
                GravaLog(exc, "Houve uma falha ao redistribuir os valores das parcelas");
            }
        }

        /// <summary>
        /// Distribui a diferença indiretamente nas parcelas.
        /// </summary>
        /// <param name="aDiferenca">Diferenca a ser distribuida.</param>
        private void distribuiDifencaEntreParcelas(decimal aDiferenca, string oNrTitulo)
        {
            try
            {
                // Walks every instalment of every form in order; acumulado holds the sum up to and
                // including the current instalment, using the values written during this walk.
                decimal acumulado = 0;
                bool achouTitulo = false;

                for (int i = 0; i < MdLancamento.FormaPagamento.Count; i++) //Percorrer formas?
                {
                    for (int c = 0; c < MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas.Count; c++) //Percorrer parcelas?
                    {
                        // After the edited instalment each one takes aDiferenca, and the very last
                        // takes the net total minus everything before it, so rounding leftovers
                        // land there. In the example: 120.00, then 90.00, and last 300 − 210 =
                        // 90.00.
                        if (achouTitulo)
                        {
                            if (i == MdLancamento.FormaPagamento.Count - 1 && (c == MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas.Count - 1))
                            {
                                decimal diferençaPosterior = MdLancamento.VlrTotalLiquido - acumulado;
                                MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].VlrTotalParcela = diferençaPosterior;
                                // Cheques with an agency code get the same value, so cheque and
                                // instalment stay equal.
                                if (MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].ObjCheque != null && MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].ObjCheque.Conta.CodAgencia != null)
                                {
                                    MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].ObjCheque.Valor = diferençaPosterior;
                                }
                            }
                            else
                            {
                                MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].VlrTotalParcela = aDiferenca;
                                if (MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].ObjCheque != null && MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].ObjCheque.Conta.CodAgencia != null)
                                {
                                    MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].ObjCheque.Valor = aDiferenca;
                                }
                            }
                        }
                        // Runs for every instalment, including those before the edited one, so
                        // every financial value and administradora fee is recomputed from the
                        // current instalment values.
                        calculaValorLancFin(i, c, MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].VlrTotalParcela);
                        // Tested after the write step, so the edited instalment itself keeps the
                        // oNovoValor the caller set.
                        if (MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].NumTitulo == oNrTitulo)   //Se for a parcela com título correspondente.
                        {
                            achouTitulo = true;                        //Utilizado para qye a diferença possa ser calculada antes de achar o título.
                        }
                        acumulado = acumulado + MdLancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[c].VlrTotalParcela;    //Soma o valor das parcelas posteriores ou com o título correspondente.
                    }
                }

            }
            catch (Exception exc)
            {
                GravaLog(exc, "Falha ao recalcular as diferenças entre as parcelas!" + (!string.IsNullOrEmpty(exc.Message) ? exc.Message : string.Empty));
            }
        }

        /// <summary>
        /// Calcular atualização de valores recalculados no LANC_FIN
        /// </summary>
        /// <param name="idxForma">Index da forma</param>
        /// <param name="idxParcelas">Index da parcela</param>
        /// <param name="novoValorParcela">Novo valor da parcela tida como diferença</param>
        private void calculaValorLancFin(int idxForma, int idxParcelas, decimal novoValorParcela)
        {
            try
            {
                decimal vlrAdm = 0;
                // The fee is recomputed only when the form has administradora instalments, using
                // the one at the same index, so the two lists must line up one to one. An
                // instalment of 90.00 at 3% gives a fee of 2.70 and a financial value of 87.30.
                if (MdLancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm != null && MdLancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm.Count > 0)
                {
                    vlrAdm = calculaValorAdministradora(MdLancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[idxParcelas].CodAdm,
                                                        MdLancamento.FormaPagamento[idxForma].CodForma,
                                                        novoValorParcela);
                    MdLancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[idxParcelas].VlrParcela = vlrAdm;
                }
                decimal vlrParcFina = novoValorParcela - vlrAdm;
                // A negative difference is stored as its absolute value, so an instalment of
                // −10.00 with no fee gives 10.00.
                if (vlrParcFina < 0)
                {
                    vlrParcFina *= -1;
                }
                MdLancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[idxParcelas].VlrParcelaFin = vlrParcFina;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Houve uma falha ao calcular o novo valor do lançamento no financeiro!\nSrc: " + exc.Source);
            }
        }

        /// <summary>
        /// Neste method sera ajustado os arredondamentos para que os resultados possam ser exatos.
        /// </summary>
        /// <param name="vlrBruto">Valor bruto.</param>
        /// <param name="vlrTaxa"> Valor da taxa da forma.</param>
        /// <param name="percDesc">Percentual de desconto por condição.</param>
        /// <param name="percAcres">Percentual de acréscimo da condição.</param>
        /// <param name="vlrLiquido">Valor líquido.</param>
        /// <param name="vlrDesconto">Valor em reais do desconto.</param>
        /// <param name="vlrAcrescimo">Valor em reais do acréscimo.</param>
        private void ajustaArredondamentosCalculos(decimal vlrBruto, decimal vlrTaxa, decimal percDesc, decimal percAcres, ref decimal vlrLiquido, ref decimal vlrDesconto, ref decimal vlrAcrescimo)
        {
            // Compares the net built from separately rounded surcharge and discount with one
            // rounding of the combined rate, then moves the cent difference into whichever of
            // discount or surcharge is larger.
            decimal percParaArred = ((percAcres - percDesc) / 100);
            // Gross 1.10 with a 5% surcharge and a 10% discount has a combined rate of −5%: 1.10 ×
            // 0.95 = 1.045, which rounds half to even to 1.04, while the separate path gave 1.05.
            decimal vlrLiquidoCalculado = Math.Round(vlrBruto * (1 + percParaArred), 2) + vlrTaxa;
            if (vlrLiquidoCalculado != vlrLiquido)
            {
                decimal diferEntreAcresDescCalc = 0;
                decimal diferEntreAcresDescCalcEsp = 0;
                // For a net reduction the expected gap is gross plus fee minus the combined net,
                // 1.10 − 1.04 = 0.06, against discount minus surcharge, 0.11 − 0.06 = 0.05; for a
                // net increase both differences are taken the other way round.
                if (percParaArred < 0)
                {
                    diferEntreAcresDescCalc = (vlrBruto + vlrTaxa) - vlrLiquidoCalculado;
                    diferEntreAcresDescCalcEsp = (vlrDesconto - vlrAcrescimo);
                }
                else
                {
                    diferEntreAcresDescCalc = vlrLiquidoCalculado - (vlrBruto + vlrTaxa);
                    diferEntreAcresDescCalcEsp = (vlrAcrescimo - vlrDesconto);
                }
                // The leftover 0.01 goes to the larger of the two: the discount becomes 0.12 and
                // the net is recomputed as 1.10 + 0.06 − 0.12 = 1.04, matching the single
                // rounding.
                decimal fimDiferAjuste = diferEntreAcresDescCalc - diferEntreAcresDescCalcEsp;
                if (fimDiferAjuste != 0)
                {
                    if (vlrDesconto > vlrAcrescimo)
                    {
                        // No change is made when the leftover is larger than the value it would be
                        // added to, so a zero discount or surcharge is never raised by a positive
                        // leftover.
                        vlrDesconto = (vlrDesconto >= fimDiferAjuste ? vlrDesconto + fimDiferAjuste : vlrDesconto);
                    }
                    else
                    {
                        vlrAcrescimo = (vlrAcrescimo >= fimDiferAjuste ? vlrAcrescimo + fimDiferAjuste : vlrAcrescimo);
                    }
                    vlrLiquido = (vlrBruto + vlrAcrescimo - vlrDesconto) + vlrTaxa;
                }
            }
        }

        /// <summary>
        /// Retorna o id do lançamento para ser usado na query, de acordo com a dll chamadora
        /// </summary>
        /// <returns></returns>
        private string retornaIdLanceTelas(EnmOrigemLancamento origemLancamento)
        {
            try
            {
                string retId = "";
                // Sales order, commission, web and mobile orders share P; both lançamento origins
                // share L; any origin not listed gives an empty string.
                switch (origemLancamento)
                {
                    case EnmOrigemLancamento.Pedido_Venda:
                        retId = "P";
                        break;
                    case EnmOrigemLancamento.Cupom:
                        retId = "C";
                        break;
                    case EnmOrigemLancamento.Recepcao_nota_fiscal:
                        retId = "E";
                        break;
                    case EnmOrigemLancamento.Pedido_Compra:
                        retId = "M";
                        break;
                    case EnmOrigemLancamento.Emissao_nota_fiscal:
                        retId = "F";
                        break;
                    case EnmOrigemLancamento.Comissao_vendedor:
                        retId = "P";
                        break;
                    case EnmOrigemLancamento.Pedido_web:
                        retId = "P";
                        break;
                    case EnmOrigemLancamento.Pedido_mobCom:
                        retId = "P";
                        break;
                    case EnmOrigemLancamento.Renegociacao:
                        retId = "N";
                        break;
                    case EnmOrigemLancamento.Lancamento_financeiro:
                        retId = "L";
                        break;
                    case EnmOrigemLancamento.Lanacamento_financeiro_cheque_terceiros:
                        retId = "L";
                        break;
                    default:
                        break;
                }
                return retId;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Houve uma falha ao recuperar o id da origem do lançamento do financeiro!");
                return "";
            }
        }

        /// <summary>
        /// Retorna o crédito e débito que os clientes ainda possui.
        /// </summary>
        /// <returns></returns>
        private bool setCreditoCliente(int codCliente)
        {
            try
            {
                // On the Pdv side nothing is queried and the method returns true, leaving the
                // credit as iniciar set it.
                if (tipoPesquisaBanco != EnmTipoPesquisaFinanceiro.Pdv)
                {
                    DateTime databanco = db.GetDateTimeServer();
                    string dataAtualFormat = databanco.ToShortDateString().ToQuoted();
                    // A negative customer code returns false with the credit unchanged; zero is
                    // still looked up.
                    if (codCliente < 0)
                    {
                        return false;
                    }
                    // Sums open ('AB') credit rows still valid on the server's current date; the
                    // date is the server's short-date text quoted into the SQL, so the database
                    // must accept that format.
                    DataSet dstCredito = db.GetDataSet(
                                              "SELECT COUNT(id_cliente) AS QTDE, SUM(vlr_credito) AS VALOR" +
                                              "  FROM credito_devolucao " +
                                              " WHERE id_cliente = '" + codCliente.ToString() + "'" +
                                              "   AND cod_status = 'AB'" +
                                              "   AND data_validade >= " + dataAtualFormat +
                                              " GROUP BY id_cliente");

                    int qtdeTitulos = dstCredito.GetCell<int>("QTDE");
                    decimal somaTitulos = dstCredito.GetCell<decimal>("VALOR");
                    // A count of zero or less gives zero credit; otherwise the credit is the sum,
                    // so two open credits of 30.00 and 20.00 give 50.00.
                    if (!(qtdeTitulos > 0))
                    {
                        MdLancamento.VlrCreditoCliente = 0;
                        return true;
                    }

                    MdLancamento.VlrCreditoCliente = somaTitulos;
                }
                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Não foi possível definir o crédito que o cliente possui!");
                return false;
            }
        }

        /// <summary>
        /// Verifica o crédito do cliente, e informa ao front.
        /// </summary>
        /// <param name="codCliente"></param>
        /// <param name="valorLancamento"></param>
        private bool verificaCreditoCliente(int codCliente, decimal valorLancamento)
        {
            try
            {
                // Zero credit fails at once and records Cliente_sem_credito for addForma's caller.
                if (MdLancamento.VlrCreditoCliente == 0)
                {
                    MdLancamento.MsgErro = EnmTipoErro.Cliente_sem_credito;
                    return false;
                }
                // Fails with Ultrapassou_o_credito when the amount alone, or the amount plus
                // credit already used, exceeds the credit; reaching it exactly passes. With credit
                // 50.00 and 30.00 used, 20.00 passes and 20.01 fails.
                if (valorLancamento > MdLancamento.VlrCreditoCliente || MdLancamento.VlrPagoComCreditos + valorLancamento > MdLancamento.VlrCreditoCliente)
                {
                    MdLancamento.MsgErro = EnmTipoErro.Ultrapassou_o_credito;
                    return false;
                }
                return true;
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Houve uma falha ao verificar o crédito do cliente!");
                return false;
            }
        }

        /// <summary>
        /// Pega o vencimento do cartao do cliente
        /// </summary>
        /// <param name="codCli">Código do cliente</param>
        /// <returns>Vencimento do cliente</returns>
        private int getVctoCartaoCliente(int codCli)
        {
            try
            {
                // Reads the customer's card billing day, used by the administradora date
                // adjustment.
                DataSet dstCli = db.GetDataSet("select DIA_VCTO_FAT_CARD from cad_cliente where id_cliente = " + codCli.ToString());
                int vctoCliente = dstCli.GetCell<int>("DIA_VCTO_FAT_CARD");
                return vctoCliente;
            }
            catch
            {
                // Any failure gives day 1, so the date adjustment still gets a usable day.
                return 1;
            }
        }

        /// <summary>
        /// Atualiza o saldo do cliente.
        /// </summary>
        /// <param name="CodCli">Código do cliente.</param>
        public void Atualiza_Saldo_Cliente(int CodCli)
        {
            try
            {
                DateTime DataHoje = db.GetDateTimeServer();
                string DtAtual = DataHoje.ToShortDateString().ToQuoted();
                string DtHoraAtual = DataHoje.ToShortTimeString().ToQuoted();

                // Customer code zero does nothing.
                if (CodCli != 0)
                {
                    // Open titles with tipo_pgto 'C' are summed as the customer's debt; the
                    // balance is limit minus debt, so a 1000.00 limit with 350.00 open gives
                    // 650.00. Missing rows count as zero.
                    string strSql = " SELECT SUM(vlr_titulo) as SOMA FROM lanc_fin_titulo WHERE tipo_pgto = 'C' "
                        + " AND id_cliente = " + CodCli.ToString() + " AND cod_status = 'AB'";
                    DataSet dst = db.GetDataSet(strSql);
                    decimal Limite = 0;
                    decimal Total = (dst.Tables.Count > 0 && dst.Tables[0].Rows.Count > 0 ? dst.GetCell<decimal>("SOMA") : 0);
                    strSql = "SELECT vlr_limite_credito FROM cad_cliente WHERE id_cliente = " + CodCli.ToString();
                    dst = db.GetDataSet(strSql);
                    Limite = (dst.Tables.Count > 0 && dst.Tables[0].Rows.Count > 0 ? dst.GetCell<decimal>("vlr_limite_credito") : 0);

                    decimal Saldo = Limite - Total;

                    DatabaseCommand cmd = new DatabaseCommand(db);
                    // The decimal comma is replaced with a dot so the number is a valid SQL
                    // literal; the timestamp is the server time's default ToString text.
                    cmd.CommandText = " UPDATE cad_cliente SET datahora_alteracao = '" + DataHoje.ToString() + "', vlr_saldo = " + Saldo.ToString().Replace(',', '.') + " WHERE id_cliente = " + CodCli.ToString();
                    int i = 0;
                    // Repeats the update while ExecuteNonQuery reports −1 or less, at most eleven
                    // runs in total; zero affected rows counts as done.
                    while (cmd.ExecuteNonQuery() <= -1)
                    {
                        i++;
                        if (i > 10)
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                GravaLog(exc, "Não foi possível gravar o saldo do cliente.");
            }

        }
        #endregion
        /// <summary>
        /// Each message reaches the handler with the "base" tag and the exception message appended
        /// directly, with no separator.
        /// </summary>
        private void GravaLog(Exception ex, string msg)
        {
            trataErro.Handle(ex, "base", msg + (!string.IsNullOrEmpty(ex.Message) ? ex.Message : string.Empty));
        }
    }
}

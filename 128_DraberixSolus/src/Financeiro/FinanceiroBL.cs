/*
 * Financial helpers over the customer and receivables tables: they recompute a customer's
 * available balance from open credit titles, debit the signed-account balance, tell whether a
 * customer (or its holder, for a dependent) has a positive balance, total LANC_FIN title values
 * under filters, turn a payment condition into due dates, and group item commissions per seller.
 * Most methods build SQL text by concatenation and run it through DatabaseConnection.SQL,
 * AsDataset or ToModify. Some take the connection as a parameter, while clientePossuiSaldo,
 * retornaIrregularidadesCliente and getVencOfCond use Global.Dados.db. The two balance writers
 * retry failed updates and log exceptions instead of throwing, so their callers get no failure
 * signal.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DRABERIX.Global;
using Global;
using Draberix.Database;
using Draberix.Solus.Financeiro.DAL;
using Draberix.Params;
using Draberix.Class;
using Draberix.PAF.Class;

#endregion

namespace Draberix.Solus.Financeiro
{
    public class FinanceiroBL
    {
        /// <summary>
        /// Sets SALDO to LIMITECRED minus the sum of the customer's open ('AB') credit-type ('C')
        /// titles, and stamps DTALTER/HRALTER. A CodCli of 0 does nothing.
        /// </summary>
        public static void Atualiza_Saldo_Cliente(DatabaseConnection db, Int32 CodCli)
        {
            try
            {
                if (CodCli != 0)
                {
                    dbUtils dbu = new dbUtils(db);

                    // One db.DateTimeServer() value feeds both the date and the time stamp, so the
                    // two always describe the same instant.
                    DateTime hoje = db.DateTimeServer();
                    String Data = dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, hoje));
                    String hora = dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Time, hoje));

                    // Example: LIMITECRED 1000 with open credit titles of 200 and 150 gives
                    // somaLancFin 350 and a stored SALDO of 650.
                    Decimal somaLancFin = db.SQL(" SELECT SUM(VLRTITULO) FROM LANC_FIN WHERE TIPOTRANS = 'C'  AND CODCLI = " + CodCli.ToString() + " AND STATUS = 'AB'").ToDecimal();
                    Decimal valorSaldo = db.SQL("SELECT LIMITECRED FROM CDCLIENTES WHERE CODCLI = " + CodCli.ToString()).ToDecimal() - somaLancFin;

                    // The sum is formatted with two decimals and any comma is turned into a dot,
                    // so a comma-decimal culture still yields a SQL numeric literal (350.5 becomes
                    // 350.50). The subtraction runs in the database against LIMITECRED's current
                    // value.
                    String Comando = " UPDATE CDCLIENTES SET DTALTER = " + Data + " , HRALTER = " + hora + " , SALDO =  (LIMITECRED - (" + somaLancFin.ToString("0.00").Replace(',', '.')+ " )) WHERE CODCLI = " + CodCli.ToString();

                    Int32 cont = 0;

                    // ToModify returning false counts as a failed attempt. cont reaches 11 on the
                    // eleventh failure and the loop stops, so there are at most 11 attempts with
                    // no wait between them, and giving up is silent.
                    while (!db.ToModify(Comando))
                    {

                        cont++;
                        if (cont > 10)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the queries or the update is logged with a fixed message and
                // swallowed. The balance is then left as it was.
                Draberix.Log_Events.LogEvents log = new Draberix.Log_Events.LogEvents();
                log.Save("Não foi possível gravar o saldo do cliente", ex);
            }

        }
        /// <summary>
        /// Subtracts vlrDebitar from SALDO_CONTA_ASSINADA in place, so a negative value raises the
        /// balance. It uses the same stamping, retry limit and logging as Atualiza_Saldo_Cliente,
        /// and a CodCli of 0 does nothing.
        /// </summary>
        public static void Atualiza_Saldo_Conta_Assinada_Cliente(DatabaseConnection db, Int32 CodCli, Decimal vlrDebitar)
        {
            try
            {
                if (CodCli != 0)
                {
                    dbUtils dbu = new dbUtils(db);
                    DateTime hoje = db.DateTimeServer();
                    String Data = dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, hoje));
                    String hora = dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Time, hoje));
                    // vlrDebitar is written with two decimals and a dot separator, for example
                    // 25.5 becomes 25.50, whatever the current culture.
                    String Comando = " UPDATE CDCLIENTES SET DTALTER = " + Data + 
                                    " , HRALTER = " + hora +
                                    " , SALDO_CONTA_ASSINADA =  (SALDO_CONTA_ASSINADA - (" + vlrDebitar.ToString("0.00").Replace(',', '.') +
                                    " )) WHERE CODCLI = " + CodCli.ToString();

                    Int32 cont = 0;

                    while (!db.ToModify(Comando))
                    {

                        cont++;
                        if (cont > 10)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Draberix.Log_Events.LogEvents log = new Draberix.Log_Events.LogEvents();
                log.Save("Não foi possível gravar o saldo da conta assinada do cliente", ex);
            }

        }
        /// <summary>
        /// Returns true when the resolved customer's SALDO is greater than zero. If the customer
        /// has no CDCLIENTES row, flag 4 stays false and the method returns true.
        /// </summary>
        public static Boolean clientePossuiSaldo(Int32 codCli)
        {
            Boolean[] ClientesIrregulares = new Boolean[5];
            if (ClientesIrregulares.Length != 0)
            {
                // A dependent is mapped to its holder through CDCLIENTEDEPENDENTE, so a dependent
                // is judged by the holder's balance.
                Int32 aux = Global.Dados.db.SQL("SELECT CODCLI FROM CDCLIENTEDEPENDENTE WHERE CODDEPENDENTES = " + codCli.ToString()).ToInt();
                // A lookup result of 0 means codCli is not a dependent, and its own code is used.
                aux = aux != 0 ? aux : codCli;
                ClientesIrregulares = retornaIrregularidadesCliente(aux);
                if (ClientesIrregulares.Length != 0)
                {
                    return !ClientesIrregulares[4];
                }
            }

            return false;
        }
        /// <summary>
        /// Returns five flags in fixed positions: 0 inactive, 1 customer blocked, 2 card blocked, 3
        /// card validity passed, 4 SALDO zero or below. clientePossuiSaldo reads only index 4.
        /// </summary>
        private static Boolean[] retornaIrregularidadesCliente(Int32 codCli)
        {
            Boolean[] ClientesIrregulares = new Boolean[5];
            DataSet ds = Global.Dados.db.AsDataset("SELECT INATIVO,BLOQCLI,BLOQCARTAO,DATAVALCARD,SALDO FROM CDCLIENTES WHERE CODCLI = " + codCli.ToString());
            DateTime data = Global.Dados.db.DateTimeServer();
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ClientesIrregulares[0] = Draberix.Class.ConvertValue.ToBool("INATIVO", ds);
                ClientesIrregulares[1] = Draberix.Class.ConvertValue.ToBool("BLOQCLI", ds);
                ClientesIrregulares[2] = Draberix.Class.ConvertValue.ToBool("BLOQCARTAO", ds);
                // "01/" is prepended so DATAVALCARD is read as a date on day 1. The flag is true
                // once that date is earlier than the server time.
                ClientesIrregulares[3] = Draberix.Class.ConvertValue.ToDateTime("01/" + Draberix.Class.ConvertValue.ToString("DATAVALCARD", ds)) < data;
                // A SALDO of exactly zero counts as having no balance.
                ClientesIrregulares[4] = Draberix.Class.ConvertValue.ToDecimal("SALDO", ds) <= 0;
            }
            else
            {
                // With no matching customer row, every flag is false.
                ClientesIrregulares[0] = false;
                ClientesIrregulares[1] = false;
                ClientesIrregulares[2] = false;
                ClientesIrregulares[3] = false;
                ClientesIrregulares[4] = false;
            }

            return ClientesIrregulares;
        }


        public enum TipoStatusEnum { Abertos, Baixados, BaixadosTotal, BaixadosParcial, Cancelados, Todos, TodosMenosCancelados }
        /// <summary>
        /// Sums L.VLRTITULO over LANC_FIN, joining the optional filters with AND: IDLANCTELAS in
        /// the given list, DTVENC between VencDe and VencAte when EmPeriodo is set, and the status
        /// mapping. With no filter it sums the whole table.
        /// </summary>
        public static decimal SomaTitulos(stSomaTitulo st)
        {
            // True only when LancTelas is non-null and has at least one element.
            bool tLancTelas = st.LancTelas != null ? st.LancTelas.Length != 0 ? true : false : false;
            bool tt = tLancTelas || (st.EmPeriodo || !(st.Status == TipoStatusEnum.Todos));
            string _SQLSTR_SELECT = "SELECT SUM(L.VLRTITULO) AS TOTAL FROM LANC_FIN L ";
            string _SQLSTR_WHERE = "WHERE ";
            string _SQLSTR_AND = " AND ";
            string tempScriptLTelas = "";
            // Each char in LancTelas is one entry. Blank chars are skipped and the rest go through
            // dbu.QuotedStr, so ['A',' ','B'] yields two quoted entries inside "L.IDLANCTELAS IN
            // (".
            string tREPTLT = tLancTelas ? "L.IDLANCTELAS IN (" : "";
            string tREPT = st.EmPeriodo ? " (L.DTVENC BETWEEN " + st.dbu.QuotedStr(st.db.getDbDateValue(enmTypeDateField.Date, st.VencDe)) + " AND " + st.dbu.QuotedStr(st.db.getDbDateValue(enmTypeDateField.Date, st.VencAte)) + ")" : "";
            string tempScriptStatus = "";

            string SQL = _SQLSTR_SELECT;
            string SQLCMPLT = "";
            if (tt)
            {
                if (tLancTelas)
                {
                    for (int i = 0; i <= st.LancTelas.Length - 1; i++)
                    {
                        if (st.LancTelas[i].ToString().Trim() != "")
                        {
                            tempScriptLTelas = tempScriptLTelas + " " + st.dbu.QuotedStr(st.LancTelas[i].ToString()) + ",";
                        }
                    }

                    if (tempScriptLTelas.Trim() != "")
                    {
                        // Drops the comma left after the last quoted entry, so the IN list closes
                        // cleanly.
                        if (tempScriptLTelas[tempScriptLTelas.Length - 1] == ',')
                        {
                            tempScriptLTelas = tempScriptLTelas.Substring(0, tempScriptLTelas.Length - 1);
                        }
                    }
                }

                if (tempScriptLTelas.Trim() != "")
                {
                    tREPTLT = tREPTLT + tempScriptLTelas + ")";
                }

                // If every element was blank, tempScriptLTelas stays empty and no IN clause is
                // added, even though tLancTelas is true.
                if (tLancTelas && tempScriptLTelas.Trim() != "")
                {
                    if (SQLCMPLT.Trim() == "")
                    {
                        SQLCMPLT = tREPTLT;
                    }
                    else
                    {
                        SQLCMPLT = SQLCMPLT + _SQLSTR_AND + tREPTLT;
                    }
                }

                // BETWEEN includes both ends, and both bounds are formatted as date-only values.
                if (st.EmPeriodo)
                {
                    if (SQLCMPLT.Trim() == "")
                    {
                        SQLCMPLT = tREPT;
                    }
                    else
                    {
                        SQLCMPLT = SQLCMPLT + _SQLSTR_AND + tREPT;
                    }
                }

                // The status clause is appended last, after the list and period clauses.
                if (!(st.Status == TipoStatusEnum.Todos))
                {
                    if (st.Status == TipoStatusEnum.Abertos)
                    {
                        tempScriptStatus = " L.STATUS = " + st.dbu.QuotedStr("AB");
                    }
                    else if (st.Status == TipoStatusEnum.Baixados)
                    {
                        tempScriptStatus = " L.STATUS IN (" + st.dbu.QuotedStr("BT") + ", " + st.dbu.QuotedStr("BP") + ") ";
                    }
                    else if (st.Status == TipoStatusEnum.BaixadosParcial)
                    {
                        tempScriptStatus = " L.STATUS = " + st.dbu.QuotedStr("BP");
                    }
                    else if (st.Status == TipoStatusEnum.BaixadosTotal)
                    {
                        tempScriptStatus = " L.STATUS = " + st.dbu.QuotedStr("BT");
                    }
                    else if (st.Status == TipoStatusEnum.Cancelados)
                    {
                        tempScriptStatus = " L.STATUS = " + st.dbu.QuotedStr("CA");
                    }
                    else if (st.Status == TipoStatusEnum.TodosMenosCancelados)
                    {
                        tempScriptStatus = " L.STATUS IN (" + st.dbu.QuotedStr("AB") + ", " + st.dbu.QuotedStr("BT") + ", " + st.dbu.QuotedStr("BP") + ") ";
                    }
                    if (SQLCMPLT.Trim() == "")
                    {
                        SQLCMPLT = tempScriptStatus;
                    }
                    else
                    {
                        SQLCMPLT = SQLCMPLT + _SQLSTR_AND + tempScriptStatus;
                    }

                }

                // WHERE is added only when at least one clause was built.
                if (SQLCMPLT.Trim() != "")
                {
                    SQL = SQL + _SQLSTR_WHERE + SQLCMPLT;
                }
            }

            return st.db.SQL(SQL).ToDecimal();
        }
        public struct stSomaTitulo
        {
            public DatabaseConnection db;
            public dbUtils dbu;
            public char[] LancTelas;
            public DateTime VencDe;
            public DateTime VencAte;
            public TipoStatusEnum Status;
            public bool EmPeriodo;
        }
        /// <summary>
        /// Defaults to open titles (Abertos).
        /// </summary>
        public static decimal SomaTitulos(DatabaseConnection db, dbUtils dbu, int aCodCli)
        {
            return SomaTitulos(db, dbu, aCodCli, TipoStatusEnum.Abertos);
        }
        public static decimal SomaTitulos(DatabaseConnection db, dbUtils dbu, int aCodCli, TipoStatusEnum aTipoStatus)
        {
            string _SQLSTR_SELECT = "SELECT SUM(VLRTITULO) AS TOTAL FROM LANC_FIN ";
            string _SQLSTR_WHERE = "WHERE ";
            string _SQLSTR_AND = " AND ";
            string _WHERE_Cliente = "CODCLI = " + aCodCli.ToString();
            string tempScriptStatus = "";

            string SQL = _SQLSTR_SELECT;
            string SQLCMPLT = "";

            if (!(aTipoStatus == TipoStatusEnum.Todos))
            {
                if (aTipoStatus == TipoStatusEnum.Abertos)
                {
                    tempScriptStatus = " STATUS = " + dbu.QuotedStr("AB");
                }
                else if (aTipoStatus == TipoStatusEnum.Baixados)
                {
                    tempScriptStatus = " STATUS IN (" + dbu.QuotedStr("BT") + ", " + dbu.QuotedStr("BP") + ") ";
                }
                else if (aTipoStatus == TipoStatusEnum.BaixadosParcial)
                {
                    tempScriptStatus = " STATUS = " + dbu.QuotedStr("BP");
                }
                else if (aTipoStatus == TipoStatusEnum.BaixadosTotal)
                {
                    tempScriptStatus = " STATUS = " + dbu.QuotedStr("BT");
                }
                else if (aTipoStatus == TipoStatusEnum.Cancelados)
                {
                    tempScriptStatus = " STATUS = " + dbu.QuotedStr("CA");
                }
                else if (aTipoStatus == TipoStatusEnum.TodosMenosCancelados)
                {
                    tempScriptStatus = " STATUS IN (" + dbu.QuotedStr("AB") + ", " + dbu.QuotedStr("BT") + ", " + dbu.QuotedStr("BP") + ") ";
                }
            }

            if (SQLCMPLT.Trim() == "")
            {
                SQLCMPLT = tempScriptStatus;
            }
            else
            {
                SQLCMPLT = SQLCMPLT + _SQLSTR_AND + tempScriptStatus;
            }


            if (SQLCMPLT.Trim() != "")
            {
                SQL = SQL + _SQLSTR_WHERE + _WHERE_Cliente + _SQLSTR_AND + SQLCMPLT;
            }
            else
            {
                SQL = SQL + _SQLSTR_WHERE + _WHERE_Cliente;
            }

            return db.SQL(SQL).ToDecimal();
        }
        /// <summary>
        /// Reads the condition's QTDPARC and up to twelve day offsets, then returns the emission
        /// date plus each offset for the first QTDPARC installments. For example, QTDPARC 3 with
        /// VENC1..VENC3 of 30, 60 and 90 gives emission +30, +60 and +90 days. Any exception
        /// returns an empty list.
        /// </summary>
        public static List<DateTime> getVencOfCond(DateTime DtEmissao, Int32 CodCond, enmTipoPesquisaFinanceiro tipoPesquisa)
        {
            try
            {
                List<DateTime> datas = new List<DateTime>();
                // The time of day is dropped, so every due date falls at midnight.
                DtEmissao = DtEmissao.Date;
                String strSql = null;
                if (tipoPesquisa == enmTipoPesquisaFinanceiro.PDV)
                {
                    // For PDV, QTDEPARC is aliased as QTDPARC so the same column read below works
                    // for both tables.
                    strSql = " SELECT QTDEPARC AS QTDPARC, VENC1, VENC2, VENC3, VENC4, VENC5, VENC6, VENC7, VENC8, VENC9, VENC10, VENC11, VENC12 FROM CAD_CONDPGTO WHERE CODCONDPGTO = ";
                }
                else
                {
                    strSql = " SELECT QTDPARC, VENC1, VENC2, VENC3, VENC4, VENC5, VENC6, VENC7, VENC8, VENC9, VENC10, VENC11, VENC12 FROM CDCONDPGTO WHERE CODCOND = ";
                }

                DataSet vencimentosOfCond = Global.Dados.db.AsDataset(strSql + CodCond.ToString());

                if (vencimentosOfCond.Tables.Count > 0)
                {
                    int qtdParcelas = Draberix.Class.ConvertValue.ToInt("QTDPARC", vencimentosOfCond);
                    int[] dias = new int[12];
                    dias[0] = Draberix.Class.ConvertValue.ToInt("VENC1", vencimentosOfCond);
                    dias[1] = Draberix.Class.ConvertValue.ToInt("VENC2", vencimentosOfCond);
                    dias[2] = Draberix.Class.ConvertValue.ToInt("VENC3", vencimentosOfCond);
                    dias[3] = Draberix.Class.ConvertValue.ToInt("VENC4", vencimentosOfCond);
                    dias[4] = Draberix.Class.ConvertValue.ToInt("VENC5", vencimentosOfCond);
                    dias[5] = Draberix.Class.ConvertValue.ToInt("VENC6", vencimentosOfCond);
                    dias[6] = Draberix.Class.ConvertValue.ToInt("VENC7", vencimentosOfCond);
                    dias[7] = Draberix.Class.ConvertValue.ToInt("VENC8", vencimentosOfCond);
                    dias[8] = Draberix.Class.ConvertValue.ToInt("VENC9", vencimentosOfCond);
                    dias[9] = Draberix.Class.ConvertValue.ToInt("VENC10", vencimentosOfCond);
                    dias[10] = Draberix.Class.ConvertValue.ToInt("VENC11", vencimentosOfCond);
                    dias[11] = Draberix.Class.ConvertValue.ToInt("VENC12", vencimentosOfCond);
                    datas.Clear();
                    // A QTDPARC of 0 or less produces an empty list.
                    for (int cont = 0; cont < qtdParcelas; cont++)
                    {
                        datas.Add(DtEmissao.AddDays(dias[cont]));
                    }
                }
                return datas;
            }
            catch
            {
                return new List<DateTime>();
            }
        }

        /// <summary>
        /// Totals commissions per seller over a sale's items. It keeps the connection for name
        /// lookups and a list that each calculation reuses.
        /// </summary>
        public class Comissao
        {
            DatabaseConnection db;
            List<_VendedorComissao> ListaVendedor = new List<_VendedorComissao>();
            public Comissao(DatabaseConnection adb)
            {
                db = adb;
            }
            /// <summary>
            /// Looks up the seller's name through the collaborator join. Any exception returns an
            /// empty string.
            /// </summary>
            private string RetNomeVendedor(int CodVend)
            {
                try
                {
                    return db.SQL(" SELECT C.NOME FROM CDVENDEDORES V INNER JOIN CDCOLABORADORES C ON C.IDCDCOLABORADORES = V.IDCDCOLABORADORES WHERE CODVENDEDOR = " + CodVend.ToString()).ToString();
                }
                catch
                {
                    return "";
                }
            }
            /// <summary>
            /// Linear search by CodVendedor. On a miss, Idx is -1.
            /// </summary>
            private Boolean VendedorExiste(int CodVendedor, out int Idx)
            {
                for (int Cont = 0; Cont < ListaVendedor.Count; Cont++)
                {
                    if (ListaVendedor[Cont].CodVendedor == CodVendedor)
                    {
                        Idx = Cont;
                        return true;
                    }
                }
                Idx = -1;
                return false;
            }
            /// <summary>
            /// One result row per seller code, holding the name and the discounted commission
            /// total.
            /// </summary>
            public class _VendedorComissao
            {
                public int CodVendedor = 0;
                public string Nome = "";
                public decimal ValorComissao = 0;
            }
            /// <summary>
            /// Sums item.Comissao.Value over active items per seller, then applies both discount
            /// percentages. It returns the instance's own list, which the next call clears, so a
            /// result kept from an earlier call changes with it.
            /// </summary>
            public List<_VendedorComissao> CalculaComissaoVendedor(decimal PercDescVenda, decimal PercDescComissao, List<Prod> ItensVenda)
            {

                ListaVendedor.Clear();
                for (int Cont = 0; Cont < ItensVenda.Count; Cont++)
                {
                    ProdSerialized item = ItensVenda[Cont];
                    if (item.Ativo)
                    {
                        int Idx;
                        if (VendedorExiste(item.CodVendedor, out Idx))
                        {
                            // The name is looked up again on each repeated item, and the last
                            // lookup wins.
                            ListaVendedor[Idx].ValorComissao = ListaVendedor[Idx].ValorComissao + item.Comissao.Value;
                            ListaVendedor[Idx].Nome = RetNomeVendedor(item.CodVendedor);
                        }
                        else
                        {
                            _VendedorComissao Venda = new _VendedorComissao();
                            Venda.CodVendedor = item.CodVendedor;
                            Venda.ValorComissao = item.Comissao.Value;
                            Venda.Nome = RetNomeVendedor(item.CodVendedor);
                            ListaVendedor.Add(Venda);
                        }

                    }
                }

                for (int Cont = 0; Cont < ListaVendedor.Count; Cont++)
                {
                    // The discounts compound rather than add. For example, 15 with PercDescVenda
                    // 10 and PercDescComissao 20 becomes 13.5 and then 10.8, which is 72% of the
                    // base rather than 70%.
                    ListaVendedor[Cont].ValorComissao =
                        ListaVendedor[Cont].ValorComissao *
                        (100 - PercDescVenda) / 100;
                    ListaVendedor[Cont].ValorComissao =
                        ListaVendedor[Cont].ValorComissao *
                        (Convert.ToDecimal(100) - PercDescComissao) / Convert.ToDecimal(100);
                }

                return ListaVendedor;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Draberix.Sql_Assistant;
using Draberix.Dialog;
using Draberix.Database;
using Draberix.Class;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using Draberix.Log_Events;

namespace Draberix.Solus.EnviaProdPDV
{
    /// <summary>
    /// An instance is bound to one cutoff date from its constructor and one progress bar.
    /// conSupervisor, BdSolusComplemento, ID_Empresa and the two skip lists are filled during a run
    /// and read by the private import methods, so two runs on the same instance share them.
    /// </summary>
    public class EnviaProdutoPDV
    {
        public bool CancelarProcesso = false;
        /// <summary>
        /// Gateway to the back-office database (Fnc._db, Fnc._dbu) and to the send operations.
        /// Every back-office read in this class goes through it, while supervisor writes go through
        /// conSupervisor.
        /// </summary>
        private FuncoesSynoza Fnc;
        /// <summary>
        /// Cutoff for "changed since": the product, barcode, package, auxiliary and fiscal queries
        /// compare their change timestamps against it. Both constructors replace the 100-years-back
        /// initializer, and AtualizaDataCarga raises the value to 1900-01-01 when it is earlier.
        /// </summary>
        private System.DateTime DtAnterior = System.DateTime.Now.AddYears(-100);
        /// <summary>
        /// Receives progress in every send loop: Maximum is set to the row count and Value is reset
        /// to 0 when a run ends normally or is cancelled through a dialog.
        /// </summary>
        private ProgressBar Prgss;
        /// <summary>
        /// Gates frmProdutosInvalidos in all four send methods. The barcode dialog in
        /// ApenasAtualizados(ref bool) is shown regardless of this flag.
        /// </summary>
        private bool exibirFrm = false;
        private Draberix.Log_Events.LogEvents log = new LogEvents();
        /// <summary>
        /// Supervisor database connection used for every imp_* and carga_pdv statement. It is
        /// assigned in ApenasAtualizados(ref bool) and in CargaProdutosSupervisorPdv, and the
        /// import methods assume it is already set.
        /// </summary>
        private Draberix.Framework.Data.DatabaseConnection conSupervisor;
        /// <summary>
        /// Supervisor database name followed by "..". It is put in front of imp_* table names
        /// inside back-office queries, so SQL Server resolves them as database..table in the
        /// supervisor database. While the field is empty, those names resolve in the back-office
        /// database itself.
        /// </summary>
        private string BdSolusComplemento = "";
        /// <summary>
        /// Failure counter shared by all import steps. Each public Importar* method resets it to
        /// zero on entry, every failing statement increments it, and CargaProdutosSupervisorPdv
        /// starts the next step only while it is zero. Example: one failed package insert leaves it
        /// at 1, so the auxiliary, promotion, fiscal and note steps are skipped.
        /// </summary>
        private int _errorCount = 0;
        private DataTable _dtExterno = null;
        /// <summary>
        /// Rebuilt by ValidaProduto with the id and change times of each product row that was
        /// written or left unchanged. AtualizarDatasProdutos takes such a list and writes the alter
        /// time back to imp_cad_produto.
        /// </summary>
        private List<DataProdutos> _listaDatasProduto;

        /// <summary>
        /// Company id for supervisor rows, read from param_integrador in
        /// CargaProdutosSupervisorPdv, with "1" when that table is empty. Some statements bind it
        /// as a parameter and others concatenate it into the SQL text.
        /// </summary>
        private string ID_Empresa = "";
        /// <summary>
        /// Product ids to skip. CargaProdutosSupervisorPdv recreates it empty before the steps run.
        /// While it is still null, validarErroProduto returns false and every product-dependent
        /// write is skipped.
        /// </summary>
        private List<long> lstProdutosComErro;

        /// <summary>
        /// Promotion ids to skip, checked by validarErroPromocao with the same null rule as
        /// lstProdutosComErro.
        /// </summary>
        private List<long> lstPromocoesComErro;


        /// <summary>
        /// Envia Produtos para PDVs
        /// </summary>
        /// <param name="UltimoDtAlter">Data do último envio</param>
        public EnviaProdutoPDV(System.DateTime UltimoDtAlter, bool aExibirFrm)
        {
            // Without a caller's bar, a new ProgressBar that is not placed on any form receives
            // the progress updates.
            this.Prgss = new ProgressBar();
            // One hour is subtracted so rows changed shortly before the last send are picked up
            // again: a last send at 10:30 gives a cutoff of 09:30.
            this.DtAnterior = UltimoDtAlter.AddHours(-1);
            // Opens its own back-office connection and helper, where the second constructor
            // accepts the caller's.
            Draberix.Database.DatabaseConnection adb = new Draberix.Database.DatabaseConnection();
            dbUtils adbu = new dbUtils(adb);
            this.Fnc = new FuncoesSynoza(adbu, adb);
            // FuncoesSynoza calls back into this method when it builds the supervisor load.
            Fnc.CargaProdutosSupervisorPdv = this.CargaProdutosSupervisorPdv;
            this.exibirFrm = aExibirFrm;
        }

        public EnviaProdutoPDV(System.DateTime UltimoDtAlter, dbUtils adbu, Draberix.Database.DatabaseConnection adb, ProgressBar BarraProg, bool aExibirFrm)
        {
            // The caller's bar is used, so progress shows on the caller's form.
            this.Prgss = BarraProg;
            // A year of 1 marks an unset value such as default(DateTime). Subtracting an hour from
            // DateTime.MinValue throws, so such a value is replaced by 1900-01-01 00:00, which
            // admits every row whose change date is not earlier than 1900.
            this.DtAnterior = UltimoDtAlter.Year == 1 ? "01/01/1900 00:00:00".ToDateTime() : UltimoDtAlter.AddHours(-1);
            this.Fnc = new FuncoesSynoza(adbu, adb);
            // Same callback wiring as the first constructor, so FuncoesSynoza's supervisor load
            // runs this instance's CargaProdutosSupervisorPdv with this instance's cutoff.
            Fnc.CargaProdutosSupervisorPdv = this.CargaProdutosSupervisorPdv;
            this.exibirFrm = aExibirFrm;
        }

        /// <summary>
        /// Sends only products changed since DtAnterior. Returns true after the load is sent and
        /// DH_ALTER_PROD is stamped. Cancellation, a cancelled dialog, an empty result or an
        /// exception give false. semItens is set to true only in the empty case and otherwise keeps
        /// its incoming value.
        /// </summary>
        public bool ApenasAtualizados(ref bool semItens)
        {
            bool RetVal = false;

            try
            {

                // Called with an empty PDV array. Its result is only passed on to
                // AtualizaDadosProduto and frmProdutosInvalidos.
                bool SynozaPar = Fnc.VerificaTipoDocPdvs(new int[0]);
                List<string> lstErros = new List<string>();
                List<FuncoesSynoza.ParamProd> lstParams = new List<FuncoesSynoza.ParamProd>();
                List<string> lstErrosMsg = new List<string>();
                List<FuncoesSynoza.ParamProd> lstParamsCodBarras = new List<FuncoesSynoza.ParamProd>();
                // Product rows changed since the cutoff. Tables[0] is read just below, before the
                // table count is checked, so a result without tables ends in the outer catch and
                // returns false.
                System.Data.DataSet ds = Fnc.ProdutosPeriodo(this.DtAnterior);
                Prgss.Value = 0;
                Prgss.Maximum = ds.Tables[0].Rows.Count;
                Prgss.Minimum = 0;
                bool vReturn = false;
                // When a supervisor database is configured, conSupervisor and BdSolusComplemento
                // are set here, before the load is sent, in the same way as in
                // CargaProdutosSupervisorPdv.
                Draberix.Database.DatabaseConnection dbSupervisorAtual = Fnc._db.FindDbSupervisorPdv();
                if (!dbSupervisorAtual.IsNull())
                {
                    // ConnectionParams are passed in the order 0, 2, 1, 3, 4.
                    // CargaProdutosSupervisorPdv builds the same connection with the same order,
                    // so a change here belongs there too.
                    conSupervisor = new Draberix.Framework.Data.DatabaseConnection(
                       dbSupervisorAtual.ConnectionParams[0],
                       dbSupervisorAtual.ConnectionParams[2],
                       dbSupervisorAtual.ConnectionParams[1],
                       dbSupervisorAtual.ConnectionParams[3],
                       dbSupervisorAtual.ConnectionParams[4]);
                    BdSolusComplemento = conSupervisor.DatabaseName + "..";
                }
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    for (int x = 0; x < ds.Tables[0].Rows.Count; x++)
                    {
                        try
                        {
                            // The return happens inside the per-row try, so cancelling skips the
                            // dialogs, the send and the CFG_SYNOZA stamp.
                            if (CancelarProcesso)
                                return false;

                            // The bar shows x + 1, so after the last row it equals Maximum, the
                            // row count. DoEvents lets the form repaint and handle a cancel click
                            // between rows.
                            Prgss.Value = x + 1;
                            Prgss.Update();
                            Application.DoEvents();
                            FuncoesSynoza.ParamProd Prod = new FuncoesSynoza.ParamProd();
                            // An empty string means the row passed; any other text is the
                            // rejection message, and Prod carries the row's parameters for the
                            // dialogs.
                            string ret = Fnc.AtualizaDadosProduto(ref Prod, x, ds, SynozaPar);
                            if (ret != "")
                            {
                                // Rejections whose message contains the literal text "Código de
                                // Barras" go to the barcode dialog; every other rejection goes to
                                // the general invalid-products dialog. The test is an exact,
                                // case-sensitive substring match on the text FuncoesSynoza
                                // returns.
                                if (ret.Contains("Código de Barras"))
                                {
                                    lstParamsCodBarras.Add(Prod);
                                    lstErrosMsg.Add(ret);
                                }
                                else
                                {
                                    lstParams.Add(Prod);
                                    lstErros.Add(ret);
                                }
                            }
                        }
                        catch (System.Exception erro)
                        {
                            // A failing row is reported and skipped, and the loop continues with
                            // the next row.
                            Fnc.ExibeErro(erro.Message);
                        }

                    }

                    // Shown whenever there are barcode rejections, independent of exibirFrm. Its
                    // result does not stop the send.
                    if (lstParamsCodBarras.Count > 0)
                    {
                        frmProdCodBarrasInvalidos frm = new frmProdCodBarrasInvalidos(Fnc, lstParamsCodBarras, lstErrosMsg);
                        frm.ShowDialog();
                    }

                    // Choosing Cancel here abandons the run before anything is sent or stamped.
                    if (exibirFrm && lstParams.Count > 0)
                    {
                        frmProdutosInvalidos frm1 = new frmProdutosInvalidos(SynozaPar, Fnc, lstParams, lstErros);
                        if (frm1.ShowDialog() == DialogResult.Cancel)
                        {
                            Prgss.Value = 0;
                            return false;
                        }
                    }
                }

                // Only a non-empty result is sent. With zero rows, semItens is set and the method
                // returns false without stamping.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Fnc.EnviarCargaProdutosBancoSupervisor();
                }
                else
                {
                    semItens = true;
                    return false;
                }

                Prgss.Value = 0;

                // Stamped only after the send call returns without throwing, so an exception from
                // the send leaves DH_ALTER_PROD at its previous value.
                CfgSynozaAtualizaDtAlterProd();

                RetVal = true;
            }
            catch (System.Exception err)
            {
                Fnc.ExibeErro(err.Message);
            }
            return RetVal;
        }

        /// <summary>
        /// PDV-targeted variant. It makes the same changed-since-cutoff pass, but the result goes
        /// to Fnc.EnviaScriptPdv for the given PDVs, and on success both CFG_SYNOZA stamps are
        /// written. semItens is an out parameter, so each exit path assigns it; it is true only
        /// when the query returned no rows.
        /// </summary>
        public bool ApenasAtualizados(int[] CodPdv, out bool semItens)
        {
            bool RetVal = false;

            try
            {
                // Without a configured PastaServer, nothing is queried and the call reports
                // failure with semItens false.
                if (this.Fnc.PastaServer == "")
                {
                    semItens = false;
                    return false;
                }

                // Unlike the parameterless overload, this check is limited to the requested PDVs.
                bool SynozaPar = Fnc.VerificaTipoDocPdvs(CodPdv);
                List<string> lstErros = new List<string>();
                List<FuncoesSynoza.ParamProd> lstParams = new List<FuncoesSynoza.ParamProd>();
                System.Data.DataSet ds = Fnc.ProdutosPeriodo(this.DtAnterior);

                Prgss.Value = 0;
                Prgss.Maximum = ds.Tables[0].Rows.Count;
                Prgss.Minimum = 0;

                for (int x = 0; x < ds.Tables[0].Rows.Count; x++)
                {
                    try
                    {
                        if (CancelarProcesso)
                        {
                            semItens = false;
                            return false;
                        }

                        // The bar is refreshed only on every fifth row, while the cancel check
                        // still runs on each row. For 12 rows the bar shows 1, 6 and 11, at x = 0,
                        // 5 and 10.
                        if (x % 5 == 0)
                        {
                            Prgss.Value = x + 1;
                            Prgss.Update();
                            Application.DoEvents();
                        }
                        FuncoesSynoza.ParamProd Prod = new FuncoesSynoza.ParamProd();
                        string ret = Fnc.AtualizaDadosProduto(ref Prod, x, ds, SynozaPar);
                        // All rejections, barcode ones included, are collected for the single
                        // invalid-products dialog.
                        if (ret != "")
                        {
                            lstParams.Add(Prod);
                            lstErros.Add(ret);
                        }

                    }
                    catch (System.Exception erro)
                    {
                        Fnc.ExibeErro(erro.Message);
                    }

                }

                if (this.exibirFrm && lstParams.Count > 0)
                {
                    frmProdutosInvalidos frm1 = new frmProdutosInvalidos(SynozaPar, Fnc, lstParams, lstErros);
                    if (frm1.ShowDialog() == DialogResult.Cancel)
                    {
                        Prgss.Value = 0;
                        semItens = false;
                        return false;
                    }
                }

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // A false result from EnviaScriptPdv returns false before either date stamp is
                    // written, so neither CFG_SYNOZA date is advanced.
                    if (!Fnc.EnviaScriptPdv(CodPdv))
                    {
                        semItens = false;
                        return false;
                    }
                }
                else
                {
                    // The warning is shown here, while the parameterless overload leaves reporting
                    // the empty case to its caller through semItens.
                    Msg.Warning("Não existem produtos a serem atualizados.");
                    semItens = true;
                    return false;
                }

                Prgss.Value = 0;

                // DH_ALTER_PROD is stamped first. Then atualizaDtEnvioCargaProd updates
                // DTULTIMOENVIOPROD and, when its rule allows, the integration start stamp.
                CfgSynozaAtualizaDtAlterProd();
                atualizaDtEnvioCargaProd();

                semItens = false;
                RetVal = true;
            }
            catch (System.Exception err)
            {
                // An exception anywhere above is reported with its message and leaves semItens
                // false.
                Fnc.ExibeErro(err.Message);
                semItens = false;
            }
            return RetVal;
        }

        /// <summary>
        /// Sends the full product list from Fnc.SQLProdutos with no cutoff filter, skipping rows
        /// flagged INATIVO. Returns true once the supervisor load call returns, even when the query
        /// produced no rows, and writes no CFG_SYNOZA stamp.
        /// </summary>
        public bool TodosProdutos()
        {
            bool RetVal = false;

            try
            {
                // Runs before the PastaServer check, so this check happens even when the method
                // then returns false.
                bool SynozaPar = Fnc.VerificaTipoDocPdvs(new int[0]);
                List<string> lstErros = new List<string>();
                List<FuncoesSynoza.ParamProd> lstParams = new List<FuncoesSynoza.ParamProd>();

                if (Fnc.PastaServer == "")
                {
                    return false;
                }

                System.Data.DataSet ds = new System.Data.DataSet();

                // The query text comes from FuncoesSynoza; the empty DataSet created above is
                // replaced.
                ds = Fnc._db.AsDataset(Fnc.SQLProdutos, "SQL");
                Prgss.Value = 0;
                Prgss.Maximum = ds.Tables[0].Rows.Count;
                Prgss.Minimum = 0;

                // One ParamProd is created before the loop and passed by ref to every
                // AtualizaDadosProduto call, unlike ApenasAtualizados, which creates one per row.
                FuncoesSynoza.ParamProd Prod = new FuncoesSynoza.ParamProd();

                for (int x = 0; x < ds.Tables[0].Rows.Count; x++)
                {
                    try
                    {
                        if (CancelarProcesso)
                        {
                            return false;
                        }
                        // Inactive rows are skipped before the progress update, so the bar jumps
                        // past them.
                        if (ConvertValue.ToBool("INATIVO", x, ds))
                            continue;

                        Prgss.Value = x + 1;
                        Application.DoEvents();
                        string ret = Fnc.AtualizaDadosProduto(ref Prod, x, ds, SynozaPar);
                        if (ret != "")
                        {
                            lstParams.Add(Prod);
                            lstErros.Add(ret);
                        }
                    }
                    catch (System.Exception erro)
                    {
                        Fnc.ExibeErro(erro.Message);
                    }


                }

                // Uses the non-short-circuit &, which with two bool operands gives the same result
                // as &&.
                if (exibirFrm & lstParams.Count > 0)
                {
                    frmProdutosInvalidos frm = new frmProdutosInvalidos(SynozaPar, Fnc, lstParams, lstErros);
                    frm.todosProdutos = true;

                    if (frm.ShowDialog() == DialogResult.Cancel)
                    {
                        Prgss.Value = 0;
                        return false;
                    }
                }
                // Sent without checking the row count, so an empty product list still triggers the
                // supervisor load.
                Fnc.EnviarCargaProdutosBancoSupervisor();
                Prgss.Value = 0;

                RetVal = true;
            }
            catch (System.Exception err)
            {
                Fnc.ExibeErro(err.Message);
            }
            return RetVal;
        }

        /// <summary>
        /// Full-list variant sent to the given PDVs through EnviaScriptPdv. Returns true whether or
        /// not EnviaScriptPdv reports success, and writes no CFG_SYNOZA stamp.
        /// </summary>
        public bool TodosProdutos(int[] CodPdv)
        {
            bool RetVal = false;

            try
            {
                // Checked before anything else, so without a PastaServer no query and no
                // document-type check runs.
                if (this.Fnc.PastaServer == "")
                {
                    return false;
                }

                bool SynozaPar = Fnc.VerificaTipoDocPdvs(CodPdv);
                List<string> lstErros = new List<string>();
                List<FuncoesSynoza.ParamProd> lstParams = new List<FuncoesSynoza.ParamProd>();

                System.Data.DataSet ds = new System.Data.DataSet();

                ds = Fnc._db.AsDataset(Fnc.SQLProdutos, "SQL");
                Prgss.Value = 0;
                Prgss.Maximum = ds.Tables[0].Rows.Count;
                Prgss.Minimum = 0;

                FuncoesSynoza.ParamProd Prod = new FuncoesSynoza.ParamProd();

                for (int x = 0; x < ds.Tables[0].Rows.Count; x++)
                {
                    try
                    {
                        if (CancelarProcesso)
                        {
                            return false;
                        }
                        if (ConvertValue.ToBool("INATIVO", x, ds))
                            continue;

                        Prgss.Value = x + 1;
                        Application.DoEvents();
                        string ret = Fnc.AtualizaDadosProduto(ref Prod, x, ds, SynozaPar);
                        if (ret != "")
                        {
                            lstParams.Add(Prod);
                            lstErros.Add(ret);
                        }
                    }
                    catch (System.Exception erro)
                    {
                        Fnc.ExibeErro(erro.Message);
                    }


                }

                if (exibirFrm && lstParams.Count > 0)
                {
                    frmProdutosInvalidos frm = new frmProdutosInvalidos(SynozaPar, Fnc, lstParams, lstErros);
                    frm.todosProdutos = true;

                    if (frm.ShowDialog() == DialogResult.Cancel)
                    {
                        Prgss.Value = 0;
                        return false;
                    }
                }

                // Sets again the callback the constructors already set, so it points at this
                // instance right before the script is sent.
                Fnc.CargaProdutosSupervisorPdv = this.CargaProdutosSupervisorPdv;
                // The boolean result is not checked; RetVal becomes true below either way.
                Fnc.EnviaScriptPdv(CodPdv);
                Prgss.Value = 0;

                RetVal = true;
            }
            catch (System.Exception err)
            {
                Fnc.ExibeErro(err.Message);
            }
            return RetVal;
        }

        /// <summary>
        /// Stamps CFG_SYNOZA with the database server's clock, not the workstation's, in ISO format.
        /// </summary>
        private void CfgSynozaAtualizaDtAlterProd()
        {
            try
            {
                DateTime DtAtual = Fnc._db.DateTimeServer();

                // getDbDateValue renders the server time in the database's date format, and
                // QuotedStr wraps it as a SQL literal.
                string ComandoSQL = Fnc._dbu.QuotedStr(Fnc._db.getDbDateValue(enmTypeDateField.DateTime, DtAtual));
                // There is no WHERE clause, so every CFG_SYNOZA row receives the same stamp.
                string SQlAlter = "UPDATE CFG_SYNOZA " +
                    "SET DH_ALTER_PROD = " + ComandoSQL;
                // The result is not examined; only an exception reaches the error display below.
                bool ok = Fnc._db.ToModify(SQlAlter);

            }
            catch (System.Exception err)
            {
                Fnc.ExibeErro(err.Message);
            }
        }

        /// <summary>
        /// Advances DTULTIMOENVIOPROD to the server's current time on every call. When
        /// feitoTodosCliente holds, it also moves DH_INICIO_ULTIMO_ENVIO_PROD_INTEGRACAO to the
        /// cutoff. Failures only show a warning, and nothing is returned.
        /// </summary>
        public void atualizaDtEnvioCargaProd()
        {
            bool ok = false;
            try
            {
                // Both values are rendered by getDbDateValue so they can be embedded as quoted SQL
                // literals: atual is the server's current time and menor the cutoff.
                string atual = Fnc._db.getDbDateValue(enmTypeDateField.DateTime, Fnc._db.DateTimeServer());
                string menor = Fnc._db.getDbDateValue(enmTypeDateField.DateTime, this.DtAnterior);
                string DH_INICIO_ULTIMO_ENVIO_PROD_INTEGRACAO = "";
                string DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO = "";
                string DTULTIMOENVIOPROD = "";
                Boolean feitoTodosCliente = false;
                String sql = "SELECT DH_INICIO_ULTIMO_ENVIO_PROD_INTEGRACAO," +
                " DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO, DTULTIMOENVIOPROD FROM CFG_SYNOZA";
                // ConvertValue reads the three stamps from the returned dataset. When there is no
                // table or no row, all three strings stay empty.
                DataSet teste= Fnc._db.AsDataset(sql);
                if (teste != null)
                {
                    if (teste.Tables.Count > 0)
                    {
                        if (teste.Tables[0].Rows.Count > 0)
                        {
                            DH_INICIO_ULTIMO_ENVIO_PROD_INTEGRACAO = ConvertValue.ToString("DH_INICIO_ULTIMO_ENVIO_PROD_INTEGRACAO", teste);
                            DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO = ConvertValue.ToString("DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO", teste);
                            DTULTIMOENVIOPROD = ConvertValue.ToString("DTULTIMOENVIOPROD", teste);

                        }
                    }
                }

                // With no integration start recorded, feitoTodosCliente is true and the start
                // stamp is written.
                if (!string.IsNullOrEmpty(DH_INICIO_ULTIMO_ENVIO_PROD_INTEGRACAO))
                {
                    DateTime DHInicioUltimoEnvioProduto = ConvertValue.ToDateTime(DH_INICIO_ULTIMO_ENVIO_PROD_INTEGRACAO);
                    // The start stamp may move when the last received integration send equals the
                    // last send, compared as text ignoring case, or when the cutoff is earlier
                    // than the recorded start. Example: a recorded start of 08:00 and a cutoff of
                    // 07:00 give true, so the start moves back to 07:00.
                    feitoTodosCliente = (DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO.Equals(DTULTIMOENVIOPROD, StringComparison.InvariantCultureIgnoreCase) || (DtAnterior < DHInicioUltimoEnvioProduto));
                }
                else
                    feitoTodosCliente = true;

                // DTULTIMOENVIOPROD is written whatever the rule above decided, and with no WHERE
                // clause every CFG_SYNOZA row gets it.
                ok = Fnc._db.ToModify(
                    "UPDATE CFG_SYNOZA " +
                 "SET DTULTIMOENVIOPROD = " + Fnc._dbu.QuotedStr(atual));
                if (feitoTodosCliente)
                    ok = Fnc._db.ToModify(
                                        "UPDATE CFG_SYNOZA " +
                    "SET DH_INICIO_ULTIMO_ENVIO_PROD_INTEGRACAO = " + Fnc._dbu.QuotedStr(menor));
                // ok reflects the last update that ran: the start-stamp update when it runs,
                // otherwise the DTULTIMOENVIOPROD update.
                if (!ok)
                {
                    Msg.Warning("Erro ao atualizar a data do último envio de carga.");
                }
            }
            catch
            {
                // Any exception, including a failed read of CFG_SYNOZA, ends here with the same
                // warning and is not rethrown.
                Msg.Warning("Erro ao atualizar a data do último envio de carga.");
            }
        }

        /// <summary>
        /// Criterio is a complete SQL query run against the back-office database. For each returned
        /// row, a delete of CAD_PRODUTOS by that row's CODBARRA is built with DelRegInPdv and saved
        /// with GravaScript. Any exception stops the loop silently, and scripts already saved for
        /// earlier rows remain.
        /// </summary>
        public void DeletaProdutos(string Criterio)
        {
            try
            {
                System.Data.DataSet ds = Fnc._db.AsDataset(Criterio);
                for (int x = 0; x < ds.Tables[0].Rows.Count; ++x)
                {
                    Fnc.GravaScript(Fnc.DelRegInPdv("CAD_PRODUTOS", "CODBARRA", ConvertValue.ToString("CODBARRA", x, ds)));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes the CODBARRA of every row flagged EMBALAGEM and not INATIVO to
        /// Fnc.GravaEmbalagens. D's first table must hold those three columns. A failure on one row
        /// is reported, and the remaining rows are still processed.
        /// </summary>
        private void trataEmbalagens(System.Data.DataSet D)
        {
            int i = 0;

            foreach (DataRow rs in D.Tables[0].Rows)
            {
                try
                {
                    i++;
                    if (ConvertValue.ToBool(rs["EMBALAGEM"]))
                    {
                        if (!ConvertValue.ToBool(rs["INATIVO"]))
                            Fnc.GravaEmbalagens(rs["CODBARRA"].ToString());
                    }
                }
                catch (System.Exception erro)
                {
                    Fnc.ExibeErro(erro.Message);
                }
            }
        }

        /// <summary>
        /// Rebuilds the supervisor's product data from the back-office database and records the
        /// load in carga_pdv for codPdv. Returns false only when no supervisor database is found;
        /// otherwise it returns true, whatever the import steps reported.
        /// </summary>
        public bool CargaProdutosSupervisorPdv(int[] codPdv)
        {
            bool retorno = true;

            Draberix.Database.DatabaseConnection dbSupervisorAtual;


            dbSupervisorAtual = Fnc._db.FindDbSupervisorPdv();

            if (dbSupervisorAtual.IsNull())
            {
                // The missing database is both logged and shown in a message box, and nothing is
                // written.
                log.Save("Carga para SupervisorPdv não gerada, banco de dados inexistente");
                MessageBox.Show("Carga para SupervisorPdv não gerada, banco de dados inexistente");
                return false;
            }
            else
            {
                conSupervisor = new Draberix.Framework.Data.DatabaseConnection(dbSupervisorAtual.ConnectionParams[0],
                     dbSupervisorAtual.ConnectionParams[2],
                     dbSupervisorAtual.ConnectionParams[1],
                     dbSupervisorAtual.ConnectionParams[3],
                     dbSupervisorAtual.ConnectionParams[4]);
                BdSolusComplemento = conSupervisor.DatabaseName + "..";
            }
            // The company id is read from the supervisor's param_integrador; when that query
            // returns no row, "1" is used.
            DataSet dsEmpresaImpCloud = conSupervisor.GetDataSet("select id_empresa from param_integrador");
            this.ID_Empresa = dsEmpresaImpCloud.Tables[0].Rows.Count > 0 ? dsEmpresaImpCloud.GetCell<string>() : "1";

            // Both skip lists start empty for each load. This makes validarErroProduto and
            // validarErroPromocao return true for ids not listed, instead of the false they return
            // while the lists are null.
            lstProdutosComErro = new List<long>();
            lstPromocoesComErro = new List<long>();

            // ImportarProduto resets _errorCount itself, so errors left by an earlier run do not
            // block this one.
            ImportarProduto(this.DtAnterior);

            // Each later step runs only while _errorCount is zero. Because each Importar* resets
            // the counter on entry, the first step that records a failure stops every step after
            // it.
            if (_errorCount == 0)
                ImportarCodBarrasProduto(this.DtAnterior);


            if (_errorCount == 0)
                ImportarProdutoEmbalagem(this.DtAnterior);


            if (_errorCount == 0)
                ImportarProdutoAuxiliar(this.DtAnterior);

            // ImportarPromocao takes no cutoff; it compares every back-office promotion with the
            // supervisor.
            if (_errorCount == 0)
                ImportarPromocao();

            if (_errorCount == 0)
                ImportarPerfisFiscais(this.DtAnterior);

            // ImportarObservacaoProd also ignores the cutoff and replaces both note tables
            // completely.
            if (_errorCount == 0)
                ImportarObservacaoProd();
            // Messages collected in Fnc.MsgErro are logged and shown and the counter is cleared;
            // the steps have already run by this point.
            if (!string.IsNullOrEmpty(Fnc.MsgErro))
            {
                _errorCount = 0;
                log.Save(Fnc.MsgErro);
                MessageBox.Show(Fnc.MsgErro);
            }
            // carga_pdv is updated even when an import step failed, and the boolean result of this
            // call is not used.
            AtualizaDataCarga(conSupervisor, codPdv);
            return retorno;

        }


        /// <summary>
        /// atualiza a data da carga
        /// </summary>
        /// <param name="conSupervisor"></param>
        /// <param name="Pdvs"></param>
        /// <returns></returns>
        private bool AtualizaDataCarga(Draberix.Framework.Data.DatabaseConnection conSupervisor, int[] Pdvs)
        {
            string _commandText = "";
            try
            {
                // Raises the cutoff to 1900-01-01 when it is earlier. This changes the DtAnterior
                // field itself, so later users of the field see the raised value.
                if (DateTime.Compare(this.DtAnterior, "01/01/1900".ToDateTime()) == -1)
                {
                    this.DtAnterior = "01/01/1900".ToDateTime();
                }

                // concatenaDados becomes a comma-separated list of all PDVs, and stringPdvs holds
                // each PDV as text: {3, 7} gives "3, 7" and ["3", "7"].
                string concatenaDados = "";
                List<string> stringPdvs = new List<string>();
                for (int i = 0; i < Pdvs.Count(); i++)
                {
                    stringPdvs.Add(Pdvs[i].ToString());
                    if (i == Pdvs.Count() - 1)
                    {
                        concatenaDados += Pdvs[i].ToString();
                        continue;
                    }
                    concatenaDados += Pdvs[i].ToString() + ", ";

                }

                // Each PDV is handled on its own: an existing 'produtos' row is updated, otherwise
                // a new one is inserted. An empty Pdvs array makes this loop run zero times, so no
                // carga_pdv row is written.
                for (int y = 0; y < stringPdvs.Count; y++)
                {
                    DataTable dt = conSupervisor.GetDataTable("select * from carga_pdv where tipo = 'produtos' and cod_pdv in(" + stringPdvs[y] + ")");
                    if (!dt.IsNull() && dt.Rows.Count > 0)
                    {
                        // The update resets carga_em_consumo to 0 and stores the cutoff as
                        // datahora_envio_carga, formatted by DateTime.ToString with the
                        // workstation's current culture.
                        if (concatenaDados.IsNotNullOrEmpty())
                            _commandText = "update carga_pdv set " +
                                "datahora_envio_carga = " +
                                "'" + DtAnterior.ToString() + "', carga_em_consumo = 0 " +
                                "where cod_pdv in(" + stringPdvs[y] + ") and tipo = 'produtos'";
                        else
                            _commandText = "update carga_pdv set " +
                                "datahora_envio_carga = " +
                                "'" + DtAnterior.ToString() + "', carga_em_consumo = 0 " +
                                "where tipo = 'produtos'";
                        conSupervisor.ExecuteNonQuery(_commandText);
                    }
                    else
                    {
                        if (Pdvs.Count() == 0)
                        {
                            DataSet dsPdvs = Fnc._db.AsDataset("select pdv from param_pdv where instalado = 'S'");
                            if (dsPdvs.Tables.Count > 0)
                            {
                                if (dsPdvs.Tables[0].Rows.Count > 0)
                                {
                                    Pdvs = new int[dsPdvs.Tables[0].Rows.Count];
                                    for (int x = 0; x < dsPdvs.Tables[0].Rows.Count; x++)
                                    {
                                        Pdvs[x] = Convert.ToInt32(dsPdvs.Tables[0].Rows[x]["pdv"]);
                                        // The insert lists no columns, so the values must follow
                                        // carga_pdv's column order: company, PDV, type 'produtos',
                                        // null, cutoff, 0, two workstation timestamps and 1.
                                        _commandText = "insert into carga_pdv values(" + ID_Empresa + ", " + Pdvs[x].ToString() + ", 'produtos', null, '" + DtAnterior.ToString() + "', 0, '" + DateTime.Now.ToString() + "', '" + DateTime.Now.ToString() + "', 1)";
                                        conSupervisor.ExecuteNonQuery(_commandText);
                                    }
                                    return true;

                                }
                            }
                        }
                        else
                        {
                            // Same positional insert for the single PDV of this iteration; the
                            // following PDVs are still processed.
                            _commandText = "insert into carga_pdv values(" + ID_Empresa + ", " + stringPdvs[y] + ", 'produtos', null, '" + DtAnterior.ToString() + "', 0, '" + DateTime.Now.ToString() + "', '" + DateTime.Now.ToString() + "', 1)";
                            conSupervisor.ExecuteNonQuery(_commandText);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged (not shown), counted in _errorCount and reported as false.
                // PDVs after the failing one are not processed.
                log.Save("Erro ao atualizar datas da carga de produto carga_pdv: " + ex.Message);
                this._errorCount++;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Executa comando SQL com quantidade de registros maior que 1500
        /// Cria regitros de 1500 em 1500 e executa comando por comando
        /// </summary>
        /// <param name="result">result - Codigos de id_produto ou id_produto 
        /// que não  estara na exportação</param>
        /// <param name="sqlExterna">comando sql que deseja criar</param>
        private void ExecutaComandoSqlGrande(List<int> result, string sqlExterna)
        {
            // Each chunk below builds its own command, so this first one is replaced before use.
            DatabaseCommand cmd =
             new DatabaseCommand(this.conSupervisor);

            // Works on a copy so RemoveRange does not consume the caller's list.
            List<int> resultCopy = new List<int>();

            resultCopy.AddRange(result);

            // sqlExterna must end with an open "in(" because each pass appends the ids and the
            // closing parenthesis. 3,200 ids give three statements with 1,500, 1,500 and 200 ids.
            // Callers pass a non-empty list; an empty one would still run one pass with an empty
            // in().
            do
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(sqlExterna);

                if (resultCopy.Count() >= 1500)
                {

                    for (int x = 0; x < 1500; x++)
                    {
                        // The last id in a chunk gets no trailing comma, so 1,500 ids yield 1,499
                        // separators.
                        if ((x + 1) == 1500)
                            sb.Append(resultCopy[x]);
                        else
                            sb.Append(resultCopy[x].ToString() + ", ");
                    }
                    sb.Append(")");
                    cmd = new DatabaseCommand(this.conSupervisor) { CommandText = sb.ToString() };
                    cmd.ExecuteNonQuery();
                    resultCopy.RemoveRange(0, 1500);
                }
                else
                {
                    // With fewer than 1,500 left, all remaining ids form the final statement and
                    // the list is emptied, which ends the loop.
                    for (int x = 0; x < resultCopy.Count(); x++)
                    {
                        if ((x + 1) == resultCopy.Count())
                            sb.Append(resultCopy[x]);
                        else
                            sb.Append(resultCopy[x].ToString() + ", ");
                    }
                    sb.Append(")");
                    cmd = new DatabaseCommand(this.conSupervisor) { CommandText = sb.ToString() };
                    cmd.ExecuteNonQuery();
                    resultCopy.RemoveRange(0, resultCopy.Count());
                }


            } while (resultCopy.Count() > 0);
        }

        /// <summary>
        /// Verifica se existe algum erro com produto
        /// Caso encontre algo retorna True senão, retorna False
        /// </summary>
        /// <param name="id_produto">Id do produto para verificar se existe erro com produto</param>
        /// <returns></returns>
        private bool validarErroProduto(int id_produto)
        {
            try
            {
                bool expVal = false;
                // Returns true when the id is not in lstProdutosComErro, and callers write the row
                // only in that case. While the list is null the result is false, so no row passes;
                // an exception in the lookup yields true.
                if (this.lstProdutosComErro != null)
                {
                    int i = this.lstProdutosComErro.FindIndex(p => p.Equals(id_produto));
                    expVal = i == -1;
                }
                return (expVal);
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Verifica se existe erro em relação a promoção
        /// se encontrar erro retorna True, senão retorna False
        /// </summary>
        /// <param name="id_externo">Id da Promoção para verificar se existe erros em conexão com id_externo</param>
        /// <returns></returns>
        private bool validarErroPromocao(int id_externo)
        {
            try
            {
                bool expVal = false;
                // Same rule for promotions: true when id_externo is not listed, false while the
                // list is null.
                if (this.lstPromocoesComErro != null)
                {
                    int i = this.lstPromocoesComErro.FindIndex(p => p.Equals(id_externo));
                    expVal = i == -1;
                }
                return (expVal);
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Deleta produtos que não poderão ser exportados para Cloud
        /// </summary>
        private void TratamentoImportarProduto()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Back-office products that may stay on the supervisor: active, with a product
                // type that sells and is active. The WHERE on tp columns drops products without a
                // type, so the left join acts like an inner join.
                sb.Append("select CODPROD from CDPRODUTOS p left join CDTIPOPRODUTO tp on tp.CODTIPOPRODUTO = p.CODTIPOPRODUTO where " +
                    "p.inativo = 'n' and tp.vende = 'S' and tp.inativo = 'N' ");

                // Every product id currently on the supervisor, with no date filter.
                DataTable dtCloud = conSupervisor.GetDataTable("select id_produto from imp_cad_produto");
                _dtExterno = null;
                DataSet dsExterno = Fnc._db.AsDataset(sb.AsString());
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();

                // Field<int> requires both id columns to hold int values; any other type throws
                // and lands in the catch below.
                List<int> aComparar = dtCloud.AsEnumerable().Select(c => c.Field<int>("id_produto")).ToList();
                List<int> aSerComparado = _dtExterno.AsEnumerable().Select(c => c.Field<int>("CODPROD")).ToList();

                // Supervisor ids that the back-office list no longer contains: supervisor {1, 2,
                // 3} against back-office {2, 3} gives {1}.
                List<int> results = aComparar.Except(aSerComparado).ToList();
                if (results.Count() > 0)
                {
                    sb = new StringBuilder();
                    // Dependent rows are deleted first: promotion items, packages (as package and
                    // as item), auxiliaries (as generator and as auxiliary), fiscal data and
                    // barcodes. The product row goes last, so no dependent row is left pointing at
                    // a removed product.
                    sb.Append("delete from imp_promocao_item where id_produto in(");
                    ExecutaComandoSqlGrande(results, sb.ToString());

                    sb = new StringBuilder();
                    sb.Append("delete from imp_cad_produto_embalagem where id_produto in(");
                    ExecutaComandoSqlGrande(results, sb.ToString());



                    sb = new StringBuilder();
                    sb.Append("delete from imp_cad_produto_embalagem where id_produto_item in(");
                    ExecutaComandoSqlGrande(results, sb.ToString());



                    sb = new StringBuilder();
                    sb.Append("delete from imp_cad_produto_auxiliar where id_produto_gerador in(");
                    ExecutaComandoSqlGrande(results, sb.ToString());



                    sb = new StringBuilder();
                    sb.Append("delete from imp_cad_produto_auxiliar where id_produto_auxiliar in(");
                    ExecutaComandoSqlGrande(results, sb.ToString());


                    sb = new StringBuilder();
                    sb.Append("delete from imp_cad_produto_tributacao where id_produto in(");
                    ExecutaComandoSqlGrande(results, sb.ToString());

                    sb = new StringBuilder();
                    sb.Append("delete from imp_cad_produto_codbarra where id_produto in(");
                    ExecutaComandoSqlGrande(results, sb.ToString());

                    sb = new StringBuilder();
                    sb.Append("delete from imp_cad_produto where id_produto in(");
                    ExecutaComandoSqlGrande(results, sb.ToString());



                }
            }
            catch (Exception ex)
            {
                // The failure is shown and counted, but ImportarProduto still goes on to fill and
                // validate the product rows.
                Fnc.ExibeErro("Não foi possível importar os dados de Produtos." + ex);
                _errorCount++;
            }
        }

        /// <summary>
        /// Processa a rotina de importação de Produtos
        /// </summary>
        public void ImportarProduto(DateTime dtUltimoImportacaoProduto)
        {
            // Zera para que outros erros não interrompam o processo
            _errorCount = 0;
            // Faz o tratamento antes da exportação
            TratamentoImportarProduto();
            // Preenche a DataTable com os dados a serem importados
            if (PreencheDataTableProduto(dtUltimoImportacaoProduto))
            {
                // Valida e faz a importação do Produto
                ValidaProduto();
            }
            else
            {
                // On a failed fill the count ends at 2 or more, since PreencheDataTableProduto
                // already counted its own failure.
                _errorCount++;
            }
        }

        /// <summary>
        /// Preenche a DataTable que será utilizada na importação de produto
        /// </summary>
        /// <returns>Retorna TRUE caso obtenha sucesso no processamento</returns>
        private bool PreencheDataTableProduto(DateTime dtUltimoImportacaoProduto)
        {
            string WHERE_INATIVO = string.Empty;
            // Excludes products whose INATIVO is 'S'; any other value, null included, passes.
            WHERE_INATIVO = " and (case p.INATIVO when 'S' then 'True' else 'False' end != 'True') ";

            try
            {
                // The batch first derives the company's tax regime. @id_simples_nacional becomes 1
                // when the supervisor's imp_cad_empresa has a 'Simples Nacional' row.
                // @id_tributacao_empresa maps EMPRESA.REGIME_TRIBUTACAO, using REGIME_INCIDENCIA
                // for regime 3, to the supervisor's regime numbers. When both match, the
                // CDTRIBUTACAO join uses CODTRIBSN instead of CODTRIB.
                string sql = "declare @id_simples_nacional integer, @id_tributacao_empresa integer;" +
                       "\nset @id_simples_nacional = (select 1 from " + this.BdSolusComplemento + "imp_cad_empresa where regime_tributacao='Simples Nacional');" +
                "\nset @id_tributacao_empresa = (select top 1 case isnull(REGIME_TRIBUTACAO, 0)when 1 then @id_simples_nacional" +
                "\n when 2 then (select 2 from " + this.BdSolusComplemento + "imp_cad_empresa where regime_tributacao='Simples Nacional - excesso sublimite de receita bruta')" +
                "\nwhen 3 then (case REGIME_INCIDENCIA" +
                "\nwhen 'LP' then (select 3 from " + this.BdSolusComplemento + "imp_cad_empresa where regime_tributacao='Lucro Presumido')" +
                "\nelse (select 4 from " + this.BdSolusComplemento + "imp_cad_empresa where regime_tributacao='Lucro Real')" +
                "\nend)" +
                "\nelse NULL end as reg_trib FROM EMPRESA);" +
                "\nselect distinct isnull(id_produto, -1) as id_produto, CODPROD, CODBARRA, " +
                "isnull(pr.datahora_alteracao, '1900-01-01') as datahora_alteracao, isnull(LTRIM(RTRIM(p.UNIDADE)), 'UN') as und, " +
                "case when isnull(LTRIM(RTRIM(UNDCOMPRA)), '')='' then isnull(LTRIM(RTRIM(p.UNIDADE)), 'UN') " +
                "else LTRIM(RTRIM(UNDCOMPRA)) end as und_compra, isnull(p.CODGENERO, -1) as gen, isnull(p.CODGRUPO, -1) as gru, p.CODSUBGRUPO as sub, isnull(p.CODTIPOPRODUTO, -1) as id_tipo_produto, p.IDTIPOFECHAMENTO as id_tipo_fech_produto, p.DESCRNF as descricao, " +
                "isnull(DATEADD(day, DATEDIFF(day,'19000101',p.DTALTERPRECO), CAST(p.HRALTERPRECO AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalterpreco, SUBSTRING(CODFABRIC, 0, 20) as CODFABRIC, p.PRECOCUSTO," +
                "p.PRECOVEND, case when p.ISS='S' then 'True' when p.ISS='N'then 'False' end as iss, p.COMISSAO, case when p.PESAVEL='S' then 'True' when p.PESAVEL='N' then 'False' end as pesavel, " +
                "case when p.COMPOSICAO='S' then 'True' when p.COMPOSICAO='N' then 'False' end as composicao, case when p.EMBALAGEM='S' then 'True' when p.EMBALAGEM='N' then 'False' end as embalagem," +
                "case when p.COMBUSTIVEL='S' then 'True' when p.COMBUSTIVEL='N' then 'False' end as vende_pelo_total, case when p.PRODAUX='S' then 'True' when p.PRODAUX='N' then 'False' end as auxiliar," +
                "case when p.PRODGERAAUX='S' then 'True' when p.PRODGERAAUX='N' then 'False' end as gera_auxiliar, case when p.SEPARA_UNIDADES='S' then 'True' when p.SEPARA_UNIDADES='N' then 'False' end as separa_und," +
                "case when p.PEGAR_PESO='S' then 'True' when p.PEGAR_PESO='N' then 'False' end as pega_peso, case when p.INFORMA_QTDE_FEC_CEGO='S' then 'True' when p.INFORMA_QTDE_FEC_CEGO='N' then 'False' end as fech_cego, " +
                "cast(p.PERCTAXA_SERV as numeric(9, 4)) as perc_serv,case when p.PEDE_NRSERIE='S' then 'True' when p.PEDE_NRSERIE='N' then 'False' end as pede_serie," +
                "case when p.PEDE_RECEITA='S' then 'True' when p.PEDE_RECEITA='N' then 'False' end as pede_receita, " +
                "case when p.EXIGE_IDENTIFICACAOCLI='S' then 'True' when p.EXIGE_IDENTIFICACAOCLI='N' then 'False' end as pede_cli, " +
                "isnull(DATEADD(day, DATEDIFF(day,'19000101',p.DTALTER), CAST(p.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter, u.permfracionar as permite_fraciona," +
                "gen.descricao as descricao_genero, gru.grupo as descricao_grupo, subg.descricao as descricao_subgrupo,  " +
                "tfec.descricao as nome_tipo_fech_produto, " +
                "p.pontos, p.cbenef " +
                "from CDPRODUTOS p left join CDUNIDADES u on p.unidade = u.unidade " +
                "left join CDGENEROS gen on p.CODGENERO = gen.CODGENERO" +
                " left join CDGRUPOS gru on p.CODGRUPO = gru.CODGRUPO and gru.CODGENERO = gen.CODGENERO " +
                "left join CDSUBGRUPOS subg on p.CODSUBGRUPO = subg.CODSUBGRUPO and subg.CODGRUPO = gru.CODGRUPO and subg.CODGENERO = gen.CODGENERO " +
                "left join CDTIPOFECHAMENTO tfec on tfec.IDTIPOFECHAMENTO = p.IDTIPOFECHAMENTO " +
                "left join CDTIPOPRODUTO tp on tp.CODTIPOPRODUTO = p.CODTIPOPRODUTO " +
                "left join CDNCM ncm on p.IDNCM = ncm.IDNCM " +
                "left join CDALIQUOTA a ON P.CODALIQ = a.CODALIQ or P.CODALIQNF = a.CODALIQ or P.CODALIQECF = a.CODALIQ " +
                "left join CDTRIBUTACAO T ON (case isnull(@id_tributacao_empresa, 0) when @id_simples_nacional then p.CODTRIBSN else p.CODTRIB end) = T.CODTRIB " +
                "left join CDCFOP c on isnull(P.CODCFOP, -1) = isnull(c.CODCFOP, -1) " +
                "left join " + this.BdSolusComplemento + "imp_cad_produto pr on pr.id_produto = p.CODPROD WHERE tp.vende = 'S' and tp.inativo = 'N' and " +
                "((isnull(dateadd(day, datediff(day,'19000101',p.DTALTER), cast(p.hralter as datetime2(7))), cast('01-01-1900' as datetime)) >= " +
                "'" + dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "') or " +
                " isnull(dateadd(day, datediff(day,'19000101',p.DTALTERPRECO), cast(p.hralterpreco as datetime2(7))), cast('01-01-1900' as datetime)) >= " +
                "'" + dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "')" + WHERE_INATIVO;

                // DISTINCT in the query collapses the repeated rows that the CDALIQUOTA join
                // produces when CODALIQ, CODALIQNF and CODALIQECF match different rate rows, since
                // no rate column is selected.
                _dtExterno = null;
                // id_produto is -1 when the product is not yet on the supervisor. 'S'/'N' flags
                // arrive as 'True'/'False' text, and other values as null. dtalter and
                // dtalterpreco join a date column's day with a time column's time: day D plus
                // 14:35 gives D 14:35. SUBSTRING(CODFABRIC, 0, 20) yields at most 19 characters. A
                // row passes when either time is at or after the cutoff, which is written as
                // yyyyMMdd HH:mm:ss, a form SQL Server reads the same under any language setting.
                DataSet dsExterno = Fnc._db.AsDataset(sql.AsString());
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Produtos." + ex);
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Clona os dados recuperados da base externa na DataTable criada localmente 
        /// de acordo com a estrutura local
        /// </summary>
        private void ValidaProduto()
        {
            if (!_dtExterno.IsNull())
            {
                _listaDatasProduto = new List<DataProdutos>();

                for (Int32 i = 0; i < _dtExterno.Rows.Count; i++)
                {
                    DataRow drExt = _dtExterno.Rows[i];
                    Int32 id = ConvertType.ToInt32(drExt["id_produto"]);
                    DateTime dtalter = ConvertType.ToDateTime(drExt["dtalter"]);
                    DateTime dtalterdtalterpreco = ConvertType.ToDateTime(drExt["dtalterpreco"]);
                    DateTime dtalterCloud = ConvertType.ToDateTime(drExt["datahora_alteracao"]);

                    // Formatting with dd/MM/yyyy HH:mm:ss and parsing back drops the fractional
                    // seconds, so a supervisor time of 10:00:00.700 compares equal to a
                    // back-office 10:00:00.
                    dtalter = ConvertType.ToDateTime(dtalter.ToString("dd/MM/yyyy HH:mm:ss"));
                    dtalterdtalterpreco = ConvertType.ToDateTime(dtalterdtalterpreco.ToString("dd/MM/yyyy HH:mm:ss"));
                    dtalterCloud = ConvertType.ToDateTime(dtalterCloud.ToString("dd/MM/yyyy HH:mm:ss"));

                    bool retorno = true;
                    // id -1 means the query found no imp_cad_produto row, so the product is
                    // inserted. Otherwise it is updated only when it changed at or after the
                    // supervisor's stored time, or its price changed after it.
                    if (id != -1)
                    {
                        // Example: stored 10:00, dtalter 09:00 and price change 10:00. Neither
                        // test holds, no update runs, and retorno stays true.
                        if (dtalter >= dtalterCloud || dtalterdtalterpreco > dtalterCloud)
                        {
                            retorno = AtualizarProduto(drExt);
                        }
                    }
                    else
                        retorno = InserirProduto(drExt, ref id);

                    // Unchanged products are recorded too, since retorno starts true; failed
                    // inserts and updates are left out.
                    if (retorno)
                        _listaDatasProduto.Add(new DataProdutos() { id = id, alter = dtalter, alterPrecoVenda = dtalterdtalterpreco });

                }
            }
            else
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Produtos.");
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela inserção do Produto
        /// </summary>
        /// <param name="drExt">Dados de origem da inserção</param>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool InserirProduto(DataRow drExt, ref int id)
        {
            try
            {
                string sql = "insert into imp_cad_produto (id_empresa,perc_desconto_max,id_produto,und_venda,und_compra,id_genero,id_grupo,id_subgrupo," +
                    "id_tipo_produto,id_tipo_fech_produto,datahora_alteracao,datahora_insercao,descricao,cod_fabric,vlr_preco_custo,vlr_preco_venda,pega_peso," +
                    "tributado_iss,perc_comissao,pesavel,composicao,embalagem,vende_pelo_total,auxiliar,gera_auxiliar,separa_unidade,informa_fech_cego, " +
                    "perc_taxa_servico,solicita_num_serie,solicita_num_receita,solicita_cliente,permite_fraciona, descricao_genero,descricao_grupo, " +
                    "descricao_subgrupo, nome_tipo_fech_produto, pontos) values (@id_empresa,@perc_desconto_max,@id_produto,@und_venda,@und_compra,@id_genero,@id_grupo,@id_subgrupo,@id_tipo_produto,@id_tipo_fech_produto," +
                    "@datahora_alteracao,@datahora_insercao,@descricao,@cod_fabric,@vlr_preco_custo,@vlr_preco_venda,@pega_peso,@tributado_iss,@perc_comissao,@pesavel,@composicao," +
                    "@embalagem,@vende_pelo_total,@auxiliar,@gera_auxiliar,@separa_unidade,@informa_fech_cego,@perc_taxa_servico,@solicita_num_serie,@solicita_num_receita,@solicita_cliente,@permite_fraciona ," +
                    "@descricao_genero, @descricao_grupo, @descricao_subgrupo,@nome_tipo_fech_produto, @pontos)";
                DatabaseCommand cmd = new DatabaseCommand(this.conSupervisor) { CommandText = sql };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                // -1 is written on insert and on update alike.
                cmd.Parameters["@perc_desconto_max"] = -1;
                cmd.Parameters["@id_produto"] = drExt["CODPROD"];

                cmd.Parameters["@und_venda"] = drExt["und"];
                cmd.Parameters["@und_compra"] = drExt["und_compra"];
                cmd.Parameters["@id_genero"] = drExt["gen"];
                cmd.Parameters["@id_grupo"] = drExt["gru"];
                cmd.Parameters["@id_subgrupo"] = drExt["sub"];
                cmd.Parameters["@id_tipo_produto"] = drExt["id_tipo_produto"];
                cmd.Parameters["@id_tipo_fech_produto"] = drExt["id_tipo_fech_produto"];
                // Both the change and insert times take dtalter. Unlike AtualizarProduto, the
                // later price-change time is not used.
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                // Text columns are cut to 40 characters, or 20 for nome_tipo_fech_produto: a
                // 55-character description is stored as its first 40.
                cmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString().GetLeft(40);
                cmd.Parameters["@cod_fabric"] = drExt["CODFABRIC"];
                cmd.Parameters["@vlr_preco_custo"] = drExt["PRECOCUSTO"];
                cmd.Parameters["@vlr_preco_venda"] = drExt["PRECOVEND"];
                cmd.Parameters["@pega_peso"] =
                    drExt["pega_peso"];
                cmd.Parameters["@tributado_iss"] = drExt["iss"];
                cmd.Parameters["@perc_comissao"] = drExt["COMISSAO"];
                cmd.Parameters["@pesavel"] = drExt["pesavel"];
                cmd.Parameters["@composicao"] = drExt["composicao"];
                cmd.Parameters["@embalagem"] = drExt["embalagem"];
                cmd.Parameters["@vende_pelo_total"] = drExt["vende_pelo_total"];
                cmd.Parameters["@auxiliar"] = drExt["auxiliar"];
                cmd.Parameters["@gera_auxiliar"] = drExt["gera_auxiliar"];
                cmd.Parameters["@separa_unidade"] = drExt["separa_und"];
                cmd.Parameters["@informa_fech_cego"] = drExt["fech_cego"];
                cmd.Parameters["@perc_taxa_servico"] = drExt["perc_serv"];
                cmd.Parameters["@solicita_num_serie"] = drExt["pede_serie"];
                cmd.Parameters["@solicita_num_receita"] = drExt["pede_receita"];
                cmd.Parameters["@solicita_cliente"] = drExt["pede_cli"];
                // 'N' stores 0; any other value, including null or empty, stores 1.
                cmd.Parameters["@permite_fraciona"] = drExt["permite_fraciona"].AsString() == "N" ? 0 : 1;
                cmd.Parameters["@descricao_genero"] = drExt["descricao_genero"].AsString().GetLeft(40);
                cmd.Parameters["@descricao_grupo"] = drExt["descricao_grupo"].AsString().GetLeft(40);
                cmd.Parameters["@descricao_subgrupo"] = drExt["descricao_subgrupo"].AsString().GetLeft(40);
                cmd.Parameters["@nome_tipo_fech_produto"] = drExt["nome_tipo_fech_produto"].AsString().GetLeft(20);
                cmd.Parameters["@pontos"] = drExt["pontos"];

                // Success means at least one row was inserted.
                bool retorno = cmd.ExecuteNonQuery() > 0;
                // id is set once the insert has run. On an exception it keeps -1 and ValidaProduto
                // does not record the row.
                id = ConvertType.ToInt32(drExt["CODPROD"]);
                return retorno;
            }
            catch (Exception ex)
            {
                // The message shows the row's id_produto column, which is -1 for rows sent to this
                // method.
                Fnc.ExibeErro("Não foi possível importar os dados de Produtos." + "idProduto " +
                    (drExt["id_produto"]?.ToString()) + " " + ex.Message);
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Método responsável pela atualização do Produto
        /// </summary>
        /// <param name="drExt">Data Row com dados para atualiação do Produto</param>
        private bool AtualizarProduto(DataRow drExt)
        {
            try
            {
                // One batch updates the product, then deletes its package links and the auxiliary
                // links where it is the generator. When their rows pass the date filters of
                // ImportarProdutoEmbalagem and ImportarProdutoAuxiliar, those steps find no
                // existing link and insert them again.
                string sql =
                      "update imp_cad_produto set " +
                      "und_venda=@und_venda," +
                      "und_compra=@und_compra," +
                      "id_genero=@id_genero," +
                      "id_grupo=@id_grupo," +
                      "id_subgrupo=@id_subgrupo," +
                      "id_tipo_produto=@id_tipo_produto," +
                      "id_tipo_fech_produto=@id_tipo_fech_produto," +
                      "datahora_alteracao=@datahora_alteracao," +
                      "descricao=@descricao," +
                      "cod_fabric=@cod_fabric," +
                      "vlr_preco_custo=@vlr_preco_custo," +
                      "vlr_preco_venda=@vlr_preco_venda," +
                      "pega_peso=@pega_peso," +
                      "tributado_iss=@tributado_iss," +
                      "perc_comissao=@perc_comissao," +
                      "pesavel=@pesavel," +
                      "composicao=@composicao," +
                      "embalagem=@embalagem," +
                      "vende_pelo_total=@vende_pelo_total," +
                      "auxiliar=@auxiliar," +
                      "gera_auxiliar=@gera_auxiliar," +
                      "separa_unidade=@separa_unidade," +
                      "informa_fech_cego=@informa_fech_cego," +
                      "perc_taxa_servico=@perc_taxa_servico," +
                      "solicita_num_serie=@solicita_num_serie, " +
                      "perc_desconto_max = @perc_desconto_max," +
                      "solicita_num_receita=@solicita_num_receita," +
                      "solicita_cliente=@solicita_cliente, " +
                      "permite_fraciona = @permite_fraciona," +
                      "descricao_genero = @descricao_genero, " +
                      "descricao_grupo = @descricao_grupo, " +
                      "descricao_subgrupo = @descricao_subgrupo," +
                      "nome_tipo_fech_produto = @nome_tipo_fech_produto, " +
                      "pontos = @pontos " +
                      " where id_produto=@id_produto; " +
                      " delete from imp_cad_produto_embalagem where id_produto = @id_produto; " +
                      " delete from imp_cad_produto_auxiliar where id_produto_gerador = @id_produto; "
                    ;
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };
                // The key is the supervisor id from the joined imp_cad_produto row, which equals
                // CODPROD for any row reaching this method.
                cmd.Parameters["@id_produto"] = drExt["id_produto"];

                cmd.Parameters["@und_venda"] = drExt["und"];
                cmd.Parameters["@und_compra"] = drExt["und_compra"];
                cmd.Parameters["@id_genero"] = drExt["gen"];
                cmd.Parameters["@id_grupo"] = drExt["gru"];
                cmd.Parameters["@id_subgrupo"] = drExt["sub"];
                cmd.Parameters["@id_tipo_produto"] = drExt["id_tipo_produto"];
                cmd.Parameters["@id_tipo_fech_produto"] = drExt["id_tipo_fech_produto"];
                // The stored change time is the later of dtalter and dtalterpreco. With dtalter
                // 09:00 and a price change at 11:00, 11:00 is stored, so the same price change
                // does not trigger another update next time.
                DateTime dtalterDtAlterPreco = drExt["dtalterpreco"].ConvertTo<DateTime>();
                DateTime dtalterTodosDtAlter = drExt["dtalter"].ConvertTo<DateTime>();
                if (dtalterDtAlterPreco > dtalterTodosDtAlter)
                    dtalterTodosDtAlter = dtalterDtAlterPreco;
                cmd.Parameters["@perc_desconto_max"] = -1;
                cmd.Parameters["@datahora_alteracao"] = dtalterTodosDtAlter;
                cmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString().GetLeft(40);
                cmd.Parameters["@cod_fabric"] = drExt["CODFABRIC"];
                cmd.Parameters["@vlr_preco_custo"] = drExt["PRECOCUSTO"];
                cmd.Parameters["@vlr_preco_venda"] = drExt["PRECOVEND"];
                cmd.Parameters["@pega_peso"] = drExt["pega_peso"];
                cmd.Parameters["@tributado_iss"] = drExt["iss"];
                cmd.Parameters["@perc_comissao"] = drExt["COMISSAO"];
                cmd.Parameters["@pesavel"] = drExt["pesavel"];
                cmd.Parameters["@composicao"] = drExt["composicao"];
                cmd.Parameters["@embalagem"] = drExt["embalagem"];
                cmd.Parameters["@vende_pelo_total"] = drExt["vende_pelo_total"];
                cmd.Parameters["@auxiliar"] = drExt["auxiliar"];
                cmd.Parameters["@gera_auxiliar"] = drExt["gera_auxiliar"];
                cmd.Parameters["@separa_unidade"] = drExt["separa_und"];
                cmd.Parameters["@informa_fech_cego"] = drExt["fech_cego"];
                cmd.Parameters["@perc_taxa_servico"] = drExt["perc_serv"];
                cmd.Parameters["@solicita_num_serie"] = drExt["pede_serie"];
                cmd.Parameters["@solicita_num_receita"] = drExt["pede_receita"];
                cmd.Parameters["@solicita_cliente"] = drExt["pede_cli"];
                cmd.Parameters["@permite_fraciona"] = drExt["permite_fraciona"].AsString() == "N" ? 0 : 1;
                cmd.Parameters["@descricao_genero"] = drExt["descricao_genero"].AsString().GetLeft(40);
                cmd.Parameters["@descricao_grupo"] = drExt["descricao_grupo"].AsString().GetLeft(40);
                cmd.Parameters["@descricao_subgrupo"] = drExt["descricao_subgrupo"].AsString().GetLeft(40);
                cmd.Parameters["@nome_tipo_fech_produto"] = drExt["nome_tipo_fech_produto"].AsString().GetLeft(20);
                cmd.Parameters["@pontos"] = drExt["pontos"];

                bool retorno = cmd.ExecuteNonQuery() > 0;
                return retorno;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Produtos. idProduto " +
                    (drExt["id_produto"]?.ToString()) + " " + ex.Message);
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Writes each entry's alter time to imp_cad_produto.datahora_alteracao, batching 500
        /// UPDATE statements per command: 1,203 entries run as 500, 500 and 203. An empty list
        /// executes nothing. An exception stops the remaining batches and is counted.
        /// </summary>
        private void AtualizarDatasProdutos(List<DataProdutos> lista)
        {
            try
            {
                string updateSql = "";
                int count = 0;
                foreach (DataProdutos dados in lista)
                {
                    // Times are written as dd/MM/yyyy HH:mm:ss literals, which the server
                    // interprets under its date-format setting.
                    updateSql = updateSql + "update imp_cad_produto set datahora_alteracao = " + dados.alter.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + " where id_produto = " + dados.id.ToString() + ";\n";
                    count++;
                    if (count == 500)
                    {
                        DatabaseCommand cmd = new DatabaseCommand(this.conSupervisor) { CommandText = updateSql };
                        cmd.ExecuteNonQuery();
                        updateSql = "";
                        count = 0;
                    }
                }
                if (updateSql != "")
                {
                    DatabaseCommand cmd = new DatabaseCommand(this.conSupervisor) { CommandText = updateSql };
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Produtos." + ex);
                _errorCount++;
            }
        }

        /// <summary>
        /// Precessai a rotina de importação de Código de Barras de Produtos
        /// </summary>
        public void ImportarCodBarrasProduto(DateTime dtUltimoImportacaoProduto)
        {
            // Zera para que outros erros não interrompam o processo
            _errorCount = 0;

            // Preenche a DataTable com os dados a serem importados
            if (PreencheDataTableCodBarrasProduto(dtUltimoImportacaoProduto))
            {
                // Valida e faz a importação de Cód de Barras de Produto
                ValidaCodBarrasProduto();
            }
            else
                _errorCount++;
        }

        /// <summary>
        /// Preenche a DataTable que será utilizada na importação de Cód de Barras de Produtos
        /// </summary>
        /// <returns>Retorna TRUE caso obtenha sucesso no processamento</returns>
        private bool PreencheDataTableCodBarrasProduto(DateTime dtUltimoImportacaoProduto)
        {
            // Excludes products whose INATIVO is 's'; a null INATIVO becomes '' and passes.
            string wStatus = " isnull(pr.INATIVO, '') != 's' and ";
            try
            {
                // Three unioned selects yield one row per barcode pairing. cod_barra is the
                // back-office barcode and cod_barra_novo the matching supervisor barcode, each -1
                // when that side lacks it. The first select covers the main CODBARRA (principal 1)
                // of products already on the supervisor, the second covers supervisor barcodes
                // other than CODBARRA, and the third covers CDALTERNATIVO barcodes (principal 0).
                // All are limited to active selling types changed at or after the cutoff; UNION
                // drops duplicate rows.
                string sql = "select distinct isnull(p.id_produto, -1) as id_produto, isnull(pr.CODBARRA, -1) as cod_barra, " +
                     "isnull(pc.cod_barra, -1) as cod_barra_novo, 1 as principal,isnull(DATEADD(day, DATEDIFF(day,'19000101',pr.DTALTER), CAST(pr.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter from CDPRODUTOS pr inner join " + this.BdSolusComplemento +
                     "imp_cad_produto p on p.id_produto = pr.CODPROD left join " + this.BdSolusComplemento +
                     "imp_cad_produto_codbarra pc on pc.id_produto = p.id_produto and isnull(pc.cod_barra, -1) = isnull(pr.CODBARRA, -1) left join CDTIPOPRODUTO tp " +
                     "on tp.CODTIPOPRODUTO = pr.CODTIPOPRODUTO WHERE " + wStatus + " tp.vende = 'S' and tp.inativo = 'N' and " +
                     "isnull(DATEADD(day, DATEDIFF(day,'19000101',pr.DTALTER), CAST(pr.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= " +
                     dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture).ToQuoted() + " union select distinct isnull(pc.id_produto, -1) as id_produto, " +
                     "isnull(al.BARRA, -1) as cod_barra, isnull(pc.cod_barra, -1) as cod_barra_novo, 0 as principal,isnull(DATEADD(day, DATEDIFF(day,'19000101',al.DTALTER), CAST(al.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter " +
                     "from CDPRODUTOS pr full outer join " + this.BdSolusComplemento + "imp_cad_produto_codbarra pc on pc.id_produto = " +
                     "pr.codprod full outer join CDALTERNATIVO al on pr.CODBARRA=al.CODBARRA and isnull(pc.cod_barra, -1) = isnull(al.BARRA, -1) " +
                     "left join CDTIPOPRODUTO tp on tp.CODTIPOPRODUTO = pr.CODTIPOPRODUTO WHERE " + wStatus + " tp.vende = 'S' and tp.inativo = 'N' and (isnull(DATEADD(day, DATEDIFF(day,'19000101',pr.DTALTER), CAST(pr.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= " +
                     dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture).ToQuoted() + ")" +
                     " and pc.cod_barra != pr.CODBARRA and isnull(pc.cod_barra, -1) != '-1' union select distinct isnull(pr.CODPROD, -1) as id_produto, isnull(al.BARRA, -1) " +
                     "as cod_barra, isnull(pc.cod_barra, -1) as cod_barra_novo, 0 as principal,isnull(DATEADD(day, DATEDIFF(day,'19000101',al.DTALTER), CAST(al.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter " +
                     "from CDPRODUTOS pr left join CDALTERNATIVO al on pr.CODBARRA=al.CODBARRA" +
                     " left join " + this.BdSolusComplemento + "imp_cad_produto_codbarra pc on pc.id_produto=pr.codprod and pc.cod_barra=al.BARRA " +
                     "left join CDTIPOPRODUTO tp on tp.CODTIPOPRODUTO = pr.CODTIPOPRODUTO WHERE " + wStatus + " tp.vende = 'S' and tp.inativo = 'N' and (isnull(DATEADD(day, DATEDIFF(day,'19000101',pr.DTALTER), CAST(pr.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= " +
                     dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture).ToQuoted() + ")" +
                     " and isnull(al.barra, -1) != '-1' ";

                _dtExterno = null;
                DataSet dsExterno = Fnc._db.AsDataset(sql);
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Cód de Barras de Produtos." + ex);
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Valida se as linhas obtidas da base externa e da base local serão inseridas, 
        /// atualizadas ou removidas.
        /// </summary>
        private void ValidaCodBarrasProduto()
        {
            if (!_dtExterno.IsNull())
            {
                for (Int32 i = 0; i < _dtExterno.Rows.Count; i++)
                {
                    DataRow drExt = _dtExterno.Rows[i];
                    int id_produto = ConvertType.ToInt32(drExt["id_produto"]);
                    string cod_barra = drExt["cod_barra"].AsString();
                    string cod_barra_novo = drExt["cod_barra_novo"].AsString();
                    // Rows with a non-blank cod_barra that passes IsAlphaNumeric go through
                    // insert, update and remove. The else branch repeats only the removal test, so
                    // a -1 cod_barra is removed whichever branch it falls into.
                    if (cod_barra.Trim().IsNotNullOrEmpty() && cod_barra.IsAlphaNumeric())
                    {
                        // id_produto -1 means the product has no supervisor row, so its barcodes
                        // are skipped here.
                        if (id_produto != -1)
                        {
                            if (validarErroProduto(id_produto))
                            {
                                // A back-office barcode missing on the supervisor is inserted:
                                // cod_barra 789 with cod_barra_novo -1 inserts 789.
                                if (cod_barra_novo.Equals("-1") && !cod_barra.Equals("-1"))
                                {
                                    InserirCodBarrasProduto(drExt);
                                }
                                // When the barcode is present on both sides, the row is refreshed
                                // with its principal flag and a new change time.
                                if (cod_barra_novo.Equals(cod_barra))
                                {
                                    AtualizarCodBarrasProduto(drExt);
                                }
                                // A supervisor barcode with no back-office counterpart is removed.
                                if (cod_barra.Equals("-1") && !cod_barra_novo.Equals("-1"))
                                {
                                    RemoverCodBarras(drExt);
                                }
                            }
                        }
                    }
                    else
                    {
                        // This removal runs without the id_produto and validarErroProduto checks
                        // applied in the branch above.
                        if (cod_barra.Equals("-1") && !cod_barra_novo.Equals("-1"))
                        {
                            RemoverCodBarras(drExt);
                        }
                    }

                }
            }
            else
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Cód de Barras de Produtos.");
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela remoção Cód de Barras do Produto
        /// </summary>
        /// <param name="drExt">Data Row com dados para exclusão de Cód de Barras</param>
        private void RemoverCodBarras(DataRow drExt)
        {
            try
            {
                // Deletes cod_barra_novo, the supervisor's value, because cod_barra is -1 for the
                // rows sent here. The id_empresa condition means rows stored under another company
                // id are not matched.
                string sql = "delete from imp_cad_produto_codbarra where id_empresa = @id_empresa" +
                    " and id_produto = @id_produto" +
                    " and cod_barra = @cod_barra";
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_produto"] = drExt["id_produto"];
                cmd.Parameters["@cod_barra"] = drExt["cod_barra_novo"].AsString();

                bool retorno = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Cód de Barras de Produtos." + ex);
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela inserção de Cód de Barras do Produto
        /// </summary>
        /// <param name="drExt">Dados de origem da inserção</param>
        private void InserirCodBarrasProduto(DataRow drExt)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // The IF guard skips the insert when the product has no imp_cad_produto row, so
                // this insert does not run ahead of its product.
                sb.Append("if ((select count(*) from imp_cad_produto where id_produto = @id_produto) > 0) begin ");
                sb.Append("insert into imp_cad_produto_codbarra ");
                sb.Append("(id_empresa,id_produto,cod_barra,datahora_alteracao,datahora_insercao,principal) values (");
                sb.Append("@id_empresa, ");
                sb.Append("@id_produto, ");
                sb.Append("@cod_barra, ");
                // Insert and change times come from the supervisor server's clock through
                // sysdatetime().
                sb.Append("sysdatetime(), sysdatetime(),");
                sb.Append("@principal) end");
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sb.AsString() };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_produto"] = drExt["id_produto"];
                cmd.Parameters["@cod_barra"] = drExt["cod_barra"].AsString();
                cmd.Parameters["@principal"] = drExt["principal"];
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // An error whose message contains "primary key" is treated as an existing barcode
                // row and ignored without being counted.
                if (!ex.Message.ToLower().Contains("primary key"))
                {
                    Fnc.ExibeErro("Não foi possível importar os dados de Cód de Barras de Produtos. idProduto " +
                        (drExt["id_produto"]?.ToString()) + " " + ex.Message);
                    _errorCount++;
                }
            }

        }

        /// <summary>
        /// Método responsável pela atualização de Cód de Barras do Produto
        /// </summary>
        /// <param name="drExt">Data Row com dados para atualiação do Cód de Barras</param>
        private void AtualizarCodBarrasProduto(DataRow drExt)
        {
            try
            {
                // Only called when cod_barra equals cod_barra_novo, so the barcode value stays the
                // same. What changes is id_empresa, principal and the change time, which is set by
                // sysdatetime().
                string sql = "update imp_cad_produto_codbarra set id_empresa = @id_empresa" +
                    ", cod_barra = @cod_barra_novo" +
                    ", principal = @principal" +
                    ", datahora_alteracao = sysdatetime() " +
                    "where id_produto = @id_produto and cod_barra = @cod_barra";
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@cod_barra_novo"] = drExt["cod_barra_novo"].AsString();
                cmd.Parameters["@principal"] = drExt["principal"];
                cmd.Parameters["@id_produto"] = drExt["id_produto"];
                cmd.Parameters["@cod_barra"] = drExt["cod_barra"].AsString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Cód de Barras de Produtos. idProduto " +
                    (drExt["id_produto"]?.ToString()) + " " + ex.Message);
                _errorCount++;
            }
        }

        /// <summary>
        /// Processa a rotina de importação de Embalagens de Produtos
        /// </summary>
        public void ImportarProdutoEmbalagem(DateTime dtUltimoImportacaoProduto)
        {
            // Zera para que outros erros não interrompam o processo
            _errorCount = 0;

            // Preenche a DataTable com os dados a serem importados
            if (PreencheDataTableProdutoEmbalagem(dtUltimoImportacaoProduto))
            {
                // Valida e faz a importação de Embalagens de Produto
                ValidaProdutoEmbalagem();
            }
            else
                _errorCount++;
        }

        /// <summary>
        /// Preenche a DataTable que será utilizada na importação de Embalagens de Produtos
        /// </summary>
        /// <returns>Retorna TRUE caso obtenha sucesso no processamento</returns>
        private bool PreencheDataTableProdutoEmbalagem(DateTime dtUltimoImportacaoProduto)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // id_embal and id_embal_item are the supervisor product ids of the package barcode
                // and of the item barcode. id_prod and id_item are the existing
                // imp_cad_produto_embalagem link. Each is -1 when the lookup finds nothing.
                sb.Append("select isnull(pb.id_produto, -1) as id_embal, isnull(pb2.id_produto, -1) as id_embal_item, ");
                sb.Append("isnull(pe.id_produto, -1) as id_prod, isnull(pe.id_produto_item, -1) as id_item, ");
                sb.Append("isnull(pe.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // dtalter combines the package product's DTALTER day with its HRALTER time. With
                // no such product it falls back to the stored link time, so the update test in
                // ValidaProdutoEmbalagem compares equal and passes.
                sb.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101', p.DTALTER), CAST(p.HRALTER AS DATETIME2(7))),cast(isnull(pe.datahora_alteracao, '1900-01-01') as datetime)) as dtalter, ");
                sb.Append("c.QTDE, c.CODBARRA_EMBAL, c.CODBARRA_PROD from CDEMBALAGEM c ");
                sb.Append("left join CDPRODUTOS p on p.CODBARRA = c.CODBARRA_EMBAL ");
                sb.Append("left join " + this.BdSolusComplemento);
                sb.Append("imp_cad_produto_codbarra pb on pb.cod_barra = c.CODBARRA_EMBAL ");
                sb.Append("left join " + this.BdSolusComplemento);
                sb.Append("imp_cad_produto_codbarra pb2 on pb2.cod_barra = c.CODBARRA_PROD ");
                sb.Append("left join " + this.BdSolusComplemento);
                sb.Append("imp_cad_produto_embalagem pe on pe.id_produto = pb.id_produto ");
                // A link matches when its item is the item's supervisor id, or for any item when
                // the item barcode is not on the supervisor.
                sb.Append("and (pb2.id_produto is null or pe.id_produto_item = pb2.id_produto) ");
                sb.Append("left join " + this.BdSolusComplemento);
                sb.Append("imp_cad_produto ca on ca.id_produto = pe.id_produto where ");
                // A row passes when the CDEMBALAGEM row or the package product changed at or after
                // the cutoff; the two tests are joined by OR with no other condition.
                sb.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',c.DTALTER), CAST(c.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= " );
                sb.Append("'" + dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "'");
                sb.Append("or isnull(dateadd(day, datediff(day,'19000101',p.DTALTER), cast(p.hralter as datetime2(7))), cast('01-01-1900' as datetime))");
                sb.Append(">= ");                 sb.Append( "'" +  dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "'");

                _dtExterno = null;
                DataSet dsExterno = Fnc._db.AsDataset(sb.AsString());
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Embalagens de Produtos." + ex);
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Valida se as linhas obtidas da base externa e da base local serão inseridas, 
        /// atualizadas ou removidas.
        /// </summary>
        private void ValidaProdutoEmbalagem()
        {
            if (!_dtExterno.IsNull())
            {
                foreach (DataRow dr in _dtExterno.Rows)
                {

                    int id_prod = ConvertType.ToInt32(dr["id_prod"]);
                    int id_item = ConvertType.ToInt32(dr["id_item"]);
                    int id_embal = ConvertType.ToInt32(dr["id_embal"]);
                    int id_embal_item = ConvertType.ToInt32(dr["id_embal_item"]);
                    DateTime dtalter = ConvertType.ToDateTime(dr["dtalter"]);
                    DateTime dtalterCloud = ConvertType.ToDateTime(dr["datahora_alteracao"]);


                    // The skip list is checked with the existing link's product id, which is -1
                    // for links not yet on the supervisor.
                    if (this.validarErroProduto(id_prod))
                    {
                        // When package and item both exist on the supervisor, a link is inserted
                        // when there is none yet. It is updated when the linked item matches and
                        // the back-office change is at or after the stored one. A link whose item
                        // differs is left as it is.
                        if (id_embal != -1 && id_embal_item != -1)
                        {
                            if (id_prod == -1)
                            {
                                InserirAtualizarProdutoEmbalagem(dr, true);
                            }
                            else
                            {
                                if (id_item == id_embal_item)
                                {
                                    if (dtalter >= dtalterCloud)
                                    {
                                        InserirAtualizarProdutoEmbalagem(dr, false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When the package or the item is missing from the supervisor, the
                            // existing link is deleted. When there is no link, id_prod and id_item
                            // are -1 and the delete matches nothing.
                            RemoverProdutoEmbalagem(dr);
                        }
                    }
                }
            }
            else
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Embalagens de Produtos.");
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela remoção da Embalagem de Produto
        /// </summary>
        /// <param name="drExt">Dados de origem da remoção</param>
        private void RemoverProdutoEmbalagem(DataRow drExt)
        {
            try
            {
                // Ids are converted to int before concatenation. ID_Empresa goes in as text, so it
                // must hold a numeric value for the statement to parse.
                string sql = "delete from imp_cad_produto_embalagem where id_empresa = " + ID_Empresa +
                    " and id_produto = " + ConvertType.ToInt32(drExt["id_prod"]).ToString() +
                    " and id_produto_item = " + ConvertType.ToInt32(drExt["id_item"]).ToString();
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };

                bool retorno = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Embalagens de Produtos." + ex);
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela inserção ou atualização da Embalagem de Produto
        /// </summary>
        /// <param name="drExt">Dados de origem da inserção / atualização</param>
        private void InserirAtualizarProdutoEmbalagem(DataRow drExt, bool insert)
        {
            try
            {
                string sql;
                if (insert)
                {
                    // The insert writes the package's supervisor id as id_produto and the item's
                    // as id_produto_item, with dtalter as both times.
                    sql = "insert into imp_cad_produto_embalagem " +
                        "(id_empresa,id_produto, id_produto_item, cod_barra_item, qtde,datahora_alteracao, datahora_insercao) " +
                        "values (@id_empresa, @id_produto, @id_produto_item, @cod_barra_item, @qtde, @datahora_alteracao, @datahora_insercao)";
                }
                else
                {
                    // The update's WHERE filters by id_produto_item alone, so every package link
                    // with this item gets the new quantity, barcode and time.
                    sql = "update imp_cad_produto_embalagem set " +
                           " id_produto_item  = @id_produto_item," +
                           " cod_barra_item = @cod_barra_item," +
                           " qtde = @qtde," +
                           " datahora_alteracao = @datahora_alteracao " +
                           " where id_produto_item = @id_produto_item "
                           ;
                }
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };

                if (insert)
                {
                    cmd.Parameters["@id_empresa"] = ID_Empresa;
                    cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }
                cmd.Parameters["@id_produto"] = drExt["id_embal"];
                cmd.Parameters["@id_produto_item"] = drExt["id_embal_item"].AsString();
                cmd.Parameters["@cod_barra_item"] = drExt["CODBARRA_PROD"].AsString();
                cmd.Parameters["@qtde"] = drExt["QTDE"];
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Embalagens de Produtos. idProduto " +
                    (drExt["id_embal"]?.ToString()) + " " + ex.Message);
                _errorCount++;
            }
        }

        /// <summary>
        /// Processa a rotina de importação de Produtos Auxiliares
        /// </summary>
        public void ImportarProdutoAuxiliar(DateTime dtUltimoImportacaoProduto)
        {
            // Zera para que outros erros não interrompam o processo
            _errorCount = 0;

            // Preenche a DataTable com os dados a serem importados
            if (PreencheDataTableProdutoAuxiliar(dtUltimoImportacaoProduto))
            {
                // Valida e faz a importação de Produtos Auxiliares
                ValidaProdutoAuxiliar();
            }
            else
                _errorCount++;
        }

        /// <summary>
        /// Preenche a DataTable que será utilizada na importação de Produtos Auxiliares
        /// </summary>
        /// <returns>Retorna TRUE caso obtenha sucesso no processamento</returns>
        private bool PreencheDataTableProdutoAuxiliar(DateTime dtUltimoImportacaoProduto)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // Same shape as the package query, over CDAUXILIAR. id_gera and id_gera_item are
                // the supervisor ids of the generator and auxiliary barcodes, and id_prod and
                // id_item the existing imp_cad_produto_auxiliar link, -1 when absent.
                sb.Append("select isnull(pb.id_produto, -1) as id_gera, isnull(pb2.id_produto, -1) as id_gera_item, ");
                sb.Append("isnull(pe.id_produto_gerador, -1) as id_prod, isnull(pe.id_produto_auxiliar, -1) as id_item, ");
                sb.Append("isnull(pe.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sb.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101', p.DTALTER), CAST(p.HRALTER AS DATETIME2(7))),cast(isnull(pe.datahora_alteracao, '1900-01-01') as datetime)) as dtalter, ");
                sb.Append("c.QTDE, c.CODBARRA_GERADOR, c.CODBARRA_AUXILIAR from CDAUXILIAR c ");
                sb.Append("left join CDPRODUTOS p on p.CODBARRA = c.CODBARRA_GERADOR ");
                sb.Append("left join " + this.BdSolusComplemento);
                sb.Append("imp_cad_produto_codbarra pb on pb.cod_barra = c.CODBARRA_GERADOR ");
                sb.Append("left join " + this.BdSolusComplemento);
                sb.Append("imp_cad_produto_codbarra pb2 on pb2.cod_barra = c.CODBARRA_AUXILIAR ");
                sb.Append("left join " + this.BdSolusComplemento);
                // The link is joined by generator only; the auxiliary-id condition sits on the
                // following imp_cad_produto join. A generator with several links therefore yields
                // one row per link, and ValidaProdutoAuxiliar updates only the row whose id_item
                // equals id_gera_item.
                sb.Append("imp_cad_produto_auxiliar pe on pe.id_produto_gerador = pb.id_produto ");
                sb.Append("left join " + this.BdSolusComplemento);
                sb.Append("imp_cad_produto ca on ca.id_produto = pe.id_produto_gerador ");
                sb.Append("and pe.id_produto_auxiliar = pb2.id_produto where ");
                sb.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',c.DTALTER), CAST(c.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= ");
                sb.Append("'" + dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "'");
                sb.Append("or isnull(dateadd(day, datediff(day,'19000101',p.DTALTER), cast(p.hralter as datetime2(7))), cast('01-01-1900' as datetime))");
                sb.Append(">= ");
                sb.Append("'" + dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "'");

                _dtExterno = null;
                DataSet dsExterno = Fnc._db.AsDataset(sb.AsString());
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Produtos Auxiliares." + ex);
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Valida se as linhas obtidas da base externa e da base local serão inseridas, 
        /// atualizadas ou removidas.
        /// </summary>
        private void ValidaProdutoAuxiliar()
        {
            if (!_dtExterno.IsNull())
            {
                foreach (DataRow dr in _dtExterno.Rows)
                {

                    int id_prod = ConvertType.ToInt32(dr["id_prod"]);
                    int id_item = ConvertType.ToInt32(dr["id_item"]);
                    int id_gera = ConvertType.ToInt32(dr["id_gera"]);
                    int id_gera_item = ConvertType.ToInt32(dr["id_gera_item"]);
                    DateTime dtalter = ConvertType.ToDateTime(dr["dtalter"]);
                    DateTime dtalterCloud = ConvertType.ToDateTime(dr["datahora_alteracao"]);


                    if (this.validarErroProduto(id_prod))
                    {
                        // Same decision table as for packages. When both ids are on the
                        // supervisor, an insert runs if there is no link yet, or the matching link
                        // is updated when the back-office change is not older. Otherwise the link
                        // found is deleted.
                        if (id_gera != -1 && id_gera_item != -1)
                        {
                            if (id_prod == -1)
                            {
                                InserirAtualizarProdutoAuxiliar(dr, true);
                            }
                            else
                            {
                                if (id_item == id_gera_item)
                                {
                                    if (dtalter >= dtalterCloud)
                                    {
                                        InserirAtualizarProdutoAuxiliar(dr, false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            RemoverProdutoAuxiliar(dr);
                        }
                    }
                }
            }
            else
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Embalagens de Produtos.");
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela remoção do Produto Auxiliar
        /// </summary>
        /// <param name="drExt">Dados de origem da remoção</param>
        private void RemoverProdutoAuxiliar(DataRow drExt)
        {
            try
            {
                // Unlike the package delete, this one has no id_empresa condition.
                string sql = "delete from imp_cad_produto_auxiliar where " +
                    " id_produto_gerador = " + ConvertType.ToInt32(drExt["id_prod"]).ToString() +
                    " and id_produto_auxiliar = " + ConvertType.ToInt32(drExt["id_item"]).ToString();
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };

                bool retorno = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Produtos Auxiliares." + ex);
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela inserção ou atualização do Produto Auxiliar
        /// </summary>
        /// <param name="drExt">Dados de origem da inserção / atualização</param>
        private void InserirAtualizarProdutoAuxiliar(DataRow drExt, bool insert)
        {
            try
            {
                string sql;
                if (insert)
                {
                    // The insert writes only generator, auxiliary, quantity and the two times
                    // taken from dtalter.
                    sql = "insert into imp_cad_produto_auxiliar (id_produto_gerador, id_produto_auxiliar, qtde, datahora_insercao, datahora_alteracao) " +
                        "values (@id_produto_gerador, @id_produto_auxiliar, @qtde, @datahora_insercao, @datahora_alteracao)";
                }
                else
                {
                    // The update keys on both generator and auxiliary ids, so only that one link
                    // changes.
                    sql = "update imp_cad_produto_auxiliar set " +
                           " qtde = @qtde," +
                           " datahora_alteracao = @datahora_alteracao " +
                           " where id_produto_gerador = @id_produto_gerador and id_produto_auxiliar = @id_produto_auxiliar "
                           ;
                }
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };

                if (insert)
                {
                    cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }
                cmd.Parameters["@id_produto_gerador"] = drExt["id_gera"];
                cmd.Parameters["@id_produto_auxiliar"] = drExt["id_gera_item"];
                // drExt["qtde"] finds the QTDE column because DataRow name lookup ignores case
                // when no two columns differ only by case.
                cmd.Parameters["@qtde"] = drExt["qtde"];
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro(string.Format("Não foi possível importar os dados de Produtos Auxiliares. idsProdutos ({0},  {1}) {2}", drExt["id_gera"], drExt["id_gera_item"], ex.Message));
                _errorCount++;
            }
        }

        /// <summary>
        /// Processa a rotina de importação de Promoção de Produtos
        /// </summary>
        public void ImportarPromocao()
        {
            // Zera para que outros erros não interrompam o processo
            _errorCount = 0;

            // Valor True, significa que se trata das promoções que já existem
            // no server, sendo assim será realizada atualização dos dados das promoções
            if (PreencheDataTablePromocao(true))
            {
                // Valida a atualiza os dados das promoções já existentes
                ValidaPromocao();
            }

            // Preenche a tabela externa com as promoções em aberto que ainda
            // não existem no server.
            if (PreencheDataTablePromocao(false))
            {
                // Valida e faz a importação das Promocões que não existem no server
                ValidaPromocao();
            }

            // Caso exista alguma promoção fora com status diferente de 'AB' sera realizada a remoção da mesmas.
            RemovePromocaoNaoAB();
        }

        /// <summary>
        /// Preenche a DataTable que será utilizada na importação de Promoções de Produtos
        /// </summary>
        /// <param name="update">Quando o parametro update for TRUE, os dados preenchidos na DataTable se tratam 
        /// de promoções já existentes no server e que deverão ser atualizadas e caso o parametro update seja FALSE
        /// os dados retornados representaram as promoções que ainda não foram exportadas para o server.</param>
        /// <returns>Retorna TRUE caso obtenha sucesso no processamento</returns>
        private bool PreencheDataTablePromocao(bool update)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // id_promocao is -1 for promotions not on the supervisor; otherwise it equals
                // CODPROMO, the join key. PROMO_SEM_VENC 'S' becomes 'True' and anything else
                // 'False'.
                sb.Append("select isnull(promo.id_promocao, -1) as id_promocao, p.CODPROMO as id_externo, ");
                sb.Append("p.STATUS as cod_status, p.DATADE as data_inicio, p.DATAATE as data_final, p.obs, ");
                sb.Append("case p.cartao_promocao when 'S' then 1 else 0 end as cartao_promocao, ");
                sb.Append("case p.PROMO_SEM_VENC when 'S' then 'True' else 'False' end as sem_data_final ");
                sb.Append("from CDPROMOCAO p ");
                sb.Append("left join " + this.BdSolusComplemento);
                sb.Append("imp_promocao promo on promo.id_promocao = p.CODPROMO ");

                // Update mode takes every promotion already on the supervisor, whatever its status
                // or end date.
                if (update)
                    sb.Append("where isnull(promo.id_promocao, -1) != -1 ");
                else
                {
                    // Insert mode takes only open ('AB') promotions that have no end date or end
                    // today or later. The date literal is dd/MM/yyyy and is read according to the
                    // server's date-format setting.
                    sb.Append("where isnull(promo.id_promocao, -1) = -1 ");
                    sb.Append("and p.STATUS = 'AB' and (");
                    sb.Append("p.PROMO_SEM_VENC = 'S' or p.DATAATE >= '" + DateTime.Now.ToString("dd/MM/yyyy") + "')");
                }

                _dtExterno = null;
                DataSet dsExterno = Fnc._db.AsDataset(sb.AsString());
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Promoção de Produtos." + ex);
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Valida se as linhas obtidas da base externa e da base local serão inseridas 
        /// ou atualizadas.
        /// </summary>
        private void ValidaPromocao()
        {
            if (!_dtExterno.IsNull())
            {
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    int id_promocao = ConvertType.ToInt32(dr["id_promocao"]);
                    int id_externo = ConvertType.ToInt32(dr["id_externo"]);
                    // The skip list is checked with the back-office CODPROMO.
                    if (validarErroPromocao(id_externo))
                    {
                        // Existing promotions are updated and their items reconciled. New ones are
                        // inserted before their items, because ImportarPromocaoItem's query joins
                        // imp_promocao and finds no items for a promotion that is not there yet.
                        if (id_promocao != -1)
                        {
                            AtualizarPromocao(dr);
                            ImportarPromocaoItem(id_promocao, true);
                        }
                        else
                        {
                            InserirPromocao(dr);
                            ImportarPromocaoItem(id_externo, false);
                        }
                    }
                }
            }
            else
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Promoção de Produtos.");
                _errorCount++;
            }
        }

        /// <summary>
        /// Faz a deleção das promoções que encontradas na base cloud que 
        /// na base local não estão com o status "AB".
        /// </summary>
        private void RemovePromocaoNaoAB()
        {
            // Back-office promotions with any status other than 'AB'.
            string sql = "select codpromo from cdpromocao where status != 'AB'";
            DataSet ds = Fnc._db.AsDataset(sql);
            if (!ds.IsNull() && ds.Tables[0].Rows.Count > 0)
            {
                // Aliased to codpromo so both tables can be matched by name;
                // Field<int>("CODPROMO") finds it because DataRow column lookup ignores case.
                DataSet dsSupervisor = conSupervisor.GetDataSet("select id_promocao as codpromo from imp_promocao");
                if (!dsSupervisor.IsNull() && dsSupervisor.Tables[0].Rows.Count > 0)
                {
                    DataTable dt = new DataTable();
                    try
                    {
                        // Keeps the non-'AB' promotions that exist on the supervisor.
                        // CopyToDataTable throws when no row matches, and the catch turns that
                        // into an early return with nothing deleted.
                        dt = ds.Tables[0].AsEnumerable().Where(
                                ra => dsSupervisor.Tables[0].AsEnumerable().Any(
                                rb => rb.Field<int>("CODPROMO") == ra.Field<int>("codpromo"))).CopyToDataTable();
                    }
                    catch
                    {
                        return;
                    }
                    if(dt.Rows.Count > 0)
                    { 
                        // Pass 0 deletes the items and pass 1 the promotions, so items go before
                        // their promotion. Ids are joined with commas and the trailing comma is
                        // removed: promotions 3 and 8 give "in (3,8)".
                        for (int i = 0; i < 2; i++)
                        {
                            if (i == 0)
                                sql = " delete from imp_promocao_item where id_promocao in (";
                            else
                                sql = " delete from imp_promocao where id_promocao in (";

                            foreach (DataRow drTest in dt.Rows)
                            {
                                sql += drTest.GetCell("codpromo")?.ToString() + ",";
                            }
                            sql = sql.Remove(sql.Length - 1, 1);
                            sql += ")";
                            // This call is not inside a try, so a failing delete propagates out of
                            // ImportarPromocao and CargaProdutosSupervisorPdv to their caller.
                            conSupervisor.ExecuteNonQuery(sql);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Método responsável pela importação dos itens da promoções
        /// </summary>
        private void ImportarPromocaoItem(int id_promocao, bool atualizacao)
        {
            try
            {
                long qtdItensFilhos = 0;
                DataTable dt = new DataTable();
                List<string> dadosArrayExterno = new List<string>();

                List<string> dadosArrayCloud = new List<string>();
                // Back-office items of this promotion, limited to active products. id_produto is
                // the supervisor product id and is null when the product is not on the supervisor.
                // The inner join to imp_promocao returns nothing for a promotion the supervisor
                // lacks.
                string sql = "select promo.id_promocao, p.id_produto, pri.PRECOVEND, isnull(pri.PERCENTUAL, 0) as PERCENTUAL, " +
                    "pri.PRECOPROMO, pri.STATUS, pri.DESCRICAO, pri.CODPROMO, pri.TipoPromocao, " +
                    " pri.QuantidadePagar, pri.QuantidadeLevar, " +
                    " isnull(pri.PRECO_SE_LEVAR_2, 0) as PRECO_SE_LEVAR_2, isnull(pri.PRECO_SE_LEVAR_3, 0) as PRECO_SE_LEVAR_3 " +
                    " from CDPROMOCAOITEM pri left join CDPRODUTOS pro on pro.CODBARRA = pri.CODBARRA " +
                    "join " + this.BdSolusComplemento +
                    "imp_promocao promo on promo.id_promocao = pri.CODPROMO left join " + this.BdSolusComplemento +
                    "imp_cad_produto p on p.id_produto = pro.CODPROD where pro.inativo = 'N' and promo.id_promocao = " + id_promocao.ToString();
                _dtExterno = null;
                DataSet dsExterno = Fnc._db.AsDataset(sql.AsString());
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();

                // The next free id_promocao_item is fetched once. Each insert below uses it and
                // increments it locally, so three inserts starting at 40 use 40, 41 and 42.
                long ID = conSupervisor.GenerateID("imp_promocao_item", "id_promocao_item");

                if (atualizacao)
                {
                    // In update mode, every supervisor item of the promotion, used after the loop
                    // to find items to delete.
                    dt = PreencheDataTablePromocaoCloudCompleto(id_promocao);

                    if (!dt.IsNull())
                    {
                        if (dt.Rows.Count > 0)
                            qtdItensFilhos = dt.Rows.Count;
                    }
                }

                foreach (DataRow dr in _dtExterno.Rows)
                {
                    if (atualizacao)
                    {
                        // Every back-office product id is collected, empty ones included, to
                        // compare with the supervisor list after the loop.
                        dadosArrayExterno.Add(dr["id_produto"].ToString());
                        if (dadosArrayExterno.Count > 0)
                        {
                            // Items whose product is not on the supervisor carry an empty id and
                            // are skipped in update mode.
                            if (dr["id_produto"].ToString().IsNotNullOrEmpty())
                            {
                                // An existing supervisor item for this product is updated in
                                // place; otherwise a new item is inserted with the next id.
                                DataTable dtCloudPromocaoItem = PreencheDataTablePromocaoItemCloud(id_promocao, dr["id_produto"].ToString());
                                if (!dtCloudPromocaoItem.IsNull())
                                {
                                    if (dtCloudPromocaoItem.Rows.Count > 0)
                                    {
                                        long idCloudPromoItem = dtCloudPromocaoItem.Rows[0]["id_promocao_item"].ToString().ToInt64();
                                        AtualizarPromocaoItem(dr, idCloudPromoItem, id_promocao);
                                    }
                                    else
                                    {
                                        InserirPromocaoItem(dr, ID);
                                        ID++;
                                    }
                                }
                                else
                                {
                                    InserirPromocaoItem(dr, ID);
                                    ID++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Insert mode passes every row on; InserirPromocaoItem itself drops rows
                        // whose product id converts to 0.
                        InserirPromocaoItem(dr, ID);
                        ID++;
                    }
                }
                if (atualizacao)
                {
                    // The supervisor items whose products are missing from the back-office list
                    // are deleted from this promotion.
                    if (!dt.IsNull())
                    {
                        foreach (DataRow drCloud in dt.Rows)
                        {
                            dadosArrayCloud.Add(drCloud["id_produto"].ToString());
                        }
                        // Supervisor product ids absent from the back-office list: supervisor {5,
                        // 6, 9} against back-office {5, 9} deletes the item for 6.
                        List<string> dadosCompletarDelete = dadosArrayCloud.Except(dadosArrayExterno).ToList();
                        string totalDados = "";
                        if (!dadosCompletarDelete.IsNullOrEmpty())
                        {
                            if (dadosCompletarDelete.Count > 0)
                            {
                                for (int i = 0; i < dadosCompletarDelete.Count(); i++)
                                {
                                    // Builds a comma-separated id list without a leading comma: 6
                                    // and 11 give "6,11".
                                    totalDados += totalDados == "" ? dadosCompletarDelete[i] : ("," + dadosCompletarDelete[i]);
                                }

                                string deleteCloudSql = "";
                                if (totalDados.IsNotNullOrEmpty())
                                {
                                    deleteCloudSql = "Delete imp_promocao_item where id_promocao = " + id_promocao.ToString() +
                                        " and id_produto in (" + totalDados + ")";
                                    conSupervisor.ExecuteNonQuery(deleteCloudSql);
                                }
                            }
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Promoção de Produtos." + ex);
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela inserção da Promoção de Produto
        /// </summary>
        /// <param name="drExt">Dados de origem da inserção</param>
        private void InserirPromocao(DataRow drExt)
        {
            try
            {
                // The insert and change times are DateTime.Now from the workstation, formatted
                // with its current culture and embedded as quoted literals. The promotion id is
                // the back-office CODPROMO.
                string sql = "insert into imp_promocao(id_empresa,id_promocao,data_inicio,data_final,obs,datahora_insercao,datahora_alteracao,sem_data_final,cartao_promocao) " +
                    "values (@id_empresa,@id_promocao,@data_inicio,@data_final,@obs," + DateTime.Now.ToString().ToQuoted() + ", " + DateTime.Now.ToString().ToQuoted() + ", @sem_data_final, @cartao_promocao);";
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_promocao"] = drExt["id_externo"];
                cmd.Parameters["@data_inicio"] = drExt["data_inicio"];
                cmd.Parameters["@data_final"] = drExt["data_final"];
                cmd.Parameters["@obs"] = drExt["obs"];
                cmd.Parameters["@sem_data_final"] = drExt["sem_data_final"];
                cmd.Parameters["@cartao_promocao"] = drExt["cartao_promocao"];

                bool retorno = cmd.ExecuteNonQuery() > 0;

            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Promoção de Produtos. idPromoção " +
                    (drExt["id_externo"]?.ToString()) + " " + ex.Message);
                _errorCount++;
            }

        }

        /// <summary>
        /// Método responsável pela atualização da Promoção de Produto
        /// </summary>
        /// <param name="drExt">Data Row com dados para atualiação da Promoção</param>
        private void AtualizarPromocao(DataRow drExt)
        {
            try
            {
                // Uses the same workstation-clock timestamp as InserirPromocao. Only the dates,
                // note, no-end flag and card flag are refreshed.
                string sql = "update imp_promocao set data_inicio = @data_inicio, data_final = @data_final, obs = @obs, sem_data_final = @sem_data_final, " +
                    "cartao_promocao = @cartao_promocao, datahora_alteracao = " + DateTime.Now.ToString().ToQuoted() + "where id_promocao = @id_promocao;";
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };
                cmd.Parameters["@id_promocao"] = drExt["id_promocao"];
                cmd.Parameters["@data_inicio"] = drExt["data_inicio"];
                cmd.Parameters["@data_final"] = drExt["data_final"];
                cmd.Parameters["@obs"] = drExt["obs"];
                cmd.Parameters["@sem_data_final"] = drExt["sem_data_final"];
                cmd.Parameters["@cartao_promocao"] = drExt["cartao_promocao"];

                bool retorno = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Promoção de Produtos. idPromoção " +
                    (drExt["id_promocao"]?.ToString()) + " " + ex.Message);
                _errorCount++;
            }
        }

        /// <summary>
        /// Preenche DataTable com itens da promocoes já exportadas contidas na cloud,
        /// esse método tem como objetivo preencher a DataTable que será utilizada para
        /// comparações de itens da promocoes.
        /// </summary>
        /// <param name="id_promocao">Id da promoção que será preenchida na DataTable.</param>
        /// <param name="id_produto">Id do produto pertencente a promoção, a informação do id_produto é util na montagem
        ///  do comando SQL.</param>
        /// <returns>Retorna DataTable preenchida só com os dados solicitados na string não 
        /// sendo retornado informações de todos os itens de Promoção existentes no banco da Cloud.</returns>
        private DataTable PreencheDataTablePromocaoItemCloud(int id_promocao, string id_produto)
        {
            DataTable dt = new DataTable();
            try
            {

                // id_produto is concatenated unquoted; the caller passes only non-empty product
                // ids taken from the back-office query.
                string sql = "select promo.id_promocao, pri.id_produto , pri.descricao_produto, pri.id_promocao_item from imp_promocao_item pri join " +
                    "imp_promocao promo on promo.id_promocao = pri.id_promocao where promo.id_promocao = " + id_promocao.ToString() + " and pri.id_produto = " + id_produto;
                dt = conSupervisor.GetDataTable(sql.AsString());
                return dt;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Promoção de Produtos." + ex);
                _errorCount++;
                return dt;
            }
        }

        /// <summary>
        /// Preenche uma Datatable com todos itens da promoção de id_promocao
        /// que estão na cloud.
        /// </summary>
        /// <param name="id_promocao">Id da promoção</param>
        /// <returns>Data Table com todos os itens da promoção sendo que obrigatoriamente 
        /// é necesário passar no parametro o id da promoção a qual deseja buscar os itens</returns>
        private DataTable PreencheDataTablePromocaoCloudCompleto(int id_promocao)
        {
            DataTable dt = new DataTable();

            try
            {

                string sql = "select promo.id_promocao, pri.id_produto , pri.descricao_produto, pri.id_promocao_item from imp_promocao_item pri join " +
                    "imp_promocao promo on promo.id_promocao = pri.id_promocao where promo.id_promocao = " + id_promocao.ToString();
                dt = conSupervisor.GetDataTable(sql.AsString());
                return dt;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Promoção de Produtos." + ex);
                _errorCount++;
                // On a failure the empty DataTable created above is returned, so the caller finds
                // no supervisor items and deletes nothing.
                return dt;
            }
        }

        /// <summary>
        /// Método responsável pela inserção do Item da Promoção de Produto
        /// </summary>
        /// <param name="drExt">Dados de origem da inserção</param>
        private void InserirPromocaoItem(DataRow drExt, long ID)
        {
            try
            {

                Int32 id_produto = ConvertType.ToInt32(drExt["id_produto"]);
                // A product id that converts to 0 ends the call without an insert or an error
                // count.
                if (id_produto == 0)
                    return;

                // Insert and change times come from the workstation clock, as in InserirPromocao.
                string sql = "insert into imp_promocao_item (id_empresa,id_promocao_item,id_promocao,id_produto," +
                    "vlr_preco_venda,perc_desconto,vlr_preco_promo,descricao_produto,datahora_insercao,datahora_alteracao," +
                    " tipo_promocao,quantidade_pagar,quantidade_levar, preco_se_levar_2, preco_se_levar_3) " +
                    "values (@id_empresa,@id_promocao_item,@id_promocao,@id_produto,@vlr_preco_venda,@perc_desconto,@vlr_preco_promo,@descricao_produto, " +
                    DateTime.Now.ToString().ToQuoted() + ", " + DateTime.Now.ToString().ToQuoted() + ",@tipo_promocao,@quantidade_pagar,@quantidade_levar, @preco_se_levar_2, @preco_se_levar_3)";
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_promocao_item"] = ID;
                cmd.Parameters["@id_promocao"] = drExt["id_promocao"];
                cmd.Parameters["@id_produto"] = id_produto;
                cmd.Parameters["@vlr_preco_venda"] = drExt["PRECOVEND"];
                cmd.Parameters["@perc_desconto"] = drExt["PERCENTUAL"];
                cmd.Parameters["@vlr_preco_promo"] = drExt["PRECOPROMO"];
                cmd.Parameters["@descricao_produto"] = drExt["DESCRICAO"];
                cmd.Parameters["@tipo_promocao"] = drExt["TipoPromocao"];
                cmd.Parameters["@quantidade_pagar"] = drExt["QuantidadePagar"];
                cmd.Parameters["@quantidade_levar"] = drExt["QuantidadeLevar"];
                cmd.Parameters["@preco_se_levar_2"] = drExt["PRECO_SE_LEVAR_2"];
                cmd.Parameters["@preco_se_levar_3"] = drExt["PRECO_SE_LEVAR_3"];

                bool retorno = cmd.ExecuteNonQuery() > 0;

            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Promoção de Produtos. idProduto " +
                    (ID.ToString()) + " " + ex.Message);
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela atualização do Item da Promoção de Produto
        /// </summary>
        /// <param name="drExt">Data Row com dados para atualiação da Promoção</param>
        private void AtualizarPromocaoItem(DataRow drExt, long idPromocaoItemCloud, long idPromocao)
        {
            try
            {
                // The row is located by both item id and promotion id, and id_promocao_item is
                // rebound to the same value, so the key does not change.
                string sql = "update imp_promocao_item set " +
                    " id_empresa = @id_empresa," +
                    "id_promocao_item = @id_promocao_item," +
                    "id_promocao = @id_promocao," +
                    " id_produto = @id_produto," +
                    "vlr_preco_venda = @vlr_preco_venda, perc_desconto = @perc_desconto," +
                    "vlr_preco_promo = @vlr_preco_promo," +
                    " descricao_produto = @descricao_produto," +
                    "datahora_alteracao = " + DateTime.Now.ToString().ToQuoted() + "," +
                    " tipo_promocao = @tipo_promocao," +
                    " quantidade_pagar = @quantidade_pagar," +
                    " quantidade_levar = @quantidade_levar," +
                    " preco_se_levar_2 = @preco_se_levar_2," +
                    " preco_se_levar_3 = @preco_se_levar_3" +
                    " where id_promocao_item = " + idPromocaoItemCloud.ToString() + " and id_promocao = " + idPromocao.ToString();
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_promocao_item"] = idPromocaoItemCloud;
                cmd.Parameters["@id_promocao"] = drExt["id_promocao"];
                cmd.Parameters["@id_produto"] = drExt["id_produto"];
                cmd.Parameters["@vlr_preco_venda"] = drExt["PRECOVEND"];
                cmd.Parameters["@perc_desconto"] = drExt["PERCENTUAL"];
                cmd.Parameters["@vlr_preco_promo"] = drExt["PRECOPROMO"];
                cmd.Parameters["@descricao_produto"] = drExt["DESCRICAO"];
                cmd.Parameters["@descricao_produto"] = drExt["DESCRICAO"];
                cmd.Parameters["@tipo_promocao"] = drExt["TipoPromocao"];
                cmd.Parameters["@quantidade_pagar"] = drExt["QuantidadePagar"];
                cmd.Parameters["@quantidade_levar"] = drExt["QuantidadeLevar"];
                cmd.Parameters["@preco_se_levar_2"] = drExt["PRECO_SE_LEVAR_2"];
                cmd.Parameters["@preco_se_levar_3"] = drExt["PRECO_SE_LEVAR_3"];


                bool retorno = cmd.ExecuteNonQuery() > 0;

            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Promoção de Produtos. idProduto " +
                    (drExt["id_produto"]?.ToString()) + " " + ex.Message);
                _errorCount++;
            }
        }

        /// <summary>
        /// Processa a rotina de importação de Perfis Fiscais dos Produtos
        /// </summary>
        public void ImportarPerfisFiscais(DateTime dtUltimoImportacaoProduto)
        {
            // Zera para que outros erros não interrompam o processo
            _errorCount = 0;

            // Preenche a DataTable com os dados a serem importados
            if (PreencheDataTablePerfisProdutos(dtUltimoImportacaoProduto))
            {
                // Valida e faz a importação do Perfil Fiscal do Produto
                ValidaPerfisFiscais();
            }
            else
                _errorCount++;
        }

        /// <summary>
        /// Preenche a DataTable que será utilizada na importação de Perfis Fiscais de Produtos
        /// </summary>
        /// <returns>Retorna TRUE caso obtenha sucesso no processamento</returns>
        private bool PreencheDataTablePerfisProdutos(DateTime dtUltimoImportacaoProduto)
        {
            try
            {
                // Here @id_simples_nacional comes from the back-office EMPRESA: its
                // REGIME_TRIBUTACAO when that is 1 or 2, else 0. @id_tributacao_empresa maps 1 to
                // that value, keeps 2, 3 or 4 as they are, and gives null for anything else. When
                // the two are equal, the CDTRIBUTACAO join uses CODTRIBSN. Regime 1 gives 1 and 1,
                // so CODTRIBSN is used; regime 3 gives 0 and 3, so CODTRIB is used.
                string sql = "declare @id_simples_nacional integer, @id_tributacao_empresa integer;" +
                "\nset @id_simples_nacional = isnull((select REGIME_TRIBUTACAO from EMPRESA where regime_tributacao <= 2), 0);" +
                "\nset @id_tributacao_empresa = (select top 1 case isnull(REGIME_TRIBUTACAO, 0)when 1 then @id_simples_nacional" +
                "\nwhen 2 then (select 2 from EMPRESA where regime_tributacao= 2)" +
                "\nwhen 3 then (select 3 from EMPRESA where regime_tributacao= 3)" +
                "\nwhen 4 then (select 4 from EMPRESA where regime_tributacao= 4)" +
                "\nelse NULL end as reg_trib FROM EMPRESA);" +
                "\nselect distinct " +
                "\n@id_simples_nacional as id_simples_nacional, @id_tributacao_empresa as id_regime, " +
                 "\nisnull(p.CODPROD, -1) as id_produto, p.CODBARRA, p.DESCRICAO, " +
                "\nisnull(p.codcfop, -1) as cfop, " +
               "\nisnull(ncm.codncm, -1) as ncm, " +
               "\nLEFT(isnull(p.EX_IPI, -1),3) as ex_tipi, " +
               "\nisnull(ncm.PERCIMPOSTONACIONAL_IBPT, 0) as perc_aliquota_nacional, " +
               "\nisnull(ncm.PERCIMPOSTOIMPORTADO_IBPT, 0) as perc_aliquota_importado,  " +
               "\nisnull(ncm.PERCIMPOSTOESTADUAL_IBPT, 0) as perc_aliquota_estadual, " +
               "\nisnull(ncm.PERCIMPOSTOMUNICIPAL_IBPT, 0) as perc_aliquota_municipal,  " +
               "\nisnull(T.ORIGEM, -1) as cod_origem_icms, " +
               "\nisnull(al.percentual, 0) as perc_aliquota_icms_nfce, " +
               "\nisnull(case T.SIMPLESNACIONAL when 'S' then " +
               "\n(case when len(t.SITTRIB) = 4 then substring(t.SITTRIB, 2, len(t.SITTRIB)-1) " +
               "\nelse t.SITTRIB end) " +
               "\nelse substring(t.SITTRIB, 2, len(t.SITTRIB)-1) end, -1) as cod_tributacao_icms, " +
               "\nisnull(a.percentual, 0) as perc_aliquota_icms, " +
               "\ncase a.descrecf when 'TA' then 'TI01' when 'TB' then 'TI02' when 'TC' then 'TI03' when 'TD' then 'TI04' " +
               "\nwhen 'TE' then 'TI05' when 'TF' then 'TI06' when 'TG' then 'TI07' when 'TH' then 'TI08' " +
               "\nwhen 'TI' then 'TI09' when 'TJ' then 'TI10' when 'TK' then 'TI11' when 'TL' then 'TI12' " +
               "\nwhen 'TM' then 'TI13' when 'TN' then 'TI14' when 'TO' then 'TI15' when 'TP' then 'TI16' " +
               "\nwhen 'I' then 'II01' when 'N' then 'NI01' when 'F' then 'FI01' else ' ' end as cod_tot_parcial, " +
               "\nisnull(cp.cod_cst_pis, -1) as cst_pis, " +
               "\nisnull(p.percpis, 0) as perc_aliquota_pis, " +
               "\ncase  when cp.cod_cst_pis between 4 and 9 then np.cod_fis_natureza_receita_pis_cofins else -1 end as cod_natureza_receita_pis, " +
               "\nisnull(cc.cod_cst_cofins, -1) as cst_cofins, " +
               "\nisnull(p.perccofins, 0) as perc_aliquota_cofins,  " +
               "\ncase  when cc.cod_cst_cofins between 4 and 9 then nc.cod_fis_natureza_receita_pis_cofins else -1 end as cod_natureza_receita_cofins, " +
               "\nisnull(DATEADD(day, DATEDIFF(day,'19000101',p.DTALTER), CAST(p.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter, " +
               "\nisnull (p.modbcicms, 0) as mod_bc_icms, ISNULL (p.modbcicmsst, 0) as mod_bc_icms_st, isnull (p.motivodesonicms, 0) as motivo_deson_icms, " +
               "\np.percaliqsubtribnf as perc_aliquota_icms_st, p.percaliqsubtrib as perc_aliquota_mva, p.percreduc as perc_aliquota_reducao_bc_icms, p.percicmsdeson as perc_aliquota_icms_deson, " +
               "\ncest.codcest as cest, p.aliq_fcp, p.cbenef " +
               "\nfrom CDPRODUTOS p " +
               "\nleft join CDCEST cest on p.ID_CEST = cest.ID_CEST " +
               "\nleft join CDNCM ncm on p.IDNCM = ncm.IDNCM " +
               "\nleft join CDALIQUOTA a ON ISNULL(P.CODALIQECF, P.CODALIQ) = a.CODALIQ " +
               "\nleft join CDALIQUOTA al on P.CODALIQNF = al.CODALIQ " +
               "\nleft join CDTRIBUTACAO T ON (case isnull(@id_tributacao_empresa, 0) " +
               "\nwhen @id_simples_nacional then p.CODTRIBSN else p.CODTRIB end) = T.CODTRIB " +
               "\nleft join CDCFOP c on isnull(P.CODCFOP, -1) = isnull(c.CODCFOP, -1) " +
               "\nleft join FIS_CST_PIS cp ON p.CODCSTPIS = cp.id_fis_cst_pis " +
               "\nleft join fis_natureza_receita_pis_cofins np ON p.NAT_RECEITA_PIS = np.id_fis_natureza_receita_pis_cofins " +
               "\nleft join FIS_CST_COFINS cc ON p.CODCSTCOFINS = cc.id_fis_cst_cofins " +
               "\nleft join fis_natureza_receita_pis_cofins nc ON p.NAT_RECEITA_COFINS = nc.id_fis_natureza_receita_pis_cofins " +
               "\nleft join CDALIQUOTA a_ecf on p.CODALIQECF = a_ecf.CODALIQ " +
               "\ninner join CDTIPOPRODUTO ctp on (p.CODTIPOPRODUTO = ctp.CODTIPOPRODUTO) and ctp.INATIVO = 'N' and ctp.VENDE = 'S' " +
               "\nwhere ((isnull(dateadd(day, datediff(day,'19000101',p.DTALTER), cast(p.hralter as datetime2(7))), cast('01-01-1900' as datetime)) >= " +
               "\n'" + dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "' ) " +
               "\nor (isnull(dateadd(day, datediff(day,'19000101',a.DTALTER), cast(a.hralter as datetime2(7))), cast('01-01-1900' as datetime))  >= " +
               "\n'" + dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "' ) " +
               "\nor (isnull(dateadd(day, datediff(day,'19000101',t.DTALTER), cast(t.hralter as datetime2(7))), cast('01-01-1900' as datetime)) >= " +
               "\n'" + dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "' ) " +
               "\nor (isnull(dateadd(day, datediff(day,'19000101',ncm.DTALTER), cast(ncm.HALTER as datetime2(7))), cast('01-01-1900' as datetime)) >= " +
               "\n'" + dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "' ) " +
               "\nor (isnull(dateadd(day, datediff(day,'19000101',c.DTALTER), cast(c.hralter as datetime2(7))), cast('01-01-1900' as datetime)) >= " +
               "\n'" + dtUltimoImportacaoProduto.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "' )) and p.inativo = 'N' \n";

                // Rows are active products of active selling types where the product, its ECF/ICMS
                // rate, tax code, NCM or CFOP changed at or after the cutoff.
                _dtExterno = null;
                // A missing CFOP, NCM, ICMS origin, ICMS code or PIS/COFINS CST arrives as -1 for
                // ValidaPerfisFiscais to log. cod_tributacao_icms drops SITTRIB's first character,
                // except for a Simples Nacional code that is not four long: "0102" gives "102".
                // cod_tot_parcial maps TA..TP to TI01..TI16, and I, N, F to II01, NI01, FI01;
                // anything else becomes one space. The PIS/COFINS revenue nature is filled only
                // for CST 4 to 9.
                DataSet dsExterno = Fnc._db.AsDataset(sql.AsString());
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Tributação de Produtos." + ex);
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Valida se as linhas obtidas da base externa e da base local serão inseridas, 
        /// atualizadas ou removidas.
        /// </summary>
        private void ValidaPerfisFiscais()
        {
            List<string> erros = new List<string>();

            if (_dtExterno != null)
            {
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    try 
                    { 
                        int madr_tributacao = Convert.ToInt32(dr["id_simples_nacional"]);
                        int id_regime = Convert.ToInt32(dr["id_regime"]);
                        int id_produto = Convert.ToInt32(dr["id_produto"]);
                        string cod_barra = Convert.ToString(dr["CODBARRA"]);
                        string descricao = Convert.ToString(dr["DESCRICAO"]);
                        // Chooses the label logged for a missing ICMS code: "CSOSN" when the
                        // Simples Nacional value equals the regime, "CST de ICMS" otherwise.
                        string und = (madr_tributacao == id_regime) ? "CSOSN; " : ("CST de ICMS; ");
                        string cfop = "CFOP; ";
                        string ncm = "NCM; ";
                        string aliquotaIcms = "Alíquotas de ICMS; ";
                        string pis = "PIS; ";
                        string cofins = "COFINS; ";
                        string cfop_validate = dr["cfop"].AsString().Trim();
                        string ncm_validate = dr["ncm"].AsString().Trim();
                        int cod_origem_icms = Convert.ToInt32(dr["cod_origem_icms"]);
                        string cod_tributacao_icms = Convert.ToString(dr["cod_tributacao_icms"]);
                        string cod_tot_parcial = dr["cod_tot_parcial"].AsString();
                        string cst_pis = Convert.ToString(dr["cst_pis"]).Trim();
                        string cst_cofins = Convert.ToString(dr["cst_cofins"]).Trim();
                        // The checks that follow only log. A row with missing CFOP, NCM, ICMS or
                        // PIS/COFINS data still reaches the insert below when its product id is
                        // known and not in the skip list.
                        if (cod_tot_parcial.Trim().IsNullOrEmpty())
                        {
                            log.Save("Produto id_produto =" + id_produto.ToString() + " com aliquota incorreta");
                        }
                        if (cfop_validate.Equals("-1"))
                        {
                            log.Save("Não foi possível importar os dados de Tributação de Produtos. \n" + id_produto.ToString() + " " + descricao + " " + cfop + " " + cod_barra);
                        }
                        if (ncm_validate.Equals("-1"))
                        {
                            log.Save("Não foi possível importar os dados de Tributação de Produtos. \n" + id_produto.ToString() + " " + descricao + " " + ncm + " " + cod_barra);
                        }
                        if (cod_origem_icms == -1 || cod_tributacao_icms == "-1")
                        {
                            log.Save("Não foi possível importar os dados de Tributação de Produtos. \n" + id_produto.ToString() + " " + descricao + " " + und + " " + cod_barra);
                        }
                        if (cst_pis.Equals("-1"))
                        {
                            log.Save("Não foi possível importar os dados de Tributação de Produtos. \n" + id_produto.ToString() + " " + descricao + " " + pis + " " + cod_barra);
                        }
                        if (cst_cofins.Equals("-1"))
                        {
                            log.Save("Não foi possível importar os dados de Tributação de Produtos. \n" + id_produto.ToString() + " " + descricao + " " + cofins + " " + cod_barra);
                        }
                        // -1 means CODPROD was null, and such rows are not written.
                        if (id_produto != -1)
                        {
                            if (erros.Count > 0)
                            {
                                _errorCount++;
                                string erroImportar = "";
                                foreach (string erro in erros)
                                {
                                    erroImportar += erro;
                                }
                            }
                            else if (validarErroProduto(id_produto))
                            {
                                InserirProdutoTributacao(dr);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A conversion or other failure on one row is swallowed, neither shown nor
                        // counted, and the loop goes on.
                        ex.ToString();
                    }
                }
            }
            else
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Tributação de Produtos.");
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela inserção do Perfil Fiscal do Produto
        /// </summary>
        /// <param name="dr">Data Row com dados para atualiação do Perfil Fiscal do Produto</param>
        private void InserirProdutoTributacao(DataRow dr)
        {
            try
            {
                // For a product on the supervisor, the batch replaces its single fiscal row by
                // deleting and then inserting. Otherwise it inserts into a throwaway table
                // variable, which makes the statement report one affected row. A product missing
                // from imp_cad_produto therefore does not reach the error branch below.
                string sql = "if ((select count(*) from imp_cad_produto where id_produto = @id_produto) > 0) begin delete from imp_cad_produto_tributacao where id_produto = @id_produto; " +
                    "insert into imp_cad_produto_tributacao " +
                    "(id_empresa,id_produto,cod_cfop,cod_ncm,excecao_tipi,cod_origem_icms ,cod_tributacao " +
                    ",perc_aliquota_icms,cod_tot_parcial,cod_cst_pis,perc_aliquota_pis,cod_natureza_receita_pis," +
                    "cod_cst_cofins,perc_aliquota_cofins,cod_natureza_receita_cofins,perc_aliquota_nacional,perc_aliquota_importado," +
                    "perc_aliquota_estadual,perc_aliquota_municipal,datahora_insercao,datahora_alteracao, mod_bc_icms, mod_bc_icms_st, " +
                    "motivo_deson_icms, perc_aliquota_icms_st, perc_aliquota_mva, perc_aliquota_reducao_bc_icms, perc_aliquota_icms_deson, " +
                    "vlr_icms_deson, vlr_icms_st, perc_aliquota_icms_nfce, cest, aliq_fcp, cbenef) values " +
                    "(@id_empresa, @id_produto, @cod_cfop, @cod_ncm, @excecao_tipi, @cod_origem_icms , @cod_tributacao , @perc_aliquota_icms, " +
                    " @cod_tot_parcial, @cod_cst_pis, @perc_aliquota_pis, @cod_natureza_receita_pis, @cod_cst_cofins, @perc_aliquota_cofins, " +
                    "@cod_natureza_receita_cofins, @perc_aliquota_nacional, @perc_aliquota_importado, @perc_aliquota_estadual, @perc_aliquota_municipal, " +
                    "@datahora_alteracao, @datahora_alteracao, @mod_bc_icms, @mod_bc_icms_st, @motivo_deson_icms, @perc_aliquota_icms_st, @perc_aliquota_mva, " +
                    "@perc_aliquota_reducao_bc_icms, @perc_aliquota_icms_deson, @vlr_icms_deson, @vlr_icms_st, @perc_aliquota_icms_nfce, @cest, @aliq_fcp, @cbenef) " +
                    " end " +
                    " else " +
                    " begin " +
                    " Declare @My_vari TABLE(IID int) insert into @My_vari values(0) end ";
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_produto"] = dr["id_produto"];
                cmd.Parameters["@cod_cfop"] = dr["cfop"];
                cmd.Parameters["@cod_ncm"] = dr["ncm"];
                cmd.Parameters["@excecao_tipi"] = dr["ex_tipi"];
                cmd.Parameters["@cod_origem_icms"] = dr["cod_origem_icms"];
                cmd.Parameters["@cod_tributacao"] = dr["cod_tributacao_icms"];
                cmd.Parameters["@perc_aliquota_icms"] = dr["perc_aliquota_icms"];
                cmd.Parameters["@perc_aliquota_icms_nfce"] = dr["perc_aliquota_icms_nfce"];
                cmd.Parameters["@cod_tot_parcial"] = dr["cod_tot_parcial"];
                cmd.Parameters["@cod_cst_pis"] = dr["cst_pis"];
                cmd.Parameters["@perc_aliquota_pis"] = dr["perc_aliquota_pis"];
                cmd.Parameters["@cod_natureza_receita_pis"] = dr["cod_natureza_receita_pis"];
                cmd.Parameters["@cod_cst_cofins"] = dr["cst_cofins"];
                cmd.Parameters["@perc_aliquota_cofins"] = dr["perc_aliquota_cofins"];
                cmd.Parameters["@cod_natureza_receita_cofins"] = dr["cod_natureza_receita_cofins"];
                cmd.Parameters["@perc_aliquota_nacional"] = dr["perc_aliquota_nacional"];
                cmd.Parameters["@perc_aliquota_importado"] = dr["perc_aliquota_importado"];
                cmd.Parameters["@perc_aliquota_estadual"] = dr["perc_aliquota_estadual"];
                cmd.Parameters["@perc_aliquota_municipal"] = dr["perc_aliquota_municipal"];
                // Both the insert and the change time take the product's dtalter.
                cmd.Parameters["@datahora_alteracao"] = dr["dtalter"];
                cmd.Parameters["@mod_bc_icms"] = dr["mod_bc_icms"];
                cmd.Parameters["@mod_bc_icms_st"] = dr["mod_bc_icms_st"];
                cmd.Parameters["@motivo_deson_icms"] = dr["motivo_deson_icms"];
                cmd.Parameters["@perc_aliquota_icms_st"] = dr["perc_aliquota_icms_st"];
                cmd.Parameters["@perc_aliquota_mva"] = dr["perc_aliquota_mva"];
                cmd.Parameters["@perc_aliquota_reducao_bc_icms"] = dr["perc_aliquota_reducao_bc_icms"];
                cmd.Parameters["@perc_aliquota_icms_deson"] = dr["perc_aliquota_icms_deson"];
                cmd.Parameters["@cest"] = dr["cest"];
                cmd.Parameters["@aliq_fcp"] = dr["aliq_fcp"];
                cmd.Parameters["@cbenef"] = dr["cbenef"];
                // The ICMS relief and ST amounts are written as 0.
                cmd.Parameters["@vlr_icms_deson"] = "0";
                cmd.Parameters["@vlr_icms_st"] = "0";
                string v_Res = cmd.CompileCommandText();
                bool retorno = cmd.ExecuteNonQuery() > 0;
                // Zero affected rows is shown and counted like an exception.
                if (!retorno)
                {
                    Fnc.ExibeErro("Não foi possível importar os dados de Tributação de Produtos.");
                    _errorCount++;
                }
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Tributação de Produtos." + ex);
                _errorCount++;
            }
        }

        /// <summary>
        /// Processa a rotina de importação de Observação de Produtos
        /// </summary>
        public void ImportarObservacaoProd()
        {
            try
            {
                // Reset inside the try. Any exception escaping the steps below is swallowed
                // without a message.
                _errorCount = 0;
                // If the read fails, the delete does not run and the supervisor keeps its previous
                // notes. If it succeeds, the table is emptied and refilled with every back-office
                // row, with no cutoff.
                if (PreencheDataTableObservacaoProd())
                {
                    RemoveObservacao();
                    foreach (DataRow dr in _dtExterno.Rows)
                    {
                        InserirObservacaoProd(dr);
                    }
                }
                // Same full replace for group notes. This fill overwrites _dtExterno, which the
                // loop above has finished with.
                if (PreencheDataTableObservacaoProdGrupo())
                {
                    RemoveObservacaoGrupo();
                    foreach (DataRow dr in _dtExterno.Rows)
                    {
                        InserirObservacaoProdGrupo(dr);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Preenche a DataTable que será utilizada na importação de Observação de Produtos
        /// </summary>
        /// <returns>Retorna TRUE caso obtenha sucesso no processamento</returns>
        private bool PreencheDataTableObservacaoProd()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select CODOBSPROD, DESCRICAO ");
                sb.Append("from CDOBSERVACAOPROD ");

                _dtExterno = null;
                DataSet dsExterno = Fnc._db.AsDataset(sb.AsString());
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Observação de Produtos." + ex);
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Preenche a DataTable que será utilizada na importação de Observação de Produtos Grupos
        /// </summary>
        /// <returns>Retorna TRUE caso obtenha sucesso no processamento</returns>
        private bool PreencheDataTableObservacaoProdGrupo()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select IDOBSPROD_GRUPO, CODOBSPROD, O.IDGRUPO, CODGRUPO, CODGENERO ");
                // The inner join keeps only notes whose IDGRUPO exists in CDGRUPOS and adds the
                // group's CODGRUPO and CODGENERO.
                sb.Append("from CDOBSPROD_GRUPO O INNER JOIN CDGRUPOS G ON O.IDGRUPO = G.IDGRUPO ");

                _dtExterno = null;
                DataSet dsExterno = Fnc._db.AsDataset(sb.AsString());
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Observação de Produtos." + ex);
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Método responsável pela remoção da Observação de Produtos
        /// </summary>
        private void RemoveObservacao()
        {
            try
            {
                // Deletes every row. InserirObservacaoProd then adds them back one by one, so a
                // failed insert leaves that note missing until the next run.
                string sql = "delete from imp_cad_observacao_prod";
                conSupervisor.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Observação de Produtos." + ex);
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela inserção de Observação de Produtos
        /// </summary>
        /// <param name="drExt">Dados de origem da inserção</param>
        private void InserirObservacaoProd(DataRow drExt)
        {
            try
            {
                string sql = "insert into imp_cad_observacao_prod(id_observacao_prod,descricao) " +
                    "values (@id_observacao_prod,@descricao);";
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };
                // The supervisor id is the back-office CODOBSPROD, so ids match across both
                // databases.
                cmd.Parameters["@id_observacao_prod"] = drExt["CODOBSPROD"];
                cmd.Parameters["@descricao"] = drExt["DESCRICAO"];

                bool retorno = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Observação de Produtos. Observação " + drExt["CODOBSPROD"]?.ToString() + " " + ex.Message);
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela remoção da Observação de Produtos Grupo
        /// </summary>
        private void RemoveObservacaoGrupo()
        {
            try
            {
                // Same full delete for group notes, followed by row-by-row inserts.
                string sql = "delete from imp_cad_observacao_prod_grupo";
                conSupervisor.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Observação de Produtos_Grupo." + ex);
                _errorCount++;
            }
        }

        /// <summary>
        /// Método responsável pela inserção de Observação de Produtos
        /// </summary>
        /// <param name="drExt">Dados de origem da inserção</param>
        private void InserirObservacaoProdGrupo(DataRow drExt)
        {
            try
            {
                string sql = "insert into imp_cad_observacao_prod_grupo(id_observacao_prod_grupo,id_grupo, id_observacao_prod, COD_GRUPO, COD_GENERO) " +
                    "values (@id_observacao_prod_grupo, @id_grupo, @id_observacao_prod,@COD_GRUPO, @COD_GENERO);";
                DatabaseCommand cmd =
                    new DatabaseCommand(this.conSupervisor) { CommandText = sql };
                // Keeps the back-office ids as supervisor ids and copies CODGRUPO and CODGENERO
                // alongside IDGRUPO.
                cmd.Parameters["@id_observacao_prod_grupo"] = drExt["IDOBSPROD_GRUPO"];
                cmd.Parameters["@id_grupo"] = drExt["IDGRUPO"];
                cmd.Parameters["@id_observacao_prod"] = drExt["CODOBSPROD"];
                cmd.Parameters["@COD_GRUPO"] = drExt["CODGRUPO"];
                cmd.Parameters["@COD_GENERO"] = drExt["CODGENERO"];
                bool retorno = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                Fnc.ExibeErro("Não foi possível importar os dados de Observação de Produtos Grupo. Observação " + drExt["CODOBSPROD"]?.ToString() + " " + ex.Message);
                _errorCount++;
            }
        }
    
        /// <summary>
        /// Carries one product's id and change times from ValidaProduto to AtualizarDatasProdutos,
        /// which writes alter back; alterPrecoVenda holds the price change time.
        /// </summary>
        private class DataProdutos
        {
            public int id { get; set; }
            public DateTime alter { get; set; }
            public DateTime alterPrecoVenda { get; set; }
        }
    }

}

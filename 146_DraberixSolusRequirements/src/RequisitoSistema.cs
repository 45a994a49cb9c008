/*
 * Checks a database against a set of startup requirements, shows each one as an item in a
 * checklist dialog, and reports whether all of them passed. ChecarRequisitoAtendido runs the
 * checks in a fixed order: base type, then script version, then the location, CFOP and PIS/COFINS
 * CST tables. It gives each item a status code and registers it with the dialog, together with an
 * Action that runs the matching repair scripts. The requisitoAtendido field is shared between the
 * checks, the dialog and the inventory action, and it is read only after the dialog closes.
 */
using System;
using Draberix.Database;
using Draberix.Forms;
using Draberix.Solus;
using Draberix.Class;
using Draberix.Functions;
using Draberix.Solus.Utils;
using System.Windows.Forms;

namespace Draberix.Solus.Requirements
{
    public sealed class RequisitoSistema
    {
        private frmCheckList checkList = new frmCheckList("Requisitos do Sistema", "   Para iniciar o sistema é necessário atender os requisitos abaixo.", 320);
        private DatabaseConnection database;
        /// <summary>
        /// Starts false and stays false when no database is given; ExecutarVerificacaoInventario
        /// can set it to true while the dialog is open.
        /// </summary>
        private bool requisitoAtendido = false;

        public RequisitoSistema(DatabaseConnection aDatabase)
        {
            database = aDatabase;
        }

        public bool ChecarRequisitoAtendido()
        {
            try
            {
                // With a null database no items are added, an empty dialog is shown and the method
                // returns false.
                if (database != null)
                {
                    // Assumed true, then cleared by each failing check; failing items get status
                    // 2, and items whose check was skipped get 5.
                    requisitoAtendido = true;
                    int statusLastUpdate = 0;
                    int versaoScript = 0;
                    int statusInventario = 2;
                    int statusProvincia = 0;
                    int statusCadastroCFOP = 0;
                    int statusCST_PIS_COFINS_where_TIPOOPERACAO_ISNULL = 0;
                    int statusDBsolus = 0;

                    // The type comparison ignores case. Any base other than SQLSERVER skips every
                    // other check and leaves versaoScript at 0, so the version item reads "Versão
                    // de script 0".
                    if(!database.BaseType.ToUpper().Equals("SQLSERVER"))
                    {
                        statusDBsolus = 2;
                        requisitoAtendido = false;
                        statusLastUpdate = 5;
                        statusProvincia = 5;
                        statusCadastroCFOP = 5;
                        statusCST_PIS_COFINS_where_TIPOOPERACAO_ISNULL = 5;
                        statusInventario = 5;
                    }
                    else
                    {
                        // The version check gates the table checks. When it fails, versaoScript
                        // holds whatever the check last assigned, which is either the database
                        // value or the file value.
                        if (!VerificarVersaoScriptBanco(out versaoScript))
                        {
                            requisitoAtendido = false;
                            statusLastUpdate = 2;
                            statusProvincia = 5;
                            statusCadastroCFOP = 5;
                            statusCST_PIS_COFINS_where_TIPOOPERACAO_ISNULL = 5;
                            statusInventario = 5;
                        }
                        else
                        {
                            // The four conditions are chained so each later query runs only if the
                            // earlier ones passed. For example, if CDESTADOS has 26 rows,
                            // CDMUNICIPIOS is never counted and statusProvincia becomes 2.
                            bool _importarProvincia = (!String.IsNullOrEmpty(database.SQL("SELECT CODBACEN FROM CDPAISES WHERE IDPAISES = 35").ToString()));
                            if (_importarProvincia)
                                _importarProvincia = (database.SQL("SELECT COUNT(*) FROM CDPAISES").ToInt() >= 241);
                            if (_importarProvincia)
                                _importarProvincia = (database.SQL("SELECT COUNT(*) FROM CDESTADOS").ToInt() >= 27);
                            if (_importarProvincia)
                                _importarProvincia = (database.SQL("SELECT COUNT(*) FROM CDMUNICIPIOS").ToInt() >= 5565);
                            if (!_importarProvincia)
                            {
                                statusProvincia = 2;
                                requisitoAtendido = false;
                            }
                            
                            if (database.SQL(Scripts.DQL_Select_CDCFOP_Count_Where_TIPOES_and_TIPOOPERACAO_isnull_or_empty).ToInt() > 0)
                            {
                                statusCadastroCFOP = 2;
                                requisitoAtendido = false;
                            }
                            // A failed query also flags the item, so a SQL error does not pass as
                            // a zero count.
                            if (database.ErrorInSql)
                            {
                                statusCadastroCFOP = 2;
                                requisitoAtendido = false;
                            }
                            
                            // The || short-circuits, so the PIS query runs only when the COFINS
                            // count is 0. The ErrorInSql test below therefore reflects whichever
                            // of the two queries ran last.
                            if ((database.SQL(Scripts.DQL_Select_FIS_CST_COFINS_Count_TIPOOPERACAO_isnull_or_empty).ToInt() > 0) ||
                                (database.SQL(Scripts.DQL_Select_FIS_CST_PIS_Count_TIPOOPERACAO_isnull_or_empty).ToInt() > 0))
                            {
                                requisitoAtendido = false;
                                statusCST_PIS_COFINS_where_TIPOOPERACAO_ISNULL = 2;
                                // Inventory is shown as 5 while the CST tables are incomplete.
                                // Otherwise it keeps its initial 2, because no path here sets it
                                // to 0.
                                statusInventario = 5;
                            }
                            if (database.ErrorInSql)
                            {
                                requisitoAtendido = false;
                                statusCST_PIS_COFINS_where_TIPOOPERACAO_ISNULL = 2;
                                statusInventario = 5;
                            }
                        }
                    }

                    // Items are added in this order. The version and base-type items carry no
                    // Action, and only the inventory item passes false as the last argument.
                    checkList.AddItemToList(statusInventario, "[DBSOLUS] Executado script de inventário.", "Este processo pode levar vários minutos, aguarde...", new Action(ExecutarVerificacaoInventario),false );
                    checkList.AddItemToList(statusCST_PIS_COFINS_where_TIPOOPERACAO_ISNULL, "[DBSOLUS] Executado script que popula tabela CST de PIS e COFINS os campos de tipo entrada, saída e operação.", "Este processo pode levar vários minutos, aguarde...", new Action(ExecutarUpdateFIS_CST_PIS_COFINS_where_TIPOOPERACAO_ISNULL), true);
                    checkList.AddItemToList(statusCadastroCFOP, "[DBSOLUS] Executado script que popula tabela CDCFOP os campos de tipo entrada, saída e operação.", "Este processo pode levar vários minutos, aguarde...", new Action(ExecutarAtualizaCadastroCFOP), true);
                    checkList.AddItemToList(statusProvincia, "[DBSOLUS] Executado script que popula tabelas de município, estado e país.", "Este processo pode levar vários minutos, aguarde...", new Action(ExecutarPopulaProvincia), true);
                    checkList.AddItemToList(statusLastUpdate, "[DBSOLUS] Versão de script " + versaoScript + " ou superior.", "", null, true);
                    checkList.AddItemToList(statusDBsolus, "[DBSOLUS] Tipo de base SQL Server", "", null, true);
                }
                // Copied before ShowDialog, so the dialog sees the result of the checks, not any
                // change made by an action it runs.
                checkList.dispararInventario = requisitoAtendido;
                checkList.ShowDialog();
            }
            catch (Exception erro)
            {
                throw erro;
            }

            // The field is read after the dialog closes, so a completed inventory run inside the
            // dialog can turn a false result into true.
            return requisitoAtendido;
        }

        private bool VerificarVersaoScriptBanco()
        {
            int verScript = 0;
            return VerificarVersaoScriptBanco(out verScript);
        }

        /// <summary>
        /// Returns true only when PARAM_ADMIN.LASTUPDATE_DB is exactly 610 and the LastUpdateSQL
        /// file in the startup folder holds a non-zero number no greater than
        /// PARAM_GERAL.LASTUPDATE_DB. For example, with a file value of 25 and PARAM_GERAL at 30,
        /// it returns true and versao becomes 25.
        /// </summary>
        private bool VerificarVersaoScriptBanco(out int versao)
        {
            versao = 0;

            try
            {
                versao = database.SQL("SELECT LASTUPDATE_DB FROM PARAM_ADMIN").ToInt();

                if (versao == 610)
                {
                    string versaoExeSolus = "";
                    Files.Read(Application.StartupPath + "\\LastUpdateSQL", ref versaoExeSolus);
                    int versaoSolus = ConvertValue.ToInt(versaoExeSolus);

                    // A missing, empty or non-numeric file converts to 0 and fails the check,
                    // while versao keeps the PARAM_ADMIN value.
                    if (versaoSolus == 0)
                        return false;

                    versao = versaoSolus;
                    return versao <= database.SQL("SELECT LASTUPDATE_DB FROM PARAM_GERAL").ToInt();
                }
                // For any value other than 610, versao keeps the PARAM_ADMIN value and the check
                // fails.
                return false;
            }
            catch
            {
                // Any exception from the queries or the file read makes the check pass, with
                // versao left at whatever had been assigned.
                return true;
            }
        }

        private void ExecutarAtualizaCadastroCFOP()
        {
            try
            {
                // A failed update is surfaced as an ArgumentException carrying the database's
                // LastError, which is how the checklist action reports it.
                if (!database.ToModify(Scripts.DML_Update_CDCFOP_TIPOES_TIPOOPERACAO))
                    throw new ArgumentException(database.LastError);
            }
            catch (Exception erro)
            {
                throw erro;
            }

        }

        private void ExecutarPopulaProvincia()
        {
            try
            {
                // Municipalities, states and countries are dropped in that order and recreated in
                // reverse before being filled, and clients and suppliers are updated last. The
                // first script that fails throws, and no later script runs.
                if (!database.ToModify(Scripts.DDL_Drop_CDMUNICIPIOS))
                    throw new ArgumentException(database.LastError);
                if (!database.ToModify(Scripts.DDL_Drop_CDESTADOS))
                    throw new ArgumentException(database.LastError);
                if (!database.ToModify(Scripts.DDL_Drop_CDPAISES))
                    throw new ArgumentException(database.LastError);

                if (!database.ToModify(Scripts.DDL_Create_CDPAISES))
                    throw new ArgumentException(database.LastError);
                if (!database.ToModify(Scripts.DDL_Create_CDESTADOS))
                    throw new ArgumentException(database.LastError);
                if (!database.ToModify(Scripts.DDL_Create_CDMUNICIPIOS))
                    throw new ArgumentException(database.LastError);

                if (!database.ToModify(Scripts.DML_Insert_CDPAISES))
                    throw new ArgumentException(database.LastError);
                if (!database.ToModify(Scripts.DML_Insert_CDESTADOS))
                    throw new ArgumentException(database.LastError);
                if (!database.ToModify(Scripts.DML_Insert_CDMUNICIPIOS))
                    throw new ArgumentException(database.LastError);

                if (!database.ToModify(Scripts.DML_Update_CDCLIENTES_CDFORNECEDOR_PROVINCIA))
                    throw new ArgumentException(database.LastError);
            }
            catch (Exception erro)
            {
                throw erro;
            }
        }

        private void ExecutarUpdateFIS_CST_PIS_COFINS_where_TIPOOPERACAO_ISNULL()
        {
            try
            {
                // COFINS is updated before PIS, and a failure in COFINS stops PIS from running.
                if (!database.ToModify(Scripts.DML_Update_FIS_CST_COFINS_TIPOES_TIPOOPERACAO))
                    throw new ArgumentException(database.LastError);

                if (!database.ToModify(Scripts.DML_Update_FIS_CST_PIS_TIPOES_TIPOOPERACAO))
                    throw new ArgumentException(database.LastError);
            }
            catch (Exception erro)
            {
                throw erro;
            }

        }

        private void ExecutarVerificacaoInventario()
        {
            try
            {
                bool _preencher;
                bsInventario bs = new bsInventario(database);

                // gerarInventario reports through _preencher whether the job is still running. If
                // it is false at once, the loop is skipped.
                if (!bs.gerarInventario(out _preencher))
                    throw new ArgumentException(database.LastError);

                // Polls the status until it reports false, calling DoEvents on each pass so the
                // dialog keeps processing messages while it waits.
                while (_preencher)
                {
                    _preencher = bs.getStatusInventario();
                    Application.DoEvents();
                }

                // Marks the requirements as met once the inventory finishes, which changes what
                // ChecarRequisitoAtendido returns after the dialog closes.
                requisitoAtendido = true;
            }
            catch (Exception erro)
            {
                throw erro;
            }
        }
    }
}

/*
 * Builds a text script of SQL statements from server data and hands one copy of it to each
 * installed point-of-sale terminal by dropping files into a shared folder. ProcessaDados drives a
 * run: it may first write a block that empties the terminal's register tables, then opens the
 * script writer, calls one processor per table, closes the writer, copies the script once per
 * installed PDV and finally deletes the local script. Each processor queries the server, fills the
 * shared SqlAssistant one row at a time and writes IF/ELSE/END blocks so the terminal updates,
 * inserts or deletes that row. Progress and error text leaves only through five events, and the
 * static flags OnOpen and RefazAtualizacao choose what is sent and how.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace Draberix.Solus.EnviaDadosPDV
{
    /// <summary>
    /// Holds one script writer and one SqlAssistant per instance, so two ProcessaDados calls on the
    /// same instance would write through the same objects; the flags, dates and PastaServer below
    /// are static and therefore shared by every instance in the process.
    /// </summary>
    public class EnviaDadosPDV
    {
        //declaração da variável de delegação
        public delegate void mostraErroEventHandler(string txtErro);

        /// <summary>
        /// Carries the full exception text, with stack trace from ex.ToString(), which the
        /// processors send right after a short message through mostraErro.
        /// </summary>
        public delegate void mostraExcecaoEventHandler(string txtExcecao);

        /// <summary>
        /// Used for the running narration, such as one heading per table followed by a "--"
        /// separator line.
        /// </summary>
        public delegate void mostraInfoEventHandler(string txtInformacao);

        /// <summary>
        /// Fired once per generated terminal file, with the PDV code and the file path without its
        /// extension.
        /// </summary>
        public delegate void mostraListaProcessoEventHandler(string txtProcesso);

        /// <summary>
        /// Receives the zero-based row index and the row count of the table being processed, so a
        /// table of 3 rows reports (0,3), (1,3) and (2,3) and never (3,3).
        /// </summary>
        public delegate void mostraProcessoEventHandler(int numPassoAtual, int numPassosTotais);

        /// <summary>
        /// Open only between OpenArqScript and CloseArqScript; every GravaScript* call writes
        /// through it, so they must come after an open and before the matching close.
        /// </summary>
        private StreamWriter ArqScript;

        /// <summary>
        /// Source of every server query: the per-table SQL from the SQL class and the installed-PDV
        /// list read in geraArquivoPdvs.
        /// </summary>
        private DatabaseConnection dbConn;

        /// <summary>
        /// Used only by the bank processor, to quote the bank name for its hand-built INSERT and
        /// UPDATE statements.
        /// </summary>
        private dbUtils dbUt;

        /// <summary>
        /// Path the writer appends to and that is checked for emptiness after the copies;
        /// geraArquivoPdvs and DeletaScriptSql build their own paths instead of reading this field,
        /// so changing it does not move them.
        /// </summary>
        public string FilePath = Application.StartupPath + "\\script.sql";
        /// <summary>
        /// True until a ProcessaDados call reaches the line that clears it, so the configuration
        /// tables (CFG_PDV, CFG_VDA, EMPRESA and the two NFP tables) go out on the first run of the
        /// process; an exception before that line leaves it true for the next run.
        /// </summary>
        public static bool OnOpen = true;
        /// <summary>
        /// When true, ProcessaDados writes the wipe block from DeletaDados first, and register rows
        /// are written as bare INSERTs without the existence check; inactive rows then produce no
        /// line at all.
        /// </summary>
        public static bool RefazAtualizacao = false;
        /// <summary>
        /// Assigned only by the keyboard processor, while NumPassoAtual is not assigned in this
        /// class; the progress event gets its numbers passed directly instead.
        /// </summary>
        public static int NumTotalPassos = 0;
        public static int NumPassoAtual = 0;
        /// <summary>
        /// Folder that receives the per-PDV copies; while it is empty, geraArquivoPdvs returns at
        /// once and no terminal file is produced, though the script is still written and then
        /// deleted.
        /// </summary>
        public static string PastaServer = "";
        /// <summary>
        /// Bounds of the current run: before each run DtAnterior takes the previous DtAtual and
        /// DtAtual becomes the current time. Both are public and static and are not read anywhere
        /// in this class.
        /// </summary>
        public static DateTime DtAnterior;
        public static DateTime DtAtual;
        /// <summary>
        /// One assistant shared by all processors; each row starts with Clear and Table, then
        /// AddField calls, then BuildUpdate or BuildInsert, so the order of these calls matters
        /// within a row.
        /// </summary>
        private SqlAssistant Ast;

        /// <summary>
        /// Only stores the three collaborators; nothing is opened, queried or checked here, so a
        /// null argument surfaces later inside a processor's try block.
        /// </summary>
        public EnviaDadosPDV(DatabaseConnection db, dbUtils dbu, SqlAssistant SqlAst)
        {
            dbConn = db;
            dbUt = dbu;
            Ast = SqlAst;
        }

        //evendo chamado cada vez que uma mensagem de erro aparece
        public event mostraErroEventHandler mostraErro;

        //evendo chamado cada vez que uma mensagem de execução aparece
        public event mostraExcecaoEventHandler mostraExcecao;

        //evendo chamado cada vez que uma mensagem de informação aparece
        public event mostraInfoEventHandler mostraInfo;

        //evendo chamado cada vez que uma mensagem de informação sobre o processo aparecee
        public event mostraProcessoEventHandler mostraProcesso;

        //evendo chamado cada vez que finalizar um processo, almentando uma lista 
        public event mostraListaProcessoEventHandler mostraListaProcesso;

        /// <summary>
        /// Returns true only if every processor that ran returned true and no exception escaped
        /// here; the result of copying the script to the terminals does not affect it.
        /// </summary>
        public bool ProcessaDados()
        {
            try
            {
                // The wipe block is written and its writer closed before the data writer is
                // reopened in append mode, so on the terminal the deletes come ahead of the
                // inserts.
                if (RefazAtualizacao)
                {
                    DeletaDados();

                    // Both dates go six months back, and the next two lines turn that into a
                    // six-month window: DtAnterior becomes now minus six months and DtAtual
                    // becomes now.
                    DtAnterior = DateTime.Now.AddMonths(-6);
                    DtAtual = DateTime.Now.AddMonths(-6);
                }

                // Otherwise the window starts where the previous run ended: a run at 10:00 after
                // one at 9:00 gives DtAnterior 9:00 and DtAtual 10:00. On the first run of the
                // process DtAtual still holds default(DateTime), so DtAnterior becomes
                // DateTime.MinValue.
                DtAnterior = DtAtual;
                DtAtual = DateTime.Now;


                showInfo("Processando dados do Servidor para o PDV ...");
                showInfo("  -->>  -->>  -->>  ");
                // Opened in append mode, so lines DeletaDados just wrote stay at the top and the
                // table blocks follow them.
                OpenArqScript();

                // The non-short-circuit & makes every processor run even after one returns false,
                // so one failing table does not stop the others from being written; Ret is true
                // only when all of them succeed. With OnOpen false the last operand is just true
                // and the five configuration processors are skipped.
                var Ret = ProcessaCAD_BANCOS() &
                          ProcessaCAD_CLIENTES() &
                          ProcessaCAD_VENDEDORES() &
                          ProcessaCAD_TECLADOS() &
                          ProcessaCAD_OPERADORES() &
                          ProcessaCAD_TEF() &
                          ProcessaCAD_FORMAPGTO() &
                          ProcessaCAD_CONDPGTO() &
                          ProcessaCAD_ADMINISTRADORAS() &
                          ProcessaCAD_CONDFORMA() &
                          (OnOpen
                               ? ProcessaCFG_PDV() & ProcessaCFG_VDA() & ProcessaEMPRESA() &
                                 ProcessaPARAM_NFP_GERAL() & ProcessaPARAM_NFP_PDV()
                               : true);
                // The writer is closed first, so the copies hold the whole script.
                CloseArqScript();
                // Its return value is discarded: an empty PastaServer or no installed PDV yields
                // false there but leaves Ret unchanged.
                geraArquivoPdvs();

                // Reached only when nothing above threw, so after an escaped exception the
                // configuration tables are sent again on the next run.
                OnOpen = false;

                // Runs after the copies were made, so it only decides whether the local file is
                // kept; zero lines means no processor and no wipe block wrote anything.
                if (File.ReadAllLines(FilePath).Length == 0)
                {
                    File.Delete(FilePath);
                }

                return Ret;
            }
            catch (Exception ex)
            {
                // Only exceptions that no processor caught arrive here, such as a failure while
                // opening, closing, copying or reading the script, or inside DeletaDados.
                showErro("Erro ao Processar dados do servidor para o pdv");
                showExcecao(ex.ToString());
                return false;
            }
            finally
            {
                // Waiting for pending finalizers between two collections lets objects that were
                // only waiting on their finalizer be reclaimed in the second pass, before the
                // script file is deleted.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();

                // Runs on success and failure alike, so the local script is removed at the end of
                // each call whenever the current directory's script.sql is the file that was
                // written.
                DeletaScriptSql();
            }
        }

        /// <summary>
        /// Needs the script closed first; it reads the file from the startup folder and writes one
        /// renamed copy per installed terminal into PastaServer.
        /// </summary>
        private bool geraArquivoPdvs()
        {
            // An empty folder setting ends the method with false; the caller still goes on to
            // delete the local script.
            if (PastaServer == "") {
                return false;
            }

            // Only terminals flagged INSTALADO = 'S' in the server's PARAM_PDV get a file; a query
            // with no table or no rows also returns false.
            var dsPDV = dbConn.AsDataset(" SELECT PDV FROM PARAM_PDV WHERE INSTALADO = 'S' ");

            if (dsPDV.Tables.Count > 0 && dsPDV.Tables[0].Rows.Count > 0)
            {
                for (var i = 0; i < dsPDV.Tables[0].Rows.Count; i++)
                {
                    var pdv = ConvertValue.ToString("PDV", i, dsPDV);

                    // The name is SRV plus day, month, year, hour, minute and second as 14 digits,
                    // then the millisecond without padding, so 42 ms adds "42", not "042".
                    // DateTime.Now is read twice, so the millisecond can come from a slightly
                    // later instant than the seconds part.
                    var nomeArquivo = PastaServer + "\\SRV" + DateTime.Now.ToString("ddMMyyyyHHmmss") +
                                      DateTime.Now.Millisecond;

                    // Copying to a .tmp name and then renaming means the file shows up under its
                    // .pdv name only once its content is complete. The source path is built here
                    // from the startup folder and not taken from FilePath.
                    File.Copy(Application.StartupPath + "\\script.sql", nomeArquivo + ".tmp");
                    // The final extension carries the PDV code, so terminal 3 gets a name ending
                    // in ".pdv3".
                    File.Move(nomeArquivo + ".tmp", nomeArquivo + ".pdv" + pdv);
                    showListaProcesso("[ PDV" + pdv + "] [ PROCESSADO ] " + nomeArquivo);
                }

                return true;
            }

            return false;
        }

        //executado por ProcessaDados
        //para processar o cadastro de bancos

        private bool ProcessaCAD_BANCOS()
        {
            // Writes the same IF, UPDATE or DELETE, ELSE, INSERT, END pattern that
            // GravaScriptTabela produces, but builds the SQL text by hand instead of through the
            // assistant.
            try
            {
                string CODBANCO;
                string NOME;

                showInfo("Processando o cadastro de bancos ... ");
                showInfo("--");

                var dsBancos = new DataSet();
                // A missing result table or column throws inside this try, which sends the error
                // and exception text and makes this processor return false without stopping the
                // others.
                dsBancos = dbConn.AsDataset(SQL.CDBANCOS(), "SQL");

                for (var y = 0; y < dsBancos.Tables[0].Rows.Count; y++)
                {
                    showProcesso(y, dsBancos.Tables[0].Rows.Count);
                    // The code passes through int and back to string, so it appears unquoted in
                    // the UPDATE and INSERT below but wrapped in quotes inside RegExisteInPdv and
                    // DelRegInPdv.
                    CODBANCO = ConvertValue.ToInt("CODBANCO", y, dsBancos).ToString();
                    NOME = ConvertValue.ToString("NOME", y, dsBancos);

                    // Cut to 40 characters before quoting, so the added quotes do not count toward
                    // the limit: a 45-character name keeps its first 40 characters.
                    if (NOME.Length > 40)
                    {
                        NOME = NOME.Substring(0, 40);
                    }

                    // The concatenated statements below insert NOME as it is, so the quotes must
                    // already come from QuotedStr.
                    NOME = dbUt.QuotedStr(NOME);

                    // In normal mode an existing bank is deleted when inactive or renamed when
                    // active, and the ELSE branch below holds the INSERT used when the terminal
                    // lacks the row.
                    if (!RefazAtualizacao)
                    {
                        GravaScriptIF(RegExisteInPdv("CAD_BANCOS", "CODBANCO", CODBANCO));

                        if (ConvertValue.ToBool("INATIVO", y, dsBancos))
                        {
                            GravaScript(DelRegInPdv("CAD_BANCOS", "CODBANCO", CODBANCO));
                        }
                        else
                        {
                            GravaScript(" UPDATE CAD_BANCOS SET  NOME = " + NOME + " WHERE CODBANCO = " + CODBANCO + ";");
                        }

                        GravaScriptELSE();
                    }

                    // Inactive banks get no INSERT, so in rebuild mode they are left out entirely
                    // and in normal mode the ELSE branch stays empty.
                    if (!ConvertValue.ToBool("INATIVO", y, dsBancos))
                    {
                        GravaScript(" INSERT INTO CAD_BANCOS (CODBANCO,NOME) VALUES (" + CODBANCO + "," + NOME + ");");
                    }

                    // END is written only when an IF was opened above, keeping every IF matched in
                    // normal mode and no stray END in rebuild mode.
                    if (!RefazAtualizacao)
                    {
                        GravaScriptEND();
                    }

                }

                dsBancos.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar o cadastro de bancos");
                showExcecao(ex.ToString());
                return false;
            }
        }

        //executado por ProcessaDados
        //para processar o cadastro de clientes

        private bool ProcessaCAD_CLIENTES()
        {
            // Each client row becomes one GravaScriptTabela block keyed by CODCLIENTE, with
            // INATIVO choosing between delete and update-or-insert.
            try
            {
                showInfo("Processando o cadastro de clientes ... ");
                showInfo("--");

                var dsCLIENTES = new DataSet();
                dsCLIENTES = dbConn.AsDataset(SQL.CDCLIENTES(), "CLIENTES");

                for (var i = 0; i < dsCLIENTES.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsCLIENTES.Tables[0].Rows.Count);

                    // Clearing first drops the previous row's fields, since the same assistant is
                    // reused for every row and every table.
                    Ast.Clear();
                    Ast.Table = "CAD_CLIENTES";
                    Ast.AddField("CODCLIENTE", ConvertValue.ToInt("CODCLIENTE", i, dsCLIENTES));
                    Ast.AddField("RAZAOSOCIAL", ConvertValue.ToString("RAZAOSOCIAL", i, dsCLIENTES));
                    Ast.AddField("CNPJ", ConvertValue.ToString("CNPJ", i, dsCLIENTES));
                    Ast.AddField("IE", ConvertValue.ToString("IE", i, dsCLIENTES));
                    Ast.AddField("CPF", ConvertValue.ToString("CPF", i, dsCLIENTES));
                    Ast.AddField("RG", ConvertValue.ToString("RG", i, dsCLIENTES));
                    Ast.AddField("ENDERECO", ConvertValue.ToString("ENDERECO", i, dsCLIENTES));
                    Ast.AddField("BAIRRO", ConvertValue.ToString("BAIRRO", i, dsCLIENTES));
                    Ast.AddField("CIDADE", ConvertValue.ToString("CIDADE", i, dsCLIENTES));
                    Ast.AddField("UF", ConvertValue.ToString("UF", i, dsCLIENTES));
                    Ast.AddField("CEP", ConvertValue.ToString("CEP", i, dsCLIENTES));
                    Ast.AddField("SALDO", ConvertValue.ToDecimal("SALDO", i, dsCLIENTES));
                    Ast.AddField("SALDO_CONTA_ASSINADA", ConvertValue.ToDecimal("SALDO_CONTA_ASSINADA", i, dsCLIENTES));
                    Ast.AddField("DIAVENCFATCARD", ConvertValue.ToInt("DIAVENCFATCARD", i, dsCLIENTES));
                    Ast.AddField("NRCARTAO", ConvertValue.ToString("NRCARTAO", i, dsCLIENTES));
                    Ast.AddField("BLOQCARTAO", ConvertValue.ToString("BLOQCARTAO", i, dsCLIENTES));
                    Ast.AddField("DATAVALCARD", ConvertValue.ToString("DATAVALCARD", i, dsCLIENTES));
                    Ast.AddField("BLOQCLIENTE", ConvertValue.ToString("BLOQCLIENTE", i, dsCLIENTES));
                    Ast.AddField("PERDESC", ConvertValue.ToDecimal("PERDESC", i, dsCLIENTES));
                    Ast.AddField("SENHA", ConvertValue.ToString("SENHA", i, dsCLIENTES));
                    // For client 7 in normal mode this writes an IF selecting CODCLIENTE = '7',
                    // the UPDATE ending in WHERE CODCLIENTE = 7 (or a DELETE if inactive), ELSE,
                    // the INSERT (omitted if inactive) and END.
                    GravaScriptTabela(Ast, "CODCLIENTE", ConvertValue.ToInt("CODCLIENTE", i, dsCLIENTES),
                                      ConvertValue.ToBool("INATIVO", i, dsCLIENTES));
                }

                dsCLIENTES.Dispose();
                return true;

            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar o cadastro de clientes");
                showExcecao(ex.ToString());
                return false;
            }
        }

        private bool ProcessaCAD_VENDEDORES()
        {
            // Same per-row pattern as the client processor, keyed by CODVENDEDOR; a failure here
            // returns false but the other processors still run.
            try
            {
                showInfo("Processando o cadastro de vendedores ... ");
                showInfo("--");

                var dsVENDEDORES = new DataSet();
                dsVENDEDORES = dbConn.AsDataset(SQL.CDVENDEDORES(), "SQL");

                for (var i = 0; i < dsVENDEDORES.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsVENDEDORES.Tables[0].Rows.Count);

                    Ast.Clear();
                    Ast.Table = "CAD_VENDEDORES";
                    Ast.AddField("CODVENDEDOR", ConvertValue.ToInt("CODVENDEDOR", i, dsVENDEDORES));
                    Ast.AddField("NOME", ConvertValue.ToString("NOME", i, dsVENDEDORES));
                    Ast.AddField("COMISSAO", ConvertValue.ToDecimal("COMISSAO", i, dsVENDEDORES));
                    Ast.AddField("CODFORNECEDOR", ConvertValue.ToInt("CODFORNECEDOR", i, dsVENDEDORES));
                    Ast.AddField("DIA_PGTO", ConvertValue.ToInt("DIA_PGTO", i, dsVENDEDORES));
                    // INATIVO on the server decides whether the terminal row is deleted or kept up
                    // to date.
                    GravaScriptTabela(Ast, "CODVENDEDOR", ConvertValue.ToInt("CODVENDEDOR", i, dsVENDEDORES),
                                      ConvertValue.ToBool("INATIVO", i, dsVENDEDORES));
                }

                dsVENDEDORES.Dispose();
                return true;

            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar o cadastro de vendedores ");
                showExcecao(ex.ToString());
                return false;
            }
        }

        //executado por ProcessaDados
        //para processar o cadastro de teclado

        private bool ProcessaCAD_TECLADOS()
        {
            // Sends every keyboard layout field by field, keyed by IDTECLADO.
            try
            {
                showInfo("Processando o cadastro de teclados ... ");
                showInfo("--");

                var dsCDTECLADO = new DataSet();
                dsCDTECLADO = dbConn.AsDataset(SQL.CDTECLADO(), "SQL");

                // Stored in the shared static NumTotalPassos, which no other processor updates.
                NumTotalPassos = dsCDTECLADO.Tables[0].Rows.Count;

                for (var i = 0; i < dsCDTECLADO.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsCDTECLADO.Tables[0].Rows.Count);

                    Ast.Clear();
                    Ast.Table = "CAD_TECLADOS";
                    Ast.AddField("IDTECLADO", ConvertValue.ToInt("IDTECLADO", i, dsCDTECLADO));
                    Ast.AddField("NOME", ConvertValue.ToString("NOME", i, dsCDTECLADO));
                    Ast.AddField("CANCELACUPOM", ConvertValue.ToInt("CANCELACUPOM", i, dsCDTECLADO));
                    Ast.AddField("CANCELAESPECIAL", ConvertValue.ToInt("CANCELAESPECIAL", i, dsCDTECLADO));
                    Ast.AddField("EXCLUIITEM", ConvertValue.ToInt("EXCLUIITEM", i, dsCDTECLADO));
                    Ast.AddField("AD_PROD", ConvertValue.ToInt("AD_PROD", i, dsCDTECLADO));
                    Ast.AddField("AD_CLI", ConvertValue.ToInt("AD_CLI", i, dsCDTECLADO));
                    Ast.AddField("AD_OBS", ConvertValue.ToInt("AD_OBS", i, dsCDTECLADO));
                    Ast.AddField("AD_PEDIDO", ConvertValue.ToInt("AD_PEDIDO", i, dsCDTECLADO));
                    Ast.AddField("AD_COMANDA", ConvertValue.ToInt("AD_COMANDA", i, dsCDTECLADO));
                    Ast.AddField("GERENCIA", ConvertValue.ToInt("GERENCIA", i, dsCDTECLADO));
                    Ast.AddField("CONSPRECO", ConvertValue.ToInt("CONSPRECO", i, dsCDTECLADO));
                    Ast.AddField("GAVETA", ConvertValue.ToInt("GAVETA", i, dsCDTECLADO));
                    Ast.AddField("SAIRPDV", ConvertValue.ToInt("SAIRPDV", i, dsCDTECLADO));
                    Ast.AddField("VENDEDOR", ConvertValue.ToInt("VENDEDOR", i, dsCDTECLADO));
                    Ast.AddField("ALTERPDV", ConvertValue.ToInt("ALTERPDV", i, dsCDTECLADO));
                    Ast.AddField("DESCONTO", ConvertValue.ToInt("DESCONTO", i, dsCDTECLADO));
                    Ast.AddField("DINHEIRO", ConvertValue.ToInt("DINHEIRO", i, dsCDTECLADO));
                    Ast.AddField("CHEQUE", ConvertValue.ToInt("CHEQUE", i, dsCDTECLADO));
                    Ast.AddField("TICKET", ConvertValue.ToInt("TICKET", i, dsCDTECLADO));
                    Ast.AddField("CARTAO", ConvertValue.ToInt("CARTAO", i, dsCDTECLADO));
                    Ast.AddField("OUTROS", ConvertValue.ToInt("OUTROS", i, dsCDTECLADO));
                    Ast.AddField("ZERO", ConvertValue.ToInt("ZERO", i, dsCDTECLADO));
                    Ast.AddField("UM", ConvertValue.ToInt("UM", i, dsCDTECLADO));
                    Ast.AddField("DOIS", ConvertValue.ToInt("DOIS", i, dsCDTECLADO));
                    Ast.AddField("TRES", ConvertValue.ToInt("TRES", i, dsCDTECLADO));
                    Ast.AddField("QUATRO", ConvertValue.ToInt("QUATRO", i, dsCDTECLADO));
                    Ast.AddField("CINCO", ConvertValue.ToInt("CINCO", i, dsCDTECLADO));
                    Ast.AddField("SEIS", ConvertValue.ToInt("SEIS", i, dsCDTECLADO));
                    Ast.AddField("SETE", ConvertValue.ToInt("SETE", i, dsCDTECLADO));
                    Ast.AddField("OITO", ConvertValue.ToInt("OITO", i, dsCDTECLADO));
                    Ast.AddField("NOVE", ConvertValue.ToInt("NOVE", i, dsCDTECLADO));
                    Ast.AddField("BACKSPACE", ConvertValue.ToInt("BACKSPACE", i, dsCDTECLADO));
                    Ast.AddField("ESC", ConvertValue.ToInt("ESC", i, dsCDTECLADO));
                    Ast.AddField("ENTER", ConvertValue.ToInt("ENTER", i, dsCDTECLADO));
                    Ast.AddField("VEZES", ConvertValue.ToInt("VEZES", i, dsCDTECLADO));
                    Ast.AddField("ALT", ConvertValue.ToInt("ALT", i, dsCDTECLADO));
                    Ast.AddField("CTRL", ConvertValue.ToInt("CTRL", i, dsCDTECLADO));
                    Ast.AddField("SETABAIXO", ConvertValue.ToInt("SETABAIXO", i, dsCDTECLADO));
                    Ast.AddField("SETACIMA", ConvertValue.ToInt("SETACIMA", i, dsCDTECLADO));
                    Ast.AddField("VIRGULA", ConvertValue.ToInt("VIRGULA", i, dsCDTECLADO));
                    Ast.AddField("MONTAITEM", ConvertValue.ToInt("MONTAITEM", i, dsCDTECLADO));
                    // The server column ADDOBSPROD is written to the terminal column AD_OBSPROD,
                    // the one pair in this list whose names differ.
                    Ast.AddField("AD_OBSPROD", ConvertValue.ToInt("ADDOBSPROD", i, dsCDTECLADO));
                    Ast.AddField("BAIXA_TITULOS", ConvertValue.ToInt("BAIXA_TITULOS", i, dsCDTECLADO));
                    Ast.AddField("INFO_CONSUMIDOR", ConvertValue.ToInt("INFO_CONSUMIDOR", i, dsCDTECLADO));
                    Ast.AddField("COMBUSTIVEL", ConvertValue.ToInt("COMBUSTIVEL", i, dsCDTECLADO));
                    Ast.AddField("LIBERA_BOMBA", ConvertValue.ToInt("LIBERA_BOMBA", i, dsCDTECLADO));
                    Ast.AddField("OUTROS_SERVICOS", ConvertValue.ToInt("OUTROS_SERVICOS", i, dsCDTECLADO));
                    Ast.AddField("DOISPONTOS", ConvertValue.ToInt("DOISPONTOS", i, dsCDTECLADO));
                    Ast.AddField("AUTENTICARDOCUMENTO", ConvertValue.ToInt("AUTENTICARDOCUMENTO", i, dsCDTECLADO));
                    // INATIVO decides deletion, as in the other register tables.
                    GravaScriptTabela(Ast, "IDTECLADO", ConvertValue.ToInt("IDTECLADO", i, dsCDTECLADO),
                                      ConvertValue.ToBool("INATIVO", i, dsCDTECLADO));
                }

                dsCDTECLADO.Dispose();
                return true;

            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar o cadastro de teclados");
                showExcecao(ex.ToString());
                return false;
            }
        }

        //executado por ProcessaDados
        //para processar o cadastro de operadores

        private bool ProcessaCAD_OPERADORES()
        {
            // Operator permissions are read as booleans and handed to the assistant, keyed by
            // CODOPERADOR.
            try
            {
                showInfo("Processando o cadastro de operadores ... ");
                showInfo("--");

                var dsCDOPERADORES = new DataSet();
                dsCDOPERADORES = dbConn.AsDataset(SQL.CDOPERADORES(), "SQL");

                for (var i = 0; i < dsCDOPERADORES.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsCDOPERADORES.Tables[0].Rows.Count);

                    Ast.Clear();
                    Ast.Table = "CAD_OPERADORES";
                    Ast.AddField("CODOPERADOR", ConvertValue.ToInt("CODOPERADOR", i, dsCDOPERADORES));
                    Ast.AddField("NOME", ConvertValue.ToString("NOME", i, dsCDOPERADORES));
                    Ast.AddField("SENHA", ConvertValue.ToString("SENHA", i, dsCDOPERADORES));
                    // From here on each value is a yes/no permission read with
                    // ConvertValue.ToBool.
                    Ast.AddField("SAIR_PDV", ConvertValue.ToBool("SAIR_PDV", i, dsCDOPERADORES));
                    Ast.AddField("FECHAR_PDV", ConvertValue.ToBool("FECHAR_PDV", i, dsCDOPERADORES));
                    Ast.AddField("CANCELAR_ITEM", ConvertValue.ToBool("CANCELAR_ITEM", i, dsCDOPERADORES));
                    Ast.AddField("CANCELAR_ESPECIAL", ConvertValue.ToBool("CANCELAR_ESPECIAL", i, dsCDOPERADORES));
                    Ast.AddField("CANCELAR_CUPOM", ConvertValue.ToBool("CANCELAR_CUPOM", i, dsCDOPERADORES));
                    Ast.AddField("CANCELAR_COMANDA", ConvertValue.ToBool("CANCELAR_COMANDA", i, dsCDOPERADORES));
                    Ast.AddField("TRANSFERIR_COMANDA", ConvertValue.ToBool("TRANSFERIR_COMANDA", i, dsCDOPERADORES));
                    Ast.AddField("ABRIR_GAVETA", ConvertValue.ToBool("ABRIR_GAVETA", i, dsCDOPERADORES));
                    Ast.AddField("LIBERAR_DESCONTO", ConvertValue.ToBool("LIBERAR_DESCONTO", i, dsCDOPERADORES));
                    Ast.AddField("LIBERAR_CLIENTE", ConvertValue.ToBool("LIBERAR_CLIENTE", i, dsCDOPERADORES));
                    Ast.AddField("ACESSAR_GERENCIA", ConvertValue.ToBool("ACESSAR_GERENCIA", i, dsCDOPERADORES));
                    Ast.AddField("ALTER_PDV", ConvertValue.ToBool("ALTER_PDV", i, dsCDOPERADORES));
                    Ast.AddField("OUTROS_SERVICOS", ConvertValue.ToBool("OUTROS_SERVICOS", i, dsCDOPERADORES));
                    Ast.AddField("CANCELAR_ITEM_COMANDA", ConvertValue.ToBool("CANCELAR_ITEM_COMANDA", i, dsCDOPERADORES));
                    Ast.AddField("BLOQUEAR_COMANDA", ConvertValue.ToBool("BLOQUEAR_COMANDA", i, dsCDOPERADORES));
                    GravaScriptTabela(Ast, "CODOPERADOR", ConvertValue.ToInt("CODOPERADOR", i, dsCDOPERADORES),
                                      ConvertValue.ToBool("INATIVO", i, dsCDOPERADORES));
                }

                dsCDOPERADORES.Dispose();
                return true;

            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar o cadastro de operadores");
                showExcecao(ex.ToString());
                return false;
            }
        }

        //executado por ProcessaDados
        //para processar o cadastro de TEF

        private bool ProcessaCAD_TEF()
        {
            // TEF entries use INSTALADO rather than INATIVO to decide whether the terminal keeps
            // them.
            try
            {
                showInfo("Processando o cadastro de tef ... ");
                showInfo("--");

                var dstef = new DataSet();
                dstef = dbConn.AsDataset(SQL.CDTEF(), "TEF");

                for (var i = 0; i < dstef.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dstef.Tables[0].Rows.Count);

                    Ast.Clear();
                    Ast.Table = "CAD_TEF";
                    Ast.AddField("IDTEF", ConvertValue.ToInt("IDTEF", i, dstef));
                    Ast.AddField("DESCRICAO", ConvertValue.ToString("DESCRICAO", i, dstef));
                    Ast.AddField("REDE", ConvertValue.ToInt("REDE", i, dstef));
                    Ast.AddField("PATHATV", ConvertValue.ToString("PATHATV", i, dstef));
                    Ast.AddField("PATHREQ", ConvertValue.ToString("PATHREQ", i, dstef));
                    Ast.AddField("PATHRSP", ConvertValue.ToString("PATHRSP", i, dstef));
                    Ast.AddField("PATHSTS", ConvertValue.ToString("PATHSTS", i, dstef));
                    // The flag is negated, so a TEF entry not installed on the server counts as
                    // inactive and is deleted on the terminal or, in rebuild mode, not inserted.
                    GravaScriptTabela(Ast, "IDTEF", ConvertValue.ToInt("IDTEF", i, dstef),
                                      !ConvertValue.ToBool("INSTALADO", i, dstef));
                }

                dstef.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar o cadastro de TEF");
                showExcecao(ex.ToString());
                return false;
            }
        }

        //executado por ProcessaDados
        //para processar o cadastro das formas de pagamentos

        private bool ProcessaCAD_FORMAPGTO()
        {
            // Payment methods go to the terminal keyed by CODFORMAPGTO.
            try
            {
                showInfo("Processando o cadastro de formas de pagamentos ... ");
                showInfo("--");

                var dsCDFORMAPAGAMENTO = new DataSet();
                dsCDFORMAPAGAMENTO = dbConn.AsDataset(SQL.CDFORMAPGTO(), "SQL");

                for (var i = 0; i < dsCDFORMAPAGAMENTO.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsCDFORMAPAGAMENTO.Tables[0].Rows.Count);

                    Ast.Clear();
                    Ast.Table = "CAD_FORMAPGTO";
                    Ast.AddField("CODFORMAPGTO", ConvertValue.ToInt("CODFORMAPGTO", i, dsCDFORMAPAGAMENTO));
                    Ast.AddField("DESCRICAO", ConvertValue.ToString("DESCRICAO", i, dsCDFORMAPAGAMENTO));
                    Ast.AddField("IMPRIME_COMPROVANTE", ConvertValue.ToBool("IMPRIME_COMPROVANTE", i, dsCDFORMAPAGAMENTO));
                    Ast.AddField("PEDE_CLI", ConvertValue.ToBool("PEDE_CLI", i, dsCDFORMAPAGAMENTO));
                    Ast.AddField("VER_SALDO_CLI", ConvertValue.ToBool("VER_SALDO_CLI", i, dsCDFORMAPAGAMENTO));
                    Ast.AddField("VLRTAXA", ConvertValue.ToDecimal("VLRTAXA", i, dsCDFORMAPAGAMENTO));
                    Ast.AddField("PERMITE_TROCO", ConvertValue.ToBool("PERMITE_TROCO", i, dsCDFORMAPAGAMENTO));
                    Ast.AddField("INDEX_ECF", ConvertValue.ToInt("INDEX_ECF", i, dsCDFORMAPAGAMENTO));
                    Ast.AddField("PEDE_SENHACLI", ConvertValue.ToBool("PEDE_SENHACLI", i, dsCDFORMAPAGAMENTO));
                    Ast.AddField("IMPRIME_ITENS_COMPROVANTE",
                                 ConvertValue.ToBool("IMPRIME_ITENS_COMPROVANTE", i, dsCDFORMAPAGAMENTO));
                    Ast.AddField("USA_SANGRIA", ConvertValue.ToBool("USA_SANGRIA", i, dsCDFORMAPAGAMENTO));
                    Ast.AddField("USA_SUPRIMENTO", ConvertValue.ToBool("USA_SUPRIMENTO", i, dsCDFORMAPAGAMENTO));
                    // A method is removed from the terminal when it is inactive or when
                    // PERMITENOPDV is false; for example an active method with PERMITENOPDV false
                    // still gets the DELETE branch.
                    GravaScriptTabela(Ast, "CODFORMAPGTO", ConvertValue.ToInt("CODFORMAPGTO", i, dsCDFORMAPAGAMENTO),
                                      ConvertValue.ToBool("INATIVO", i, dsCDFORMAPAGAMENTO) ||
                                      !ConvertValue.ToBool("PERMITENOPDV", i, dsCDFORMAPAGAMENTO));
                }

                dsCDFORMAPAGAMENTO.Dispose();
                return true;

            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar o cadastro de formas de pagamentos");
                showExcecao(ex.ToString());
                return false;
            }
        }

        //executado por ProcessaDados
        //para processar o cadastro das condições de pagamentos

        private bool ProcessaCAD_CONDPGTO()
        {
            // Payment terms go to the terminal keyed by CODCONDPGTO, including all twelve due-day
            // fields.
            try
            {
                showInfo("Processando o cadastro de condições de pagamentos ... ");
                showInfo("--");

                var dsCDCONDPAGAMENTO = new DataSet();
                dsCDCONDPAGAMENTO = dbConn.AsDataset(SQL.CDCONDPGTO(), "SQL");

                for (var i = 0; i < dsCDCONDPAGAMENTO.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsCDCONDPAGAMENTO.Tables[0].Rows.Count);


                    Ast.Clear();
                    Ast.Table = "CAD_CONDPGTO";
                    Ast.AddField("CODCONDPGTO", ConvertValue.ToInt("CODCONDPGTO", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("DESCRICAO", ConvertValue.ToString("DESCRICAO", i, dsCDCONDPAGAMENTO));
                    // QTDEPARC travels together with the twelve VENC fields below, which are
                    // always sent whatever the instalment count.
                    Ast.AddField("QTDEPARC", ConvertValue.ToInt("QTDEPARC", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("PERACRESC", ConvertValue.ToDecimal("PERACRESC", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("PERDESC", ConvertValue.ToDecimal("PERDESC", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("VENC1", ConvertValue.ToInt("VENC1", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("VENC2", ConvertValue.ToInt("VENC2", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("VENC3", ConvertValue.ToInt("VENC3", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("VENC4", ConvertValue.ToInt("VENC4", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("VENC5", ConvertValue.ToInt("VENC5", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("VENC6", ConvertValue.ToInt("VENC6", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("VENC7", ConvertValue.ToInt("VENC7", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("VENC8", ConvertValue.ToInt("VENC8", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("VENC9", ConvertValue.ToInt("VENC9", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("VENC10", ConvertValue.ToInt("VENC10", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("VENC11", ConvertValue.ToInt("VENC11", i, dsCDCONDPAGAMENTO));
                    Ast.AddField("VENC12", ConvertValue.ToInt("VENC12", i, dsCDCONDPAGAMENTO));
                    GravaScriptTabela(Ast, "CODCONDPGTO", ConvertValue.ToInt("CODCONDPGTO", i, dsCDCONDPAGAMENTO),
                                      ConvertValue.ToBool("INATIVO", i, dsCDCONDPAGAMENTO));
                }

                dsCDCONDPAGAMENTO.Dispose();
                return true;

            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar o cadastro de condições de pagamentos");
                showExcecao(ex.ToString());
                return false;
            }
        }

        //executado por ProcessaDados
        //para processar o cadastro das administradoras

        private bool ProcessaCAD_ADMINISTRADORAS()
        {
            // Card administrators go to the terminal keyed by CODADMINISTRADORA, with INATIVO
            // deciding deletion.
            try
            {
                showInfo("Processando o cadastro de administradoras ... ");
                showInfo("--");

                var dsCDADMINISTRADORAS = new DataSet();
                dsCDADMINISTRADORAS = dbConn.AsDataset(SQL.CDADMINISTRADORAS(), "SQL");

                for (var i = 0; i < dsCDADMINISTRADORAS.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsCDADMINISTRADORAS.Tables[0].Rows.Count);

                    Ast.Clear();
                    Ast.Table = "CAD_ADMINISTRADORAS";
                    Ast.AddField("CODADMINISTRADORA", ConvertValue.ToInt("CODADMINISTRADORA", i, dsCDADMINISTRADORAS));
                    Ast.AddField("CODFORMAPGTO", ConvertValue.ToInt("CODFORMAPGTO", i, dsCDADMINISTRADORAS));
                    Ast.AddField("NOME", ConvertValue.ToString("NOME", i, dsCDADMINISTRADORAS));
                    Ast.AddField("PRC_TAXAADM", ConvertValue.ToDecimal("PRC_TAXAADM", i, dsCDADMINISTRADORAS));
                    Ast.AddField("PEGAVENC_CLI", ConvertValue.ToString("PEGAVENC_CLI", i, dsCDADMINISTRADORAS));
                    Ast.AddField("FORAQTDEDIAS", ConvertValue.ToInt("FORAQTDEDIAS", i, dsCDADMINISTRADORAS));
                    Ast.AddField("DIASREEMBOLSO", ConvertValue.ToInt("DIASREEMBOLSO", i, dsCDADMINISTRADORAS));
                    Ast.AddField("LANC_BX_PAGAR", ConvertValue.ToString("LANC_BX_PAGAR", i, dsCDADMINISTRADORAS));
                    Ast.AddField("LANC_BX_RECEBER", ConvertValue.ToString("LANC_BX_RECEBER", i, dsCDADMINISTRADORAS));
                    Ast.AddField("IDTEF", ConvertValue.ToInt("IDTEF", i, dsCDADMINISTRADORAS));
                    Ast.AddField("CODFORNECEDOR", ConvertValue.ToInt("CODFORNECEDOR", i, dsCDADMINISTRADORAS));
                    Ast.AddField("CHECA_DADOS_CLI", ConvertValue.ToString("CHECA_DADOS_CLI", i, dsCDADMINISTRADORAS));
                    Ast.AddField("IMP_CONTRA_VALE", ConvertValue.ToString("IMP_CONTRA_VALE", i, dsCDADMINISTRADORAS));
                    // The key is read again here because GravaScriptTabela takes it separately
                    // from the fields already added.
                    GravaScriptTabela(Ast, "CODADMINISTRADORA",
                                      ConvertValue.ToInt("CODADMINISTRADORA", i, dsCDADMINISTRADORAS),
                                      ConvertValue.ToBool("INATIVO", i, dsCDADMINISTRADORAS));
                }

                dsCDADMINISTRADORAS.Dispose();
                return true;

            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar o cadastro de administradoras");
                showExcecao(ex.ToString());
                return false;
            }
        }


        //executado por ProcessaDados
        //para processar o cadastro das condições da forma de pagamento
        private bool ProcessaCAD_CONDFORMA()
        {
            // Links between payment methods and terms use a two-column key, so this processor
            // writes its IF/ELSE/END block directly instead of using GravaScriptTabela.
            try
            {
                showInfo("Processando o cadastro de condições da forma de pagamento ... ");
                showInfo("--");

                var dsCDCONDFORMA = new DataSet();
                dsCDCONDFORMA = dbConn.AsDataset(SQL.CDCONDFORMA(), "SQL");

                for (var i = 0; i < dsCDCONDFORMA.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsCDCONDFORMA.Tables[0].Rows.Count);

                    Ast.Clear();
                    Ast.Table = "CAD_CONDFORMA";
                    Ast.AddField("CODFORMAPGTO", ConvertValue.ToInt("CODFORMAPGTO", i, dsCDCONDFORMA));
                    Ast.AddField("CODCONDPGTO", ConvertValue.ToInt("CODCONDPGTO", i, dsCDCONDFORMA));
                    Ast.AddField("MAX_DIAS_VENC", ConvertValue.ToInt("MAX_DIAS_VENC", i, dsCDCONDFORMA));
                    Ast.AddField("DESC_COMISSAO", ConvertValue.ToDecimal("DESC_COMISSAO", i, dsCDCONDFORMA));
                    Ast.AddField("PERACRESC", ConvertValue.ToDecimal("PERACRESC", i, dsCDCONDFORMA));
                    // The same WHERE text serves both the existence check and the UPDATE, matching
                    // a row only when both codes agree.
                    var where = " WHERE CODFORMAPGTO = " + ConvertValue.ToInt("CODFORMAPGTO", i, dsCDCONDFORMA) +
                                " AND CODCONDPGTO = " + ConvertValue.ToInt("CODCONDPGTO", i, dsCDCONDFORMA);

                    // This block is written in every mode, including rebuild mode, and rows have
                    // no inactive handling, so each server row ends up updated or inserted.
                    GravaScriptIF("SELECT COUNT(*) FROM CAD_CONDFORMA " + where);
                    GravaScript(Ast.BuildUpdate() + where);
                    GravaScriptELSE();
                    // The INSERT carries all five fields, including both key columns added at the
                    // top of the row.
                    GravaScript(Ast.BuildInsert());
                    GravaScriptEND();
                }

                dsCDCONDFORMA.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar o cadastro de condições de formas de pagamentos ");
                showExcecao(ex.ToString());
                return false;
            }
        }

        //executado por ProcessaDados
        //para processar as configurações do pdv

        private bool ProcessaCFG_PDV()
        {
            // Runs only while OnOpen is true; one CFG_PDV row per terminal, upserted by PDV
            // number.
            try
            {
                showInfo("Processando os parâmetros do PDV ... ");
                showInfo("--");

                // This query is called without the second argument the register processors pass.
                var dsParamPDV = dbConn.AsDataset(SQL.PARAM_PDV());

                for (var i = 0; i < dsParamPDV.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsParamPDV.Tables[0].Rows.Count);

                    Ast.Clear();
                    Ast.Table = "CFG_PDV";

                    var PDV=ConvertValue.ToInt("PDV", i, dsParamPDV);

                    Ast.AddField("PDV", PDV);
                    Ast.AddField("PDVNF", ConvertValue.ToInt("PDVNF", i, dsParamPDV));
                    // The server code "1" becomes "F" and any other value, including empty,
                    // becomes "N".
                    Ast.AddField("TIPOVDA",
                                 ConvertValue.ToString("TIPOVDA", i, dsParamPDV) == "1" ? ("F") : ("N"));
                    Ast.AddField("TEMPO_ESPERA", ConvertValue.ToInt("TEMPO_ESPERA", i, dsParamPDV));
                    Ast.AddField("LETREIRO_ESPERA", ConvertValue.ToString("LETREIRO_ESPERA", i, dsParamPDV));
                    Ast.AddField("DIRETORIO_IMAGEM", ConvertValue.ToString("DIRETORIO_IMAGEM", i, dsParamPDV));
                    Ast.AddField("IDTECLADO", ConvertValue.ToInt("IDTECLADO", i, dsParamPDV));
                    Ast.AddField("DISPLAYTECLADO", ConvertValue.ToBool("DISPLAYTECLADO", i, dsParamPDV));
                    Ast.AddField("ECOA_BARRA", ConvertValue.ToString("ECOA_BARRA", i, dsParamPDV));
                    Ast.AddField("INSTAL_IMPRESSAO", ConvertValue.ToBool("INSTAL_IMPRESSAO", i, dsParamPDV));
                    Ast.AddField("INSTAL_IMPRESSAONF", ConvertValue.ToBool("INSTAL_IMPRESSAONF", i, dsParamPDV));
                    Ast.AddField("INSTAL_GAVETA", ConvertValue.ToBool("INSTAL_GAVETA", i, dsParamPDV));
                    Ast.AddField("INSTAL_LEITOR", ConvertValue.ToBool("INSTAL_LEITOR", i, dsParamPDV));
                    Ast.AddField("INSTAL_TEF", ConvertValue.ToBool("INSTAL_TEF", i, dsParamPDV));
                    Ast.AddField("INSTAL_BALANCA", ConvertValue.ToBool("INSTAL_BALANCA", i, dsParamPDV));
                    Ast.AddField("PORTA_IMPRESSAO", ConvertValue.ToString("PORTA_IMPRESSAO", i, dsParamPDV));
                    Ast.AddField("PORTA_IMPRESSAONF", ConvertValue.ToString("PORTA_IMPRESSAONF", i, dsParamPDV));
                    Ast.AddField("PORTA_LEITOR", ConvertValue.ToString("PORTA_LEITOR", i, dsParamPDV));
                    Ast.AddField("PORTA_BALANCA", ConvertValue.ToString("PORTA_BALANCA", i, dsParamPDV));
                    Ast.AddField("TRUNCAR_VALOR", ConvertValue.ToBool("TRUNCAR_VALOR", i, dsParamPDV));
                    Ast.AddField("HAB_COMANDA", ConvertValue.ToBool("HAB_COMANDA", i, dsParamPDV));
                    Ast.AddField("HAB_IMP_REMOTA", ConvertValue.ToBool("HAB_IMP_REMOTA", i, dsParamPDV));
                    Ast.AddField("HAB_CMD_REMOTA", ConvertValue.ToBool("HAB_CMD_REMOTA", i, dsParamPDV));
                    Ast.AddField("CMD_GERAR", ConvertValue.ToBool("CMD_GERAR", i, dsParamPDV));
                    Ast.AddField("CMD_GERAR_AUX", ConvertValue.ToBool("CMD_GERAR_AUX", i, dsParamPDV));
                    Ast.AddField("CMD_TRANSFERIR", ConvertValue.ToBool("CMD_TRANSFERIR", i, dsParamPDV));
                    Ast.AddField("CMD_CANCELAR", ConvertValue.ToBool("CMD_CANCELAR", i, dsParamPDV));
                    Ast.AddField("CMD_PEDE_NRPESSOAS", ConvertValue.ToBool("CMD_PEDE_NRPESSOAS", i, dsParamPDV));
                    Ast.AddField("CMD_BLOQ_FECHAR", ConvertValue.ToBool("CMD_BLOQ_FECHAR", i, dsParamPDV));
                    Ast.AddField("IT_IMPRESSAO", ConvertValue.ToString("IT_IMPRESSAO", i, dsParamPDV));
                    Ast.AddField("IT_IMPRESSAONF", ConvertValue.ToString("IT_IMPRESSAONF", i, dsParamPDV));
                    Ast.AddField("TIPO_BALANCA", ConvertValue.ToInt("TIPO_BALANCA", i, dsParamPDV));
                    Ast.AddField("IMP_RESUMO_VENDAS", ConvertValue.ToBool("IMP_RESUMO_VENDAS", i, dsParamPDV));
                    Ast.AddField("TX_UPD_DISPLAY", ConvertValue.ToInt("TX_UPD_DISPLAY", i, dsParamPDV));
                    Ast.AddField("VLR_MAX_ITEM", ConvertValue.ToDecimal("VLR_MAX_ITEM", i, dsParamPDV));
                    Ast.AddField("CMD_FECHAR", ConvertValue.ToBool("CMD_FECHAR", i, dsParamPDV));
                    Ast.AddField("CMD_CONSULTAR", ConvertValue.ToBool("CMD_CONSULTAR", i, dsParamPDV));
                    Ast.AddField("CMD_CONSULTAR_AUX", ConvertValue.ToBool("CMD_CONSULTAR_AUX", i, dsParamPDV));
                    Ast.AddField("CMD_EMITIR", ConvertValue.ToBool("CMD_EMITIR", i, dsParamPDV));
                    Ast.AddField("CMD_EMITIR_AUX", ConvertValue.ToBool("CMD_EMITIR_AUX", i, dsParamPDV));
                    Ast.AddField("ALTER_STATUS_CMD_VDA", ConvertValue.ToBool("ALTER_STATUS_CMD_VDA", i, dsParamPDV));
                    Ast.AddField("ALTER_STATUS_CMD_AUX", ConvertValue.ToBool("ALTER_STATUS_CMD_AUX", i, dsParamPDV));
                    Ast.AddField("NR_LINHA_ESP_DUAL", ConvertValue.ToInt("NR_LINHA_ESP_DUAL", i, dsParamPDV));
                    Ast.AddField("FECHA_PDV_CMD_ABERTA", ConvertValue.ToBool("FECHA_PDV_CMD_ABERTA", i, dsParamPDV));
                    Ast.AddField("TP_GERA_ARQ_SINTEGRA", ConvertValue.ToString("TP_GERA_ARQ_SINTEGRA", i, dsParamPDV));
                    Ast.AddField("CMD_IMP_LISTA_LOCAL", ConvertValue.ToBool("CMD_IMP_LISTA_LOCAL", i, dsParamPDV));
                    Ast.AddField("PERM_ALTERPDV", ConvertValue.ToBool("PERM_ALTERPDV", i, dsParamPDV));
                    // Unlike GravaScriptTabela, this upsert is written in every mode, since
                    // CFG_PDV is not emptied by DeletaDados.
                    GravaScriptIF(RegExisteInPdv("CFG_PDV", "PDV", PDV.ToString()));
                    GravaScript(Ast.BuildUpdate() + " WHERE PDV = " + PDV);
                    GravaScriptELSE();
                    GravaScript(Ast.BuildInsert());
                    GravaScriptEND();
                }

                dsParamPDV.Dispose();
                return true;

            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar as configurações do pdv");
                showExcecao(ex.ToString());
                return false;
            }
        }


        //executado por ProcessaDados
        //para processar as configurações de venda

        private bool ProcessaCFG_VDA()
        {
            // Sale settings have no key: the block first makes sure CFG_VDA has a row, then
            // updates it.
            try
            {
                showInfo("Procesando os parâmetros de venda ... ");
                showInfo("--");

                var dsCFGVDA = dbConn.AsDataset(SQL.PARAM_PDV_GERAL(), "SQL");

                for (var i = 0; i < dsCFGVDA.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsCFGVDA.Tables[0].Rows.Count);

                    Ast.Clear();
                    Ast.Table = "CFG_VDA";
                    // Inverted on purpose by the expression: a server value of true for blocking
                    // sales without stock becomes false for PERM_PROD_SEM_ESTOQ, and vice versa.
                    var barraProdSemEstoque = !ConvertValue.ToBool("BARRA_PROD_SEM_ESTOQ", i, dsCFGVDA);
                    // PESAVEL5DIGITOS true gives 5, false gives 4 digits for the weighable-item
                    // code.
                    Ast.AddField("DIG_COD_PESAVEL", ConvertValue.ToBool("PESAVEL5DIGITOS", i, dsCFGVDA) ? 5 : 4);
                    Ast.AddField("IMP_VLR_FECHAMENTO", ConvertValue.ToString("IMP_VLR_FECHAMENTO", i, dsCFGVDA));
                    Ast.AddField("PEDE_VENDEDOR", ConvertValue.ToBool("PEDE_VENDEDOR", i, dsCFGVDA));
                    Ast.AddField("MOSTRA_QTDE_ESTOQ", ConvertValue.ToBool("MOSTRA_QTDE_ESTOQ", i, dsCFGVDA));
                    Ast.AddField("PERM_PROD_SEM_PRECO", ConvertValue.ToBool("PERM_PROD_SEM_PRECO", i, dsCFGVDA));
                    Ast.AddField("PERM_PROD_SEM_ESTOQ", barraProdSemEstoque);
                    Ast.AddField("PRC_MAX_DESC", ConvertValue.ToDecimal("PRC_MAX_DESC", i, dsCFGVDA));
                    Ast.AddField("PRC_MAX_ACRES", ConvertValue.ToDecimal("PRC_MAX_ACRES", i, dsCFGVDA));
                    Ast.AddField("VLR_MAX_SANGRIA", ConvertValue.ToDecimal("VLR_MAX_SANGRIA", i, dsCFGVDA));
                    Ast.AddField("COD_FORMA_DINHEIRO", ConvertValue.ToInt("COD_FORMA_DINHEIRO", i, dsCFGVDA));
                    Ast.AddField("COD_FORMA_TICKET", ConvertValue.ToInt("COD_FORMA_TICKET", i, dsCFGVDA));
                    Ast.AddField("COD_FORMA_CHEQUE", ConvertValue.ToInt("COD_FORMA_CHEQUE", i, dsCFGVDA));
                    Ast.AddField("COD_FORMA_CARTAO", ConvertValue.ToInt("COD_FORMA_CARTAO", i, dsCFGVDA));
                    Ast.AddField("MSG_PROMO", ConvertValue.ToString("MSG_PROMO", i, dsCFGVDA));
                    Ast.AddField("CHK_ESTADO_GAVETA", ConvertValue.ToBool("CHK_ESTADO_GAVETA", i, dsCFGVDA));
                    Ast.AddField("EMITE_RESUMO_VENDA", ConvertValue.ToBool("EMITE_RESUMO_VENDA", i, dsCFGVDA));
                    Ast.AddField("CABECALHO_NF", ConvertValue.ToString("CABECALHO_NF", i, dsCFGVDA));
                    Ast.AddField("RODAPE_NF", ConvertValue.ToString("RODAPE_NF", i, dsCFGVDA));
                    Ast.AddField("USA_MESA", ConvertValue.ToBool("USA_MESA", i, dsCFGVDA));
                    Ast.AddField("SENHA_GER", ConvertValue.ToBool("SENHA_GER", i, dsCFGVDA));
                    Ast.AddField("SENHA_ALTPDV", ConvertValue.ToBool("SENHA_ALTPDV", i, dsCFGVDA));
                    Ast.AddField("SENHA_DESC", ConvertValue.ToBool("SENHA_DESC", i, dsCFGVDA));
                    Ast.AddField("SENHA_GAV", ConvertValue.ToBool("SENHA_GAV", i, dsCFGVDA));
                    Ast.AddField("PESO_MAX_BAL", ConvertValue.ToDecimal("PESO_MAX_BAL", i, dsCFGVDA));
                    Ast.AddField("TIPO_COMISSAO", ConvertValue.ToString("TIPO_COMISSAO", i, dsCFGVDA));
                    Ast.AddField("COD_FORMA_COMISSAO", ConvertValue.ToInt("COD_FORMA_COMISSAO", i, dsCFGVDA));
                    Ast.AddField("NR_VIA_NP", ConvertValue.ToInt("NR_VIA_NP", i, dsCFGVDA));
                    Ast.AddField("TIPO_MONT_ITEM", ConvertValue.ToString("TIPO_MONT_ITEM", i, dsCFGVDA));
                    Ast.AddField("PATH_IMP_REMOTA", ConvertValue.ToString("PATH_IMP_REMOTA", i, dsCFGVDA));
                    Ast.AddField("CMD_FECHAR_DEFAULT", ConvertValue.ToBool("CMD_FECHAR_DEFAULT", i, dsCFGVDA));
                    Ast.AddField("VER_IMP_FECHAMENTO", ConvertValue.ToBool("VER_IMP_FECHAMENTO", i, dsCFGVDA));
                    Ast.AddField("HR_MIN_FECHAMENTO", ConvertValue.ToString("HR_MIN_FECHAMENTO", i, dsCFGVDA));
                    // Inserts a row holding only PROX_ATUALIZACAO when the select finds nothing,
                    // so the UPDATE below has something to change.
                    GravaScriptIF_NOT("SELECT PROX_ATUALIZACAO FROM CFG_VDA");
                    GravaScript("INSERT INTO CFG_VDA(PROX_ATUALIZACAO) VALUES(CURRENT_DATE+CURRENT_TIME);");
                    GravaScriptEND();
                    // The UPDATE has no WHERE clause, so it applies to every CFG_VDA row; with
                    // several server rows, the statement written last determines the final values.
                    GravaScript(Ast.BuildUpdate());
                }

                dsCFGVDA.Dispose();
                return true;

            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar as configurações de venda");
                showExcecao(ex.ToString());
                return false;
            }
        }

        //executado por ProcessaDados
        //para processar os dados da Empresa

        private bool ProcessaEMPRESA()
        {
            // Company data is sent once per run with OnOpen, one block per server row.
            try
            {
                showInfo("Processando os dados da Empresa ... ");
                showInfo("--");

                var dsEMPRESA = dbConn.AsDataset(SQL.EMPRESA());

                for (var i = 0; i < dsEMPRESA.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsEMPRESA.Tables[0].Rows.Count);

                    Ast.Clear();
                    Ast.Table = "EMPRESA";

                    // The server's CODLOJA is stored as the terminal's CODEMPRESA and used as the
                    // key of the upsert below.
                    var CODLOJA = ConvertValue.ToInt("CODLOJA", i, dsEMPRESA);
                    Ast.AddField("CODEMPRESA", CODLOJA);
                    Ast.AddField("RAZAOSOCIAL", ConvertValue.ToString("RAZAOSOCIAL", i, dsEMPRESA));
                    Ast.AddField("FANTASIA", ConvertValue.ToString("FANTASIA", i, dsEMPRESA));
                    Ast.AddField("ENDERECO", ConvertValue.ToString("ENDERECO", i, dsEMPRESA));
                    Ast.AddField("BAIRRO", ConvertValue.ToString("BAIRRO", i, dsEMPRESA));
                    Ast.AddField("CEP", ConvertValue.ToString("CEP", i, dsEMPRESA));
                    Ast.AddField("CIDADE", ConvertValue.ToString("CIDADE", i, dsEMPRESA));
                    Ast.AddField("ESTADO", ConvertValue.ToString("ESTADO", i, dsEMPRESA));
                    Ast.AddField("EMAIL", ConvertValue.ToString("EMAIL", i, dsEMPRESA));
                    Ast.AddField("CNPJ", ConvertValue.ToString("CNPJ", i, dsEMPRESA));
                    Ast.AddField("IE", ConvertValue.ToString("IE", i, dsEMPRESA));
                    Ast.AddField("FONE", ConvertValue.ToString("FONE", i, dsEMPRESA));
                    Ast.AddField("FAX", ConvertValue.ToString("FAX", i, dsEMPRESA));

                    // Existing rows are updated by CODEMPRESA, otherwise inserted; nothing is ever
                    // deleted here.
                    GravaScriptIF(RegExisteInPdv("EMPRESA", "CODEMPRESA", CODLOJA.ToString()));
                    GravaScript(Ast.BuildUpdate() + " WHERE CODEMPRESA = " + CODLOJA);
                    GravaScriptELSE();
                    GravaScript(Ast.BuildInsert());
                    GravaScriptEND();
                }

                dsEMPRESA.Dispose();
                return true;

            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar as configurações da empresa");
                showExcecao(ex.ToString());
                return false;
            }
        }

        //executado por ProcessaDados
        //para processar as configurações gerais da nota fiscal paulista

        private bool ProcessaPARAM_NFP_GERAL()
        {
            // General NFP settings are treated as a single-row table on the terminal.
            try
            {
                showInfo("Processando os dados gerais da nota fiscal paulista ... ");
                showInfo("--");

                var dsPARAM_NFP_GERAL = dbConn.AsDataset(SQL.PARAM_NFP_GERAL());

                for (var i = 0; i < dsPARAM_NFP_GERAL.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsPARAM_NFP_GERAL.Tables[0].Rows.Count);

                    Ast.Clear();
                    Ast.Table = "PARAM_NFP_GERAL";
                    Ast.AddField("NR_APP", ConvertValue.ToInt("NR_APP", i, dsPARAM_NFP_GERAL));
                    Ast.AddField("IM_SOFTWARE_HOUSE", ConvertValue.ToInt("IM_SOFTWARE_HOUSE", i, dsPARAM_NFP_GERAL));
                    Ast.AddField("DADOS_APP1", ConvertValue.ToString("DADOS_APP1", i, dsPARAM_NFP_GERAL));
                    Ast.AddField("DADOS_APP2", ConvertValue.ToString("DADOS_APP2", i, dsPARAM_NFP_GERAL));
                    Ast.AddField("VERSAO_COTEP", ConvertValue.ToString("VERSAO_COTEP", i, dsPARAM_NFP_GERAL));
                    // A zero count is read as "no row yet" and gets the INSERT; any existing row
                    // gets the update in the ELSE branch.
                    GravaScriptIF_NOT(" SELECT COUNT(*) FROM PARAM_NFP_GERAL ");
                    GravaScript(Ast.BuildInsert());
                    GravaScriptELSE();
                    // The UPDATE has no WHERE clause, so every row in the terminal's
                    // PARAM_NFP_GERAL receives these values.
                    GravaScript(Ast.BuildUpdate());
                    GravaScriptEND();
                }

                dsPARAM_NFP_GERAL.Dispose();
                return true;

            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar as configurações gerais da nota fiscal paulista");
                showExcecao(ex.ToString());
                return false;
            }
        }

        //executado por ProcessaDados
        //para processar as configurações da nota fiscal paulista

        private bool ProcessaPARAM_NFP_PDV()
        {
            // Per-terminal NFP settings, upserted by CODPDV read from the server row.
            try
            {
                showInfo("Não foi possível processar as configurações gerais da nota fiscal paulista");
                showInfo("--");

                var dsPARAM_NFP_PDV = dbConn.AsDataset(SQL.PARAM_NFP_PDV(), "SQL");

                for (var i = 0; i < dsPARAM_NFP_PDV.Tables[0].Rows.Count; i++)
                {
                    showProcesso(i, dsPARAM_NFP_PDV.Tables[0].Rows.Count);

                    Ast.Clear();
                    Ast.Table = "PARAM_NFP_PDV";

                    // The server's CODPDV is used both as a field value and as the key in the
                    // check and in the UPDATE's WHERE.
                    var PDV= ConvertValue.ToInt("CODPDV", i, dsPARAM_NFP_PDV);
                    Ast.AddField("CODPDV",PDV);
                    Ast.AddField("NRUSUARIO", ConvertValue.ToInt("NRUSUARIO", i, dsPARAM_NFP_PDV));
                    Ast.AddField("MF_AD", ConvertValue.ToString("MF_AD", i, dsPARAM_NFP_PDV));
                    Ast.AddField("NRFABRICACAO", ConvertValue.ToString("NRFABRICACAO", i, dsPARAM_NFP_PDV));
                    Ast.AddField("TIPOECF", ConvertValue.ToString("TIPOECF", i, dsPARAM_NFP_PDV));
                    Ast.AddField("MARCA_ECF", ConvertValue.ToString("MARCA_ECF", i, dsPARAM_NFP_PDV));
                    Ast.AddField("MODELO_ECF", ConvertValue.ToString("MODELO_ECF", i, dsPARAM_NFP_PDV));
                    Ast.AddField("CCF_CVC_CBP", ConvertValue.ToInt("CCF_CVC_CBP", i, dsPARAM_NFP_PDV));
                    Ast.AddField("VERSAO_SBECF", ConvertValue.ToString("VERSAO_SBECF", i, dsPARAM_NFP_PDV));
                    // The extra enmTypeDateField.DateTime argument tells the assistant to treat
                    // the value as date and time.
                    Ast.AddField("DH_FIRMWARE", enmTypeDateField.DateTime,
                                 ConvertValue.ToDateTime("DH_FIRMWARE", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DH_CADASTRO", enmTypeDateField.DateTime,
                                 ConvertValue.ToDateTime("DH_CADASTRO", i, dsPARAM_NFP_PDV));
                    Ast.AddField("VERSAO_DLL", ConvertValue.ToString("VERSAO_DLL", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DESCR_ISENTO", ConvertValue.ToString("DESCR_ISENTO", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DESCR_NAOTRIB", ConvertValue.ToString("DESCR_NAOTRIB", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DESCR_SUBTRIB", ConvertValue.ToString("DESCR_SUBTRIB", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DESCR_TA", ConvertValue.ToString("DESCR_TA", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DESCR_TB", ConvertValue.ToString("DESCR_TB", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DESCR_TC", ConvertValue.ToString("DESCR_TC", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DESCR_TD", ConvertValue.ToString("DESCR_TD", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DESCR_TE", ConvertValue.ToString("DESCR_TE", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DESCR_TF", ConvertValue.ToString("DESCR_TF", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DESCR_TG", ConvertValue.ToString("DESCR_TG", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DESCR_TH", ConvertValue.ToString("DESCR_TH", i, dsPARAM_NFP_PDV));
                    Ast.AddField("DESCR_TI", ConvertValue.ToString("DESCR_TI", i, dsPARAM_NFP_PDV));
                    Ast.AddField("IDECF_NFP", ConvertValue.ToString("IDECF_NFP", i, dsPARAM_NFP_PDV));
                    Ast.AddField("MODECF_NFP", ConvertValue.ToInt("MODECF_NFP", i, dsPARAM_NFP_PDV));
                    // Upsert only; rows missing on the server are not deleted from the terminal.
                    GravaScriptIF(RegExisteInPdv("PARAM_NFP_PDV", "CODPDV", PDV.ToString()));
                    GravaScript(Ast.BuildUpdate() + " WHERE CODPDV = " + PDV);
                    GravaScriptELSE();
                    GravaScript(Ast.BuildInsert());
                    GravaScriptEND();
                }

                dsPARAM_NFP_PDV.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                showErro("Não foi possível processar as configurações da nota fiscal paulista");
                showExcecao(ex.ToString());
                return false;
            }
        }

        //grava no script a exclusão dos dados já existentes no pdv

        public void DeletaDados()
        {
            // Opens and closes its own writer, which is why ProcessaDados calls it before opening
            // the writer for the table data.
            OpenArqScript();
            // While the terminal reports an open cash register, the block exits and the tables are
            // left intact.
            GravaScriptIF("SELECT CAIXA_ABERTO FROM CFG_VDA WHERE CAIXA_ABERTO = 'S'");
            GravaScript(" EXIT");
            GravaScriptELSE();
            // Empties the ten register tables that ProcessaDados always sends, not the
            // configuration tables.
            GravaScript(" DELETE FROM CAD_BANCOS");
            GravaScript(" DELETE FROM CAD_CLIENTES");
            GravaScript(" DELETE FROM CAD_VENDEDORES");
            GravaScript(" DELETE FROM CAD_CONDFORMA");
            GravaScript(" DELETE FROM CAD_TECLADOS");
            GravaScript(" DELETE FROM CAD_OPERADORES");
            GravaScript(" DELETE FROM CAD_ADMINISTRADORAS");
            GravaScript(" DELETE FROM CAD_CONDPGTO");
            GravaScript(" DELETE FROM CAD_FORMAPGTO");
            GravaScript(" DELETE FROM CAD_TEF");
            // Closing here flushes the block to disk, so the reopen in ProcessaDados appends after
            // it.
            GravaScriptEND();
            CloseArqScript();
        }

        /// <summary>
        /// Append mode keeps any existing script.sql content and adds new lines after it, creating
        /// the file when it doesn't exist.
        /// </summary>
        private void OpenArqScript()
        {
            //abre o arquivo de script
            ArqScript = new StreamWriter(FilePath, true);
            ArqScript.Flush();
        }

        /// <summary>
        /// Closing flushes the last buffered line and releases the file, which the copy in
        /// geraArquivoPdvs relies on.
        /// </summary>
        private void CloseArqScript()
        {
            ArqScript.Close();
        }

        //método para gravar a condição
        private void GravaScriptIF(string xCondicao)
        {
            // Writes IF and the query on one line; callers pair it with a later GravaScriptEND,
            // optionally after GravaScriptELSE.
            GravaScript("IF " + xCondicao);
        }

        private void GravaScriptIF_NOT(string xCondicao)
        {
            // Same shape with NOT, used by CFG_VDA and PARAM_NFP_GERAL to act when the select
            // finds no row.
            GravaScript("IF NOT " + xCondicao);
        }

        //adiciona um else no arquivo de script
        private void GravaScriptELSE()
        {
            // Only valid between an IF line and its END.
            GravaScript("ELSE");
        }

        //adiciona um end no arquivo de script
        private void GravaScriptEND()
        {
            // Closes the block opened by the last unclosed IF.
            GravaScript("END");
        }

        //método para gravar uma determinada tabela
        private void GravaScriptTabela(SqlAssistant aSqlAst, string PrimaryKeyName, int PrimaryKeyValue,
                                       bool Inativo)
        {
            //grava um if para saber se existe este registro na tabela
            if (!RefazAtualizacao)
            {
                // In normal mode the IF checks the terminal for the key; in rebuild mode the
                // tables were emptied, so no check is written.
                GravaScriptIF(RegExisteInPdv(aSqlAst.Table, PrimaryKeyName, PrimaryKeyValue.ToString()));

                //se o registro está inativo deleta no pdv
                if (Inativo)
                {
                    // Inactive rows are deleted where they exist; when absent, the ELSE branch
                    // below stays empty.
                    GravaScript(DelRegInPdv(aSqlAst.Table, PrimaryKeyName, PrimaryKeyValue.ToString()));
                }
                else
                {
                    //se existe é executado um update
                    GravaScript(aSqlAst.BuildUpdate() + " WHERE " + PrimaryKeyName + " = " +
                                PrimaryKeyValue.ToString());
                }
                GravaScriptELSE();
            }

            // Active rows always get an INSERT: in normal mode as the ELSE branch, in rebuild mode
            // as a bare statement.
            if (!Inativo)
            {
                //se não existe é executado um insert para gravar o registro na tabela do pdv
                GravaScript(aSqlAst.BuildInsert());
            }

            // Mirrors the condition that wrote the IF, so each IF gets exactly one END and rebuild
            // mode writes none.
            if (!RefazAtualizacao)
            {
                GravaScriptEND();
            }
        }

        //método responsável por escrever no arquivo fisico de script
        private void GravaScript(string xSQL)
        {
            // Flushing before the write pushes earlier lines to disk, so only the latest line
            // waits in the buffer until the next write or Close.
            ArqScript.Flush();
            // Every call ends with CR LF, so each statement or IF/ELSE/END word sits on its own
            // line.
            ArqScript.Write(xSQL + "\r\n");
        }

        //retorna se determinado registro existe no banco do pdv
        public static string RegExisteInPdv(string aTabela, string aChave, string aValorChave)
        {
            try
            {
                // RegExisteInPdv("CAD_TEF", "IDTEF", "2") returns SELECT IDTEF FROM CAD_TEF WHERE
                // IDTEF = '2'; the value is always wrapped in single quotes.
                return "SELECT " + aChave + " FROM " + aTabela + " WHERE " + aChave + " = '" + aValorChave + "'";
            }
            catch
            {
                return "";
            }
        }

        //retorna uma string para deletar determinado registro no banco do pdv
        public static string DelRegInPdv(string aTabela, string aCampo, string aValorCampo)
        {
            try
            {
                // DelRegInPdv("CAD_BANCOS", "CODBANCO", "5") returns " DELETE FROM CAD_BANCOS
                // WHERE CODBANCO = '5'", with a leading space and no semicolon.
                return " DELETE FROM " + aTabela + " WHERE " + aCampo + " = '" + aValorCampo + "'";
            }
            catch
            {
                return "";
            }
        }

        //indica que ocorreu um erro
        public void showErro(string txtErro)
        {
            // With no handler attached the message is dropped, so the class also runs without a
            // listening form.
            if (mostraErro != null)
                mostraErro(txtErro);
        }

        //indica que ocorreu do processo, ou a excessão
        public void showExcecao(string txtExcecao)
        {
            // Same null check as showErro, for the exception text.
            if (mostraExcecao != null)
                mostraExcecao(txtExcecao);
        }

        //indica informações do processo
        public void showInfo(string txtInfo)
        {
            // Same pattern; fired for each table heading and separator.
            if (mostraInfo != null)
                mostraInfo(txtInfo);
        }

        //indica qual o passo atual
        public void showProcesso(int numPasso, int TotalPassos)
        {
            // Forwards the index and total unchanged; nothing here stores them.
            if (mostraProcesso != null)
                mostraProcesso(numPasso, TotalPassos);
        }

        //mostra a lista de processo em execução
        public void showListaProcesso(string txtListaProcesso)
        {
            // Same pattern; fired by geraArquivoPdvs once per file produced.
            if (mostraListaProcesso != null)
                mostraListaProcesso(txtListaProcesso);
        }


        /// <summary>
        /// Looks in the process's current directory, which can differ from Application.StartupPath
        /// used for FilePath; nothing happens when no file exists there.
        /// </summary>
        private void DeletaScriptSql()
        {
            if (File.Exists(Directory.GetCurrentDirectory() + "\\script.sql"))
            {
                File.Delete(Directory.GetCurrentDirectory() + "\\script.sql");
            }
        }
    }
}

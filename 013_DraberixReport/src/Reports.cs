/*
 * Loads Stimulsoft report definitions from the application's Reports folder, points their database
 * connections at the current database, applies parameters, and then shows, prints or exports them.
 * Report names ending in ".awr" go to an external executable instead. Conectar must run first: it
 * records the database type, which picks the report subfolder and the Stimulsoft connection class,
 * writes the ODBC, UDL and stylesheet setup, and stores the connection list and DatabaseConnection
 * that later calls read. MontarMenu builds a menu tree from "Report*.log" files and keeps a
 * caption-to-file table, so a click routes back through Exibir. All state is static: every show,
 * print or export call replaces _Report, and the Danfe and CCe methods ignore the stored
 * connections and use only the connection string passed to them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using Stimulsoft.Report;
using Draberix.Database;
using System.Data.Common;
using System.Collections;
using Draberix.Functions;
using Draberix.Class;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using System.Drawing.Printing;

namespace Draberix.Report
{

    /// <summary>
    /// Static holder of report state. Callers use the public Conectar, MontarMenu, Exibir,
    /// Imprimir, StimulExportDocument and the Danfe/CCe methods; everything else is internal
    /// plumbing around the shared fields below.
    /// </summary>
    public class Reports
    {
        /// <summary>
        /// Pairs a menu caption with the report file it opens. Instances are boxed into ListaMenus,
        /// so every entry keeps its own copy.
        /// </summary>
        private struct _ItemArrayMenuItem
        {
            public string TextoMenu;
            public string ArquivoMenu;
        }

        /// <summary>
        /// Name/connection-string pair. ConnectionName becomes the alias of the Stimulsoft database
        /// added to a report dictionary, so report data sources must reference that same alias.
        /// </summary>
        private class _StringConnection
        {
            public String ConnectionName = "";
            public String StringConnection = "";

            public _StringConnection(String aConnectionName, String aStringConnection)
            {
                this.ConnectionName = aConnectionName;
                this.StringConnection = aStringConnection;
            }
        }

        /// <summary>
        /// Exposes whichever report was loaded last. Each show, print or export call assigns a new
        /// report to _Report, so a value set here is replaced by the next such call.
        /// </summary>
        public static StiReport ReportInstace
        {
            get { return Reports._Report; }
            set { Reports._Report = value; }
        }

        /// <summary>
        /// Reused scratch value for GravaArrayItemMenu. Because it is a struct, adding it to
        /// ListaMenus stores a copy, and refilling it later does not change earlier entries.
        /// </summary>
        private static _ItemArrayMenuItem ItemArrayMenuItem;

        /// <summary>
        /// Caption-to-file table filled while the menu is built. It is searched linearly by caption
        /// and the first match wins, so two items with the same caption in different submenus both
        /// open the first item's file.
        /// </summary>
        private static ArrayList ListaMenus = new ArrayList();

        /// <summary>
        /// Null until Conectar runs. Methods that loop over it before then throw, and their catch
        /// blocks turn that into a message box.
        /// </summary>
        private static List<_StringConnection> StringsConexao = null;
        private static StiReport _Report = null;
        /// <summary>
        /// Upper-cased database type from the last Conectar. It is used as the report subfolder
        /// name and to choose among INTERBASE, SQLSERVER and ACCESS connection classes; any other
        /// value adds no database to the dictionary.
        /// </summary>
        private static String DataBaseType = "";
        /// <summary>
        /// Connection passed to Conectar; StimulExibir asks it for the secondary (supervisor or
        /// integration) connection.
        /// </summary>
        private static DatabaseConnection dbConn = null;

        #region Métodos Configuração .AWR
        /// <summary>
        /// Only for INTERBASE. Writes an ODBC system data source under HKEY_LOCAL_MACHINE, then
        /// lists it among the ODBC data sources. Any exception, for example from a registry write,
        /// is ignored, so the key can be left partly written with no message.
        /// </summary>
        private static void ConfigurarAWR(DatabaseConnection db)
        {
            try
            {
                if (db.BaseType.ToUpper() == "INTERBASE")
                {
                    Regedit regConfAwr = new Regedit("Software\\ODBC\\ODBC.INI\\Solus", enmTypeKeyRegistry.HKEY_LOCAL_MACHINE);
                    regConfAwr.Write("AutoQuotedIdentifier", "N");
                    regConfAwr.Write("CharacterSet", "NONE");
                    // A local server gets the plain database path. Any other server gets the
                    // Firebird remote form "server:path", e.g. ServerName "srv01" and Database
                    // "C:\dados\base.fdb" give "srv01:C:\dados\base.fdb".
                    if (db.ServerName.Trim().ToUpper() == "LOCALHOST")
                        regConfAwr.Write("Dbname", db.Database.Trim());
                    else
                        regConfAwr.Write("Dbname", db.ServerName.Trim() + ":" + db.Database.Trim());
                    regConfAwr.Write("Dialect", "3");
                    regConfAwr.Write("Driver", "C:\\WINDOWS\\system32\\OdbcJdbc.dll");
                    regConfAwr.Write("JdbcDriver", "IscDbc");
                    regConfAwr.Write("NoWait", "N");
                    regConfAwr.Write("Password", "<ODBC_PASSWORD>");
                    regConfAwr.Write("QuotedIdentifier", "Y");
                    regConfAwr.Write("ReadOnly", "N");
                    regConfAwr.Write("SensitiveIdentifier", "N");
                    regConfAwr.Write("User", "SYSDBA");
                    regConfAwr = null;

                    // The second key registers the data source name with its driver description in
                    // the list of installed data sources.
                    regConfAwr = new Regedit("Software\\ODBC\\ODBC.INI\\ODBC Data Sources", enmTypeKeyRegistry.HKEY_LOCAL_MACHINE);
                    regConfAwr.Write("Solus", "Firebird/InterBase(r) driver");
                    regConfAwr = null;
                }
            }
            catch { }
        }

        /// <summary>
        /// Prepares the files the external ".awr" viewer reads. It writes a stylesheet only if none
        /// exists, configures the ODBC source, and rewrites the .udl file on every call. Errors end
        /// in a message box, but the calling Conectar carries on and still stores the connection.
        /// </summary>
        private static void InstallAWR(DatabaseConnection db)
        {
            try
            {
                String PastaAplicacao = Application.StartupPath;

                // Only written when absent, so an edited Estilo.css in the application folder is
                // kept.
                if (File.Exists(PastaAplicacao + "\\Estilo.css") == false)
                {
                    Files.Write(PastaAplicacao + "\\Estilo.css",
                                   " body{font-family:Verdana, Arial; font-size:8pt} " +
                                   "h1{font-family:Arial, Verdana; font-size:16pt; color:#367;} " +
                                   "td{font-family:Arial, Verdana;font-size:8pt;border-bottom:1px dotted #999;padding:0 10px 0 10px;} " +
                                   "td.tit{font-size:8pt;border-bottom:1px dotted #999;font-weight:bold} " +
                                   "td.titvlr{font-size:8pt;border-bottom:1px dotted #999;text-align:right;font-weight:bold} " +
                                   "td.vlr{font-size:8pt;border-bottom:1px dotted #999;text-align:right} " +
                                   "td.titcen{font-size:8pt;border-bottom:1px dotted #999;text-align:center;font-weight:bold} " +
                                   "td.cen{font-size:8pt;border-bottom:1px dotted #999;text-align:center}");
                }

                ConfigurarAWR(db);

                // INTERBASE routes the OLE DB link through the ODBC bridge to the data source
                // written in ConfigurarAWR. Every .udl is written as Encoding.Unicode because .udl
                // files are read as UTF-16.
                if (db.BaseType.ToUpper() == "INTERBASE")
                    Files.Write(PastaAplicacao + "\\Solus.udl", "[oledb]\r\n; Everything after this line is an OLE DB initstring\r\nProvider=MSDASQL.1;Persist Security Info=False;Data Source=Solus", false, Encoding.Unicode);
                else
                {
                    // A "(W)" marker anywhere in ServerName, matched case-insensitively through
                    // ToUpper, selects Windows integrated security; without it a SQL login is
                    // written.
                    if (db.ServerName.ToUpper().IndexOf("(W)") == -1)
                        Files.Write(PastaAplicacao + "\\Solus.udl", String.Format("[oledb]\r\n; Everything after this line is an OLE DB initstring\r\nProvider=SQLOLEDB.1;Password=<DB_PASSWORD>;Persist Security Info=True;User ID=draberix;Initial Catalog={0};Data Source={1}", db.Database, db.ServerName), false, Encoding.Unicode);
                    else
                    {
                        // Strips the marker. For example, "srv\sql(w)" becomes "SRV\SQL(W)", and
                        // removing 3 characters at the marker leaves "SRV\SQL"; the server name is
                        // written upper-cased.
                        string nome = db.ServerName.ToUpper();
                        nome = nome.Remove(nome.IndexOf("(W)"), 3);
                        Files.Write(PastaAplicacao + "\\Solus.udl", String.Format("[oledb]\r\n; Everything after this line is an OLE DB initstring\r\nProvider=SQLOLEDB.1;Integrated Security=SSPI;Persist Security Info=False;Initial Catalog={0};Data Source={1}", db.Database, nome), false, Encoding.Unicode);
                    }
                }
            }
            catch (Exception err)
            {
                // Failure here does not stop the connection setup, which continues in Conectar
                // after this returns.
                MessageBox.Show("Não foi possível configurar a ferramenta de relatórios\nOriginal message : " + err.Message);
            }
        }

        #endregion

        #region Métodos Monta Menu
        /// <summary>
        /// Exact, case-sensitive match on the captions of ItemMenu's direct children only. The
        /// result -1 tells MontaLinhaMenu to create a new submenu instead of reusing one.
        /// </summary>
        private static Int32 IndiceMenu(ToolStripMenuItem ItemMenu, String Texto)
        {
            for (int i = 0; i < ItemMenu.DropDownItems.Count; i++)
            {
                if (ItemMenu.DropDownItems[i].Text == Texto)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Records a caption/file pair for later lookup by AbreRelMenu; an empty file is stored for
        /// lines that were not understood.
        /// </summary>
        private static void GravaArrayItemMenu(String Texto, String Arquivo)
        {
            ItemArrayMenuItem.ArquivoMenu = Arquivo;
            ItemArrayMenuItem.TextoMenu = Texto;
            ListaMenus.Add(ItemArrayMenuItem);
        }

        /// <summary>
        /// Returns the file of the first entry with this caption, or "" when none matches.
        /// </summary>
        private static String BuscaArquivoNoArray(String NomeMenu)
        {
            foreach (_ItemArrayMenuItem Item in ListaMenus)
            {
                if (Item.TextoMenu == NomeMenu)
                {
                    return Item.ArquivoMenu;
                }
            }
            return "";
        }

        /// <summary>
        /// Optional gate set by MontarMenu. It receives the report file name, and a false result
        /// cancels opening that report.
        /// </summary>
        private static Func<string, bool> _reportEvent;
        /// <summary>
        /// Click handler attached to every leaf menu item. The caption is the only key back to the
        /// file, so captions should be unique across the whole tree.
        /// </summary>
        private static void AbreRelMenu(object sender, EventArgs e)
        {
            // If no entry matches, Arquivo is "" and Exibir hands an empty name to StimulExibir,
            // which then fails to load and shows its error message.
            String Arquivo = BuscaArquivoNoArray(((ToolStripMenuItem)sender).Text).Trim();

            if (_reportEvent != null)
            {
                if (_reportEvent.Invoke(Arquivo))
                    Exibir(Arquivo);
            }
            else
            {
                Exibir(Arquivo);
            }

        }

        /// <summary>
        /// Recursively turns one menu line into items. Segments separated by '/' are submenu titles
        /// and the last segment is Title"file". For example, `Vendas/Diário"rel.dll"` finds or
        /// creates submenu "Vendas" and recurses with `Diário"rel.dll"`, which adds the clickable
        /// item "Diário" mapped to "rel.dll".
        /// </summary>
        private static void MontaLinhaMenu(ref ToolStripMenuItem ItemMenu, String Linha)
        {
            // IndexOf > 0 requires the slash after at least one character, so a leading slash is
            // not a separator. Any later slash splits the line, so a file part must not contain
            // one.
            if (Linha.IndexOf("/") > 0)
            {
                String Titulo = Linha.Substring(0, Linha.IndexOf("/"));
                Int32 Indice = 0;
                Indice = IndiceMenu(ItemMenu, Titulo);
                if (Indice == -1)
                {
                    // Add(text) on a drop-down collection creates a ToolStripMenuItem, which is
                    // why the cast on the following lines succeeds.
                    ItemMenu.DropDownItems.Add(Titulo);
                    Linha = Linha.Remove(0, Linha.IndexOf("/") + 1);
                    // The freshly created item is discarded at once; the recursion works on the
                    // submenu that was just added, which is passed by ref.
                    ToolStripMenuItem ItemInterno = new ToolStripMenuItem();
                    ItemInterno = (ToolStripMenuItem)ItemMenu.DropDownItems[ItemMenu.DropDownItems.Count - 1];
                    MontaLinhaMenu(ref ItemInterno, Linha);
                    for (int i = 0; i < ItemInterno.DropDownItems.Count; i++)
                        ((ToolStripMenuItem)ItemMenu.DropDownItems[ItemMenu.DropDownItems.Count - 1]).DropDownItems[i].Text = ItemInterno.DropDownItems[i].Text;
                }
                else
                {
                    // Existing submenu: strip the title and recurse into it, so lines sharing a
                    // prefix (for example from several log files) merge under one submenu.
                    Linha = Linha.Remove(0, Linha.IndexOf("/") + 1);
                    ToolStripMenuItem ItemInterno = new ToolStripMenuItem();
                    ItemInterno = (ToolStripMenuItem)ItemMenu.DropDownItems[Indice];
                    MontaLinhaMenu(ref ItemInterno, Linha);
                    for (int i = 0; i < ItemInterno.DropDownItems.Count; i++)
                        ((ToolStripMenuItem)ItemMenu.DropDownItems[Indice]).DropDownItems[i].Text = ItemInterno.DropDownItems[i].Text;
                }
            }
            else if (Linha.IndexOf("\"") > 0)
            {
                // Trimming first makes the closing quote the last character, which the length
                // arithmetic below relies on.
                Linha = Linha.Trim();
                String Titulo = Linha.Substring(0, Linha.IndexOf("\""));
                // Takes the text between the first quote and the last character. For
                // `Diário"rel.dll"` the quote is at 6 and the length is 15, so Substring(7, 15-6-2
                // = 7) gives "rel.dll".
                String Arquivo = Linha.Substring(Linha.IndexOf("\"") + 1, Linha.Length - Linha.IndexOf("\"") - 2);
                ItemMenu.DropDownItems.Add(Titulo);
                // Every leaf shares one handler, which finds its file again through the caption.
                ItemMenu.DropDownItems[ItemMenu.DropDownItems.Count - 1].Click += new EventHandler(AbreRelMenu);
                GravaArrayItemMenu(Titulo, Arquivo);
            }
            else
            {
                // A line with neither separator nor quote adds no menu item; its text is still
                // recorded with an empty file and reported to the user.
                GravaArrayItemMenu(Linha, "");
                MessageBox.Show("Arquivo não encontrado!" + Linha);
            }
        }
        #endregion

        #region Métodos Conecta Relatório
        /// <summary>
        /// Creates a fresh report and replaces, rather than extends, the stored connection list.
        /// </summary>
        private static void Conectar(List<_StringConnection> aStringsConnection)
        {
            _Report = new StiReport();
            StringsConexao = aStringsConnection;
        }

        /// <summary>
        /// Main entry point: always runs the external-viewer setup and stores the database under
        /// the fixed alias that StimulExibir looks up in report dictionaries.
        /// </summary>
        public static void Conectar(DatabaseConnection db)
        {
            // Must be set before any report loads, because it names the Reports subfolder, e.g.
            // "SQLSERVER" for Reports\SQLSERVER\.
            DataBaseType = db.BaseType.ToUpper();

            InstallAWR(db);

            List<_StringConnection> ListaConn = new List<_StringConnection>();
            string ConnectionString = db.LoadConnectionString();
            ListaConn.Add(new _StringConnection("DBSolusConnection", ConnectionString));
            dbConn = db;
            Conectar(ListaConn);


        }

        /// <summary>
        /// Same as the other overload, but the caller picks the alias under which the database is
        /// stored and may skip the file and registry setup.
        /// </summary>
        public static void Conectar(DatabaseConnection db, String aConnectionName, Boolean instalAWR)
        {
            DataBaseType = db.BaseType.ToUpper();

            if (instalAWR == true)
            {
                InstallAWR(db);
            }

            List<_StringConnection> ListaConn = new List<_StringConnection>();
            string ConnectionString = db.LoadConnectionString();
            ListaConn.Add(new _StringConnection(aConnectionName, ConnectionString));
            dbConn = db;
            Conectar(ListaConn);

        }

        /// <summary>
        /// Builds the menu with no gate, so every click opens its report directly.
        /// </summary>
        public static void MontarMenu(ref ToolStripMenuItem ItemMenu)
        {
            MontarMenu(ref ItemMenu, null);
        }

        /// <summary>
        /// Rebuilds ItemMenu from scratch: it clears the items and the caption table, stores the
        /// gate, and parses every line that starts with '/' in each Reports\Report*.log file; other
        /// lines are ignored. Any exception, such as a missing Reports folder, is swallowed, which
        /// leaves an empty or partly built menu.
        /// </summary>
        public static void MontarMenu(ref ToolStripMenuItem ItemMenu, Func<String, Boolean> reportEvent)
        {
            try
            {
                ListaMenus.Clear();

                ItemMenu.DropDownItems.Clear();

                _reportEvent = reportEvent;

                List<String> Vlinhas;
                String[] Arquivos;
                Int32 ArqMax;

                // Directory.GetFiles does not guarantee an order, so when several log files add to
                // the same submenu the order of items can vary.
                Arquivos = Directory.GetFiles(Application.StartupPath + "\\Reports\\", "Report*.log");
                ArqMax = Arquivos.Length;

                for (int y = 0; y < ArqMax; y++)
                {
                    Vlinhas = new List<string>();

                    // Files are decoded with the Windows ANSI code page of the pt-BR culture, so
                    // accented captions must be saved in that encoding.
                    Files.Read(Arquivos[y], ref Vlinhas, Encoding.GetEncoding(CultureInfo.GetCultureInfo("pt-BR").TextInfo.ANSICodePage));
                    for (int i = 0; i < Vlinhas.Count; i++)
                    {
                        String valor = Vlinhas[i];

                        if (valor.Length > 0)
                        {
                            // A line such as `/Vendas/Diário"rel.dll"` loses its leading slash
                            // before parsing; empty lines are skipped by the length check.
                            if (valor.Substring(0, 1) == "/")
                            {
                                MontaLinhaMenu(ref ItemMenu, valor.Substring(1, valor.Length - 1));
                            }
                        }
                    }
                }
            }
            catch { }
        }
        #endregion

        #region Métodos Exibição de Relatórios

        /// <summary>
        /// Exibe um report específico
        /// </summary>
        /// <param name="ReportName">Nome do report com a extensão</param>
        private static void AwrExibir(String ReportName)
        {
            // Starts the external viewer from the application folder with the full report path as
            // its only argument. It checks that both files exist first and does not wait for the
            // process to finish.
            try
            {
                String AppPath = Application.StartupPath + "\\";
                String RelPath = Application.StartupPath + "\\Reports\\";

                String AppNome = AppPath + "ADOWebReport.exe";
                String RelNome = RelPath + ReportName;


                if (!File.Exists(AppNome))
                {
                    MessageBox.Show("Arquivo não encontrado." + "\n" + "Arquivo:" + AppNome);
                    return;
                }
                if (!File.Exists(RelNome))
                {
                    MessageBox.Show("Arquivo não encontrado." + "\n" + "Arquivo:" + RelNome);
                    return;
                }

                ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo(AppNome);
                processStartInfo.WorkingDirectory = AppPath;
                // Quoting keeps a path with spaces as a single argument.
                processStartInfo.Arguments = "\"" + RelNome + "\"";
                Process.Start(processStartInfo);


            }
            catch (Exception err)
            {
                MessageBox.Show("Não foi possível abrir o relatório\nOriginal message : " + err.Message);
            }
        }

        /// <summary>
        /// Imprime um relatório sem a exibição de tela, para o Stimul
        /// </summary>
        /// <param name="nomeRelatorio">Nome do relatório</param>
        /// <returns>Retorna true se a impressão for feita com sucesso. O usuário poderá cancelar a impressão do relatório, e nesse caso retornará false</returns>
        private static Boolean StimulImprimir(String nomeRelatorio)
        {
            // Empty arrays make the main overload set no parameters and skip the page removal.
            return StimulImprimir(nomeRelatorio, new String[] { }, new Object[] { });
        }

        private static Boolean StimulImprimir(String nomeRelatorio, String parametro, object valor)
        {
            // Wraps a single name/value pair as one-element arrays.
            return StimulImprimir(nomeRelatorio, new String[] { parametro }, new Object[] { valor });
        }

        /// <summary>
        /// Loads the compiled report from Reports\&lt;DataBaseType&gt;\, swaps every dictionary
        /// database for the stored connections, raises short timeouts, applies parameters, and
        /// prints through the print dialog. It returns true only when that dialog ended with OK, so
        /// a cancel or any exception gives false.
        /// </summary>
        private static Boolean StimulImprimir(String nomeRelatorio, String[] parametros, Object[] valores)
        {
            String ReportName = "";
            Boolean result;
            try
            {
                // This instance is replaced on the next lines by the one loaded from the assembly.
                _Report = new StiReport();
                ReportName = Application.StartupPath + "\\Reports\\" + DataBaseType + "\\" + nomeRelatorio;
                _Report = StiReport.GetReportFromAssembly(ReportName);
                // Clearing first leaves only the stored connections, each added under its stored
                // alias.
                _Report.Dictionary.Databases.Clear();
                for (Int32 i = 0; i < StringsConexao.Count; i++)
                {
                    if (DataBaseType == "INTERBASE")
                        _Report.Dictionary.Databases.Add(new StiFirebirdDatabase(StringsConexao[i].ConnectionName, StringsConexao[i].StringConnection));
                    else if (DataBaseType == "SQLSERVER")
                        _Report.Dictionary.Databases.Add(new StiSqlDatabase(StringsConexao[i].ConnectionName, StringsConexao[i].StringConnection));
                    else if (DataBaseType == "ACCESS")
                        _Report.Dictionary.Databases.Add(new StiOleDbDatabase(StringsConexao[i].ConnectionName, StringsConexao[i].StringConnection));
                }

                // Timeouts of 30 seconds or less become 600, e.g. 30 becomes 600 while 120 is
                // kept. The cast expects every data source to be an StiSqlSource; any other kind
                // throws and ends in the error message.
                foreach (StiDataSource sqlSource in _Report.Dictionary.DataSources.Items)
                {
                    if (((StiSqlSource)_Report.Dictionary.DataSources[sqlSource.Name]).CommandTimeout <= 30)
                        ((StiSqlSource)_Report.Dictionary.DataSources[sqlSource.Name]).CommandTimeout = 600;
                }

                // setar parametros do component do relatorio
                if (parametros != null && parametros.Length > 0
                    && valores != null && valores.Length > 0)
                {
                    // Values are read by the parameter index, so a shorter Valores array throws.
                    // Values of types other than the five listed (e.g. long, double, null) leave
                    // their parameter unset.
                    for (int i = 0; i < parametros.Length; i++)
                    {
                        if (valores[i] is int)
                            _Report[parametros[i]] = ConvertValue.ToInt(valores[i]);
                        else if (valores[i] is string)
                            _Report[parametros[i]] = ConvertValue.ToString(valores[i]);
                        else if (valores[i] is bool)
                            _Report[parametros[i]] = ConvertValue.ToBool(valores[i]);
                        else if (valores[i] is DateTime)
                            _Report[parametros[i]] = ConvertValue.ToDateTime(valores[i]);
                        else if (valores[i] is decimal)
                            _Report[parametros[i]] = ConvertValue.ToDecimal(valores[i]);
                    }
                }

                // Runs only when parameters were passed and the counts match; the report then
                // loses the page at index 1, so it needs at least two pages.
                if (parametros.Length > 0 && valores.Length > 0
                    && parametros.Length == valores.Length)
                {
                    _Report.Pages.RemoveAt(1);
                }

                // Print(true) shows the print dialog, and its result is read back from
                // PrinterSettings.PrintDialogResult.
                _Report.Print(true);
                result = _Report.PrinterSettings.PrintDialogResult == DialogResult.OK;
            }
            catch (Exception err)
            {
                MessageBox.Show("Não foi possível abrir o relatório\nArquivo:" + ReportName + "\nOriginal message : " + err.Message);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Delegates with empty parameter arrays, so no page is removed and data sources are left
        /// as loaded.
        /// </summary>
        public static void StimulExportDocument(String reportName, String arqArqPathToSave, StiExportFormat exportFormat)
        {
            StimulExportDocument(reportName, arqArqPathToSave, new String[] { }, new Object[] { }, exportFormat);
        }

        /// <summary>
        /// Accepts a ".mrt" template, loaded from file, or a compiled report. It binds the first
        /// table of dadosExibir to the data source named after DataSetName, e.g. DataSetName
        /// "Vendas" needs a report data source "Vendas". Connections are not touched.
        /// </summary>
        public static void StimulExportDocument(String ReportName, String arqArqPathToSave, DataSet dadosExibir, StiExportFormat exportFormat)
        {
            String relatorio = "";
            try
            {
                _Report = new StiReport();
                relatorio = Application.StartupPath + "\\Reports\\" + DataBaseType + "\\" + ReportName;
                if (ReportName.Contains(".mrt"))
                    _Report.Load(relatorio);
                else
                    _Report = StiReport.GetReportFromAssembly(relatorio);
                _Report.DataSources[dadosExibir.DataSetName].DataTable = dadosExibir.Tables[0];

                // Export works on rendered pages, so Render must come first.
                _Report.Render();
                _Report.ExportDocument(exportFormat, arqArqPathToSave);

            }
            catch (Exception err)
            {
                MessageBox.Show("Não foi possível exportar o relatório\nArquivo:" + relatorio + "\nOriginal message : " + err.Message);
            }
        }

        /// <summary>
        /// Same loading and connection swap as StimulImprimir, then renders and exports to a file
        /// instead of printing.
        /// </summary>
        public static void StimulExportDocument(String reportName, String arqArqPathToSave, String[] Parametros, Object[] Valores, StiExportFormat exportFormat)
        {
            String relatorio = "";
            try
            {
                _Report = new StiReport();
                relatorio = Application.StartupPath + "\\Reports\\" + DataBaseType + "\\" + reportName;
                // With no target path, the output goes next to the report with ".dll" replaced by
                // ".pdf", e.g. Reports\SQLSERVER\Vendas.dll becomes Reports\SQLSERVER\Vendas.pdf,
                // whatever exportFormat is.
                if (string.IsNullOrEmpty(arqArqPathToSave))
                    arqArqPathToSave = relatorio.Replace(".dll", ".pdf");
                _Report = StiReport.GetReportFromAssembly(relatorio);
                _Report.Dictionary.Databases.Clear();
                for (Int32 i = 0; i < StringsConexao.Count; i++)
                {
                    if (DataBaseType == "INTERBASE")
                        _Report.Dictionary.Databases.Add(new StiFirebirdDatabase(StringsConexao[i].ConnectionName, StringsConexao[i].StringConnection));
                    else if (DataBaseType == "SQLSERVER")
                        _Report.Dictionary.Databases.Add(new StiSqlDatabase(StringsConexao[i].ConnectionName, StringsConexao[i].StringConnection));
                    else if (DataBaseType == "ACCESS")
                        _Report.Dictionary.Databases.Add(new StiOleDbDatabase(StringsConexao[i].ConnectionName, StringsConexao[i].StringConnection));
                }

                foreach (StiDataSource sqlSource in _Report.Dictionary.DataSources.Items)
                    if (((StiSqlSource)_Report.Dictionary.DataSources[sqlSource.Name]).CommandTimeout <= 30)
                        ((StiSqlSource)_Report.Dictionary.DataSources[sqlSource.Name]).CommandTimeout = 600;

                if (Parametros != null && Parametros.Length > 0 && Valores != null && Valores.Length > 0)
                {
                    for (Int32 i = 0; i < Parametros.Length; i++)
                    {
                        if (Valores[i] is int)
                            _Report[Parametros[i]] = ConvertValue.ToInt(Valores[i]);
                        else if (Valores[i] is string)
                            _Report[Parametros[i]] = ConvertValue.ToString(Valores[i]);
                        else if (Valores[i] is bool)
                            _Report[Parametros[i]] = ConvertValue.ToBool(Valores[i]);
                        else if (Valores[i] is DateTime)
                            _Report[Parametros[i]] = ConvertValue.ToDateTime(Valores[i]);
                        else if (Valores[i] is decimal)
                            _Report[Parametros[i]] = ConvertValue.ToDecimal(Valores[i]);
                    }
                }


                // With matching parameters, this variant removes the last page and sets every data
                // source to connect when rendering starts.
                if (Parametros.Length > 0 && Valores.Length > 0 && Parametros.Length == Valores.Length)
                {
                    _Report.Pages.RemoveAt(_Report.Pages.Count - 1);

                    foreach (StiDataSource datasource in _Report.Dictionary.DataSources)
                    {
                        datasource.ConnectOnStart = true;
                    }
                }
                // Exceptions from rendering or writing the file end in a message box; the caller
                // gets no result value.
                _Report.Render();
                _Report.ExportDocument(exportFormat, arqArqPathToSave);

            }
            catch (Exception err)
            {
                MessageBox.Show("Não foi possível exportar o relatório\nArquivo:" + relatorio + "\nOriginal message : " + err.Message);
            }
        }

        /// <summary>
        /// Exibe um relatório específico
        /// </summary>
        /// <param name="ReportName">Nome do arquivo do relatório</param>
        private static void StimulExibir(String ReportName)
        {
            // Shows a report with no parameters.
            StimulExibir(ReportName, new String[] { }, new Object[] { });
        }

        private static void StimulExibir(string ReportName, string Parametro, object Valor)
        {
            // Wraps a single name/value pair as one-element arrays.
            StimulExibir(ReportName, new string[] { Parametro }, new Object[] { Valor });
        }

        /// <summary>
        /// Loads a compiled report and rewires its connections in place rather than clearing them.
        /// The main database goes into the slot with the fixed alias, or positionally by index; a
        /// secondary supervisor or integration connection is then added or replaced. Parameters are
        /// applied and the report opens in a non-modal viewer.
        /// </summary>
        private static void StimulExibir(string ReportName, String[] Parametros, Object[] Valores)
        {
            string relatorio = "";
            string SolusAlias = "DBSolusConnection";
            // Report names containing "supervisor_pdv" use that alias for the secondary
            // connection, and all others use the cloud alias. This choice also selects which
            // lookup runs on dbConn.
            string supervisorPdvAlias = ReportName.Contains("supervisor_pdv") ? "supervisor_pdv" : "DBSOLUS_CLOUD";
            string ConnectionString = "";
            try
            {
                _Report = new StiReport();
                // Guards against a call before Conectar, which would otherwise build a path with
                // an empty subfolder.
                if (String.IsNullOrEmpty(DataBaseType))
                {
                    throw new Exception("DataBaseType não definido");
                }
                relatorio = Application.StartupPath + "\\Reports\\" + DataBaseType + "\\" + ReportName;
                _Report = StiReport.GetReportFromAssembly(relatorio);
                // The report already declares databases, so their slots are overwritten instead of
                // rebuilt.
                if (_Report.Dictionary.Databases.Count > 0)
                {
                    // Position of the database whose name equals the fixed alias, or -1 if the
                    // report has none by that name.
                    Int32 indexSolus = _Report.Dictionary.Databases.IndexOf(SolusAlias);

                    // se for maior que -1 então existe o indice DbSolusConnection no documento do relatorio
                    if (indexSolus > -1)
                    {
                        // Each stored connection is written into that one slot; Conectar stores
                        // exactly one, so the slot receives the main connection under its stored
                        // alias.
                        for (Int32 i = 0; i < StringsConexao.Count; i++)
                        {
                            if (DataBaseType == "INTERBASE")
                                _Report.Dictionary.Databases[indexSolus] = new StiFirebirdDatabase(StringsConexao[i].ConnectionName, StringsConexao[i].StringConnection);
                            else if (DataBaseType == "SQLSERVER")
                                _Report.Dictionary.Databases[indexSolus] = new StiSqlDatabase(StringsConexao[i].ConnectionName, StringsConexao[i].StringConnection);
                            else if (DataBaseType == "ACCESS")
                                _Report.Dictionary.Databases[indexSolus] = new StiOleDbDatabase(StringsConexao[i].ConnectionName, StringsConexao[i].StringConnection);
                        }
                    }
                    else
                    {
                        // Without the alias, the i-th declared database keeps its own name and
                        // takes the i-th stored connection string, so the report must declare at
                        // least as many databases as there are stored connections.
                        for (Int32 i = 0; i < StringsConexao.Count; i++)
                        {
                            if (DataBaseType == "INTERBASE")
                                _Report.Dictionary.Databases[i] = new StiFirebirdDatabase(_Report.Dictionary.Databases[i].Name, StringsConexao[i].StringConnection);
                            else if (DataBaseType == "SQLSERVER")
                                _Report.Dictionary.Databases[i] = new StiSqlDatabase(_Report.Dictionary.Databases[i].Name, StringsConexao[i].StringConnection);
                            else if (DataBaseType == "ACCESS")
                                _Report.Dictionary.Databases[i] = new StiOleDbDatabase(_Report.Dictionary.Databases[i].Name, StringsConexao[i].StringConnection);
                        }
                    }

                    // The secondary connection replaces the slot with its alias, or is appended if
                    // absent. It is skipped when the lookup returns null.
                    Int32 indexSpv = _Report.Dictionary.Databases.IndexOf(supervisorPdvAlias);
                    // Supervisor reports look up FindDbSupervisorPdv; all others look up
                    // FindDbIntegracao.
                    DatabaseConnection supervisorPdvCloudConn = supervisorPdvAlias == "supervisor_pdv" ? dbConn.FindDbSupervisorPdv() : dbConn.FindDbIntegracao();
                    if (supervisorPdvCloudConn != null)
                    {
                        ConnectionString = supervisorPdvCloudConn.LoadConnectionString();
                        if (indexSpv != -1)
                            _Report.Dictionary.Databases[indexSpv] = new StiSqlDatabase(supervisorPdvAlias, ConnectionString);
                        else
                            _Report.Dictionary.Databases.Add(new StiSqlDatabase(supervisorPdvAlias, ConnectionString));
                    }
                }
                else
                {
                    // The report declares no databases: add the stored connections, then append
                    // the secondary connection, which on this path always comes from
                    // FindDbIntegracao.
                    for (Int32 i = 0; i < StringsConexao.Count; i++)
                    {
                        if (DataBaseType == "INTERBASE")
                            _Report.Dictionary.Databases.Add(new StiFirebirdDatabase(StringsConexao[i].ConnectionName, StringsConexao[i].StringConnection));
                        else if (DataBaseType == "SQLSERVER")
                            _Report.Dictionary.Databases.Add(new StiSqlDatabase(StringsConexao[i].ConnectionName, StringsConexao[i].StringConnection));
                        else if (DataBaseType == "ACCESS")
                            _Report.Dictionary.Databases.Add(new StiOleDbDatabase(StringsConexao[i].ConnectionName, StringsConexao[i].StringConnection));
                    }

                    Int32 indexSpv = _Report.Dictionary.Databases.IndexOf(supervisorPdvAlias);
                    DatabaseConnection supervisorPdvCloudConn = dbConn.FindDbIntegracao();
                    if (supervisorPdvCloudConn != null)
                    {
                        ConnectionString = supervisorPdvCloudConn.LoadConnectionString();
                        _Report.Dictionary.Databases.Add(new StiSqlDatabase(supervisorPdvAlias, ConnectionString));
                    }
                }

                // Same timeout rule as printing: 30 seconds or less becomes 600.
                foreach (StiDataSource sqlSource in _Report.Dictionary.DataSources.Items)
                    if (((StiSqlSource)_Report.Dictionary.DataSources[sqlSource.Name]).CommandTimeout <= 30)
                        ((StiSqlSource)_Report.Dictionary.DataSources[sqlSource.Name]).CommandTimeout = 600;

                // setar parametros do component do relatorio
                if (Parametros != null && Parametros.Length > 0 && Valores != null && Valores.Length > 0)
                {
                    for (Int32 i = 0; i < Parametros.Length; i++)
                    {
                        if (Valores[i] is int)
                            _Report[Parametros[i]] = ConvertValue.ToInt(Valores[i]);
                        else if (Valores[i] is string)
                            _Report[Parametros[i]] = ConvertValue.ToString(Valores[i]);
                        else if (Valores[i] is bool)
                            _Report[Parametros[i]] = ConvertValue.ToBool(Valores[i]);
                        else if (Valores[i] is DateTime)
                            _Report[Parametros[i]] = ConvertValue.ToDateTime(Valores[i]);
                        else if (Valores[i] is decimal)
                            _Report[Parametros[i]] = ConvertValue.ToDecimal(Valores[i]);
                    }
                }

                // Supervisor reports finally re-point slot 0, keeping its name, to the secondary
                // connection string. That string is still empty when the lookup returned null.
                if (supervisorPdvAlias == "supervisor_pdv")
                    _Report.Dictionary.Databases[0] = new StiSqlDatabase(_Report.Dictionary.Databases[0].Name, ConnectionString);

                // Show(false) opens the viewer without blocking the caller.
                _Report.Show(false);
            }
            catch (Exception err)
            {
                // Unlike the other handlers, the message also includes the stack trace.
                MessageBox.Show("Não foi possível abrir o relatório\nArquivo:" + relatorio + "\nOriginal message : " + err.StackTrace + err.Message);
            }
        }

        /// <summary>
        /// Exibe um relatório específico
        /// <param name="ReportName">Nome do arquivo do relatório</param> 
        /// <param name="dadosExibir">DataSet que será exibido no relatório</param>
        /// </summary>
        private static void StimulExibir(String ReportName, DataSet dadosExibir)
        {
            // Shows a report fed only by the supplied DataSet: a ".mrt" template or a compiled
            // report, with its first table bound to the data source named DataSetName and no
            // connection changes.
            String relatorio = "";
            try
            {
                _Report = new StiReport();
                relatorio = Application.StartupPath + "\\Reports\\" + DataBaseType + "\\" + ReportName;

                if (ReportName.Contains(".mrt"))
                    _Report.Load(relatorio);
                else
                {
                    _Report = StiReport.GetReportFromAssembly(relatorio);
                }

                // Only Tables[0] is used; a DataSet with no tables, or a missing data source name,
                // throws and ends in the message box.
                _Report.DataSources[dadosExibir.DataSetName].DataTable = dadosExibir.Tables[0];
                _Report.Show(false);
            }
            catch (Exception err)
            {
                MessageBox.Show("Não foi possível abrir o relatório\nArquivo:" + relatorio + "\nOriginal message : " + err.Message);
            }
        }

        /// <summary>
        /// Exibe um report específico
        /// </summary>
        /// <param name="ReportName">Nome do report com a extensão</param>
        public static void Exibir(String ReportName)
        {
            // The case-insensitive extension picks the viewer: ".awr" goes to the external
            // executable, and any other name is loaded as a compiled Stimulsoft report.
            if (ReportName.ToLower().EndsWith(".awr"))
                AwrExibir(ReportName);
            else
                StimulExibir(ReportName);

        }

        public static void Exibir(String ReportName, String Parametro, Object Valor)
        {
            // For ".awr" reports the parameter is not passed on.
            if (ReportName.ToLower().EndsWith(".awr"))
                AwrExibir(ReportName);
            else
                StimulExibir(ReportName, Parametro, Valor);
        }

        public static void Exibir(String ReportName, String[] Parametros, Object[] Valores)
        {
            if (ReportName.ToLower().EndsWith(".awr"))
                AwrExibir(ReportName);
            else
                StimulExibir(ReportName, Parametros, Valores);
        }

        public static void Exibir(String ReportName, DataSet dadosExibir)
        {
            // Always uses Stimulsoft, so the ".awr" route is not available with a DataSet.
            StimulExibir(ReportName, dadosExibir);
        }

        public static Boolean Imprimir(String nomeRelatorio, String[] parametros, Object[] valores)
        {
            // Only ".dll" reports are printed; any other name returns false without a message.
            if (nomeRelatorio.ToLower().EndsWith(".dll"))
                return StimulImprimir(nomeRelatorio, parametros, valores);

            return false;
        }

        public static Boolean Imprimir(String nomeRelatorio, String parametro, object valor)
        {
            if (nomeRelatorio.ToLower().EndsWith(".dll"))
                return StimulImprimir(nomeRelatorio, parametro, valor);

            return false;
        }

        public static Boolean Imprimir(String nomeRelatorio)
        {
            if (nomeRelatorio.ToLower().EndsWith(".dll"))
                return StimulImprimir(nomeRelatorio);

            return false;
        }
        #endregion

        #region Métodos Exibição do Danfe

        /// <summary>
        /// Shows a report from the fixed Reports\SqlServer folder, whatever DataBaseType is,
        /// connected only to paramDB under its own alias. Problems are returned in msg, which stays
        /// null on success, instead of being shown.
        /// </summary>
        public static void ExibirDanfe(String ReportName, String Parametro, Object Valor, String paramDB, out  String msg)
        {
            String relatorio = "";
            msg = null;
            try
            {
                string dbConnection = paramDB;

                _Report = new StiReport();
                relatorio = Application.StartupPath + "\\Reports\\SqlServer\\" + ReportName;

                // A missing file is reported in msg without raising an exception.
                if (File.Exists(relatorio))
                {
                    _Report = StiReport.GetReportFromAssembly(relatorio);
                    _Report.Dictionary.Databases.Clear();
                    _Report.Dictionary.Databases.Add(new StiSqlDatabase("DbNfeConnection", dbConnection));

                    // A parameter is set only when both its name and value are non-null, and only
                    // for the five listed value types.
                    if (Parametro != null && Valor != null)
                    {
                        if (Valor is int)
                            _Report[Parametro] = ConvertValue.ToInt(Valor);
                        else if (Valor is string)
                            _Report[Parametro] = ConvertValue.ToString(Valor);
                        else if (Valor is bool)
                            _Report[Parametro] = ConvertValue.ToBool(Valor);
                        else if (Valor is DateTime)
                            _Report[Parametro] = ConvertValue.ToDateTime(Valor);
                        else if (Valor is decimal)
                            _Report[Parametro] = ConvertValue.ToDecimal(Valor);
                    }
                    _Report.Show(false);
                }
                else
                    msg = "Não foi possível localizar o arquivo do Danfe: " + relatorio;
            }
            catch (Exception err)
            {
                // Appending to a null msg works because string concatenation treats null as empty.
                msg += "\nNão foi possível exibir o danfe da nota " + Valor.ToString() + ".\nArquivo:" + relatorio + "\nOriginal message : " + err.Message;
            }
        }

        /// <summary>
        /// Prints straight to the named printer with no dialog and no file-existence check, so a
        /// missing file comes back in msg with false. On success it returns whether
        /// PrintDialogResult equals OK.
        /// </summary>
        public static Boolean ImprimirDanfe(String nomeRelatorio, String Parametro, Object Valor, String paramDB, String impressora, out  String msg)
        {
            String relatorio = "";
            msg = null;

            try
            {
                string dbConnection = paramDB;

                _Report = new StiReport();
                relatorio = Application.StartupPath + "\\Reports\\SqlServer\\" + nomeRelatorio;
                _Report = StiReport.GetReportFromAssembly(relatorio);
                _Report.Dictionary.Databases.Clear();
                _Report.Dictionary.Databases.Add(new StiSqlDatabase("DbNfeConnection", dbConnection));

                if (Parametro != null && Valor != null)
                {
                    if (Valor is int)
                        _Report[Parametro] = ConvertValue.ToInt(Valor);
                    else if (Valor is string)
                        _Report[Parametro] = ConvertValue.ToString(Valor);
                    else if (Valor is bool)
                        _Report[Parametro] = ConvertValue.ToBool(Valor);
                    else if (Valor is DateTime)
                        _Report[Parametro] = ConvertValue.ToDateTime(Valor);
                    else if (Valor is decimal)
                        _Report[Parametro] = ConvertValue.ToDecimal(Valor);
                }

                // The printer name is taken as given and not checked here.
                PrinterSettings impSettings = new PrinterSettings();
                impSettings.PrinterName = impressora;
                _Report.Print(false, impSettings);
                return _Report.PrinterSettings.PrintDialogResult == DialogResult.OK;

            }
            catch (Exception err)
            {
                msg = "Não foi possível imprimir o danfe da nota " + Valor.ToString() + ".\nArquivo:" + relatorio + "\nOriginal message : " + err.Message;
                return false;
            }
        }

        /// <summary>
        /// Renders and saves a PDF to caminhoArquivo. ReportName is used as the full path exactly
        /// as passed, not joined to the Reports folder. Errors are appended to msg with '|'
        /// separators.
        /// </summary>
        public static void gerarPDFDanfe(String ReportName, String Parametro, Object Valor, String paramDB, String caminhoArquivo, out  String msg)
        {
            String relatorio = "";
            msg = null;

            try
            {
                string dbConnection = paramDB;

                _Report = new StiReport();
                relatorio = ReportName;
                _Report = StiReport.GetReportFromAssembly(relatorio);
                _Report.Dictionary.Databases.Clear();
                _Report.Dictionary.Databases.Add(new StiSqlDatabase("DbNfeConnection", dbConnection));

                if (Parametro != null && Valor != null)
                {                    
                    if (Valor is int)
                        _Report[Parametro] = ConvertValue.ToInt(Valor);
                    else if (Valor is string)
                        _Report[Parametro] = ConvertValue.ToString(Valor);
                    else if (Valor is bool)
                        _Report[Parametro] = ConvertValue.ToBool(Valor);
                    else if (Valor is DateTime)
                        _Report[Parametro] = ConvertValue.ToDateTime(Valor);
                    else if (Valor is decimal)
                        _Report[Parametro] = ConvertValue.ToDecimal(Valor);
                }

                _Report.Render();
                _Report.ExportDocument(StiExportFormat.Pdf, caminhoArquivo);

            }
            catch (Exception err)
            {
                msg += "Não foi possível gerar o PDF do Danfe da NFe " + Valor.ToString() + ".|Arquivo:" + relatorio + "|Original message : " + err.Message + "|";
            }
        }

        #endregion

        #region Métodos Exibição do Relatório de CCe

        /// <summary>
        /// Same as ExibirDanfe but with no file-existence check, so a missing file arrives in msg
        /// through the exception.
        /// </summary>
        public static void ExibirCCe(String ReportName, String Parametro, Object Valor, String paramDB, out  String msg)
        {
            String relatorio = "";
            msg = null;
            try
            {
                string dbConnection = paramDB;

                _Report = new StiReport();
                relatorio = Application.StartupPath + "\\Reports\\SqlServer\\" + ReportName;
                _Report = StiReport.GetReportFromAssembly(relatorio);
                _Report.Dictionary.Databases.Clear();
                _Report.Dictionary.Databases.Add(new StiSqlDatabase("DbNfeConnection", dbConnection));
                
                if (Parametro != null && Valor != null)
                {
                    if (Valor is int)
                        _Report[Parametro] = ConvertValue.ToInt(Valor);
                    else if (Valor is string)
                        _Report[Parametro] = ConvertValue.ToString(Valor);
                    else if (Valor is bool)
                        _Report[Parametro] = ConvertValue.ToBool(Valor);
                    else if (Valor is DateTime)
                        _Report[Parametro] = ConvertValue.ToDateTime(Valor);
                    else if (Valor is decimal)
                        _Report[Parametro] = ConvertValue.ToDecimal(Valor);
                }
                _Report.Show(false);

            }
            catch (Exception err)
            {
                msg = "Não foi possível exibir a carta de correção " + Valor.ToString() + ".\nArquivo:" + relatorio + "\nOriginal message : " + err.Message;
            }
        }

        /// <summary>
        /// Prints directly to the named printer like ImprimirDanfe; errors are returned in msg
        /// together with false.
        /// </summary>
        public static Boolean ImprimirCCe(String nomeRelatorio, String Parametro, Object Valor, String paramDB, String impressora, out  String msg)
        {
            String relatorio = "";
            msg = null;
            try
            {
                string dbConnection = paramDB;

                _Report = new StiReport();
                relatorio = Application.StartupPath + "\\Reports\\SqlServer\\" + nomeRelatorio;
                _Report = StiReport.GetReportFromAssembly(relatorio);
                _Report.Dictionary.Databases.Clear();
                _Report.Dictionary.Databases.Add(new StiSqlDatabase("DbNfeConnection", dbConnection));

                if (Parametro != null && Valor != null)
                {
                    if (Valor is int)
                        _Report[Parametro] = ConvertValue.ToInt(Valor);
                    else if (Valor is string)
                        _Report[Parametro] = ConvertValue.ToString(Valor);
                    else if (Valor is bool)
                        _Report[Parametro] = ConvertValue.ToBool(Valor);
                    else if (Valor is DateTime)
                        _Report[Parametro] = ConvertValue.ToDateTime(Valor);
                    else if (Valor is decimal)
                        _Report[Parametro] = ConvertValue.ToDecimal(Valor);
                }

                PrinterSettings impSettings = new PrinterSettings();
                impSettings.PrinterName = impressora;
                _Report.Print(false, impSettings);
                return _Report.PrinterSettings.PrintDialogResult == DialogResult.OK;

            }
            catch (Exception err)
            {
                msg = "Não foi possível imprimir a carta de correção " + Valor.ToString() + ".\nArquivo:" + relatorio + "\nOriginal message : " + err.Message;
                return false;
            }
        }

        /// <summary>
        /// Same as gerarPDFDanfe: ReportName is the full path, the PDF is written to
        /// caminhoArquivo, and errors are appended to msg with '|' separators.
        /// </summary>
        public static void gerarPDFCCe(String ReportName, String Parametro, Object Valor, String paramDB, String caminhoArquivo, out  String msg)
        {
            String relatorio = "";
            msg = null;
            try
            {
                string dbConnection = paramDB;

                _Report = new StiReport();
                relatorio = ReportName;
                _Report = StiReport.GetReportFromAssembly(relatorio);
                _Report.Dictionary.Databases.Clear();
                _Report.Dictionary.Databases.Add(new StiSqlDatabase("DbNfeConnection", dbConnection));


                if (Parametro != null && Valor != null)
                {

                    if (Valor is int)
                        _Report[Parametro] = ConvertValue.ToInt(Valor);
                    else if (Valor is string)
                        _Report[Parametro] = ConvertValue.ToString(Valor);
                    else if (Valor is bool)
                        _Report[Parametro] = ConvertValue.ToBool(Valor);
                    else if (Valor is DateTime)
                        _Report[Parametro] = ConvertValue.ToDateTime(Valor);
                    else if (Valor is decimal)
                        _Report[Parametro] = ConvertValue.ToDecimal(Valor);
                }

                _Report.Render();
                _Report.ExportDocument(StiExportFormat.Pdf, caminhoArquivo);

            }
            catch (Exception err)
            {
                msg += "Não foi possível gerar o PDF da carta de correção de protocolo " + Valor.ToString() + ".|Arquivo:" + relatorio + "|Original message : " + err.Message + "|";
            }
        }

        #endregion

    }
}

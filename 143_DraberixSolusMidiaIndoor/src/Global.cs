/*
 * Holds process-wide state and helpers for the media app: the database connection settings and the
 * shared connection, its helper objects, and the loaded module configuration. ConectarDB opens the
 * Access database and assigns db, whose setter rebuilds dbu and sa under a lock on
 * primaryInstance. CarregarConfiguracao and RetornaIdTelas read through those objects, so a
 * connection must be set first. Other helpers classify media files by extension, read video
 * duration, hash files with MD5 and open edit forms in a given mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Threading;
using System.Data;
using Draberix.Models;
using System.Data.OleDb;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;
using Draberix.Dialog;

namespace Draberix.Solus.MidiaIndoor
{
public static class Global
{
    /// <summary>
    /// Connection parameters as last passed to ConectarDB, stored before any defaulting of the
    /// path.
    /// </summary>
    public static string _dbType;
    public static string _dbServerName;
    public static string _dbPath;
    public static string _dbUserName;
    public static string _dbPassword;

    static public string NomeEmpresa = String.Empty;

    /// <summary>
    /// Shared logger; GetMidiaType uses it to save any exception other than a thread abort.
    /// </summary>
    static public Draberix.Log_Events.LogEvents logEv = new Draberix.Log_Events.LogEvents();

    public static Action thStopThreads;

    public static System.Windows.Threading.DispatcherObject mainInstance;
    /// <summary>
    /// Lock object guarding db; it must be non-null before db is read or written, since lock on
    /// null throws ArgumentNullException.
    /// </summary>
    public static object primaryInstance;

    /// <summary>
    /// Null until CarregarConfiguracao finds a row in cfg_modulo.
    /// </summary>
    public static cfg_modulo ConfiguracaoSistema;

    static private DatabaseConnection _db;

    /// <summary>
    /// Only the last extension counts, so "clip.mp4.jpg" is an image, and "movie.mkv" falls back to
    /// image too.
    /// </summary>
    public static MidiaType GetMidiaType(string nome_midia)
    {
        // Image is the default, so unknown or missing extensions are treated as images.
        MidiaType mtRet = MidiaType.Imagem;
        try
        {
            // Path.GetExtension keeps the leading dot; the extension is lowered so matching
            // ignores case.
            switch ((System.IO.Path.GetExtension(nome_midia) ?? String.Empty).ToLowerInvariant())
            {
                case ".jpg":
                case ".bmp":
                case ".png":
                    mtRet = MidiaType.Imagem;
                    break;
                case ".avi":
                case ".divx":
                case ".mpeg":
                case ".mpg":
                case ".wmv":
                case ".mp4":
                    mtRet = MidiaType.Video;
                    break;
            }
        }
        catch (Exception ex)
        {
            // Thread aborts are not logged, so stopping a worker thread does not fill the log.
            if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                Global.logEv.Save(ex);
        }
        return mtRet;
    }

    static public DatabaseConnection db
    {
        get
        {
            lock (primaryInstance)
            {
                return _db;
            }
        }
        // dbu and sa are rebuilt from the new connection inside the same lock, so readers never
        // see a connection paired with helpers from the previous one.
        set
        {
            lock (primaryInstance)
            {
                _db = value;
                dbu = new dbUtils(_db);
                sa = new SqlAssistant(_db);
            }
        }
    }

    static public SqlAssistant sa;
    static public dbUtils dbu;

    /// <summary>
    /// The input is in 100-nanosecond units (ticks), so dividing by 10000 gives milliseconds;
    /// 600,000,000 becomes 60,000.
    /// </summary>
    public static double Convert100NanosecondsToMilliseconds(double nanoseconds){
        return nanoseconds * 1/10000;
    }

    public static TimeSpan GetVideoDuration(string path)
    {
        TimeSpan tsRet = new TimeSpan(0);
        try
        {
            // The Windows shell property System.Media.Duration holds the length in 100-nanosecond
            // units.
            Microsoft.WindowsAPICodePack.Shell.ShellFile file = Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(path);
            double nanoseconds;
            // If the value cannot be parsed, nanoseconds stays 0 and the zero duration is
            // returned; a null Value throws and is caught below.
            double.TryParse(file.Properties.System.Media.Duration.Value.ToString(), out nanoseconds);
            Console.WriteLine("NanaoSeconds: {0}", nanoseconds);
            if (nanoseconds > 0)
            {
                // Despite its name this holds seconds: 600,000,000 units gives 60,000 ms and then
                // 60, so the result is a 60-second TimeSpan.
                double milliseconds = (Convert100NanosecondsToMilliseconds(nanoseconds) / 1000);
                tsRet = new TimeSpan(0, 0, ConvertValue.ToInt(milliseconds));
            }
        }
        catch (Exception)
        {
            tsRet = new TimeSpan(0);
        }
        return tsRet;
    }

    public static string ApplicationDirectory;

    /// <summary>
    /// Opens the form in insert mode with no existing key and returns the new record's ID, or 0 if
    /// the user cancels.
    /// </summary>
    public static int Run(mdlBaseEdit E)
    {
        return Run(0, enmStatusForm.InsertMode, E);
    }
    private static int Run(int aCod, enmStatusForm aTipo, mdlBaseEdit E)
    {
        try
        {
            int Id = 0;
            E.ID.CentralObject = aCod;
            E.StatusForm = aTipo;
            // The ID is read only after the user confirms; a cancel or any exception yields 0.
            if (E.Confirmed())
            {
                Id = E.ID.ToInt();
            }
            return Id;
        }
        catch
        {
            return 0;
        }
    }
    /// <summary>
    /// A zero Code only shows the warning and leaves Code as 0; otherwise Code is replaced by Run's
    /// result, so it becomes 0 if the form is cancelled.
    /// </summary>
    public static void TelaDados(ref int Code, string xMsg_erro, mdlBaseEdit E)
    {
        if (Code != 0)
            Code = Run(Code, enmStatusForm.ViewMode, E);
        else
            Msg.Warning(xMsg_erro);
    }
    public static void TelaDados(ref int Code, enmStatusForm aTipo, string xMsg_erro, mdlBaseEdit E)
    {
        if (Code != 0)
            Code = Run(Code, aTipo, E);
        else
            Msg.Warning(xMsg_erro);
    }

    /// <summary>
    /// Retorna a chave primaria da tabela CDTELAS, verifica pelo nome da tabela
    /// </summary>
    /// <param name="aNomeTabela">Nome da tabela</param>
    /// <returns>Chave primaria</returns>
    public static int RetornaIdTelas(string aNomeTabela)
    {
        // Reads _db and dbu directly, without the lock, and needs both to be set by the db setter
        // first.
        return _db.SQL("SELECT IDTELAS FROM CDTELAS WHERE NOME_TABELA = " + dbu.QuotedStr(aNomeTabela)).ToInt();
    }

    public static System.Data.OleDb.OleDbConnection GetOleDbAccessConnection(string dbPath, string dbPassword)
    {
        // Jet 4.0 reads .mdb files; the connection is returned closed.
        System.Data.OleDb.OleDbConnection conn = 
            new System.Data.OleDb.OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Database Password={1};", dbPath, dbPassword));
        return conn;
    }

    public static DatabaseConnection CriaDatabaseConnection()
    {
        // Side effect: ApplicationDirectory is set to the process working directory, and the .mdb
        // is looked for there.
        Global.ApplicationDirectory = System.Environment.CurrentDirectory;
        string Path = Global.ApplicationDirectory + "\\DB_TABELA_DIGITAL.mdb";
        OleDbConnection conn = Global.GetOleDbAccessConnection(Path, "DB_PASSWORD_PLACEHOLDER");
        // Opening and closing right away checks that the file can be reached and the password
        // works, throwing here rather than on first query; the result is not assigned to db.
        conn.Open();
        conn.Close();

        DatabaseConnection dc = new DatabaseConnection("ACCESS", conn);

        return dc;
    }


    public static void ConectarDB(string dbType, string dbServerName, string dbPath, string dbUserName, string dbPassword)
    {
        Global._dbType = dbType;
        Global._dbServerName = dbServerName;
        Global._dbPath = dbPath;
        Global._dbUserName = dbUserName;
        Global._dbPassword = dbPassword;
        OleDbConnection conn;

        // An empty path falls back to DB_TABELA_DIGITAL.mdb in the working directory, but _dbPath
        // keeps the empty value passed in.
        if (String.IsNullOrEmpty(dbPath))
        {
            String Direction = System.Environment.CurrentDirectory;
            dbPath = Direction + "\\DB_TABELA_DIGITAL.mdb";
        }

        conn = Global.GetOleDbAccessConnection(dbPath, dbPassword);

        conn.Open();
        conn.Close();

        // Assigning through the property also creates dbu and sa for this connection.
        Global.db = new DatabaseConnection(dbType, conn);

    }

    public static string GeraMD5(string caminhoArquivo)
    {
        try
        {
            System.Security.Cryptography.MD5 md5CP = System.Security.Cryptography.MD5.Create();

            byte[] hashMD5;

            using (System.IO.FileStream fs = System.IO.File.OpenRead(caminhoArquivo))
            {
                hashMD5 = md5CP.ComputeHash(fs);
            }

            System.Text.StringBuilder NomeMD5 = new System.Text.StringBuilder();
            
            // Each byte becomes two uppercase hex digits, so the 16-byte MD5 gives a 32-character
            // string.
            for (int i = 0; i < hashMD5.Length; i++)
            {
                NomeMD5.Append(hashMD5[i].ToString("X2"));
            }

            return NomeMD5.ToString();
        }
        catch {
            // Any failure, such as a missing or locked file, returns an empty string instead of
            // throwing.
            return "";
        }
    }

    public static void CarregarConfiguracao()
    {
        // Reset first, so if cfg_modulo has no rows the configuration stays null.
        Global.ConfiguracaoSistema = null;
        DataSet ds_cfg_modulo = Global.db.AsDataset("select * from cfg_modulo");
        if (ds_cfg_modulo.Tables.Count > 0 && ds_cfg_modulo.Tables[0].Rows.Count > 0)
        {
            Global.ConfiguracaoSistema = new cfg_modulo();

            Global.ConfiguracaoSistema.caminho_imagem_background = ConvertValue.ToString("caminho_imagem_background", ds_cfg_modulo);
            Global.ConfiguracaoSistema.caminho_importacao_pacote = ConvertValue.ToString("caminho_importacao_pacote", ds_cfg_modulo);
            Global.ConfiguracaoSistema.dt_ultima_importacao_pacote = ConvertValue.ToDateTime("dt_ultima_importacao_pacote", ds_cfg_modulo);
            Global.ConfiguracaoSistema.imagem_background_tipo_preenchimento = ConvertValue.ToString("imagem_background_tipo_preenchimento", ds_cfg_modulo);

            Global.ConfiguracaoSistema.importa_pacote_auto_domingo = ConvertValue.ToBool("importa_pacote_auto_domingo", ds_cfg_modulo);
            Global.ConfiguracaoSistema.importa_pacote_auto_quarta = ConvertValue.ToBool("importa_pacote_auto_quarta", ds_cfg_modulo);
            Global.ConfiguracaoSistema.importa_pacote_auto_quinta = ConvertValue.ToBool("importa_pacote_auto_quinta", ds_cfg_modulo);
            Global.ConfiguracaoSistema.importa_pacote_auto_sabado = ConvertValue.ToBool("importa_pacote_auto_sabado", ds_cfg_modulo);
            Global.ConfiguracaoSistema.importa_pacote_auto_segunda = ConvertValue.ToBool("importa_pacote_auto_segunda", ds_cfg_modulo);
            Global.ConfiguracaoSistema.importa_pacote_auto_sexta = ConvertValue.ToBool("importa_pacote_auto_sexta", ds_cfg_modulo);
            Global.ConfiguracaoSistema.importa_pacote_auto_terca = ConvertValue.ToBool("importa_pacote_auto_terca", ds_cfg_modulo);
            Global.ConfiguracaoSistema.importacao_apaga_registro_antigo = ConvertValue.ToBool("importacao_apaga_registro_antigo", ds_cfg_modulo);
            Global.ConfiguracaoSistema.importacao_pacote_automatica = ConvertValue.ToBool("importacao_pacote_automatica", ds_cfg_modulo);

            DataSet ds_cfg_horario = Global.db.AsDataset("select * from cfg_importacao_horario");
            // The schedule list is created only when cfg_importacao_horario has rows; otherwise it
            // is not assigned here.
            if (ds_cfg_horario.Tables.Count > 0 && ds_cfg_horario.Tables[0].Rows.Count > 0)
            {
                Global.ConfiguracaoSistema.cfg_importacao_horario = new List<cfg_importacao_horario>();
                for (int i = 0; i < ds_cfg_horario.Tables[0].Rows.Count; i++)
                {
                    cfg_importacao_horario h = new cfg_importacao_horario();
                    h.horario = new TimeSpan(0, 0, 0);
                    string horario = ConvertValue.ToString("horario", i, ds_cfg_horario);
                    // Rows with an empty time are skipped, not added as midnight.
                    if (!String.IsNullOrEmpty(horario))
                    {
                        string[] sHora = horario.Split(new Char[] {':'});
                        // Hours and minutes come from the "HH:mm" text, so "08:30" gives 8 h 30
                        // min; seconds are always 0.
                        h.horario = new TimeSpan(ConvertValue.ToInt(sHora[0]), ConvertValue.ToInt(sHora[1]), 0);
                        Global.ConfiguracaoSistema.cfg_importacao_horario.Add(h);
                    }
                }
            }
        }
    }
}
}

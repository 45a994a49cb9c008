/*
 * Runs as a short background job on a point-of-sale machine. It uploads records queued in the
 * Akavache user cache to the Synoza service, moves NFP/Sintegra and CFe files from local folders
 * into server folders, and copies numbered event files (.100 to .108) to a server directory. Main
 * fixes the order: exception handling and logging, a single-instance check, the PDV configuration,
 * the cache upload, and then the file transfers, which a 60-second timer bounds. The paths that
 * CarregarParamBdLocal fills are shared static state read by EnviaArquivos, CopiarMover and Mover.
 * Most failures are logged and swallowed so that later steps still run.
 */
using Akavache;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Log;
using PDV.BL;
using PDV.BL.Classes;
using PDV.DL;
using PDV.DL.Tabelas;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PDV.Arq
{
    /// <summary>
    /// Every member is static and shares the fields below, so call order matters: Log needs
    /// DefinirLog to have run, and the transfer methods need the paths set by CarregarParamBdLocal.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Both flags are set together only by an argument that is exactly "send". Without it,
        /// CarregarParamBdLocal loads the paths but moves no NFP or CFe files.
        /// </summary>
        private static bool _transfereNFP;
        private static bool _transfereCFe;
        /// <summary>
        /// Local folder of event files, taken from param_pdv.dir_arq_local after
        /// FNC.TrataDirArqLocal. CopiarMover strips it from full paths to get bare names, Mover
        /// puts the bkpfiles folder under it, and EnviaArquivos does nothing while it is blank.
        /// </summary>
        private static string _pathArqLocal;
        /// <summary>
        /// The local NFP and CFe folders are derived from the local database path, and the server
        /// ones come from param_pdv. All four stay empty if the parameters fail to load.
        /// </summary>
        private static string _pathNFPLocal = "";
        private static string _pathNFPServer = "";
        private static string _pathCFeServer = "";
        private static string _pathCFeLocal = "";
        /// <summary>
        /// Destination for the event files. It stays null unless param_pdv loads, and Main calls
        /// MoverArquivoEvento only when it is set and the directory exists.
        /// </summary>
        private static string _pathServerFiles;
        /// <summary>
        /// -1 and the empty string below mean the value has not been read from the configuration;
        /// Main stops on either one.
        /// </summary>
        private static int _idEmpresa = -1;
        private static string _codPdv = "";
        /// <summary>
        /// DefinirTratamentoExcecao builds this instance. Handler exposes the same object, and
        /// Handler is what Main's catch, EncontraDiretorio and PDV_DAO receive.
        /// </summary>
        private static ExceptionHandler _winHandler;
        public static ExceptionHandler Handler { get; set; }
        /// <summary>
        /// Every DefinirLog call rebuilds _log and _logEntry; Log reuses the one entry and changes
        /// only its Message.
        /// </summary>
        private static LogWriter _log;
        private static AssemblyLogEntry _logEntry;

        /// <summary>
        /// Assigned to BlobCache.UserAccount on first use inside EnviarArquivoSqlLiteAsync, and
        /// only after the service connection succeeds.
        /// </summary>
        private static IBlobCache UserBlobCache;

        /// <summary>
        /// Servico remoto Synoza
        /// </summary>
        public static IServiceSynoza servicoSynoza;

        /// <summary>
        /// Steps run strictly in order, each gated by the one before. The configuration gives the
        /// company and PDV codes, a non-empty PDV code lets DefinirLog name the entry, and a
        /// company id other than -1 enables the upload and the file transfers. A second running
        /// copy makes this one stop without work. Any exception that escapes goes to Handler and
        /// skips all later steps.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                // Set before any BlobCache access, because Akavache uses the application name to
                // place its cache storage.
                BlobCache.ApplicationName = "DraberixPdv8";
                // The handler and the log must exist before anything else, since the catch below
                // and every Log call use them. The first log entry has no PDV code yet, so it is
                // named with "000".
                DefinirTratamentoExcecao();
                DefinirLog();

                // True means another process with the same name is already running.
                if (!ValidarInstanciaEmExecucao())
                {
                    if (FNC.CarregarArqConfigPdv())
                    {
                        _idEmpresa = bsPdv.ArqConfigPdv.IdEmpresa;
                        _codPdv = bsPdv.ArqConfigPdv.CodigoPdv;

                        if (_codPdv != "")
                        {
                            // Rebuilt now that the PDV code is known, so later entries carry it;
                            // for example, code "7" gives PDV007.
                            DefinirLog();

                            if (_idEmpresa != -1)
                            {
                                // Blocks until every cache upload group has finished. The exit
                                // timer below starts only after that, so upload time does not
                                // count against it.
                                EnviarArquivosSqlLite();

                                // Starts a 60-second timer whose continuation ends the process
                                // with exit code 0, capping the file-transfer steps that follow.
                                // If those finish first, Main simply returns. Under a debugger the
                                // exit is skipped.
                                Task.Delay(60 * 1000)
                                    .ContinueWith(t =>
                                    {
                                        if (!Debugger.IsAttached)
                                            Environment.Exit(0);
                                    });

                                // Loads the server paths and, with the send argument, moves NFP
                                // and CFe files. It must run before the check below because it
                                // fills _pathServerFiles.
                                CarregarParamBdLocal(args);

                                if (!string.IsNullOrEmpty(_pathServerFiles))
                                {
                                    // The normalized value is written back through ref; Mover
                                    // later concatenates it with bare file names.
                                    FNC.VerificaBarraDir(ref _pathServerFiles);
                                    if (Directory.Exists(_pathServerFiles))
                                        MoverArquivoEvento();
                                }
                            }
                            else
                                Log("Não foi possível carregar o código da empresa.");
                        }
                        else
                            Log("Não foi possível carregar o código do PDV.");
                    }
                    else
                        Log("Não foi possível carregar o arquivo de configuração do banco.");
                }
                else
                {
                    Stopwatch ez = new Stopwatch();
                    // Logs that another copy is running and calls Close on this process's Process
                    // object; Main then returns.
                    FinalizaProgramaAtual(ez);
                }
            }
            catch (Exception ex)
            {
                Handler.Handle(ex);
            }
        }

        /// <summary>
        /// Starts sw and a thread that polls it in a loop. Once 60 seconds have elapsed, the thread
        /// clears its flag, calls Close on the current process's Process object and leaves the
        /// loop.
        /// </summary>
        public static void FinalizaPrograma(Stopwatch sw)
        {
            sw.Start();
            var continua = true;
            var t = new Thread(() =>
            {
                do
                {
                    if (sw.Elapsed.TotalSeconds >= 60.0)
                    {
                        continua = false;
                        Process.GetCurrentProcess().Close();
                    }

                } while (continua);
            });
            t.Start();
        }
        /// <summary>
        /// Logs the duplicate-instance message, then calls Close on the Process object for this
        /// process.
        /// </summary>
        public static void FinalizaProgramaAtual(Stopwatch sw)
        {
            Log("Instância do PDV.ARQ em execução.");
            sw.Start();
            Process.GetCurrentProcess().Close();
        }

        /// <summary>
        /// Uploads every cached entry whose key contains "arquivo102", read as Arquivo102. A key is
        /// invalidated and the cache flushed only after GravaArquivo102SqlLite returns true, so
        /// refused entries stay cached for the next run. The loop gives up at the second refusal:
        /// with keys A, B and C where A and B are refused, C is never tried and the log reports 2.
        /// An exception from the cache read or the service call is logged and ends only this group.
        /// </summary>
        private static async Task EnviarArquivosSangriaSqlLiteAsync(IEnumerable<string> keys)
        {
            try
            {
                var erroPosicaoArquivo = 0;
                // Matching is by substring, so any key with "arquivo102" anywhere in it is picked.
                // keys is the single snapshot taken by EnviarArquivoSqlLiteAsync.
                var posicao102 = keys.FindAll(p => p.Contains("arquivo102"));
                foreach (var key in posicao102)
                {
                    var value1 = await UserBlobCache.GetObject<Arquivo102>(key);
                    var arq = value1;
                    var retorno = servicoSynoza.GravaArquivo102SqlLite(key, arq);
                    if (retorno)
                    {
                        // Flush right after Invalidate writes the removal out before the next key
                        // is handled.
                        await UserBlobCache.Invalidate(key);
                        await UserBlobCache.Flush();
                    }
                    else
                    {
                        erroPosicaoArquivo += 1;
                        // Two refusals end the loop, and the keys not yet tried stay in the cache.
                        if (erroPosicaoArquivo == 2)
                            break;
                    }
                }
                if(erroPosicaoArquivo > 0)
                {
                    Log(string.Format("{0} erros de arquivos de sangria ao fazer chamada EnviarArquivosSangriaSqlLiteAsync.", erroPosicaoArquivo));
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Same flow as the sangria upload, for keys containing "arquivo103", read as Arquivo103
        /// and sent with GravaArquivo103SqlLite.
        /// </summary>
        private static async Task EnviarArquivosSuprimentoSqlLiteAsync(IEnumerable<string> keys)
        {
            try
            {
                var erroPosicaoArquivo = 0;
                var posicao103 = keys.FindAll(p => p.Contains("arquivo103"));
                foreach (var key in posicao103)
                {
                    var value1 = await UserBlobCache.GetObject<Arquivo103>(key);
                    var arq = value1;
                    var retorno = servicoSynoza.GravaArquivo103SqlLite(key, arq);
                    if (retorno)
                    {
                        await UserBlobCache.Invalidate(key);
                        await UserBlobCache.Flush();
                    }
                    else
                    {
                        erroPosicaoArquivo += 1;
                        if (erroPosicaoArquivo == 2)
                            break;
                    }
                }
                if(erroPosicaoArquivo > 0)
                {
                    Log(string.Format("{0} erros de arquivos de suprimento ao fazer chamada EnviarArquivosSuprimentoSqlLiteAsync.", erroPosicaoArquivo));
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Same flow for "arquivo100" keys, read as Arquivo100 and sent with
        /// GravaArquivo100SqlLite.
        /// </summary>
        private static async Task EnviarArquivosVendaSqlLiteAsync(IEnumerable<string> keys)
        {
            try
            {
                var erroPosicaoArquivo = 0;
                var posicao100 = keys.FindAll(p => p.Contains("arquivo100"));
                foreach (var key in posicao100)
                {
                    var value1 = await UserBlobCache.GetObject<Arquivo100>(key);
                    var arq = value1;
                    var retorno = servicoSynoza.GravaArquivo100SqlLite(key, arq);
                    if (retorno)
                    {
                        await UserBlobCache.Invalidate(key);
                        await UserBlobCache.Flush();
                    }
                    else
                    {
                        erroPosicaoArquivo += 1;
                        if (erroPosicaoArquivo == 2)
                            break;
                    }
                }
                if(erroPosicaoArquivo > 0)
                {
                    Log(string.Format("{0} erros de arquivos de venda ao fazer chamada EnviarArquivosVendaSqlLiteAsync.", erroPosicaoArquivo));
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Same flow for "arquivo106" keys, read as Arquivo106 and sent with
        /// GravaArquivo106SqlLite.
        /// </summary>
        private static async Task EnviarArquivosCnfSqlLiteAsync(IEnumerable<string> keys)
        {
            try
            {
                var erroPosicaoArquivo = 0;
                var posicao106 = keys.FindAll(p => p.Contains("arquivo106"));
                foreach (var key in posicao106)
                {
                    var value1 = await UserBlobCache.GetObject<Arquivo106>(key);
                    var arq = value1;
                    var retorno = servicoSynoza.GravaArquivo106SqlLite(key, arq);
                    if (retorno)
                    {
                        await UserBlobCache.Invalidate(key);
                        await UserBlobCache.Flush();
                    }
                    else
                    {
                        erroPosicaoArquivo += 1;
                        if (erroPosicaoArquivo == 2)
                            break;
                    }
                }
                if(erroPosicaoArquivo > 0)
                {
                    Log(string.Format("{0} erros de arquivos de comprovante não fiscal ao fazer chamada EnviarArquivosCnfSqlLiteAsync.", erroPosicaoArquivo));
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Same flow for "arquivo107" keys, read as Arquivo107 and sent with
        /// GravaArquivo107SqlLite.
        /// </summary>
        private static async Task EnviarArquivosCancelamentoSqlLiteAsync(IEnumerable<string> keys)
        {
            try
            {
                var erroPosicaoArquivo = 0;
                var posicao107 = keys.FindAll(p => p.Contains("arquivo107"));
                foreach (var key in posicao107)
                {
                    var value1 = await UserBlobCache.GetObject<Arquivo107>(key);
                    var arq = value1;
                    var retorno = servicoSynoza.GravaArquivo107SqlLite(key, arq);
                    if (retorno)
                    {
                        await UserBlobCache.Invalidate(key);
                        await UserBlobCache.Flush();
                    }
                    else
                    {
                        erroPosicaoArquivo += 1;
                        if (erroPosicaoArquivo == 2)
                            break;
                    }
                }
                if(erroPosicaoArquivo > 0)
                {
                    Log(string.Format("{0} erros de arquivos de cancelamento ao fazer chamada EnviarArquivosCancelamentoSqlLiteAsync.", erroPosicaoArquivo));
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Same flow for "arquivo101" keys, read as Arquivo101 and sent with
        /// GravaArquivo101SqlLite.
        /// </summary>
        private static async Task EnviarArquivosAberturaSqlLiteAsync(IEnumerable<string> keys)
        {
            try
            {
                var erroPosicaoArquivo = 0;
                var posicao101 = keys.FindAll(p => p.Contains("arquivo101"));
                foreach (var key in posicao101)
                {
                    var value1 = await UserBlobCache.GetObject<Arquivo101>(key);
                    var arq = value1;
                    var retorno = servicoSynoza.GravaArquivo101SqlLite(key, arq);
                    if (retorno)
                    {
                        await UserBlobCache.Invalidate(key);
                        await UserBlobCache.Flush();
                    }
                    else
                    {
                        erroPosicaoArquivo += 1;
                        if (erroPosicaoArquivo == 2)
                            break;
                    }
                }
                if(erroPosicaoArquivo > 0)
                {
                    Log(string.Format("{0} erros de arquivos de abertura ao fazer chamada EnviarArquivosAberturaSqlLiteAsync.", erroPosicaoArquivo));
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Same flow for "arquivo104" keys, read as Arquivo104 and sent with
        /// GravaArquivo104SqlLite.
        /// </summary>
        private static async Task EnviarArquivosFechamentoSqlLiteAsync(IEnumerable<string> keys)
        {
            try
            {
                var erroPosicaoArquivo = 0;
                var posicao104 = keys.FindAll(p => p.Contains("arquivo104"));
                foreach (var key in posicao104)
                {
                    var value1 = await UserBlobCache.GetObject<Arquivo104>(key);
                    var arq = value1;
                    var retorno = servicoSynoza.GravaArquivo104SqlLite(key, arq);
                    if (retorno)
                    {
                        await UserBlobCache.Invalidate(key);
                        await UserBlobCache.Flush();
                    }
                    else
                    {
                        erroPosicaoArquivo += 1;
                        if (erroPosicaoArquivo == 2)
                            break;
                    }
                }
                if(erroPosicaoArquivo > 0)
                {
                    Log(string.Format("{0} erros de arquivos de fechamento ao fazer chamada EnviarArquivosFechamentoSqlLiteAsync.", erroPosicaoArquivo));
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Same flow for "arquivo105" keys, read as Arquivo105 and sent with
        /// GravaArquivo105SqlLite.
        /// </summary>
        private static async Task EnviarArquivosMapaResumoSqlLiteAsync(IEnumerable<string> keys)
        {
            try
            {
                var erroPosicaoArquivo = 0;
                var posicao105 = keys.FindAll(p => p.Contains("arquivo105"));
                foreach (var key in posicao105)
                {
                    var value1 = await UserBlobCache.GetObject<Arquivo105>(key);
                    var arq = value1;
                    var retorno = servicoSynoza.GravaArquivo105SqlLite(key, arq);
                    if (retorno)
                    {
                        await UserBlobCache.Invalidate(key);
                        await UserBlobCache.Flush();
                    }
                    else
                    {
                        erroPosicaoArquivo += 1;
                        if (erroPosicaoArquivo == 2)
                            break;
                    }
                }
                if(erroPosicaoArquivo > 0)
                {
                    Log(string.Format("{0} erros de arquivos de mapa resumo ao fazer chamada EnviarArquivosMapaResumoSqlLiteAsync.", erroPosicaoArquivo));
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Same flow for "arquivo108" keys, read as Arquivo108, with one difference. The check
        /// after the increment is true at once, so the first refusal ends the loop and the log then
        /// reports 1.
        /// </summary>
        private static async Task EnviarArquivosAcaoOperadorSqlLiteAsync(IEnumerable<string> keys)
        {
            try
            {
                var erroPosicaoArquivo = 0;
                var posicao108 = keys.FindAll(p => p.Contains("arquivo108"));
                foreach (var key in posicao108)
                {
                    var value1 = await UserBlobCache.GetObject<Arquivo108>(key);
                    var arq = value1;
                    var retorno = servicoSynoza.GravaArquivo108SqlLite(key, arq);
                    if (retorno)
                    {
                        await UserBlobCache.Invalidate(key);
                        await UserBlobCache.Flush();
                    }
                    else
                    {
                        erroPosicaoArquivo += 1;
                        if (erroPosicaoArquivo > 0)
                            break;
                    }
                }
                if(erroPosicaoArquivo > 0)
                {
                    Log(string.Format("{0} erros de arquivos de log de operador ao fazer chamada EnviarArquivosAcaoOperadorSqlLiteAsync.", erroPosicaoArquivo));
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Sets up Handler to write handled exceptions to a text file under the "Base" policy. Main
        /// calls this first so that later catch blocks and PDV_DAO get a handler.
        /// </summary>
        private static void DefinirTratamentoExcecao()
        {
            HandlerOutput handlerOut = new HandlerOutput { WriteInTextFile = true };
            _winHandler = new ExceptionHandler();
            _winHandler.AddDraberixHandlerPolicies(handlerOut, null);
            _winHandler.Settings.POLICY = "Base";
            Handler = _winHandler;
        }

        /// <summary>
        /// Overwrites the message of the shared entry and writes it. This throws if DefinirLog has
        /// not run, because _log and _logEntry start null.
        /// </summary>
        private static void Log(string msg)
        {
            _logEntry.Message = msg;
            _log.Write(_logEntry);
        }

        /// <summary>
        /// Builds a writer for text files in a Logs folder under the current directory, then builds
        /// a new entry whose name carries the PDV code padded to three digits.
        /// </summary>
        private static void DefinirLog()
        {
            // On the first call, which comes from Main before the configuration is loaded, this
            // check keeps _codPdv empty.
            if (!bsPdv.ArqConfigPdv.IsNull())
                _codPdv = bsPdv.ArqConfigPdv.CodigoPdv;

            _log = new LogWriter
            {
                Settings =
                {
                    LOG_EVENT_FILE_DIRECTORY = DirectoryHelper.GetCurrentDirectoryPath() +@"Logs\",
                    CREATE_LOG_BY_DATE = true,
                    USE_DATABASE_TRACE = false,
                    WRITE_LOG_ON_INFO_ENTRY = true,
                    USE_TEXT_FILE_TRACE = true
                }
            };

            _logEntry = new AssemblyLogEntry();
            var pdv = "";
            double id = 0;

            // Converting to a number lets the "000" format pad it. "7" becomes 7 and then "007",
            // an empty code leaves 0 and gives "000", and 1234 keeps all digits as "1234". A
            // non-numeric code throws here and reaches Main's catch.
            if (_codPdv != "")
            {
                id = Convert.ToDouble(_codPdv);
            }

            pdv = id.ToString("000");

            // Under a debugger the entry gets a fixed suffix; otherwise the PDV prefix goes before
            // the new entry's existing EntryName.
            if (Debugger.IsAttached)
            {
                _logEntry.EntryName = "PDV" + pdv + "Arq.svhost";
            }
            else
            {
                _logEntry.EntryName = "PDV" + pdv + _logEntry.EntryName;
            }
        }

        /// <summary>
        /// Returns true when another process has this process's name but a different Id; the Id
        /// comparison keeps the current process itself from counting.
        /// </summary>
        private static bool ValidarInstanciaEmExecucao()
        {
            Process process = null;
            var processoAtual = Process.GetCurrentProcess();
            process = Process.GetProcessesByName(processoAtual.ProcessName).FirstOrDefault(p => p.Id != processoAtual.Id);

            return process != null;
        }

        #region Envio de arquivos SqlLite

        /// <summary>
        /// Opens a fresh Synoza proxy, reads the cache key list once and sends nine record types in
        /// a fixed order: 102, 103 and 100 first, then 106 and 107, then 101, 104, 105 and 108.
        /// Before the second and third groups, the connection is re-checked through the existing
        /// proxy, and a failed check skips only that group. Each type is waited on before the next
        /// starts, so they never overlap. Nothing is sent when the first connection fails.
        /// </summary>
        public static async Task EnviarArquivoSqlLiteAsync()
        {
            try
            {
                bool conectado = ConectaServicoSynoza(true);

                if (conectado)
                {
                    // Reached only after a successful connection, so a failed connection leaves
                    // the cache unopened.
                    if (UserBlobCache == null)
                        UserBlobCache = BlobCache.UserAccount;

                    // GetAllKeys is an observable, and FirstOrDefaultAsync takes its first result
                    // as the snapshot every group filters. Keys added during the upload wait for
                    // the next run.
                    var keys = await UserBlobCache.GetAllKeys().FirstOrDefaultAsync();

                    var taskArquivoSangria = EnviarArquivosSangriaSqlLiteAsync(keys);
                    taskArquivoSangria.Wait();

                    var taskArquivoSuprimento = EnviarArquivosSuprimentoSqlLiteAsync(keys);
                    taskArquivoSuprimento.Wait();

                    var taskArquivoVenda = EnviarArquivosVendaSqlLiteAsync(keys);
                    taskArquivoVenda.Wait();

                    // false reuses the proxy built above and only asks whether the service still
                    // answers.
                    conectado = ConectaServicoSynoza(false);

                    if (conectado)
                    {
                        var taskArquivoCnf = EnviarArquivosCnfSqlLiteAsync(keys);
                        taskArquivoCnf.Wait();

                        var taskArquivoCancelamento = EnviarArquivosCancelamentoSqlLiteAsync(keys);
                        taskArquivoCancelamento.Wait();
                    }

                    conectado = ConectaServicoSynoza(false);

                    if (conectado)
                    {
                        var taskArquivoAbertura = EnviarArquivosAberturaSqlLiteAsync(keys);
                        taskArquivoAbertura.Wait();

                        var taskArquivoFechamento = EnviarArquivosFechamentoSqlLiteAsync(keys);
                        taskArquivoFechamento.Wait();

                        var taskArquivoMapaResumo = EnviarArquivosMapaResumoSqlLiteAsync(keys);
                        taskArquivoMapaResumo.Wait();

                        var taskArquivoAcaoOperador = EnviarArquivosAcaoOperadorSqlLiteAsync(keys);
                        taskArquivoAcaoOperador.Wait();
                    }
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Runs the async upload on a thread-pool thread and blocks the caller until it completes,
        /// so the inner Wait calls block that pool thread rather than Main's own.
        /// </summary>
        public static void EnviarArquivosSqlLite()
        {
            var task = Task.Run(async () => await EnviarArquivoSqlLiteAsync());
            task.Wait();
        }

        #endregion

        /// <summary>
        /// Needs a local database connection. Without one, it still sets PDVDAO and logs, but
        /// leaves every path unset. With one, it reads param_pdv for the company, fills the path
        /// fields and optionally starts the NFP and CFe transfers.
        /// </summary>
        private static void CarregarParamBdLocal(string[] args)
        {
            if (FNC.TentarConectarDbLocal(bsPdv.ArqConfigPdv))
            {
                bsPdv.PDVDAO = new PDV_DAO(bsPdv.dbLocal, Handler);

                param_pdv paramPdv = bsPdv.PDVDAO.CarregaParamPdv(_idEmpresa);

                if (paramPdv != null)
                {
                    // The normalized value is written back into paramPdv before it is copied to
                    // _pathArqLocal.
                    paramPdv.dir_arq_local = FNC.TrataDirArqLocal(paramPdv.dir_arq_local);

                    _pathArqLocal = paramPdv.dir_arq_local;
                    // Both local folders sit beside the database folder: C:\PDV\DB\DBPDV.FDB
                    // becomes C:\PDV\NFP\ and C:\PDV\CFE\. Replace is case-sensitive, so a
                    // LocalDbName without that exact text is kept unchanged.
                    _pathNFPLocal = bsPdv.ArqConfigPdv.LocalDbName.Replace("DB\\DBPDV.FDB", "NFP\\");
                    _pathNFPServer = paramPdv.dir_arq_nfp;
                    _pathServerFiles = paramPdv.dir_arq_servidor;
                    _pathCFeLocal = bsPdv.ArqConfigPdv.LocalDbName.Replace("DB\\DBPDV.FDB", "CFE\\");
                    _pathCFeServer = paramPdv.dir_arq_cfe;

                    // Only an exact, case-sensitive "send" argument turns on both transfers; any
                    // other argument is ignored.
                    foreach (var arg in args)
                    {
                        if (arg.Equals("send"))
                        {
                            _transfereNFP = true;
                            _transfereCFe = true;
                        }
                    }

                    if (!string.IsNullOrEmpty(_pathNFPServer))
                        FNC.VerificaBarraDir(ref _pathNFPServer);

                    if (_transfereNFP == true)
                    {
                        DirectoryInfo dirLocal = new DirectoryInfo(_pathNFPLocal);

                        // A drive root such as C:\ has no Parent and is skipped, while a UNC path
                        // starting with two backslashes is still walked.
                        if (dirLocal.Parent != null || dirLocal.FullName.StartsWith(@"\\"))
                        {
                            EncontraDiretorio(_pathNFPLocal, "sintegra");
                        }
                    }

                    if(_transfereCFe == true)
                    {
                        DirectoryInfo dirLocal = new DirectoryInfo(_pathCFeLocal);

                        if (dirLocal.Parent != null || dirLocal.FullName.StartsWith(@"\\"))
                        {
                            EncontraDiretorio(_pathCFeLocal, "cfe");
                        }
                    }
                }
                else
                    Log("Não foi possível carregar os dados da tabela \"param_pdv ou param_geral\". ");
            }
            else
            {
                bsPdv.PDVDAO = new PDV_DAO(bsPdv.dbLocal, Handler);
                Log("Não foi possível conectar no banco local.");
            }
        }

        /// <summary>
        /// Walks the tree depth-first and sends files only from leaf folders, meaning folders
        /// without subfolders. Files in a folder that has subfolders are not sent. Any subfolder
        /// whose full path contains "backup" (case-sensitive) is skipped along with everything
        /// below it. For NFP\A\B, where B has no subfolders, only B's files reach EnviaArquivos. A
        /// missing folder is ignored, and exceptions go to Handler.
        /// </summary>
        private static void EncontraDiretorio(string local, string tipoArquivo)
        {
            try
            {
                if (Directory.Exists(local))
                {
                    var directories = Directory.GetDirectories(local);

                    if (directories.Length > 0)
                    {
                        foreach (var directory in directories)
                        {
                            if (!directory.Contains("backup"))
                                EncontraDiretorio(directory, tipoArquivo);
                        }
                    }
                    else
                    {
                        EnviaArquivos(local, tipoArquivo);
                    }
                }
            }
            catch (Exception e)
            {
                Handler.Handle(e);
            }
        }

        /// <summary>
        /// Sends every file of one leaf folder to the server tree for its type. "SINTEGRA" and
        /// "CFE" are compared in upper case, and any other type does nothing. It runs only while
        /// _pathArqLocal is non-blank; a null value throws there and the catch logs it.
        /// </summary>
        private static void EnviaArquivos(string diretorioLocal, string tipoArquivo)
        {
            // Starts as the NFP server path and is updated per file, so the catch message names
            // the last destination tried.
            var path = _pathNFPServer;

            try
            {
                if (_pathArqLocal.Trim() != "")
                {
                    var diretorio = new DirectoryInfo(diretorioLocal);
                    var arquivos = diretorio.GetFiles();

                    // Pumps pending Windows messages before the transfer loop.
                    Application.DoEvents();

                    if (tipoArquivo.ToUpper() == "SINTEGRA")
                    {
                        if (_pathNFPServer.IsNotNullOrEmpty())
                        {
                            foreach (var arqs in arquivos)
                            {
                                string pathArquivoLocal = arqs.FullName;
                                // The sub-path under the server folder comes from
                                // FNC.CriaEstruturaPastasNFP, given the file's full path and the
                                // PDV code. The folder is created when missing before the file is
                                // moved there.
                                string dirServ = _pathNFPServer + FNC.CriaEstruturaPastasNFP(pathArquivoLocal, bsPdv.ArqConfigPdv.CodigoPdv);

                                if (!Directory.Exists(dirServ))
                                    Directory.CreateDirectory(dirServ);

                                path = dirServ + "\\";

                                FileHelper.Move(arqs.FullName, path);
                            }
                        }
                    }
                    else if (tipoArquivo.ToUpper() == "CFE")
                    {
                        if (_pathCFeServer.IsNotNullOrEmpty())
                        {
                            foreach (var arqs in arquivos)
                            {
                                // The destination comes from the file's creation time. Month 3 is
                                // padded to "03", and upper-casing its first character leaves
                                // digits unchanged, so the file lands in <server>\<year> - 03\PDV
                                // plus the padded code. The backup path mirrors that layout under
                                // the local backup folder.
                                DateTime creationTime = arqs.CreationTime;
                                string m = creationTime.Month.ToString().PadLeft(2, '0');
                                string dirServ = _pathCFeServer + "\\" + creationTime.Year.ToString() + " - " + m.Substring(0, 1).ToUpper() + m.Substring(1) + "\\PDV" + bsPdv.ArqConfigPdv.CodigoPdv.FillToLeft('0', 3);
                                string pathBackup = _pathCFeLocal + "\\backup\\" + creationTime.Year.ToString() + " - " + m.Substring(0, 1).ToUpper() + m.Substring(1) + "\\PDV" + bsPdv.ArqConfigPdv.CodigoPdv.FillToLeft('0', 3) + "\\";

                                if (!Directory.Exists(dirServ))
                                    Directory.CreateDirectory(dirServ);

                                path = dirServ + "\\";

                                // Copies the file to the server and moves the local one into the
                                // backup path only after the copy shows up on the server.
                                MoverNFPCFE(arqs.FullName, path, pathBackup, arqs.Name);
                            }

                            // Runs after each leaf folder's files: it prunes old backup
                            // subfolders, then removes empty folders from the local CFe root.
                            ApagaBackupsCFe(_pathCFeLocal + "\\backup");
                            ApagaPastasVaziasCFeLocal(_pathCFeLocal);
                        }
                    }
                }
                else
                {
                    Log(" Não foi possível enviar o arquivo " + tipoArquivo + " da pasta local para o servidor!");
                }
            }
            catch (Exception e)
            {
                Log("Falha ao enviar do diretorio local (" + diretorioLocal + ") para o servidor (" + path + ") os arquivos " + tipoArquivo + "!\n" + e);
            }
        }

        /// <summary>
        /// Sends event files by extension, in the same order as the cache upload. Each extension is
        /// handled on its own, so one failing does not stop the next, and anything that still
        /// escapes is swallowed here.
        /// </summary>
        private static void MoverArquivoEvento()
        {
            try
            {
                CopiarMover("*.102");
                CopiarMover("*.103");
                CopiarMover("*.100");
                CopiarMover("*.106");
                CopiarMover("*.107");
                CopiarMover("*.101");
                CopiarMover("*.104");
                CopiarMover("*.105");
                CopiarMover("*.108");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies each local file that matches the pattern to the server folder with
        /// FileHelper.CopySecurity. When that reports success, it waits 400 ms and calls Mover to
        /// confirm and archive the file. A refused copy is logged and the file stays in place for a
        /// later run.
        /// </summary>
        private static void CopiarMover(string tipo)
        {
            try
            {
                var fileList102 = FNC.CarregarNomeArquivo(_pathArqLocal, tipo);

                foreach (var file in fileList102)
                {
                    // Removing the folder prefix leaves the bare name, which Mover looks up in the
                    // server folder: with _pathArqLocal C:\ARQ\, C:\ARQ\x.102 gives x.102.
                    var fileName = file.Replace(_pathArqLocal, "");
                    Exception ex = null;

                    if (FileHelper.CopySecurity(file, _pathServerFiles))
                    {
                        Thread.Sleep(400);
                        Mover(file, fileName);
                    }
                    else
                    {
                        Log("Erro ao copiar arquivo " + file + tipo + ". " + (ex?.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                Log("Erro ao copiar arquivo " + tipo + ". " + ex.Message);
            }
        }

        /// <summary>
        /// Archives a local event file only once a file of the same name is seen in the server
        /// folder. It makes at most three passes. A pass that finds the file moves the local copy
        /// into bkpfiles under _pathArqLocal and stops; otherwise it copies again and waits 400 ms.
        /// After the third copy, the loop logs and stops without another check, leaving the local
        /// file where it is.
        /// </summary>
        private static void Mover(string arquivo, string nome)
        {
            try
            {
                int i = 0;

                while (i < 3)
                {
                    if (File.Exists(_pathServerFiles + nome))
                    {
                        FileHelper.Move(arquivo, _pathArqLocal + "bkpfiles\\", true, true);
                        break;
                    }
                    else
                    {
                        FileHelper.Copy(arquivo, _pathServerFiles, true, false);
                        Thread.Sleep(400);
                    }

                    i++;

                    if (i == 3)
                    {
                        Log("Erro ao copiar/mover arquivo " + nome + ". ");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log("Erro ao mover arquivo " + nome + ". " + ex.Message);
            }
        }

        /// <summary>
        /// Same three-pass confirm-then-move scheme as Mover, except that each pass first waits 400
        /// ms and the local file goes to pathBackup. The worst case is about 2.4 s per file: three
        /// waits before the checks and three after the copies.
        /// </summary>
        private static void MoverNFPCFE(string arquivo, string path, string pathBackup, string arquivoNome)
        {
            try
            {
                int i = 0;

                while (i < 3)
                {
                    Thread.Sleep(400);

                    if (File.Exists(path + arquivoNome))
                    {
                        FileHelper.Move(arquivo, pathBackup, true, true);
                        break;
                    }
                    else
                    {
                        FileHelper.Copy(arquivo, path);
                        Thread.Sleep(400);
                    }

                    i++;

                    if (i == 3)
                    {
                        Log("Erro ao copiar/mover arquivo " + arquivo + ". ");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log("Erro ao mover arquivo " + arquivo + ". " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes, with all their contents, backup subfolders created more than 124 days before
        /// the backup folder itself. t1 is already the folder's creation time minus 62 days, and
        /// the comparison subtracts 62 more. For a backup folder created on day D, subfolders
        /// created from D-124 onward are kept. The cutoff is measured from that folder's creation
        /// time, not from today.
        /// </summary>
        private static void ApagaBackupsCFe(string pathBackup)
        {
            try
            {
                if (!Directory.Exists(pathBackup))
                {
                    return;
                }

                DateTime t1 = File.GetCreationTime(pathBackup);
                t1 = t1.AddDays(-62);

                DirectoryInfo di = new DirectoryInfo(pathBackup);
                DirectoryInfo[] dirs = di.GetDirectories();

                for (int c1 = 0; c1 < dirs.Count(); c1++)
                {
                    if (dirs[c1].CreationTime < t1.AddDays(-62))
                        dirs[c1].Delete(true);
                }
            }
            catch (Exception ex)
            {
                Log("Erro ao apagar arquivos da pasta de " + _pathArqLocal + @" cfe\backup. " + ex.Message);
            }
        }

        /// <summary>
        /// Removes each direct subfolder of the local CFe root that holds no file at any depth,
        /// except "backup" (in any case) and the current-month folder. That folder's name uses the
        /// current culture's month name with its first letter capitalized, so "março" gives
        /// "&lt;year&gt; - Março". It is matched against the full path built by appending that name
        /// to pathCfe.
        /// </summary>
        private static void ApagaPastasVaziasCFeLocal(string pathCfe)
        {
            try
            {
                var dtfi = DateTimeFormatInfo.CurrentInfo;
                var mesAtual = dtfi.GetMonthName(DateTime.Now.Month);
                var anoMesAtual = DateTime.Now.Year.ToString() + " - " + mesAtual.Substring(0, 1).ToUpper() + mesAtual.Substring(1);
                var pastaAtual = pathCfe + anoMesAtual;

                DirectoryInfo di = new DirectoryInfo(pathCfe);
                DirectoryInfo[] dirs = di.GetDirectories();

                for (int c1 = 0; c1 < dirs.Count(); c1++)
                {
                    if (dirs[c1].FullName != pastaAtual && dirs[c1].Name.ToLower() != "backup")
                    {
                        DirectoryInfo dirsFile = new DirectoryInfo(dirs[c1].FullName);
                        FileInfo[] files = dirsFile.GetFiles("*", SearchOption.AllDirectories);
                        // Empty subfolders inside the folder count as empty too, so the whole
                        // empty tree is deleted.
                        if(files.Count() < 1)
                            dirs[c1].Delete(true);
                    }
                }
            }
            catch (Exception ex)
            {
                Log("Erro ao apagar pasta vazia de " + _pathArqLocal + ex.Message);
            }
        }


        /// <summary>
        /// Passing true builds a new proxy from UrlSrvSynoza; passing false only asks the existing
        /// proxy. Any exception, including having no proxy yet, yields false.
        /// </summary>
        private static bool ConectaServicoSynoza(bool criaNovaConexao)
        {
            var retorno = false;

            try
            {
                // ex stays null when no new proxy is built, so the check below runs against
                // whatever proxy an earlier call left in servicoSynoza.
                Exception ex = null;

                if (criaNovaConexao)
                {
                    FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out servicoSynoza, out ex);
                }

                // When building the proxy reports an error through ex, the connection check is
                // skipped and false is returned.
                if (ex == null)
                {
                    retorno = servicoSynoza.VerificaConexao();
                }
            }
            catch
            {
                retorno = false;
            }
            return retorno;
        }
    }
}

/*
 * Drives the import of PDV event files. ProcessarEventos runs a CSV step and then a fixed series
 * of XML steps, one per file extension, followed by SQLite-cache steps, each group gated by a
 * parameter flag. Each XML step loads the files of one extension from the configured server folder
 * and hands load failures to VerificaErroCarregamento. It then sorts the parsed records by a date,
 * keeping file names aligned, and passes them one at a time to a Recebe* method whose outcome is
 * read from the shared _msgInf and _msgExcecao fields. MoverArquivo files a source file into a
 * dated Processado folder or into NaoProcessados. The other helpers check the database for an
 * already imported opening or closing and can delete a stale closing so it is imported again.
 */
using FirebirdSql.Data.FirebirdClient;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Log;
using Draberix.Framework.Windows.Handling;
using Draberix.Solus.GB;
using PDV.BL;
using PDV.BL.Classes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Draberix.Framework.Windows.Management;
using Akavache;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {
        /// <summary>
        /// Files a source file by outcome. With reprocessamento, only a processed file that still
        /// exists is moved, and nothing happens otherwise. A normal processed file is moved unless
        /// processadoAnteriormente is set, and then its copy in caminhoLocal is deleted. An
        /// unprocessed file is either serialized from instancia into NaoProcessados or, when
        /// excecao is set, moved there as it is.
        /// </summary>
        public static void MoverArquivo(string codPdv, bool processou, string caminhoArquivo, object instancia, string caminhoLocal, bool reprocessamento, bool processadoAnteriormente, bool excecao)
        {
            // Passed by ref because the concatenations below append folder names straight onto
            // caminhoLocal with no separator, so they rely on the path as adjusted here.
            FNC.VerificaBarraDir(ref caminhoLocal);
            // A null or empty PDV code becomes "0", so the target folder name can always be built.
            // VerificaErroCarregamento relies on this when it passes null.
            codPdv = codPdv.IsNullOrEmpty() ? "0" : codPdv;

            var fileInfo = new FileInfo(caminhoArquivo);
            var fileFullName = fileInfo.FullName;
            // The month comes from the file's creation time, padded to two digits. The year in
            // dirMove comes from the current clock, so the folder name mixes the two sources.
            var month = (fileInfo.CreationTime.Month.ToString()).PadLeft(2, '0');

            month = FNC.ConverteDigitoDataArquivos(month);

            // The folder name is Processado, then the current year, " - ", the converted month,
            // and then "PDV" followed by the code filled with '0' to three characters.
            string dirMove = caminhoLocal + "Processado\\" + DateTime.Now.Year.ToString() + " - " + month
                + "\\PDV" + codPdv.FillToLeft('0', 3);

            // The folder is created before the branch is chosen, so it exists even when the file
            // ends up in NaoProcessados or is not touched.
            if (!Directory.Exists(dirMove))
                Directory.CreateDirectory(dirMove);

            if (reprocessamento)
            {
                if (processou)
                {
                    if (fileInfo.Exists)
                    {
                        // Here the target is the folder itself, with a trailing separator. The
                        // normal branch below instead passes a full path including the file name.
                        FileHelper.Move(caminhoArquivo, dirMove + "\\", true, true);
                    }
                }
            }
            else if (processou)
            {
                // A file already marked as processed is not moved again, but its copy in the root
                // of caminhoLocal is still deleted below.
                if (!processadoAnteriormente)
                    FileHelper.Move(caminhoArquivo, dirMove + "\\" + fileInfo.Name, true, true);

                FileHelper.Delete(caminhoLocal + fileInfo.Name);
            }
            else
            {
                // excecao is false when processing ran and failed. The record in instancia is then
                // written as XML into NaoProcessados rather than moving the original file.
                if (!excecao)
                {
                    // se o arquivo passar a dar erro ele será movido para NaoProcessados, caso o arquivo ja exista neste local o arquivo será excluido
                    if (!XmlFileHelper.Serialize(caminhoLocal + "NaoProcessados\\" + fileInfo.Name, instancia))
                    {
                        FileHelper.Delete(caminhoLocal + fileInfo.Name);
                    }

                    // se o arquivo existir na pasta NaoProcessados
                    if (File.Exists(caminhoLocal + "NaoProcessados\\" + fileInfo.Name))
                        FileHelper.Delete(caminhoLocal + fileInfo.Name);
                }
                else
                {
                    // Mover o arquivo caso ocorra um erro antes de processar o arquivo.
                    FileHelper.Move(caminhoArquivo, caminhoLocal + "NaoProcessados\\", true, true);
                }
            }
        }

        /// <summary>
        /// Resolves the base folder and delegates to the static overload. It uses dir_arq_servidor
        /// from the parameters, or the current directory when no parameters are loaded. Any
        /// exception, including those from moving or deleting, is caught and reported through
        /// TrataExcecao with the file path in the message. Nothing is rethrown.
        /// </summary>
        public void MoverArquivo(string codPdv, bool processou, string caminhoArquivo, object instancia, bool reprocessamento, bool processado, bool excecao = false)
        {
            try
            {
                Draberix.Solus.GB.param_synoza Param = Parametros.ParamSynoza;

                string localIntegracao = "";

                if (Param == null)
                    localIntegracao = DirectoryHelper.GetCurrentDirectoryPath();
                else
                    localIntegracao = Param.dir_arq_servidor;

                MoverArquivo(codPdv, processou, caminhoArquivo, instancia, localIntegracao, reprocessamento, processado, excecao);
            }
            catch (Exception ex)
            {
                string msg = "Exceção ao criar o arquivo \"" + caminhoArquivo + "\".";

                TrataExcecao(ex, msg, true);
            }
        }

        /// <summary>
        /// Returns dhinput cut to whole seconds when it lies between the two bounds. Otherwise the
        /// fallback order is sugestao if it is within the bounds, then the server time, then the
        /// local clock. For example, DateTime.MinValue as input with an out-of-range sugestao
        /// yields the server time, or DateTime.Now if that query fails.
        /// </summary>
        private DateTime TrataData(DateTime dhinput, DateTime sugestao)
        {
            DateTime dhmin = new DateTime(1800, 1, 1);
            DateTime dhmax = new DateTime(9999, 12, 30);
            DateTime datatratada = DateTime.Now;

            if ((dhinput >= dhmin) && (dhinput <= dhmax))
            {
                // Rebuilding from its parts drops milliseconds and sub-millisecond ticks. The
                // constructor also gives the result an Unspecified Kind.
                DateTime novaData = new DateTime(dhinput.Year, dhinput.Month, dhinput.Day, dhinput.Hour, dhinput.Minute, dhinput.Second);

                return novaData;
            }
            else
            {
                // A failed server query is ignored, and datatratada keeps the DateTime.Now it was
                // initialised with.
                try
                {
                    datatratada = dbcon.GetDateTimeServer();
                }
                catch { }

                // sugestao is checked after the server call, so a valid suggestion always
                // overrides the server time.
                if ((sugestao >= dhmin) && (sugestao <= dhmax))
                {
                    datatratada = sugestao;
                }

                return datatratada;
            }
        }

        /// <summary>
        /// Runs one full import pass. It returns true when at least one XML step reported a file
        /// processed without an exception message. An exception escaping any step is logged and
        /// skips every later step. The static IsProcessingFiles flag is raised for the whole pass
        /// and always lowered in the finally block.
        /// </summary>
        public bool ProcessarEventos()
        {

            PDV.SYNOZA.StaticVariables.IsProcessingFiles = true;
            List<bool> resultSynoza = new List<bool>();

            // A fresh list of processed file ids is created for each pass, so ids from a previous
            // pass do not carry over.
            this.idsArquivosProcessados = new ListaIdsArquivosProcessados();

            try
            {
                CarregarArquivoDbConfig();

                // Hands this instance's MostrarEtapa to FNC, so progress reported from inside FNC
                // goes to the same display.
                FNC.MostrarEtapa = this.MostrarEtapa;

                _mostraErroTela = true;
                if (parametros.ParamSynoza.integra_pdv_frg.ToBool())
                {
                    resultSynoza.Add(LocalizaArquivosCSV());
                }

                // The XML steps run in a fixed order: sangria, suprimento, cupom fiscal, não
                // fiscal, cancelamento, abertura, fechamento, redução Z and ação operador. Each
                // step reads the server folder afresh.
                if (parametros.ParamSynoza.integra_pdv_solus.ToBool())
                {
                    //*** Sangria *** 
                    resultSynoza.Add(ProcessarSangria());
                    //*** Suprimento *** 
                    resultSynoza.Add(ProcessarSuprimento());
                    //*** Cupom Fiscal ***
                    resultSynoza.Add(ProcessarCf());

                    //*** Não Fiscal ***
                    resultSynoza.Add(ProcessarCnf());

                    // *** Cancelamento ***
                    resultSynoza.Add(ProcessarCancelamento());
                    //**** Abertura ****
                    resultSynoza.Add(ProcessarAbertura());
                    //*** Fechamento ***
                    resultSynoza.Add(ProcessarFechamento());
                    //*** Redução Z ***
                    resultSynoza.Add(ProcessarRz());
                    //*** Ação Operador ***
                    resultSynoza.Add(ProcessarAcaoOperador());

                    // ApplicationName is set before BlobCache.UserAccount is read because Akavache
                    // uses it to locate that cache's storage.
                    BlobCache.ApplicationName = "DraberixConcentrador";
                    var blobCache = BlobCache.UserAccount;

                    // The SQLite steps add nothing to resultSynoza, so they never change the value
                    // returned.
                    ProcessaSangriaSqlLite(blobCache);

                    ProcessaSuprimentoSqlLite(blobCache);

                    // venda sql lite
                    ProcessaVendaSqlLite(blobCache);

                    // comprovante nao fiscal
                    ProcessaComprovanteNaoFiscalSqlLite(blobCache);

                    ProcessaCancelamentoSqlLite(blobCache);

                    ProcessaAberturaSqlLite(blobCache);

                    ProcessaFechamentoSqlLite(blobCache);

                    ProcessaMapaResumoSqlLite(blobCache);

                    ProcessaAcaoOperadorSqlLite(blobCache);
                }
            }
            catch (Exception ex)
            {
                this.GravaLog(ex.ToString());
            }
            finally
            {
                PDV.SYNOZA.StaticVariables.IsProcessingFiles = false;
            }

            // Find returns the first true, or default(bool), which is false, when none is true or
            // the list is empty. For example, [false, true, false] gives true, and a pass that
            // failed before any step gives false.
            bool resultado = resultSynoza.Find(x => x == true);

            return resultado;
        }

        /// <summary>
        /// Imports every *.102 file, processing them in order of emission time. It returns true
        /// once any file is received with an empty _msgExcecao. Later failures do not clear that
        /// result.
        /// </summary>
        public bool ProcessarSangria()
        {
            bool processado = false;
            List<string> nomeArquivo;
            // Yields parsed records and file names as parallel lists. Files that fail to parse are
            // reported through this.lstProcessamento, which each step overwrites.
            List<Arquivo102> listaArquivo102 = FNC.CarregarArquivoXml<Arquivo102>(Parametros.ParamSynoza.dir_arq_servidor,
                    "*.102", out nomeArquivo, out this.lstProcessamento);
            VerificaErroCarregamento(lstProcessamento);

            // The indices are sorted instead of the records themselves, so the same order can be
            // applied to both parallel lists and name k still belongs to record k. OrderBy is
            // stable, so equal times keep their load order.
            List<int> ordem = Enumerable.Range(0, listaArquivo102.Count).OrderBy(k => listaArquivo102[k].Sangria.DatahoraEmissao).ToList();
            List<Arquivo102> xmlParsed = ordem.Select(k => listaArquivo102[k]).ToList();
            nomeArquivo = ordem.Select(k => nomeArquivo[k]).ToList();

            int qtdRegXml = xmlParsed.Count();

            int i = 0;
            while (i < qtdRegXml)
            {
                try
                {
                    TratamentoMemoria();
                    // RecebeSangria reports its outcome through _msgInf and _msgExcecao, which are
                    // read right after and cleared before the next file.
                    RecebeSangria(xmlParsed[i], nomeArquivo[i]);
                    MostrarEtapa(NOME_TIPO_ARQ102, xmlParsed[i].nomeArquivo + "\t" + _msgInf, _msgExcecao);

                    // The result latches: after the first clean file, later files no longer affect
                    // processado.
                    if (!processado)
                        processado = string.IsNullOrEmpty(_msgExcecao);

                    _msgInf = "";
                    _msgExcecao = "";
                }
                catch
                {
                }

                i++;

            }

            return processado;
        }

        /// <summary>
        /// Same pattern as ProcessarSangria for *.103 files, ordered by the suprimento emission
        /// time.
        /// </summary>
        public bool ProcessarSuprimento()
        {
            bool processado = false;

            List<string> nomeArquivo;
            List<Arquivo103> listaArquivo103 = FNC.CarregarArquivoXml<Arquivo103>(Parametros.ParamSynoza.dir_arq_servidor,
                        "*.103", out nomeArquivo, out this.lstProcessamento);
            VerificaErroCarregamento(lstProcessamento);

            List<int> ordem = Enumerable.Range(0, listaArquivo103.Count).OrderBy(k => listaArquivo103[k].Suprimento.DataHoraEmissao).ToList();
            List<Arquivo103> xmlParsed = ordem.Select(k => listaArquivo103[k]).ToList();
            nomeArquivo = ordem.Select(k => nomeArquivo[k]).ToList();

            int qtdRegXml = xmlParsed.Count();

            int i = 0;
            while (i < qtdRegXml)
            {
                try
                {
                    TratamentoMemoria();
                    RecebeSuprimento(xmlParsed[i], nomeArquivo[i]);
                    MostrarEtapa(NOME_TIPO_ARQ103, xmlParsed[i].nomeArquivo + "\t" + _msgInf, _msgExcecao);

                    if (!processado)
                        processado = string.IsNullOrEmpty(_msgExcecao);

                    _msgInf = "";
                    _msgExcecao = "";
                }
                catch
                {
                }

                i++;
            }

            return processado;
        }

        /// <summary>
        /// Same pattern for *.106 files, received through RecebeVendaCnf and ordered by movement
        /// date and then the Cancelado flag.
        /// </summary>
        public bool ProcessarCnf()
        {
            bool processado = false;
            List<string> nomeArquivo;
            List<Arquivo106> listaArquivo106 = FNC.CarregarArquivoXml<Arquivo106>(Parametros.ParamSynoza.dir_arq_servidor,
                        "*.106", out nomeArquivo, out this.lstProcessamento);
            VerificaErroCarregamento(lstProcessamento);

            // ordenar pela data de movimento, e Cancelado de modo decrescente, para que os registro da venda sejam processados primeiro antes do cancelamento
            List<int> ordem = Enumerable.Range(0, listaArquivo106.Count).OrderBy(k => listaArquivo106[k].Cnf.DataMovto).ThenByDescending(k => listaArquivo106[k].Cnf.Cancelado).ToList();
            List<Arquivo106> xmlParsed = ordem.Select(k => listaArquivo106[k]).ToList();
            nomeArquivo = ordem.Select(k => nomeArquivo[k]).ToList();

            int qtdRegXml = xmlParsed.Count();
            int i = 0;
            while (i < qtdRegXml)
            {
                try
                {
                    TratamentoMemoria();
                    RecebeVendaCnf(xmlParsed[i], nomeArquivo[i]);
                    MostrarEtapa("Comprovante \nNão Fiscal", xmlParsed[i].nomeArquivo + "\t" + _msgInf, _msgExcecao);

                    if (!processado)
                        processado = string.IsNullOrEmpty(_msgExcecao);

                    _msgInf = "";
                    _msgExcecao = "";

                }
                catch
                {
                }

                i++;
            }

            return processado;
        }

        /// <summary>
        /// Same pattern for *.105 files ordered by movement date. Unlike the other steps, it does
        /// not call TratamentoMemoria before each file.
        /// </summary>
        public bool ProcessarRz()
        {
            bool processado = false;
            List<string> nomeArquivo;
            List<Arquivo105> listaArquivo105 = FNC.CarregarArquivoXml<Arquivo105>(Parametros.ParamSynoza.dir_arq_servidor,
                        "*.105", out nomeArquivo, out this.lstProcessamento);
            VerificaErroCarregamento(lstProcessamento);

            List<int> ordem = Enumerable.Range(0, listaArquivo105.Count).OrderBy(k => listaArquivo105[k].RZ.DataMovto).ToList();
            List<Arquivo105> xmlParsed = ordem.Select(k => listaArquivo105[k]).ToList();
            nomeArquivo = ordem.Select(k => nomeArquivo[k]).ToList();

            int qtdRegXml = xmlParsed.Count();

            int i = 0;
            while (i < qtdRegXml)
            {
                try
                {
                    RecebeRz(xmlParsed[i], nomeArquivo[i]);
                    MostrarEtapa("Redução Z ", xmlParsed[i].nomeArquivo + "\t" + _msgInf, _msgExcecao);

                    if (!processado)
                        processado = string.IsNullOrEmpty(_msgExcecao);

                    _msgInf = "";
                    _msgExcecao = "";
                }
                catch
                {
                }

                i++;
            }

            return processado;
        }

        /// <summary>
        /// Imports *.100 files, in pages when there are many. While more than 500 files are
        /// present, each pass loads and processes a page of 500 and then loops. The last pass, with
        /// 500 or fewer, loads them all and ends. For example, 1,200 files take passes of 500, 500
        /// and 200, provided each pass removes its files from the folder. If files are not removed,
        /// the count does not drop and the loop continues.
        /// </summary>
        public bool ProcessarCf()
        {
            bool processado = false;
            List<string> nomeArquivo;

            bool flag = false;

            #region While
            do
            {
                // Carrega o número total de arquivos a serem processados, para verificar se realiza
                // a leitura e processamento paginado
                List<string> nomeArqPaginado = FNC.CarregarNomeArquivo(Parametros.ParamSynoza.dir_arq_servidor, "*.100");
                int qtdNomeArqPaginado = nomeArqPaginado.Count;
                int qtdPagina = 500;

                // Leitura paginada caso tenha mais que X arquivos
                if (qtdNomeArqPaginado > qtdPagina)
                {
                    // Only files in the loaded page are sorted together, so date order holds
                    // within a page but not across pages.
                    List<Arquivo100> listaArquivo100P = FNC.CarregarArquivoXml<Arquivo100>(Parametros.ParamSynoza.dir_arq_servidor,
                        "*.100", qtdPagina, out nomeArquivo, out this.lstProcessamento);
                    VerificaErroCarregamento(lstProcessamento);

                    // ordenar pela data de movimento, e Cancelado de modo decrescente, para que os registro da venda sejam processados primeiro antes do cancelamento
                    List<int> ordemP = Enumerable.Range(0, listaArquivo100P.Count).OrderBy(k => listaArquivo100P[k].Cf.DataMovto).ThenBy(k => listaArquivo100P[k].Cf.DatahoraEmissao).ThenByDescending(k => listaArquivo100P[k].Cf.Cancelado).ToList();
                    List<Arquivo100> xmlParsedP = ordemP.Select(k => listaArquivo100P[k]).ToList();
                    nomeArquivo = ordemP.Select(k => nomeArquivo[k]).ToList();
                    int qtdRegXmlP = xmlParsedP.Count();

                    int j = 0;
                    while (j < qtdRegXmlP)
                    {
                        try
                        {
                            TratamentoMemoria();
                            RecebeVendaCf(xmlParsedP[j], nomeArquivo[j]);
                            MostrarEtapa(NOME_TIPO_ARQ100, xmlParsedP[j].nomeArquivo + "\t" + _msgInf, _msgExcecao);

                            if (!processado)
                                processado = string.IsNullOrEmpty(_msgExcecao);

                            _msgInf = "";
                            _msgExcecao = "";
                        }
                        catch
                        {
                            // Setting flag here has no lasting effect, because flag is set again
                            // after the loop. A failing file therefore neither stops nor forces
                            // paging.
                            flag = false;
                        }

                        j++;
                    }

                    // Another pass is requested because the folder held more than a page when this
                    // pass began.
                    flag = true;
                }
                else
                {
                    List<Arquivo100> listaArquivo100 = FNC.CarregarArquivoXml<Arquivo100>(Parametros.ParamSynoza.dir_arq_servidor,
                        "*.100", out nomeArquivo, out this.lstProcessamento);
                    VerificaErroCarregamento(lstProcessamento);

                    // ordenar pela data de movimento, e Cancelado de modo decrescente, para que os registro da venda sejam processados primeiro antes do cancelamento
                    List<int> ordem = Enumerable.Range(0, listaArquivo100.Count).OrderBy(k => listaArquivo100[k].Cf.DataMovto).ThenBy(k => listaArquivo100[k].Cf.DatahoraEmissao).ThenByDescending(k => listaArquivo100[k].Cf.Cancelado).ToList();
                    List<Arquivo100> xmlParsed = ordem.Select(k => listaArquivo100[k]).ToList();
                    nomeArquivo = ordem.Select(k => nomeArquivo[k]).ToList();
                    int qtdRegXml = xmlParsed.Count();

                    int i = 0;
                    while (i < qtdRegXml)
                    {
                        try
                        {
                            TratamentoMemoria();
                            RecebeVendaCf(xmlParsed[i], nomeArquivo[i]);
                            MostrarEtapa(NOME_TIPO_ARQ100, xmlParsed[i].nomeArquivo + "\t" + _msgInf, _msgExcecao);

                            if (!processado)
                                processado = string.IsNullOrEmpty(_msgExcecao);

                            _msgInf = "";
                            _msgExcecao = "";
                        }
                        catch
                        {
                            flag = false;
                        }

                        i++;
                    }

                    // This branch loaded everything that was left, so the do-while ends after it.
                    flag = false;
                }
                // Garbage Collection para liberar memória do processamento
                System.GC.Collect();
                // Waiting for finalizers and collecting again also reclaims objects whose
                // finalizers only ran during the first collection.
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();
            }
            #endregion


            while (flag == true);

            return processado;
        }

        /// <summary>
        /// Reports and files away each file that failed to load. Each key holds a type and a path
        /// separated by ';', and the value holds the exception. Only the text up to the next ';' is
        /// used as the path. A null list is ignored. An exception here is logged as info and stops
        /// the remaining entries.
        /// </summary>
        public void VerificaErroCarregamento(IEnumerable<KeyPair<string, Exception>> lstArquivos)
        {
            try
            {
                if (!lstArquivos.IsNull())
                {
                    foreach (var arquivo in lstArquivos)
                    {
                        string[] prefixo = arquivo.Key.Split(';');
                        string tipoArq = prefixo[0];
                        string nomeArquivo = Path.GetFileName(prefixo[1]);

                        MostrarEtapa(tipoArq, nomeArquivo + "\t", arquivo.Value.Message);
                        // With processou false, reprocessamento false and excecao true,
                        // MoverArquivo takes its exception branch and moves the file as it is into
                        // NaoProcessados. The null code is stored as "0".
                        MoverArquivo(null, false, prefixo[1], null, false, true, true);
                        GravaLogAviso("Erro ao carregar o arquivo de " + tipoArq + ":" + nomeArquivo + " \n" + arquivo.Value.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                GravaLogInfo("Erro no metodo: VerificaErroCarregamento " + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern for *.101 files, ordered by movement date.
        /// </summary>
        public bool ProcessarAbertura()
        {
            bool processado = false;
            List<string> nomeArquivo;
            List<Arquivo101> listaArquivo101 = FNC.CarregarArquivoXml<Arquivo101>(Parametros.ParamSynoza.dir_arq_servidor,
                        "*.101", out nomeArquivo, out this.lstProcessamento);
            VerificaErroCarregamento(lstProcessamento);

            List<int> ordem = Enumerable.Range(0, listaArquivo101.Count).OrderBy(k => listaArquivo101[k].AberturaCaixa.DataMovto).ToList();
            List<Arquivo101> xmlParsed = ordem.Select(k => listaArquivo101[k]).ToList();
            nomeArquivo = ordem.Select(k => nomeArquivo[k]).ToList();
            int qtdRegXml = xmlParsed.Count();

            int i = 0;
            while (i < qtdRegXml)
            {
                try
                {
                    TratamentoMemoria();
                    RecebeAbertura(xmlParsed[i], nomeArquivo[i]);
                    MostrarEtapa(NOME_TIPO_ARQ101, xmlParsed[i].nomeArquivo + "\t" + _msgInf, _msgExcecao);

                    if (!processado)
                        processado = string.IsNullOrEmpty(_msgExcecao);

                    _msgInf = "";
                    _msgExcecao = "";
                }
                catch
                {
                }

                i++;
            }

            return processado;
        }

        /// <summary>
        /// Same pattern for *.104 files, ordered by movement date.
        /// </summary>
        public bool ProcessarFechamento()
        {
            bool processado = false;
            List<string> nomeArquivo;
            List<Arquivo104> listaArquivo104 = FNC.CarregarArquivoXml<Arquivo104>(Parametros.ParamSynoza.dir_arq_servidor,
                        "*.104", out nomeArquivo, out this.lstProcessamento);
            VerificaErroCarregamento(lstProcessamento);
            List<int> ordem = Enumerable.Range(0, listaArquivo104.Count).OrderBy(k => listaArquivo104[k].Fechamento.DataMovto).ToList();
            List<Arquivo104> xmlParsed = ordem.Select(k => listaArquivo104[k]).ToList();
            nomeArquivo = ordem.Select(k => nomeArquivo[k]).ToList();

            int qtdRegXml = xmlParsed.Count();

            int i = 0;
            while (i < qtdRegXml)
            {
                try
                {
                    TratamentoMemoria();
                    RecebeFechamento(xmlParsed[i], nomeArquivo[i]);
                    MostrarEtapa(NOME_TIPO_ARQ104, xmlParsed[i].nomeArquivo + "\t" + _msgInf, _msgExcecao);

                    if (!processado)
                        processado = string.IsNullOrEmpty(_msgExcecao);

                    _msgInf = "";
                    _msgExcecao = "";
                }
                catch
                {
                }

                i++;
            }

            return processado;
        }

        /// <summary>
        /// Same pattern for *.107 files, ordered by movement date and then emission time.
        /// </summary>
        public bool ProcessarCancelamento()
        {
            bool processado = false;
            List<string> nomeArquivo;
            List<Arquivo107> listaArquivo107 = FNC.CarregarArquivoXml<Arquivo107>(Parametros.ParamSynoza.dir_arq_servidor,
                        "*.107", out nomeArquivo, out this.lstProcessamento);
            VerificaErroCarregamento(lstProcessamento);
            List<int> ordem = Enumerable.Range(0, listaArquivo107.Count).OrderBy(k => listaArquivo107[k].Cancelamento.DtMovto).ThenBy(k => listaArquivo107[k].Cancelamento.DatahoraEmissao).ToList();
            List<Arquivo107> xmlParsed = ordem.Select(k => listaArquivo107[k]).ToList();
            nomeArquivo = ordem.Select(k => nomeArquivo[k]).ToList();

            int qtdRegXml = xmlParsed.Count();

            int i = 0;
            while (i < qtdRegXml)
            {
                try
                {
                    TratamentoMemoria();
                    RecebeCancelamento(xmlParsed[i], nomeArquivo[i]);
                    MostrarEtapa(NOME_TIPO_ARQ107, xmlParsed[i].nomeArquivo + "\t" + _msgInf, _msgExcecao);

                    if (!processado)
                        processado = string.IsNullOrEmpty(_msgExcecao);

                    _msgInf = "";
                    _msgExcecao = "";
                }
                catch
                {
                }

                i++;
            }

            return processado;
        }

        /// <summary>
        /// Same pattern for *.108 files, ordered by authorization time.
        /// </summary>
        public bool ProcessarAcaoOperador()
        {
            bool processado = false;
            List<string> nomeArquivo;
            List<Arquivo108> listaArquivo108 = FNC.CarregarArquivoXml<Arquivo108>(Parametros.ParamSynoza.dir_arq_servidor,
                        "*.108", out nomeArquivo, out this.lstProcessamento);
            VerificaErroCarregamento(lstProcessamento);

            List<int> ordem = Enumerable.Range(0, listaArquivo108.Count).OrderBy(k => listaArquivo108[k].AcoesOperador.DatahoraAutorizacao).ToList();
            List<Arquivo108> xmlParsed = ordem.Select(k => listaArquivo108[k]).ToList();
            nomeArquivo = ordem.Select(k => nomeArquivo[k]).ToList();

            int qtdRegXml = xmlParsed.Count();

            int i = 0;
            while (i < qtdRegXml)
            {
                try
                {
                    TratamentoMemoria();
                    RecebeAcaoOperador(xmlParsed[i], nomeArquivo[i]);
                    MostrarEtapa("Acoes Operador", xmlParsed[i].nomeArquivo + "\t" + _msgInf, _msgExcecao);

                    if (!processado)
                        processado = string.IsNullOrEmpty(_msgExcecao);

                    _msgInf = "";
                    _msgExcecao = "";
                }
                catch
                {
                }

                i++;
            }

            return processado;
        }

        /// <summary>
        /// Returns true when exp_pdv_abertura_caixa already has a row for this PDV, company,
        /// operator, emission instant and movement date. Any failure is logged and reported as
        /// false, that is, as not yet imported.
        /// </summary>
        private bool AberturaProcessada(ArqPdvAberturaCaixa arquivo)
        {
            bool processado = false;

            try
            {
                string strSql = "";
                strSql = "select count(1) as processado";
                strSql += " from exp_pdv_abertura_caixa";
                // The PDV code goes through ToInt32 before being quoted, so a code with leading
                // zeros is matched in its plain numeric form. Emission date and time are compared
                // as text using SQL Server CONVERT styles 103 (dd/mm/yyyy) and 8 (hh:mi:ss), which
                // matches the formats used on the C# side.
                strSql += " where cod_pdv = '" + arquivo.CodPdv.ToInt32().ToString()
                     + "' and id_empresa = " + _idEmpresa.ToString()
                     + " and id_operador_caixa = " + Convert.ToInt64(arquivo.IdOperadorCaixa).ToString()
                     + " and convert(nvarchar(max), datahora_emissao, 103) = " + arquivo.DatahoraEmissao.ToDateTime().ToString("dd/MM/yyyy").ToQuoted()
                     + " and convert(nvarchar(max), datahora_emissao, 8) = " + arquivo.DatahoraEmissao.ToDateTime().ToString("HH:mm:ss").ToQuoted()
                     + " and data_movto = " + arquivo.DataMovto.ToDateTime().ToString("dd/MM/yyyy").ToQuoted();

                int qtdRegistros = 0;

                DataTable CfData = dbcon.GetDataTable(strSql);

                if (CfData.Rows.Count > 0)
                {
                    // count(1) returns a single row, so this loop reads just one value.
                    foreach (DataRow Record in CfData.Rows)
                    {
                        qtdRegistros = ConvertType.ToInt32(Record["processado"]);
                    }
                }

                if (qtdRegistros > 0)
                    processado = true;
            }
            catch (Exception ex)
            {
                string msg = "Exceção ao verificar o arquivo de abertura de caixa.";

                TrataExcecao(ex, msg, true);

                GravaLogAviso(msg);
            }

            return processado;
        }

        /// <summary>
        /// Decides whether a closing was already imported with the same number of payments as the
        /// file. The query returns the stored closing id, aliased processado, and its payment-row
        /// count. On an id match with equal counts it returns true. On an id match with a count
        /// that differs either way, it deletes the stored closing and returns false so the file is
        /// imported again. Exceptions are logged and give false.
        /// </summary>
        private bool FechamentoProcessado(Arquivo104 arquivo)
        {
            bool processado = false;

            try
            {
                string strSql = "";
                strSql = "select s.id_pdv_fech_caixa as processado, count(sp.id_pdv_fech_caixa) as qtde_pgto";
                strSql += " from exp_pdv_fech_caixa s";
                strSql += " left join exp_pdv_fech_caixa_pgto sp on sp.id_pdv_fech_caixa = s.id_pdv_fech_caixa";
                strSql += " where s.cod_pdv = '" + arquivo.Fechamento.CodPdv.ToInt32().ToString() + "'";
                strSql += " and s.id_empresa = " + _idEmpresa.ToString();
                strSql += " and s.id_operador_caixa = " + Convert.ToInt64(arquivo.Fechamento.IdOperadorCaixa).ToString();
                strSql += " and convert(nvarchar(max), s.datahora_emissao, 103) = " + arquivo.Fechamento.DatahoraEmissao.ToDateTime().ToString("dd/MM/yyyy").ToQuoted();
                strSql += " and convert(nvarchar(max), s.datahora_emissao, 8) = " + arquivo.Fechamento.DatahoraEmissao.ToDateTime().ToString("HH:mm:ss").ToQuoted();
                strSql += " and s.data_movto = " + arquivo.Fechamento.DataMovto.ToDateTime().ToString("dd/MM/yyyy").ToQuoted();
                strSql += " group by s.id_pdv_fech_caixa";

                int qtdRegistros = 0;
                int qtdPagto = 0;

                // If several closings match, the loop keeps the last row read, so only that
                // closing is compared and possibly deleted.
                DataTable CfData = dbcon.GetDataTable(strSql);

                if (CfData.Rows.Count > 0)
                {
                    foreach (DataRow Record in CfData.Rows)
                    {
                        qtdRegistros = ConvertType.ToInt32(Record["processado"]);
                        qtdPagto = ConvertType.ToInt32(Record["qtde_pgto"]);
                    }
                }

                if (qtdRegistros > 0)
                {
                    // For example, a stored closing with id 15 and 2 payment rows, checked against
                    // a file with 3 payments, causes closing 15 to be deleted and false to be
                    // returned.
                    if (qtdPagto == arquivo.FechaCxPgto.Count)
                        processado = true;
                    else
                    {
                        // caso o fechamento já tenha sido processado, com menos formas de pagamento do que a
                        // quantidade que o arquivo possui, o fechamento processado anteriormente deve ser desfeito
                        // e após isso o novo fechamento será processado
                        DesfazerProcessamentoFechamento(qtdRegistros);
                        processado = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = "Exceção ao verificar o arquivo de fechamento de caixa.";

                TrataExcecao(ex, msg, true);

                GravaLogAviso(msg);
            }

            return processado;
        }

        /// <summary>
        /// Removes one closing and its child rows in a single batch. The item, product, type and
        /// payment tables are cleared before exp_pdv_fech_caixa, so no child row still points to
        /// the deleted id. It returns true only when the batch runs without an exception.
        /// </summary>
        private bool DesfazerProcessamentoFechamento(long id)
        {
            bool retorno = false;

            try
            {
                string strSql = "delete from exp_pdv_fech_caixa_itens_vendidos where id_pdv_fech_caixa = " + id.ToString() + "; \n";
                strSql += "delete from exp_pdv_fech_caixa_produto where id_pdv_fech_caixa = " + id.ToString() + "; \n";
                strSql += "delete from exp_pdv_fech_caixa_tipo where id_pdv_fech_caixa = " + id.ToString() + "; \n";
                strSql += "delete from exp_pdv_fech_caixa_pgto where id_pdv_fech_caixa = " + id.ToString() + "; \n";
                strSql += "delete from exp_pdv_fech_caixa where id_pdv_fech_caixa = " + id.ToString() + "; ";

                dbcon.ExecuteNonQuery(strSql);

                retorno = true;
            }
            catch (Exception ex)
            {
                string msg = "Exceção ao desfazer processamento do suprimento " + id.ToString() + ".";

                TrataExcecao(ex, msg, true);

                GravaLogAviso(msg);
            }

            return retorno;
        }
    }
}

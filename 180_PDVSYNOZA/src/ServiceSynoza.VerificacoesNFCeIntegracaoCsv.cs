/*
 * Checks that the NFC-e setup is in place and imports sales from semicolon-separated CSV files
 * into the database. The setup check covers the certificate, the templates, the XSD schemas and
 * the web service lists under the configured folder. For the import, LocalizaArquivosCSV first has
 * TranferirArquivosCSV copy new files from the configured source folder into D:\dados\PDVFRG, then
 * passes each CSV there to ProcessaCSV. ProcessaCSV reads the file into a DataTable, turns its
 * rows into Arquivo100 sales, checks that every product description exists, and writes each sale
 * through GravaPdvVendaCf. A marker file holds date text cut from the last file name handled, and
 * only source files whose name date is later get copied. ConverteDataTableEmArquivo100 assigns the
 * shared dbcon that ValidacoesProdutosIntegracao queries, so it must run first.
 */
using PDV.BL;
using System.Windows.Forms;
using System;
using System.Data;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using Draberix.Solus.GB;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using Draberix.Framework.Handling;
using Prilalin.IntegracaoXml;
using System.Collections.Generic;
using Draberix.Framework.Windows.Handling;
using PDV.BL.Classes;
using Draberix.Framework.IO;
using System.Transactions;
using PDV.SYNOZA.ClassesIntegracao;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {
        private static readonly object _lock = new object();
        /// <summary>
        /// Item count per CSV row after which a sale may continue on the next row with the same
        /// sale id; read by the continuation check in ConverteDataTableEmArquivo100. Being static,
        /// the value is shared by every instance.
        /// </summary>
        static int linhasComando = 15;
        /// <summary>
        /// When true, the continuation check also fires one item earlier, at counts where count + 1
        /// is a multiple of linhasComando (14, 29, ... with 15).
        /// </summary>
        static bool primaryComposto = false;

        /// <summary>
        /// Marks the NFC-e row with this access key as status 'A' and stores the SEFAZ application
        /// version and authorization protocol. Returns true only when at least one row changed; any
        /// exception goes to TrataExcecao and yields false.
        /// </summary>
        private bool Atualiza_exp_pdv_venda_cf_nfce_Contingencia(string chaveAcesso, string aplicSefaz, string protocoloAut)
        {
            try
            {
                DatabaseConnection con = Conexao();
                // Single quotes in the two text values are doubled so they stay inside their SQL
                // literals; a null value becomes an empty string through the + "" concatenation.
                string sql =
                    "update exp_pdv_venda_cf_nfce set status = 'A', versao_aplic_sefaz = '" + (aplicSefaz + "").Replace("'", "''") + "', protocolo_autorizacao = '" + (protocoloAut + "").Replace("'", "''") + "'  where chave_acesso = " + chaveAcesso.ToQuoted();

                var cmd = new DatabaseCommand(con) { CommandText = sql };
                return cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0;

            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
                return false;
            }

        }

        #region Verificações Inicialização NFE/NFCE SYNOZA
        /// <summary>
        /// Runs the NFC-e startup checks in a fixed order (certificate, templates, XSDs, state web
        /// services, consultation web services, file list) and stops at the first one that returns
        /// false. Returns false with a message when dir_arq_nfce is empty, otherwise the result of
        /// the last check reached.
        /// </summary>
        public bool VerificacoesInicializacaoNFCe(out string mensagem)
        {
            bool retorno = false;
            mensagem = "";
            string msgErr = "";
            DatabaseConnection con = Conexao();
            // Reads the NFC-e folder from IMP_PARAM_PDV; every check after the certificate builds
            // its paths from this value.
            string caminhoArquivosNFCe = con.GetDataSet("SELECT dir_arq_nfce FROM IMP_PARAM_PDV ").GetCell<string>();

            if (caminhoArquivosNFCe.IsNullOrEmpty())
            {
                mensagem = "Caminho arquivos NFCe não configurado.";
                return false;
            }
            else
            {
                // Each check resets msgErr to "" on success, and mensagem is only overwritten by a
                // non-empty text. A near-expiry warning from the certificate check therefore
                // survives later successful checks and is returned together with true.
                retorno = VerificaCertificadoNFCe(out msgErr);
                if (msgErr.IsNotNullOrEmpty())
                    mensagem = msgErr;

                if (retorno)
                {
                    retorno = VerificaTemplateNFCe(caminhoArquivosNFCe, out msgErr);

                    if (msgErr.IsNotNullOrEmpty())
                        mensagem = msgErr;
                    if (retorno)
                    {
                        retorno = VerificaXSDsNFCe(caminhoArquivosNFCe, out msgErr);
                        if (msgErr.IsNotNullOrEmpty())
                            mensagem = msgErr;
                        if (retorno)
                        {
                            retorno = VerificaWebServicesEstadosNFCe(caminhoArquivosNFCe, out msgErr);
                            if (msgErr.IsNotNullOrEmpty())
                                mensagem = msgErr;

                            if (retorno)
                            {
                                retorno = VerificaWebServicesConsultasNFCe(caminhoArquivosNFCe, out msgErr);
                                if (msgErr.IsNotNullOrEmpty())
                                    mensagem = msgErr;
                                if (retorno)
                                {
                                    retorno = VerificaArquivosNFCe(caminhoArquivosNFCe, out msgErr);
                                    if (msgErr.IsNotNullOrEmpty())
                                        mensagem = msgErr;

                                }
                            }
                        }
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Loads the configured PFX certificate and compares its expiry with the database server
        /// clock rather than the local clock. A missing file or an empty password gives false with
        /// a message. An exception from loading, such as a wrong password, is not caught here or by
        /// the caller.
        /// </summary>
        private bool VerificaCertificadoNFCe(out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";
            var dbcon = Conexao();
            DataSet ds = dbcon.GetDataSet("SELECT caminho_certificado_nfce, senha_certificado_nfce FROM IMP_PARAM_PDV ");
            string caminho = ds.GetCell<string>("caminho_certificado_nfce");
            string senha = ds.GetCell<string>("senha_certificado_nfce");

            if (File.Exists(caminho))
            {
                if (senha.IsNotNullOrEmpty())
                {
                    System.Security.Cryptography.X509Certificates.X509Certificate2 certificado = new System.Security.Cryptography.X509Certificates.X509Certificate2(caminho, senha, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.MachineKeySet | System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.Exportable | System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.PersistKeySet);
                    var dataValidade = certificado.GetExpirationDateString();
                    DateTime dataServidor = dbcon.GetDateTimeServer();

                    // Expired gives false. Otherwise, if the expiry minus five days is before the
                    // server date, a warning is set. Example: expiry on the 10th and server date
                    // on the 7th gives 10 − 5 = 5th, which is before the 7th, so the method warns
                    // but still succeeds.
                    if (dataValidade.ToDateTime() < dataServidor)
                    {
                        mensagemErro = "Certificado vencido. " + Environment.NewLine + "Validade até " + dataValidade;
                        return false;
                    }
                    else if (dataValidade.ToDateTime().AddDays(-5) < dataServidor)
                        mensagemErro = "Certificado digital com validade até " + dataValidade;

                    // Reached for both a valid certificate and one close to expiry; only an
                    // expired certificate returns false above.
                    retorno = true;
                }
                else
                {
                    mensagemErro = "Senha certificado não configurada";
                }
            }
            else
            {
                mensagemErro = "Caminho certificado não encontrado";
            }
            return retorno;
        }
        /// <summary>
        /// Requires the Template\v4.00 folder plus three template files, checked in order
        /// (reception, inutilization, cancellation); the message names the first one missing.
        /// </summary>
        private bool VerificaTemplateNFCe(string caminhoArquivosNFCe, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";
            string pathTemplatesNFe = caminhoArquivosNFCe + "\\Template\\v4.00";
            if (Directory.Exists(pathTemplatesNFe))
            {
                if (File.Exists(pathTemplatesNFe + "\\Template_Recepcao_4.00.xml"))
                {
                    if (File.Exists(pathTemplatesNFe + "\\Template_Inutilizacao_4.00.xml"))
                    {
                        if (File.Exists(pathTemplatesNFe + "\\Template_Cancelamento_4.00.xml"))
                        {
                            retorno = true;
                        }
                        else
                            mensagemErro = "Template_Cancelamento_4.00.xml não encontrado";
                    }
                    else
                        mensagemErro = "Template_Inutilizacao_4.00.xml não encontrado";
                }
                else
                    mensagemErro = "Template_Recepcao_4.00.xml não encontrado";
            }
            else
            {
                mensagemErro = "Caminho arquivos Template NFCe não encontrado";
            }

            return retorno;
        }
        /// <summary>
        /// Any file at all in XSD\v4.00 satisfies this check; neither file names nor extensions are
        /// inspected.
        /// </summary>
        private bool VerificaXSDsNFCe(string caminhoArquivosNFCe, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";
            string caminhosXSD = caminhoArquivosNFCe + "\\XSD\\v4.00";
            if (Directory.Exists(caminhosXSD))
            {
                if (Directory.GetFiles(caminhosXSD).Length != 0)
                {
                    retorno = true;
                }
                else
                    mensagemErro = "Arquivos XSD NFCe não encontrados";
            }
            else
            {
                mensagemErro = "Caminho arquivos XSD NFCe não encontrado";
            }

            return retorno;
        }
        /// <summary>
        /// Passes when the state web service list exists under XML\v4.00 in the NFC-e folder.
        /// </summary>
        private bool VerificaWebServicesEstadosNFCe(string caminhoArquivosNFCe, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";

            if (File.Exists(caminhoArquivosNFCe + "\\XML\\v4.00\\WebServiceEstadosNFE_4.00.xml"))
            {
                retorno = true;
            }
            else
                mensagemErro = "WebServiceEstadosNFE_4.00.xml não encontrado";
            return retorno;

        }
        /// <summary>
        /// Passes when the consultation web service list exists directly in the NFC-e folder, not
        /// under XML\v4.00.
        /// </summary>
        private bool VerificaWebServicesConsultasNFCe(string caminhoArquivosNFCe, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";
            if (File.Exists(caminhoArquivosNFCe + "\\WebServicesConsultaNFCe.xml"))
            {
                retorno = true;
            }
            else
                mensagemErro = "WebServicesConsultaNFCe.xml não encontrado";

            return retorno;
        }
        /// <summary>
        /// Passes when the file list ArquivosNFE_4.00.xml exists under XML\v4.00.
        /// </summary>
        private bool VerificaArquivosNFCe(string caminhoArquivosNFCe, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";
            if (File.Exists(caminhoArquivosNFCe + "\\XML\\v4.00\\ArquivosNFE_4.00.xml"))
            {
                retorno = true;
            }
            else
                mensagemErro = "ArquivosNFE_4.00.xml não encontrado";
            return retorno;
        }
        #endregion





        #region Integração PDVFRG

        /// <summary>
        /// Entry point of the CSV import. Ensures the working folder exists, seeds the marker file
        /// if needed, copies new source files in, then processes each CSV in turn. Returns true
        /// unless an exception escapes the folder handling, in which case it logs, shows the error
        /// and returns false.
        /// </summary>
        public bool LocalizaArquivosCSV()
        {
            try
            {
                #region verificar se existe a pasta PDVFRG
                // The working folder is fixed on drive D; other methods here use the same literal
                // paths.
                string pathDiretorioPDVFRG = "D:\\dados\\PDVFRG";
                if (!Directory.Exists(pathDiretorioPDVFRG))
                {
                    Directory.CreateDirectory(pathDiretorioPDVFRG);
                }
                #endregion
                #region Verificar se existe o arquivo com o ultimo arquivo tranferido
                // With no marker yet, the newest file in the Processado folder supplies its value,
                // so the copy step can skip files already imported. With nothing processed either,
                // no marker is written, and TranferirArquivosCSV then copies every source file.
                if (!File.Exists("D:\\dados\\PDVFRG\\ultimoArquivoTranferido"))
                {

                    var ultimoArquivoProcessado = LocalizaUltimoArquivosCSVProcessado();
                    if (ultimoArquivoProcessado.IsNotNullOrEmpty())
                    {
                        //localizar o nome do arquivo mais o horario
                        var ultimaDataCriacaoCompleto = ultimoArquivoProcessado.Substring(2, ultimoArquivoProcessado.Length - 13);
                        // Keeps the returned string from its third character up to 11 characters
                        // before its end (length − 13 characters), the same cut applied to names
                        // below.
                        FileHelper.TryWrite("D:\\dados\\PDVFRG\\ultimoArquivoTranferido", ultimaDataCriacaoCompleto);
                    }

                }
                #endregion

                // Runs before the folder listing so freshly copied files are processed in this
                // same pass; its return value is not used here.
                TranferirArquivosCSV();

                // Only *.csv files at the top level of the working folder are picked up; files
                // already moved to Processado are not listed again.
                string[] arquivosCSV = Directory.GetFiles(pathDiretorioPDVFRG, "*.csv");
                foreach (string arq in arquivosCSV)
                {
                    // The marker is updated after every file, whether ProcessaCSV succeeded or
                    // not.
                    ProcessaCSV(arq);
                    //após o processamento vamos salvar o arquivo criado e processado para ser processado apenas os arquivos subsequentes
                    //se passar do processamento vai gravar o ultimo arquivo como data.. 
                    try
                    {
                        /*  TIRAR O NOME DO PATH PASSADO E FICAR SOMENTE COM A DATA DO ARQUIVO*/
                        var indice = arq.IndexOf("PDVFRG") + 7;
                        // indice points just past "PDVFRG" and its separator, i.e. at the file
                        // name. For a name of n characters, the kept text runs from name offset 2
                        // for n − 13 characters, so the last 11 characters are dropped.
                        var ultimaDataCriacaoCompleto = arq.Substring(indice + 2, arq.Length - (indice + 13));

                        FileHelper.TryWrite("D:\\dados\\PDVFRG\\ultimoArquivoTranferido", ultimaDataCriacaoCompleto);
                    }
                    catch (Exception ex)
                    {

                        // A failure to write the marker is only logged, so the loop goes on to the
                        // next file.
                        BL.FNC.GravaLogInfo("Erro ao gravar arquivo ultimoArquivoTranferido " + ex.Message);

                    }
                }
                return true;

            }
            catch (Exception ex)
            {
                GravaLogInfo(ex.Message);
                MostrarEtapa("Erro ao processar arquivos", "", ex.Message);
                return false;
            }


        }

        /// <summary>
        /// Returns the Processado entry with the latest creation time, or "" when the folder does
        /// not exist. An empty folder makes Last() throw; that is caught, logged, shown and also
        /// gives "".
        /// </summary>
        public string LocalizaUltimoArquivosCSVProcessado()
        {
            try
            {

                string pathProcessadoPDVFRG = "D:\\dados\\PDVFRG\\processado";
                if (Directory.Exists(pathProcessadoPDVFRG))
                {
                    var directory = new DirectoryInfo(pathProcessadoPDVFRG);
                    var files = directory.GetFiles();
                    var ultimoPdvFrg = from f in files
                                       orderby f.CreationTime
                                       select f;
                    return ultimoPdvFrg.Last().ToString();
                }
                else
                {
                    return "";
                }


            }

            catch (Exception ex)
            {
                GravaLogInfo(ex.Message);
                MostrarEtapa("Erro ao localizar arquivos processados", "", ex.Message);
                return "";
            }
        }


        /// <summary>
        /// Copies files from the configured source folder dir_arq_integra_pdv_frg into
        /// D:\dados\PDVFRG, overwriting same-named files. With a marker, only files whose name date
        /// is later are copied; without one, all files are copied.
        /// </summary>
        public bool TranferirArquivosCSV()
        {
            try
            {
                bool statustranferencia = false;
                #region Tranferir arquivos CSV da integração para a pasta D:/dados/PDVFRG
                // A missing source folder is shown as a step message; nothing is copied and no
                // exception is raised.
                if (Directory.Exists(parametros.ParamSynoza.dir_arq_integra_pdv_frg))
                {
                    #region Verificar se existe arquivo para movimentar e comparar com o ultimo arquivo que foi tranferido
                    string pathUltimoArquivo = "D:\\dados\\PDVFRG\\ultimoArquivoTranferido";
                    if (File.Exists(pathUltimoArquivo))
                    {
                        string strLine = null;
                        // Only the first line of the marker is read, decoded as UTF-7, the same
                        // encoding LerCSV uses.
                        using (System.IO.StreamReader _reader = new System.IO.StreamReader(pathUltimoArquivo, System.Text.Encoding.UTF7))
                        {
                            strLine = _reader.ReadLine();
                        }

                        // The marker text is turned into a DateTime; each source file's name date
                        // is compared against it.
                        DateTime dtUltimoArquivo = strLine.ToDateTime();
                        string[] lstarquivosfrg = Directory.GetFiles(parametros.ParamSynoza.dir_arq_integra_pdv_frg);
                        foreach (string arq in lstarquivosfrg)
                        {
                            // The name extraction depends on the source path containing "PDVFRG"
                            // right before the file name. IndexOf finds the first occurrence; if
                            // the text is absent it returns −1 and indice becomes 6.
                            var indice = arq.IndexOf("PDVFRG") + 7;
                            var ultimaDataCriacaoCompleto = arq.Substring(indice + 2, arq.Length - (indice + 13));
                            DateTime ultimaDataCriacao = ultimaDataCriacaoCompleto.ToDateTime();
                            // Strictly later only: a file whose name date equals the marker is not
                            // copied again.
                            if (ultimaDataCriacao > dtUltimoArquivo)
                            {
                                //se a data de criação do arquivo na pasta for maior que a do ultimo arquivo processado copiar para a pasta PDVFRG
                                string nomearquivo = "";
                                indice = arq.IndexOf("PDVFRG") + 7;
                                nomearquivo = arq.Substring(indice, arq.Length - indice);
                                FileHelper.TryCopy(arq, "D:\\dados\\PDVFRG\\" + nomearquivo, true);
                            }
                        }
                    }
                    else
                    {
                        #region Copiar arquivos FRG de forma bruta - usado quando não existir o arquivo com o ultimo arquivo tranferido, então copiar todos os arquivos existentes na pasta FRG do PDV
                        // Without a marker there is no date to compare, so every file in the
                        // source folder is copied.
                        string[] lstarquivosfrg = Directory.GetFiles(parametros.ParamSynoza.dir_arq_integra_pdv_frg);
                        foreach (string arq in lstarquivosfrg)
                        {
                            string nomearquivo = "";
                            var indice = arq.IndexOf("PDVFRG") + 7;
                            nomearquivo = arq.Substring(indice, arq.Length - indice);
                            Draberix.Framework.IO.FileHelper.TryCopy(arq, "D:\\dados\\PDVFRG\\" + nomearquivo, true);

                        }
                        #endregion
                    }
               
                    #endregion
                }
                else
                {
                    MostrarEtapa("Caminho arquivos FRG não existe :" + parametros.ParamSynoza.dir_arq_integra_pdv_frg,"","");
                }
                #endregion
                return statustranferencia;
            }
            catch (Exception ex)
            {
                GravaLogInfo(ex.Message);
                MostrarEtapa("Erro ao transferir arquivos FRG ", "", ex.Message);
                return false;
            }
           
        }
        /// <summary>
        ///  Métodos para processar o CSV
        /// </summary>
        /// <param name="caminhoArquivo"></param>
        /// <returns></returns>
        public bool ProcessaCSV(string caminhoArquivo)
        {
            // Despite its name, true means success. It becomes false when reading, converting or
            // validating fails, or when any single sale fails to save, and only a true value moves
            // the file to Processado.
            bool erroProcessamento = true;
            Exception ex = new Exception();
            DataTable dtCsv = new DataTable();
            MostrarEtapa("Lendo arquivos CSV de venda: ", caminhoArquivo, "");

            // Each stage runs only if the previous one succeeded; ex carries the failing stage's
            // exception into the log message.
            if (LerCSV(caminhoArquivo, out dtCsv, out ex, "Vendas"))
            {
                List<Arquivo100> lstArq100 = new List<Arquivo100>();
                if (ConverteDataTableEmArquivo100(dtCsv, out lstArq100, out ex))
                {
                    List<string> naoEncontrados = new List<string>();

                    // A single missing product rejects the whole file. No sale in it is saved, and
                    // the missing descriptions are logged.
                    if (ValidacoesProdutosIntegracao(lstArq100, out naoEncontrados))
                    {
                        foreach (var item in lstArq100)
                        {
                            bool primeiroimportacao;
                            long id_ped_venda_cf;
                            // Sales are saved one by one; a failed sale does not stop the rest,
                            // but it keeps the file in the working folder for the next run.
                            if (GravaPdvVendaCf(item, out primeiroimportacao, out id_ped_venda_cf))
                            {
                                // When GravaPdvVendaCf sets this flag, the step message reports
                                // the sale as already processed instead of processed.
                                if (primeiroimportacao)
                                {
                                    MostrarEtapa("Venda", caminhoArquivo + ": " + item.Cf.IdPDVVendaCF, " já processada");
                                }
                                else
                                    MostrarEtapa("Venda", caminhoArquivo + ": " + item.Cf.IdPDVVendaCF, " Processada");
                            }
                            else
                            {
                                erroProcessamento = false;
                                // The step shows _msgExcecao, the shared exception text, as the
                                // failure detail.
                                MostrarEtapa("Venda", caminhoArquivo + ": " + item.Cf.IdPDVVendaCF, _msgExcecao);
                            }
                        }
                    }
                    else
                    {
                        erroProcessamento = false;
                        MostrarEtapa("Venda", caminhoArquivo, " Erro ao processar vendas, produtos não encontrados, verifique o log criado");
                        GravaLogInfo("Erro ao processar vendas, produtos não encontrados: " + String.Join(", ", naoEncontrados.ToArray()));
                    }
                }
                else
                {
                    erroProcessamento = false;
                    MostrarEtapa("Venda", caminhoArquivo, " Erro ao converter dados do arquivo para processamento");
                    GravaLogInfo(caminhoArquivo + " Erro ao converter dados do arquivo para processamento: " + ex.Message);
                }
            }
            else
            {
                erroProcessamento = false;
                MostrarEtapa("Venda", caminhoArquivo, " Erro na leitura do arquivo CSV");
                GravaLogInfo(caminhoArquivo + " Erro na leitura do arquivo CSV: " + ex.Message);
            }

            // mover para pasta processado...
            if (erroProcessamento)
            {
                // Moves with overwrite into the Processado folder, which
                // LocalizaUltimoArquivosCSVProcessado later inspects to seed the marker.
                var indice = caminhoArquivo.IndexOf("PDVFRG") + 7;
                var nomearquivo = caminhoArquivo.Substring(indice, caminhoArquivo.Length - indice);
                FileHelper.TryMove(caminhoArquivo, "D:\\dados\\PDVFRG\\Processado\\" + nomearquivo, true);
            }

            return erroProcessamento;
        }

        /// <summary>
        /// Ler o CSV
        /// </summary>
        /// <param name="caminhoArquivo"></param>
        /// <param name="dt"></param>
        /// <param name="ex"></param>
        /// <param name="nomeTabela"></param>
        /// <returns></returns>
        public bool LerCSV(string caminhoArquivo, out DataTable dt, out Exception ex ,string nomeTabela = "")
        {
            // Reads a semicolon-separated file into a DataTable. The first line becomes the column
            // names and each later line becomes a row. Returns false with the caught exception on
            // any error, for example a row with more fields than there are columns. A row with
            // fewer fields leaves its remaining columns empty.
            bool ok = false;
            ex = new Exception();
            dt = new DataTable();
            String[] colunas = null;
            if (!string.IsNullOrEmpty(nomeTabela))
            {
                dt.TableName = nomeTabela;
            }
            try
            {
                // The file is decoded as UTF-7.
                StreamReader sr = new StreamReader(caminhoArquivo, System.Text.Encoding.UTF7);
                string strLine = null;
                bool firstLineColumns = false;

                while ((strLine = sr.ReadLine()) != null)
                {
                    if (!firstLineColumns)
                    {
                        // Header names are taken exactly as split, so the names used by
                        // ConverteDataTableEmArquivo100 must match these texts.
                        colunas = strLine.Split(';');

                        foreach (string headers in colunas)
                        {
                            DataColumn column = new DataColumn();
                            column.ColumnName = headers;
                            dt.Columns.Add(column);
                        }

                        firstLineColumns = true;
                    }
                    else
                    {
                        // Field values are stored as strings; conversion to numbers happens later
                        // in ConverteDataTableEmArquivo100.
                        dt.Rows.Add(strLine.Split(';'));
                    }
                }
                sr.Close();
                ok = true;
            }
            catch (Exception ex2)
            {
                ok = false;
                ex = ex2;
            }
            return ok;
        }

        /// <summary>
        /// Converter o Data Table para a classe Arquivo100 do SYNOZA
        /// </summary>
        public bool ConverteDataTableEmArquivo100(DataTable dt, out List<Arquivo100> lstArq100, out Exception ex)
        {
            // Builds one Arquivo100 per sale from the table. Header fields come from a sale's
            // first row, and items and payments come from numbered columns such as a barcode
            // column name followed by 1, 2, .... Returns false, leaving a partial list, when a
            // payment method is not found or any conversion throws.
            ex = new Exception();
            bool ok = false;
            // Sets the shared dbcon field; the payment lookups below and
            // ValidacoesProdutosIntegracao both use it.
            dbcon = Conexao();
            IntegracaoPDVFRG integraPDVFrg = new IntegracaoPDVFRG();
            lstArq100 = new List<Arquivo100>();
            try
            {
                // The bound stops one row before the end, which keeps the look-ahead dt.Rows[linha
                // + 1] in the continuation check inside the table on the first pass.
                for (int linha = 0; linha < dt.Rows.Count - 1; linha++)
                {
                    var lstprodrateio = new List<MdProdRateio>();
                    Arquivo100 arq100 = new Arquivo100
                    {
                        Cf = new ArqPdvCf(),
                        CfItem = new List<ArqPdvCfItem>(),
                        CfPgto = new List<ArqPdvCfPgto>(),
                    };
                    // Any status text containing "ATIVA", in any case, maps to 0; any other text
                    // maps to 1.
                    arq100.Cf.Cancelado = (dt.Rows[linha][integraPDVFrg.Cancelado].ToString().ToUpper().Contains("ATIVA") ? (short)0 : (short)1);
                    arq100.Cf.CodPDV = dt.Rows[linha][integraPDVFrg.CodPDV].ToString();
                    // Every imported sale is assigned company id 1.
                    arq100.Cf.IdEmpresa = 1;
                    arq100.Cf.IdPDVVendaCF = Convert.ToInt32(dt.Rows[linha][integraPDVFrg.IdPDVVendaCF]);
                    // Date and time are joined with no separator between them, and the same text
                    // is copied to each item and payment.
                    arq100.Cf.DatahoraEmissao = Convert.ToString(dt.Rows[linha][integraPDVFrg.DataEmissao]) + Convert.ToString(dt.Rows[linha][integraPDVFrg.HoraEmissao]);
                    arq100.Cf.IdOperadorCaixa = Convert.ToInt32(dt.Rows[linha][integraPDVFrg.IdOperadorCaixa]);
                    arq100.Cf.DataMovto = Convert.ToString(dt.Rows[linha][integraPDVFrg.DataEmissao]);
                    arq100.nomeArquivo = "Venda: " + arq100.Cf.IdPDVVendaCF.ToString() + "Dh: " + arq100.Cf.DatahoraEmissao;
                    var cpfCustomer = dt.Rows[linha][integraPDVFrg.CPFCliente].ToString();
                    if (cpfCustomer.IsNotNullOrEmpty())
                    {
                        arq100.Cf.DocCliente = cpfCustomer;
                    }
                    arq100.Cf.Coo = Convert.ToInt32(dt.Rows[linha][integraPDVFrg.Coo]);
                    arq100.Cf.VlrDescontoTotal = Convert.ToDecimal(dt.Rows[linha][integraPDVFrg.VlrDescontoTotal]);
                    arq100.Cf.VlrTotal = Convert.ToDecimal(dt.Rows[linha][integraPDVFrg.VlrTotal]);
                    // The subtotal is set equal to the total read from the file.
                    arq100.Cf.VlrSubtotal = arq100.Cf.VlrTotal;

                    // A sale with many items can span several CSV rows. Each pass reads one row's
                    // numbered columns into the same arq100, then the check at the end decides
                    // whether to read the next row as well.
                    do
                    {
                        // Both counters restart on each row, so numbered columns are read from 1
                        // again on a continuation row.
                        int ic = 0, i = 0;
                        foreach (DataColumn capCol in dt.Columns)
                        {
                            //contagem de Itens por Venda
                            if (capCol.ToString().Contains(integraPDVFrg.CodBarra))
                            {
                                // i follows the order of matching columns, so the nth barcode
                                // column reads the columns suffixed with n.
                                i = i + 1;
                                // An empty description slot is skipped but still uses up its
                                // number.
                                if (Convert.ToString(dt.Rows[linha][integraPDVFrg.Descricao + @i]).IsNullOrEmpty())
                                    continue;
                                ArqPdvCfItem itempdv = new ArqPdvCfItem()
                                {
                                    CodBarra = dt.Rows[linha][integraPDVFrg.CodBarra + i].ToString(),
                                    Descricao = dt.Rows[linha][integraPDVFrg.Descricao + i].ToString(),
                                    Qtde = Convert.ToDecimal(dt.Rows[linha][integraPDVFrg.Qtde + i]),
                                    VlrBruto = Convert.ToDecimal(dt.Rows[linha][integraPDVFrg.VlrBruto + i]),
                                    VlrDesconto = Convert.ToDecimal(dt.Rows[linha][integraPDVFrg.VlrDesconto + i]),
                                    Und = "UN",
                                    Iat = "A",
                                    DataMovto = arq100.Cf.DataMovto,
                                    DatahoraEmissao = arq100.Cf.DatahoraEmissao
                                };
                                // calcular o valor bruto pois esta vindo errado do sistema PDVFRG
                                itempdv.VlrBruto *= itempdv.Qtde;
                                // The file's gross value is per unit, so it is multiplied by
                                // quantity first. Example: unit 2.50 × quantity 3 = 7.50; with an
                                // item discount of 0.50 the net value is 7.00.
                                itempdv.VlrLiquido = itempdv.VlrBruto - itempdv.VlrDesconto;
                                itempdv.VlrLiquidoTotal = itempdv.VlrLiquido;
                                arq100.CfItem.Add(itempdv);
                                // One rateio entry per added item, in the same order as CfItem, so
                                // index i below matches both lists. Each entry carries the item's
                                // net value and is marked active.
                                PDV.BL.Produto p = new BL.Produto();
                                p.produto.Inativo = false;
                                p.produto.VlrLiquido = itempdv.VlrLiquido;
                                MdProdRateio pr = new MdProdRateio(p.produto);
                                lstprodrateio.Add(pr);
                            }

                            if (capCol.ToString().Contains(integraPDVFrg.VlrPago))
                            {
                                // Payment slots are numbered in the same way as item slots, by the
                                // order of matching columns.
                                ic = ic + 1;

                                ArqPdvCfPgto pg = new ArqPdvCfPgto();
                                // An empty payment description ends the whole column scan for this
                                // row, not just the payment part, so matching item columns after
                                // that point are not read.
                                if (Convert.ToString(dt.Rows[linha][integraPDVFrg.DescFormaPgto + @ic]).IsNullOrEmpty())
                                    break;
                                // Matches a payment method by LIKE on up to the first 20
                                // characters of the description, with accents normalized and
                                // single quotes doubled.
                                var cmdSQL = "select id_forma_pgto from imp_cad_forma_pgto where descricao like '%" +
                                             dt.Rows[linha][integraPDVFrg.DescFormaPgto + @ic].ToString().NormalizeAccentedCharacters().GetLeft(20).Replace("'", "''") + "%'";
                                System.Data.DataSet dsfrmpgto = dbcon.GetDataSet(cmdSQL);
                                // A payment method that is not found aborts the whole conversion,
                                // leaving ex as the placeholder exception set at the start.
                                if (dsfrmpgto.Tables[0].Rows.Count < 1)
                                {
                                    GravaLogInfo("Forma de pagamento não encontrada: " + Convert.ToString(dt.Rows[linha][integraPDVFrg.DescFormaPgto + @ic]).NormalizeAccentedCharacters());
                                    return false;
                                }
                                pg.IdFormaPgto = dsfrmpgto.GetCell<int>();
                                if (Convert.ToString(dt.Rows[linha][integraPDVFrg.DescFormaPgto + @ic]).IsNotNullOrEmpty())
                                    pg.VlrPago = Convert.ToDecimal(dt.Rows[linha][integraPDVFrg.VlrPago + @ic]);
                                // The received value is set to the same column value as the amount
                                // paid.
                                pg.VlrRecebido = Convert.ToDecimal(dt.Rows[linha][integraPDVFrg.VlrPago + ic]);
                                pg.DatahoraEmissao = arq100.Cf.DatahoraEmissao;
                                arq100.CfPgto.Add(pg);
                            }
                        }
                        // The sale continues on the next row only if it has items, the item count
                        // is a multiple of linhasComando (or one short of it when primaryComposto
                        // is set), and the next row has the same sale id. Example: 15 items on row
                        // 4, and row 5 has the same id, so row 5 is read into this sale.
                        if ((arq100.CfItem.Count > 0 && (arq100.CfItem.Count % linhasComando == 0 ||
                                                         primaryComposto &&
                                                         ((arq100.CfItem.Count + 1) % linhasComando == 0))) &&
                            (Convert.ToInt32(dt.Rows[linha][integraPDVFrg.IdPDVVendaCF]) ==
                             Convert.ToInt32(dt.Rows[linha + 1][integraPDVFrg.IdPDVVendaCF])))
                        {
                            // Advancing linha here also advances the outer for loop, so the
                            // continuation row is not converted again as a sale of its own.
                            linha = linha + 1;
                        }
                        else
                            break;
                    }
                    while (true);

                    // rateia desconto entre os itens se existir
                    if (arq100.Cf.VlrDescontoTotal > 0)
                    {
                        // The sale-level discount is spread over the items by net value, rounded
                        // to two decimals; each share is read back from VlrRateado.
                        BsRateio bsRateio = new BsRateio(EnmModoRateio.PadraoSistema, EnmIAT_SYS.Arredonda);
                        bsRateio.Ratear(EnmTipoValorRateio.Valor, arq100.Cf.VlrDescontoTotal, 2, ref lstprodrateio);
                        int i = 0;
                        foreach (var item in lstprodrateio)
                        {
                            // Each item's total discount is its own discount plus the absolute
                            // value of its share. Example: own 0.50 and share 1.00 give 1.50.
                            arq100.CfItem[i].VlrDescontoTotal = ((!item.Prod.Inativo)
                                ? Math.Abs(item.VlrRateado) + arq100.CfItem[i].VlrDesconto
                                : arq100.CfItem[i].VlrDesconto);
                            // Only the share is taken from the net value, since the item's own
                            // discount was already subtracted. Example: 7.00 − (1.50 − 0.50) =
                            // 6.00.
                            arq100.CfItem[i].VlrLiquido -= arq100.CfItem[i].VlrDescontoTotal - arq100.CfItem[i].VlrDesconto;
                            i = i + 1;
                        }
                    }

                    lstArq100.Add(arq100);
                }
                ok = true;
            }
            catch (Exception ex_)
            {
                ex = ex_;
            }
            return ok;
        }

        /// <summary>
        /// Verificar se todos os produtos da venda existem
        /// </summary>
        /// <param name="lstArq100"></param>
        public bool ValidacoesProdutosIntegracao(List<Arquivo100> lstArq100, out List<string> naoEncontrados)
        {
            // Collects the distinct item descriptions, queries imp_cad_produto for them in one IN
            // list, and returns false with the descriptions not found. Relies on dbcon having been
            // assigned by ConverteDataTableEmArquivo100.
            var produtosvenda = new List<string>();
            var descproduto = new List<string>();
            naoEncontrados = new List<string>();

            //coleta a descrição dos produtos e popula a lista de produtos
            foreach (Arquivo100 item in lstArq100)
            {
                foreach (var prd in item.CfItem)
                {
                    // produtosvenda holds the quoted SQL literals and descproduto the raw texts,
                    // both with duplicates removed, in the same order.
                    var descontemProd = produtosvenda.Find(x => x.Equals("'" + (prd.Descricao + "").Replace("'", "''") + "'"));
                    if (descontemProd.IsNullOrEmpty())
                    {
                        produtosvenda.Add("'" + (prd.Descricao + "").Replace("'", "''") + "'");
                        descproduto.Add(prd.Descricao);
                    }
                }
            }
            // With no items at all, no query is run and the check passes.
            if (produtosvenda.Count == 0)
                return true;
            //consultar no banco os produtos que estão na relação com a venda
            System.Data.DataSet ds = dbcon.GetDataSet("select descricao from imp_cad_produto where descricao in (" + String.Join(",", produtosvenda.ToArray()) + ")");
            //converte o resultado em uma lista apenas com a descrição
            List<string> found = ds.Tables[0].AsEnumerable().Select(dataRow => dataRow.Field<string>("descricao")).ToList();
            //pega a lista de todos os produtos que estão na venda e remove os que estão na lista consultada em banco, o que sobrar é que está faltando
            IEnumerable<string> missingItems = descproduto.Except(found);
            //coleta os faltantes
            naoEncontrados = missingItems.ToList();
            //se não tiver nada na lista então retorna true, pois tem tudo que precisa, o false indica que deverá ignorar a venda e adicionar as descrições faltantes na listagem de não encontrados e assim enviar um alerta.
            if (naoEncontrados.Count > 0)
            {
                // Any missing description fails the validation for every sale in the list.
                return false;
            }
            else
                return true;

            
        }
        #endregion

    }
}

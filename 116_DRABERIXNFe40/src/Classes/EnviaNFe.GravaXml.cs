/*
 * Stores the request, response and error XML of several fiscal exchanges in a folder tree built
 * from the configured NF-e path and the company CNPJ, which is looked up by the authentication
 * value. The stored file name goes into NOTA.ARQUIVO_XML or NOTA.ARQUIVO_XML_CCE. Every writer
 * first calls preparaPastasGeracaoXml, which creates the CNPJ folder with its TEMP, XML_ERRO,
 * ENVIO and RETORNO subfolders, and the writer does nothing when that returns false. Each response
 * writer rereads the request file that the matching request writer saved in ENVIO and joins it
 * with a node taken from the response under an nfeProc, procEventoNFe or procInutNFe root, so the
 * request writer must run first with the same key, sequence or number. The writers log their
 * exceptions through GlobalNfe.GravaLogDb instead of throwing; removeArquivoXml, RetornaCnpj and
 * encontraIDporCodNota let exceptions reach the caller.
 */
using Draberix.Database;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using Draberix.Framework.Net;
using Draberix.Functions;
using Draberix.Sql_Assistant;
using DRABERIX.NFe2;
using DRABERIX.NFe40.Classes.CRUD;
using DRABERIX.NFe40.Classes.CRUD.DADOS;
using DRABERIX.NFe40.Classes.Estrutura;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using DbNFe = DRABERIX.NFe40.Classes.CRUD.DbNFe;
using GlobalNfe = DRABERIX.NFe40.Classes.CRUD.GlobalNfe;
using DbNFekcms = DRABERIX.NFe40.Classes.CRUD.DbNFekcms;

namespace DRABERIX.NFe40.Classes
{
    public partial class EnviaNFe
    {
        #region Tratamento de objetos e xml
        /// <summary>
        /// Copies fields one to one into a new NFe2.NOTA and returns it without validating
        /// anything. TIPONOTA and INFOADICFISCO have no source value and are set to empty strings
        /// rather than left null.
        /// </summary>
        public NFe2.NOTA ConverteClasseNota(Nota nota3)
        {
            NFe2.NOTA nota2 = new NFe2.NOTA();
            nota2.IDNOTA = nota3.IdNotaFiscalEmissao;
            nota2.NRNOTA = nota3.NumDocumento;
            nota2.NRSERIE = nota3.Serie.ToInt32();
            nota2.DTEMISSAO = nota3.DataHoraEmissao;
            // DTMOVTO and HRMOVTO both receive the same DataHoraUltimoMovto value, so the date and
            // the time columns come from one timestamp.
            nota2.DTMOVTO = nota3.DataHoraUltimoMovto;
            nota2.HRMOVTO = nota3.DataHoraUltimoMovto;
            // Maps the entry/exit flag: "E" gives "0", any other non-null value (for example "S")
            // gives "1", and null stays null.
            nota2.TIPOES = nota3.TipoEntradaSaida != null ? (nota3.TipoEntradaSaida == "E" ? "0" : "1") : null;
            nota2.FINALIDADE = nota3.FinalidadeEmissao.ToString();
            // OBS here and INFOADIC below both receive InfoComplementar, and both become null when
            // Info itself is null.
            nota2.OBS = (nota3.Info != null ? nota3.Info.InfoComplementar : null);
            nota2.CODSTATUSNFE = nota3.CodStatus;
            nota2.RECIBO = nota3.Recibo;
            nota2.NRPROTOCOL = nota3.NumProtocolo;
            nota2.CHAVEACESSO = nota3.ChaveAcesso;
            nota2.MODELO = nota3.CodModeloDocumentoFiscal;
            nota2.NATUREZA = nota3.NaturezaOperacao;
            nota2.TIPOEMISSAO = nota3.TipoEmissao.ToString();
            nota2.TIPONOTA = "";
            nota2.AMBIENTE = nota3.Ambiente.ToString();
            nota2.INFOADIC = nota3.Info != null ? nota3.Info.InfoComplementar : null;
            nota2.INFOADICFISCO = "";
            nota2.DATAHORACONTINGENCIA = nota3.DatahoraContingencia;

            return nota2;
        }

        #endregion

        #region "Criar pastas do xml"
        /// <summary>
        /// Returns true only when the CNPJ folder and its ENVIO, RETORNO and TEMP subfolders exist
        /// after the creation steps; XML_ERRO is created as well but is not part of that check. Any
        /// exception, including one from the configuration or database reads, is logged and turns
        /// into false, and every grava* caller then skips its work without further notice.
        /// </summary>
        private bool preparaPastasGeracaoXml(string autenticacao, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            bool ret = true;
            try
            {
                ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                // ArquivosNFe must be non-empty, because the trailing-backslash test below reads
                // its last character; an empty value throws there, and the catch returns false.
                string pathNFe = retorno.ArquivosNFe;
                // --- Busca CNPJ ---
                DataSet ds = dbDraberix.Db.GetDataSet("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
                // When no company row matches, the CNPJ is empty and the subfolders below are
                // created directly under the NF-e path instead of under a CNPJ folder.
                string strCNPJ = ds.Tables[0].Rows.Count > 0 ? ds.GetCell<string>() : "";
                strCNPJ = removeCaracteres(strCNPJ);
                // --- Fim Busca CNPJ ---
                if (pathNFe[pathNFe.Length - 1] != '\\')
                {
                    pathNFe += "\\"; //sempre no final do path deve ter "\"
                }
                //testa/cria a pasta do CNPJ
                if (!Directory.Exists(pathNFe + strCNPJ))
                {
                    // CreateDirectory also creates any missing parent folders, so a configured
                    // root that does not exist yet is created here too.
                    Directory.CreateDirectory(pathNFe + strCNPJ);
                }

                //testa/cria a pasta TEMP
                if (!Directory.Exists(pathNFe + strCNPJ + "\\TEMP"))
                {
                    Directory.CreateDirectory(pathNFe + strCNPJ + "\\TEMP");
                }

                //testa/cria a pasta XML_ERRO
                if (!Directory.Exists(pathNFe + strCNPJ + "\\XML_ERRO"))
                {
                    Directory.CreateDirectory(pathNFe + strCNPJ + "\\XML_ERRO");
                }
                //testa/cria pasta ENVIO
                if (!Directory.Exists(pathNFe + strCNPJ + "\\ENVIO"))
                {
                    Directory.CreateDirectory(pathNFe + strCNPJ + "\\ENVIO");
                }

                //testa/cria pasta RETORNO
                if (!Directory.Exists(pathNFe + strCNPJ + "\\RETORNO"))
                {
                    Directory.CreateDirectory(pathNFe + strCNPJ + "\\RETORNO");
                }
                // Each &= keeps ret true only while every listed folder exists; one missing folder
                // makes the result false without raising an exception.
                ret &= Directory.Exists(pathNFe + strCNPJ);
                ret &= Directory.Exists(pathNFe + strCNPJ + "\\ENVIO");
                ret &= Directory.Exists(pathNFe + strCNPJ + "\\RETORNO");
                ret &= Directory.Exists(pathNFe + strCNPJ + "\\TEMP");
            }
            catch (Exception ex)
            {
                string strRet = "Função preparaPastasGeracaoXml - Exceção: " + ex.Message;
                // The failure is written to the NFe database log, not rethrown, so callers see it
                // only as a false result.
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
                return false;
            }
            return ret;
        }
        #endregion

        #region "Remove aquivos XML"
        /// <summary>
        /// Deletes the file named by NOTA.ARQUIVO_XML from the company's ENVIO folder and clears
        /// that column, but only when the file is found; a missing file leaves the column as it
        /// was. There is no try/catch here, so database and IO errors reach the caller.
        /// </summary>
        private void removeArquivoXml(string autenticacao, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
            string pathNFe = retorno.ArquivosNFe;

            DataSet ds = dbDraberix.Db.GetDataSet("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
            string strCNPJ = ds.Tables[0].Rows.Count > 0 ? ds.GetCell<string>() : "";
            strCNPJ = removeCaracteres(strCNPJ);

            //apagar nota do ENVIO
            DataSet dsArqNF = dbNfe.Db.GetDataSet("SELECT ARQUIVO_XML FROM NOTA WHERE IDNOTA = " + idnota.ToQuoted());
            // When the note has no row, the name is empty and the path below ends at the ENVIO
            // folder itself; File.Exists returns false for such a path, so nothing is deleted or
            // updated.
            string strArqNfe = dsArqNF.Tables[0].Rows.Count > 0 ? dsArqNF.GetCell<string>() : "";
            // The name last stored in ARQUIVO_XML decides what is removed. After
            // gravaXmlRetornoNfe has stored a RETORNO name such as <recibo>-pro-rec.xml, no file
            // of that name exists in ENVIO and nothing changes.
            if (File.Exists(pathNFe + strCNPJ + "\\ENVIO\\" + strArqNfe))
            {
                File.Delete(pathNFe + strCNPJ + "\\ENVIO\\" + strArqNfe);
                string strUpdate = "update NOTA set ARQUIVO_XML = null WHERE IDNOTA = " + idnota.ToQuoted();
                dbNfe.Db.ExecuteNonQuery(strUpdate);
            }
        }
        #endregion

        #region "Retorna Cnpj"
        /// <summary>
        /// Returns the company CNPJ for the authentication value after removeCaracteres, or an
        /// empty string when no company row matches. The writers below pass this result through
        /// removeCaracteres a second time.
        /// </summary>
        private string RetornaCnpj(DbNFekcms dbDraberix, string autenticacao)
        {
            DataSet ds = dbDraberix.Db.GetDataSet("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
            string strCNPJ = ds.Tables[0].Rows.Count > 0 ? ds.GetCell<string>() : "";
            strCNPJ = removeCaracteres(strCNPJ);
            return strCNPJ;
        }
        #endregion

        #region "Grava XML Envio"
        /// <summary>
        /// Saves the request XML in ENVIO and records its name in NOTA.ARQUIVO_XML.
        /// gravaXmlRetornoNfe later rebuilds the same name from the access key to find this file,
        /// and gravaXmlErroNfe uses the same name in XML_ERRO. When folder preparation returns
        /// false, nothing is written or updated.
        /// </summary>
        private void gravaXmlEnvioNfe(string autenticacao, string conteudoArquivo, string chaveAcesso, string idNota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    // --- Busca Path NF ---
                    ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                    string strPathNFe = retorno.ArquivosNFe;
                    if (strPathNFe[strPathNFe.Length - 1] != '\\')
                    {
                        strPathNFe += "\\"; //sempre no final do path deve ter "\"
                    }
                    // --- Busca CNPJ ---
                    string strCNPJ = removeCaracteres(RetornaCnpj(dbDraberix, autenticacao));

                    // preparaPastasGeracaoXml adds a missing trailing backslash only to its own
                    // copy of the path, so the same is done above for this path.
                    string strPasta = strPathNFe + strCNPJ + "\\ENVIO\\";
                    // Example: access key 123 gives NF-e123-nfe.xml. The name depends only on the
                    // key, so a second send for the same key targets the same file.
                    string strNomeArq = "NF-e" + chaveAcesso + "-nfe.xml";

                    // Nothing here checks the outcome of TryWrite, so the NOTA update below runs
                    // even if the write did not succeed.
                    FileHelper.TryWrite(strPasta + strNomeArq, conteudoArquivo, false);

                    //salvar nome do arquivo na nota
                    string strUpdate = "update NOTA set ARQUIVO_XML = " + strNomeArq.ToQuoted() + " WHERE IDNOTA = " + idNota.ToQuoted();
                    dbNfe.Db.ExecuteNonQuery(strUpdate);
                }
            }
            catch (Exception ex)
            {
                string strRet = "Função gravaXmlEnvioNfe - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
            }
        }
        #endregion

        #region "Grava XLM Retorno"
        private void gravaXmlRetornoNfe(string autenticacao, string nrRecibo, string chaveAcesso, string conteudoArquivo, string idnota, bool denegado, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                    string strPathNFe = retorno.ArquivosNFe;
                    string strCNPJ = removeCaracteres(RetornaCnpj(dbDraberix, autenticacao));

                    string strPasta = strPathNFe + strCNPJ + "\\RETORNO\\";
                    // With receipt R and denegado false, the name is R-pro-rec.xml. With denegado
                    // true it is built from access key K instead, giving K-den.xml, and the
                    // receipt is not used.
                    string strNomeArq = (!denegado ? nrRecibo + "-pro-rec.xml" : chaveAcesso + "-den.xml");

                    XmlDocument xmlRetorno = new XmlDocument();
                    xmlRetorno.LoadXml(conteudoArquivo);
                    // The protocol element is picked by position: the eighth child of the
                    // response's first node. LoadXml drops insignificant whitespace by default, so
                    // only element and other real nodes count. An index out of range yields null,
                    // and OuterXml then throws; the catch logs that, and the NOTA update is
                    // skipped.
                    string xmlProtNFe = xmlRetorno.ChildNodes[0].ChildNodes[7].OuterXml;

                    // The request file is looked up under the name gravaXmlEnvioNfe used. If the
                    // file is missing, no merged file is written, but the NOTA update after this
                    // block still records the new name.
                    if (File.Exists(retorno.ArquivosNFe + strCNPJ + "\\ENVIO\\NF-e" + chaveAcesso + "-nfe.xml"))
                    {
                        string enviaNfe = "";
                        // The first pass decodes the file with the pt-BR ANSI code page so that
                        // accented characters inside infNFe are kept. From this read, only the
                        // text up to and including the 9-character </infNFe> tag is used.
                        Encoding encoding = Encoding.GetEncoding(CultureInfo.GetCultureInfo("pt-BR").TextInfo.ANSICodePage);
                        string lendoArquivoTexto = FileHelper.ReadLine(retorno.ArquivosNFe + strCNPJ + "\\ENVIO\\NF-e" + chaveAcesso + "-nfe.xml", encoding);
                        int i = lendoArquivoTexto.IndexOf("</infNFe>");
                        if (i > -1)
                        {
                            // Example: if </infNFe> starts at index 500, the prefix covers
                            // characters 0 to 508 and the suffix taken below starts at 509, so the
                            // two pieces join with no gap and no overlap.
                            enviaNfe = lendoArquivoTexto.Substring(0, i + 9);
                        }
                        lendoArquivoTexto = ""; //zera variavel
                        string enviaNfeFinal = "";
                        // The second pass decodes the same file as ASCII, which turns every byte
                        // above 127 into '?', and only the text after </infNFe> is taken from it.
                        // Both encodings use one byte per character, so the tag sits at the same
                        // index in both readings.
                        encoding = new ASCIIEncoding();
                        lendoArquivoTexto = FileHelper.ReadLine(retorno.ArquivosNFe + strCNPJ + "\\ENVIO\\NF-e" + chaveAcesso + "-nfe.xml", encoding);
                        i = lendoArquivoTexto.IndexOf("</infNFe>");
                        if (i > -1)
                        {
                            enviaNfeFinal = lendoArquivoTexto.Substring(i + 9);
                        }

                        XmlDocument xmlEnvio = new XmlDocument();
                        // If the tag is not in the file, both pieces are empty and LoadXml throws
                        // on the empty string; the catch logs that, and the NOTA update is
                        // skipped.
                        string chamaEnvia = enviaNfe + enviaNfeFinal;
                        //formata caracteres especiais
                        xmlEnvio.LoadXml(chamaEnvia);
                        // Also positional: the third child of the request's first node is the
                        // element that gets embedded.
                        string xmlNFe = xmlEnvio.ChildNodes[0].ChildNodes[2].OuterXml;
                        xmlNFe = formataCaracteresEspeciais(xmlNFe);

                        // The request element comes first and the protocol element second under
                        // the nfeProc root. Only the request part went through
                        // formataCaracteresEspeciais; the protocol XML is inserted exactly as it
                        // came out of the response.
                        string strConteudo = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><nfeProc versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" + xmlNFe + xmlProtNFe + "</nfeProc>";

                        //salva o arquivo
                        FileHelper.TryWrite(strPasta + strNomeArq, strConteudo, false);
                    }
                    // The column is updated whenever folder preparation succeeded and no exception
                    // occurred, even when the ENVIO file was missing and no merged file was
                    // written.
                    string strUpdate = "update NOTA set ARQUIVO_XML = " + strNomeArq.ToQuoted() + " WHERE IDNOTA = " + idnota.ToQuoted();
                    dbNfe.Db.ExecuteNonQuery(strUpdate);
                }
            }
            catch (Exception ex)
            {
                string strRet = "Função gravaXmlRetornoNfe - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
            }
        }
        #endregion

        #region "Grava XML Erro"
        /// <summary>
        /// Keeps a copy of the request in XML_ERRO under the same NF-e&lt;chave&gt;-nfe.xml name
        /// used in ENVIO, after deleteArquivos has run on that folder. Unlike the send writer, this
        /// method does not update NOTA.
        /// </summary>
        private void gravaXmlErroNfe(string autenticacao, string conteudoArquivo, string chaveAcesso, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                    string strPathNFe = retorno.ArquivosNFe;
                    string strCNPJ = removeCaracteres(RetornaCnpj(dbDraberix, autenticacao));

                    string strPasta = strPathNFe + strCNPJ + "\\XML_ERRO\\";

                    // --- Apaga arquivos antigos ---
                    deleteArquivos(strPasta, 2, dbNfe);

                    // --- Gerar Arquivo Erro
                    string strNomeArq = "NF-e" + chaveAcesso + "-nfe.xml";

                    // The name comes only from the access key, so a later error for the same note
                    // targets the file written by an earlier one.
                    FileHelper.TryWrite(strPasta + strNomeArq, conteudoArquivo, false);
                }
            }
            catch (Exception ex)
            {
                string strRet = "Função gravaXmlErroNfe - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
            }
        }
        #endregion

        #region "Grava XLM de Cancelamento"
        /// <summary>
        /// Saves the cancellation request as &lt;chave&gt;-ped-can.xml in ENVIO and stores that
        /// name in NOTA.ARQUIVO_XML, replacing whatever name the column held.
        /// gravaXmlRetornoCancelamento later looks for this exact file.
        /// </summary>
        private void gravaXmlEnvioCancelamento(string autenticacao, string conteudoArquivo, string chaveAcesso, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                    string strPathNFe = retorno.ArquivosNFe;
                    string strCNPJ = removeCaracteres(RetornaCnpj(dbDraberix, autenticacao));

                    string strPasta = strPathNFe + strCNPJ + "\\ENVIO\\";
                    string strNomeArq = chaveAcesso + "-ped-can.xml";

                    FileHelper.TryWrite(strPasta + strNomeArq, conteudoArquivo, false);

                    // After this update, removeArquivoXml acts on the -ped-can.xml file rather
                    // than on the NF-e request file.
                    string strUpdate = "update NOTA set ARQUIVO_XML = " + strNomeArq.ToQuoted() + " WHERE IDNOTA = " + idnota.ToQuoted();
                    dbNfe.Db.ExecuteNonQuery(strUpdate);
                }
            }
            catch (Exception ex)
            {
                string strRet = "Função gravaXmlEnvioCancelamento - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
            }
        }

        /// <summary>
        /// Joins the saved cancellation request with the result element of the response under a
        /// procEventoNFe root, writes it to RETORNO as &lt;chave&gt;-can.xml, and records that name
        /// in NOTA.ARQUIVO_XML. It needs the file written earlier by gravaXmlEnvioCancelamento for
        /// the same key.
        /// </summary>
        private void gravaXmlRetornoCancelamento(string autenticacao, string chaveAcesso, string conteudoArquivo, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                    string strPathNFe = retorno.ArquivosNFe;
                    string strCNPJ = removeCaracteres(RetornaCnpj(dbDraberix, autenticacao));

                    string strPasta = strPathNFe + strCNPJ + "\\RETORNO\\";
                    string strNomeArq = chaveAcesso + "-can.xml";

                    XmlDocument xmlRetorno = new XmlDocument();
                    xmlRetorno.LoadXml(conteudoArquivo);

                    // --- Busca Cancelamento propriamente dito
                    string xmlProtCan = xmlRetorno.ChildNodes[0].ChildNodes[6].OuterXml;
                    // Resgata Envio da Cancelamento
                    string strArqCancelamento = retorno.ArquivosNFe + strCNPJ + "\\ENVIO\\" + chaveAcesso + "-ped-can.xml";
                    if (File.Exists(strArqCancelamento))
                    {
                        string enviaCan = "";
                        Encoding encoding = Encoding.GetEncoding(CultureInfo.GetCultureInfo("pt-BR").TextInfo.ANSICodePage);
                        string lendoArquivoTexto = FileHelper.ReadLine(strArqCancelamento, encoding);
                        // The cut is made at i + 9, while </infEvento> is 12 characters long, so
                        // the ANSI prefix ends with "</infEven" and the ASCII suffix starts with
                        // "to>". Both pieces are cut at the same index, so the joined text still
                        // holds every character exactly once.
                        int i = lendoArquivoTexto.IndexOf("</infEvento>");
                        if (i > -1)
                        {
                            enviaCan = lendoArquivoTexto.Substring(0, i + 9);
                        }
                        lendoArquivoTexto = ""; //zera variavel
                        string enviaCanFinal = "";
                        encoding = new ASCIIEncoding();
                        lendoArquivoTexto = FileHelper.ReadLine(strArqCancelamento, encoding);
                        i = lendoArquivoTexto.IndexOf("</infEvento>");
                        if (i > -1)
                        {
                            enviaCanFinal = lendoArquivoTexto.Substring(i + 9);
                        }

                        XmlDocument xmlEnvio = new XmlDocument();
                        string chamaEnvia = enviaCan + enviaCanFinal;
                        //formata caracteres especiais
                        xmlEnvio.LoadXml(chamaEnvia);
                        // The second child of the request's first node is taken as the event
                        // element. Here both the event element and the response element go through
                        // formataCaracteresEspeciais before the procEventoNFe wrapper is built.
                        string xmlCan = xmlEnvio.ChildNodes[0].ChildNodes[1].OuterXml;
                        xmlCan = formataCaracteresEspeciais(xmlCan);
                        xmlProtCan = formataCaracteresEspeciais(xmlProtCan);

                        string strConteudo = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><procEventoNFe versao=\"1.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" + xmlCan + xmlProtCan + "</procEventoNFe>";
                        FileHelper.TryWrite(strPasta + strNomeArq, strConteudo);
                    }

                    // ARQUIVO_XML now names the RETORNO file <chave>-can.xml. It is recorded even
                    // when the ENVIO request was missing and no file was written.
                    string strUpdate = "update NOTA set ARQUIVO_XML = " + strNomeArq.ToQuoted() + " WHERE IDNOTA = " + idnota.ToQuoted();
                    dbNfe.Db.ExecuteNonQuery(strUpdate);
                }
            }
            catch (Exception ex)
            {
                string strRet = "Função gravaXmlRetornoCancelamento - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
            }
        }

        /// <summary>
        /// Stores both the request and the response in XML_ERRO under one name,
        /// &lt;chave&gt;-ped-can.xml. The first write passes false and the second passes true, and
        /// that flag decides whether the response keeps the request text in the file. NOTA is not
        /// updated.
        /// </summary>
        private void gravaXmlErroCancelamento(string autenticacao, string conteudoEnvio, string conteudoResposta, string chaveAcesso, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                    string strPathNFe = retorno.ArquivosNFe;
                    string strCNPJ = removeCaracteres(RetornaCnpj(dbDraberix, autenticacao));

                    string strPasta = strPathNFe + strCNPJ + "\\XML_ERRO\\";

                    string strNomeArq = chaveAcesso + "-ped-can.xml";

                    FileHelper.TryWrite(strPasta + strNomeArq, conteudoEnvio, false);
                    FileHelper.TryWrite(strPasta + strNomeArq, conteudoResposta, true);
                }
            }
            catch (Exception ex)
            {
                string strRet = "Função gravaXmlErroCancelamento - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
            }
        }
        #endregion

        #region "Grava XLM de Inutilizacao"
        /// <summary>
        /// Saves the voiding request in ENVIO under a name built from the current year, the CNPJ,
        /// and the model, series and number, then records that name in NOTA.ARQUIVO_XML. The note
        /// id is an int here and goes into the SQL without quotes.
        /// </summary>
        private void gravaXmlEnvioInutilizacao(string autenticacao, DadosInutilizacao nota, string conteudoArquivo, int idNota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                    string strPathNFe = retorno.ArquivosNFe;
                    string strCNPJ = removeCaracteres(RetornaCnpj(dbDraberix, autenticacao));

                    string strPasta = strPathNFe + strCNPJ + "\\ENVIO\\";
                    //-- Cria Arquivo Xml com Conteúdo
                    string strNomeArq = DateTime.Now.Year.ToString() + strCNPJ + nota.modelo.PadLeft(2, '0') + nota.serie.PadLeft(3, '0') + nota.numero.ToString().PadLeft(9, '0') + nota.numero.ToString().PadLeft(9, '0') + "-ped-inu.xml";

                    FileHelper.TryWrite(strPasta + strNomeArq, conteudoArquivo, false);

                    //-- Salva nome do xml na nota
                    string strUpdate = "update NOTA set ARQUIVO_XML = " + strNomeArq.ToQuoted() + " WHERE IDNOTA = " + idNota.ToString();
                    dbNfe.Db.ExecuteNonQuery(strUpdate);
                }
            }
            catch (Exception ex)
            {
                string strRet = "Função gravaXmlEnvioInutilizacao - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
            }
        }

        /// <summary>
        /// Writes the voiding request and the response together under a procInutNFe root to RETORNO
        /// as &lt;key&gt;-inu.xml and records that name in NOTA.ARQUIVO_XML. Unlike the NF-e and
        /// event writers, it parses neither document and joins the raw text.
        /// </summary>
        private void gravaXmlRetornoInutilizacao(string autenticacao, DadosInutilizacao nota, string conteudoArquivo, int idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                    string strPathNFe = retorno.ArquivosNFe;
                    string strCNPJ = removeCaracteres(RetornaCnpj(dbDraberix, autenticacao));

                    DataSet dsRecibo = dbNfe.Db.GetDataSet("SELECT RECIBO FROM NOTA WHERE IDNOTA = " + idnota.ToString());
                    string strRecibo = dsRecibo.Tables[0].Rows.Count > 0 ? dsRecibo.GetCell<string>() : "";

                    string strPasta = strPathNFe + strCNPJ + "\\RETORNO\\";

                    string strAno = DateTime.Now.Year.ToString();

                    // The key repeats the request writer's formula, including DateTime.Now.Year.
                    // The request file is found only when both calls fall in the same calendar
                    // year with the same CNPJ, model, series and number; otherwise no file is
                    // written, but the NOTA update still runs.
                    string strChave = strAno + strCNPJ + nota.modelo.PadLeft(2, '0') + nota.serie.PadLeft(3, '0') + nota.numero.ToString().PadLeft(9, '0') + nota.numero.ToString().PadLeft(9, '0');
                    string strNomeArq = strChave + "-inu.xml";

                    string lendoArquivoTexto = "";
                    string inutNfe = "";

                    string arquivo = strPathNFe + strCNPJ + "\\ENVIO\\" + strChave + "-ped-inu.xml";

                    if (File.Exists(arquivo))
                    {
                        Encoding encoding = Encoding.GetEncoding(CultureInfo.GetCultureInfo("pt-BR").TextInfo.ANSICodePage);
                        lendoArquivoTexto = FileHelper.ReadLine(arquivo, encoding);
                        // </infInut> is 10 characters long, so i + 10 cuts right after its '>'.
                        // The prefix comes from the ANSI read and the rest from the ASCII read.
                        int i = lendoArquivoTexto.IndexOf("</infInut>");
                        if (i > -1)
                        {
                            inutNfe = lendoArquivoTexto.Substring(0, i + 10);
                        }
                        lendoArquivoTexto = ""; //zera variavel
                        string inutNfeFinal = "";
                        encoding = new ASCIIEncoding();
                        lendoArquivoTexto = FileHelper.ReadLine(arquivo, encoding);
                        i = lendoArquivoTexto.IndexOf("</infInut>");
                        if (i > -1)
                        {
                            inutNfeFinal = lendoArquivoTexto.Substring(i + 10);
                        }
                        // When the tag is not found, both pieces stay empty. Since nothing is
                        // parsed here, the file is still written, with an empty request part
                        // followed by the response.
                        string strEnviaInutNfe = inutNfe + inutNfeFinal;
                        string strEnviaInutAux = formataCaracteresEspeciais(strEnviaInutNfe);
                        // The request text from offset 0 and the whole response string are
                        // embedded as they are, apart from what formataCaracteresEspeciais
                        // changes. Anything either of them begins with, such as an XML
                        // declaration, ends up inside the procInutNFe root.
                        string strConteudoAux = formataCaracteresEspeciais(conteudoArquivo);

                        string strConteudo = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><procInutNFe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" + strEnviaInutAux + strConteudoAux + "</procInutNFe>";

                        //salva o arquivo
                        FileHelper.TryWrite(strPasta + strNomeArq, strConteudo);
                    }

                    string strUpdate = "update NOTA set ARQUIVO_XML = " + strNomeArq.ToQuoted() + " WHERE IDNOTA = " + idnota.ToString();
                    dbNfe.Db.ExecuteNonQuery(strUpdate);
                }
            }
            catch (Exception ex)
            {
                string strRet = "Função gravaXmlRetornoInutilizacao - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
            }
        }

        /// <summary>
        /// Writes the voiding request to XML_ERRO as &lt;id&gt;-ped-inu.xml, using the id the
        /// caller passes rather than the key formula of the ENVIO name. NOTA is not updated.
        /// </summary>
        private void gravaXmlErroInutilizacao(string autenticacao, string conteudoArquivo, string id, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                    string strPathNFe = retorno.ArquivosNFe;
                    string strCNPJ = removeCaracteres(RetornaCnpj(dbDraberix, autenticacao));

                    string strPasta = strPathNFe + strCNPJ + "\\XML_ERRO\\";

                    string strNomeArq = id + "-ped-inu.xml";
                    //gerar Arquivo Erro
                    FileHelper.TryWrite(strPasta + strNomeArq, conteudoArquivo, false);
                }
            }
            catch (Exception ex)
            {
                string strRet = "Função gravaXmlErroInutilizacao - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
            }
        }
        #endregion

        #region "Grava XML - Carta de Correcao"
        /// <summary>
        /// Saves the correction-letter request in ENVIO and stores its name in
        /// NOTA.ARQUIVO_XML_CCE. That is a separate column, so ARQUIVO_XML, and with it
        /// removeArquivoXml, is not affected.
        /// </summary>
        private void gravaXmlEnvioCCe(string autenticacao, string conteudoArquivo, string chaveAcesso, int nrSeq, int idNota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                    string strPathNFe = retorno.ArquivosNFe;
                    string strCNPJ = removeCaracteres(RetornaCnpj(dbDraberix, autenticacao));

                    string strPasta = strPathNFe + strCNPJ + "\\ENVIO\\";
                    // Example: key K with sequence 2 gives CC-eK-2-cce.xml. Each sequence number
                    // gets its own file, while the column keeps only the latest name.
                    string strNomeArq = "CC-e" + chaveAcesso + "-" + nrSeq.ToString() + "-cce.xml";

                    FileHelper.TryWrite(strPasta + strNomeArq, conteudoArquivo, false);

                    //salvar nome do arquivo na nota
                    string strUpdate = "update NOTA set ARQUIVO_XML_CCE = " + strNomeArq.ToQuoted() + " WHERE IDNOTA = " + idNota.ToString();
                    dbNfe.Db.ExecuteNonQuery(strUpdate);
                }
            }
            catch (Exception ex)
            {
                string strRet = "Função gravaXmlEnvioCCe - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
            }
        }

        /// <summary>
        /// Joins the saved correction-letter request with the result element of the response under
        /// a procEventoNFe root. The result goes to RETORNO under a name built from the note's
        /// stored receipt and the sequence number, and that name is recorded in
        /// NOTA.ARQUIVO_XML_CCE.
        /// </summary>
        private void gravaXmlRetornoCCe(string autenticacao, string chaveAcesso, int nrSeq, string conteudoArquivo, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                    string strPathNFe = retorno.ArquivosNFe;
                    string strCNPJ = removeCaracteres(RetornaCnpj(dbDraberix, autenticacao));

                    //Resgata Numero do Recibo que esta na tabela NOTA para montar o nome do arquivo
                    DataSet dsRecibo = dbNfe.Db.GetDataSet("SELECT RECIBO FROM NOTA WHERE IDNOTA = " + idnota.ToQuoted());
                    // With no NOTA row or an empty receipt, the file name starts with '-'; for
                    // example, sequence 2 gives -2-pro-rec-cce.xml.
                    string strRecibo = dsRecibo.Tables[0].Rows.Count > 0 ? dsRecibo.GetCell<string>() : "";

                    string strPasta = strPathNFe + strCNPJ + "\\RETORNO\\";
                    string strNomeArq = strRecibo + "-" + nrSeq.ToString() + "-pro-rec-cce.xml";

                    string lendoArquivoTexto = "";

                    XmlDocument xmlRetorno = new XmlDocument();
                    xmlRetorno.LoadXml(conteudoArquivo);
                    // As in the cancellation writer, the seventh child of the response's first
                    // node is taken as the event result.
                    string xmlRCCe = xmlRetorno.ChildNodes[0].ChildNodes[6].OuterXml;
                    // This path must match gravaXmlEnvioCCe's name exactly, so both calls need the
                    // same access key and sequence number.
                    string strArqCCe = retorno.ArquivosNFe + strCNPJ + "\\ENVIO\\CC-e" + chaveAcesso + "-" + nrSeq.ToString() + "-cce.xml";
                    if (File.Exists(strArqCCe))
                    {
                        string enviaCCE = "";
                        Encoding encoding = Encoding.GetEncoding(CultureInfo.GetCultureInfo("pt-BR").TextInfo.ANSICodePage);
                        lendoArquivoTexto = FileHelper.ReadLine(strArqCCe, encoding);
                        // The same i + 9 cut on the 12-character </infEvento> tag as in
                        // gravaXmlRetornoCancelamento. Both pieces are cut at one index, so the
                        // joined text is complete.
                        int i = lendoArquivoTexto.IndexOf("</infEvento>");
                        if (i > -1)
                        {
                            enviaCCE = lendoArquivoTexto.Substring(0, i + 9);
                        }
                        lendoArquivoTexto = ""; //zera variavel
                        string enviaCceFinal = "";
                        encoding = new ASCIIEncoding();
                        lendoArquivoTexto = FileHelper.ReadLine(strArqCCe, encoding);
                        i = lendoArquivoTexto.IndexOf("</infEvento>");
                        if (i > -1)
                        {
                            enviaCceFinal = lendoArquivoTexto.Substring(i + 9);
                        }

                        XmlDocument xmlEnvio = new XmlDocument();
                        string chamaEnvia = enviaCCE + enviaCceFinal;
                        //formata caracteres especiais
                        xmlEnvio.LoadXml(chamaEnvia);
                        string xmlCCE = xmlEnvio.ChildNodes[0].ChildNodes[1].OuterXml;
                        xmlCCE = formataCaracteresEspeciais(xmlCCE);
                        xmlRCCe = formataCaracteresEspeciais(xmlRCCe);

                        string strConteudo = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><procEventoNFe versao=\"1.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" + xmlCCE + xmlRCCe + "</procEventoNFe>";

                        //salva o arquivo
                        FileHelper.TryWrite(strPasta + strNomeArq, strConteudo);
                    }
                    // ARQUIVO_XML_CCE is set to the RETORNO name even when no merged file was
                    // written because the request file was missing.
                    string strUpdate = "update NOTA set ARQUIVO_XML_CCE = " + strNomeArq.ToQuoted() + " WHERE IDNOTA = " + idnota.ToQuoted();
                    dbNfe.Db.ExecuteNonQuery(strUpdate);
                }
            }
            catch (Exception ex)
            {
                string strRet = "Função gravaXmlRetornoCCe - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
            }
        }

        /// <summary>
        /// Stores the request and the response in XML_ERRO under one name, &lt;id&gt;-ped-cce.xml,
        /// with the same false-then-true write flags as the cancellation error writer. No database
        /// change is made.
        /// </summary>
        private void gravaXmlErroCartaCorrecao(string autenticacao, string conteudoEnvio, string conteudoResposta, string id, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml retorno = getConfigXml(autenticacao, dbDraberix);
                    string strPathNFe = retorno.ArquivosNFe;
                    string strCNPJ = removeCaracteres(RetornaCnpj(dbDraberix, autenticacao));

                    string strPasta = strPathNFe + strCNPJ + "\\XML_ERRO\\";

                    string strNomeArq = id + "-ped-cce.xml";

                    FileHelper.TryWrite(strPasta + strNomeArq, conteudoEnvio, false);
                    FileHelper.TryWrite(strPasta + strNomeArq, conteudoResposta, true);
                }
            }
            catch (Exception ex)
            {
                string strRet = "Função gravaXmlErroCartaCorrecao - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe.Db, strRet);
            }
        }
        #endregion


        #region "encontraIDporCodNota"
        //Retorna Codigo da Nota do Controle Interno baseando-se no Cod. Retornado pelo Sefaz
        private int encontraIDporCodNota(string autenticacao, string nrNota, DbNFe dbNfe)
        {
            // Matches on NRNOTA alone, with no series, model or company filter. It returns 0 when
            // no row matches, so callers must read 0 as "not found".
            DataSet ds = dbNfe.Db.GetDataSet("SELECT IDNOTA FROM NOTA WHERE NRNOTA = " + nrNota.ToQuoted());
            return ds.Tables[0].Rows.Count > 0 ? ds.GetCell<int>() : 0;
        }
        #endregion
    }
}

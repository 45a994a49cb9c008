/*
 * Queries for the EnviaNFe partial class: each public entry point builds a DbNFekcms handle on the
 * central database, resolves the company's NFe database from the autenticacao key through
 * conectaBancoPorEmpresa, and then reads note rows, certificate data or files. Results come back
 * through out parameters, a bool and a msg text; most failures are caught, logged with
 * GlobalNfe.GravaLogDb and turned into false. RecuperaArquivoNFe rebuilds nfeProc return files for
 * authorized notes by joining the stored sent XML with the protocol that RecuperaInfProt fetches
 * from the web service, using DeterminaVersaoNFe for the versao attribute.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Serialization;

using DRABERIX.NFe40.Classes.Estrutura;

using Draberix.Serialization;
using Draberix.Sql_Assistant;
using Draberix.Framework.Data;
using Draberix.Framework.IO;

using DRABERIX.NFe40.Classes.CRUD;
using DRABERIX.NFe40.LayoutsXml;
using DRABERIX.NFe40.wsConsulta;
using DRABERIX.NFe40.wsRecepcao;
using DRABERIX.NFe40.wsInutilizacao;
using System.Security.Cryptography.X509Certificates;

using System.Globalization;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography;
using Draberix.Framework.Core;

namespace DRABERIX.NFe40.Classes
{
    public partial class EnviaNFe
    {
        /// <summary>
        /// Values are explicit and some numbers are skipped (2, 4, 7, 10, 12), so they must match
        /// stored values rather than declaration order; 7 is the same CODSTATUSNFE that
        /// nfeAutorizada and RecuperaArquivoNFe select.
        /// </summary>
        public enum TipoConsulta
        {
            recibo = 0,
            chaveAcesso = 1,
            // Values of the note status (NOTA.CODSTATUSNFE) that Consulta compares with.
            inutilizada = 2,
            enviada = 4,
            autorizada = 7,
            emitecontingencialote = 10,
            emitecontingenciasemlote = 12
        }
        /// <summary>
        /// No explicit values, so members number from 0 in declaration order and reordering them
        /// changes their numbers.
        /// </summary>
        private enum TipoWebService
        {
            status,
            cancelamento,
            inutilizacao,
            recepcao,
            retornoRecepcao,
            consulta,
            consultaCadastro,
            recepcaoEvento
        }
        /// <summary>
        /// Explicit values start at 1, so default(TipoEmissao) is 0 and matches no member.
        /// </summary>
        private enum TipoEmissao
        {
            normal = 1,
            FS = 2,
            SCAN = 3,
            DPEC = 4,
            FSDA = 5
        }
        private enum TipoModificacaoNota
        {
            protocolo = 0,
            status = 1,
            recibo = 2,
            chaveDeAcesso = 3
        }
        /// <summary>
        /// DeterminaVersaoNFe picks the member and RecuperaArquivoNFe maps it to the text "2.00",
        /// "3.10" or "4.00" for the nfeProc versao attribute; v4_0 is the fallback in both places.
        /// </summary>
        private enum versaoNFe
        {
            v2_0 = 0, v3_10 = 1, v4_0 = 2
        }

        /// <summary>
        /// Resolves the company NFe database from autenticacao and delegates to the private
        /// overload. An empty DatabaseName means no company database was found and yields false
        /// with a message; an exception while building the handles yields false with msg still
        /// null, so the error is visible only in the log.
        /// </summary>
        public bool getInutilizadas(string autenticacao, out List<Estrutura.Inutilizadas> dados, out string msg)
        {
            msg = null;
            // Assigned before any work so the out parameter holds a list on every return path,
            // including the outer catch.
            dados = new List<Classes.Estrutura.Inutilizadas>();
            DbNFekcms DbDraberix = null;
            DbNFe DbNFe = null;
            try
            {
                DbDraberix = new DbNFekcms(GlobalNfe.GetDbDraberix());
                DbNFe = new DbNFe(conectaBancoPorEmpresa(autenticacao, DbDraberix));
                if (!string.IsNullOrEmpty(DbNFe.Db.DatabaseName))
                {
                    try
                    {
                        return getInutilizadas(DbNFe, out dados, out msg);
                    }
                    catch (Exception ex)
                    {
                        msg = "Erro na recuperação das notas inutilizadas: " + DbNFe.Db.LastSqlError + ".\nÚltimo SQL: " + DbNFe.Db.LastSqlExecuted + "Exceção: " + ex.Message;
                        GlobalNfe.GravaLogDb(DbNFe.Db, "Sql:" + DbNFe.Db.LastSqlExecuted);
                        return false;
                    }
                }
                else
                {
                    msg = "Não foi localizado o banco de dados NFe da empresa.";
                }
            }
            catch (Exception ex)
            {
                string msgErro = "Função getInutilizadas - Exceção: " + ex.Message;
                // DbNFe is still null if building the connection failed, so logging is skipped
                // then.
                if (DbNFe != null)
                    GlobalNfe.GravaLogDb(DbNFe.Db, msgErro);
            }
            return false;
        }

        /// <summary>
        /// Reads every NOTA row with CODSTATUSNFE 8, ordered by NRNOTA, into Inutilizadas items.
        /// The server's current time is fetched once and embedded in the SQL as a quoted constant
        /// column DHMOVTO, so every row carries the same timestamp, which
        /// GetRowCell&lt;DateTime&gt; reads back. Returns true even when no rows match, with an
        /// empty list; false only when the DataSet has no table or an exception occurs, and then
        /// msg holds the last SQL error and statement.
        /// </summary>
        private bool getInutilizadas(DbNFe dbNFe, out List<Estrutura.Inutilizadas> dados, out string msg)
        {
            try
            {
                msg = null;
                string dhMovto = dbNFe.Db.GetDateTimeServer().ToString();
                DataSet dsDados = dbNFe.Db.GetDataSet("SELECT NRNOTA, NRPROTOCOL, " + dhMovto.ToQuoted() + "AS DHMOVTO FROM NOTA WHERE CODSTATUSNFE = 8 ORDER BY NRNOTA");
                if (dsDados.Tables.Count > 0)
                {
                    dados = new List<Estrutura.Inutilizadas>();
                    for (int i = 0; i < dsDados.Tables[0].Rows.Count; i++)
                    {
                        Inutilizadas ln = new Inutilizadas();
                        ln.numNota = dsDados.GetRowCell<string>(i, "NRNOTA");
                        ln.numProtocolo = dsDados.GetRowCell<string>(i, "NRPROTOCOL");
                        ln.dhMovto = dsDados.GetRowCell<DateTime>(i, "DHMOVTO");
                        dados.Add(ln);
                    }
                    return true;
                }
                else
                {
                    dados = new List<Estrutura.Inutilizadas>();
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "Erro na recuperação das notas inutilizadas: " + dbNFe.Db.LastSqlError + ".\nÚltimo SQL: " + dbNFe.Db.LastSqlExecuted + "Exceção: " + ex.Message;
                dados = new List<Estrutura.Inutilizadas>();
                GlobalNfe.GravaLogDb(dbNFe.Db, "Sql:" + dbNFe.Db.LastSqlExecuted);
                return false;
            }
        }

        /// <summary>
        /// On success msg carries the result text, not an error, so callers read the expiry date
        /// from msg when true is returned. A failed connection to the central database yields false
        /// with a message naming it; an exception before that point yields false with msg null.
        /// </summary>
        public bool getExpiracaoCertificadoDigital(string autenticacao, out string msg)
        {
            msg = null;
            DbNFekcms dbDraberix = null;
            try
            {
                dbDraberix = new DbNFekcms(GlobalNfe.GetDbDraberix());
                if (dbDraberix.Db.IsConnected())
                {
                    try
                    {
                        return getExpiracaoCertificadoDigital(dbDraberix, autenticacao, out msg);
                    }
                    catch (Exception ex)
                    {
                        msg = "Erro na recuperação das data de expiração do certificado digital. Exceção: " + ex.Message;
                        GlobalNfe.GravaLogDb(dbDraberix.Db, msg);
                        return false;
                    }
                }
                else
                {
                    msg = "Não foi possível conexão ao banco WEB : " + dbDraberix.Db.DatabaseName;
                }
            }
            catch (Exception ex)
            {
                string erroMsg = "Função getExpiracaoCertificadoDigital - Exceção: " + ex.Message;
                // dbDraberix is null if its constructor threw, so the log write is skipped then.
                if (dbDraberix != null)
                    GlobalNfe.GravaLogDb(dbDraberix.Db, erroMsg);
            }
            return false;
        }

        /// <summary>
        /// Looks up the certificate path and password of the company row matching autenticacao and
        /// asks clsAssinaturaDigital.Certificado.BuscaDataValidade for the validity date. No
        /// matching row returns false with msg null; an exception is logged and its text returned
        /// in msg.
        /// </summary>
        private bool getExpiracaoCertificadoDigital(DbNFekcms dbDraberix, string autenticacao, out string msg)
        {
            try
            {
                msg = null;
                // Apostrophes are doubled so the key stays inside the SQL literal, and null
                // becomes an empty string; for example O'X is sent as 'O''X'.
                DataSet dsDados = dbDraberix.Db.GetDataSet("SELECT CAMINHO_CERTIFICADO, SENHA_CERTIFICADO, NOME_CERTIFICADO FROM CDEMPRESAS WHERE AUTENTICACAO = '" + (autenticacao ?? "").Replace("'", "''") + "'");
                if (dsDados.Tables[0].Rows.Count > 0)
                {
                    string caminhoCertificado = dsDados.GetCell<string>("CAMINHO_CERTIFICADO");
                    string senhaCertificado = dsDados.GetCell<string>("SENHA_CERTIFICADO");
                    msg = "Data de expiração do certificado digital: " + clsAssinaturaDigital.Certificado.BuscaDataValidade(caminhoCertificado, senhaCertificado);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "Erro na recuperação das data de expiração do certificado digital. Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbDraberix.Db, msg);
                return false;
            }
        }

        /// <summary>
        /// Checks whether note number codNota has CODSTATUSNFE 7 in the company database and only
        /// then returns its connection string, the PasswordCfg of WebConfigDb and the LOGO path
        /// from CONFIG. Not found and not authorized both return false; msg is set only for a
        /// missing database or an exception, so false with a null msg means the note is not
        /// authorized. The two database handles are built outside the try block, so exceptions
        /// there reach the caller.
        /// </summary>
        public bool nfeAutorizada(string autenticacao, int codNota, out string ConnectionString, out string pwd, out string caminhoLogo, out string msg)
        {
            msg = null;
            ConnectionString = null;
            pwd = null;
            caminhoLogo = null;
            DbNFekcms DbDraberix = new DbNFekcms(GlobalNfe.GetDbDraberix());
            DbNFe DbNFe = new DbNFe(conectaBancoPorEmpresa(autenticacao, DbDraberix));

            if (string.IsNullOrEmpty(DbNFe.Db.DatabaseName))
            {
                msg = "Não foi localizado o banco de dados NFe da empresa.";
                return false;
            }
            
            try
            {
                DataSet dsDados = DbNFe.Db.GetDataSet("SELECT count(*) FROM NOTA WHERE NRNOTA = " + codNota.ToString() + " AND CODSTATUSNFE = 7 ");
                // An empty result counts as zero; otherwise the first cell holds the count.
                int qtde = (dsDados.Tables[0].Rows.Count > 0 ? dsDados.GetCell<int>() : 0);
                if (qtde > 0)
                {
                    ConnectionString = DbNFe.Db.ConnectionString;
                    WebConfigDb config = new WebConfigDb();
                    pwd = config.PasswordCfg;
                    DataSet dsCaminhoLogo = DbNFe.Db.GetDataSet("SELECT LOGO FROM CONFIG");
                    // With no CONFIG row the logo path is an empty string rather than null.
                    caminhoLogo = (dsCaminhoLogo.Tables[0].Rows.Count > 0 ? dsCaminhoLogo.GetCell<string>() : "");
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                msg = "Erro na confirmação de autorização da nota " + codNota.ToString() + ". Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(DbNFe.Db, msg);
                return false;
            }
        }

        /// <summary>
        /// Deletes files directly in pasta, not in subfolders, whose last write is more than
        /// qtdeDiasAnteriores whole days before the local current time. TimeSpan.Days truncates, so
        /// with 30 a file 30 days 23 hours old stays and one 31 days old goes. Any exception stops
        /// the loop at that file, leaving later files untouched, and is only logged.
        /// </summary>
        private void deleteArquivos(string pasta, int qtdeDiasAnteriores, DbNFe dbNfe)
        {
            try
            {
                DirectoryInfo pinfo = new DirectoryInfo(pasta);
                foreach (FileInfo info in pinfo.GetFiles())
                {
                    TimeSpan elapsed = DateTime.Now.Subtract(info.LastWriteTime);
                    if (elapsed.Days > qtdeDiasAnteriores)
                    {
                        info.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalNfe.GravaLogDb(dbNfe.Db, "Exceção ao apagar arquivos da pasta " + pasta + "." + ex.Message);
            }
        }

        /// <summary>
        /// Copies a response XML into cadastro, reading each value through a fresh XmlRetorno over
        /// the document's root-level nodes scoped to the group element ender, infCad or infCons.
        /// ret is never changed, so success always returns true. On any exception the caller's
        /// variable is replaced, through ref, by a new empty DadosCadastro instead of the
        /// half-filled one, the error is logged and false is returned.
        /// </summary>
        private bool preencheConsultaCadastro(System.Xml.XmlDocument xmlResposta, ref DadosCadastro cadastro,  DbNFe DbNFe)
        {
            try
            {
                bool ret = true;
                cadastro.RespBairro = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("xBairro").ToString();
                cadastro.RespCep = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("CEP").ToString();
                cadastro.RespCnae = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("CNAE").ToString();
                cadastro.RespCnpj = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("CNPJ").ToString();
                cadastro.RespCodIbgeMun = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("cMun").ToString();
                cadastro.RespCodstatus = new XmlRetorno(xmlResposta.ChildNodes, "infCons").getValue("cStat").ToString();
                cadastro.RespComplemento = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("xCpl").ToString();
                cadastro.RespCpf = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("CPF").ToString();
                // dhCons is the only value converted, to DateTime through ToDateTime; every other
                // field stays text.
                cadastro.RespDhProcesso = new XmlRetorno(xmlResposta.ChildNodes, "infCons").getValue("dhCons").ToDateTime();
                cadastro.RespFantasia = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("xFant").ToString();
                cadastro.RespIe = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("IE").ToString();
                cadastro.RespInfoCred = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("indCredNFe").ToString();
                cadastro.RespInicioAtividade = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("dIniAtiv").ToString();
                cadastro.RespLogradouro = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("xLgr").ToString();
                cadastro.RespMotivo = new XmlRetorno(xmlResposta.ChildNodes, "infCons").getValue("xMotivo").ToString();
                cadastro.RespMunicipio = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("xMun").ToString();
                cadastro.RespNome = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("xNome").ToString();
                cadastro.RespNumero = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("nro").ToString();
                cadastro.RespRegimeApuracao = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("xRegApur").ToString();
                cadastro.RespSituacao = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("cSit").ToString();
                cadastro.RespUf = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("UF").ToString();
                cadastro.RespUfAtendeu = new XmlRetorno(xmlResposta.ChildNodes, "infCons").getValue("cUF").ToString();
                cadastro.RespUltimaModificao = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("dUltSit").ToString();
                return ret;
            }
            catch (Exception ex)
            {
                cadastro = new DadosCadastro();
                GlobalNfe.GravaLogDb(DbNFe.Db, "Exceção ao preencher consulta de cadastro. " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds return files for notes with CODSTATUSNFE 7 on or after data. After creating the
        /// folder structure it confirms in sys.databases on the central server that the company
        /// database exists and is connected, then for each note checks in order RECIBO,
        /// CHAVEACESSO, ARQUIVO_XML, the sent XML on disk and the protocol from RecuperaInfProt;
        /// the first failing check adds a line to msg and the loop moves on. Returns true once the
        /// loop finishes even if every note failed; false only for folder, database or exception
        /// failures.
        /// </summary>
        public bool RecuperaArquivoNFe(string autenticacao, string data, out string msg)
        {
            msg = null;
            DbNFekcms DbDraberix = new DbNFekcms(GlobalNfe.GetDbDraberix());
            DbNFe DbNFe = new DbNFe(conectaBancoPorEmpresa(autenticacao, DbDraberix));
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, DbDraberix, DbNFe))
                {
                    DataSet dsBancoDeDados = DbDraberix.Db.GetDataSet("select * from sys.databases where name = " + DbNFe.Db.DatabaseName.ToQuoted());
                    if (dsBancoDeDados.Tables.Count > 0 && dsBancoDeDados.Tables[0].Rows.Count > 0)
                    {
                        if (DbNFe.Db.IsConnected() == true)
                        {
                            // data goes into the query as a quoted literal with apostrophes
                            // doubled, selecting notes whose DTMOVTO is on or after it.
                            DataSet dsNotas = DbNFe.Db.GetDataSet("SELECT * FROM NOTA WHERE DTMOVTO >= '" + (data ?? "").Replace("'", "''") + "' AND CODSTATUSNFE = 7");
                            if (dsNotas.Tables.Count > 0 && dsNotas.Tables[0].Rows.Count > 0)
                            {

                                for (int i = 0; i < dsNotas.Tables[0].Rows.Count; i++)
                                {
                                    int idNota = dsNotas.GetRowCell<int>(i, "IDNOTA");
                                    string chaveAcesso = dsNotas.GetRowCell<string>(i, "CHAVEACESSO");
                                    string numNota = dsNotas.GetRowCell<string>(i, "NRNOTA");
                                    string recibo = dsNotas.GetRowCell<string>(i, "RECIBO");
                                    string arquivoXml = dsNotas.GetRowCell<string>(i, "ARQUIVO_XML");

                                    ConfigXml config = getConfigXml(autenticacao, DbDraberix);
                                    string cnpj = removeCaracteres(RetornaCnpj(DbDraberix, autenticacao));

                                    if (recibo.IsNotNullOrEmpty())
                                    {
                                        if (chaveAcesso.IsNotNullOrEmpty())
                                        {
                                            if (arquivoXml.IsNotNullOrEmpty())
                                            {
                                                // The sent XML is expected at ArquivosNFe + cnpj +
                                                // \ENVIO\NF-e + access key + -nfe.xml; without that
                                                // file the note is reported and skipped.
                                                if (File.Exists(config.ArquivosNFe + cnpj +"\\ENVIO\\NF-e" + chaveAcesso + "-nfe.xml"))
                                                {
                                                    string _msg = null;
                                                    string _xmlProtNfe = RecuperaInfProt(autenticacao, chaveAcesso, out _msg);
                                                    if (_xmlProtNfe.IsNotNullOrEmpty())
                                                    {
                                                        string xml = "";
                                                        // Code page taken from the pt-BR culture's ANSI
                                                        // settings, used to read the existing return file
                                                        // and the head of the sent XML.
                                                        Encoding enc = Encoding.GetEncoding(CultureInfo.GetCultureInfo("pt-BR").TextInfo.ANSICodePage);
                                                        string nomeArquivoConsulta = config.ArquivosNFe + cnpj + "\\RETORNO\\" + arquivoXml;
                                                        bool arquivoExistente = File.Exists(nomeArquivoConsulta);
                                                        string xmlRetorno = FileHelper.ReadLine(nomeArquivoConsulta, enc);
                                                        // A return file is rebuilt when it is missing or
                                                        // when its text contains </indSinc>; any other
                                                        // existing file is left alone and reported as
                                                        // already valid.
                                                        if (arquivoExistente == false || (arquivoExistente == true && xmlRetorno.Contains("</indSinc>")))
                                                        {
                                                            string xmlNFe = FileHelper.ReadLine(config.ArquivosNFe + cnpj + "\\ENVIO\\NF-e" + chaveAcesso + "-nfe.xml", enc);
                                                            // "</infNFe>" is 9 characters, so Substring(0, pos +
                                                            // 9) keeps everything up to and including the
                                                            // closing tag; with the tag starting at 1000, xml
                                                            // holds characters 0 to 1008.
                                                            int pos = xmlNFe.IndexOf("</infNFe>");
                                                            if (pos > -1)
                                                            {
                                                                xml = xmlNFe.Substring(0, pos + 9);
                                                            }
                                                            // The version is read from the ANSI text before
                                                            // xmlNFe is reused for the second read.
                                                            versaoNFe vNFe = DeterminaVersaoNFe(xmlNFe);
                                                            xmlNFe = ""; 
                                                            string info = null;
                                                            // The tail after </infNFe> comes from a second read
                                                            // of the same file with ASCIIEncoding, so only the
                                                            // head keeps the ANSI decoding.
                                                            enc = new ASCIIEncoding();
                                                            xmlNFe = FileHelper.ReadLine(config.ArquivosNFe + cnpj + "\\ENVIO\\NF-e" + chaveAcesso + "-nfe.xml", enc); 
                                                            pos = xmlNFe.IndexOf("</infNFe>");
                                                            if (pos > -1)
                                                            {
                                                                // When </infNFe> is absent, xml stays empty and info
                                                                // null, so LoadXml receives an empty string and
                                                                // throws; the outer catch then returns false and the
                                                                // remaining notes are not processed.
                                                                info = xmlNFe.Substring(pos + 9);
                                                            }
                                                            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                                                            string xmlNota = xml + info;
                                                            doc.LoadXml(xmlNota);
                                                            string sNFe = null;
                                                            try
                                                            {
                                                                // The NFe element is taken by position, the third
                                                                // child of the first node; if that path does not
                                                                // exist the exception is swallowed and the note is
                                                                // reported as empty.
                                                                sNFe = doc.ChildNodes[0].ChildNodes[2].OuterXml;
                                                            }
                                                            catch
                                                            {
                                                            }
                                                            if (sNFe.IsNotNullOrEmpty())
                                                            {
                                                                sNFe = formataCaracteresEspeciais(sNFe);
                                                                string versao_Nfe = ((vNFe == versaoNFe.v2_0) ? "2.00" : ((vNFe == versaoNFe.v3_10) ? "3.10" : "4.00"));
                                                                // The nfeProc wrapper holds the NFe element followed
                                                                // by the protocol XML, with versao from the detected
                                                                // version and the portalfiscal namespace.
                                                                string xmlNfeProc = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><nfeProc versao=" + versao_Nfe.ToDoubleQuoted() + " xmlns=\"http://www.portalfiscal.inf.br/nfe\">" + sNFe + _xmlProtNfe + "</nfeProc>";
                                                                string escreverNFeProc = config.ArquivosNFe + cnpj + "\\RETORNO\\";
                                                                // The rebuilt file is named from the note's RECIBO
                                                                // plus -pro-rec.xml in the RETORNO folder, not from
                                                                // ARQUIVO_XML, which only served to test the
                                                                // existing file.
                                                                string nomeArquivoProt = recibo + "-pro-rec.xml";
                                                                FileHelper.TryWrite(escreverNFeProc + nomeArquivoProt, xmlNfeProc, false);
                                                                msg += "Arquivo de retorno da nota " + numNota + " atualizado com sucesso.\n";
                                                            }
                                                            else
                                                            {
                                                                msg += "Arquivo de retorno da nota " + numNota + " vazio.\n";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            msg += "Arquivo de retorno da nota " + numNota + " já é válido.\n";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        msg += "Informação de protocolo da nota " + numNota + " está vazia. Mensagem de erro = \n" + _msg;
                                                    }
                                                }
                                                else
                                                {
                                                    msg += "Arquivo de envio da nota " + numNota + " não existe.\n";
                                                }
                                            }
                                            else
                                            {
                                                msg += "Nome do arquivo da nota " + numNota + " está vazio.\n";
                                            }
                                        }
                                        else
                                        {
                                            msg += "Chave de acesso da nota " + numNota + " está vazia.\n";
                                        }
                                    }
                                    else
                                    {
                                        msg += "Recibo da nota " + numNota + " está vazio.\n";
                                    }
                                }
                            }
                            else
                            {
                                msg += "Não existem notas autorizadas desde o dia " + data + "\n";
                            }
                        }
                        else
                        {
                            msg += "Banco " + DbNFe.Db.DatabaseName + " não está conectado.\n";
                            return false;
                        }
                    }
                    else
                    {
                        msg += "Banco " + DbNFe.Db.DatabaseName + " não existe.\n";
                        return false;
                    }
                }
                else
                {
                    msg += "Erro ao criar estrutura de pastas.\n";
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg += "Exceção: " + ex.Message + ".\n";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks the web service for the status of one access key and returns the protocol XML only
        /// when cStat is "100"; any other status returns null. The certificate path and password
        /// come from the CDEMPRESAS row joined to its municipality and state, and the request is
        /// built by XmlConsulta with one consSitNFe entry for chaveAcesso. Exceptions return null
        /// with the key and exception text in msg.
        /// </summary>
        public string RecuperaInfProt(string autenticacao, string chaveAcesso, out string msg)
        {
            try
            {
                msg = null;
                DbNFekcms DbDraberix = new DbNFekcms(GlobalNfe.GetDbDraberix());
                DbNFe DbNFe = new DbNFe(conectaBancoPorEmpresa(autenticacao, DbDraberix));

                //Captura código IBGE do estado da secretaria
                ConfigXml config = getConfigXml(autenticacao, DbDraberix);
                string mensagem;
                // A failure to open the web service only records its message in msg; the query
                // still runs.
                if (RealizaAberturaWsSecretaria(autenticacao, DbDraberix, out mensagem) == false)
                {
                    if (string.IsNullOrEmpty(mensagem) == false)
                    {
                        msg = mensagem;
                    }
                }

                DataSet dscodIBGEEstado = DbDraberix.Db.GetDataSet(
                    " SELECT E.CAMINHO_CERTIFICADO, E.SENHA_CERTIFICADO, E.NOME_CERTIFICADO, T.SIGLA"+
                    " FROM CDEMPRESAS E "+
	                " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO "+
	                " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO "+
	                " WHERE E.AUTENTICACAO = '" + (autenticacao ?? "").Replace("'", "''") + "'");
                string codIBGEEstado = "";
                // With no matching company row codIBGEEstado stays empty.
                if (dscodIBGEEstado.Tables[0].Rows.Count > 0)
                {
                    codIBGEEstado = DbDraberix.CapturaCodIBGEEstado(dscodIBGEEstado.GetCell<string>("SIGLA"));
                }

                //Captura certificado digital
                string caminhoCertificado = dscodIBGEEstado.GetCell<string>("CAMINHO_CERTIFICADO");
                string senhaCertificado = dscodIBGEEstado.GetCell<string>("SENHA_CERTIFICADO");
                X509Certificate2 cert = clsAssinaturaDigital.Certificado.BuscaX509(caminhoCertificado, senhaCertificado);

                //Monta estrutura de consulta
                XmlConsulta xmlConsulta = new XmlConsulta(config, cert);
                xmlConsulta.AddStatus(new XmlConsulta.consSitNFe(config, chaveAcesso));
                System.Xml.XmlDocument xmlEnvio = xmlConsulta.getXml();
                #region Executa consulta da NFe no WS

                //Xml do retorno da NFe
                XmlDocument doc = new XmlDocument();
                XmlDocument doc2 = new System.Xml.XmlDocument();
                // The request is copied into a new XmlDocument from InnerXml and deep-cloned
                // before being passed to consulta.nfeConsultaNF, so the call gets a node tree
                // separate from xmlEnvio.
                doc2.LoadXml(xmlEnvio.InnerXml);
                System.Xml.XmlNode doc3 = doc2.CloneNode(true);
                string retorno = consulta.nfeConsultaNF(doc3).OuterXml;
                doc.LoadXml(retorno);
                #endregion
                string codStatus;
                codStatus = new XmlRetorno(doc.ChildNodes, "retConsSitNFe").getValue("cStat").ToString();
                string infProtNfe = null;
                if (codStatus == "100")
                {
                    // The protocol is taken by position as the eighth child of the response's
                    // first node; a response with fewer children throws and ends in the catch,
                    // returning null.
                    infProtNfe = doc.ChildNodes[0].ChildNodes[7].OuterXml;
                }
                return infProtNfe;
            }
            catch (Exception ex)
            {
                msg = "Chave = " + chaveAcesso + "\nExceção: " + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Decides the version by plain text search for infNFe versao="2.00" and then "3.10", in
        /// that order; anything else, including 4.00, other quoting or an unrecognized value,
        /// counts as v4_0. A null input throws in Contains and the catch also returns v4_0.
        /// </summary>
        private versaoNFe DeterminaVersaoNFe(string xmlEnvio)
        {
            try
            {
                string v2 = "infNFe versao=\"2.00\"";
                string v3 = "infNFe versao=\"3.10\"";
                if (xmlEnvio.Contains(v2) == true)
                {
                    return versaoNFe.v2_0;
                }
                else if (xmlEnvio.Contains(v3) == true)
                {
                    return versaoNFe.v3_10;
                }
                else
                {
                    return versaoNFe.v4_0;
                }
            }
            catch
            {
                return versaoNFe.v4_0;
            }
        }
    }
}

/*
 * Supports sending electronic invoices (NF-e) to tax web services. It loads a note's data from the
 * company database into a send package, computes the 44-digit access key and its check digit, and
 * builds the message headers for each web-service proxy. It maps returned status codes to the
 * note's internal status and saves the authorised, correction, cancellation and voiding return XML
 * into per-company folders, whose paths are the configured NF-e folder, then the CNPJ with
 * punctuation stripped, then ENVIO or RETORNO. Each gravaXmlRetorno method calls
 * preparaPastasGeracaoXml first, continues only when the folders exist, and then records a file
 * name in the NOTA row. funcaoRecursiva and funcaoAtributos share the writer field gravador and
 * the pending text field tagInfAdicProd, so gravador must be set before the walk starts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Draberix.Database;
using Draberix.Class;
using System.Security.Cryptography.X509Certificates;
using System.Data;
using Draberix.Functions;
using System.Windows.Forms;
using DRABERIX.NFe2.CLASSES;
using System.IO;
using DRABERIX.NFe2.LayoutsXml;
using System.Net.Mail;
using System.Configuration;
using System.Globalization;
using System.Security.Cryptography;
using DRABERIX.NFe2.wsConsultaCadastro;
using System.Net.Security;
using DRABERIX.NFe2.wsRecepcao;
using DRABERIX.NFe2.wsRetRecepcao;
using DRABERIX.NFe2.wsInutilizacao;
using DRABERIX.NFe2.wsCancelamento;
using DRABERIX.NFe2.wsConsulta;
using DRABERIX.NFe2.wsRecepcaoEvento;

namespace DRABERIX.NFe2
{
    public partial class EnviaNFe
    {
        #region Gravacao de XML's

        /// <summary>
        /// Merges the signed NF-e previously saved in ENVIO with the protocol tag from the
        /// authorisation reply into an nfeProc document in RETORNO. The file is named after the
        /// receipt number, or after the access key with -den when denegado is true.
        /// NOTA.ARQUIVO_XML gets that name even when the sent file is missing and nothing is
        /// written. Any exception is logged, not rethrown, and skips the update.
        /// </summary>
        private void gravaXmlRetornoNfe(string autenticacao, string nrRecibo, string chaveAcesso, string conteudoArquivo, string idnota, bool denegado, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml cfgXml = this.getConfigXml(autenticacao, dbDraberix);
                    string cnpj = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());

                    // ArquivosNFe ends with a backslash when set, because getConfigXml appends
                    // one, so the CNPJ folder name can be appended directly.
                    string caminhoRetorno = cfgXml.ArquivosNFe + cnpj + "\\RETORNO\\";
                    string nomeXml = (!denegado) ? nrRecibo + "-pro-rec.xml" : chaveAcesso + "-den.xml";
                    // The sent file must sit in ENVIO as NF-e<chave>-nfe.xml; when it does not
                    // exist only the database update below runs.
                    string arquivoImportado = cfgXml.ArquivosNFe + cnpj + "\\ENVIO\\NF-e" + chaveAcesso + "-nfe.xml";
                    string arquivoGerarXML = "";

                    XmlDocument retornoNota = new XmlDocument();
                    retornoNota.LoadXml(conteudoArquivo);
                    // Takes the seventh child of the reply's first node as the protocol element. A
                    // reply with fewer children leaves no node here, so OuterXml fails and the
                    // catch logs the error.
                    string tagProtNfe = retornoNota.ChildNodes[0].ChildNodes[6].OuterXml;

                    if (File.Exists(arquivoImportado))
                    {
                        string tagNfe = "", tagSignature = "";

                        #region Tag <NFe>
                        // The first pass reads the sent file with the pt-BR ANSI code page and
                        // keeps the signed content up to and including the closing infNFe tag. 9
                        // is the length of "</infNFe>", so if that tag starts at index 500 the
                        // substring covers indexes 0 to 508.
                        Encoding encoding = Encoding.GetEncoding(CultureInfo.GetCultureInfo("pt-BR").TextInfo.ANSICodePage);
                        Files.Read(arquivoImportado, ref arquivoGerarXML, encoding);
                        int posicao = arquivoGerarXML.IndexOf("</infNFe>");

                        if (posicao > -1)
                        {
                            tagNfe = arquivoGerarXML.Substring(0, posicao + 9);
                        }

                        // Resets the buffer that Files.Read fills by reference, so the second read
                        // starts from an empty string.
                        arquivoGerarXML = "";
                        #endregion

                        #region Tag <Signature>

                        // The second pass reads the same file as ASCII and keeps everything after
                        // the closing infNFe tag, which is the signature part. If the tag is
                        // absent, both parts stay empty, LoadXml below throws, the catch logs it
                        // and NOTA is not updated.
                        encoding = new ASCIIEncoding();

                        Files.Read(arquivoImportado, ref arquivoGerarXML, encoding);
                        posicao = arquivoGerarXML.IndexOf("</infNFe>");

                        if (posicao > -1)
                        {
                            tagSignature = arquivoGerarXML.Substring(posicao + 9);
                        }
                        #endregion

                        #region Montar Xml final

                        XmlDocument gerarNfe = new XmlDocument();
                        string conteudoNfe = tagNfe + tagSignature;

                        gerarNfe.LoadXml(conteudoNfe);
                        // The outer XML of the second child of the rebuilt document's first node
                        // becomes the invoice part of nfeProc, placed ahead of the protocol tag.
                        string tagInfNfe = gerarNfe.ChildNodes[0].ChildNodes[1].OuterXml;

                        // Characters above 127 become numeric references, so this part holds only
                        // ASCII text inside the UTF-8 envelope.
                        tagInfNfe = formataCaracteresEspeciais(tagInfNfe);

                        string conteudoGerarNfe = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><nfeProc versao=\"2.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" + tagInfNfe + tagProtNfe + "</nfeProc>";

                        #endregion

                        Files.Write(caminhoRetorno + nomeXml, conteudoGerarNfe, false);
                    }

                    // dbNfe.sa comes from the caller and may be reused, so it is cleared before
                    // this update's table and field are set.
                    dbNfe.sa.Clear();

                    dbNfe.sa.Table = "NOTA";
                    dbNfe.sa.AddField("ARQUIVO_XML", nomeXml);
                    dbNfe.sa.Update(" WHERE IDNOTA = " + dbNfe.dbu.QuotedStr(idnota));
                }
            }
            catch (Exception ex)
            {
                // The message names the function and carries only the exception text. Callers get
                // no return value or exception to tell them the save failed.
                string exceção = "Função gravaXmlRetornoNfe - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, exceção);
            }
        }

        /// <summary>
        /// Builds a procEventoNFe document for a correction letter. The signed event saved in ENVIO
        /// is merged with the retEvento reply and written to RETORNO as
        /// &lt;recibo&gt;-&lt;nrSeq&gt;-pro-rec-cce.xml; for example, receipt 123 with sequence 2
        /// gives 123-2-pro-rec-cce.xml. The name goes into NOTA.ARQUIVO_XML_CCE, leaving
        /// ARQUIVO_XML untouched, and nrSeq keeps one file per correction sequence.
        /// </summary>
        private void gravaXmlRetornoCCe(string autenticacao, string chaveAcesso, int nrSeq, string conteudoArquivo, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml cfgXml = this.getConfigXml(autenticacao, dbDraberix);
                    string cnpj = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());
                    // The receipt is read from the NOTA row. With an empty RECIBO the file name
                    // starts with the hyphen.
                    string recibo = dbNfe.db.SQL("SELECT RECIBO FROM NOTA WHERE IDNOTA = " + dbNfe.dbu.QuotedStr(idnota)).ToString();

                    string caminhoRetorno = cfgXml.ArquivosNFe + cnpj + "\\RETORNO\\";
                    string nomeXml = recibo + "-" + nrSeq.ToString() + "-pro-rec-cce.xml"; ;
                    // The event file is looked up as CC-e<chave>-<nrSeq>-cce.xml in ENVIO. It must
                    // use the same sequence number as the reply being saved.
                    string arquivoEnviado = cfgXml.ArquivosNFe + cnpj + "\\ENVIO\\CC-e" + chaveAcesso + "-" + nrSeq.ToString() + "-cce.xml";
                    string arquivoRetorno = "", conteudo = "";

                    XmlDocument retornoNota = new XmlDocument();
                    retornoNota.LoadXml(conteudoArquivo);
                    // As in gravaXmlRetornoNfe, the seventh child of the reply's first node is
                    // taken; a shorter reply fails and is logged.
                    string tagRetEvento = retornoNota.ChildNodes[0].ChildNodes[6].OuterXml;

                    if (File.Exists(arquivoEnviado))
                    {
                        string tagEvento = "", tagSignature = "";

                        #region Tag <evento>

                        // 12 is the length of "</infEvento>", so this first read, done with the
                        // pt-BR ANSI code page, keeps the event up to and including that closing
                        // tag.
                        Encoding encoding = Encoding.GetEncoding(CultureInfo.GetCultureInfo("pt-BR").TextInfo.ANSICodePage);
                        Files.Read(arquivoEnviado, ref arquivoRetorno, encoding);

                        int posicao = arquivoRetorno.IndexOf("</infEvento>");
                        if (posicao > -1)
                        {
                            tagEvento = arquivoRetorno.Substring(0, posicao + 12);
                        }

                        arquivoRetorno = "";

                        #endregion

                        #region Tag <Signature>
                        // The ASCII read keeps the text after the closing infEvento tag, which is
                        // the signature. If the tag is missing, LoadXml below throws and the catch
                        // logs it.
                        encoding = new ASCIIEncoding();

                        Files.Read(arquivoEnviado, ref arquivoRetorno, encoding);
                        posicao = arquivoRetorno.IndexOf("</infEvento>");
                        if (posicao > -1)
                        {
                            tagSignature = arquivoRetorno.Substring(posicao + 12);
                        }

                        #endregion

                        #region Montar Xml final

                        XmlDocument gerarEvento = new XmlDocument();
                        conteudo = tagEvento + tagSignature;

                        gerarEvento.LoadXml(conteudo);
                        // The second child of the rebuilt document's first node is the event body
                        // placed ahead of the reply.
                        string tagInfEvento = gerarEvento.ChildNodes[0].ChildNodes[1].OuterXml;

                        #region Alterar caracteres especiais

                        // Both the event body and the reply are converted, so every character
                        // above 127 in the final file appears as a numeric reference.
                        tagInfEvento = formataCaracteresEspeciais(tagInfEvento);
                        tagRetEvento = formataCaracteresEspeciais(tagRetEvento);
                        #endregion

                        conteudo = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><procEventoNFe versao=\"1.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" + tagInfEvento + tagRetEvento + "</procEventoNFe>";

                        #endregion

                        Files.Write(caminhoRetorno + nomeXml, conteudo, false);
                    }

                    dbNfe.sa.Clear();

                    dbNfe.sa.Table = "NOTA";
                    dbNfe.sa.AddField("ARQUIVO_XML_CCE", nomeXml);
                    dbNfe.sa.Update(" WHERE IDNOTA = " + dbNfe.dbu.QuotedStr(idnota));
                }
            }
            catch (Exception ex)
            {
                string exceção = "Função gravaXmlRetornoCCe - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, exceção);
            }
        }

        /// <summary>
        /// Wraps the cancellation request saved in ENVIO as &lt;chave&gt;-ped-can.xml, together
        /// with the reply, into a procCancNFe file named &lt;chave&gt;-can.xml. Unlike the NF-e and
        /// correction variants, the request is read with Files.Read's default encoding and parsed
        /// whole, and no character conversion is applied. NOTA.ARQUIVO_XML is overwritten with the
        /// cancellation file name.
        /// </summary>
        private void gravaXmlRetornoCancelamento(string autenticacao, string chaveAcesso, string conteudoArquivo, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml cfgXml = this.getConfigXml(autenticacao, dbDraberix);
                    string cnpj = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());

                    string caminhoRetorno = cfgXml.ArquivosNFe + cnpj + "\\RETORNO\\";
                    string nomeXml = chaveAcesso + "-can.xml";

                    string arquivoImportado = cfgXml.ArquivosNFe + cnpj + "\\ENVIO\\" + chaveAcesso + "-ped-can.xml"; ;
                    string conteudoImportado = "";

                    XmlDocument retornoNota = new XmlDocument();
                    retornoNota.LoadXml(conteudoArquivo);
                    // Uses the reply document's second top-level node; its first top-level node is
                    // left out of the final file.
                    string cancNfe = retornoNota.ChildNodes[1].OuterXml;

                    if (File.Exists(arquivoImportado))
                    {
                        Files.Read(arquivoImportado, ref conteudoImportado);
                        retornoNota = new XmlDocument();
                        retornoNota.LoadXml(conteudoImportado);
                        // The outer XML of the whole parsed request document goes ahead of the
                        // reply node inside procCancNFe.
                        string cancNfeEnv = retornoNota.OuterXml;
                        string conteudoFinal = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><procCancNFe versao=\"1.10\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"> " + cancNfeEnv + cancNfe + "</procCancNFe>";
                        Files.Write(caminhoRetorno + nomeXml, conteudoFinal);
                    }

                    dbNfe.sa.Clear();

                    dbNfe.sa.Table = "NOTA";
                    dbNfe.sa.AddField("ARQUIVO_XML", nomeXml);
                    dbNfe.sa.Update(" WHERE IDNOTA = " + dbNfe.dbu.QuotedStr(idnota));
                }
            }
            catch (Exception ex)
            {
                string exceção = "Função gravaXmlRetornoCancelamento - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, exceção);
            }
        }

        /// <summary>
        /// Stores the voiding reply unchanged as &lt;nrProtocolo&gt;-inu.xml, with no sent file to
        /// merge. Here idnota is an int, so it is concatenated into the WHERE clause without
        /// quoting.
        /// </summary>
        private void gravaXmlRetornoInutilizacao(string autenticacao, string nrProtocolo, string conteudoArquivo, int idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml cfgXml = this.getConfigXml(autenticacao, dbDraberix);
                    string cnpj = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());

                    string caminhoRetorno = cfgXml.ArquivosNFe + cnpj + "\\RETORNO\\";
                    string nomeXml = nrProtocolo + "-inu.xml";

                    Files.Write(caminhoRetorno + nomeXml, conteudoArquivo);

                    dbNfe.sa.Clear();

                    dbNfe.sa.Table = "NOTA";
                    dbNfe.sa.AddField("ARQUIVO_XML", nomeXml);
                    dbNfe.sa.Update(" WHERE IDNOTA = " + idnota);
                }
            }
            catch (Exception ex)
            {
                string exceção = "Função gravaXmlRetornoInutilizacao - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, exceção);
            }
        }

        #endregion

        #region Criação da estrutura de pastas physycas na máquina

        /// <summary>
        /// Creates &lt;ArquivosNFe&gt;&lt;cnpj&gt; with TEMP, XML_ERRO, ENVIO and RETORNO below it,
        /// leaving existing folders as they are. It returns true only when the company, ENVIO,
        /// RETORNO and TEMP folders exist afterwards; XML_ERRO is created but not checked. Any
        /// exception is logged and returns false. An empty ArquivosNFe setting is one such case,
        /// because reading its last character is out of range.
        /// </summary>
        private bool preparaPastasGeracaoXml(string autenticacao, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            bool pastasGeradas = true;

            try
            {
                ConfigXml cfgXml = this.getConfigXml(autenticacao, dbDraberix);

                string caminhoXml = cfgXml.ArquivosNFe;
                string cnpj = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());

                // getConfigXml already appends the backslash to a non-empty setting, so this is a
                // second guard for the path joins below.
                if (caminhoXml[caminhoXml.Length - 1] != '\\')
                {
                    caminhoXml += "\\";
                }

                if (!Directory.Exists(caminhoXml + cnpj))
                {
                    Directory.CreateDirectory(caminhoXml + cnpj);
                }

                if (!Directory.Exists(caminhoXml + cnpj + "\\TEMP"))
                {
                    Directory.CreateDirectory(caminhoXml + cnpj + "\\TEMP");
                }

                if (!Directory.Exists(caminhoXml + cnpj + "\\XML_ERRO"))
                {
                    Directory.CreateDirectory(caminhoXml + cnpj + "\\XML_ERRO");
                }

                if (!Directory.Exists(caminhoXml + cnpj + "\\ENVIO"))
                {
                    Directory.CreateDirectory(caminhoXml + cnpj + "\\ENVIO");
                }

                if (!Directory.Exists(caminhoXml + cnpj + "\\RETORNO"))
                {
                    Directory.CreateDirectory(caminhoXml + cnpj + "\\RETORNO");
                }

                // Each &= keeps the result false once any check fails.
                pastasGeradas &= Directory.Exists(caminhoXml + cnpj);
                pastasGeradas &= Directory.Exists(caminhoXml + cnpj + "\\ENVIO");
                pastasGeradas &= Directory.Exists(caminhoXml + cnpj + "\\RETORNO");
                pastasGeradas &= Directory.Exists(caminhoXml + cnpj + "\\TEMP");
            }
            catch (Exception ex)
            {
                string exceção = "Função preparaPastasGeracaoXml - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, exceção);
                return false;
            }

            return pastasGeradas;
        }

        #endregion

        #region Geração da Tag CABEÇALHO

        /// <summary>
        /// Builds the cabecMsg header XML for the given data version and returns its OuterXml.
        /// Anything that throws is logged and yields an empty string, so callers must treat "" as
        /// failure.
        /// </summary>
        private string geraCabecalho(string autenticacao, string versaoDados, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            string tagCabec = "";

            try
            {
                ConfigXml configWS = this.getConfigXml(autenticacao, dbDraberix);
                XmlCabecalho xmlCab = new XmlCabecalho(configWS);

                // The version is set on the config before cabecMsg is built from it, so the header
                // carries the requested versaoDados.
                configWS.VersaoDados = versaoDados;

                xmlCab.AddCabecalho(new XmlCabecalho.cabecMsg(configWS));
                System.Xml.XmlDocument xmlCabec = xmlCab.getXml();
                tagCabec = xmlCabec.OuterXml;
            }
            catch (Exception ex)
            {
                string exceção = "Função geraCabecalho - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, exceção);
            }

            return tagCabec;
        }

        /// <summary>
        /// Returns the header object of the web-service proxy that matches tipoCabecalho, with
        /// versaoDados and cUF set. Each proxy has its own nfeCabecMsg class, so the result is
        /// typed object and the caller casts it to the proxy it calls. Any enum value without its
        /// own case falls to default and gets the wsStatusServico header.
        /// </summary>
        private object geraCabecalho(string versaoDados, string codIBGE_UF, enmTipoWebService tipoCabecalho)
        {
            switch (tipoCabecalho)
            {
                case enmTipoWebService.CANCELAMENTO:
                    wsCancelamento.nfeCabecMsg cabCanecelamento = new wsCancelamento.nfeCabecMsg();

                    cabCanecelamento.versaoDados = versaoDados;
                    cabCanecelamento.cUF = codIBGE_UF;

                    return cabCanecelamento;

                case enmTipoWebService.INUTILIZACAO:
                    wsInutilizacao.nfeCabecMsg cabInutilizacao = new wsInutilizacao.nfeCabecMsg();

                    cabInutilizacao.versaoDados = versaoDados;
                    cabInutilizacao.cUF = codIBGE_UF;

                    return cabInutilizacao;

                case enmTipoWebService.RECEPCAO:
                    wsRecepcao.nfeCabecMsg cabRecepcao = new wsRecepcao.nfeCabecMsg();

                    cabRecepcao.versaoDados = versaoDados;
                    cabRecepcao.cUF = codIBGE_UF;

                    return cabRecepcao;

                case enmTipoWebService.RETORNO_RECEPCAO:
                    wsRetRecepcao.nfeCabecMsg cabRetorno = new wsRetRecepcao.nfeCabecMsg();

                    cabRetorno.versaoDados = versaoDados;
                    cabRetorno.cUF = codIBGE_UF;

                    return cabRetorno;

                case enmTipoWebService.CONSULTA:
                    wsConsulta.nfeCabecMsg cabConsulta = new wsConsulta.nfeCabecMsg();

                    cabConsulta.versaoDados = versaoDados;
                    cabConsulta.cUF = codIBGE_UF;

                    return cabConsulta;

                case enmTipoWebService.CONSULTACADASTRO:
                    wsConsultaCadastro.nfeCabecMsg cabConsultaCadastro = new wsConsultaCadastro.nfeCabecMsg();

                    cabConsultaCadastro.versaoDados = versaoDados;
                    cabConsultaCadastro.cUF = codIBGE_UF;

                    return cabConsultaCadastro;

                case enmTipoWebService.RECEPCAO_EVENTO:
                    wsRecepcaoEvento.nfeCabecMsg cabEvento = new wsRecepcaoEvento.nfeCabecMsg();

                    cabEvento.versaoDados = versaoDados;
                    cabEvento.cUF = codIBGE_UF;

                    return cabEvento;

                default:
                    wsStatusServico.nfeCabecMsg cabConsultaStatus = new wsStatusServico.nfeCabecMsg();

                    cabConsultaStatus.versaoDados = versaoDados;
                    cabConsultaStatus.cUF = codIBGE_UF;

                    return cabConsultaStatus;
            }
        }

        #endregion

        #region Pacote de Envio

        /// <summary>
        /// Looks up the note id by NRNOTA alone, quoting the number as text and converting the
        /// query result to int.
        /// </summary>
        private int encontraIDporCodNota(string autenticacao, string nrNota, DbNFe dbNfe)
        {
            return dbNfe.db.SQL("SELECT IDNOTA FROM NOTA WHERE NRNOTA = " + dbNfe.dbu.QuotedStr(nrNota)).ToInt();
        }

        /// <summary>
        /// Loads everything needed to send note nrNota into a PACOTEENVIO: emitter, recipient, one
        /// entry per duplicate, invoice, note header, one DADOSPRODUTO per item, totals and
        /// carrier. It opens its own central connection and the company database chosen by
        /// autenticacao, and closes both before returning. Every bs* loader shares the same db and
        /// sa objects and exposes the loaded record through Tab.
        /// </summary>
        public PACOTEENVIO preenchePacoteEnvio(string autenticacao, string nrNota)
        {
            DbNFekcms dbDraberix = new DbNFekcms(GlobalNfe.getDbDraberix());
            DatabaseConnection connEmpresa = conectaBancoPorEmpresa(autenticacao, dbDraberix);
            DbNFe dbNfe = new DbNFe(connEmpresa);
            PACOTEENVIO pacoteEnvio = new PACOTEENVIO();

            int idnota = encontraIDporCodNota(autenticacao, nrNota, dbNfe);

            #region Emitente

            bsEMITENTE bsEMI = new bsEMITENTE(dbNfe.db, dbNfe.sa);
            bsEMI.Open(idnota);
            pacoteEnvio.Emitente = bsEMI.Tab;

            #endregion

            #region Destinatario

            bsDESTINATARIO bsDEST = new bsDESTINATARIO(dbNfe.db, dbNfe.sa);
            bsDEST.Open(idnota);
            pacoteEnvio.Destinatario = bsDEST.Tab;

            #endregion

            #region Duplicata

            // Only IDDUPLICATA is queried; each row's id opens the full duplicate record, so the
            // list follows the query's row order.
            DataSet dsDup = dbNfe.db.AsDataset("SELECT IDDUPLICATA FROM DUPLICATA WHERE IDNOTA = " + idnota.ToString());
            if (dsDup.Tables.Count > 0 && dsDup.Tables[0].Rows.Count > 0)
            {
                for (int nItemDup = 0; nItemDup < dsDup.Tables[0].Rows.Count; nItemDup++)
                {
                    bsDUPLICATA bsDup = new bsDUPLICATA(dbNfe.db, dbNfe.sa);
                    bsDup.Open(ConvertValue.ToInt("IDDUPLICATA", nItemDup, dsDup));

                    pacoteEnvio.Duplicata.Add(bsDup.Tab);
                }
            }

            #endregion

            #region Fatura

            bsFATURA bsFat = new bsFATURA(dbNfe.db, dbNfe.sa);
            bsFat.Open(idnota);
            pacoteEnvio.Fatura = bsFat.Tab;

            #endregion

            #region Nota

            bsNOTA bsNot = new bsNOTA(dbNfe.db, dbNfe.sa);
            bsNot.Open(idnota);
            pacoteEnvio.Nota = bsNot.Tab;

            #endregion

            #region Gerar a chave da NFe

            // The key is recomputed unless CODSTATUSNFE is 3, in which case the key loaded with
            // the note stays. The arguments are UF, emission year and month as yyMM, emitter CNPJ,
            // model, series, note number, emission type, and the note number again as the numeric
            // code.
            if (pacoteEnvio.Nota.CODSTATUSNFE != 3)
            {
                pacoteEnvio.Nota.CHAVEACESSO = getChaveAcesso(pacoteEnvio.Emitente.UF,
                                                                  pacoteEnvio.Nota.DTEMISSAO.ToString("yyMM"),
                                                                  pacoteEnvio.Emitente.CNPJ,
                                                                  pacoteEnvio.Nota.MODELO,
                                                                  pacoteEnvio.Nota.NRSERIE.ToString(),
                                                                  pacoteEnvio.Nota.NRNOTA.ToString(),
                                                                  pacoteEnvio.Nota.TIPOEMISSAO,
                                                                  pacoteEnvio.Nota.NRNOTA.ToString());
            }

            #endregion

            #region Dados Adicionais do Produto

            // Items follow the same pattern as duplicates: the ids are queried first, then one
            // record is loaded per id.
            DataSet dsPro = dbNfe.db.AsDataset("SELECT IDITEM FROM ITEM WHERE IDNOTA = " + idnota.ToString());
            if (dsPro.Tables.Count > 0 && dsPro.Tables[0].Rows.Count > 0)
            {
                for (int nItemDp = 0; nItemDp < dsPro.Tables[0].Rows.Count; nItemDp++)
                {
                    DADOSPRODUTO dadosProd = new DADOSPRODUTO();

                    #region Item

                    bsITEM it = new bsITEM(dbNfe.db, dbNfe.sa);
                    it.Open(ConvertValue.ToInt("IDITEM", nItemDp, dsPro));
                    dadosProd.Item = it.Tab;

                    #endregion

                    #region Tributacao

                    // Tributação is opened with the same IDITEM as the item, so each DADOSPRODUTO
                    // pairs an item with its own tax record.
                    bsTRIBUTACAO trb = new bsTRIBUTACAO(dbNfe.db, dbNfe.sa);
                    trb.Open(ConvertValue.ToInt("IDITEM", nItemDp, dsPro));
                    dadosProd.Tributacao = trb.Tab;

                    #endregion

                    pacoteEnvio.DadosProduto.Add(dadosProd);
                }
            }

            #endregion

            #region Total

            bsTOTAL bsTot = new bsTOTAL(dbNfe.db, dbNfe.sa);
            bsTot.Open(idnota);
            pacoteEnvio.Total = bsTot.Tab;

            #endregion

            #region Transportadora

            bsTRANSPORTADORA bsTra = new bsTRANSPORTADORA(dbNfe.db, dbNfe.sa);
            bsTra.Open(idnota);
            pacoteEnvio.Transportadora = bsTra.Tab;

            #endregion

            // The company connection is closed through its Conn and the central one through
            // Disconnect, each only when still connected.
            if (connEmpresa.Status == enmDatabaseStatus.Connected)
            {
                connEmpresa.Conn.Close();
            }

            if (dbDraberix.db.Status == enmDatabaseStatus.Connected)
            {
                dbDraberix.Disconnect();
            }



            return pacoteEnvio;
        }
        #endregion

        #region Procedimentos do WebService

        /// <summary>
        /// Updates the NOTA column chosen by tipoRetorno for note codnota and returns the
        /// assistant's Update result. A new SqlAssistant bound to NOTA replaces DbNfe.sa, which
        /// drops fields left from earlier use and also replaces the caller's sa for later calls.
        /// Recording a receipt also sets CODSTATUSNFE to 4, the same value retornoStatusNFE gives
        /// for codes 103 to 105. An enum value without a case adds no field before Update runs.
        /// </summary>
        private bool modificaNotaWeb(string autenticacao, string codnota, string valor, enmTipoModificacaoNota tipoRetorno, DbNFe DbNfe)
        {
            DbNfe.sa = new Draberix.Sql_Assistant.SqlAssistant(DbNfe.db, "NOTA");

            switch (tipoRetorno)
            {
                case enmTipoModificacaoNota.Protocolo:
                    DbNfe.sa.AddField("NRPROTOCOL", valor);
                    break;

                case enmTipoModificacaoNota.Status:
                    DbNfe.sa.AddField("CODSTATUSNFE", valor);
                    break;

                case enmTipoModificacaoNota.Recibo:
                    DbNfe.sa.AddField("CODSTATUSNFE", 4);
                    DbNfe.sa.AddField("RECIBO", valor);
                    break;

                case enmTipoModificacaoNota.ChaveDeAcesso:
                    DbNfe.sa.AddField("CHAVEACESSO", valor);
                    break;

            }
            return DbNfe.sa.Update(" WHERE IDNOTA = " + DbNfe.dbu.QuotedStr(codnota));
        }

        /// <summary>
        /// Opens its own central connection, reads the configuration and disconnects, for callers
        /// that hold no connection.
        /// </summary>
        public ConfigXml getConfigXml(string autenticacao)
        {
            ConfigXml cfgXml = new ConfigXml();

            DbNFekcms dbDraberix = new DbNFekcms(GlobalNfe.getDbDraberix());

            cfgXml = getConfigXml(autenticacao, dbDraberix);

            if (dbDraberix.db.Status == enmDatabaseStatus.Connected)
            {
                dbDraberix.Disconnect();
                dbDraberix = null;
            }

            return cfgXml;
        }

        /// <summary>
        /// Função retorna os diretórios de configuração que serão utilizados pela função abaixo
        /// </summary>
        /// <param name="autenticacao"></param>
        /// <returns></returns>
        public ConfigXml getConfigXml(string autenticacao, DatabaseConnection dbDraberixConn)
        {
            // Wraps the given connection and reads the configuration. Afterwards it disconnects
            // the wrapper and closes dbDraberixConn itself, so the caller's connection is closed
            // on return and must be reopened before reuse. Setting the parameters to null only
            // clears the local references.
            ConfigXml cfgXml = new ConfigXml();

            DbNFekcms dbDraberix = new DbNFekcms(dbDraberixConn);

            cfgXml = getConfigXml(autenticacao, dbDraberix);


            if (dbDraberix.db.Status == enmDatabaseStatus.Connected)
            {
                dbDraberix.Disconnect();
                dbDraberix = null;
            }

            if (dbDraberixConn.Status == enmDatabaseStatus.Connected)
            {
                dbDraberixConn.Conn.Close();
                dbDraberixConn = null;
            }

            return cfgXml;
        }

        /// <summary>
        /// Reads the company's AMBIENTE flag and the folder settings from the application config.
        /// AppSettingsReader.GetValue throws when a key is missing, and the exception reaches the
        /// caller. The connection passed in is left open and stays owned by the caller.
        /// </summary>
        public ConfigXml getConfigXml(string autenticacao, DbNFekcms dbDraberix)
        {
            ConfigXml cfgXml = new ConfigXml();

            string tipoAmbiente = dbDraberix.db.SQL("SELECT AMBIENTE FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString();

            //Ler os paths configurados no aplicativo
            AppSettingsReader mdlAppSettings = new AppSettingsReader();

            // "P" in any letter case maps to environment value 1. Anything else, including an
            // empty result, maps to 2.
            cfgXml.Ambiente = (EnmTipoAmbiente)((tipoAmbiente.ToUpper() == "P") ? 1 : 2);
            cfgXml.DirectoryTemplates = ConvertValue.ToString(mdlAppSettings.GetValue("pathTemplates", typeof(string)));
            cfgXml.DirectoryXsd = ConvertValue.ToString(mdlAppSettings.GetValue("pathXSD", typeof(string)));
            cfgXml.PathCfgArquivosNFE = ConvertValue.ToString(mdlAppSettings.GetValue("pathConfigArquivosNFe", typeof(string)));
            cfgXml.PathConfigWS = ConvertValue.ToString(mdlAppSettings.GetValue("pathConfigWS", typeof(string)));
            cfgXml.ArquivosNFe = ConvertValue.ToString(mdlAppSettings.GetValue("arquivosNFe", typeof(string)));
            // Guarantees a trailing backslash so other methods can append the CNPJ folder name
            // directly. An empty setting stays empty.
            if (cfgXml.ArquivosNFe != "" && !cfgXml.ArquivosNFe.EndsWith("\\")) cfgXml.ArquivosNFe += "\\";
            cfgXml.PathReports = ConvertValue.ToString(mdlAppSettings.GetValue("pathReports", typeof(string)));

            return cfgXml;
        }

        /// <summary>
        /// Maps the code returned by the web service to the value stored in CODSTATUSNFE, and
        /// several codes share a value: 100 and 150 both give 7, while 101, 151, 155 and 218 all
        /// give 10. Codes not listed go to getStatusNFE, which is why the current status is passed
        /// in.
        /// </summary>
        private int retornoStatusNFE(string codStatusRetornado, int statusAtual)
        {
            switch (codStatusRetornado)
            {
                case "100":  //NFe Autorizada
                    return 7;

                case "101":  //NFe Cancelada
                    return 10;

                case "102":  //NFe Inutilizada
                    return 8;

                case "103":  //NFe Enviada, aguardando retorno
                    return 4;

                case "104":  //NFe Enviada, aguardando retorno
                    return 4;

                case "105":  //NFe Enviada, aguardando retorno
                    return 4;

                case "106":
                    return 3;

                case "110":  //Uso Denegado
                    return 11;

                case "150":  //NFe Autorizada FORA DE PRAZO
                    return 7;

                case "151":  //NFE Cancelada
                    return 10;

                case "155":  //NFe Cancelada
                    return 10;

                case "204":
                    return 3;

                case "206":
                    return 8;

                case "218":  //NFe Cancelada
                    return 10;

                case "301":  //Uso Denegado
                    return 11;

                case "302":  //Uso Denegado
                    return 11;

                default:
                    return getStatusNFE(codStatusRetornado, statusAtual);
            }
        }

        /// <summary>
        /// For 107, 108 and 109 the note keeps statusAtual, so code 107 with statusAtual 7 returns
        /// 7. Every other code that reaches here returns 3.
        /// </summary>
        private int getStatusNFE(string codcodStatus, int statusAtual)
        {
            if (codcodStatus == "107" || codcodStatus == "108" || codcodStatus == "109")
            {
                return statusAtual;
            }
            else
            {
                return 3;
            }
        }

        /// <summary>
        /// Convenience overload that discards the database name and CNPJ.
        /// </summary>
        public DatabaseConnection conectaBancoPorEmpresa(string autenticacao, DbNFekcms dbDraberix)
        {
            string s1 = null;
            string s2 = null;

            return conectaBancoPorEmpresa(autenticacao, dbDraberix, out s1, out s2);
        }

        /// <summary>
        /// Reads DBNAME and CNPJ for the company. When no row matches, both out values are null and
        /// GlobalNfe.getDbNFe receives null as the database name. The CNPJ is returned as stored,
        /// without stripping punctuation.
        /// </summary>
        public DatabaseConnection conectaBancoPorEmpresa(string autenticacao, DbNFekcms dbDraberix, out string dBase, out string cnpj)
        {
            DataSet dsEmp = dbDraberix.db.AsDataset("SELECT DBNAME, CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao));
            if (dsEmp.Tables.Count > 0 && dsEmp.Tables[0].Rows.Count > 0)
            {
                dBase = ConvertValue.ToString("DBNAME", dsEmp);
                cnpj = ConvertValue.ToString("CNPJ", dsEmp);
            }
            else
            {
                dBase = null;
                cnpj = null;
            }

            return GlobalNfe.getDbNFe(dBase);
        }

        /// <summary>
        /// Resolves the company's state abbreviation through its municipality and state rows and
        /// passes it to Open, which sets msg.
        /// </summary>
        private bool RealizaAberturaWsSecretaria(string autenticacao, DbNFekcms dbDraberix, out string msg)
        {
            string estadoCNPJToConsultar = dbDraberix.db.SQL(" SELECT T.SIGLA FROM CDEMPRESAS E " +
                                    " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
                                    " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
                                    " WHERE E.AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString();


            return Open(estadoCNPJToConsultar, autenticacao, dbDraberix, out msg);
        }

        /// <summary>
        /// Wraps already-built NFe XML in an enviNFe batch with idLote and the version given by
        /// XmlEnviNFe. conteudoNFe is inserted as raw text, so it must be bare NFe elements without
        /// an XML declaration.
        /// </summary>
        private string geraTagEnviNfe(ConfigXml config, int idLote, string conteudoNFe)
        {
            XmlEnviNFe xmlEnviNFe = new XmlEnviNFe(config);

            string versao = xmlEnviNFe.getVersao();

            string tagEnvi = "<enviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + versao + "\">" +
                                    "<idLote>" + idLote.ToString() + "</idLote>" +
                                    conteudoNFe +
                             "</enviNFe>";

            return tagEnvi;
        }

        #endregion

        #region Calculo do Digito * Chave de acesso
        /// <summary>
        /// Builds the 43 key digits from zero-padded parts: UF 2, yyMM 4, CNPJ 14, model 2, series
        /// 3, number 9, emission form 1 and numeric code 8. It then appends one check digit, giving
        /// 44 characters. PadLeft never truncates, so a part longer than its width makes the key
        /// longer.
        /// </summary>
        public string getChaveAcesso(string uf, string aamm_emissao, string cnpj, string modelo, string serieNf, string nrnfe, string formaemissao, string codNF)
        {
            string chaveacesso = "";

            string vuf = uf.PadLeft(2, '0');
            string vaamm_emissao = aamm_emissao.PadLeft(4, '0');
            // Spaces, dots, commas, hyphens and slashes are removed before padding, so a formatted
            // CNPJ yields its 14 digits.
            string vcnpj = cnpj.Replace(" ", "").Replace(".", "").Replace(",", "").Replace(",", "").Replace("-", "").Replace("/", "").PadLeft(14, '0');
            string vmodelo = modelo.PadLeft(2, '0');
            string vserieNf = serieNf.PadLeft(3, '0');
            string vnrnfe = nrnfe.PadLeft(9, '0');
            string vformaemissao = formaemissao.PadLeft(1, '0');
            string vcodNF = codNF.PadLeft(8, '0');

            chaveacesso += vuf + vaamm_emissao + vcnpj + vmodelo + vserieNf + vnrnfe + vformaemissao + vcodNF;

            string digito = getDigitoVerificChaveAcesso(chaveacesso);

            return chaveacesso + digito;
        }

        /// <summary>
        /// Computes the modulo-11 check digit, reading digits from right to left with weights 2 to
        /// 9. For "12" the sum is 2×2 + 1×3 = 7, the remainder is 7 and the digit is 11 − 7 = 4.
        /// </summary>
        public string getDigitoVerificChaveAcesso(string chaveacesso)
        {
            int soma = 0;
            int peso = 2;
            int resto = 0;
            int dv = 0;

            for (int nInt = chaveacesso.Length - 1; nInt >= 0; nInt--)
            {
                int Int = ConvertValue.ToInt(chaveacesso[nInt].ToString());
                soma += Int * peso;
                peso += 1;

                // After weight 9 the cycle restarts at 2, so the 9th digit from the right gets
                // weight 2 again.
                if (peso == 10)
                {
                    peso = 2;
                }
            }

            resto = soma % 11;

            // A remainder of 0 or 1 gives 0, which keeps the result a single digit.
            if (resto > 1)
            {
                dv = 11 - resto;
            }
            else
            {
                dv = 0;
            }

            return dv.ToString();
        }
        #endregion

        #region Função Remove certos caracteres da variavel passada como PARÂMETRO

        /// <summary>
        /// Strips punctuation and spaces from values such as the CNPJ, which the other methods then
        /// use as a folder name. Null or empty input gives an empty string.
        /// </summary>
        private string removeCaracteres(string variavel)
        {
            if (variavel != null && variavel != "")
            {
                return variavel.Replace(".", "").Replace(",", "").Replace("-", "").Replace("/", "").Replace("\\", "").Replace("*", "").Replace("+", "").Replace(" ", "").Replace(";", "").Replace(":", "").Replace("?", "").Replace("(", "").Replace(")", "");
            }
            else return "";
        }

        #endregion

        #region Função Remove caracteres especiais de XML
        /// <summary>
        /// Replaces each char above 127 with a decimal numeric reference; for example, 'ç' (231)
        /// becomes &amp;#231;. ASCII characters pass through unchanged, which suits input taken
        /// from OuterXml, where markup characters are already escaped. Null or empty input gives an
        /// empty string.
        /// </summary>
        private string formataCaracteresEspeciais(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                StringBuilder sb = new StringBuilder();

                foreach (char c in text)
                {
                    if (c > 127)

                        // Conversão para entidades HTML decimais
                        sb.Append(string.Format("&#{0};", (int)c));

                    else

                        sb.Append(c);

                }
                return sb.ToString();
            }
            else return "";
        }

        #endregion

        #region Função auxiliar para o método gravaXml

        /// <summary>
        /// Rewrites a node list into the shared writer gravador, recursing into children and
        /// reordering some elements. IE, IEST, ISUF and CRT are held back and written as plain
        /// elements right after the next enderEmit, enderDest, retirada, entrega or det sibling
        /// closes. An infAdProd text is kept in the tagInfAdicProd field and written after the next
        /// imposto element closes. The held list is local to one call, so reordering happens only
        /// among siblings, and held nodes with no later trigger are not written.
        /// </summary>
        private void funcaoRecursiva(XmlNodeList listaNos)
        {
            try
            {
                List<XmlNode> listaInformacoesSubNode = new List<XmlNode>();
                bool existeSubNode = false;
                int quantidadeDeNos = listaNos.Count;
                int contadorDeNos = 0;

                while (contadorDeNos < quantidadeDeNos)
                {
                    if (listaNos[contadorDeNos].Name == "IE" || listaNos[contadorDeNos].Name == "IEST" || listaNos[contadorDeNos].Name == "ISUF" || listaNos[contadorDeNos].Name == "CRT")
                    {
                        listaInformacoesSubNode.Add(listaNos[contadorDeNos]);
                    }
                    else if (listaNos[contadorDeNos].Name == "infAdProd")
                    {
                        // FirstChild.Value is the text of infAdProd. An empty infAdProd has no
                        // first child, so this throws and the catch logs it, ending the walk at
                        // this level.
                        tagInfAdicProd = listaNos[contadorDeNos].FirstChild.Value;
                    }
                    else
                    {
                        // Nodes whose names start with #, such as text and whitespace, are not
                        // written as elements; their content reaches the output through the
                        // parent's last-child check below.
                        if (listaNos[contadorDeNos].Name.StartsWith("#"))
                        {
                            contadorDeNos++;
                            continue;
                        }

                        // NFe and Signature are opened with their namespaces so nested elements
                        // fall under them; other names are written without an explicit namespace.
                        if (listaNos[contadorDeNos].Name == "NFe")
                        {
                            gravador.WriteStartElement("NFe", "http://www.portalfiscal.inf.br/nfe");
                        }
                        else if (listaNos[contadorDeNos].Name == "Signature")
                        {
                            gravador.WriteStartElement("Signature", "http://www.w3.org/2000/09/xmldsig#");
                        }
                        else
                        {
                            gravador.WriteStartElement(listaNos[contadorDeNos].Name);
                        }

                        if (listaNos[contadorDeNos].Attributes.Count > 0)
                        {
                            funcaoAtributos(listaNos[contadorDeNos].Attributes);
                        }

                        if (listaNos[contadorDeNos].HasChildNodes)
                        {
                            funcaoRecursiva(listaNos[contadorDeNos].ChildNodes);
                        }

                        if (listaNos[contadorDeNos].Name == "enderEmit" || listaNos[contadorDeNos].Name == "enderDest" || listaNos[contadorDeNos].Name == "retirada" || listaNos[contadorDeNos].Name == "entrega" || listaNos[contadorDeNos].Name == "det")
                        {
                            existeSubNode = true;
                        }

                        // After the children are written, a last child that carries a value, such
                        // as a text node, becomes the element's content. An element whose last
                        // child is an element has a null Value and adds nothing here.
                        if (listaNos[contadorDeNos].LastChild != null)
                        {
                            if (listaNos[contadorDeNos].LastChild.Value != null)
                            {
                                gravador.WriteValue(listaNos[contadorDeNos].LastChild.Value);
                            }
                        }

                        gravador.WriteEndElement();

                        if (existeSubNode)
                        {
                            if (listaInformacoesSubNode.Count > 0)
                            {
                                for (int nNode = 0; nNode < listaInformacoesSubNode.Count; nNode++)
                                {
                                    // Each held node is written with its last child's value, or
                                    // with an empty string when it has no children.
                                    gravador.WriteElementString(listaInformacoesSubNode[nNode].Name, listaInformacoesSubNode[nNode].LastChild == null ? "" : listaInformacoesSubNode[nNode].LastChild.Value);
                                    existeSubNode = false;
                                }

                                listaInformacoesSubNode.Clear();
                            }
                        }
                        else if (listaNos[contadorDeNos].Name == "imposto")
                        {
                            // The text is cleared after writing, so one infAdProd is emitted once,
                            // after the first imposto that follows it.
                            if (!string.IsNullOrEmpty(tagInfAdicProd))
                            {
                                gravador.WriteStartElement("infAdProd");
                                gravador.WriteString(tagInfAdicProd);
                                gravador.WriteEndElement();
                                tagInfAdicProd = null;
                            }
                        }
                    }

                    contadorDeNos++;
                }

            }
            catch (Exception ex)
            {
                string exceção = "Função funcaoRecursiva - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, exceção);
            }
        }

        /// <summary>
        /// Copies each attribute by name and value onto the element just opened in gravador. Any
        /// exception is swallowed, leaving the remaining attributes unwritten without a log entry.
        /// </summary>
        private void funcaoAtributos(XmlAttributeCollection atributos)
        {
            try
            {

                int quantidadeDeAtributos = atributos.Count;
                int contadorAtributos;

                for (contadorAtributos = 0; contadorAtributos < quantidadeDeAtributos; contadorAtributos++)
                {
                    gravador.WriteAttributeString(atributos[contadorAtributos].Name, atributos[contadorAtributos].Value);
                }
            }
            catch
            {

            }
        }

        #endregion

        #region Enviar Email NFe

        /// <summary>
        /// Convenience overload that drops the message from the out overload and returns only its
        /// success flag.
        /// </summary>
        public bool EnviaEmailNFe(string autenticacao, string idNota)
        {
            string msg = "";

            return EnviaEmailNFe(autenticacao, idNota, out msg);
        }

        #endregion
    }
}

/*
 * Builds, signs, validates and sends NFC-e tax documents to the state web services, and also voids
 * note numbers, sends cancellation events, builds the QR code string and e-mails the customer.
 * Each of the four NFC-e operations starts the same way: it parses the connection string into a
 * database connection, reads the certificate path and password, stores the NFC-e file folder in
 * caminhoArquivosNFCe, builds a ConfigXml from that folder and calls Open. Open picks the state's
 * service URLs and creates either the version-3 proxy set or the older one, and later code tests
 * which proxy is non-null to choose how to build the SOAP header. The preenche* methods turn the
 * incoming package into the structure that the layout classes serialize. funcaoRecursiva then
 * rewrites that XML through the shared gravador writer before it is signed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Configuration;
using System.IO;
using System.Xml;
using System.Data;
using System.Net.Security;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DRABERIX.NFe31.wsRetAutorizacao3;
using Draberix.Framework.IO;
using Draberix.Framework.Data;
using Draberix.Framework.Net;
using Draberix.Framework.Core;
using Draberix.Report;

using DRABERIX.NFe40;
using DRABERIX.NFe40.Classes.CRUD.BSNFEKCMS;
using EnmRegimeTributario = DRABERIX.NFe40.Classes.EnmRegimeTributario;
using clsAssinaturaDigital = DRABERIX.NFe40.Classes.clsAssinaturaDigital;
using Classes = DRABERIX.NFe40.Classes;
using EventoCancelamento = DRABERIX.NFe40.Classes.EventoCancelamento;

namespace DRABERIX.NFe31
{
    /// <summary>
    /// Keeps the service proxies, the folder path and the state of the recursive XML rewrite as
    /// instance members, so each call on an instance sees what earlier calls left there. Open,
    /// getWebServiceEstado and the two consultation URL lookups all build file paths from
    /// caminhoArquivosNFCe, which only the four NFC-e operations assign from the database.
    /// </summary>
    public class EnviaNFe
    {
        /// <summary>
        /// Writer that funcaoRecursiva and funcaoAtributos write into. RecepcaoNFCe creates it over
        /// a StringWriter just before the rewrite and then reads the result from that StringWriter,
        /// so it must be assigned before funcaoRecursiva runs.
        /// </summary>
        private XmlTextWriter gravador;
        /// <summary>
        /// Holds the text of the last infAdProd element that funcaoRecursiva skipped. It is written
        /// out as a new infAdProd element right after the next imposto element closes, and then
        /// reset to null so the same text is not written twice.
        /// </summary>
        private string tagInfAdicProd = null;
        /// <summary>
        /// Folder read from IMP_PARAM_PDV.dir_arq_nfce. Templates, XSD schemas, the state
        /// web-service list and the consultation URL list are all read from files below it.
        /// </summary>
        private string caminhoArquivosNFCe = "";
        /// <summary>
        /// Decides whether indIEDest, ISUF and email are moved: 0 means not yet checked, 1 means an
        /// enderDest sibling followed the first such element, 2 means none did. The scan runs only
        /// while the value is 0, so the decision is taken once per instance.
        /// </summary>
        private int temEnderecoEmit = 0;

        public EnviaNFe()
        {
        }

        private ConfigXml Config { get; set; }
        private WebServicesNFe wsNfe { get; set; }
        /// <summary>
        /// Older proxy set, created by Open when the state's reception URL does not contain "wsdl".
        /// The send methods test recepcao3, inutilizacao or recepcaoEvento for null to decide which
        /// header type to build.
        /// </summary>
        private wsRecepcao.NfeAutorizacao recepcao { get; set; }
        private wsRetRecepcao.NfeRetAutorizacao retRecepcao { get; set; }
        private wsCancelamento.NfeCancelamento2 cancelamento { get; set; }
        private wsInutilizacao.NfeInutilizacao2 inutilizacao { get; set; }
        private wsConsulta.NfeConsulta2 consulta { get; set; }
        private wsStatusServico.NfeStatusServico2 statusServico { get; set; }
        private wsConsultaCadastro.CadConsultaCadastro2 consultaCadastro { get; set; }
        private wsRecepcaoEvento.RecepcaoEvento recepcaoEvento { get; set; }
        /// <summary>
        /// Version-3 proxy set, created by Open instead of the older one when the reception URL
        /// contains "wsdl". consulta and consultaCadastro are shared by both sets, and
        /// cancelamento3 has the same proxy type as cancelamento.
        /// </summary>
        private wsAutorizacao3.NfeAutorizacao3 recepcao3 { get; set; }
        private wsRetAutorizacao3.NfeRetAutorizacao3 retRecepcao3 { get; set; }
        private wsCancelamento.NfeCancelamento2 cancelamento3 { get; set; }
        private wsInutilizacao3.NfeInutilizacao3 inutilizacao3 { get; set; }
        private wsStatusServico3.NfeStatusServico3 statusServico3 { get; set; }
        private wsRecepcaoEvento3.RecepcaoEvento recepcaoEvento3 { get; set; }

        public enum TipoConsulta { recibo, chaveAcesso }
        //Modo de emissao
        private enum TipoEmissao
        {
            normal = 1,
            FS = 2,
            SCAN = 3,
            DPEC = 4,
            FSDA = 5
        }
        //Tipo do Web Service
        private enum TipoWebService
        {
            /// <summary>
            /// Chooses which older header type geraCabecalho builds. status has no case of its own
            /// and is served by the default branch.
            /// </summary>
            status,
            cancelamento,
            inutilizacao,
            recepcao,
            retornoRecepcao,
            consulta,
            consultaCadastro,
            recepcaoEvento
        }
        //WebService LeitorSoap
        private enum TipoWSL
        {
            wsdl,
            asmx,
        }
        //versão de NFE
        private enum versaoNFe
        {
            v2_0,
            v3_10
        }

        private enum TipoModificacaoNota
        {
            protocolo,
            status,
            recibo,
            chaveDeAcesso
        }
        private EnmRegimeTributario regimeTributario { get; set; }

        /// <summary>
        /// Calls Open and clears msg when it succeeds, so the caller's message holds text only when
        /// opening failed, and then it holds the exception message.
        /// </summary>
        private bool RealizaAberturaWsSecretariaNFCe(string uf, int ambiente, string caminho, string senha, out string msg)
        {
            bool b = Open(uf, ambiente, caminho, senha, out msg);
            if (b)
            {
                msg = null;
            }
            return b;
        }
        /// <summary>
        /// Finds the service URLs for the state and environment, creates one proxy set, loads the
        /// certificate and gives each proxy whose configured URL is not empty that URL and the
        /// certificate. msg collects diagnostic lines along the way. The result is true when no
        /// exception occurred, even if some proxy ended up without a certificate; that case appears
        /// only as text in msg.
        /// </summary>
        public bool Open(string Uf, int ambiente, string caminho, string senha, out string msg)
        {
            msg = null;
            try
            {
                // Starts the diagnostic trail with the environment number, for example "Ambiente =
                // 2\n", so the caller can see which environment the URLs came from.
                msg = "Ambiente = " + ambiente + "\n";

                // getWebServiceEstado compares the state code without regard to case and the
                // environment as an integer, and takes the first entry that matches.
                WebServiceEstado wsEstado = getWebServiceEstado(Uf, ambiente);

                //se não achar o estado, pega o ambiente SVAN para a nota não travar
                if (wsEstado == null)
                    wsEstado = getWebServiceEstado("SP", ambiente);

                //se ele for WSDL, carrega a aba NFE3.1
                if (wsEstado.WebServices.Recepcao.Contains("wsdl"))
                {
                    // Version-3 set. From here on a non-null recepcao3 is what RecepcaoNFCe uses
                    // to choose the inline version-3 header over geraCabecalho.
                    recepcao3 = new wsAutorizacao3.NfeAutorizacao3();
                    retRecepcao3 = new wsRetAutorizacao3.NfeRetAutorizacao3();
                    cancelamento3 = new wsCancelamento.NfeCancelamento2();
                    inutilizacao3 = new wsInutilizacao3.NfeInutilizacao3();
                    consulta = new wsConsulta.NfeConsulta2();
                    statusServico3 = new wsStatusServico3.NfeStatusServico3();
                    consultaCadastro = new wsConsultaCadastro.CadConsultaCadastro2();
                    recepcaoEvento3 = new wsRecepcaoEvento3.RecepcaoEvento();
                }
                else//se for ASMX, carrega a aba NFE2.0
                {
                    // Older set. In this branch recepcao3 is not assigned, so RecepcaoNFCe builds
                    // its header with geraCabecalho and the older header type.
                    recepcao = new wsRecepcao.NfeAutorizacao();
                    retRecepcao = new wsRetRecepcao.NfeRetAutorizacao();
                    cancelamento = new wsCancelamento.NfeCancelamento2();
                    inutilizacao = new wsInutilizacao.NfeInutilizacao2();
                    consulta = new wsConsulta.NfeConsulta2();
                    statusServico = new wsStatusServico.NfeStatusServico2();
                    consultaCadastro = new wsConsultaCadastro.CadConsultaCadastro2();
                    recepcaoEvento = new wsRecepcaoEvento.RecepcaoEvento();
                }



                //carrega o certificado digital que será usado na comunicação
                string certificadoN = clsAssinaturaDigital.Certificado.BuscaNome(caminho, senha);

                // Records the certificate name that the path-and-password lookup returned. The
                // second lookup below turns that name into the X509Certificate2 that is attached
                // to the proxies.
                msg = msg + "Nome certificado 2 = " + certificadoN + "\n";

                //carrega o certificado digital que será usado na comunicação
                System.Security.Cryptography.X509Certificates.X509Certificate2 certificado = clsAssinaturaDigital.Certificado.BuscaNome(certificadoN);

                // Reading SubjectName on a null certificate would throw, and the catch then
                // returns false with the exception text in msg.
                msg = msg + "Certificado retornado = " + certificado.SubjectName + "\n";

                // Repeats the "wsdl" test from above so that URLs and the certificate go to the
                // same proxy set that was just created.
                if (wsEstado.WebServices.Recepcao.Contains("wsdl"))
                {
                    if (wsEstado.WebServices.Recepcao != "")
                    {
                        //enviando o certificado e a url para os webservices
                        recepcao3.Url = wsEstado.WebServices.Recepcao;
                        // Every proxy gets the same certificate. The count check after it only
                        // appends a warning to msg and does not stop the method.
                        recepcao3.ClientCertificates.Add(certificado);
                        if (recepcao3.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Recepção não teve o certificado corretamente adicionado";
                        }
                    }

                    // When a service URL is empty its proxy keeps its own default URL and gets no
                    // certificate. Only the reception paths later check the certificate count
                    // before sending.
                    if (wsEstado.WebServices.RetornoRecepcao != "")
                    {
                        retRecepcao3.Url = wsEstado.WebServices.RetornoRecepcao;
                        retRecepcao3.ClientCertificates.Add(certificado);
                        if (retRecepcao3.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Retorno de Recepção não teve o certificado corretamente adicionado";
                        }
                    }
                    if (wsEstado.WebServices.Cancelamento != "")
                    {
                        cancelamento3.Url = wsEstado.WebServices.Cancelamento;
                        cancelamento3.ClientCertificates.Add(certificado);
                        if (cancelamento3.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Cancelamento não teve o certificado corretamente adicionado";
                        }
                    }
                    if (wsEstado.WebServices.Inutilizacao != "")
                    {
                        inutilizacao3.Url = wsEstado.WebServices.Inutilizacao;
                        inutilizacao3.ClientCertificates.Add(certificado);
                        if (inutilizacao3.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Inutilização não teve o certificado corretamente adicionado";
                        }
                    }
                    if (wsEstado.WebServices.Consulta != "")
                    {
                        consulta.Url = wsEstado.WebServices.Consulta;
                        consulta.ClientCertificates.Add(certificado);
                        if (consulta.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Consulta não teve o certificado corretamente adicionado";
                        }
                    }
                    if (wsEstado.WebServices.StatusServico != "")
                    {
                        statusServico3.Url = wsEstado.WebServices.StatusServico;
                        statusServico3.ClientCertificates.Add(certificado);
                        if (statusServico3.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Status do Serviço não teve o certificado corretamente adicionado";
                        }
                    }
                    if (wsEstado.WebServices.ConsultaCadastro != "")
                    {
                        consultaCadastro.Url = wsEstado.WebServices.ConsultaCadastro;
                        consultaCadastro.ClientCertificates.Add(certificado);
                        if (consultaCadastro.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Consulta de Cadastro não teve o certificado corretamente adicionado";
                        }
                    }
                    if (wsEstado.WebServices.RecepcaoEvento != "")
                    {
                        recepcaoEvento3.Url = wsEstado.WebServices.RecepcaoEvento;
                        recepcaoEvento3.ClientCertificates.Add(certificado);
                        if (recepcaoEvento3.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Recepção de Evento não teve o certificado corretamente adicionado";
                        }
                    }
                }
                else
                {
                    // Older set, configured the same way as the version-3 set: URL and certificate
                    // for each service whose URL is not empty.
                    if (wsEstado.WebServices.Recepcao != "")
                    {
                        //enviando o certificado e a url para os webservices
                        recepcao.Url = wsEstado.WebServices.Recepcao;
                        recepcao.ClientCertificates.Add(certificado);
                        if (recepcao.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Recepção não teve o certificado corretamente adicionado";
                        }
                    }

                    if (wsEstado.WebServices.RetornoRecepcao != "")
                    {
                        retRecepcao.Url = wsEstado.WebServices.RetornoRecepcao;
                        retRecepcao.ClientCertificates.Add(certificado);
                        if (retRecepcao.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Retorno de Recepção não teve o certificado corretamente adicionado";
                        }
                    }
                    if (wsEstado.WebServices.Cancelamento != "")
                    {
                        cancelamento.Url = wsEstado.WebServices.Cancelamento;
                        cancelamento.ClientCertificates.Add(certificado);
                        if (cancelamento.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Cancelamento não teve o certificado corretamente adicionado";
                        }
                    }
                    if (wsEstado.WebServices.Inutilizacao != "")
                    {
                        inutilizacao.Url = wsEstado.WebServices.Inutilizacao;
                        inutilizacao.ClientCertificates.Add(certificado);
                        if (inutilizacao.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Inutilização não teve o certificado corretamente adicionado";
                        }
                    }
                    if (wsEstado.WebServices.Consulta != "")
                    {
                        consulta.Url = wsEstado.WebServices.Consulta;
                        consulta.ClientCertificates.Add(certificado);
                        if (consulta.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Consulta não teve o certificado corretamente adicionado";
                        }
                    }
                    if (wsEstado.WebServices.StatusServico != "")
                    {
                        statusServico.Url = wsEstado.WebServices.StatusServico;
                        statusServico.ClientCertificates.Add(certificado);
                        if (statusServico.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Status do Serviço não teve o certificado corretamente adicionado";
                        }
                    }
                    if (wsEstado.WebServices.ConsultaCadastro != "")
                    {
                        consultaCadastro.Url = wsEstado.WebServices.ConsultaCadastro;
                        consultaCadastro.ClientCertificates.Add(certificado);
                        if (consultaCadastro.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Consulta de Cadastro não teve o certificado corretamente adicionado";
                        }
                    }
                    if (wsEstado.WebServices.RecepcaoEvento != "")
                    {
                        recepcaoEvento.Url = wsEstado.WebServices.RecepcaoEvento;
                        recepcaoEvento.ClientCertificates.Add(certificado);
                        if (recepcaoEvento.ClientCertificates.Count == 0)
                        {
                            msg = msg + "Web Service de Recepção de Evento não teve o certificado corretamente adicionado";
                        }
                    }
                }

                // True here means that no exception was raised. Certificate warnings collected in
                // msg are not treated as failures.
                return true;
            }
            catch (Exception ex)
            {
                // msg is replaced by the exception message, so the diagnostic lines gathered
                // before the failure are lost.
                msg = ex.Message;
                string erro = "Função Open - Exceção: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds the NFC-e from pct, rewrites the XML, signs it, inserts the QR code block,
        /// validates it against the XSD files, wraps it in enviNFe and, for TipoEmissao 1, sends it
        /// synchronously and reads the protocol from the reply. As each step finishes, msg is
        /// replaced by a one-element progress array, so the catch can report the last step reached.
        /// The result is true when the layout reports the transaction as authorized, or when
        /// TipoEmissao is not 1; in that second case nothing is sent and
        /// retornoInformacoes.XMLEnvio holds the signed document. A validation failure returns the
        /// list of XSD messages in msg.
        /// </summary>
        public bool RecepcaoNFCe(string stringConnection, string idcodSegContribuinte, string codSegContribuinte, Classes.PacoteEnvio pct, out string[] msg, out Classes.RetornoInformacoes retornoInformacoes)
        {
            string version = "";
            retornoInformacoes = null;
            msg = new string[0];
            // retornoInformacoes is non-null from here on, so callers also get the partial data
            // (XMLErro, XMLRetorno) on failure.
            retornoInformacoes = new Classes.RetornoInformacoes();
            bool retornoAutorizado = false;
            string retStr = null;
            // Stays 0 and is passed both to preencheEstrutura and to layout.Retorno as the note
            // identifier.
            int idemit = 0;
            string innerXML = null;
            try
            {
                // ConectaComSupervisor takes values by their position in the ';'-separated string.
                // A string with fewer than six parts throws here, and the catch below reports it.
                DatabaseConnection dbSupervisor = ConectaComSupervisor(stringConnection);
                DataSet dsCertificado = new DataSet();
                X509Certificate2 cert = null;
                string erro = "";

                //verifica certificado digital
                if (!RetornaCertificado(dbSupervisor, out dsCertificado, out erro, out cert))
                {
                    // Returns only the certificate error. Open has not run yet and no XML exists.
                    msg = new string[] { erro };
                    return false;
                }
                msg = new string[] { erro };
                // The folder must be set before getConfigXmlNFCe, Open and the URL lookups,
                // because all of them build file paths from it.
                caminhoArquivosNFCe = dbSupervisor.GetDataSet("SELECT dir_arq_nfce FROM IMP_PARAM_PDV ").GetCell<string>();
                // getConfigXmlNFCe maps the environment "1" to production and every other value to
                // homologation.
                ConfigXml cfg = getConfigXmlNFCe(pct.Nota.Ambiente.ToString(), caminhoArquivosNFCe);
                string wsMensagem = null;
                // wsMensagem is null when Open succeeds. It is shown later only if the reception
                // proxy ends up without a certificate.
                RealizaAberturaWsSecretariaNFCe(pct.Emitente.UF, pct.Nota.Ambiente, dsCertificado.GetCell<string>("caminho_certificado_nfce"), dsCertificado.GetCell<string>("senha_certificado_nfce"), out wsMensagem);
                // The reception layout serializes the filled structure into the NF-e XML with the
                // paths and version taken from cfg.
                LayoutsXml.XmlRecepcao layout = new LayoutsXml.XmlRecepcao(cfg);
                msg = new string[] { "Layout criado." };
                // preencheEstrutura copies the package into the structure, including the id "NFe"
                // + access key that is stripped back to the bare key after authorization.
                Classes.Estrutura.DadosEnviaNFe envi = preencheEstrutura(pct, idemit, cfg);
                msg = new string[] { "Struct preenchido." };
                // AddNota serializes the structure into layout's document. The rewrite below reads
                // it back with getXml.
                layout.AddNota(envi);
                msg = new string[] { "Struct adicionada ao xml." };
                Classes.ValidaXml validaNFE = new Classes.ValidaXml();

                //retira do xml total as tags de informacoes adicionais dos produtos
                StringWriter stringWriter = new StringWriter();
                // funcaoRecursiva writes into this writer, and stringWriter then holds the
                // rewritten document that is signed.
                gravador = new XmlTextWriter(stringWriter);

                // The first two digits of the emitter's IBGE municipality code go into the SOAP
                // header, for example "1234567" gives "12".
                string cUF = pct.Emitente.CodIbge.Substring(0, 2);
                // Loads a fresh copy of the generated XML into docXml so that the recursion walks
                // the full document tree from its root.
                layout.docXml.LoadXml(layout.getXml().InnerXml);
                // Rewrites the document into gravador. Some emitter and recipient elements are
                // moved after the address or item elements, and infAdProd is moved after imposto.
                funcaoRecursiva(layout.docXml.ChildNodes);
                // This rewritten text, not the layout's own document, is what gets signed and
                // sent.
                string xml = stringWriter.ToString();

                // Assina toda a NFE
                clsAssinaturaDigital.Assinatura.AssinaXml(xml, Classes.Enumerados.NomesTabelas.infNFe.ToString(), cert);
                msg = new string[] { "Assinatura realizada." };
                // Atualiza o XML a ser enviado a SEFAZ
                innerXML = clsAssinaturaDigital.Assinatura.XMLStringAssinado;

                msg = new string[] { "XML assinado." };

                //Capturando Digest Value
                int inicio = innerXML.IndexOf("<DigestValue>") + 13;
                int final = innerXML.IndexOf("</DigestValue");
                // Offsets: 13 is the length of "<DigestValue>", and the end is the index of the
                // closing tag. For "<DigestValue>abc=</DigestValue>" starting at 0, inicio is 13,
                // final is 17 and the value is "abc=".
                retornoInformacoes.DigestValue = innerXML.Substring(inicio, final - inicio);

                string var_cpfCnpj = "";

                //Valida e pega o CPF/CNPJ
                if (!pct.Destinatario.IsNull() && pct.Destinatario.Cpf.IsNotNullOrEmpty())
                {
                    // A CPF takes precedence over a CNPJ for the QR code. With no recipient or no
                    // document the string stays empty, and RetornaStringQrCode then leaves out
                    // cDest.
                    var_cpfCnpj = pct.Destinatario.Cpf;
                }
                else if (!pct.Destinatario.IsNull() && pct.Destinatario.Cnpj.IsNotNullOrEmpty())
                {
                    var_cpfCnpj = pct.Destinatario.Cnpj;
                }

                //Validando dados e Retornando a String para QrCode.
                string StringQrCode = RetornaStringQrCode(pct, var_cpfCnpj, retornoInformacoes.DigestValue, idcodSegContribuinte, codSegContribuinte);

                //Pegando a URL Consulta NFCe.
                retornoInformacoes.UrlConsultaNFCe = RetornaUrlConsultaNFCe(pct.Nota.Ambiente, pct.Emitente.UF);

                //Preenchendo o XmlDocumento para Envio.
                PreencheQrCodeXMLEnvio(ref innerXML, StringQrCode, pct.Nota.Ambiente, pct.Emitente.UF);

                // Validation runs after the QR code block has been inserted, so infNFeSupl is
                // checked against the schema together with the signed note.
                validaNFE.validaXML(innerXML, cfg.DirectoryXsd);
                msg = new string[] { "Validação realizada." };
                msg = new string[] { "XML de erro gravado." };
                //erro ao validar XML da NF-e
                if (validaNFE.erros.Count > 0)
                {
                        // msg becomes the validator's full list of errors, and the signed XML is
                        // kept in XMLErro for inspection.
                        msg =  validaNFE.erros.ToArray(); 
                        retornoInformacoes.XMLErro = innerXML;
                        return false;
                }
                else
                {
                    msg = new string[] { "Validação da nota realizada com sucesso!" };

                    cfg = getConfigXmlNFCe(pct.Nota.Ambiente.ToString(), caminhoArquivosNFCe);
                    // Wraps the signed NFe in enviNFe. The lot id is the note number set by
                    // preencheEstrutura, and the synchronous flag is fixed at 1.
                    innerXML = geraTagEnviNfe(cfg, envi.idLote, innerXML);

                    XmlDocument retorno = new XmlDocument();
                    XmlDocument xmlCabec = new XmlDocument();

                    xmlCabec.LoadXml(innerXML);
                    // A deep clone of the whole document is the node passed as the SOAP body.
                    XmlNode cabecMsg = xmlCabec.CloneNode(true);
                    msg = new string[] { "XML carregado." };
                    // A non-null recepcao3 means Open created the version-3 set. Its header is
                    // built inline because geraCabecalho only returns the older header types.
                    if (!recepcao3.IsNull())
                    {
                        //Cria o cabeçalho para comunicacao com o webservice de recepcao
                        recepcao3.nfeCabecMsgValue = new wsAutorizacao3.nfeCabecMsg();
                        recepcao3.nfeCabecMsgValue.cUF = cUF;
                        recepcao3.nfeCabecMsgValue.versaoDados = cfg.VersaoDados;


                        // Stops before sending when the certificate did not attach, and returns
                        // Open's diagnostic text together with the error.
                        if (recepcao3.ClientCertificates.Count == 0)
                        {
                            msg = new string[] { wsMensagem, "Erro ao enviar a nota: Certificado do cliente não está adicionado ao webService de recepção." };
                            return false;
                        }
                    }
                    else
                    {
                        //Cria o cabeçalho para comunicacao com o webservice de recepcao
                        recepcao.nfeCabecMsgValue = (wsRecepcao.nfeCabecMsg)geraCabecalho(cfg.VersaoDados, cUF, TipoWebService.recepcao);

                        if (recepcao.ClientCertificates.Count == 0)
                        {
                            msg = new string[] { wsMensagem, "Erro ao enviar a nota: Certificado do cliente não está adicionado ao webService de recepção." };
                            return false;
                        }
                    }
                    msg = new string[] { "Cabeçalho criado." };
                    // Set from the package first. After authorization it is replaced by the key
                    // taken from the structure's id.
                    retornoInformacoes.ChaveAcesso = pct.Nota.ChaveAcesso;
                    retornoInformacoes.QrCode = StringQrCode;
                    retornoInformacoes.XMLEnvio = innerXML;
                    
                    //Se é NFCe de Emissão Normal , Envia a nota.
                    if (pct.Nota.TipoEmissao == 1)
                    {
                        //Envia a nota!
                        if (!recepcao3.IsNull())
                        {
                            // Synchronous send. The reply is parsed twice below: once by
                            // layout.Retorno for the authorization flag and once by string search
                            // for the protocol fields.
                            XmlNode xmlRetorno = recepcao3.nfeAutorizacaoLote(cabecMsg);
                            retStr = xmlRetorno.OuterXml;
                            retorno.LoadXml(retStr);                        
                        }
                        else
                        {    
                            retStr = recepcao.nfeAutorizacaoLote(cabecMsg).OuterXml;
                            retorno.LoadXml(retStr);
                        }
                        msg = new string[] { "XML enviado." };
                        // The SitRetorno returned here decides, through Transacao, whether the
                        // note counts as authorized.
                        SitRetorno r1 = layout.Retorno(retorno, Classes.Enumerados.TipoArquivo.Recepcao, idemit);

                        msg = new string[] { "Retorno recebido." };

                        // msg first shows the batch-level xMotivo from retEnviNFe, before the
                        // protocol part of the reply is inspected.
                        msg = new string[] { new XmlRetorno(retorno, "retEnviNFe").getValue("xMotivo").ToString() };

                        // Searches only from "infProt" onward, so xMotivo and cStat are taken from
                        // the protocol part and not from the batch header. Without infProt the
                        // whole reply is searched.
                        int posI = retorno.InnerXml.IndexOf("infProt");
                        string parteRetorno = posI >= 0 ? retorno.InnerXml.Substring(posI) : retorno.InnerXml;

                        // A protocol part that has xMotivo but no "<cstat>100" (compared in lower
                        // case) is handled as a rejection. Anything else goes to the branch that
                        // extracts the protocol data.
                        if (parteRetorno.Contains("xMotivo") && !parteRetorno.ToLower().Contains("<cstat>100"))
                        {
                            try
                            {
                                posI = parteRetorno.IndexOf("<xMotivo>");
                                int posF = parteRetorno.IndexOf("</xMotivo>");
                                // 9 is the length of "<xMotivo>". For
                                // "<xMotivo>Rejeicao</xMotivo>" starting at 0, posF is 17, index
                                // is 8 and xMotivo is "Rejeicao". If this parsing throws, the
                                // empty catch falls through and the method returns false.
                                int index = posF - posI - 9;
                                string xMotivo = parteRetorno.Substring(posI + 9, index);
                                if (xMotivo.IsNotNullOrEmpty())
                                {
                                    msg = new string[] { xMotivo };
                                    retornoInformacoes.XMLErro = retorno.InnerXml;
                                    return false;
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            //Pegando a versão do processo do Aplicativo.
                            posI = parteRetorno.IndexOf("<verAplic>") + 10;
                            // 10 and 7 are the lengths of "<verAplic>" and "<nProt>". Each field
                            // is the text between the first opening tag and its closing tag in
                            // parteRetorno.
                            int posF = parteRetorno.IndexOf("</verAplic");
                            retornoInformacoes.VerAplicacaoSefaz = parteRetorno.Substring(posI, posF - posI);

                            //Pegando o Protocolo da NFCe.
                            posI = parteRetorno.IndexOf("<nProt>")+7;
                            posF = parteRetorno.IndexOf("</nProt>");
                            // The authorization protocol number is kept as text, exactly as it
                            // appears in the reply.
                            retornoInformacoes.ProtocoloAut = parteRetorno.Substring(posI, posF - posI);

                            
                            //Pegando a Data e Hora da autorização
                            posI = parteRetorno.IndexOf("<dhRecbto>") + 10;
                            posF = parteRetorno.IndexOf("</dhRecbto");
                            // The receipt time is kept as the raw string from the reply, with no
                            // date parsing.
                            retornoInformacoes.DataHoraAut = parteRetorno.Substring(posI, posF - posI);
                            retornoInformacoes.XMLRetorno = retorno.InnerXml;

                            
                            //Se a nota foi Autorizada
                            if (r1.Transacao)
                            {
                                retornoAutorizado = true;                            
                                // The structure's id is "NFe" + access key, so removing the first
                                // three characters leaves the bare key.
                                retornoInformacoes.ChaveAcesso = envi.nfe.infNfe.id.Remove(0, 3); 

                                string NomeArquivoNota = "";
                                NomeArquivoNota = "NFC-e" + retornoInformacoes.ChaveAcesso + "-nfce.xml";
                            }
                            else
                            {
                                // Not authorized by the layout: the raw reply is kept as the error
                                // XML and the method returns false.
                                retornoInformacoes.XMLErro = retStr;
                            }
                        }
                    }
                    else
                    {
                        // Any TipoEmissao other than 1 (preencheIde turns 9 into offline
                        // contingency) returns true without sending. XMLEnvio holds the signed
                        // enviNFe, and RecepcaoNFCeContingencia accepts such a stored XML for
                        // sending.
                        retornoAutorizado = true;
                    }
                }
            }
            catch (Exception ex)
            {
                string erroRecepcao = "Função Recepcao - Exceção: " + ex.Message;
                // Joins the last progress marker and the exception, for example "Erro ao enviar a
                // nota. Execução até: XML assinado." followed by the exception line.
                msg = new string[] { "Erro ao enviar a nota." + (msg.Length != 0 ? " Execução até: " + msg[0] : null) + "\n" + erroRecepcao };
                // Keeps whatever signed XML and reply text existed before the exception, so the
                // caller can store them.
                if (!string.IsNullOrEmpty(innerXML))
                {
                    retornoInformacoes.XMLErro = innerXML;
                }
                if (!string.IsNullOrEmpty(retStr))
                {
                    retornoInformacoes.XMLRetorno = retStr;
                }
            }

            return retornoAutorizado;
        }

        /// <summary>
        /// Recepção de NFCe em Contingencia Off-line.
        /// </summary>
        /// <param name="innerXML"></param>
        /// <param name="stringConnection"></param>
        /// <param name="ambiente"></param>
        /// <param name="uf"></param>
        /// <param name="erro"></param>
        /// <param name="retornoInformacoes"></param>
        /// <returns></returns>
        public bool RecepcaoNFCeContingencia(string innerXML, string stringConnection, int ambiente, string uf, out string erro, out Classes.RetornoInformacoes retornoInformacoes)
        {
            // Sends an enviNFe XML that was built earlier through the recepcao proxy and reads the
            // protocol data by string search. The XML is not rebuilt, re-signed or validated. The
            // result is true only when the protocol part of the reply contains "<cstat>100" or has
            // no xMotivo.
            bool retornoAutorizado = false;
            erro = "";
            retornoInformacoes = new Classes.RetornoInformacoes();

            // Created outside the try, so a malformed connection string throws to the caller
            // instead of returning false.
            DatabaseConnection dbSupervisor = ConectaComSupervisor(stringConnection);
            
            try
            {
                // The folder is set before the certificate check here. It only has to come before
                // getConfigXmlNFCe and Open, which read files under it.
                caminhoArquivosNFCe = dbSupervisor.GetDataSet("SELECT dir_arq_nfce FROM IMP_PARAM_PDV ").GetCell<string>();

                DataSet dsCertificado = new DataSet();
                X509Certificate2 cert = null;

                //verifica certificado digital
                if (!RetornaCertificado(dbSupervisor, out dsCertificado, out erro, out cert))
                {
                    return false;
                }                
                ConfigXml cfg = getConfigXmlNFCe(ambiente.ToString(), caminhoArquivosNFCe);

                // erro receives Open's outcome, null on success, which replaces the "Certificado
                // carregado." text set by RetornaCertificado.
                RealizaAberturaWsSecretariaNFCe(uf, ambiente, dsCertificado.GetCell<string>("caminho_certificado_nfce"), dsCertificado.GetCell<string>("senha_certificado_nfce"), out erro);

                int posI = innerXML.IndexOf("<ide><cUF>");
                int posF = innerXML.IndexOf("</cUF><cNF") - posI - 10;
                // Reads cUF from the text between "<ide><cUF>" and "</cUF><cNF", with posF
                // converted into a length. For "<ide><cUF>12</cUF><cNF" starting at 0, posF is 12
                // − 0 − 10 = 2 and cUF is "12". The tags must appear with no whitespace between
                // them.
                string cUF = innerXML.Substring(posI + 10, posF);

                //Cria o cabeçalho para comunicacao com o webservice de recepcao
                recepcao.nfeCabecMsgValue = (wsRecepcao.nfeCabecMsg)geraCabecalho(cfg.VersaoDados, cUF, TipoWebService.recepcao);

                // Same guard as in RecepcaoNFCe: no certificate on the reception proxy means
                // nothing is sent.
                if (recepcao.ClientCertificates.Count == 0)
                {
                    erro = "Erro ao enviar a nota: Certificado do cliente não está adicionado ao webService de recepção.";
                    return false;
                }
                
                XmlDocument retorno = new XmlDocument();

                XmlDocument xmlCabec = new XmlDocument();

                xmlCabec.LoadXml(innerXML);
                // The whole stored document is cloned and passed as the SOAP body, with the header
                // just built.
                XmlNode cabecMsg = xmlCabec.CloneNode(true);
                string arrRetorno;

                //Envia a nota!                
                arrRetorno = recepcao.nfeAutorizacaoLote(cabecMsg).OuterXml;
                retorno.LoadXml(arrRetorno);

                posI = retorno.InnerXml.IndexOf("infProt");
                // Narrows the search to the protocol part, as in RecepcaoNFCe, so a batch-level
                // xMotivo is not mistaken for the note's result.
                string parteRetorno = posI >= 0 ? retorno.InnerXml.Substring(posI) : retorno.InnerXml;

                // The same rejection rule as RecepcaoNFCe: xMotivo present and no "<cstat>100".
                // When the extraction throws, erro gets the exception text and the result stays
                // false.
                if (parteRetorno.Contains("xMotivo") && !parteRetorno.ToLower().Contains("<cstat>100"))
                {
                    try
                    {
                        posI = parteRetorno.IndexOf("<xMotivo>");
                        posF = parteRetorno.IndexOf("</xMotivo>");
                        int index = posF - posI - 9;
                        string xMotivo = parteRetorno.Substring(posI + 9, index);
                        if (xMotivo.IsNotNullOrEmpty())
                        {
                            erro = xMotivo;
                            retornoInformacoes.XMLErro = retorno.InnerXml;                            
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        erro = ex.Message;
                    }
                }
                else
                {
                    //Pegando a versão do processo do Aplicativo.
                    posI = parteRetorno.IndexOf("<verAplic>") + 10;
                    posF = parteRetorno.IndexOf("</verAplic");
                    retornoInformacoes.VerAplicacaoSefaz = parteRetorno.Substring(posI, posF - posI);

                    //Pegando o Protocolo da NFCe.
                    posI = parteRetorno.IndexOf("<nProt>") + 7;
                    posF = parteRetorno.IndexOf("</nProt>");
                    retornoInformacoes.ProtocoloAut = parteRetorno.Substring(posI, posF - posI);

                    //Pegando a Data e Hora da autorização
                    posI = parteRetorno.IndexOf("<dhRecbto>") + 10;
                    posF = parteRetorno.IndexOf("</dhRecbto");
                    retornoInformacoes.DataHoraAut = parteRetorno.Substring(posI, posF - posI);

                    retornoInformacoes.XMLEnvio = innerXML;
                    retornoInformacoes.XMLRetorno = retorno.InnerXml;
                    // Here authorization is decided by the status text alone; this path has no
                    // layout result.
                    retornoAutorizado = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing "<ide><cUF>" marker, ends here with the
                // exception message in erro.
                erro = ex.Message;
                return false;
            }

            return retornoAutorizado;
        }

        /// <summary>
        /// Voids a single note number (start and end are both nfce.numero). It builds and signs the
        /// voiding XML, sends it through whichever proxy set Open created and reads cStat and
        /// xMotivo from infInut. nfce is passed by ref: retornoCod, retornoAutorizado and
        /// retornoProtocolo are written back to it. msg and status are built as "|"-separated text
        /// and their trailing separator is removed.
        /// </summary>
        public bool InutilizacaoNFCe(string stringConnection, ref Classes.Estrutura.DadosInutilizacao nfce, string uf, string cnpj, string codIbge, out string msg,out string status, out Classes.RetornoInformacoes retornoInfo)
        {
            bool ret = false;
            msg = "";
            status = "";
            // retornoInfo is created up front, so it is non-null even on early returns. Its fields
            // are filled only on success.
            retornoInfo = new Classes.RetornoInformacoes();

            try
            {
                DatabaseConnection dbSupervisor = ConectaComSupervisor(stringConnection);
                DataSet dsCertificado = new DataSet();
                X509Certificate2 cert = null;

                //verifica certificado digital
                if (!RetornaCertificado(dbSupervisor, out dsCertificado, out msg, out cert))
                {
                    return false;
                }
                // Sets the folder before getConfigXmlNFCe and Open read files from it.
                caminhoArquivosNFCe = dbSupervisor.GetDataSet("select dir_arq_nfce from imp_param_pdv").GetCell<string>();

                // nfce.ambiente is a string here. Only "1" selects production.
                ConfigXml cfg = getConfigXmlNFCe(nfce.ambiente, caminhoArquivosNFCe);
                // msg is overwritten with Open's outcome: null on success, the exception text on
                // failure.
                RealizaAberturaWsSecretariaNFCe(uf, nfce.ambiente.ToInt32(), dsCertificado.GetCell<string>("caminho_certificado_nfce"), dsCertificado.GetCell<string>("senha_certificado_nfce"), out msg);
                Classes.InutilizacaoNFe PauxInut = new Classes.InutilizacaoNFe(cfg);
                // Substring(2, 2) of a four-digit year gives its last two digits.
                PauxInut.Ano = DateTime.Now.Year.ToString().Substring(2, 2);
                PauxInut.CNPJ = removeCaracteres(cnpj);
                PauxInut.UF = codIbge;
                PauxInut.ModeloNFe = nfce.modelo;
                PauxInut.SerieNFe = nfce.serie;
                PauxInut.Justificativa = nfce.justificativa;
                PauxInut.NrInicial = nfce.numero.ToString();
                PauxInut.NrFinal = nfce.numero.ToString();
                // The id is "ID" + UF code + 2-digit year + CNPJ padded to 14 + model padded to 2
                // + series padded to 3 + start and end numbers padded to 9 each, with punctuation
                // removed: 2+2+2+14+2+3+9+9 = 43 characters. For model "65", series "1" and number
                // 42, the tail is "65001000000042000000042".
                PauxInut.Id = removeCaracteres("ID" + PauxInut.UF + PauxInut.Ano + PauxInut.CNPJ.FillToLeft('0', 14) + PauxInut.ModeloNFe.FillToLeft('0', 2) + PauxInut.SerieNFe.FillToLeft('0', 3) + nfce.numero.ToString().FillToLeft('0', 9) + nfce.numero.ToString().FillToLeft('0', 9));
                
                //carrega o certificado digital que será usado na comunicação
                string CertificadoN = "";
                // Same two-step certificate lookup as in Open: path and password give a name, and
                // the name gives the certificate passed to the layout for signing.
                CertificadoN = clsAssinaturaDigital.Certificado.BuscaNome(dsCertificado.GetCell<string>("CAMINHO_CERTIFICADO_NFCE"), dsCertificado.GetCell<string>("SENHA_CERTIFICADO_NFCE"));

                // The voiding layout signs with this certificate and produces the document that is
                // sent below.
                NFe40.LayoutsXml.XmlInutilizacao Xmlinut = new NFe40.LayoutsXml.XmlInutilizacao(cfg, clsAssinaturaDigital.Certificado.BuscaNome(CertificadoN));
                Xmlinut.AddInutilizacao(PauxInut);
                XmlDocument Xdoc = Xmlinut.getXml();

                XmlDocument Xretorno = new XmlDocument();
                XmlDocument XCabec = new XmlDocument();
                XCabec.LoadXml(Xdoc.OuterXml);
                // A deep clone of the signed document becomes the SOAP body node.
                XmlNode cabecMsg = XCabec.CloneNode(true);
                string retStr = "";

                    // A null inutilizacao means Open created the version-3 set, so the header is
                    // built inline with the state code passed in.
                    if (inutilizacao.IsNull())
                    {
                        inutilizacao3.nfeCabecMsgValue = new wsInutilizacao3.nfeCabecMsg();
                        inutilizacao3.nfeCabecMsgValue.cUF = codIbge;
                        inutilizacao3.nfeCabecMsgValue.versaoDados = cfg.VersaoDados;
                        retStr = inutilizacao3.nfeInutilizacaoNF(cabecMsg).OuterXml;
                    }
                    else
                    {
                        //Cria o cabeçalho para comunicacao com o webservice de inutilizacao
                        inutilizacao.nfeCabecMsgValue = (wsInutilizacao.nfeCabecMsg)geraCabecalho(cfg.VersaoDados, codIbge, TipoWebService.inutilizacao);

                        retStr = inutilizacao.nfeInutilizacaoNF2(cabecMsg).OuterXml;
                    }
                    Xretorno.LoadXml(retStr);

                    // cStat and xMotivo are read from the infInut element of the reply.
                    int cStat = new XmlRetorno(Xretorno.ChildNodes, "infInut").getValue("cStat").ToInt32();
                    string xMotivo = new XmlRetorno(Xretorno.ChildNodes, "infInut").getValue("xMotivo").ToString();
                    msg += xMotivo + "|";
                    status += cStat + "|";
                    nfce.retornoCod = cStat;
                    // Only cStat 102, 206 or 563 mark the voiding as successful and make the
                    // method return true.
                    nfce.retornoAutorizado = (((cStat == 102) || (cStat == 206)) || (cStat == 563) ? true : false);                
                    if (nfce.retornoAutorizado)
                    {
                        ret = true;
                        string protocolo = "";
                        Classes.CRUD.DADOS.Nota nota;
                        try
                        {
                            // Reads nProt from infInut. When it is empty, the protocol is taken
                            // from the bracketed part of xMotivo below.
                            protocolo = new XmlRetorno(Xretorno.ChildNodes, "infInut").getValue("nProt").ToString();
                            if (string.IsNullOrEmpty(protocolo))
                            {
                                try
                                {
                                    int posI = xMotivo.IndexOf("[");
                                    int posF = xMotivo.IndexOf("]");

                                    if (posI >= 0 && posF >= 0)
                                    {
                                        // Skips the 7 characters from "[" onward. For a reply
                                        // shaped like "...[nProt:123456]", the substring between
                                        // that point and "]" is "123456".
                                        posI = posI + 7;
                                        protocolo = xMotivo.Substring(posI, posF - posI);
                                    }
                                }
                                catch { }
                            }
                            // The sent and received XML and the protocol details are stored only
                            // for a successful voiding. A failure while reading them is ignored by
                            // the surrounding catch.
                            retornoInfo.XMLEnvio = Xdoc.OuterXml;
                            retornoInfo.XMLRetorno = retStr;
                            retornoInfo.ProtocoloAut = protocolo;
                            retornoInfo.DataHoraAut = new XmlRetorno(Xretorno.ChildNodes, "infInut").getValue("dhRecbto").ToString();
                            retornoInfo.VerAplicacaoSefaz = new XmlRetorno(Xretorno.ChildNodes, "infInut").getValue("verAplic").ToString();
                        }
                        catch { }

                        nota = new Classes.CRUD.DADOS.Nota();
                        nota.CodStatus = 8;
                        nota.DataHoraEmissao = dbSupervisor.GetDateTimeServer();
                        nota.DataHoraUltimoMovto = dbSupervisor.GetDateTimeServer();
                        nota.NumDocumento = nfce.numero;
                        nota.Serie = nfce.serie;
                        nota.CodModeloDocumentoFiscal = nfce.modelo;
                        nota.NumProtocolo = protocolo;
                        // The protocol goes back to the caller through the ref parameter.
                        nfce.retornoProtocolo = protocolo;
                    }

                    // Removes the trailing "|" separator, so "Motivo|" becomes "Motivo" and "102|"
                    // becomes "102".
                    if (msg.Length > 0)
                    {
                        msg = msg.Remove(msg.Length - 1, 1);
                    }
                    if (status.Length > 0)
                    {
                        status = status.Remove(status.Length - 1, 1);
                    }
                
            }
            catch (Exception ex)
            {
                // ret keeps its value, so an exception after success was recorded still returns
                // true, while msg now carries the exception text.
                string erro = "Função Inutilizacao - Exceção: " + ex.Message;
                msg = erro;
            }
            return ret;
        }

        /// <summary>
        /// Sends a cancellation event for the note in pctCancelamento when it has an access key and
        /// its Status is "A". Status "C" reports the note as already cancelled, and any other
        /// status reports that it can't be cancelled. The batch status must be 128 before the
        /// per-event status is read: 135 or 155 count as success and copy the event data back into
        /// pctCancelamento, and 503 also returns true but keeps the reply as error XML.
        /// </summary>
        public bool EnviarEventoCancelamentoNFCe(string stringConnection, string ambiente, ref EventoCancelamento pctCancelamento, out string msg, out Classes.RetornoInformacoes retornoInformacoes)
        {
            bool retornoAutorizado = false;
            msg = "";
            string status = "";            
            // retornoInformacoes is created at once, so callers get it back even on early returns.
            retornoInformacoes = new Classes.RetornoInformacoes();
            try
            {


                DatabaseConnection dbSupervisor = ConectaComSupervisor(stringConnection);
                DataSet dsCertificado = new DataSet();
                X509Certificate2 cert = null;

                //verifica certificado digital
                if (!RetornaCertificado(dbSupervisor, out dsCertificado, out msg, out cert))
                {
                    return false;
                }

                caminhoArquivosNFCe = dbSupervisor.GetDataSet("select dir_arq_nfce from imp_param_pdv").GetCell<string>();


                ConfigXml cfg = getConfigXmlNFCe(ambiente, caminhoArquivosNFCe);
                // The state used to open the services comes from the company table, not from the
                // event package.
                RealizaAberturaWsSecretariaNFCe(dbSupervisor.GetDataSet("select uf from imp_cad_empresa").GetCell<string>(), ambiente.ToInt32(), dsCertificado.GetCell<string>("caminho_certificado_nfce"), dsCertificado.GetCell<string>("senha_certificado_nfce"), out msg);

                string idlote = "";
                string chaveAcesso = "";
                string xEvento = "";
                bool criarEnvio = true;

                //BUSCO OS DADOS DISPONÍVEIS PARA ENVIAR O EVENTO
                if (pctCancelamento.ChaveAcesso.IsNotNullOrEmpty())
                {
                    // The package's Protocolo field carries the note's authorization protocol. It
                    // ends up in Event.Protocolo, even though the local variable is named idlote.
                    idlote = pctCancelamento.Protocolo;
                    chaveAcesso = pctCancelamento.ChaveAcesso;
                    xEvento = pctCancelamento.Status;
                }
                else
                {
                    // Without an access key nothing is sent, and the method later reports that the
                    // note can't be cancelled.
                    criarEnvio = false;
                }
                if (criarEnvio)
                {
                    // Only status "A" leads to sending. The value comes from
                    // pctCancelamento.Status.
                    if (xEvento == "A")
                    {
                        NFe40.LayoutsXml.XmlEventoCancelamento.envEvento Event = new NFe40.LayoutsXml.XmlEventoCancelamento.envEvento(cfg);
                        Event.CNPJ = removeCaracteres(dbSupervisor.GetDataSet("SELECT cnpj FROM IMP_CAD_EMPRESA ").GetCell<string>());
                        Event.ChaveAcesso = chaveAcesso;
                        Event.CPF = null;
                        DateTime dtEvento = dbSupervisor.GetDateTimeServer();
                        // Database server time formatted with its UTC offset ("zzz" gives
                        // something like "-03:00"). The same DateTime is copied back into
                        // pctCancelamento.dhEvento on success.
                        Event.DataHora = (dtEvento.ToString("yyyy-MM-ddTHH:mm:sszzz"));
                        Event.Descricao = "Cancelamento";
                        // Lot, sequence, event type and version are fixed literals, so each call
                        // sends a single event with sequence "01".
                        Event.IdLote = "1";
                        Event.NumSeq = "01";
                        Event.Orgao = pctCancelamento.Orgao.ToString();
                        Event.Tipo = "110111";
                        Event.VersaoEvento = "1.00";
                        // The event id is "ID" + 6-digit type + access key + 2-digit sequence.
                        // With a 44-digit key that is 2+6+44+2 = 54 characters.
                        Event.Id = removeCaracteres("ID" + Event.Tipo + Event.ChaveAcesso + Event.NumSeq);
                        Event.Justificativa = pctCancelamento.Justificativa;
                        Event.Protocolo = idlote;

                        string certificadoN = "";
                        certificadoN = clsAssinaturaDigital.Certificado.BuscaNome(dsCertificado.GetCell<string>("caminho_certificado_nfce"), dsCertificado.GetCell<string>("senha_certificado_nfce")); ;

                        // The cancellation layout signs the event with the certificate found by
                        // the same two-step lookup used elsewhere.
                        NFe40.LayoutsXml.XmlEventoCancelamento evento = new NFe40.LayoutsXml.XmlEventoCancelamento(cfg, clsAssinaturaDigital.Certificado.BuscaNome(certificadoN));
                        evento.AddCancelamento(Event);
                        // formaXml returns the complete envEvento text for lot "1". The sent node
                        // below is built from this text.
                        string xmlCanc = evento.formaXml(Event.IdLote);

                        Classes.ValidaXml validaNFE = new Classes.ValidaXml();
                        validaNFE.validaXML(xmlCanc, cfg.DirectoryXsd);

                        XmlDocument Xretorno = new XmlDocument();
                        XmlDocument XmlCabec = new XmlDocument();
                        XmlCabec.LoadXml(xmlCanc);
                        // A deep clone is the SOAP body. Its OuterXml is stored later as XMLEnvio,
                        // whatever the outcome.
                        XmlNode cabecMsg = XmlCabec.CloneNode(true); 
                        string retStr = cabecMsg.OuterXml;

                        string ret = "";
                        // A null recepcaoEvento means the version-3 set is active, so the header
                        // is built inline with the organ code as cUF.
                        if (recepcaoEvento.IsNull())
                        {
                            recepcaoEvento3.nfeCabecMsgValue = new wsRecepcaoEvento3.nfeCabecMsg();
                            recepcaoEvento3.nfeCabecMsgValue.cUF = pctCancelamento.Orgao.ToString();
                            recepcaoEvento3.nfeCabecMsgValue.versaoDados = cfg.VersaoDados;
                            retStr= recepcaoEvento3.nfeRecepcaoEvento(cabecMsg).OuterXml;
                        }else{
                            //Cria o cabeçalho para comunicacao com o webservice de recepcao
                            recepcaoEvento.nfeCabecMsgValue = (wsRecepcaoEvento.nfeCabecMsg)geraCabecalho(cfg.VersaoDados, pctCancelamento.Orgao.ToString(), TipoWebService.recepcaoEvento);
                            retStr= recepcaoEvento.nfeRecepcaoEvento(cabecMsg).OuterXml;
                        }
                        Xretorno.LoadXml(retStr);

                        // First check, at batch level: the retEnvEvento cStat. msg gets "Status N
                        // => motivo|" and status gets the number.
                        int stat = new XmlRetorno(Xretorno.ChildNodes, "retEnvEvento").getValue("cStat").ToInt32();
                        msg += "Status " + stat + " => " + new XmlRetorno(Xretorno.ChildNodes, "retEnvEvento").getValue("xMotivo").ToString() + "|";
                        status += stat;

                        // Only batch status 128 leads on to reading the per-event result. Any
                        // other value is stored as error XML without reading infEvento.
                        if (stat == 128)
                        {
                            try
                            {
                                //AQUI ELE VERIFICA SE O EVENTO FOI VINCULADO A NOTA 
                                stat = new XmlRetorno(Xretorno.ChildNodes, "infEvento").getValue("cStat").ToInt32();

                                // From here on the event-level status and motive come from
                                // infEvento.
                                string desc = new XmlRetorno(Xretorno.ChildNodes, "infEvento").getValue("xMotivo").ToString();
                                // msg is replaced, not appended, so only the event-level line is
                                // kept. status grows to, for example, "128 e 135|", which the trim
                                // below turns into "128 e 135".
                                msg = "Status " + stat + " => " + desc + "|";
                                status += " e " + stat + "|";

                                //está vinculado a nota ou o evento foi duplicado
                                if (stat == 135 || stat == 155)
                                {
                                    // 135 and 155 both make the method return true, even if
                                    // reading the remaining fields fails in the inner catch.
                                    retornoAutorizado = true;
                                    try
                                    {
                                        string prot = new XmlRetorno(Xretorno.ChildNodes, "infEvento").getValue("nProt").ToString();
                                        string dia = new XmlRetorno(Xretorno.ChildNodes, "infEvento").getValue("dhRegEvento");
                                        // dhRegEvento is parsed with the en-US culture and times
                                        // without an offset are taken as local.
                                        System.Globalization.DateTimeStyles estilo = System.Globalization.DateTimeStyles.AssumeLocal;
                                        IFormatProvider formatador = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                                        DateTime diaEvento = DateTime.Now;
                                        try
                                        {
                                            DateTime.TryParse(dia, formatador, estilo, out diaEvento);
                                        }
                                        catch { }
                                        // Copies the event data back into the ref package so the
                                        // caller can store it. Status becomes "135 - motive" style
                                        // text.
                                        pctCancelamento.DescEvento = Event.Descricao;
                                        pctCancelamento.dhEvento = dtEvento;
                                        pctCancelamento.DhRegEvento = diaEvento;
                                        pctCancelamento.NumSeqEvento = Event.NumSeq.ToInt32();
                                        pctCancelamento.Orgao = Event.Orgao.ToInt32();
                                        pctCancelamento.Protocolo = prot;
                                        pctCancelamento.Status = stat + " - " + desc;
                                        pctCancelamento.TipoEvento = Event.Tipo.ToInt32();
                                        pctCancelamento.VersaoEvento = Event.VersaoEvento;
                                        retornoInformacoes.ChaveAcesso = chaveAcesso;
                                        retornoInformacoes.XMLEnvio = cabecMsg.OuterXml;
                                        retornoInformacoes.XMLRetorno = Xretorno.OuterXml;
                                    }
                                    catch (Exception exLeitura)
                                    {
                                        msg += "Erro ao ler a resposta do evento.|";
                                        string erroLeitura = "Função EnviarEventoCancelamento Lendo Resposta- Exceção: " + exLeitura.Message;
                                    }
                                }
                                else if (stat == 503)
                                {
                                    // 503 also returns true, but the reply goes to XMLErro instead
                                    // of XMLRetorno.
                                    retornoAutorizado = true;
                                    retornoInformacoes.XMLEnvio = cabecMsg.OuterXml;
                                    retornoInformacoes.XMLErro = Xretorno.OuterXml;
                                    retornoInformacoes.ChaveAcesso = chaveAcesso;
                                }
                                else
                                {
                                    // Any other event status returns false, with the sent XML and
                                    // the reply kept for inspection.
                                    retornoInformacoes.XMLEnvio = cabecMsg.OuterXml;
                                    retornoInformacoes.XMLErro = Xretorno.OuterXml;
                                    retornoInformacoes.ChaveAcesso = chaveAcesso;
                                }
                            }
                            catch (Exception ex)
                            {   //SE O RETORNO NÃO TEM O PROTOCOLO
                                msg += "Erro ao carregar as informações do retorno do evento!|" + ex.Message;
                                retornoInformacoes.XMLEnvio = cabecMsg.OuterXml;
                                retornoInformacoes.XMLErro = Xretorno.OuterXml;
                                retornoInformacoes.ChaveAcesso = chaveAcesso;
                            }
                        }
                        else
                        {
                            //CASO HOUVE ALGUM ERRO NO PACOTE DE ENVIO
                            retornoInformacoes.XMLEnvio = cabecMsg.OuterXml;
                            // Batch status other than 128: the package itself was not accepted,
                            // and both XML texts are kept.
                            retornoInformacoes.XMLErro = Xretorno.OuterXml;
                            retornoInformacoes.ChaveAcesso = chaveAcesso;
                        }

                        if (msg.Length > 0)
                        {
                            msg = msg.Remove(msg.Length - 1, 1);
                        }
                        if (status.Length > 0)
                        {
                            status = status.Remove(status.Length - 1, 1);
                        }
                    }
                    else if (xEvento == "C")
                    {
                        // The note is already marked as cancelled, so nothing is sent and the
                        // result stays false.
                        msg = "NFCe já cancelada";
                    }
                    else
                    {
                        msg = "NFCe não pode ser cancelada";
                    }
                }
                else
                {
                    msg = "NFCe não pode ser cancelada";
                }

            }
            catch (Exception ex)
            {
                // Any exception replaces msg. retornoAutorizado keeps any true already set before
                // the failure.
                string erro = "Função Evento de Cancelamento - Exceção: " + ex.Message;
                msg = erro;
            }
            return retornoAutorizado;
        }



        /// <summary>
        /// Splits the string on ';' and keeps, for parts 1, 2, 3 and 5, the text after the first
        /// '='; parts 0 and 4 are not used. For "A=a;B=b;C=c;D=d;E=e;F=f" the connection is built
        /// with ("SQLServer", "d", "f", "b", "c"). A string with fewer than six parts throws
        /// IndexOutOfRangeException.
        /// </summary>
        private DatabaseConnection ConectaComSupervisor(string stringConnection)
        {
            string[] parametros = stringConnection.Split(';');
            // Only the first '=' splits name from value, so a value that itself contains '=' stays
            // whole: "X=p=q" gives "p=q".
            parametros[1] = parametros[1].Substring(parametros[1].IndexOf("=") + 1, (parametros[1].Length - parametros[1].IndexOf("=") - 1));
            parametros[2] = parametros[2].Substring(parametros[2].IndexOf("=") + 1, (parametros[2].Length - parametros[2].IndexOf("=") - 1));
            parametros[3] = parametros[3].Substring(parametros[3].IndexOf("=") + 1, (parametros[3].Length - parametros[3].IndexOf("=") - 1));
            parametros[5] = parametros[5].Substring(parametros[5].IndexOf("=") + 1, (parametros[5].Length - parametros[5].IndexOf("=") - 1));

            //define a string de conexão do banco de dados
            DatabaseConnection dbSupervisor = new DatabaseConnection("SQLServer", parametros[3], parametros[5], parametros[1], parametros[2]);

            // The connection is handed to the caller, which uses it for every later query in the
            // same operation.
            return dbSupervisor;

        }

        /// <summary>
        /// Checks in order that the parameter row exists, that path and password are filled in and
        /// that the certificate name can be found, and returns at the first failure with a specific
        /// message. On success msg is "Certificado carregado." and dsCertificado holds the row that
        /// callers read the path and password from again. Any exception gives a generic message and
        /// false.
        /// </summary>
        private bool RetornaCertificado(DatabaseConnection dbSupervisor, out DataSet dsCertificado, out string msg, out X509Certificate2 cert)
        {
            cert = null;
            msg = "";
            dsCertificado = new DataSet();
            try
            {
                //Caminho e Senha do Certificado
                dsCertificado = dbSupervisor.GetDataSet("SELECT caminho_certificado_nfce, senha_certificado_nfce FROM IMP_PARAM_PDV ");

                // GetDataSet may return nothing, no table or no rows. Each case counts as "not
                // found" before any cell is read.
                if (dsCertificado.IsNull() || (dsCertificado.Tables.Count < 1) || (dsCertificado.Tables[0].Rows.Count < 1))
                {
                    msg = "Certificado digital não encontrado.";
                    return false;
                }
                // The path must not be empty, because the name lookup below opens the certificate
                // file with it.
                if (dsCertificado.GetCell<string>("caminho_certificado_nfce").IsNullOrEmpty())
                {
                    msg = "Caminho do certificado digital não configurado.";
                    return false;
                }
                if (dsCertificado.GetCell<string>("senha_certificado_nfce").IsNullOrEmpty())
                {
                    msg = "Senha do certificado digital não configurada.";
                    return false;
                }

                // The first lookup turns the file path and password into a certificate name. An
                // empty name stops here before the second lookup.
                string certificadoN = clsAssinaturaDigital.Certificado.BuscaNome(dsCertificado.GetCell<string>("caminho_certificado_nfce"), dsCertificado.GetCell<string>("senha_certificado_nfce"));
                if (certificadoN.IsNullOrEmpty())
                {
                    msg = "Certificado digital não configurado.";
                    return false;
                }
                // The second lookup turns the name into the X509Certificate2 that RecepcaoNFCe
                // uses for signing.
                cert = clsAssinaturaDigital.Certificado.BuscaNome(certificadoN);
                // Callers that keep msg on success, such as RecepcaoNFCe, start their progress
                // with this text.
                msg = "Certificado carregado.";
            }
            catch
            {
                msg = "Erro ao carregar certificado digital.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts the infNFeSupl block right after "&lt;/infNFe&gt;", inside NFe and before
        /// Signature. The signature was made over infNFe, so adding this sibling afterwards does
        /// not touch the signed element.
        /// </summary>
        private void PreencheQrCodeXMLEnvio(ref string innerXML, string qrCode, int ambiente, string uf)
        {
            // 9 is the length of "</infNFe>". For "...</infNFe><Signature..." inicio points at
            // "<Signature", where the block is inserted.
            int inicio = innerXML.IndexOf("</infNFe>") + 9;
            // CDATA keeps the "&" separators of the QR query string from having to be escaped as
            // XML entities.
            string StrhashQR = "<infNFeSupl><qrCode><![CDATA[" + qrCode + "]]></qrCode></infNFeSupl>";
            string var = innerXML.Substring(inicio, (innerXML.Length - inicio));                            
            string newinnerXML = innerXML.Substring(0, inicio) + StrhashQR + var;
            innerXML = newinnerXML;
        }

        /// <summary>
        /// Função que retorna a String para QrCode.
        /// </summary>
        /// <param name="pct"></param>
        /// <param name="cpfCnpj"></param>
        /// <param name="digestValue"></param>
        /// <param name="idcodSegContribuinte"></param>
        /// <param name="codSegContribuinte"></param>
        /// <returns></returns>
        public string RetornaStringQrCode(Classes.PacoteEnvio pct, string cpfCnpj, string digestValue, string idcodSegContribuinte, string codSegContribuinte)
        {

            // Emission time with its offset. It is sent hex-encoded as dhEmi, not as readable
            // text.
            string dataEmissaoHexa = pct.Nota.DataHoraEmissao.ToString("yyyy-MM-ddTHH:mm:sszzzz");  // Campo Obrigatório

            string StringQrCode = "";

            #region Preenchendo Variável StringQr COM OU SEM DESTINATÁRIO
            // A recipient document adds cDest with ".", "-" and "/" removed, so "123.456.789-09"
            // becomes "12345678909". Without one, the query has no cDest parameter.
            if (cpfCnpj.IsNotNullOrEmpty())
            {
                // The parameter order is fixed and cIdToken is left empty on purpose, so that the
                // padded token id can be appended right after it. dhEmi and digVal are hex-encoded
                // and lower-cased, for example "ab" becomes "6162".
                StringQrCode = "chNFe=" + pct.Nota.ChaveAcesso +
                                    "&nVersao=100" +
                                    "&tpAmb=" + pct.Nota.Ambiente +
                                    "&cDest=" + cpfCnpj.Replace(".", "").Replace("-", "").Replace("/", "") +
                                    "&dhEmi=" + ConvertStringToHexadecimal(dataEmissaoHexa).ToLower() +
                                    "&vNF=" + pct.Total.VlrTotal.ToDecimalFormat(2) +
                                    "&vICMS=" + pct.Total.VlrIcms.ToDecimalFormat(2) +
                                    "&digVal=" + ConvertStringToHexadecimal(digestValue).ToLower() +
                                    "&cIdToken=";
            }
            else
            {
                StringQrCode = "chNFe=" + pct.Nota.ChaveAcesso +
                                    "&nVersao=100" +
                                    "&tpAmb=" + pct.Nota.Ambiente +
                                    "&dhEmi=" + ConvertStringToHexadecimal(dataEmissaoHexa).ToLower() +
                                    "&vNF=" + pct.Total.VlrTotal.ToDecimalFormat(2) +
                                    "&vICMS=" + pct.Total.VlrIcms.ToDecimalFormat(2) +
                                    "&digVal=" + ConvertStringToHexadecimal(digestValue).ToLower() +
                                    "&cIdToken=";
            }
            #endregion

            // Turns decimal commas into dots, for example "10,50" into "10.50". Every comma in the
            // query is affected, not only those in the amounts.
            StringQrCode = StringQrCode.Replace(",", ".");

            //--------> Criando em Memória - Somente para assinar
            string uppercaseQrCodeString = "";

            //Preenchendo as variáveis.
            uppercaseQrCodeString = StringQrCode + idcodSegContribuinte.PadLeft(6, '0') + codSegContribuinte;
            // The hashed string is the query + token id padded to 6 digits + secret code. The
            // published string carries only the padded id, so id "1" gives "...&cIdToken=000001",
            // and the secret code never appears in the URL.
            StringQrCode = StringQrCode + idcodSegContribuinte.PadLeft(6, '0') ;

            //Criando o SHA1.
            string SHA1ofString = BitConverter.ToString(
                                            new SHA1Managed().ComputeHash(
                                                new UTF8Encoding().GetBytes(uppercaseQrCodeString))).Replace("-", "");

            // Prefixes the query with the state's QR URL and "?". When the lookup finds nothing,
            // the result starts with "?".
            StringQrCode = RetornaUrlConsultaQrCode(pct.Nota.Ambiente, pct.Emitente.UF) + "?" + StringQrCode;
            // SHA-1 of the UTF-8 bytes, as 40 upper-case hex characters with the dashes removed.
            StringQrCode = StringQrCode + "&cHashQRCode=" + SHA1ofString;

            return StringQrCode;
        }

        /// <summary>
        /// Converter String para Hexadecimal.
        /// </summary>
        /// <param name="texto"></param>
        /// <returns></returns>
        public string ConvertStringToHexadecimal(string texto)
        {
            // Encodes the text as UTF-8 and returns the bytes as upper-case hex with no
            // separators: "A1" becomes bytes 41 and 31, BitConverter gives "41-31" and the result
            // is "4131". Characters outside ASCII take two or more bytes each.
            string ret = "";

            byte[] encodedStringBytes = System.Text.Encoding.UTF8.GetBytes(texto);
            string hexRepresentation = BitConverter.ToString(encodedStringBytes);

            ret = hexRepresentation;
            // Removing the dashes that BitConverter puts between bytes leaves two hex digits per
            // byte.
            return ret.Replace("-", "");

        }

        /// <summary>
        /// Retornar URL Consulta QrCode.
        /// </summary>
        /// <param name="ambiente"></param>
        /// <param name="uf"></param>
        /// <returns></returns>
        public string RetornaUrlConsultaQrCode(int ambiente, string uf)
        {
            // Reads WebServicesConsultaNFCe.xml under caminhoArquivosNFCe on every call and
            // returns the QR URL of the first entry whose state (ignoring case) and environment
            // match. A missing or unreadable file, or no match, gives "".
            string ret = "";
            try
            {
                ArqWebServicesConsultaNFCe vNfce = XmlFileHelper.TryDeserialize<ArqWebServicesConsultaNFCe>(caminhoArquivosNFCe + @"\WebServicesConsultaNFCe.xml");

                foreach (Script item in vNfce.Scripts)
                {

                    // The environment is compared as an integer, so the same state has separate
                    // production and homologation entries.
                    if (item.Estado.ToUpper() == uf.ToUpper() && (item.Ambiente == ambiente))
                    {
                        ret = item.UrlQrCode;
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                string x_ex = ex.Message;
            }
            return ret;
        }

        /// <summary>
        /// Retornar URL Consulta NFCe.
        /// </summary>
        /// <param name="ambiente"></param>
        /// <param name="uf"></param>
        /// <returns></returns>
        public string RetornaUrlConsultaNFCe(int ambiente, string uf)
        {
            // Same lookup as RetornaUrlConsultaQrCode, but returns the entry's consultation URL,
            // which RecepcaoNFCe stores and the e-mail template shows.
            string ret = "";
            try
            {
                ArqWebServicesConsultaNFCe vNfce = XmlFileHelper.TryDeserialize<ArqWebServicesConsultaNFCe>(caminhoArquivosNFCe + @"\WebServicesConsultaNFCe.xml");

                foreach(Script item in vNfce.Scripts)
                {
                    
                    if (item.Estado.ToUpper() == uf.ToUpper() && (item.Ambiente == ambiente))
                    {
                        // The first matching entry wins, so duplicate state and environment rows
                        // later in the file are ignored.
                        ret = item.Url;
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                string x_ex = ex.Message;
            }
            return ret;
        }

        /// <summary>
        /// Reads WebServiceEstadosNFE_3.1.xml under caminhoArquivosNFCe and returns the first state
        /// entry that matches. The method has no try, so a read failure reaches the caller; inside
        /// Open it is caught there.
        /// </summary>
        public WebServiceEstado getWebServiceEstado(string uf, int ambiente)
        {
            WebServicesNFe wse = XmlFileHelper.TryDeserialize<WebServicesNFe>(caminhoArquivosNFCe + @"\WebServiceEstadosNFE_3.1.xml");
            WebServiceEstado wseResult = new WebServiceEstado();

            foreach (WebServiceEstado wseTemp in wse.Estados)
            {
                // State code compared in upper case, environment compared as an integer after
                // casting the enum.
                if (wseTemp.Sigla.ToUpper() == uf.ToUpper() && (int)wseTemp.Ambiente == ambiente)
                {
                    wseResult = wseTemp;
                    break;
                }
            }

            return wseResult;
        }

        /// <summary>
        /// Builds the older header type for the given service. The result is typed as object, so
        /// the caller must cast it to the same proxy's header class; a mismatch throws
        /// InvalidCastException. Version-3 headers are built inline by the callers, not here.
        /// </summary>
        private object geraCabecalho(string versaoDados, string codIBGE_UF, TipoWebService tipoCabecalho)
        {
            switch (tipoCabecalho)
            {
                case TipoWebService.cancelamento:
                {
                    wsCancelamento.nfeCabecMsg cancelamento = new wsCancelamento.nfeCabecMsg();
                    cancelamento.versaoDados = versaoDados;
                    cancelamento.cUF = codIBGE_UF;
                    return cancelamento;
                }
                case TipoWebService.inutilizacao:
                {
                    wsInutilizacao.nfeCabecMsg inutilizacao = new wsInutilizacao.nfeCabecMsg();
                    inutilizacao.versaoDados = versaoDados;
                    inutilizacao.cUF = codIBGE_UF;
                    return inutilizacao;
                }
                case TipoWebService.recepcao:
                {
                    wsRecepcao.nfeCabecMsg recepcao = new wsRecepcao.nfeCabecMsg();
                    recepcao.versaoDados = versaoDados;
                    recepcao.cUF = codIBGE_UF;
                    return recepcao;
                }
                case TipoWebService.retornoRecepcao:
                {
                    wsRetRecepcao.nfeCabecMsg retRecepcao = new wsRetRecepcao.nfeCabecMsg();
                    retRecepcao.versaoDados = versaoDados;
                    retRecepcao.cUF = codIBGE_UF;
                    return retRecepcao;
                }
                case TipoWebService.consulta:
                {
                    wsConsulta.nfeCabecMsg consulta = new wsConsulta.nfeCabecMsg();
                    consulta.versaoDados = versaoDados;
                    consulta.cUF = codIBGE_UF;
                    return consulta;
                }
                case TipoWebService.consultaCadastro:
                {
                    wsConsultaCadastro.nfeCabecMsg consultaCadastro = new wsConsultaCadastro.nfeCabecMsg();
                    consultaCadastro.versaoDados = versaoDados;
                    consultaCadastro.cUF = codIBGE_UF;
                    return consultaCadastro;
                }
                case TipoWebService.recepcaoEvento:
                    {
                        wsRecepcaoEvento.nfeCabecMsg recepcaoEvento = new wsRecepcaoEvento.nfeCabecMsg();
                        recepcaoEvento.versaoDados = versaoDados;
                        recepcaoEvento.cUF = codIBGE_UF;
                        return recepcaoEvento;
                    }
                // status, and any value without its own case, gets the status-service header.
                default:
                {
                    wsStatusServico.nfeCabecMsg statusServico = new wsStatusServico.nfeCabecMsg();
                    statusServico.versaoDados = versaoDados;
                    statusServico.cUF = codIBGE_UF;
                    return statusServico;
                }
            }
        }

        /// <summary>
        /// Builds a ConfigXml for the company row matched by autenticacao. The environment comes
        /// from CDEMPRESAS, the folder paths from appSettings keys and the certificate name from
        /// CAMINHO_CERTIFICADO. AppSettingsReader.GetValue throws InvalidOperationException when a
        /// key is missing.
        /// </summary>
        public ConfigXml getConfigXml(string autenticacao, DbNFekcms dbDraberix)
        {
                ConfigXml cfg = new ConfigXml();
                DataSet dsTemp;
                dsTemp = dbDraberix.db.GetDataSet("SELECT AMBIENTE FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
                
                    string ambiente = dsTemp.Tables[0].Rows.Count > 0 ? dsTemp.GetCell<string>() : "";

                    System.Configuration.AppSettingsReader read = new System.Configuration.AppSettingsReader();

                    // Only "P" (any case) selects production. Another value, or no row, selects
                    // homologation.
                    cfg.Ambiente = ambiente.ToUpper() == "P" ? Classes.Enumerados.TipoAmbiente.producao : Classes.Enumerados.TipoAmbiente.homologacao;
                    // Each folder comes from its own appSettings key. Unlike getConfigXmlNFCe,
                    // nothing here depends on caminhoArquivosNFCe.
                    cfg.DirectoryTemplates = read.GetValue("pathTemplates", typeof(string)).ToString();
                    cfg.DirectoryXsd = read.GetValue("pathXSD", typeof(string)).ToString();
                    cfg.PathCfgArquivosNFE = read.GetValue("pathConfigArquivosNFe", typeof(string)).ToString();
                    cfg.PathConfigWS = read.GetValue("pathConfigWS", typeof(string)).ToString();

                    cfg.ArquivosNFe = read.GetValue("arquivosNFe", typeof(string)).ToString();
                    cfg.PathReports = read.GetValue("pathReports", typeof(string)).ToString();

                    dsTemp = dbDraberix.db.GetDataSet("SELECT CAMINHO_CERTIFICADO FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
                    // With no matching row the certificate name is left empty.
                    cfg.NomeCertificado = dsTemp.Tables[0].Rows.Count > 0 ? dsTemp.GetCell<string>() : "";
              
            return cfg;
        }

        /// <summary>
        /// Builds an NFC-e configuration from the environment text and the server folder alone.
        /// Everything is derived by appending fixed subpaths to the folder; no file is read.
        /// </summary>
        public ConfigXml getConfigXmlNFCe(string ambiente, string caminhoNFCeServidor)
        {

            ConfigXml cfg = new ConfigXml();            

            // Only "1" selects production. ToUpper has no effect on a digit.
            cfg.Ambiente = ambiente.ToUpper() == "1" ? Classes.Enumerados.TipoAmbiente.producao : Classes.Enumerados.TipoAmbiente.homologacao;
            // Paths are joined with fixed backslashes, so folder "X" gives "X\Template\v3.1\" and
            // "X\XSD\v3.1\", and the folder must not end with a backslash.
            cfg.DirectoryTemplates = caminhoNFCeServidor + @"\Template\v3.1\";
            cfg.DirectoryXsd = caminhoNFCeServidor + @"\XSD\v3.1\";
            cfg.PathCfgArquivosNFE = caminhoNFCeServidor + @"\ArquivosNFE_3.1.xml";
            cfg.PathConfigWS = caminhoNFCeServidor + @"\WebServiceEstadosNFE_3.1.xml";            

            cfg.ArquivosNFe = "";
            cfg.PathReports = "";

            return cfg;
        }

        /// <summary>
        /// Monta a tag enviNfe para postar para SEFAZ
        /// </summary>
        /// <param name="config"></param>
        /// <param name="idLote"></param>
        /// <param name="conteudoNFe"></param>
        private string geraTagEnviNfe(ConfigXml config, int idLote, string conteudoNFe)
        {
            // The layout class is used only to get the version text for the enviNFe element.
            NFe40.LayoutsXml.XmlEnviNFe EnviNFe = new NFe40.LayoutsXml.XmlEnviNFe(config);

            string versao = EnviNFe.getVersao();
            // Builds the envelope by string concatenation: lot id, indSinc 1, then the signed NFe
            // with its QR block. RecepcaoNFCe then reads infProt straight from this call's reply.
            string retorno = "<enviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + versao + "\"><idLote>" + idLote.ToString() + "</idLote><indSinc>1</indSinc>" + conteudoNFe + "</enviNFe>";

            return retorno;
        }

        /// <summary>
        /// Removes 13 punctuation and space characters, so "12.345.678/0001-90" becomes
        /// "12345678000190" and "(11) 1234-5678" becomes "1112345678". null and "" both return
        /// null, which callers must be ready to receive.
        /// </summary>
        private string removeCaracteres(string variavel)
        {
            if (variavel != null && variavel != "")
            {
                variavel = variavel.Replace(".", "");
                variavel = variavel.Replace(",", "");
                variavel = variavel.Replace("-", "");
                variavel = variavel.Replace("/", "");
                variavel = variavel.Replace("\\", "");
                variavel = variavel.Replace("+", "");
                variavel = variavel.Replace(" ", "");
                variavel = variavel.Replace(";", "");
                variavel = variavel.Replace(":", "");
                variavel = variavel.Replace("?", "");
                variavel = variavel.Replace("(", "");
                variavel = variavel.Replace(")", "");
                variavel = variavel.Replace("*", "");
                return variavel;
            }
            else
                return null;
        }

        /// <summary>
        /// Copies listaNos into gravador one element at a time, recursing into children, while
        /// moving some elements. IE, IEST, CRT, IM, CNAE, nItemPed, nFCI and any xPed whose parent
        /// is not compra are held in nosDestino and written as plain text elements right after the
        /// next enderEmit, retirada, entrega, det, enderDest or DI sibling closes at the same
        /// level. Elements still held when the level ends are not written. infAdProd is removed and
        /// written again after the next imposto.
        /// </summary>
        private void funcaoRecursiva(XmlNodeList listaNos)
        {
            try
            {
                // Held elements are kept per level, because each recursive call has its own list.
                List<XmlNode> nosDestino = new List<XmlNode>();
                // Set when an address or item element closes at this level. The held elements are
                // then flushed after it.
                bool isTagEndereco = false;
                int i = 0;
                int len = listaNos.Count;
                while (i < len)
                {
                    var node = listaNos[i];

                    // These three elements are moved only when, the first time any of them is
                    // seen, an enderDest appears at or after that position among its siblings.
                    // Otherwise they stay where they are.
                    if (node.Name == "indIEDest" || node.Name == "ISUF" || node.Name == "email")
                    {
                        // The scan runs once per instance. Its answer, 1 or 2, applies to every
                        // later indIEDest, ISUF or email.
                        if (temEnderecoEmit == 0)
                        {
                            temEnderecoEmit = 2;
                            for (int ii = i; ii < len; ii++)
                            {
                                if (listaNos[ii].Name == "enderDest")
                                {
                                    temEnderecoEmit = 1;
                                }
                            }
                        }

                        // 1 means an enderDest follows, so the element is held and written after
                        // enderDest closes instead of in place.
                        if (temEnderecoEmit == 1)
                        {
                            nosDestino.Add(listaNos[i]);
                            i++;
                            continue;
                        }
                    }
                    else if (node.Name == "IE" || node.Name == "IEST" || node.Name == "CRT" || node.Name == "IM" || node.Name == "CNAE" || (node.Name == "xPed" && node.ParentNode.Name != "compra") || node.Name == "nItemPed" || node.Name == "nFCI")
                    {
                        // Held here for this level's next address or item element, as listed in
                        // the method comment.
                        nosDestino.Add(listaNos[i]);
                        i++;
                        continue;
                    }
                    else if (node.Name == "infAdProd")
                    {
                        // Only the text of the first child is kept. The element itself is not
                        // written here.
                        tagInfAdicProd = listaNos[i].FirstChild.Value;
                        i++;
                        continue;
                    }

                    // Names starting with "#" (text, whitespace, comments) are not copied as
                    // nodes. An element's text is written once, below, from its LastChild.
                    if (!node.Name.StartsWith("#"))
                    {
                        // NFe and Signature get their namespaces explicitly. Other elements are
                        // written without one, so they sit in the default namespace declared on
                        // NFe.
                        if (node.Name == "NFe")
                        {
                            gravador.WriteStartElement("NFe", "http://www.portalfiscal.inf.br/nfe");
                        }
                        else if (node.Name == "Signature")
                        {
                            gravador.WriteStartElement("Signature", "http://www.w3.org/2000/09/xmldsig#");
                        }
                        else
                        {
                            // Uses the original element name, so only NFe and Signature change
                            // namespace handling.
                            gravador.WriteStartElement(listaNos[i].Name);
                        }

                        // Attributes must be written straight after WriteStartElement and before
                        // any child or text.
                        if (listaNos[i].Attributes.Count > 0)
                        {
                            funcaoAtributos(listaNos[i].Attributes);
                        }

                        // Children go first. Text is added afterwards from LastChild, which for a
                        // leaf element is its only text node.
                        if (listaNos[i].HasChildNodes)
                        {
                            funcaoRecursiva(listaNos[i].ChildNodes);
                        }

                        // These elements mark where held elements are written, once they have
                        // closed.
                        if (listaNos[i].Name == "enderEmit" || listaNos[i].Name == "retirada" || listaNos[i].Name == "entrega" || listaNos[i].Name == "det" || listaNos[i].Name == "enderDest" || listaNos[i].Name == "DI")
                        {
                            isTagEndereco = true;
                        }

                        // Writes the text of leaf elements. An element whose last child is itself
                        // an element has a null Value there, so nothing is added.
                        if (listaNos[i].LastChild != null && listaNos[i].LastChild.Value != null)
                        {
                            gravador.WriteValue(listaNos[i].LastChild.Value);
                        }

                        // Closes the element before any held elements are written, so those become
                        // its siblings.
                        gravador.WriteEndElement();

                        // Held elements are written only after an address or item element. In the
                        // other branch infAdProd is written after imposto.
                        if (isTagEndereco)
                        {
                            if (nosDestino.Count > 0)
                            {
                                for (int inode = 0; inode < nosDestino.Count; inode++)
                                {
                                    // Each held element is written as plain text with no
                                    // attributes, using its last child's value or "" when it has
                                    // none.
                                    gravador.WriteElementString(nosDestino[inode].Name, nosDestino[inode].LastChild == null ? "" : nosDestino[inode].LastChild.Value);
                                    isTagEndereco = false;
                                }
                                // Clearing the list keeps the same held elements from being
                                // written again after a later address element.
                                nosDestino.Clear();
                            }
                        }
                        else
                        {
                            // Puts the saved infAdProd text right after the closed imposto element
                            // and clears it so it is written once.
                            if (node.Name == "imposto")
                                if (!string.IsNullOrEmpty(tagInfAdicProd))
                                {
                                    gravador.WriteStartElement("infAdProd");
                                    gravador.WriteString(tagInfAdicProd);
                                    gravador.WriteEndElement();

                                    tagInfAdicProd = null;
                                }
                        }
                    }
                    i++;
                }
            }
            catch (Exception ex)
            {
                string erro = "Função funcaoRecursiva - Exceção: " + ex.Message;
            }
        }

        /// <summary>
        /// Copies each attribute as a name and value onto the element currently open in gravador.
        /// It must run before that element gets content.
        /// </summary>
        private void funcaoAtributos(XmlAttributeCollection atributos)
        {
            try
            {
                int count = atributos.Count;
                for (int i = 0; i < count; i++)
                {
                    gravador.WriteAttributeString(atributos[i].Name, atributos[i].Value);
                }
            }
            catch { }
        }

        #region Envio de NFCe por Email

        /// <summary>
        /// Envia E-mail do cliente da NFCe
        /// </summary>
        /// <param name="autenticacao"></param>
        /// <param name="retornoInformacoes"></param>
        /// <param name="pacote"></param>
        /// <param name="nomeXML"></param>
        /// <param name="erro"></param>
        /// <returns></returns>
        public bool EnviaEmailNFCe(string autenticacao, Classes.RetornoInformacoes retornoInformacoes, Classes.PacoteEnvio pacote, string nomeXML, out string erro)
        {
            // Sends the NFC-e to the customer: the sender is the company's SMTP_USER and the
            // recipient comes from the package. The body is the HTML template from PARAM with
            // placeholders {0}–{8} filled in, and the zipped XML is attached when its file exists.
            // A missing sender or recipient returns false with a message before anything is read
            // from disk.
            try
            {
                //objetos que conectam com os bancos de dados
                DbNFekcms DbDraberix = new DbNFekcms(GlobalNfe.getDbDraberix());

                // The ArquivosNFe folder comes from appSettings through getConfigXml, not from the
                // NFC-e folder used for sending.
                ConfigXml cfg = getConfigXml(autenticacao, DbDraberix);

                string emailDestinatario = "";
                string cnpjEmitente = removeCaracteres(pacote.Emitente.Cnpj);
                List<string> arquiEnviar = new List<string>();

                //pegando o caminho dos arquivos XML
                if (cfg.ArquivosNFe != "" && cfg.ArquivosNFe[cfg.ArquivosNFe.Length - 1] != '\\')
                    cfg.ArquivosNFe += "\\";

                //atribui o assunto do email
                string assunto = "Nota Fiscal Eletrônica";

                //pegando o email do emitente na tabela CDEMPRESAS
                string eEmitente = CapturaEmailEmitente(autenticacao, DbDraberix);
                // Sender first: without it the method stops before checking the recipient.
                if (string.IsNullOrEmpty(eEmitente))
                {
                    erro = "Email do remetente não está configurado.";

                    return false;
                }

                //pegando o email do destinatario do pacote
                emailDestinatario = pacote.Destinatario.Email;
                // The recipient's address comes from the package, not from the database.
                if (string.IsNullOrEmpty(emailDestinatario))
                {
                    erro = "Email do destinatário não está preenchido no cadastro.";
                    return false;
                }
                //pegando o caminho dos arquivos a serem enviados em anexo

                string nomeXmlEnvio = nomeXML;

                // Path layout is folder + emitter CNPJ without punctuation + "\ENVIO\" + file
                // name. The earlier check adds a trailing backslash to the folder when it lacks
                // one.
                string xml = cfg.ArquivosNFe + cnpjEmitente + @"\ENVIO\" + nomeXmlEnvio;
                if (File.Exists(xml))
                {
                    //compactando o XML da NFe
                    string XMLcompactado = cfg.ArquivosNFe + cnpjEmitente + @"\TEMP\" + nomeXmlEnvio + ".zip"; 
                    // The zip goes to the CNPJ's TEMP folder and is attached only if it exists
                    // afterwards. A missing XML sends the mail without an attachment.
                    FileHelper.Compress(xml, XMLcompactado);
                    
                    if (File.Exists(XMLcompactado))
                        arquiEnviar.Add(XMLcompactado);
                }

                //pega o número da nota
                string nrNota =  pacote.Nota.NumDocumento.ToString();

                //objeto para ler o caminho da pasta dos relatórios
                WebConfigDb _db = new WebConfigDb();

                #region Instancia classe para gerar Emails
                //pegando o modelo HTML do email
                DataSet ds = DbDraberix.db.GetDataSet("SELECT ARQUIVO_HTML FROM PARAM");
                // The template path comes from the first row of PARAM. With no row the path is
                // empty and the body template is "".
                string pathArquHtml = ds.Tables[0].Rows.Count > 0 ? ds.GetCell<string>() : "";
                // Template lines are joined without line breaks.
                string corpoEmail = CapturaModeloEmail(pathArquHtml);


                //montando o texto do email
                string cnpjCpfDestinatario;
                // The CNPJ wins over the CPF here, while RecepcaoNFCe prefers the CPF for the QR
                // code.
                if (pacote.Destinatario.Cnpj.IsNotNullOrEmpty())
                {
                    cnpjCpfDestinatario = pacote.Destinatario.Cnpj;
                }
                else
                {
                    cnpjCpfDestinatario = pacote.Destinatario.Cpf;
                }

                string msgEmail = "";
                // Placeholders: {0} number, {1} protocol, {2} emitter name, {3} emitter CNPJ, {4}
                // customer name, {5} CNPJ/CPF, {6} access key, {7} consultation URL, {8} current
                // year. Literal braces in the HTML (for example in CSS) must be doubled, or
                // string.Format throws FormatException and the catch returns "Erro: ...".
                msgEmail = string.Format(corpoEmail,
                                        pacote.Nota.NumDocumento,
                                        retornoInformacoes.ProtocoloAut,
                                        pacote.Emitente.RazaoSocial,
                                        pacote.Emitente.Cnpj,
                                        
                                        pacote.Destinatario.NomeCliente,
                                        cnpjCpfDestinatario,
                                        
                                        retornoInformacoes.ChaveAcesso,
                                        RetornaUrlConsultaNFCe(pacote.Nota.Ambiente, pacote.Emitente.UF),
                                        DateTime.Now.Year);

                //montando os dados do emitente para enviar o e-mail
                MailCredential mc = configuraCredencialEmail(autenticacao);
                MailHelper helpMail = new MailHelper(mc);

                // The send result and its error text come straight from MailHelper.
                var flag = helpMail.SendMessage(eEmitente, emailDestinatario, assunto, msgEmail, arquiEnviar, out erro);

                return flag;
                #endregion

            }
            catch (Exception ex)
            {
                erro = "Erro: " + ex.Message;

                return false;
            }
        }

        /// <summary>
        /// Mensagem de Cancelamento para o cliente
        /// </summary>
        /// <param name="autenticacao"></param>
        /// <param name="erro"></param>
        /// <param name="eventoCancelamento"></param>
        /// <returns></returns>
        public bool EnviaEmailCancelamentoNFCe(string autenticacao, out string erro, EventoCancelamento eventoCancelamento)
        {
            erro = "";
            try {
                //objetos que conectam com os bancos de dados
                DbNFekcms DbDraberix = new DbNFekcms(GlobalNfe.getDbDraberix());

                ConfigXml cfg = getConfigXml(autenticacao, DbDraberix);

                string emailDestinatario = "";
                DataSet _ds = DbDraberix.db.GetDataSet(" SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
                string cnpjEmitente = removeCaracteres(_ds.Tables[0].Rows.Count > 0 ? _ds.GetCell<string>() : "");
                List<string> arquiEnviar = new List<string>();

                //pegando o caminho dos arquivos XML
                if (cfg.ArquivosNFe != "" && cfg.ArquivosNFe[cfg.ArquivosNFe.Length - 1] != '\\')
                    cfg.ArquivosNFe += "\\";

                //atribui o assunto do email
                string assunto = "Cancelamento de Nota Fiscal Eletrônica";

                //pegando o email do emitente na tabela CDEMPRESAS
                string eEmitente = CapturaEmailEmitente(autenticacao, DbDraberix);
                if (string.IsNullOrEmpty(eEmitente))
                {
                    erro = "Email do remetente não está configurado.";
                    return false;
                }

                if (string.IsNullOrEmpty(emailDestinatario))
                {
                    erro = "Email do destinatário não está preenchido no cadastro.";
                    return false;
                }

                #region Instancia classe para gerar Emails
                //pegando o modelo HTML do email
                DataSet _ds2 = DbDraberix.db.GetDataSet("SELECT ARQUIVO_HTML_CANC FROM PARAM");
                string pathArquHtml = _ds2.Tables[0].Rows.Count > 0 ? _ds2.GetCell<string>() : "";
                string corpoEmail = CapturaModeloEmail(pathArquHtml);

                //configurando o email
                MailCredential mc = configuraCredencialEmail(autenticacao);
                MailHelper helpMail = new MailHelper(mc);

                var flag = true;
                #endregion
                return flag;
            }
            catch (Exception eMain)
            {
                erro = "Erro: " + eMain.Message;
                return false;
            }
        }


        /// <summary>
        /// Pegando do Banco de Dados o Email do Cliente para info da NFCe
        /// </summary>
        /// <param name="autenticacao"></param>
        /// <param name="idNota"></param>
        /// <param name="DbNfe"></param>
        /// <returns></returns>
        private string CapturaEmailDestinatario(string autenticacao, string idNota, DbNFe DbNfe)
        {
            // Single quotes are doubled to keep the SQL literal intact, and a null idNota becomes
            // "". The first row's email is returned, or "" when there is none.
            string qry = "select email from DESTINATARIO where IDNOTA = '" + (idNota ?? "").Replace("'", "''") + "'";
            DataSet _ds = DbNfe.db.GetDataSet(qry);
            string emailDestinatario = _ds.Tables[0].Rows.Count > 0 ? _ds.GetCell<string>() : "";
            if (string.IsNullOrEmpty(emailDestinatario))
            {
                // An empty address is logged together with the query text, to show which note was
                // looked up.
                GlobalNfe.GravaLogDb(DbNfe.db, "Email do destinatário vazio. SQL = " + qry);
            }
            return emailDestinatario;
        }

        /// <summary>
        /// Pegando do Banco de Dados o Email da Empresa para informações do NFCe
        /// </summary>
        /// <param name="autenticacao"></param>
        /// <param name="DbDraberix"></param>
        /// <returns></returns>
        private string CapturaEmailEmitente(string autenticacao, DbNFekcms DbDraberix)
        {
            // The company's SMTP_USER column is used as the sender address. With no row the result
            // is "", which callers treat as not configured.
            DataSet _ds = DbDraberix.db.GetDataSet(" SELECT SMTP_USER FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
            string eEmitente = _ds.Tables[0].Rows.Count > 0 ? _ds.GetCell<string>() : "";
            return eEmitente;
        }

        private MailCredential configuraCredencialEmail(string autenticacao)
        {
            return default(MailCredential);
        }

        /// <summary>
        /// Pegando o Corpo HTML do Modelo de Email da Tabela PARAM
        /// </summary>
        /// <param name="PathArquivoHTML"></param>
        /// <returns></returns>
        private string CapturaModeloEmail(string PathArquivoHTML)
        {
            // Reads the template line by line and joins the lines with nothing between them, so
            // "a\nb" becomes "ab". A path that does not exist gives "".
            string corpoEmail = "";
            if (File.Exists(PathArquivoHTML))
            {
                using (StreamReader sr = new StreamReader(PathArquivoHTML))
                {
                    while (!sr.EndOfStream)
                    {
                        // ReadLine strips the line terminators, which is why the joined body has
                        // no line breaks.
                        corpoEmail += sr.ReadLine();
                    }
                }
            }

            return corpoEmail;
        }

        /// <summary>
        /// Preenchendo o Modelo da Mensagem do Email
        /// </summary>
        /// <param name="mensagem"></param>
        /// <param name="autenticacao"></param>
        /// <param name="idnota"></param>
        /// <param name="DbDraberix"></param>
        /// <param name="DbNFe"></param>
        /// <returns></returns>
        private string CapturaMensagemEmailNFe(string mensagem, string autenticacao, string idnota, DbNFekcms DbDraberix, DbNFe DbNFe)
        {
            // Fills the NF-e template from the company row and the note and recipient rows (joined
            // on IDNOTA), with quotes in both keys doubled. Placeholder order matches
            // EnviaEmailNFCe, with a fixed portal link as {7}.
            DataSet _dsEmp = DbDraberix.db.GetDataSet(" SELECT RAZAOSOCIAL, CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = '" + (autenticacao ?? "").Replace("'", "''") + "'");
            DataSet _dsNf = DbNFe.db.GetDataSet(" SELECT N.NRNOTA, N.NRPROTOCOL, N.CHAVEACESSO, D.RAZAOSOCIAL, D.CNPJ, D.CPF FROM NOTA N " +
                " INNER JOIN DESTINATARIO D ON N.IDNOTA = D.IDNOTA WHERE N.IDNOTA = '" + idnota.ToString().Replace("'", "''") + "'");

            // Both queries must return a row. Otherwise the template comes back unchanged,
            // placeholders included.
            if (_dsEmp.Tables[0].Rows.Count > 0 && _dsNf.Tables[0].Rows.Count > 0)
            {
                string numNota = _dsNf.GetCell<string>("NRNOTA");
                string numProtocolo = _dsNf.GetCell<string>("NRPROTOCOL");
                string chaveAcesso = _dsNf.GetCell<string>("CHAVEACESSO");

                string nomeEmitente = _dsEmp.GetCell<string>("RAZAOSOCIAL");
                string cnpjEmitente = _dsEmp.GetCell<string>("CNPJ");

                string nomeDestinatario = _dsNf.GetCell<string>("RAZAOSOCIAL");
                string cnpjDestinatario = _dsNf.GetCell<string>("CNPJ");
                string cpfDestinatario = _dsNf.GetCell<string>("CPF");
                string cnpjCpfDest = "";
                if (!string.IsNullOrEmpty(cnpjDestinatario))
                {
                    cnpjCpfDest = cnpjDestinatario;
                }
                else
                {
                    cnpjCpfDest = cpfDestinatario;
                }
                // {5} holds the recipient CNPJ when present, otherwise the CPF.
                mensagem = string.Format(mensagem, numNota, numProtocolo, nomeEmitente, cnpjEmitente, nomeDestinatario, cnpjCpfDest, chaveAcesso, "http://www.nfe.fazenda.gov.br/portal", DateTime.Now.Year);
            }
            return mensagem;
        }

        /// <summary>
        /// Preenchendo o Modelo da Mensagem de Cancelamento do Email
        /// </summary>
        /// <param name="mensagem"></param>
        /// <param name="autenticacao"></param>
        /// <param name="idnota"></param>
        /// <param name="evento"></param>
        /// <param name="DbDraberix"></param>
        /// <param name="DbNFe"></param>
        /// <returns></returns>
        private string CapturaMensagemEmailCancNFe(string mensagem, string autenticacao, string idnota, EventoCancelamento evento, DbNFekcms DbDraberix, DbNFe DbNFe)
        {
            //conectando nos bancos de dados
            DataSet _dsEmp = DbDraberix.db.GetDataSet(" SELECT RAZAOSOCIAL, CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = '" + (autenticacao ?? "").Replace("'", "''") + "'");
            // Fills the cancellation template: {0} number and series, {1} note protocol, {2}/{3}
            // emitter name and CNPJ, {4} recipient name, {5} prefixed document, {6} cancellation
            // protocol, {7} registration time, {8} status, {9} justification, {10} access key.
            // Without both rows the template is returned unchanged.
            DataSet _dsNf = DbNFe.db.GetDataSet(" SELECT N.NRNOTA, N.NRSERIE, N.NRPROTOCOL, N.CHAVEACESSO, D.RAZAOSOCIAL, D.CNPJ, D.CPF FROM NOTA N " +
                " INNER JOIN DESTINATARIO D ON N.IDNOTA = D.IDNOTA WHERE N.IDNOTA = '" + idnota.ToString().Replace("'", "''") + "'");

            if (_dsEmp.Tables[0].Rows.Count > 0 && _dsNf.Tables[0].Rows.Count > 0)
            {
                // Number and series are joined as text, for example "42 Série 1".
                string numNota = _dsNf.GetCell<string>("NRNOTA") + " Série " + _dsNf.GetCell<string>("NRSERIE");
                string numProtocolo = _dsNf.GetCell<string>("NRPROTOCOL");
                string protCancelamento = evento.Protocolo;
                // The registration time comes from the event, formatted with a two-digit year.
                string dataCancelamento = evento.DhRegEvento.ToString("dd/MM/yy HH:mm:ss");
                string justificativa = evento.Justificativa;
                string status = evento.Status;

                string nomeEmitente = _dsEmp.GetCell<string>("RAZAOSOCIAL");
                string cnpjEmitente = _dsEmp.GetCell<string>("CNPJ");

                string nomeDestinatario = _dsNf.GetCell<string>("RAZAOSOCIAL");
                string cnpjDestinatario = _dsNf.GetCell<string>("CNPJ");
                string cpfDestinatario = _dsNf.GetCell<string>("CPF");
                string chaveAcesso = _dsNf.GetCell<string>("CHAVEACESSO");
                string anoAtual = DbNFe.db.GetDateTimeServer().ToString("yyyy");

                string cnpjCpfDest = "";
                // Unlike the NF-e template, the document here carries a "CNPJ: " or "CPF: " label.
                if (!string.IsNullOrEmpty(cnpjDestinatario))
                {
                    cnpjCpfDest = "CNPJ: " + cnpjDestinatario;
                }
                else
                {
                    cnpjCpfDest = "CPF: " + cpfDestinatario;
                }
                // anoAtual is read from the server but is not among the placeholders passed to
                // this template.
                mensagem = string.Format(mensagem, numNota, numProtocolo, nomeEmitente, cnpjEmitente, nomeDestinatario, cnpjCpfDest,
                                                protCancelamento, dataCancelamento, status, justificativa, chaveAcesso);
            }

            return mensagem;
        }

        #endregion

        /// <summary>
        /// Criar PDF da DANFE da NFe
        /// </summary>
        /// <param name="pastaArquivos"></param>
        /// <param name="pastaReports"></param>
        /// <param name="nomeArquivoPDF"></param>
        /// <param name="nrNota"></param>
        /// <param name="paramDB"></param>
        /// <param name="erro"></param>
        /// <param name="dbNfe"></param>
        /// <returns></returns>
        private string CriaPDFNFe(string pastaArquivos, string pastaReports, string nomeArquivoPDF, string nrNota, string paramDB, out string erro, DbNFe dbNfe)
        {
            // Clears old files from the TEMP folder, then asks the report library to write the
            // DANFE PDF there and returns its path. The path is returned even when the generator
            // reports an error in erro, so callers must check erro. An exception returns null.
            try
            {
                //pegando o caminho da pasta e apagando os arquivos anteriores a 2 dias
                string pasta = pastaArquivos + @"\TEMP\";
                // With 2, deleteArquivos removes files at least 3 whole days old, because it
                // compares TimeSpan.Days with ">".
                deleteArquivos(pasta, 2, dbNfe);

                //pegando o nome e caminho do salvamento do PDF
                string pdfPath = pasta + nomeArquivoPDF;

                //Gerando o Pdf da Danfe
                string path = pastaReports + @"Danfe_Retrato.dll";
                // pastaReports is joined without a separator, so it must end with a backslash. The
                // note number is passed as the report's "@nrNota" parameter.
                Draberix.Report.Reports.gerarPDFDanfe(path, "@nrNota", nrNota, paramDB, pdfPath, out erro);
                
                return pdfPath;
            }
            catch (Exception e)
            {
                erro = "Erro: " + e.Message;
                return null;
            }
        }

        /// <summary>
        /// Builds the NF-e structure for one note. All internal ids are 1, because each lot holds a
        /// single note. The preenche* helpers fill identification, emitter, recipient, items,
        /// payments, totals and additional info; transport is fixed to no freight.
        /// </summary>
        private Classes.Estrutura.DadosEnviaNFe preencheEstrutura(Classes.PacoteEnvio pct, int idnota, ConfigXml cfg)
        {

            // Each structure id starts at 1 and they link the parts to each other. Item and
            // payment ids are numbered from 1 inside their own helpers.
            int EnviNfeId = 1;
            int NfeId = 1;
            int infNFeId = 1;
            int DestId = 1;
            int fatId = 1;
            int totalId = 1;
            int transpId = 1;
            int emitId = 1;
            int infAdicId = 1;

            Classes.Estrutura.DadosEnviaNFe retorno;

            retorno = new Classes.Estrutura.DadosEnviaNFe();
            retorno.nfe = new Classes.Estrutura.DadosDetalhesNF();
            retorno.nfe.infNfe = new Classes.Estrutura.DadosInformacoesNFe();
            retorno.nfe.infNfe.dest = new Classes.Estrutura.DadosDestinatarioNota();
            retorno.nfe.infNfe.autorizadosXml = new List<Classes.Estrutura.DadosAutorizadosXML>();
            retorno.nfe.infNfe.emit = new Classes.Estrutura.DadosEmitenteNota();
            retorno.nfe.infNfe.ide = new Classes.Estrutura.DadosIdentificacaoNota();
            retorno.nfe.infNfe.infAdic = new Classes.Estrutura.DadosInformacoesAdicionais();
            retorno.nfe.infNfe.cobr = new Classes.Estrutura.DadosCobranca();
            retorno.nfe.infNfe.compra = new Classes.Estrutura.DadosCompra();

            Impostos.Id IdImp = new Impostos.Id();
                                   

            //PREENCHENDO STRUCT
            retorno.enviNfeId = EnviNfeId;
            
            try
            {
                // The lot id is the note number. geraTagEnviNfe writes it into idLote later.
                retorno.idLote = pct.Nota.NumDocumento;
            }
            catch { };
            retorno.versao = cfg.VersaoDados;
            string sigla = pct.Emitente.CodIbge.GetLeft(2);

            #region NotaFiscalEletronica - pct
            retorno.nfe.enviNfeId = EnviNfeId; 
            retorno.nfe.nfeId = NfeId;
            retorno.nfe.obsNota = "";
            // The "NFe" prefix is required on the id. RecepcaoNFCe removes these three characters
            // to get the key back, and preencheIde takes the check digit from the last character
            // of this string.
            retorno.nfe.infNfe.id = "NFe" + pct.Nota.ChaveAcesso;
            retorno.nfe.infNfe.infNFeId = infNFeId;
            retorno.nfe.infNfe.nfeId = NfeId;
            retorno.nfe.infNfe.versao = cfg.VersaoDados;
            retorno.nfe.infNfe.infAdic.infAdicId = infAdicId;
            retorno.nfe.infNfe.infAdic.infNFeId = infNFeId;

            // Recipient first. cfg.Ambiente decides whether the real customer name or the
            // homologation text is used.
            preencheDest(ref retorno.nfe.infNfe.dest, DestId, infNFeId, pct, cfg.Ambiente);
            preencheAutorizadosXML(ref retorno.nfe.infNfe.autorizadosXml, pct);
            preencheDet(ref retorno, pct, ref IdImp);
            preencheEmitNFCe(pct, ref retorno.nfe.infNfe.emit, emitId, infNFeId);
            preencheIde(ref retorno.nfe.infNfe.ide, infNFeId, fatId, pct, retorno.nfe.infNfe.id, idnota);
            preencheInfAdic(ref retorno.nfe.infNfe.infAdic, infNFeId, fatId, pct);
            
            //Preenche Dados de Formas de Pagamento
            preencheFormaPGTO(ref retorno, pct, idnota);

            // total is passed by ref and replaced by a new object inside the helper.
            preencheTotalNFCe(ref retorno.nfe.infNfe.total, infNFeId, totalId, pct);
                        
            retorno.nfe.infNfe.transp = new Classes.Estrutura.DadosTransp();
            retorno.nfe.infNfe.transp.transpId = transpId;
            retorno.nfe.infNfe.transp.infNFeId = infNFeId;
            // Transport is always set to no freight for NFC-e.
            retorno.nfe.infNfe.transp.modalidadeFrete = Classes.Enumerados.ModalidadeFrete.semFrete;
                
            #endregion

            return retorno;
        }

        /// <summary>
        /// Fills the recipient when it has a CPF or CNPJ. UF "EX" marks a foreign recipient: both
        /// documents are cleared and the foreign id is used instead. The address is filled only
        /// when the UF is filled. Model 55 gets IE, indIEDest and SUFRAMA, while other models get
        /// indIEDest 9, and model 65 also gets the e-mail.
        /// </summary>
        private void preencheDest(ref Classes.Estrutura.DadosDestinatarioNota dest, int destId, int infnfeId, Classes.PacoteEnvio env, Classes.Enumerados.TipoAmbiente ambiente)
        {
            dest.infNfeId = infnfeId;
            dest.destId = destId;
                // A non-null value counts even when it is blank. The document fields below then
                // become null, but the recipient block is kept.
                if (env.Destinatario.Cnpj != null || env.Destinatario.Cpf != null)
                {
                    // Only production uses the real customer name. Every other environment uses
                    // the fixed homologation text.
                    dest.razaoSocial = ambiente == Classes.Enumerados.TipoAmbiente.producao ? env.Destinatario.NomeCliente.NormalizeAccentedCharacters() : "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";

                    if (env.Destinatario.UF.IsNotNullOrEmpty())
                    {
                        // Outside "EX", a CPF that is not blank has its punctuation removed, so
                        // "123.456.789-09" becomes "12345678909". Null or blank gives null.
                        dest.cpf = env.Destinatario.UF.ToUpper() == "EX" ? null : env.Destinatario.Cpf != null ? env.Destinatario.Cpf.Trim() != "" ? removeCaracteres(env.Destinatario.Cpf) : null : null;
                        dest.cnpj = env.Destinatario.UF.ToUpper() == "EX" ? null : env.Destinatario.Cnpj != null ? env.Destinatario.Cnpj.Trim() != "" ? removeCaracteres(env.Destinatario.Cnpj) : null : null;
                        // Only "EX" recipients carry the foreign document id.
                        dest.idEstrangeiro = env.Destinatario.UF.ToUpper() == "EX" ? env.Destinatario.DocEstrangeiro : null;
                        preencheEnderDest(ref dest, env);
                    }
                    else
                    {
                        // Without a UF there is no address and no foreign check. Only the
                        // documents are filled.
                        dest.cpf = env.Destinatario.Cpf != null ? env.Destinatario.Cpf.Trim() != "" ? removeCaracteres(env.Destinatario.Cpf) : null : null;
                        dest.cnpj = env.Destinatario.Cnpj != null ? env.Destinatario.Cnpj.Trim() != "" ? removeCaracteres(env.Destinatario.Cnpj) : null : null;
                    }

                    dest.destId = destId;
                    dest.infNfeId = infnfeId;

                    // Model "55" gets the IE-related fields. Other models, such as 65, skip them.
                    if (env.Nota.CodModeloDocumentoFiscal == "55")
                    {
                        // "ISENTO" (any case) or a foreign recipient leaves IE null. Other values
                        // have their punctuation removed.
                        dest.ie = env.Destinatario.UF.ToUpper() == "EX" || env.Destinatario.IE.ToUpper() == "ISENTO" ? null : removeCaracteres(env.Destinatario.IE);

                        dest.indIEDest = env.Destinatario.IndicadorIE;
                        dest.inscricaoSUFRAMA = string.IsNullOrEmpty(env.Destinatario.Suframa) ? null : env.Destinatario.Suframa.Replace("-", "");
                    }
                    else
                    {
                        // Non-55 models get the fixed indicator 9.
                        dest.indIEDest = 9;
                    }

                    dest.im = env.Destinatario.IM;

                    if (env.Nota.CodModeloDocumentoFiscal == "65")
                    {
                        // The e-mail is included only for model 65, and null when empty.
                        dest.email = env.Destinatario.Email.IsNullOrEmpty() ? null : env.Destinatario.Email;
                    }
                }
                else if (env.Destinatario.Cnpj.IsNullOrEmpty() || (env.Destinatario.Cpf.IsNullOrEmpty() && env.Nota.CodModeloDocumentoFiscal == "65"))
                {
                    dest = null;
                }
        }

        /// <summary>
        /// Fills the recipient address from the package. Text is normalized for accents, and the
        /// CEP and phone have their punctuation removed and are padded.
        /// </summary>
        private void preencheEnderDest(ref Classes.Estrutura.DadosDestinatarioNota dest, Classes.PacoteEnvio env)
        {
            dest.enderDest = new Classes.Estrutura.DadosEnderecoDestinatario();
            
            dest.enderDest.bairro = env.Destinatario.Bairro.NormalizeAccentedCharacters();
            // Punctuation removed and left-padded to 8 digits: "1234-5" gives "12345" and then
            // "00012345".
            dest.enderDest.cep = removeCaracteres(env.Destinatario.Cep).ToString().PadLeft(8, '0');
            dest.enderDest.codigoMunicipio = env.Destinatario.CodIbge;
            // A country code of "0" is replaced by the fixed code "1058". Other codes pass
            // through.
            dest.enderDest.codigoPais = env.Destinatario.CodBacen == "0" ? "1058" : env.Destinatario.CodBacen.ToString();
            dest.enderDest.complemento = env.Destinatario.Complemento != "" ? env.Destinatario.Complemento.NormalizeAccentedCharacters() : null;
            dest.enderDest.destId = dest.destId;
            string fone = removeCaracteres(env.Destinatario.Telefone);
            // A phone left empty after cleaning becomes null. Shorter numbers are left-padded to 6
            // digits, so "1234" becomes "001234".
            dest.enderDest.fone = fone.IsNullOrEmpty() ? null : fone.PadLeft(6, '0');
            dest.enderDest.logradouro = env.Destinatario.Rua.NormalizeAccentedCharacters();
            dest.enderDest.municipio = env.Destinatario.Cidade.NormalizeAccentedCharacters();
            dest.enderDest.numero = env.Destinatario.Numero.ToString();
            // An empty country name defaults to "BRASIL".
            dest.enderDest.pais = env.Destinatario.Pais == "" ? "BRASIL" : env.Destinatario.Pais;
            dest.enderDest.uf = env.Destinatario.UF;
        }

        private void preencheAutorizadosXML(ref List<Classes.Estrutura.DadosAutorizadosXML> envi, Classes.PacoteEnvio pct)
        {
            if (!envi.IsNull() && envi.Count > 0)
            {
                foreach (Classes.Estrutura.DadosAutorizadosXML aut in envi)
                {
                    Classes.CRUD.DADOS.AutorizadosXml _itens = new Classes.CRUD.DADOS.AutorizadosXml();
                    _itens.NumDocumento = aut.numDocumento;
                    _itens.TipoDocumento = aut.tipoDocumento;
                    
                    pct.AutorizadosXml.Add(_itens);
                }
            }
        }

        /// <summary>
        /// Adds one det per product, numbered from 1 as item number. Taxes are filled first, then
        /// product data, and the vehicle block only for model 55 items marked "V". Exceptions are
        /// caught, so the det list may end up holding only the items processed before the failure.
        /// </summary>
        private void preencheDet(ref Classes.Estrutura.DadosEnviaNFe envi, Classes.PacoteEnvio pct, ref Impostos.Id IdImposto)
        {
            try
            {
                // With no products det stays unset, and the note goes out without items.
                if (pct.Produto != null && pct.Produto.Count > 0)
                {
                    envi.nfe.infNfe.det = new List<Classes.Estrutura.DadosDet>();

                    for (int i = 0; i < pct.Produto.Count; i++)
                    {
                        // Item numbers start at 1: the third product gets detId and numItemNf 3.
                        int iPed = (i + 1);

                        //criando o elemento <det>
                        Classes.Estrutura.DadosDet det = new Classes.Estrutura.DadosDet();
                        det.detId = iPed;
                        det.infNfeId = envi.nfe.enviNfeId;
                        det.numItemNf = iPed;
                        //impostos fica dentro do det

                        preencheImpostos(ref det, pct.Produto[i].Tributacao, iPed, ref IdImposto, pct.Nota.TipoEntradaSaida, pct.Produto[i].Tributacao.CodCfop.ToString(), pct.Emitente.Crt, pct.Nota.CodModeloDocumentoFiscal == "65");

                        //preenchendo os dados do produto
                        preencheProd(ref det, pct.Produto[i], iPed, pct.Nota.Ambiente);
                        //adiciona as tags de veículo
                        if (pct.Produto[i].Item.ProdutoEspecifico == "V" && pct.Nota.CodModeloDocumentoFiscal == "55")
                        {
                            // Vehicle data needs an item marked "V" on a model 55 note. NFC-e (65)
                            // items never get it.
                            preencheVeiculo(ref det, pct.Produto[i].Veiculo, iPed, pct.Produto[i].Item.IdProduto);
                        }
                        // Items are added in package order, which is the item order in the XML.
                        envi.nfe.infNfe.det.Add(det);
                    }
                }
            }
            catch (Exception ex)
            {
                string erro = "Função preencheDet - Exceção: " + ex.Message;
            }
        }

        /// <summary>
        /// Copies the item's taxes into an Impostos helper. With an ISS value above 0 and a service
        /// list code, only the ISS fields are filled; otherwise ICMS, IPI and import tax are
        /// filled. PIS, COFINS, totals and the nfce flag are filled in both cases, and then the
        /// helper writes det.imposto.
        /// </summary>
        private void preencheImpostos(ref Classes.Estrutura.DadosDet det, Classes.CRUD.DADOS.Tributacao trib, int impostoId, ref Impostos.Id idImposto, string tipoES, string cfop, string crt, bool nfce)
        {
            Impostos Imp = new Impostos();
            Imp.cfop = cfop;

            // Both conditions are needed for ISS: a value above 0 and a service list code. Failing
            // either one uses the ICMS path.
            if (trib.Iss.VlrIss > 0 && trib.Iss.CodListaServicos.IsNotNullOrEmpty())
            {
                //tentando preencher ISS
                Imp.issAliquota = trib.Iss.IdAliquotaIss;
                Imp.issListaServicos = trib.Iss.CodListaServicos;
                Imp.issCodigoMunicipioFatoGerador = trib.Iss.CodIbgeFatoGerador.ToInt32();
                Imp.issCodMunIncid = trib.Iss.CodIbgeIncidenciaIss.ToInt32();
                Imp.issCodPais = trib.Iss.CodBacenFatoGerador.ToInt32();
                Imp.issCodServico = trib.Iss.CodServicoMunicipio;
                Imp.issIndExigibilidade = (Classes.Enumerados.IndicadorExigibilidadeIss)trib.Iss.IndicadorExigibilidadeIss;
                Imp.issIndIncentivo = trib.Iss.IndicadorIncentivoIss;
                Imp.issNumProcesso = trib.Iss.NumProcessoIss;
                Imp.issVlr = trib.Iss.VlrIss;
                Imp.issVlrBC = trib.Iss.VlrBaseIss;
                Imp.issVlrDeducao = trib.Iss.VlrReducaoBcIss;
                Imp.issVlrDescCond = trib.Iss.VlrDescontoCondIss;
                Imp.issVlrDescIncond = trib.Iss.VlrDescontoIncondIss;
                Imp.issVlrISSRet = trib.Iss.VlrRetencaoIss;
                // Negative or zero other retentions become 0.00.
                Imp.issVlrOutro = trib.Iss.VlrOutrasRetencoesIss > 0 ? trib.Iss.VlrOutrasRetencoesIss : 0.00M; 
            }
            else
            {
                // A negative origin code is clamped to 0 before the enum cast.
                Imp.icmsOrigemMercadoria = (Classes.Enumerados.OrigemMercadoria)(trib.Icms.CodOrigemIcms < 0 ? 0 : trib.Icms.CodOrigemIcms);

                Imp.aliquotaCalculoCreditoSimplesNacional = trib.Icms.PercAliquotaIcmsCredito;
                //ICMS
                Imp.icmsAliquotaSt = trib.Icms.PercAliquotaIcmsSt;
                Imp.icmsAliquota = trib.Icms.PercAliquotaIcms;
                Imp.icmsCodigoTributacaoIcmsPart = (Classes.Enumerados.CodigosTributacaoIcms)trib.Partilha.CodTributacao.ToInt32();
                Imp.icmsModalidadeBaseCalculo = (Classes.Enumerados.ModalidadeBaseCalculoIcms)trib.Icms.ModalidadeBcIcms.ToInt32();
                Imp.icmsModalidadeBaseCalculoSubTrib = (Classes.Enumerados.ModalidadeBaseCalculoIcmsSubTrib)trib.Icms.ModalidadeBcIcmsSt.ToInt32();
                Imp.icmsMotivoDesoneracao = (Classes.Enumerados.MotivoDesoneracaoIcms)trib.Icms.MotivoDesoneracao;
                Imp.icmsVlrDeson = trib.Icms.VlrIcmsDesonerado;
                Imp.icmsPctDeterminacaoValorBc = trib.Partilha.PercBcOperPropria;
                Imp.icmsPctMargemValorAdicionado = trib.Icms.PercMvaSt;
                Imp.icmsPctReducaoBc = trib.Icms.PercAliquotaReducaoBcIcms;
                Imp.icmsPctReducaoBcSt = trib.Icms.PercAliquotaReducaoBcIcmsSt;
                Imp.icmsUfSt = trib.Partilha.UFSt.ToDecimalFormat(2);
                Imp.icmsVlrStRetido = trib.Icms.VlrIcmsStRetido;
                Imp.icmsVlrStUf = trib.Repasse.VlrIcmsStDestino;
                Imp.icmsVlrBC = trib.Icms.VlrBaseIcms;
                Imp.icmsVlrBcStRetido = trib.Icms.VlrBaseIcmsStRetido;
                Imp.icmsVlrBcStUf = trib.Repasse.VlrBaseIcmsStDestino;
                Imp.icmsVlr = trib.Icms.VlrIcms;
                Imp.icmsVlrSt = trib.Icms.VlrIcmsSt;
                Imp.icmsVlrBcSt = trib.Icms.VlrBaseIcmsSt;
                // A CST of "0" is widened to "00". Other codes pass through as their text.
                Imp.icmsSitTrib = trib.Icms.CodTributacao.ToString() == "0" ? "00" : trib.Icms.CodTributacao.ToString();
                Imp.icmsSNVlrCredito = trib.Icms.VlrIcmsCredito;
                Imp.tributadoUnd = trib.TributadoUnidade;
                //ICMS Diferimento
                Imp.icmsPercAliqDiferimento = trib.Icms.PercAliquotaDiferimento;
                Imp.icmsVlrDiferimento = trib.Icms.VlrIcmsDiferido;
                Imp.icmsVlrOperacaoDiferimento = trib.Icms.VlrIcmsOperacao;
                //IPI
                Imp.ipiClasseEnquadramento = trib.Ipi.CodClasseEnquadramentoIpi;
                // An empty legal framing code falls back to the fixed default "999".
                Imp.ipiCodEnquadramentoLegal = string.IsNullOrEmpty(trib.Ipi.CodEnquadramentoIpi) ? "999" : trib.Ipi.CodEnquadramentoIpi;
                Imp.ipiCodigoSituacaoTributaria = (Classes.Enumerados.CodigoSituacaoTributariaIpi)trib.Ipi.CodCstIpi.ToInt32();
                Imp.ipiCodSeloControle = trib.Ipi.CodSeloControleIpi;
                Imp.ipiQtdeSeloControle = trib.Ipi.QtdeSeloControleIpi.ToString();
                Imp.ipiVlr = trib.Ipi.VlrIpi;
                // II
                Imp.iiVlrBC = trib.II.VlrBaseII;
                Imp.iiVlrDespesasAduaneiras = trib.II.VlrDespAduaneiras;
                Imp.iiVlrIOF = trib.II.VlrIof;
                Imp.iiVlr = trib.II.VlrII;
            }
            //PIS
            Imp.pisCodigoSituacaoTributaria = trib.Pis.CodCst;
            // PIS and COFINS are filled on both paths, ISS and ICMS alike.
            Imp.pisVlrBC = trib.Pis.VlrBase;
            Imp.pisAliquota = trib.Pis.PercAliquota;
            Imp.pisVlr = trib.Pis.Vlr;
            Imp.pisQtdeVendida = trib.Pis.QtdeUnidPadrao;
            Imp.pisAliquotaVlr = trib.Pis.VlrSt;

            //COFINS
            Imp.cofinsCodigoSituacaoTributaria = trib.Cofins.CodCst;
            Imp.cofinsVlrBC = trib.Cofins.VlrBase;
            Imp.cofinsAliquota = trib.Cofins.PercAliquota;
            Imp.cofinsVlr = trib.Cofins.Vlr;
            Imp.cofinsQtdeVendida = trib.Cofins.QtdeUnidPadrao;
            Imp.cofinsAliquotaVlr = trib.Cofins.VlrSt;

            Imp.vlrTotTributos = trib.VlrTotalTributos;
            Imp.percDevolucao = trib.PercDevolucao;
            Imp.vlrIpiDevolucao = trib.VlrIpiDevolucao;
            Imp.nfce = nfce;


            // The helper builds det.imposto. The ids are set only after this call, because the
            // object must exist first.
            Imp.preencheImpostos(ref det, ref idImposto, crt);

            // The tax block gets the item number as its id and is linked to its det.
            det.imposto.impostoId = impostoId;
            det.imposto.detId = det.detId;

        }

        /// <summary>
        /// Fills the product block of one item. Quantities are written with 4 decimals and amounts
        /// with 2, both with dot separators. Zero optional amounts become null rather than "0.00".
        /// The first item in homologation gets a fixed description. The import block is added only
        /// when an import document number exists.
        /// </summary>
        private void preencheProd(ref Classes.Estrutura.DadosDet det, Classes.CRUD.DADOS.Produto env, int id, int ambiente)
        {
            

            det.prod = new Classes.Estrutura.DadosProduto();

            // The item's additional info is normalized and stored on det. funcaoRecursiva later
            // moves the resulting infAdProd element after imposto.
            det.informacaoAdicionalProduto = string.IsNullOrEmpty(env.InfoAdic.InfoComplementar) ? null : env.InfoAdic.InfoComplementar.NormalizeAccentedCharacters();
            det.prod.detId = det.detId;
            det.prod.Id = id;
            det.prod.cfop = env.Tributacao.CodCfop.ToInt32();
            // setaCodBarra keeps a barcode only when its prefix and check digit pass. Anything
            // else becomes "".
            det.prod.codEAN = setaCodBarra(env.Item.CodBarra);
            det.prod.codEANTributavel = "";
            // An empty NCM becomes "00". CEST "0" or empty becomes null.
            det.prod.codNCM = env.Tributacao.CodNcm.IsNullOrEmpty() ? "00" : env.Tributacao.CodNcm;
            det.prod.codNVE = env.Tributacao.CodNVE.IsNullOrEmpty() ? null : env.Tributacao.CodNVE;
            det.prod.codCEST = env.Tributacao.CodCEST.IsNullOrEmpty() ? null : env.Tributacao.CodCEST == "0" ? null : env.Tributacao.CodCEST;
            det.prod.codProduto = env.Item.CodigoProduto;
            // Environment 2 and item 1 get the fixed homologation description. Later items keep
            // their real descriptions.
            if (ambiente == 2 && id == 1)
            {
                det.prod.descProdutoServico = "NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
            }
            else
            {
                det.prod.descProdutoServico = env.Item.Descricao.NormalizeAccentedCharacters();
            }
            // Example: 1.5 formats as "1,5000" under a comma culture and becomes "1.5000".
            det.prod.quantidade = env.Item.Qtde.ToString("0.0000").Replace(",", ".");
            det.prod.quantidadeTributavel = env.Item.Qtde.ToString("0.0000").Replace(",", ".");
            det.prod.unidade = env.Item.Und;
            det.prod.unidadeTributavel = env.Item.UndTrib.IsNullOrEmpty() ? det.prod.unidade : env.Item.UndTrib;
            // Zero discount becomes null. The same rule applies to other expenses, freight and
            // insurance below.
            det.prod.vlrDesconto = env.Item.VlrDesconto != 0 ? env.Item.VlrDesconto.ToString("0.00").Replace(",", ".") : null;
            det.prod.vlrOutrasDespesas = env.Item.VlrDespAcessorias != 0 ? env.Item.VlrDespAcessorias.ToString("0.00").Replace(",", ".") : null;
            // A zero total or unit price becomes "0" instead of null, so those fields are always
            // present.
            det.prod.vlrTotalProduto = env.Item.VlrLiquidoTotal != 0 ? env.Item.VlrLiquidoTotal.ToString("0.00").Replace(",", ".") : "0";
            det.prod.vlrUnitario = env.Item.VlrUnit != 0 ? env.Item.VlrUnit.ToString("0.0000").Replace(",", ".") : "0";
            det.prod.vlrUnitarioTributacao = env.Item.VlrUnit.ToString("0.0000").Replace(",", ".");
            det.prod.vlrTotalFrete = env.Item.VlrFrete != 0 ? env.Item.VlrFrete.ToString("0.00").Replace(",", ".") : null;
            det.prod.vlrTotalSeguro = env.Item.VlrSeguro != 0 ? env.Item.VlrSeguro.ToString("0.00").Replace(",", ".") : null;
            det.prod.informacoesPedido = string.IsNullOrWhiteSpace(env.Item.NumPedidoCompra) ? null : env.Item.NumPedidoCompra;
            // An order item number of 0 or less becomes null.
            det.prod.numeroItemPedido = env.Item.NumItemPedidoCompra <= 0 ? null : env.Item.NumItemPedidoCompra;
            det.prod.produtoCompoeTocytaNiata = 1;//Se 0 - Não compõe o total da NFe. 

            // Import data is written only when a document number is present. The FCI number is set
            // inside this branch too.
            if (!env.Importacao.IsNull() && (env.Importacao.NumDocumentoImportacao.IsNotNullOrEmpty()))
            {
                //Número de controle da Ficha de Conteúdo de Importação (FCI)
                det.prod.numeroControleFCI = env.Importacao.NumFci.IsNullOrEmpty() ? null : env.Importacao.NumFci;

                // The import block reuses the item number as its ids.
                det.prod.detImportacao = new Classes.Estrutura.DadosImportacao();
                det.prod.detImportacao.diId = id;
                det.prod.detImportacao.prodId = det.prod.Id;
                det.prod.detImportacao.codigoExportador = env.Importacao.CodExportador;
                if (!env.Importacao.DataRegistro.ToString().IsNullOrEmpty())
                {
                    det.prod.detImportacao.dtRegistroDocumentoImportacao = env.Importacao.DataRegistro.ToString("yyyy-MM-dd");
                }
                else
                {
                    det.prod.detImportacao.dtRegistroDocumentoImportacao = null;
                }

                if (!env.Importacao.DataDesembaraco.ToString().IsNullOrEmpty())
                {
                    det.prod.detImportacao.dataDesembaraco = env.Importacao.DataDesembaraco.ToString("yyyy-MM-dd");
                }
                else
                {
                    det.prod.detImportacao.dataDesembaraco = null;
                }

                det.prod.detImportacao.localDesembaraco = env.Importacao.LocalDesembaraco.NormalizeAccentedCharacters();
                det.prod.detImportacao.numDocumentoImportacao = env.Importacao.NumDocumentoImportacao;
                det.prod.detImportacao.ufDesembaracao = env.Importacao.UFDesembaraco;
                string cnpjAdquirente = removeCaracteres(env.Importacao.CnpjAdquirente);
                det.prod.detImportacao.cnpjAdquirente = cnpjAdquirente.IsNullOrEmpty() ? null : cnpjAdquirente;
                det.prod.detImportacao.intermedio = env.Importacao.Intermedio;
                det.prod.detImportacao.ufTerceiro = env.Importacao.UFTerceiro.IsNullOrEmpty() ? null : env.Importacao.UFTerceiro;
                det.prod.detImportacao.viaTransporte = env.Importacao.ViaTransporte;
                // AFRMM is written only when positive, with the comma turned into a dot.
                if (env.Importacao.VlrAfrmn > 0)
                {
                    det.prod.detImportacao.vlrAfrmn = env.Importacao.VlrAfrmn.ToString().Replace(',', '.');
                }
                else
                {
                    det.prod.detImportacao.vlrAfrmn = null;
                }
                //Para cada <Import> existir uma ou mais complementos de adições
                det.prod.detImportacao.adicao = new List<Classes.Estrutura.DadosAdicao>();                
                // Each addition becomes a DadosAdicao linked by the item number. A zero discount
                // is null.
                foreach (Classes.CRUD.DADOS.Adicao add in env.Importacao.Adicao)
                {                    

                    Classes.Estrutura.DadosAdicao _da = new Classes.Estrutura.DadosAdicao();
                    _da.codFabricanteEstrangeiro = add.CodFabricante;
                    _da.numAdicao = add.NumAdicao;
                    _da.numSequencialAdicao = add.NumSeqAdicao;
                    _da.vlrDescontoItemDI = add.VlrDesconto != 0 ? add.VlrDesconto.ToString("0.00").Replace(",", ".") : null;

                    _da.id = det.prod.detImportacao.prodId;
                    _da.diId = id;                    
                    _da.numDrawback = add.NumDrawback;

                    

                    det.prod.detImportacao.adicao.Add(_da);
                }
            }
            if ((det.prod.exportacao != null) && (det.prod.exportacao.Count > 0))
            {
                foreach (Classes.CRUD.DADOS.ItemExportacao exp in env.Exportacao)
                {
                    Classes.Estrutura.DadosItemExportacao _die = new Classes.Estrutura.DadosItemExportacao();
                    _die.chaveAcesso = exp.ChaveAcesso;
                    _die.numDraw = exp.NumDrawback;
                    _die.numRegistro = exp.NumRegistro;
                    _die.qtdeExp = exp.Qtde;
                }
            }
        }

        /// <summary>
        /// Copies the vehicle fields of one item one to one into det.prod.veiculo, linked by the
        /// product id. Year, brand-model and species are converted to text, fuel to an integer.
        /// </summary>
        private void preencheVeiculo(ref Classes.Estrutura.DadosDet det, Classes.CRUD.DADOS.Veiculo env, int iPed, int idItem)
        {
            det.prod.veiculo = new Classes.Estrutura.DadosVeiculo();

            det.prod.veiculo.prodId = idItem;
            det.prod.veiculo.anoFab = env.AnoFabricacao.ToString();
            det.prod.veiculo.anoMod = env.AnoModelo.ToString();
            det.prod.veiculo.chassi = env.Chassi;
            det.prod.veiculo.cilindradas = env.Cilindrada;
            det.prod.veiculo.codCorDenatran = env.CodCorDenatran;
            det.prod.veiculo.codCorMont = env.CodCor;
            det.prod.veiculo.codMarcaMod = env.CodMarcaModelo.ToString();
            det.prod.veiculo.combustivel = env.TipoCombustivel.ToInt32();
            det.prod.veiculo.condVeiculo = env.CondicaoVeiculo;
            det.prod.veiculo.condVin = env.Vin;
            det.prod.veiculo.descCor = env.Cor;
            det.prod.veiculo.distEixos = env.DistanciaEixos;
            det.prod.veiculo.especie = env.EspecieVeiculo.ToString();
            det.prod.veiculo.lotacao = env.Lotacao;
            det.prod.veiculo.numMotor = env.NumMotor;
            det.prod.veiculo.numSerie = env.NumSerie;
            det.prod.veiculo.pesoBruto = env.PesoBruto;
            det.prod.veiculo.pesoLiq = env.PesoBruto;
            det.prod.veiculo.potencia = env.Potencia;
            det.prod.veiculo.restricao = env.TipoRestricao;
            det.prod.veiculo.tipoOperacao = env.TipoOperacao;
            det.prod.veiculo.tipoPintura = env.TipoPintura;
            det.prod.veiculo.tipoVeiculo = env.TipoVeiculo;
            det.prod.veiculo.tracaoMax = env.Cmt;
        }

        /// <summary>
        /// Fills the emitter with CNPJ and IE cleaned of punctuation and names normalized for
        /// accents. CRT "1", "2" and "3" map to the three tax regimes; any other value leaves
        /// regimeTributario at its default. Then it fills the address.
        /// </summary>
        private void preencheEmitNFCe(Classes.PacoteEnvio pacote, ref Classes.Estrutura.DadosEmitenteNota emit, int emitId, int infnfeId)
        {

            emit.emitId = emitId;
            emit.infNFeId = infnfeId;
            emit.cnpj = removeCaracteres(pacote.Emitente.Cnpj);
            emit.nomeFantasia = pacote.Emitente.Fantasia.NormalizeAccentedCharacters();
            emit.razaoSocial = pacote.Emitente.RazaoSocial.NormalizeAccentedCharacters();
            // The CRT is compared as text, so " 1" or "01" match no case.
            switch (pacote.Emitente.Crt)
            {
                case "1":
                    emit.regimeTributario = Classes.Enumerados.RegimeTributario.simplesNacional;
                    break;
                case "2":
                    emit.regimeTributario = Classes.Enumerados.RegimeTributario.simplesNacionalExcessoReceitaBruta;
                    break;
                case "3":
                    emit.regimeTributario = Classes.Enumerados.RegimeTributario.regimeNormal;
                    break;
            }
            // IE has its punctuation removed. An empty IE becomes null through removeCaracteres.
            emit.ie = removeCaracteres(pacote.Emitente.IE);
            preencheEnderEmitNFCe(pacote, ref emit, emitId);
        }

        /// <summary>
        /// Copies the emitter address from the package as it is, with no accent normalization or
        /// punctuation removal, unlike the recipient address.
        /// </summary>
        private void preencheEnderEmitNFCe(Classes.PacoteEnvio pacote, ref Classes.Estrutura.DadosEmitenteNota emit, int idEmit)
        {
            emit.enderEmit = new Classes.Estrutura.DadosEnderecoEmitente();
            emit.enderEmit.emitId = idEmit;
            emit.enderEmit.bairro = pacote.Emitente.Bairro;
            emit.enderEmit.cep = pacote.Emitente.Cep;
            emit.enderEmit.codMunicipio = pacote.Emitente.CodIbge;
            emit.enderEmit.codPais = pacote.Emitente.CodBacen.ToInt32();
            emit.enderEmit.complemento = pacote.Emitente.Complemento;
            emit.enderEmit.fone = pacote.Emitente.Telefone;
            emit.enderEmit.logradouro = pacote.Emitente.Rua;
            emit.enderEmit.municipio = pacote.Emitente.Cidade;
            emit.enderEmit.numero = pacote.Emitente.Numero;
            emit.enderEmit.pais = pacote.Emitente.Pais;
            emit.enderEmit.uf = pacote.Emitente.UF;
        }

        /// <summary>
        /// Fills the identification block: environment, state, numeric code, emission time, model,
        /// series, number and the various indicators. TipoEmissao 9 selects offline contingency and
        /// fills the contingency time and justification. Every other value is normal emission.
        /// </summary>
        private void preencheIde(ref Classes.Estrutura.DadosIdentificacaoNota ide, int infnfeId, int ideId, Classes.PacoteEnvio pct, string chaveAcesso, int idnota)
        {
            ide.ideId = ideId;
            ide.infNFeId = infnfeId;
            // Environment 1 stays 1 and every other value becomes 2.
            ide.tipoDoAmbienteDeEmissao = (Classes.Enumerados.TipoAmbiente)(pct.Nota.Ambiente == 1 ? 1 : 2);
            ide.codMunicipioFatoGerador = pct.Emitente.CodIbge;
            // The first two digits of the municipality code give the state code, for example
            // "1234567" gives "12".
            ide.uf = pct.Emitente.CodIbge.GetLeft(2);
            // The numeric code is the note number padded to 8 digits: 42 becomes "00000042".
            ide.codigoNumericoNf = pct.Nota.NumDocumento.ToString().PadLeft(8, '0');
            // Emission time is written with its UTC offset.
            ide.dataEmissao = pct.Nota.DataHoraEmissao.ToString("yyyy-MM-ddTHH:mm:sszzz");
            ide.indiceCondicaoPagamento = (Classes.Enumerados.FormaPagamento)pct.Nota.IndicadorFormaPgto;
            ide.modeloNotaFiscal = pct.Nota.CodModeloDocumentoFiscal;
            ide.numNotaFiscal = pct.Nota.NumDocumento;
            ide.serieNotaFiscal = pct.Nota.Serie.ToInt32();
            ide.naturezaOperacao = pct.Nota.NaturezaOperacao.NormalizeAccentedCharacters();
            ide.identDestOperacao = Classes.Enumerados.IdentDestinoOperacao.operacaoInterna;
            ide.indConsumidorFinal = (Classes.Enumerados.IndicaConsumidorFinal)pct.Nota.IndicadorConsumidorFinal;
            ide.indPresConsumidor = (Classes.Enumerados.IndicadorPresencaConsumidor)pct.Nota.IndicadorPresenca;
            ide.formatoImpressaoDANFE = Classes.Enumerados.TipoImpressaoDANFE.danfeNfce;
            ide.tipoDocumentoFiscal = pct.Nota.TipoEntradaSaida == "S" ? Classes.Enumerados.TipoDocFiscal.saida : Classes.Enumerados.TipoDocFiscal.entrada;
            // Only 9 selects offline contingency. It is also the condition RecepcaoNFCe uses to
            // skip sending, since it sends only for type 1.
            ide.formaEmissaoNfe = pct.Nota.TipoEmissao == 9 ? Classes.Enumerados.FormaEmissaoNFe.contingenciaOffline : Classes.Enumerados.FormaEmissaoNFe.normal;
            ide.finalidadeDaEmissao = (Classes.Enumerados.FinalidadeEmissao)pct.Nota.FinalidadeEmissao;
            ide.processoEmissaoNfe = Classes.Enumerados.ProcessoEmissaoNFe.aplicativoContribuinte;
            // The check digit is the last character of chaveAcesso, which here is "NFe" + key, so
            // the prefix does not change it.
            ide.digitoVerificadorChaveAcesso = (chaveAcesso.Substring(chaveAcesso.Length - 1, 1)).ToInt32();
            ide.versaoProcessoEmissaoNfe = "1.0.0";
            ide.justificativaContigencia = null;
            // The contingency entry time is the emission time itself.
            if (pct.Nota.TipoEmissao == 9)
            {
                ide.dataHoraEntradaEmContigencia = pct.Nota.DataHoraEmissao.ToString("yyyy-MM-ddTHH:mm:sszzz");
                ide.justificativaContigencia = pct.Nota.JustificativaContingencia;
            }

        }

        /// <summary>
        /// Sets the ids and, when the package has info, the complementary text normalized for
        /// accents with line breaks turned into spaces. Without info the block keeps only its ids.
        /// </summary>
        private void preencheInfAdic(ref Classes.Estrutura.DadosInformacoesAdicionais infAdic, int infnfeId, int ideId, Classes.PacoteEnvio pct)
        {
            infAdic.infAdicId = ideId;
            infAdic.infNFeId = infnfeId;
            if (pct.Nota.Info!=null){
                infAdic.infoAdicionaisInteresseFisico = null;

                string infoCompl = string.IsNullOrEmpty(pct.Nota.Info.InfoComplementar) ? null : pct.Nota.Info.InfoComplementar.NormalizeAccentedCharacters();
                // "linha1\nlinha2" becomes "linha1 linha2".
                if (infoCompl != null)
                    infoCompl = infoCompl.Replace("\n", " "); 
                infAdic.infoComplementares = infoCompl;
            }
        }

        /// <summary>
        /// Função que preenche o total da NF-e, acesssando as variávies do PACOTE diretamente.
        /// </summary>
        /// <param name="total"></param>
        /// <param name="infnfeId"></param>
        /// <param name="totalId"></param>
        /// <param name="pacote"></param>
        private void preencheTotalNFCe(ref Classes.Estrutura.DadosTotalNota total, int infnfeId, int totalId, Classes.PacoteEnvio pacote)
         {
             // Creates the total block and fills each ICMS total with two decimals and a dot. Zero
             // or negative amounts become "0.00", so every total field is present. 1234.5 becomes
             // "1234.50".
             total = new Classes.Estrutura.DadosTotalNota();
             total.infNFeId=infnfeId;
             total.totalId=totalId;
             total.icmsTotal=new Classes.Estrutura.DadosIcmsTotal();
             total.icmsTotal.totalId=total.totalId;
             // The comma-to-dot step makes the output independent of the current culture's decimal
             // separator.
             total.icmsTotal.vlrBaseCalculoIcms=pacote.Total.VlrBaseIcms>0? pacote.Total.VlrBaseIcms.ToString("0.00").Replace(",", "."):"0.00"; 
             total.icmsTotal.vlrBaseCalculoIcmsST=pacote.Total.VlrBaseIcmsSt>0? pacote.Total.VlrBaseIcmsSt.ToString("0.00").Replace(",", "."):"0.00"; 
             total.icmsTotal.vlrTotalDesconto=pacote.Total.VlrDesconto>0? pacote.Total.VlrDesconto.ToString("0.00").Replace(",", "."):"0.00";
             total.icmsTotal.vlrTotalIcms=pacote.Total.VlrIcms>0? pacote.Total.VlrIcms.ToString("0.00").Replace(",", "."):"0.00";
             total.icmsTotal.vlrTotalIcmsST=pacote.Total.VlrIcmsSt>0? pacote.Total.VlrIcmsSt.ToString("0.00").Replace(",", "."):"0.00";
             total.icmsTotal.vlrTotalNf=pacote.Total.VlrTotal>0? pacote.Total.VlrTotal.ToString("0.00").Replace(",", "."):"0.00";
             total.icmsTotal.vlrTotalOutrasDespesasAcessorias=pacote.Total.VlrDespAcessorias>0? pacote.Total.VlrDespAcessorias.ToString("0.00").Replace(",", "."):"0.00";
             total.icmsTotal.vlrTotalProdutosServicos=pacote.Total.VlrProdutosServicos>0? pacote.Total.VlrProdutosServicos.ToString("0.00").Replace(",", "."):"0.00";
             total.icmsTotal.vlrTotalTributos=pacote.Total.VlrTotalTributos>0? pacote.Total.VlrTotalTributos.ToString("0.00").Replace(",", "."):"0.00";
            total.icmsTotal.vlrIcmsDesonerado = pacote.Total.VlrIcmsDesonerado > 0 ? pacote.Total.VlrIcmsDesonerado.ToString("0.00").Replace(",", ".") : "0.00";
             

             // The three destination-state fields are fixed at "0.00" and take no values from the
             // package.
             total.icmsTotal.vlrFCPUFDest="0.00";           
             total.icmsTotal.vlrICMSUFDestinatario="0.00"; 
             total.icmsTotal.vlrICMSUFRemetente="0.00";

             total.icmsTotal.vlrTotalFrete=pacote.Total.VlrFrete>0? pacote.Total.VlrFrete.ToString("0.00").Replace(",", "."):"0.00";
             total.icmsTotal.vlrTotalIpi=pacote.Total.VlrIpi>0? pacote.Total.VlrIpi.ToString("0.00").Replace(",", "."):"0.00";
             total.icmsTotal.vlrTotalOutrasDespesasAcessorias=pacote.Total.VlrAcrescimoTotal>0? pacote.Total.VlrAcrescimoTotal.ToString("0.00").Replace(",", "."):"0.00";
             total.icmsTotal.vlrTotalPis=pacote.Total.VlrPis>0? pacote.Total.VlrPis.ToString("0.00").Replace(",", "."):"0.00";
             total.icmsTotal.vlrTotalII=pacote.Total.VlrImpostoImportacao>0? pacote.Total.VlrImpostoImportacao.ToString("0.00").Replace(",", "."):"0.00";
             total.icmsTotal.vlrTotalSeguro=pacote.Total.VlrSeguro>0? pacote.Total.VlrSeguro.ToString("0.00").Replace(",", "."):"0.00";
             total.icmsTotal.vlrTotalCofins=pacote.Total.VlrCofins>0? pacote.Total.VlrCofins.ToString("0.00").Replace(",", "."):"0.00";

        }

        /// <summary>
        /// Adds one payment entry per package payment, numbered from 1 and linked to the note. With
        /// no payments fpgto stays unset. Exceptions are caught, so the list may stop partway
        /// through.
        /// </summary>
        private void preencheFormaPGTO(ref Classes.Estrutura.DadosEnviaNFe envi, Classes.PacoteEnvio pct, int idnota)
        {

            try{
                if (pct.FormasPagto.FormaPgto != null && pct.FormasPagto.FormaPgto.Count > 0)
                {
                    envi.nfe.infNfe.fpgto = new List<Classes.Estrutura.DadosFormaPagamento>();
                    for (int i = 0; i < pct.FormasPagto.FormaPgto.Count; i++)
                    {
                        // Payment ids start at 1: the second payment gets id 2.
                        int formaGTOid = (i + 1);

                        Classes.Estrutura.DadosFormaPagamento formaPGTO = new Classes.Estrutura.DadosFormaPagamento();
                        formaPGTO.fPgtoId = formaGTOid;
                        formaPGTO.infNFeId = envi.nfe.enviNfeId;

                        auxPreencheFormaPGTO(ref formaPGTO, pct.FormasPagto.FormaPgto[i], formaGTOid);

                        envi.nfe.infNfe.fpgto.Add(formaPGTO);
                    }
                }
            }
            catch (Exception _ex)
            { }

        }

        /// <summary>
        /// Fills one payment: the code is padded to two digits and the amount is written with two
        /// decimals and a dot. For codes "03" and "04" with an authorization number, a card block
        /// is added with integration type "2".
        /// </summary>
        private void auxPreencheFormaPGTO(ref Classes.Estrutura.DadosFormaPagamento formaPGTO, Classes.CRUD.DADOS.FormaPgto env, int id)
        {
            // The code is padded to two characters, so "3" becomes "03" and matches the card check
            // below.
            formaPGTO.fPgto = env.CodFormapgto.FillToLeft('0', 2);
            // A zero or negative amount becomes null.
            formaPGTO.vlrPgto = env.VlrFormapgto > 0.00M ? env.VlrFormapgto.ToString("0.00").Replace(",", ".") : null;

            // Only these two codes can carry card data, and only when an authorization number was
            // given.
            if (formaPGTO.fPgto == "03" || formaPGTO.fPgto == "04")
            {
                if (env.NumeroAutorizacao.IsNotNullOrEmpty())
                {
                    formaPGTO.dadosCartoes = new Classes.Estrutura.DadosCartoes();
                    formaPGTO.dadosCartoes.formaPgtoId = id;
                    // Integration type is fixed at "2". Brand, acquirer CNPJ and authorization
                    // come from the package unchanged.
                    formaPGTO.dadosCartoes.tpIntegra = "2";
                    formaPGTO.dadosCartoes.bandeiraCartao = env.CodBandeira;
                    formaPGTO.dadosCartoes.cnpjCredenciadora = env.CnpjCredenciadora;
                    formaPGTO.dadosCartoes.numeroAutorizacao = env.NumeroAutorizacao;
                }
            }
            
        }

        /// <summary>
        /// Keeps a barcode only when its length is 8, 12, 13 or 14, it starts with "789" or "790"
        /// and its last digit equals the check digit computed over the rest. Everything else
        /// returns "", which preencheProd stores as codEAN.
        /// </summary>
        private string setaCodBarra(string codBarra)
        {
            if((codBarra.Length == 8 || codBarra.Length == 12 || codBarra.Length == 13) || codBarra.Length == 14)
            {
                // Prefix test on the first three characters. Any other prefix, including valid
                // codes from elsewhere, returns "".
                string primeiros = codBarra.Substring(0, 3);
                if (primeiros == "789" || primeiros == "790")
                {
                    // parte1 is every digit but the last and parte2 is the last digit. For a
                    // 13-digit code that is 12 digits and the check digit.
                    string parte1 = codBarra.Substring(0, codBarra.Length - 1);
                    string parte2 = codBarra.Substring(codBarra.Length - 1, 1);
                
                    string Resultado = Draberix.Functions.Utils.CodBarra.getDigitoVerificador(parte1);

                    if (parte2 == Resultado)
                    {
                        return codBarra;
                    }
                }
            }
            return "";
        }

        #region Deleta Arquivos antigos
        //Excluindo estes arquivos da pasta Temp para não ocupar espaço.
        private void deleteArquivos(string pasta, int qtdeDiasAnteriores, DbNFe dbNfe)
        {
            // Deletes files in pasta that were last written more than qtdeDiasAnteriores whole
            // days ago. Any failure, such as a missing folder, is logged to the NF-e database and
            // is not rethrown.
            try
            {
                DirectoryInfo di = new DirectoryInfo(pasta);
                foreach (FileInfo fi in di.GetFiles())
                {
                    TimeSpan diferenca = DateTime.Now.Subtract(fi.LastWriteTime);
                    // TimeSpan.Days truncates, so with 2 a file 2 days and 23 hours old (Days = 2)
                    // is kept, and one 3 days old (Days = 3) is deleted.
                    if (diferenca.Days > qtdeDiasAnteriores)
                    {
                        fi.Delete();                    
                    }
                }
            }
            catch (Exception erro)
            {
                GlobalNfe.GravaLogDb(dbNfe.db, "Exceção ao apagar arquivos da pasta " + pasta + "." + erro.Message);
            }
        }
        #endregion
    }
}

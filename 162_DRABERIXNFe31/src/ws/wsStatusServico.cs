// SOAP client of the state's NFC-e 3.10 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe31.wsStatusServico
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    /// <summary>
    /// Version 2 status binding with the operation nfeStatusServicoNF2; the NfeStatusServico3
    /// client calls nfeStatusServicoNF instead.
    /// </summary>
    [WebServiceBinding(Name = "NfeStatusServico2Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeStatusServico2")]
    public class NfeStatusServico2 : SoapHttpClientProtocol
    {
        /// <summary>
        /// cUF and versaoDados go here before each call; this class never fills them.
        /// </summary>
        public nfeCabecMsg nfeCabecMsgValue;

        /// <summary>
        /// Literal, Bare: the argument node is the body element in the NfeStatusServico2 namespace,
        /// and the reply is read back from nfeStatusServicoNF2Result.
        /// </summary>
        [SoapHeader("nfeCabecMsgValue")]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NfeStatusServico2/nfeStatusServicoNF2", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeStatusServicoNF2Result", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeStatusServico2")]
        public XmlNode nfeStatusServicoNF2([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeStatusServico2")] XmlNode nfeDadosMsg)
        {
            // Invoke returns the output parts; element 0 is the result, and faults are thrown as
            // SoapException.
            return (XmlNode)Invoke("nfeStatusServicoNF2", new object[] { nfeDadosMsg })[0];
        }
    }

    /// <summary>
    /// Declared again in this namespace so the header root carries NfeStatusServico2.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeStatusServico2", IsNullable = false)]
    public class nfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

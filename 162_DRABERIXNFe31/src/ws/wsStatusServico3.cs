// SOAP client of the state's NFC-e 3.10 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe31.wsStatusServico3
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    /// <summary>
    /// Version 3 status binding; its operation drops the 2 suffix and lives in the
    /// NfeStatusServico3 namespace.
    /// </summary>
    [WebServiceBinding(Name = "NfeStatusServico3Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeStatusServico3")]
    public class NfeStatusServico3 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Header sent with each call, read from this field by name when the request is built.
        /// </summary>
        public nfeCabecMsg nfeCabecMsgValue;

        /// <summary>
        /// The SOAPAction is the nfeStatusServicoNF URI, and nfeDadosMsg is written as the bare
        /// body element.
        /// </summary>
        [SoapHeader("nfeCabecMsgValue")]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NfeStatusServico3/nfeStatusServicoNF", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeStatusServicoNFResult", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeStatusServico3")]
        public XmlNode nfeStatusServicoNF([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeStatusServico3")] XmlNode nfeDadosMsg)
        {
            // Element 0 of Invoke's output is the nfeStatusServicoNFResult node.
            return (XmlNode)Invoke("nfeStatusServicoNF", new object[] { nfeDadosMsg })[0];
        }
    }

    /// <summary>
    /// Its XmlRoot namespace must match NfeStatusServico3, so the version 2 header type is not
    /// interchangeable with it.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeStatusServico3", IsNullable = false)]
    public class nfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

// SOAP client of the state's NFC-e 3.10 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe31.wsCancelamento
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    /// <summary>
    /// The binding name and namespace tie this client to the NfeCancelamento2 contract; the
    /// endpoint Url is an inherited property the caller sets.
    /// </summary>
    [WebServiceBinding(Name = "NfeCancelamento2Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeCancelamento2")]
    public class NfeCancelamento2 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Read as the SOAP header at call time, so cUF and versaoDados must already be filled in.
        /// </summary>
        public nfeCabecMsg nfeCabecMsgValue;

        [SoapHeader("nfeCabecMsgValue")]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NfeCancelamento2/nfeCancelamentoNF2", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeCancelamentoNF2Result", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeCancelamento2")]
        public XmlNode nfeCancelamentoNF2([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeCancelamento2")] XmlNode nfeDadosMsg)
        {
            // Invoke sends nfeDadosMsg as the bare body element and returns the reply parts with
            // the result at index 0; a SOAP fault is raised as SoapException.
            return (XmlNode)Invoke("nfeCancelamentoNF2", new object[] { nfeDadosMsg })[0];
        }
    }

    /// <summary>
    /// Each C# namespace has its own nfeCabecMsg because the XmlRoot namespace must match the
    /// service it goes with.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeCancelamento2", IsNullable = false)]
    public class nfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

// SOAP client of the state's NFC-e 3.10 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe31.wsAutorizacao3
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    /// <summary>
    /// Url and the other connection settings are inherited from SoapHttpClientProtocol and must be
    /// set on the instance before a call.
    /// </summary>
    [WebServiceBinding(Name = "NfeAutorizacao3Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeAutorizacao3")]
    public class NfeAutorizacao3 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Fill cUF and versaoDados here before calling; the SoapHeader attribute reads this field
        /// each time a request is built.
        /// </summary>
        public nfeCabecMsg nfeCabecMsgValue;

        /// <summary>
        /// Bare literal style writes the given XmlNode as the body element itself, in the
        /// NfeAutorizacao3 namespace, and reads back nfeAutorizacaoLoteResult as an XmlNode.
        /// </summary>
        [SoapHeader("nfeCabecMsgValue")]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NfeAutorizacao3/nfeAutorizacaoLote", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeAutorizacaoLoteResult", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeAutorizacao3")]
        public XmlNode nfeAutorizacaoLote([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeAutorizacao3")] XmlNode nfeDadosMsg)
        {
            // Index 0 of Invoke's results is the return value; a SOAP fault is thrown as
            // SoapException and never comes back as null.
            return (XmlNode)Invoke("nfeAutorizacaoLote", new object[] { nfeDadosMsg })[0];
        }
    }

    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeAutorizacao3", IsNullable = false)]
    public class nfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

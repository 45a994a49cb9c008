// SOAP client of the state's NFC-e 3.10 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe31.wsConsultaCadastro
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    /// <summary>
    /// Unlike the Nfe-prefixed clients in this code, the binding and namespace here are
    /// CadConsultaCadastro2.
    /// </summary>
    [WebServiceBinding(Name = "CadConsultaCadastro2Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro2")]
    public class CadConsultaCadastro2 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Set it before consultaCadastro2 is called; the SoapHeader attribute below reads it by
        /// name.
        /// </summary>
        public nfeCabecMsg nfeCabecMsgValue;

        /// <summary>
        /// SoapDocumentMethod fixes the SOAPAction to the consultaCadastro2 URI, and Bare style
        /// makes nfeDadosMsg the body element itself.
        /// </summary>
        [SoapHeader("nfeCabecMsgValue")]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro2/consultaCadastro2", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("consultaCadastro2Result", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro2")]
        public XmlNode consultaCadastro2([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro2")] XmlNode nfeDadosMsg)
        {
            // Element 0 of Invoke's output is consultaCadastro2Result; faults surface as
            // SoapException.
            return (XmlNode)Invoke("consultaCadastro2", new object[] { nfeDadosMsg })[0];
        }
    }

    /// <summary>
    /// The field above is typed to this namespace's nfeCabecMsg, so the header always carries the
    /// CadConsultaCadastro2 root namespace.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro2", IsNullable = false)]
    public class nfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

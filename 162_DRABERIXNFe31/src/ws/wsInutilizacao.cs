// SOAP client of the state's NFC-e 3.10 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe31.wsInutilizacao
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    /// <summary>
    /// Calls the version 2 operation nfeInutilizacaoNF2; the NfeInutilizacao3 client calls
    /// nfeInutilizacaoNF under a different namespace.
    /// </summary>
    [WebServiceBinding(Name = "NfeInutilizacao2Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeInutilizacao2")]
    public class NfeInutilizacao2 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Header values go here before each call; nothing in this class fills them.
        /// </summary>
        public nfeCabecMsg nfeCabecMsgValue;

        /// <summary>
        /// The parameter and the result element both take the NfeInutilizacao2 namespace, so the
        /// XmlNode passed in is serialised under it as the bare body.
        /// </summary>
        [SoapHeader("nfeCabecMsgValue")]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NfeInutilizacao2/nfeInutilizacaoNF2", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeInutilizacaoNF2Result", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeInutilizacao2")]
        public XmlNode nfeInutilizacaoNF2([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeInutilizacao2")] XmlNode nfeDadosMsg)
        {
            // Invoke returns the response parts; index 0 is the XmlNode result.
            return (XmlNode)Invoke("nfeInutilizacaoNF2", new object[] { nfeDadosMsg })[0];
        }
    }

    /// <summary>
    /// The XmlRoot namespace matches the binding; the nfeCabecMsg types of the other clients can't
    /// be used here because the field type differs.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeInutilizacao2", IsNullable = false)]
    public class nfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

// SOAP client of the state's NFC-e 3.10 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe31.wsInutilizacao3
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    /// <summary>
    /// Version 3 binding, whose operation is nfeInutilizacaoNF without the 2 suffix used by
    /// NfeInutilizacao2.
    /// </summary>
    [WebServiceBinding(Name = "NfeInutilizacao3Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeInutilizacao3")]
    public class NfeInutilizacao3 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Must carry cUF and versaoDados before the call, as the header is taken from this field
        /// when the request is written.
        /// </summary>
        public nfeCabecMsg nfeCabecMsgValue;

        /// <summary>
        /// Literal, Bare: the XmlNode argument becomes the body element in the NfeInutilizacao3
        /// namespace, and nfeInutilizacaoNFResult is read back as an XmlNode.
        /// </summary>
        [SoapHeader("nfeCabecMsgValue")]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NfeInutilizacao3/nfeInutilizacaoNF", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeInutilizacaoNFResult", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeInutilizacao3")]
        public XmlNode nfeInutilizacaoNF([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeInutilizacao3")] XmlNode nfeDadosMsg)
        {
            // The first element of Invoke's result array is the return value; a SOAP fault is
            // thrown as SoapException.
            return (XmlNode)Invoke("nfeInutilizacaoNF", new object[] { nfeDadosMsg })[0];
        }
    }

    /// <summary>
    /// The header root namespace must match NfeInutilizacao3, which is why this type is declared
    /// again in this namespace.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeInutilizacao3", IsNullable = false)]
    public class nfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

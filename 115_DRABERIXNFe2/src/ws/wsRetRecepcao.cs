// SOAP client of the state's NF-e 2.00 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe2.wsRetRecepcao
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    [WebServiceBinding(Name = "NfeRetRecepcao2Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeRetRecepcao2")]
    public class NfeRetRecepcao2 : SoapHttpClientProtocol
    {
        public nfeCabecMsg nfeCabecMsgValue;

        [SoapHeader("nfeCabecMsgValue")]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NfeRetRecepcao2/nfeRetRecepcao2", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeRetRecepcao2Result", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeRetRecepcao2")]
        public XmlNode nfeRetRecepcao2([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeRetRecepcao2")] XmlNode nfeDadosMsg)
        {
            return (XmlNode)Invoke("nfeRetRecepcao2", new object[] { nfeDadosMsg })[0];
        }
    }

    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeRetRecepcao2", IsNullable = false)]
    public class nfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

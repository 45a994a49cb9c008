// SOAP client of the state's NF-e 4.00 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe40.wsStatusServico
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    [WebServiceBinding(Name = "NFeStatusServico4Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeStatusServico4")]
    public class NFeStatusServico4 : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NFeStatusServico4/nfeStatusServicoNF", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeStatusServico4")]
        public XmlNode nfeStatusServicoNF([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeStatusServico4")] XmlNode nfeDadosMsg)
        {
            return (XmlNode)Invoke("nfeStatusServicoNF", new object[] { nfeDadosMsg })[0];
        }
    }

    public class nfeStatusServicoNFCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal nfeStatusServicoNFCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public XmlNode Result { get { RaiseExceptionIfNecessary(); return (XmlNode)results[0]; } }
    }
}

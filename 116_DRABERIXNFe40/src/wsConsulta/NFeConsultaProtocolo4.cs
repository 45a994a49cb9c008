// SOAP client of the state's NF-e 4.00 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe40.wsConsulta
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    /// <summary>
    /// The binding name and namespace tie this class to the protocol-query port. Each method's
    /// action URI sits under the same namespace.
    /// </summary>
    [WebServiceBinding(Name = "NFeConsultaProtocolo4Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4")]
    public class NFeConsultaProtocolo4 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Document/literal with Bare parameters means the XmlNode is sent directly as the body
        /// element nfeDadosMsg in the service namespace, and the reply is read from nfeResultMsg.
        /// </summary>
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4/nfeConsultaNF", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4")]
        public XmlNode nfeConsultaNF([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4")] XmlNode nfeDadosMsg)
        {
            // Invoke runs synchronously and returns the reply parts as an object array whose first
            // item is the return value. A SOAP fault surfaces as a SoapException.
            return (XmlNode)Invoke("nfeConsultaNF", new object[] { nfeDadosMsg })[0];
        }
    }

    public class nfeConsultaNFCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal nfeConsultaNFCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Result throws the stored error, or throws if the call was cancelled, before reading the
        /// first result.
        /// </summary>
        public XmlNode Result { get { RaiseExceptionIfNecessary(); return (XmlNode)results[0]; } }
    }
}

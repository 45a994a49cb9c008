// SOAP client of the state's NF-e 4.00 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe40.wsRecepcao
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    /// <summary>
    /// The binding name and namespace tie this class to the authorization port. Both operations
    /// below use action URIs under this namespace.
    /// </summary>
    [WebServiceBinding(Name = "NFeAutorizacao4Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")]
    public class NFeAutorizacao4 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Document/literal with Bare parameters means the lot XmlNode is sent directly as the body
        /// element nfeDadosMsg, and the answer is read from nfeResultMsg. EnviaNFe.RecepcaoNFe
        /// sends its signed lot through this method.
        /// </summary>
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4/nfeAutorizacaoLote", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")]
        public XmlNode nfeAutorizacaoLote([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")] XmlNode nfeDadosMsg)
        {
            // Invoke blocks until the state answers and returns the reply parts as an object array
            // whose first item is the return value. A SOAP fault surfaces as a SoapException.
            return (XmlNode)Invoke("nfeAutorizacaoLote", new object[] { nfeDadosMsg })[0];
        }

        /// <summary>
        /// This operation has the same message shape as nfeAutorizacaoLote but uses the
        /// nfeAutorizacaoLoteZip action. Whatever goes inside nfeDadosMsg is left entirely to the
        /// caller.
        /// </summary>
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4/nfeAutorizacaoLoteZip", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")]
        public XmlNode nfeAutorizacaoLoteZip([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")] XmlNode nfeDadosMsg)
        {
            // The call and its result handling mirror nfeAutorizacaoLote; only the operation name
            // passed to Invoke differs.
            return (XmlNode)Invoke("nfeAutorizacaoLoteZip", new object[] { nfeDadosMsg })[0];
        }
    }

    public class nfeAutorizacaoLoteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal nfeAutorizacaoLoteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Result throws the stored error, or throws if the call was cancelled, before casting the
        /// first result.
        /// </summary>
        public XmlNode Result { get { RaiseExceptionIfNecessary(); return (XmlNode)results[0]; } }
    }

    public class nfeAutorizacaoLoteZipCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal nfeAutorizacaoLoteZipCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Result behaves like the one above: it throws the stored error or a cancellation before
        /// casting the first result.
        /// </summary>
        public XmlNode Result { get { RaiseExceptionIfNecessary(); return (XmlNode)results[0]; } }
    }
}

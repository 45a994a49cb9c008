// SOAP client of the state's NF-e 4.00 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe40.wsInutilizacao
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    /// <summary>
    /// The binding name and namespace tie this class to the number-disabling port. The method's
    /// action URI sits under the same namespace.
    /// </summary>
    [WebServiceBinding(Name = "NFeInutilizacao4Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4")]
    public class NFeInutilizacao4 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Document/literal with Bare parameters means the XmlNode is placed directly in the body
        /// as nfeDadosMsg, and the reply is read from nfeResultMsg.
        /// </summary>
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4/nfeInutilizacaoNF", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4")]
        public XmlNode nfeInutilizacaoNF([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4")] XmlNode nfeDadosMsg)
        {
            // Invoke runs synchronously and returns the reply parts as an object array whose first
            // item is the return value. A SOAP fault surfaces as a SoapException.
            return (XmlNode)Invoke("nfeInutilizacaoNF", new object[] { nfeDadosMsg })[0];
        }
    }

    public class nfeInutilizacaoNFCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal nfeInutilizacaoNFCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Result throws the stored error, or throws if the call was cancelled, before returning
        /// the first result.
        /// </summary>
        public XmlNode Result { get { RaiseExceptionIfNecessary(); return (XmlNode)results[0]; } }
    }
}

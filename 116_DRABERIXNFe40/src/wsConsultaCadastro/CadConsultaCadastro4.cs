// SOAP client of the state's NF-e 4.00 web service (only the operations EnviaNFe calls); the URL comes from the per-state XML file.
namespace DRABERIX.NFe40.wsConsultaCadastro
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;

    /// <summary>
    /// The binding name and namespace tie this class to the registry-query port. The method's
    /// action URI sits under the same namespace.
    /// </summary>
    [WebServiceBinding(Name = "CadConsultaCadastro4Soap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4")]
    public class CadConsultaCadastro4 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Document/literal with Bare parameters means the XmlNode goes directly into the body as
        /// nfeDadosMsg, and the answer is taken from the nfeResultMsg element.
        /// </summary>
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4/consultaCadastro", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4")]
        public XmlNode consultaCadastro([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4")] XmlNode nfeDadosMsg)
        {
            // Invoke blocks until the reply arrives and returns its parts as an object array whose
            // first item is the return value. A SOAP fault surfaces as a SoapException.
            return (XmlNode)Invoke("consultaCadastro", new object[] { nfeDadosMsg })[0];
        }
    }

    public class consultaCadastroCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal consultaCadastroCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Result throws the stored error, or throws if the call was cancelled, before it casts the
        /// first result.
        /// </summary>
        public XmlNode Result { get { RaiseExceptionIfNecessary(); return (XmlNode)results[0]; } }
    }
}

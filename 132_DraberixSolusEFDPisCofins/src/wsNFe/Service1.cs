/*
 * Calls the remote getChavesAcesso operation through the SOAP client base class. It sends only the
 * authentication string and unpacks the reply into a result flag, a data array and a message.
 */
namespace Draberix.Solus.EFD.PisCofins.wsNFe
{
    /// <summary>SOAP client of the NF-e key-sync service (115's wsNFe back end, EnviaNFe.getChavesAcesso); Url comes from PARAM_VENDAS.</summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "Service1Soap", Namespace = "http://tempuri.org/")]
    public partial class Service1 : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getChavesAcesso", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool getChavesAcesso(string autenticacao, out ralmefenDadosNFe[] dados, out string msg)
        {
            // Invoke returns the wrapped response parts in order: the bool return value first,
            // then the out values dados and msg. That is why results[0] is read last, as the
            // return value.
            object[] results = this.Invoke("getChavesAcesso", new object[] { autenticacao });
            dados = (ralmefenDadosNFe[])results[1];
            msg = (string)results[2];
            return (bool)results[0];
        }
    }
}

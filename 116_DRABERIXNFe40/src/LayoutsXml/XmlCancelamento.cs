/*
 * Builds and signs the cancellation request XML: AddCancelamento registers one CancelamentoNFe for
 * the cancNFe and infCanc tables, and getXml renders the base document, signs its infCanc element
 * with the stored certificate and returns the signed document.
 */
using System.Xml;
using DRABERIX.NFe40.Classes;
namespace DRABERIX.NFe40.LayoutsXml
{
    internal class XmlCancelamento : XmlBase
    {
        #region Declaracao de objetos

        private System.Security.Cryptography.X509Certificates.X509Certificate2 X509Cert;

        #endregion

        #region Construtores

        public XmlCancelamento(ConfigXml cfg, System.Security.Cryptography.X509Certificates.X509Certificate2 x509Cert)
            : base(cfg, Classes.Enumerados.TipoArquivo.Cancelamento)
        {
            ReturnTable = "infCanc";
            X509Cert = x509Cert;
        }

        #endregion

        public void AddCancelamento(CancelamentoNFe can)
        {            
            // One object feeds both tables, so both read the same values.
            Add("cancNFe",can);
            Add("infCanc",can);
        }

        public override XmlDocument getXml()
        {            
            string strXml = base.getXml(true).OuterXml;
            clsAssinaturaDigital.Assinatura.AssinaXml(strXml, EnmNomesTabelas.infCanc.ToString(), X509Cert);            
            // The signed document is read back from Assinatura after AssinaXml, so this read must
            // follow that call.
            return clsAssinaturaDigital.Assinatura.XMLDocAssinado;
        }
    }
}

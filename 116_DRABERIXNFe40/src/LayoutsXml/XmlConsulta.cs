/*
 * Builds the NF-e status query. consSitNFe holds the data version, the CONSULTAR service code, the
 * environment and the access key. AddStatus registers it for the consSitNFe table, which is also
 * the return table. getXml returns the base document as rendered, without the signing step used
 * for cancellation and inutilization.
 */
using DRABERIX.NFe40.Classes;

namespace DRABERIX.NFe40.LayoutsXml
{
    public class XmlConsulta : XmlBase
    {
        #region Declaracao de objetos

        private System.Security.Cryptography.X509Certificates.X509Certificate2 X509Cert;
        

        #endregion

        #region Construtores

        public XmlConsulta(ConfigXml cfg, System.Security.Cryptography.X509Certificates.X509Certificate2 x509Cert)
            : base(cfg, Classes.Enumerados.TipoArquivo.Consulta)
        {
            ReturnTable = "consSitNFe";
            X509Cert = x509Cert;
        }

        #endregion

        public void AddStatus(consSitNFe cons)
        {
            Add("consSitNFe", cons);
        }

        public override System.Xml.XmlDocument getXml()
        {                        
            return base.getXml();
        }

        public class consSitNFe
        {
            public consSitNFe(ConfigXml cfg, string aChave)
            {
                Versao = cfg.VersaoDados;
                Servico = "CONSULTAR";
                // producao maps to "1"; every other environment maps to "2".
                Ambiente = cfg.Ambiente == DRABERIX.NFe40.Classes.Enumerados.TipoAmbiente.producao ? "1" : "2";
                ChaveNFe = aChave;
            }

            #region Propriedades do XML do Servico Consulta

            public string Versao { get; set; }
            public string Ambiente { get; set; }
            public string Servico { get; set; }
            public string ChaveNFe { get; set; }

            #endregion
        }
    }
}

/*
 * Ties XmlBase to the EnviNFe type with no return table, and exposes the configured data version.
 */
using DRABERIX.NFe2.CLASSES;

namespace DRABERIX.NFe2.LayoutsXml
{
   public class XmlEnviNFe : XmlBase
   {
       public XmlEnviNFe(ConfigXml cfg) : base(cfg, EnmTipoArquivo.EnviNFe)
       {
           this.ReturnTable = "";
       }

       public string getVersao()
       {
           return this.Config.VersaoDados;
       }
   }
}

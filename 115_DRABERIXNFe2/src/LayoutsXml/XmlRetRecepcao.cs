/*
 * Builds the consReciNFe request for a receipt number, registered through AddStatus; replies are
 * read from the retConsReciNFe table.
 */
using DRABERIX.NFe2.CLASSES;
using clsAssinaturaDigital;
using System.Security.Cryptography.X509Certificates;

namespace DRABERIX.NFe2.LayoutsXml
{
  public class XmlRetRecepcao : XmlBase
  {
    public XmlRetRecepcao(ConfigXml cfg)
      : base(cfg, EnmTipoArquivo.RetRecepcao)
    {
      this.ReturnTable = "retConsReciNFe";
    }

    public void AddStatus(consReciNFe ret)
    {
      this.Add("consReciNFe", ret);
    }

    public class consReciNFe
    {
      public consReciNFe(ConfigXml cfg, string aNrRecibo)
      {
        Versao   = cfg.VersaoDados;
        // Production maps to "1"; any other environment maps to "2".
        Ambiente = (cfg.Ambiente == EnmTipoAmbiente.PRODUCAO) ? "1" : "2";
        NrRecibo = aNrRecibo;
      }

      public string Versao { get; set; }
      public string Ambiente { get; set; }
      public string NrRecibo { get; set; }
    }
    
  }
}

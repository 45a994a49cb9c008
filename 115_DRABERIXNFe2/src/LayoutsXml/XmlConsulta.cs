/*
 * Builds the NFe status query request (consSitNFe) for one access key. getXml returns the base
 * document unchanged, with no signing step.
 */
using DRABERIX.NFe2.CLASSES;

namespace DRABERIX.NFe2.LayoutsXml
{
  public class XmlConsulta : XmlBase
  {
    private string nomeCertificado = "";

    public XmlConsulta(ConfigXml cfg, string nomeCertificado)
      : base(cfg, EnmTipoArquivo.Consulta)
    {
      this.ReturnTable = "consSitNFe";
      this.nomeCertificado = nomeCertificado;
    }

    public void AddStatus(consSitNFe cons)
    {
      // Only the single consSitNFe element is registered; no inner table is added.
      this.Add("consSitNFe", cons);
    }

    public override System.Xml.XmlDocument getXml()
    {
      return base.getXml();
    }
    public class consSitNFe
    {
      public consSitNFe(ConfigXml cfg, string aChave)
      {
        Versao  = cfg.VersaoDados;
        Servico = "CONSULTAR";
        // Production maps to "1"; every other environment maps to "2".
        Ambiente = (cfg.Ambiente == EnmTipoAmbiente.PRODUCAO) ? "1" : "2";
        ChaveNFe = aChave;
      }

      public string Versao    { get; set; }
      public string Ambiente  { get; set; }
      public string Servico   { get; set; }
      public string ChaveNFe  { get; set; }
    }
  }
}

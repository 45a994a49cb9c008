/*
 * Builds and signs the NFe cancellation request. The caller fills a cancNFe, registers it through
 * AddCancelamento, then calls getXml. getXml renders the base document, signs its infCanc element
 * with the certificate found under the stored name, and returns the signed document read back from
 * Assinatura.
 */
using System.Xml;
using DRABERIX.NFe2.CLASSES;
using DRABERIX.NFe2.LayoutsXml;
using clsAssinaturaDigital;
using System.Security.Cryptography.X509Certificates;



namespace DRABERIX.NFe2.LayoutsXml
{
  class XmlCancelamento : XmlBase
  {
    private string nomeCertificado = "";
    public XmlCancelamento(ConfigXml cfg, string nomeCertificado)
      : base(cfg, EnmTipoArquivo.Cancelamento)
    {
      this.ReturnTable = "infCanc";
      this.nomeCertificado = nomeCertificado;
    }

    /// <summary>
    /// Registers the same object under the outer cancNFe name and the inner infCanc name, parent
    /// first.
    /// </summary>
    public void AddCancelamento(cancNFe can)
    {
      this.Add("cancNFe", can);
      this.Add("infCanc", can);
    }

    public override XmlDocument getXml()
    {
      var x = this.getXml(true);
      string xmlIn = x.OuterXml;

      // Assinar does not return the signed result; it is read from Assinatura's XMLDocAssinado
      // after this call.
      Assinatura.Assinar(xmlIn, EnmNomesTabelas.infCanc.ToString(), Certificado.BuscaCertificado(this.nomeCertificado));

      return Assinatura.XMLDocAssinado;
    }

    public class cancNFe
    {
      public cancNFe(ConfigXml cfg, string aProtocolo, string aJustificativa, string chaveAcesso)
      {
        Versao = cfg.VersaoDados;
        // Production maps to "1"; any other environment maps to "2".
        Ambiente = (cfg.Ambiente == EnmTipoAmbiente.PRODUCAO) ? "1" : "2";
        Servico = "CANCELAR";
        Protocolo = aProtocolo;
        Justificativa = aJustificativa;
        ChaveNFe = chaveAcesso;

        // The Id is the access key with "ID" in front, so a key K gives "IDK".
        Id = "ID" + ChaveNFe;
      }

      public string    Id                   { get;set; }
      public string    Versao               { get; set; }
      public string    Ambiente             { get; set; }
      public string    Servico              { get; set; }
      public string    ChaveNFe             { get; set; }
      public string    Protocolo            { get; set; }
      public string    Justificativa        { get; set; }
    }
  }
}

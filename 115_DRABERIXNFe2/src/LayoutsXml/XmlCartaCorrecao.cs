/*
 * Builds, signs and wraps a correction letter event, and reads the service's reply. The caller
 * fills an envEvento, registers it with AddCartaCorrecao, and calls formaXml with a batch id.
 * formaXml renders the base document and signs its infEvento element. It then reshapes the signed
 * text so the signature follows the closed infEvento, and wraps the result in evento and envEvento
 * tags. Retorno later turns the reply into a SitRetorno using the evento table.
 */
using System;
using DRABERIX.NFe2.CLASSES;
using clsAssinaturaDigital;
using System.Security.Cryptography.X509Certificates;
using System.Xml;


namespace DRABERIX.NFe2.LayoutsXml
{
  public class XmlCartaCorrecao : XmlBase
  {
    private string nomeCertificado = "";

    public XmlCartaCorrecao(ConfigXml cfg, string nomeCertificado)
      : base(cfg, EnmTipoArquivo.RecepcaoEventoCCe)
    {
      this.ReturnTable = "evento";
      this.nomeCertificado = nomeCertificado;
    }

    public void AddCartaCorrecao(envEvento carta)
    {
      // The same object feeds both infEvento and its detEvento child, parent first.
      this.Add("infEvento", carta);
      this.Add("detEvento", carta);
    }


    public string formaXml(string idLote)
    {
      var x = this.getXml(true);
      string xmlIn = x.OuterXml;

      Assinatura.Assinar(xmlIn, EnmNomesTabelas.infEvento.ToString(), Certificado.BuscaCertificado(this.nomeCertificado));

      // Version "1.00" is used for both the evento and the envEvento wrappers.
      string xml = this.geraTagEvento("1.00", idLote, Assinatura.XMLDocAssinado);
      
      return xml;
    }


    #region ------------- Funções de Retorno ------------------------------------------------
    public override SitRetorno Retorno(XmlDocument xml, EnmTipoArquivo tipoTransacao, int idnota)
    {
      try
      {
        XmlDocument doc = new XmlDocument();

        // The payload comes from the first child's inner XML when the document has nodes, and
        // otherwise from its text, so both a wrapped reply and a text-only reply are parsed.
        doc.LoadXml(((xml.ChildNodes.Count > 0) ? xml.FirstChild.InnerXml : xml.InnerText));

        XmlRetorno RetCarta = new XmlRetorno(doc, ReturnTable);

        int status = RetCarta.getValue("cStat").ToInt();
        // Only cStat 135 or 136 counts as success: 135 gives true, 128 gives false.
        bool sucesso = status >= 135 && status <= 136;
        string motivo = RetCarta.getValue("xMotivo").ToString();

        return new SitRetorno(sucesso, status, motivo, tipoTransacao, idnota);
      }
      catch (Exception ex)
      {
        // Any failure is logged to Erros and reported as an unsuccessful result with status 0 and
        // the exception message.
        Erros.Add("Erro na função de retorno de status da carta de correção. " + ex.Message);
        return new SitRetorno(false, 0, "Erro na função de retorno de status da carta de correção. " + ex.Message, tipoTransacao, idnota);
      }
    }
    #endregion


    /// <summary>
    /// Envolve o conteúdo na TAG envEvento de acordo com as especificações do SEFAZ.
    /// </summary>
    /// <returns>string</returns>
    private string geraTagEnvEvento(string versao, string idLote, string conteudoEnvEvento)
    {
      // For example, versao "1.00", idLote "7" and content C give <envEvento versao="1.00"
      // xmlns=...><idLote>7</idLote>C</envEvento>.
      string tag = "<envEvento versao=\"" + versao + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><idLote>" + idLote.ToString() + "</idLote>" + conteudoEnvEvento + "</envEvento>";

      return tag;
    }


    /// <summary>
    /// Fecha as TAGs infEvento e detEvento de acordo com as especificações do SEFAZ.
    /// </summary>
    /// <returns>string</returns>
    private string geraTagEvento(string versao, string idLote, System.Xml.XmlDocument xml)
    {
      // Expects the signed text to hold the Signature element before the closing infEvento tag.
      // For example, "<infEvento><detEvento/><Signature xmlns=..>S</Signature></infEvento>"
      // becomes "<infEvento><detEvento/></infEvento><Signature xmlns=..>S</Signature>", which
      // moves the signature out as a sibling. Text after the original closing tag is not carried
      // over.
      int inicio = xml.InnerXml.IndexOf("<Signature xmlns");
      int fim = xml.InnerXml.IndexOf("</infEvento>");
      string detEvento = xml.InnerXml.Substring(inicio, fim - inicio);

      string infCte = xml.InnerXml.Substring(0, inicio) + "</infEvento>";

      string eve = infCte + detEvento;

      string evento = "<evento versao=\"" + versao + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" + eve + "</evento>";

      evento = this.geraTagEnvEvento(versao, idLote, evento);

      return evento;
    }
    
    
    
    
    
    
    public class envEvento
    {
      public envEvento() { }
      /// <summary>
      /// Presets only Ambiente and Versao. The parameterless constructor leaves every field null
      /// for the caller to fill.
      /// </summary>
      public envEvento(ConfigXml cfg)
      {
        Ambiente = (cfg.Ambiente == EnmTipoAmbiente.PRODUCAO) ? "1" : "2";
        Versao = "1.00";
      }

      public string    Id              { get; set; }
      public string    Orgao           { get; set; }
      public string    Ambiente        { get; set; }
      public string    CNPJ            { get; set; }
      public string    CPF             { get; set; }
      public string    ChaveAcesso     { get; set; }
      public string    DataHora        { get; set; }
      public string    Tipo            { get; set; }
      public string    NumSeq          { get; set; }
      public string    VersaoEvento    { get; set; }
      public string    Versao          { get; set; }
      public string    Descricao       { get; set; }
      public string    Correcao        { get; set; }
      public string    Condicao        { get; set; }
      public string    IdLote          { get; set; }
    }
  }
}

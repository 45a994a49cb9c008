/*
 * Builds and signs a request to disable a range of NFe numbers, and reads the reply. The caller
 * fills an inutNFe, registers it with AddInutilizacao and calls getXml. getXml renders the base
 * document, signs infInut with the certificate found by the stored name, and returns Assinatura's
 * signed document. Retorno unwraps the reply and judges success from cStat in the infInut table.
 */
using System;
using DRABERIX.NFe2.CLASSES;
using clsAssinaturaDigital;
using Draberix.Serialization;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Draberix.Database;

namespace DRABERIX.NFe2.LayoutsXml
{
  public class XmlInutilizacao : XmlBase
  {
    private string nomeCertificado = "";
    public XmlInutilizacao(ConfigXml cfg, string nomeCertificado)
      : base(cfg, EnmTipoArquivo.Inutilizacao)
    {
      this.ReturnTable = "infInut";
      this.nomeCertificado = nomeCertificado;
    }

    public void AddInutilizacao(inutNFe inut)
    {
      // The outer inutNFe goes first, then the inner infInut, both from the same object.
      Add("inutNFe", inut);
      Add("infInut", inut);
    }

    public override XmlDocument getXml()
    {
      var x = this.getXml(true);
      string xmlIn = x.OuterXml;

      Assinatura.Assinar(xmlIn, EnmNomesTabelas.infInut.ToString(), Certificado.BuscaCertificado(this.nomeCertificado));

      return Assinatura.XMLDocAssinado;
    }

    #region ------------- Funções de Retorno ------------------------------------------------
    public override SitRetorno Retorno(XmlDocument xml, EnmTipoArquivo tipoTransacao, int idnota)
    {
      try
      {
        XmlDocument doc = new XmlDocument();

        // Takes the first child's inner XML when there are nodes and the text otherwise, so both a
        // wrapped reply and a text-only reply parse.
        doc.LoadXml(((xml.ChildNodes.Count > 0) ? xml.FirstChild.InnerXml : xml.InnerText));

        XmlRetorno RetInutilizacao = new XmlRetorno(doc, ReturnTable);

        int status = RetInutilizacao.getValue("cStat").ToInt();
        // Success is a cStat from 100 to 112, or exactly 563: 102 and 563 give true, 113 gives
        // false.
        bool sucesso = (status >= 100 && status <= 112) || status == 563;
        string motivo = RetInutilizacao.getValue("xMotivo").ToString();

        return new SitRetorno(sucesso, status, motivo, tipoTransacao, idnota);
      }
      catch (Exception ex)
      {
        Erros.Add("Erro na função de retorno de status da inutilização . " + ex.Message);
        return new SitRetorno(false, 0, "Erro na função de retorno de status da inutilização. " + ex.Message, tipoTransacao, idnota);
      }
    }
    #endregion

    #region ------------- Funcoes Internas --------------------------------------------------
    public class inutNFe
    {
      public inutNFe() { }
      /// <summary>
      /// Sets only Ambiente ("1" for production, "2" otherwise), Versao and Servico. Id, UF, Ano,
      /// CNPJ, model, series, range and Justificativa stay null until the caller sets them.
      /// </summary>
      public inutNFe(ConfigXml cfg)
      {
        Ambiente = (cfg.Ambiente == EnmTipoAmbiente.PRODUCAO) ? "1" : "2";
        Versao = cfg.VersaoDados;
        Servico = "INUTILIZAR";
      }

      public string Versao { get; set; }
      public string Id { get; set; }
      public string Ambiente { get; set; }
      public string Servico { get; set; }
      public string UF { get; set; }
      public string Ano { get; set; }
      public string CNPJ { get; set; }
      public string ModeloNFe { get; set; }
      public string SerieNFe { get; set; }
      public string NrInicial { get; set; }
      public string NrFinal { get; set; }
      public string Justificativa { get; set; }
    } 
    #endregion
  }
}

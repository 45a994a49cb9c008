/*
 * Builds the registration lookup (CONS-CAD) request from a DADOSCADASTRO and reads the reply
 * status. The caller builds a ConsCad, registers it with AddStatus and sends the base document. It
 * then passes the reply to Retorno, which reads cStat and xMotivo from the infCons table and logs
 * any failure to Erros.
 */
using System;
using DRABERIX.NFe2.CLASSES;

namespace DRABERIX.NFe2.LayoutsXml
{
  public class XmlConsCadastro : XmlBase
  {
    private string nomeCertificado = "";
    public XmlConsCadastro(ConfigXml cfg, string nomeCertificado)
      : base(cfg, EnmTipoArquivo.ConsCadastro)
    {
      this.ReturnTable = "infCons";
      this.nomeCertificado = nomeCertificado;
    }

    public void AddStatus(ConsCad cons)
    {
      // Registers the same object under the outer ConsCad name and the inner infCons name, parent
      // first.
      this.Add("ConsCad", cons);
      this.Add("infCons", cons);
    }


    public SitRetorno Retorno(System.Xml.XmlDocument xml)
    {
      try
      {
        // Unlike the signed request types, this reply's child nodes are used directly, with no
        // unwrapping of an inner XML string.
        XmlRetorno xmlret = new XmlRetorno(xml.ChildNodes, ReturnTable);

        int status = xmlret.getValue("cStat").ToInt();
        int codstatus = status;
		string motivo = xmlret.getValue("xMotivo").ToString();
        // A cStat from 100 to 112 inclusive is success: 111 gives true, 259 gives false. The
        // result always carries -1 as its note id.
        bool sucesso = status >= 100 && status <= 112;
		

        return new SitRetorno(sucesso, codstatus, motivo, EnmTipoArquivo.ConsCadastro, -1);

      }
      catch (Exception e)
      {
        Erros.Add("Erro na função de retorno de status da consulta de cadastro. " + e.Message);
        return new SitRetorno(false, 0, "Erro na função de retorno de status da consulta de cadastro. " + e.Message, EnmTipoArquivo.ConsCadastro, -1);
      }
    }

    #region Funcoes Internas
    public class ConsCad
    {
      public ConsCad(ConfigXml cfg, DADOSCADASTRO cadastro)
      {
        Versao  = cfg.VersaoDados;        
        Servico = "CONS-CAD";

        // UF is copied as given, with no empty-to-null step.
        UF      = cadastro.CONS_UF;

        //Se for vazia, passa nulo se não o ws reclama que há um caracter inválido
        IE      = string.IsNullOrEmpty(cadastro.CONS_IE)   ? null : cadastro.CONS_IE;
        CNPJ    = string.IsNullOrEmpty(cadastro.CONS_CNPJ) ? null : cadastro.CONS_CNPJ;        
        CPF     = string.IsNullOrEmpty(cadastro.CONS_CPF)  ? null : cadastro.CONS_CPF;

      }

      public string Versao    { get; set; }
      public string Servico   { get; set; }
      public string UF        { get; set; }
      public string IE        { get; set; }
      public string CNPJ      { get; set; }
      public string CPF       { get; set; }
    }
    #endregion
  }
}

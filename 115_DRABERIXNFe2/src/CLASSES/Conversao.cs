using System;
using System.Collections.Generic;

using Draberix.Database;

namespace DRABERIX.NFe2.CLASSES
{
  /// <summary>
  /// Each converter hides conversion errors and returns a default value instead, so a bad value
  /// cannot be told apart from a real 0, "" or false.
  /// </summary>
  public static class Conversao
  {
    /// <summary>
    /// Função para converter os valores de um objeto tipado em inteiro
    /// retorna 0 caso aconteça algum erro
    /// </summary>
    public static int Int(object valor)
    {
      try
      {
        return Convert.ToInt32(valor);
      }
      catch
      {
        // Non-numeric text, overflow and invalid casts all return 0; a null value gives 0 through
        // Convert.
        return 0;
      }
    }

    /// <summary>
    /// Função para converter os valores de um objeto tipado em string
    /// retorna "" caso aconteça algum erro
    /// </summary>
    public static string String(object valor)
    {
      try
      {
        return Convert.ToString(valor);
      }
      catch
      {
        return "";
      }
    }

    /// <summary>
    /// Função para converter os valores de um objeto tipado em decimal
    /// retorna 0.00 caso aconteça algum erro
    /// </summary>
    public static decimal Decimal(object valor)
    {
      try
      {
        return Convert.ToDecimal(valor);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Função para converter os valores de um objeto tipado em booleano
    /// retorna false caso aconteça algum erro
    /// valores aceitos por "True" 
    /// - S
    /// </summary>
    public static bool Bool(object valor)
    {
      try
      {
        if (valor is bool)
          return (bool)valor;

        // Any other non-empty value is compared as text, so the text "True" or "1" gives false; only "S"
        // in any case gives true.
        string val = String(valor);

        if (val != "")
        {
          // Alguns bancos de dados irão fornecer os valores 
          // booleanos em forma de string, estes valores devem
          // ser convertidos de forma manual, para não acontecer
          // erros na convertão. Lembre-se:
          // TRUE =  S
          if (val.ToUpper() == "S")
            return true;
          else
            return false;
        }
        else
        {
          // Reached only when the string form is empty, such as for null, which Convert turns into
          // false.
          return Convert.ToBoolean(valor);
        }
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Função para converter os valores de um objeto tipado em data
    /// retorna a data atual caso aconteça algum erro
    /// </summary>
    public static DateTime Datetime(object valor)
    {
      try
      {
        return Convert.ToDateTime(valor);
      }
      catch
      {
        // A bad date silently becomes the current time, not a fixed sentinel value.
        return DateTime.Now;
      }
    }    
  }


  /// <summary>
  /// Classe que mapeia o resultado que vem do WS CONS-CAD
  /// </summary>
  [Serializable]
  public class DADOSCADASTRO
  {
    public DADOSCADASTRO() { }

    public int       RESP_CODSTATUS {get;set;}
    public string    RESP_MOTIVO {get;set;}

    public string    CONS_UF {get;set;}
    public string    CONS_IE { get; set; }
    public string    CONS_CNPJ { get; set; }
    public string    CONS_CPF { get; set; }

    public DateTime  RESP_DHPROCESS {get;set;}
    public string    RESP_UF_ATENDEU {get;set;}
    public string    RESP_IE {get;set;}
    public string    RESP_CNPJ {get;set;}
    public string    RESP_CPF {get;set;}
    public string    RESP_UF {get;set;}
    public string    RESP_SITUACAO {get;set;}

    public string    RESP_NOME {get;set;}
    public string    RESP_FANTASIA {get;set;}
    public string    RESP_REGIMEAPURACAO {get;set;}
    public string    RESP_CNAE {get;set;}
    public string    RESP_INICIOATIVIDADE {get;set;}
    public string    RESP_ULTIMAMODIFICACAO {get;set;}

    public string    RESP_LOGRADOURO {get;set;}
    public string    RESP_NUMERO {get;set;}
    public string    RESP_COMPLEMENTO {get;set;}
    public string    RESP_BAIRRO {get;set;}
    public string    RESP_CODIGBEMUN {get;set;}
    public string    RESP_MUNICIPIO {get;set;}
    public string    RESP_CEP {get;set;}

    public string    RESP_INDCREDNFE {get;set;}
  }

  /// <summary>
  /// Classe que mantém os dados que serão enviados depois de serem gerados os XMLs
  /// </summary>
  [Serializable]
  public class PACOTEENVIO
  {
    /// <summary>
    /// Every part starts out as an empty object or list, so the getters never return null unless a
    /// setter assigns one.
    /// </summary>
    private DRABERIX.NFe2.NOTA _nota = new DRABERIX.NFe2.NOTA();
    private DRABERIX.NFe2.FATURA _fatura = new DRABERIX.NFe2.FATURA();
    private DRABERIX.NFe2.DESTINATARIO _destinatario = new DRABERIX.NFe2.DESTINATARIO();
    private DRABERIX.NFe2.TRANSPORTADORA _transportadora = new DRABERIX.NFe2.TRANSPORTADORA();
    private DRABERIX.NFe2.TOTAL _total = new DRABERIX.NFe2.TOTAL();
    private List<DRABERIX.NFe2.CLASSES.DADOSPRODUTO> _dadosProduto = new List<DRABERIX.NFe2.CLASSES.DADOSPRODUTO>();
    private List<DRABERIX.NFe2.DUPLICATA> _duplicata = new List<DRABERIX.NFe2.DUPLICATA>();
    private List<DRABERIX.NFe2.FORMAPGTO> _pagamento = new List<DRABERIX.NFe2.FORMAPGTO>();
    private List<DRABERIX.NFe2.REFECF> _refecf = new List<DRABERIX.NFe2.REFECF>();
    private List<DRABERIX.NFe2.REFNF> _refnf = new List<DRABERIX.NFe2.REFNF>();
    private DRABERIX.NFe2.RETIRADA _retirada = new DRABERIX.NFe2.RETIRADA();
    private DRABERIX.NFe2.EMITENTE _emitente = new DRABERIX.NFe2.EMITENTE();
    private DRABERIX.NFe2.ENTREGA _entrega = new DRABERIX.NFe2.ENTREGA();
    private String _assinatura = "";

    public PACOTEENVIO() { }

    public DRABERIX.NFe2.NOTA Nota
    {
      get { return _nota; }
      set { _nota = value; }
    }

    public List<DRABERIX.NFe2.CLASSES.DADOSPRODUTO> DadosProduto
    {
      get { return _dadosProduto; }
      set { _dadosProduto = value; }
    }

    public List<DRABERIX.NFe2.DUPLICATA> Duplicata
    {
      get { return _duplicata; }
      set { _duplicata = value; }
    }

    public List<DRABERIX.NFe2.FORMAPGTO> FormasPgto
    {
      get { return _pagamento; }
      set { _pagamento = value; }
    }

    public DRABERIX.NFe2.FATURA Fatura
    {
      get { return _fatura; }
      set { _fatura = value; }
    }

    public DRABERIX.NFe2.DESTINATARIO Destinatario
    {
      get { return _destinatario; }
      set { _destinatario = value; }
    }

    public DRABERIX.NFe2.TRANSPORTADORA Transportadora
    {
      get { return _transportadora; }
      set { _transportadora = value; }
    }

    public DRABERIX.NFe2.TOTAL Total
    {
      get { return _total; }
      set { _total = value; }
    }

    public List<DRABERIX.NFe2.REFNF> RefNF
    {
      get { return _refnf; }
      set { _refnf = value; }
    }

    public List<DRABERIX.NFe2.REFECF> RefECF
    {
      get { return _refecf; }
      set { _refecf = value; }
    }

    public DRABERIX.NFe2.RETIRADA Retirada
    {
      get { return _retirada; }
      set { _retirada = value; }
    }

    public DRABERIX.NFe2.EMITENTE Emitente
    {
      get { return _emitente; }
      set { _emitente = value; }
    }

    public DRABERIX.NFe2.ENTREGA Entrega
    {
      get { return _entrega; }
      set { _entrega = value; }
    }

    public String Assinatura
    {
      get { return _assinatura; }
      set { _assinatura = value; }
    }
  }
}

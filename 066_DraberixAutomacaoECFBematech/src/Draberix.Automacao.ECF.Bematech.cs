/*
 * Driver code for a printer that validates a port name, caches the device's rate, payment form and
 * non-fiscal totalizer lists, and turns raw device replies into usable values. VerificaPortaCom
 * accepts "USB" or any name the machine reports as a serial port. LeituraAliqFpgtosTnfs fills each
 * of the three cache fields from its LeCadastro method only while that field is null.
 * PreencheArrayDeFormasPagto parses a comma-separated payment form reply into trimmed names, and
 * the two PreencherAliquotas methods copy rate strings into the numbered TI and TS slots of an
 * AliquotasIF. RetornoImpressora reads ACK, ST1, ST2 and ST3 through BemaFi and reduces them to
 * one MensagemIF, with later codes taking precedence over earlier ones.
 */
using System;
using System.IO.Ports;
using System.Linq;
using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Structs;
using Draberix.Framework;



namespace Draberix.Automacao.ECF.Bematech
{
  #region BemaECF2100

  /// <summary>
  /// Classe para implementação do driver Bematech para o MP-2100 TH.
  /// </summary>
  public partial class BemaECF2100 : BemaECF, IECF
  {
    #region Propriedades

    /// <summary>
    /// Objeto que contém as informações sobre a configuração do ECF.
    /// </summary>
    public new ICFGECF Configuracao
    {
      // Hides the base Configuracao with new, so callers that use the base type read the base
      // member, not this field.
      get { return configuracao; }
      // Because of the as cast, assigning an ICFGECF that is not a BemaCFG stores null instead of
      // throwing, and the getter then returns null.
      set { configuracao = value as BemaCFG; }
    }
    /// <summary>
    /// This starts as null, but the constructor replaces it, so a fresh instance always has a
    /// BemaCFG until a setter call changes it.
    /// </summary>
    private BemaCFG configuracao = null;

    /// <summary>
    /// Armazena o fabricante
    /// </summary>
    private string bematech = "Bematech";

    /// <summary>
    /// Guarda as alíquotas
    /// </summary>
    public AliquotasIF aliquotas = null;

    /// <summary>
    /// Guarda as formas de pagamento.
    /// </summary>
    public string[] fpgtos = null;

    /// <summary>
    /// Guarda os totalizadores não fiscais.
    /// </summary>
    private string[] tnfs = null;

    /// <summary>
    /// Impedir que o último item receba alguma ação
    /// de modificação de quantidade.
    /// </summary>
    private int UltimoItemNF = 0;

    #endregion

    #region Construtor

    /// <summary>
    /// Inicializa a instância da classe BemaECF2100.
    /// </summary>
    public BemaECF2100()
    {
      // Gives Configuracao a usable default, so code can read it before any configuration is
      // assigned.
      this.configuracao = new BemaCFG();
    }

    #endregion

    #region Conexão e Validação da Porta COM

    /// <summary>
    /// Verifica se a porta de comunicação com a Impressora é valida.
    /// </summary>
    /// <param name="porta">porta para efetuar a comunicação com a impressora.</param>
    /// <returns>A porta é configurada e valida.</returns>
    private static RetornoIF VerificaPortaCom(string porta)
    {
      // The -1 message is only a starting value, because each of the three branches below
      // overwrites Retorno.
      RetornoIF r = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1), };

      // SerialPort.GetPortNames returns the serial port names registered on this computer, for
      // example "COM1" and "COM3".
      string[] ports = SerialPort.GetPortNames();

      // porta must not be null, since ToUpper is called on it. "usb" and "Usb" are accepted here
      // without any look at the port list.
      if (porta.ToUpper() == "USB")
      {
        r.Retorno = RetornoIF.RetornaMensagem(1);
      }
      else if (ports.Any(x => x.Equals(porta)))
      {
        // This is reached only on an exact match. string.Equals compares ordinally and
        // case-sensitively, so "com1" does not match a listed "COM1", even though USB is matched
        // without regard to case.
        r.Retorno = RetornoIF.RetornaMensagem(1);
      }
      else
      {
        // On failure the result carries message 0 as Retorno and message 258 in Erros, so callers
        // can inspect either.
        r.Retorno = RetornoIF.RetornaMensagem(000);
        r.Erros.Add(RetornoIF.RetornaMensagem(258));
      }

      // The caller gets message 1 for success, or message 0 with an added 258 entry for an unknown
      // port.
      return r;
    }

    #endregion

    /// <summary>
    /// Alimenta as variáveis internas da classe principal com os cadastros do ECF
    /// </summary>
    private void LeituraAliqFpgtosTnfs()
    {
      // Each cache is loaded only while it is null, so repeated calls reach the device once per
      // list. Setting a field back to null forces it to be read again on the next call. The out
      // arguments write straight into the fields.
      if (this.aliquotas == null)
        this.LeCadastroAliquotas(out this.aliquotas);

      if (this.fpgtos == null)
        this.LeCadastroFormasPagto(out this.fpgtos);

      if (this.tnfs == null)
        this.LeCadastroTotalizadoresNaoFiscais(out this.tnfs);
    }

    #region Formas de Pagto

    /// <summary>
    /// Armazena os formas de pagamentos.
    /// </summary>
    /// <param name="formasPagto">lista de formas de pagamento.</param>
    private static string[] PreencheArrayDeFormasPagto(string formasPagto)
    {
      // Calling the AsString extension on a null reference is legal, because extension methods
      // compile to static calls. Its result replaces null or empty input before Split runs.
      if (string.IsNullOrEmpty(formasPagto)) formasPagto = formasPagto.AsString();
      // Each comma-separated field is one record. The loop below reads only the first 16
      // characters of each field as the name.
      string[] fp1 = formasPagto.Split(',');

      int tam = fp1.Length;
      // The last two comma-separated fields are always dropped; fewer than two fields give no
      // name slots. For example, 5 fields give 3 name slots.
      string[] fp2 = new string[Math.Max(tam - 2, 0)];
      // Counts only slots whose name is not blank after trimming. This count sizes the result
      // array.
      int qtdFpgtos = 0;
      // Stops two fields short of the end, matching the fp2 size above. With 5 fields, x runs over
      // 0, 1 and 2.
      for (int x = 0; x < tam - 2; x++)
      {
        // Every field read here must be at least 16 characters long, or Substring throws
        // ArgumentOutOfRangeException.
        fp2[x] = fp1[x].Substring(0, 16);
        if (fp2[x].Trim().IsNotNullOrEmpty()) qtdFpgtos++;
      }

      // With name slots "DINHEIRO" padded to 16, "CHEQUE" padded to 16, and a blank 16-space slot,
      // qtdFpgtos is 2, so fp3 has length 2.
      string[] fp3 = new string[qtdFpgtos];
      for (int y = 0; y < qtdFpgtos; y++)
      {
        // Takes the first qtdFpgtos slots in order and trims the padding. In the example above
        // this gives {"DINHEIRO", "CHEQUE"}.
        fp3[y] = fp2[y].Trim();
      }

      // Empty or too-short input (fewer than three fields, or all names blank) yields an empty
      // array, not null.
      return fp3;
    }

    #endregion

    #region Aliquotas

    /// <summary>
    /// Colocar as Aliquotas em seu devido lugar para uso posterior.
    /// </summary>
    /// <param name="lista"></param>
    private static void PreencherAliquotasIcms(string[] lista, ref AliquotasIF aliquotas)
    {
      // A null list leaves aliquotas untouched. When lista has entries, aliquotas must already be
      // non-null, because its TI slots are written through it.
      if (lista != null)
      {
        // Position i in lista goes to slot TI(i+1). Entries after the sixteenth match no case and
        // are ignored. A 3-entry list sets TI01 to TI03 and leaves TI04 to TI16 as they were.
        for (int i=0; i<lista.Length; i++)
        {
          // Each string is converted with ECF.FormataDecimal before it is stored, so the stored
          // values are decimals, not text.
          decimal taliq = ECF.FormataDecimal(lista[i]);
          switch (i)
          {
            case 0: aliquotas.TI01.Aliquota = taliq; break;
            case 1: aliquotas.TI02.Aliquota = taliq; break;
            case 2: aliquotas.TI03.Aliquota = taliq; break;
            case 3: aliquotas.TI04.Aliquota = taliq; break;
            case 4: aliquotas.TI05.Aliquota = taliq; break;
            case 5: aliquotas.TI06.Aliquota = taliq; break;
            case 6: aliquotas.TI07.Aliquota = taliq; break;
            case 7: aliquotas.TI08.Aliquota = taliq; break;
            case 8: aliquotas.TI09.Aliquota = taliq; break;
            case 9: aliquotas.TI10.Aliquota = taliq; break;
            case 10: aliquotas.TI11.Aliquota = taliq; break;
            case 11: aliquotas.TI12.Aliquota = taliq; break;
            case 12: aliquotas.TI13.Aliquota = taliq; break;
            case 13: aliquotas.TI14.Aliquota = taliq; break;
            case 14: aliquotas.TI15.Aliquota = taliq; break;
            case 15: aliquotas.TI16.Aliquota = taliq; break;
          }
        }
      }
    }

    /// <summary>
    /// Colocar as Aliquotas em seu devido lugar para uso posterior.
    /// </summary>
    /// <param name="lista"></param>
    private static void PreencherAliquotasIss(string[] lista, ref AliquotasIF aliquotas)
    {
      // Same mapping as PreencherAliquotasIcms, but it writes the TS01 to TS16 slots. Slots beyond
      // the list length keep their earlier values, and a null list changes nothing.
      if (lista != null)
      {
        for (int i = 0; i < lista.Length; i++)
        {
          decimal taliq = ECF.FormataDecimal(lista[i]);
          switch (i)
          {
            case 0: aliquotas.TS01.Aliquota = taliq; break;
            case 1: aliquotas.TS02.Aliquota = taliq; break;
            case 2: aliquotas.TS03.Aliquota = taliq; break;
            case 3: aliquotas.TS04.Aliquota = taliq; break;
            case 4: aliquotas.TS05.Aliquota = taliq; break;
            case 5: aliquotas.TS06.Aliquota = taliq; break;
            case 6: aliquotas.TS07.Aliquota = taliq; break;
            case 7: aliquotas.TS08.Aliquota = taliq; break;
            case 8: aliquotas.TS09.Aliquota = taliq; break;
            case 9: aliquotas.TS10.Aliquota = taliq; break;
            case 10: aliquotas.TS11.Aliquota = taliq; break;
            case 11: aliquotas.TS12.Aliquota = taliq; break;
            case 12: aliquotas.TS13.Aliquota = taliq; break;
            case 13: aliquotas.TS14.Aliquota = taliq; break;
            case 14: aliquotas.TS15.Aliquota = taliq; break;
            case 15: aliquotas.TS16.Aliquota = taliq; break;
          }
        }
      }
    }

    #endregion

    #region Status

    /// <summary>
    /// Consulta status da impressora, retorna uma mensagem com os possíveis erros/retornos.
    /// </summary>
    /// <returns>Mensagem correspondente ao status informado pela impressora.</returns>
    private MensagemIF RetornoImpressora()
    {
      // Starts as an empty message. The ACK, ST1, ST2 and ST3 steps below may each replace it, and
      // the last step that assigns wins.
      MensagemIF retorno = new MensagemIF();
      // The four ints are filled through ref by the BemaFi status call. ACK 6 is the ASCII
      // acknowledge byte.
      int ACK = 0;
      int ST1 = 0;
      int ST2 = 0;
      int ST3 = 0;

      // Consulta o status da impressora
      BemaFi.Bematech_FI_RetornoImpressoraMFD(ref ACK, ref ST1, ref ST2, ref ST3);

      // This must be captured before the chains below, because they subtract from ST1 and ST2. For
      // example, ST1 = 1 becomes 0, and the ST3 case 0 would then wrongly report message 1.
      bool erroAnterior = ACK != 6 || ST1 != 0 || ST2 != 0;

      // Verifica se ACK
      if (ACK != 6)
      {
        // Retorna Mensagem de que a consulta falhou
        retorno = RetornoIF.RetornaMensagem(0);
      }

      // Interpreta o valor de ST1 -------------------------------
      if (ST1 >= 128)
      {
        // Only the highest set bit of ST1 gives a message, since the else-if chain stops at the
        // first match. ST1 = 132 gives message 262 and leaves ST1 at 4, so the message 139 for bit
        // 4 is not produced.
        retorno = RetornoIF.RetornaMensagem(262);
        ST1 -= 128;
      }
      else if (ST1 >= 64)
      {
        retorno = RetornoIF.RetornaMensagem(251);
        ST1 -= 64;
      }
      else if (ST1 >= 32)
      {
        retorno = RetornoIF.RetornaMensagem(180);
        ST1 -= 32;
      }
      else if (ST1 >= 16)
      {
        retorno = RetornoIF.RetornaMensagem(015);
        ST1 -= 16;
      }
      else if (ST1 >= 8)
      {
        // Bit 8 of ST1 maps to message 0, the same message used when ACK is not 6.
        retorno = RetornoIF.RetornaMensagem(000);
        ST1 -= 8;
      }
      else if (ST1 >= 4)
      {
        retorno = RetornoIF.RetornaMensagem(139);
        ST1 -= 4;
      }
      else if (ST1 >= 2)
      {
        retorno = RetornoIF.RetornaMensagem(118);
        ST1 -= 2;
      }
      else if (ST1 >= 1)
      {
        retorno = RetornoIF.RetornaMensagem(003);
        ST1--;
      }
      //----------------------------------------------------------

      //Interpreta o valor de ST2 -------------------------------
      if (ST2 >= 128)
      {
        // ST2 follows the same highest-bit rule, and any set bit here replaces the ST1 message.
        // ST1 = 64 with ST2 = 2 first sets 251, then ends as 113 unless ST3 overrides it.
        retorno = RetornoIF.RetornaMensagem(999);
        ST2 -= 128;
      }
      else if (ST2 >= 64)
      {
        retorno = RetornoIF.RetornaMensagem(110);
        ST2 -= 64;
      }
      else if (ST2 >= 32)
      {
        retorno = RetornoIF.RetornaMensagem(348);
        ST2 -= 32;
      }
      else if (ST2 >= 16)
      {
        retorno = RetornoIF.RetornaMensagem(004);
        ST2 -= 16;
      }
      else if (ST2 >= 8)
      {
        retorno = RetornoIF.RetornaMensagem(349);
        ST2 -= 8;
      }
      else if (ST2 >= 4)
      {
        retorno = RetornoIF.RetornaMensagem(166);
        ST2 -= 4;
      }
      else if (ST2 >= 2)
      {
        retorno = RetornoIF.RetornaMensagem(113);
        ST2 -= 2;
      }
      else if (ST2 >= 1)
      {
        // Bit 1 of ST2 maps to message 0, the same as bit 8 of ST1.
        retorno = RetornoIF.RetornaMensagem(000);
        ST2--;
      }
      //----------------------------------------------------------

      //Interpreta o valor de ST3 -------------------------------
      switch (ST3)
      {
        // Every case of this switch assigns retorno, the default included, except case 0 when ACK,
        // ST1 or ST2 already reported an error. Otherwise the ACK, ST1 and ST2 results set above
        // are overwritten here.
        case 0: if (!erroAnterior) retorno = RetornoIF.RetornaMensagem(1); break;
        // Trace: ACK 6 with ST1, ST2 and ST3 all 0 gives message 1. ACK 6, ST1 2 and ST3 0 keep
        // message 118 from ST1. ST3 1 gives message 2 whatever ACK, ST1 and ST2 held.
        case 1: retorno = RetornoIF.RetornaMensagem(2); break;
        case 2: retorno = RetornoIF.RetornaMensagem(0); break;
        case 3: retorno = RetornoIF.RetornaMensagem(3); break;
        case 4: retorno = RetornoIF.RetornaMensagem(3); break;
        case 6: retorno = RetornoIF.RetornaMensagem(76); break;
        case 7: retorno = RetornoIF.RetornaMensagem(118); break;
        case 8: retorno = RetornoIF.RetornaMensagem(122); break;
        case 9: retorno = RetornoIF.RetornaMensagem(330); break;
        case 10: retorno = RetornoIF.RetornaMensagem(15); break;
        // Several ST3 values share one message, for example 11 and 12 both give 262. So a caller
        // cannot always recover the exact ST3 code from the result.
        case 11: retorno = RetornoIF.RetornaMensagem(262); break;
        case 12: retorno = RetornoIF.RetornaMensagem(262); break;
        case 13: retorno = RetornoIF.RetornaMensagem(184); break;
        case 14: retorno = RetornoIF.RetornaMensagem(4); break;
        case 16: retorno = RetornoIF.RetornaMensagem(157); break;
        case 17: retorno = RetornoIF.RetornaMensagem(268); break;
        case 18: retorno = RetornoIF.RetornaMensagem(0); break;
        case 20: retorno = RetornoIF.RetornaMensagem(13); break;
        case 21: retorno = RetornoIF.RetornaMensagem(80); break;
        case 22: retorno = RetornoIF.RetornaMensagem(446); break;
        case 23: retorno = RetornoIF.RetornaMensagem(343); break;
        case 24: retorno = RetornoIF.RetornaMensagem(54); break;
        case 25: retorno = RetornoIF.RetornaMensagem(268); break;
        case 26: retorno = RetornoIF.RetornaMensagem(162); break;
        case 27: retorno = RetornoIF.RetornaMensagem(166); break;
        case 28: retorno = RetornoIF.RetornaMensagem(450); break;
        case 29: retorno = RetornoIF.RetornaMensagem(381); break;
        case 30: retorno = RetornoIF.RetornaMensagem(123); break;
        case 31: retorno = RetornoIF.RetornaMensagem(120); break;
        case 33: retorno = RetornoIF.RetornaMensagem(119); break;
        case 34: retorno = RetornoIF.RetornaMensagem(170); break;
        case 35: retorno = RetornoIF.RetornaMensagem(279); break;
        case 36: retorno = RetornoIF.RetornaMensagem(157); break;
        case 38: retorno = RetornoIF.RetornaMensagem(447); break;
        case 39: retorno = RetornoIF.RetornaMensagem(178); break;
        case 40: retorno = RetornoIF.RetornaMensagem(78); break;
        case 41: retorno = RetornoIF.RetornaMensagem(325); break;
        case 43: retorno = RetornoIF.RetornaMensagem(52); break;
        case 44: retorno = RetornoIF.RetornaMensagem(48); break;
        case 45: retorno = RetornoIF.RetornaMensagem(50); break;
        case 47: retorno = RetornoIF.RetornaMensagem(44); break;
        case 48: retorno = RetornoIF.RetornaMensagem(119); break;
        case 49: retorno = RetornoIF.RetornaMensagem(42); break;
        case 51: retorno = RetornoIF.RetornaMensagem(110); break;
        case 52: retorno = RetornoIF.RetornaMensagem(418); break;
        case 53: retorno = RetornoIF.RetornaMensagem(418); break;
        case 58: retorno = RetornoIF.RetornaMensagem(60); break;
        case 59: retorno = RetornoIF.RetornaMensagem(273); break;
        case 60: retorno = RetornoIF.RetornaMensagem(274); break;
        case 62: retorno = RetornoIF.RetornaMensagem(301); break;
        case 63: retorno = RetornoIF.RetornaMensagem(266); break;
        case 64: retorno = RetornoIF.RetornaMensagem(445); break;
        case 66: retorno = RetornoIF.RetornaMensagem(305); break;
        case 69: retorno = RetornoIF.RetornaMensagem(202); break;
        case 70: retorno = RetornoIF.RetornaMensagem(142); break;
        case 71: retorno = RetornoIF.RetornaMensagem(140); break;
        case 73: retorno = RetornoIF.RetornaMensagem(347); break;
        case 74: retorno = RetornoIF.RetornaMensagem(324); break;
        case 76: retorno = RetornoIF.RetornaMensagem(110); break;
        case 77: retorno = RetornoIF.RetornaMensagem(326); break;
        case 80: retorno = RetornoIF.RetornaMensagem(172); break;
        case 81: retorno = RetornoIF.RetornaMensagem(176); break;
        case 82: retorno = RetornoIF.RetornaMensagem(120); break;
        case 85: retorno = RetornoIF.RetornaMensagem(142); break;
        case 86: retorno = RetornoIF.RetornaMensagem(327); break;
        case 88: retorno = RetornoIF.RetornaMensagem(328); break;
        case 89: retorno = RetornoIF.RetornaMensagem(305); break;
        case 90: retorno = RetornoIF.RetornaMensagem(233); break;
        case 91: retorno = RetornoIF.RetornaMensagem(140); break;
        case 92: retorno = RetornoIF.RetornaMensagem(213); break;
        case 93: retorno = RetornoIF.RetornaMensagem(16); break;
        case 95: retorno = RetornoIF.RetornaMensagem(54); break;
        case 96: retorno = RetornoIF.RetornaMensagem(123); break;
        case 97: retorno = RetornoIF.RetornaMensagem(3); break;
        case 98: retorno = RetornoIF.RetornaMensagem(3); break;
        case 100: retorno = RetornoIF.RetornaMensagem(329); break;
        case 101: retorno = RetornoIF.RetornaMensagem(126); break;
        case 102: retorno = RetornoIF.RetornaMensagem(170); break;
        case 103: retorno = RetornoIF.RetornaMensagem(3); break;
        case 105: retorno = RetornoIF.RetornaMensagem(325); break;
        case 106: retorno = RetornoIF.RetornaMensagem(13); break;
        case 107: retorno = RetornoIF.RetornaMensagem(13); break;
        case 108: retorno = RetornoIF.RetornaMensagem(331); break;
        case 110: retorno = RetornoIF.RetornaMensagem(52); break;
        case 111: retorno = RetornoIF.RetornaMensagem(332); break;
        case 112: retorno = RetornoIF.RetornaMensagem(60); break;
        case 113: retorno = RetornoIF.RetornaMensagem(3); break;
        case 114: retorno = RetornoIF.RetornaMensagem(333); break;
        case 115: retorno = RetornoIF.RetornaMensagem(334); break;
        case 118: retorno = RetornoIF.RetornaMensagem(257); break;
        case 119: retorno = RetornoIF.RetornaMensagem(140); break;
        case 120: retorno = RetornoIF.RetornaMensagem(257); break;
        case 121: retorno = RetornoIF.RetornaMensagem(136); break;
        case 122: retorno = RetornoIF.RetornaMensagem(136); break;
        case 123: retorno = RetornoIF.RetornaMensagem(276); break;
        case 124: retorno = RetornoIF.RetornaMensagem(335); break;
        case 126: retorno = RetornoIF.RetornaMensagem(336); break;
        case 128: retorno = RetornoIF.RetornaMensagem(16); break;
        case 130: retorno = RetornoIF.RetornaMensagem(215); break;
        case 140: retorno = RetornoIF.RetornaMensagem(50); break;
        case 142: retorno = RetornoIF.RetornaMensagem(57); break;
        case 143: retorno = RetornoIF.RetornaMensagem(337); break;
        case 144: retorno = RetornoIF.RetornaMensagem(54); break;
        case 145: retorno = RetornoIF.RetornaMensagem(338); break;
        case 146: retorno = RetornoIF.RetornaMensagem(85); break;
        case 147: retorno = RetornoIF.RetornaMensagem(338); break;
        case 148: retorno = RetornoIF.RetornaMensagem(448); break;
        case 152: retorno = RetornoIF.RetornaMensagem(339); break;
        case 154: retorno = RetornoIF.RetornaMensagem(339); break;
        case 155: retorno = RetornoIF.RetornaMensagem(340); break;
        case 156: retorno = RetornoIF.RetornaMensagem(341); break;
        case 159: retorno = RetornoIF.RetornaMensagem(16); break;
        case 162: retorno = RetornoIF.RetornaMensagem(342); break;
        case 170: retorno = RetornoIF.RetornaMensagem(127); break;
        case 171: retorno = RetornoIF.RetornaMensagem(343); break;
        case 172: retorno = RetornoIF.RetornaMensagem(156); break;
        case 173: retorno = RetornoIF.RetornaMensagem(156); break;
        case 174: retorno = RetornoIF.RetornaMensagem(135); break;
        case 175: retorno = RetornoIF.RetornaMensagem(135); break;
        case 177: retorno = RetornoIF.RetornaMensagem(329); break;
        case 178: retorno = RetornoIF.RetornaMensagem(449); break;
        case 181: retorno = RetornoIF.RetornaMensagem(259); break;
        case 182: retorno = RetornoIF.RetornaMensagem(259); break;
        case 183: retorno = RetornoIF.RetornaMensagem(72); break;
        case 186: retorno = RetornoIF.RetornaMensagem(186); break;
        case 187: retorno = RetornoIF.RetornaMensagem(259); break;
        case 191: retorno = RetornoIF.RetornaMensagem(16); break;
        case 192: retorno = RetornoIF.RetornaMensagem(145); break;
        case 195: retorno = RetornoIF.RetornaMensagem(346); break;
        case 196: retorno = RetornoIF.RetornaMensagem(3); break;
        case 198: retorno = RetornoIF.RetornaMensagem(143); break;
        // Values with no case, such as 5, 15 or 19, fall here and give message 999. This is the
        // same message that bit 128 of ST2 produces.
        default: retorno = RetornoIF.RetornaMensagem(999); break;
      }
      //----------------------------------------------------------
      return retorno;
    }

    #endregion
  }
  #endregion
}

/*
 * Reads text from a serial port through the ILTR contract, returning it as codigoBarra, and
 * reports each public call's outcome as a RetornoLTR holding a status message and an error list.
 * Each public method catches exceptions and turns them into a failure result. AbreComunicacao
 * validates the port name, then opens the port and stores it in PortaSerial. LePorta reads from
 * that stored port and EncerraComunicação disposes it. Reading before a successful open gives a
 * failure result.
 */
using System;
using System.Linq;
using System.IO.Ports;
using Draberix.Automacao.Leitor.Classes;
using Draberix.Framework.Core;
using Draberix.Automacao.Leitor.Enumerados;

namespace Draberix.Automacao.Leitor.Metrologic
{
  [Serializable]
  public class MLMS7320LTR : ILTR
  {
    #region Propriedades
    /// <summary>
    /// Shared by all three interface methods; it is replaced on each successful open and stays
    /// non-null after closing.
    /// </summary>
    public SerialPort PortaSerial { get; set; }
    #endregion

    #region Construtor
    public MLMS7320LTR()
    {

    }
    #endregion

    /// <summary>
    /// Succeeds only when the name converts to a PortaCOM value whose name exactly matches one of
    /// the ports the system reports; a failed conversion is swallowed, and the error message then
    /// carries the default value 0.
    /// </summary>
    private static RetornoLTR VerificaPortaCOM(string portaSerial)
    {
      RetornoLTR retorno = new RetornoLTR();
      PortaCOM porta = 0;
      var conversao = false;

      if (string.IsNullOrWhiteSpace(portaSerial) == false)
      {
        try
        {
          porta = portaSerial.ConvertTo<PortaCOM>();
          conversao = true;
        }
        catch
        { }
      }

      if (conversao)
      {
        var portas = System.IO.Ports.SerialPort.GetPortNames();
        if (portas.Any(x => x.Equals(porta.ToString())))
        {
          retorno.Retorno = RetornoLTR.RetornaMensagem(MsgLTR.Ok);
        }
        else
        {
          retorno.Retorno = RetornoLTR.RetornaMensagem(MsgLTR.Falha);
          retorno.Erros.Add(RetornoLTR.RetornaMensagem(MsgLTR.ErroPortaCOMInvalida, porta: porta));
        }
      }
      else
      {
        retorno.Retorno = RetornoLTR.RetornaMensagem(MsgLTR.Falha);
        retorno.Erros.Add(RetornoLTR.RetornaMensagem(MsgLTR.ErroPortaCOMInvalida, porta: porta));
      }

      return retorno;
    }

    #region Implementação Interface
    public RetornoLTR AbreComunicacao(string portaSerial)
    {
      RetornoLTR local = new RetornoLTR();
      try
      {
        portaSerial = portaSerial.AsString().Trim();
        local = VerificaPortaCOM(portaSerial);

        // A validation failure is returned unchanged, and the current port is left as it is.
        if (local.Retorno.Codigo == (int)MsgLTR.Ok)
        {
          // An already open port is closed first, so this object holds at most one open port.
          if (PortaSerial != null)
          {
            if (PortaSerial.IsOpen)
              EncerraComunicação();
          }

          // Only the port name is set; every other serial setting keeps the library default.
          PortaSerial = new SerialPort(portaSerial);
          if (!this.PortaSerial.IsOpen)
            PortaSerial.Open();
          if (PortaSerial.IsOpen)
          {
            local.Retorno = RetornoLTR.RetornaMensagem(MsgLTR.Ok);
          }
          else
          {
            local.Retorno = RetornoLTR.RetornaMensagem(MsgLTR.Falha);
            local.Erros.Add(RetornoLTR.RetornaMensagem(MsgLTR.ErroAbrirPortaCOM));
          }
        }
      }
      catch (Exception ex)
      {
        local.Retorno = RetornoLTR.RetornaMensagem(MsgLTR.Falha, excecao: ex);
        var msg = RetornoLTR.RetornaMensagem(MsgLTR.ErroRuntime);
        msg.Mensagem = msg.Mensagem + Environment.NewLine + ex.Message;
        local.Erros.Add(msg);
      }
      return local;
    }

    public RetornoLTR EncerraComunicação()
    {
      RetornoLTR local = new RetornoLTR();
      try
      {
        // Dispose closes the port, so IsOpen reads false afterwards and the check below reports
        // Ok.
        if (this.PortaSerial != null)
          if (this.PortaSerial.IsOpen)
            PortaSerial.Dispose();
        if (this.PortaSerial == null || PortaSerial.IsOpen == false)
        {
          local.Retorno = RetornoLTR.RetornaMensagem(MsgLTR.Ok);
        }
        else
        {
          local.Retorno = RetornoLTR.RetornaMensagem(MsgLTR.Falha);
          local.Erros.Add(RetornoLTR.RetornaMensagem(MsgLTR.ErroFecharPortaCOM));
        }
      }
      catch (Exception ex)
      {
        local.Retorno = RetornoLTR.RetornaMensagem(MsgLTR.Falha);
        local.Erros.Add(RetornoLTR.RetornaMensagem(MsgLTR.ErroRuntime, excecao: ex));
      }
      return local;
    }

    public RetornoLTR LePorta(out string codigoBarra)
    {
      RetornoLTR retorno = new RetornoLTR();
      codigoBarra = "";

      try
      {
        if (this.PortaSerial != null && this.PortaSerial.IsOpen)
        {
          // ReadExisting returns only what is already buffered and does not wait, so the text may
          // be empty or partial and the call still reports Ok.
          codigoBarra = PortaSerial.ReadExisting();
          retorno.Retorno = RetornoLTR.RetornaMensagem(MsgLTR.Ok);
        }
        else
        {
          retorno.Retorno = RetornoLTR.RetornaMensagem(MsgLTR.Falha);
          retorno.Erros.Add(RetornoLTR.RetornaMensagem(MsgLTR.ComunicacaoNaoAberta));
        }
      }
      catch (Exception ex)
      {
        retorno.Retorno = RetornoLTR.RetornaMensagem(MsgLTR.Falha);
        retorno.Erros.Add(RetornoLTR.RetornaMensagem(MsgLTR.ErroRuntime, excecao: ex));
      }


      return retorno;
    }

    #endregion
  }



}

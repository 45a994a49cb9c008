using System;
using System.Collections.Generic;
using Draberix.Automacao.Leitor.Enumerados;

namespace Draberix.Automacao.Leitor.Classes
{
    public class MensagemLTR
    {
        public int Codigo { get; set; }
        public string Mensagem { get; set; }
    }

    /// <summary>
    /// Retorno das operações do leitor: Retorno (Ok = 1, Falha = 0) e a lista de erros.
    /// </summary>
    public class RetornoLTR
    {
        public MensagemLTR Retorno { get; set; }
        public List<MensagemLTR> Erros { get; set; }

        public RetornoLTR()
        {
            Retorno = RetornaMensagem(MsgLTR.Falha);
            Erros = new List<MensagemLTR>();
        }

        public static MensagemLTR RetornaMensagem(MsgLTR cod, Exception excecao = null, PortaCOM porta = 0)
        {
            MensagemLTR msg = new MensagemLTR { Codigo = (int)cod };
            switch (cod)
            {
                case MsgLTR.Falha:
                    msg.Mensagem = "Erro durante a execução.";
                    break;
                case MsgLTR.Ok:
                    msg.Mensagem = "Operação realizada com sucesso.";
                    break;
                case MsgLTR.ErroPortaCOMInvalida:
                    msg.Mensagem = "Porta serial inválida: " + porta + ".";
                    break;
                case MsgLTR.ErroAbrirPortaCOM:
                    msg.Mensagem = "Não foi possível abrir a porta serial do leitor.";
                    break;
                case MsgLTR.ErroFecharPortaCOM:
                    msg.Mensagem = "Não foi possível fechar a porta serial do leitor.";
                    break;
                case MsgLTR.ComunicacaoNaoAberta:
                    msg.Mensagem = "A comunicação com o leitor não foi aberta.";
                    break;
                default:
                    msg.Mensagem = "Erro do Método.";
                    break;
            }
            if (excecao != null && !string.IsNullOrEmpty(excecao.Message))
                msg.Mensagem += " " + excecao.Message;
            return msg;
        }
    }
}

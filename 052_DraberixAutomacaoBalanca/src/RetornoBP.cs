/*
 * Result object for scale operations: a main message plus a list of error messages.
 * RetornaMensagem maps a numeric code to Portuguese text and can append an exception's message. A
 * new instance starts with code 0, an execution error. Callers such as VerificaPortaCOM replace
 * Retorno on success and add entries to Erros on failure.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Automacao.Balanca
{
    public class RetornoBP
    {
        public MensagemBP Retorno { get; set; }
        public List<MensagemBP> Erros { get; set; }

        public RetornoBP()
        {
            Retorno = RetornaMensagem(0);
            Erros = new List<MensagemBP>();
        }

        public static MensagemBP RetornaMensagem(int cod)
        {
            return RetornaMensagem(cod, null);
        }
        public static MensagemBP RetornaMensagem(int cod, Exception exc)
        {
            // The message starts at code -1 with no text until the switch sets it.
            var mensagem = new MensagemBP { Mensagem = null, Codigo = -1 };

            switch (cod)
            {
                case 0:
                    mensagem.Mensagem = "Erro durante a execução.";
                    break;
                case 1:
                    mensagem.Mensagem = "Operação realizada com sucesso.";
                    break;
                case 2:
                    mensagem.Mensagem = "Erro do Método.";
                    break;
                case 3:
                    mensagem.Mensagem = "Não foi possível encontrar a dll P05.";
                    break;
                case 4:
                    mensagem.Mensagem = "Não foi possível encontrar a dll borlndmm.";
                    break;
                case 5:
                    mensagem.Mensagem = "Não foi possível estabelecer comunicação com a balança.";
                    break;
                case 6:
                    mensagem.Mensagem = "Sem aviso.";
                    break;
                case 7:
                    mensagem.Mensagem = "Número da porta COM dever ser maior que zero.";
                    break;
                case 8:
                    mensagem.Mensagem = "Informe um caminho válido para geração do arquivo.";
                    break;
                case 9:
                    mensagem.Mensagem = "Não foi possível encontrar a dll PcScale.";
                    break;
                case 10:
                    mensagem.Mensagem = "Porta serial inválida.";
                    break;
                // Unknown codes still get text, so they pass the check below.
                default:
                    mensagem.Mensagem = "Erro não identificado.";
                    break;
            }

            if (string.IsNullOrEmpty(mensagem.Mensagem))
            {
                mensagem.Mensagem = "Retorno não identificado.";
                mensagem.Codigo = -1;
            }

            else
            {
                // Whatever code was passed is stored as given, so 42 yields Codigo 42 with "Erro
                // não identificado."
                mensagem.Codigo = cod;
            }

            // The exception text is appended directly after the message, with no separator.
            if (exc != null && !string.IsNullOrEmpty(exc.Message))
            {
                mensagem.Mensagem += exc.Message;
            }

            return mensagem;
        }
    }
}

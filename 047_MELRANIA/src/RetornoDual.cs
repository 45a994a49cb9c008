/*
 * Builds status results for printer operations from numeric codes. RetornaMensagem turns a code
 * into a MensagemDual using a fixed table. RetornoDual groups one main result, a list of errors
 * and one warning, all built from that table. The single-argument overload passes no exception to
 * the two-argument one, so both share the same lookup and fallback. A new RetornoDual starts with
 * the fallback result, an empty error list and the "no warning" entry, and all three properties
 * are settable so they can be replaced.
 */
using System;
using System.Collections.Generic;

namespace MELRANIA
{
    public class RetornoDual
    {
        /// <summary>
        /// Main outcome; it starts as the unidentified-return entry with Codigo -1 until something
        /// replaces it.
        /// </summary>
        public MensagemDual Retorno { get; set; }
        /// <summary>
        /// Holds any number of error entries; it starts as an empty list rather than null.
        /// </summary>
        public List<MensagemDual> Erros { get; set; }
        /// <summary>
        /// Single warning slot; code 250 means no warning is pending.
        /// </summary>
        public MensagemDual Aviso { get; set; }

        public RetornoDual()
        {
            // -1 has no case in the table, so this yields "Retorno não identificado." with Codigo
            // -1.
            this.Retorno = RetornaMensagem(-1);
            this.Erros = new List<MensagemDual>();
            this.Aviso = RetornaMensagem(250);
        }

        /// <summary>
        /// Same lookup as the two-argument overload, with no exception text appended.
        /// </summary>
        public static MensagemDual RetornaMensagem(int cod)
        {
            return RetornaMensagem(cod, null);
        }

        /// <summary>
        /// Looks cod up in the switch. A hit sets the message and copies cod into Codigo. A miss
        /// leaves Mensagem null and falls back to "Retorno não identificado." with Codigo -1. When
        /// exc carries a non-empty message, that message is appended, with no separator, to
        /// whichever text was chosen.
        /// </summary>
        public static MensagemDual RetornaMensagem(int cod, Exception exc)
        {
            MensagemDual m = new MensagemDual();
            // Mensagem starts null so the check after the switch can tell an unmatched code from a
            // matched one; every table entry sets non-empty text.
            m.Mensagem = null;
            m.Codigo = -1;
            switch(cod)
            {
                // Codes 0 to 4 cover execution failure, success, method error, and empty text or
                // code input.
                case 0:
                    {
                        m.Mensagem = "Erro durante a execução.";
                        break;
                    }
                case 1:
                    {
                        m.Mensagem = "Operação realizada com sucesso.";
                        break;
                    }
                case 2:
                    {
                        m.Mensagem = "Erro do método.";
                        break;
                    }
                case 3:
                    {
                        m.Mensagem = "O texto não pode ser vazio ou nulo";
                        break;
                    }
                case 4:
                    {
                        m.Mensagem = "O código não pode ser vazio ou nulo";
                        break;
                    }
                // 7 and 8 report the printer offline or online, and 9 reports paper ok; unlisted
                // numbers such as 5, 6 or 10 fall through to the fallback.
                case 7:
                    {
                        m.Mensagem = "Impressora off line.";
                        break;
                    }
                case 8:
                    {
                        m.Mensagem = "Impressora on line.";
                        break;
                    }
                case 9:
                    {
                        m.Mensagem = "Papel ok.";
                        break;
                    }
                // Paired states: 11/12 cutter not detected or detected, 13/14 thermal cover closed
                // or open, 17/18 drawer connected or disconnected.
                case 11:
                    {
                        m.Mensagem = "Guilhotina não detectada.";
                        break;
                    }
                case 12:
                    {
                        m.Mensagem = "Guilhotina detectada.";
                        break;
                    }
                case 13:
                    {
                        m.Mensagem = "Tampa térmica fechada.";
                        break;
                    }
                case 14:
                    {
                        m.Mensagem = "Tampa térmica aberta.";
                        break;
                    }
                case 17:
                    {
                        m.Mensagem = "Gaveta conectada.";
                        break;
                    }
                case 18:
                    {
                        m.Mensagem = "Gaveta desconectada.";
                        break;
                    }
                // 19 flags an invalid parameter, 21 no paper, and 23 a generic error.
                case 19:
                    {
                        m.Mensagem = "Método não executado, parâmetro inválido.";
                        break;
                    }
                case 21:
                    {
                        m.Mensagem = "Impressora sem papel.";
                        break;
                    }
                case 23:
                    {
                        m.Mensagem = "Erro genérico.";
                        break;
                    }
                // 24 and 26 concern the registry key lookup and the key update.
                case 24:
                    {
                        m.Mensagem = "A chave ou valor no arquivo do registro(registry) não foi encontrada.";
                        break;
                    }
                case 25:
                    {
                        m.Mensagem = "Linhas e colunas inválidas.";
                        break;
                    }
                case 26:
                    {
                        m.Mensagem = "Erro de atualização de chave.";
                        break;
                    }
                case 28:
                    {
                        m.Mensagem = "Documento não esta na posicão para autenticacão.";
                        break;
                    }
                // From 29 on, most entries are input rules for QR codes and barcodes: length
                // limits, exact digit-only lengths for EAN13 and EAN8, and the characters allowed
                // in CODE39 and CODE93. 34, 35 and 36 cover a missing text file, a printer that is
                // off or out of paper or open, and vertical barcodes.
                case 29:
                    {
                        m.Mensagem = "Código para impressão de qrcode deve conter no maximo 700 caracteres";
                        break;
                    }
                case 31:
                    {
                        m.Mensagem = "Tipo de código de barras fora do padrão";
                        break;
                    }
                case 32:
                    {
                        m.Mensagem = "Código de barras EAN13 deve conter exatamente 12 caracteres somente numéricos";
                        break;
                    }
                case 33:
                    {
                        m.Mensagem = "Código de barras EAN8 deve conter exatamente 7 caracteres somente numéricos";
                        break;
                    }
                case 34:
                    {
                        m.Mensagem = "Arquivo de texto não encontrado ou sem permissão";
                        break;
                    }
                case 35:
                    {
                        m.Mensagem = "Impressora desligada, fim do papel ou tampa aberta";
                        break;
                    }
                case 36:
                    {
                        m.Mensagem = "Impressora não imprime código de barras vertical";
                        break;
                    }
                case 37:
                    {
                        m.Mensagem = "Código de barras CODE39 E CODE93 devem conter somente caracteres alphanuméricos e os seguintes caracteres '/', '-', '.', ' ', '%', '+', '$'";
                        break;
                    }
                case 38:
                    {
                        m.Mensagem = "Comando não suportado";
                        break;
                    }
                case 39:
                    {
                        m.Mensagem = "Código de barras CODE128 deve conter até 20 caracteres";
                        break;
                    }
                case 40:
                    {
                        m.Mensagem = "Código de barras CODE93 deve conter até 24 caracteres";
                        break;
                    }
                case 41:
                    {
                        m.Mensagem = "Código de barras CODE39 deve conter até 15 caracteres";
                        break;
                    }
                // 42 and 43 give the drawer open or closed, 44 a QR code print failure, and 46 and
                // 47 the cutter enabled or disabled.
                case 42:
                    {
                        m.Mensagem = "Gaveta aberta";
                        break;
                    }
                case 43:
                    {
                        m.Mensagem = "Gaveta fechada";
                        break;
                    }
                case 44:
                    {
                        m.Mensagem = "Erro na impressão do QrCode";
                        break;
                    }
                case 45:
                    {
                        m.Mensagem = "Código de barras CODE93 deve conter até 9 caracteres";
                        break;
                    }
                case 46:
                    {
                        m.Mensagem = "Guilhotina habilitada";
                        break;
                    }
                case 47:
                    {
                        m.Mensagem = "Guilhotina desabilitada";
                        break;
                    }
                // 247 and 263 report whether the manufacturer DLL was found.
                case 247:
                    {
                        m.Mensagem = "Não foi possível encontrar a DLL do fabricante.";
                        break;
                    }
                // 250 to 252 are warning entries (none, paper running low, battery low); 250 is
                // the Aviso default set in the constructor.
                case 250:
                    {
                        m.Mensagem = "Sem aviso.";
                        break;
                    }
                case 251:
                    {
                        m.Mensagem = "Papel acabando.";
                        break;
                    }
                case 252:
                    {
                        m.Mensagem = "Bateria fraca.";
                        break;
                    }
                // 258, 264, 277 and 286 report a printer that is off or not communicating, a
                // printer that is on, an uncatalogued status, and a successful document print
                // check.
                case 258:
                    {
                        m.Mensagem = "Impressora desligada ou sem comunicação.";
                        break;
                    }
                case 263:
                    {
                        m.Mensagem = "DLL do fabricante encontrada";
                        break;
                    }
                case 264:
                    {
                        m.Mensagem = "Impressora ligada.";
                        break;
                    }
                case 277:
                    {
                        m.Mensagem = "Código de status não catalogado.";
                        break;
                    }
                case 286:
                    {
                        m.Mensagem = "Verificacão de impressão de documento ok.";
                        break;
                    }
            }
            // True only when no case matched; for example, cod 5 returns "Retorno não
            // identificado." with Codigo -1.
            if(string.IsNullOrEmpty(m.Mensagem))
            {
                m.Mensagem = "Retorno não identificado.";
                m.Codigo = -1;
            }
            else
            {
                // A matched code keeps its own number, so cod 0 returns Codigo 0, which is
                // distinct from the -1 fallback.
                m.Codigo = cod;
            }
            // Example: cod 3 with an exception whose message is "x" gives "O texto não pode ser
            // vazio ou nulox" with Codigo 3; a null exc or an empty message leaves the text
            // unchanged.
            if(exc != null && !string.IsNullOrEmpty(exc.Message))
            {
                m.Mensagem += exc.Message;
            }
            return m;
        }

    }
}

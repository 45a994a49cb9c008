/*
 * Runs the Solus Windows service in a console window instead of under the service control manager.
 * It starts a SolusWinService directly, then reads a shared static running flag to decide whether
 * to wait for a stop password or report failure.
 */
using Draberix.Framework.Core;
using System;

namespace Draberix.Solus.SRV.Host {
    internal static class SolusConsoleService {
        private static void Main() {
            HospedarServico();
        }

        private static void HospedarServico() {
            try {
                Console.WriteLine("Iniciando Serviço Solus...");
                var solusServico = new SolusWinService();
                solusServico.IniciarServico();

                // The outcome of startup is read from shared static state, not from a return value
                // of IniciarServico.
                if (PDV.SYNOZA.StaticVariables.ServicoExecutando) {
                    Console.WriteLine("Serviço iniciado com êxito!");

                    while (true) {
                        Console.WriteLine("Digite uma senha para encerrar o serviço a qualquer momento...");

                        var strSenha = Console.ReadLine();

                        // Only an exact, case-sensitive match stops the service and ends the loop;
                        // any other input beeps and prompts again.
                        if (strSenha.Equals("15995")) {
                            solusServico.PararServico();
                            Console.WriteLine("Serviço parado!");
                            break;
                        }

                        Console.Beep();
                        Console.WriteLine("ERRO: Senha incorreta!");
                    }
                }
                else {
                    Console.Beep();
                    Console.WriteLine("ERRO: Houveram um ou mais problemas que impediram o serviço de funcionar corretamente!");
                }
            }
            catch (Exception e) {
                Global.TratarErro(e);
                Console.WriteLine(e.Message);
            }
            finally {
                // Runs after success, failure and exceptions alike, so the window stays open until
                // a key is pressed.
                Console.WriteLine("Pressione qualquer tecla para sair...");
                Console.ReadKey();
            }
        }
    }
}

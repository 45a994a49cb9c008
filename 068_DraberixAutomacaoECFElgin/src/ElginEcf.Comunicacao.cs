/*
 * Opens serial communication with the fiscal printer and drives its paper cutter. Both
 * AbreComunicacao overloads follow the same path. First the driver status from
 * RetornaStatusDllFabricante must carry code 263. Then the Porta line of the INI file is rewritten
 * and the port is opened through ElginFramework, and success is judged by RetornaStatusEcfLigado
 * returning code 264. On success, the configuration is reloaded and the shared aliquotas,
 * PaymentForms and nonFiscalTotalizerNames caches are filled if they are still null. The out
 * overload tries the configured port first and then scans the machine's ports. The communication
 * and cut methods call EstruturaPastas(false) just before returning.
 */
#region Inclusões 
using System;
using System.Collections.Generic;
using System.IO;
using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Elgin.Drivers;
using System.Text;
using System.Runtime.InteropServices;
using Draberix.Automacao.ECF.Structs;
using System.IO.Ports;
using Draberix.Framework.IO;
#endregion

namespace Draberix.Automacao.ECF.Elgin
{
        public partial class ElginEcf : ECF, IECF
        {
            /// <summary>
            /// Static, so a single list is shared by every ElginEcf instance in the process rather
            /// than held per device.
            /// </summary>
            public static List<string> listaAliquotasIcmsIssqn = new List<string>();

            #region Delegates - ECFVirtual-RFD
            /// <summary>
            /// Cdecl, so a native function pointer marshalled to this delegate is called with the
            /// caller cleaning the stack; it takes two strings and returns an int status.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            private delegate int RFD_ConvertedaMFDData(String str1, String str2);
            #endregion

            #region Implementação da Interface IECF
            #region Metodos da Implementação da Interface IECF

            /// <summary>
            /// Configures a caller-chosen port and opens it. The call succeeds only when the driver
            /// status is 263, the speed is 115200 and the printer then reports 264.
            /// </summary>
            public RetornoIF AbreComunicacao(string porta, int velocidade)
            {
                int int_retorno = 0;
                RetornoIF retornoIF = new RetornoIF();
                // Starts from message -1, so a path that never assigns a result still returns a
                // defined code.
                retornoIF.Retorno = RetornoIF.RetornaMensagem(-1);
                try
                {
                    ECF.EstruturaPastas(true, "Elgin");

                    retornoIF = RetornaStatusDllFabricante();

                    ECF.EstruturaPastas(true, "Elgin");

                    if ((retornoIF.Retorno.Codigo == 263) /*Inicialização correta*/)
                    {
                        // Any speed other than 115200 returns code 0 with error 258, and neither
                        // the INI file nor the port is touched.
                        if (!(velocidade == 115200))
                        {
                            retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                            retornoIF.Erros.Add(RetornoIF.RetornaMensagem(258));
                        }
                        else
                        {
                            string caminho = Directory.GetCurrentDirectory();
                            // The INI path is the working directory with any \Drivers\ECF\Elgin
                            // segment removed; for example C:\App\Drivers\ECF\Elgin becomes
                            // C:\App\ELGIN.ini.
                            string pathIni = caminho.Replace("\\Drivers\\ECF\\Elgin", "") + "\\ELGIN.ini";

                            bool existeIni = File.Exists(pathIni);

                            // The configuration is loaded here from the INI as it is before
                            // rewriting, and loaded again once the port opens, so it then reflects
                            // the new port.
                            configuracao = new ElginEcfConfig();
                            configuracao.Carregar();
                           
                            // If the INI file is missing, this constructor throws and the catch
                            // below reports code 0 with error 2.
                            StreamReader valor = new StreamReader(pathIni);
                            string linha = " ";
                            List<string> lista = new List<string>();
                            // Each line that contains Porta anywhere is swapped in place. For
                            // lines A, Porta=COM1, B with porta COM3, the added Porta=COM1 is
                            // removed and Porta=COM3 added, giving A, Porta=COM3, B.
                            while ((linha = valor.ReadLine()) != null)//estou preenchendo minha linha com o arquivo ate seu fim
                            {
                                lista.Add(linha);
                                if (linha.IndexOf("Porta") > -1)
                                {
                                    lista.Remove(linha);
                                    linha = "Porta=" + porta;
                                    lista.Add(linha);
                                }
                            }
                            valor.Close();

                            // The file is deleted and written back from the edited list in ASCII,
                            // so the driver reads the new port when it opens.
                            File.Delete(pathIni);

                            FileHelper.Write(caminho.Replace("\\Drivers\\ECF\\Elgin", "") + "\\ELGIN.ini", lista, true, Encoding.ASCII, true, true);
                            existeIni = true;

                            ECF.EstruturaPastas(true, "Elgin");
                            // The driver's return code is kept for TrataRetorno below, but whether
                            // the port is open is decided by the status query that follows.
                            int_retorno = ElginFramework.Elgin_AbrePortaSerial();

                            retornoIF = RetornaStatusEcfLigado();

                            ECF.EstruturaPastas(true, "Elgin");

                            if (retornoIF.Retorno.Codigo == 264)//porta aberta
                            {
                                if (existeIni == true)
                                {
                                    configuracao.Carregar();
                                }

                                // Each table is read from the printer only while its field is
                                // still null, so later successful opens reuse the cached values.
                                if (aliquotas == null)
                                {
                                    LeCadastroAliquotas(out aliquotas);
                                }

                                if (PaymentForms == null)
                                {
                                    LeCadastroFormasPagto(out PaymentForms);

                                    ECF.EstruturaPastas(true, "Elgin");
                                }

                                if (nonFiscalTotalizerNames == null)
                                {
                                    LeCadastroTotalizadoresNaoFiscais(out nonFiscalTotalizerNames);

                                    ECF.EstruturaPastas(true, "Elgin");
                                }
                                                                
                                // The final result comes from translating the port-open return
                                // code, replacing the status result used for the 264 check.
                                TrataRetorno(int_retorno, out retornoIF);
                            }
                            else
                            {
                                // Every error gathered by the status query is dropped and replaced
                                // by the single error 258 with code 0.
                                retornoIF.Erros.RemoveRange(0, retornoIF.Erros.Count);
                                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(258));
                                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                            }
                        }
                    }
                    else //falhou 
                    {
                        retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoIF);
                    }
                }
                catch (Exception ex)
                {
                    retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
                }

                ECF.EstruturaPastas(false, "Elgin");

                return retornoIF;
            }

            /// <summary>
            /// Finds a working port by itself and returns it with the configured speed. If nothing
            /// opens, porta stays three spaces and velocidade stays 0.
            /// </summary>
            public RetornoIF AbreComunicacao(out string porta, out int velocidade)
            {
                int int_retorno = 0;
                RetornoIF retornoIF = new RetornoIF();
                retornoIF.Retorno = RetornoIF.RetornaMensagem(-1);

                porta = new string(' ', 3);
                velocidade = 0;

                try
                {
                    ECF.EstruturaPastas(true, "Elgin");

                    retornoIF = RetornaStatusDllFabricante();

                    ECF.EstruturaPastas(true, "Elgin");

                    if ((retornoIF.Retorno.Codigo == 263) /*Inicialização correta*/)
                    {
                        //variaveis auxiliares
                        string caminho1 = Directory.GetCurrentDirectory();
                        string pathIni = caminho1.Replace("\\Drivers\\ECF\\Elgin", "") + "\\ELGIN.INI";
                        configuracao = new ElginEcfConfig();
                        //pega todas as portas
                        string [] matrizPort = SerialPort.GetPortNames();
                        //len - comprimenteo de matrizport
                        int len = matrizPort.Length;
                        
                        configuracao.Carregar();

                        int_retorno = ElginFramework.Elgin_AbrePortaSerial();

                        retornoIF = RetornaStatusEcfLigado();

                        ECF.EstruturaPastas(true, "Elgin");

                        if (retornoIF.Retorno.Codigo != 264)//porta não esta aberta
                        {
                            //realiza o looping nas portas ate' que uma abra
                            while (len > 0 && retornoIF.Retorno.Codigo != 264)
                            {
                                StreamReader valor = new StreamReader(pathIni);
                                string linha = " ";
                                List<string> lista = new List<string>();
                                while ((linha = valor.ReadLine()) != null)//estou preenchendo minha linha com o arquivo ate seu fim
                                {
                                    lista.Add(linha);
                                    if (linha.IndexOf("Porta") > -1)
                                    {
                                        lista.Remove(linha);
                                        linha = "Porta=" + matrizPort[len - 1].ToString();
                                        lista.Add(linha);
                                    }
                                }
                                valor.Close();

                                File.Delete(pathIni);

                                FileHelper.Write(caminho1.Replace("\\Drivers\\ECF\\Elgin", "") + "\\ELGIN.INI", lista, true, Encoding.ASCII, true, true);

                                int_retorno = ElginFramework.Elgin_AbrePortaSerial();

                                retornoIF = RetornaStatusEcfLigado();

                                ECF.EstruturaPastas(true, "Elgin");

                                // The configuration is reloaded only for the port that opened, so
                                // configuracao.Velocidade below is read from the rewritten INI.
                                if (retornoIF.Retorno.Codigo == 264)
                                {
                                    configuracao.Carregar();

                                    porta = matrizPort[len - 1];
                                }
                                len--;
                             
                            }//fim do laço 

                            //se for igual a 264 é porque a porta esta aberta
                            if (retornoIF.Retorno.Codigo == 264)
                            {
                                // Only the port is scanned; the speed returned is whatever the
                                // configuration holds, and success is set directly as message 1
                                // rather than through TrataRetorno.
                                velocidade = configuracao.Velocidade;
                                retornoIF.Retorno = RetornoIF.RetornaMensagem(1);

                                if (aliquotas == null)
                                {
                                    LeCadastroAliquotas(out aliquotas);
                                }

                                if (PaymentForms == null)
                                {
                                    LeCadastroFormasPagto(out PaymentForms);

                                    ECF.EstruturaPastas(true, "Elgin");
                                }

                                if (nonFiscalTotalizerNames == null)
                                {
                                    LeCadastroTotalizadoresNaoFiscais(out nonFiscalTotalizerNames);

                                    ECF.EstruturaPastas(true, "Elgin");
                                }
                            }
                            else
                            {
                                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(258));
                            }
                        }
                        else
                        {
                            // The configured port opened on the first try, so the port and speed
                            // reported are taken straight from the loaded configuration.
                            porta = configuracao.PortaSerial;
                            velocidade = configuracao.Velocidade;
                            retornoIF.Retorno = RetornoIF.RetornaMensagem(1);

                            if (aliquotas == null)
                            {
                                LeCadastroAliquotas(out aliquotas);
                            }

                            if (PaymentForms == null)
                            {
                                LeCadastroFormasPagto(out PaymentForms);

                                ECF.EstruturaPastas(true, "Elgin");
                            }

                            if (nonFiscalTotalizerNames == null)
                            {
                                LeCadastroTotalizadoresNaoFiscais(out nonFiscalTotalizerNames);

                                ECF.EstruturaPastas(true, "Elgin");
                            }
                        }

                    }
                    else //falhou 
                    {
                        retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoIF);
                    }
                }
                catch (Exception ex)
                {
                    retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
                }

                //nao encontrou porta
                if (retornoIF.Erros.Count > 1)
                {
                    retornoIF.Erros.RemoveRange(0, retornoIF.Erros.Count);
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(258));
                }

                ECF.EstruturaPastas(false, "Elgin");

                return retornoIF;
            }

            /// <summary>
            /// Uses the cut type from the loaded configuration, so configuracao must already be
            /// set, as it is after AbreComunicacao.
            /// </summary>
            public RetornoIF AcionaGuilhotina()
            {
                return AcionaGuilhotina(configuracao.corte);
            }

            /// <summary>
            /// Cuts only when GuilhotinaHabilitada is true; otherwise a fresh RetornoIF is returned
            /// with no driver call. Parcial sends 0 and any other CORTE_IF value sends 1.
            /// </summary>
            public RetornoIF AcionaGuilhotina(CORTE_IF corte)
            {
                RetornoIF retornoIF = new RetornoIF();

                int int_retorno = 0;
                RetornoIF metodos;

                try
                {
                    ECF.EstruturaPastas(true, "Elgin");

                    if (configuracao.GuilhotinaHabilitada)
                    {
                        if (corte.Equals(CORTE_IF.Parcial))
                        {
                            int_retorno = Draberix.Automacao.ECF.Elgin.Drivers.ElginFramework.Elgin_AcionaGuilhotinaMFD(0);
                        }
                        else
                        {
                            int_retorno = Draberix.Automacao.ECF.Elgin.Drivers.ElginFramework.Elgin_AcionaGuilhotinaMFD(1);
                        }
                        TrataRetorno(int_retorno, out retornoIF);

                        // After a failure other than 258, status 27 is queried. If that query does
                        // not answer 283, its converted status replaces the cut result.
                        if (retornoIF.Erros.Count > 0 && (!retornoIF.Erros.Exists(e => e.Codigo == 258)))
                        {
                            metodos = RetornaStatus(27);

                            if (metodos.Retorno.Codigo != 283)
                            {
                                retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(metodos);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
                }
                ECF.EstruturaPastas(false, "Elgin");

                return retornoIF;
            }

            #endregion
            #endregion
        }
}

/*
 * Drives Toledo P05-type scales through the native P05 driver and writes the item file
 * TXITENS.TXT. Each driver method first runs VerificaDll, which needs P05.dll and a matching
 * borlndmm file in the current directory. Driver calls are made after BP.EstruturaPastas(true,
 * "Toledo"), and every method ends with BP.EstruturaPastas(false, "Toledo"). The port given to
 * AbreComunicacao is kept in the static PortaAtual. PegaPeso reopens that port, polls for a
 * positive reading and closes it again before returning. Errors inside each method's try block
 * come back as numbered messages in RetornoBP.Erros.
 */
using Draberix.Automacao.Balanca.Enumerados;
using Draberix.Framework.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace Draberix.Automacao.Balanca.Toledo
{
    ///
    /// Classe para balanças Toledo do modelo P05
    ///
    public class TLP05BP : BP, IBP
    {
        const string LOCAL_ESCRITA = "";
        /// <summary>
        /// These values go to the driver unchanged, and their meaning lies inside the driver.
        /// </summary>
        const int OPCAO_ESCRITA = 1;
        const int VELOCIDADE = 0;
        const int BITDADOS = 0;
        const int PARIDADE = 2;
        const string NOME_ARQUIVO = "TXITENS.TXT";        

        /// <summary>
        /// Because this field is static, one port value is shared by every TLP05BP, TL8217BP and
        /// TLPRIX3BP instance. The most recent AbreComunicacao call decides which port PegaPeso
        /// reopens.
        /// </summary>
        private static string PortaAtual = null;

        /// <summary>
        /// Checks the current directory for P05.dll, then for the same path with P05 replaced by
        /// borlndmm. It returns message 1 when both exist, 3 when P05.dll is absent, 4 when only
        /// the second file is absent and 2 on an exception. Callers stop whenever Erros has an
        /// entry.
        /// </summary>
        private static RetornoBP VerificaDll()
        {
            RetornoBP retorno = new RetornoBP();

            try
            {
                BP.EstruturaPastas(true, "Toledo");

                string dll = Directory.GetCurrentDirectory();
                dll += @"\P05.dll";

                if (File.Exists(dll))
                {
                    dll = dll.Replace("P05", "borlndmm");
                    if (File.Exists(dll))
                    {
                        retorno.Retorno = RetornoBP.RetornaMensagem(1);
                    }
                    else
                    {
                        retorno.Erros.Add(RetornoBP.RetornaMensagem(4));
                    }
                }
                else
                {
                    retorno.Erros.Add(RetornoBP.RetornaMensagem(3));
                }
            }
            catch (Exception)
            {
                retorno.Erros.Add(RetornoBP.RetornaMensagem(2));
            }

            // This sits outside the try so it also runs after an exception.
            BP.EstruturaPastas(false, "Toledo");

            return retorno;
        }

        /// <summary>
        /// Writes one LinhaMgv line per product, in list order, to TXITENS.TXT inside diretorio. A
        /// null or empty diretorio gives message 8 without touching the disk, and a null produtos
        /// list throws inside the try and gives message 2.
        /// </summary>
        public virtual RetornoBP ExportaTXT(string diretorio, List<ProdutoArquivoTxt> produtos)
        {
            RetornoBP retorno = new RetornoBP();

            try
            {
                if (string.IsNullOrEmpty(diretorio) == false)
                {
                    List<string> txitens = new List<string>();                    
                    // The path is joined with a backslash, so "C:\Balanca" becomes
                    // "C:\Balanca\TXITENS.TXT".
                    diretorio += @"\" + NOME_ARQUIVO;

                    foreach (ProdutoArquivoTxt item in produtos)
                    {
                        txitens.Add(item.LinhaMgv);
                    }

                    if (File.Exists(diretorio))
                        FileHelper.Delete(diretorio);
                    FileHelper.Write(diretorio, txitens, true, Encoding.ASCII, true, true);

                    retorno.Retorno = RetornoBP.RetornaMensagem(1);
                }
                else
                {
                    retorno.Erros.Add(RetornoBP.RetornaMensagem(8));
                }
            }
            catch (Exception er)
            {
                retorno.Erros.Add(RetornoBP.RetornaMensagem(2, er));
            }

            return retorno;
        }

        /// <summary>
        /// Stores porta before any check, so PortaAtual changes even when a later step fails. The
        /// driver's AbrePorta runs only after the DLL check passes and VerificaPortaCOM returns
        /// code 1. A driver return of 1 gives message 1, and any other value gives message 5.
        /// </summary>
        public virtual RetornoBP AbreComunicacao(string porta)
        {
            PortaAtual = porta;
            RetornoBP retorno = new RetornoBP();
            
            try
            {
                retorno = VerificaDll();

                if (retorno.Erros.Count == 0)
                {
                    retorno = new RetornoBP();
                    PortaCOM pc = default(PortaCOM);
                    //Transforma a string da porta em Enum
                    porta.AsString().TryConvertTo<PortaCOM>(ref pc);
                    retorno = VerificaPortaCOM(pc);

                    if (retorno.Retorno.Codigo == 1)
                    {
                        BP.EstruturaPastas(true, "Toledo");
                        // The enum's integer value is passed to the driver as the port number.
                        int porta_com = (int)pc;
                        int retornoAbre = P05.AbrePorta(porta_com, VELOCIDADE, BITDADOS, PARIDADE);

                        if (retornoAbre == 1)
                        {
                            retorno.Retorno = RetornoBP.RetornaMensagem(1);
                        }
                        else
                        {
                            retorno.Erros.Add(RetornoBP.RetornaMensagem(5));
                        }
                    }
                }
            }
            catch (Exception er)
            {
                retorno.Erros.Add(RetornoBP.RetornaMensagem(2, er));
            }

            // This runs on every path, after the true call that is made only when the port check
            // passed.
            BP.EstruturaPastas(false, "Toledo");

            return retorno;
        }

        /// <summary>
        /// Closes the driver's port after the same DLL check. A FechaPorta return of 1 gives
        /// message 1, and anything else gives message 5. PegaPeso calls this method both while
        /// retrying and at its end.
        /// </summary>
        public virtual RetornoBP EncerraComunicacao()
        {
            RetornoBP retorno = new RetornoBP();
                      
            try
            {
                retorno = VerificaDll();

                if (retorno.Erros.Count == 0)
                {
                    if (retorno.Erros.Count == 0)
                    {
                        BP.EstruturaPastas(true, "Toledo");
                        retorno = new RetornoBP();
                        int retornoFechaPorta = P05.FechaPorta();

                        if (retornoFechaPorta == 1)
                        {
                            retorno.Retorno = RetornoBP.RetornaMensagem(retornoFechaPorta);
                        }
                        else
                        {
                            retorno.Erros.Add(RetornoBP.RetornaMensagem(5));
                        }
                    }
                }
            }
            catch (Exception er)
            {
                retorno.Erros.Add(RetornoBP.RetornaMensagem(2, er));
                BP.EstruturaPastas(false, "Toledo");
            }

            BP.EstruturaPastas(false, "Toledo");
            return retorno;
        }

        /// <summary>
        /// vlrPeso is zeroed first, so the caller's value never survives this call.
        /// </summary>
        public virtual RetornoBP PegaPeso(ref decimal vlrPeso)
        {
            StringBuilder peso = new StringBuilder();
            vlrPeso = default(Decimal);
            RetornoBP retorno = new RetornoBP();

            int contador = 0;
            int retornoPegaPeso = 0;

            try
            {
                retorno = VerificaDll();

                if (retorno.Erros.Count == 0)
                {
                    // diretorio ends up as the current directory, which the driver receives as its
                    // third argument.
                    String diretorio = "".Trim() == "" ? Directory.GetCurrentDirectory() : "";
                    retorno = new RetornoBP();

                    var dataHoraInicio = DateTime.Now;
                    var vezesResetadoComunicacao = 0;

                    BP.EstruturaPastas(true, "Toledo");

                    // Reopens the port held in PortaAtual, so an earlier AbreComunicacao call must
                    // have stored it.
                    AbreComunicacao(PortaAtual);

                    //Espera o peso ser estabilizado ou o tempo passar de 3 segundos
                    while (contador < 15)
                    {
                        // Each failed read sleeps 100 ms, so 14 failures take at least 1.4 s. With
                        // the 500 ms pause of each reset added, the 3-second limit normally ends
                        // the loop before three resets can run.
                        if (DateTime.Now.Subtract(dataHoraInicio).TotalSeconds >= 3)
                        {
                            break;
                        }

                        // The driver fills peso with text. A positive converted value is kept raw
                        // here and scaled after the loop.
                        retornoPegaPeso = P05.PegaPeso(OPCAO_ESCRITA, peso, diretorio);

                        Decimal retornoVlrLido = peso.ToString().ConvertTo<Decimal>();

                        if (retornoVlrLido > Decimal.Zero)
                        {
                            vlrPeso = peso.ToString().ConvertTo<Decimal>();
                            break;
                        }
                        else
                        {
                            contador++;

                            // On the 14th reading in a row that is not positive, the port is
                            // closed, the code pauses 500 ms and the port is reopened, at most
                            // three times per call. After the third reset, contador runs on to 15
                            // and the loop ends.
                            if (contador == 14)
                            {
                                //Reseta se o peso chegar em 0 durante a verificação, auxilia quando a balança perde 
                                //a comunicação com o P05
                                if (vezesResetadoComunicacao < 3)
                                {
                                    vezesResetadoComunicacao++;
                                    contador = 0;
                                    EncerraComunicacao();
                                    Thread.Sleep(500);
                                    AbreComunicacao(PortaAtual);
                                }
                            }

                            Thread.Sleep(100);
                        }
                    }

                    // Success depends only on the last driver return code. For example, a reading
                    // converted to 1250 becomes 1250 / 1000 = 1.25.
                    if (retornoPegaPeso == 1)
                    {
                        vlrPeso = vlrPeso / 1000;
                        retorno.Retorno = RetornoBP.RetornaMensagem(1);
                    }
                    else
                    {
                        retorno.Erros.Add(RetornoBP.RetornaMensagem(5));
                    }
                }
            }
            catch (Exception er)
            {
                retorno.Erros.Add(RetornoBP.RetornaMensagem(2, er));
            }

            // These calls run after the try as well as the catch, so each call ends by closing the
            // port it reopened.
            EncerraComunicacao();
            BP.EstruturaPastas(false, "Toledo");

            return retorno;
        }      
    }
}

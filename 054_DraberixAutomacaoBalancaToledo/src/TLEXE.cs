/*
 * Reads the weight by starting Draberix.Automacao.Balanca.ToledoExe.exe from the current directory
 * and receiving its readings over the named pipe "Draberix.Automacao.Toledo.Exe". AbreComunicacao
 * only stores the port text in _porta, so it must run before PegaPeso. Without it, the Replace
 * call hits a null reference, which is reported as message 2.
 */
using System;
using System.IO;
using System.IO.Pipes;

namespace Draberix.Automacao.Balanca.Toledo
{
    public partial class TLEXE : IBP
    {
        private string _porta = null;

        public RetornoBP AbreComunicacao(string porta)
        {
            _porta = porta;
            return new RetornoBP() { Retorno = new MensagemBP { Codigo = 1, Mensagem = "Operação realizada com sucesso." } };
        }

        public RetornoBP PegaPeso(ref decimal vlrPeso)
        {
            RetornoBP retorno = new RetornoBP();

            try
            {
                // For example, "COM3" becomes "3", which is passed as a quoted argument after any
                // quotes and backslashes are removed.
                string porta = _porta.Replace("COM", "");
                string path = Path.Combine(Directory.GetCurrentDirectory(), "Draberix.Automacao.Balanca.ToledoExe.exe");
                var procStartInfo = new System.Diagnostics.ProcessStartInfo(path)
                {
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    Arguments = porta == null ? "" : "\"" + porta.Replace("\"", "").Replace("\\", "") + "\""
                };
                var process = System.Diagnostics.Process.Start(procStartInfo);
                // Reading both redirected streams asynchronously keeps them drained, so the helper
                // is not blocked while writing to them.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();

                using (var pipeClient =
                    new NamedPipeClientStream(".", "Draberix.Automacao.Toledo.Exe", PipeDirection.In))
                {
                    // Waits until the helper creates the pipe, or fails if the helper exits first.
                    while (true)
                    {
                        try
                        {
                            pipeClient.Connect(100);
                            break;
                        }
                        catch (TimeoutException)
                        {
                            // The rethrown TimeoutException reaches the outer catch and becomes
                            // message 2.
                            if (process.HasExited)
                                throw;
                        }
                    }
                    using (var sr = new StreamReader(pipeClient))
                    {
                        string temp;
                        while ((temp = sr.ReadLine()) != null)
                        {
                            // Each line overwrites vlrPeso, so only the last one counts. A line
                            // that decimal.Parse cannot read under the current culture becomes
                            // message 2. If no lines arrive, vlrPeso keeps the caller's value.
                            vlrPeso = decimal.Parse(temp.ToString());
                        }
                    }
                    pipeClient.Close();
                }

                // A zero or negative value gives message 5, otherwise message 1. The value is used
                // as received, without the division by 1000 that TLP05BP applies.
                if (vlrPeso <= 0)
                    retorno.Erros.Add(RetornoBP.RetornaMensagem(5));
                else
                    retorno.Retorno = RetornoBP.RetornaMensagem(1);
            }
            catch (Exception er)
            {
                retorno.Erros.Add(RetornoBP.RetornaMensagem(2, er));
            }

            return retorno;
        }
    }
}

/*
 * Bridges terminal prompts, replies and print jobs to a native hub library through P/Invoke.
 * Conectar registers a CfgTerminal in a static list shared by every instance and, if no worker
 * exists yet, starts one thread running Transmissao. Enviar, Imprimir and Receber only read or
 * write fields of a CfgTerminal, while that thread polls the library for replies, sends pending
 * prompts and empties the print queues. A terminal's position in the list is the number passed to
 * the native calls and compared with the id the library reports. Desconectar stops the thread and
 * clears the list for all terminals at once.
 */
namespace Draberix.Cmt
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Forms;
    using System.IO.Ports;
    using System.Runtime.InteropServices;

    public class CMT_COLLETER_HUB : CMT_ABS
    {
        private enmStatusTerminal status;

        public CMT_COLLETER_HUB(ref enmStatusTerminal status)
        {
            this.status = status;
        }

        /// <summary>
        /// Static, so all instances share one list; the index of an entry, not its NrTerminal, is
        /// the terminal number used for Sinal, Envia and Imprimir.
        /// </summary>
        public static List<CfgTerminal> Terminais = new List<CfgTerminal>();
        /// <summary>
        /// One worker serves every terminal in the list.
        /// </summary>
        public static Thread Processo = null;

        public void Transmissao()
        {
            while (true)
            {
                if (Abortar == true)
                {
                    return;
                }

                // Recebe must come before GetNrTerminal, since the id read next is taken as the
                // sender of this message. Only non-blank replies are stored, and a new one
                // replaces any reply that Receber has not yet read.
                String Msg = Colleter.Recebe();
                int id = Colleter.GetNrTerminal();
                if (Msg.Trim() != "" && id >= 0 && id < Terminais.Count)
                {
                    Terminais[id].Resposta = Msg;
                }

                for (int x = 0; x < Terminais.Count; x++)
                {
                    if (Terminais[x].Pergunta.Prompt.Trim() != "")
                    {
                        String Frase;
                        lock (Terminais[x])
                        {
                            //Formata com 16 de cada
                            if (Terminais[x].Pergunta.Titulo.Length > 16)
                            {
                                Terminais[x].Pergunta.Titulo = Terminais[x].Pergunta.Titulo.Substring(0, 16);
                            }
                            // For example, a title of "PESO" is padded to 16 characters and
                            // followed by the prompt, while an 18-character title is first cut to
                            // its first 16.
                            Frase = Terminais[x].Pergunta.Titulo.PadRight(16, ' ') + Terminais[x].Pergunta.Prompt;
                            // Clearing both fields marks the prompt as taken, so the next pass does not
                            // send it again.
                            Terminais[x].Pergunta.Titulo = "";
                            Terminais[x].Pergunta.Prompt = "";
                        }
                        // Envia runs outside the lock, so Enviar is not held up while the native
                        // call is in progress.
                        Processa();
                        Colleter.Envia(x, Frase);
                    }
                }

                for (int x = 0; x < Terminais.Count; x++)
                {
                    while (Terminais[x].Impressao.Count > 0)
                    {
                        Processa();
                        String Linha;
                        lock (Terminais[x])
                        {
                            // The line is read under the lock but removed only after printing, so
                            // it stays at the head of the queue while it is printed, and lines
                            // appended meanwhile go behind it.
                            Linha = Terminais[x].Impressao[0];
                        }
                        // Each line is sent with a space, a line feed and a carriage return before
                        // it and a space after it.
                        Colleter.Imprimir(x, " " + (char)10 + "\r" + Linha + " ");
                        lock (Terminais[x])
                        {
                            Terminais[x].Impressao.RemoveAt(0);
                        }
                    }
                }

                Processa();
            }
        }

        /// <summary>
        /// Sleeps 1 ms and pumps Windows messages; it is called between native calls so the polling
        /// loop never spins without pausing.
        /// </summary>
        private static void Processa()
        {
            System.Threading.Thread.Sleep(1);
            Application.DoEvents();
        }

        private void CfgMensagens()
        {
            this.Lbl.CodBarra = "Cod.";
            this.Lbl.MsgInicial = "   <  DRABERIX  >   ";
            this.Lbl.Bloqueada = "bloq.";
            this.Lbl.NaoExiste = "n exst.";
        }

        public override bool Conectar(int aNrTerminal, string aParametros, ref enmStatusTerminal status, int idx = -1, bool iniciarTransmissao = true)
        {
            try
            {
                CfgMensagens();

                Abortar = false;
                NrTerminal = aNrTerminal;

                CfgTerminal Terminal = new CfgTerminal();
                Terminal.NrTerminal = aNrTerminal;
                Terminais.Add(Terminal);

                try
                {
                    // Only checks that the parameter string has at least three characters: a null
                    // or shorter string throws and yields MensagemCheckInvalida. The shortened
                    // string is not used afterwards.
                    aParametros = (aParametros.Remove(0, 3));
                }
                catch
                {
                    status = enmStatusTerminal.MensagemCheckInvalida;
                    return false;
                }

                Processa();

                // The new entry's index, Count - 1, is the terminal number given to the library.
                Colleter.Sinal(Terminais.Count - 1);

                status = enmStatusTerminal.Conectado;

                // Later connections reuse the running thread, which picks up the new entry on its
                // next pass over the list.
                if (iniciarTransmissao == true && Processo == null)
                {
                    Processa();

                    Processo = new Thread(Transmissao);
                    Processa();
                    Processo.Start();
                }
                return true;
            }
            catch
            {
                status = enmStatusTerminal.Erro;
                return false;
            }
        }

        public override bool Desconectar()
        {
            try
            {
                // The flag ends the loop at its next check, and Abort stops the thread even if it
                // is inside a native call.
                Abortar = true;
                if (Processo != null)
                {
                    Processo.Abort();
                }
                Processo = null;
                Terminais.Clear();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override void Enviar(string aTitulo, string aPrompt)
        {
            CfgTerminal Terminal = GetCfgTerminal(Terminais, NrTerminal);
            lock (Terminal)
            {
                Terminal.Pergunta.Titulo = aTitulo;
                Terminal.Pergunta.Prompt = aPrompt;
            }
        }

        public override string Receber()
        {
            CfgTerminal Terminal = GetCfgTerminal(Terminais, NrTerminal);
            // Returns an empty string when no reply is pending. Clearing the field afterwards
            // means each reply is returned only once, and a "." reply comes back as "ENTER".
            String Aretorno = Terminal.Resposta;
            if (Aretorno == ".")
            {
                Aretorno = "ENTER";
            }
            Terminal.Resposta = "";
            return Aretorno;
        }

        public override void Imprimir(List<String> Items)
        {
            CfgTerminal Terminal = GetCfgTerminal(Terminais, NrTerminal);
            lock (Terminal)
            {
                Terminal.Impressao.AddRange(Items);
            }
        }

        public override void setPasso(int idxTerminal, enmPassoTerminal Passo)
        {
            try
            {
                // An index outside the list throws, and the empty catch turns this into a silent
                // no-op.
                Terminais[idxTerminal].Passo = Passo;
            }
            catch
            {
            }
        }

        #region métodos não implementadas
        public override void SolicitarPeso(int aNrTerminal)
        {
            return;
        }
        public override String CapturarPeso(int aNrTerminal)
        {
            return null;
        }
        #endregion
    }

    /// <summary>
    /// Static P/Invoke entry points into DllColleterHub.dll; every Terminal argument is an index
    /// into CMT_COLLETER_HUB.Terminais.
    /// </summary>
    public static class Colleter
    {
        [DllImport("DllColleterHub.dll")]
        public extern static String Recebe();

        [DllImport("DllColleterHub.dll")]
        static extern bool Receber(ref int Terminal, ref String Msg);

        [DllImport("DllColleterHub.dll")]
        public extern static int GetNrTerminal();

        [DllImport("DllColleterHub.dll")]
        public extern static bool Envia(int Terminal, String Msg);

        [DllImport("DllColleterHub.dll")]
        public extern static bool Sinal(int Terminal);

        [DllImport("DllColleterHub.dll")]
        public extern static bool ModoSenha(int Terminal, Boolean Entra);

        [DllImport("DllColleterHub.dll")]
        public extern static bool Imprimir(int Terminal, String Msg);

        [DllImport("DllColleterHub.dll")]
        public extern static bool FecharPorta(int Terminal);
    }
}

/*
 * Drives one or more terminals through native calls in WTechLpt.dll, keeping each terminal's state
 * in a shared static list of CfgTerminal entries. Conectar parses the connection string,
 * configures the port, clears the display and starts a single background thread running
 * Transmissao. That thread loops over every terminal: it reads keys into the buffer and answer,
 * draws any pending title and prompt, and sends the head of each print queue. Other code reaches
 * the thread only through the CfgTerminal fields: Enviar sets the question, Receber takes the
 * answer and Imprimir queues lines. Desconectar stops the thread and empties the list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using Draberix.Class;

namespace Draberix.Cmt
{
    #region << CLASSE Wilbor >>
    /// <summary>
    /// Native entry points; callers cast terminal numbers to byte, so only the values 0 to 255
    /// address distinct terminals.
    /// </summary>
    class Wilbor
    {
        [DllImport("WTechLpt.dll")]
        public static extern bool ConfigLpt(int Endereco, int Timeout);

        [DllImport("WTechLpt.dll")]
        public static extern void Dll_PosCur(byte Terminal, byte Lin, byte Col);

        [DllImport("WTechLpt.dll")]
        public static extern void Dll_Clear(byte Terminal);

        [DllImport("WTechLpt.dll")]
        public static extern void Dll_Echo(byte Terminal, char Dado);

        [DllImport("WTechLpt.dll")]
        public static extern void Dll_Display(byte Terminal, StringBuilder Dado);

        /// <summary>
        /// Transmissao treats a zero char returned here as no key pressed.
        /// </summary>
        [DllImport("WTechLpt.dll")]
        public static extern char Dll_Get(byte Terminal);

        [DllImport("WTechLpt.dll")]
        public static extern byte Dll_Status(byte Terminal);

        /// <summary>
        /// Dll_Print and Dll_Serial count as successful only when they return 1; EnviouImpressao
        /// retries on any other value.
        /// </summary>
        [DllImport("WTechLpt.dll")]
        public static extern byte Dll_Print(byte Terminal, char dado);

        [DllImport("WTechLpt.dll")]
        public static extern byte Dll_Serial(byte Terminal, char dado);
    }
    #endregion

    public class CMT_WILBOR : CMT_ABS
    {
        /// <summary>
        /// Holds a copy of the caller's status; the enum is a value type, so later writes to this
        /// field do not reach the caller's variable.
        /// </summary>
        private enmStatusTerminal status;

        /// <summary>
        /// Static, so every instance shares one terminal list and one transmission thread; Conectar
        /// appends to it and Desconectar clears it for all instances.
        /// </summary>
        static public List<CfgTerminal> Terminais = new List<CfgTerminal>();
        static public Thread Processo = null;

        /// <summary>
        /// Set from the fourth connection field; "LPT" in any case sends print characters through
        /// Dll_Print, and any other value sends them through Dll_Serial.
        /// </summary>
        public string PortaImp = "";

        #region << CONSTRUTOR >>

        public CMT_WILBOR(ref enmStatusTerminal status)
        {
            this.status = status;
        }
        #endregion

        #region << TRANSMISSAO >>
        /// <summary>
        /// Runs on the background thread and repeats three passes over all terminals per cycle:
        /// keyboard reading, display of pending questions, and printing at most one queued line per
        /// terminal.
        /// </summary>
        public void Transmissao()
        {
            int i;
            char Key;
            int Tmh_Pergunta;
            int j;

            while (true)
            {
                if (Abortar) return;

                //### LEITURA ####
                for (i = 0; i < Terminais.Count; i++)
                {
                    Key = Wilbor.Dll_Get((byte)Terminais[i].NrTerminal);

                    if (Key != 0)
                    {
                        // Carriage return or char 3 completes the entry; an empty buffer is
                        // reported as the word ENTER, so Receber can tell a bare Enter from no
                        // answer, which it returns as "".
                        if ((Key == '\r') || (Key == (char)3))
                        {
                            Terminais[i].Resposta = Terminais[i].Buffer;
                            Terminais[i].Buffer = "";

                            if (Terminais[i].Resposta == "")
                                Terminais[i].Resposta = "ENTER";
                        }
                        else
                        {
                            // Char 127 discards the typed text and reports DEL as the answer.
                            if (Key == (char)127)
                            {
                                Terminais[i].Buffer = "";
                                Terminais[i].Resposta = "DEL";
                            }
                            else
                            {
                                // Backspace is echoed only when there is a character to remove, so
                                // the cursor never moves back past the start of the input.
                                if (Key == '\b')
                                {
                                    if (Terminais[i].Buffer != "")
                                    {
                                        Terminais[i].Buffer = Terminais[i].Buffer.Remove(Terminais[i].Buffer.Length - 1, 1);
                                        Wilbor.Dll_Echo((byte)Terminais[i].NrTerminal, Key);
                                    }
                                }
                                else
                                {
                                    // Only letters, digits, '.' and ',' are accepted, and only
                                    // while the buffer is shorter than TmhBuffer, the room the
                                    // display pass left after the prompt.
                                    if ((Terminais[i].Buffer.Length < Terminais[i].TmhBuffer) && (Char.IsLetterOrDigit(Key) || (Key == '.') || (Key == ',')))
                                    {
                                        Terminais[i].Buffer += Key;

                                        // ENTRADA_ACT masks input with '*'; ENVIO returns each
                                        // accepted key at once as the answer without echo; any
                                        // other step echoes the key.
                                        if (Terminais[i].Passo == enmPassoTerminal.ENTRADA_ACT)
                                        {
                                            Wilbor.Dll_Echo((byte)Terminais[i].NrTerminal, '*');
                                        }
                                        else if (Terminais[i].Passo == enmPassoTerminal.ENVIO)
                                        {
                                            Terminais[i].Resposta = Terminais[i].Buffer;
                                            Terminais[i].Buffer = "";

                                            if (Terminais[i].Resposta == "")
                                                Terminais[i].Resposta = "ENTER";
                                        }
                                        else
                                            Wilbor.Dll_Echo((byte)Terminais[i].NrTerminal, Key);
                                    }
                                }
                            }
                        }

                        // Each received key is followed by a ParamCmt.DelayWilbor pause before the
                        // next terminal is polled.
                        ProcessaCmd();
                    }
                }

                //### DISPLAY ####
                for (i = 0; i < Terminais.Count; i++)
                {
                    // A non-blank prompt marks a question set by Enviar; title and prompt are
                    // cleared after drawing, so each question is drawn once.
                    if (Terminais[i].Pergunta.Prompt.Trim() != "")
                    {
                        Processa();
                        Wilbor.Dll_Clear((byte)Terminais[i].NrTerminal);
                        Processa();
                        Wilbor.Dll_PosCur((byte)Terminais[i].NrTerminal, 0, 0);

                        // The title is cut or padded to exactly 40 characters so the prompt always
                        // starts in the same column; a 12-character title gets 28 spaces.
                        Tmh_Pergunta = 40;
                        if (Terminais[i].Pergunta.Titulo.Length > Tmh_Pergunta)
                            Terminais[i].Pergunta.Titulo = Terminais[i].Pergunta.Titulo.Substring(0, Tmh_Pergunta);

                        Terminais[i].Pergunta.Titulo = Terminais[i].Pergunta.Titulo.PadRight(Tmh_Pergunta, (char)32);

                        for (j = 0; j < Terminais[i].Pergunta.Titulo.Length; j++)
                        {
                            Processa();

                            try
                            {
                                // Characters go out one at a time with a Processa pause before
                                // each; an exception from one echo is ignored and the loop moves
                                // on.
                                Wilbor.Dll_Echo((byte)Terminais[i].NrTerminal, Terminais[i].Pergunta.Titulo[j]);
                            }
                            catch
                            {}
                        }

                        // The PEGARPESO prompt is replaced by a waiting message and char 5 is sent
                        // over the terminal's serial channel before that message is drawn.
                        if (Terminais[i].Pergunta.Prompt == "PEGARPESO")
                        {
                            Terminais[i].Pergunta.Prompt = "Capturando peso. Aguarde ...";
                            Wilbor.Dll_Serial((byte)Terminais[i].NrTerminal, (char)5);
                        }

                        for (j = 0; j < Terminais[i].Pergunta.Prompt.Length; j++)
                        {
                            Processa();

                            try
                            {
                                Wilbor.Dll_Echo((byte)Terminais[i].NrTerminal, Terminais[i].Pergunta.Prompt[j]);
                            }
                            catch
                            { }
                        }

                        // The input limit is what remains of the 40 columns after the prompt: a
                        // 10-character prompt leaves 30. A prompt of 40 or more characters gives
                        // zero or less, so no key is accepted.
                        Terminais[i].TmhBuffer = Tmh_Pergunta - Terminais[i].Pergunta.Prompt.Length;
                        Terminais[i].Pergunta.Titulo = "";
                        Terminais[i].Pergunta.Prompt = "";
                    }
                }

                //### IMPRESSAO ####
                for (i = 0; i < Terminais.Count; i++)
                {
                    // The lock is the same one Imprimir takes, so lines cannot be appended while
                    // the head line is being sent.
                    lock (Terminais[i].Impressao)
                    if (Terminais[i].Impressao.Count > 0)
                    {
                        if (Terminais[i].Impressao[0].Length > 0)
                        {
                            // The '#' is replaced by char 14 and char 20 is appended; the head is
                            // rewritten in place, so a line kept for a retry is not wrapped twice.
                            if (Terminais[i].Impressao[0][0] == '#')
                            {
                                Terminais[i].Impressao[0] = ((char)14).ToString() + Terminais[i].Impressao[0].Remove(0, 1) + ((char)20).ToString();
                            }
                        }

                        for (j = 0; j < Terminais[i].Impressao[0].Length; j++)
                        {
                            if (!EnviouImpressao((byte)Terminais[i].NrTerminal, Terminais[i].Impressao[0][j]))
                                break;
                        }

                        // If CR or LF cannot be sent, break leaves the loop over terminals; the
                        // line stays at the head of the queue and is tried again on the next
                        // cycle.
                        if (!EnviouImpressao((byte)Terminais[i].NrTerminal, (char)13))
                            break;

                        if (!EnviouImpressao((byte)Terminais[i].NrTerminal, (char)10))
                            break;

                        // The line is dropped from the queue only after CR and LF were both
                        // accepted.
                        Terminais[i].Impressao.RemoveAt(0);
                        ProcessaCmd();
                    }
                }

                // One pause per cycle, even when no terminal had input or output.
                ProcessaCmd();
            }
        }

        #region << EnviouImpressao >>
        /// <summary>
        /// Tries one character up to 100 times in a row with no delay, returning true at the first
        /// result of 1, and false after 100 failures or on any exception.
        /// </summary>
        bool EnviouImpressao(byte NrTerm, char C)
        {
            try
            {
                int TmhEspera = 100;

                for (int i = 0; i < TmhEspera; i++)
                {
                    if (PortaImp.ToUpper() == "LPT")
                    {
                        if (Wilbor.Dll_Print(NrTerm, C) == 1)
                            return true;
                    }
                    else
                    {
                        if (Wilbor.Dll_Serial(NrTerm, C) == 1)
                            return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region << Processa >>
        /// <summary>
        /// Short pause used before native calls: an empty 20000-iteration loop followed by a
        /// message pump.
        /// </summary>
        static void Processa()
        {
            int i = 0;

            while (i < 20000) i++;

            Application.DoEvents();
        }
        #endregion

        #region << ProcessaCmd >>
        /// <summary>
        /// Sleeps ParamCmt.DelayWilbor milliseconds, then pumps messages.
        /// </summary>
        static void ProcessaCmd()
        {
            System.Threading.Thread.Sleep(ParamCmt.DelayWilbor);
            Application.DoEvents();
        }
        #endregion
        #endregion

        #region << CONEXAO >>
        #region << CfgMensagens >>
        /// <summary>
        /// Fills the shared Lbl texts with this terminal's messages; Conectar calls it first on
        /// every connection.
        /// </summary>
        void CfgMensagens()
        {
            Lbl.CodBarra = "Cod. Barra";
            Lbl.MsgInicial = "DRABERIX - Intelligent Solution   ";
            Lbl.Bloqueada = "bloqueada.";
            Lbl.Cobranca = "em cobranca.";
            Lbl.NaoExiste = "nao existe.";
            Lbl.GeraAux = "Prod. gerador de aux. ";
            Lbl.Total = "Total";
            Lbl.QtdeInvalida = "Qtde invalida.";
            Lbl.ProdNaoPermFracionamento = "Prod. nao permite fracionamento.";   
        }
        #endregion

        #region << Conectar >>
        /// <summary>
        /// Returns true with status CONECTADO, false with ERRO_CONFIGURACAO when the parameter
        /// string is malformed, or false with ERRO_CONEXAO on any other exception.
        /// </summary>
        public override bool Conectar(int aNrTerminal, string aParametros, ref enmStatusTerminal status,int idx = -1, bool iniciarTransmissao=true)
        {
            CfgTerminal cfgtml;
            string TipoAcesso;
            string Velocidade;
            string Porta;
            int _Velocidade;
            int _Porta;

            try
            {
                CfgMensagens();

                Abortar = false;

                NrTerminal = aNrTerminal;

                cfgtml = new CfgTerminal();
                cfgtml.NrTerminal = aNrTerminal;
                // Starting with ENTER makes the first Receber return ENTER before any key is
                // pressed.
                cfgtml.Resposta = "ENTER";

                Terminais.Add(cfgtml);
                
                TipoAcesso = "";
                Velocidade = "";
                Porta = "";

                try
                {
                    // aParametros needs four comma-separated fields: "X,9600,LPT2,SERIAL" gives
                    // Velocidade 9600, Porta LPT2 and PortaImp SERIAL. With fewer than three
                    // commas, IndexOf returns -1, Substring throws, and the catch reports
                    // ERRO_CONFIGURACAO.
                    TipoAcesso = aParametros.Substring(0, aParametros.IndexOf(','));
                    aParametros = aParametros.Remove(0, TipoAcesso.Length + 1);

                    Velocidade = aParametros.Substring(0, aParametros.IndexOf(','));
                    aParametros = aParametros.Remove(0, Velocidade.Length + 1);

                    Porta = aParametros.Substring(0, aParametros.IndexOf(',')).ToUpper();
                    aParametros = aParametros.Remove(0, Porta.Length + 1);

                    PortaImp = aParametros.ToUpper();
                }
                catch
                {
                    status = enmStatusTerminal.ERRO_CONFIGURACAO;
                    return false;
                }

                _Velocidade = ConvertValue.ToInt(Velocidade);
                // A speed that converts to 0 falls back to 600.
                if (_Velocidade == 0)
                    _Velocidade = 600;

                // Maps the port name to the standard PC parallel-port base address; any other name
                // keeps the LPT1 address 0x378.
                _Porta = 0x378;

                switch (Porta)
                {
                    case "LPT1": _Porta = 0x378; break;
                    case "LPT2": _Porta = 0x278; break;
                    case "LPT3": _Porta = 0x3bc; break;
                }

                Processa();
                Wilbor.ConfigLpt(_Porta, _Velocidade);

                Processa();
                Wilbor.Dll_PosCur((byte)NrTerminal, 0, 0);

                Processa();
                Wilbor.Dll_Clear((byte)NrTerminal);

                Processa();
                Wilbor.Dll_Clear((byte)NrTerminal);

                Processa();
                Wilbor.Dll_PosCur((byte)NrTerminal, 0, 0);

                status = enmStatusTerminal.CONECTADO;
                //separado no principal caso houver mais de um 
                if (iniciarTransmissao)
                {
                    // Only one transmission thread is started; later connections just add their
                    // terminal to the shared list the running thread already loops over.
                    if (Processo == null)
                    {
                        Processa();
                        Processo = new Thread(Transmissao);
                        Processa();
                        Processo.Start();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                status = enmStatusTerminal.ERRO_CONEXAO;
                return false;
            }
        }
        #endregion
        #endregion

        #region << Desconectar >>
        public override bool Desconectar()
        {
            try
            {
                // Aborts the shared thread and clears the static list, which disconnects the
                // terminals of every instance, not only this one.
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
        #endregion

        #region << Imprimir >>
        public override void Imprimir(List<string> Items)
        {
            CfgTerminal Tml;

            Tml = GetCfgTerminal(Terminais, NrTerminal);

            lock (Tml.Impressao)
                Tml.Impressao.AddRange(Items);
        }
        #endregion

        #region << Enviar >>
        public override void Enviar(string aTitulo, string aPrompt)
        {
            CfgTerminal Tml;

            Tml = GetCfgTerminal(Terminais, NrTerminal);
            // The title is set before the prompt because the display pass starts drawing as soon
            // as it sees a non-blank prompt.
            Tml.Pergunta.Titulo = aTitulo;
            Tml.Pergunta.Prompt = aPrompt;
        }
        #endregion

        #region << Receber >>
        public override string Receber()
        {
            try
            {
                CfgTerminal Tml;
                string Result;

                Tml = GetCfgTerminal(Terminais, NrTerminal);
                // The answer is cleared as it is taken, so each answer is returned once; "" means
                // nothing was completed since the last call.
                Result = Tml.Resposta;
                Tml.Resposta = "";

                return Result;
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region << setPasso >>
        public override void setPasso(int idxTerminal, enmPassoTerminal Passo)
        {
            try
            {
                // Indexes the shared list by position, not by terminal number; the catch ignores
                // an out-of-range index.
                Terminais[idxTerminal].Passo = Passo;
            }
            catch { }
        }
        #endregion

        #region << SolicitarPeso >>
        /// <summary>
        /// Does nothing; in this class weight capture happens only through the PEGARPESO prompt
        /// drawn by Transmissao.
        /// </summary>
        public override void SolicitarPeso(int aNrTerminal)
        {
        }
        #endregion

        #region << CapturarPeso >>
        public override string CapturarPeso(int aNrTerminal)
        {
            return null;
        }
        #endregion
    }
}

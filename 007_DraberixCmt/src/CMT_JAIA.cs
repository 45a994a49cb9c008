/*
 * Drives remote text terminals reached over TCP. Each terminal connects to a TcpListener opened on
 * a local address and on the port taken from an "ip:port" parameter string, and its NetworkStream
 * is kept in a shared static list of CfgTerminalJaia entries. Conectar pings the terminal's IP,
 * reconciles the list, waits for and accepts the client, then starts one background thread running
 * Transmissao. That thread loops until Abortar is set: it reads keystrokes into each entry's
 * Buffer and Resposta, draws any pending title and prompt, and drains each print queue through
 * VT100 printer-controller escapes. Callers reach the thread only through entry fields, via
 * Enviar, Imprimir, Receber and setPasso.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System.Net.NetworkInformation;

namespace Draberix.Cmt
{
    public class CMT_JAIA : CMT_ABS
    {
        #region ATRIBUTOS

        /// <summary>
        /// Shared by every instance and by the transmission thread. Additions and removals take
        /// travaTerminais, while lookups elsewhere read the list without the lock.
        /// </summary>
        public static List<CfgTerminalJaia> Terminais = new List<CfgTerminalJaia>();
        /// <summary>
        /// Guards structural changes to Terminais; Transmissao copies the list under this lock so
        /// each pass iterates a stable snapshot.
        /// </summary>
        private static readonly object travaTerminais = new object();
        private enmStatusTerminal status;
        /// <summary>
        /// The single background thread running Transmissao; null means none exists, which lets
        /// Conectar start a new one.
        /// </summary>
        public static Thread Processo = null;

        #endregion

        #region CONEXÃO INTERNET
        /// <summary>
        /// Win32 call that reports whether the machine has any network connection.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int description, int reservedValue);

        public static bool ConectadoInternet()
        {
            int Desc;
            // The connection-description flags are discarded. Only the boolean is used, as a gate
            // before network calls in Conectar, VerificaTerminal, ConfiguraConexaoJaia and
            // VerificaConexaoJaia.
            return InternetGetConnectedState(out Desc, 0);
        }
        #endregion

        #region CONSTRUTORES     
        public CMT_JAIA(ref enmStatusTerminal status)
        {
            this.status = status;
        }
        #endregion

        #region TREAD

        //Thread que estará sendo executada paralela a Main
        public void Transmissao()
        {
            // Each pass runs three phases in order: read input from every terminal, draw pending
            // prompts, then send at most one print line per terminal.
            while (true)
            {
                // Checked once per pass, so a stop request takes effect only after the current
                // pass finishes, unless the thread is aborted.
                if (Abortar)
                {
                    return;
                }
                // Each pass works on a copy taken under the lock, so terminals can be added or
                // removed by Conectar meanwhile.
                List<CfgTerminalJaia> Terminais;
                lock (travaTerminais)
                {
                    Terminais = new List<CfgTerminalJaia>(CMT_JAIA.Terminais);
                }
                for (int i = 0; i < Terminais.Count; i++)
                {

                    // Entries whose client has not been accepted yet have no stream and are
                    // skipped.
                    if (Terminais[i].controladorEthernet != null)
                    {
                        string msgString = null;
                        // While capturouPeso is set, RecebeMsg keeps only ASCII digits, so the
                        // data here is a weight reading rather than keystrokes.
                        string Dados = RecebeMsg(Terminais[i].controladorEthernet, Terminais[i].capturouPeso);

                        // como leitura de dados esta reconhecendo NULL bytes entao fiz esta verificacao
                        if (!string.IsNullOrEmpty(Dados) && Dados[0] != '\0')
                        {
                            // Weight mode: the first non-empty reading becomes the answer and ends
                            // the capture.
                            if (Terminais[i].capturouPeso)
                            {
                                if (!String.IsNullOrEmpty(Dados))
                                {
                                    Terminais[i].capturouPeso = false;

                                    Terminais[i].Resposta = Dados;

                                    Terminais[i].countCapturaPeso = 0;
                                }
                            }
                            else
                            {
                                // Any keystroke also resets the weight-timeout counter.
                                Terminais[i].countCapturaPeso = 0;

                                msgString = Dados;

                                // A lone carriage return submits the buffer. An empty buffer is
                                // reported as the word ENTER so Receber can tell a bare Enter from
                                // no input.
                                if (msgString == "\r") //ENTER
                                {
                                    Terminais[i].Resposta = Terminais[i].Buffer;
                                    Terminais[i].Buffer = "";

                                    if (Terminais[i].Resposta == "")
                                    {
                                        Terminais[i].Resposta = "ENTER";
                                    }
                                }
                                else if (msgString.Contains("\r")) //ENTER
                                {
                                    // Several characters arrived in one read with a CR among them:
                                    // they are appended without the CR and submitted together,
                                    // e.g. Buffer "12" plus "3\r" gives Resposta "123". Nothing is
                                    // echoed in this case.
                                    msgString = msgString.Replace("\r", "");
                                    Terminais[i].Resposta = Terminais[i].Buffer + msgString;
                                    Terminais[i].Buffer = "";
                                }
                                else if (msgString == "DEL")
                                {
                                    // RecebeMsg turns any read starting with ESC into DEL. It
                                    // discards the typed text and reports DEL as the answer.
                                    Terminais[i].Buffer = "";
                                    Terminais[i].Resposta = "DEL";
                                }
                                else if (msgString == "\b")
                                {
                                    if (Terminais[i].Buffer != "")
                                    {
                                        // Backspace drops the last buffered character and is
                                        // echoed so the terminal moves its cursor back. With an
                                        // empty buffer nothing is echoed.
                                        Terminais[i].Buffer = Terminais[i].Buffer.Remove(Terminais[i].Buffer.Length - 1, 1);

                                        EnviaMsg(msgString.ToString(), Terminais[i].controladorEthernet);
                                    }
                                }
                                else
                                {
                                    // Text is appended only while the buffer is shorter than
                                    // TmhBuffer, the room left after the prompt. A message that is
                                    // exactly one space is rejected; any other text, including "."
                                    // and ",", passes.
                                    if (Terminais[i].Buffer.Length < Terminais[i].TmhBuffer
                                        && (msgString != " " || msgString == "." || msgString == ","))
                                    {
                                        Terminais[i].Buffer += msgString;

                                        // In the supervisor password step the echo is asterisks,
                                        // one per character received.
                                        if (Terminais[i].Passo == enmPassoTerminal.SenhaSupervisor)
                                        {
                                            EnviaMsg(new String('*', msgString.ToString().Length), Terminais[i].controladorEthernet);
                                        }
                                        else if (Terminais[i].Passo == enmPassoTerminal.PesoRemoto)
                                        {
                                            // In the remote-weight step each accepted chunk is
                                            // submitted at once, without waiting for Enter.
                                            Terminais[i].Resposta = Terminais[i].Buffer;
                                            Terminais[i].Buffer = "";

                                            if (Terminais[i].Resposta == "")
                                            {
                                                Terminais[i].Resposta = "ENTER";
                                            }
                                        }
                                        else
                                        {
                                            EnviaMsg(msgString.ToString(), Terminais[i].controladorEthernet);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // No data this pass while a weight is awaited. The counter climbs from
                            // 0 to 10 over ten empty passes; the eleventh consecutive empty pass
                            // gives up and reports 0000.
                            if (Terminais[i].capturouPeso)
                            {
                                if (Terminais[i].countCapturaPeso < 10)
                                {
                                    Terminais[i].countCapturaPeso++;
                                }
                                else
                                {
                                    Terminais[i].capturouPeso = false;

                                    Terminais[i].Resposta = "0000";

                                    Terminais[i].countCapturaPeso = 0;
                                }
                            }
                        }

                        // Pauses for ParamCmt.DelayJaia when Processo is running. This delay,
                        // repeated per connected terminal, sets how long a pass takes and
                        // therefore how long the weight timeout lasts.
                        ProcessaCmd();
                    }
                }

                for (int i = 0; i < Terminais.Count; i++)
                {
                    // A non-empty prompt set by Enviar marks a screen waiting to be drawn. Title
                    // and prompt are cleared at the end so the screen is drawn only once.
                    if (Terminais[i].Pergunta.Prompt.Trim() != "")
                    {
                        // mostra os dados na tela do terminal
                        if (Terminais[i].controladorEthernet != null)
                        {
                            // Busy-counts and pumps Windows Forms messages before the screen is
                            // redrawn.
                            Processa();
                            // primeiro dou um clear
                            LimpaTela(Terminais[i].controladorEthernet);
                            
                            // Screen width in columns. The title is cut or padded to exactly 40
                            // characters so it fills one full line of that width.
                            int Width = 40;
                            if (Terminais[i].Pergunta.Titulo.Length > Width)
                            {
                                Terminais[i].Pergunta.Titulo = Terminais[i].Pergunta.Titulo.Substring(0, Width);
                            }
                            Terminais[i].Pergunta.Titulo = Terminais[i].Pergunta.Titulo.PadRight(Width, ' ');
                            if (!String.IsNullOrEmpty(Terminais[i].Pergunta.Titulo))
                            {
                                EnviaMsg(Terminais[i].Pergunta.Titulo, Terminais[i].controladorEthernet);
                            }

                            // The PEGARPESO keyword becomes a waiting message, switches the input
                            // phase into weight mode and sends ENQ (0x05) through the serial
                            // passthrough to request a reading.
                            if (Terminais[i].Pergunta.Prompt == "PEGARPESO")
                            {
                                Terminais[i].Pergunta.Prompt = "Capturando peso. Aguarde ...";

                                Terminais[i].capturouPeso = true;

                                EnviarMsgPortaSerial(Terminais[i].controladorEthernet, '\u0005'.ToString());
                            }

                            if (!String.IsNullOrEmpty(Terminais[i].Pergunta.Prompt))
                            {
                                EnviaMsg(Terminais[i].Pergunta.Prompt, Terminais[i].controladorEthernet);
                            }
                               
                            // The input limit is the width left after the prompt, e.g. a
                            // 28-character prompt leaves 12. A prompt longer than 40 gives a
                            // negative limit, so no keystroke is appended.
                            Terminais[i].TmhBuffer = Width - Terminais[i].Pergunta.Prompt.Length;

                            Terminais[i].Pergunta.Titulo = "";
                            Terminais[i].Pergunta.Prompt = "";
                        }
                    }
                }

                //////////////////////////Envia Impressão
                for (int i = 0; i < Terminais.Count; i++)
                {
                    // Only the head of each print queue is handled per pass, so a queue of N lines
                    // takes at least N passes.
                    if (Terminais[i].Impressao.Count > 0)
                    {
                        if (Terminais[i].Impressao[0].Length != 0)
                        {
                            if (Terminais[i].Impressao[0][0] == '#')  // # significa quero imprimir com font maior
                            {
                                // A leading # is replaced by SO (0x0E) before the text and DC4
                                // (0x14) after it, which per the inline note prints in a larger
                                // font. The rewritten line no longer starts with #, so a line kept
                                // after a failed send is not wrapped twice.
                                Terminais[i].Impressao[0] = '\u000E'.ToString() + Terminais[i].Impressao[0].Remove(0, 1) + '\u0014'.ToString();
                            }
                        }

                        if (Terminais[i].Impressao.Count > 0)
                        {
                            if (Terminais[i].controladorEthernet != null)
                            {
                                NetworkStream stream = (NetworkStream)Terminais[i].controladorEthernet;

                                // The line, CR and LF go out as three separate passthrough
                                // messages. A failure at any step stops the print phase for all
                                // remaining terminals this pass and leaves the line queued, so it
                                // is resent whole on a later pass.
                                if (!EnviouImpressao(stream, Terminais[i].Impressao[0]))
                                {
                                    break;
                                }
                                if (!EnviouImpressao(stream, '\r'))
                                {
                                    break;
                                }
                                if (!EnviouImpressao(stream, '\n'))
                                {
                                    break;
                                }

                                // Dequeued only after all three parts were written.
                                Terminais[i].Impressao.RemoveAt(0);
                            }
                        }

                        ProcessaCmd();
                    }
                }

                // Final pause per pass, so a loop with no terminals still sleeps when Processo is
                // running rather than spinning.
                ProcessaCmd();
            }
        }

        /// <summary>
        /// Sends a single character as a string; any exception counts as a failed send.
        /// </summary>
        private bool EnviouImpressao(NetworkStream stream, char C)
        {
            try
            {
                return EnviouImpressao(stream, C.ToString());
            }
            catch
            {
                return false;
            }
        }

        private bool EnviouImpressao(NetworkStream stream, string conteudo)
        {
            try
            {
                // Up to 100 immediate attempts with no wait between them. EnviarMsgPortaSerial
                // returns false only when the cast or write throws, so a closed stream fails all
                // 100 attempts quickly.
                int QtdTentativas = 100;
                for (int i = 0; i < QtdTentativas; i++)
                {
                    if (EnviarMsgPortaSerial(stream, conteudo))
                    {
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

        #region MÉTODOS

        /// <summary>
        /// Counts to 20000 as a short busy delay, then processes pending Windows Forms messages on
        /// the calling thread.
        /// </summary>
        static void Processa()
        {
            int i = 0;
            while (i < 20000)
            {
                i++;
            }
            System.Windows.Forms.Application.DoEvents();
        }
        /// <summary>
        /// Passes ParamCmt.DelayJaia to Thread.Sleep only while Processo reports Running, then
        /// pumps Windows Forms messages. Errors from Sleep are ignored.
        /// </summary>
        static void ProcessaCmd()
        {
            if (Processo != null)
            {
                if (Processo.ThreadState == ThreadState.Running)
                {
                    try
                    {
                        System.Threading.Thread.Sleep(ParamCmt.DelayJaia);
                    }
                    catch (Exception) { }
                }
            }
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Assigns fixed texts to the Lbl members. Conectar calls this on every attempt that
        /// reaches the ping.
        /// </summary>
        private void CfgMensagens()
        {
            Lbl.CodBarra = "Cod. Barra";
            Lbl.MsgInicial = "DRABERIX - Intelligent Solution   ";
            Lbl.Bloqueada = "bloqueada.";
            Lbl.Cobranca = "em cobranca.";
            Lbl.NaoExiste = "nao existe.";
            Lbl.GeraAux = "Prod. gerador de aux.";
            Lbl.Total = "Total";
            Lbl.QtdeInvalida = "Qtde invalida.";
            Lbl.ProdNaoPermFracionamento = "Prod. nao permite fracionamento.";
        }
        /// <summary>
        /// Returns true after a successful ping unless port parsing fails or no client arrives. It
        /// may return true even when VerificaConexaoJaia reports NaoConectado, so callers must read
        /// statusTerminal. Failure paths go through RemoverTerminal, which drops the entry and
        /// returns false.
        /// </summary>
        public override bool Conectar(int aNrTerminal, string aParametros, ref enmStatusTerminal statusTerminal, int idx = -1, bool iniciarTransmissao = true)
        {
            try
            {
                NrTerminal = aNrTerminal;

                bool reconectar = false;
                bool servidorDesconectado = false;
                string parametros = aParametros;

                // A status of Conectar makes the call return false without doing anything.
                if (statusTerminal != enmStatusTerminal.Conectar)
                {
                    // With no network, the existing entry is flagged Limpar and DesconectouServer
                    // and the thread is aborted. On the next attempt VerificaTerminal then tears
                    // everything down and rebuilds.
                    if (!ConectadoInternet())
                    {
                        CfgTerminalJaia terminal = Terminais.Find(x => x.NrTerminal == aNrTerminal);
                        if (terminal != null)
                        {
                            terminal.Limpar = true;
                            terminal.DesconectouServer = true;
                            if (Processo != null)
                            {
                                Processo.Abort();
                                Processo = null;
                            }
                        }

                        statusTerminal = enmStatusTerminal.NaoConectado;
                        return false;
                    }
                    else
                    {
                        if (ConectadoInternet())
                        {
                            // VERIFICAÇÃO Para ver se o IP é válido
                            Ping pingSender = new Ping();
                            PingReply reply = null;
                            // Everything before the first colon of aParametros is pinged. Without
                            // a colon, Substring throws and the outer catch removes the terminal.
                            string ip = aParametros.Substring(0, aParametros.IndexOf(':'));
                            reply = pingSender.Send(ip);
                            TcpListener mainServer = null;

                            CfgMensagens();

                            Abortar = false;

                            NrTerminal = aNrTerminal;
                            // Fresh entry for this attempt. Its Resposta starts as ENTER, so the
                            // first Receber after connecting sees an Enter.
                            CfgTerminalJaia Terminal = new CfgTerminalJaia
                            {
                                NrTerminal = aNrTerminal,
                                Resposta = "ENTER",
                                Idx = idx
                            };

                            if (reply != null && reply.Status == IPStatus.Success)
                            {
                                // The first terminal is added directly. Otherwise VerificaTerminal
                                // decides whether to reuse the existing entry's listener and
                                // client, replace the entry, or tear everything down.
                                if (Terminais.Count == 0)
                                {
                                    lock (travaTerminais)
                                    {
                                        Terminais.Add(Terminal);
                                    }
                                }
                                else
                                {
                                    CfgTerminalJaia terminal = Terminais.Find(x => x.NrTerminal == aNrTerminal);

                                    VerificaTerminal(terminal, Terminal, ref mainServer, ref reconectar, ref servidorDesconectado, ref iniciarTransmissao);
                                }

                                // The listener and client are set up only when the caller passed
                                // NaoConectado. Other statuses return true right after the ping
                                // and the list update.
                                if (statusTerminal == enmStatusTerminal.NaoConectado)
                                {
                                    int Porta = 0;
                                    try
                                    {
                                        string ipS = aParametros.Substring(0, aParametros.IndexOf(':'));
                                        // The text after the first colon must parse as an int
                                        // port, e.g. "host:4001" gives 4001. On failure
                                        // ErroIpPorta is returned without removing the entry.
                                        aParametros = aParametros.Remove(0, ipS.Length + 1);
                                        Porta = Convert.ToInt32(aParametros);
                                    }
                                    catch
                                    {
                                        statusTerminal = enmStatusTerminal.ErroIpPorta;
                                        return false;
                                    }

                                    // Get the IP
                                    IPAddress localAdr = getLocalIPAddress();

                                    bool conectou = false;

                                    // A mainServer kept by VerificaTerminal counts as connected at
                                    // once. Otherwise a new listener is opened and polled for up
                                    // to about five seconds.
                                    mainServer = ConfiguraConexaoJaia(mainServer, localAdr, Porta, Terminal, ref conectou);

                                    if (conectou)
                                    {
                                        // Accepts the client, or reuses the one copied from the
                                        // old entry, and sets statusTerminal to Conectado or
                                        // NaoConectado.
                                        VerificaConexaoJaia(aNrTerminal, out statusTerminal, Terminal, mainServer);
                                    }
                                    else
                                    {
                                        return RemoverTerminal(aNrTerminal, out statusTerminal);
                                    }

                                    // Starts the thread when none exists, or whenever
                                    // VerificaTerminal asked to reconnect. The non-short-circuit |
                                    // evaluates both sides.
                                    if ((iniciarTransmissao && Processo == null) | reconectar)
                                    {
                                        Processa();
                                        Processo = new Thread(new ThreadStart(Transmissao));
                                        Processa();
                                        Processo.Start();
                                    }

                                    // After a full teardown in VerificaTerminal, the thread just
                                    // started is aborted. Conectar then recurses with NaoConectado
                                    // to rebuild the connection on the re-added entry.
                                    if (servidorDesconectado)
                                    {
                                        if (Processo != null)
                                        {
                                            Processo.Abort();
                                            Processo = null;
                                        }
                                        enmStatusTerminal status = enmStatusTerminal.NaoConectado;
                                        Conectar(aNrTerminal, parametros, ref status, idx: idx);
                                    }
                                }

                                return true;
                            }
                            else
                            {
                                return RemoverTerminal(aNrTerminal, out statusTerminal);
                            }
                        }
                        else
                        {
                            statusTerminal = enmStatusTerminal.NaoConectado;
                            return false;
                        }
                    }
                }

                return false;

            }
            catch (Exception)
            {
                // Any exception, such as a failed ping or listener start, removes the terminal and
                // reports NaoConectado.
                return RemoverTerminal(aNrTerminal, out statusTerminal);
            }
        }
        /// <summary>
        /// Reconciles the listed entry (terminal) with the new one (T) and sets ref flags that
        /// Conectar reads. A live entry keeps its listener and client, which are copied into T, but
        /// T itself is not added. An entry marked Desconectou is replaced by T. An entry marked
        /// Limpar triggers Desconectar for all terminals, after which T is added with
        /// DesconectouServer and servidorDesconectado set. With no existing entry, T is simply
        /// added.
        /// </summary>
        private void VerificaTerminal(CfgTerminalJaia terminal, CfgTerminalJaia T, ref TcpListener mainServer, ref bool reconectar, ref bool servidorDesconectado, ref bool iniciarTransmissao)
        {
            if (terminal != null)
            {
                if (!terminal.Limpar)
                {
                    if (!terminal.Desconectou)
                    {
                        mainServer = terminal.MainServerObj;
                        T.ClientObj = terminal.ClientObj;

                        if (ConectadoInternet())
                        {
                            // Restarts the kept listener. A pending DesconectouServer flag is
                            // consumed here and becomes a thread restart in Conectar.
                            mainServer.Start();
                            if (terminal.DesconectouServer)
                            {
                                reconectar = true;
                                terminal.DesconectouServer = false;
                            }
                        }
                    }
                    else // se o terminal estiver marcado para ser removido
                    {
                        lock (travaTerminais)
                        {
                            Terminais.Remove(terminal);
                            Terminais.Add(T);
                        }
                    }
                }
                else
                {
                    Desconectar();
                    iniciarTransmissao = true;

                    T.DesconectouServer = true;
                    lock (travaTerminais)
                    {
                        Terminais.Add(T);
                    }
                    servidorDesconectado = true;
                }
            }
            else
            {
                terminal = T;
                lock (travaTerminais)
                {
                    Terminais.Add(terminal);
                }
            }
        }
        /// <summary>
        /// Returns the listener to use and sets conectou. A listener passed in counts as connected.
        /// A new one is created on localAdr and Porta, stored in T, started when online, then
        /// checked once a second up to five times for a pending client. conectou stays false if
        /// none arrives, which makes Conectar remove the terminal.
        /// </summary>
        private static TcpListener ConfiguraConexaoJaia(TcpListener mainServer, IPAddress localAdr, int Porta, CfgTerminalJaia T, ref bool conectou)
        {

            if (mainServer == null)
            {
                mainServer = new TcpListener(localAdr, Porta);
                T.MainServerObj = mainServer;
                if (ConectadoInternet())
                {
                    mainServer.Start();
                }
            }
            else
            {
                conectou = true;
            }
            if (!conectou)
            {
                for (int i = 0; i < 5; i++)
                {
                    System.Threading.Thread.Sleep(1000);
                    if (ConectadoInternet())
                        conectou = mainServer.Pending();
                    if (conectou)
                    {
                        break;
                    }
                }
            }
            return mainServer;
        }
        /// <summary>
        /// AcceptTcpClient blocks until a client connects; Conectar reaches it only after Pending
        /// returned true or with a reused listener. The stream is stored on the listed entry with
        /// the same terminal number, which after reuse is the old entry rather than T.
        /// </summary>
        private static void VerificaConexaoJaia(int aNrTerminal, out enmStatusTerminal statusTerminal, CfgTerminalJaia T, TcpListener mainServer)
        {
            TcpClient client = null;
            if (T.ClientObj == null)
            {
                if (ConectadoInternet())
                {
                    client = mainServer.AcceptTcpClient();
                }
                T.ClientObj = client;
            }
            else
            {
                client = T.ClientObj;
            }

            if (client != null && client.Connected)
            {
                NetworkStream stream = client.GetStream();
                int idx = Terminais.FindIndex(t => t.NrTerminal == aNrTerminal);
                if (idx != -1)
                {
                    Terminais[idx].controladorEthernet = stream;
                }
                statusTerminal = enmStatusTerminal.Conectado;
            }
            else
            {
                statusTerminal = enmStatusTerminal.NaoConectado;
            }
        }
        /// <summary>
        /// Stops and disposes the entry's listener, closes its client, marks the entry Desconectou
        /// and removes it from the list. It always reports NaoConectado and returns false, so
        /// callers can return its result directly.
        /// </summary>
        private bool RemoverTerminal(int aNrTerminal, out enmStatusTerminal status)
        {
            if (Terminais.Count > 0)
            {
                CfgTerminalJaia terminal = Terminais.Find(x => x.NrTerminal == aNrTerminal);

                if (terminal != null)
                {
                    if (terminal.MainServerObj != null)
                    {
                        terminal.MainServerObj.Stop();
                        terminal.MainServerObj.Server.Close();
                        terminal.MainServerObj.Server.Dispose();
                    }
                    if (terminal.ClientObj != null)
                    {
                        terminal.ClientObj.Close();
                    }

                    terminal.Desconectou = true;

                    lock (travaTerminais)
                    {
                        Terminais.Remove(terminal);
                    }
                }
            }

            status = enmStatusTerminal.NaoConectado;
            return false;
        }
        /// Interrompe o processamento da thread
        /// Desconecta os terminais
        /// Retorno: 
        ///     True - Desconectado com sucesso
        ///     False - Falha ao desconectar
        public override bool Desconectar()
        {
            try
            {
                // Abortar stops the loop at its next check; the thread is also aborted outright.
                Abortar = true;

                if (Processo != null)
                {
                    Processo.Abort();
                }
                Processo = null; //Sinaliza que agora pode ser criado uma nova thread

                // Streams, clients and listeners are closed only for entries that have a stream.
                // Errors are ignored per entry so the rest are still closed, and the list is
                // emptied afterwards.
                foreach (CfgTerminalJaia Terminal in Terminais)
                {
                    try
                    {
                        if (Terminal.controladorEthernet != null)
                        {
                            ((NetworkStream)Terminal.controladorEthernet).Close();
                            ((NetworkStream)Terminal.controladorEthernet).Dispose();

                            if (Terminal.ClientObj != null)
                            {
                                Terminal.ClientObj.Close();
                            }

                            if (Terminal.MainServerObj != null)
                            {
                                Terminal.MainServerObj.Stop();
                                Terminal.MainServerObj.Server.Close();
                                Terminal.MainServerObj.Server.Dispose();
                            }
                        }
                    }
                    catch { }
                }

                lock (travaTerminais)
                {
                    Terminais.Clear();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region PROPRIEDADES

        /// <summary>
        /// Appends lines to the print queue of the terminal numbered NrTerminal. Transmissao sends
        /// one line per pass and removes it once written.
        /// </summary>
        public override void Imprimir(List<string> Items)
        {
            CfgTerminal Terminal = GetCfgTerminal(Terminais, NrTerminal);
            Terminal.Impressao.AddRange(Items);
        }

        /// <summary>
        /// Sets the screen that Transmissao draws on its next pass; an unknown terminal number is
        /// ignored.
        /// </summary>
        public override void Enviar(string aTitulo, string aPrompt)
        {
            CfgTerminal Terminal = GetCfgTerminal(Terminais, NrTerminal);
            if (Terminal != null)
            {
                Terminal.Pergunta.Titulo = aTitulo;
                Terminal.Pergunta.Prompt = aPrompt;
            }
        }
        /// <summary>
        /// Hands over the latest answer and clears it, so each answer is returned once. With no
        /// matching entry, the null reference is caught and an empty string is returned.
        /// </summary>
        public override string Receber()
        {
            try
            {
                CfgTerminal Terminal = GetCfgTerminal(Terminais, NrTerminal);

                string Resposta = Terminal.Resposta;
                Terminal.Resposta = "";

                return Resposta;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Looks the entry up by Idx, the index given to Conectar, not by terminal number. If none
        /// matches, FindIndex gives -1 and the indexing exception is swallowed.
        /// </summary>
        public override void setPasso(int idxTerminal, enmPassoTerminal Passo)
        {
            try
            {
                int idx = Terminais.FindIndex(t => t.Idx == idxTerminal);
                Terminais[idx].Passo = Passo;
            }
            catch { }
        }
        /// <summary>
        /// Drains everything currently available in 50-byte reads with a 10 ms timeout and
        /// concatenates the decoded text. Read errors yield an empty or partial result instead of
        /// an exception.
        /// </summary>
        private string RecebeMsg(Object streamObj, bool capturouPeso)
        {
            string ReceivedText = "";
            NetworkStream stream = (NetworkStream)streamObj;

            try
            {
                while (stream.DataAvailable)
                {
                    string Dados = null;

                    byte[] dadosDoJaia = new byte[50];

                    stream.ReadTimeout = 10;//10ms
                    int bytesread = 0;
                    try
                    {
                        bytesread = stream.Read(dadosDoJaia, 0, dadosDoJaia.Length);
                    }
                    catch (Exception) { }

                    if (bytesread != 0)
                    {
                        Dados = null;

                        try
                        {
                            Dados = System.Text.Encoding.ASCII.GetString(dadosDoJaia, 0, bytesread);

                            // A read whose first byte is ESC (27) becomes DEL for the whole chunk,
                            // whatever follows.
                            if (dadosDoJaia[0] == 27) //ESC
                            {
                                Dados = "DEL";
                            }

                            if (capturouPeso)
                            {
                                // Weight mode keeps only the bytes 48 to 57 ('0' to '9') and
                                // overrides the DEL mapping. Unused zero bytes drop out, e.g. "+
                                // 012.5kg" yields "0125".
                                byte[] apenasNumeros = dadosDoJaia.ToList().FindAll(c => c >= 48 && c <= 57).ToArray();
                                Dados = System.Text.Encoding.ASCII.GetString(apenasNumeros);
                            }

                            ReceivedText += Dados;
                        }
                        catch (Exception) { }
                    }
                }
            }
            catch (Exception) { }
            return ReceivedText;
        }
        private void EnviaMsg(string msg, Object streamObj)
        {
            try
            {
                // ASCII encoding writes one byte per character, so msg.Length equals the byte
                // count. Write errors are ignored.
                NetworkStream stream = (NetworkStream)streamObj;

                Byte[] sendBytes = Encoding.ASCII.GetBytes(msg);
                stream.Write(sendBytes, 0, msg.Length);
            }
            catch { }
        }
        // Envia mensagem para a porta serial
        private bool EnviarMsgPortaSerial(Object streamObj, string conteudo)
        {
            try
            {
                // conteudo is wrapped between ESC[5i and ESC[4i, the VT100 printer-controller on
                // and off sequences, so the terminal routes it to its printer port instead of the
                // screen.
                NetworkStream stream = (NetworkStream)streamObj;

                //enviando pelo \x1b[5i
                string msgToSend = Convert.ToChar(27).ToString() + "[?24h" + Convert.ToChar(27).ToString() + "[5i" + conteudo + Convert.ToChar(27).ToString() + @"[4i";

                Byte[] sendBytes = Encoding.ASCII.GetBytes(msgToSend);
                stream.Write(sendBytes, 0, msgToSend.Length);

                return true;
            }
            catch
            {
                return false;
            }
        }

        #region FuncoesParaEmularOTerminalJaia
        private void LimpaTela(Object streamObj)
        {
            try
            {
                NetworkStream stream = (NetworkStream)streamObj;

                // ESC[H moves the cursor home and ESC[J erases from there to the end of the
                // screen, blanking it before a new title and prompt.
                string msgToSend = Convert.ToChar(27).ToString() + "[H" + Convert.ToChar(27).ToString() + "[J";

                Byte[] sendBytes = Encoding.ASCII.GetBytes(msgToSend);
                stream.Write(sendBytes, 0, msgToSend.Length);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Scans the host's addresses from last to first and returns the first IPv4 address whose
        /// first octet is 192. Otherwise it returns IPAddress.Any, so the listener binds to all
        /// interfaces.
        /// </summary>
        public IPAddress getLocalIPAddress()
        {
            IPHostEntry host;
            var localIP = "";
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList.Reverse())
            {
                localIP = ip.ToString();
                var ipArray = localIP.Split('.');
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    if (ipArray[0] == "192")
                    {
                        return ip;
                    }
                }
            }
            return IPAddress.Any;
        }
        #endregion

        /// PEGAR PESO
        public override void SolicitarPeso(int aNrTerminal)
        {
            // Sends ENQ through the serial passthrough without setting capturouPeso; CapturarPeso
            // reads the answer with digit filtering.
            int idx = Terminais.FindIndex(t => t.NrTerminal == aNrTerminal);

            if (idx != -1)
            {
                EnviarMsgPortaSerial(Terminais[idx].controladorEthernet, '\u0005'.ToString());
            }
        }
        public override string CapturarPeso(int aNrTerminal)
        {
            // Reads whatever is available right now, digits only. Returns an empty string if
            // nothing has arrived and null for an unknown terminal.
            int idx = Terminais.FindIndex(t => t.NrTerminal == aNrTerminal);

            if (idx != -1)
            {

                string Dados = RecebeMsg(Terminais[idx].controladorEthernet, true);

                return Dados;
            }
            else
            {
                return null;
            }
        }
        protected CfgTerminalJaia GetCfgTerminal(List<CfgTerminalJaia> Terminais, int NrTerminal)
        {
            // Linear search returning the first entry with that number, or null.
            for (int i = 0; i < Terminais.Count; i++)
            {
                if (NrTerminal == Terminais[i].NrTerminal)
                {
                    return Terminais[i];
                }
            }
            return null;
        }
        #endregion
    }

    /// <summary>
    /// Per-terminal state shared between callers and the transmission thread, adding network
    /// objects and reconnect flags to CfgTerminal.
    /// </summary>
    public class CfgTerminalJaia : CfgTerminal
    {
        public TcpListener MainServerObj { get; set; }
        public TcpClient ClientObj { get; set; }
        /// <summary>
        /// Set by RemoverTerminal; VerificaTerminal replaces an entry carrying this flag.
        /// </summary>
        public bool Desconectou { get; set; }
        /// <summary>
        /// Set when the network drops; VerificaTerminal then disconnects every terminal.
        /// </summary>
        public bool Limpar { get; set; }
        /// <summary>
        /// Makes Conectar start the transmission thread again on the next reconnect.
        /// </summary>
        public bool DesconectouServer { get; set; }
        /// <summary>
        /// The caller's index from Conectar; setPasso finds terminals by it.
        /// </summary>
        public int Idx = 0;
        public CfgTerminalJaia() { }

    }
}

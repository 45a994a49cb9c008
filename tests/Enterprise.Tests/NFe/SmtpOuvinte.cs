/*
 * Accepts SMTP clients on a loopback port chosen by the OS, one session at a time, on a background
 * thread. It answers EHLO, DATA and QUIT, replies 250 OK to any other command, and queues each
 * message body in Mensagens for the tests to read. Dispose stops the listener, which makes the
 * pending accept throw and ends the thread.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Enterprise.Tests.NFe
{
    /// <summary>A loopback SMTP listener that accepts one session at a time and keeps each message's DATA.</summary>
    public sealed class SmtpOuvinte : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose; Porta is only meaningful once Start has run in the
        /// constructor.
        /// </summary>
        readonly TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        public ConcurrentQueue<string> Mensagens { get; } = new ConcurrentQueue<string>();
        public int Porta => ((IPEndPoint)l.LocalEndpoint).Port;

        public SmtpOuvinte()
        {
            l.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient c;
                    // Any accept failure, including the one Stop causes, ends the thread instead
                    // of retrying.
                    try { c = l.AcceptTcpClient(); } catch { return; }
                    using (c)
                    {
                        var s = c.GetStream();
                        var r = new StreamReader(s, Encoding.ASCII);
                        var w = new StreamWriter(s, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                        w.WriteLine("220 127.0.0.1 ESMTP");
                        string linha;
                        while ((linha = r.ReadLine()) != null)
                        {
                            string cmd = linha.ToUpperInvariant();
                            if (cmd.StartsWith("EHLO")) { w.WriteLine("250-127.0.0.1"); w.WriteLine("250 OK"); }
                            else if (cmd.StartsWith("DATA"))
                            {
                                w.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                                var sb = new StringBuilder();
                                while ((linha = r.ReadLine()) != null && linha != ".") sb.AppendLine(linha);
                                Mensagens.Enqueue(sb.ToString());
                                w.WriteLine("250 OK");
                            }
                            else if (cmd.StartsWith("QUIT")) { w.WriteLine("221 Bye"); break; }
                            else w.WriteLine("250 OK");
                        }
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { l.Stop(); }
    }
}

// Stands in for the state tax authority's NF-e/NFC-e SOAP web services on 127.0.0.1. Every answer is built from
// the message received: signed documents are checked (XML-DSig over the element their Reference names), an
// authorized note is kept by access key so the receipt query, the consultation and the events find it.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;

namespace SefazNFe
{
    public class SefazServer : IDisposable
    {
        const string NsNFe = "http://www.portalfiscal.inf.br/nfe";
        readonly HttpListener listener = new HttpListener();
        readonly ConcurrentDictionary<string, string> protocolos = new ConcurrentDictionary<string, string>();   // chNFe -> nProt
        readonly ConcurrentDictionary<string, string> lotes = new ConcurrentDictionary<string, string>();       // nRec -> protNFe xml
        readonly ConcurrentDictionary<string, string> cancelados = new ConcurrentDictionary<string, string>();  // chNFe -> nProt of the event
        long sequencia = DateTime.Now.Ticks % 1000000;

        public string Prefix { get; private set; }

        /// <summary>Requests received, as (SOAPAction, body element name), for whoever wants to see them.</summary>
        public ConcurrentQueue<string> Recebidos { get; } = new ConcurrentQueue<string>();

        public SefazServer(int port)
        {
            Prefix = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Prefix);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch { }
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8085;
            var s = new SefazServer(port);
            s.Start();
            Console.WriteLine("NF-e web services stand-in on " + s.Prefix);
            Thread.Sleep(Timeout.Infinite);
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            string resposta;
            int status = 200;
            try
            {
                string corpo = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                resposta = Responder(corpo, ctx.Request.Headers["SOAPAction"] ?? ctx.Request.ContentType ?? "");
            }
            catch (Exception ex)
            {
                status = 500;
                resposta = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault><faultcode>soap:Server</faultcode><faultstring>"
                    + SecurityElement(ex.Message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
            }
            byte[] b = Encoding.UTF8.GetBytes(resposta);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = b.Length;
            ctx.Response.OutputStream.Write(b, 0, b.Length);
            ctx.Response.Close();
        }

        static string SecurityElement(string s) => System.Security.SecurityElement.Escape(s);

        /// <summary>
        /// Takes the SOAP envelope, finds the message (the child of the body element) and answers it inside the
        /// result element of the same service namespace (nfeResultMsg for 4.00, operation + "Result" before).
        /// </summary>
        public string Responder(string envelope, string soapAction)
        {
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(envelope);
            XmlElement body = doc.DocumentElement.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "Body");
            XmlElement dadosMsg = body.ChildNodes.OfType<XmlElement>().First();
            XmlElement msg = dadosMsg.ChildNodes.OfType<XmlElement>().First();
            string nsServico = dadosMsg.NamespaceURI;
            string operacao = soapAction.Trim('"');
            operacao = operacao.Substring(operacao.LastIndexOf('/') + 1);
            Recebidos.Enqueue(operacao + ":" + msg.LocalName);

            string retorno;
            switch (msg.LocalName)
            {
                case "consStatServ": retorno = StatusServico(msg); break;
                case "enviNFe": retorno = Autorizacao(msg); break;
                case "consReciNFe": retorno = RetAutorizacao(msg); break;
                case "consSitNFe": retorno = Consulta(msg); break;
                case "inutNFe": retorno = Inutilizacao(msg); break;
                case "envEvento": retorno = Evento(msg); break;
                case "ConsCad": retorno = ConsultaCadastro(msg); break;
                default: throw new InvalidOperationException("Mensagem desconhecida: " + msg.LocalName);
            }
            string resultado = nsServico.EndsWith("4") ? "nfeResultMsg" : operacao + "Result";
            string soapNs = doc.DocumentElement.NamespaceURI;
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + soapNs + "\"><soap:Body><" + resultado
                + " xmlns=\"" + nsServico + "\">" + retorno + "</" + resultado + "></soap:Body></soap:Envelope>";
        }

        static string Valor(XmlElement e, string nome)
        {
            XmlNode n = e.GetElementsByTagName(nome).Cast<XmlNode>().FirstOrDefault();
            return n == null ? "" : n.InnerText;
        }

        static string Agora() => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

        string NovoProtocolo(string cUF) => (cUF.Length == 2 ? cUF : "35") + DateTime.Now.ToString("yy") + Interlocked.Increment(ref sequencia).ToString().PadLeft(11, '0');

        /// <summary>
        /// Checks the XML-DSig signature that follows the element named by its Reference (enveloped, C14N),
        /// with the certificate carried in KeyInfo. Returns an empty string when it holds, else the reason.
        /// </summary>
        static string ConfereAssinatura(XmlElement assinado)
        {
            XmlElement sig = assinado.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Signature");
            if (sig == null)
                return "Rejeicao: Falta Assinatura";
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(assinado.OuterXml);
            var signed = new SignedXml(doc);
            signed.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0]);
            if (signed.SignatureMethod != "http://www.w3.org/2000/09/xmldsig#rsa-sha1")
                return "Rejeicao: Assinatura com algoritmo diferente de RSA-SHA1";
            var certNode = doc.GetElementsByTagName("X509Certificate", "http://www.w3.org/2000/09/xmldsig#");
            if (certNode.Count == 0)
                return "Rejeicao: Certificado ausente na assinatura";
            var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(Convert.FromBase64String(certNode[0].InnerText));
            // Passing true checks only the signature value against the key in KeyInfo, so the
            // certificate's chain, validity period and owner are never examined; the authority's
            // service also validates the certificate and rejects ones not issued under ICP-Brasil.
            if (!signed.CheckSignature(cert, true))
                return "Rejeicao: Assinatura difere do calculado";
            return "";
        }

        /// <summary>
        /// The groups a note cannot go without, and its access key against the fields it is made of (cUF, year and
        /// month of dhEmi, CNPJ, mod, serie, nNF, tpEmis, cNF, cDV) with its modulo-11 check digit.
        /// </summary>
        static string ConfereNota(XmlElement inf, string chave)
        {
            // Only the presence of these six groups is checked, while the real service validates
            // the whole note against the published XSD schema and applies many further business
            // rules before authorizing.
            string falta = new[] { "ide", "emit", "det", "total", "transp", "pag" }.FirstOrDefault(g => !inf.ChildNodes.OfType<XmlElement>().Any(e => e.LocalName == g));
            if (falta != null)
                return "Rejeicao: Falha no Schema XML da NFe (grupo " + falta + " ausente)";
            XmlElement ide = inf.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "ide");
            string dhEmi = Valor(ide, "dhEmi");
            string emitente = Valor(inf.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "emit"), "CNPJ");
            string montada = Valor(ide, "cUF") + (dhEmi.Length >= 7 ? dhEmi.Substring(2, 2) + dhEmi.Substring(5, 2) : "") + emitente.PadLeft(14, '0') + Valor(ide, "mod")
                + Valor(ide, "serie").PadLeft(3, '0') + Valor(ide, "nNF").PadLeft(9, '0') + Valor(ide, "tpEmis") + Valor(ide, "cNF").PadLeft(8, '0') + Valor(ide, "cDV");
            if (chave.Length != 44 || montada != chave)
                return "Rejeicao: Chave de Acesso difere da concatenacao dos campos correspondentes";
            int soma = 0, peso = 2;
            for (int i = 42; i >= 0; i--)
            {
                soma += (chave[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            int dv = soma % 11 < 2 ? 0 : 11 - soma % 11;
            if (dv != chave[43] - '0')
                return "Rejeicao: Chave de Acesso com digito verificador invalido";
            return "";
        }

        /// <summary>
        /// Always reports cStat 107 with a fixed tMed of 1, whereas the real service can report
        /// itself paused or out of operation.
        /// </summary>
        string StatusServico(XmlElement m)
        {
            return "<retConsStatServ versao=\"" + m.GetAttribute("versao") + "\" xmlns=\"" + NsNFe + "\"><tpAmb>" + Valor(m, "tpAmb")
                + "</tpAmb><verAplic>STANDIN</verAplic><cStat>107</cStat><xMotivo>Servico em Operacao</xMotivo><cUF>" + Valor(m, "cUF")
                + "</cUF><dhRecbto>" + Agora() + "</dhRecbto><tMed>1</tMed></retConsStatServ>";
        }

        string ProtNFe(XmlElement nfe, string tpAmb)
        {
            XmlElement inf = nfe.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "infNFe");
            string chave = inf.GetAttribute("Id").Replace("NFe", "");
            string digVal = Valor(nfe, "DigestValue");
            string cStat = "297";
            string erro = ConfereAssinatura(nfe);
            if (erro == "")
            {
                cStat = "225";
                erro = ConfereNota(inf, chave);
                if (erro.StartsWith("Rejeicao: Chave"))
                    cStat = "502";
            }
            if (erro == "")
                cStat = "100";
            string xMotivo = erro == "" ? "Autorizado o uso da NF-e" : erro;
            string nProt = "";
            if (erro == "")
            {
                nProt = protocolos.GetOrAdd(chave, k => NovoProtocolo(k.Substring(0, 2)));
            }
            return "<protNFe versao=\"4.00\"><infProt><tpAmb>" + tpAmb + "</tpAmb><verAplic>STANDIN</verAplic><chNFe>" + chave
                + "</chNFe><dhRecbto>" + Agora() + "</dhRecbto>" + (nProt != "" ? "<nProt>" + nProt + "</nProt>" : "")
                + "<digVal>" + digVal + "</digVal><cStat>" + cStat + "</cStat><xMotivo>" + xMotivo + "</xMotivo></infProt></protNFe>";
        }

        string Autorizacao(XmlElement m)
        {
            var notas = m.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "NFe").ToList();
            XmlElement primeira = notas.FirstOrDefault();
            string tpAmb = primeira == null ? "2" : Valor(primeira, "tpAmb");
            string cUF = primeira == null ? "35" : Valor(primeira, "cUF");
            string cab = "<retEnviNFe versao=\"" + m.GetAttribute("versao") + "\" xmlns=\"" + NsNFe + "\"><tpAmb>" + tpAmb + "</tpAmb><verAplic>STANDIN</verAplic>";
            if (notas.Count == 0)
                return cab + "<cStat>225</cStat><xMotivo>Rejeicao: Falha no Schema XML do lote de NFe</xMotivo><cUF>" + cUF + "</cUF><dhRecbto>" + Agora() + "</dhRecbto></retEnviNFe>";
            string prots = string.Concat(notas.Select(n => ProtNFe(n, tpAmb)));
            string nRec = NovoProtocolo(cUF);
            lotes[nRec] = prots;
            if (Valor(m, "indSinc") == "1")
                return cab + "<cStat>104</cStat><xMotivo>Lote processado</xMotivo><cUF>" + cUF + "</cUF><dhRecbto>" + Agora() + "</dhRecbto>" + prots + "</retEnviNFe>";
            return cab + "<cStat>103</cStat><xMotivo>Lote recebido com sucesso</xMotivo><cUF>" + cUF + "</cUF><dhRecbto>" + Agora()
                + "</dhRecbto><infRec><nRec>" + nRec + "</nRec><tMed>1</tMed></infRec></retEnviNFe>";
        }

        string RetAutorizacao(XmlElement m)
        {
            string nRec = Valor(m, "nRec");
            // The reply's cUF is fixed at 35 whatever state the lot came from, unlike the real
            // service, which answers with its own state code.
            string cab = "<retConsReciNFe versao=\"" + m.GetAttribute("versao") + "\" xmlns=\"" + NsNFe + "\"><tpAmb>" + Valor(m, "tpAmb") + "</tpAmb><verAplic>STANDIN</verAplic><nRec>" + nRec + "</nRec>";
            string prots;
            if (!lotes.TryGetValue(nRec, out prots))
                return cab + "<cStat>106</cStat><xMotivo>Lote nao localizado</xMotivo><cUF>35</cUF><dhRecbto>" + Agora() + "</dhRecbto></retConsReciNFe>";
            return cab + "<cStat>104</cStat><xMotivo>Lote processado</xMotivo><cUF>35</cUF><dhRecbto>" + Agora() + "</dhRecbto>" + prots + "</retConsReciNFe>";
        }

        string Consulta(XmlElement m)
        {
            string chave = Valor(m, "chNFe");
            string cab = "<retConsSitNFe versao=\"" + m.GetAttribute("versao") + "\" xmlns=\"" + NsNFe + "\"><tpAmb>" + Valor(m, "tpAmb") + "</tpAmb><verAplic>STANDIN</verAplic>";
            string nProt;
            if (!protocolos.TryGetValue(chave, out nProt))
                return cab + "<cStat>217</cStat><xMotivo>Rejeicao: NF-e nao consta na base de dados da SEFAZ</xMotivo><cUF>" + (chave.Length > 2 ? chave.Substring(0, 2) : "") + "</cUF><dhRecbto>" + Agora() + "</dhRecbto><chNFe>" + chave + "</chNFe></retConsSitNFe>";
            string nProtCanc;
            bool cancelada = cancelados.TryGetValue(chave, out nProtCanc);
            return cab + "<cStat>" + (cancelada ? "101" : "100") + "</cStat><xMotivo>" + (cancelada ? "Cancelamento de NF-e homologado" : "Autorizado o uso da NF-e")
                + "</xMotivo><cUF>" + chave.Substring(0, 2) + "</cUF><dhRecbto>" + Agora() + "</dhRecbto><chNFe>" + chave + "</chNFe><protNFe versao=\"4.00\"><infProt><tpAmb>"
                + Valor(m, "tpAmb") + "</tpAmb><verAplic>STANDIN</verAplic><chNFe>" + chave + "</chNFe><dhRecbto>" + Agora() + "</dhRecbto><nProt>" + nProt
                + "</nProt><cStat>100</cStat><xMotivo>Autorizado o uso da NF-e</xMotivo></infProt></protNFe></retConsSitNFe>";
        }

        /// <summary>
        /// The number range is not checked against notes already authorized or ranges already
        /// inutilized, and repeating the request gets a fresh nProt each time, where the real
        /// service would reject a duplicate.
        /// </summary>
        string Inutilizacao(XmlElement m)
        {
            XmlElement inf = m.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "infInut");
            string erro = ConfereAssinatura(m);
            string cStat = erro == "" ? "102" : "297";
            string xMotivo = erro == "" ? "Inutilizacao de numero homologado" : erro;
            string campos = string.Concat(new[] { "tpAmb" }.Select(n => "<" + n + ">" + Valor(inf, n) + "</" + n + ">"))
                + "<verAplic>STANDIN</verAplic><cStat>" + cStat + "</cStat><xMotivo>" + xMotivo + "</xMotivo>"
                + string.Concat(new[] { "cUF", "ano", "CNPJ", "mod", "serie", "nNFIni", "nNFFin" }.Select(n => "<" + n + ">" + Valor(inf, n) + "</" + n + ">"))
                + "<dhRecbto>" + Agora() + "</dhRecbto>" + (erro == "" ? "<nProt>" + NovoProtocolo(Valor(inf, "cUF")) + "</nProt>" : "");
            return "<retInutNFe versao=\"" + m.GetAttribute("versao") + "\" xmlns=\"" + NsNFe + "\"><infInut>" + campos + "</infInut></retInutNFe>";
        }

        string Evento(XmlElement m)
        {
            var eventos = m.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "evento").ToList();
            var sb = new StringBuilder();
            sb.Append("<retEnvEvento versao=\"" + m.GetAttribute("versao") + "\" xmlns=\"" + NsNFe + "\"><idLote>" + Valor(m, "idLote") + "</idLote>");
            string tpAmbLote = eventos.Count > 0 ? Valor(eventos[0], "tpAmb") : "2";
            sb.Append("<tpAmb>" + tpAmbLote + "</tpAmb><verAplic>STANDIN</verAplic><cOrgao>" + (eventos.Count > 0 ? Valor(eventos[0], "cOrgao") : "") + "</cOrgao><cStat>128</cStat><xMotivo>Lote de Evento Processado</xMotivo>");
            foreach (XmlElement ev in eventos)
            {
                string chave = Valor(ev, "chNFe");
                string tpEvento = Valor(ev, "tpEvento");
                string erro = ConfereAssinatura(ev);
                // Only the signature and that the key was authorized by this server are checked;
                // the real service also rejects repeated sequence numbers, cancellations past the
                // deadline and other invalid events.
                if (erro == "" && !protocolos.ContainsKey(chave))
                    erro = "Rejeicao: NF-e inexistente";
                string nProt = erro == "" ? NovoProtocolo(Valor(ev, "cOrgao")) : "";
                if (erro == "" && tpEvento == "110111")
                    cancelados[chave] = nProt;
                sb.Append("<retEvento versao=\"1.00\"><infEvento><tpAmb>" + Valor(ev, "tpAmb") + "</tpAmb><verAplic>STANDIN</verAplic><cOrgao>" + Valor(ev, "cOrgao")
                    + "</cOrgao><cStat>" + (erro == "" ? "135" : "573") + "</cStat><xMotivo>" + (erro == "" ? "Evento registrado e vinculado a NF-e" : erro)
                    + "</xMotivo><chNFe>" + chave + "</chNFe><tpEvento>" + tpEvento + "</tpEvento><xEvento>" + Valor(ev, "descEvento") + "</xEvento><nSeqEvento>"
                    + Valor(ev, "nSeqEvento") + "</nSeqEvento><dhRegEvento>" + Agora() + "</dhRegEvento>" + (nProt != "" ? "<nProt>" + nProt + "</nProt>" : "") + "</infEvento></retEvento>");
            }
            sb.Append("</retEnvEvento>");
            return sb.ToString();
        }

        /// <summary>
        /// Every query gets one active registration echoing the identifier sent, with cUF fixed at
        /// 35 and no lookup, unlike the real service, which returns the taxpayer's registry data or
        /// a not-found status.
        /// </summary>
        string ConsultaCadastro(XmlElement m)
        {
            string uf = Valor(m, "UF");
            string doc = Valor(m, "CNPJ") != "" ? "<CNPJ>" + Valor(m, "CNPJ") + "</CNPJ>" : Valor(m, "CPF") != "" ? "<CPF>" + Valor(m, "CPF") + "</CPF>" : "<IE>" + Valor(m, "IE") + "</IE>";
            return "<retConsCad versao=\"" + m.GetAttribute("versao") + "\" xmlns=\"" + NsNFe + "\"><infCons><verAplic>STANDIN</verAplic><cStat>111</cStat><xMotivo>Consulta cadastro com uma ocorrencia</xMotivo><UF>"
                + uf + "</UF>" + doc + "<dhCons>" + Agora() + "</dhCons><cUF>35</cUF><infCad>" + doc + "<UF>" + uf + "</UF><cSit>1</cSit><indCredNFe>1</indCredNFe><indCredCTe>4</indCredCTe></infCad></infCons></retConsCad>";
        }
    }
}

// Stand-in for SAT.dll (the SAT emulator library behind 076 EmuladorSAT): an idle, activated SAT unit.
namespace Draberix.Automacao.SAT.Emulador
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Answers each standard SAT call with the pipe-separated reply a unit gives, from the request
    /// it gets: a sale comes back as an accepted CF-e built from it, and cancel, status and query
    /// answer from the unit's state. The unit takes the activation code of its first command.
    /// </summary>
    public static class DriverSAT
    {
        private const string NumeroSerie = "900000001";
        private static readonly object trava = new object();
        private static IntPtr ultimaResposta = IntPtr.Zero;
        private static string codigoAtivacao;
        private static bool bloqueado;
        private static int numeroCFe;
        private static string ultimaChave, ultimoTotal, ultimoDocumento, ultimoCnpjEmitente;
        private static readonly StringBuilder log = new StringBuilder();

        private static IntPtr Responde(string resposta)
        {
            lock (trava)
            {
                if (ultimaResposta != IntPtr.Zero)
                    Marshal.FreeHGlobal(ultimaResposta);
                ultimaResposta = Marshal.StringToHGlobalAnsi(resposta);
                log.AppendLine(DateTime.Now.ToString("yyyyMMddHHmmss") + " " + resposta.Split('|').Skip(1).FirstOrDefault());
                return ultimaResposta;
            }
        }

        /// <summary>Checks the code; gives the error reply (prefix + "01") or null when it is right.</summary>
        private static string Confere(int sessao, string codigo, string prefixo)
        {
            if (codigoAtivacao == null)
                codigoAtivacao = codigo;
            if (codigo != codigoAtivacao)
                return sessao + "|" + prefixo + "01|Código de ativação inválido.||";
            return null;
        }

        private static string Agora() { return DateTime.Now.ToString("yyyyMMddHHmmss"); }

        private static decimal Dec(XmlNode n, string caminho)
        {
            XmlNode v = n.SelectSingleNode(caminho);
            return v == null || v.InnerText.Trim().Length == 0 ? 0 : decimal.Parse(v.InnerText, CultureInfo.InvariantCulture);
        }

        private static string Fmt(decimal v) { return v.ToString("0.00", CultureInfo.InvariantCulture); }

        private static XmlElement Filho(XmlDocument doc, XmlNode pai, string nome, string valor, XmlNode antes = null)
        {
            XmlElement e = doc.CreateElement(nome);
            e.InnerText = valor;
            if (antes != null) pai.InsertBefore(e, antes); else pai.AppendChild(e);
            return e;
        }

        private static string Chave(string cnpj, string aamm, int nCFe, int cNF)
        {
            string chave = "35" + aamm + (cnpj ?? "").PadLeft(14, '0') + "59" + NumeroSerie + nCFe.ToString("000000") + cNF.ToString("000000");
            int soma = 0, peso = 2;
            for (int i = chave.Length - 1; i >= 0; i--)
            {
                soma += (chave[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            int dv = 11 - soma % 11;
            return chave + (dv >= 10 ? 0 : dv);
        }

        private static string Base64(XmlDocument doc) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(doc.OuterXml)); }

        public static IntPtr ConsultarSAT(int numeroSessao)
        {
            return Responde(numeroSessao + "|08000|SAT em operação.||");
        }

        public static IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoDeAtivacao)
        {
            string erro = Confere(numeroSessao, codigoDeAtivacao, "100");
            if (erro != null) return Responde(erro);
            string agora = Agora();
            return Responde(numeroSessao + "|10000|Resposta com Sucesso.|||" + NumeroSerie + "|DHCP|127.0.0.1|00:00:00:00:00:00|255.255.255.0|127.0.0.1|127.0.0.1|127.0.0.1|CONECTADO|ALTO|2 GB|0 MB|"
                + agora + "|01.00.00|0.08|" + numeroCFe.ToString("000000") + "|000001|" + numeroCFe.ToString("000000") + "|" + agora + "|" + agora + "|20240101|20340101|" + (bloqueado ? "2" : "0"));
        }

        /// <summary>
        /// subComando and cUF are ignored here, and activation needs no certificate, while a real
        /// SAT unit uses subComando to choose how its certificate is obtained.
        /// </summary>
        public static IntPtr AtivarSAT(int numeroSessao, int subComando, string codigoDeAtivacao, string CNPJ, int cUF)
        {
            if (codigoAtivacao != null)
                return Responde(numeroSessao + "|04003|SAT já ativado.||");
            codigoAtivacao = codigoDeAtivacao;
            ultimoCnpjEmitente = CNPJ;
            return Responde(numeroSessao + "|04000|Ativado corretamente.||");
        }

        public static IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string dadosVenda)
        {
            string erro = Confere(numeroSessao, codigoDeAtivacao, "090");
            return Responde(erro ?? numeroSessao + "|09000|Emitido com sucesso.||");
        }

        public static IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda)
        {
            string erro = Confere(numeroSessao, codigoDeAtivacao, "060");
            if (erro != null) return Responde(erro.Replace("|06001|", "|06001|1999|"));
            if (bloqueado) return Responde(numeroSessao + "|06006|1999|SAT bloqueado pelo contribuinte.||");
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(dadosVenda);
            }
            catch (XmlException ex)
            {
                return Responde(numeroSessao + "|06010|1999|Erro de validação do conteúdo: " + ex.Message + "||");
            }
            XmlElement inf = doc.SelectSingleNode("/CFe/infCFe") as XmlElement;
            if (inf == null || inf.SelectSingleNode("ide") == null || inf.SelectSingleNode("emit/CNPJ") == null)
                return Responde(numeroSessao + "|06010|1999|Erro de validação do conteúdo: grupo infCFe, ide ou emit ausente.||");
            XmlNodeList dets = inf.SelectNodes("det");
            if (dets.Count == 0)
                return Responde(numeroSessao + "|06010|1999|Erro de validação do conteúdo: CF-e sem itens.||");
            decimal vProdTot = 0, vDescTot = 0, vOutroTot = 0, vItens = 0;
            foreach (XmlElement det in dets)
            {
                XmlNode prod = det.SelectSingleNode("prod");
                foreach (string campo in new[] { "cProd", "xProd", "CFOP", "uCom", "qCom", "vUnCom" })
                {
                    XmlNode n = prod == null ? null : prod.SelectSingleNode(campo);
                    if (n == null || n.InnerText.Trim().Length == 0)
                        return Responde(numeroSessao + "|06010|1999|Erro de validação do conteúdo: " + campo + " do item " + det.GetAttribute("nItem") + " não informado.||");
                }
                decimal vProd = Math.Round(Dec(prod, "qCom") * Dec(prod, "vUnCom"), 2, MidpointRounding.AwayFromZero);
                decimal vDesc = Dec(prod, "vDesc"), vOutro = Dec(prod, "vOutro");
                decimal vItem = vProd - vDesc + vOutro;
                Filho(doc, prod, "vProd", Fmt(vProd), prod.SelectSingleNode("indRegra"));
                Filho(doc, prod, "vItem", Fmt(vItem), prod.SelectSingleNode("obsFiscoDet"));
                vProdTot += vProd; vDescTot += vDesc; vOutroTot += vOutro; vItens += vItem;
            }
            XmlNode total = inf.SelectSingleNode("total") ?? inf.InsertAfter(doc.CreateElement("total"), dets[dets.Count - 1]);
            decimal vCFe = vItens - Dec(total, "DescAcrEntr/vDescSubtot") + Dec(total, "DescAcrEntr/vAcresSubtot");
            decimal pago = 0;
            foreach (XmlNode mp in inf.SelectNodes("pgto/MP"))
                pago += Dec(mp, "vMP");
            if (pago < vCFe || vCFe <= 0)
                return Responde(numeroSessao + "|06010|1999|Erro de validação do conteúdo: total pago " + Fmt(pago) + " menor que o total " + Fmt(vCFe) + ".||");

            // The ICMS, PIS and COFINS totals are always 0.00 here, while a real SAT unit computes
            // them from the tax groups of the items.
            XmlElement icmsTot = doc.CreateElement("ICMSTot");
            total.InsertBefore(icmsTot, total.FirstChild);
            Filho(doc, icmsTot, "vICMS", "0.00"); Filho(doc, icmsTot, "vProd", Fmt(vProdTot)); Filho(doc, icmsTot, "vDesc", Fmt(vDescTot));
            Filho(doc, icmsTot, "vPIS", "0.00"); Filho(doc, icmsTot, "vCOFINS", "0.00"); Filho(doc, icmsTot, "vPISST", "0.00");
            Filho(doc, icmsTot, "vCOFINSST", "0.00"); Filho(doc, icmsTot, "vOutro", Fmt(vOutroTot));
            Filho(doc, total, "vCFe", Fmt(vCFe), icmsTot.NextSibling);
            Filho(doc, inf.SelectSingleNode("pgto"), "vTroco", Fmt(pago - vCFe));

            string agora = Agora();
            string cnpj = inf.SelectSingleNode("emit/CNPJ").InnerText;
            int cNF = new Random().Next(0, 999999);
            string chave;
            lock (trava)
            {
                numeroCFe++;
                chave = Chave(cnpj, agora.Substring(2, 4), numeroCFe, cNF);
            }
            string documento = (inf.SelectSingleNode("dest/CPF") ?? inf.SelectSingleNode("dest/CNPJ"))?.InnerText ?? "";
            // This is only the Base64 of the key, timestamp, total and buyer document, with
            // nothing signed, and the CF-e gets no XML signature, while a real SAT unit signs both
            // with its certificate.
            string qr = Convert.ToBase64String(Encoding.UTF8.GetBytes(chave + agora + Fmt(vCFe) + documento));
            XmlNode ide = inf.SelectSingleNode("ide");
            XmlNode primeiro = ide.FirstChild;
            Filho(doc, ide, "cUF", "35", primeiro); Filho(doc, ide, "cNF", cNF.ToString("000000"), primeiro); Filho(doc, ide, "mod", "59", primeiro);
            Filho(doc, ide, "nserieSAT", NumeroSerie, primeiro); Filho(doc, ide, "nCFe", numeroCFe.ToString("000000"), primeiro);
            Filho(doc, ide, "dEmi", agora.Substring(0, 8), primeiro); Filho(doc, ide, "hEmi", agora.Substring(8), primeiro);
            Filho(doc, ide, "cDV", chave.Substring(43), primeiro); Filho(doc, ide, "tpAmb", "2", primeiro);
            Filho(doc, ide, "assinaturaQRCODE", qr);
            inf.SetAttribute("Id", "CFe" + chave);
            inf.SetAttribute("versao", "0.08");

            lock (trava)
            {
                ultimaChave = "CFe" + chave; ultimoTotal = Fmt(vCFe); ultimoDocumento = documento;
            }
            return Responde(numeroSessao + "|06000|0000|Emitido com sucesso + conteúdo notas.|||" + Base64(doc) + "|" + agora + "|CFe" + chave + "|" + Fmt(vCFe) + "|" + documento + "|" + qr);
        }

        public static IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string dadosCancelamento)
        {
            string erro = Confere(numeroSessao, codigoDeAtivacao, "070");
            if (erro != null) return Responde(erro.Replace("|07001|", "|07001|1999|"));
            if (bloqueado) return Responde(numeroSessao + "|07003|1999|SAT bloqueado.||");
            // The last sale can be cancelled here however long ago it was issued, while the SAT
            // specification allows cancelling only within 30 minutes of issue.
            if (ultimaChave == null || chave != ultimaChave)
                return Responde(numeroSessao + "|07007|1412|Rejeição: CF-e-SAT não é o último emitido ou já cancelado.||");
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(dadosCancelamento);
            }
            catch (XmlException ex)
            {
                return Responde(numeroSessao + "|07007|1999|Erro de validação do conteúdo: " + ex.Message + "||");
            }
            XmlElement inf = doc.SelectSingleNode("/CFeCanc/infCFe") as XmlElement;
            if (inf == null || inf.GetAttribute("chCanc") != chave)
                return Responde(numeroSessao + "|07007|1999|Erro de validação do conteúdo: chCanc não confere.||");
            string agora = Agora();
            int cNF = new Random().Next(0, 999999);
            string novaChave;
            lock (trava)
            {
                numeroCFe++;
                novaChave = Chave(chave.Substring(9, 14), agora.Substring(2, 4), numeroCFe, cNF);
            }
            string qr = Convert.ToBase64String(Encoding.UTF8.GetBytes(novaChave + agora + ultimoTotal + ultimoDocumento));
            inf.SetAttribute("Id", "CFe" + novaChave);
            inf.SetAttribute("versao", "0.08");
            XmlNode total = inf.SelectSingleNode("total") ?? inf.AppendChild(doc.CreateElement("total"));
            Filho(doc, total, "vCFe", ultimoTotal);
            XmlNode ide = inf.SelectSingleNode("ide");
            Filho(doc, ide, "nCFe", numeroCFe.ToString("000000"), ide.FirstChild);
            Filho(doc, ide, "assinaturaQRCODE", qr);
            string resposta = numeroSessao + "|07000|0000|Cupom cancelado com sucesso + conteúdo CF-e-SAT cancelado.|||" + Base64(doc) + "|" + agora + "|CFe" + novaChave + "|" + ultimoTotal + "|" + ultimoDocumento + "|" + qr;
            ultimaChave = null;
            return Responde(resposta);
        }

        public static IntPtr AssociarAssinatura(int numeroSessao, string codigoDeAtivacao, string CNPJ, string assinaturaCNPJ)
        {
            // Any signature is accepted here without being checked against the CNPJs, while a real
            // SAT unit rejects a signature that does not match them.
            string erro = Confere(numeroSessao, codigoDeAtivacao, "130");
            return Responde(erro ?? numeroSessao + "|13000|Assinatura do AC Registrada.||");
        }

        public static IntPtr BloquearSAT(int numeroSessao, string codigoDeAtivacao)
        {
            string erro = Confere(numeroSessao, codigoDeAtivacao, "160");
            if (erro != null) return Responde(erro);
            bloqueado = true;
            return Responde(numeroSessao + "|16000|Equipamento SAT bloqueado com sucesso.||");
        }

        public static IntPtr DesbloquearSAT(int numeroSessao, string codigoDeAtivacao)
        {
            string erro = Confere(numeroSessao, codigoDeAtivacao, "170");
            if (erro != null) return Responde(erro);
            bloqueado = false;
            return Responde(numeroSessao + "|17000|Equipamento SAT desbloqueado com sucesso.||");
        }

        public static IntPtr ExtrairLogs(int numeroSessao, string codigoDeAtivacao)
        {
            string erro = Confere(numeroSessao, codigoDeAtivacao, "150");
            if (erro != null) return Responde(erro);
            return Responde(numeroSessao + "|15000|Transferência completa.|||" + Convert.ToBase64String(Encoding.UTF8.GetBytes(log.ToString())));
        }

        public static IntPtr AtualizarSoftwareSAT(int numeroSessao, string codigoDeAtivacao)
        {
            string erro = Confere(numeroSessao, codigoDeAtivacao, "140");
            return Responde(erro ?? numeroSessao + "|14000|Software atualizado com sucesso.||");
        }
    }
}

// Stand-in for CliSiTef32I.dll (SiTef interactive client): runs a card transaction as an approving host would.
namespace Draberix.Automacao.TEF.SoftwareExpress.Drivers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Same calls as the client library, over plain zero-terminated byte arrays. A started
    /// function is played step by step through ContinuaFuncaoSiTefInterativo; an approved
    /// transaction stays pending until FinalizaTransacaoSiTefInterativo confirms or undoes it.
    /// The PIN pad is present and idle, so nobody answers a request typed on it.
    /// </summary>
    public static class CliSiTef32I
    {
        private sealed class Passo
        {
            public int Comando, TipoCampo;
            public short Minimo, Maximo;
            public string Texto;
        }

        private static readonly object trava = new object();
        private static bool configurado;
        private static string loja, terminal;
        private static List<Passo> passos;
        private static int proximo;
        private static int funcao;
        private static decimal valor;
        private static string cupom, data;
        private static readonly List<string> pendentes = new List<string>();
        private static int nsu;
        private static string pendenteAtual;

        private static string Texto(byte[] b)
        {
            if (b == null) return "";
            int fim = Array.IndexOf(b, (byte)0);
            return Encoding.ASCII.GetString(b, 0, fim < 0 ? b.Length : fim);
        }

        private static void Escreve(byte[] destino, int tamanho, string texto)
        {
            byte[] bytes = Encoding.ASCII.GetBytes((texto ?? "") + "\0");
            Array.Copy(bytes, destino, Math.Min(bytes.Length, Math.Min(tamanho, destino.Length)));
        }

        private static Passo P(int comando, string texto, int tipoCampo = -1, short minimo = 0, short maximo = 0)
        {
            return new Passo { Comando = comando, Texto = texto, TipoCampo = tipoCampo, Minimo = minimo, Maximo = maximo };
        }

        public static int ConfiguraIntSiTefInterativoEx(byte[] enderecoIP, byte[] codigoLoja, byte[] numeroTerminal, short reservado, byte[] parametrosAdicionais)
        {
            if (Texto(enderecoIP).Trim().Length == 0) return 1;
            if (Texto(codigoLoja).Trim().Length == 0) return 2;
            if (Texto(numeroTerminal).Trim().Length == 0) return 3;
            lock (trava)
            {
                loja = Texto(codigoLoja).Trim();
                terminal = Texto(numeroTerminal).Trim();
                configurado = true;
            }
            return 0;
        }

        public static int IniciaFuncaoSiTefInterativo(int formaPgto, byte[] valor, byte[] cupomFiscal, byte[] dataFiscal, byte[] horaFiscal, byte[] operador, byte[] paramAdic)
        {
            lock (trava)
            {
                if (!configurado) return -1;
                if (formaPgto != 0 && formaPgto != 2 && formaPgto != 3 && formaPgto != 111) return -3;
                decimal v = 0;
                string texto = Texto(valor).Trim();
                if (formaPgto != 111 && (texto.Length == 0 || !decimal.TryParse(texto, NumberStyles.Number, new CultureInfo("pt-BR"), out v) || v <= 0))
                    return -20;
                funcao = formaPgto;
                CliSiTef32I.valor = v;
                cupom = Texto(cupomFiscal).Trim();
                data = Texto(dataFiscal).Trim();
                proximo = 0;
                passos = new List<Passo>();
                if (formaPgto == 111)
                    passos.Add(P(1, "Teste de comunicacao com o SiTef OK"));
                else if (formaPgto == 0)
                    passos.Add(P(21, "1:Cartao de Credito;2:Cartao de Debito;", -1, 1, 1));
                return 10000;
            }
        }

        /// <summary>
        /// continua: 0 goes on, 1 goes back to the start, -1 cancels. Returns 10000 while there is
        /// a command in buffer, 0 at the end of an approved transaction, or a negative error.
        /// </summary>
        public static int ContinuaFuncaoSiTefInterativo(out int comando, out int tipoCampo, out short tamanhoMinimo, out short tamanhoMaximo, byte[] buffer, int tamMaxBuffer, int continua)
        {
            comando = 0; tipoCampo = -1; tamanhoMinimo = 0; tamanhoMaximo = 0;
            lock (trava)
            {
                if (passos == null) return -1;
                if (continua == -1) { passos = null; if (pendenteAtual != null) pendentes.Remove(pendenteAtual); pendenteAtual = null; return -2; }
                if (continua == 1) { IniciaFuncaoSiTefInterativo(funcao, (valor > 0 ? valor.ToString("0.00", new CultureInfo("pt-BR")) : "").ToArrayByteStub(), cupom.ToArrayByteStub(), data.ToArrayByteStub(), null, null, null); }
                // The answer to a menu is read from the buffer the caller wrote back.
                if (proximo > 0 && passos[proximo - 1].Comando == 21 && passos.Count == proximo)
                {
                    string escolha = Texto(buffer).Trim();
                    if (escolha != "1" && escolha != "2") return -3;
                    AprovaTransacao(escolha == "1" ? 3 : 2);
                }
                else if (proximo == 0 && passos.Count == 0)
                    AprovaTransacao(funcao);
                if (proximo >= passos.Count)
                {
                    passos = null;
                    pendenteAtual = null;
                    return 0;
                }
                Passo p = passos[proximo++];
                comando = p.Comando; tipoCampo = p.TipoCampo; tamanhoMinimo = p.Minimo; tamanhoMaximo = p.Maximo;
                Escreve(buffer, tamMaxBuffer, p.Texto);
                return 10000;
            }
        }

        private static byte[] ToArrayByteStub(this string s) { return Encoding.ASCII.GetBytes((s ?? "") + "\0"); }

        /// <summary>
        /// The host approves the amount it was given: card read, approval message, then the
        /// result fields and both receipt copies.
        /// </summary>
        private static void AprovaTransacao(int modalidade)
        {
            nsu++;
            string agora = DateTime.Now.ToString("yyyyMMddHHmmss");
            string tipo = modalidade == 2 ? "Debito" : "Credito";
            string valorTexto = valor.ToString("0.00", new CultureInfo("pt-BR"));
            string comprovante = "SITEF " + tipo.ToUpper() + "\nLOJA " + loja + " TERMINAL " + terminal + "\nVALOR R$ " + valorTexto + "\nNSU " + nsu.ToString("000000") + "\nTRANSACAO APROVADA";
            passos.Add(P(3, "Insira ou passe o cartao"));
            passos.Add(P(23, ""));
            passos.Add(P(1, "Transacao aprovada"));
            passos.Add(P(0, modalidade == 2 ? "02" : "01", 100));
            passos.Add(P(0, tipo, 101));
            passos.Add(P(0, agora, 105));
            passos.Add(P(0, nsu.ToString("000000"), 133));
            passos.Add(P(0, (900000 + nsu).ToString(), 134));
            passos.Add(P(0, "123456", 135));
            passos.Add(P(0, "VISA", 156));
            passos.Add(P(0, "00005", 158));
            passos.Add(P(0, comprovante + "\nVIA CLIENTE", 121));
            passos.Add(P(0, comprovante + "\nVIA ESTABELECIMENTO", 122));
            pendenteAtual = data + "|" + cupom;
            pendentes.Add(pendenteAtual);
        }

        public static void FinalizaTransacaoSiTefInterativo(short confirma, byte[] numeroCuponFiscal, byte[] dataFiscal, byte[] horaFiscal)
        {
            lock (trava)
            {
                pendentes.RemoveAll(p => p.EndsWith("|" + Texto(numeroCuponFiscal).Trim()));
            }
        }

        public static int ObtemQuantidadeTransacoesPendentes(byte[] dataFiscal, byte[] cupomFiscal)
        {
            lock (trava)
            {
                if (!configurado) return -1;
                string chave = Texto(dataFiscal).Trim() + "|" + Texto(cupomFiscal).Trim();
                return pendentes.FindAll(p => p == chave).Count;
            }
        }

        public static int VerificaPresencaPinPad()
        {
            return 1;
        }

        public static int EscreveMensagemPermanentePinPad(byte[] mensagem)
        {
            return 0;
        }

        /// <summary>
        /// Nobody keys anything on the idle PIN pad, so the request ends in time-out (-43).
        /// </summary>
        public static int ObtemDadoPinPadDiretoEx(byte[] chaveAcesso, byte[] identificador, byte[] entrada, byte[] saida)
        {
            return -43;
        }
    }
}

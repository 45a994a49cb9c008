/*
 * Drives SiTef card transactions through the CliSiTef32I native calls. ConfiguraTef must run
 * first; IniciaFuncaoTef then starts a function, stores its value and clears the control flags,
 * and IniciaTransacaoSiTef loops on ContinuaFuncaoSiTefInterativo, turning each command into a
 * screen callback or a reply and collecting result fields through GuardaCampo. CancelaTransacao
 * and RetornaMenu only set flags that the loop reads at the start of its next step, so they work
 * when called from inside a callback. Every result is built by Retorno, which turns a raw code
 * into success or failure plus an error entry.
 */
using System;
using System.Globalization;
using Draberix.Automacao.TEF.Classes;
using Draberix.Automacao.TEF.SoftwareExpress.Drivers;

namespace Draberix.Automacao.TEF.SoftwareExpress
{
    /// <summary>
    /// Desktop driver over the SiTef interactive client (CliSiTef32I). The screen hooks its
    /// callbacks before IniciaTransacaoSiTef, which runs the ContinuaFuncaoSiTefInterativo loop
    /// and hands each command to them.
    /// </summary>
    public class CliSiTef : TEF, ITEF
    {
        public Action<string> InformaOperador { get; set; }
        public Action<string> InformaCliente { get; set; }
        public Action<string> InformaOperadorCliente { get; set; }
        public Action<string> ExibeMsgErro { get; set; }
        public Action ExibirFrm { get; set; }
        /// <summary>Title and options ("1:Credito;2:Debito;"); gives the 1-based choice, or -1 to go back.</summary>
        public Func<string, string, int> MontaMenuPadrao { get; set; }
        /// <summary>Title, maximum and minimum length and mask flag; null cancels.</summary>
        public Func<string, int, int, bool, string> ObtemNumCartao { get; set; }
        /// <summary>Gives "0" to confirm and "1" to refuse.</summary>
        public Func<string, string> ExibeMsgConf { get; set; }

        /// <summary>Last command read from the client (23 while it waits for the card).</summary>
        public int Comando { get; private set; }
        /// <summary>
        /// Read and cleared at the start of each loop step, and also cleared by IniciaFuncaoTef.
        /// </summary>
        public bool Cancelado { get; set; }

        private ConfiguracaoTEF configuracao;
        /// <summary>
        /// Stored by IniciaFuncaoTef and copied into ValorInformado when the loop starts.
        /// </summary>
        private decimal valorTransacao;
        private bool voltaMenu;

        /// <summary>
        /// Code 1 gives a result of 1 with no errors; any other code gives 0 plus an error holding
        /// the original code, e.g. -5 gives result 0 and error -5 "Sem comunicação com o SiTef.".
        /// </summary>
        private static RetornoTEF Retorno(int codigo, string info = "")
        {
            var retorno = new RetornoTEF { Retorno = RetornoTEF.RetornaMensagem(codigo == 1 ? 1 : 0) };
            if (codigo != 1)
                retorno.Erros.Add(RetornoTEF.RetornaMensagem(codigo, info));
            return retorno;
        }

        public RetornoTEF ConfiguraTef(string enderecoIp, string codigoLoja, string numeroTerminal, ConfiguracaoTEF configuracao)
        {
            // A null configuration is replaced with defaults, so Porta takes the enum's default
            // value and later reads of configuracao cannot hit null.
            this.configuracao = configuracao ?? new ConfiguracaoTEF();
            // With Porta cast to 3 the string becomes "[PortaPinPad=3;]".
            string parametros = "[PortaPinPad=" + (int)this.configuracao.Porta + ";]";
            int r = CliSiTef32I.ConfiguraIntSiTefInterativoEx(enderecoIp.ToArrayByte(), codigoLoja.ToArrayByte(), numeroTerminal.ToArrayByte(), 0, parametros.ToArrayByte());
            // Any non-zero result is a failure; the raw code goes into the message text, since
            // Retorno(0) maps to the generic error.
            if (r != 0)
                return Retorno(0, "ConfiguraIntSiTefInterativo retornou " + r + ".");
            // The permanent PinPad message is sent only once configuration has succeeded.
            if (!string.IsNullOrEmpty(this.configuracao.MensagemPinpad))
                CliSiTef32I.EscreveMensagemPermanentePinPad(this.configuracao.MensagemPinpad.ToArrayByte());
            return Retorno(1);
        }

        public RetornoTEF VerificaPresencaPinPad()
        {
            int r = CliSiTef32I.VerificaPresencaPinPad();
            // 1 means present; 0 maps to 26 (PinPad not found), and any other value maps to -43
            // (PinPad error).
            return r == 1 ? Retorno(1) : Retorno(r == 0 ? 26 : -43);
        }

        /// <summary>
        /// Runs the communication test function (111) to its end without the screen.
        /// </summary>
        public RetornoTEF VerificaConexaoSitef()
        {
            DateTime agora = DateTime.Now;
            // Function 111 is started with an empty value, "0" as the receipt number and the
            // current date and time.
            int r = CliSiTef32I.IniciaFuncaoSiTefInterativo(111, "".ToArrayByte(), "0".ToArrayByte(), agora.ToString("yyyyMMdd").ToArrayByte(), agora.ToString("HHmmss").ToArrayByte(), "".ToArrayByte(), "".ToArrayByte());
            byte[] buffer = new byte[20000];
            // 10000 means the client wants another step; each step is answered with continua 0 and
            // an empty buffer, so any prompt gets a blank reply.
            while (r == 10000)
            {
                int comando, tipoCampo;
                short minimo, maximo;
                // Cleared before each call so no text from the previous step goes back as a reply.
                Array.Clear(buffer, 0, buffer.Length);
                r = CliSiTef32I.ContinuaFuncaoSiTefInterativo(out comando, out tipoCampo, out minimo, out maximo, buffer, buffer.Length, 0);
            }
            // Only a final 0 counts as success; any other code becomes the error entry.
            return r == 0 ? Retorno(1) : Retorno(r);
        }

        public RetornoTEF EscreveMensagemPinPad(string mensagem)
        {
            // A return of 0 is success; every other value is reported as -43.
            return CliSiTef32I.EscreveMensagemPermanentePinPad(mensagem.ToArrayByte()) == 0 ? Retorno(1) : Retorno(-43);
        }

        /// <summary>
        /// Asks the customer to key a value on the PIN pad; the reply is "00" + two-digit length +
        /// the digits.
        /// </summary>
        public RetornoTEF SolicitaValorUsuario(string mensagem, string mensagemConfirmacao, int tamanhoMinimo, int tamanhoMaximo, ref string valor)
        {
            byte[] saida = new byte[256];
            // Lengths are zero-padded to two digits: minimum 4, maximum 6, "Senha" and "Confirme"
            // give "0406Senha|Confirme".
            string entrada = tamanhoMinimo.ToString("00") + tamanhoMaximo.ToString("00") + mensagem + "|" + mensagemConfirmacao;
            int r = CliSiTef32I.ObtemDadoPinPadDiretoEx("".ToArrayByte(), "".ToArrayByte(), entrada.ToArrayByte(), saida);
            // Both -2 and -6 are reported as 25 (operation cancelled); other codes pass through.
            if (r != 0)
                return Retorno(r == -2 || r == -6 ? 25 : r);
            valor = saida.ByteToString();
            return Retorno(1);
        }

        public RetornoTEF IniciaFuncaoTef(int codFuncao, decimal valor, long cupomFiscal, DateTime dataHoraFiscal, string operador, string parametrosAdicionais)
        {
            // The value is kept for the loop, and both flags are cleared so a cancel or back
            // request left over from an earlier transaction does not carry over.
            valorTransacao = valor;
            Cancelado = false;
            voltaMenu = false;
            // pt-BR formatting uses a decimal comma, so 12.5 becomes "12,50"; zero or negative
            // values send an empty string.
            string valorTexto = valor > 0 ? valor.ToString("0.00", new CultureInfo("pt-BR")) : "";
            int r = CliSiTef32I.IniciaFuncaoSiTefInterativo(codFuncao, valorTexto.ToArrayByte(), cupomFiscal.ToString().ToArrayByte(),
                dataHoraFiscal.ToString("yyyyMMdd").ToArrayByte(), dataHoraFiscal.ToString("HHmmss").ToArrayByte(), (operador ?? "").ToArrayByte(), (parametrosAdicionais ?? "").ToArrayByte());
            // Here 10000 means the function started and is waiting for the loop, so it counts as
            // success; any other code, 0 included, becomes an error.
            return r == 10000 ? Retorno(1) : Retorno(r);
        }

        /// <summary>
        /// Drives the interactive loop until the client ends it. On approval transacao holds the
        /// result fields; a cancelled or refused transaction leaves it null.
        /// </summary>
        public RetornoTEF IniciaTransacaoSiTef(int continua, ref TransacaoTEF transacao)
        {
            // Fields collect in atual, which reaches the caller only when the loop ends with 0.
            var atual = new TransacaoTEF { Data = DateTime.Now, ValorInformado = valorTransacao };
            byte[] buffer = new byte[20000];
            string titulo = "";
            int r;
            while (true)
            {
                int comando, tipoCampo;
                short minimo, maximo;
                // When both flags are set, voltaMenu wins because its assignment comes second:
                // continua ends as 1 (back) rather than -1 (abort).
                if (Cancelado) { continua = -1; Cancelado = false; }
                if (voltaMenu) { continua = 1; voltaMenu = false; }
                r = CliSiTef32I.ContinuaFuncaoSiTefInterativo(out comando, out tipoCampo, out minimo, out maximo, buffer, buffer.Length, continua);
                Comando = comando;
                // Reset after every call so a flag or a refusal affects exactly one step; the
                // switch below can set it again for the next step.
                continua = 0;
                if (r != 10000)
                    break;
                string texto = buffer.ByteToString();
                string resposta = null;
                switch (comando)
                {
                    case 0:
                        GuardaCampo(tipoCampo, texto, atual);
                        break;
                    case 1:
                        InformaOperador?.Invoke(texto);
                        break;
                    case 2:
                        InformaCliente?.Invoke(texto);
                        break;
                    case 3:
                        InformaOperadorCliente?.Invoke(texto);
                        break;
                    case 4:
                        titulo = texto;
                        break;
                    case 20:
                        resposta = ExibeMsgConf == null ? "0" : ExibeMsgConf(texto);
                        break;
                    case 21:
                        // With no menu callback the first option is chosen; an index below 1 sends
                        // continua 1 to go back instead of an answer.
                        int indice = MontaMenuPadrao == null ? 1 : MontaMenuPadrao(titulo, texto);
                        if (indice < 1) continua = 1; else resposta = indice.ToString();
                        break;
                    case 22:
                        ExibeMsgErro?.Invoke(texto);
                        break;
                    case 23:
                        ExibirFrm?.Invoke();
                        break;
                    // An empty prompt falls back to the title saved by command 4; maximo is passed
                    // before minimo to match the delegate, only command 30 asks for masking, and a
                    // null answer aborts the next step with -1.
                    case 29: case 30: case 31: case 32: case 33: case 34: case 35:
                        resposta = ObtemNumCartao == null ? null : ObtemNumCartao(string.IsNullOrEmpty(texto) ? titulo : texto, maximo, minimo, comando == 30);
                        if (resposta == null) continua = -1;
                        break;
                }
                Array.Clear(buffer, 0, buffer.Length);
                if (resposta != null)
                {
                    byte[] bytes = resposta.ToArrayByte();
                    // A reply longer than the buffer is cut to 20000 bytes; with no reply the
                    // buffer stays cleared.
                    Array.Copy(bytes, buffer, Math.Min(bytes.Length, buffer.Length));
                }
            }
            if (r == 0)
            {
                transacao = atual;
                return Retorno(1);
            }
            transacao = null;
            // -2 and -6 both become 25, so callers see one cancel code for either kind of
            // cancellation.
            return Retorno(r == -2 || r == -6 ? 25 : r);
        }

        /// <summary>
        /// Goes back to the previous menu on the next step of the loop.
        /// </summary>
        public RetornoTEF RetornaMenu(ref TransacaoTEF transacao)
        {
            // Only sets the flag; the transaction argument is left untouched.
            voltaMenu = true;
            return Retorno(1);
        }

        public RetornoTEF CancelaTransacao()
        {
            Cancelado = true;
            return Retorno(1);
        }

        public RetornoTEF FinalizaTransacaoTef(short confirma, long cupomFiscal, DateTime dataHoraFiscal)
        {
            // confirma and the receipt data are passed to the client unchanged.
            CliSiTef32I.FinalizaTransacaoSiTefInterativo(confirma, cupomFiscal.ToString().ToArrayByte(), dataHoraFiscal.ToString("yyyyMMdd").ToArrayByte(), dataHoraFiscal.ToString("HHmmss").ToArrayByte());
            return Retorno(1);
        }

        public RetornoTEF RetornaTransacoesPendentes(DateTime dataFiscal, long cupomFiscal, out int quantidade)
        {
            quantidade = CliSiTef32I.ObtemQuantidadeTransacoesPendentes(dataFiscal.ToString("yyyyMMdd").ToArrayByte(), cupomFiscal.ToString().ToArrayByte());
            // A negative count is treated as an error code, and quantidade is reset to 0 so
            // callers never see a negative count.
            if (quantidade < 0)
            {
                int erro = quantidade;
                quantidade = 0;
                return Retorno(erro);
            }
            return Retorno(1);
        }

        /// <summary>
        /// Keeps the SiTef result fields the PDV uses (codes of the SiTef interactive client).
        /// </summary>
        private static void GuardaCampo(int tipoCampo, string texto, TransacaoTEF transacao)
        {
            // Field codes not listed here are ignored.
            switch (tipoCampo)
            {
                case 101: transacao.TipoPagamento = texto; break;
                case 105:
                    DateTime data;
                    // The date is replaced only when the text matches the 14-digit pattern
                    // exactly; otherwise the start time stays.
                    if (DateTime.TryParseExact(texto, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out data))
                        transacao.Data = data;
                    break;
                case 121: transacao.TextoViaCliente = texto; break;
                case 122: transacao.TextoViaLoja = texto; break;
                case 130: transacao.ValorSaque = texto.StringToDecimal(); break;
                case 133: transacao.NsuSitef = texto; break;
                case 134: transacao.NsuHost = texto; break;
                case 135: transacao.CodigoAutorizacao = texto; break;
                case 156: transacao.Administradora = texto; break;
                case 158: transacao.Rede = texto; break;
                case 504: transacao.TaxaServico = texto.StringToDecimal(); break;
            }
        }
    }
}

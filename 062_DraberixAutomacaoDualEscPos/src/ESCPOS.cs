/*
 * Drives an ESC/POS receipt printer through the DUAL base. Each public operation builds a raw
 * command, either as a string of chars or as a byte array, sends it with ImpressaoDireta, and
 * turns the printer's numeric reply into a RetornoDual. Input errors come back as message 0 with a
 * coded entry in Erros. Once something is sent, TrataRetorno replaces the whole result through its
 * out parameter. The QR code and barcode paths follow their payload with an ESC @ reset, so
 * alignment and barcode settings do not carry into the next job.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;


using Draberix.Automacao.Dual;
using Draberix.Automacao.Dual.Enumerados;
using Draberix.Automacao.Dual.Structs;

namespace Draberix.Automacao.Dual.EscPos
{
    public class ESCPOS : DUAL, IDUAL
    {
        /// <summary>
        /// Publicly settable, so a caller can replace the ESCPOSCFG that the constructor installs
        /// with any other ICFGDUAL.
        /// </summary>
        public ICFGDUAL Configuracao { get; set; }

        public ESCPOS()
        {
            // marca is reached through the type name, so it is static: creating any ESCPOS changes
            // the brand seen by every DUAL object, not only this one.
            DUAL.marca = "ESCPOS";
            Configuracao = new ESCPOSCFG();
        }

        public override RetornoDual ImprimeTexto(TextoDual texto)
        {
            RetornoDual fun = new RetornoDual();
            string envio = "";
            try
            {
                // Preset to message -1 so the result carries a status even if neither branch below
                // assigns one.
                fun.Retorno = RetornoDual.RetornaMensagem(-1);
                int retornoimpressora = 0;
                // String == does not throw on null, so neither comparison can fail; a null texto
                // itself would throw here and come back through the catch as message 2.
                if (texto.Texto == "" || texto.Texto == null)
                {
                    fun.Retorno = RetornoDual.RetornaMensagem(0);
                    fun.Erros.Add(RetornoDual.RetornaMensagem(3));
                }
                else
                {
                    // The formatted text goes out one byte per character, so each character
                    // stays a single byte on the wire.
                    envio += DFormataTexto(texto);
                    retornoimpressora = ImpressaoDireta.EnviaByteImpressora(envio.Select(c => (byte)c).ToArray()).ToInt16();
                    // TrataRetorno assigns fun through out, so the preset -1 is discarded and the
                    // printer's reply alone decides the result.
                    TrataRetorno(retornoimpressora, out fun);
                }
            }
            catch (Exception ex)
            {
                fun.Retorno = RetornoDual.RetornaMensagem(0);
                fun.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }
            return fun;
        }

        public override RetornoDual ImprimeQrCode(QRCodeDual qrCode)
        {
            RetornoDual fun = new RetornoDual();
            fun.Retorno = RetornoDual.RetornaMensagem(-1);
            int retornoimpressora = 0;

            try
            {
                // Maps the size enum to the value passed to qrcodeBit: P gives 4, M gives 5, G
                // gives 6, and any other value falls back to 4, the same as P.
                int tam = 4;
                switch (qrCode.Tamanho)
                {
                    case QRCodeTamanhoTextoDual.P:
                        tam = 4;
                        break;
                    case QRCodeTamanhoTextoDual.M:
                        tam = 5;
                        break;
                    case QRCodeTamanhoTextoDual.G:
                        tam = 6;
                        break;
                    default:
                        tam = 4;
                        break;
                }

                if (qrCode.Texto == "" || qrCode.Texto == null)
                {
                    fun.Retorno = RetornoDual.RetornaMensagem(0);
                    fun.Erros.Add(RetornoDual.RetornaMensagem(4));
                }
                else if (qrCode.Texto.Length > 700)
                {
                    // Reached for texts of 701 characters or more; a text of exactly 700 still
                    // goes on to encoding.
                    fun.Retorno = RetornoDual.RetornaMensagem(0);
                    fun.Erros.Add(RetornoDual.RetornaMensagem(29));
                }
                else
                {
                    // qrcodeBit supplies the full command bytes; a null result would already throw
                    // at ToArray and be reported by the catch as message 2, so the test below only
                    // adds the empty case.
                    byte[] qr = qrcodeBit(tam, qrCode.Texto).ToArray();
                    if (qr != null && qr.Length > 0)
                    {

                        // Centraliza o qrcode
                        ImpressaoDireta.EnviaStringImpressora(Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString());
                        // The centering command above is sent first and its reply is ignored; only
                        // the reply to the QR bytes reaches TrataRetorno, and the later reset's
                        // reply does not change fun either.
                        retornoimpressora = ImpressaoDireta.EnviaByteImpressora(qr).ToInt16();
                        TrataRetorno(retornoimpressora, out fun);
                        
                        // formata para todas as opcoes seguintes
                        ImpressaoDireta.EnviaStringImpressora(Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString());

                    }
                    else
                    {
                        // An empty encoding is reported as message 44, and nothing, not even the
                        // centering command, is sent.
                        fun.Retorno = RetornoDual.RetornaMensagem(0);
                        fun.Erros.Add(RetornoDual.RetornaMensagem(44));
                    }
                }
            }
            catch (Exception ex)
            {
                fun.Retorno = RetornoDual.RetornaMensagem(0);
                fun.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }
            return fun;
        }

        public override RetornoDual ImprimeCodigoBarras(CodigoBarraDual codigo)
        {
            string impressao;
            // Starts true, but each path that reads it first overwrites it with the result of
            // IsNumber.
            bool Numero = true;
            string x;
            RetornoDual fun = new RetornoDual();
            fun.Retorno = RetornoDual.RetornaMensagem(-1);
            int retornoimpressora = 0;

            try
            {
                if (codigo.Texto == "" || codigo.Texto == null)
                {
                    fun.Retorno = RetornoDual.RetornaMensagem(0);
                    fun.Erros.Add(RetornoDual.RetornaMensagem(4));
                }
                else
                {

                    // Whichever branch runs, including a rejected length, the ESC @ reset below is
                    // still sent once the text is non-empty, and its reply leaves fun unchanged.
                    if (codigo.Tipo.Equals(TipoCodigoBarraDual.UPC_A))
                    {
                        x = codigo.Texto;
                        Numero = x.IsNumber();
                        // UPC-A accepts 12 or 13 characters for which IsNumber holds; 11 or 14
                        // characters, or a failed IsNumber, give message 32 and nothing is
                        // printed.
                        if (codigo.Texto.Length < 12 || codigo.Texto.Length > 13 || Numero.Equals(false))
                        {
                            fun.Retorno = RetornoDual.RetornaMensagem(0);
                            fun.Erros.Add(RetornoDual.RetornaMensagem(32));
                        }

                        else
                        {
                            impressao = FormataCodeBarDireto(codigo);
                            retornoimpressora = ImpressaoDireta.EnviaStringImpressora(impressao).ToInt16();
                            TrataRetorno(retornoimpressora, out fun);
                        }
                    }

                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.UPC_E))
                    {
                        x = codigo.Texto;
                        Numero = x.IsNumber();
                        // UPC-E accepts 7 or 8 characters for which IsNumber holds; anything else
                        // gives message 33.
                        if (codigo.Texto.Length < 7 || codigo.Texto.Length > 8 || Numero.Equals(false))
                        {
                            fun.Retorno = RetornoDual.RetornaMensagem(0);
                            fun.Erros.Add(RetornoDual.RetornaMensagem(33));
                        }

                        else
                        {
                            impressao = FormataCodeBarDireto(codigo);
                            retornoimpressora = ImpressaoDireta.EnviaStringImpressora(impressao).ToInt16();
                            TrataRetorno(retornoimpressora, out fun);
                        }
                    }
                    else
                    {
                        // Every other type is capped at 23 characters, with message 39 above that,
                        // and is built by FormataCodeBar, which always emits the same CODE128
                        // command regardless of Tipo.
                        if (codigo.Texto.Length > 23)
                        {
                            fun.Retorno = RetornoDual.RetornaMensagem(0);
                            fun.Erros.Add(RetornoDual.RetornaMensagem(39));

                        }
                        else
                        {
                            impressao = FormataCodeBar(codigo);
                            retornoimpressora = ImpressaoDireta.EnviaStringImpressora(impressao).ToInt16();
                            TrataRetorno(retornoimpressora, out fun);
                        }
                    }
                    //reseta a impressora
                    ImpressaoDireta.EnviaStringImpressora(Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString()).ToInt16();
                }
            }
            catch (Exception ex)
            {
                fun.Retorno = RetornoDual.RetornaMensagem(0);
                fun.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }
            return fun;
        }

        public string FormataCodeBar(CodigoBarraDual codBarra)
        {
            // Opens with ESC @ so earlier settings do not carry in, then ESC a 1 centers, GS w 2
            // sets the module width and GS h 50 sets the bar height.
            String impressao = Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();
            impressao += Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
            impressao += Convert.ToChar(29).ToString() + "w" + Convert.ToChar(2).ToString();
            impressao += Convert.ToChar(29).ToString() + "h" + Convert.ToChar(50).ToString();
            // GS k 73 selects CODE128 with a length byte that counts the two-byte {B prefix
            // choosing code set B: text "ABC" sends 5, and the 23-character cap gives at most 25.
            impressao += Convert.ToChar(29).ToString() + "k" + Convert.ToChar(73).ToString() + Convert.ToChar(codBarra.Texto.Length + 2).ToString() + Convert.ToChar(123).ToString() + Convert.ToChar(66).ToString() + codBarra.Texto;
            return impressao;
        }

        public override RetornoDual AcionaGaveta()
        {
            RetornoDual fun = new RetornoDual();
            int retornoimpressora = 0;

            try
            {
                // The five bytes DLE DC4 1 0 4 form the real-time pulse request used to fire the
                // drawer.
                List<byte> comando = new List<byte>();
                comando.Add(16);
                comando.Add(20);
                comando.Add(1);
                comando.Add(0);
                comando.Add(4);
                byte[] comando_gaveta = comando.ToArray();
                retornoimpressora = ImpressaoDireta.EnviaByteImpressora(comando_gaveta).ToInt16();
                // Only a reply of 1 sets Retorno to message 1; any other reply skips TrataRetorno
                // and leaves fun as its constructor made it, with no error added.
                if (retornoimpressora == 1)
                {
                    fun.Retorno = RetornoDual.RetornaMensagem(1);
                }
            }
            catch (Exception ex)
            {
                fun.Retorno = RetornoDual.RetornaMensagem(0);
                fun.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }
            return fun;
        }

        public override RetornoDual AcionaGuilhotina()
        {
            RetornoDual fun = new RetornoDual();
            int retornoimpressora = 0;

            try
            {
                // ESC m is the two-byte cut command and takes no parameters, so no length or
                // argument bytes follow.
                byte[] guilhotina = new byte[] { 27, 109 };
                retornoimpressora = ImpressaoDireta.EnviaByteImpressora(guilhotina).ToInt16();
                TrataRetorno(retornoimpressora, out fun);
            }
            catch (Exception ex)
            {
                fun.Retorno = RetornoDual.RetornaMensagem(0);
                fun.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }
            return fun;
        }

        public override RetornoDual SinalSonoro()
        {
            RetornoDual fun = new RetornoDual();
            int retornoimpressora = 0;
            // ESC ( A with pL 5 and pH 0 declares five parameter bytes, which matches the five
            // values that follow.
            String impressao = Convert.ToChar(27).ToString() + Convert.ToChar(40).ToString() + Convert.ToChar(65).ToString() + Convert.ToChar(5).ToString() + Convert.ToChar(0).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(100).ToString() + Convert.ToChar(0x02).ToString() + Convert.ToChar(0x10).ToString() + Convert.ToChar(0x10).ToString();
            // There is no try block here, so an exception from the send reaches the caller instead
            // of becoming message 2.
            retornoimpressora = ImpressaoDireta.EnviaStringImpressora(impressao).ToInt16();
            TrataRetorno(retornoimpressora, out fun);
            return fun;
        }
    }
}

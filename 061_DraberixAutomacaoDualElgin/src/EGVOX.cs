/*
 * Drives an Elgin VOX printer by building escape-sequence command strings and sending each one
 * through ImpressaoDireta.EnviaStringImpressora. The numeric status of a send goes through
 * TrataRetorno, inherited from DUAL, which fills a fresh RetornoDual for the caller. Barcode
 * printing checks the text against per-symbology limits, builds the full command with
 * FormataCodeBar, sends it, and then sends a separate initialize. GetStringBitmap turns a bitmap
 * file into 24-dot image stripes. The voxPlus flag given to the constructor decides whether
 * AcionaGuilhotina sends a cut at all.
 */
using System;
using System.Linq;
using System.Text;
using Draberix.Automacao.Dual.Structs;
using System.IO;
using Draberix.Framework.Core;

namespace Draberix.Automacao.Dual.Elgin
{
    /// <summary>
    /// Classe Elgin VOX
    /// </summary>
    public class EGVOX : DUAL, IDUAL
    {
        /// <summary>
        /// Objeto da Configuração
        /// </summary>
        public ICFGDUAL Configuracao { get; set; }
        /// <summary>
        /// Set once by the constructor; within this class only AcionaGuilhotina reads it, to choose
        /// between sending the cut command and returning without printer traffic.
        /// </summary>
        private bool voxPlus = false;
        /// <summary>
        /// Método construtor da classe
        /// </summary>
        public EGVOX(bool voxPlus)
        {
            // Each instance gets its own EGCFG. Its font properties return constants, but its
            // other members throw NotImplementedException, so callers reaching through
            // Configuracao must stay on the font values.
            Configuracao = new EGCFG();
            marca = "Elgin";
            this.voxPlus = voxPlus;
        }

        /// <summary>
        /// Abre ou Fecha Texto Condensado 
        /// </summary>
        /// <param name="abre">True = Abre False = Fecha</param>
        public override string DTextoCondensado(bool abre)
        {
            // Returns the command instead of sending it, so the caller embeds it in the text it
            // prints; true gives the single byte 15 and false the single byte 18.
            string tagCond = "";
            if (abre)
            {
                tagCond = Convert.ToChar(15).ToString();//Comando em Hexadecimal: [0F]
            }
            else
            {
                tagCond = Convert.ToChar(18).ToString();//Comando em Hexadecimal: [12]
            }

            return tagCond;

        }
        /// <summary>
        /// Imprimir Codigo de Barras
        /// </summary>
        /// <param name="codigo">Objeto como configurações do codigo de barra</param>
        /// <returns>Comandos a serem inseridos</returns>
        public override RetornoDual ImprimeCodigoBarras(CodigoBarraDual codigo)
        {
            string CodBar;
            bool bNumeric = true;
            string sTexto;
            // Starts from message -1. Each branch below either adds a validation error with
            // message 0 or replaces the whole object through TrataRetorno's out parameter after a
            // send.
            RetornoDual retorno = new RetornoDual() { Retorno = RetornoDual.RetornaMensagem(-1) };
            Int16 rtn = 0;

            try
            {
                // Only the text is checked here; a null codigo throws NullReferenceException,
                // which the catch below turns into message 0 plus error 2.
                if (codigo.Texto == "" || codigo.Texto == null)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                }
                else
                {
                    // UPC-A accepts 12 or 13 characters, all of which must pass IsNumber; for
                    // example, 11 digits or "12345678901A" both give error 32 and nothing is sent.
                    if (codigo.Tipo.Equals(Enumerados.TipoCodigoBarraDual.UPCA))
                    {
                        sTexto = codigo.Texto;
                        bNumeric = sTexto.IsNumber();
                        if (codigo.Texto.Length < 12 || codigo.Texto.Length > 13 || bNumeric.Equals(false))
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(32));
                        }
                        else
                        {
                            CodBar = FormataCodeBar(codigo);
                            //Envia os comandos geral
                            rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(CodBar));
                            TrataRetorno(rtn, out retorno);                          
                        }
                    }
                    else if (codigo.Tipo.Equals(Enumerados.TipoCodigoBarraDual.UPCE))
                    {
                        sTexto = codigo.Texto;
                        bNumeric = sTexto.IsNumber();
                        // UPC-E uses the same rule with a 7 to 8 character window and error 33.
                        if (codigo.Texto.Length < 7 || codigo.Texto.Length > 8 || bNumeric.Equals(false))
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(33));
                        }
                        else
                        {
                            CodBar = FormataCodeBar(codigo);
                            //Envia os comandos geral
                            rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(CodBar));
                            TrataRetorno(rtn, out retorno);                            
                        }
                    }
                    else if (codigo.Tipo.Equals(Enumerados.TipoCodigoBarraDual.CODE128))
                    {
                        // CODE128 only checks length, at most 23 characters. Its content is not
                        // passed to ValidaCodigoBarras, unlike CODE93 and the fallback branch.
                        if (codigo.Texto.Length > 23)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(39));
                        }
                        else
                        {
                            CodBar = FormataCodeBar(codigo);
                            //Envia os comandos geral
                            rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(CodBar));
                            TrataRetorno(rtn, out retorno);                            
                        }
                    }
                    else if (codigo.Tipo.Equals(Enumerados.TipoCodigoBarraDual.CODE93))
                    {
                        // CODE93 first allows at most 24 characters (error 40), then requires
                        // ValidaCodigoBarras to accept the text (error 37) before anything is
                        // sent.
                        if (codigo.Texto.Length > 24)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(40));
                        }
                        else
                        {
                            sTexto = codigo.Texto;
                            bNumeric = base.ValidaCodigoBarras(sTexto);
                            if (bNumeric.Equals(false))
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                            }
                            else
                            {
                                CodBar = FormataCodeBar(codigo);
                                //Envia os comandos geral
                                rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(CodBar));
                                TrataRetorno(rtn, out retorno);                                
                            }
                        }
                    }
                    else
                    {
                        // Every other type, ITF included, falls here with a 15-character limit
                        // (error 41) and the same ValidaCodigoBarras check (error 37). A type that
                        // FormataCodeBar's switch does not list still gets its setup commands, but
                        // no barcode data.
                        if (codigo.Texto.Length > 15)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(41));
                        }
                        else
                        {
                            sTexto = codigo.Texto;
                            bNumeric = base.ValidaCodigoBarras(sTexto);
                            if (bNumeric.Equals(false))
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                            }
                            else
                            {
                                CodBar = FormataCodeBar(codigo);
                                //Envia os comandos geral
                                rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(CodBar));
                                TrataRetorno(rtn, out retorno);                                
                            }
                        }
                    }

                    //Comando em Hexadecimal: [1B] [40]
                    //Descrição da Tag: <  initialize>
                    string dados = Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

                    // This initialize goes out after every non-empty request, even one that failed
                    // validation. Its status is not passed to TrataRetorno, so retorno still
                    // reflects only the barcode send or the validation error.
                    rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(dados));
                }
            }
            catch (Exception ex)
            {
                // Also reached when Convert.ToInt16 gets a status outside the Int16 range, since
                // that throws OverflowException.
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }
        /// <summary>
        /// Imprime QrCode
        /// </summary>
        public override RetornoDual ImprimeQrCode(QRCodeDual qrCode)
        {
            // Same starting state as the barcode method: message -1, replaced by TrataRetorno
            // after a send or by message 0 with an error.
            RetornoDual retorno = new RetornoDual() { Retorno = RetornoDual.RetornaMensagem(-1) };
            Int16 rtn = 0;
            try
            {
                // Empty or null text gives error 4. More than 700 characters gives error 29, and
                // no command is built in that case.
                if (qrCode.Texto == "" || qrCode.Texto == null)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                }
                else if (qrCode.Texto.Length > 700)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(29));
                }
                else
                {
                    // The command comes from FormataQrCodeBmp. When it returns null or empty,
                    // nothing is sent and error 44 is reported instead of a printer status.
                    string QrCode = FormataQrCodeBmp(qrCode);
                    if(QrCode.IsNotNullOrEmpty())
                    {
                        //Envia os comandos geral
                        rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(QrCode));
                        TrataRetorno(rtn, out retorno);
                    }
                    else
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(44));
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }
        /// <summary>
        /// Aciona a Gaveta de Sinal de Venda da Impressora
        /// </summary>
        /// <returns>Mensagem de Erro</returns>
        public override RetornoDual AcionaGaveta()
        {
            // No initial Retorno is set here. On success the object comes from TrataRetorno; on an
            // exception it is filled by the catch.
            RetornoDual retorno = new RetornoDual();
            Int16 rtn = 0;

            try
            {
                //Comando em Hexadecimal: [1B] [76] [80]
                //Descrição da Tag: <drawerkickout>
                string dados = Convert.ToChar(27).ToString() + Convert.ToChar(118).ToString() + Convert.ToChar(128).ToString();

                // ESC v 128 goes out in a single write; its status is passed to TrataRetorno.
                rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(dados));
                TrataRetorno(rtn, out retorno);
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Aciona a Guilhotina da Impressora
        /// </summary>
        /// <returns>Mensagem de Erro</returns>
        public override RetornoDual AcionaGuilhotina()
        {
            RetornoDual retorno = new RetornoDual();
            Int16 rtn = 0;
            try
            {
                // Without voxPlus, no bytes reach the printer and the result is message 1 with no
                // errors, so callers cannot tell a skipped cut from a performed one by the error
                // list alone.
                if (voxPlus)
                {
                    //Comando em Hexadecimal: [1B] [77]
                    string dados = Convert.ToChar(27).ToString() + Convert.ToChar(119).ToString();

                    rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(dados));

                    TrataRetorno(rtn, out retorno);
                }
                else
                    retorno.Retorno = RetornoDual.RetornaMensagem(1);

            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Toca o sino da Impressora
        /// </summary>
        public override RetornoDual SinalSonoro()
        {
            // This method has no try/catch, so an exception from the send or from Convert.ToInt16
            // reaches the caller instead of becoming an entry in Erros. The bytes are the same as
            // the I9 class sends.
            RetornoDual retorno = new RetornoDual();
            Int16 rtn = 0;

            string dados = Convert.ToChar(27).ToString() + Convert.ToChar(40).ToString() + Convert.ToChar(65).ToString() +
                Convert.ToChar(05).ToString() + Convert.ToChar(0).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(100).ToString() +
                Convert.ToChar(02).ToString() + Convert.ToChar(16).ToString() + Convert.ToChar(16).ToString();

            rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(dados));

            TrataRetorno(rtn, out retorno);

            return retorno;
        }

        /// <summary>
        /// Returns null when the file does not exist. Otherwise the result is a string holding the
        /// raw command bytes: reset, line spacing, one image stripe per 24 rows, then restored
        /// spacing.
        /// </summary>
        public override string GetStringBitmap(string caminhoBitmap, bool qrcode)
        {
            string Imagem = "";

            if (!File.Exists(caminhoBitmap)) return null;

            DUAL.BitmapData data = DUAL.GetBitmapData(caminhoBitmap, qrcode);
            System.Collections.BitArray dots = data.Dots;
            // Only the first two bytes are sent, as the low and high parts of the dot count. On a
            // little-endian machine a width of 384 gives width[0] = 128 and width[1] = 1. Widths
            // above 65535 lose their upper bytes.
            byte[] width = BitConverter.GetBytes(data.Width);

            int offset = 0;
            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);

            // ESC @ resets the printer before the image so earlier modes do not affect it.
            bw.Write((char)0x1B);
            bw.Write('@');
            bw.Write((char)0x1B);
            // ESC 3 24 sets the line spacing used between the stripes. It is set to 30 after the
            // last stripe.
            bw.Write('3');
            bw.Write((byte)24);

            // Each pass emits one stripe of 24 rows. A height of 50 gives passes at offsets 0, 24
            // and 48, so the last stripe covers rows 48 to 71, and rows past the image are padded
            // blank by the bounds check below.
            while (offset < data.Height)
            {
                bw.Write((char)0x1B);
                bw.Write('*');         // bit-image mode
                bw.Write((byte)33);    // Standard 9-pin, 24-dot tripple density
                bw.Write(width[0]);
                bw.Write(width[1]);

                // For every column, three bytes of 8 vertical dots each are written, 24 dots in
                // all, top byte first.
                for (int x = 0; x < data.Width; ++x)
                {
                    for (int k = 0; k < 3; ++k)
                    {
                        byte slice = 0;

                        for (int b = 0; b < 8; ++b)
                        {
                            // The row is rebuilt from the stripe start, the byte index k and the
                            // bit b. With offset 24, k 1 and b 3: y = ((3 + 1) * 8) + 3 = 35, and
                            // with width 384 at column 10, i = 35 * 384 + 10 = 13450.
                            int y = (((offset / 8) + k) * 8) + b;
                            int i = (y * data.Width) + x;

                            bool v = false;
                            // Indices beyond the dot array, from rows past the image height, are
                            // treated as white instead of throwing.
                            if (i < dots.Length)
                            {
                                v = dots[i];
                            }

                            // Bit 7 holds the topmost of the eight rows, so b = 0 sets 0x80 and b
                            // = 7 sets 0x01.
                            slice |= (byte)((v ? 1 : 0) << (7 - b));
                        }

                        bw.Write(slice);
                    }
                }
                // The offset advances by the 24 rows just written, and the line feed moves the
                // paper one stripe using the spacing set earlier.
                offset += 24;
                bw.Write('\n');
            }
            // ESC 3 30 replaces the tight image spacing so that text printed afterwards is spaced
            // at 30.
            bw.Write((char)0x1B);
            bw.Write('3');
            bw.Write((byte)30);

            bw.Flush();

            byte[] bytes = stream.ToArray();
            // The bytes are turned into text with Encoding.Default, so whatever later writes this
            // string must map it back to the same bytes for the image to print unchanged.
            return Imagem + Encoding.Default.GetString(bytes);
        }

        /// <summary>
        /// Builds a QR command as one string: initialize, center alignment followed by a line feed,
        /// a setup command whose size byte comes from Tamanho, then the text ended by a zero byte.
        /// </summary>
        private string FormataQrCode(QRCodeDual qrCode)
        {
            //Inicialização da impressora
            //Comando em Hexadecimal: [1B] [40]
            //Descrição da Tag: <  initialize>
            string QrCode = Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

            //Alinhamento
            //Comandos em Hexadecimal: [1B] [61] [01]
            //Descrição da Tag: <aligcenter>
            QrCode = QrCode + Convert.ToChar(27).ToString() + Convert.ToChar(0x61).ToString() + Convert.ToChar(01).ToString() + Convert.ToChar(10).ToString();

            //Seleciona Seta Tipo de QRCODE
            //Comando em Hexadecimal: [1D] [6F] [00]
            //Descrição da Tag: <qrcode>
            QrCode = QrCode + Convert.ToChar(29).ToString() + Convert.ToChar(0x6F).ToString() + Convert.ToChar(00).ToString();

            //Tamanho do Quadrado no QRCODE
            int tamanho = 0;
            // Pequeno, Medio and Grande map to 3, 4 and 5; any other value leaves 0 in the size
            // byte.
            switch (qrCode.Tamanho)
            {
                case Enumerados.QRCodeTamanhoTextoDual.Pequeno:
                    tamanho = 3;
                    break;
                case Enumerados.QRCodeTamanhoTextoDual.Medio:
                    tamanho = 4;
                    break;
                case Enumerados.QRCodeTamanhoTextoDual.Grande:
                    tamanho = 5;
                    break;
            }
            QrCode = QrCode + Convert.ToChar(tamanho).ToString() + Convert.ToChar(00).ToString();

            //Comandos QRCODE
            QrCode = QrCode + Convert.ToChar(2).ToString() + Convert.ToChar(29).ToString() + Convert.ToChar(0x6B).ToString() + Convert.ToChar(11).ToString() + Convert.ToChar(0x4C).ToString() + Convert.ToChar(0x6B).ToString() + qrCode.Texto + Convert.ToChar(00).ToString();

            return QrCode;
        }
        /// <summary>
        /// Every barcode command starts with ESC @. Settings the switches below do not emit
        /// therefore fall back to the printer's reset defaults instead of values from an earlier
        /// job.
        /// </summary>
        private string FormataCodeBar(CodigoBarraDual codBarra)
        {
            //Formatação do código de barras de acordo com as informações
            //repassadas pelo programa
            bool bShowText = true;

            //Inicialização da impressora
            //Comando em Hexadecimal: [1B] [40]
            //Descrição da Tag: <  initialize>
            string CodBar = Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();

            // ESC a 1 centers the barcode; the extra byte 10 is a line feed before the barcode
            // settings.
            CodBar = CodBar + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString() + Convert.ToChar(10).ToString();

            //Comando em Hexadecimal: [1D] [77] [01]
            //Descrição da Tag: <barcodeformat>
            switch (codBarra.Largura)
            {
                // The module width byte grows with the size: Pequeno 2, Medio 3, Grande 4.
                case Enumerados.CodigoBarraLarguraTextoDual.Pequeno:
                    CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x77).ToString() + Convert.ToChar(02).ToString();
                    break;
                case Enumerados.CodigoBarraLarguraTextoDual.Medio:
                    CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x77).ToString() + Convert.ToChar(03).ToString();
                    break;
                case Enumerados.CodigoBarraLarguraTextoDual.Grande:
                    CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x77).ToString() + Convert.ToChar(04).ToString();
                    break;
            }

            // MostraTexto false sends GS H 0, true sends GS H 2. The second test compares with
            // bShowText, which is always true, so every true value takes it.
            bool mostraTexto = codBarra.MostraTexto;

            if (!mostraTexto)
                CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x48).ToString() + Convert.ToChar(0).ToString();
            else
        if (mostraTexto == bShowText)
                CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x48).ToString() + Convert.ToChar(2).ToString();

            switch (codBarra.Altura)
            {
                // Height bytes are 75, 125 and 175 for Pequeno, Medio and Grande.
                case Enumerados.CodigoBarraAlturaTextoDual.Pequeno:
                    CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x68).ToString() + Convert.ToChar(75).ToString(); //barcodeheight
                    break;
                case Enumerados.CodigoBarraAlturaTextoDual.Medio:
                    CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x68).ToString() + Convert.ToChar(125).ToString();
                    break;
                case Enumerados.CodigoBarraAlturaTextoDual.Grande:
                    CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x68).ToString() + Convert.ToChar(175).ToString();
                    break;
            }

            //Comandos em Hexadecimal: [1D] [6B] [tipo] [tamanho] Variável
            //Descrição da Tag: <barcode> Variável </barcode>

            switch (codBarra.Tipo)
            {
                // Each case sends GS k, a type byte, one length byte and the text, so
                // "12345678901" has length 11 and is preceded by char 11. Lengths are kept small
                // by the caller's checks, and the symbology byte alone differs between cases.
                case Enumerados.TipoCodigoBarraDual.CODE128:
                    CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x6B).ToString() + Convert.ToChar(0x49).ToString() + Convert.ToChar(codBarra.Texto.Length).ToString() + codBarra.Texto;
                    break;
                case Enumerados.TipoCodigoBarraDual.ITF:
                    CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x6B).ToString() + Convert.ToChar(0x46).ToString() + Convert.ToChar(codBarra.Texto.Length).ToString() + codBarra.Texto;
                    break;
                case Enumerados.TipoCodigoBarraDual.CODE93:
                    CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x6B).ToString() + Convert.ToChar(0x48).ToString() + Convert.ToChar(codBarra.Texto.Length).ToString() + codBarra.Texto;
                    break;
                case Enumerados.TipoCodigoBarraDual.UPCA:
                    CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x6B).ToString() + Convert.ToChar(0x43).ToString() + Convert.ToChar(codBarra.Texto.Length).ToString() + codBarra.Texto;
                    break;
                case Enumerados.TipoCodigoBarraDual.UPCE:
                    CodBar = CodBar + Convert.ToChar(29).ToString() + Convert.ToChar(0x6B).ToString() + Convert.ToChar(0x44).ToString() + Convert.ToChar(codBarra.Texto.Length).ToString() + codBarra.Texto;
                    break;
            }
            // The string is returned unsent; ImprimeCodigoBarras sends it and then sends its own
            // initialize.
            return CodBar;
        }




    }
}

/*
 * Builds the byte strings that drive a receipt printer and sends them through ImpressaoDireta.
 * Text is wrapped in ESC/POS style mode escapes, while barcodes and QR codes are usually drawn to
 * a bitmap file in the current directory and turned into raster bit-image commands. The Imprime*
 * methods format their input, send it, and turn the send result into a RetornoDual through
 * TrataRetorno. State is shared in three places: the static marca picks per-brand behaviour and
 * the driver folder, ImpressaoDireta.NomeImpressora and PortaImpressora are set by
 * ImpressoraConectada, and CodeBar.bmp and QrCode.bmp live in the working directory.
 * ImpressoraConectada must find the printer before any status check, because the status check
 * reads PortaImpressora.
 */
using Draberix.Automacao.Dual.Enumerados;
using Draberix.Framework.Windows.Enumerates;
using MessagingToolkit.QRCode.Codec;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

namespace Draberix.Automacao.Dual
{
    /// <summary>
    /// Every public member is virtual, so a subclass can replace any command builder or print
    /// method while keeping the rest of the flow.
    /// </summary>
    public class DUAL
    {
        #region Variaveis

        /// <summary>
        /// A static field, so one value is shared by every instance. It is compared
        /// case-sensitively against fixed brand strings in DFormataTexto and ImprimeTexto, and
        /// EstruturaPastas appends it to the driver path.
        /// </summary>
        public static String marca = "";

        public virtual Structs.ICFGDUAL Configuracao { get; set; }
        /// <summary>
        /// The monochrome image that GetBitmapData produces and GetStringBitmap consumes. Dots is
        /// row-major, the pixel (x, y) sits at index y * Width + x, and true marks a dark dot.
        /// </summary>
        public class BitmapData
        {
            public System.Collections.BitArray Dots
            {
                get;
                set;
            }

            public int Height
            {
                get;
                set;
            }

            public int Width
            {
                get;
                set;
            }
        }

        #endregion

        #region Fontes

        /// <summary>
        /// Returns 71 identical DocDual entries, each a small condensed CODE128 barcode of the same
        /// fixed digit string with its caption hidden.
        /// </summary>
        private List<DocDual> listdoc()
        {
            List<DocDual> _lst = new List<DocDual>();
            for (Int32 i = 0; i < 71; i++)
            {
                DocDual doc = new DocDual();
                doc.Texto = "12324564654654654654565465465464117681765465461514651465416514654165465416146514654";
                doc.TipoDoc = TipoDocDual.CodigoBarra;
                doc.TipoCodidogBarra = TipoCodigoBarraDual.CODE128;
                doc.AlturaCodigoBarra = CodigoBarraAlturaTextoDual.Pequena;
                doc.LarguraCodigoBarra = CodigoBarraLarguraTextoDual.Pequena;
                doc.MostraTextoCodigoBarra = false;
                doc.PosicaoCodigoBarra = CodigoBarraPosicaoTextoDual.Horizontal;
                doc.TamanhoQRCode = QRCodeTamanhoTextoDual.Pequeno;
                doc.EstiloFonteTexto = EstiloFonteTextoDual.Normal;
                doc.TamanhoTexto = TamanhoTextoDual.Condensado;
                _lst.Add(doc);
            }
            return _lst;

        }
        #endregion

        /// <summary>
        /// Applied by both ImprimeDoc overloads when the status is not 286. If no error was
        /// recorded, the status message moves into Erros and Retorno becomes message 0. The list
        /// then has at least one entry, so reading Erros[0] cannot go out of range. An entry whose
        /// Mensagem is null is then removed. Offline trace: RetornaStatusImpressoraLigada has
        /// already added message 258 to Erros, so the first branch is skipped and Retorno stays
        /// 258.
        /// </summary>
        public static RetornoDual ConverteRetornoStatusEmRetornoPadrao(RetornoDual retornoStatus)
        {
            if (retornoStatus.Erros.Count == 0)
            {
                retornoStatus.Erros.Add(retornoStatus.Retorno);
                retornoStatus.Retorno = RetornoDual.RetornaMensagem(0);
            }
            if (retornoStatus.Erros[0].Mensagem is null)
            {
                retornoStatus.Erros.RemoveRange(0, 1);
            }
            return retornoStatus;
        }

        public bool ValidaCodigoBarras(string texto)
        {
            // Strips the punctuation and spaces that the check tolerates before testing. "AB-12 $"
            // becomes "AB12", and "-." becomes "".
            texto = texto.Replace("-", "").Replace(".", "").Replace("%", "").Replace("/", "").Replace("$", "").Replace(" ", "").Replace("+", ""); ;
            // Accepts the stripped text when the IsAlphaNumeric extension accepts it or when it is
            // empty. An input made only of the removed symbols therefore passes.
            return (texto.IsAlphaNumeric() | texto.Equals(""));
        }

        // Manipulação com diretórios

        public static void EstruturaPastas(bool inicio)
        {
            // With inicio true the process moves into <current>\Drivers\Dual\<marca>, but only if
            // the path does not already contain \Drivers. With false it strips that suffix again.
            // For example, with marca "X", C:\App becomes C:\App\Drivers\Dual\X and then back. Any
            // exception, such as a missing folder, is swallowed after one attempt to leave the
            // driver folder.
            string dirAtual = Directory.GetCurrentDirectory();
            string dirDriver = "\\Drivers\\Dual\\" + marca;
            try
            {
                if (inicio)
                {
                    if (!dirAtual.Contains("\\Drivers"))
                        Directory.SetCurrentDirectory(dirAtual + dirDriver);
                }
                else
                    Directory.SetCurrentDirectory(dirAtual.Replace(dirDriver, ""));
            }
            catch
            {
                // Recovery only runs when the current directory still includes the driver suffix.
                // Otherwise the directory is left as it was.
                if (Directory.GetCurrentDirectory().Contains(dirDriver))
                {
                    dirAtual = Directory.GetCurrentDirectory().Replace(dirDriver, "");
                    Directory.SetCurrentDirectory(dirAtual);
                }
            }
        }

        // Formata Código de Barras com tipo 0
        public string FormataCodeBarBmp(CodigoBarraDual codBarra)
        {
            // Maps the barcode type and height to the image helper's enums, has the helper write
            // CodeBar.bmp in the current directory, and reads it back with GetStringBitmap in
            // barcode mode (270 dots wide). The result depends on the working directory, which
            // EstruturaPastas may have changed. The fixed file name means each call overwrites the
            // previous image.
            string returnStr = "";
            string inPath = Directory.GetCurrentDirectory() + "\\";
            string outName = "CodeBar";
            var imgHelper = new Draberix.Framework.Windows.Helpers.Image();

            CodeBarFormat codeFormat;

            // CODE39 and CODE93 are supported on this bitmap path. Any unmapped type falls back to
            // CODE128.
            switch (codBarra.Tipo)
            {
                case TipoCodigoBarraDual.CODE128:
                    codeFormat = CodeBarFormat.CODE128;
                    break;
                case TipoCodigoBarraDual.CODE39:
                    codeFormat = CodeBarFormat.CODE39;
                    break;
                case TipoCodigoBarraDual.CODE93:
                    codeFormat = CodeBarFormat.CODE93;
                    break;
                case TipoCodigoBarraDual.EAN13:
                    codeFormat = CodeBarFormat.EAN13;
                    break;
                case TipoCodigoBarraDual.EAN8:
                    codeFormat = CodeBarFormat.EAN8;
                    break;
                default:
                    codeFormat = CodeBarFormat.CODE128;
                    break;
            }

            // Starts at 1, so an Altura outside the three known values gets the small height.
            var tipoaltura = 1;
            switch (codBarra.Altura)
            {
                case CodigoBarraAlturaTextoDual.Pequena:
                    tipoaltura = 1;
                    break;
                case CodigoBarraAlturaTextoDual.Media:
                    tipoaltura = 2;
                    break;
                case CodigoBarraAlturaTextoDual.Grande:
                    tipoaltura = 3;
                    break;
                default:
                    break;
            }
            imgHelper.GenerateCodeBarBmpDirectory(codBarra.Texto, codBarra.MostraTexto, tipoaltura, codeFormat, inPath, outName);
            returnStr = GetStringBitmap(inPath + outName + ".bmp", false);
            // A line feed is put before non-empty output so the image starts on a fresh line. An
            // empty or null result is returned unchanged.
            if (returnStr.IsNotNullOrEmpty())
            {
                returnStr = "\n" + returnStr;
            }
            return returnStr;
        }


        // Formata Código de Barras sem Converter Imagem
        public string FormataCodeBarDireto(CodigoBarraDual codBarra)
        {
            // Builds a native printer barcode command instead of an image. Only CODE128, EAN13 and
            // EAN8 have builders here, and every other type is sent as CODE128.
            string returnStr = "";
            byte[] code = null;

            switch (codBarra.Tipo)
            {
                case TipoCodigoBarraDual.CODE128:
                    code = cod128(codBarra.Texto).ToArray();
                    break;
                case TipoCodigoBarraDual.EAN13:
                    code = codEAN13(codBarra.Texto).ToArray();
                    break;
                case TipoCodigoBarraDual.EAN8:
                    code = codEAN8(codBarra.Texto).ToArray();
                    break;
                default:
                    code = cod128(codBarra.Texto).ToArray();
                    break;
            }
            // Height in dots for the GS h command: 70, 90 or 120, and 75 if Altura matches none of
            // them.
            var tipoaltura = 75;
            switch (codBarra.Altura)
            {
                case CodigoBarraAlturaTextoDual.Pequena:
                    tipoaltura = 70;
                    break;
                case CodigoBarraAlturaTextoDual.Media:
                    tipoaltura = 90;
                    break;
                case CodigoBarraAlturaTextoDual.Grande:
                    tipoaltura = 120;
                    break;
                default:
                    break;
            }
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();

            // The height command is sent to the printer right away, before the barcode string is
            // returned. The caller must send the returned barcode afterwards so that height
            // applies to it.
            ImpressaoDireta.EnviaStringImpressora(encoder.GetString(alturaCodBarras(tipoaltura).ToArray()));
            // The command bytes are turned into a string with ASCII decoding so they can go
            // through the same string-based send call.
            returnStr = encoder.GetString(code);
            if (returnStr.IsNotNullOrEmpty())
            {
                returnStr = "\n" + returnStr;
            }
            return returnStr;
        }


        // Formata QRCode
        public string FormataQrCodeBmp(QRCodeDual qrCode)
        {
            // Maps the size enum to the helper's scale (1, 3 or 4), which stays 0 when Tamanho
            // matches none of them. The helper writes QrCode.bmp, and GetStringBitmap reads it in
            // QR mode, 260 dots wide.
            string returnStr = "";
            var tipotamanho = 0;
            switch (qrCode.Tamanho)
            {
                case QRCodeTamanhoTextoDual.Pequeno:
                    tipotamanho = 1;
                    break;
                case QRCodeTamanhoTextoDual.Medio:
                    tipotamanho = 3;
                    break;
                case QRCodeTamanhoTextoDual.Grande:
                    tipotamanho = 4;
                    break;
                default:
                    break;
            }

            string inPath = Directory.GetCurrentDirectory() + "\\";
            string outName = "QrCode";
            var imgHelper = new Draberix.Framework.Windows.Helpers.Image();
            imgHelper.GenerateQrCodeBmpDirectory(qrCode.Texto, tipotamanho, 0, inPath, outName);

            returnStr = GetStringBitmap(inPath + outName + ".bmp", true);

            if (returnStr.IsNotNullOrEmpty())
            {
                returnStr = "\n" + returnStr;
            }
            return returnStr;
        }

        // Altura do código de barras
        public List<byte> alturaCodBarras(int altura)
        {
            // Three bytes: 29 and 104 ('h') followed by the height. This is the same command as
            // the one marked "Determina altura da barra" in MontaCodigoBarras128. The byte cast
            // keeps only the low eight bits of altura.
            List<byte> msg = new List<byte>();
            msg.Add(29);
            msg.Add(104);
            msg.Add((byte)altura);
            return msg;
        }
        // Gera o código em CODE128
        public List<byte> cod128(string cod)
        {
            // Builds the same CODE128 command that MontaCodigoBarras128 appends, but as bytes. The
            // count is cod.Length + 2 because the two bytes 123 and 66 come before the data. For
            // "ABC" the output is 29 107 73 5 123 66 65 66 67. Characters outside ASCII are
            // encoded as '?'.
            List<byte> msg = new List<byte>();
            msg.Add(29);
            msg.Add(107);
            msg.Add(73);
            msg.Add((byte)(cod.Length + 2));
            msg.Add(123);
            msg.Add(66);
            msg.AddRange(Encoding.ASCII.GetBytes(cod));
            return msg;
        }
        // Gera o código em EAN13
        public List<byte> codEAN13(string cod)
        {
            // Builds an EAN13 print command with no length byte. The digits are ended by a zero
            // byte instead, so the input must not contain a NUL character.
            List<byte> msg = new List<byte>();
            msg.Add(29);
            msg.Add(107);
            msg.Add(2);
            msg.AddRange(Encoding.ASCII.GetBytes(cod));
            msg.Add(0);
            return msg;
        }
        // Gera o código em EAN8
        public List<byte> codEAN8(string cod)
        {
            // Same layout as codEAN13, with 3 in place of 2 as the third byte.
            List<byte> msg = new List<byte>();
            msg.Add(29);
            msg.Add(107);
            msg.Add(3);
            msg.AddRange(Encoding.ASCII.GetBytes(cod));
            msg.Add(0);
            return msg;
        }

        // Gera QR Code
        public List<byte> qrcodeBit(int size, string data)
        {
            // Builds QR code command blocks that start with 0x1d 0x28 0x6b. The data block length
            // counts the three bytes 0x31 0x50 0x30 written before the data, hence Length + 3.
            int dadosize = data.Length + 3;
            List<byte> qrcodebit = new List<byte>();
            qrcodebit.AddRange(new byte[] { 0x1d, 0x28, 0x6b, 0x04, 00, 0x31, 0x41, 0x32, 0x00 });
            qrcodebit.AddRange(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 00, 0x31, 0x43 });

            // The size value follows the second fixed block. It is cast to byte, so only values
            // 0–255 arrive unchanged.
            qrcodebit.Add((byte)size);
            qrcodebit.Add(0x1d);
            qrcodebit.Add(0x28);
            qrcodebit.Add(0x6b);
            // The length goes low byte first. For 300 characters, 303 gives pL 47 and pH 1,
            // because 1 * 256 + 47 = 303.
            qrcodebit.Add((byte)(dadosize % 256));//pL
            qrcodebit.Add((byte)(dadosize / 256));//pH
            qrcodebit.Add(0x31);
            qrcodebit.Add(0x50);
            qrcodebit.Add(0x30);
            qrcodebit.AddRange(Encoding.ASCII.GetBytes(data));
            // This closing block follows the stored data, so the data must be added before it.
            qrcodebit.AddRange(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 00, 0x31, 0x51, 0x30 });


            return qrcodebit;
        }



        /// <summary>
        /// Sends one ICMP echo with the library's default timeout and reports only whether the
        /// reply status is Success. IPAddress.Parse throws FormatException when the text is not an
        /// IP address, so a host name fails before any packet is sent.
        /// </summary>
        public static Boolean Ping(String p_IPAddress)
        {
            Boolean _retorno = false;
            IPAddress __ip = IPAddress.Parse(p_IPAddress);
            Ping pingSender = new Ping();
            IPAddress address = IPAddress.Loopback;
            PingReply reply = pingSender.Send(p_IPAddress);
            if (reply.Status == IPStatus.Success)
            {
                _retorno = true;
            }
            return _retorno;
        }

        /// <summary>
        /// Lists local printers through the WMI Win32_Printer class and looks for the first one
        /// that matches porta. On a match it stores that printer's name and port in
        /// ImpressaoDireta, then returns 1, or 0 when the printer reports WorkOffline. An empty
        /// porta, or no match, returns 0 without changing ImpressaoDireta.
        /// </summary>
        public static Int32 ImpressoraConectada(String porta)
        {
            int _retorno = 0;
            if (porta.IsNotNullOrEmpty())
            {
                ManagementScope oManagementScope = new ManagementScope(@"\root\cimv2");
                oManagementScope.Connect();

                SelectQuery oSelectQuery = new SelectQuery("SELECT * FROM Win32_Printer");
                ManagementObjectSearcher oObjectSearcher = new ManagementObjectSearcher(oSelectQuery);
                ManagementObjectCollection oObjectCollection = oObjectSearcher.Get();

                foreach (ManagementObject printer in oObjectCollection)
                {

                    string name = "";
                    IPAddress ip = null;
                    // && binds tighter than ||, so each clause is a separate way of treating porta
                    // as a port name. The clauses are: a COM/USB/LPT prefix, an IP address, a
                    // nine-character value starting with "esdprt", or a name containing the
                    // literal checked last. For these, the printer's PortName is compared in lower
                    // case with its colon removed, so "COM3" matches a PortName of "COM3:".
                    if (porta.Length > 2 && (porta.Substring(0, 3).ToLower() == "com" || porta.Substring(0, 3).ToLower() == "usb" || porta.Substring(0, 3).ToLower() == "lpt") || IPAddress.TryParse(porta, out ip) || porta.Length == 9 && porta.GetLeft(6).ToLower() == "esdprt" || porta.ToLower().Contains("bematech_usb"))
                    {
                        name = printer["PortName"].ToString().ToLower().Replace(":", "");
                    }
                    else if (porta.StartsWith(@"\\127.0.0.1"))
                    {
                        var compartilhada = printer.Properties["Shared"];
                        if (Convert.ToBoolean(compartilhada.Value))
                        {

                            var nomeCompartilhamento = printer.Properties["ShareName"];
                            var nomePorta = porta.Replace(@"\\127.0.0.1\", "");
                            if (nomePorta.Equals(nomeCompartilhamento.Value.ToString(), StringComparison.InvariantCultureIgnoreCase))
                            {

                                name = printer.Properties["Name"].Value.ToString();
                                // Setting porta to the matched printer's Name makes the equality
                                // test below succeed for this printer, so the method returns
                                // during this same pass.
                                porta = name;
                            }

                        }
                    }
                    else
                        name = printer["Name"].ToString().ToLower();
                    //Verifica se é a impressora selecionada


                    if (name.Equals(porta, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Both values are stored in lower case, with the colon removed from the
                        // port. RetornaStatusImpressoraLigada later passes PortaImpressora back
                        // into this method, so a stored port that fits none of the port patterns
                        // is then compared against printer names.
                        ImpressaoDireta.NomeImpressora = printer["Name"].ToString().ToLower();
                        ImpressaoDireta.PortaImpressora = printer["PortName"].ToString().ToLower().Replace(":", "");
                        // WorkOffline is compared through its string form, so only a value that
                        // prints as "true" makes the method report 0.
                        if (printer["WorkOffline"].ToString().ToLower().Equals("true"))
                        {
                            return 0;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                }
            }
            return _retorno;
        }

        //Metodos ESC/POS


        public virtual String DTextoNegrito(bool abre)
        {
            // Uses ESC ! n. Opening sets value 8 and closing sends 0. ESC ! replaces the whole
            // print-mode byte, so closing bold also clears anything else set through ESC !, such
            // as expanded text.
            string returnStr = "";
            if (abre)
            {
                returnStr = Convert.ToChar(27).ToString() + Convert.ToChar(33).ToString() + Convert.ToChar(8).ToString();
            }
            else
            {
                returnStr = Convert.ToChar(27).ToString() + Convert.ToChar(33).ToString() + Convert.ToChar(0).ToString();
            }

            return returnStr;
        }

        /// <summary>
        /// Uses the same ESC ! command with value 32. Closing sends 0, which ends bold at the same
        /// moment.
        /// </summary>
        public virtual String DTextoExpandido(bool abre)
        {
            string returnStr = "";
            if (abre)
            {
                returnStr = Convert.ToChar(27).ToString() + Convert.ToChar(33).ToString() + Convert.ToChar(32).ToString();
            }
            else
            {
                returnStr = Convert.ToChar(27).ToString() + Convert.ToChar(33).ToString() + Convert.ToChar(0).ToString();
            }

            return returnStr;
        }

        /// <summary>
        /// Uses ESC M with 1 or 0, a different command from ESC !, so turning condensed text on or
        /// off leaves bold alone.
        /// </summary>
        public virtual String DTextoCondensado(bool abre)
        {
            string returnStr = "";
            if (abre)
            {
                returnStr = Convert.ToChar(27).ToString() + Convert.ToChar(77).ToString() + Convert.ToChar(1).ToString();
            }
            else
            {
                returnStr = Convert.ToChar(27).ToString() + Convert.ToChar(77).ToString() + Convert.ToChar(0).ToString();
            }

            return returnStr;
        }

        public virtual String DFormataTexto(TextoDual texto)
        {
            // Accented characters are replaced in the caller's object itself, so the TextoDual
            // passed in keeps the normalized text afterwards.
            texto.Texto = Draberix.Framework.Core.Helpers.StringHelper.NormalizeAccentedChars(texto.Texto);
            string returnStr = "";
            // Adds ESC a 0 (left alignment) for every marca except the upper-case brand literal.
            // The comparison is case-sensitive.
            if (marca != "SWEDA") //Sweda não suporta modo de alinhamento
                returnStr = Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            // Condensed text puts ESC M around the text, with ESC ! 8 added for bold. A style
            // other than Normal or Negrito has no case here, so the result is only the alignment
            // prefix and the text itself is left out.
            if (texto.Tamanho.Equals(TamanhoTextoDual.Condensado))
            {
                switch (texto.EstiloFonte)
                {
                    case EstiloFonteTextoDual.Normal:
                        returnStr = returnStr + DTextoCondensado(true);
                        returnStr = returnStr + texto.Texto;
                        returnStr = returnStr + DTextoCondensado(false);
                        break;
                    case EstiloFonteTextoDual.Negrito:
                        returnStr = returnStr + DTextoNegrito(true);
                        returnStr = returnStr + DTextoCondensado(true);
                        returnStr = returnStr + texto.Texto;
                        returnStr = returnStr + DTextoNegrito(false);
                        returnStr = returnStr + DTextoCondensado(false);
                        break;
                }
            }
            else if (texto.Tamanho.Equals(TamanhoTextoDual.Normal))
            {
                switch (texto.EstiloFonte)
                {
                    case EstiloFonteTextoDual.Normal:
                        returnStr = returnStr + texto.Texto;
                        break;
                    case EstiloFonteTextoDual.Negrito:
                        returnStr = returnStr + DTextoNegrito(true);
                        returnStr = returnStr + texto.Texto;
                        returnStr = returnStr + DTextoNegrito(false);
                        break;
                    default:
                        return "";
                }
            }
            else
            {
                switch (texto.EstiloFonte)
                {
                    case EstiloFonteTextoDual.Normal:
                        returnStr = returnStr + DTextoExpandido(true);
                        returnStr = returnStr + texto.Texto;
                        returnStr = returnStr + DTextoExpandido(false);
                        break;
                    case EstiloFonteTextoDual.Negrito:
                        returnStr = returnStr + DTextoNegrito(true);
                        returnStr = returnStr + DTextoExpandido(true);
                        returnStr = returnStr + texto.Texto;
                        returnStr = returnStr + DTextoNegrito(false);
                        returnStr = returnStr + DTextoExpandido(false);
                        break;
                    default:
                        return "";
                }
            }

            return returnStr;
        }

        /// <summary>
        /// Formats one file line stored in CaminhoCompleto; ImprimeArquivoTxt puts each line there
        /// before calling. Unlike the TextoDual overload, no alignment command is added. In the
        /// Normal-size branch an unknown style returns an empty string.
        /// </summary>
        public virtual String DFormataTexto(ArquivoTextoDual texto)
        {
            string returnStr = "";
            texto.CaminhoCompleto = Draberix.Framework.Core.Helpers.StringHelper.NormalizeAccentedChars(texto.CaminhoCompleto);
            if (texto.TamanhoFonteGeral.Equals(TamanhoTextoDual.Condensado))
            {
                switch (texto.EstiloFonteGeral)
                {
                    case EstiloFonteTextoDual.Normal:
                        returnStr = returnStr + DTextoCondensado(true);
                        returnStr = returnStr + texto.CaminhoCompleto;
                        returnStr = returnStr + DTextoCondensado(false);
                        break;
                    case EstiloFonteTextoDual.Negrito:
                        returnStr = returnStr + DTextoNegrito(true);
                        returnStr = returnStr + DTextoCondensado(true);
                        returnStr = returnStr + texto.CaminhoCompleto;
                        returnStr = returnStr + DTextoNegrito(false);
                        returnStr = returnStr + DTextoCondensado(false);
                        break;
                }
            }
            else if (texto.TamanhoFonteGeral.Equals(TamanhoTextoDual.Normal))
            {
                switch (texto.EstiloFonteGeral)
                {
                    case EstiloFonteTextoDual.Normal:
                        returnStr = returnStr + texto.CaminhoCompleto;
                        break;
                    case EstiloFonteTextoDual.Negrito:
                        returnStr = returnStr + DTextoNegrito(true);
                        returnStr = returnStr + texto.CaminhoCompleto;
                        returnStr = returnStr + DTextoNegrito(false);
                        break;
                }
            }
            else
            {
                switch (texto.EstiloFonteGeral)
                {
                    case EstiloFonteTextoDual.Normal:
                        returnStr = returnStr + DTextoExpandido(true);
                        returnStr = returnStr + texto.CaminhoCompleto;
                        returnStr = returnStr + DTextoExpandido(false);
                        break;
                    case EstiloFonteTextoDual.Negrito:
                        returnStr = returnStr + DTextoNegrito(true);
                        returnStr = returnStr + DTextoExpandido(true);
                        returnStr = returnStr + texto.CaminhoCompleto;
                        returnStr = returnStr + DTextoNegrito(false);
                        returnStr = returnStr + DTextoExpandido(false);
                        break;
                    default:
                        return "";
                }
            }

            return returnStr;
        }

        public virtual String DFormataDoc(DocDual Doc)
        {
            // Sends nothing itself and only picks a formatter by TipoDoc: text goes through
            // TextoDual.FormataTexto, QR codes through the bitmap path, and every other type
            // through the barcode bitmap path.
            TextoDual text = new TextoDual();
            CodigoBarraDual code = new CodigoBarraDual();
            QRCodeDual qrCode = new QRCodeDual();
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            string returnStr = "";

            try
            {
                if (Doc.TipoDoc == TipoDocDual.Texto)
                {
                    text.Texto = Draberix.Framework.Core.Helpers.StringHelper.NormalizeAccentedChars(Doc.Texto);
                    text.Tamanho = Doc.TamanhoTexto;
                    text.EstiloFonte = Doc.EstiloFonteTexto;
                    text.Texto = text.FormataTexto();
                    returnStr = text.Texto;
                }
                else if (Doc.TipoDoc == TipoDocDual.QRCode)
                {
                    qrCode.Texto = Doc.Texto;
                    qrCode.Tamanho = Doc.TamanhoQRCode;
                    qrCode.Texto = FormataQrCodeBmp(qrCode);
                    returnStr = qrCode.Texto;
                }
                else
                {
                    code.Texto = Doc.Texto;
                    code.Tipo = Doc.TipoCodidogBarra;
                    code.Posicao = Doc.PosicaoCodigoBarra;
                    code.MostraTexto = Doc.MostraTextoCodigoBarra;
                    code.Largura = Doc.LarguraCodigoBarra;
                    code.Altura = Doc.AlturaCodigoBarra;
                    code.Texto = FormataCodeBarBmp(code);
                    returnStr = code.Texto;
                }
            }
            catch
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
            }
            return returnStr;
        }

        public virtual Int32 TrataRetorno(int numRetorno, out RetornoDual retorno)
        {
            // retorno is an out parameter, so every call creates a fresh object. In the print
            // loops each call replaces the previous result, and only the last send decides what
            // the caller sees.
            retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(0);
            int returnValue = 0;
            int pendingMessage = 0;      //Determina mensagem de pendência  
            int warning = 0;        //Determina mensagem de atenção
            try
            {
                // 1 is the only value treated as success. 0 adds error 258, and every other value
                // goes through RetornaErro, which gives message 2 unless the value is 258.
                if (numRetorno == 1)
                {
                    retorno.Retorno = RetornaMetodo(numRetorno);
                }
                else if (numRetorno == 0)
                {
                    retorno.Erros.Add(RetornaErro(258));
                }
                else
                {
                    retorno.Erros.Add(RetornaErro(numRetorno));
                }
                retorno.Aviso = RetornaAviso(warning);
                // pendingMessage and warning are always 0 here, so the return value is 1 exactly
                // when numRetorno is 1.
                returnValue = (numRetorno == 1 && pendingMessage == 0 && warning == 0) ? 1 : 0;
            }
            catch (Exception ex)
            {
                retorno.Erros.Add(RetornoDual.RetornaMensagem(247, ex));
                retorno.Aviso = RetornaAviso(warning);
            }
            return returnValue;

        }

        public virtual MensagemDual RetornaErro(int numErro)
        {
            // Only 258 keeps its own message. Every other number is reported as message 2.
            MensagemDual mensagem = new MensagemDual();

            switch (numErro)
            {
                case 258:
                    mensagem = RetornoDual.RetornaMensagem(258);
                    break;
                default:
                    {
                        mensagem = RetornoDual.RetornaMensagem(2);
                        break;
                    }
            }

            return mensagem;
        }

        //Método RetornoAviso 
        //Metodo que define o retorno das mensangens de aviso.

        public virtual MensagemDual RetornaAviso(int numAviso)
        {
            // Always returns an empty MensagemDual, whatever numAviso is.
            MensagemDual aviso = new MensagemDual();

            return aviso;
        }

        //Método RetornaMetodo Interno
        //Metodo que define o retorno das mensangens para os métodos.
        public virtual MensagemDual RetornaMetodo(int numMetodo)
        {
            // Maps 0 and 1 to messages of the same number. Any other value returns an empty
            // MensagemDual.
            MensagemDual mensagem = new MensagemDual();

            switch (numMetodo)
            {
                case 0:
                    mensagem = RetornoDual.RetornaMensagem(0);
                    break;
                case 1:
                    mensagem = RetornoDual.RetornaMensagem(1);
                    break;
            }

            return mensagem;
        }

        /// <summary>
        /// The print methods go ahead only when Retorno is 286, and only case 7 can produce it, by
        /// renaming the 264 "connected" result. Case 6 gives the same check without the rename.
        /// Cases 5 and 8 return fixed messages, and unknown codes add error 277.
        /// </summary>
        public virtual RetornoDual RetornaStatus(int codStatus)
        {
            RetornoDual retorno = new RetornoDual();

            switch (codStatus)
            {
                case 5:
                    retorno.Retorno = RetornoDual.RetornaMensagem(17);
                    break;
                case 6:
                    retorno = RetornaStatusImpressoraLigada();
                    break;
                case 7:
                    retorno = RetornaStatusImpressoraLigada();
                    if (retorno.Retorno.Codigo == 264)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(286);
                    }
                    break;
                case 8:
                    retorno.Retorno = RetornoDual.RetornaMensagem(12);
                    break;
                default:
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(277));
                    break;
            }
            return retorno;
        }

        public virtual RetornoDual RetornaStatusImpressoraLigada()
        {
            RetornoDual retorno = new RetornoDual();
            Int32 resposta = 0;

            try
            {
                // Reads the port saved by the last successful ImpressoraConectada call. If none
                // was found yet, the lookup gets that stored value, returns 0 in the usual case,
                // and the result is 258.
                resposta = ImpressoraConectada(ImpressaoDireta.PortaImpressora);
                // TrataRetorno fills Erros (error 258 when the printer is offline or missing).
                // Retorno is then overwritten, for example connected gives 1, then 264, and
                // RetornaStatus(7) turns that into 286.
                TrataRetorno(resposta, out retorno);

                if (resposta == 1)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(264);
                }
                else
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(258);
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
        /// Reads the whole file into memory, formats each line with the file's font settings, and
        /// sends the printer one string per 35 lines plus a final send for the rest. Each line is
        /// written into texto.CaminhoCompleto before formatting, so the caller's object ends up
        /// holding the last line and no longer the path.
        /// </summary>
        public virtual RetornoDual ImprimeArquivoTxt(ArquivoTextoDual texto)
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int _retorno = 0;
            string linha = " ";
            string linhatexto = "";
            List<String> _listlinha = new List<string>();
            try
            {
                // A null or empty path, or a path that does not exist, gives message 0 with error
                // 34, and nothing is sent.
                if ((texto.CaminhoCompleto == "") || (texto.CaminhoCompleto == null))
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(34));
                }
                else
                {
                    if (File.Exists(texto.CaminhoCompleto))
                    {
                        StreamReader objReader = new StreamReader(texto.CaminhoCompleto);
                        while ((linha = objReader.ReadLine()) != null)
                        {
                            _listlinha.Add(linha);
                        }
                        objReader.Close();
                        linhatexto = "";
                        for (Int32 i = 0; i < _listlinha.Count; i++)
                        {
                            texto.CaminhoCompleto = _listlinha[i];

                            linhatexto = linhatexto + DFormataTexto(texto);
                            // Sends after every 35th line. With 70 lines, sends happen at i = 34
                            // and i = 69, then the final send below goes out with an empty string.
                            if ((i + 1) % 35 == 0)
                            {
                                _retorno = (ImpressaoDireta.EnviaStringImpressora(linhatexto)).ToOneOrZero();
                                TrataRetorno(_retorno, out retorno);
                                linhatexto = "";
                            }

                        }
                        // Sends whatever is left after the loop. Its TrataRetorno result replaces
                        // those of the earlier batches.
                        _retorno = (ImpressaoDireta.EnviaStringImpressora(linhatexto)).ToOneOrZero();
                        TrataRetorno(_retorno, out retorno);
                    }
                    else
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(34));
                    }
                }
            }
            catch (UnauthorizedAccessException error)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(34, error));
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }
            return retorno;
        }
        public virtual RetornoDual ImprimeDoc(List<DocDual> lstDoc)
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int _retorno = 0;
            string texto = "";
            List<string> lstLinha = new List<string>();
            try
            {
                //Operações do QRCode
                retorno = RetornaStatus(7);
                // The documents are formatted and sent only when RetornaStatus(7) reports the
                // printer connected (286). Otherwise the status result itself, passed through
                // ConverteRetornoStatusEmRetornoPadrao, is what the caller receives.
                if (retorno.Retorno.Codigo == 286)
                {
                    for (int i = 0; i < lstDoc.Count; i++)
                    {
                        texto = DFormataDoc(lstDoc[i]);
                        lstLinha.Add(texto);
                    }

                    texto = "";
                    for (int i = 0; i < lstLinha.Count; i++)
                    {
                        // After each document is appended, the last seven characters of the whole
                        // buffer are removed, which trims the end of the document just added. A
                        // buffer shorter than seven characters makes Remove throw, and that ends
                        // in the catch below.
                        texto = texto + lstLinha[i];
                        // The first 35 documents are collected into one string. From the 36th on
                        // (i = 35 and later), each document is trimmed and sent on its own.
                        if ((i + 1) > 35)
                        {
                            texto = texto.Remove(texto.Length - 7);
                            _retorno = (ImpressaoDireta.EnviaStringImpressora(texto)).ToOneOrZero();
                            TrataRetorno(_retorno, out retorno);
                            texto = "";
                        }
                        else
                        {
                            texto = texto.Remove(texto.Length - 7);
                        }

                    }
                    // Sends the collected buffer. When more than 35 documents were given, the
                    // buffer was emptied by the last single send, so this sends an empty string.
                    _retorno = (ImpressaoDireta.EnviaStringImpressora(texto)).ToOneOrZero();
                    TrataRetorno(_retorno, out retorno);
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }
        public virtual RetornoDual ImprimeDoc(DocDual doc)
        {
            int _retorno = 0;
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            try
            {
                retorno = RetornaStatus(7);
                // Same status gate as the list overload, but the formatted document is sent whole,
                // with no trimming.
                if (retorno.Retorno.Codigo == 286)
                {
                    string texto = DFormataDoc(doc);
                    _retorno = (ImpressaoDireta.EnviaStringImpressora(texto)).ToOneOrZero();
                    TrataRetorno(_retorno, out retorno);
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }
            return retorno;
        }
        public virtual RetornoDual ImprimeTexto(List<TextoDual> texto)
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int _retorno = 0;
            int i;
            string _text = "";

            // ESC @ (printer reset) is sent before the try block, so an exception thrown by this
            // send reaches the caller instead of becoming a RetornoDual. It is skipped for the
            // three marca values listed, and it is sent even when the list turns out to be empty.
            if (marca != "Sweda" && marca != "Tanca650" && marca != "ESCPOS")//Tanca650, Sweda não usam esse comando
                ImpressaoDireta.EnviaStringImpressora(Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString());

            try
            {
                if (texto.Count == 0)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(3));
                }
                else
                {
                    for (i = 0; i < texto.Count; i++)
                    {

                        // An item that already contains ESC (0x1B) is sent exactly as given,
                        // because its own escapes would conflict with the formatting. Only the
                        // other items go through DFormataTexto. An item with null Texto throws,
                        // and the catch turns that into error 2.
                        if (!texto[i].Texto.Contains("\x1B"))
                            _text = _text + DFormataTexto(texto[i]);
                        else
                            _text += texto[i].Texto;
                    }
                    _retorno = (ImpressaoDireta.EnviaStringImpressora(_text)).ToOneOrZero();
                    TrataRetorno(_retorno, out retorno);
                    // For the same brands that got the reset, a single line feed follows the text,
                    // and its result replaces the result of the main send.
                    if (marca != "Sweda" && marca != "Tanca650" && marca != "ESCPOS")
                    {
                        //Tanca650, Sweda não usam esse comando
                        _retorno = (ImpressaoDireta.EnviaStringImpressora(Convert.ToChar(10).ToString())).ToOneOrZero();
                        TrataRetorno(_retorno, out retorno);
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
        public virtual RetornoDual ImprimeTexto(TextoDual texto)
        {
            RetornoDual retorno = new RetornoDual();
            string _text = "";
            try
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                int _retorno = 0;

                // Null or empty text gives error 3 without sending anything. No reset or line feed
                // is added here, unlike the list overload.
                if ((texto.Texto == "") || (texto.Texto == null))
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(3));
                }
                else
                {
                    _text = _text + DFormataTexto(texto);
                    _retorno = (ImpressaoDireta.EnviaStringImpressora(_text)).ToOneOrZero();
                    TrataRetorno(_retorno, out retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }
            return retorno;
        }
        public virtual string FormataTexto(List<TextoDual> textoList)
        {
            // The same item-by-item rule as ImprimeTexto(List), except the combined string is
            // returned instead of sent, and no reset or line feed is added.
            string _text = "";
            for (int i = 0; i < textoList.Count; i++)
            {
                if (!textoList[i].Texto.Contains("\x1B"))
                {
                    _text = _text + DFormataTexto(textoList[i]);
                }
                else
                {
                    _text += textoList[i].Texto;
                }
            }
            return _text;
        }
        /// <summary>
        /// Sends the bytes unchanged, for output such as MontaQrCodeBit's. The send result goes
        /// through TrataRetorno like the string sends.
        /// </summary>
        public virtual RetornoDual ImprimeBit(byte[] texto)
        {
            RetornoDual retorno = new RetornoDual();
            try
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                int _retorno = 0;
                _retorno = (ImpressaoDireta.EnviaByteImpressora(texto)).ToOneOrZero();
                TrataRetorno(_retorno, out retorno);
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }
            return retorno;
        }
        /// <summary>
        /// Checks the text against per-type rules before creating any image. EAN13 needs 12–13
        /// digits and EAN8 needs 7–8 digits. CODE128 allows up to 23 characters of any kind. CODE93
        /// allows up to 24 and other types up to 15, and both must also pass ValidaCodigoBarras.
        /// Data that passes is rendered by FormataCodeBarBmp and sent.
        /// </summary>
        public virtual RetornoDual ImprimeCodigoBarras(CodigoBarraDual codigo)
        {
            string codigoFormatado;
            bool _numero = true;
            string _text;
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int _retorno = 0;
            try
            {
                if ((codigo.Texto == "") || (codigo.Texto == null))
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                }
                else
                {
                    //Verifica parametro pra afirmar se e numero
                    if (codigo.Tipo.Equals(TipoCodigoBarraDual.EAN13))
                    {

                        _text = codigo.Texto;
                        _numero = _text.IsNumber();

                        // Example: "789123456789" is 12 digits and passes. "78912345678X" fails
                        // the IsNumber test and gets error 32.
                        if ((codigo.Texto.Length < 12 || codigo.Texto.Length > 13) || _numero.Equals(false))
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(32));
                        }
                        else
                        {
                            codigoFormatado = FormataCodeBarBmp(codigo);
                            _retorno = (ImpressaoDireta.EnviaStringImpressora(codigoFormatado)).ToOneOrZero();

                            TrataRetorno(_retorno, out retorno);
                        }
                    }
                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.EAN8))
                    {

                        _text = codigo.Texto;
                        _numero = _text.IsNumber();

                        if ((codigo.Texto.Length < 7 || codigo.Texto.Length > 8) || _numero.Equals(false))
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(33));
                        }
                        else
                        {
                            codigoFormatado = FormataCodeBarBmp(codigo);
                            _retorno = (ImpressaoDireta.EnviaStringImpressora(codigoFormatado)).ToOneOrZero();
                            TrataRetorno(_retorno, out retorno);
                        }
                    }
                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.CODE128))
                    {
                        // CODE128 only has a length check here. Its characters are not filtered,
                        // unlike CODE93 and the default branch.
                        if (codigo.Texto.Length > 23)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(39));
                        }
                        else
                        {
                            codigoFormatado = FormataCodeBarBmp(codigo);
                            _retorno = (ImpressaoDireta.EnviaStringImpressora(codigoFormatado)).ToOneOrZero();
                            TrataRetorno(_retorno, out retorno);
                        }
                    }
                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.CODE93))
                    {
                        if (codigo.Texto.Length > 24)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(40));
                        }
                        else
                        {
                            _text = codigo.Texto;
                            _numero = ValidaCodigoBarras(_text);

                            if (_numero.Equals(false))
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                            }
                            else
                            {
                                codigoFormatado = FormataCodeBarBmp(codigo);
                                _retorno = (ImpressaoDireta.EnviaStringImpressora(codigoFormatado)).ToOneOrZero();

                                TrataRetorno(_retorno, out retorno);
                            }
                        }
                    }
                    else
                    {
                        // Every type not named above, including CODE39, shares the 15-character
                        // limit and the ValidaCodigoBarras filter.
                        if (codigo.Texto.Length > 15)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(41));
                        }
                        else
                        {
                            _text = codigo.Texto;
                            _numero = ValidaCodigoBarras(_text);

                            if (_numero.Equals(false))
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                            }
                            else
                            {
                                codigoFormatado = FormataCodeBarBmp(codigo);
                                _retorno = (ImpressaoDireta.EnviaStringImpressora(codigoFormatado)).ToOneOrZero();
                                TrataRetorno(_retorno, out retorno);
                            }
                        }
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
        public virtual RetornoDual ImprimeQrCode(QRCodeDual qrCode)
        {

            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int _retorno = 0;
            try
            {
                //Através da impressora enviar o codigo
                if ((qrCode.Texto == "") || (qrCode.Texto == null))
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
                    string codigoFormatado = FormataQrCodeBmp(qrCode);
                    // An empty or null rendering, such as when the bitmap file was not found,
                    // gives error 44 instead of a send.
                    if (codigoFormatado.IsNotNullOrEmpty())
                    {
                        _retorno = (ImpressaoDireta.EnviaStringImpressora(codigoFormatado)).ToOneOrZero();
                        TrataRetorno(_retorno, out retorno);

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
        /// Applies the same rules as ImprimeCodigoBarras but returns the rendered string through
        /// codigoFormatado instead of sending it. The ref value is only replaced on success, so on
        /// an error the caller's previous string stays. Retorno starts at message 1, so a success
        /// leaves 1.
        /// </summary>
        public virtual RetornoDual MontaCodigoBarras(CodigoBarraDual codigo, ref string codigoFormatado)
        {
            bool _numero = true;
            string _text;
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(1);
            int _retorno = 0;
            try
            {
                if ((codigo.Texto == "") || (codigo.Texto == null))
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                }
                else
                {
                    //Verifica parametro pra afirmar se e número
                    if (codigo.Tipo.Equals(TipoCodigoBarraDual.EAN13))
                    {

                        _text = codigo.Texto;
                        _numero = _text.IsNumber();

                        if ((codigo.Texto.Length < 12 || codigo.Texto.Length > 13) || _numero.Equals(false))
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(32));
                        }
                        else
                        {
                            codigoFormatado = FormataCodeBarBmp(codigo);



                        }
                    }
                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.EAN8))
                    {

                        _text = codigo.Texto;
                        _numero = _text.IsNumber();

                        if ((codigo.Texto.Length < 7 || codigo.Texto.Length > 8) || _numero.Equals(false))
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(33));
                        }
                        else
                        {
                            codigoFormatado = FormataCodeBarBmp(codigo);
                        }
                    }
                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.CODE128))
                    {
                        if (codigo.Texto.Length > 23)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(39));
                        }
                        else
                        {
                            codigoFormatado = FormataCodeBarBmp(codigo);
                        }
                    }
                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.CODE93))
                    {
                        if (codigo.Texto.Length > 24)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(40));
                        }
                        else
                        {
                            _text = codigo.Texto;
                            _numero = ValidaCodigoBarras(_text);

                            if (_numero.Equals(false))
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                            }
                            else
                            {
                                codigoFormatado = FormataCodeBarBmp(codigo);
                            }
                        }
                    }
                    else
                    {
                        if (codigo.Texto.Length > 15)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(41));
                        }
                        else
                        {
                            _text = codigo.Texto;
                            _numero = ValidaCodigoBarras(_text);

                            if (_numero.Equals(false))
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                            }
                            else
                            {
                                codigoFormatado = FormataCodeBarBmp(codigo);
                            }
                        }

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
        public virtual String MontaCodigoBarras128(string code)
        {
            // Each step is one command: ESC @, ESC a 1, GS f, GS w, GS h 50, then GS k in the same
            // byte layout as cod128. For "12345" the count character is 7, for five data
            // characters plus the 123 and 66 prefix.
            string _returnCode = Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString(); // Zera Impressora
            _returnCode = _returnCode + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString(); // Justificado ao centro
            _returnCode = _returnCode + Convert.ToChar(29).ToString() + "f" + Convert.ToChar(0).ToString(); // Diz qual fonte será utilizada
            _returnCode = _returnCode + Convert.ToChar(29).ToString() + "w" + Convert.ToChar(2).ToString();  // Determina espessura da barra (mín=2 , máx=6)
            _returnCode = _returnCode + Convert.ToChar(29).ToString() + "h" + Convert.ToChar(50).ToString(); // Determina altura da barra
            _returnCode = _returnCode + Convert.ToChar(29).ToString() + "k" + Convert.ToChar(73).ToString() + Convert.ToChar(code.Length + 2).ToString() + Convert.ToChar(123).ToString() + Convert.ToChar(66).ToString() + code;  //Imprime código de barras + quantidade de caracteres + o código
            return _returnCode;
        }
        /// <summary>
        /// Always asks for size 4 whatever qrCode.Tamanho is, and does not check the text length.
        /// Non-ASCII characters become '?' through ASCII encoding.
        /// </summary>
        public virtual byte[] MontaQrCodeBit(QRCodeDual qrCode)
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(1);
            byte[] qrcode = qrcodeBit(4, qrCode.Texto).ToArray();
            return qrcode;
        }
        /// <summary>
        /// Applies the same empty and 700-character checks as ImprimeQrCode and returns the bitmap
        /// rendering through qrCodeFormatado without sending it. An empty rendering still gets
        /// error 44, but the ref value has already been replaced.
        /// </summary>
        public virtual RetornoDual MontaQrCode(QRCodeDual qrCode, ref string qrCodeFormatado)
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(1);
            Int32 _retorno = 0;
            try
            {
                //Através da impressora enviar o codigo
                if ((qrCode.Texto == "") || (qrCode.Texto == null))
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
                    qrCodeFormatado = FormataQrCodeBmp(qrCode);
                    if (qrCodeFormatado.IsNullOrEmpty())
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


        //Método AbreComunicacao 
        //Método abre comunicação com a impressora.
        public virtual RetornoDual AbreComunicacao(String porta, int velocidade)
        {

            RetornoDual retorno = new RetornoDual();
            // Only porta is used, so velocidade has no effect. On a match ImpressoraConectada also
            // stores the printer's name and port for the later status checks.
            if (ImpressoraConectada(porta) == 1)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(264);
            }
            else
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(258);
            }

            return retorno;
        }

        //Método AbreComunicacao 
        //Método abre comunicação com a impressora.
        public virtual RetornoDual AbreComunicacao(out String porta, out int velocidade)
        {
            // Sets both outputs to empty or zero and returns message 258 without querying any
            // printer.
            porta = "";
            velocidade = 0;
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(258);
            return retorno;
        }

        //Método AcionaGaveta 
        public virtual RetornoDual AcionaGaveta()
        {
            // Returns message 1 without sending any command. A subclass has to override it to
            // actually drive the cash drawer.
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(1);
            return retorno;
        }


        //Método AcionaGuilhotina 
        public virtual RetornoDual AcionaGuilhotina()
        {
            // Returns message 1 without sending any command. Cutting depends on an override.
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(1);
            return retorno;
        }


        //Método SinalSonoro 
        public virtual RetornoDual SinalSonoro()
        {
            // Returns message 1 without sending any command. A beep depends on an override.
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(1);
            return retorno;
        }

        /// <summary>
        /// Converts a bitmap file into ESC/POS raster output: ESC @, ESC a 1 to center, and ESC 3
        /// 24 so that stacked 24-dot bands touch. It then writes one ESC * 33 line per 24 rows and
        /// ends with ESC 3 30. It returns null, not an empty string, when the file is missing.
        /// </summary>
        public virtual String GetStringBitmap(string caminhoBitmap, bool qrcode)
        {
            String retorno = "";
            if (File.Exists(caminhoBitmap))
            {

                BitmapData data = GetBitmapData(caminhoBitmap, qrcode);
                BitArray dots = data.Dots;
                // The width goes as two bytes, low first. BitConverter follows the machine's byte
                // order, which is little-endian on the usual x86 and x64 targets. A width of 270
                // gives 14 and 1.
                Byte[] width = BitConverter.GetBytes(data.Width);

                int offset = 0;
                var stream = new MemoryStream();
                var BinaryWriter = new BinaryWriter(stream);
                BinaryWriter.Write((char)0x1B);
                BinaryWriter.Write('@');

                BinaryWriter.Write((char)0x1B);
                BinaryWriter.Write('a');
                BinaryWriter.Write((char)0x01);

                BinaryWriter.Write((char)0x1B);
                BinaryWriter.Write('3');
                BinaryWriter.Write((byte)24);

                // One pass per 24-row band. A 100-row image gives bands at offsets 0, 24, 48, 72
                // and 96, which is five lines.
                while (offset < data.Height)
                {
                    BinaryWriter.Write((char)0x1B);
                    BinaryWriter.Write('*');        // bit-image mode
                    BinaryWriter.Write((byte)33);    // 24-dot double-density
                    BinaryWriter.Write(width[0]);  // width low byte
                    BinaryWriter.Write(width[1]);  // width high byte

                    for (int x = 0; x < data.Width; ++x)
                    {
                        // Each column of a band is three bytes, the top eight dots first, with the
                        // highest bit as the top dot.
                        for (int k = 0; k < 3; ++k)
                        {
                            byte slice = 0;
                            for (int b = 0; b < 8; ++b)
                            {
                                // offset is a multiple of 24, so this works out to offset + 8k +
                                // b. For example, offset 24, k = 1 and b = 2 gives row 34.
                                int y = (((offset / 8) + k) * 8) + b;
                                int i = (y * data.Width) + x;
                                bool v = false;
                                // Rows past the image height give indices at or above Dots.Length
                                // and print as white, which fills out the last band.
                                if (i < dots.Length)
                                {
                                    v = dots[i];
                                }
                                slice |= (byte)((v ? 1 : 0) << (7 - b));
                            }
                            BinaryWriter.Write(slice);
                        }
                    }
                    offset += 24;
                    BinaryWriter.Write((char)0x0A);

                }

                BinaryWriter.Write((char)0x1B);
                BinaryWriter.Write('3');
                BinaryWriter.Write((byte)30);

                BinaryWriter.Flush();
                byte[] bytes = stream.ToArray();
                // The raw bytes are carried as a string decoded with Encoding.Default. To get the
                // same bytes back, that string has to be encoded with the same encoding when sent.
                return retorno + Encoding.Default.GetString(bytes);
            }
            return null;
        }

        public static BitmapData GetBitmapData(string bmpFileName, bool qrcode)
        {

            // The using block disposes the bitmap and releases the file, so the next render can
            // overwrite CodeBar.bmp or QrCode.bmp.
            using (var bitmap = (Bitmap)Image.FromFile(bmpFileName))
            {
                var threshold = 127;
                var index = 0;
                // The output width is fixed at 260 dots for QR codes and 270 for barcodes, and the
                // height is scaled by the same factor. A 540×200 barcode image gives scale 0.5 and
                // a 270×100 result.
                double dimensions = qrcode ? 260 : 270;
                var factor1 = bitmap.Height;
                var factor2 = bitmap.Width;
                double scale = dimensions / factor2;
                var factor3 = (int)(factor1 * scale);
                var factor4 = (int)(factor2 * scale);
                var factor5 = factor4 * factor3;
                var dots = new System.Collections.BitArray(factor5);
                //ajustes para logo grande funcione

                for (var y = 0; y < factor3; y++)
                {
                    for (var x = 0; x < factor4; x++)
                    {
                        // Nearest-neighbour sampling: output pixel (x, y) reads source pixel (x /
                        // scale, y / scale), truncated. Because x < width * scale, the source
                        // index always stays inside the image.
                        var _x = (int)(x / scale);
                        var _y = (int)(y / scale);
                        var color = bitmap.GetPixel(_x, _y);
                        // Weighted luminance using 0.3, 0.59 and 0.11. Pixels below 127 become
                        // dark dots, so pure black gives 0 (dark) and pure white gives 255
                        // (blank).
                        var luminance = (int)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11);
                        dots[index] = (luminance < threshold);
                        index++;
                    }
                }
                // Height and Width are the same truncated products used to size the dot array, so
                // Dots.Length equals Height * Width, as GetStringBitmap's indexing requires.
                return new BitmapData
                {
                    Dots = dots,
                    Height = (int)(factor1 * scale),
                    Width = (int)(factor2 * scale),
                };
            }
        }
    }
}

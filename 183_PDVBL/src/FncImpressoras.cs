/*
 * Prints the SAT-related parts of receipts and two complete documents: a partial-payment slip for
 * a comanda and a SAT cancellation extract. Output lines build up in the shared list
 * bsPdv.ListImpDual through MontaImpressao, and Imprimir sends them to the printer, so the order
 * in which methods add to that list is the order on paper. ImprimeRodapeSAT adds the SAT footer,
 * which has the serial number, date, access key, two Code128 barcodes and a QR code. Depending on
 * bsPdv.Pdv.ItDual and MarcaDual, it prints that footer at once by driver calls, sends it as raw
 * bytes, or leaves it in the list for the caller. RodapeGeralNF supplies the closing lines that
 * the other methods reuse. Both document methods rebuild everything from the header on each retry
 * the operator accepts.
 */
using Draberix.Automacao.SAT;
using Draberix.Automacao.Dual;
using System;
using System.Collections.Generic;

namespace PDV.BL
{
    public partial class FNC
    {
        #region SAT
        /// <summary>
        /// Adds the SAT footer for infoAdicional to bsPdv.ListImpDual and, on some printers, prints
        /// it. infoAdicional.ChaveConsulta needs at least 44 characters, because the Substring
        /// calls below read up to index 43 and throw otherwise. With pulaLinhas false the QR hint
        /// is still queued, but the general footer, feed and final print are left out. The result
        /// is the last printer call's RetornoDual, or the newly created one when no printer call
        /// runs.
        /// </summary>
        public static Draberix.Automacao.Dual.RetornoDual ImprimeRodapeSAT(Draberix.Automacao.SAT.InfoRetornoCuponsSAT infoAdicional, bool pulaLinhas = true)
        {
            // usaEsc is false only for the BMMP2500 model; it decides whether blank spacer lines
            // surround the emulator warning.
            bool usaEsc = bsPdv.Pdv.ItDual != "BMMP2500";
            Draberix.Automacao.Dual.RetornoDual retorno = new Draberix.Automacao.Dual.RetornoDual();
            System.Collections.Generic.List<string> lista = new System.Collections.Generic.List<string>();
            // Width and the bold flag share one test. A small font of 57 or more columns, or an
            // EPSONV, EPSON or SWEDA printer, selects the small-font width; otherwise the normal
            // width is used. Example: FontePequena 64 gives maxCaracteres 64 and negrito true,
            // while FontePequena 48 on another brand gives FonteNormal and false.
            int maxCaracteres = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena >= 57 || bsPdv.Pdv.MarcaDual == "EPSONV" || bsPdv.Pdv.MarcaDual == "EPSON" || bsPdv.Pdv.MarcaDual.ToUpper() == "SWEDA" ? bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena : bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal;
            bool negrito = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena >= 57 || bsPdv.Pdv.MarcaDual == "EPSONV" || bsPdv.Pdv.MarcaDual == "EPSON" || bsPdv.Pdv.MarcaDual.ToUpper() == "SWEDA";
            // An emulated SAT gets a starred no-fiscal-value warning here, and again in the
            // closing block when pulaLinhas is set.
            if (bsPdv.Pdv.ItSAT.ToLower() == "emulador")
            {
                if (usaEsc == true)
                {
                    lista.Add("");
                }
                lista.Add(" CFE EMITIDO COM EMULADOR ".FillRL('*', maxCaracteres));
                lista.Add(" SEM VALIDADE FISCAL ".FillRL('*', maxCaracteres));
                if (usaEsc == true)
                {
                    lista.Add("");
                }
            }
            lista.Add(("SAT No. " + DeterminarNumSerieSAT()).FillRL(' ', maxCaracteres));
            lista.Add(infoAdicional.DataHoraEmissao.ToDateTime().ToString("dd/MM/yyyy HH:mm:ss").FillRL(' ', maxCaracteres));
            // The 44-character key becomes 11 groups of four joined by single spaces, 54
            // characters in all. The two lines below take 27 each, so the first line ends with two
            // characters of the sixth group and the second line starts with its other two.
            string chavecfe = infoAdicional.ChaveConsulta.Substring(0, 4) + " " + infoAdicional.ChaveConsulta.Substring(4, 4) + " " + infoAdicional.ChaveConsulta.Substring(8, 4) + " " + infoAdicional.ChaveConsulta.Substring(12, 4) + " " + infoAdicional.ChaveConsulta.Substring(16, 4) + " " + infoAdicional.ChaveConsulta.Substring(20, 4) + " " + infoAdicional.ChaveConsulta.Substring(24, 4) + " " + infoAdicional.ChaveConsulta.Substring(28, 4) + " " + infoAdicional.ChaveConsulta.Substring(32, 4) + " " + infoAdicional.ChaveConsulta.Substring(36, 4) + " " + infoAdicional.ChaveConsulta.Substring(40, 4);
            lista.Add(chavecfe.Substring(0, 27).FillRL(' ', maxCaracteres));
            lista.Add(chavecfe.Substring(27, 27).FillRL(' ', maxCaracteres));
            // The text lines go into the shared list first, so on the immediate-print path they
            // come out before the barcodes.
            bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, negrito, false);
            // The double negation reduces to: ItDual is DRGEN, EMULADOR, TC825, DR7NFESCPOS or
            // BMMP4200, or MarcaDual is BEMATECH. Those printers receive each element through its
            // own driver call in sequence. All other printers take the barcodes and QR code as
            // encoded data in the else branch.
            if (!(!(bsPdv.Pdv.ItDual == "DRGEN") && !(bsPdv.Pdv.MarcaDual == "BEMATECH") && !(bsPdv.Pdv.ItDual == "EMULADOR") && !(bsPdv.Pdv.ItDual == "TC825") && !(bsPdv.Pdv.ItDual == "DR7NFESCPOS")) || bsPdv.Pdv.ItDual == "BMMP4200")
            {
                // Everything queued so far is printed before the barcodes, since
                // ImprimeCodigoBarras and ImprimeQrCode are called without the list.
                retorno = Imprimir(bsPdv.ListImpDual, false);
                if (retorno.Retorno.Codigo == 1)
                {
                    lista = new System.Collections.Generic.List<string>();
                    // Each step runs only if the previous one returned code 1. The first failure
                    // shows its errors on screen, logs them and skips every later step.
                    Draberix.Automacao.Dual.CodigoBarraDual codigoBarras = new Draberix.Automacao.Dual.CodigoBarraDual();
                     codigoBarras.Altura = Draberix.Automacao.Dual.Enumerados.CodigoBarraAlturaTextoDual.TextoNormal;
                     codigoBarras.Largura = Draberix.Automacao.Dual.Enumerados.CodigoBarraLarguraTextoDual.Normal;
                     codigoBarras.MostraTexto = false;
                     codigoBarras.Posicao = Draberix.Automacao.Dual.Enumerados.CodigoBarraPosicaoTextoDual.SemTexto;
                     // The key is printed as two Code128 barcodes of 22 characters each:
                     // characters 0-21 here and 22-43 in the second.
                     codigoBarras.Texto = infoAdicional.ChaveConsulta.Substring(0, 22);
                     codigoBarras.Tipo = Draberix.Automacao.Dual.Enumerados.TipoCodigoBarraDual.Code128;
                    retorno = (bsPdv.DUALBLO.It_ecnf.ImprimeCodigoBarras(codigoBarras));
                    if (retorno.Retorno.Codigo == 1)
                    {
                        lista = new System.Collections.Generic.List<string>();
                        Draberix.Automacao.Dual.CodigoBarraDual codigoBarras2 = new Draberix.Automacao.Dual.CodigoBarraDual();
                         codigoBarras2.Altura = Draberix.Automacao.Dual.Enumerados.CodigoBarraAlturaTextoDual.TextoNormal;
                         codigoBarras2.Largura = Draberix.Automacao.Dual.Enumerados.CodigoBarraLarguraTextoDual.Normal;
                         codigoBarras2.MostraTexto = false;
                         codigoBarras2.Posicao = Draberix.Automacao.Dual.Enumerados.CodigoBarraPosicaoTextoDual.SemTexto;
                         codigoBarras2.Texto = infoAdicional.ChaveConsulta.Substring(22, 22);
                         codigoBarras2.Tipo = Draberix.Automacao.Dual.Enumerados.TipoCodigoBarraDual.Code128;
                        retorno = (bsPdv.DUALBLO.It_ecnf.ImprimeCodigoBarras(codigoBarras2));
                        if (retorno.Retorno.Codigo == 1)
                        {
                            lista = new System.Collections.Generic.List<string>();
                            if (bsPdv.Pdv.ItDual.Contains("BMMP2500"))
                            {
                                lista.Add("");
                            }
                            string dataHoraEmissao = infoAdicional.DataHoraEmissao.ToDateTime().ToString("yyyyMMddHHmmss");
                            Draberix.Automacao.Dual.QRCodeDual qrcode = new Draberix.Automacao.Dual.QRCodeDual();
                               qrcode.Tamanho = Draberix.Automacao.Dual.Enumerados.QRCodeTamanhoTextoDual.p0;
                               // The QR payload is the key, the emission time as yyyyMMddHHmmss,
                               // the total, the consumer's CPF or CNPJ and the signature,
                               // separated by pipes.
                               qrcode.Texto = infoAdicional.ChaveConsulta + "|" + dataHoraEmissao + "|" + infoAdicional.ValorTotalCFe + "|" + infoAdicional.CpfCnpjConsumidor + "|" + infoAdicional.assinaturaQRCode;
                            // Every comma becomes a dot, so a total written as 12,50 reads 12.50
                            // in the payload; commas in any other field change the same way.
                            qrcode.Texto = qrcode.Texto.Replace(",", ".");
                            retorno = (bsPdv.DUALBLO.It_ecnf.ImprimeQrCode(qrcode));
                            if (retorno.Retorno.Codigo == 1)
                            {
                                // The QR hint is queued, not printed. It goes out with the final
                                // Imprimir when pulaLinhas is true, or otherwise with whatever the
                                // caller prints next.
                                lista = new System.Collections.Generic.List<string>
                                {
                                    " Consulte o QR Code pelo aplicativo 'De Olho na Nota',\n disponível na AppStore(Apple) e PlayStore (Android)"
                                };
                                bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, negrito, false);
                                if (pulaLinhas)
                                {
                                    lista = new System.Collections.Generic.List<string>();
                                    lista.Add("");
                                    if (bsPdv.Pdv.ItSAT.ToLower() == "emulador")
                                    {
                                        lista.Add(" CFE EMITIDO COM EMULADOR ".FillRL('*', maxCaracteres));
                                        lista.Add(" SEM VALIDADE FISCAL ".FillRL('*', maxCaracteres));
                                        if (usaEsc == true)
                                        {
                                            lista.Add("");
                                        }
                                    }
                                    // An empty senha keeps RodapeGeralNF from adding a password
                                    // line or changing the stored sale password.
                                    lista.AddRange(RodapeGeralNF("", negrito));
                                    bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, negrito, false);
                                    // For printers other than PRTGEN, lista is replaced with the
                                    // feed lines from AvancoLinhasDual before the last
                                    // MontaImpressao.
                                    if (bsPdv.Pdv.ItDual != "PRTGEN")
                                    {
                                        lista = new System.Collections.Generic.List<string>();
                                        lista.AddRange(AvancoLinhasDual(new System.Collections.Generic.List<string>()));
                                    }
                                    bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, negrito, false);
                                    // This Imprimir sends the hint, warning, general footer and
                                    // feed together, and its result becomes the return value.
                                    retorno = Imprimir(bsPdv.ListImpDual, true);
                                }
                            }
                            else
                            {
                                // The three error branches differ only in the method name written
                                // to the log.
                                bsPdv.TECBLO.MsgVerifiqueTela();
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_DUAL, retorno.Erros);
                                GravaLogInfo("Erro no método bsPdv.DUALBLO.It_ecnf.ImprimeQrCode" + retorno.Erros);
                            }
                        }
                        else
                        {
                            bsPdv.TECBLO.MsgVerifiqueTela();
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_DUAL, retorno.Erros);
                            GravaLogInfo("Erro no método bsPdv.DUALBLO.It_ecnf.ImprimeCodigoBarras" + retorno.Erros);
                        }
                    }
                    else
                    {
                        bsPdv.TECBLO.MsgVerifiqueTela();
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_DUAL, retorno.Erros);
                        GravaLogInfo("Erro no método bsPdv.DUALBLO.It_ecnf.ImprimeCodigoBarras" + retorno.Erros);
                    }
                }
            }
            else
            {
                // Encoded path. bitList collects raw printer data, but it is read only in the
                // TC650/ESCPOS region below.
                string bitList = "";
                if (bsPdv.Pdv.ItDual == "TC650" || bsPdv.Pdv.ItDual == "ESCPOS")
                {
                    // A newline is appended to the last queued line before FormataTexto renders
                    // the list; indexing Count - 1 throws if the list is empty.
                    bsPdv.ListImpDual[bsPdv.ListImpDual.Count - 1].Texto += "\n";
                    bitList = bsPdv.DUALBLO.It_ecnf.FormataTexto(bsPdv.ListImpDual);
                }
                lista = new System.Collections.Generic.List<string>();
                Draberix.Automacao.Dual.CodigoBarraDual codigoBarras = new Draberix.Automacao.Dual.CodigoBarraDual();
                 codigoBarras.Altura = Draberix.Automacao.Dual.Enumerados.CodigoBarraAlturaTextoDual.TextoNormal;
                 codigoBarras.Largura = Draberix.Automacao.Dual.Enumerados.CodigoBarraLarguraTextoDual.Normal;
                 codigoBarras.MostraTexto = false;
                 codigoBarras.Posicao = Draberix.Automacao.Dual.Enumerados.CodigoBarraPosicaoTextoDual.SemTexto;
                 codigoBarras.Texto = infoAdicional.ChaveConsulta.Substring(0, 22);
                 codigoBarras.Tipo = Draberix.Automacao.Dual.Enumerados.TipoCodigoBarraDual.Code128;
                string valorBarcode = "";
                // Each barcode is produced twice. MontaCodigoBarras128 output goes into bitList
                // for the raw-byte path, and MontaCodigoBarras output goes into valorBarcode,
                // which is queued as a line.
                bitList += bsPdv.DUALBLO.It_ecnf.MontaCodigoBarras128(codigoBarras.Texto);
                bsPdv.DUALBLO.It_ecnf.MontaCodigoBarras(codigoBarras, ref valorBarcode);
                lista.Add(valorBarcode);
                bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, negrito, false);
                lista = new System.Collections.Generic.List<string>();
                Draberix.Automacao.Dual.CodigoBarraDual codigoBarras2 = new Draberix.Automacao.Dual.CodigoBarraDual();
                 codigoBarras2.Altura = Draberix.Automacao.Dual.Enumerados.CodigoBarraAlturaTextoDual.TextoNormal;
                 codigoBarras2.Largura = Draberix.Automacao.Dual.Enumerados.CodigoBarraLarguraTextoDual.Normal;
                 codigoBarras2.MostraTexto = false;
                 codigoBarras2.Posicao = Draberix.Automacao.Dual.Enumerados.CodigoBarraPosicaoTextoDual.SemTexto;
                 codigoBarras2.Texto = infoAdicional.ChaveConsulta.Substring(22, 22);
                 codigoBarras2.Tipo = Draberix.Automacao.Dual.Enumerados.TipoCodigoBarraDual.Code128;
                valorBarcode = "";
                bitList += bsPdv.DUALBLO.It_ecnf.MontaCodigoBarras128(codigoBarras2.Texto);
                bsPdv.DUALBLO.It_ecnf.MontaCodigoBarras(codigoBarras2, ref valorBarcode);
                lista.Add(valorBarcode);
                // The second barcode line is queued with the bold flag off, while the first one
                // used negrito.
                bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, false, false);
                string dataHoraEmissao = infoAdicional.DataHoraEmissao.ToDateTime().ToString("yyyyMMddHHmmss");
                lista = new System.Collections.Generic.List<string>();
                Draberix.Automacao.Dual.QRCodeDual qrcode = new Draberix.Automacao.Dual.QRCodeDual();
                 qrcode.Tamanho = Draberix.Automacao.Dual.Enumerados.QRCodeTamanhoTextoDual.p0;
                 qrcode.Texto = infoAdicional.ChaveConsulta + "|" + dataHoraEmissao + "|" + infoAdicional.ValorTotalCFe + "|" + infoAdicional.CpfCnpjConsumidor + "|" + infoAdicional.assinaturaQRCode;
                qrcode.Texto = qrcode.Texto.Replace(",", ".");
                var edn = "";
                // MontaQrCode writes the QR code's encoded form into edn. The non-TANCA branch
                // queues that line.
                bsPdv.DUALBLO.It_ecnf.MontaQrCode(qrcode, ref edn);
                lista.Add(edn);
                // TC650 and ESCPOS print here from raw bytes, so this branch sends the whole
                // coupon itself.
                if (bsPdv.Pdv.ItDual == "TC650" || bsPdv.Pdv.ItDual == "ESCPOS")
                {
                    #region TANCA

                    // Text and barcodes become UTF-8 bytes, and MontaQrCodeBit supplies the QR
                    // bytes. Both are joined into total so that a single ImprimeBit call sends
                    // them in order.
                    byte[] bits1 = System.Text.Encoding.UTF8.GetBytes(bitList);
                    byte[] bits2 = bsPdv.DUALBLO.It_ecnf.MontaQrCodeBit(qrcode);
                    var lenght = bits1.Length + bits2.Length;
                    byte[] total = new byte[lenght];
                    bits1.CopyTo(total, 0);
                    bits2.CopyTo(total, bits1.Length);
                    lista = new System.Collections.Generic.List<string>();
                    var lista2 = new System.Collections.Generic.List<Draberix.Automacao.Dual.TextoDual>();
                    // The closing part is built in lista2 instead of the shared list: the QR hint,
                    // the general footer, and, with pulaLinhas, the feed lines plus the ESC 109
                    // sequence.
                    var lista3 = new System.Collections.Generic.List<string> { " Consulte o QR Code pelo aplicativo 'De Olho na Nota',\n disponível na AppStore(Apple) e PlayStore (Android)" };
                    lista3.AddRange(RodapeGeralNF("", negrito));
                    if (pulaLinhas)
                    {
                        lista3.AddRange(AvancoLinhasDual(new System.Collections.Generic.List<string> { }));
                        lista3.AddRange(new System.Collections.Generic.List<string> { Convert.ToChar(27) + "" + Convert.ToChar(109) + "" }); //corte final
                    }
                    lista2 = MontaImpressao(lista2, lista3, false, false, negrito, false);
                    // The closing text is sent only if the barcode and QR bytes printed with code
                    // 1. The return value comes from whichever ImprimeBit ran last.
                    retorno = bsPdv.DUALBLO.It_ecnf.ImprimeBit(total);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        bitList = bsPdv.DUALBLO.It_ecnf.FormataTexto(lista2);
                        retorno = bsPdv.DUALBLO.It_ecnf.ImprimeBit(System.Text.Encoding.UTF8.GetBytes(bitList));
                    }
                    lista = new System.Collections.Generic.List<string>();
                    // The shared list is replaced with an empty one, which discards the barcode
                    // and QR lines queued above. Nothing from this coupon is left for a later
                    // Imprimir.
                    bsPdv.ListImpDual = new System.Collections.Generic.List<Draberix.Automacao.Dual.TextoDual>();
                    #endregion
                }
                else
                {
                    // Other encoded models print nothing here. The QR line, the hint and, with
                    // pulaLinhas, the closing block stay in bsPdv.ListImpDual for the caller to
                    // print.
                    bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, false, false);
                    lista = new System.Collections.Generic.List<string> { " Consulte o QR Code pelo aplicativo 'De Olho na Nota',\n disponível na AppStore(Apple) e PlayStore (Android)" };
                    bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, negrito, false);
                    if (pulaLinhas)
                    {
                        lista = new System.Collections.Generic.List<string>();
                        lista.Add("");
                        // Unlike the immediate path, the blank line after the warning is added
                        // whatever the value of usaEsc.
                        if (bsPdv.Pdv.ItSAT.ToLower() == "emulador")
                        {
                            lista.Add(" CFE EMITIDO COM EMULADOR ".FillRL('*', maxCaracteres));
                            lista.Add(" SEM VALIDADE FISCAL ".FillRL('*', maxCaracteres));
                            lista.Add("");
                        }
                        lista.AddRange(RodapeGeralNF("", negrito));
                        // DIMEP and EPSON get four extra entries: newline strings for DIMEP and
                        // empty strings for EPSON.
                        if (bsPdv.Pdv.MarcaDual == "DIMEP" || bsPdv.Pdv.MarcaDual == "EPSON")
                        {
                            string quebraLinha = bsPdv.Pdv.MarcaDual == "DIMEP" ? "\n" : "";
                            lista.Add(quebraLinha);
                            lista.Add(quebraLinha);
                            lista.Add(quebraLinha);
                            lista.Add(quebraLinha);
                        }
                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, negrito, false);
                        if (bsPdv.Pdv.ItDual != "PRTGEN")
                        {
                            lista = new System.Collections.Generic.List<string>();
                            lista.AddRange(AvancoLinhasDual(new System.Collections.Generic.List<string>()));
                            bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, negrito, false);
                        }
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Builds the general closing lines: an optional password line, a dashed separator, a line
        /// with program version, PDV code and operator id, and a line with the group name and site.
        /// A non-empty senha is also stored in bsPdv.VendaPdv.senhaNFCe. The branches change only
        /// the column widths, so the lines fit the printer's character count.
        /// </summary>
        public static List<string> RodapeGeralNF(string senha, bool condensado = false)
        {
            var retorno = new List<string>();

            if (senha.IsNotNullOrEmpty())
                bsPdv.VendaPdv.senhaNFCe = senha;

            // The condensed layout applies when the caller asks for it, and also on any SWEDA
            // printer.
            if (condensado == true || bsPdv.Pdv.MarcaDual.ToUpper() == "SWEDA")
            {
                // For a 48-column small font the widths are fixed: 21 + 11 + 16 = 48 and 24 + 24 =
                // 48. The separator still uses FonteNormal.
                if (bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena == 48)
                {
                    if (senha.IsNotNullOrEmpty())
                        retorno.Add("senha: " + senha.FillToRight(' ', 24));

                    retorno.Add("".FillRL('-', bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal));
                    retorno.Add(("PDV vrs." + bsPdv.AssFileVersion).FillToRight(' ', 21) + ("PDV: " + bsPdv.Pdv.CodPdv.Trim()).FillToLeft(' ', 11) + ("Operador: " + bsPdv.OperadorCaixa.IdOperador.ToString()).FillToLeft(' ', 16));
                    retorno.Add("Grupo DRABERIX".FillToRight(' ', 24) + "www.draberix.example".FillToLeft(' ', 24));
                }
                else
                    {
                        // Other small-font widths are split by integer division. With 64 columns
                        // this gives three parts of 21 (63 in total) and two halves of 32.
                        var colunaFontePequena = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena / 3;
                        var colunaFontePequenaV2 = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena / 2;
                    if (senha.IsNotNullOrEmpty())
                            retorno.Add("senha: " + senha.FillToRight(' ', bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena));
                        retorno.Add("".FillRL('-', bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena));
                        retorno.Add(("PDV vrs." + bsPdv.AssFileVersion).FillToRight(' ', colunaFontePequena) + ("PDV: " + bsPdv.Pdv.CodPdv.Trim()).FillToLeft(' ', colunaFontePequena) + ("Operador: " + bsPdv.OperadorCaixa.IdOperador.ToString()).FillToLeft(' ', colunaFontePequena));
                        retorno.Add("Grupo DRABERIX".FillToRight(' ', colunaFontePequenaV2) + "www.draberix.example".FillToLeft(' ', colunaFontePequenaV2));
                    }
            }
            else
            {
                // BMMP2500 splits FonteNormal the same way, so 48 gives thirds of 16 and halves of
                // 24. Its password line is padded to FontePequena instead.
                if (bsPdv.Pdv.ItDual == "BMMP2500")
                {
                    var colunaFonteRodapePequena = bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal / 3;
                    var colunaFontePequenaV2Rodape = bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal / 2;
                    if (senha.IsNotNullOrEmpty())
                        retorno.Add("senha: " + senha.FillToRight(' ', bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena));
                    retorno.Add("".FillRL('-', bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal));
                    retorno.Add(("PDV vrs." + bsPdv.AssFileVersion).FillToRight(' ', colunaFonteRodapePequena) + ("PDV: " + bsPdv.Pdv.CodPdv.Trim()).FillToLeft(' ', colunaFonteRodapePequena) + ("Operador: " + bsPdv.OperadorCaixa.IdOperador.ToString()).FillToLeft(' ', colunaFonteRodapePequena));
                    retorno.Add("Grupo DRABERIX".FillToRight(' ', colunaFontePequenaV2Rodape) + "www.draberix.example".FillToLeft(' ', colunaFontePequenaV2Rodape));
                }
                else if (bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal == 32 || bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal == 42)
                {
                    if (senha.IsNotNullOrEmpty())
                        retorno.Add("senha: " + senha.FillToRight(' ', 16));

                    retorno.Add("".FillRL('-', bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal));
                    retorno.Add(("PDV vrs." + bsPdv.AssFileVersion).FillToRight(' ', 21) + ("PDV: " + bsPdv.Pdv.CodPdv.Trim()).FillToLeft(' ', 11));
                    retorno.Add(("Operador: " + bsPdv.OperadorCaixa.IdOperador.ToString()).FillToRight(' ', 32));
                    retorno.Add("Grupo DRABERIX".FillToRight(' ', 16) + "www.draberix.example".FillToLeft(' ', 16));
                }
                else
                {
                    // Every other width uses fixed columns of 20 + 11 + 16 = 47 and 23 + 24 = 47.
                    if (senha.IsNotNullOrEmpty())
                        retorno.Add("senha: " + senha.FillToRight(' ', 24));

                    retorno.Add("".FillRL('-', bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal));
                    retorno.Add(("PDV vrs." + bsPdv.AssFileVersion).FillToRight(' ', 20) + ("PDV: " + bsPdv.Pdv.CodPdv.Trim()).FillToLeft(' ', 11) + ("Operador: " + bsPdv.OperadorCaixa.IdOperador.ToString()).FillToLeft(' ', 16));
                    retorno.Add("Grupo DRABERIX".FillToRight(' ', 23) + "www.draberix.example".FillToLeft(' ', 24));
                }
            }
            return retorno;
        }

        /// <summary>
        /// Método auxiliar para impressão de cupons. Para atualizar os valores do cabeçalho no cupom de pagamento parcial.
        /// </summary>
        public static void ImprimePagamentoParcial(int codcomanda, string valorAPagar,
                                                   string vlrpago, string vlrTroco, string descricao)
        {
            // Prints a non-fiscal slip for a partial comanda payment: the header from CabecalhoNF,
            // the amounts, then the general footer with feed lines.
            RetornoDual retorno = new RetornoDual();
            int maxCaracteres = bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal; 
            int maxCaracteresPequena = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena;

            // Amounts sit in a right field of 13 columns and labels fill the rest. On a 32-column
            // printer the split is 24 + 8 instead. Example: FonteNormal 48 gives 35 + 13.
            var colunaDireitaFonteNormal = 13;
            var colunaEsqFonteNormal = maxCaracteres - 13;
            var colunaEsqFontePequena = maxCaracteresPequena - 13;
            var repetirImpressao = false;
            var usaEsc = bsPdv.Pdv.ItDual != "BMMP2500";

            if (maxCaracteres == 32)
            {
                colunaDireitaFonteNormal = 8;
                colunaEsqFonteNormal = 24 ;
            }

            // Each pass rebuilds the whole slip from the header, so a retry reprints everything.
            // The loop ends once printing returns code 1 or the operator declines.
            do
            {
                repetirImpressao = false;
            var lista = new List<string>();
                lista = CabecalhoNF(false);
              lista.Add("PAGAMENTO PARCIAL COMANDA".FillRL(' ', maxCaracteres));
            lista.Add("(Não é válido como cupom fiscal)".FillRL(' ', maxCaracteres));
            // DateTime.Now.ToString() follows the current culture, so the date text in the left
            // field depends on the machine's settings.
            lista.Add(((DateTime.Now).ToString()).FillToRight(' ', colunaEsqFonteNormal) + ("Comanda:" + codcomanda.ToString()).FillToLeft(' ', colunaDireitaFonteNormal));
            lista.Add("".FillRL('-', maxCaracteres));
            lista.Add("TOTAL PAGAMENTO R$".FillToRight(' ', colunaEsqFonteNormal) + valorAPagar.FillToLeft(' ', colunaDireitaFonteNormal));
            lista.Add((descricao).FillToRight(' ', colunaEsqFonteNormal) + vlrpago.FillToLeft(' ', colunaDireitaFonteNormal));
            // vlrTroco is parsed with ToDecimal, and the change line appears only for a value
            // above zero.
            var troco = vlrTroco.ToDecimal();
            if (troco > 0)
            {
                lista.Add("Troco".FillToRight(' ', colunaEsqFonteNormal) + vlrTroco.FillToLeft(' ', colunaDireitaFonteNormal));
            }

            // A spacer line is added on every printer except BMMP2500.
            if (usaEsc == true)
            {
                lista.Add("");
            }

            bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, true, false);

            //Rodapé
            lista = new List<string>();
            lista.Add("".Fill('-', maxCaracteres));

            // RodapeGeralNF runs with condensado false, so its normal-font layouts apply unless
            // the printer is SWEDA.
            lista.AddRange(RodapeGeralNF(""));

            // The footer gets its feed lines from AvancoLinhasDual before it is queued, using
            // MontaImpressao flags that differ from the body's.
            bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, AvancoLinhasDual(lista), true, false, false, true);

            retorno = Imprimir(bsPdv.ListImpDual, true);
                // Any result other than 1 asks the operator whether to retry. When
                // bsPdv.Pdv.UsaTecladoReduzido is set, TECBLO.MsgConfirmacao is shown first.
                if (retorno.Retorno.Codigo != 1)
                {
                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgConfirmacao();
                if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro de impressão" + Environment.NewLine + "Tentar novamente?", true) == true)
                        repetirImpressao = true;
                }

            } while (repetirImpressao);
        }

        /// <summary>
        /// Imprime Cancelamento SAT
        /// </summary>
        public static void ImpressaoCancelamentoSAT(string chaveCupomCancelado, string qrCodeCancelado, string dhEmisCancelado, InfoRetornoCuponsSAT infoAdicional)
        {
            // Prints a cancellation extract in this order: header, the cancelled coupon's consumer
            // and total, the cancelled coupon's SAT footer, then the cancellation's own SAT footer
            // with the general footer and feed. The whole document is rebuilt on every retry.
            var repetirImpressao = false;
            do
            {
                var retorno = new RetornoDual();
                var lista = new List<string>();

                repetirImpressao = false;
                // condensado holds the line width, not a flag. A 48-column small font falls back
                // to FonteNormal, and any other small font is used directly; FontePequena 64 gives
                // 64.
                int condensado = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena == 48 ? bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal : bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena;
                // negrito uses the same 57-column and brand test as ImprimeRodapeSAT, but applies
                // it to the width chosen above instead of FontePequena.
                bool negrito = (condensado >= 57) || (bsPdv.Pdv.MarcaDual == "EPSONV") || (bsPdv.Pdv.MarcaDual == "EPSON") || (bsPdv.Pdv.MarcaDual.ToUpper() == "SWEDA");
                if (bsPdv.Pdv.ItSAT.ToLower() == "emulador")
                {
                    lista.Add("");
                    lista.Add(" CFE EMITIDO COM EMULADOR ".FillRL('*', condensado));
                    lista.Add(" SEM VALIDADE FISCAL ".FillRL('*', condensado));
                    lista.Add("");
                    lista.AddRange(CabecalhoNF(negrito));
                }
                else
                {
                    lista.AddRange(CabecalhoNF(negrito));
                }
                lista.Add(("Extrato No. " + infoAdicional.NumeroCFe).FillRL(' ', condensado));
                lista.Add(("CUPOM FISCAL ELETRONICO - SAT").FillRL(' ', condensado));
                lista.Add(("CANCELAMENTO").FillRL(' ', condensado));
                lista.Add(("").FillRL('-', condensado));
                lista.Add("DADOS DO CUPOM FISCAL ELETRONICO CANCELADO");
                lista.Add("");
                // FormataCpfCnpj formats the consumer's document, and the total is printed as
                // received.
                lista.Add("CPF/CNPJ do Consumidor: " + FormataCpfCnpj(infoAdicional.CpfCnpjConsumidor));
                lista.Add("TOTAL R$: " + infoAdicional.ValorTotalCFe);
                lista.Add("\n");
                bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, negrito, false);

                #region Chave CFe Cancelado
                // docAdicional joins the cancelled coupon's key, QR signature and emission time
                // with the consumer and total from the cancellation result, so this first footer
                // describes the cancelled coupon.
                var docAdicional = new InfoRetornoCuponsSAT
                {
                    DataHoraEmissao = dhEmisCancelado,
                    ChaveConsulta = chaveCupomCancelado,
                    assinaturaQRCode = qrCodeCancelado,
                    CpfCnpjConsumidor = infoAdicional.CpfCnpjConsumidor,
                    ValorTotalCFe = infoAdicional.ValorTotalCFe
                };
                // With pulaLinhas false this footer has no general footer or feed. It must run
                // after the cancelled-coupon lines are queued, because ImprimeRodapeSAT prints,
                // renders or extends whatever bsPdv.ListImpDual already holds.
                retorno = ImprimeRodapeSAT(docAdicional, false);
                #endregion

                // These lines are queued after the first footer, so the cancellation's own block
                // follows the cancelled coupon's barcodes and QR code.
                lista = new List<string>();
                lista.Add("\n");
                lista.Add(("").FillRL('-', condensado));
                lista.Add("DADOS DO CUPOM FISCAL ELETRONICO CANCELAMENTO");
                lista.Add("");
                bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lista, false, false, negrito, false);
                // This is the cancellation's own footer, with the general footer and feed. The
                // check below reads retorno from the first failing footer unless the Imprimir
                // beneath runs.
                var retornoRodape = ImprimeRodapeSAT(infoAdicional);
                if (retorno.Retorno.Codigo == 1)
                    retorno = retornoRodape;
                // For printers outside this set, the queued document is printed here and this
                // result replaces the footer results.
                if (bsPdv.Pdv.ItDual != "DRGEN" && bsPdv.Pdv.MarcaDual != "BEMATECH" && bsPdv.Pdv.ItDual != "EMULADOR" &&
                    bsPdv.Pdv.MarcaDual != "TANCA650" && bsPdv.Pdv.MarcaDual != "ESCPOS" && bsPdv.Pdv.MarcaDual != "BEMATECHESCPOS")
                    retorno = Imprimir(bsPdv.ListImpDual, true);
                // A failure prompts for a retry, which restarts the loop and rebuilds the whole
                // extract.
                if (retorno.Retorno.Codigo != 1)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgConfirmacao();
                    if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro de impressão." + Environment.NewLine + "Tentar novamente?", true) == true)
                        repetirImpressao = true;
                }

            } while (repetirImpressao);
        }

        #endregion
    }
}

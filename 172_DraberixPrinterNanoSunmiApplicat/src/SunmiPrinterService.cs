/*
 * Builds the text of fiscal and non-fiscal receipts, cash-drawer reports and item tickets for a
 * 32-column printer, and sends it through an injected IPrinterDevice. Most print methods fill a
 * list of lines that opens with PrintHeader or PrintShortHeader and closes with PrintFooter. The
 * lines then either get joined with line breaks for _device.Print, or go to _device.FormatPrint,
 * which appends to a string passed by reference. Receipts that carry a QR code are assembled as
 * raw bytes (the UTF-8 text so far, then the bytes from GenerateQrcodeAscii, then later text) and
 * go out through SendPrintByteArray. Every method runs synchronously and returns an already
 * completed task or nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Text;
using Draberix.Printer.Core.Helpers;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;


namespace Draberix.Printer.NanoSunmi.Application
{
    /// <summary>
    /// Keeps no per-print state: every method builds its lines in locals, so the device handle and
    /// the configuration fixed at construction are the only values shared between calls.
    /// </summary>
    public class SunmiPrinterService : IPrinterService
    {
        /// <summary>
        /// Receives every formatted string, barcode request, QR request and byte array this class
        /// produces.
        /// </summary>
        private readonly IPrinterDevice _device;

        public SunmiPrinterService(IPrinterDevice device)
        {
            _device = device;
            // ConfigurePrinter runs here, and PrinterConfiguration has only a getter, so this
            // constructor is the one place its value is set.
            PrinterConfiguration = ConfigurePrinter();
        }

        /// <summary>
        /// Builds a new configuration object on each call. Within this class only
        /// CharactersNumberCondensed is read afterwards, as the width of every dash or asterisk
        /// separator and every FillRl call.
        /// </summary>
        public PrinterConfiguration ConfigurePrinter()
        {
            PrinterConfiguration printerConfiguration = new PrinterConfiguration();
            printerConfiguration.PrinterName = "SUNMI";
            // 32 columns: a separator made with PadRight(32, '-') is 32 dashes, and the
            // 54-character spaced access key is cut into two 27-character lines so each fits.
            printerConfiguration.CharactersNumberCondensed = 32;
            printerConfiguration.RightSpacingCondensed = 14;
            printerConfiguration.LeftSpacingCondensed = 18;
            printerConfiguration.RightSpacing = 8;
            printerConfiguration.GuilhotineLines = 1;

            return printerConfiguration;
        }

        public PrinterConfiguration PrinterConfiguration { get; }

        /// <summary>
        /// Reduces a payment name to one of four labels by upper-casing it and testing substrings
        /// in this order: DINHEIRO, CARTAO DE CREDITO, CARTAO DE DEBITO, then the fallback Outros.
        /// A name holding two of them takes the first match, so "dinheiro/cartao de debito" yields
        /// Dinheiro. The tests use unaccented text, so "Cartão de Crédito" upper-cases to CARTÃO DE
        /// CRÉDITO and falls to Outros. A null name throws from ToUpper.
        /// </summary>
        public string ConvertFiscalPaymentName(string paymentFormName)
        {
            string name;
            if (paymentFormName.ToUpper().Contains("DINHEIRO"))
            {
                name = "Dinheiro";
            }
            else if (paymentFormName.ToUpper().Contains("CARTAO DE CREDITO"))
            {
                name = "Cartao de Credito";
            }
            else if (paymentFormName.ToUpper().Contains("CARTAO DE DEBITO"))
            {
                name = "Cartao de Debito";
            }
            else
            {
                name = "Outros";
            }
            return name;
        }

        /// <summary>
        /// NFC-e sales (non-empty NfceReceiptSeries and not an order) go to PrintSaleNfceCanceled,
        /// whose try/catch turns failures into false. Otherwise a SAT cancellation, when
        /// CouponQueryKey is set, or an order cancellation is built here. That path has no
        /// try/catch, so a key shorter than 44 characters throws ArgumentOutOfRangeException to the
        /// caller.
        /// </summary>
        public Task<bool> PrintCancelSale(HeaderInformation headerInformation, Sale sale)
        {
            if (!string.IsNullOrEmpty(sale.NfceReceiptSeries) && !sale.IsOrder)
            {
                return PrintSaleNfceCanceled(headerInformation, sale);
            }
            else
            {
                int lineLength = this.PrinterConfiguration.CharactersNumberCondensed;
                // A row of 32 dashes, reused below as the section separator.
                string strLine = "".PadRight(lineLength, '-');

                List<string> strLines = new List<string>();
                string impressaoS = "";

                // The true argument adds the address line between the trading name and the CNPJ
                // line.
                this.PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref strLines);
                // A non-empty CouponQueryKey marks a SAT coupon. The same test runs again further
                // down to choose between the QR-code path and the plain-text path, so both must
                // see the same key.
                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    strLines.Add(StringHelper.FillRl("Extrato No. " + sale.CfeNumber, this.PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl(@"CUPOM FISCAL ELETRONICO - SAT", this.PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl("CANCELAMENTO", this.PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(strLine);
                    strLines.Add(StringHelper.FillRl("DADOS DO CFE CANCELADO", this.PrinterConfiguration.CharactersNumberCondensed));
                    if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                    {
                        strLines.Add("CPF/CNPJ do Consumidor: ");
                        strLines.Add(sale.Consumer?.CouponConsumerCpfCnpj);
                        strLines.Add(strLine);
                    }
                }
                else
                {
                    // Order cancellation shows CfeNumber as the order number and, below it, the
                    // sale's emission date in dd/MM/yyyy HH:mm:ss between parentheses.
                    strLines.Add(StringHelper.FillRl(@"CANCELAMENTO PEDIDO: " + sale.CfeNumber, this.PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl("( " + sale.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss") + " )", this.PrinterConfiguration.CharactersNumberCondensed));
                }
                // FormatPrint appends the formatted lines to impressaoS through the ref parameter,
                // so each later call adds to the same string until it is reset to "".
                this._device.FormatPrint(ref impressaoS, strLines, false, false);
                strLines = new List<string>()
                {
                    "TOTAL R$: " + sale.TotalValue.ToString("#0.00")
                };
                // The total goes through its own FormatPrint call with the fourth argument true,
                // so whatever that flag changes applies to this single line and not to its
                // neighbors.
                this._device.FormatPrint(ref impressaoS, strLines, false, true);

                // A fresh list is needed here: the previous lists are already in impressaoS, and
                // adding to them again would print them twice.
                strLines = new List<string>();
                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    strLines.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, this.PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(Convert.ToDateTime(sale.CouponEmissionDate).ToString("dd/MM/yyyy HH:mm:ss"));

                    // Puts a space after every four characters of the key, giving 11 groups and 54
                    // characters. Substring needs at least 44 characters in the key, or it throws
                    // ArgumentOutOfRangeException. Characters past the 44th are dropped.
                    string chaveSat = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " + sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);

                    // Splits the spaced key into two 27-character halves. The first holds five
                    // full groups with their spaces plus two characters of the sixth group, the
                    // second holds the rest, so a group can be divided across the two lines.
                    strLines.Add(StringHelper.FillRl(chaveSat.Substring(0, 27), this.PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl(chaveSat.Substring(27, 27), this.PrinterConfiguration.CharactersNumberCondensed));
                    // These two barcodes are built from the raw 44-character key, in halves of 22
                    // characters each.
                    var barCode = _device.GenerateBarcode128(sale.CouponQueryKey.Substring(0, 22));
                    strLines.Add(StringHelper.FillRl(barCode, this.PrinterConfiguration.CharactersNumberCondensed));
                    barCode = _device.GenerateBarcode128(sale.CouponQueryKey.Substring(22, 22));
                    strLines.Add(StringHelper.FillRl(barCode, this.PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add("");

                    // The text up to the barcodes is closed here. It is encoded below before the
                    // QR bytes, so the QR code follows this text in the byte buffer.
                    this._device.FormatPrint(ref impressaoS, strLines, false, false);

                    // The QR payload is key|yyyyMMddHHmmss|total|consumer document|signature. With
                    // no consumer, the document segment is empty, giving
                    // key|yyyyMMddHHmmss|12.50||signature.
                    string dataHoraCancelamento = Convert.ToDateTime(sale.CouponEmissionDate).ToString("yyyyMMddHHmmss");
                    string strQrCode = sale.CouponQueryKey + "|" + dataHoraCancelamento + "|" + sale.CouponCfeTotalValue.ToString() + "|" + sale.Consumer?.CouponConsumerCpfCnpj + "|" + sale.CouponQrcodeSignature;
                    // Every comma becomes a dot, so a total written 12,50 by a culture with a
                    // decimal comma ends up as 12.50. Any comma in the other segments is changed
                    // as well.
                    strQrCode = strQrCode.Replace(",", ".");

                    var textByteArray = Encoding.UTF8.GetBytes(impressaoS);
                    var qrCodeByteArray = _device.GenerateQrcodeAscii(strQrCode);

                    // First segment of the output: the text bytes at offset 0 and the QR bytes
                    // right after them, so imgBytes.Length is the sum of both lengths.
                    int totalLength = textByteArray.Length + qrCodeByteArray.Length;
                    byte[] imgBytes = new byte[totalLength];
                    textByteArray.CopyTo(imgBytes, 0);

                    // Thread.Sleep blocks the calling thread for 200 ms. Because the method
                    // returns Task.FromResult, a caller awaiting it waits through every pause.
                    Thread.Sleep(200);

                    qrCodeByteArray.CopyTo(imgBytes, textByteArray.Length);

                    //Adiciona texto do finaliza QRCODE
                    strLines = new List<string>();
                    // Starts a new text buffer; the earlier text now exists only inside imgBytes.
                    impressaoS = "";
                    strLines.Add("");
                    strLines.Add(StringHelper.FillRl("Consulte o QR Code pelo", PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl(" aplicativo 'De Olho na Nota'", PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl("disponível na AppStore(Apple)", PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl(" e PlayStore (Android)", PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(strLine);

                    //Dados de cancelamento
                    strLines.Add(StringHelper.FillRl("DADOS DO CFE CANCELADO", PrinterConfiguration.CharactersNumberCondensed));
                    // The cancelled coupon's SAT number, date, spaced key and barcodes are printed
                    // a second time below the QR caption, followed by another QR code.
                    strLines.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, this.PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl(Convert.ToDateTime(sale.CouponEmissionDate).ToString("dd/MM/yyyy HH:mm:ss"), PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl(chaveSat.Substring(0, 27), this.PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl(chaveSat.Substring(27, 27), this.PrinterConfiguration.CharactersNumberCondensed));
                    barCode = _device.GenerateBarcode128(sale.CouponQueryKey.Substring(0, 22));
                    strLines.Add(StringHelper.FillRl(barCode, this.PrinterConfiguration.CharactersNumberCondensed));
                    barCode = _device.GenerateBarcode128(sale.CouponQueryKey.Substring(22, 22));
                    strLines.Add(StringHelper.FillRl(barCode, this.PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add("");

                    this._device.FormatPrint(ref impressaoS, strLines, false, false);

                    textByteArray = Encoding.UTF8.GetBytes(impressaoS);

                    // Built from the same fields as strQrCode, so the second QR code carries the
                    // same content as the first.
                    string strQrCode2 = sale.CouponQueryKey + "|" + dataHoraCancelamento + "|" + sale.CouponCfeTotalValue.ToString() + "|" + sale.Consumer?.CouponConsumerCpfCnpj + "|" + sale.CouponQrcodeSignature;
                    strQrCode2 = strQrCode2.Replace(",", ".");

                    qrCodeByteArray = _device.GenerateQrcodeAscii(strQrCode2);

                    // img2Bytes is imgBytes, then the new text, then the second QR code. With a
                    // 900-byte first segment, 400 bytes of text and a 300-byte QR code, the array
                    // is 1600 bytes, the text starts at 900 and the QR code at 1300.
                    totalLength = textByteArray.Length + qrCodeByteArray.Length + imgBytes.Length;
                    byte[] img2Bytes = new byte[totalLength];
                    imgBytes.CopyTo(img2Bytes, 0);

                    Thread.Sleep(200);

                    textByteArray.CopyTo(img2Bytes, imgBytes.Length);

                    Thread.Sleep(200);

                    qrCodeByteArray.CopyTo(img2Bytes, imgBytes.Length + textByteArray.Length);

                    //Adiciona texto do finaliza QRCODE
                    strLines = new List<string>();
                    impressaoS = "";
                    strLines.Add("");
                    strLines.Add(StringHelper.FillRl("Consulte o QR Code pelo", PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl("aplicativo 'De Olho na Nota'", PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl("disponível na AppStore(Apple)", PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add(StringHelper.FillRl("e PlayStore (Android)", PrinterConfiguration.CharactersNumberCondensed));

                    // The footer follows the second QR caption in the same list, so the last text
                    // segment ends with the footer's four blank lines.
                    this.PrintFooter(headerInformation.Footer, false, ref strLines);
                    this._device.FormatPrint(ref impressaoS, strLines, false, false);

                    textByteArray = Encoding.UTF8.GetBytes(impressaoS);

                    // img3Bytes appends this last text after img2Bytes. The whole cancellation
                    // receipt then reaches the device in a single SendPrintByteArray call.
                    totalLength = textByteArray.Length + img2Bytes.Length;
                    var img3Bytes = new byte[totalLength];
                    img2Bytes.CopyTo(img3Bytes, 0);

                    Thread.Sleep(200);

                    textByteArray.CopyTo(img3Bytes, img2Bytes.Length);

                    this._device.SendPrintByteArray(img3Bytes);
                }
                else
                {
                    // Without a SAT key, the footer is formatted into the same string as the
                    // header and TOTAL lines, and everything is sent as one UTF-8 byte array.
                    this.PrintFooter(headerInformation.Footer, false, ref strLines);
                    this._device.FormatPrint(ref impressaoS, strLines, false, false);
                    this._device.SendPrintByteArray(System.Text.Encoding.UTF8.GetBytes(impressaoS));
                }

                // True only reports that the bytes were handed to the device. No result from the
                // device is examined.
                return Task.FromResult(true);
            }
        }

        /// <summary>
        /// Prints a blind cash-closure report in two or three Print calls: the identification
        /// block, then the totals, and, when an item summary is requested and items exist, the
        /// summary as a further slip. IsPosDetailedClosing adds payment detail, the drawer total,
        /// extra totals and the differences section. There is no try/catch, so a null Footer,
        /// Payments list or payment Name throws to the caller.
        /// </summary>
        public Task<bool> PrintCashierClosure(CashierClosureRequestModel cashierClosureRequest)
        {
            string impressaoS = "";
            var strLines = new List<string>();

            this.PrintHeader(cashierClosureRequest.Header, cashierClosureRequest.EmissionDate, false, ref strLines);
            strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '*'));
            strLines.Add(StringHelper.FillRl("Fechamento Cego de Caixa", this.PrinterConfiguration.CharactersNumberCondensed));
            strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '*'));
            // Footer must be non-null here, well before PrintFooter reads it, because PosCode is
            // read directly.
            strLines.Add("POS: " + cashierClosureRequest.Footer.PosCode);
            strLines.Add("Dt. Emissao: " + cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
            strLines.Add("Dt. Abertura: " + cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy"));
            strLines.Add("Dt. Movimento Ref.: " + cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy"));

            // Operator text is the first word of OperatorName, then the login in parentheses. A
            // login longer than 10 characters is cut to its first 9, while one of exactly 10
            // prints whole. A null name or login leaves that part empty, so both null give " ()".
            string v1 = cashierClosureRequest.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + (cashierClosureRequest.Footer.OperatorLogin?.Length > 10 ? cashierClosureRequest.Footer.OperatorLogin?.Substring(0, 9) : cashierClosureRequest.Footer.OperatorLogin) + ")";

            strLines.Add("Operador: " + v1);

            foreach (var str in strLines)
            {
                impressaoS += str + "\n";
            }

            // The first slip carries only the header and identification lines, with accented
            // characters normalized before printing.
            this._device.Print(StringHelper.NormalizeAccentedChars(impressaoS));

            impressaoS = "";

            // The list is replaced and not cleared, so the identification lines just printed are
            // not sent again.
            strLines = new List<string>()
            {
                "".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'),
                StringHelper.FillRl("Totalizadores", this.PrinterConfiguration.CharactersNumberCondensed)
            };

            // Cancelled value and discount print "0" instead of a formatted amount when they are
            // not above zero. A zero discount becomes seven spaces and "0 R$" after PadLeft(11).
            var v2 = cashierClosureRequest.CashierClosure.TotalValueSalesCanceled > 0.00 ? cashierClosureRequest.CashierClosure.TotalValueSalesCanceled.ToString("#,##0.00") : "0";

            string v3 = cashierClosureRequest.CashierClosure.TotalDiscountValue > 0.00 ? cashierClosureRequest.CashierClosure.TotalDiscountValue.ToString("#,##0.00") : "0";

            // Amounts use group separators from the current culture, then " R$", left-padded to
            // 11. With the 20-character label that makes 31 columns, so 1234.5 shown as 1,234.50
            // R$ fills the field exactly. PadLeft never cuts, so a longer amount widens the line.
            strLines.Add("Descontos.........: " + (v3 + " R$").PadLeft(11, ' '));
            strLines.Add("Cancel. de Cupons.: " + (v2 + " R$").PadLeft(11, ' '));
            // The count is printed as is, with no padding.
            strLines.Add("Qtd Cupons Cancelados.: " + cashierClosureRequest.CashierClosure.TotalSalesCanceled.ToString());

            if (cashierClosureRequest.IsPosDetailedClosing)
            {
                List<string> paymentForms = new List<string>();

                // Each payment becomes "+ ", its name dot-padded to 15, ": " and the amount field
                // of 11, which is 30 columns for short names. Names longer than 15 are not cut.
                foreach (var payment in cashierClosureRequest.CashierClosure.Payments)
                {
                    var name = payment.Name;
                    var value = payment.Value.ToString("#,##0.00");

                    name = "+ " + name.PadRight(15, '.');
                    paymentForms.Add(name + ": " + (value + " R$").PadLeft(11, ' '));
                }

                // The Detalhamento block appears only when there is at least one payment. The
                // drawer total and additional information below print in every detailed closing.
                if (paymentForms.Count > 0)
                {
                    strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                    strLines.Add(StringHelper.FillRl("Detalhamento", this.PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                    foreach (var form in paymentForms)
                    {
                        strLines.Add(form);
                    }
                }
                strLines.Add("");
                var v4 = cashierClosureRequest.CashierClosure.TotalValueDrawer.ToString("#,##0.00");
                strLines.Add("= Total caixa....: " + (v4 + " R$").PadLeft(11, ' '));
                strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                strLines.Add(StringHelper.FillRl("Informacoes adicionais", this.PrinterConfiguration.CharactersNumberCondensed));

                var v5 = cashierClosureRequest.CashierClosure.OpeningCashValue.ToString("#,##0.00");
                strLines.Add("Abertura de Caixa.: " + (v5 + " R$").PadLeft(11, ' '));

                var v6 = cashierClosureRequest.CashierClosure.SupplierValue.ToString("#,##0.00");
                strLines.Add("Suprimento........: " + (v6 + " R$").PadLeft(11, ' '));

                var v7 = cashierClosureRequest.CashierClosure.WithdrawalValue.ToString("#,##0.00");
                strLines.Add("Sangria...........: " + (v7 + " R$").PadLeft(11, ' '));

                // From here on the amount is padded to 11 before " R$" is added. Each line is 20 +
                // 11 + 3 = 34 characters, and the digits align one column apart from the lines
                // above.
                var v8 = cashierClosureRequest.CashierClosure.TotalGrossValue.ToString("#,##0.00").PadLeft(11, ' ');
                strLines.Add("(+)Total Bruto....: " + v8 + " R$");

                var v9 = cashierClosureRequest.CashierClosure.TotalServiceChargeValue.ToString("#,##0.00").PadLeft(11, ' ');
                strLines.Add("(-)Serviços.......: " + v9 + " R$");

                var v10 = cashierClosureRequest.CashierClosure.TotalTipToWaiterValue.ToString("#,##0.00").PadLeft(11, ' ');
                strLines.Add("(-)Repique........: " + v10 + " R$");

                var v11 = cashierClosureRequest.CashierClosure.TotalSalesValue.ToString("#,##0.00").PadLeft(11, ' ');
                strLines.Add("(=)Total de Vendas: " + v11 + " R$");

                var v12 = cashierClosureRequest.CashierClosure.TotalDiscountValue.ToString("#,##0.00").PadLeft(11, ' ');
                strLines.Add("(-)Descontos......: " + v12 + " R$");

                var v13 = cashierClosureRequest.CashierClosure.SubTotalValue.ToString("#,##0.00").PadLeft(11, ' ');
                strLines.Add("(=)Total liquido..: " + v13 + " R$");

                // Head count and average ticket print only when the closure data asks for them.
                if (cashierClosureRequest.CashierClosure.PrintAverageTicketValues)
                {
                    // The label is 23 characters and the count is padded to 11, so this line is 34
                    // characters.
                    var v16 = cashierClosureRequest.CashierClosure.HeadCount.ToString().PadLeft(11, ' ');                    
                    strLines.Add("Numero de pessoas.:    " + v16);

                    var v17 = cashierClosureRequest.CashierClosure.AverageTicketPerHead.ToString("#,##0.00").PadLeft(11, ' ');
                    strLines.Add("Ticket Medio......: " + v17 + " R$");
                }
            }

            // These sums cover every payment, detailed or not. valueInformed adds each
            // ReportedValue, and differencesValue adds ReportedValue minus Value. Reported 100
            // against a recorded 90 shows 10.00 R$, and reported 80 shows -10.00 R$. Both detail
            // lists are filled either way, but the differences print only in a detailed closing.
            double valueInformed = 0.00;
            double differencesValue = 0.00;

            var valueInformedDetail = new List<string>();
            var differencesValueDetail = new List<string>();

            foreach (var payment in cashierClosureRequest.CashierClosure.Payments)
            {
                var name = payment.Name.PadRight(15, '.');
                valueInformedDetail.Add("  " + name + ": " + (payment.ReportedValue.ToString("#,##0.00") + " R$").PadLeft(11, ' '));
                valueInformed += payment.ReportedValue;
                differencesValueDetail.Add(" " + name + ": " + ((payment.ReportedValue - payment.Value).ToString("#,##0.00") + " R$").PadLeft(11, ' '));
                differencesValue += payment.ReportedValue - payment.Value;
            }
            strLines.Add("");
            strLines.Add(StringHelper.FillRl("Valores Informados no Fechamento", this.PrinterConfiguration.CharactersNumberCondensed));
            strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
            strLines.AddRange(valueInformedDetail);
            strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));

            // The informed total prints in both modes. Its label is 19 characters, one fewer than
            // the other total labels.
            strLines.Add("Total Informado..: " + (valueInformed.ToString("#,##0.00") + " R$").PadLeft(11, ' '));
            if (cashierClosureRequest.IsPosDetailedClosing)
            {
                strLines.Add("");
                strLines.Add(StringHelper.FillRl("Diferencas Encontradas Valores", this.PrinterConfiguration.CharactersNumberCondensed));
                strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                strLines.AddRange(differencesValueDetail);
                strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                strLines.Add("Total Diferencas..: " + (differencesValue.ToString("#,##0.00") + " R$").PadLeft(11, ' '));
            }

            // Width of the quantity column in the item summary. Quantities are padded to 6 but not
            // cut, so 1,234.00 (8 characters) pushes the description two columns to the right.
            int quantityLength = 6;

            // Items?.Count > 0 is false for a null list as well as an empty one, so in either case
            // the summary is skipped and the footer is added below.
            if (cashierClosureRequest.PrintPosItemsSummary)
            {
                if (cashierClosureRequest.CashierClosure.Items?.Count > 0)
                {

                    // The totals receive their own footer and go out as a separate Print call
                    // before the summary starts a new list, so the summary slip ends with a second
                    // footer.
                    this.PrintFooter(cashierClosureRequest.Footer, false, ref strLines);

                    foreach (var str in strLines)
                    {
                        impressaoS += str + "\n";
                    }

                    this._device.Print(impressaoS);

                    impressaoS = "";

                    strLines = new List<string>();

                    // With this format, 1234 prints as 1,234.00 and 3 as 3.00.
                    string format = "#,###0.00";
                    double quantity = 0d;
                    double totalValue = 0d;
                    double totalGeralValue = 0d;

                    // The first label comes from the first non-combo item. With no non-combo items
                    // it is null, the loop below does nothing and no group subtotal prints.
                    string marketingClassification = cashierClosureRequest.CashierClosure.Items.FirstOrDefault(n => !n.IsCombo)?.RootMarketingClassificationName;

                    strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                    strLines.Add(StringHelper.FillRl("Resumo de vendas - Itens", this.PrinterConfiguration.CharactersNumberCondensed));
                    strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));

                    strLines.Add("POS: " + cashierClosureRequest.Footer.PosCode);
                    strLines.Add("Dt. Emissao: " + cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
                    strLines.Add("Dt. Abertura: " + cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy"));
                    strLines.Add("Dt. Movimento Ref.: " + cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy"));
                    strLines.Add("");

                    strLines.Add("Quant     Descricao     Sub.Tot ");
                    strLines.Add("");

                    if (!string.IsNullOrEmpty(marketingClassification))
                    {
                        strLines.Add(marketingClassification);
                        strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                    }

                    // Groups follow runs of consecutive items with the same
                    // RootMarketingClassificationName. When the name changes, the running quantity
                    // and total print as a subtotal, are added to totalGeralValue and reset. Items
                    // are not sorted here, so a classification that reappears later starts a new
                    // group. Items with an empty classification are skipped and count toward no
                    // total.
                    foreach (var item in cashierClosureRequest.CashierClosure.Items.Where(n => !n.IsCombo))
                    {
                        if (!string.IsNullOrEmpty(item.RootMarketingClassificationName))
                        {
                            // If the first item's classification was null, the first item that has
                            // one becomes the current group, without printing its label header.
                            if (marketingClassification == null)
                            {
                                marketingClassification = item.RootMarketingClassificationName;
                            }

                            if (marketingClassification != item.RootMarketingClassificationName)
                            {
                                strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                                // Subtotal row: quantity padded to 6, then the label cut and
                                // padded to 13, then the amount with R$ left-padded to 11.
                                // Quantity 3 and total 45.5 give "3.00  ", the label, then "
                                // 45.50 R$", 30 columns in all.
                                strLines.Add(quantity.ToString(format).PadRight(quantityLength, ' ') + (marketingClassification.Length > 13 ? marketingClassification.Substring(0, 13) : marketingClassification).PadRight(13, ' ') + (totalValue.ToString(format) + " R$").PadLeft(11, ' '));
                                totalGeralValue += totalValue;
                                quantity = 0d;
                                totalValue = 0d;
                                marketingClassification = item.RootMarketingClassificationName;
                                strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                                strLines.Add(marketingClassification);
                                strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                            }
                            // Item rows use the subtotal layout. A description longer than 13
                            // characters keeps only its first 13.
                            string descricao = item.Quantity.ToString(format).PadRight(quantityLength, ' ') + (item.Description.Length > 13 ? item.Description.Substring(0, 13) : item.Description).PadRight(13, ' ') + (item.TotalValue.ToString(format) + " R$").PadLeft(11, ' ');
                            strLines.Add(descricao);
                            totalValue += item.TotalValue;
                            quantity += item.Quantity;
                        }
                    }
                    // Closes the last open group after the loop. Its total joins totalGeralValue
                    // below, and the counters are reset so the combo section starts from zero.
                    if (!string.IsNullOrEmpty(marketingClassification))
                    {
                        strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                        strLines.Add(quantity.ToString(format).PadRight(quantityLength, ' ') + (marketingClassification.Length > 13 ? marketingClassification.Substring(0, 13) : marketingClassification).PadRight(13, ' ') + (totalValue.ToString(format) + " R$").PadLeft(11, ' '));
                        strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                    }

                    totalGeralValue += totalValue;
                    quantity = 0d;
                    totalValue = 0d;

                    // Combo items repeat the same grouping in their own section. It starts from
                    // the first combo item's classification, and its group totals also go into
                    // totalGeralValue.
                    if (cashierClosureRequest.CashierClosure.Items.Any(n => n.IsCombo))
                    {
                        strLines.Add(StringHelper.FillRl("Detalhes(Combos)", this.PrinterConfiguration.CharactersNumberCondensed));
                        strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));

                        strLines.Add("Quant     Descricao     Sub.Tot ");
                        strLines.Add("");

                        marketingClassification = cashierClosureRequest.CashierClosure.Items.First(n => n.IsCombo).RootMarketingClassificationName;

                        if (!string.IsNullOrEmpty(marketingClassification))
                        {
                            strLines.Add(marketingClassification);
                            strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                        }

                        foreach (var item in cashierClosureRequest.CashierClosure.Items.Where(n => n.IsCombo))
                        {
                            if (!string.IsNullOrEmpty(item.RootMarketingClassificationName))
                            {
                                if (marketingClassification == null)
                                {
                                    marketingClassification = item.RootMarketingClassificationName;
                                }

                                if (marketingClassification != item.RootMarketingClassificationName)
                                {
                                    strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                                    strLines.Add(quantity.ToString(format).PadRight(quantityLength, ' ') + (marketingClassification.Length > 13 ? marketingClassification.Substring(0, 13) : marketingClassification).PadRight(13, ' ') + (totalValue.ToString(format) + " R$").PadLeft(11, ' '));
                                    totalGeralValue += totalValue;
                                    quantity = 0d;
                                    totalValue = 0d;
                                    marketingClassification = item.RootMarketingClassificationName;
                                    strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                                    strLines.Add(marketingClassification);
                                    strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                                }
                                string descricao = item.Quantity.ToString(format).PadRight(quantityLength, ' ') + (item.Description.Length > 13 ? item.Description.Substring(0, 13) : item.Description).PadRight(13, ' ') + (item.TotalValue.ToString(format) + " R$").PadLeft(11, ' ');
                                strLines.Add(descricao);
                                totalValue += item.TotalValue;
                                quantity += item.Quantity;
                            }
                        }
                        if (!string.IsNullOrEmpty(marketingClassification))
                        {
                            strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                            strLines.Add(quantity.ToString(format).PadRight(quantityLength, ' ') + (marketingClassification.Length > 13 ? marketingClassification.Substring(0, 13) : marketingClassification).PadRight(13, ' ') + (totalValue.ToString(format) + " R$").PadLeft(11, ' '));
                            strLines.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
                        }

                        totalGeralValue += totalValue;
                    }
                    strLines.Add("");
                    // Grand total is the sum of every printed group subtotal, non-combo and combo.
                    // Items skipped for an empty classification are not part of it.
                    strLines.Add("Total Geral......: " + (totalGeralValue.ToString(format) + " R$").PadLeft(11, ' '));
                    strLines.Add("");
                }
            }

            // The closing footer ends whichever list is current: the summary when one was built,
            // otherwise the totals.
            this.PrintFooter(cashierClosureRequest.Footer, false, ref strLines);

            foreach (var str in strLines)
            {
                impressaoS += str + "\n";
            }

            this._device.Print(impressaoS);

            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints a cash-opening slip for the given amount. The supply number is fixed at 1, while
        /// PrintSupply takes it as an argument. There is no try/catch, so exceptions reach the
        /// caller.
        /// </summary>
        public Task<bool> PrintCashierOpening(HeaderInformation headerInformation, double value)
        {
            var strLines = new List<string>();
            string impressaoS = "";

            this.PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref strLines);
            strLines.Add("");
            strLines.Add("Suprimento: DINHEIRO  R$ " + value.ToString("#0.00"));
            strLines.Add("");
            strLines.Add("Suprimento : 1");
            this.PrintFooter(headerInformation.Footer, false, ref strLines);

            foreach (var str in strLines)
            {
                impressaoS += str + "\n";
            }

            this._device.Print(StringHelper.NormalizeAccentedChars(impressaoS));

            return Task.FromResult(true);
        }

        /// <summary>
        /// Sends caller text with accented characters normalized and four line breaks appended
        /// after it.
        /// </summary>
        public Task<bool> PrintRawText(string text)
        {
            this._device.Print(StringHelper.NormalizeAccentedChars(text) + "\n\n\n\n");

            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints a separate slip with the emission date and the amount saved. PrintSale and
        /// PrintSaleNfce call it after the receipt when DiscountPromotionalValue is above zero. It
        /// returns nothing, so an exception here escapes PrintSale but turns into false inside
        /// PrintSaleNfce's try block.
        /// </summary>
        public void PrintPromotion(HeaderInformation headerInformation, double value)
        {
            string textoImpressao = "";
            List<string> lstMensagens = new List<string>()
            {
                headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"),
                StringHelper.FillRl("PARABENS!!!", this.PrinterConfiguration.CharactersNumberCondensed),
                StringHelper.FillRl("VOCE ECONOMIZOU: R$ " + value.ToString("#0.00"), this.PrinterConfiguration.CharactersNumberCondensed)
            };

            // With false, the footer ends in four blank lines.
            this.PrintFooter(headerInformation.Footer, false, ref lstMensagens);

            this._device.FormatPrint(ref textoImpressao, lstMensagens, false);
            this._device.SendPrintByteArray(System.Text.Encoding.UTF8.GetBytes(textoImpressao));
        }

        /// <summary>
        /// Sends to PrintSaleNfce a sale that has a non-empty ProtocoloAut and is not an order.
        /// This tests a different field from the NfceReceiptSeries check in PrintCancelSale.
        /// Otherwise the receipt is a SAT coupon when CouponQueryKey is set, an order or credit
        /// sale when IsOrder is set, or a management coupon. Nothing is caught, so a short key or a
        /// null item field throws to the caller.
        /// </summary>
        public Task<bool> PrintSale(HeaderInformation headerInformation, Sale sale)
        {
            if (!string.IsNullOrEmpty(sale.ProtocoloAut) && !sale.IsOrder)
            {
                return PrintSaleNfce(headerInformation, sale);
            }
            else
            {
                string strLine = "".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-');

                List<string> lstMensagens = new List<string>();
                string strMsgPrintS = "";

                this.PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref lstMensagens);

                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    lstMensagens.Add(StringHelper.FillRl("Extrato No." + sale.CfeNumber, this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(StringHelper.FillRl(@"CUPOM FISCAL ELETRONICO - SAT", this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(strLine);

                    if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                    {
                        lstMensagens.Add("CPF/CNPJ do Consumidor: ");
                        lstMensagens.Add(sale.Consumer?.CouponConsumerCpfCnpj);
                        lstMensagens.Add(strLine);
                    }
                }
                else if (sale.IsOrder)
                {
                    // IsCredit picks the credit-sale label over the order label. Both print
                    // CfeNumber after it.
                    lstMensagens.Add(StringHelper.FillRl((sale.IsCredit ? "VENDA DE CREDITO : " : "PEDIDO ") + sale.CfeNumber, this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add("(Não é válido como cupom fiscal)");
                }
                else
                {
                    lstMensagens.Add(StringHelper.FillRl("Cupom Gerencial " + sale.CfeNumber, this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add("(Não é válido como cupom fiscal)");
                }

                lstMensagens.Add("|DESC|QTD|UN|VL.UN R$|VL.ITEM R$");

                int maxQuantityLength = 0, maxSellValueLength = 0, maxTotalValueLength = 0;

                foreach (var item in sale.Items)
                {
                    if (item.Quantity.ToString("#0.000").Length > maxQuantityLength)
                    {
                        maxQuantityLength = item.Quantity.ToString("#0.000").Length;
                    }
                    if (item.SellValue.ToString("#0.00").Length > maxSellValueLength)
                    {
                        maxSellValueLength = item.SellValue.ToString("#0.00").Length;
                    }
                    if (item.TotalValue.ToString("#0.00").Length > maxTotalValueLength)
                    {
                        maxTotalValueLength = item.TotalValue.ToString("#0.00").Length;
                    }
                }

                // Each item takes two lines. The first has the name cut to 18, lower-cased and
                // padded to 18, then quantity with three decimals, "x" and the unit upper-cased.
                // For 2 units at 4.5, the second line is "4.50" padded to 15, then "    9.00", 23
                // characters.
                foreach (var item in sale.Items)
                {
                    string itemName = item.ProductName.Length > 18 ? item.ProductName.Substring(0, 18) : item.ProductName;
                    lstMensagens.Add(itemName.ToLower().PadRight(18) + " " + item.Quantity.ToString("#0.000") + "x" + item.ProductUnitAcronym.ToUpper());
                    lstMensagens.Add(item.SellValue.ToString("#0.00").PadRight(15, ' ') + item.TotalValue.ToString("#0.00").PadLeft(8, ' '));
                }

                // Gross total is summed again from the items' TotalValue, not read from the sale.
                // The discount line adds the ordinary and promotional discounts together and
                // appears when either is above zero.
                lstMensagens.Add("Total bruto de itens R$ " + sale.Items.Sum(n => n.TotalValue).ToString("#0.00").PadLeft(8, ' '));

                if (sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0)
                {
                    lstMensagens.Add("DESCONTO             R$ " + (sale.DiscountValue + sale.DiscountPromotionalValue).ToString("#0.00").PadLeft(8, ' '));
                }

                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);

                lstMensagens = new List<string>()
                {
                    "TOTAL                R$ " + sale.TotalValue.ToString("#0.00").PadLeft(8, ' ')
                };
                // Like the cancellation total, this single line is formatted with the fourth
                // argument true.
                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false, true);

                lstMensagens = new List<string>();

                // A payment uses PaymentGroupName when set and Name otherwise, mapped by
                // ConvertFiscalPaymentName and padded to 20. "Outros" plus " R$ " therefore puts
                // the amount at column 25.
                foreach (var payment in sale.Payments)
                {
                    lstMensagens.Add(this.ConvertFiscalPaymentName(string.IsNullOrEmpty(payment.PaymentGroupName) ? payment.Name : payment.PaymentGroupName).PadRight(20, ' ') + " R$ " + payment.Value.ToString("#0.00").PadLeft(8, ' '));
                }

                // Change prints only when positive.
                if (sale.ChangeValue > 0.00)
                {
                    lstMensagens.Add("Troco                R$ " + sale.ChangeValue.ToString("#0.00").PadLeft(8, ' '));
                }

                // The SAT branch sends two byte arrays, imgBytes with the text so far and the QR
                // code, then the remaining text. Both are sent only after the remaining text is
                // complete.
                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    lstMensagens.Add(strLine);
                    lstMensagens.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(StringHelper.FillRl(sale.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"), this.PrinterConfiguration.CharactersNumberCondensed));

                    // Same spacing and 27-character split as in the cancellation receipt, and the
                    // key again needs at least 44 characters.
                    string chaveSat = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " + sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);
                    lstMensagens.Add(StringHelper.FillRl(chaveSat.Substring(0, 27), this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(StringHelper.FillRl(chaveSat.Substring(27, 27), this.PrinterConfiguration.CharactersNumberCondensed));
                    // The sale barcodes come from the raw 44-character key, in halves 0–22 and
                    // 22–44. The cancellation receipt does the same.
                    lstMensagens.Add(StringHelper.FillRl(_device.GenerateBarcode128(sale.CouponQueryKey.Substring(0, 22)), this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(StringHelper.FillRl(_device.GenerateBarcode128(sale.CouponQueryKey.Substring(22, 22)), this.PrinterConfiguration.CharactersNumberCondensed));

                    // The QR payload uses the layout of the cancellation receipt and is taken from
                    // the coupon's emission date. The commas are replaced with dots on the next
                    // line but one.
                    string dataHoraVenda = Convert.ToDateTime(sale.CouponEmissionDate).ToString("yyyyMMddHHmmss");
                    string strQRCode = sale.CouponQueryKey + "|" + dataHoraVenda + "|" + sale.CouponCfeTotalValue.ToString() + "|" + sale.Consumer?.CouponConsumerCpfCnpj + "|" + sale.CouponQrcodeSignature;
                    strQRCode = strQRCode.Replace(",", ".");

                    lstMensagens.Add("");

                    this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);
                    // At this point the string holds the header, items, totals, payments, SAT data
                    // and barcodes, and all of it goes ahead of the QR bytes.
                    byte[] textByteArray = Encoding.UTF8.GetBytes(strMsgPrintS);

                    byte[] qrCodeByteArray = _device.GenerateQrcodeAscii(strQRCode);

                    int totalLength = textByteArray.Length + qrCodeByteArray.Length;
                    byte[] imgBytes = new byte[totalLength];
                    textByteArray.CopyTo(imgBytes, 0);

                    Thread.Sleep(200);

                    qrCodeByteArray.CopyTo(imgBytes, textByteArray.Length);

                    //Adiciona texto do finaliza QRCODE
                    lstMensagens = new List<string>();
                    // Later text starts a new string, which is sent as a separate array after
                    // imgBytes.
                    strMsgPrintS = "";

                    lstMensagens.Add("");
                    lstMensagens.Add(StringHelper.FillRl("Consulte o QR Code pelo", this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(StringHelper.FillRl("aplicativo 'De Olho na Nota'", this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(StringHelper.FillRl("disponível na AppStore(Apple)", this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(StringHelper.FillRl("e PlayStore (Android)", this.PrinterConfiguration.CharactersNumberCondensed));

                    // Fiscal and customer information lines are added unwrapped, as stored on the
                    // sale.
                    if (!string.IsNullOrEmpty(sale.FiscalCouponFiscalInformation))
                    {
                        lstMensagens.Add(sale.FiscalCouponFiscalInformation);
                    }

                    if (!string.IsNullOrEmpty(sale.FiscalCouponCustomerInformation))
                    {
                        lstMensagens.Add(sale.FiscalCouponCustomerInformation);
                    }

                    if (!string.IsNullOrEmpty(sale.Observation))
                    {
                        lstMensagens.Add(strLine);
                        lstMensagens.Add(StringHelper.FillRl("OBSERVACOES CONTRIBUINTE", this.PrinterConfiguration.CharactersNumberCondensed));
                        lstMensagens.Add(sale.Observation);
                    }

                    // A pickup password prints with the consumer name under it, when there is one.
                    // The lines gathered so far are flushed with false, and the password block is
                    // flushed with the fourth argument true. Without a password but with a name,
                    // only the name block is printed this way.
                    if (!string.IsNullOrEmpty(sale.PasswordOrder))
                    {
                        this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);
                        lstMensagens = new List<string>()
                        {
                            strLine,
                            StringHelper.FillRl("SENHA: " + sale.PasswordOrder, this.PrinterConfiguration.CharactersNumberCondensed)
                        };
                        if(!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                            lstMensagens.Add(StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, this.PrinterConfiguration.CharactersNumberCondensed));
                        this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false, true);
                        lstMensagens = new List<string>();
                    }
                    else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                    {
                        this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false, true);
                        lstMensagens = new List<string>()
                        {
                            strLine,
                            StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, this.PrinterConfiguration.CharactersNumberCondensed)
                        };
                        this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false, true);
                        lstMensagens = new List<string>();
                    }

                    // isSalePromotion is true when either discount is above zero, which shortens
                    // the footer to a single blank line. The promotion slip itself prints only for
                    // DiscountPromotionalValue.
                    this.PrintFooter(headerInformation.Footer, sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0, ref lstMensagens);

                    this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);

                    Thread.Sleep(200);

                    // The text-plus-QR array goes first and the trailing text second, with a 200
                    // ms pause before and between the two sends.
                    this._device.SendPrintByteArray(imgBytes);
                    Thread.Sleep(200);
                    this._device.SendPrintByteArray(System.Text.Encoding.UTF8.GetBytes(strMsgPrintS));
                }
                else
                {
                    // The plain branch has no QR code. The observation, password and name blocks
                    // are appended to the same string, which is sent once at the end.
                    if (!string.IsNullOrEmpty(sale.Observation))
                    {
                        lstMensagens.Add(strLine);
                        lstMensagens.Add(StringHelper.FillRl("OBSERVACOES CONTRIBUINTE", this.PrinterConfiguration.CharactersNumberCondensed));
                        lstMensagens.Add(sale.Observation);
                    }

                    if (!string.IsNullOrEmpty(sale.PasswordOrder))
                    {
                        this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);
                        lstMensagens = new List<string>()
                        {
                            strLine,
                            StringHelper.FillRl("SENHA: " + sale.PasswordOrder, this.PrinterConfiguration.CharactersNumberCondensed)
                        };
                        if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                            lstMensagens.Add(StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, this.PrinterConfiguration.CharactersNumberCondensed));
                        this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false, true);
                        lstMensagens = new List<string>();
                    }
                    else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                    {
                        this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);
                        lstMensagens = new List<string>()
                        {
                            strLine,
                            StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, this.PrinterConfiguration.CharactersNumberCondensed)
                        };
                        this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false, true);
                        lstMensagens = new List<string>();
                    }

                    // Orders get an extra line asking the customer to request a fiscal coupon,
                    // placed before the footer.
                    if (sale.IsOrder)
                    {
                        lstMensagens = new List<string>()
                        {
                            StringHelper.FillRl("(Solicite seu cupom fiscal)", this.PrinterConfiguration.CharactersNumberCondensed)
                        };
                        this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);
                        lstMensagens = new List<string>();
                    }

                    this.PrintFooter(headerInformation.Footer, sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0, ref lstMensagens);

                    this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);
                    this._device.SendPrintByteArray(System.Text.Encoding.UTF8.GetBytes(strMsgPrintS));
                }

                // Runs after either branch has sent the receipt, so the promotion slip prints as a
                // separate print job.
                if (sale.DiscountPromotionalValue > 0)
                {
                    this.PrintPromotion(headerInformation, sale.DiscountPromotionalValue);
                }

                return Task.FromResult(true);
            }
        }

        /// <summary>
        /// Prints an NFC-e document: items, totals and payments, then issue data with the query URL
        /// and, unless in contingency, the authorization protocol. The access key, consumer
        /// identification and a QR code built from sale.QrCode follow. An exception, for example
        /// from a key shorter than 44 characters or a null UrlConsultaNfce, is caught and reported
        /// as false.
        /// </summary>
        public Task<bool> PrintSaleNfce(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                string strLine = "".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-');
                List<string> lstMensagens = new List<string>();
                string strMsgPrintS = "";

                this.PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref lstMensagens);

                lstMensagens.Add(StringHelper.FillRl("DOCUMENTO AUXILIAR DA NOTA", this.PrinterConfiguration.CharactersNumberCondensed));
                lstMensagens.Add(StringHelper.FillRl("FISCAL DE CONSUMIDOR ELETRONICA", this.PrinterConfiguration.CharactersNumberCondensed));
                lstMensagens.Add(strLine);

                lstMensagens.Add("COD|DESC|QTD|UN|VL.UN|VL.ITEM");
                // Items are numbered from 001 in list order, so the seventh entry prints "007 "
                // and then its name padded to 16.
                var index = 0;
                foreach (var item in sale.Items)
                {
                    index++;
                    // Names are cut to 16 characters, two fewer than on the SAT receipt, to leave
                    // room for the three-digit number.
                    string itemName = item.ProductName.Length > 16 ? item.ProductName.Substring(0, 16) : item.ProductName;
                    lstMensagens.Add(index.ToString("000") + " " + itemName.PadRight(16, ' ') + " " + item.Quantity.ToString("#0.000") + "x" + item.ProductUnitAcronym);
                    lstMensagens.Add(item.SellValue.ToString("#0.00").PadRight(12, ' ') + " " + item.TotalValue.ToString("#0.00"));
                }

                // Counts item entries, not units: two entries of 3 units each print 2.
                lstMensagens.Add("QTD.TOTAL DE ITENS:" + sale.Items.Count.ToString());

                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);

                lstMensagens = new List<string>()
                {
                    "VALOR TOTAL: " + sale.TotalValue.ToString("#0.00"),
                    ""
                };
                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false, true);

                lstMensagens = new List<string>();

                foreach (var payment in sale.Payments)
                {
                    // Label and amount are joined with no separator or padding, so Dinheiro and 20
                    // print as Dinheiro20.00.
                    lstMensagens.Add(this.ConvertFiscalPaymentName(string.IsNullOrEmpty(payment.PaymentGroupName) ? payment.Name : payment.PaymentGroupName) + payment.Value.ToString("#0.00"));
                }

                if (sale.ChangeValue > 0.00)
                {
                    lstMensagens.Add("Troco: " + sale.ChangeValue.ToString("#0.00"));
                }

                lstMensagens.Add(strLine);

                // In contingency the document is marked as pending authorization, and the protocol
                // block further down is left out.
                if (sale.Contingencia)
                {
                    lstMensagens.Add(StringHelper.FillRl("EMITIDA  EM  CONTINGÊNCIA", this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(StringHelper.FillRl(@"Pendente de autorizacao", this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(strLine);
                }

                lstMensagens.Add(StringHelper.FillRl("NFC-e n: " + sale.NfceReceiptNumber.ToString() + " Serie: " + sale.NfceReceiptSeries, this.PrinterConfiguration.CharactersNumberCondensed));
                // Emission date uses DateTime.ToString() with no format, so its layout follows the
                // current culture.
                lstMensagens.Add(StringHelper.FillRl("Emissao: " + sale.EmissionDate.ToString(), this.PrinterConfiguration.CharactersNumberCondensed));
                lstMensagens.Add(StringHelper.FillRl("Consulte pela chave de acesso em", this.PrinterConfiguration.CharactersNumberCondensed));

                // A URL longer than 32 characters is split into the first 32 and the whole
                // remainder, which is not wrapped again. A 50-character URL gives lines of 32 and
                // 18, and an 80-character one gives 32 and 48.
                if (sale.UrlConsultaNfce.Length > this.PrinterConfiguration.CharactersNumberCondensed)
                {
                    lstMensagens.Add(StringHelper.FillRl(sale.UrlConsultaNfce.Substring(0, this.PrinterConfiguration.CharactersNumberCondensed), this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(StringHelper.FillRl(sale.UrlConsultaNfce.Substring(this.PrinterConfiguration.CharactersNumberCondensed, sale.UrlConsultaNfce.Length - this.PrinterConfiguration.CharactersNumberCondensed), this.PrinterConfiguration.CharactersNumberCondensed));
                }
                else
                {
                    lstMensagens.Add(sale.UrlConsultaNfce);
                }

                if (!sale.Contingencia)
                {
                    lstMensagens.Add(StringHelper.FillRl("Protocolo de autorizacao: ", this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(StringHelper.FillRl(sale.ProtocoloAut, this.PrinterConfiguration.CharactersNumberCondensed));
                    lstMensagens.Add(StringHelper.FillRl(sale.DataHoraAut, this.PrinterConfiguration.CharactersNumberCondensed));
                }

                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);

                lstMensagens = new List<string>()
                {
                    StringHelper.FillRl("CHAVE DE ACESSO", this.PrinterConfiguration.CharactersNumberCondensed),
                    ""
                };
                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false, true);

                lstMensagens = new List<string>();

                // Same four-character grouping and 27-character split as the SAT receipts, so the
                // key again needs at least 44 characters.
                string chaveSat = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " + sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);
                lstMensagens.Add(StringHelper.FillRl(chaveSat.Substring(0, 27), this.PrinterConfiguration.CharactersNumberCondensed));
                lstMensagens.Add(StringHelper.FillRl(chaveSat.Substring(27, 27), this.PrinterConfiguration.CharactersNumberCondensed));
                lstMensagens.Add(strLine);

                // Without a consumer document, the fixed "not identified" line prints instead.
                if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                {
                    lstMensagens.Add("CNPJ ou CPF ou Id. Estrangeiro: " + sale.Consumer?.CouponConsumerCpfCnpj);
                }
                else
                {
                    lstMensagens.Add(StringHelper.FillRl("CONSUMIDOR NAO IDENTIFICADO", this.PrinterConfiguration.CharactersNumberCondensed));
                }

                lstMensagens.Add(strLine);
                lstMensagens.Add(StringHelper.FillRl("Consulta via leitor de QR Code", this.PrinterConfiguration.CharactersNumberCondensed));

                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);

                // The QR content comes ready-made from the sale and is not assembled or altered
                // here.
                string strQRCode = sale.QrCode;
                byte[] textByteArray = Encoding.UTF8.GetBytes(strMsgPrintS);
                byte[] qrCodeByteArray = _device.GenerateQrcodeAscii(strQRCode);

                // Same layout as on the SAT receipt: text at offset 0 and the QR bytes right after
                // it in one array.
                int totalLength = textByteArray.Length + qrCodeByteArray.Length;
                byte[] imgBytes = new byte[totalLength];
                textByteArray.CopyTo(imgBytes, 0);

                Thread.Sleep(200);

                qrCodeByteArray.CopyTo(imgBytes, textByteArray.Length);

                lstMensagens = new List<string>();
                strMsgPrintS = "";
                lstMensagens.Add("");
                lstMensagens.Add(strLine);

                // Additional lines follow in this order: fiscal information, customer information,
                // then the IBPT message, each added only when non-empty.
                string ibptMessage = sale.IbptMessage;

                if (!string.IsNullOrEmpty(sale.FiscalCouponFiscalInformation))
                {
                    lstMensagens.Add(sale.FiscalCouponFiscalInformation);
                }

                if (!string.IsNullOrEmpty(sale.FiscalCouponCustomerInformation))
                {
                    lstMensagens.Add(sale.FiscalCouponCustomerInformation);
                }

                if (!string.IsNullOrEmpty(ibptMessage))
                {
                    lstMensagens.Add(ibptMessage);
                }

                // Password and name handling follows the SAT receipt, but without a separator line
                // before the block.
                if (!string.IsNullOrEmpty(sale.PasswordOrder))
                {
                    this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);
                    lstMensagens = new List<string>()
                    {
                        StringHelper.FillRl("SENHA: " + sale.PasswordOrder, PrinterConfiguration.CharactersNumberCondensed)
                    };
                    if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                        lstMensagens.Add(StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, PrinterConfiguration.CharactersNumberCondensed));
                    this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false, true);
                    lstMensagens = new List<string>();
                }
                else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                {
                    this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);
                    lstMensagens = new List<string>()
                    {
                        StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, PrinterConfiguration.CharactersNumberCondensed)
                    };
                    this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false, true);
                    lstMensagens = new List<string>();
                }

                // The footer shortens to one blank line when either discount is above zero.
                this.PrintFooter(headerInformation.Footer, sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0, ref lstMensagens);

                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);

                Thread.Sleep(200);

                // Text plus QR is sent first and the closing text second, with 200 ms pauses
                // before each send.
                this._device.SendPrintByteArray(imgBytes);

                Thread.Sleep(200);

                this._device.SendPrintByteArray(System.Text.Encoding.UTF8.GetBytes(strMsgPrintS));

                // Runs inside the try, so an exception from the promotion slip also results in
                // false.
                if (sale.DiscountPromotionalValue > 0)
                {
                    this.PrintPromotion(headerInformation, sale.DiscountPromotionalValue);
                }

                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints an NFC-e cancellation slip: header, a title, number and series with the date in
        /// dd/MM/yy HH:mm, and the access key on two lines. No QR code or barcode is produced, and
        /// exceptions are caught and reported as false.
        /// </summary>
        private Task<bool> PrintSaleNfceCanceled(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                int lineLength = this.PrinterConfiguration.CharactersNumberCondensed;

                List<string> lstMensagens = new List<string>();
                string strMsgPrintS = "";

                this.PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref lstMensagens);

                lstMensagens.Add("");
                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);

                // Title and key heading are each formatted alone with the fourth argument true,
                // and the lines between them with false.
                lstMensagens = new List<string>()
                {
                    StringHelper.FillRl("CANCELAMENTO DE VENDA", lineLength)
                };
                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false, true);

                lstMensagens = new List<string>()
                {
                    StringHelper.FillRl("Numero: " + sale.NfceReceiptNumber.ToString() + " Serie: " + sale.NfceReceiptSeries, this.PrinterConfiguration.CharactersNumberCondensed),
                    StringHelper.FillRl("Data/Hora: " + sale.EmissionDate.ToString("dd/MM/yy HH:mm"), this.PrinterConfiguration.CharactersNumberCondensed)
                };
                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);

                lstMensagens = new List<string>()
                {
                    StringHelper.FillRl("CHAVE DE ACESSO", lineLength)
                };
                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false, true);

                lstMensagens = new List<string>();

                // Same grouping and split as the other receipts. A key shorter than 44 characters
                // throws and ends in false.
                string chaveSat = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " + sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);
                lstMensagens.Add(StringHelper.FillRl(chaveSat.Substring(0, 27), lineLength));
                lstMensagens.Add(StringHelper.FillRl(chaveSat.Substring(27, 27), lineLength));

                this.PrintFooter(headerInformation.Footer, false, ref lstMensagens);

                this._device.FormatPrint(ref strMsgPrintS, lstMensagens, false);

                // The whole slip, footer included, is sent as one UTF-8 byte array.
                this._device.SendPrintByteArray(System.Text.Encoding.UTF8.GetBytes(strMsgPrintS));

                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a supply slip for a cash amount. index is printed as the supply sequence number,
        /// and the emission date appears again below the header. An exception during formatting or
        /// printing returns false.
        /// </summary>
        public Task<bool> PrintSupply(HeaderInformation headerInformation, double value, int index)
        {
            try
            {
                List<string> lstMensagens = new List<string>();
                string textoImpressao = "";

                this.PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref lstMensagens);

                lstMensagens.Add(StringHelper.FillRl(headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"), this.PrinterConfiguration.CharactersNumberCondensed));
                lstMensagens.Add("");

                lstMensagens.Add("Suprimento: DINHEIRO R$ " + value.ToString("#0.00"));
                lstMensagens.Add("");
                // Only the caller's index separates one supply slip from another; nothing here
                // counts or checks it.
                lstMensagens.Add("Suprimento : " + index.ToString());

                this.PrintFooter(headerInformation.Footer, false, ref lstMensagens);

                foreach (var str in lstMensagens)
                {
                    textoImpressao += str + "\n";
                }

                this._device.Print(StringHelper.NormalizeAccentedChars(textoImpressao));
            }
            catch (Exception)
            {

                return Task.FromResult(false);
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints a withdrawal slip with its observation. A null observation throws at .Length and
        /// the method returns false.
        /// </summary>
        public Task<bool> PrintWithdrawal(HeaderInformation headerInformation, double value, string observation, int index)
        {
            try
            {
                int lineLength = this.PrinterConfiguration.CharactersNumberCondensed;

                string textoImpressao = "";
                List<string> lstMensagens = new List<string>();

                this.PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref lstMensagens);

                lstMensagens.Add(StringHelper.FillRl(headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"), this.PrinterConfiguration.CharactersNumberCondensed));
                lstMensagens.Add("");
                lstMensagens.Add("Sangria: DINHEIRO R$ " + value.ToString("#0.00"));

                // An observation longer than 32 characters is printed in 32-character chunks
                // without the label, so a 70-character one gives 32, 32 and 6. A shorter one
                // prints on a single line after "Observacao: ", which can exceed 32 columns.
                if (observation.Length > lineLength)
                {
                    for (int i = 0; i <= observation.Length; i += lineLength)
                    {
                        // i advances by 32. A chunk that would run past the end takes only the
                        // characters that remain.
                        lstMensagens.Add(i + lineLength <= observation.Length ? observation.Substring(i, lineLength) : observation.Substring(i, observation.Length - i));
                    }
                }
                else
                {
                    lstMensagens.Add("Observacao: " + observation);
                }

                // The withdrawal number is printed exactly as passed.
                lstMensagens.Add("Sangria : " + index);

                this.PrintFooter(headerInformation.Footer, false, ref lstMensagens);

                foreach (var str in lstMensagens)
                {
                    textoImpressao += str + "\n";
                }

                this._device.Print(StringHelper.NormalizeAccentedChars(textoImpressao));
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Adds the trading name and the CNPJ/registration line. When sale is true, the address
        /// line goes between them, added as is with no width fitting. The list is also passed by
        /// ref, and items are added to it in place.
        /// </summary>
        public void PrintHeader(HeaderModel header, DateTime emissionDateTime, bool sale, ref List<string> stringList)
        {
            stringList.Add(StringHelper.FillRl(header.TradingName, this.PrinterConfiguration.CharactersNumberCondensed));
            if (sale)
            {
                // Address layout: address, comma, zip code, dash, neighborhood, comma, city, then
                // StateRegistration after the slash.
                string strLocal = header.Addresses + "," + header.ZipCode + "-" + header.Neighborhood + ", " + header.CityName + "/" + header.StateRegistration;
                stringList.Add(strLocal);
            }
            stringList.Add(StringHelper.FillRl("CNPJ:" + header.Cnpj + " " + header.StateRegistration, this.PrinterConfiguration.CharactersNumberCondensed));
        }

        /// <summary>
        /// Appends a separator, the version and POS code line, the operator line and a fixed credit
        /// line, then blank lines. Four blank lines are added when isSalePromotion is false, one
        /// when it is true.
        /// </summary>
        public void PrintFooter(FooterModel footer, bool isSalePromotion, ref List<string> text)
        {
            // Same operator formatting as the cash-closure report: the name's first word and the
            // login, cut to 9 characters when longer than 10.
            string v1 = footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + (footer.OperatorLogin?.Length > 10 ? footer.OperatorLogin?.Substring(0, 9) : footer.OperatorLogin) + ")";
            text.Add("".PadRight(this.PrinterConfiguration.CharactersNumberCondensed, '-'));
            // PosVersion is padded to 14 but not cut, and PosCode is trimmed. A null PosVersion or
            // PosCode throws NullReferenceException.
            text.Add("POS vrs." + footer.PosVersion.PadRight(14, ' ') + " POS:" + footer.PosCode.Trim());
            text.Add("Operador: " + v1);
            text.Add("DRABERIX            www.draberix.example");
            if (!isSalePromotion)
            {
                for (int i = 0; i < 4; i++)
                {
                    text.Add("");
                }
            }
            else
            {
                text.Add("");
            }
        }

        /// <summary>
        /// Returns a completed true task without calling the device.
        /// </summary>
        public Task<bool> PrintRemotePackage(RemotePrintingPackage package)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Reports success without sending anything to the device.
        /// </summary>
        public Task<bool> OpenDrawer()
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintCancelOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintCancelMultipleOrderCheck(HeaderInformation headerInformation, int orderCheckCode, bool isGroup, double totalValue, List<OrderCheckModel> orderCheckList)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintMultipleListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck, List<OrderCheckModel> orderCheckList, List<ServiceChargeModel> totalServiceCharge)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Ignores the formatted text and returns true.
        /// </summary>
        public Task<bool> PrintText(List<FormattedText> textToFormat)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintDeliveryRemotePackage(DeliveryRemotePrintingPackage package)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintDeliveryOrder(DeliveryOrder package)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints one slip per unit for each item whose quantity is a whole number of at least 1. A
        /// quantity of 3 prints three slips, while 2.5 or 0.5 print none. An exception stops the
        /// loop and returns false, and any slips already sent stay printed.
        /// </summary>
        public Task<bool> PrintItemTicket(HeaderInformation headerInformation, TicketModel ticketModel)
        {
            try
            {
                foreach (var item in ticketModel.Items)
                {
                    // % 1 == 0 accepts only whole values, and the lower bound excludes zero and
                    // negative quantities.
                    if (item.ItemQuantity >= 1 && item.ItemQuantity % 1 == 0)
                    {
                        // Each pass builds its own string and list, so every slip is printed as a
                        // separate Print call.
                        for (int i = 0; i < item.ItemQuantity; i++)
                        {
                            string impressaoS = "";

                            var strLines = new List<string>();
                            this.PrintShortHeader(headerInformation.Header, headerInformation.EmissionDate, ref strLines);

                            // The name and price are joined before FillRl and placed between two
                            // blank lines.
                            string itemInformation = item.ItemName + " - R$ " + item.SellValue.ToString("#0.00");
                            strLines.Add("");
                            strLines.Add(StringHelper.FillRl(itemInformation, this.PrinterConfiguration.CharactersNumberCondensed));
                            strLines.Add("");
                            this.PrintFooter(headerInformation.Footer, false, ref strLines);

                            foreach (var str in strLines)
                            {
                                impressaoS += str + "\n";
                            }

                            this._device.Print(StringHelper.NormalizeAccentedChars(impressaoS));
                        }
                    }
                }
                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Two-line header with the trading name and the emission date in dd/MM/yyyy HH:mm:ss. It
        /// has no address or CNPJ line, unlike PrintHeader.
        /// </summary>
        public void PrintShortHeader(HeaderModel header, DateTime emissionDateTime, ref List<string> stringList)
        {
            stringList.Add(StringHelper.FillRl(header.TradingName, this.PrinterConfiguration.CharactersNumberCondensed));
            stringList.Add(StringHelper.FillRl(emissionDateTime.ToString("dd/MM/yyyy HH:mm:ss"), this.PrinterConfiguration.CharactersNumberCondensed));
        }

        /// <summary>
        /// Returns true without printing the receipt lines.
        /// </summary>
        public Task<bool> PrintTefReceipt(List<string> receiptText, bool originalFromSitef = true)
        {
            return Task.FromResult(true);
        }
    }
}

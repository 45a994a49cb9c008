using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Printer.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Draberix.Printer.AndroidUsb.Application
{
    /// <summary>
    /// Its only fields are the device passed to the constructor and the configuration built there;
    /// every method works on locals and its own arguments, so nothing is carried from one call to
    /// the next apart from whatever the device itself keeps.
    /// </summary>
    public class AndroidUsbPrinterService : IPrinterService
    {
        /// <summary>
        /// Receives every formatting call (FormatPrint, Guilhotine, GenerateBarcode128,
        /// GenerateQrcodeAscii, InitiatesCentering) as well as the final Print of each job; this
        /// class never writes bytes anywhere else.
        /// </summary>
        private readonly IPrinterDevice _printerDevice;

        /// <summary>
        /// Get-only, so it is fixed for the life of the service; every column width, side spacing
        /// and the cut line count used by the methods below are read from it.
        /// </summary>
        public PrinterConfiguration PrinterConfiguration { get; }

        public AndroidUsbPrinterService(IPrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

            // Assigned here because the property has no setter; ConfigurePrinter builds a fresh
            // object from constants, so calling it again later returns a separate copy and does
            // not change what the methods read.
            PrinterConfiguration = ConfigurePrinter();
        }

        /// <summary>
        /// Returns the fixed layout for this printer. The side spacings are the two halves of a
        /// full line: LeftSpacing 23 plus RightSpacing 19 gives the 42 normal columns, and 30 plus
        /// 26 gives the 56 condensed ones, which is why two-part lines padded with these pairs fill
        /// exactly one row. GuilhotineLines is the count handed to Guilhotine at the end of each
        /// job.
        /// </summary>
        public PrinterConfiguration ConfigurePrinter()
        {
            PrinterConfiguration printerConfiguration = new PrinterConfiguration
            {
                PrinterName = "AndroidUSB",
                CharactersNumberDefault = 42,
                CharactersNumberCondensed = 56,
                RightSpacing = 19,
                LeftSpacing = 23,
                RightSpacingCondensed = 26,
                LeftSpacingCondensed = 30,
                GuilhotineLines = 4
            };

            return printerConfiguration;
        }

        /// <summary>
        /// Prints the receipt for a sale without an NFC-e authorization, or for any order: a SAT
        /// coupon extract when CouponQueryKey is set, otherwise an order slip or a management
        /// coupon. All blocks use the 56-column condensed width. Lines go out as header, document
        /// title, item table, totals, bold total, payments, then either the SAT key, barcode, QR
        /// code and closing notes, or the non-fiscal closing notes, and finally the footer. A
        /// positive promotional discount adds a separate PrintPromotion job afterwards.
        /// </summary>
        public Task<bool> PrintSale(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                // A non-empty authorization protocol marks an authorized NFC-e; orders are
                // excluded even when they carry one. The task from PrintSaleNfce is returned as
                // is, so that method's own catch decides the result.
                if (!string.IsNullOrEmpty(sale.ProtocoloAut) && !sale.IsOrder)
                    return PrintSaleNfce(headerInformation, sale);

                // Despite its name this local holds the condensed width, 56. quantitySpacing (36)
                // and leftTotalValue (20) add up to that width, so a totals row such as 'TOTAL R$'
                // padded to 20 followed by '125.90' padded left to 36 is exactly one 56-column
                // line with the figure flush right.
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberCondensed;
                int quantitySpacing = PrinterConfiguration.CharactersNumberCondensed - 20;
                int leftTotalValue = 20;
                // A full row of 56 dashes used as the separator throughout this receipt.
                var footerBar = $"".PadRight(charactersNumberDefault, '-');
                // stringToPrintList holds only the lines of the current batch, while printDetails
                // is handed by ref to every FormatPrint call and is what finally reaches the
                // device, so each batch must be formatted before the list is replaced.
                List<string> stringToPrintList = new List<string>();
                string printDetails = "";

                // Header
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref stringToPrintList);

                // Origin
                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    // SAT extract heading: extract number, document type and a bar, each title
                    // line passed through FillRl at the condensed width.
                    stringToPrintList.Add(StringHelper.FillRl("Extrato No." + sale.CfeNumber, charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl("CUPOM FISCAL ELETRONICO - SAT", charactersNumberDefault));
                    stringToPrintList.Add(footerBar);


                    // The consumer document line and its bar appear only when a CPF/CNPJ was
                    // given; the ?. also covers a sale with no Consumer at all, which simply skips
                    // the line.
                    if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                    {
                        stringToPrintList.Add(
                            $"CPF/CNPJ do Consumidor: " +
                            $"{sale.Consumer?.CouponConsumerCpfCnpj}");

                        stringToPrintList.Add(footerBar);
                    }
                }
                else if (sale.IsOrder)
                {
                    // Orders print a credit or order label chosen by IsCredit, followed by a
                    // notice that the slip is not valid as a fiscal coupon.
                    stringToPrintList.Add(StringHelper.FillRl(
                        $"{(sale.IsCredit ? "VENDA DE CREDITO : " : "PEDIDO : " + sale.CfeNumber)}",
                        charactersNumberDefault));

                    stringToPrintList.Add(StringHelper.FillRl("(Não é válido como cupom fiscal)",
                        charactersNumberDefault));
                }
                else
                {
                    // Neither a SAT key nor an order: the sale is printed as a management coupon
                    // numbered by CfeNumber, with the same non-fiscal notice.
                    stringToPrintList.Add(StringHelper.FillRl($"Cupom Gerencial : {sale.CfeNumber}",
                        charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl("(Não é válido como cupom fiscal)",
                                charactersNumberDefault));
                }

                // Fixed column caption; its spacing is literal and not derived from the widths
                // measured below.
                stringToPrintList.Add($"# | COD | DESC | QTD  | UN | VL UN R$  |  VL ITEM R$");

                // loopIndex numbers the rows from 001. sizeProduct starts at the full width so the
                // first measured item always lowers it; the other widths start at zero and can
                // only grow.
                var loopIndex = 0;
                var sizeProduct = charactersNumberDefault;
                var barcodeLenght = 0;
                var quantityLenght = 0;
                var sellValueLenght = 0;
                var totalValueLenght = 0;
                // First pass finds the widest barcode, quantity, unit price and item total, and
                // shrinks the name column to what the line has left. Example with one item, a
                // 13-digit barcode, quantity 1.000, price 12.50 and total 25.00: widths 14, 5, 5
                // and 5, so the name gets 56 - (14 + 5 + 5 + 2 + 5 + 4 + 4) = 17 columns.
                foreach (var saleItem in sale.Items)
                {
                    // The barcode width keeps one extra column because the row puts no separator
                    // between barcode and name; a 13-digit barcode gets 14 columns.
                    if (saleItem.Barcode.Length > barcodeLenght)
                        barcodeLenght = saleItem.Barcode.Length + 1;

                    // Widths are measured on the same format strings the rows print with (#0.000
                    // for quantities, #0.00 for money), so the left padding below matches the
                    // printed text.
                    if (saleItem.Quantity.ToString("#0.000").Length > quantityLenght)
                        quantityLenght = saleItem.Quantity.ToString("#0.000").Length;

                    if (saleItem.SellValue.ToString("#0.00").Length > sellValueLenght)
                        sellValueLenght = saleItem.SellValue.ToString("#0.00").Length;

                    if (saleItem.TotalValue.ToString("#0.00").Length > totalValueLenght)
                        totalValueLenght = saleItem.TotalValue.ToString("#0.00").Length;

                    // The constant 2 + 4 + 4 covers the parts of a row that are not measured: the
                    // 4-character index prefix, the 'x' after the quantity, three single spaces
                    // and a two-character unit acronym. A longer acronym therefore makes a row
                    // wider than the line.
                    var newSizeProduct = charactersNumberDefault - (barcodeLenght + quantityLenght + sellValueLenght + 2 + totalValueLenght + 4 + 4);

                    // Keeps the smallest name width seen so far; since the measured widths only
                    // grow, this ends up as the value computed for the last item.
                    if (newSizeProduct < sizeProduct)
                        sizeProduct = charactersNumberDefault - (barcodeLenght + quantityLenght + sellValueLenght + 2 + totalValueLenght + 4 + 4);
                }

                // Rebuilds the full row width from the final column sizes; it is compared with the
                // line width to choose between a one-line and a two-line row layout.
                var totalColumn1 = sizeProduct + barcodeLenght + quantityLenght + sellValueLenght + 2 + totalValueLenght + 4 + 4;

                double carriageValue = 0;

                foreach (var saleItem in sale.Items)
                {
                    // Row numbers are printed as three digits (001, 002, ...) and follow the order
                    // of sale.Items.
                    loopIndex++;
                    if (totalColumn1 <= charactersNumberDefault)
                    {

                        // Names longer than the column are cut to its width; shorter ones are
                        // padded so the figures after them line up. If the measured figures leave
                        // a negative width, Substring throws and the whole receipt reports false.
                        var productName = saleItem.ProductName.Length > sizeProduct ? saleItem.ProductName.Substring(0, sizeProduct) : saleItem.ProductName;
                        // One-line row: index, padded barcode, name, quantity with 'x' and the
                        // unit acronym, unit price and item total, each figure padded left to its
                        // measured width. With the widths from the example above and unit 'UN'
                        // this is 4 + 14 + 17 + 1 + 5 + 1 + 2 + 1 + 5 + 1 + 5 = 56 columns.
                        stringToPrintList.Add($"{loopIndex.ToString("000")} " +
                                              $"{saleItem.Barcode.PadRight(barcodeLenght, ' ')}" +
                                              $"{productName.PadRight(sizeProduct, ' ')} " +
                                              $"{saleItem.Quantity.ToString("#0.000").PadLeft(quantityLenght, ' ')}x" +
                                              $"{saleItem.ProductUnitAcronym} " +
                                              $"{saleItem.SellValue.ToString("#0.00").PadLeft(sellValueLenght, ' ')} " +
                                              $"{saleItem.TotalValue.ToString("#0.00").PadLeft(totalValueLenght, ' ')}");
                    }
                    else
                    {
                        stringToPrintList.Add($"{loopIndex.ToString("000")} " +
                                              $"{saleItem.Barcode.PadRight(barcodeLenght, ' ')}" +
                                              $"{saleItem.ProductName.PadRight(sizeProduct, ' ')}");

                        stringToPrintList.Add(
                           $"{"".PadLeft(charactersNumberDefault - quantityLenght - 4 - sellValueLenght - 1 - totalValueLenght, ' ')}" +
                                             $"{saleItem.Quantity.ToString("N").PadLeft(quantityLenght, ' ')}x" +
                                             $"{saleItem.ProductUnitAcronym} " +
                                             $"{saleItem.SellValue.ToString("#0.00").PadLeft(sellValueLenght, ' ')} " +
                                             $"{saleItem.TotalValue.ToString("#0.00").PadLeft(totalValueLenght, ' ')}");
                    }
                }

                // The gross line is summed here from the item totals rather than read from the
                // sale, and is written after the 20-column label padded left to 36.
                stringToPrintList.Add("Total bruto de itens".PadRight(leftTotalValue, ' ') + sale.Items.Sum(n => n.TotalValue).ToString("#0.00").PadLeft(quantitySpacing, ' '));

                // Addition and discount rows appear only when positive; the ordinary and
                // promotional discounts are printed together as one figure.
                if (sale.AdditionValue > 0)
                    stringToPrintList.Add("[+] Acrescimo:".PadRight(leftTotalValue, ' ') + sale.AdditionValue.ToString("#0.00").PadLeft(quantitySpacing, ' '));
                if (sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0)
                {
                    stringToPrintList.Add("DESCONTO R$".PadRight(leftTotalValue, ' ') + (sale.DiscountValue + sale.DiscountPromotionalValue).ToString("#0.00").PadLeft(quantitySpacing, ' '));
                    if (carriageValue > 0)
                        stringToPrintList.Add("Desconto Total R$".PadRight(leftTotalValue, ' ') + (sale.DiscountValue + sale.DiscountPromotionalValue + carriageValue).ToString("#0.00").PadLeft(quantitySpacing, ' '));
                }
                else if (carriageValue > 0)
                    stringToPrintList.Add("Desconto Total R$".PadRight(leftTotalValue, ' ') + carriageValue.ToString("#0.00").PadLeft(quantitySpacing, ' '));

                // Flushes the header, item table and subtotals with only the condensed flag set;
                // the TOTAL line that follows is formatted with the bold and condensed flags, and
                // each change of flags needs its own batch.
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                stringToPrintList = new List<string>();
                // A fresh list holds only the total so it alone gets the bold flag.
                stringToPrintList.Add("TOTAL R$".PadRight(leftTotalValue, ' ')
                                      + sale.TotalValue.ToString("#0.00").PadLeft(quantitySpacing, ' '));

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, true);
                stringToPrintList = new List<string>();

                // One row per payment: the group name, or the payment name when there is no group,
                // mapped by ConvertFiscalPaymentName, plus the first 9 characters of the term
                // name. The label is padded to 27 and the amount padded left to 29
                // (quantitySpacing - 7), filling 56 columns; a label over 27 characters is not
                // cut, so that row runs longer. Example: 'CARTAO_CREDITO' with term '30 DIAS'
                // gives 'Cartao de Credito 30 DIAS' plus two spaces.
                foreach (var payment in sale.Payments)
                {
                    stringToPrintList.Add((ConvertFiscalPaymentName(string.IsNullOrEmpty(payment.PaymentGroupName) ? payment.Name : payment.PaymentGroupName) + (string.IsNullOrEmpty(payment.PaymentTermName) ? "" : " " + (payment.PaymentTermName.Length > 9 ? payment.PaymentTermName.Substring(0, 9) : payment.PaymentTermName))).PadRight(27, ' ')
                                          + payment.Value.ToString("#0.00").PadLeft(quantitySpacing - 7, ' '));
                }

                // The change row uses the same 20 + 36 split as the totals above, so its figure
                // ends at column 56.
                if (sale.ChangeValue > 0)
                    stringToPrintList.Add("Troco R$".PadRight(leftTotalValue, ' ') + sale.ChangeValue.ToString("#0.00").PadLeft(quantitySpacing, ' '));

                // SAT path: the rest of the receipt is split around the QR code, because
                // GenerateQrcodeAscii returns raw bytes that have to sit between two UTF-8 text
                // segments instead of entering the string list.
                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    stringToPrintList.Add(footerBar);

                    // Serial number of the SAT device from the header information, then
                    // sale.EmissionDate written day first with seconds.
                    stringToPrintList.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl(sale.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"), charactersNumberDefault));


                    // Splits the access key into eleven groups of four separated by spaces, 54
                    // characters in all. The key needs at least 44 characters or Substring throws
                    // and the method returns false; characters past the 44th are not shown.
                    string qrCodeString = $"{sale.CouponQueryKey.Substring(0, 4)} {sale.CouponQueryKey.Substring(4, 4)} {sale.CouponQueryKey.Substring(8, 4)} {sale.CouponQueryKey.Substring(12, 4)} {sale.CouponQueryKey.Substring(16, 4)} {sale.CouponQueryKey.Substring(20, 4)} {sale.CouponQueryKey.Substring(24, 4)} {sale.CouponQueryKey.Substring(28, 4)} {sale.CouponQueryKey.Substring(32, 4)} {sale.CouponQueryKey.Substring(36, 4)} {sale.CouponQueryKey.Substring(40, 4)}";

                    // The grouped key is 54 characters wide, so at the 56-column width set in
                    // ConfigurePrinter the else branch runs: the whole key on one line and one
                    // barcode for the whole key. Below 54 columns the text would be cut into two
                    // 27-character lines and the barcode into two 22-character halves.
                    if (charactersNumberDefault < 54)
                    {
                        stringToPrintList.Add(StringHelper.FillRl(qrCodeString.Substring(0, 27), charactersNumberDefault));
                        stringToPrintList.Add(StringHelper.FillRl(qrCodeString.Substring(27, 27), charactersNumberDefault));
                        stringToPrintList.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey.Substring(0, 22)), charactersNumberDefault));
                        stringToPrintList.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey.Substring(22, 22)), charactersNumberDefault));
                    }
                    else
                    {
                        stringToPrintList.Add(StringHelper.FillRl(qrCodeString, charactersNumberDefault));
                        stringToPrintList.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey), charactersNumberDefault));
                    }

                    // The coupon emission date is converted with Convert.ToDateTime and rewritten
                    // as 14 digits, year first, for the QR payload.
                    var saleDate = Convert.ToDateTime(sale.CouponEmissionDate).ToString("yyyyMMddHHmmss");

                    // QR payload: access key, timestamp, coupon total, consumer document and QR
                    // signature joined with '|'. Without a consumer the document field is left
                    // empty between two bars.
                    var qrCodePrint = sale.CouponQueryKey + "|" + saleDate + "|" + sale.CouponCfeTotalValue + "|" + sale.Consumer?.CouponConsumerCpfCnpj + "|" + sale.CouponQrcodeSignature;
                    // Turns every comma into a dot, so a total rendered with a comma decimal
                    // separator appears with a dot; commas anywhere else in the payload change
                    // too.
                    qrCodePrint = qrCodePrint.Replace(",", ".");

                    // Formats the payment and SAT lines as condensed text; printDetails now holds
                    // everything from the header down to the barcode.
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                    // First segment of the job: that text as UTF-8 followed directly by the QR
                    // bytes, copied into one array of their combined length. Example: 1500 text
                    // bytes and 300 QR bytes give an 1800-byte array with the QR starting at index
                    // 1500.
                    byte[] byteToWrite = System.Text.Encoding.UTF8.GetBytes(printDetails);
                    byte[] qrcodeToPrint = _printerDevice.GenerateQrcodeAscii(qrCodePrint);

                    int length = byteToWrite.Length + qrcodeToPrint.Length;
                    var outputBytes = new byte[length];

                    byteToWrite.CopyTo(outputBytes, 0);
                    qrcodeToPrint.CopyTo(outputBytes, byteToWrite.Length);

                    // Both the list and printDetails are reset so the closing notes form a second
                    // segment that is printed after the QR code.
                    stringToPrintList = new List<string>();
                    printDetails = "";

                    // Notice telling the customer how to consult the QR code, passed through
                    // FillRl at the condensed width.
                    stringToPrintList.Add(StringHelper.FillRl("consulte o QRCode pelo aplicativo'De Olho na Nota'", charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl("disponível na AppStore(Apple) e PlayStore (Android)", charactersNumberDefault));

                    // Fiscal and customer information texts come straight from the sale and are
                    // added as given, without width handling.
                    if (!string.IsNullOrEmpty(sale.FiscalCouponFiscalInformation))
                        stringToPrintList.Add(sale.FiscalCouponFiscalInformation);

                    if (!string.IsNullOrEmpty(sale.FiscalCouponCustomerInformation))
                        stringToPrintList.Add(sale.FiscalCouponCustomerInformation);

                    // Card and table codes from OrderCheckCodes, shown after a fixed label when
                    // present.
                    if (!string.IsNullOrEmpty(sale.OrderCheckCodes))
                        stringToPrintList.Add("CARTOES/MESAS: " + sale.OrderCheckCodes);

                    // The taxpayer observation block also carries IbptMessage, so on this path
                    // that message appears only together with an observation.
                    if (!string.IsNullOrEmpty(sale.Observation))
                    {
                        stringToPrintList.Add(footerBar);
                        stringToPrintList.Add("OBSERVACOES CONTRIBUINTE");
                        stringToPrintList.Add(sale.Observation);
                        stringToPrintList.Add(sale.IbptMessage);
                    }

                    // With an order password the pending notes are flushed first, then a bar, the
                    // password and, if present, the consumer name go out in their own batch with
                    // the bold flag. Without a password a consumer name alone gets the same
                    // separate bold batch.
                    if (!string.IsNullOrEmpty(sale.PasswordOrder))
                    {
                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);
                        stringToPrintList = new List<string>
                        {
                            footerBar,
                            StringHelper.FillRl("***SENHA: " + sale.PasswordOrder, charactersNumberDefault)
                        };

                        if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                            stringToPrintList.Add(StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, charactersNumberDefault));

                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, true);
                        stringToPrintList = new List<string>();
                    }
                    else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                    {
                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);
                        stringToPrintList = new List<string>
                        {
                            StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, charactersNumberDefault)
                        };

                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, true);
                        stringToPrintList = new List<string>();
                    }

                    // Footer last, since it ends by handing the list to Guilhotine for the cut.
                    PrintFooter(headerInformation.Footer, true, ref stringToPrintList);

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                    // Two device writes in this order: header-to-QR bytes first, then the closing
                    // notes and footer.
                    _printerDevice.Print(outputBytes);
                    _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));
                }
                else
                {
                    // Non-SAT path: there is no QR code, so the whole receipt stays in one
                    // printDetails and is printed with a single write.
                    if (!string.IsNullOrEmpty(sale.OrderCheckCodes))
                        stringToPrintList.Add("CARTOES/MESAS: " + sale.OrderCheckCodes);

                    if (!string.IsNullOrEmpty(sale.Observation))
                    {
                        stringToPrintList.Add(footerBar);
                        stringToPrintList.Add("OBSERVACOES CONTRIBUINTE");
                        stringToPrintList.Add(sale.Observation);
                    }

                    if (!string.IsNullOrEmpty(sale.PasswordOrder))
                    {
                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);
                        stringToPrintList = new List<string>
                        {
                            footerBar,
                            StringHelper.FillRl("***SENHA: " + sale.PasswordOrder, charactersNumberDefault)
                        };

                        if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                            stringToPrintList.Add(StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, charactersNumberDefault));

                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, true);
                        stringToPrintList = new List<string>();
                    }
                    else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                    {
                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);
                        stringToPrintList = new List<string>
                        {
                            StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, charactersNumberDefault)
                        };

                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, true);
                        stringToPrintList = new List<string>();
                    }

                    // Orders end with a condensed line asking the customer to request a fiscal
                    // coupon, formatted in its own batch before the footer.
                    if (sale.IsOrder)
                    {
                        stringToPrintList = new List<string>
                        {
                            StringHelper.FillRl("(Solicite seu cupom fiscal)", charactersNumberDefault)
                        };

                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);
                        stringToPrintList = new List<string>();
                    }

                    PrintFooter(headerInformation.Footer, true, ref stringToPrintList);
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                    _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));
                }

                // A promotional discount triggers a second, separate job; PrintPromotion swallows
                // its own exceptions, so it cannot turn this result false.
                if (sale.DiscountPromotionalValue > 0)
                {
                    PrintPromotion(headerInformation, sale.DiscountPromotionalValue);
                }

                // Completed task: all the work above has already run synchronously before the
                // caller awaits it.
                return Task.FromResult(true);
            }
            catch (Exception)
            {
                // Any exception, such as a short access key or a null text, ends the method with
                // false; bytes already handed to Print stay printed.
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints an authorized or contingency NFC-e auxiliary document at the 56-column condensed
        /// width: header, title, item table, item count, totals, payments, NFC-e number and
        /// consultation URL, authorization data, access key, consumer identification, the QR code
        /// from sale.QrCode, then notes, password or name and footer. Like the SAT path it goes out
        /// in two writes around the QR bytes, and a positive promotional discount adds a separate
        /// job.
        /// </summary>
        public Task<bool> PrintSaleNfce(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                // Same split as in PrintSale: 20 columns for labels and 36 for right-aligned
                // figures make one 56-column row.
                int quantitySpacing = PrinterConfiguration.CharactersNumberCondensed - 20;
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberCondensed;
                int leftTotalValue = 20;
                var footerBar = $"".PadRight(charactersNumberDefault, '-');
                List<string> stringToPrintList = new List<string>();
                string printDetails = "";

                //Header
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref stringToPrintList);
                // Centers the title by hand: (56 - 21) / 2 + 21 = 38, so the 18-character text is
                // padded left to 38 columns and then right to 56.
                stringToPrintList.Add(
                    $"DOCUMENTO AUXILIAR".PadLeft((charactersNumberDefault - 21) / 2 + 21, ' ')
                    .PadRight(charactersNumberDefault, ' '));
                stringToPrintList.Add(StringHelper.FillRl("DA NOTA FISCAL DE CONSUMIDOR ELETRONICA", 57));
                stringToPrintList.Add(footerBar);

                stringToPrintList.Add($"# | COD | DESC | QTD  | UN | VL UN R$  |  VL ITEM R$");

                // Column measuring and row building repeat the PrintSale table exactly, so a
                // layout change in one table has to be made in the other as well to keep both
                // documents alike.
                var loopIndex = 0;
                var sizeProduct = charactersNumberDefault;
                var barcodeLenght = 0;
                var quantityLenght = 0;
                var sellValueLenght = 0;
                var totalValueLenght = 0;
                foreach (var saleItem in sale.Items)
                {
                    if (saleItem.Barcode.Length > barcodeLenght)
                        barcodeLenght = saleItem.Barcode.Length + 1;

                    if (saleItem.Quantity.ToString("#0.000").Length > quantityLenght)
                        quantityLenght = saleItem.Quantity.ToString("#0.000").Length;

                    if (saleItem.SellValue.ToString("#0.00").Length > sellValueLenght)
                        sellValueLenght = saleItem.SellValue.ToString("#0.00").Length;

                    if (saleItem.TotalValue.ToString("#0.00").Length > totalValueLenght)
                        totalValueLenght = saleItem.TotalValue.ToString("#0.00").Length;

                    var newSizeProduct = charactersNumberDefault - (barcodeLenght + quantityLenght + sellValueLenght + 2 + totalValueLenght + 4 + 4);

                    if (newSizeProduct < sizeProduct)
                        sizeProduct = charactersNumberDefault - (barcodeLenght + quantityLenght + sellValueLenght + 2 + totalValueLenght + 4 + 4);
                }

                var totalColumn1 = sizeProduct + barcodeLenght + quantityLenght + sellValueLenght + 2 + totalValueLenght + 4 + 4;

                double carriageValue = 0;

                foreach (var saleItem in sale.Items)
                {
                    loopIndex++;
                    if (totalColumn1 <= charactersNumberDefault)
                    {

                        var productName = saleItem.ProductName.Length > sizeProduct ? saleItem.ProductName.Substring(0, sizeProduct) : saleItem.ProductName;
                        stringToPrintList.Add($"{loopIndex.ToString("000")} " +
                                              $"{saleItem.Barcode.PadRight(barcodeLenght, ' ')}" +
                                              $"{productName.PadRight(sizeProduct, ' ')} " +
                                              $"{saleItem.Quantity.ToString("#0.000").PadLeft(quantityLenght, ' ')}x" +
                                              $"{saleItem.ProductUnitAcronym} " +
                                              $"{saleItem.SellValue.ToString("#0.00").PadLeft(sellValueLenght, ' ')} " +
                                              $"{saleItem.TotalValue.ToString("#0.00").PadLeft(totalValueLenght, ' ')}");
                    }
                    else
                    {
                        stringToPrintList.Add($"{loopIndex.ToString("000")} " +
                                              $"{saleItem.Barcode.PadRight(barcodeLenght, ' ')}" +
                                              $"{saleItem.ProductName.PadRight(sizeProduct, ' ')}");

                        stringToPrintList.Add(
                           $"{"".PadLeft(charactersNumberDefault - quantityLenght - 4 - sellValueLenght - 1 - totalValueLenght, ' ')}" +
                                             $"{saleItem.Quantity.ToString("N").PadLeft(quantityLenght, ' ')}x" +
                                             $"{saleItem.ProductUnitAcronym} " +
                                             $"{saleItem.SellValue.ToString("#0.00").PadLeft(sellValueLenght, ' ')} " +
                                             $"{saleItem.TotalValue.ToString("#0.00").PadLeft(totalValueLenght, ' ')}");
                    }
                }

                // Where PrintSale prints the gross item total, this document prints the number of
                // item lines, Items.Count, right-aligned in 36 columns.
                stringToPrintList.Add("QTD. TOTAL DE ITENS".PadRight(leftTotalValue, ' ') + sale.Items.Count.ToString().PadLeft(quantitySpacing, ' '));

                if (sale.AdditionValue > 0)
                    stringToPrintList.Add("[+] Acrescimo:".PadRight(leftTotalValue, ' ') + sale.AdditionValue.ToString("#0.00").PadLeft(quantitySpacing, ' '));
                if (sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0)
                {
                    stringToPrintList.Add("DESCONTO R$".PadRight(leftTotalValue, ' ') + (sale.DiscountValue + sale.DiscountPromotionalValue).ToString("#0.00").PadLeft(quantitySpacing, ' '));
                    if (carriageValue > 0)
                        stringToPrintList.Add("Desconto Total R$".PadRight(leftTotalValue, ' ') + (sale.DiscountValue + sale.DiscountPromotionalValue + carriageValue).ToString("#0.00").PadLeft(quantitySpacing, ' '));
                }
                else if (carriageValue > 0)
                    stringToPrintList.Add("Desconto Total R$".PadRight(leftTotalValue, ' ') + carriageValue.ToString("#0.00").PadLeft(quantitySpacing, ' '));

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                // The total amount goes in its own batch with the bold flag set.
                stringToPrintList = new List<string>
                {
                    "VALOR TOTAL R$".PadRight(leftTotalValue, ' ')
                                          + sale.TotalValue.ToString("#0.00").PadLeft(quantitySpacing, ' ')
                };
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, true);

                // Payment caption: 'FORMA PAGAMENTO' padded to 20 and 'Valor Pago' padded left to
                // 36; the rows below use the 27 + 29 split described in PrintSale.
                stringToPrintList = new List<string>
                {
                    "FORMA PAGAMENTO ".PadRight(leftTotalValue, ' ')
                                      + "Valor Pago".PadLeft(quantitySpacing, ' ')
                };

                foreach (var payment in sale.Payments)
                {
                    stringToPrintList.Add((ConvertFiscalPaymentName(string.IsNullOrEmpty(payment.PaymentGroupName) ? payment.Name : payment.PaymentGroupName) + (string.IsNullOrEmpty(payment.PaymentTermName) ? "" : " " + (payment.PaymentTermName.Length > 9 ? payment.PaymentTermName.Substring(0, 9) : payment.PaymentTermName))).PadRight(27, ' ')
                                          + payment.Value.ToString("#0.00").PadLeft(quantitySpacing - 7, ' '));
                }

                // Change row with the 20 + 36 split, then a bar before the document data.
                if (sale.ChangeValue > 0)
                    stringToPrintList.Add("Troco R$".PadRight(leftTotalValue, ' ') + sale.ChangeValue.ToString("#0.00").PadLeft(quantitySpacing, ' '));

                stringToPrintList.Add(footerBar);

                // In contingency the document is flagged as issued in contingency and pending
                // authorization, and the protocol lines further down are left out.
                if (sale.Contingencia)
                {
                    stringToPrintList.Add(StringHelper.FillRl("EMITIDA  EM  CONTINGÊNCIA", 57));
                    stringToPrintList.Add(StringHelper.FillRl("Pendente de autorizacao", 57));
                    stringToPrintList.Add(footerBar);

                }

                // NFC-e number and series, then the emission date in the default DateTime.ToString
                // format of the current culture.
                stringToPrintList.Add(StringHelper.FillRl("NFC-e n: " + sale.NfceReceiptNumber.ToString() + " Serie: " + sale.NfceReceiptSeries, charactersNumberDefault));
                stringToPrintList.Add(StringHelper.FillRl("Emissao: " + sale.EmissionDate.ToString(), charactersNumberDefault));
                stringToPrintList.Add(StringHelper.FillRl("Consulte pela chave de acesso em", charactersNumberDefault));

                // URLs longer than the line are broken once: the first 56 characters, then
                // everything after them on a second line even if that is longer still. A null URL
                // throws and the method returns false.
                if (sale.UrlConsultaNfce.Length > charactersNumberDefault)
                {
                    stringToPrintList.Add(StringHelper.FillRl(sale.UrlConsultaNfce.Substring(0, charactersNumberDefault), charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl(sale.UrlConsultaNfce.Substring(charactersNumberDefault, sale.UrlConsultaNfce.Length - charactersNumberDefault), charactersNumberDefault));
                }
                else
                {
                    // A URL that fits is added as is, without FillRl.
                    stringToPrintList.Add(sale.UrlConsultaNfce);
                }

                // Authorization protocol and its date/time string only for documents that were
                // authorized normally.
                if (!sale.Contingencia)
                {
                    stringToPrintList.Add(StringHelper.FillRl("Protocolo de autorizacao: " + sale.ProtocoloAut, charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl(sale.DataHoraAut, charactersNumberDefault));
                }
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                // The key heading goes out with the bold flag; the empty string adds a blank line
                // before the key.
                stringToPrintList = new List<string>
                {
                    StringHelper.FillRl("CHAVE DE ACESSO", charactersNumberDefault),
                    ""
                };
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, true);

                stringToPrintList = new List<string>();
                // Access key in eleven groups of four (54 characters), always cut into two
                // 27-character lines here whatever the width; a key shorter than 44 characters
                // throws.
                string text = $"{sale.CouponQueryKey.Substring(0, 4)} {sale.CouponQueryKey.Substring(4, 4)} {sale.CouponQueryKey.Substring(8, 4)} {sale.CouponQueryKey.Substring(12, 4)} {sale.CouponQueryKey.Substring(16, 4)} {sale.CouponQueryKey.Substring(20, 4)} {sale.CouponQueryKey.Substring(24, 4)} {sale.CouponQueryKey.Substring(28, 4)} {sale.CouponQueryKey.Substring(32, 4)} {sale.CouponQueryKey.Substring(36, 4)} {sale.CouponQueryKey.Substring(40, 4)}";
                stringToPrintList.Add(StringHelper.FillRl(text.Substring(0, 27), charactersNumberDefault));
                stringToPrintList.Add(StringHelper.FillRl(text.Substring(27, 27), charactersNumberDefault));

                stringToPrintList.Add(footerBar);

                // Prints the consumer's document after a fixed label, or a notice that the
                // consumer was not identified when there is none or no Consumer at all.
                if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                {
                    stringToPrintList.Add("CNPJ ou CPF ou Id. Estrangeiro: " + sale.Consumer?.CouponConsumerCpfCnpj);
                }
                else
                {
                    stringToPrintList.Add(StringHelper.FillRl("CONSUMIDOR NAO IDENTIFICADO",
                        charactersNumberDefault));
                }

                stringToPrintList.Add(footerBar);

                stringToPrintList.Add(StringHelper.FillRl("Consulta via leitor de QR Code", charactersNumberDefault));

                // The centering sequence from InitiatesCentering is the last text in this segment,
                // directly ahead of the QR bytes.
                stringToPrintList.Add(this._printerDevice.InitiatesCentering());

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                byte[] byteToWrite = System.Text.Encoding.UTF8.GetBytes(printDetails);

                // The QR content comes ready-made in sale.QrCode; commas become dots before
                // encoding, as on the SAT path. A null QrCode throws.
                var qrCodePrint = sale.QrCode;
                qrCodePrint = qrCodePrint.Replace(",", ".");
                byte[] qrcodeToPrint = _printerDevice.GenerateQrcodeAscii(qrCodePrint);

                // Text and QR bytes are joined into one array, sent as the first write.
                int length = byteToWrite.Length + qrcodeToPrint.Length;
                var outputBytes = new byte[length];

                byteToWrite.CopyTo(outputBytes, 0);
                qrcodeToPrint.CopyTo(outputBytes, byteToWrite.Length);

                // Second segment starts empty: a blank line and bar after the QR code, then the
                // tax message and the fiscal and customer texts when present.
                stringToPrintList = new List<string>();
                printDetails = "";

                stringToPrintList.Add("");
                stringToPrintList.Add(footerBar);
                var textIbpt = sale.IbptMessage;
                if (!string.IsNullOrEmpty(textIbpt))
                    stringToPrintList.Add(textIbpt);

                if (!string.IsNullOrEmpty(sale.FiscalCouponFiscalInformation))
                    stringToPrintList.Add(sale.FiscalCouponFiscalInformation);

                if (!string.IsNullOrEmpty(sale.FiscalCouponCustomerInformation))
                    stringToPrintList.Add(sale.FiscalCouponCustomerInformation);

                // Password and name handling as in PrintSale, except that no bar precedes the
                // password line.
                if (!string.IsNullOrEmpty(sale.PasswordOrder))
                {
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);
                    stringToPrintList = new List<string>
                    {
                        StringHelper.FillRl("***SENHA: " + sale.PasswordOrder, charactersNumberDefault)
                    };

                    if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                        stringToPrintList.Add(StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, charactersNumberDefault));

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, true);
                    stringToPrintList = new List<string>();
                }
                else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                {
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);
                    stringToPrintList = new List<string>
                    {
                        StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, charactersNumberDefault)
                    };
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, true);
                    stringToPrintList = new List<string>();
                }

                PrintFooter(headerInformation.Footer, true, ref stringToPrintList);

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                // Header-to-QR bytes first, closing segment second.
                _printerDevice.Print(outputBytes);
                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));


                if (sale.DiscountPromotionalValue > 0)
                {
                    PrintPromotion(headerInformation, sale.DiscountPromotionalValue);
                }

                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a cancellation slip. Cancelled NFC-e sales (series set, not an order) go to
        /// PrintSaleNfceCanceled. SAT sales print the cancelled coupon's data with key, barcode and
        /// QR twice, once under the extract heading and once under the cancelled-coupon heading,
        /// and the whole job is assembled into one byte array and written once. Other sales get a
        /// short order cancellation with number, date, total and footer.
        /// </summary>
        public Task<bool> PrintCancelSale(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                // Routing keys on the NFC-e series here, while PrintSale keys on the authorization
                // protocol.
                if (!string.IsNullOrEmpty(sale.NfceReceiptSeries) && !sale.IsOrder)
                    return PrintSaleNfceCanceled(headerInformation, sale);

                // All blocks of the slip use the 56-column condensed width.
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberCondensed;
                var footerBar = $"".PadRight(charactersNumberDefault, '-');
                List<string> stringToPrintList = new List<string>();
                string printDetails = "";

                // Header
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref stringToPrintList);

                // SAT cancellation heading ending with the consumer document; when the sale has no
                // Consumer the line ends after the label.
                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    stringToPrintList.Add(StringHelper.FillRl("Extrato No. " + sale.CfeNumber, charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl("CUPOM FISCAL ELETRONICO - SAT", charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl("CANCELAMENTO", charactersNumberDefault));
                    stringToPrintList.Add(footerBar);
                    stringToPrintList.Add(StringHelper.FillRl("DADOS DO CUPOM FISCAL ELETRONICO CANCELADO", charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl("CPF / CNPJ do Consumidor: " + sale.Consumer?.CouponConsumerCpfCnpj, charactersNumberDefault));
                }
                else
                {
                    // Order cancellation: the number, then the sale's emission date in
                    // parentheses.
                    stringToPrintList.Add(StringHelper.FillRl($"CANCELAMENTO PEDIDO: {sale.CfeNumber}",
                        charactersNumberDefault));

                    stringToPrintList.Add(StringHelper.FillRl($"( {sale.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")} )", charactersNumberDefault));

                }

                // Total for both kinds of slip, followed by a blank line.
                stringToPrintList.Add(StringHelper.FillRl("TOTAL R$: " + sale.TotalValue.ToString("#0.00"), charactersNumberDefault));
                stringToPrintList.Add("");

                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    stringToPrintList.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, charactersNumberDefault));
                    // Here the date comes from CouponEmissionDate through Convert.ToDateTime,
                    // where the SAT sale receipt shows sale.EmissionDate.
                    stringToPrintList.Add(StringHelper.FillRl(Convert.ToDateTime(sale.CouponEmissionDate).ToString("dd/MM/yyyy HH:mm:ss"), charactersNumberDefault));

                    string qrCodeString = $"{sale.CouponQueryKey.Substring(0, 4)} {sale.CouponQueryKey.Substring(4, 4)} {sale.CouponQueryKey.Substring(8, 4)} {sale.CouponQueryKey.Substring(12, 4)} {sale.CouponQueryKey.Substring(16, 4)} {sale.CouponQueryKey.Substring(20, 4)} {sale.CouponQueryKey.Substring(24, 4)} {sale.CouponQueryKey.Substring(28, 4)} {sale.CouponQueryKey.Substring(32, 4)} {sale.CouponQueryKey.Substring(36, 4)} {sale.CouponQueryKey.Substring(40, 4)}";

                    // Same width rule as in PrintSale; at 56 columns the key and barcode each take
                    // one line.
                    if (charactersNumberDefault < 54)
                    {
                        stringToPrintList.Add(StringHelper.FillRl(qrCodeString.Substring(0, 27), charactersNumberDefault));
                        stringToPrintList.Add(StringHelper.FillRl(qrCodeString.Substring(27, 27), charactersNumberDefault));
                        stringToPrintList.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey.Substring(0, 22)), charactersNumberDefault));
                        stringToPrintList.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey.Substring(22, 22)), charactersNumberDefault));
                    }
                    else
                    {
                        stringToPrintList.Add(StringHelper.FillRl(qrCodeString, charactersNumberDefault));
                        stringToPrintList.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey), charactersNumberDefault));
                    }

                    // First text segment: header, cancellation heading, total and the first
                    // key/barcode block.
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                    byte[] byteToWrite = System.Text.Encoding.UTF8.GetBytes(printDetails);

                    var saleDate = Convert.ToDateTime(sale.CouponEmissionDate).ToString("yyyyMMddHHmmss");

                    // QR payload built exactly as on the SAT sale receipt, commas turned into
                    // dots.
                    var qrCodePrint = sale.CouponQueryKey + "|" + saleDate + "|" + sale.CouponCfeTotalValue + "|" + sale.Consumer?.CouponConsumerCpfCnpj + "|" + sale.CouponQrcodeSignature;
                    qrCodePrint = qrCodePrint.Replace(",", ".");
                    byte[] qrcodeToPrint = _printerDevice.GenerateQrcodeAscii(qrCodePrint);

                    // First part of the job: that text followed by its QR bytes.
                    int length = byteToWrite.Length + qrcodeToPrint.Length;
                    var outputBytes = new byte[length];

                    byteToWrite.CopyTo(outputBytes, 0);
                    qrcodeToPrint.CopyTo(outputBytes, byteToWrite.Length);

                    stringToPrintList = new List<string>();
                    printDetails = "";

                    // Second block: consultation notice, cancelled-coupon heading, SAT serial,
                    // coupon date and the key and barcode again.
                    stringToPrintList.Add(StringHelper.FillRl("Consulte o QR Code pelo aplicativo 'De Olho na Nota'", charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl("disponível na AppStore(Apple) e PlayStore (Android)", charactersNumberDefault));

                    stringToPrintList.Add(footerBar);
                    stringToPrintList.Add(StringHelper.FillRl("DADOS DO CUPOM FISCAL ELETRONICO CANCELADO", charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl(Convert.ToDateTime(sale.CouponEmissionDate).ToString("dd/MM/yyyy HH:mm:ss"), charactersNumberDefault));
                    if (charactersNumberDefault < 54)
                    {
                        stringToPrintList.Add(StringHelper.FillRl(qrCodeString.Substring(0, 27), charactersNumberDefault));
                        stringToPrintList.Add(StringHelper.FillRl(qrCodeString.Substring(27, 27), charactersNumberDefault));
                        stringToPrintList.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey.Substring(0, 22)), charactersNumberDefault));
                        stringToPrintList.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey.Substring(22, 22)), charactersNumberDefault));
                    }
                    else
                    {
                        stringToPrintList.Add(StringHelper.FillRl(qrCodeString, charactersNumberDefault));
                        stringToPrintList.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey), charactersNumberDefault));
                    }

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                    // byteToWrite is reused for the second text segment once the first one has
                    // been copied into outputBytes.
                    byteToWrite = System.Text.Encoding.UTF8.GetBytes(printDetails);

                    // Second QR payload; its fields are identical to the first, so both QR codes
                    // carry the same content.
                    var qrCodePrintCanceled = sale.CouponQueryKey + "|" + saleDate + "|" + sale.CouponCfeTotalValue + "|" + sale.Consumer?.CouponConsumerCpfCnpj + "|" + sale.CouponQrcodeSignature;
                    qrCodePrintCanceled = qrCodePrintCanceled.Replace(",", ".");
                    qrcodeToPrint = _printerDevice.GenerateQrcodeAscii(qrCodePrintCanceled);

                    // Concatenates the earlier bytes, the second text and the second QR into a
                    // larger array: e.g. 1800 + 900 + 300 = 3000 bytes, with the second text
                    // starting at 1800 and the QR at 2700.
                    length = byteToWrite.Length + qrcodeToPrint.Length + outputBytes.Length;
                    var outputBytesCanceled = new byte[length];

                    outputBytes.CopyTo(outputBytesCanceled, 0);
                    byteToWrite.CopyTo(outputBytesCanceled, outputBytes.Length);
                    qrcodeToPrint.CopyTo(outputBytesCanceled, outputBytes.Length + byteToWrite.Length);

                    // Third segment: consultation notice and footer.
                    stringToPrintList = new List<string>();
                    printDetails = "";

                    stringToPrintList.Add(StringHelper.FillRl("Consulte o QR Code pelo aplicativo 'De Olho na Nota'", charactersNumberDefault));
                    stringToPrintList.Add(StringHelper.FillRl("disponível na AppStore(Apple) e PlayStore (Android)", charactersNumberDefault));

                    PrintFooter(headerInformation.Footer, true, ref stringToPrintList);

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                    byte[] byteToWriteCanceled = System.Text.Encoding.UTF8.GetBytes(printDetails);

                    // The closing text is appended to the accumulated array so the whole SAT
                    // cancellation reaches the device in one Print call.
                    length = byteToWriteCanceled.Length + outputBytesCanceled.Length;
                    var outputBytesCanceledEnd = new byte[length];

                    outputBytesCanceled.CopyTo(outputBytesCanceledEnd, 0);
                    byteToWriteCanceled.CopyTo(outputBytesCanceledEnd, outputBytesCanceled.Length);

                    _printerDevice.Print(outputBytesCanceledEnd);
                }
                else
                {
                    // Non-SAT cancellation: header, heading, total and footer in a single write.
                    PrintFooter(headerInformation.Footer, true, ref stringToPrintList);

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                    _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));
                }

                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints the cancellation of an NFC-e in one write: header, bold title, number, series and
        /// date line, bold key heading, the access key in two lines and the footer.
        /// </summary>
        private Task<bool> PrintSaleNfceCanceled(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                List<string> stringToPrintList = new List<string>();
                string printDetails = "";
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberCondensed;

                // Header
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref stringToPrintList);
                // A blank line closes the header batch before the title switches to the bold flag.
                stringToPrintList.Add("");

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                stringToPrintList = new List<string>
                {
                    StringHelper.FillRl("CANCELAMENTO DE VENDA", charactersNumberDefault)
                };

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, true);

                string text;
                stringToPrintList = new List<string>();

                // Number padded with zeros to 9 digits and series to 3, with a short date; e.g.
                // number 123 and series '1' give 'Numero: 000000123 Serie: 001'. A null series
                // throws.
                stringToPrintList.Add($"Numero: {sale.NfceReceiptNumber.ToString().PadLeft(9, '0')} Serie: {sale.NfceReceiptSeries.PadLeft(3, '0')} Data/Hora: {sale.EmissionDate.ToString("dd/MM/yy HH:mm")}");
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                stringToPrintList = new List<string>
                {
                    StringHelper.FillRl("CHAVE DE ACESSO", charactersNumberDefault)
                };
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, true);

                stringToPrintList = new List<string>();
                // Same 27 + 27 split of the grouped key as in PrintSaleNfce.
                text = $"{sale.CouponQueryKey.Substring(0, 4)} {sale.CouponQueryKey.Substring(4, 4)} {sale.CouponQueryKey.Substring(8, 4)} {sale.CouponQueryKey.Substring(12, 4)} {sale.CouponQueryKey.Substring(16, 4)} {sale.CouponQueryKey.Substring(20, 4)} {sale.CouponQueryKey.Substring(24, 4)} {sale.CouponQueryKey.Substring(28, 4)} {sale.CouponQueryKey.Substring(32, 4)} {sale.CouponQueryKey.Substring(36, 4)} {sale.CouponQueryKey.Substring(40, 4)}";
                stringToPrintList.Add(StringHelper.FillRl(text.Substring(0, 27), charactersNumberDefault));
                stringToPrintList.Add(StringHelper.FillRl(text.Substring(27, 27), charactersNumberDefault));

                PrintFooter(headerInformation.Footer, true, ref stringToPrintList);

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, true);

                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));

                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints the opening cash supply slip at the normal width: header, the amount line between
        /// blank lines, and footer.
        /// </summary>
        public Task<bool> PrintCashierOpening(HeaderInformation headerInformation, double value)
        {
            try
            {
                List<string> stringList = new List<string>();
                string stringToPrint = "";

                // Header
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref stringList);

                stringList.Add("");
                // Label padded to LeftSpacing (23) and ' R$ value' padded left to RightSpacing
                // (19), so the amount ends at column 42; e.g. 150 prints as ' R$ 150.00' in the
                // last ten columns.
                stringList.Add($"Suprimento: DINHEIRO".PadRight(PrinterConfiguration.LeftSpacing, ' ')
                             + (" R$ " + value.ToString("#0.00")).PadLeft(PrinterConfiguration.RightSpacing, ' '));
                stringList.Add("");

                PrintFooter(headerInformation.Footer, false, ref stringList);
                // Uses the two-argument FormatPrint overload rather than passing the three flags.
                _printerDevice.FormatPrint(ref stringToPrint, stringList);

                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(stringToPrint));
                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints the blind cashier closing report at 42 columns: title block, cashier data,
        /// totalizers, the detailed breakdown when IsPosDetailedClosing is set, the values reported
        /// per payment, differences when detailed, and optionally an item summary grouped by
        /// marketing classification. Everything goes into one stringToPrint and one write; a
        /// customer-credit report follows as a separate job when that section has payments.
        /// </summary>
        public Task<bool> PrintCashierClosure(CashierClosureRequestModel cashierClosureRequest)
        {
            try
            {
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;
                List<string> stringList = new List<string>();
                string stringToPrint = "";

                PrintHeader(cashierClosureRequest.Header, cashierClosureRequest.EmissionDate, false, ref stringList);

                // Title block framed by rows of asterisks and closed by a row of '='.
                stringList.Add("".PadRight(charactersNumberDefault, '*'));
                stringList.Add(StringHelper.FillRl(cashierClosureRequest.Header.TradingName, charactersNumberDefault));
                stringList.Add("".PadRight(charactersNumberDefault, '*'));
                stringList.Add(StringHelper.FillRl("Fechamento Cego de Caixa", charactersNumberDefault));
                stringList.Add("".PadRight(charactersNumberDefault, '='));

                // Cashier data: POS code, emission date with time, opening and movement dates day
                // first.
                stringList.Add($"POS: {cashierClosureRequest.Footer.PosCode}");
                stringList.Add($"Dt. Emissao: {cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")}");
                stringList.Add($"Dt. Abertura: {cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy")}");
                stringList.Add($"Dt. Movimento Ref.: {cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy")}");
                // The operator is shown by first name only (text before the first space) with the
                // login in parentheses; a null OperatorName leaves just ' (login)'.
                string operatorName = $"{cashierClosureRequest.Footer.OperatorName?.Split(' ').FirstOrDefault()} ({cashierClosureRequest.Footer.OperatorLogin})";
                stringList.Add($"Operador: {operatorName}");

                stringList.Add("".PadRight(charactersNumberDefault, '-'));
                stringList.Add(StringHelper.FillRl("Totalizadores", charactersNumberDefault));
                stringList.Add("".PadRight(charactersNumberDefault, '-'));

                // Positive amounts are formatted with grouping and two decimals and padded to 10
                // columns; zero or negative amounts print as a bare '0', which does not line up
                // with the padded figures.
                var cancelValue = cashierClosureRequest.CashierClosure.TotalValueSalesCanceled > 0 ? cashierClosureRequest.CashierClosure.TotalValueSalesCanceled.ToString("#,##0.00").PadLeft(10, ' ') : "0";
                var discountValue = cashierClosureRequest.CashierClosure.TotalDiscountValue > 0 ? cashierClosureRequest.CashierClosure.TotalDiscountValue.ToString("#,##0.00").PadLeft(10, ' ') : "0";

                stringList.Add($"Descontos...............: {discountValue} R$");
                stringList.Add($"Cancelamentos de Cupons.: {cancelValue} R$");
                stringList.Add($"Qtd Cupons Cancelados...: {cashierClosureRequest.CashierClosure.TotalSalesCanceled.ToString()}");


                // The detailed section lists system-side totals per payment and the cashier
                // summary; a blind closing leaves them out and shows only what was reported.
                if (cashierClosureRequest.IsPosDetailedClosing)
                {
                    List<string> paymentsResume = new List<string>();
                    foreach (var payment in cashierClosureRequest.CashierClosure.Payments)
                    {
                        var paymentFormName = payment.Name;
                        var totalValue = payment.Value.ToString("#,##0.00").PadLeft(10, ' ');

                        // '+ ' plus the name padded with dots to 22 gives a 24-character label,
                        // then ': ', a 10-column amount and ' R$': 39 columns. Longer names are
                        // not cut.
                        paymentFormName = $"+ {paymentFormName.PadRight(22, '.')}";
                        paymentsResume.Add($"{paymentFormName}: {totalValue} R$");
                    }

                    // The detail heading is added only when there were payments to list.
                    if (paymentsResume.Count > 0)
                    {
                        stringList.Add("".PadRight(charactersNumberDefault, '-'));
                        stringList.Add(StringHelper.FillRl("Detalhamento", charactersNumberDefault));
                        stringList.Add("".PadRight(charactersNumberDefault, '-'));
                        stringList.AddRange(paymentsResume);
                    }

                    stringList.Add("");

                    // Total in the drawer, then additional information: opening, supply and
                    // withdrawal amounts.
                    var totalValueDrawer = cashierClosureRequest.CashierClosure.TotalValueDrawer.ToString("#,##0.00").PadLeft(10, ' ');
                    stringList.Add($"= Total caixa...........: {totalValueDrawer} R$");

                    stringList.Add("".PadRight(charactersNumberDefault, '-'));
                    stringList.Add("Informações adicionais");

                    var openingValue = cashierClosureRequest.CashierClosure.OpeningCashValue.ToString("#,##0.00").PadLeft(10, ' ');
                    stringList.Add($"Abertura de Caixa.......: {openingValue} R$");
                    var supplyValue = cashierClosureRequest.CashierClosure.SupplierValue.ToString("#,##0.00").PadLeft(10, ' ');
                    stringList.Add($"Suprimento..............: {supplyValue} R$");
                    var withdralValue = cashierClosureRequest.CashierClosure.WithdrawalValue.ToString("#,##0.00").PadLeft(10, ' ');
                    stringList.Add($"Sangria.................: {withdralValue} R$");

                    // Revenue chain printed in order: gross revenue, service, tips, total sales,
                    // discounts and net revenue, each as a 10-column figure after a dotted label;
                    // the values are read as given, not computed here.
                    var totalGrossValue = cashierClosureRequest.CashierClosure.TotalGrossValue.ToString("#,##0.00").PadLeft(10, ' ');
                    stringList.Add($"(+)Faturamento Bruto....: {totalGrossValue} R$");

                    var totalServiceValue = cashierClosureRequest.CashierClosure.TotalServiceChargeValue.ToString("#,##0.00").PadLeft(10, ' ');
                    stringList.Add($"(-)Serviços.............: {totalServiceValue} R$");

                    var totalTipToWaiter = cashierClosureRequest.CashierClosure.TotalTipToWaiterValue.ToString("#,##0.00").PadLeft(10, ' ');
                    stringList.Add($"(-)Repique..............: {totalTipToWaiter} R$");

                    var totalSalesValue = cashierClosureRequest.CashierClosure.TotalSalesValue.ToString("#,##0.00").PadLeft(10, ' ');
                    stringList.Add($"(=)Total de Vendas......: {totalSalesValue} R$");

                    var discountTotalValue = cashierClosureRequest.CashierClosure.TotalDiscountValue.ToString("#,##0.00").PadLeft(10, ' ');
                    stringList.Add($"(-)Descontos............: {discountTotalValue} R$");

                    var subTotalValue = cashierClosureRequest.CashierClosure.SubTotalValue.ToString("#,##0.00").PadLeft(10, ' ');
                    stringList.Add($"(=)Faturamento liquido..: {subTotalValue} R$");

                    // Head count and average ticket only when the closing asks for them.
                    if (cashierClosureRequest.CashierClosure.PrintAverageTicketValues)
                    {
                        var headCount = cashierClosureRequest.CashierClosure.HeadCount.ToString().PadLeft(10, ' ');
                        stringList.Add($"Numero de pessoas.......:    {headCount}");

                        var avaregeTicketPerHead = cashierClosureRequest.CashierClosure.AverageTicketPerHead.ToString("#,##0.00").PadLeft(10, ' ');
                        stringList.Add($"Ticket Medio............: {avaregeTicketPerHead} R$");
                    }
                }

                // Both lists are filled in one pass over the payments; the reported values are
                // always printed, the differences only in a detailed closing.
                double totalInformed = 0;
                double totalDifference = 0;
                var valueDistributionList = new List<string>();
                var informedDifference = new List<string>();
                foreach (var payment in cashierClosureRequest.CashierClosure.Payments)
                {
                    // Names padded with dots to LeftSpacing - 2 = 21 columns.
                    var paymentFormName = payment.Name.PadRight(PrinterConfiguration.LeftSpacing - 2, '.');
                    valueDistributionList.Add($"{paymentFormName}: {payment.ReportedValue.ToString("#,##0.00").PadLeft(10, ' ')} R$");
                    totalInformed += payment.ReportedValue;

                    // A difference is the reported value minus the system value: reporting 95.00
                    // against 100.00 prints -5.00, and the total sums these signed differences.
                    informedDifference.Add($"{paymentFormName}: {(payment.ReportedValue - payment.Value).ToString("#,##0.00").PadLeft(10, ' ')} R$");
                    totalDifference += payment.ReportedValue - payment.Value;
                }

                stringList.Add("");
                stringList.Add(StringHelper.FillRl("Valores Informados no Fechamento", charactersNumberDefault));
                stringList.Add("".PadRight(charactersNumberDefault, '-'));

                stringList.AddRange(valueDistributionList);

                stringList.Add("".PadRight(charactersNumberDefault, '-'));
                var totalInformedValue = totalInformed.ToString("#,##0.00").PadLeft(10, ' ');
                // Total of reported values as a 10-column figure.
                stringList.Add($"Total Informado.........: {totalInformedValue} R$");

                if (cashierClosureRequest.IsPosDetailedClosing)
                {
                    stringList.Add("");
                    stringList.Add(StringHelper.FillRl("Diferencas Encontradas em Valores", charactersNumberDefault));
                    stringList.Add("".PadRight(charactersNumberDefault, '-'));

                    stringList.AddRange(informedDifference);

                    stringList.Add("".PadRight(charactersNumberDefault, '-'));
                    var totalDiffValue = totalDifference.ToString("#,##0.00").PadLeft(10, ' ');
                    stringList.Add($"Total Diferencas........: {totalDiffValue} R$");
                }


                // Summary columns: quantity in 8, description in 20 (42 - 22), value with ' R$'
                // padded left to 10, so an item row is 38 columns.
                var spacingColumn1 = 8;
                var spacingColumn2 = charactersNumberDefault - 22;

                // Item summary only when requested and there is at least one item; the Items[0]
                // read below relies on this check.
                if (cashierClosureRequest.PrintPosItemsSummary && cashierClosureRequest.CashierClosure.Items != null && cashierClosureRequest.CashierClosure.Items?.Count > 0)
                {

                    // The first part gets its own footer and is formatted now, so the summary
                    // follows as a second section with a footer of its own in the same write.
                    PrintFooter(cashierClosureRequest.Footer, false, ref stringList);
                    _printerDevice.FormatPrint(ref stringToPrint, stringList);

                    stringList = new List<string>();

                    var format = "#,###0.00";

                    double totalAmountMarketing = 0.00;
                    double totalAmountMarketingScale = 0.00;
                    double totalValueMarketing = 0.00;

                    // Starts from the first item's classification, which may belong to a combo;
                    // its heading is printed before the non-combo loop.
                    string previousName = cashierClosureRequest.CashierClosure.Items[0].RootMarketingClassificationName;

                    stringList.Add("".PadRight(charactersNumberDefault, '-'));
                    stringList.Add(StringHelper.FillRl("Resumo de vendas - Itens", charactersNumberDefault));
                    stringList.Add("".PadRight(charactersNumberDefault, '-'));

                    stringList.Add($"POS: {cashierClosureRequest.Footer.PosCode}");
                    stringList.Add($"Dt. Emissao: {cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")}");
                    stringList.Add($"Dt. Abertura: {cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy")}");
                    stringList.Add($"Dt. Movimento Ref.: {cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy")}");

                    stringList.Add("");

                    // Column caption of 12 + 20 + 7 characters; it is not built from the 8/20/10
                    // row columns.
                    stringList.Add($"{("Quant.").PadRight(12, ' ')}{("Descricao").PadRight(20, ' ')}{("Sub.Tot").PadLeft(7, ' ')}");

                    stringList.Add("");

                    if (!string.IsNullOrEmpty(previousName))
                    {
                        stringList.Add($"{previousName}");
                        stringList.Add("".PadRight(charactersNumberDefault, '-'));
                    }

                    // Groups by consecutive classification names: each change of name closes the
                    // previous group with a quantity and value subtotal, so items must arrive
                    // ordered by classification or a class shows up as several groups. Items with
                    // an empty classification are skipped entirely and count toward no total.
                    foreach (var marketing in cashierClosureRequest.CashierClosure.Items.Where(n => !n.IsCombo))
                    {
                        if (!string.IsNullOrEmpty(marketing.RootMarketingClassificationName))
                        {
                            // A null starting name is replaced by the first named item, so no
                            // empty group is closed.
                            if (previousName == null)
                                previousName = marketing.RootMarketingClassificationName;
                            // Closing a group: bar, subtotal row, its value added to the grand
                            // total, counters reset, then the new group's heading between bars.
                            if (previousName != marketing.RootMarketingClassificationName)
                            {
                                stringList.Add("".PadRight(charactersNumberDefault, '-'));
                                stringList.Add($"{totalAmountMarketing.ToString(format).PadRight(spacingColumn1, ' ')}" +
                                            $"{(previousName.Length > 18 ? previousName.Substring(0, 18).PadRight(spacingColumn2, ' ') : previousName.PadRight(spacingColumn2, ' '))}" +
                                            $"{($"{totalValueMarketing.ToString(format)} R$").PadLeft(10, ' ')}");
                                totalAmountMarketingScale += totalValueMarketing;

                                totalAmountMarketing = 0;
                                totalValueMarketing = 0.00;

                                previousName = marketing.RootMarketingClassificationName;
                                stringList.Add("".PadRight(charactersNumberDefault, '-'));
                                stringList.Add($"{previousName}");
                                stringList.Add("".PadRight(charactersNumberDefault, '-'));
                            }

                            // Item row: quantity padded to 8, description cut to 18 when over 20
                            // and padded to 20, value padded left to 10. A 19- or 20-character
                            // description is kept whole.
                            var strItem =
                                $"{marketing.Quantity.ToString(format).PadRight(spacingColumn1, ' ')}" +
                                $"{(marketing.Description.Length > 20 ? marketing.Description.Substring(0, 18).PadRight(spacingColumn2, ' ') : marketing.Description.PadRight(spacingColumn2, ' '))}" +
                                $"{($"{marketing.TotalValue.ToString(format)} R$").PadLeft(10, ' ')}";

                            stringList.Add($"{strItem}");

                            // Non-combo values are rounded to cents before they are summed.
                            totalValueMarketing += Math.Round(marketing.TotalValue, 2);
                            totalAmountMarketing += marketing.Quantity;
                        }
                    }

                    // The last open group gets its subtotal after the loop.
                    if (!string.IsNullOrEmpty(previousName))
                    {
                        stringList.Add("".PadRight(charactersNumberDefault, '-'));
                        stringList.Add($"{totalAmountMarketing.ToString(format).PadRight(spacingColumn1, ' ')}" +
                                    $"{(previousName.Length > 20 ? previousName.Substring(0, 18).PadRight(spacingColumn2, ' ') : previousName.PadRight(spacingColumn2, ' '))}" +
                                    $"{($"{totalValueMarketing.ToString(format)} R$").PadLeft(10, ' ')}");
                        stringList.Add("".PadRight(charactersNumberDefault, '-'));
                    }

                    // Adds the last group to the grand total and clears the counters for the combo
                    // section.
                    totalAmountMarketingScale += totalValueMarketing;
                    totalAmountMarketing = 0;
                    totalValueMarketing = 0.00;


                    // Combos get their own section with the same heading, grouping and subtotal
                    // rules.
                    if (cashierClosureRequest.CashierClosure.Items.Any(n => n.IsCombo))
                    {
                        stringList.Add(StringHelper.FillRl("Detalhes(Combos)", charactersNumberDefault));

                        stringList.Add("".PadRight(charactersNumberDefault, '-'));

                        stringList.Add($"{("Quant.").PadRight(12, ' ')}{("Descricao").PadRight(20, ' ')}{("Sub.Tot").PadLeft(7, ' ')}");

                        stringList.Add("");

                        // The combo section starts from the first combo's classification.
                        previousName = cashierClosureRequest.CashierClosure.Items.First(n => n.IsCombo).RootMarketingClassificationName;

                        if (!string.IsNullOrEmpty(previousName))
                        {
                            stringList.Add($"{previousName}");
                            stringList.Add("".PadRight(charactersNumberDefault, '-'));
                        }

                        foreach (var marketing in cashierClosureRequest.CashierClosure.Items.Where(n => n.IsCombo))
                        {
                            if (previousName == null)
                                previousName = marketing.RootMarketingClassificationName;

                            if (!string.IsNullOrEmpty(marketing.RootMarketingClassificationName))
                            {
                                if (previousName != marketing.RootMarketingClassificationName)
                                {
                                    stringList.Add("".PadRight(charactersNumberDefault, '-'));
                                    stringList.Add($"{totalAmountMarketing.ToString(format).PadRight(spacingColumn1, ' ')}" +
                                                $"{(previousName.Length > 18 ? previousName.Substring(0, 18).PadRight(spacingColumn2, ' ') : previousName.PadRight(spacingColumn2, ' '))}" +
                                                $"{($"{totalValueMarketing.ToString(format)} R$").PadLeft(10, ' ')}");
                                    totalAmountMarketingScale += totalValueMarketing;

                                    totalAmountMarketing = 0;
                                    totalValueMarketing = 0.00;

                                    previousName = marketing.RootMarketingClassificationName;
                                    stringList.Add("".PadRight(charactersNumberDefault, '-'));
                                    stringList.Add($"{previousName}");
                                    stringList.Add("".PadRight(charactersNumberDefault, '-'));
                                }

                                var strItem =
                                    $"{marketing.Quantity.ToString(format).PadRight(spacingColumn1, ' ')}" +
                                    $"{(marketing.Description.Length > 20 ? marketing.Description.Substring(0, 18).PadRight(spacingColumn2, ' ') : marketing.Description.PadRight(spacingColumn2, ' '))}" +
                                    $"{($"{marketing.TotalValue.ToString(format)} R$").PadLeft(10, ' ')}";

                                stringList.Add($"{strItem}");

                                // Combo values are summed without rounding.
                                totalValueMarketing += marketing.TotalValue;
                                totalAmountMarketing += marketing.Quantity;
                            }
                        }

                        if (!string.IsNullOrEmpty(previousName))
                        {
                            stringList.Add("".PadRight(charactersNumberDefault, '-'));
                            stringList.Add($"{totalAmountMarketing.ToString(format).PadRight(spacingColumn1, ' ')}" +
                                        $"{(previousName.Length > 20 ? previousName.Substring(0, 18).PadRight(spacingColumn2, ' ') : previousName.PadRight(spacingColumn2, ' '))}" +
                                        $"{($"{totalValueMarketing.ToString(format)} R$").PadLeft(10, ' ')}");

                            stringList.Add("".PadRight(charactersNumberDefault, '-'));
                        }

                        totalAmountMarketingScale += totalValueMarketing;
                        totalAmountMarketing = 0;
                        totalValueMarketing = 0.00;

                    }

                    stringList.Add("");
                    // Grand total over both sections, label padded to 20 and the value with ' R$'
                    // padded left to 10.
                    stringList.Add($"{"Total Geral........: ".PadRight(20, ' ')}{($"{totalAmountMarketingScale.ToString(format)} R$").PadLeft(10, ' ')}");
                    stringList.Add("");
                }

                // Footer for the report, or for the summary section when one was added, then one
                // write for everything.
                PrintFooter(cashierClosureRequest.Footer, false, ref stringList);
                _printerDevice.FormatPrint(ref stringToPrint, stringList);

                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(stringToPrint));

                // Customer-credit report as a separate job, only when that section has payments.
                if (cashierClosureRequest.CashierClosureCustomerCredit.Payments != null && cashierClosureRequest.CashierClosureCustomerCredit.Payments?.Count > 0)
                {
                    PrintCashierClosureCustomerCredit(cashierClosureRequest);
                }

                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints the closing report for sales paid with customer credit at 42 columns: title
        /// block, cashier data, coupon count and discount, debited values per payment with their
        /// total, and optionally the same classification summary as PrintCashierClosure. It returns
        /// nothing and swallows any exception, so a failure here never reaches the caller.
        /// </summary>
        public void PrintCashierClosureCustomerCredit(CashierClosureRequestModel cashierClosureRequest)
        {
            try
            {
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;
                List<string> stringList = new List<string>();
                string stringToPrint = "";
                PrintHeader(cashierClosureRequest.Header, cashierClosureRequest.EmissionDate, false, ref stringList);

                stringList.Add("".PadRight(charactersNumberDefault, '*'));
                stringList.Add(StringHelper.FillRl(cashierClosureRequest.Header.TradingName, charactersNumberDefault));
                stringList.Add("".PadRight(charactersNumberDefault, '*'));
                stringList.Add(StringHelper.FillRl("Fechamento  de Caixa", charactersNumberDefault));
                stringList.Add(StringHelper.FillRl("*Vendas por credito de cliente*", charactersNumberDefault));
                stringList.Add("".PadRight(charactersNumberDefault, '='));

                stringList.Add("POS: " + cashierClosureRequest.Footer.PosCode);
                stringList.Add("Dt. Emissao: " + cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
                stringList.Add("Dt. Abertura: " + cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy"));
                stringList.Add("Dt. Movimento Ref.: " + cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy"));
                // Same first-name-plus-login form as the main closing report.
                var operatorName = cashierClosureRequest.Footer.OperatorName?.Split(' ').FirstOrDefault();
                var fantasyName = operatorName + " (" + cashierClosureRequest.Footer.OperatorLogin + ")";
                stringList.Add("Operador: " + fantasyName);

                stringList.Add("".PadRight(charactersNumberDefault, '-'));
                stringList.Add(StringHelper.FillRl("Totalizadores", charactersNumberDefault));
                stringList.Add("".PadRight(charactersNumberDefault, '-'));


                // Coupon count, then the discount following the same 'bare 0 when not positive'
                // rule as the main closing.
                stringList.Add("Qtd Cupons .................: " + cashierClosureRequest.CashierClosureCustomerCredit.TotalSales.ToString());

                var discountValue = cashierClosureRequest.CashierClosureCustomerCredit.TotalDiscountValue > 0 ? cashierClosureRequest.CashierClosureCustomerCredit.TotalDiscountValue.ToString("#,##0.00").PadLeft(10, ' ') : "0";
                stringList.Add("Descontos...................: " + discountValue + " R$");

                double totalInformed = 0;

                var valueDistributionList = new List<string>();

                // Debited values per payment, names dotted to 21 columns; the total is the plain
                // sum of Value.
                foreach (var payment in cashierClosureRequest.CashierClosureCustomerCredit.Payments)
                {
                    var paymentFormName = payment.Name.PadRight(PrinterConfiguration.LeftSpacing - 2, '.');
                    valueDistributionList.Add(paymentFormName + ": " + payment.Value.ToString("#,##0.00").PadLeft(10, ' ') + " R$");
                    totalInformed += payment.Value;

                }

                stringList.Add("");
                stringList.Add(StringHelper.FillRl("Valores totais de creditos debitados", charactersNumberDefault));
                stringList.Add("".PadRight(charactersNumberDefault, '-'));

                stringList.AddRange(valueDistributionList);

                stringList.Add("".PadRight(charactersNumberDefault, '-'));
                var totalInformedValue = totalInformed.ToString("#,##0.00").PadLeft(10, ' ');
                stringList.Add("Total.......................: " + totalInformedValue + " R$");

                var spacingColumn1 = 8;
                var spacingColumn2 = charactersNumberDefault - 22;

                // The summary needs both the flag and at least one item; null Items makes the
                // count comparison false and skips it.
                if (cashierClosureRequest.PrintPosItemsSummary)
                {
                    if (cashierClosureRequest.CashierClosureCustomerCredit.Items?.Count > 0)
                    {

                        // As in the main closing, the first part is closed with its own footer
                        // before the summary starts.
                        PrintFooter(cashierClosureRequest.Footer, false, ref stringList);
                        _printerDevice.FormatPrint(ref stringToPrint, stringList);

                        stringList = new List<string>();

                        var format = "#,###0.00";

                        Double totalAmountMarketing = 0.00;
                        Double totalAmountMarketingScale = 0.00;
                        Double totalValueMarketing = 0.00;

                        // Same grouping by consecutive classification names as in
                        // PrintCashierClosure, including skipping unnamed items, cutting long
                        // descriptions and rounding only non-combo values.
                        string previousName = cashierClosureRequest.CashierClosureCustomerCredit.Items[0].RootMarketingClassificationName;

                        stringList.Add("".PadRight(charactersNumberDefault, '-'));
                        stringList.Add(StringHelper.FillRl("Resumo de vendas - Itens", charactersNumberDefault));
                        stringList.Add("".PadRight(charactersNumberDefault, '-'));
                        stringList.Add("Quant.".PadRight(12, ' ') + "Descricao".PadRight(20, ' ') + "Sub.Tot".PadLeft(7, ' '));
                        stringList.Add("");
                        if (!string.IsNullOrEmpty(previousName))
                        {
                            stringList.Add($"{previousName}");
                            stringList.Add("".PadRight(charactersNumberDefault, '-'));
                        }

                        foreach (var marketing in cashierClosureRequest.CashierClosureCustomerCredit.Items.Where(n => !n.IsCombo))
                        {
                            if (!string.IsNullOrEmpty(marketing.RootMarketingClassificationName))
                            {
                                if (previousName == null)
                                    previousName = marketing.RootMarketingClassificationName;
                                if (previousName != marketing.RootMarketingClassificationName)
                                {
                                    stringList.Add("".PadRight(charactersNumberDefault, '-'));
                                    string piece1 = totalAmountMarketing.ToString(format).PadRight(spacingColumn1, ' ');
                                    string piece2 = previousName.Length > 18 ? previousName.Substring(0, 18).PadRight(spacingColumn2, ' ') : previousName.PadRight(spacingColumn2, ' ');
                                    string piece3 = (totalValueMarketing.ToString(format) + " R$").PadLeft(10, ' ');
                                    stringList.Add(piece1 + piece2 + piece3);
                                    totalAmountMarketingScale += totalValueMarketing;

                                    totalAmountMarketing = 0;
                                    totalValueMarketing = 0.00;

                                    previousName = marketing.RootMarketingClassificationName;
                                    stringList.Add("".PadRight(charactersNumberDefault, '-'));
                                    stringList.Add($"{previousName}");
                                    stringList.Add("".PadRight(charactersNumberDefault, '-'));
                                }

                                string piece1Item = marketing.Quantity.ToString(format).PadRight(spacingColumn1, ' ');
                                string piece2Item = marketing.Description.Length > 20 ? marketing.Description.Substring(0, 18).PadRight(spacingColumn2, ' ') : marketing.Description.PadRight(spacingColumn2, ' ');
                                string piece3Item = (marketing.TotalValue.ToString(format) + " R$").PadLeft(10, ' ');
                                var strItem = piece1Item + piece2Item + piece3Item;

                                stringList.Add($"{strItem}");

                                totalValueMarketing += Math.Round(marketing.TotalValue, 2);
                                totalAmountMarketing += marketing.Quantity;
                            }
                        }

                        if (!string.IsNullOrEmpty(previousName))
                        {
                            string piece1Item = totalAmountMarketing.ToString(format).PadRight(spacingColumn1, ' ');
                            string piece2Item = previousName.Length > 20 ? previousName.Substring(0, 18).PadRight(spacingColumn2, ' ') : previousName.PadRight(spacingColumn2, ' ');
                            string piece3Item = (totalValueMarketing.ToString(format) + " R$").PadLeft(10, ' ');
                            stringList.Add("".PadRight(charactersNumberDefault, '-'));
                            stringList.Add(piece1Item + piece2Item + piece3Item);
                            stringList.Add("".PadRight(charactersNumberDefault, '-'));
                        }

                        totalAmountMarketingScale += totalValueMarketing;
                        totalAmountMarketing = 0;
                        totalValueMarketing = 0.00;


                        if (cashierClosureRequest.CashierClosureCustomerCredit.Items.Any(n => n.IsCombo))
                        {
                            stringList.Add(StringHelper.FillRl("Detalhes(Combos)", charactersNumberDefault));

                            stringList.Add("".PadRight(charactersNumberDefault, '-'));

                            stringList.Add("Quant.".PadRight(12, ' ') + "Descricao".PadRight(20, ' ') + "Sub.Tot".PadLeft(7, ' '));

                            stringList.Add("");

                            previousName = cashierClosureRequest.CashierClosureCustomerCredit.Items.First(n => n.IsCombo).RootMarketingClassificationName;

                            if (!string.IsNullOrEmpty(previousName))
                            {
                                stringList.Add($"{previousName}");
                                stringList.Add("".PadRight(charactersNumberDefault, '-'));
                            }

                            foreach (var marketing in cashierClosureRequest.CashierClosureCustomerCredit.Items.Where(n => n.IsCombo))
                            {
                                if (previousName == null)
                                    previousName = marketing.RootMarketingClassificationName;

                                if (!string.IsNullOrEmpty(marketing.RootMarketingClassificationName))
                                {
                                    if (previousName != marketing.RootMarketingClassificationName)
                                    {
                                        stringList.Add("".PadRight(charactersNumberDefault, '-'));
                                        string piece1 = totalAmountMarketing.ToString(format).PadRight(spacingColumn1, ' ');
                                        string piece2 = previousName.Length > 18 ? previousName.Substring(0, 18).PadRight(spacingColumn2, ' ') : previousName.PadRight(spacingColumn2, ' ');
                                        string piece3 = (totalValueMarketing.ToString(format) + " R$").PadLeft(10, ' ');
                                        stringList.Add(piece1 + piece2 + piece3);
                                        totalAmountMarketingScale += totalValueMarketing;

                                        totalAmountMarketing = 0;
                                        totalValueMarketing = 0.00;

                                        previousName = marketing.RootMarketingClassificationName;
                                        stringList.Add("".PadRight(charactersNumberDefault, '-'));
                                        stringList.Add($"{previousName}");
                                        stringList.Add("".PadRight(charactersNumberDefault, '-'));
                                    }

                                    string piece1Item = marketing.Quantity.ToString(format).PadRight(spacingColumn1, ' ');
                                    string piece2Item = marketing.Description.Length > 20 ? marketing.Description.Substring(0, 18).PadRight(spacingColumn2, ' ') : marketing.Description.PadRight(spacingColumn2, ' ');
                                    string piece3Item = (marketing.TotalValue.ToString(format) + " R$").PadLeft(10, ' ');
                                    var strItem = piece1Item + piece2Item + piece3Item;
                                    stringList.Add($"{strItem}");

                                    totalValueMarketing += marketing.TotalValue;
                                    totalAmountMarketing += marketing.Quantity;
                                }
                            }

                            if (!string.IsNullOrEmpty(previousName))
                            {
                                string piece1Item = totalAmountMarketing.ToString(format).PadRight(spacingColumn1, ' ');
                                string piece2Item = previousName.Length > 20 ? previousName.Substring(0, 18).PadRight(spacingColumn2, ' ') : previousName.PadRight(spacingColumn2, ' ');
                                string piece3Item = (totalValueMarketing.ToString(format) + " R$").PadLeft(10, ' ');
                                stringList.Add("".PadRight(charactersNumberDefault, '-'));
                                stringList.Add(piece1Item + piece2Item + piece3Item);
                                stringList.Add("".PadRight(charactersNumberDefault, '-'));
                            }

                            // Only the grand total is updated after the combo section; the
                            // counters are not read again.
                            totalAmountMarketingScale += totalValueMarketing;
                        }


                        stringList.Add("");
                        stringList.Add($"{"Total Geral..................: ".PadRight(20, ' ')}{($"{totalAmountMarketingScale.ToString(format)} R$").PadLeft(10, ' ')}");
                        stringList.Add("");
                    }
                }

                PrintFooter(cashierClosureRequest.Footer, false, ref stringList);
                _printerDevice.FormatPrint(ref stringToPrint, stringList);
                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(stringToPrint));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Prints a cash supply slip at normal width: header, date, amount line, the supply index
        /// and footer. Returns true after the write, or false on any exception.
        /// </summary>
        public Task<bool> PrintSupply(HeaderInformation headerInformation, double value, int index)
        {
            try
            {
                List<string> stringList = new List<string>();
                string stringToPrint = "";

                // Header
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref stringList);

                stringList.Add($"{headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")}");

                stringList.Add("");
                // Same 23 + 19 split as the opening slip, so the amount ends at column 42.
                stringList.Add($"Suprimento: DINHEIRO".PadRight(PrinterConfiguration.LeftSpacing, ' ')
                             + (" R$ " + value.ToString("#0.00")).PadLeft(PrinterConfiguration.RightSpacing, ' '));

                stringList.Add("");
                // index is printed as the supply's sequence number after a label.
                stringList.Add("Suprimento : " + index);

                PrintFooter(headerInformation.Footer, false, ref stringList);
                _printerDevice.FormatPrint(ref stringToPrint, stringList);

                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(stringToPrint));
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints a cash withdrawal slip at normal width: header, date, amount line, observation,
        /// the withdrawal index and footer.
        /// </summary>
        public Task<bool> PrintWithdrawal(HeaderInformation headerInformation, double value, string observation, int index)
        {
            try
            {
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;
                List<string> stringList = new List<string>();
                string stringToPrint = "";

                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref stringList);
                stringList.Add($"{headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")}");
                stringList.Add("");
                stringList.Add($"Sangria: DINHEIRO".PadRight(PrinterConfiguration.LeftSpacing, ' ')
                             + (" R$ " + value.ToString("#0.00")).PadLeft(PrinterConfiguration.RightSpacing, ' '));
                // Observations longer than a line are chunked into 42-character lines without the
                // 'Observacao: ' label; shorter ones get the label. Example: 100 characters give
                // lines of 42, 42 and 16. Because the loop runs while i <= Length, a length that
                // is an exact multiple, such as 84, ends with an empty line. A null observation
                // throws and the method returns false.
                if (observation.Length > charactersNumberDefault)
                {
                    for (int i = 0; i <= observation.Length; i += charactersNumberDefault)
                    {
                        stringList.Add(i + charactersNumberDefault <= observation.Length ?
                            observation.Substring(i, charactersNumberDefault) : observation.Substring(i, observation.Length - i));
                    }
                }
                else
                {
                    stringList.Add("Observacao: " + observation);
                }

                stringList.Add("");
                // Withdrawal sequence number, then a blank line before the footer.
                stringList.Add("Sangria : " + index);
                stringList.Add("");
                PrintFooter(headerInformation.Footer, false, ref stringList);
                _printerDevice.FormatPrint(ref stringToPrint, stringList);

                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(stringToPrint));
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }

        public Task<bool> PrintRawText(string text)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints the promotion slip showing how much the customer saved; the sale methods call it
        /// after a receipt with a positive promotional discount. Exceptions are swallowed so the
        /// sale result is not affected.
        /// </summary>
        public void PrintPromotion(HeaderInformation headerInformation, double value)
        {
            try
            {
                List<string> stringList = new List<string>();
                string stringToPrint = "";

                // Header
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref stringList);

                stringList.Add($"{headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")}");
                stringList.Add("");
                stringList.Add("PARABENS!!!");
                // Label padded to 23 and ' R$ value' padded left to 19, filling 42 columns.
                stringList.Add($"VOCE ECONOMIZOU: ".PadRight(PrinterConfiguration.LeftSpacing, ' ')
                             + (" R$ " + value.ToString("#0.00")).PadLeft(PrinterConfiguration.RightSpacing, ' '));
                stringList.Add("");

                PrintFooter(headerInformation.Footer, false, ref stringList);
                _printerDevice.FormatPrint(ref stringToPrint, stringList);

                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(stringToPrint));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Appends the store header to the caller's list: trading name, date and time, address, and
        /// the CNPJ/state registration line, at the condensed or normal width as condensed says. It
        /// only adds lines; the caller formats them.
        /// </summary>
        public void PrintHeader(HeaderModel header, DateTime emissionDateTime, bool condensed, ref List<string> stringList)
        {
            int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;
            int charactersNumberCondensed = PrinterConfiguration.CharactersNumberCondensed;

            stringList.Add(StringHelper.FillRl(header.TradingName, condensed ? charactersNumberCondensed : charactersNumberDefault));
            // The date line always uses the condensed width, whatever condensed says.
            stringList.Add(StringHelper.FillRl(emissionDateTime.ToString("dd/MM/yyyy HH:mm:ss"), charactersNumberCondensed
                ));
            // Address assembled from its parts with fixed separators; null parts concatenate as
            // empty text.
            var address = header.Addresses + "," + header.ZipCode + "-" + header.Neighborhood + ", " + header.CityName + "/" + header.StateRegistration;
            // Addresses wider than the line are split once: width - 1 characters on the first line
            // and the rest on the second, however long. E.g. 60 characters at width 42 give 41 and
            // 19.
            if (address.Length > (condensed ? charactersNumberCondensed : charactersNumberDefault))
            {
                int maxLenght = condensed ? charactersNumberCondensed : charactersNumberDefault;
                stringList.Add(address.Substring(0, maxLenght - 1));
                stringList.Add(address.Substring(maxLenght - 1, address.Length - (maxLenght - 1)));
            }
            else
            {
                stringList.Add(address);
            }

            // CNPJ padded to the left spacing and the state registration padded left to the right
            // spacing minus one: 23 + 18 = 41 columns normal, 30 + 25 = 55 condensed. A null state
            // registration leaves only the CNPJ part.
            stringList.Add($"CNPJ:{(header.Cnpj)}".PadRight(condensed ? PrinterConfiguration.LeftSpacingCondensed : PrinterConfiguration.LeftSpacing, ' ')
                          + header.StateRegistration?.PadLeft(condensed ? PrinterConfiguration.RightSpacingCondensed - 1 : PrinterConfiguration.RightSpacing - 1, ' '));
        }

        /// <summary>
        /// Appends the footer: bar, POS version and code, operator, the brand line, then the list
        /// goes through Guilhotine with GuilhotineLines. Callers format the list after this call,
        /// so the cut lines end the job.
        /// </summary>
        public void PrintFooter(FooterModel footer, bool condensed, ref List<string> stringList)
        {
            int charactersNumberCondensed = PrinterConfiguration.CharactersNumberCondensed;
            int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;

            stringList.Add("".PadRight(condensed ? charactersNumberCondensed : charactersNumberDefault, '-'));

            // First word of the operator's name with the login in parentheses; a null OperatorName
            // leaves ' (login)'.
            var operatorName = footer.OperatorName?.Split(' ').FirstOrDefault();
            var fantasyName = operatorName + " (" + footer.OperatorLogin + ")";

            // POS line split: 20 + 36 columns condensed, 17 + 25 normal, so the code ends at the
            // last column. PosCode must not be null because Trim is called on it.
            if (condensed)
            {
                stringList.Add(("POS vrs." + footer.PosVersion).PadRight(20, ' ') + ("POS:" + footer.PosCode.Trim()).PadLeft(charactersNumberCondensed - 20, ' '));
            }
            else
            {
                stringList.Add(("POS vrs." + footer.PosVersion).PadRight(17, ' ') + ("POS:" + footer.PosCode.Trim()).PadLeft(charactersNumberDefault - 17, ' '));
            }

            stringList.Add("Operador: " + fantasyName);

            // Brand line uses the configured spacing pairs, 23 + 19 or 30 + 26, filling the line.
            stringList.Add("DRABERIX".PadRight(condensed ? PrinterConfiguration.LeftSpacingCondensed : PrinterConfiguration.LeftSpacing, ' ')
                          + "www.vendor.example".PadLeft(condensed ? PrinterConfiguration.RightSpacingCondensed : PrinterConfiguration.RightSpacing, ' '));

            _printerDevice.Guilhotine(PrinterConfiguration.GuilhotineLines, ref stringList);
        }

        /// <summary>
        /// Maps a payment group or name to its printed label. Matching ignores case through ToUpper
        /// and accepts underscore or space spellings; anything unmatched prints as 'Outros'. A null
        /// name throws.
        /// </summary>
        public string ConvertFiscalPaymentName(string paymentFormName)
        {
            switch (paymentFormName.ToUpper())
            {
                case "DINHEIRO":
                    return "Dinheiro";

                case "CHEQUE":
                    return "Cheque";

                case "CARTAO_CREDITO":
                case "CARTAO CREDITO":
                case "CARTAO DE CREDITO":
                    return "Cartao de Credito";

                case "CARTAO_DEBITO":
                case "CARTAO DEBITO":
                case "CARTAO DE DEBITO":
                    return "Cartao de Debito";

                case "CREDITO_LOJA":
                case "CREDITO LOJA":
                    return "Credito Loja";

                case "VALE_ALIMENTACAO":
                case "VALE ALIMENTACAO":
                    return "Vale Alimentacao";

                case "VALE_REFEICAO":
                case "VALE REFEICAO":
                    return "Vale Refeicao";

                case "VALE_PRESENTE":
                case "VALE PRESENTE":
                    return "Vale Presente";

                case "VALE_COMBUSTIVEL":
                case "VALE COMBUSTIVEL":
                    return "Vale Combustivel";
            }

            return "Outros";
        }

        /// <summary>
        /// Prints a production ticket for a remote printing package at 42 columns: optional
        /// cancellation banner, title and description, print time and origin, the item list with
        /// combos grouped, the package observation, and a repeat of title and description with
        /// password and consumer name, then the cut. Title, items, observation and the closing
        /// block are formatted with the tall flag.
        /// </summary>
        public Task<bool> PrintRemotePackage(RemotePrintingPackage package)
        {
            try
            {
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;
                var footerBar = $"".PadRight(charactersNumberDefault, '-');
                string printDetails = "";
                // Description built by StringHelper.PackageSubTitleDescription from the package
                // type, POS code and creator, shown under the title at both ends of the ticket.
                var packageTypeDescription = StringHelper.PackageSubTitleDescription(package.PackageType.ToString(), package.PosCode, package.CreatedBy);

                List<string> stringToPrintList = new List<string>();
                // Cancelled packages start with a warning block formatted on its own with the tall
                // flag.
                if (package.IsCancel)
                {
                    _printerDevice.FormatPrint(ref printDetails, new List<string> { StringHelper.FillRl("***ATENÇÃO***", charactersNumberDefault),
                                                StringHelper.FillRl("***CANCELAMENTO DE ITENS***", charactersNumberDefault) }, true, false, false);
                }

                // KDS packages start the title block with a released-order line.
                if (package.Origin == "KDS")
                {
                    stringToPrintList = new List<string>{
                            StringHelper.FillRl("Pedido Liberado", charactersNumberDefault),
                        };
                }
                stringToPrintList.Add(StringHelper.FillRl(package.Title ?? "", charactersNumberDefault));
                stringToPrintList.Add(StringHelper.FillRl(packageTypeDescription, charactersNumberDefault));

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                // Print time as day/month and hours:minutes; the origin line is added unless the
                // origin is empty or KDS.
                stringToPrintList = new List<string>
                {
                    footerBar,
                    "Impressao: "+ package.CreatedOn.ToString("dd/MM - HH:mm")
                };
                if (!string.IsNullOrEmpty(package.Origin) && package.Origin != "KDS")
                {
                    stringToPrintList.Add("Origem: " + package.Origin);
                }
                stringToPrintList.Add(footerBar);

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                stringToPrintList = new List<string>();

                // comboId is the combo currently being printed (0 for none); hasItemInPreviousLoop
                // tells whether any item was printed yet, and hasNewLine asks for a blank line
                // before the next item that is not in a combo.
                var comboId = 0;
                var hasItemInPreviousLoop = false;
                var hasNewLine = false;
                foreach (var remoteItem in package.Items)
                {
                    // An item belongs to a combo only when it has both a non-zero ComboId and a
                    // combo name.
                    if (remoteItem.ComboId != 0 && !string.IsNullOrEmpty(remoteItem.ComboName))
                    {
                        // Names that with a 5-character prefix would pass the line are cut to 42 -
                        // (length + 6 - 42) characters, capped at the length. A 40-character name
                        // keeps 38, which with a '1 X ' prefix fills 42 columns; a 50-character
                        // name keeps 28.
                        var lenghtDifference = remoteItem.ComboName.Length + 5 > charactersNumberDefault ? (remoteItem.ComboName.Length + 6 - charactersNumberDefault) : 0;

                        // The combo heading is printed once, when ComboId differs from the
                        // previous combo item's, so a combo's items must be consecutive to share
                        // one heading.
                        if (comboId != remoteItem.ComboId)
                        {
                            // Blank line between an earlier combo or item and the new combo
                            // heading; | evaluates both sides but gives the same result as || for
                            // these booleans.
                            if (comboId > 0 | hasItemInPreviousLoop)
                            {
                                stringToPrintList.Add("");
                            }
                            // Combo heading: combo quantity (up to three decimals, none when
                            // whole), ' X ' and the name.
                            stringToPrintList.Add(lenghtDifference > 0 ? $"{(remoteItem.ComboQuantity).ToString("#0.###")} X " + remoteItem.ComboName.Substring(0, Math.Min(charactersNumberDefault - lenghtDifference, remoteItem.ComboName.Length)) : $"{(remoteItem.ComboQuantity).ToString("#0.###")} X " + remoteItem.ComboName);
                            if (!string.IsNullOrEmpty(remoteItem.ComboObservation))
                            {
                                stringToPrintList.Add("  ** " + remoteItem.ComboObservation);
                            }
                        }

                        // The product line is left out when it has the same name as its combo,
                        // ignoring case and surrounding spaces.
                        if (remoteItem.ComboName.Trim().ToLower() != remoteItem.ProductName.Trim().ToLower())
                        {
                            var productLength = remoteItem.ProductName.Length + 5 > charactersNumberDefault ? (remoteItem.ProductName.Length + 6 - charactersNumberDefault) : 0;
                            // Quantity display: with one of each the line is ' >>' and the name;
                            // with product quantity 1 in a larger combo it is ' >> ' and the name;
                            // otherwise the quantity and ' X ' come first. The quantity shown is
                            // the product's own, not multiplied by the combo quantity.
                            if (remoteItem.Quantity == 1 && remoteItem.ComboQuantity == 1)
                            {
                                stringToPrintList.Add($" >>" + (productLength > 0 ? remoteItem.ProductName.Substring(0, Math.Min(charactersNumberDefault - productLength, remoteItem.ProductName.Length)) : remoteItem.ProductName));
                            }
                            else
                            {
                                var qty = remoteItem.Quantity;
                                if (qty == 1)
                                {
                                    stringToPrintList.Add($" >> " + (productLength > 0 ? remoteItem.ProductName.Substring(0, Math.Min(charactersNumberDefault - productLength, remoteItem.ProductName.Length)) : remoteItem.ProductName));
                                }
                                else
                                {
                                    stringToPrintList.Add($" >> {qty.ToString("#0.###")} X " + (productLength > 0 ? remoteItem.ProductName.Substring(0, Math.Min(charactersNumberDefault - productLength, remoteItem.ProductName.Length)) : remoteItem.ProductName));
                                }
                            }
                        }

                        // Notes whose type is set are joined into one list entry, each as '  **
                        // type name' followed by a newline and a space; the last two characters
                        // are cut afterwards. Two notes give '  ** A a\n   ** B b' as one entry
                        // with an embedded line break.
                        if (remoteItem.ProductNoteList?.Count > 0)
                        {
                            string strNote = string.Empty;
                            var newLine = false;

                            foreach (var note in remoteItem.ProductNoteList)
                            {
                                if (!string.IsNullOrEmpty(note.ProductNoteType))
                                {
                                    strNote += $"  ** {note.ProductNoteType} {note.ProductNoteName}\n ";
                                    newLine = true;
                                }
                            }

                            strNote = newLine ? strNote.Substring(0, strNote.Length - 2) : strNote;

                            if (!string.IsNullOrEmpty(strNote)) stringToPrintList.Add(strNote);
                        }


                        if (!string.IsNullOrEmpty(remoteItem.Observation))
                        {
                            stringToPrintList.Add("  ** " + remoteItem.Observation);
                        }

                        // Marks that a combo was printed, so the next standalone item gets a blank
                        // line first.
                        hasNewLine = true;
                        comboId = remoteItem.ComboId;
                        hasItemInPreviousLoop = true;
                    }
                    else
                    {
                        if (hasNewLine)
                        {
                            stringToPrintList.Add("");
                            hasNewLine = false;
                        }

                        // Standalone item: quantity, ' x ' and the name, cut by the same rule as
                        // combo names.
                        var lenghtDifference = remoteItem.ProductName.Length + 5 > charactersNumberDefault ? (remoteItem.ProductName.Length + 6 - charactersNumberDefault) : 0;
                        stringToPrintList.Add($"{remoteItem.Quantity.ToString("#0.###")} x " + (lenghtDifference > 0 ? remoteItem.ProductName.Substring(0, Math.Min(charactersNumberDefault - lenghtDifference, remoteItem.ProductName.Length)) : remoteItem.ProductName));

                        if (remoteItem.ProductNoteList?.Count > 0)
                        {
                            string strNote = string.Empty;
                            var newLine = false;

                            foreach (var note in remoteItem.ProductNoteList)
                            {
                                if (!string.IsNullOrEmpty(note.ProductNoteType))
                                {
                                    // Standalone notes use '** ' without the leading indent the
                                    // combo notes have.
                                    strNote += $"** {note.ProductNoteType} {note.ProductNoteName}\n ";
                                    newLine = true;
                                }
                            }

                            strNote = newLine ? strNote.Substring(0, strNote.Length - 2) : strNote;

                            if (!string.IsNullOrEmpty(strNote)) stringToPrintList.Add(strNote);
                        }

                        if (!string.IsNullOrEmpty(remoteItem.Observation))
                        {
                            stringToPrintList.Add("  ** " + remoteItem.Observation);
                        }

                        hasItemInPreviousLoop = true;
                    }
                }

                // All item lines go out with the tall flag.
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                stringToPrintList = new List<string> { footerBar };
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                stringToPrintList = new List<string>();
                // The package observation is printed only when it is neither null nor blank after
                // trimming trailing whitespace.
                if (package.Observation?.TrimEnd().Length > 0)
                {
                    stringToPrintList.Add(StringHelper.FillRl("OBSERVACAO", charactersNumberDefault));
                    stringToPrintList.Add(package.Observation);

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                    stringToPrintList = new List<string>
                    {
                        footerBar
                    };
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                    stringToPrintList = new List<string>();
                }

                // Closing block: cancellation line when cancelled, title, description, then the
                // order password and consumer name when present.
                if (package.IsCancel)
                {
                    stringToPrintList.Add(StringHelper.FillRl("***CANCELAMENTO DE ITENS***", charactersNumberDefault));
                }

                if (package.Origin == "KDS")
                {
                    stringToPrintList = new List<string>{
                            StringHelper.FillRl("Pedido Liberado", charactersNumberDefault),
                        };
                }
                stringToPrintList.Add(StringHelper.FillRl(package.Title ?? "", charactersNumberDefault));
                stringToPrintList.Add(StringHelper.FillRl(packageTypeDescription, charactersNumberDefault));
                if (!string.IsNullOrEmpty(package.PasswordOrder))
                {
                    stringToPrintList.Add("#SENHA: " + package.PasswordOrder);
                }
                if (!string.IsNullOrEmpty(package.ConsumerName))
                {
                    stringToPrintList.Add("#NOME: " + package.ConsumerName);
                }

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                stringToPrintList = new List<string>();

                // A new empty list receives the cut lines from Guilhotine and is formatted last.
                _printerDevice.Guilhotine(PrinterConfiguration.GuilhotineLines, ref stringToPrintList);
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));

                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        public Task<bool> OpenDrawer()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints a cancellation slip for a card or table at 42 columns: tall heading with its
        /// code, date, POS and operator, the item list, a tall total with the heading repeated,
        /// then the cut.
        /// </summary>
        public Task<bool> PrintCancelOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck)
        {
            try
            {
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;
                var footerBar = $"".PadRight(charactersNumberDefault, '-');
                List<string> stringToPrintList = new List<string>();
                string printDetails = "";
                // Group checks are labelled as tables and others as cards, each followed by
                // OrderCheckCode.
                string tableNumber = orderCheck.IsGroupCheck ? "MESA: " : "CARTAO: ";
                string strTableNumber = tableNumber + orderCheck.OrderCheckCode;


                stringToPrintList.Add(StringHelper.FillRl("CANCELAMENTO " + strTableNumber, charactersNumberDefault));
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                stringToPrintList = new List<string>
                {
                    StringHelper.FillRl($"( {headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")} )", charactersNumberDefault),
                    "POS:" + headerInformation.Footer.PosCode
                };

                // Operator line only when there is a card code or table number above zero.
                if (orderCheck.OrderCheckCode > 0 || orderCheck.TableNumber > 0)
                {
                    var operatorName = headerInformation.Footer.OperatorName?.Split(' ').FirstOrDefault();
                    var fantasyName = operatorName + " (" + headerInformation.Footer.OperatorLogin + ")";
                    stringToPrintList.Add("Operador: " + fantasyName);
                }
                stringToPrintList.Add(footerBar);
                stringToPrintList.Add("ITENS:");

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                stringToPrintList = new List<string>();
                if (orderCheck.Items?.Count > 0)
                {
                    foreach (var orderCheckItem in orderCheck.Items)
                    {
                        // Short names cut to 26 characters; quantity printed with two to three
                        // decimals.
                        var productName = orderCheckItem.ProductShortName.Length > 26 ? orderCheckItem.ProductShortName.Substring(0, 26) : orderCheckItem.ProductShortName;
                        stringToPrintList.Add($"{orderCheckItem.Quantity.ToString("#0.00#")} x " + productName);
                    }
                }
                stringToPrintList.Add(footerBar);

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                // Total and the repeated heading share one batch with the tall flag.
                stringToPrintList = new List<string>
                {
                    StringHelper.FillRl("TOTAL R$: " + orderCheck.TotalValue.ToString("#0.00"), charactersNumberDefault),
                    "",
                    StringHelper.FillRl("CANCELAMENTO "+strTableNumber, charactersNumberDefault)
                };
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                stringToPrintList = new List<string>();
                _printerDevice.Guilhotine(PrinterConfiguration.GuilhotineLines, ref stringToPrintList);
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));
                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints the bill of one card or table at 42 columns: store name and CNPJ, tall table/card
        /// line, origin, operator and date, item table with identical items merged, subtotal,
        /// consumption and discount, the total with service charges or alone, per-person values for
        /// shared tables, observation, time of stay, a non-fiscal notice and the cut.
        /// </summary>
        public Task<bool> PrintListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck)
        {
            try
            {
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;
                // quantitySpacing 32 and leftTotalValue 10; subtotal rows pad their figure to
                // quantitySpacing - 3 = 29, so with the 11-character label the row is 40 columns,
                // and the 13-character consumption and discount labels with 27 columns match it.
                var quantitySpacing = PrinterConfiguration.CharactersNumberDefault - 10;
                var leftTotalValue = 10;
                var footerBar = $"".PadRight(charactersNumberDefault, '-');
                List<string> stringToPrintList = new List<string>();
                string printDetails = "";
                string tableNumber;
                var operatorName = headerInformation.Footer.OperatorName?.Split(' ').FirstOrDefault();
                var fantasyName = operatorName + " (" + headerInformation.Footer.OperatorLogin + ")";
                stringToPrintList =
                    new List<string>()
                    {
                            StringHelper.FillRl(headerInformation.Header.TradingName, charactersNumberDefault),
                            StringHelper.FillRl("CNPJ: " + headerInformation.Header.Cnpj,charactersNumberDefault)
                    };

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                stringToPrintList = new List<string>();
                // With a table number both card and table appear, followed by a bar; otherwise
                // only the table or card label chosen by IsGroupCheck. tableNumber is printed
                // again at the end of the bill.
                if (orderCheck.TableNumber > 0)
                {
                    tableNumber = $" CARTAO: {orderCheck.OrderCheckCode}  -  MESA: {orderCheck.TableNumber}";
                    stringToPrintList.Add(StringHelper.FillRl(tableNumber, charactersNumberDefault));
                    stringToPrintList.Add(footerBar);
                }
                else
                {
                    var tableType = orderCheck.IsGroupCheck ? "MESA: " : "CARTAO: ";
                    tableNumber = tableType + orderCheck.OrderCheckCode;
                    stringToPrintList.Add(StringHelper.FillRl(tableNumber, charactersNumberDefault));
                }
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);
                // Origin, operator and date, with a newline placed before the closing bar.
                stringToPrintList = new List<string>()
                {
                    footerBar,
                    StringHelper.FillRl("Origem: POS " + headerInformation.Footer.PosCode, charactersNumberDefault),
                    StringHelper.FillRl("Operador: " + fantasyName,charactersNumberDefault),
                    StringHelper.FillRl($"( {headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")}) ", charactersNumberDefault),
                    "\n"+footerBar
                };
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                stringToPrintList = new List<string>()
                {
                    "PRODUTO                    QTD  VL UNIT   TOTAL",
                    footerBar,
                };

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                stringToPrintList = new List<string>();
                var loopIndex = 0;
                // Name column 16 (42 - 26); a row is the name plus quantity in 7, unit price in 7
                // and total in 8, each after one space: 16 + 8 + 8 + 9 = 41 columns.
                var sizeProduct = charactersNumberDefault - 26;
                var totalColumn = sizeProduct + 7 + 2 + 7 + 8 + 2;
                if (orderCheck.Items?.Count > 0)
                {
                    // Items with the same barcode, combo flag and unit price are merged into one
                    // row with summed quantity and total; name and price come from the first. Two
                    // lines of one item at 5.00, quantity 1 each, become one row of quantity 2 and
                    // total 10.00.
                    var groupedItems =
                        from x in orderCheck.Items
                        group x by new { x.ProductBarCode, x.IsCombo, x.SellValue } into p
                        select new OrderCheckItemModel
                        {
                            Quantity = p.Sum(n => n.Quantity),
                            ProductBarCode = p.First().ProductBarCode,
                            ProductShortName = p.First().ProductShortName,
                            TotalValue = p.Sum(n => n.TotalValue),
                            SellValue = p.First().SellValue
                        };
                    foreach (var orderCheckItem in groupedItems)
                    {
                        loopIndex++;
                        if (totalColumn <= charactersNumberDefault)
                        {
                            var productName = orderCheckItem.ProductShortName.Length > sizeProduct ? orderCheckItem.ProductShortName.Substring(0, sizeProduct) : orderCheckItem.ProductShortName;
                            stringToPrintList.Add($"{productName.PadRight(sizeProduct, ' ')}" +
                                                  $" {orderCheckItem.Quantity.ToString("#0.###").PadLeft(7, ' ')}" +
                                                  $" {orderCheckItem.SellValue.ToString("#0.00").PadLeft(7, ' ')}" +
                                                  $" {orderCheckItem.TotalValue.ToString("#0.00").PadLeft(8, ' ')}");
                        }
                        else
                        {
                            stringToPrintList.Add($"{loopIndex.ToString("000")} {orderCheckItem.ProductShortName.PadRight(sizeProduct, ' ')}");
                            stringToPrintList.Add($"{"".PadLeft(charactersNumberDefault - 7 - 4 - 7 - 1 - 8, ' ')}" +
                                                  $"{orderCheckItem.Quantity.ToString("#0.###").PadLeft(7, ' ')}" +
                                                  $" {orderCheckItem.SellValue.ToString("#0.00").PadLeft(7, ' ')}" +
                                                  $" {orderCheckItem.TotalValue.ToString("#0.00").PadLeft(8, ' ')}");
                        }
                    }
                }
                stringToPrintList.Add(footerBar);
                stringToPrintList.Add("Subtotal R$".PadRight(leftTotalValue, ' ') + orderCheck.SubTotalValue.ToString("#0.00").PadLeft(quantitySpacing - 3, ' '));

                // Consumption is printed and then added into orderCheck.TotalValue on the caller's
                // object, so the totals printed below include it and the change stays on that
                // object.
                if (orderCheck.ConsumptionValue > 0)
                {
                    stringToPrintList.Add("+ Consumação ".PadRight(leftTotalValue, ' ') + orderCheck.ConsumptionValue?.ToString("#0.00").PadLeft(quantitySpacing - 5, ' '));
                    orderCheck.TotalValue += orderCheck.ConsumptionValue.GetValueOrDefault();
                }

                if (orderCheck.DiscountValue > 0)
                {
                    stringToPrintList.Add("- Desconto R$".PadRight(leftTotalValue, ' ') + orderCheck.DiscountValue.ToString("#0.00").PadLeft(quantitySpacing - 5, ' '));
                }

                stringToPrintList.Add(footerBar);

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                // Service-charge layout when at least one charge has a positive calculated value;
                // otherwise only the total is printed.
                if (orderCheck.ServiceCharge != null && orderCheck.ServiceCharge.Any() && orderCheck.ServiceCharge.Any(n => n.CalculatedValue > 0))
                {
                    stringToPrintList = new List<string>();
                    // Total before service, 21 spaces plus a figure padded to 19, ending at column
                    // 40.
                    stringToPrintList.Add(" ".PadRight(21, ' ') + (orderCheck.TotalValue).ToString("00.00").PadLeft(charactersNumberDefault - 23, ' '));

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                    stringToPrintList = new List<string>();

                    // One row per charge: percentage label, charge amount and total with that
                    // charge; with a single charge only ServiceCharge[0] is used.
                    if (orderCheck.ServiceCharge.Count > 1)
                    {
                        foreach (var serviceCharge in orderCheck.ServiceCharge)
                        {
                            stringToPrintList.Add(("*Servico  " + serviceCharge.Value.ToString("F0") + "%").PadRight(13, ' ')
                                                  + serviceCharge.CalculatedValue.ToString("0.00").PadLeft(10, ' ')
                                                  + ("Total R$  " + serviceCharge.CalculatedTotalValue.ToString(" 00.00")).PadLeft(charactersNumberDefault - 25, ' '));
                        }
                    }
                    else
                    {
                        var serviceCharge = orderCheck.ServiceCharge[0];
                        stringToPrintList.Add(("*Servico  " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ')
                                              + serviceCharge.CalculatedValue.ToString("0.00").PadLeft(10, ' ')
                                              + ("Total R$  " + serviceCharge.CalculatedTotalValue.ToString(" 00.00")).PadLeft(charactersNumberDefault - 25, ' '));
                    }

                    // Charge rows go out with the bold flag.
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, false);

                    // Per-person values for shared tables with more than one person, using each
                    // charge's per-head figures.
                    if (orderCheck.IsGroupCheck && orderCheck.HeadCount > 1)
                    {
                        stringToPrintList =
                            new List<string>
                            {
                                footerBar,
                                "\nNr de pessoas: " + orderCheck.HeadCount,
                                StringHelper.FillRl("Valores por pessoa", charactersNumberDefault),
                            };
                        if (orderCheck.ServiceCharge.Count > 1)
                        {
                            foreach (var serviceCharge in orderCheck.ServiceCharge)
                            {
                                stringToPrintList.Add(("*Servico  " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ')
                                                    + serviceCharge.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ')
                                                    + ("Total R$  " + serviceCharge.CalculatedHeadTotalValue.ToString("00.00")).PadLeft(charactersNumberDefault - 25, ' '));
                            }
                        }
                        else
                        {
                            var serviceCharge = orderCheck.ServiceCharge[0];
                            stringToPrintList.Add(("*Servico  " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ')
                                                + serviceCharge.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ')
                                                + ("Total R$  " + serviceCharge.CalculatedHeadTotalValue.ToString("00.00")).PadLeft(charactersNumberDefault - 25, ' '));
                        }

                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                    }

                }
                else
                {
                    stringToPrintList = new List<string>();
                    // Without a service charge the total alone goes out with the bold flag.
                    stringToPrintList.Add(StringHelper.FillRl("Total R$  " + orderCheck.TotalValue.ToString("#0.00"), charactersNumberDefault));
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, false);

                    // The per-person value is the total divided by HeadCount; e.g. 150.00 for 4
                    // people prints 37.50.
                    if (orderCheck.IsGroupCheck && orderCheck.HeadCount > 1)
                    {
                        stringToPrintList =
                            new List<string>
                            {
                                footerBar,
                                "\nNr de pessoas:        " + orderCheck.HeadCount,
                                "Vlr por pessoa:       " + (orderCheck.TotalValue/orderCheck.HeadCount).ToString("#,##0.00")
                            };
                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                    }
                }

                // Observation with the tall flag, followed by a bar; skipped when null or only
                // trailing whitespace.
                if (orderCheck.Observation?.TrimEnd().Length > 0)
                {
                    stringToPrintList = new List<string>
                    {
                        StringHelper.FillRl("OBSERVACAO", charactersNumberDefault),
                        orderCheck.Observation
                    };

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                    stringToPrintList = new List<string>
                    {
                        footerBar
                    };
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                }

                // Closing block with the time of stay and the non-fiscal notice between bars.
                stringToPrintList = new List<string>
                {
                    footerBar,
                    StringHelper.FillRl("Tempo de permanencia: " + orderCheck.TimeOfStay, charactersNumberDefault),
                    StringHelper.FillRl("* Documento sem valor fiscal *", charactersNumberDefault),
                    footerBar
                };

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                stringToPrintList.Add(StringHelper.FillRl(tableNumber, charactersNumberDefault));

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);
                stringToPrintList = new List<string>();

                _printerDevice.Guilhotine(PrinterConfiguration.GuilhotineLines, ref stringToPrintList);
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));
                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints one combined bill for several cards or tables at 42 columns: a shared header,
        /// then for each account in orderCheckList its item table, subtotal, totals, per-person
        /// values, observation and time of stay, and finally combined totals with service charges
        /// from totalServiceCharge and per-person figures. orderCheck may be null; it only labels
        /// the origin and adds a per-person line. Consumption is added into each account's
        /// TotalValue and into orderCheck.TotalValue.
        /// </summary>
        public Task<bool> PrintMultipleListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck, List<OrderCheckModel> orderCheckList, List<ServiceChargeModel> totalServiceCharge)
        {
            try
            {
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;
                // Running totals across accounts: totalAmountScale sums each account's TotalValue
                // after consumption, and headCount sums people, where an account adds its
                // HeadCount when it prints per-person values and one otherwise.
                Double totalAmountScale = 0.00;
                double discountScale = 0;
                int headCount = 0;
                var quantitySpacing = PrinterConfiguration.CharactersNumberDefault - 10;
                var leftTotalValue = 10;
                var footerBar = $"".PadRight(charactersNumberDefault, '-');
                List<string> stringToPrintList = new List<string>();
                string printDetails = "";
                var operatorName = headerInformation.Footer.OperatorName?.Split(' ').FirstOrDefault();
                var fantasyName = operatorName + " (" + headerInformation.Footer.OperatorLogin + ")";
                stringToPrintList =
                    new List<string>()
                    {
                            StringHelper.FillRl(headerInformation.Header.TradingName, charactersNumberDefault),
                            StringHelper.FillRl("CNPJ: " + headerInformation.Header.Cnpj,charactersNumberDefault)
                    };

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                // The origin shows the table code when orderCheck has one, otherwise a
                // multiple-accounts label; the ?. lets orderCheck be null.
                stringToPrintList = new List<string>()
                {
                    orderCheck?.OrderCheckCode > 0 ? StringHelper.FillRl($"Origem: POS {headerInformation.Footer.PosCode} - MESA: {orderCheck.OrderCheckCode}", charactersNumberDefault) : StringHelper.FillRl($"Origem: POS {headerInformation.Footer.PosCode} - Contas Multiplas", charactersNumberDefault),
                    StringHelper.FillRl("Operador: " + fantasyName,charactersNumberDefault),
                    StringHelper.FillRl($"Emissao:  {headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")} ",charactersNumberDefault)
                };



                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                // Each account repeats the single-bill layout of PrintListOrderCheck, with its
                // label formatted tall before and after its section.
                foreach (var cardAccount in orderCheckList)
                {
                    var tableType = cardAccount.IsGroupCheck ? "MESA: " : "CARTAO: ";
                    var strTableType = tableType + cardAccount.OrderCheckCode;
                    stringToPrintList = new List<string>() {
                        "\n",
                        StringHelper.FillRl(strTableType, charactersNumberDefault),
                        "\n"
                    };
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                    stringToPrintList = new List<string>()
                    {
                        footerBar,
                        "PRODUTO                    QTD  VL UNIT   TOTAL",
                        footerBar
                    };

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                    stringToPrintList = new List<string>();
                    var loopIndex = 0;
                    var sizeProduct = charactersNumberDefault - 26;
                    var totalColumn = sizeProduct + 7 + 2 + 7 + 8 + 2;
                    if (cardAccount.Items?.Count > 0)
                    {
                        // Same merging of identical items by barcode, combo flag and unit price as
                        // in PrintListOrderCheck.
                        var groupedItems =
                            from x in cardAccount.Items
                            group x by new { x.ProductBarCode, x.IsCombo, x.SellValue } into p
                            select new OrderCheckItemModel
                            {
                                Quantity = p.Sum(n => n.Quantity),
                                ProductBarCode = p.First().ProductBarCode,
                                ProductShortName = p.First().ProductShortName,
                                TotalValue = p.Sum(n => n.TotalValue),
                                SellValue = p.First().SellValue
                            };
                        foreach (var orderCheckItem in groupedItems)
                        {
                            loopIndex++;
                            if (totalColumn <= charactersNumberDefault)
                            {
                                var productName = orderCheckItem.ProductShortName.Length > sizeProduct ? orderCheckItem.ProductShortName.Substring(0, sizeProduct) : orderCheckItem.ProductShortName;
                                stringToPrintList.Add($"{productName.PadRight(sizeProduct, ' ')}" +
                                                      $" {orderCheckItem.Quantity.ToString("#0.###").PadLeft(7, ' ')}" +
                                                      $" {orderCheckItem.SellValue.ToString("#0.00").PadLeft(7, ' ')}" +
                                                      $" {orderCheckItem.TotalValue.ToString("#0.00").PadLeft(8, ' ')}");
                            }
                            else
                            {
                                stringToPrintList.Add($"{loopIndex.ToString("000")} {orderCheckItem.ProductShortName.PadRight(sizeProduct, ' ')}");
                                stringToPrintList.Add($"{"".PadLeft(charactersNumberDefault - 7 - 4 - 7 - 1 - 8, ' ')}" +
                                                      $"{orderCheckItem.Quantity.ToString("#0.###").PadLeft(7, ' ')}" +
                                                      $" {orderCheckItem.SellValue.ToString("#0.00").PadLeft(7, ' ')}" +
                                                      $" {orderCheckItem.TotalValue.ToString("#0.00").PadLeft(8, ' ')}");
                            }
                        }
                    }

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                    stringToPrintList =
                        new List<string>()
                        {
                            footerBar,
                            "Subtotal R$".PadRight(leftTotalValue, ' ') + cardAccount.SubTotalValue.ToString("#0.00").PadLeft(quantitySpacing - 3, ' ')
                        };

                    // Consumption goes into the account's TotalValue, so both its printed total
                    // and totalAmountScale include it.
                    if (cardAccount.ConsumptionValue > 0)
                    {
                        stringToPrintList.Add("+ Consumação ".PadRight(leftTotalValue, ' ') + cardAccount.ConsumptionValue?.ToString("#0.00").PadLeft(quantitySpacing - 5, ' '));
                        cardAccount.TotalValue += cardAccount.ConsumptionValue ?? 0;
                    }

                    if (cardAccount.DiscountValue > 0)
                    {
                        discountScale += cardAccount.DiscountValue;
                        stringToPrintList.Add("- Desconto R$".PadRight(leftTotalValue, ' ') + cardAccount.DiscountValue.ToString("#0.00").PadLeft(quantitySpacing - 5, ' '));
                    }

                    stringToPrintList.Add(footerBar);

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                    if (cardAccount.ServiceCharge != null && cardAccount.ServiceCharge.Any() && cardAccount.ServiceCharge.Any(n => n.CalculatedValue > 0))
                    {
                        stringToPrintList = new List<string>();
                        stringToPrintList.Add(" ".PadRight(21, ' ') + (cardAccount.TotalValue).ToString("00.00").PadLeft(charactersNumberDefault - 23, ' '));

                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                        stringToPrintList = new List<string>();

                        if (cardAccount.ServiceCharge.Count > 1)
                        {
                            foreach (var serviceCharge in cardAccount.ServiceCharge)
                            {
                                stringToPrintList.Add(("*Servico  " + serviceCharge.Value.ToString("F0") + "%").PadRight(13, ' ')
                                                      + serviceCharge.CalculatedValue.ToString("0.00").PadLeft(10, ' ')
                                                      + ("Total R$  " + serviceCharge.CalculatedTotalValue.ToString(" 00.00")).PadLeft(charactersNumberDefault - 25, ' '));
                            }
                        }
                        else
                        {
                            var serviceCharge = cardAccount.ServiceCharge[0];
                            stringToPrintList.Add(("*Servico  " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ')
                                                  + serviceCharge.CalculatedValue.ToString("0.00").PadLeft(10, ' ')
                                                  + ("Total R$  " + serviceCharge.CalculatedTotalValue.ToString(" 00.00")).PadLeft(charactersNumberDefault - 25, ' '));
                        }

                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, false);

                        // Shared tables with more than one person add their HeadCount and print
                        // per-person charge values; any other account in this branch counts as one
                        // person.
                        if (cardAccount.IsGroupCheck && cardAccount.HeadCount > 1)
                        {
                            headCount = headCount + cardAccount.HeadCount;
                            stringToPrintList =
                                new List<string>
                                {
                                    footerBar,
                                    "\nNr de pessoas: " + cardAccount.HeadCount,
                                    StringHelper.FillRl("Valores por pessoa", charactersNumberDefault),
                                };
                            if (cardAccount.ServiceCharge.Count > 1)
                            {
                                foreach (var serviceCharge in cardAccount.ServiceCharge)
                                {
                                    stringToPrintList.Add(("*Servico  " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ')
                                                        + serviceCharge.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ')
                                                        + ("Total R$  " + serviceCharge.CalculatedHeadTotalValue.ToString("00.00")).PadLeft(charactersNumberDefault - 25, ' '));
                                }
                            }
                            else
                            {
                                var serviceCharge = cardAccount.ServiceCharge[0];
                                stringToPrintList.Add(("*Servico  " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ')
                                                    + serviceCharge.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ')
                                                    + ("Total R$  " + serviceCharge.CalculatedHeadTotalValue.ToString("00.00")).PadLeft(charactersNumberDefault - 25, ' '));
                            }

                            _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                        }
                        else
                        {
                            headCount++;
                        }
                    }
                    else
                    {
                        stringToPrintList = new List<string>();
                        stringToPrintList.Add(StringHelper.FillRl("Total R$  " + cardAccount.TotalValue.ToString("#0.00"), charactersNumberDefault));
                        // Without service charges the account total goes out with the tall flag.
                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                        // A per-person line is printed whenever HeadCount is above one, group or
                        // not, and then the account adds its HeadCount.
                        if ((cardAccount.IsGroupCheck && cardAccount.HeadCount > 1) || cardAccount.HeadCount > 1)
                        {
                            headCount = headCount + cardAccount.HeadCount;
                            stringToPrintList =
                                new List<string>
                                {
                                        "\nNr de pessoas:        " + cardAccount.HeadCount,
                                        "Vlr por pessoa:       " + (cardAccount.TotalValue / cardAccount.HeadCount).ToString("#,##0.00")
                                };
                            _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                        }
                        else
                        {
                            headCount++;
                        }

                    }

                    if (cardAccount.Observation?.TrimEnd().Length > 0)
                    {
                        stringToPrintList = new List<string>
                        {
                            StringHelper.FillRl("OBSERVACAO", charactersNumberDefault),
                            cardAccount.Observation
                        };

                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, false);

                        stringToPrintList = new List<string>
                        {
                            footerBar
                        };
                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                    }

                    stringToPrintList = new List<string>
                    {
                        footerBar,
                        StringHelper.FillRl("Tempo de permanencia: " + cardAccount.TimeOfStay, charactersNumberDefault),
                        footerBar
                    };

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                    stringToPrintList = new List<string>
                    {
                        StringHelper.FillRl(strTableType, charactersNumberDefault)
                    };
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);
                    // Adds the account's total, consumption included, to the combined total.
                    totalAmountScale = totalAmountScale + cardAccount.TotalValue;
                }

                // Combined totals with service charges when any entry in totalServiceCharge has a
                // positive value; otherwise a plain combined total.
                if (totalServiceCharge != null && totalServiceCharge.Any(n => n.CalculatedValue > 0))
                {
                    stringToPrintList = new List<string>
                    {
                        footerBar,
                        StringHelper.FillRl("VALORES TOTAIS", charactersNumberDefault),
                        footerBar
                    };
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, false);

                    stringToPrintList = new List<string>();
                    stringToPrintList.Add(" ".PadRight(21, ' ') + totalAmountScale.ToString("00.00").PadLeft(charactersNumberDefault - 23, ' '));

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                    stringToPrintList = new List<string>();

                    if (totalServiceCharge.Count > 1)
                    {
                        foreach (var serviceCharge in totalServiceCharge)
                        {
                            // '+ +' is addition with a unary plus: the total with charge is the
                            // combined total plus this charge, e.g. 200.00 + 20.00 prints 220.00.
                            var totalAmountServiceCharge = totalAmountScale + +serviceCharge.CalculatedValue;
                            stringToPrintList.Add(("*Servico  " + serviceCharge.Value.ToString("F0") + "%").PadRight(13, ' ')
                                                  + serviceCharge.CalculatedValue.ToString("0.00").PadLeft(10, ' ')
                                                  + ("Total R$  " + totalAmountServiceCharge.ToString(" 00.00")).PadLeft(charactersNumberDefault - 25, ' '));
                        }
                    }
                    else
                    {
                        var serviceCharge = totalServiceCharge[0];
                        var totalAmountServiceCharge = totalAmountScale + +serviceCharge.CalculatedValue;
                        stringToPrintList = new List<string>{("*Servico  " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ')
                                                             + serviceCharge.CalculatedValue.ToString("0.00").PadLeft(10, ' ')
                                                             + ("Total R$  " + totalAmountServiceCharge.ToString(" 00.00")).PadLeft(charactersNumberDefault - 25, ' ')           };
                    }

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, false);

                    stringToPrintList = new List<string>();

                    // Total people across all accounts, then per-person charge values read from
                    // totalServiceCharge.
                    stringToPrintList.Add("\nNr total de pessoas:  " + headCount);
                    stringToPrintList.Add(StringHelper.FillRl("Valores por pessoa", charactersNumberDefault));

                    if (totalServiceCharge.Count > 1)
                    {
                        foreach (var serviceCharge in totalServiceCharge)
                        {
                            stringToPrintList.Add(("*Servico  " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ')
                                                + serviceCharge.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ')
                                                + ("Total R$  " + serviceCharge.CalculatedHeadTotalValue.ToString("00.00")).PadLeft(charactersNumberDefault - 25, ' '));
                        }
                    }
                    else
                    {
                        var serviceCharge = totalServiceCharge[0];
                        stringToPrintList.Add(("*Servico  " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ')
                                            + serviceCharge.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ')
                                            + ("Total R$  " + serviceCharge.CalculatedHeadTotalValue.ToString("00.00")).PadLeft(charactersNumberDefault - 25, ' '));
                    }

                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                }
                else
                {
                    stringToPrintList = new List<string>
                    {
                        footerBar,
                        StringHelper.FillRl("VALORES TOTAIS", charactersNumberDefault),
                        StringHelper.FillRl("Total R$  " + (totalAmountScale).ToString("#0.00"), charactersNumberDefault),
                        footerBar
                    };
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, false);
                }

                stringToPrintList = new List<string>();

                // When orderCheck names a shared table with more than one person, its consumption
                // is added to orderCheck.TotalValue and a per-person value is printed from that
                // total.
                if (orderCheck?.OrderCheckCode > 0)
                {
                    if (orderCheck.IsGroupCheck && orderCheck.HeadCount > 1)
                    {
                        if (orderCheck.ConsumptionValue > 0)
                        {
                            orderCheck.TotalValue += orderCheck.ConsumptionValue.Value;
                        }
                        stringToPrintList =
                            new List<string>
                            {
                                "\nNr de pessoas:        " + orderCheck.HeadCount,
                                "Vlr por pessoa:       " + (orderCheck.TotalValue/orderCheck.HeadCount).ToString("#,##0.00")
                            };
                        _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                        stringToPrintList = new List<string>();
                    }
                }

                stringToPrintList = new List<string>
                {
                    footerBar,
                    StringHelper.FillRl("* Documento sem valor fiscal *", charactersNumberDefault),
                    footerBar
                };

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                stringToPrintList = new List<string>();

                _printerDevice.Guilhotine(PrinterConfiguration.GuilhotineLines, ref stringToPrintList);
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));

                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints the cancellation of a table with several cards: tall heading with the table or
        /// card code, date, POS and operator, then for each card its code, items and total, then
        /// the table total given in totalValue, ending with the cut.
        /// </summary>
        public Task<bool> PrintCancelMultipleOrderCheck(HeaderInformation headerInformation, int orderCheckCode, bool isGroup, double totalValue, List<OrderCheckModel> orderCheckList)
        {
            try
            {
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;
                var footerBar = $"".PadRight(charactersNumberDefault, '-');
                List<string> stringToPrintList = new List<string>();
                string printDetails = "";
                string tableNumber = (isGroup ? "MESA: " : "CARTAO: ") + orderCheckCode;

                stringToPrintList.Add(StringHelper.FillRl("CANCELAMENTO " + tableNumber, charactersNumberDefault));
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                var operatorName = headerInformation.Footer.OperatorName?.Split(' ').FirstOrDefault();
                var fantasyName = operatorName + " (" + headerInformation.Footer.OperatorLogin + ")";

                stringToPrintList = new List<string>
                {
                    StringHelper.FillRl($"( {headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")} )", charactersNumberDefault),
                    "POS:" + headerInformation.Footer.PosCode,
                    "Operador: " + fantasyName,
                    StringHelper.FillRl("Cartões associados: ", charactersNumberDefault)
                };

                foreach (var card in orderCheckList)
                {
                    stringToPrintList.Add(footerBar);
                    stringToPrintList.Add(StringHelper.FillRl(" CARTÃO: " + card.OrderCheckCode, charactersNumberDefault));
                    stringToPrintList.Add("ITENS:");

                    if (card.Items?.Count > 0)
                    {
                        foreach (var orderCheckItem in card.Items)
                        {
                            // Short names cut to 26 characters, quantity with two to three
                            // decimals, as in PrintCancelOrderCheck.
                            var productName = orderCheckItem.ProductShortName.Length > 26 ? orderCheckItem.ProductShortName.Substring(0, 26) : orderCheckItem.ProductShortName;
                            stringToPrintList.Add($"{orderCheckItem.Quantity.ToString("#0.00#")} x " + productName);
                        }
                    }

                    stringToPrintList.Add(footerBar);

                    stringToPrintList.Add(StringHelper.FillRl("TOTAL R$: " + card.TotalValue.ToString("#0.00"), charactersNumberDefault));
                    stringToPrintList.Add(footerBar);

                }
                // The table total is the value passed in, not a sum of the card totals above.
                stringToPrintList.Add(StringHelper.FillRl("TOTAL MESA R$: " + totalValue.ToString("#0.00"), charactersNumberDefault));
                stringToPrintList.Add("");


                _printerDevice.Guilhotine(PrinterConfiguration.GuilhotineLines, ref stringToPrintList);
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));
                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }

        }

        /// <summary>
        /// Prints a list of formatted texts, each formatted as its own batch so every entry carries
        /// its own tall, bold and condensed flags; everything is sent in one write. Texts longer
        /// than the line are broken into fixed-width pieces, 42 normal and 56 condensed, and passed
        /// through FillRl when CenteredText is true.
        /// </summary>
        public Task<bool> PrintText(List<FormattedText> textToFormat)
        {
            try
            {
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;
                int charactersNumberCondensed = PrinterConfiguration.CharactersNumberCondensed;
                string printDetails = "";
                List<string> stringToPrintList = new List<string>();

                foreach (var format in textToFormat)
                {
                    // Flag mapping from FontType: condensed for CONDENSED and CONDENSED_FRAME;
                    // bold for BOLD, CONDENSED_FRAME and BCG_CONDENSED_FRAME; tall for TALL_FONT
                    // and BCG_CONDENSED_FRAME. A null TextFormat leaves all three false.
                    var isCondensed = format.TextFormat?.FontType == TextFontType.CONDENSED || format.TextFormat?.FontType == TextFontType.CONDENSED_FRAME;
                    var isBold = format.TextFormat?.FontType == TextFontType.BOLD || format.TextFormat?.FontType == TextFontType.CONDENSED_FRAME || format.TextFormat?.FontType == TextFontType.BCG_CONDENSED_FRAME;
                    var isTall = format.TextFormat?.FontType == TextFontType.TALL_FONT || format.TextFormat?.FontType == TextFontType.BCG_CONDENSED_FRAME;

                    // Normal text over 42 characters is split into 42-character pieces.
                    if (format.Text?.Length > charactersNumberDefault && !isCondensed)
                    {
                        List<string> strQuebra = new List<string>();
                        var text = format.Text;

                        // The piece count is the length divided by the width, rounded up: 100
                        // characters give (100 + 41) / 42 = 3 pieces of 42, 42 and 16.
                        strQuebra = Enumerable.Range(0, (text.Length + charactersNumberDefault - 1) / charactersNumberDefault)
                            .Select(i => text.Substring(i * charactersNumberDefault, Math.Min(charactersNumberDefault, text.Length - i * charactersNumberDefault)))
                            .ToList();

                        foreach (var item in strQuebra)
                        {
                            stringToPrintList.Add(format.TextFormat?.CenteredText == true ? StringHelper.FillRl(item, charactersNumberDefault) : item);
                        }

                    }
                    else
                    {
                        // Condensed text is split only past 56 characters.
                        if (format.Text?.Length > charactersNumberCondensed && isCondensed)
                        {
                            List<string> strQuebra = new List<string>();
                            var text = format.Text;

                            strQuebra = Enumerable.Range(0, (text.Length + charactersNumberCondensed - 1) / charactersNumberCondensed)
                                .Select(i => text.Substring(i * charactersNumberCondensed, Math.Min(charactersNumberCondensed, text.Length - i * charactersNumberCondensed)))
                                .ToList();

                            foreach (var item in strQuebra)
                            {
                                // isCondensed can only be true when TextFormat is non-null, so it
                                // is read here without ?..
                                stringToPrintList.Add(format.TextFormat.CenteredText == true ? StringHelper.FillRl(item, charactersNumberCondensed) : item);
                            }
                        }
                        else
                        {
                            // Text that fits is added whole; a centered entry uses the normal
                            // width even when condensed.
                            stringToPrintList.Add(format.TextFormat?.CenteredText == true ? StringHelper.FillRl(format.Text, charactersNumberDefault) : format.Text);
                        }
                    }

                    // Each entry is formatted with its own flags, then the list is cleared for the
                    // next one.
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, isTall, isBold, isCondensed);

                    stringToPrintList = new List<string>();
                }

                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));
                return Task.FromResult(true);
            }
            catch
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a production ticket for a delivery order at 42 columns: optional cancellation
        /// banner, tall title with platform code and delivery type, print time, expected delivery
        /// or pickup time, observation, the items with combos grouped, and the title block repeated
        /// with the tall flag before the cut.
        /// </summary>
        public Task<bool> PrintDeliveryRemotePackage(DeliveryRemotePrintingPackage package)
        {
            try
            {
                int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;
                var footerBar = $"".PadRight(charactersNumberDefault, '-');
                // The second title line joins the platform code and delivery type with a dash.
                string orderDetail = $"{package.PlatformCode} - {package.TypeOfDelivery}";
                string printDetails = "";

                List<string> stringToPrintList = new List<string>();

                if (package.IsCancel)
                {
                    _printerDevice.FormatPrint(ref printDetails, new List<string>{
                        footerBar,
                        StringHelper.FillRl("Cancelamento de itens", charactersNumberDefault),
                        footerBar
                    }, true, false, false);

                }

                _printerDevice.FormatPrint(ref printDetails, new List<string>{
                         StringHelper.FillRl(package.Title ?? "", charactersNumberDefault),
                         StringHelper.FillRl(orderDetail, charactersNumberDefault),
                    }, true, false, false);

                stringToPrintList = new List<string>
                {
                    footerBar,
                    "Impressao: "+ package.CreatedOn.ToString("dd/MM - HH:mm")
                };
                // Expected time is shown unless the origin is KDS; IsToGo chooses the pickup or
                // delivery wording, and the DateTime uses its default culture format.
                if (package.Origin != "KDS")
                {
                    stringToPrintList.Add(package.IsToGo ?
                    "Retirada prevista: "+ package.DeliveryDateTime.ToString() :
                    "Entrega prevista: "+ package.DeliveryDateTime.ToString());
                }

                if (package.Observation?.TrimEnd().Length > 0)
                {
                    stringToPrintList.Add(package.Observation);
                }

                stringToPrintList.Add(footerBar);

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);


                stringToPrintList = new List<string>();

                var comboId = 0;
                var hasItemInPreviousLoop = false;
                var hasNewLine = false;
                foreach (var remoteItem in package.Items)
                {
                    // Combo grouping, name cutting and note joining follow the rules of
                    // PrintRemotePackage.
                    if (remoteItem.ComboId != 0 && !string.IsNullOrEmpty(remoteItem.ComboName))
                    {
                        var lenghtDifference = remoteItem.ComboName.Length + 5 > charactersNumberDefault ? (remoteItem.ComboName.Length + 6 - charactersNumberDefault) : 0;
                        if (comboId != remoteItem.ComboId)
                        {
                            if (comboId > 0 | hasItemInPreviousLoop)
                            {
                                stringToPrintList.Add("");
                            }
                            stringToPrintList.Add(lenghtDifference > 0 ? $"{(remoteItem.ComboQuantity).ToString("#0.###")} X " + remoteItem.ComboName.Substring(0, Math.Min(charactersNumberDefault - lenghtDifference, remoteItem.ComboName.Length)) : $"{(remoteItem.ComboQuantity).ToString("#0.###")} X " + remoteItem.ComboName);
                            if (!string.IsNullOrEmpty(remoteItem.ComboObservation))
                            {
                                stringToPrintList.Add("  ** " + remoteItem.ComboObservation);
                            }
                        }

                        if (remoteItem.ComboName.Trim().ToLower() != remoteItem.ProductName.Trim().ToLower())
                        {
                            var productLength = remoteItem.ProductName.Length + 5 > charactersNumberDefault ? (remoteItem.ProductName.Length + 6 - charactersNumberDefault) : 0;
                            if (remoteItem.Quantity == 1 && remoteItem.ComboQuantity == 1)
                            {
                                stringToPrintList.Add($" >>" + (productLength > 0 ? remoteItem.ProductName.Substring(0, Math.Min(charactersNumberDefault - productLength, remoteItem.ProductName.Length)) : remoteItem.ProductName));
                            }
                            else
                            {
                                // Here the product quantity is multiplied by the combo quantity: 2
                                // per combo in 3 combos prints ' >> 6 X ' and the name.
                                var qty = remoteItem.Quantity * remoteItem.ComboQuantity;
                                if (qty == 1)
                                {
                                    stringToPrintList.Add($" >> " + (productLength > 0 ? remoteItem.ProductName.Substring(0, Math.Min(charactersNumberDefault - productLength, remoteItem.ProductName.Length)) : remoteItem.ProductName));
                                }
                                else
                                {
                                    stringToPrintList.Add($" >> {qty.ToString("#0.###")} X " + (productLength > 0 ? remoteItem.ProductName.Substring(0, Math.Min(charactersNumberDefault - productLength, remoteItem.ProductName.Length)) : remoteItem.ProductName));
                                }
                            }
                        }
                        if (remoteItem.ProductNoteList?.Count > 0)
                        {
                            string strNote = string.Empty;
                            var newLine = false;

                            foreach (var note in remoteItem.ProductNoteList)
                            {
                                if (!string.IsNullOrEmpty(note.ProductNoteType))
                                {
                                    strNote += $"  ** {note.ProductNoteType} {note.ProductNoteName}\n ";
                                    newLine = true;
                                }
                            }

                            strNote = newLine ? strNote.Substring(0, strNote.Length - 2) : strNote;

                            if (!string.IsNullOrEmpty(strNote)) stringToPrintList.Add(strNote);
                        }

                        if (!string.IsNullOrEmpty(remoteItem.Observation))
                        {
                            stringToPrintList.Add("  ** " + remoteItem.Observation);
                        }

                        hasNewLine = true;
                        comboId = remoteItem.ComboId;
                        hasItemInPreviousLoop = true;
                    }
                    else
                    {
                        if (hasNewLine)
                        {
                            stringToPrintList.Add("");
                            hasNewLine = false;
                        }
                        var lenghtDifference = remoteItem.ProductName.Length + 5 > charactersNumberDefault ? (remoteItem.ProductName.Length + 6 - charactersNumberDefault) : 0;
                        stringToPrintList.Add($"{remoteItem.Quantity.ToString("#0.###")} x " + (lenghtDifference > 0 ? remoteItem.ProductName.Substring(0, Math.Min(charactersNumberDefault - lenghtDifference, remoteItem.ProductName.Length)) : remoteItem.ProductName));
                        if (remoteItem.ProductNoteList?.Count > 0)
                        {
                            string strNote = string.Empty;
                            var newLine = false;

                            foreach (var note in remoteItem.ProductNoteList)
                            {
                                if (!string.IsNullOrEmpty(note.ProductNoteType))
                                {
                                    strNote += $"** {note.ProductNoteType} {note.ProductNoteName}\n ";
                                    newLine = true;
                                }
                            }

                            strNote = newLine ? strNote.Substring(0, strNote.Length - 2) : strNote;

                            if (!string.IsNullOrEmpty(strNote)) stringToPrintList.Add(strNote);
                        }

                        if (!string.IsNullOrEmpty(remoteItem.Observation))
                        {
                            stringToPrintList.Add("  ** " + remoteItem.Observation);
                        }
                        hasItemInPreviousLoop = true;
                    }
                }

                // A bar closes the item list, and the whole list is formatted with the tall flag.
                stringToPrintList.Add(footerBar);
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                stringToPrintList = new List<string> {
                    StringHelper.FillRl(package.Title ?? "", charactersNumberDefault),
                    StringHelper.FillRl(orderDetail, charactersNumberDefault),
                };
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                stringToPrintList = new List<string>();

                _printerDevice.Guilhotine(PrinterConfiguration.GuilhotineLines, ref stringToPrintList);
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));
                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints the customer copy of a delivery order at 42 columns: store, date and non-fiscal
        /// notice, cancellation mark, platform and order code, pickup code and expected time,
        /// customer data and address, items with options and observations, fees and discounts, bold
        /// total, payments with change and an online-payment flag, then the brand line and cut.
        /// </summary>
        public Task<bool> PrintDeliveryOrder(DeliveryOrder package)
        {
            try
            {
                var lineCharacter = PrinterConfiguration.CharactersNumberDefault;
                double discountScale = 0;
                double additionScale = 0;
                // quantitySpacing 22 and leftTotalValue 10: the TOTAL row is 'TOTAL R$' padded to
                // 10 and the value padded left to 22, 32 columns.
                var quantitySpacing = PrinterConfiguration.CharactersNumberDefault - 20;
                var leftTotalValue = 10;
                var footerBar = $"".PadRight(lineCharacter, '-');
                string printDetails = "";

                List<string> stringToPrintList = new List<string>();
                stringToPrintList.Add(StringHelper.FillRl(package.HeaderInformation.Header.TradingName, lineCharacter));
                stringToPrintList.Add(StringHelper.FillRl(package.CreatedOn.ToString("dd/MM/yyyy HH:mm:ss"), lineCharacter));
                stringToPrintList.Add(footerBar);
                stringToPrintList.Add(StringHelper.FillRl(" (Não é válido como cupom fiscal) ", lineCharacter
                ));

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                stringToPrintList = new List<string>();

                if (package.IsCancelled)
                {
                    stringToPrintList.Add(StringHelper.FillRl("PEDIDO CANCELADO", lineCharacter));
                    stringToPrintList.Add(footerBar);
                }

                // Platform code and the short integration id, then the pickup code when present
                // and the expected pickup or delivery time in the default DateTime format.
                stringToPrintList.Add(StringHelper.FillRl(package.PlatformCode + "  PEDIDO: " + package.ShortIntegrationId, lineCharacter));
                if (!string.IsNullOrEmpty(package.PickupCode)) stringToPrintList.Add(StringHelper.FillRl("Codigo de Coleta: " + package.PickupCode, lineCharacter));
                stringToPrintList.Add(package.IsToGo ? StringHelper.FillRl("Retirada prevista: " + package.DeliveryDate.ToString(), lineCharacter) : StringHelper.FillRl("Entrega prevista: " + package.DeliveryDate.ToString(), lineCharacter));

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                // Customer name, document and phone; a null OrderCustomer leaves the labels empty.
                // Delivery orders add the formatted address, and the block goes out with the tall
                // flag.
                stringToPrintList =
                     new List<string>
                     {
                         "Cliente: " + package.OrderCustomer?.Name,
                         "Doc: " + package.OrderCustomer?.Document,
                         "Tel: " + package.OrderCustomer?.Phone
                     };
                if (!package.IsToGo)
                {
                    stringToPrintList.Add(package.DeliveryAddress?.FormattedAddress);
                }

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, true, false, false);

                // Column caption 20 + 22 = 42 columns between a blank line and a bar.
                stringToPrintList = new List<string>
                {
                    "",
                    ("Qtde.  Produto").PadRight(20) + ("Valor").PadLeft(lineCharacter - 20),
                    footerBar
                };

                // Column measuring: quantity width from the #0.000 format and total width from
                // #0.00, both only growing; lineChar, the name column, shrinks to 42 - (quantity +
                // total + 2). Example: quantity 1.000 and total 45.90 give widths 5 and 5 and a
                // 30-column name. Discounts and additions are summed in the same pass.
                var lineChar = PrinterConfiguration.CharactersNumberDefault;
                var quantityLenght = 0;
                var totalValueLenght = 0;
                bool isOnline = false;

                foreach (var package_item in package.Items)
                {
                    discountScale += package_item.DiscountValue;
                    additionScale += package_item.AdditionValue;
                    if (package_item.Quantity.ToString("#0.000").Length > quantityLenght)
                        quantityLenght = package_item.Quantity.ToString("#0.000").Length;

                    if (package_item.TotalValue.ToString("#0.00").Length > totalValueLenght)
                        totalValueLenght = package_item.TotalValue.ToString("#0.00").Length;

                    var newlineChar = PrinterConfiguration.CharactersNumberDefault - (quantityLenght + totalValueLenght + 2);

                    if (newlineChar < lineChar)
                        lineChar = PrinterConfiguration.CharactersNumberDefault - (quantityLenght + totalValueLenght + 2);
                }

                foreach (var package_item in package.Items)
                {
                    // Items with sub-items print their own row and observations first, then each
                    // sub-item indented by four spaces with '-' in place of a price.
                    if (package_item.SubItems != null && package_item.SubItems.Any())
                    {
                        var productName = package_item.Name.Length > lineChar ? package_item.Name.Substring(0, lineChar) : package_item.Name;
                        // Row: quantity padded to its width, name cut or padded to lineChar, a
                        // space and the total padded left. The quantity is printed with the
                        // default ToString, which can be shorter than the #0.000 text it was
                        // measured with.
                        stringToPrintList.Add(package_item.Quantity.ToString().PadRight(quantityLenght, ' ') +
                                              productName.PadRight(lineChar, ' ') + " " + package_item.TotalValue.ToString("#0.00").PadLeft(totalValueLenght, ' '));

                        if (!string.IsNullOrEmpty(package_item.Observations))
                        {
                            // Observations are split at ';' and each piece is printed on its own
                            // '** ' line.
                            var split = package_item.Observations.Split(';');
                            foreach (var obs in split)
                            {
                                stringToPrintList.Add("** " + obs);
                            }
                        }

                        foreach (var additional_item in package_item.SubItems)
                        {
                            var additionalProductName = additional_item.Name.Length > lineChar ? additional_item.Name.Substring(0, lineChar) : additional_item.Name;
                            stringToPrintList.Add("    " + additional_item.Quantity.ToString().PadRight(quantityLenght, ' ') +
                                additionalProductName.PadRight(lineChar, ' ') + "-".PadLeft(1, ' '));
                        }
                    }
                    else
                    {
                        var productName = package_item.Name.Length > lineChar ? package_item.Name.Substring(0, lineChar) : package_item.Name;
                        stringToPrintList.Add(package_item.Quantity.ToString().PadRight(quantityLenght, ' ')
                                              + productName.PadRight(lineChar, ' ') + " " + package_item.TotalValue.ToString("#0.00").PadLeft(totalValueLenght, ' '));
                        if (!string.IsNullOrEmpty(package_item.Observations))
                        {
                            var split = package_item.Observations.Split(';');
                            foreach (var obs in split)
                            {
                                stringToPrintList.Add("** " + obs);
                            }
                        }
                    }
                }

                stringToPrintList.Add(footerBar);

                // Fee, addition and discount rows only when positive; each label is padded to 20
                // and the figure padded left to quantitySpacing - 20 = 2 columns, so figures
                // follow the label directly.
                if (package.DeliveryFee > 0)
                {
                    stringToPrintList.Add("[+] Taxa entrega:".PadRight(20, ' ')
                                      + package.DeliveryFee.ToString("#0.00").PadLeft(quantitySpacing - 20, ' '));
                }

                if (additionScale > 0)
                {
                    stringToPrintList.Add("[+] Acrescimo:".PadRight(20, ' ')
                                      + additionScale.ToString("#0.00").PadLeft(quantitySpacing - 20, ' '));
                }

                if (discountScale > 0)
                {
                    stringToPrintList.Add("[-] Desconto:".PadRight(20, ' ')
                                      + discountScale.ToString("#0.00").PadLeft(quantitySpacing - 20, ' '));
                }

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                stringToPrintList = new List<string>
                {
                    "TOTAL R$".PadRight(leftTotalValue, ' ')
                                  + package.TotalValue.ToString("#0.00").PadLeft(quantitySpacing, ' ')
                };

                // A cancelled order repeats the cancellation mark after the total, inside the bold
                // batch.
                if (package.IsCancelled)
                {
                    stringToPrintList.Add(StringHelper.FillRl("PEDIDO CANCELADO", lineCharacter));
                    stringToPrintList.Add(footerBar);
                }

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, false);

                stringToPrintList =
                                new List<string>();

                // Payments print name and gross value. isOnline takes IsPrepaid from the last
                // payment whose code contains neither 'VOU' nor 'CUP', so vouchers and coupons
                // never decide it; a null code counts as a non-voucher. Example: a prepaid card
                // followed by cash that is not prepaid prints NAO.
                foreach (var payment in package.PaymentForms)
                {
                    stringToPrintList.Add(payment.Name.PadRight(20, ' ') + payment.GrossValue.ToString("#0.00").PadLeft(quantitySpacing - 20, ' '));
                    string upperPayment = payment.Code != null ? payment.Code.ToUpper() : "";

                    if (!(upperPayment.ToUpper().Contains("VOU") || upperPayment.ToUpper().Contains("CUP") || upperPayment.ToUpper().Contains("CUPOM") || upperPayment.ToUpper() == "CUPOM"))
                    {
                        isOnline = payment.IsPrepaid;
                    }
                }

                if (package.ChangeValue > 0)
                {
                    // Change and online flag use 20 + 22 columns, ending at column 42.
                    stringToPrintList.Add("Troco R$".PadRight(20, ' ') + package.ChangeValue.ToString("#0.00").PadLeft(lineCharacter - 20, ' '));
                }
                stringToPrintList.Add("Pago online? ".PadRight(20) + (isOnline ? "SIM" : "NAO").PadLeft(lineCharacter - 20));

                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);

                stringToPrintList = new List<string>();
                // A cancelled order gets its mark once more, bold, before the brand line.
                if (package.IsCancelled)
                {
                    stringToPrintList.Add(StringHelper.FillRl("PEDIDO CANCELADO", lineCharacter));
                    _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, true, false);
                    stringToPrintList = new List<string>();
                }

                stringToPrintList.Add("DRABERIX".PadRight(20) + "www.vendor.example".PadLeft(lineCharacter - 20));
                _printerDevice.Guilhotine(PrinterConfiguration.GuilhotineLines, ref stringToPrintList);
                _printerDevice.FormatPrint(ref printDetails, stringToPrintList, false, false, false);
                _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(printDetails));

                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }

        }

        public Task<bool> PrintTefReceipt(List<string> receiptText, bool originalFromSitef = true)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints one ticket per unit for each item with a whole quantity of at least one, each as
        /// a separate write: short header, item name and price formatted tall, and the footer.
        /// Quantity 3 prints three tickets; quantities such as 0.5 or 1.5 print none for that item.
        /// </summary>
        public Task<bool> PrintItemTicket(HeaderInformation headerInformation, TicketModel ticketModel)
        {
            try
            {
                foreach (var item in ticketModel.Items)
                {
                    // % 1 == 0 accepts only whole numbers, so the loop below runs exactly
                    // ItemQuantity times.
                    if (item.ItemQuantity >= 1 && (item.ItemQuantity % 1) == 0)
                    {
                        for (int i = 0; i < item.ItemQuantity; i++)
                        {
                            List<string> stringList = new List<string>();
                            string stringToPrint = "";

                            // Header
                            PrintShortHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref stringList);
                            _printerDevice.FormatPrint(ref stringToPrint, stringList);

                            stringList = new List<string>();
                            // Item name with its price after ' - R$ ', two decimals.
                            var text2 = $"{item.ItemName + " - R$ " + item.SellValue.ToString("#0.00")}";

                            stringList.Add("");
                            // The name and price line is passed through FillRl at the condensed
                            // width while its batch carries only the tall flag.
                            stringList.Add(StringHelper.FillRl(text2, PrinterConfiguration.CharactersNumberCondensed));
                            stringList.Add("");
                            _printerDevice.FormatPrint(ref stringToPrint, stringList, true, false, false);

                            stringList = new List<string>();

                            // Footer at normal width, cut included, closes each ticket before its
                            // own write.
                            PrintFooter(headerInformation.Footer, false, ref stringList);
                            _printerDevice.FormatPrint(ref stringToPrint, stringList, false, false, false);
                            _printerDevice.Print(System.Text.Encoding.UTF8.GetBytes(stringToPrint));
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
        /// Appends just the trading name and date, both at the chosen width; the caller formats
        /// them.
        /// </summary>
        public void PrintShortHeader(HeaderModel header, DateTime emissionDateTime, bool condensed, ref List<string> stringList)
        {
            int charactersNumberCondensed = PrinterConfiguration.CharactersNumberCondensed;
            int charactersNumberDefault = PrinterConfiguration.CharactersNumberDefault;

            stringList.Add(StringHelper.FillRl(header.TradingName, condensed ? charactersNumberCondensed : charactersNumberDefault));
            stringList.Add(StringHelper.FillRl(emissionDateTime.ToString("dd/MM/yyyy HH:mm:ss"),
                condensed ? charactersNumberCondensed : charactersNumberDefault
                ));
        }
    }
}

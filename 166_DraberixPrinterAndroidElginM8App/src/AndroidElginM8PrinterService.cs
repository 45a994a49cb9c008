/*
 * Formats receipts and cashier reports for a printer with 32-character condensed lines and sends
 * them to an IPrinterDevice. Each print method builds a List<string>, lets PrintHeader,
 * PrintShortHeader and PrintFooter append to that same list by ref, joins the lines with "\n" and
 * hands the block to _device.Print with a left or center position. Barcodes and QR codes go out
 * through separate device calls between text blocks, so the order of calls is the order on paper.
 * Most finished documents end with _device.Guilhotine(5, ...). The only shared state is the device
 * and the configuration built once in the constructor, whose CharactersNumberCondensed of 32 sets
 * divider widths and the width passed to StringHelper.FillRl.
 */
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Printer.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Draberix.Printer.AndroidElginM8.Application
{
    /// <summary>
    /// Keeps no per-document state between calls. Every print method starts from its own local list
    /// and buffer, so calls affect one another only through the shared device.
    /// </summary>
    public class AndroidElginM8PrinterService : IPrinterService
    {
        /// <summary>
        /// Receives every text block, barcode, QR code and cut request. No result from these calls
        /// is read, so a method that returns true only means no exception was thrown while building
        /// and sending the output.
        /// </summary>
        private readonly IPrinterDevice _device;

        public AndroidElginM8PrinterService(IPrinterDevice device)
        {
            this._device = device;
            // The configuration is built once here and kept in a get-only property. Most widths
            // below read CharactersNumberCondensed from this instance rather than calling
            // ConfigurePrinter again.
            this.PrinterConfiguration = this.ConfigurePrinter();
        }

        private PrinterConfiguration PrinterConfiguration { get; }

        /// <summary>
        /// Returns a new PrinterConfiguration object on each call. Inside this class, only the
        /// instance captured by the constructor is read.
        /// </summary>
        public PrinterConfiguration ConfigurePrinter()
        {
            return new PrinterConfiguration
            {
                PrinterName = "ELGINM8",
                CharactersNumberCondensed = 32,
                RightSpacingCondensed = 14,
                LeftSpacingCondensed = 18,
                RightSpacing = 8,
                GuilhotineLines = 1
            };
        }

        /// <summary>
        /// Reduces a payment name to one of four labels for printed receipts. A null name throws at
        /// ToUpper, because the method calls it before any check.
        /// </summary>
        public string ConvertFiscalPaymentName(string paymentFormName)
        {
            var paymentForm = "";

            // The checks run in this order and stop at the first match, so a name that contains
            // both DINHEIRO and a card label maps to Dinheiro. ToUpper makes the match
            // case-insensitive: "cartao de debito elo" gives "Cartao de Debito". A spelling with
            // an accent, such as "CARTÃO", does not contain the plain text and falls through to
            // Outros.
            if (paymentFormName.ToUpper().Contains("DINHEIRO"))
            {
                paymentForm = "Dinheiro";
            }
            else if (paymentFormName.ToUpper().Contains("CARTAO DE CREDITO"))
            {
                paymentForm = "Cartao de Credito";
            }
            else if (paymentFormName.ToUpper().Contains("CARTAO DE DEBITO"))
            {
                paymentForm = "Cartao de Debito";
            }
            else
            {
                // Any name not matched above, including an empty one, becomes Outros.
                paymentForm = "Outros";
            }

            return paymentForm;
        }

        /// <summary>
        /// Prints a cancellation slip. It picks the NFC-e layout, the SAT coupon layout or a plain
        /// order layout from fields on the sale.
        /// </summary>
        public Task<bool> PrintCancelSale(HeaderInformation headerInformation, Sale sale)
        {
            // A sale that has an NFC-e series and is not an order goes to the NFC-e cancellation
            // layout, and that method's result is returned as is, so this path can yield false.
            // Every other sale, orders included, uses the layouts below, which only return true.
            if (!string.IsNullOrEmpty(sale.NfceReceiptSeries) && !sale.IsOrder)
            {
                return PrintSaleNfceCanceled(headerInformation, sale);
            }
            else
            {
                // The dashed divider is exactly CharactersNumberCondensed characters long (32
                // here), so it fills one condensed line.
                var charactersNumberCondensed = PrinterConfiguration.CharactersNumberCondensed;
                var dashedLineDivider = "".PadRight(charactersNumberCondensed, '-');
                List<string> text = new List<string>();
                string textToPrint = "";

                // sale = true makes PrintHeader add the address line between the trading name and
                // the CNPJ line.
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref text);

                if (!string.IsNullOrEmpty(sale.CouponQueryKey)) // Se for cupom fiscal
                {
                    text.Add($"Extrato No. {sale.CfeNumber}");
                    text.Add("CUPOM FISCAL ELETRONICO - SAT");
                    text.Add("CANCELAMENTO");
                    text.Add(dashedLineDivider);
                    text.Add("DADOS DO CUPOM FISCAL ELETRONICO CANCELADO");
                    // With no Consumer, the null-conditional yields null, so the line ends right
                    // after the label.
                    text.Add("CPF / CNPJ do Consumidor: " + sale.Consumer?.CouponConsumerCpfCnpj);
                }
                else // Se não for cupom fiscal
                {
                    text.Add($"CANCELAMENTO PEDIDO: {sale.CfeNumber}");
                    // Uses the current culture, so the order of date parts and the separators on
                    // paper follow the device's locale.
                    text.Add($"( {sale.EmissionDate.ToString(CultureInfo.CurrentCulture)} )");
                }

                // "#0.00" gives two decimals and at least one integer digit, so 7.5 prints as
                // 7.50. The decimal separator follows the current culture.
                text.Add($"TOTAL R$: {sale.TotalValue.ToString("#0.00")}");

                if (!string.IsNullOrEmpty(sale.CouponQueryKey)) // Se for cupom fiscal
                {
                    text.Add("Sat No. " + headerInformation.SatDeviceSerialNumber);
                    text.Add(Convert.ToDateTime(sale.CouponEmissionDate).ToString("dd/MM/yyyy HH:mm:ss"));
                    // Splits the 44-character key into eleven groups of four joined by single
                    // spaces, which gives 44 + 10 = 54 characters. A key shorter than 44
                    // characters makes Substring throw ArgumentOutOfRangeException.
                    var keyChar = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " + sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);

                    // The two 27-character halves cover all 54 characters. The first half ends two
                    // characters into the sixth group (positions 25–26), so the second half starts
                    // with that group's last two characters.
                    text.Add(StringHelper.FillRl(keyChar.Substring(0, 27), PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(StringHelper.FillRl(keyChar.Substring(27, 27), PrinterConfiguration.CharactersNumberCondensed));

                    // The header and SAT lines are sent as one block before the barcodes, so they
                    // appear above them on paper.
                    foreach (string printText in text)
                    {
                        textToPrint += printText + "\n";
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Left
                    });

                    // The buffer and the list are cleared after each flush. Without this reset,
                    // the next block would print the earlier lines again.
                    textToPrint = "";
                    text = new List<string>();

                    // Two barcodes are printed from consecutive 22-character slices of the key
                    // without spaces. The slice boundaries (0 and 22) are what the barcodes
                    // encode, so together they must cover all 44 key characters.
                    _device.PrintBarcode(sale.CouponQueryKey.Substring(0, 22), "");
                    _device.PrintBarcode(sale.CouponQueryKey.Substring(22, 22), "");

                    // Compact timestamp for the QR content. A time of 14:05:09, for example, ends
                    // the string with 140509.
                    string date = Convert.ToDateTime(sale.CouponEmissionDate).ToString("yyyyMMddHHmmss");
                    // The QR content is five fields joined by "|". With no Consumer, the document
                    // field is empty, which leaves two adjacent pipes.
                    string qrCodeValue = sale.CouponQueryKey + "|" +
                        date + "|" +
                        sale.CouponCfeTotalValue + "|" +
                        sale.Consumer?.CouponConsumerCpfCnpj + "|" +
                        sale.CouponQrcodeSignature;

                    foreach (string printText in text)
                    {
                        textToPrint += printText;
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Left
                    });

                    textToPrint = "";
                    text = new List<string>();

                    // Replace turns every comma in the whole string into a dot. This changes a
                    // decimal comma in the total (12,50 becomes 12.50), and it also changes commas
                    // in any other field.
                    qrCodeValue = qrCodeValue.Replace(",", ".");
                    _device.PrintQrCode(qrCodeValue, "");

                    // These lines are collected now and flushed in the next text block, below the
                    // QR code.
                    text.Add("Consulte o QR Code pelo aplicativo 'De Olho na Nota'");
                    text.Add("disponível na AppStore(Apple) e PlayStore (Android)");

                    // The cancelled-coupon data, the two barcodes and the QR code are then printed
                    // a second time in their own section.
                    text.Add(dashedLineDivider);

                    text.Add("DADOS DO CUPOM FISCAL ELETRONICO CANCELADO");
                    text.Add("Sat No. " + headerInformation.SatDeviceSerialNumber);
                    text.Add(Convert.ToDateTime(sale.CouponEmissionDate).ToString("dd/MM/yyyy HH:mm:ss"));

                    text.Add(StringHelper.FillRl(keyChar.Substring(0, 27), PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(StringHelper.FillRl(keyChar.Substring(27, 27), PrinterConfiguration.CharactersNumberCondensed));


                    foreach (string printText2 in text)
                    {
                        textToPrint += printText2 + "\n";
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Left
                    });

                    textToPrint = "";
                    text = new List<string>();

                    // Uses the same key slices and the same timestamp computed above, so both
                    // sections encode identical content.
                    _device.PrintBarcode(sale.CouponQueryKey.Substring(0, 22), "");
                    _device.PrintBarcode(sale.CouponQueryKey.Substring(22, 22), "");

                    string qrCodeValue2 = sale.CouponQueryKey + "|" +
                        date + "|" +
                        sale.CouponCfeTotalValue + "|" +
                        sale.Consumer?.CouponConsumerCpfCnpj + "|" +
                        sale.CouponQrcodeSignature;

                    qrCodeValue2 = qrCodeValue2.Replace(",", ".");
                    _device.PrintQrCode(qrCodeValue2, "");

                    text.Add("Consulte o QR Code pelo aplicativo 'De Olho na Nota'");
                    text.Add("disponível na AppStore(Apple) e PlayStore (Android)");

                    // Only the SAT path adds the footer here, after its second QR code. Its final
                    // block therefore holds the QR caption and the footer together.
                    PrintFooter(headerInformation.Footer, false, ref text);
                    foreach (string printText2 in text)
                    {
                        textToPrint += printText2 + "\n";
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Left
                    });
                }
                else
                {
                    // Order cancellations with no coupon key print only the header, order number,
                    // emission date, total and footer in one block.
                    PrintFooter(headerInformation.Footer, false, ref text);
                    foreach (string printText in text)
                    {
                        textToPrint += printText + "\n";
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Left
                    });
                }
                // Both paths reach the cut. The list passed is the last block built, which has
                // already been printed.
                _device.Guilhotine(5, ref text);

                // The method is not async, so an exception while building or printing is thrown
                // straight to the caller instead of being stored in the returned task.
                return Task.FromResult(true);
            }
        }

        /// <summary>
        /// Prints the NFC-e cancellation slip as a single text block: header, title, number and
        /// series, date and time, and the split access key. Any exception is caught and reported as
        /// false, but blocks already sent to the device stay printed.
        /// </summary>
        private Task<bool> PrintSaleNfceCanceled(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                var charactersNumberCondensed = PrinterConfiguration.CharactersNumberCondensed;
                List<string> text = new List<string>();
                string textToPrint = "";

                // sale = true adds the address line to the header.
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref text);

                text.Add(StringHelper.FillRl("CANCELAMENTO DE VENDA", charactersNumberCondensed));

                // These two lines pass a fixed width of 32 instead of charactersNumberCondensed.
                // They only match the other lines while the configuration stays at 32.
                text.Add(StringHelper.FillRl("Numero: " + sale.NfceReceiptNumber.ToString() + " Serie: " + sale.NfceReceiptSeries, 32));
                // "dd/MM/yy HH:mm" keeps the date short enough for one condensed line, e.g. 23
                // characters including the label.
                text.Add(StringHelper.FillRl("Data/Hora: " + sale.EmissionDate.ToString("dd/MM/yy HH:mm"), 32));

                text.Add(StringHelper.FillRl("CHAVE DE ACESSO", charactersNumberCondensed));
                // Same eleven groups of four as the SAT layout, so CouponQueryKey must hold at
                // least 44 characters. A shorter key throws, and the catch below turns that into
                // false.
                var keyChar = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " + sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);

                // Prints the spaced key as two centered halves of 27 characters, as the SAT
                // layout does for its printed key.
                text.Add(StringHelper.FillRl(keyChar.Substring(0, 27), charactersNumberCondensed));
                text.Add(StringHelper.FillRl(keyChar.Substring(27, 27), charactersNumberCondensed));

                // The footer is appended to the same list, so header, body and footer go out in
                // one Print call.
                PrintFooter(headerInformation.Footer, false, ref text);
                foreach (string printText2 in text)
                {
                    textToPrint += printText2 + "\n";
                }

                _device.Print(new ObjectPrinter()
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Left
                });

                _device.Guilhotine(5, ref text);

                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                // Any failure, such as a null or short key, is reported only as false. The
                // exception itself is dropped.
                return Task.FromResult(false);
            }

        }

        /// <summary>
        /// Prints a blind cashier closure. It sends the header block first, then totals, the values
        /// reported at closing and, if requested, an item summary, and ends with the footer and a
        /// cut. The detailed sections appear only when IsPosDetailedClosing is set.
        /// </summary>
        public Task<bool> PrintCashierClosure(CashierClosureRequestModel cashierClosureRequest)
        {
            string textToPrint = "";
            List<string> text = new List<string>();

            // sale = false leaves out the address line.
            PrintHeader(cashierClosureRequest.Header, cashierClosureRequest.EmissionDate, false, ref text);
            var dashedLineDivider = "".PadRight(PrinterConfiguration.CharactersNumberCondensed, '-');
            // Asterisk lines of CharactersNumberCondensed length frame the title.
            text.Add("".PadRight(PrinterConfiguration.CharactersNumberCondensed, '*'));
            text.Add("Fechamento Cego de Caixa");
            text.Add("".PadRight(PrinterConfiguration.CharactersNumberCondensed, '*'));

            text.Add("POS: " + cashierClosureRequest.Footer.PosCode);
            text.Add("Dt. Emissao: " + cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
            text.Add("Dt. Abertura: " + cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy"));
            text.Add("Dt. Movimento Ref.: " + cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy"));
            // Keeps the first word of OperatorName and appends the login in parentheses:
            // OperatorName "A B" with login "x" gives "A (x)". A null OperatorName leaves only "
            // (x)".
            string operatorName = cashierClosureRequest.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + cashierClosureRequest.Footer.OperatorLogin + ")";

            text.Add("Operador: " + operatorName);

            foreach (string printText in text)
            {
                textToPrint += printText + "\n";
            }

            // The header block is sent before the totals are built.
            _device.Print(new ObjectPrinter()
            {
                Text = textToPrint,
                Position = PositionPrinterText.Left
            });

            textToPrint = "";
            // The totals section starts with a divider and its title in a fresh list.
            text = new List<string>
            {
                dashedLineDivider,
                "Totalizadores"
            };

            // A canceled total that is not greater than zero prints as the bare "0". A positive
            // value gets grouping and two decimals, e.g. 1234.5 becomes 1,234.50 under a culture
            // that uses those separators.
            var totalValueSalesCanceled =
                    cashierClosureRequest.CashierClosure.TotalValueSalesCanceled > 0
                        ? cashierClosureRequest.CashierClosure.TotalValueSalesCanceled.ToString("#,##0.00")
                        : "0";
            var totalDiscountValue =
                    cashierClosureRequest.CashierClosure.TotalDiscountValue > 0
                        ? cashierClosureRequest.CashierClosure.TotalDiscountValue.ToString("#,##0.00")
                        : "0";
            // The label is 20 characters and the value with " R$" is left-padded to 11, so the
            // line is 31 wide. PadLeft never truncates, so a longer amount pushes the line past
            // the width.
            text.Add("Descontos.........: " + (totalDiscountValue + " R$").PadLeft(11, ' '));
            text.Add($"Cancel. de Cupons.: " + (totalValueSalesCanceled + " R$").PadLeft(11, ' '));
            text.Add("Qtd Cupons Cancelados.: " + cashierClosureRequest.CashierClosure.TotalSalesCanceled.ToString());

            if (cashierClosureRequest.IsPosDetailedClosing)
            {
                var textToPrintDetailed = new List<string>();
                // Each payment gets "+ ", its name dot-padded to 15 and its system value. Names
                // longer than 15 characters are not cut.
                foreach (var payment in cashierClosureRequest.CashierClosure.Payments)
                {
                    var name = payment.Name;
                    var value = payment.Value.ToString("#,##0.00");

                    name = "+ " + name.PadRight(15, '.');
                    textToPrintDetailed.Add(name + ": " + (value + " R$").PadLeft(11, ' '));
                }

                // The Detalhamento heading and its dividers are printed only when at least one
                // payment line exists.
                if (textToPrintDetailed.Count > 0)
                {
                    text.Add(dashedLineDivider);
                    text.Add(StringHelper.FillRl("Detalhamento", PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(dashedLineDivider);
                    foreach (var line in textToPrintDetailed)
                    {
                        text.Add(line);
                    }
                }

                text.Add("");
                // Total caixa and the lines that follow print every value with "#,##0.00", so zero
                // prints as 0.00 here, unlike the two totals at the top.
                var totalValueDrawer = cashierClosureRequest.CashierClosure.TotalValueDrawer.ToString("#,##0.00");
                text.Add("= Total caixa....: " + (totalValueDrawer + " R$").PadLeft(11, ' '));
                text.Add(dashedLineDivider);
                text.Add(StringHelper.FillRl("Informacoes adicionais",
                    PrinterConfiguration.CharactersNumberCondensed));
                var openingCash = cashierClosureRequest.CashierClosure.OpeningCashValue.ToString("#,##0.00");
                text.Add("Abertura de Caixa.: " + (openingCash + " R$").PadLeft(11, ' '));
                var supplierValue = cashierClosureRequest.CashierClosure.SupplierValue.ToString("#,##0.00");
                text.Add("Suprimento........: " + (supplierValue + " R$").PadLeft(11, ' '));
                var withdrawalValue = cashierClosureRequest.CashierClosure.WithdrawalValue.ToString("#,##0.00");
                text.Add("Sangria...........: " + (withdrawalValue + " R$").PadLeft(11, ' '));
                var grossValue = cashierClosureRequest.CashierClosure.TotalGrossValue.ToString("#,##0.00").PadLeft(11, ' ');
                text.Add("(+)Total Bruto....: " + grossValue + " R$");
                var serviceChargeValue = cashierClosureRequest.CashierClosure.TotalServiceChargeValue
                        .ToString("#,##0.00")
                        .PadLeft(11, ' ');
                text.Add("(-)Serviços.......: " + serviceChargeValue + " R$");
                var totalTipToWaiterValue = cashierClosureRequest.CashierClosure.TotalTipToWaiterValue
                        .ToString("#,##0.00")
                        .PadLeft(11, ' ');
                text.Add("(-)Repique........: " + totalTipToWaiterValue + " R$");
                var totalSalesValue = cashierClosureRequest.CashierClosure.TotalSalesValue
                        .ToString("#,##0.00")
                        .PadLeft(11, ' ');
                text.Add("(=)Total de Vendas: " + totalSalesValue + " R$");
                var totalDiscount =
                    cashierClosureRequest.CashierClosure.TotalDiscountValue
                        .ToString("#,##0.00")
                        .PadLeft(11, ' ');
                text.Add("(-)Descontos......: " + totalDiscount + " R$");
                var netValue = cashierClosureRequest.CashierClosure.SubTotalValue
                        .ToString("#,##0.00")
                        .PadLeft(11, ' ');
                text.Add("(=)Total liquido..: " + netValue + " R$");

                // The head count is an unformatted number padded to 11 after a label with three
                // extra spaces, so it lines up with the R$ values above.
                if (cashierClosureRequest.CashierClosure.PrintAverageTicketValues)
                {
                    var headCount = cashierClosureRequest.CashierClosure.HeadCount.ToString().PadLeft(11, ' ');
                    text.Add("Numero de pessoas.:    " + headCount);
                    var averageTicketPerHead =
                            cashierClosureRequest.CashierClosure.AverageTicketPerHead.ToString("#,##0.00")
                                .PadLeft(11, ' ');
                    text.Add("Ticket Medio......: " + averageTicketPerHead + " R$");
                }
            }

            // These values are built for every closing. The informed section is always printed,
            // and the differences only in detailed mode.
            var reportedSaleValue = 0d;
            var differenceTotalValue = 0d;
            var informedValuesList = new List<string>();
            var differenceValuesList = new List<string>();

            foreach (var payment in cashierClosureRequest.CashierClosure.Payments)
            {
                string paymentName = payment.Name.PadRight(15, '.');
                informedValuesList.Add("  " + paymentName + ": " + (payment.ReportedValue.ToString("#,##0.00") + " R$").PadLeft(11, ' '));
                reportedSaleValue += payment.ReportedValue;
                // The difference is reported minus system value: reported 100 against 95 gives
                // 5.00, reported 90 against 95 gives -5.00. Both the per-payment lines and the
                // total use this sign.
                differenceValuesList.Add(" " + paymentName + ": " + ((payment.ReportedValue - payment.Value).ToString("#,##0.00") + " R$").PadLeft(11, ' '));
                differenceTotalValue += payment.ReportedValue - payment.Value;
            }

            text.Add("");
            text.Add(StringHelper.FillRl("Valores Informados no Fechamento", PrinterConfiguration.CharactersNumberCondensed));
            text.Add(dashedLineDivider);
            text.AddRange(informedValuesList);
            text.Add(dashedLineDivider);
            text.Add("Total Informado..: " + (reportedSaleValue.ToString("#,##0.00") + " R$").PadLeft(11, ' '));
            // Differences are shown only in detailed mode, even though they were computed above in
            // all cases.
            if (cashierClosureRequest.IsPosDetailedClosing)
            {
                text.Add("");
                text.Add(StringHelper.FillRl("Diferencas Encontradas Valores", PrinterConfiguration.CharactersNumberCondensed));
                text.Add(dashedLineDivider);
                text.AddRange(differenceValuesList);
                text.Add(dashedLineDivider);
                text.Add("Total Diferencas..: " + (differenceTotalValue.ToString("#,##0.00") + " R$").PadLeft(11, ' '));
            }

            // The item summary needs both the flag and at least one item. Items?.Count > 0 is
            // false for a null list, so a null list skips the section without throwing.
            if (cashierClosureRequest.PrintPosItemsSummary)
            {
                if (cashierClosureRequest.CashierClosure.Items?.Count > 0)
                {
                    foreach (string printText in text)
                    {
                        textToPrint += printText + "\n";
                    }

                    // The totals are flushed centered, and the footer follows, before the item
                    // summary starts. On this path the footer is therefore printed twice, here and
                    // after the summary.
                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Center
                    });

                    textToPrint = "";
                    text = new List<string>();

                    PrintFooter(cashierClosureRequest.Footer, false, ref text);
                    foreach (string printText in text)
                    {
                        textToPrint += printText + "\n";
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Left
                    });

                    textToPrint = "";
                    text = new List<string>();

                    // Quantities and values in the summary share this format, so a quantity of 2
                    // prints as 2.00.
                    var currencyFormat = "#,###0.00";
                    var totalQuantity = 0d;
                    var valueTotal = 0d;
                    var totalItens = 0d;
                    // Starts from the first non-combo item's classification, so the first group
                    // heading can be printed before the loop.
                    var lastClassification = cashierClosureRequest.CashierClosure.Items
                        .FirstOrDefault(n => !n.IsCombo)?.RootMarketingClassificationName;

                    text.Add("".PadRight(PrinterConfiguration.CharactersNumberCondensed, '-'));
                    text.Add(StringHelper.FillRl("Resumo de vendas - Itens",
                        PrinterConfiguration.CharactersNumberCondensed));
                    text.Add("".PadRight(PrinterConfiguration.CharactersNumberCondensed, '-'));
                    text.Add("POS: " + cashierClosureRequest.Footer.PosCode);
                    text.Add("Dt. Emissao: " + cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
                    text.Add("Dt. Abertura: " + cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy"));
                    text.Add("Dt. Movimento Ref.: " + cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy"));
                    text.Add("");
                    text.Add("Quant     Descricao     Sub.Tot ");
                    text.Add("");

                    foreach (string printText in text)
                    {
                        textToPrint += printText + "\n";
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Left
                    });

                    textToPrint = "";
                    text = new List<string>();

                    // A null or empty starting classification prints no heading. The loop below
                    // then adopts the first non-empty one it meets.
                    if (!string.IsNullOrEmpty(lastClassification))
                    {
                        text.Add(lastClassification); // - Adiciona o título da classe raiz
                        text.Add(dashedLineDivider);
                    }

                    // Grouping relies on the order of Items. Each change of classification closes
                    // the current group, so a classification that reappears later in the list
                    // starts a second group with its own subtotal.
                    foreach (var item in cashierClosureRequest.CashierClosure.Items.Where(n => !n.IsCombo))
                    {
                        // Items with no classification are skipped completely. They print no line
                        // and add nothing to any subtotal or to Total Geral.
                        if (!string.IsNullOrEmpty(item.RootMarketingClassificationName))
                        {
                            if (lastClassification == null)
                            {
                                lastClassification = item.RootMarketingClassificationName;
                            }

                            if (lastClassification != item.RootMarketingClassificationName)
                            {
                                text.Add(dashedLineDivider);

                                // Subtotal line: quantity padded to 6, classification cut or
                                // padded to 13, value plus " R$" left-padded to 11, for 30
                                // characters in total.
                                text.Add(totalQuantity.ToString(currencyFormat).PadRight(6, ' ') +
                                            (lastClassification.Length > 13 ? lastClassification.Substring(0, 13) : lastClassification).PadRight(13, ' ') +
                                            (valueTotal.ToString(currencyFormat) + " R$").PadLeft(11, ' '));
                                // The finished group's value is moved into totalItens before the
                                // counters reset for the new classification.
                                totalItens += valueTotal;

                                totalQuantity = 0;
                                valueTotal = 0;

                                lastClassification = item.RootMarketingClassificationName;

                                text.Add(dashedLineDivider);
                                text.Add(lastClassification); // - Adiciona o título da nova classe da iteração atual
                                text.Add(dashedLineDivider);
                            }

                            // Uses the same 6/13/11 columns as the subtotal: quantity 3 and
                            // "Refrigerante Lata 350" give "3.00  Refrigerante " followed by the
                            // right-aligned value.
                            var totalString = item.Quantity.ToString(currencyFormat).PadRight(6, ' ') +
                                              (item.Description.Length > 13 ? item.Description.Substring(0, 13) : item.Description).PadRight(13, ' ') +
                                              (item.TotalValue.ToString(currencyFormat) + " R$").PadLeft(11, ' ');
                            text.Add(totalString);

                            valueTotal = (valueTotal + item.TotalValue);
                            totalQuantity = (totalQuantity + item.Quantity);
                        }
                    }

                    // Closes the last open group, which the loop never reaches a change for.
                    if (!string.IsNullOrEmpty(lastClassification))
                    {
                        text.Add(dashedLineDivider);
                        text.Add(totalQuantity.ToString(currencyFormat).PadRight(6, ' ') +
                                                (lastClassification.Length > 13 ? lastClassification.Substring(0, 13) : lastClassification).PadRight(13, ' ') +
                                                (valueTotal.ToString(currencyFormat) + " R$").PadLeft(11, ' '));
                        text.Add(dashedLineDivider);
                    }

                    // After this line, totalItens holds every non-combo group. The counters reset
                    // so the combo section starts from zero.
                    totalItens = (totalItens + valueTotal);
                    totalQuantity = 0;
                    valueTotal = 0;

                    // Combo items get their own section, with the same grouping, skipping and
                    // subtotal rules as above.
                    if (cashierClosureRequest.CashierClosure.Items.Any(n => n.IsCombo))
                    {
                        text.Add(StringHelper.FillRl("Detalhes(Combos)",
                            PrinterConfiguration.CharactersNumberCondensed));
                        text.Add(dashedLineDivider);
                        text.Add("Quant     Descricao     Sub.Tot ");
                        text.Add("");
                        // Unlike the non-combo start, this reads the first combo directly, and
                        // First cannot fail because Any just confirmed a combo exists.
                        lastClassification = cashierClosureRequest.CashierClosure.Items.First(n => n.IsCombo).RootMarketingClassificationName;
                        if (!string.IsNullOrEmpty(lastClassification))
                        {
                            text.Add(lastClassification); // - Adiciona o título da classe raiz
                            text.Add(dashedLineDivider);
                        }

                        foreach (var item in cashierClosureRequest.CashierClosure.Items.Where(n => n.IsCombo))
                        {
                            if (!string.IsNullOrEmpty(item.RootMarketingClassificationName))
                            {
                                if (lastClassification == null)
                                {
                                    lastClassification = item.RootMarketingClassificationName;
                                }
                                if (lastClassification != item.RootMarketingClassificationName)
                                {
                                    text.Add(dashedLineDivider);

                                    text.Add(totalQuantity.ToString(currencyFormat).PadRight(6, ' ') +
                                             (lastClassification.Length > 13 ? lastClassification.Substring(0, 13) : lastClassification).PadRight(13, ' ') +
                                             (valueTotal.ToString(currencyFormat) + " R$").PadLeft(11, ' '));
                                    totalItens += valueTotal;

                                    totalQuantity = 0;
                                    valueTotal = 0;

                                    lastClassification = item.RootMarketingClassificationName;

                                    text.Add(dashedLineDivider);
                                    text.Add(lastClassification); // - Adiciona o título da nova classe da iteração atual
                                    text.Add(dashedLineDivider);
                                }

                                var totalString = item.Quantity.ToString(currencyFormat).PadRight(6, ' ') +
                                                  (item.Description.Length > 13 ? item.Description.Substring(0, 13) : item.Description).PadRight(13, ' ') +
                                                  (item.TotalValue.ToString(currencyFormat) + " R$").PadLeft(11, ' ');
                                text.Add(totalString);

                                valueTotal = (valueTotal + item.TotalValue);
                                totalQuantity = (totalQuantity + item.Quantity);
                            }
                        }

                        if (!string.IsNullOrEmpty(lastClassification))
                        {
                            text.Add(dashedLineDivider);
                            text.Add(totalQuantity.ToString(currencyFormat).PadRight(6, ' ') +
                                                    (lastClassification.Length > 13 ? lastClassification.Substring(0, 13) : lastClassification).PadRight(13, ' ') +
                                                    (valueTotal.ToString(currencyFormat) + " R$").PadLeft(11, ' '));
                            text.Add(dashedLineDivider);
                        }

                        totalItens = (totalItens + valueTotal);
                    }

                    text.Add("");
                    // Total Geral is the sum of every group subtotal from both sections. Items
                    // skipped for a missing classification are not included.
                    text.Add("Total Geral......: " + (totalItens.ToString(currencyFormat) + " R$").PadLeft(11, ' '));
                    text.Add("");
                }
            }

            // Sends whatever remains: the totals when there is no item summary, or the summary
            // itself. The block is centered.
            foreach (string printText in text)
            {
                textToPrint += printText + "\n";
            }

            _device.Print(new ObjectPrinter()
            {
                Text = textToPrint,
                Position = PositionPrinterText.Center
            });

            textToPrint = "";
            text = new List<string>();

            // The closing footer goes in a left-aligned block of its own.
            PrintFooter(cashierClosureRequest.Footer, false, ref text);
            foreach (string printText in text)
            {
                textToPrint += printText + "\n";
            }

            _device.Print(new ObjectPrinter()
            {
                Text = textToPrint,
                Position = PositionPrinterText.Left
            });

            _device.Guilhotine(5, ref text);

            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints a cash-opening slip with the amount and a supply count that is always 1. It uses
        /// the short header without an address, and the footer.
        /// </summary>
        public Task<bool> PrintCashierOpening(HeaderInformation headerInformation, double value)
        {
            List<string> text = new List<string>();
            string textToPrint = "";

            PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref text);

            text.Add("");
            // "#0.00" always shows two decimals, e.g. 150 prints as 150.00.
            text.Add($"Suprimento: DINHEIRO     R$ {value.ToString("#0.00")}");
            text.Add("");
            text.Add("Suprimento : 1");

            PrintFooter(headerInformation.Footer, false, ref text);
            foreach (string printText in text)
            {
                textToPrint += printText + "\n";
            }

            _device.Print(new ObjectPrinter()
            {
                Text = textToPrint,
                Position = PositionPrinterText.Left
            });

            _device.Guilhotine(5, ref text);

            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints the given text unchanged as one centered block, then cuts. The empty list only
        /// fills Guilhotine's ref parameter.
        /// </summary>
        public Task<bool> PrintRawText(string text)
        {
            List<string> stringList = new List<string>();

            _device.Print(new ObjectPrinter()
            {
                Text = text,
                Position = PositionPrinterText.Center
            });

            _device.Guilhotine(5, ref stringList);

            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints the savings message with the emission date and the footer. It issues no cut, so a
        /// caller that wants one must call Guilhotine afterwards, as PrintSale and PrintSaleNfce
        /// do.
        /// </summary>
        public void PrintPromotion(HeaderInformation headerInformation, double value)
        {
            string textToPrint = "";
            List<string> text = new List<string>
            {
                headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"),
                "PARABENS!!!",
                $"VOCE ECONOMIZOU:  R$ {value.ToString("#0.00")}"
            };

            PrintFooter(headerInformation.Footer, false, ref text);
            foreach (string printText in text)
            {
                textToPrint += printText + "\n";
            }

            _device.Print(new ObjectPrinter()
            {
                Text = textToPrint,
                Position = PositionPrinterText.Left
            });
        }

        /// <summary>
        /// Prints a sale receipt. It picks the NFC-e layout, the SAT coupon layout, an order or a
        /// managerial coupon.
        /// </summary>
        public Task<bool> PrintSale(HeaderInformation headerInformation, Sale sale)
        {
            // Routing here depends on ProtocoloAut, while PrintCancelSale routes on
            // NfceReceiptSeries. Orders never take the NFC-e path.
            if (!string.IsNullOrEmpty(sale.ProtocoloAut) && !sale.IsOrder)
            {
                return PrintSaleNfce(headerInformation, sale);
            }
            else
            {
                var charactersNumberCondensed = PrinterConfiguration.CharactersNumberCondensed;
                var dashedLineDivider = "".PadRight(charactersNumberCondensed, '-');
                List<string> text = new List<string>();
                string textToPrint = "";

                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref text);

                // A coupon query key marks a SAT coupon, and this check comes before IsOrder, so a
                // sale with a key prints as a SAT coupon even if it is also an order.
                if (!string.IsNullOrEmpty(sale.CouponQueryKey)) // Se for cupom fiscal
                {
                    text.Add(StringHelper.FillRl($"Extrato No.{sale.CfeNumber}", charactersNumberCondensed));
                    text.Add(StringHelper.FillRl("CUPOM FISCAL ELETRONICO - SAT", charactersNumberCondensed));
                    text.Add(dashedLineDivider);
                    // The consumer block and its divider are added only when a CPF or CNPJ is
                    // present.
                    if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                    {
                        text.Add("CPF/CNPJ do Consumidor: ");
                        text.Add(sale.Consumer?.CouponConsumerCpfCnpj);
                        text.Add(dashedLineDivider);
                    }
                }
                else if (sale.IsOrder) //Se for pedido
                {
                    // Credit orders print a fixed label without the number. Other orders print
                    // "PEDIDO" with CfeNumber.
                    text.Add(StringHelper.FillRl(sale.IsCredit ? "VENDA DE CREDITO : " : $"PEDIDO {sale.CfeNumber}", charactersNumberCondensed));
                    text.Add("(Não é válido como cupom fiscal)");
                }
                else //Se não for cupom fiscal
                {
                    text.Add(StringHelper.FillRl($"Cupom Gerencial {sale.CfeNumber}", charactersNumberCondensed));
                    text.Add("(Não é válido como cupom fiscal)");
                }


                // The identification block is flushed left-aligned before the item table is built.
                foreach (string printText in text)
                {
                    textToPrint += printText + "\n";
                }

                _device.Print(new ObjectPrinter()
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Left
                });

                textToPrint = "";
                text = new List<string>
                {
                    "COD|DESC|QTD|UN|VL.UN|VL.ITEM",
                    dashedLineDivider
                };

                var quantityMaxValue = 0;
                var sellValueMaxValue = 0;
                var totalValueMaxValue = 0;
                foreach (var item in sale.Items)
                {

                    if (item.Quantity.ToString("#0.000").Length > quantityMaxValue)
                    {
                        quantityMaxValue = item.Quantity.ToString("#0.000").Length;
                    }
                    if (item.SellValue.ToString("#0.00").Length > sellValueMaxValue)
                    {
                        sellValueMaxValue = item.SellValue.ToString("#0.00").Length;
                    }
                    if (item.TotalValue.ToString("#0.00").Length > totalValueMaxValue)
                    {
                        totalValueMaxValue = item.TotalValue.ToString("#0.00").Length;
                    }
                }

                foreach (var item in sale.Items)
                {
                    // Names are cut to 18 characters and lowercased, then padded to 18, so the
                    // quantity always starts in column 20.
                    string itemName = item.ProductName.Length > 18 ? item.ProductName.Substring(0, 18) : item.ProductName;

                    // First item line: name, quantity with three decimals, "x" and the uppercased
                    // unit, e.g. "arroz 5kg          2.000xUN".
                    text.Add(itemName.ToLower().PadRight(18) + " " + item.Quantity.ToString("#0.000") + "x" + item.ProductUnitAcronym.ToUpper());
                    // Second item line: unit price padded right to 15 and item total padded left
                    // to 8, 23 characters in all.
                    text.Add(item.SellValue.ToString("#0.00").PadRight(15, ' ') + item.TotalValue.ToString("#0.00").PadLeft(8, ' '));
                }


                // The gross total is recomputed from the items' TotalValue. The 24-character label
                // plus 8 for the value fills all 32 columns.
                text.Add("Total bruto de itens R$ " + sale.Items.Sum((n)=>n.TotalValue).ToString("#0.00").PadLeft(8, ' '));
                // Regular and promotional discounts are printed as one summed line, shown when
                // either one is positive.
                if (sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0)
                {
                    text.Add("DESCONTO             R$ " + (sale.DiscountValue + sale.DiscountPromotionalValue).ToString("#0.00").PadLeft(8, ' '));
                }
                text.Add("TOTAL                R$ " + sale.TotalValue.ToString("#0.00").PadLeft(8, ' '));


                foreach (var paymentForm in sale.Payments)
                {
                    // The group name takes precedence over the payment's own name. The mapped
                    // label is padded to 20, then " R$ " and the 8-wide value complete 32 columns.
                    text.Add(ConvertFiscalPaymentName(!string.IsNullOrEmpty(paymentForm.PaymentGroupName) ? paymentForm.PaymentGroupName : paymentForm.Name).PadRight(20, ' ') + " R$ " + paymentForm.Value.ToString("#0.00").PadLeft(8, ' '));
                }
                // Change is printed only when positive.
                if (sale.ChangeValue > 0)
                    text.Add("Troco                R$ " + sale.ChangeValue.ToString("#0.00").PadLeft(8, ' '));

                foreach (string printText in text)
                {
                    textToPrint += printText + "\n";
                }

                // The whole item and payment block is sent centered, unlike the blocks around it.
                _device.Print(new ObjectPrinter()
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });

                textToPrint = "";
                text = new List<string>();
                // The SAT details, QR code and consumer data follow only for coupons. Non-fiscal
                // receipts take the else branch.
                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    text.Add(dashedLineDivider);
                    text.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(StringHelper.FillRl(sale.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"), PrinterConfiguration.CharactersNumberCondensed));

                    // Requires a key of at least 44 characters. It is split into eleven groups of
                    // four and printed as two 27-character halves.
                    var keyChar = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " + sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);

                    text.Add(StringHelper.FillRl(keyChar.Substring(0, 27), PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(StringHelper.FillRl(keyChar.Substring(27, 27), PrinterConfiguration.CharactersNumberCondensed));

                    foreach (string printText in text)
                    {
                        textToPrint += printText + "\n";
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Left
                    });

                    textToPrint = "";
                    text = new List<string>();

                    // The QR timestamp comes from CouponEmissionDate, while the printed line above
                    // uses EmissionDate.
                    string date = Convert.ToDateTime(sale.CouponEmissionDate).ToString("yyyyMMddHHmmss");
                    string qrCodeValue = sale.CouponQueryKey + "|" +
                                         date + "|" +
                                         sale.CouponCfeTotalValue + "|" +
                                         sale.Consumer?.CouponConsumerCpfCnpj + "|" +
                                         sale.CouponQrcodeSignature;

                    foreach (string printText in text)
                    {
                        textToPrint += printText + "\n";
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Left
                    });

                    textToPrint = "";
                    text = new List<string>();

                    // Every comma in the QR content becomes a dot, including a decimal comma in
                    // the total value.
                    qrCodeValue = qrCodeValue.Replace(",", ".");
                    _device.PrintQrCode(qrCodeValue, "");

                    text.Add("");
                    text.Add(StringHelper.FillRl("Consulte o QR Code pelo", PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(StringHelper.FillRl("aplicativo 'De Olho na Nota'", PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(StringHelper.FillRl("disponível na AppStore(Apple)", PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(StringHelper.FillRl("e PlayStore (Android)", PrinterConfiguration.CharactersNumberCondensed));

                    // IbptMessage is printed only inside this block, so it is left out whenever
                    // there is no observation.
                    if (!string.IsNullOrEmpty(sale.Observation))
                    {
                        text.Add(dashedLineDivider);
                        text.Add(StringHelper.FillRl("OBSERVACOES CONTRIBUINTE", PrinterConfiguration.CharactersNumberCondensed));
                        text.Add(sale.Observation);
                        text.Add(sale.IbptMessage);
                    }

                    // A password order shows the password, and the name if one is set. Without a
                    // password, the name alone gets its own framed block.
                    if (!string.IsNullOrEmpty(sale.PasswordOrder))
                    {
                        text.Add(dashedLineDivider);
                        text.Add(StringHelper.FillRl($"***SENHA: {sale.PasswordOrder}", PrinterConfiguration.CharactersNumberCondensed));
                        if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName)) text.Add(StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, PrinterConfiguration.CharactersNumberCondensed));
                        text.Add(dashedLineDivider);
                    }
                    else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                    {
                        text.Add(dashedLineDivider);
                        text.Add(StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, PrinterConfiguration.CharactersNumberCondensed));
                        text.Add(dashedLineDivider);
                    }

                    // The second argument is true when either discount is positive.
                    PrintFooter(headerInformation.Footer, sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0, ref text);
                    foreach (string printText in text)
                    {
                        textToPrint += printText + "\n";
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Left
                    });
                }
                else
                {
                    // Non-fiscal receipts use the same observation, password and name rules, but
                    // without FillRl on the lines.
                    if (!string.IsNullOrEmpty(sale.Observation))
                    {
                        text.Add(dashedLineDivider);
                        text.Add("OBSERVACOES CONTRIBUINTE");
                        text.Add(sale.Observation);
                        text.Add(sale.IbptMessage);
                    }

                    if (!string.IsNullOrEmpty(sale.PasswordOrder))
                    {
                        text.Add(dashedLineDivider);
                        text.Add($"***SENHA: {sale.PasswordOrder}");
                        if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName)) text.Add("Nome: " + sale.Consumer?.ConsumerName);
                        text.Add(dashedLineDivider);
                    }
                    else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                    {
                        text.Add(dashedLineDivider);
                        text.Add("Nome: " + sale.Consumer?.ConsumerName);
                        text.Add(dashedLineDivider);
                    }

                    // Orders add a line asking the customer to request a fiscal coupon.
                    if (sale.IsOrder)
                    {
                        text.Add("(Solicite seu cupom fiscal)");
                    }

                    PrintFooter(headerInformation.Footer, sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0, ref text);

                    foreach (string printText in text)
                    {
                        textToPrint += printText + "\n";
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Left
                    });
                }

                // The promotion slip is printed after the receipt and before the cut, so both come
                // out on the same strip.
                if (sale.DiscountPromotionalValue > 0)
                {
                    PrintPromotion(headerInformation, sale.DiscountPromotionalValue);
                }

                // The list handed to Guilhotine is the last block built, which has already been
                // printed.
                _device.Guilhotine(5, ref text);

                // The method is not async, so exceptions reach the caller directly and never turn
                // into a false result.
                return Task.FromResult(true);
            }
        }

        /// <summary>
        /// Prints the NFC-e auxiliary document in sections: title, item table, fiscal and
        /// access-key data, the QR code from sale.QrCode, tax message, password or name, footer,
        /// optional promotion, and a cut. Any exception is caught and returned as false, with
        /// earlier sections already printed.
        /// </summary>
        public Task<bool> PrintSaleNfce(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                var dashedLineDivider = "".PadRight(PrinterConfiguration.CharactersNumberCondensed, '-');
                List<string> text = new List<string>();
                string textToPrint = "";

                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref text);

                text.Add(StringHelper.FillRl("DOCUMENTO AUXILIAR DA NOTA", PrinterConfiguration.CharactersNumberCondensed));
                text.Add(StringHelper.FillRl("FISCAL DE CONSUMIDOR ELETRONICA", PrinterConfiguration.CharactersNumberCondensed));
                text.Add(dashedLineDivider);

                foreach (string printText in text)
                {
                    textToPrint += printText + "\n";
                }

                _device.Print(new ObjectPrinter()
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Left
                });

                textToPrint = "";
                text = new List<string>
                {
                    "COD|DESC|QTD|UN|VL.UN|VL.ITEM",
                    dashedLineDivider
                };

                // Items are numbered from 1 with three digits, so the third item prints as 003.
                var counter = 0;
                foreach (var item in sale.Items)
                {
                    counter++;
                    // Names are cut and padded to 16 characters here, two fewer than in PrintSale,
                    // to leave room for the counter.
                    string itemName = item.ProductName.Length > 16 ? item.ProductName.Substring(0, 16) : item.ProductName;

                    text.Add(counter.ToString("000") + " " + itemName.PadRight(16, ' ') + " " + item.Quantity.ToString("#0.000") + "x" + item.ProductUnitAcronym);
                    // Unit price padded to 12, a space, then the item total without padding.
                    text.Add(item.SellValue.ToString("#0.00").PadRight(12, ' ') + " " + item.TotalValue.ToString("#0.00"));
                }

                // This counts item lines, not the sum of quantities: two lines of 3 units give 2.
                text.Add("QTD.TOTAL DE ITENS:" + sale.Items.Count.ToString());
                text.Add("VALOR TOTAL: " + sale.TotalValue.ToString("#0.00"));


                foreach (var paymentForm in sale.Payments)
                {
                    // No padding or separator is added, so "Dinheiro" and 20 print as
                    // "Dinheiro20.00".
                    text.Add(ConvertFiscalPaymentName(!string.IsNullOrEmpty(paymentForm.PaymentGroupName) ? paymentForm.PaymentGroupName : paymentForm.Name) + paymentForm.Value.ToString("#0.00"));
                }
                if (sale.ChangeValue > 0)
                    text.Add("Troco: " + sale.ChangeValue.ToString("#0.00"));

                foreach (string printText in text)
                {
                    textToPrint += printText + "\n";
                }

                _device.Print(new ObjectPrinter()
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });

                textToPrint = "";
                text = new List<string>
                {
                    dashedLineDivider,
                };

                // Contingency receipts get the pending-authorization notice, and the authorization
                // protocol further down is left out.
                if (sale.Contingencia)
                {
                    text.Add(StringHelper.FillRl("EMITIDA  EM  CONTINGÊNCIA", PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(StringHelper.FillRl("Pendente de autorizacao", PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(dashedLineDivider);
                }

                text.Add(StringHelper.FillRl("NFC-e n: " + sale.NfceReceiptNumber.ToString() + " Serie: " + sale.NfceReceiptSeries, PrinterConfiguration.CharactersNumberCondensed));
                // ToString() without a format uses the current culture's general date and time
                // pattern.
                text.Add(StringHelper.FillRl("Emissao: " + sale.EmissionDate.ToString(), PrinterConfiguration.CharactersNumberCondensed));
                text.Add(StringHelper.FillRl("Consulte pela chave de acesso em", PrinterConfiguration.CharactersNumberCondensed));

                // A URL longer than 32 is split once: a 50-character URL becomes lines of 32 and
                // 18. The second part is not split again, so a URL over 64 characters still gives
                // a line wider than 32.
                if (sale.UrlConsultaNfce.Length > PrinterConfiguration.CharactersNumberCondensed)
                {
                    text.Add(StringHelper.FillRl(sale.UrlConsultaNfce.Substring(0, PrinterConfiguration.CharactersNumberCondensed), PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(StringHelper.FillRl(sale.UrlConsultaNfce.Substring(PrinterConfiguration.CharactersNumberCondensed, sale.UrlConsultaNfce.Length - PrinterConfiguration.CharactersNumberCondensed), PrinterConfiguration.CharactersNumberCondensed));
                }
                else
                {
                    text.Add(sale.UrlConsultaNfce);
                }

                // Protocol number and authorization date and time are printed only for authorized,
                // non-contingency notes.
                if (!sale.Contingencia)
                {
                    text.Add(StringHelper.FillRl("Protocolo de autorizacao: ", PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(StringHelper.FillRl(sale.ProtocoloAut, PrinterConfiguration.CharactersNumberCondensed));
                    text.Add(StringHelper.FillRl(sale.DataHoraAut, PrinterConfiguration.CharactersNumberCondensed));
                }

                text.Add(StringHelper.FillRl("CHAVE DE ACESSO", PrinterConfiguration.CharactersNumberCondensed));
                text.Add("");
                // The access key must hold at least 44 characters. It is split into eleven groups
                // of four and printed as two 27-character halves.
                var keyChar = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " + sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);
                text.Add(StringHelper.FillRl(keyChar.Substring(0, 27), PrinterConfiguration.CharactersNumberCondensed));
                text.Add(StringHelper.FillRl(keyChar.Substring(27, 27), PrinterConfiguration.CharactersNumberCondensed));
                text.Add(dashedLineDivider);
                // The consumer line is not passed through FillRl, and the label alone is 32
                // characters, so the document number always spills onto a further line.
                if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                {
                    text.Add("CNPJ ou CPF ou Id. Estrangeiro: " + sale.Consumer?.CouponConsumerCpfCnpj);
                }
                else
                {
                    text.Add(StringHelper.FillRl("CONSUMIDOR NAO IDENTIFICADO", PrinterConfiguration.CharactersNumberCondensed));
                }

                text.Add(dashedLineDivider);
                text.Add(StringHelper.FillRl("Consulta via leitor de QR Code", PrinterConfiguration.CharactersNumberCondensed));

                // QR content comes ready-made from sale.QrCode. Only the comma replacement below
                // changes it, and a null QrCode throws there and the method returns false.
                var qrCodeValue = sale.QrCode;

                foreach (string printText in text)
                {
                    textToPrint += printText + "\n";
                }

                _device.Print(new ObjectPrinter()
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Left
                });

                textToPrint = "";
                text = new List<string>();

                qrCodeValue = qrCodeValue.Replace(",", ".");
                _device.PrintQrCode(qrCodeValue, "");

                text.Add("");
                text.Add(dashedLineDivider);
                // The tax message is printed only when present, below a divider and centered.
                var ibptMessage = sale.IbptMessage;
                if (!string.IsNullOrEmpty(ibptMessage))
                {
                    text.Add(ibptMessage);
                }

                foreach (string printText in text)
                {
                    textToPrint += printText + "\n";
                }

                _device.Print(new ObjectPrinter()
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });

                textToPrint = "";
                text = new List<string>();

                // A password prints the password and the name if set. Without one, a name alone
                // still gets its own centered block.
                if (!string.IsNullOrEmpty(sale.PasswordOrder))
                {
                    // These lines use a fixed width of 32, which matches CharactersNumberCondensed
                    // only while the configuration stays at 32.
                    text.Add(StringHelper.FillRl($"***SENHA: {sale.PasswordOrder}", 32));
                    if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName)) text.Add(StringHelper.FillRl($"NOME: {sale.Consumer?.ConsumerName}", 32));
                    text.Add(dashedLineDivider);

                    foreach (string printText in text)
                    {
                        textToPrint += printText + "\n";
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Center
                    });

                    textToPrint = "";
                    text = new List<string>();
                }
                else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                {
                    text.Add(StringHelper.FillRl($"NOME: {sale.Consumer?.ConsumerName}", 32));
                    text.Add(dashedLineDivider);

                    foreach (string printText in text)
                    {
                        textToPrint += printText + "\n";
                    }

                    _device.Print(new ObjectPrinter()
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Center
                    });

                    textToPrint = "";
                    text = new List<string>();
                }

                // The second argument is true when either discount is positive.
                PrintFooter(headerInformation.Footer, sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0, ref text);

                foreach (string printText in text)
                {
                    textToPrint += printText + "\n";
                }

                _device.Print(new ObjectPrinter()
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Left
                });

                // The promotion slip is printed before the cut, on the same strip as the receipt.
                if (sale.DiscountPromotionalValue > 0)
                {
                    PrintPromotion(headerInformation, sale.DiscountPromotionalValue);
                }

                _device.Guilhotine(5, ref text);

                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                // The exception is dropped. Output already sent to the device is not undone.
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a supply slip with the date, the amount and the caller's sequence index, then
        /// cuts. Any exception returns false.
        /// </summary>
        public Task<bool> PrintSupply(HeaderInformation headerInformation, double value, int index)
        {
            try
            {
                List<string> text = new List<string>();
                string textToPrint = "";

                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref text);

                // The date is added after the header as its own line, since PrintHeader does not
                // print emissionDateTime.
                text.Add(headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
                text.Add("");
                text.Add("Suprimento: DINHEIRO  R$ " + value.ToString("#0.00"));
                text.Add("");
                // index is printed as given, e.g. 3 prints "Suprimento : 3".
                text.Add("Suprimento : " + index.ToString());

                PrintFooter(headerInformation.Footer, false, ref text);
                foreach (string printText in text)
                {
                    textToPrint += printText + "\n";
                }

                _device.Print(new ObjectPrinter()
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Left
                });

                _device.Guilhotine(5, ref text);
            }
            catch (Exception ex)
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints a withdrawal slip with date, amount, observation and index, then cuts. A null
        /// observation throws at Length, which the catch turns into false.
        /// </summary>
        public Task<bool> PrintWithdrawal(HeaderInformation headerInformation, double value, string observation, int index)
        {
            try
            {
                var charactersNumberCondensed = PrinterConfiguration.CharactersNumberCondensed;
                string textToPrint = "";
                List<string> text = new List<string>();

                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref text);

                text.Add(StringHelper.FillRl(headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"), PrinterConfiguration.CharactersNumberCondensed));
                text.Add("");

                text.Add("Sangria: DINHEIRO R$ " + value.ToString("#0.00"));

                // Observations longer than one line are split into 32-character pieces without the
                // "Observacao: " label. Shorter ones get the label on a single line.
                if (observation.Length > charactersNumberCondensed)
                {
                    // Steps through the text in 32-character pieces: a 70-character observation
                    // gives pieces of 32, 32 and 6.
                    for (int i = 0; i <= observation.Length; i += charactersNumberCondensed)
                    {
                        if ((i + charactersNumberCondensed) <= observation.Length)
                        {
                            text.Add(observation.Substring(i, charactersNumberCondensed));
                        }
                        else
                        {
                            text.Add(observation.Substring(i, observation.Length - i));
                        }
                    }
                }
                else
                {
                    text.Add("Observacao: " + observation);
                }

                text.Add("Sangria : " + index.ToString());

                PrintFooter(headerInformation.Footer, false, ref text);
                foreach (string printText in text)
                {
                    textToPrint += printText + "\n";
                }

                // Only this method passes its text through NormalizeAccentedChars before printing.
                _device.Print(new ObjectPrinter()
                {
                    Text = StringHelper.NormalizeAccentedChars(textToPrint),
                    Position = PositionPrinterText.Left
                });

                _device.Guilhotine(5, ref text);
            }
            catch (Exception ex)
            {
                // The exception is dropped, and output already sent stays printed.
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Appends the trading name, the address when sale is true, and the CNPJ and state
        /// registration line to the caller's list. Callers then print the list with their own
        /// content.
        /// </summary>
        public void PrintHeader(HeaderModel header, DateTime emissionDateTime, bool sale, ref List<string> stringList)
        {
            stringList.Add(header.TradingName);

            if (sale)
            {
                string address = $"{header.Addresses}," + header.ZipCode + "-" + header.Neighborhood + ", " + header.CityName + "/" + header.StateRegistration;
                stringList.Add(address);
            }

            // The CNPJ line goes through FillRl with the configured width.
            stringList.Add(StringHelper.FillRl("CNPJ:" + header.Cnpj + " " + header.StateRegistration, PrinterConfiguration.CharactersNumberCondensed));
        }

        /// <summary>
        /// Appends the POS version and code, operator, a fixed brand line and trailing blank lines
        /// to the caller's list. Callers add it last, then join and print the list.
        /// </summary>
        public void PrintFooter(FooterModel footer, bool isSalePromotion, ref List<string> text)
        {
            // Keeps the first word of OperatorName plus the login in parentheses. A null
            // OperatorName leaves just " (login)".
            string operatorName = footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + footer.OperatorLogin + ")";

            // Trim on PosCode throws for a null code, so callers need a non-null PosCode.
            text.Add("POS vrs." + footer.PosVersion + "          POS:" + footer.PosCode.Trim());
            text.Add("Operador: " + operatorName);
            text.Add("DRABERIX                           www.draberix.example");
            // Each pass adds " " and "\n". After the callers' join with "\n", that is three line
            // breaks per pass, fifteen in all, giving blank paper after the footer.
            for (int i = 0; i < 5; i++)
            {
                text.Add(" ");
                text.Add("\n");
            }
        }

        public Task<bool> PrintRemotePackage(RemotePrintingPackage package)
        {
            return Task.FromResult(true);
        }

        public Task<bool> OpenDrawer()
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintCancelOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck)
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

        public Task<bool> PrintCancelMultipleOrderCheck(HeaderInformation headerInformation, int orderCheckCode, bool isGroup, double totalValue, List<OrderCheckModel> orderCheckList)
        {
            return Task.FromResult(true);
        }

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
        /// Prints one small ticket for each unit of each item, each with its own short header, item
        /// line, footer and cut. Any exception returns false, with tickets already printed left as
        /// they are.
        /// </summary>
        public Task<bool> PrintItemTicket(HeaderInformation headerInformation, TicketModel ticketModel)
        {
            try
            {
                foreach (TicketModelItem item in ticketModel.Items)
                {
                    // Only whole quantities of at least 1 print. A quantity of 3 gives three
                    // tickets, while 2.5 or 0.5 gives none.
                    if (item.ItemQuantity >= 1 && item.ItemQuantity % 1 == 0)
                    {
                        for (int i = 0; i < item.ItemQuantity; i++)
                        {
                            List<string> text = new List<string>();
                            string textToPrint = "";

                            // Uses the short header: trading name and emission date, with no
                            // address or CNPJ.
                            PrintShortHeader(headerInformation.Header, headerInformation.EmissionDate, ref text);

                            // The item line reads like "Cafe - R$ 4.50", using "#0.00" for the
                            // price.
                            string message = $"{item.ItemName} - R$ {item.SellValue.ToString("#0.00")}";

                            text.Add("");
                            text.Add(StringHelper.FillRl(message, PrinterConfiguration.CharactersNumberCondensed));
                            text.Add("");

                            PrintFooter(headerInformation.Footer, false, ref text);

                            foreach (string printText in text)
                            {
                                textToPrint += printText + "\n";
                            }

                            _device.Print(new ObjectPrinter()
                            {
                                Text = textToPrint,
                                Position = PositionPrinterText.Left
                            });

                            // Each ticket is cut separately, so the tickets come out as separate
                            // pieces.
                            _device.Guilhotine(5, ref text);
                        }
                    }
                }

                return Task.FromResult(true); 

            }
            catch (Exception ex)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Appends the trading name and the emission date as two FillRl lines of the configured
        /// width.
        /// </summary>
        public void PrintShortHeader(HeaderModel header, DateTime emissionDateTime, ref List<string> stringList)
        {
            stringList.Add(StringHelper.FillRl(header.TradingName, PrinterConfiguration.CharactersNumberCondensed));
            stringList.Add(StringHelper.FillRl(emissionDateTime.ToString("dd/MM/yyyy HH:mm:ss"), PrinterConfiguration.CharactersNumberCondensed));
        }


        public Task<bool> PrintTefReceipt(List<string> receiptText, bool originalFromSitef = true)
        {
            return Task.FromResult(true);
        }
    }
}

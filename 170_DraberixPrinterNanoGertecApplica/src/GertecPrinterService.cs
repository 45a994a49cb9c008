/*
 * Turns sale receipts, cancellations, cash movements, cashier closures and item tickets into text
 * lines and sends them to an injected printer device, placing barcodes and QR codes between the
 * text blocks. Nearly every print method repeats one cycle. It appends strings to a List<string>,
 * often through PrintHeader and PrintFooter, which append to the caller's list in place. It then
 * joins the lines with newline characters, hands the text to the device with a center or left
 * alignment, and resets the list and the string before the next block. Layout widths come from the
 * PrinterConfiguration built once in the constructor, and PrintSale and PrintCancelSale route some
 * sales to the NFC-e variants.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Printer.Core.Helpers;

namespace Draberix.Printer.NanoGertec.Application
{
    /// <summary>
    /// Implements IPrinterService on top of IPrinterDevice. Every Task-returning method runs
    /// synchronously and returns an already completed Task.FromResult. An exception not caught
    /// inside a method is therefore thrown straight to the caller instead of being stored in the
    /// returned task.
    /// </summary>
    public class GertecPrinterService : IPrinterService
    {
        /// <summary>
        /// The only output channel. Print takes an aligned text block, and PrintBarcode and
        /// PrintQrCode take code content. Each call lands on paper in the order it is made, so the
        /// sequence of calls in a method is the layout of the slip.
        /// </summary>
        private readonly IPrinterDevice _device;
        /// <summary>
        /// Set once in the constructor and read by PrintHeader, PrintShortHeader and most layout
        /// code. Its CharactersNumberCondensed value of 40 is the width passed to
        /// StringHelper.FillRl across the class.
        /// </summary>
        private PrinterConfiguration PrinterConfiguration { get; }

        public GertecPrinterService(IPrinterDevice device)
        {
            _device = device;
            // Editing ConfigurePrinter changes every width below that reads PrinterConfiguration,
            // because this is the only place the property is assigned.
            PrinterConfiguration = ConfigurePrinter();
        }

        /// <summary>
        /// Builds a new configuration object on every call, but the service keeps only the one made
        /// in the constructor. LeftSpacing is left at its default here, and PrintCashierClosure
        /// pads payment names to that width.
        /// </summary>
        public PrinterConfiguration ConfigurePrinter()
        {
            return new PrinterConfiguration
            {
                PrinterName = "GERTEC",
                CharactersNumberCondensed = 40,
                RightSpacingCondensed = 18,
                LeftSpacingCondensed = 22,
                RightSpacing = 28,
                GuilhotineLines = 1
            };
        }

        /// <summary>
        /// Maps a free-text payment name to one of four fixed labels by substring search on the
        /// upper-cased name. It tests the cash label first, then credit, then debit. For example,
        /// "Cartao de Credito Master" becomes "Cartao de Credito" and "Voucher" falls through to
        /// "Outros". The search strings carry no accents, so a name containing "CARTÃO" matches
        /// neither card label and yields "Outros". A null name throws NullReferenceException.
        /// </summary>
        public string ConvertFiscalPaymentName(string paymentFormName)
        {
            if (paymentFormName.ToUpper().Contains("DINHEIRO"))
            {
                return "Dinheiro";
            }
            else if (paymentFormName.ToUpper().Contains("CARTAO DE CREDITO"))
            {
                return "Cartao de Credito";
            }
            else if (paymentFormName.ToUpper().Contains("CARTAO DE DEBITO"))
            {
                return "Cartao de Debito";
            }
            else
            {
                return "Outros";
            }
        }

        /// <summary>
        /// Prints a cancellation slip. A sale that has an NFC-e series and is not an order goes to
        /// PrintSaleNfceCanceled, and that method's result is returned. Every other sale is laid
        /// out here, and true is returned whenever no exception escapes. The routing test uses
        /// NfceReceiptSeries, while PrintSale routes on ProtocoloAut.
        /// </summary>
        public Task<bool> PrintCancelSale(HeaderInformation headerInformation, Sale sale)
        {
            if (!string.IsNullOrEmpty(sale.NfceReceiptSeries) && !sale.IsOrder)
                return PrintSaleNfceCanceled(headerInformation, sale);

            var divider = "".PadRight(60, '-');
            var lines = new List<string>();
            var textToPrint = "";
            // Passing true adds the address line to the header.
            PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref lines);

            // A non-empty CouponQueryKey selects the SAT layout with key, barcodes and QR code.
            // Without a key, the slip is an order cancellation showing only the number, the date,
            // the total and the footer.
            if (!string.IsNullOrEmpty(sale.CouponQueryKey))
            {
                lines.Add("Extrato No. " + sale.CfeNumber);
                lines.Add("CUPOM FISCAL ELETRONICO - SAT");
                lines.Add("CANCELAMENTO");
                lines.Add(divider);
                lines.Add("DADOS DO CUPOM FISCAL ELETRONICO CANCELADO");
                // Consumer may be null. The ?. operator then concatenates an empty value, so the
                // label prints with nothing after it.
                lines.Add("CPF / CNPJ do Consumidor: " + sale.Consumer?.CouponConsumerCpfCnpj);
            }
            else
            {
                lines.Add("CANCELAMENTO PEDIDO: " + sale.CfeNumber);
                // Formatted with the current culture, so the date pattern follows the machine's
                // regional settings.
                lines.Add("( " + sale.EmissionDate.ToString(CultureInfo.CurrentCulture) + " )");
            }

            // #0.00 always shows two decimals and at least one integer digit. For example, 5
            // prints as 5.00, using the decimal separator of the current culture.
            lines.Add("TOTAL R$: " + sale.TotalValue.ToString("#0.00"));

            if (!string.IsNullOrEmpty(sale.CouponQueryKey))
            {
                // The serial number comes from headerInformation, not from the sale.
                lines.Add("Sat No. " + headerInformation.SatDeviceSerialNumber);
                // When given a string, Convert.ToDateTime parses it with the current culture. An
                // unparseable value throws FormatException, which this method does not catch.
                lines.Add(Convert.ToDateTime(sale.CouponEmissionDate).ToString("dd/MM/yyyy HH:mm:ss"));

                // Splits the key into eleven groups of four characters separated by spaces, which
                // requires at least 44 characters. A shorter key makes Substring throw
                // ArgumentOutOfRangeException. The grouped result is 44 + 10 = 54 characters long.
                string keysSat = sale.CouponQueryKey.Substring(0, 4) + " " +
                                     sale.CouponQueryKey.Substring(4, 4) + " " +
                                     sale.CouponQueryKey.Substring(8, 4) + " " +
                                     sale.CouponQueryKey.Substring(12, 4) + " " +
                                     sale.CouponQueryKey.Substring(16, 4) + " " +
                                     sale.CouponQueryKey.Substring(20, 4) + " " +
                                     sale.CouponQueryKey.Substring(24, 4) + " " +
                                     sale.CouponQueryKey.Substring(28, 4) + " " +
                                     sale.CouponQueryKey.Substring(32, 4) + " " +
                                     sale.CouponQueryKey.Substring(36, 4) + " " +
                                     sale.CouponQueryKey.Substring(40, 4);

                // The grouped key is split at index 27. The first half holds five full groups plus
                // the first two characters of the sixth (5 × 5 + 2 = 27). The second half holds
                // the rest of the sixth group and groups seven to eleven, ending exactly at
                // character 54.
                lines.Add(keysSat.Substring(0, 27));
                lines.Add(keysSat.Substring(27, 27));

                foreach (var item in lines)
                {
                    textToPrint += item + "\n";
                }

                // Flushing the header and key text now puts them above the barcodes printed next.
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });

                // Resetting both buffers keeps the next Print from repeating lines that are
                // already on paper.
                textToPrint = "";
                lines = new List<string>();

                // Each half of the grouped key becomes its own barcode, in the same order as the
                // two text halves above.
                _device.PrintBarcode(keysSat.Substring(0, 27), "");
                _device.PrintBarcode(keysSat.Substring(27, 27), "");

                // Fourteen digits, year first, with no separators, taken from CouponEmissionDate
                // rather than the sale's EmissionDate.
                var dateAux = Convert.ToDateTime(sale.CouponEmissionDate).ToString("yyyyMMddHHmmss");
                // The QR content is five pipe-separated fields: key, timestamp,
                // CouponCfeTotalValue, consumer CPF/CNPJ and QR signature. A null Consumer leaves
                // the fourth field empty between two pipes.
                var keySat = sale.CouponQueryKey + "|" + dateAux + "|" + sale.CouponCfeTotalValue.ToString() + "|" +
                                 sale.Consumer?.CouponConsumerCpfCnpj + "|" + sale.CouponQrcodeSignature;

                foreach (var item in lines)
                {
                    textToPrint += item;
                }

                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });

                textToPrint = "";
                lines = new List<string>();

                // CouponCfeTotalValue.ToString() follows the current culture, so a decimal comma
                // such as 12,5 becomes 12.5. The replacement applies to the whole string, so any
                // comma in the other fields changes too.
                keySat = keySat.Replace(",", ".");

                // Printed after the barcodes, so the QR code sits below them on paper.
                _device.PrintQrCode(keySat, "");

                lines.Add("Consulte o QR Code pelo aplicativo 'De Olho na Nota'");
                lines.Add("disponível na AppStore(Apple) e PlayStore (Android)");
                lines.Add(divider);

                // From here the cancelled-coupon data is printed a second time. It repeats the
                // serial, the date, both key halves as text, both barcodes and a second QR code
                // built from the same fields.
                lines.Add("DADOS DO CUPOM FISCAL ELETRONICO CANCELADO");

                lines.Add("Sat No. " + headerInformation.SatDeviceSerialNumber);
                lines.Add(Convert.ToDateTime(sale.CouponEmissionDate).ToString("dd/MM/yyyy HH:mm:ss"));

                lines.Add(keysSat.Substring(0, 27));
                lines.Add(keysSat.Substring(27, 27));

                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }

                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });

                textToPrint = "";
                lines = new List<string>();

                _device.PrintBarcode(keysSat.Substring(0, 27), "");
                _device.PrintBarcode(keysSat.Substring(27, 27), "");

                // Same content as keySat above, rebuilt from the same sale fields.
                var newSatKey = sale.CouponQueryKey + "|" + dateAux + "|" + sale.CouponCfeTotalValue.ToString() + "|" +
                                    sale.Consumer?.CouponConsumerCpfCnpj + "|" + sale.CouponQrcodeSignature;

                newSatKey = newSatKey.Replace(",", ".");

                _device.PrintQrCode(newSatKey, "");

                lines.Add("Consulte o QR Code pelo aplicativo 'De Olho na Nota'");
                lines.Add("disponível na AppStore(Apple) e PlayStore (Android)");

                // The footer is appended after the QR message so the whole closing part goes out
                // as one centered Print.
                PrintFooter(headerInformation.Footer, false, ref lines);

                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }

                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });
            }
            else
            {
                // Order cancellation: the footer follows the total directly, and everything built
                // since the header goes out as a single centered block.
                PrintFooter(headerInformation.Footer, false, ref lines);
                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }

                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });
            }

            // Returned only after all device calls above have run.
            return Task.FromResult(true);
        }

        /// <summary>
        /// Builds the NFC-e cancellation slip as a single centered block. Any exception is
        /// swallowed and reported as false, including a CouponQueryKey shorter than 44 characters
        /// or a null reached through sale.
        /// </summary>
        private Task<bool> PrintSaleNfceCanceled(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                // Read once into a local; it is 40 with the configuration from ConfigurePrinter.
                int charactersNumberCondensed = PrinterConfiguration.CharactersNumberCondensed;

                var lines = new List<string>();
                string textToPrint = "";
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref lines);

                lines.Add(StringHelper.FillRl("CANCELAMENTO DE VENDA", charactersNumberCondensed));
                // The number and date lines use a FillRl width of 32 instead of the 40 used for
                // the other lines.
                lines.Add(StringHelper.FillRl("Numero: " + sale.NfceReceiptNumber.ToString() + " Serie: " + sale.NfceReceiptSeries, 32));
                lines.Add(StringHelper.FillRl("Data/Hora: "+ sale.EmissionDate.ToString("dd/MM/yy HH:mm"), 32));

                lines.Add(StringHelper.FillRl("CHAVE DE ACESSO", charactersNumberCondensed));

                // Same eleven-groups-of-four split as in PrintCancelSale, giving a 54-character
                // string.
                var keyStringToPrint = sale.CouponQueryKey.Substring(0, 4) + " " +
                                       sale.CouponQueryKey.Substring(4, 4) + " " +
                                       sale.CouponQueryKey.Substring(8, 4) + " " +
                                       sale.CouponQueryKey.Substring(12, 4) + " " +
                                       sale.CouponQueryKey.Substring(16, 4) + " " +
                                       sale.CouponQueryKey.Substring(20, 4) + " " +
                                       sale.CouponQueryKey.Substring(24, 4) + " " +
                                       sale.CouponQueryKey.Substring(28, 4) + " " +
                                       sale.CouponQueryKey.Substring(32, 4) + " " +
                                       sale.CouponQueryKey.Substring(36, 4) + " " +
                                       sale.CouponQueryKey.Substring(40, 4);

                // Split at index 27 like the SAT key, and each half goes through FillRl at width
                // 40.
                lines.Add(StringHelper.FillRl(keyStringToPrint.Substring(0, 27), charactersNumberCondensed));
                lines.Add(StringHelper.FillRl(keyStringToPrint.Substring(27, 27), charactersNumberCondensed));

                PrintFooter(headerInformation.Footer, false, ref lines);

                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }
                // This is the only device call, so an exception thrown while building the lines
                // leaves nothing printed.
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });
                return Task.FromResult(true);
            }
            catch
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a cashier closure report in several device calls. They are an identification
        /// block, the totals and payment sections, an optional item summary, and a footer.
        /// IsPosDetailedClosing adds payment detail, drawer and revenue figures, and the difference
        /// section. PrintPosItemsSummary with a non-empty item list adds a grouped item summary.
        /// This method returns true, and exceptions reach the caller.
        /// </summary>
        public Task<bool> PrintCashierClosure(CashierClosureRequestModel cashierClosureRequest)
        {
            var textToPrint = "";
            var lines = new List<string>();

            // Passing false omits the address line. The emission date is written further down as a
            // labelled line.
            PrintHeader(cashierClosureRequest.Header, cashierClosureRequest.EmissionDate, false, ref lines);

            // Keeps only the first space-separated word of the operator name, so "Alpha Beta"
            // becomes "Alpha". A null name gives null, which concatenates as empty.
            var operatorName = cashierClosureRequest.Footer.OperatorName?.Split(' ').FirstOrDefault();
            // Logins longer than ten characters are cut to their first nine. A 13-character login
            // keeps 9 characters, while a 10-character login is kept whole. The result reads like
            // "Alpha (login)".
            var loginName = operatorName + " (" + (cashierClosureRequest.Footer.OperatorLogin?.Length > 10
                ? cashierClosureRequest.Footer.OperatorLogin?.Substring(0, 9)
                : cashierClosureRequest.Footer.OperatorLogin) + ")";

            var divider = "".PadRight(60, '-');

            // Thirty-eight asterisks frame the title line above and below.
            lines.Add("".PadRight(38, '*'));
            lines.Add("Fechamento Cego de Caixa");
            lines.Add("".PadRight(38, '*'));
            lines.Add("POS: " + cashierClosureRequest.Footer.PosCode);

            lines.Add("Dt. Emissao: " + cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
            lines.Add("Dt. Abertura: " + cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy"));
            lines.Add("Dt. Movimento Ref.: " + cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy"));
            lines.Add("Operador: " + loginName);

            foreach (var item in lines)
            {
                textToPrint = textToPrint + item + "\n";
            }

            // The identification block is centered. The totals and sections that follow are
            // printed left-aligned.
            _device.Print(new ObjectPrinter
            {
                Text = textToPrint,
                Position = PositionPrinterText.Center
            });
            textToPrint = "";
            lines = new List<string>();

            lines.Add(divider);
            lines.Add("Totalizadores");

            // A value that is zero or negative prints as a bare "0". Positive values use grouping
            // and two decimals, so 1234.5 gives 1.234,50 under pt-BR or 1,234.50 under en-US.
            var valorCancelado = cashierClosureRequest.CashierClosure.TotalValueSalesCanceled > 0
                ? cashierClosureRequest.CashierClosure.TotalValueSalesCanceled.ToString("#,##0.00")
                : "0";

            var valorDesconto = cashierClosureRequest.CashierClosure.TotalDiscountValue > 0
                ? cashierClosureRequest.CashierClosure.TotalDiscountValue.ToString("#,##0.00")
                : "0";

            lines.Add("Descontos..................................: " + valorDesconto + " R$");
            lines.Add("Cancelamentos de Cupons.: " + valorCancelado + " R$");
            // The cancelled-sales count is printed with a plain ToString and no number format.
            lines.Add("Qtd Cupons Cancelados.......: " + cashierClosureRequest.CashierClosure.TotalSalesCanceled.ToString());
            // Detailed closing: the per-payment detail uses each payment's system Value, not the
            // ReportedValue used in the sections further down.
            if (cashierClosureRequest.IsPosDetailedClosing)
            {
                var listDetailing = new List<string>();

                foreach (var paymentForm in cashierClosureRequest.CashierClosure.Payments)
                {
                    // Names longer than 22 characters are cut to 22, and shorter ones are padded
                    // with dots to 22. Every detail line therefore has 24 characters ("+ " plus
                    // 22) before the colon.
                    var paymentName = paymentForm.Name.Length > 22 ? paymentForm.Name.Substring(0, 22) : paymentForm.Name;
                    var valuePayment = paymentForm.Value.ToString("#,##0.00");
                    paymentName = "+ " + paymentName.PadRight(22, '.');
                    listDetailing.Add(paymentName + ": " + valuePayment + " R$");
                }

                // The detail header and its dividers are printed only when at least one payment
                // exists.
                if (listDetailing.Count > 0)
                {
                    lines.Add(divider);
                    lines.Add(StringHelper.FillRl("Detalhamento", 40));
                    lines.Add(divider);
                    foreach (var item in listDetailing)
                    {
                        lines.Add(item);
                    }
                }

                lines.Add("");

                // The remaining figures are read directly from CashierClosure; none of them is
                // recomputed or checked against the others here.
                string valueTotalDrawer = cashierClosureRequest.CashierClosure.TotalValueDrawer.ToString("#,##0.00");
                lines.Add("= Total caixa..............: " + valueTotalDrawer + " R$");

                lines.Add(divider);
                lines.Add(StringHelper.FillRl("Informações adicionais", 40));

                // Amounts are right-aligned in 10 characters for these three lines and in 11 from
                // the gross value onward. A longer formatted amount is not truncated, only left
                // unpadded.
                string openingCashValue = cashierClosureRequest.CashierClosure.OpeningCashValue.ToString("#,##0.00").PadLeft(10, ' ');
                lines.Add("Abertura de Caixa.: " + openingCashValue + " R$");

                string supplierValue = cashierClosureRequest.CashierClosure.SupplierValue.ToString("#,##0.00").PadLeft(10, ' ');
                lines.Add("Suprimento.............: " + supplierValue + " R$");

                string withdrawValue = cashierClosureRequest.CashierClosure.WithdrawalValue.ToString("#,##0.00").PadLeft(10, ' ');
                lines.Add("Sangria.....................: " + withdrawValue + " R$");

                string totalGrossValue = cashierClosureRequest.CashierClosure.TotalGrossValue.ToString("#,##0.00").PadLeft(11, ' ');
                lines.Add("(+)Faturamento Bruto....: " + totalGrossValue + " R$");

                string totalServiceChargeValue = cashierClosureRequest.CashierClosure.TotalServiceChargeValue.ToString("#,##0.00").PadLeft(11, ' ');
                lines.Add("(-)Serviços.............: " + totalServiceChargeValue + " R$");

                string totalTipToWaiterValue = cashierClosureRequest.CashierClosure.TotalTipToWaiterValue.ToString("#,##0.00").PadLeft(11, ' ');
                lines.Add("(-)Repique..............: " + totalTipToWaiterValue + " R$");

                string totalSalesValue = cashierClosureRequest.CashierClosure.TotalSalesValue.ToString("#,##0.00").PadLeft(11, ' ');
                lines.Add("(=)Total de Vendas......: " + totalSalesValue + " R$");

                string totalDiscountValueString = cashierClosureRequest.CashierClosure.TotalDiscountValue.ToString("#,##0.00").PadLeft(11, ' ');
                lines.Add("(-)Descontos............: " + totalDiscountValueString + " R$");

                string subTotalValue = cashierClosureRequest.CashierClosure.SubTotalValue.ToString("#,##0.00").PadLeft(11, ' ');
                lines.Add("(=)Total liquido........: " + subTotalValue + " R$");

                // Head count and average ticket appear only when the closure asks for them, and
                // only inside the detailed section.
                if (cashierClosureRequest.CashierClosure.PrintAverageTicketValues)
                {
                    string headCount = cashierClosureRequest.CashierClosure.HeadCount.ToString().PadLeft(11, ' ');
                    lines.Add("Numero de pessoas.......:    " + headCount);

                    string headTicket = cashierClosureRequest.CashierClosure.AverageTicketPerHead.ToString("#,##0.00").PadLeft(11, ' ');
                    lines.Add("Ticket Medio............: " + headTicket + " R$");
                }
            }

            // Runs for every closure. For each payment it builds a reported-value line and a
            // difference line and adds to both totals. A difference is ReportedValue minus Value,
            // so 100.00 reported against a system value of 95.50 gives 4.50, and a shortfall comes
            // out negative.
            var totalPaymentInformed = 0d;
            var differenceInInformedValue = 0d;
            var listPaymentsInformed = new List<string>();
            var listDifferencesFound = new List<string>();
            foreach (var paymentForm in cashierClosureRequest.CashierClosure.Payments)
            {
                // Pads the name with dots first to LeftSpacing and then to 26. Names already
                // longer than 26 stay whole and push the colon to the right.
                var paymentName = paymentForm.Name.PadRight(PrinterConfiguration.LeftSpacing, '.');
                listPaymentsInformed.Add(paymentName.PadRight(26, '.') + ": " + paymentForm.ReportedValue.ToString("#,##0.00") + " R$");
                totalPaymentInformed += paymentForm.ReportedValue;

                listDifferencesFound.Add(paymentName.PadRight(26, '.') + ": " + (paymentForm.ReportedValue - paymentForm.Value).ToString("#,##0.00") + " R$");
                differenceInInformedValue += paymentForm.ReportedValue - paymentForm.Value;
            }

            lines.Add("");
            lines.Add(StringHelper.FillRl("Valores Informados no Fechamento", 40));
            lines.Add(divider);
            lines.AddRange(listPaymentsInformed);
            lines.Add(divider);
            lines.Add("Total Informado.....: " + totalPaymentInformed.ToString("#,##0.00") + " R$");

            // The difference totals are accumulated for every closure but printed only for
            // detailed ones.
            if (cashierClosureRequest.IsPosDetailedClosing)
            {
                lines.Add("");
                lines.Add(StringHelper.FillRl("Diferencas Encontradas em Valores", 40));
                lines.Add(divider);
                lines.AddRange(listDifferencesFound);
                lines.Add(divider);
                lines.Add("Total Diferencas........: " + differenceInInformedValue.ToString("#,##0.00") + " R$");
            }

            // The item summary needs both the flag and a non-empty Items list. A null Items also
            // skips it, because ?. makes the count comparison false.
            if (cashierClosureRequest.PrintPosItemsSummary)
            {
                if (cashierClosureRequest.CashierClosure.Items?.Count > 0)
                {
                    // Flushes the closure report left-aligned and then prints a footer. With a
                    // summary, the footer therefore appears twice: here, and again after the
                    // summary at the end of the method.
                    foreach (var item in lines)
                    {
                        textToPrint = textToPrint + item + "\n";
                    }
                    _device.Print(new ObjectPrinter
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Left
                    });

                    textToPrint = "";
                    lines = new List<string>();

                    PrintFooter(cashierClosureRequest.Footer, false, ref lines);
                    foreach (var item in lines)
                    {
                        textToPrint = textToPrint + item + "\n";
                    }
                    _device.Print(new ObjectPrinter
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Center
                    });

                    textToPrint = "";
                    lines = new List<string>();

                    string decimalFormat = "#,###0.00";
                    // grid holds the quantity and subTotalGrid the value of the current
                    // classification group. totalItemSale collects the group subtotals for the
                    // final grand total.
                    double grid = 0;
                    double subTotalGrid = 0;
                    double totalItemSale = 0;
                    // The first group name is taken from the first item of the whole list, before
                    // the combo filter below.
                    string rootClassicationItem = cashierClosureRequest.CashierClosure.Items[0].RootMarketingClassificationName;
                    lines.Add(divider);
                    lines.Add(StringHelper.FillRl("Resumo de vendas - Itens", 40));
                    lines.Add(divider);
                    lines.Add("POS: " + cashierClosureRequest.Footer.PosCode);
                    lines.Add("Dt. Emissao: " + cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
                    lines.Add("Dt. Abertura: " + cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy"));
                    lines.Add("Dt. Movimento Ref.: " + cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy"));

                    lines.Add("");
                    // Column header built from widths of 12, 20 and 7 characters.
                    lines.Add("Quant.".PadRight(12, ' ') + "Descricao".PadRight(20, ' ') + "Sub.Tot".PadLeft(7, ' '));
                    lines.Add("");
                    foreach (var item in lines)
                    {
                        textToPrint = textToPrint + item + "\n";
                    }
                    _device.Print(new ObjectPrinter
                    {
                        Text = textToPrint,
                        Position = PositionPrinterText.Center
                    });

                    textToPrint = "";
                    lines = new List<string>();

                    // The first group's name is printed as a heading only when it is non-empty.
                    if (!string.IsNullOrEmpty(rootClassicationItem))
                    {
                        lines.Add(rootClassicationItem);
                        lines.Add(divider);
                    }

                    // Non-combo items are processed in list order, so a group is a run of
                    // consecutive items with the same classification. A name that reappears later
                    // starts a new group with its own subtotal. Items with an empty classification
                    // are neither printed nor counted.
                    foreach (var sale in cashierClosureRequest.CashierClosure.Items.Where(n => !n.IsCombo))
                    {
                        if (!string.IsNullOrEmpty(sale.RootMarketingClassificationName))
                        {
                            // Fills the group name only while it is still null, which happens when
                            // the first item of the list had no classification.
                            rootClassicationItem ??= sale.RootMarketingClassificationName;

                            // A change of classification closes the previous group. Its quantity
                            // total and value subtotal are printed, the subtotal is added to the
                            // grand total, both accumulators are cleared, and the new name is
                            // printed as a heading.
                            if (rootClassicationItem != sale.RootMarketingClassificationName)
                            {
                                lines.Add(divider);
                                // Group names longer than 16 characters are cut to 16. Either way
                                // the name is padded to 24 so the value column starts at the same
                                // position.
                                lines.Add($"{grid.ToString(decimalFormat).PadRight(8, ' ')} {(rootClassicationItem.Length > 16 ? rootClassicationItem.Substring(0, 16).PadRight(24, ' ') : rootClassicationItem.PadRight(24, ' '))}{(subTotalGrid.ToString(decimalFormat) + " R$").PadLeft(10, ' ')}");
                                totalItemSale += subTotalGrid;
                                grid = 0;
                                subTotalGrid = 0;
                                rootClassicationItem = sale.RootMarketingClassificationName;
                                lines.Add(divider);
                                lines.Add(rootClassicationItem);
                                lines.Add(divider);
                            }

                            // Item line: quantity left-aligned in 8, a space, description cut to
                            // 16 and padded to 24, then value plus " R$" right-aligned in 10. For
                            // example, quantity 2 and total 7.5 give "2.00" padded to 8 and "7.50
                            // R$" right-aligned in 10, with the current culture's separators.
                            var line = $"{sale.Quantity.ToString(decimalFormat).PadRight(8, ' ')} {(sale.Description.Length > 16 ? sale.Description.Substring(0, 16).PadRight(24, ' ') : sale.Description.PadRight(24, ' '))}{(sale.TotalValue.ToString(decimalFormat) + " R$").PadLeft(10, ' ')}";

                            lines.Add(line);

                            subTotalGrid += sale.TotalValue;
                            grid += sale.Quantity;
                        }
                    }

                    // Closes the last open group. This subtotal line right-aligns the quantity and
                    // adds three spaces, and the value takes 12 characters.
                    if (!string.IsNullOrEmpty(rootClassicationItem))
                    {
                        lines.Add(divider);
                        lines.Add($"{grid.ToString(decimalFormat).PadLeft(8, ' ') + "   "} {(rootClassicationItem.Length > 16 ? rootClassicationItem.Substring(0, 16).PadRight(24, ' ') : rootClassicationItem.PadRight(24))}{StringHelper.FillRl(subTotalGrid.ToString(decimalFormat) + " R$", 12).PadLeft(12, ' ')}");
                        lines.Add(divider);
                    }

                    // Adds the last group's subtotal; the in-loop closings already added the
                    // earlier ones. For example, groups of 15.00 and 20.00 give a grand total of
                    // 35.00.
                    totalItemSale += subTotalGrid;

                    // Cleared so the combo section starts its own groups from zero.
                    grid = 0;
                    subTotalGrid = 0;

                    // Combo items get a separate section with the same grouping rules. Its first
                    // group name is taken from the first combo item in the list.
                    if (cashierClosureRequest.CashierClosure.Items.Any(n => n.IsCombo))
                    {
                        lines.Add(StringHelper.FillRl("Detalhes(Combos)", 40));
                        lines.Add(divider);
                        lines.Add("Quant.".PadRight(12, ' ') + "Descricao".PadRight(20, ' ') + "Sub.Tot".PadLeft(7, ' '));
                        lines.Add("");

                        rootClassicationItem = cashierClosureRequest.CashierClosure.Items.First(n => n.IsCombo).RootMarketingClassificationName;

                        if (!string.IsNullOrEmpty(rootClassicationItem))
                        {
                            lines.Add(rootClassicationItem);
                            lines.Add(divider);
                        }

                        foreach (var sale in cashierClosureRequest.CashierClosure.Items.Where(n => n.IsCombo))
                        {
                            rootClassicationItem ??= sale.RootMarketingClassificationName;

                            if (!string.IsNullOrEmpty(sale.RootMarketingClassificationName))
                            {
                                if (rootClassicationItem != sale.RootMarketingClassificationName)
                                {
                                    lines.Add(divider);
                                    lines.Add($"{grid.ToString(decimalFormat).PadRight(8, ' ')} {(rootClassicationItem.Length > 16 ? rootClassicationItem.Substring(0, 16).PadRight(24, ' ') : rootClassicationItem.PadRight(24, ' '))}{(subTotalGrid.ToString(decimalFormat) + " R$").PadLeft(10, ' ')}");
                                    totalItemSale += subTotalGrid;

                                    grid = 0;
                                    subTotalGrid = 0;
                                    rootClassicationItem = sale.RootMarketingClassificationName;
                                    lines.Add(divider);
                                    lines.Add(rootClassicationItem);
                                    lines.Add(divider);
                                }

                                var line = $"{sale.Quantity.ToString(decimalFormat).PadRight(8, ' ')} {(sale.Description.Length > 16 ? sale.Description.Substring(0, 16).PadRight(24, ' ') : sale.Description.PadRight(24, ' '))}{(sale.TotalValue.ToString(decimalFormat) + " R$").PadLeft(10, ' ')}";

                                lines.Add(line);

                                subTotalGrid += sale.TotalValue;
                                grid += sale.Quantity;
                            }
                        }

                        if (!string.IsNullOrEmpty(rootClassicationItem))
                        {
                            lines.Add(divider);
                            lines.Add($"{grid.ToString(decimalFormat).PadLeft(8, ' ') + "   "} {(rootClassicationItem.Length > 16 ? rootClassicationItem.Substring(0, 16).PadRight(24, ' ') : rootClassicationItem.PadRight(24))}{StringHelper.FillRl(subTotalGrid.ToString(decimalFormat) + " R$", 12).PadLeft(12, ' ')}");
                            lines.Add(divider);
                        }

                        // Adds the last combo group's subtotal, so the grand total covers both
                        // sections.
                        totalItemSale += subTotalGrid;
                    }

                    lines.Add("");
                    // Label padded to 30 characters, then the total right-aligned in 12.
                    lines.Add("Total Geral........: ".PadRight(30, ' ') + (totalItemSale.ToString(decimalFormat) + " R$").PadLeft(12, ' '));
                    lines.Add("");
                }
            }

            // Prints whatever remains, left-aligned. That is the whole closure body when no
            // summary ran, or only the summary section when it did.
            foreach (var item in lines)
            {
                textToPrint = textToPrint + item + "\n";
            }
            _device.Print(new ObjectPrinter
            {
                Text = textToPrint,
                Position = PositionPrinterText.Left
            });

            textToPrint = "";
            lines = new List<string>();

            // The closing footer is always printed, in its own centered block.
            PrintFooter(cashierClosureRequest.Footer, false, ref lines);
            foreach (var item in lines)
            {
                textToPrint = textToPrint + item + "\n";
            }
            _device.Print(new ObjectPrinter
            {
                Text = textToPrint,
                Position = PositionPrinterText.Center
            });

            Task<bool> result = Task.FromResult<bool>(true);
            return result;
        }

        /// <summary>
        /// Prints an opening supply slip as one centered block with the given cash value. The
        /// supply index line is the literal 1, while PrintSupply takes the index as a parameter.
        /// The header carries neither the address nor the emission date.
        /// </summary>
        public Task<bool> PrintCashierOpening(HeaderInformation headerInformation, double value)
        {
            var lines = new List<string>();
            var textToPrint = "";
            PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref lines);
            lines.Add("");
            // #0.00 with the current culture, so 150 prints as 150.00 or 150,00.
            lines.Add("Suprimento: DINHEIRO     R$ " + value.ToString("#0.00"));
            lines.Add("");
            lines.Add("Suprimento : 1");
            PrintFooter(headerInformation.Footer, false, ref lines);
            foreach (var item in lines)
            {
                textToPrint = textToPrint + item + "\n";
            }

            _device.Print(new ObjectPrinter
            {
                Text = textToPrint,
                Position = PositionPrinterText.Center
            });
            return Task.FromResult(true);
        }

        /// <summary>
        /// Sends the text unchanged and left-aligned, followed by four newline characters, the same
        /// number of trailing blank lines the footer adds for non-promotion slips.
        /// </summary>
        public Task<bool> PrintRawText(string text)
        {
            _device.Print(new ObjectPrinter
            {
                Text = text + "\n\n\n\n",
                Position = PositionPrinterText.Left
            });

            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints a separate centered promotion slip with the emission date, a fixed message and
        /// the saved amount, followed by a footer ending in four blank lines. It has no header and
        /// returns nothing. PrintSale and PrintSaleNfce call it after the receipt when
        /// DiscountPromotionalValue is positive.
        /// </summary>
        public void PrintPromotion(HeaderInformation headerInformation, double value)
        {
            var textToPrint = "";
            var lines = new List<string> { headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"), "PARABENS!!!", "VOCE ECONOMIZOU:  R$ " + value.ToString("#0.00") };
            PrintFooter(headerInformation.Footer, false, ref lines);
            foreach (var item in lines)
            {
                textToPrint = textToPrint + item + "\n";
            }

            _device.Print(new ObjectPrinter
            {
                Text = textToPrint,
                Position = PositionPrinterText.Center
            });
        }

        /// <summary>
        /// Prints a sale receipt. A sale with a ProtocoloAut that is not an order goes to
        /// PrintSaleNfce. Otherwise the receipt is laid out here: SAT when CouponQueryKey is set,
        /// else an order or credit sale when IsOrder is set, else a managerial coupon. Output goes
        /// out as a centered title block, a left-aligned item block and a centered closing block,
        /// and a promotion slip may follow.
        /// </summary>
        public Task<bool> PrintSale(HeaderInformation headerInformation, Sale sale)
        {
            if (!string.IsNullOrEmpty(sale.ProtocoloAut) && !sale.IsOrder)
            {
                return PrintSaleNfce(headerInformation, sale);
            }
            // Base for the left padding of the totals column; each total line adds its own offset.
            // For example, the gross total is padded to 20 + 20 = 40.
            int charactersNumber = 20;
            string divider = "".PadRight(60, '-');
            var lines = new List<string>();
            string textToPrint = "";
            PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref lines);
            if (!string.IsNullOrEmpty(sale.CouponQueryKey))
            {
                lines.Add("Extrato No." + sale.CfeNumber);
                lines.Add("CUPOM FISCAL ELETRONICO - SAT");
                lines.Add(divider);
                if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                {
                    lines.Add("CPF/CNPJ do Consumidor: " + sale.Consumer?.CouponConsumerCpfCnpj);
                    lines.Add(divider);
                }
            }
            else if (sale.IsOrder)
            {
                // IsCredit changes only the title label; the number still comes from CfeNumber.
                lines.Add((sale.IsCredit ? "VENDA DE CREDITO: " : "PEDIDO: ") + sale.CfeNumber);
                lines.Add("(Não é válido como cupom fiscal)");
            }
            else
            {
                lines.Add("Cupom Gerencial " + sale.CfeNumber);
                lines.Add("(Não é válido como cupom fiscal)");
            }
            foreach (var item in lines)
            {
                textToPrint = textToPrint + item + "\n";
            }
            _device.Print(new ObjectPrinter
            {
                Text = textToPrint,
                Position = PositionPrinterText.Center
            });
            textToPrint = "";
            // The item block starts with the column legend and a divider.
            lines = new List<string>
            {
                "COD|DESC|QTD|UN|VL.UN|VL.ITEM",
                divider
            };
            int number = 0;
            foreach (SaleItem saleItem2 in sale.Items)
            {
                number++;
                // Product names are cut to 22 characters and upper-cased before going through
                // FillRl at width 45.
                string productNameString = ((saleItem2.ProductName.Length > 22) ? saleItem2.ProductName.Substring(0, 22) : saleItem2.ProductName);
                // First line: a three-digit item number, so item 7 prints as 007, padded to 4. The
                // name field follows, left-aligned in 46.
                lines.Add(string.Format("{0,-4}   | {1,-46}", number.ToString("000") + " ", StringHelper.FillRl(productNameString.ToUpper(), 45)));
                // Second line: quantity with three decimals joined to the unit acronym, padded to
                // 12, so 1.5 and KG give 1.500xKG. Then the unit price padded to 12 plus a space,
                // and the item total right-aligned in 12 with two decimals.
                lines.Add(string.Format("{0,-12} {1,-12}  {2,12:#0.00}", (saleItem2.Quantity.ToString("#0.000") + "x" + saleItem2.ProductUnitAcronym).PadRight(12, ' '), (saleItem2.SellValue.ToString("#0.00").PadRight(12, ' ') + " "), saleItem2.TotalValue));
            }
            // The gross total is summed from the items' TotalValue rather than read from the sale.
            // It is right-aligned in 40 after a 22-character label.
            lines.Add("Total bruto de itens".PadRight(22, ' ') + sale.Items.Sum(n => n.TotalValue).ToString("#0.00").PadLeft(charactersNumber + 20, ' '));
            // The discount line appears when either discount is positive and shows their sum. For
            // example, 2.00 manual plus 3.00 promotional prints 5.00.
            if (sale.DiscountValue > 0.0 || sale.DiscountPromotionalValue > 0.0)
            {
                lines.Add("DESCONTO R$".PadRight(12, ' ') + (sale.DiscountValue + sale.DiscountPromotionalValue).ToString("#0.00").PadLeft(charactersNumber + 32, ' '));
            }
            lines.Add("TOTAL R$".PadRight(10, ' ') + sale.TotalValue.ToString("#0.00").PadLeft(charactersNumber + 39, ' '));
            // Each payment label uses PaymentGroupName, or Name when the group name is null or
            // empty. ConvertFiscalPaymentName then reduces it to one of four labels.
            foreach (PaymentForm paymentForm in sale.Payments)
            {
                lines.Add(ConvertFiscalPaymentName(string.IsNullOrEmpty(paymentForm.PaymentGroupName) ? paymentForm.Name : paymentForm.PaymentGroupName).PadRight(charactersNumber, ' ') + paymentForm.Value.ToString("#0.00").PadLeft(charactersNumber + 34, ' '));
            }
            // Change is printed only when positive.
            if (sale.ChangeValue > 0.0)
            {
                lines.Add("Troco R$".PadRight(9, ' ') + sale.ChangeValue.ToString("#0.00").PadLeft(charactersNumber + 43, ' '));
            }
            foreach (var item in lines)
            {
                textToPrint = textToPrint + item + "\n";
            }
            _device.Print(new ObjectPrinter
            {
                Text = textToPrint,
                Position = PositionPrinterText.Left
            });
            textToPrint = "";
            lines = new List<string>();
            // A SAT receipt prints the serial, the date and the key in two text halves, then two
            // barcodes, then a QR code, each as its own device call.
            if (!string.IsNullOrEmpty(sale.CouponQueryKey))
            {
                lines.Add(divider);
                lines.Add("Sat No. " + headerInformation.SatDeviceSerialNumber);
                // The printed text shows the sale's EmissionDate, while the QR content below uses
                // CouponEmissionDate.
                lines.Add(sale.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
                // Same eleven-group split of a 44-character key as in PrintCancelSale, with the
                // same halves at 27 characters.
                string queryKeySat = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " + sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);
                lines.Add(queryKeySat.Substring(0, 27));
                lines.Add(queryKeySat.Substring(27, 27));
                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });
                textToPrint = "";
                lines = new List<string>();
                _device.PrintBarcode(queryKeySat.Substring(0, 27), "");
                _device.PrintBarcode(queryKeySat.Substring(27, 27), "");
                string dateAux = Convert.ToDateTime(sale.CouponEmissionDate).ToString("yyyyMMddHHmmss");
                // Same five pipe-separated QR fields as in PrintCancelSale; a null Consumer leaves
                // the fourth field empty.
                string keySat = sale.CouponQueryKey + "|" + dateAux + "|" + sale.CouponCfeTotalValue.ToString() + "|" + sale.Consumer?.CouponConsumerCpfCnpj + "|" + sale.CouponQrcodeSignature;
                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });
                textToPrint = "";
                lines = new List<string>();
                keySat = keySat.Replace(",", ".");
                _device.PrintQrCode(keySat, "");
                lines.Add("Consulte o QR Code pelo aplicativo 'De Olho na Nota'");
                lines.Add("disponível na AppStore(Apple) e PlayStore (Android)");
                if (!string.IsNullOrEmpty(sale.FiscalCouponFiscalInformation))
                {
                    lines.Add(sale.FiscalCouponFiscalInformation);
                }
                if (!string.IsNullOrEmpty(sale.FiscalCouponCustomerInformation))
                {
                    lines.Add(sale.FiscalCouponCustomerInformation);
                }

                // IbptMessage is added only together with a non-empty Observation; without one it
                // is not printed in this layout.
                if (!string.IsNullOrEmpty(sale.Observation))
                {
                    lines.Add(divider);
                    lines.Add("OBSERVACOES CONTRIBUINTE");
                    lines.Add(sale.Observation);
                    lines.Add(sale.IbptMessage);
                }

                // A password order gets a framed block with the password and, when present, the
                // consumer name. Without a password, a non-empty name still gets its own framed
                // block.
                if (!string.IsNullOrEmpty(sale.PasswordOrder))
                {
                    lines.Add(divider);
                    lines.Add("SENHA: " + sale.PasswordOrder);
                    if(!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                        lines.Add("Nome: " + sale.Consumer?.ConsumerName);
                    lines.Add(divider);
                }
                else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                {
                    lines.Add(divider);
                    lines.Add("Nome: " + sale.Consumer?.ConsumerName);
                    lines.Add(divider);
                }
                // The flag is true when either discount is positive, which makes the footer end
                // with one blank line instead of four.
                PrintFooter(headerInformation.Footer, sale.DiscountValue > 0.0 || sale.DiscountPromotionalValue > 0.0, ref lines);
                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });
            }
            else
            {
                if (!string.IsNullOrEmpty(sale.Observation))
                {
                    lines.Add(divider);
                    lines.Add("OBSERVACOES CONTRIBUINTE");
                    lines.Add(sale.Observation);
                    lines.Add(sale.IbptMessage);
                }

                if (!string.IsNullOrEmpty(sale.PasswordOrder))
                {
                    lines.Add(divider);
                    lines.Add("SENHA: " + sale.PasswordOrder);
                    if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                        lines.Add("Nome: " + sale.Consumer?.ConsumerName);
                    lines.Add(divider);
                }
                else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                {
                    lines.Add(divider);
                    lines.Add("Nome: " + sale.Consumer?.ConsumerName);
                    lines.Add(divider);
                }

                // Only orders add this line; managerial coupons keep just the validity note from
                // the title block.
                if (sale.IsOrder)
                {
                    lines.Add("(Solicite seu cupom fiscal)");
                }

                PrintFooter(headerInformation.Footer, sale.DiscountValue > 0.0 || sale.DiscountPromotionalValue > 0.0, ref lines);
                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });
            }

            // Runs after the closing block in both branches, so the promotion slip always follows
            // the receipt's footer.
            if (sale.DiscountPromotionalValue > 0.0)
            {
                PrintPromotion(headerInformation, sale.DiscountPromotionalValue);
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints the NFC-e receipt in six device calls: a centered title, left-aligned items and
        /// totals, centered fiscal data, the QR code, a left-aligned tax message and a centered
        /// closing block. Any exception returns false, but blocks already sent stay printed, so
        /// false does not mean an empty slip. Called directly, it skips the ProtocoloAut test that
        /// PrintSale applies.
        /// </summary>
        public Task<bool> PrintSaleNfce(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                string divider = "".PadRight(60, '-');
                var lines = new List<string>();
                string textToPrint = "";
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref lines);
                // Title lines go through FillRl at the configured 40 columns.
                lines.Add(StringHelper.FillRl("DOCUMENTO AUXILIAR DA NOTA", PrinterConfiguration.CharactersNumberCondensed));
                lines.Add(StringHelper.FillRl("FISCAL DE CONSUMIDOR ELETRONICA", PrinterConfiguration.CharactersNumberCondensed));
                lines.Add(divider);
                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });
                textToPrint = "";
                lines = new List<string>
                {
                    "COD|DESC|QTD|UN|VL.UN|VL.ITEM",
                    divider
                };
                int number = 0;
                foreach (SaleItem saleItem in sale.Items)
                {
                    number++;
                    string productNameString = ((saleItem.ProductName.Length > 22) ? saleItem.ProductName.Substring(0, 22) : saleItem.ProductName);
                    lines.Add(string.Format("{0,-4}   | {1,-46}", number.ToString("000") + " ", StringHelper.FillRl(productNameString.ToUpper(), 45)));
                    lines.Add(string.Format("{0,-12} {1,-12}  {2,12:#0.00}", (saleItem.Quantity.ToString("#0.000") + "x" + saleItem.ProductUnitAcronym).PadRight(12, ' '), (saleItem.SellValue.ToString("#0.00").PadRight(12, ' ') + " "), saleItem.TotalValue));
                }
                // Counts item entries, not units, so two entries with quantities 3 and 0.5 print
                // 2.
                lines.Add(string.Format("{0,-46}  {1,12}", "QTD.TOTAL DE ITENS:", sale.Items.Count.ToString()));
                // Label padded to 48 characters, two spaces, then the total padded to 12.
                lines.Add(string.Format("{0,-48}  {1,12}", "VALOR TOTAL: ", sale.TotalValue.ToString("#0.00").PadLeft(12, ' ')));
                foreach (PaymentForm paymentForm in sale.Payments)
                {
                    // Payment labels come from ConvertFiscalPaymentName, upper-cased and followed
                    // by a colon.
                    lines.Add(string.Format("{0,-52}  {1,12}", ConvertFiscalPaymentName(string.IsNullOrEmpty(paymentForm.PaymentGroupName) ? paymentForm.Name : paymentForm.PaymentGroupName).ToUpper() + ": ", paymentForm.Value.ToString("#0.00").PadLeft(12, ' ')));
                }
                if (sale.ChangeValue > 0.0)
                {
                    lines.Add(string.Format("{0,-55}  {1,12}", "TROCO: ", sale.ChangeValue.ToString("#0.00").PadLeft(12, ' ')));
                }
                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Left
                });
                textToPrint = "";
                lines = new List<string> { divider };
                // In contingency the slip states that it is pending authorization, and the
                // protocol lines further down are left out.
                if (sale.Contingencia)
                {
                    lines.Add(StringHelper.FillRl("EMITIDA  EM  CONTINGÊNCIA", PrinterConfiguration.CharactersNumberCondensed));
                    lines.Add(StringHelper.FillRl("Pendente de autorizacao", PrinterConfiguration.CharactersNumberCondensed));
                    lines.Add(divider);
                }

                lines.Add(StringHelper.FillRl("NFC-e n: " + sale.NfceReceiptNumber.ToString() + " Serie: " + sale.NfceReceiptSeries, PrinterConfiguration.CharactersNumberCondensed));
                lines.Add(StringHelper.FillRl("Emissao: " + sale.EmissionDate.ToString(), PrinterConfiguration.CharactersNumberCondensed));
                lines.Add(StringHelper.FillRl("Consulte pela chave de acesso em", PrinterConfiguration.CharactersNumberCondensed));
                // A URL longer than 40 characters is split into its first 40 characters and
                // everything after, so a 95-character URL gives lines of 40 and 55. Shorter URLs
                // are added without FillRl. A null UrlConsultaNfce throws here and the method
                // returns false.
                if (sale.UrlConsultaNfce.Length > PrinterConfiguration.CharactersNumberCondensed)
                {
                    lines.Add(StringHelper.FillRl(sale.UrlConsultaNfce.Substring(0, PrinterConfiguration.CharactersNumberCondensed), PrinterConfiguration.CharactersNumberCondensed));
                    lines.Add(StringHelper.FillRl(sale.UrlConsultaNfce.Substring(PrinterConfiguration.CharactersNumberCondensed, sale.UrlConsultaNfce.Length - PrinterConfiguration.CharactersNumberCondensed), PrinterConfiguration.CharactersNumberCondensed));
                }
                else
                {
                    lines.Add(sale.UrlConsultaNfce);
                }

                // Authorization protocol and time are printed only for a normal, non-contingency
                // emission.
                if (!sale.Contingencia)
                {
                    lines.Add(StringHelper.FillRl("Protocolo de autorizacao: ", PrinterConfiguration.CharactersNumberCondensed));
                    lines.Add(StringHelper.FillRl(sale.ProtocoloAut, PrinterConfiguration.CharactersNumberCondensed));
                    lines.Add(StringHelper.FillRl(sale.DataHoraAut, PrinterConfiguration.CharactersNumberCondensed));
                }

                lines.Add(StringHelper.FillRl("CHAVE DE ACESSO", PrinterConfiguration.CharactersNumberCondensed));
                lines.Add("");
                // Needs a key of at least 44 characters. A shorter key makes Substring throw, and
                // the method returns false after the title and item blocks have already been
                // printed.
                string keyStringToPrint = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " + sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);
                lines.Add(StringHelper.FillRl(keyStringToPrint.Substring(0, 27), PrinterConfiguration.CharactersNumberCondensed));
                lines.Add(StringHelper.FillRl(keyStringToPrint.Substring(27, 27), PrinterConfiguration.CharactersNumberCondensed));
                lines.Add(divider);
                // With no CPF/CNPJ, the slip states that the consumer is not identified.
                if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                {
                    lines.Add("CNPJ ou CPF ou Id. Estrangeiro: " + sale.Consumer?.CouponConsumerCpfCnpj);
                }
                else
                {
                    lines.Add(StringHelper.FillRl("CONSUMIDOR NAO IDENTIFICADO", PrinterConfiguration.CharactersNumberCondensed));
                }
                lines.Add(divider);
                lines.Add(StringHelper.FillRl("Consulta via leitor de QR Code", PrinterConfiguration.CharactersNumberCondensed));
                // The QR text is read before the text flush; its commas are replaced just before
                // printing.
                var qrCodeString = sale.QrCode;
                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                }); 
                textToPrint = "";
                lines = new List<string>();
                // Every comma in the QR text becomes a dot before it is encoded.
                qrCodeString = qrCodeString.Replace(",", ".");
                _device.PrintQrCode(qrCodeString, "");
                lines.Add("");
                lines.Add(divider);
                // The tax message is printed left-aligned, apart from the centered closing block.
                string ibptMessage = sale.IbptMessage;
                if (!string.IsNullOrEmpty(ibptMessage))
                {
                    lines.Add(ibptMessage);
                }
                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Left
                });

                textToPrint = "";
                lines = new List<string>();
                if (!string.IsNullOrEmpty(sale.FiscalCouponFiscalInformation))
                {
                    lines.Add(sale.FiscalCouponFiscalInformation);
                }
                if (!string.IsNullOrEmpty(sale.FiscalCouponCustomerInformation))
                {
                    lines.Add(sale.FiscalCouponCustomerInformation);
                }

                if (!string.IsNullOrEmpty(sale.PasswordOrder))
                {
                    // Password and name lines use a FillRl width of 32 rather than 40.
                    lines.Add(StringHelper.FillRl("SENHA: " + sale.PasswordOrder, 32));
                    if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                        lines.Add(StringHelper.FillRl("NOME: " + sale.Consumer?.ConsumerName, 32));
                    lines.Add(divider);
                }
                else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                {
                    lines.Add(StringHelper.FillRl("NOME: " + sale.Consumer?.ConsumerName, 32));
                    lines.Add(divider);
                }

                // Either positive discount shortens the footer feed to one blank line.
                PrintFooter(headerInformation.Footer, sale.DiscountValue > 0.0 || sale.DiscountPromotionalValue > 0.0, ref lines);
                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });
                // The promotion slip prints only after the NFC-e closing block has been sent.
                if (sale.DiscountPromotionalValue > 0.0)
                {
                    PrintPromotion(headerInformation, sale.DiscountPromotionalValue);
                }
                return Task.FromResult(true);
            }
            catch
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a cash supply slip with the given amount and sequence index as one centered
        /// block. Any exception returns false.
        /// </summary>
        public Task<bool> PrintSupply(HeaderInformation headerInformation, double value, int index)
        {
            try
            {
                var lines = new List<string>();
                var textToPrint = "";
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, sale: false, ref lines);
                // PrintHeader adds no date line, so the emission date is added here as the first
                // body line.
                lines.Add(headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
                lines.Add("");
                lines.Add("Suprimento: DINHEIRO  R$ " + value.ToString("#0.00"));
                lines.Add("");
                // The index is printed exactly as given by the caller.
                lines.Add("Suprimento : " + index.ToString());
                PrintFooter(headerInformation.Footer, isSalePromotion: false, ref lines);
                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });
            }
            catch
            {
                return Task.FromResult(false);
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints a withdrawal slip laid out like PrintSupply, plus the observation text. Any
        /// exception returns false, including one from a null observation.
        /// </summary>
        public Task<bool> PrintWithdrawal(HeaderInformation headerInformation, double value, string observation, int index)
        {
            try
            {
                int charactersNumberCondensed = PrinterConfiguration.CharactersNumberCondensed;
                string textToPrint = "";
                var lines = new List<string>();
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, sale: false, ref lines);
                lines.Add(headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
                lines.Add("");
                lines.Add("Sangria: DINHEIRO  R$ " + value.ToString("#0.00"));
                // An observation of up to 40 characters prints on one labelled line. A longer one
                // is cut into unlabelled 40-character lines.
                if (observation.Length > charactersNumberCondensed)
                {
                    // The loop steps by 40 while i is at most the length. A 90-character text
                    // gives lines of 40, 40 and 10. An 80-character text gives 40, 40 and then an
                    // empty line, because Substring(80, 0) at i = 80 returns an empty string.
                    for (int i = 0; i <= observation.Length; i += charactersNumberCondensed)
                    {
                        if (i + charactersNumberCondensed <= observation.Length)
                        {
                            lines.Add(observation.Substring(i, charactersNumberCondensed));
                        }
                        else
                        {
                            lines.Add(observation.Substring(i, observation.Length - i));
                        }
                    }
                }
                else
                {
                    lines.Add("Observacao: " + observation);
                }
                lines.Add("Sangria : " + index.ToString());
                PrintFooter(headerInformation.Footer, isSalePromotion: false, ref lines);
                foreach (var item in lines)
                {
                    textToPrint = textToPrint + item + "\n";
                }
                _device.Print(new ObjectPrinter
                {
                    Text = textToPrint,
                    Position = PositionPrinterText.Center
                });
            }
            catch
            {
                return Task.FromResult(false);
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// The address line is added only for sale-type slips. StateRegistration also closes the
        /// address line and follows the CNPJ after a space.
        /// </summary>
        public void PrintHeader(HeaderModel header, DateTime emissionDateTime, bool sale, ref List<string> stringList)
        {
            // The trading name goes first, without padding. A null header throws
            // NullReferenceException.
            stringList.Add(header.TradingName);
            if (sale)
            {
                // Null fields concatenate as empty strings, so the fixed separators still appear
                // with nothing between them.
                string streetString = header.Addresses + "," + header.ZipCode + "-" + header.Neighborhood + ", " + header.CityName + "/" + header.StateRegistration;
                stringList.Add(streetString);
            }
            // The CNPJ line goes through FillRl at the configured width for every slip type.
            stringList.Add(StringHelper.FillRl("CNPJ:" + header.Cnpj + " " + header.StateRegistration, PrinterConfiguration.CharactersNumberCondensed));
        }

        public void PrintFooter(FooterModel footer, bool isSalePromotion, ref List<string> text)
        {
            // Same first-word rule for the operator name and nine-character cut for logins over
            // ten as in PrintCashierClosure.
            string operatorName = footer.OperatorName?.Split(' ').FirstOrDefault();
            string loginName = operatorName + " (" + ((footer.OperatorLogin?.Length > 10) ? footer.OperatorLogin?.Substring(0, 9) : footer.OperatorLogin) + ")";
            // PosCode.Trim() throws NullReferenceException when the code is null, so every slip
            // that prints a footer needs a POS code.
            text.Add("POS vrs." + footer.PosVersion + "          POS:" + footer.PosCode.Trim());
            text.Add("Operador: " + loginName);
            text.Add("DRABERIX                           www.draberix.example");
            // Without the promotion flag, four blank lines end the slip. With it, only one is
            // added; PrintSale and PrintSaleNfce pass true whenever any discount is positive.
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
        /// Prints one small ticket per unit of each item whose quantity is a whole number of at
        /// least 1. Items with fractional or below-one quantities get no ticket, so quantities 3,
        /// 2.5 and 0.5 give three tickets, all for the first item. Each ticket is its own centered
        /// block. An exception returns false after earlier tickets were already printed.
        /// </summary>
        public Task<bool> PrintItemTicket(HeaderInformation headerInformation, TicketModel ticketModel)
        {
            try
            {
                foreach (var item in ticketModel.Items)
                {
                    // Taking the quantity % 1 and comparing it with zero tests for a whole number.
                    if (item.ItemQuantity >= 1 && item.ItemQuantity % 1 == 0)
                    {
                        for(var i = 0; i < item.ItemQuantity; i++)
                        {
                            var textToPrint = "";
                            var lines = new List<string>();

                            // The short header holds only the trading name and the emission date.
                            PrintShortHeader(headerInformation.Header, headerInformation.EmissionDate, ref lines);
                            var itemText = item.ItemName + " - R$ " + item.SellValue.ToString("#0.00");
                            lines.Add("");
                            // Item name and price on one line, so a price of 4.5 reads "Name - R$
                            // 4.50" with the current culture's separator.
                            lines.Add(StringHelper.FillRl(itemText, PrinterConfiguration.CharactersNumberCondensed));
                            lines.Add("");
                            PrintFooter(headerInformation.Footer, false, ref lines);

                            foreach (var text in lines)
                            {
                                textToPrint = textToPrint + text + "\n";
                            }
                            _device.Print(new ObjectPrinter
                            {
                                Text = textToPrint,
                                Position = PositionPrinterText.Center
                            });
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
        /// Appends two FillRl lines at width 40 to the caller's list. Unlike PrintHeader, it prints
        /// the date it receives.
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

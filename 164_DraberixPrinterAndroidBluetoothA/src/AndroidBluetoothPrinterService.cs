/*
 * Turns sales, cancellations, cash-drawer events, kitchen and delivery tickets and order-check
 * bills into printed receipts for a single printer device. Each public print method builds lines
 * as strings in a List<string> and hands batches to _printerDevice.FormatPrint with three flags
 * and a text buffer passed by reference. It then sends the result through either Print (a string)
 * or SendPrintByteArray (UTF-8 bytes). For SAT and NFC-e documents the text is split around QR
 * codes, whose command bytes from GenerateQrcodeAscii are appended to the encoded text and sent as
 * one array. PrintHeader and PrintFooter append to the caller's list, most line widths come from
 * the PrinterConfiguration that the constructor overwrites, and every method returns an already
 * completed Task<bool>.
 */
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Printer.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Draberix.Printer.AndroidBluetooth.Application
{
    /// <summary>
    /// Holds only the device and configuration references; each call builds its receipt from its
    /// arguments and keeps no text between calls.
    /// </summary>
    public class AndroidBluetoothPrinterService : IPrinterService
    {
        /// <summary>
        /// Every formatting, barcode, QR, bold and output call in this class goes through this
        /// object, so replacing it changes both the layout commands and how bytes reach the
        /// printer.
        /// </summary>
        private readonly IPrinterDevice _printerDevice;
        /// <summary>
        /// Public field exposing the same configuration object the constructor mutated;
        /// WindowsPrinterName is read from it on every send and is not set by ConfigurePrinter, so
        /// it has to come from the caller's configuration.
        /// </summary>
        public readonly PrinterConfiguration _printerConfiguration;

        /// <summary>
        /// Order matters: the configuration is stored before ConfigurePrinter runs, because
        /// ConfigurePrinter writes into that field; a null printerConfiguration therefore fails
        /// here with NullReferenceException rather than on the first print.
        /// </summary>
        public AndroidBluetoothPrinterService(PrinterConfiguration printerConfiguration, IPrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _printerConfiguration = printerConfiguration;
            ConfigurePrinter();
        }

        /// <summary>
        /// Overwrites width and spacing values on the shared configuration, so any values the
        /// caller put there are replaced on construction. Both CharactersNumberDefault and
        /// CharactersNumberCondensed become 32, which makes condensed and default receipts the same
        /// width; several methods below also hard-code 32 and stay in step with the configuration
        /// only while this holds.
        /// </summary>
        public void ConfigurePrinter()
        {
            // GuilhotineLines is set here, but PrintFooter adds its own literal four blank lines
            // instead of reading this value, so changing it does not change footer spacing.
            _printerConfiguration.GuilhotineLines = 4;
            _printerConfiguration.PrinterName = "AndroidBluetooth";
            _printerConfiguration.CharactersNumberDefault = 32;
            _printerConfiguration.CharactersNumberCondensed = 32;
            _printerConfiguration.RightSpacing = 14;
            _printerConfiguration.LeftSpacing = 18;
            _printerConfiguration.RightSpacingCondensed = 14;
            _printerConfiguration.LeftSpacingCondensed = 18;
        }

        /// <summary>
        /// Maps a free-form payment name onto one of four labels by case-insensitive substring
        /// match, checked in the order shown. Example: "cartao de credito visa" upper-cases to
        /// contain "CARTAO DE CREDITO" and yields "Cartao de Credito"; "Cartão de Crédito" keeps
        /// its accents after ToUpper, matches nothing and falls through to "Outros". A null name
        /// throws NullReferenceException.
        /// </summary>
        public string ConvertFiscalPaymentName(string paymentFormName)
        {
            var name = "Outros";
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
        /// Prints a cancellation slip. Sales with an NFC-e series that are not orders are delegated
        /// to PrintSaleNfceCanceled; everything else is formatted here, with a SAT layout when
        /// CouponQueryKey is present and a short order layout otherwise. There is no try block, so
        /// an exception reaches the caller instead of becoming false.
        /// </summary>
        public Task<bool> PrintCancelSale(HeaderInformation headerInformation, Sale sale)
        {
            // Both conditions are needed for the NFC-e path: an order with a series still takes
            // the local layout below.
            if (!string.IsNullOrEmpty(sale.NfceReceiptSeries) && !sale.IsOrder)
                return PrintSaleNfceCanceled(headerInformation, sale);
            else
            {
                var charactersNumberCondensed = _printerConfiguration.CharactersNumberCondensed;
                // Separator line as wide as the condensed width, 32 dashes under ConfigurePrinter.
                var line = "".PadRight(charactersNumberCondensed, '-');

                var textToPrint = new List<string>();
                var text = "";
                // Passing true as the sale flag makes PrintHeader add the address line between the
                // trading name and the CNPJ line.
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref textToPrint);

                // A non-empty CouponQueryKey marks a SAT coupon; the same key later drives the
                // grouped key text, both barcodes and the QR payload.
                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    textToPrint.Add(StringHelper.FillRl("Extrato No. " + sale.CfeNumber, _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("CUPOM FISCAL ELETRONICO - SAT", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("CANCELAMENTO", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(line);
                    textToPrint.Add(StringHelper.FillRl("DADOS DO CFE CANCELADO", _printerConfiguration.CharactersNumberCondensed));
                    // The CPF/CNPJ label and value go on separate lines and are added only when
                    // both the consumer and the number are present; the null-conditional keeps a
                    // missing Consumer from throwing.
                    if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                    {
                        textToPrint.Add("CPF/CNPJ do Consumidor: ");
                        textToPrint.Add(sale.Consumer?.CouponConsumerCpfCnpj);
                        textToPrint.Add(line);
                    }
                }
                else
                {
                    // Non-SAT cancellations show the coupon number and the sale's own EmissionDate
                    // in day-first format with seconds.
                    textToPrint.Add(StringHelper.FillRl("CANCELAMENTO PEDIDO: " + sale.CfeNumber, _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("( " + sale.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss") + " )", _printerConfiguration.CharactersNumberCondensed));
                }
                // This first batch is formatted with all three flags false; text keeps
                // accumulating across the following FormatPrint calls until a send resets it.
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                textToPrint = new List<string> { "TOTAL R$: " + sale.TotalValue.ToString("#0.00") };
                // The total is formatted alone with the second flag set, the position PrintText
                // fills with its bold flag.
                _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);

                textToPrint = new List<string>();
                // The SAT check is repeated because the branch above only chose the heading; this
                // one decides the whole remaining output.
                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    textToPrint.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(Convert.ToDateTime(sale.CouponEmissionDate).ToString("dd/MM/yyyy HH:mm:ss"));
                    // Groups the access key into eleven 4-character blocks joined by spaces: 44
                    // characters plus 10 spaces gives 54. The key must be at least 44 characters,
                    // otherwise Substring throws ArgumentOutOfRangeException.
                    string chave = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " +
                    sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " +
                    sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " +
                    sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);
                    // Splits the 54-character grouped key into two 27-character lines. Block k
                    // starts at 5k, so the first line holds blocks 0 to 4, a space and the first
                    // two characters of block 5; the second line starts with that block's last two
                    // characters.
                    textToPrint.Add(StringHelper.FillRl((chave.Substring(0, 27)), _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl((chave.Substring(27, 27)), _printerConfiguration.CharactersNumberCondensed));

                    // The barcodes are built from the raw 44-character key, in halves of 22.
                    textToPrint.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey.Substring(0, 22)), _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey.Substring(22, 22)), _printerConfiguration.CharactersNumberCondensed));

                    textToPrint.Add("");

                    // Flushes header, total and SAT block into text before the QR section, because
                    // the QR commands are bytes that must follow the already encoded text.
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                    // The QR payload date uses CouponEmissionDate in compact yyyyMMddHHmmss form,
                    // while the printed date above is day-first; Convert.ToDateTime throws
                    // FormatException if the stored value cannot be parsed.
                    var emissionDateString = Convert.ToDateTime(sale.CouponEmissionDate).ToString("yyyyMMddHHmmss");
                    // The payload joins key, date, CF-e total, consumer document and signature
                    // with '|'; a missing consumer leaves an empty field between two adjacent
                    // separators.
                    string qrcode = sale.CouponQueryKey + "|" + emissionDateString + "|" + sale.CouponCfeTotalValue.ToString()
                        + "|" + sale.Consumer?.CouponConsumerCpfCnpj + "|" + sale.CouponQrcodeSignature;

                    // Everything so far goes out as one string with accented characters
                    // normalized, and the buffer is cleared so the QR section starts empty.
                    _printerDevice.Print(StringHelper.NormalizeAccentedChars(text), _printerConfiguration.WindowsPrinterName);
                    text = "";
                    textToPrint = new List<string>();
                    // CouponCfeTotalValue.ToString() follows the current culture, so under a
                    // comma-decimal culture 12.5 becomes "12,5"; this replacement turns it into
                    // "12.5". It applies to every comma in the payload, not only the decimal one.
                    qrcode = qrcode.Replace(",", ".");

                    textToPrint.Add("");
                    // The centering command string from the device is added as an ordinary line so
                    // it is formatted and encoded ahead of the QR bytes.
                    textToPrint.Add(_printerDevice.InitiatesCentering());
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                    // Text is encoded to UTF-8 first and the QR command bytes are appended after
                    // it, so a single SendPrintByteArray call carries both in that order.
                    var bytesInicial = Encoding.UTF8.GetBytes(text);
                    var commandos = _printerDevice.GenerateQrcodeAscii(qrcode);
                    // Buffer length is the exact sum of both parts; BlockCopy then writes the text
                    // at offset 0 and the QR commands right after it.
                    int tamanhoConcat = bytesInicial.Length + commandos.Length;

                    byte[] sendData = new byte[tamanhoConcat];
                    System.Buffer.BlockCopy(bytesInicial, 0, sendData, 0, bytesInicial.Length);
                    // The two 200 ms sleeps sit between in-memory copies and before any send, so
                    // together they hold the calling thread for about 400 ms.
                    Thread.Sleep(200);
                    System.Buffer.BlockCopy(commandos, 0, sendData, bytesInicial.Length, commandos.Length);
                    Thread.Sleep(200);
                    // The combined array goes out as raw bytes and bypasses
                    // NormalizeAccentedChars.
                    _printerDevice.SendPrintByteArray(sendData, _printerConfiguration.WindowsPrinterName);

                    // Second pass: after the first QR code, the cancelled-coupon data, grouped key
                    // and barcodes are printed again, followed by a second QR code.
                    textToPrint = new List<string>();
                    text = "";
                    textToPrint.Add("");
                    textToPrint.Add(StringHelper.FillRl("Consulte o QR Code pelo", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl(" aplicativo 'De Olho na Nota'", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("disponível na AppStore(Apple)", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl(" e PlayStore (Android)", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(line);
                    textToPrint.Add(StringHelper.FillRl("DADOS DO CFE CANCELADO", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl(Convert.ToDateTime(sale.CouponEmissionDate).ToString("dd/MM/yyyy HH:mm:ss"), _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl((chave.Substring(0, 27)), _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl((chave.Substring(27, 27)), _printerConfiguration.CharactersNumberCondensed));

                    textToPrint.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey.Substring(0, 22)), _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey.Substring(22, 22)), _printerConfiguration.CharactersNumberCondensed));

                    textToPrint.Add("");

                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                    _printerDevice.Print(StringHelper.NormalizeAccentedChars(text), _printerConfiguration.WindowsPrinterName);
                    text = "";

                    // Same centering prefix as the first QR section, rebuilt because text was
                    // cleared after the previous Print.
                    textToPrint = new List<string> { "", _printerDevice.InitiatesCentering() };
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                    bytesInicial = Encoding.UTF8.GetBytes(text);
                    // qrcodeAux is built from the same fields with the same comma replacement as
                    // qrcode, so the second QR code carries the same content as the first.
                    var qrcodeAux = sale.CouponQueryKey + "|" + emissionDateString + "|" + sale.CouponCfeTotalValue.ToString()
                        + "|" + sale.Consumer?.CouponConsumerCpfCnpj + "|" + sale.CouponQrcodeSignature;
                    qrcodeAux = qrcodeAux.Replace(",", ".");
                    commandos = _printerDevice.GenerateQrcodeAscii(qrcodeAux);
                    tamanhoConcat = bytesInicial.Length + commandos.Length;

                    byte[] sendData2 = new byte[tamanhoConcat];
                    System.Buffer.BlockCopy(bytesInicial, 0, sendData2, 0, bytesInicial.Length);
                    Thread.Sleep(200);
                    System.Buffer.BlockCopy(commandos, 0, sendData2, bytesInicial.Length, commandos.Length);
                    Thread.Sleep(200);
                    _printerDevice.SendPrintByteArray(sendData2, _printerConfiguration.WindowsPrinterName);

                    textToPrint = new List<string>();
                    text = "";
                    textToPrint.Add("");
                    textToPrint.Add(StringHelper.FillRl("Consulte o QR Code pelo", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("aplicativo 'De Olho na Nota'", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("disponível na AppStore(Apple)", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("e PlayStore (Android)", _printerConfiguration.CharactersNumberCondensed));

                    // Footer is appended after the consult message with isSalePromotion false,
                    // which gives four trailing blank lines.
                    PrintFooter(headerInformation.Footer, false, ref textToPrint);

                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                    // This last section is sent as UTF-8 bytes without accent normalization, so
                    // the í in "disponível" goes out as two bytes.
                    _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);
                }
                else
                {
                    // In the non-SAT branch textToPrint was replaced by an empty list after the
                    // total, so it holds only the footer here.
                    PrintFooter(headerInformation.Footer, false, ref textToPrint);
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                    _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);
                }

                // Returns true once the sends have been issued; nothing here checks what the
                // device did with them.
                return Task.FromResult(true);
            }
        }

        /// <summary>
        /// Prints a blind cash-closing report in up to three Print calls: header block, then totals
        /// and declared values with a footer, and optionally an item sales summary with its own
        /// footer. When the summary runs the footer therefore appears twice. Only the first and the
        /// last Print calls pass through NormalizeAccentedChars.
        /// </summary>
        public Task<bool> PrintCashierClosure(CashierClosureRequestModel cashierClosureRequest)
        {
            string text = "";
            //Header
            List<string> _textToPrint = new List<string>();
            // sale false keeps the address out of this header.
            PrintHeader(cashierClosureRequest.Header, cashierClosureRequest.EmissionDate, false, ref _textToPrint);
            _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '*'));
            _textToPrint.Add(StringHelper.FillRl("Fechamento Cego de Caixa", _printerConfiguration.CharactersNumberCondensed));
            _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '*'));

            // Footer fields are read directly, so a null Footer throws NullReferenceException
            // before anything is printed.
            _textToPrint.Add("POS: " + cashierClosureRequest.Footer.PosCode);
            _textToPrint.Add("Dt. Emissao: " + cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
            _textToPrint.Add("Dt. Abertura: " + cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy"));
            _textToPrint.Add("Dt. Movimento Ref.: " + cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy"));
            // Keeps the operator's first name and the login in parentheses; a null OperatorName
            // yields just " (login)".
            var operatorString = cashierClosureRequest.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + cashierClosureRequest.Footer.OperatorLogin + ")";
            _textToPrint.Add("Operador: " + operatorString);
            // Lines are joined with '\n' directly rather than through FormatPrint, so this report
            // carries no formatting flags.
            foreach (var item in _textToPrint)
            {
                text += item + "\n";
            }

            // The header block is printed on its own now; text is cleared right after so the
            // totals start a new printout.
            _printerDevice.Print(StringHelper.NormalizeAccentedChars(text), _printerConfiguration.WindowsPrinterName);

            //Totalizadores            
            text = "";
            _textToPrint = new List<string> { "".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'),
                    StringHelper.FillRl("Totalizadores", _printerConfiguration.CharactersNumberCondensed)};
            // Canceled and discount totals print as "0" unless positive, so zero or negative
            // values never reach the numeric format.
            var sumPosCancelledTotalValue = cashierClosureRequest.CashierClosure.TotalValueSalesCanceled > 0 ? cashierClosureRequest.CashierClosure.TotalValueSalesCanceled.ToString("#,##0.00") : "0";
            var discount = cashierClosureRequest.CashierClosure.TotalDiscountValue > 0 ? cashierClosureRequest.CashierClosure.TotalDiscountValue.ToString("#,##0.00") : "0";
            // A 20-character label plus an 11-wide right-aligned amount gives 31 columns. Example:
            // 1234.5 under an English-style culture formats as "1,234.50", which with " R$" is
            // exactly 11 characters; larger amounts exceed 11 and PadLeft does not truncate.
            _textToPrint.Add("Descontos.........: " + (discount + " R$").PadLeft(11, ' '));
            _textToPrint.Add("Cancel. de Cupons.: " + (sumPosCancelledTotalValue + " R$").PadLeft(11, ' '));
            _textToPrint.Add("Qtd Cupons Cancelados.: " + (cashierClosureRequest.CashierClosure.TotalSalesCanceled.ToString()));

            // A detailed closing adds per-payment system values, the drawer total and the
            // additional-information block; a non-detailed report skips all of these and later
            // also skips the differences.
            if (cashierClosureRequest.IsPosDetailedClosing)
            {
                var closureList = new List<string>();
                foreach (var payment in cashierClosureRequest.CashierClosure.Payments)
                {
                    var paymentName = payment.Name;
                    var paymentValue = payment.Value.ToString("#,##0.00");
                    // "+ " plus the name padded with dots to 15 gives 17 characters; names longer
                    // than 15 are not truncated and push the amount to the right.
                    paymentName = "+ " + paymentName.PadRight(15, '.');
                    closureList.Add(paymentName + ": " + (paymentValue + " R$").PadLeft(11, ' '));
                }

                // The Detalhamento heading is added only when at least one payment produced a
                // line.
                if (closureList.Count > 0)
                {
                    _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                    _textToPrint.Add(StringHelper.FillRl("Detalhamento", _printerConfiguration.CharactersNumberCondensed));
                    _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));

                    foreach (var item in closureList)
                    {
                        _textToPrint.Add(item);
                    }
                }

                _textToPrint.Add("");
                // TotalValueDrawer is printed as supplied; the payment lines above are not added
                // up here.
                var total = cashierClosureRequest.CashierClosure.TotalValueDrawer.ToString("#,##0.00");
                _textToPrint.Add("= Total caixa....: " + (total + " R$").PadLeft(11, ' '));

                _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                _textToPrint.Add(StringHelper.FillRl("Informacoes adicionais", _printerConfiguration.CharactersNumberCondensed));

                var sumSupplyValue = cashierClosureRequest.CashierClosure.OpeningCashValue.ToString("#,##0.00");
                _textToPrint.Add("Abertura de Caixa.: " + (sumSupplyValue + " R$").PadLeft(11, ' '));

                var sumLowValueSupply = cashierClosureRequest.CashierClosure.SupplierValue.ToString("#,##0.00");
                _textToPrint.Add("Suprimento........: " + (sumLowValueSupply + " R$").PadLeft(11, ' '));

                var sWithdrawalValue = cashierClosureRequest.CashierClosure.WithdrawalValue.ToString("#,##0.00");
                _textToPrint.Add("Sangria...........: " + (sWithdrawalValue + " R$").PadLeft(11, ' '));

                // From here the amount is padded before " R$" is appended, so these rows align
                // their numbers in 11 columns and end with R$ one column further right than the
                // rows above.
                var sumSubTotalValue = cashierClosureRequest.CashierClosure.TotalGrossValue.ToString("#,##0.00").PadLeft(11, ' ');
                _textToPrint.Add("(+)Total Bruto....: " + sumSubTotalValue + " R$");

                var serviceValue = cashierClosureRequest.CashierClosure.TotalServiceChargeValue.ToString("#,##0.00").PadLeft(11, ' ');
                _textToPrint.Add("(-)Serviços.......: " + serviceValue + " R$");

                var sumTotalTipToWaiterValue = cashierClosureRequest.CashierClosure.TotalTipToWaiterValue.ToString("#,##0.00").PadLeft(11, ' ');
                _textToPrint.Add("(-)Repique........: " + sumTotalTipToWaiterValue + " R$");

                var sumTotalValue = cashierClosureRequest.CashierClosure.TotalSalesValue.ToString("#,##0.00").PadLeft(11, ' ');
                _textToPrint.Add("(=)Total de Vendas: " + sumTotalValue + " R$");

                var discountValue = cashierClosureRequest.CashierClosure.TotalDiscountValue.ToString("#,##0.00").PadLeft(11, ' ');
                _textToPrint.Add("(-)Descontos......: " + discountValue + " R$");

                var totalLiquido = cashierClosureRequest.CashierClosure.SubTotalValue.ToString("#,##0.00").PadLeft(11, ' ');
                _textToPrint.Add("(=)Total liquido..: " + totalLiquido + " R$");

                // Head count and average ticket are printed as supplied by the model, not
                // calculated here.
                if (cashierClosureRequest.CashierClosure.PrintAverageTicketValues)
                {
                    var numPessoasValue = cashierClosureRequest.CashierClosure.HeadCount.ToString().PadLeft(11, ' ');
                    _textToPrint.Add("Numero de pessoas.:    " + numPessoasValue);

                    var ticketMedio = cashierClosureRequest.CashierClosure.AverageTicketPerHead.ToString("#,##0.00").PadLeft(11, ' ');
                    _textToPrint.Add("Ticket Medio......: " + ticketMedio + " R$");
                }
            }
            //Declarado
            var sumDeclaredValue = 0d;
            // Differences are reported minus system value per payment: reported 100 against 95.5
            // gives 4.50, and a shortfall prints as a negative amount. Both running sums use
            // double.
            var sumDeclaredDifferenceValue = 0d;
            var closureInformedList = new List<string>();
            var closureInformedDifferencesList = new List<string>();

            // Both lists are filled for every payment, but the differences list is printed only
            // for detailed closings.
            foreach (var payment in cashierClosureRequest.CashierClosure.Payments)
            {
                // Names are padded with dots to 15 without truncation, the same convention as the
                // detailed section.
                var paymentName = payment.Name.PadRight(15, '.');
                closureInformedList.Add("  " + paymentName + ": " + ((payment.ReportedValue.ToString("#,##0.00") + " R$")).PadLeft(11, ' '));
                sumDeclaredValue += payment.ReportedValue;

                closureInformedDifferencesList.Add(" " + paymentName + ": " + (((payment.ReportedValue - payment.Value).ToString("#,##0.00") + " R$")).PadLeft(11, ' '));
                sumDeclaredDifferenceValue += payment.ReportedValue - payment.Value;
            }

            _textToPrint.Add("");
            _textToPrint.Add(StringHelper.FillRl("Valores Informados no Fechamento", _printerConfiguration.CharactersNumberCondensed));
            _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
            _textToPrint.AddRange(closureInformedList);
            _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
            // Total Informado is the running sum of ReportedValue over all payments, printed for
            // detailed and non-detailed closings alike.
            _textToPrint.Add("Total Informado..: " + ((sumDeclaredValue.ToString("#,##0.00") + " R$")).PadLeft(11, ' '));

            // The differences block mirrors the declared block and follows it directly.
            if (cashierClosureRequest.IsPosDetailedClosing)
            {
                _textToPrint.Add("");
                _textToPrint.Add(StringHelper.FillRl("Diferencas Encontradas Valores", _printerConfiguration.CharactersNumberCondensed));
                _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                _textToPrint.AddRange(closureInformedDifferencesList);
                _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                _textToPrint.Add("Total Diferencas..: " + ((sumDeclaredDifferenceValue.ToString("#,##0.00") + " R$")).PadLeft(11, ' '));
            }

            // Width of the quantity column in the item summary lines; it is the first of the
            // 6/13/11 column widths used below.
            int SellQtyDigits = 6;

            if (cashierClosureRequest.PrintPosItemsSummary)
            {
                // Items?.Count > 0 is false when Items is null, so a null list skips the summary
                // without throwing.
                if (cashierClosureRequest.CashierClosure.Items?.Count > 0)
                {

                    // The closure so far, with its footer, is printed now without accent
                    // normalization, and text and the list are reset so the summary becomes a
                    // separate printout.
                    PrintFooter(cashierClosureRequest.Footer, false, ref _textToPrint);
                    foreach (var item in _textToPrint)
                    {
                        text += item + "\n";
                    }

                    _printerDevice.Print(text, _printerConfiguration.WindowsPrinterName);

                    text = "";
                    _textToPrint = new();
                    // Custom mask with a group separator and two decimals; 1234 formats as
                    // "1,234.00" under an English-style culture.
                    var mask = "#,###0.00";
                    // countById sums quantities and previewsItemValue sums values for the current
                    // classification group; totalByGrouping collects finished groups for the grand
                    // total.
                    var countById = 0d;
                    var previewsItemValue = 0d;
                    var totalByGrouping = 0d;

                    // The first non-combo item's classification seeds the running group name and
                    // the first heading; the loop below emits a subtotal each time that name
                    // changes.
                    var rootMarketingClassificationName = cashierClosureRequest.CashierClosure.Items.FirstOrDefault(n => !n.IsCombo)?.RootMarketingClassificationName;

                    _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                    _textToPrint.Add(StringHelper.FillRl("Resumo de vendas - Itens", _printerConfiguration.CharactersNumberCondensed));
                    _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                    _textToPrint.Add("POS: " + cashierClosureRequest.Footer.PosCode);
                    _textToPrint.Add("Dt. Emissao: " + cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
                    _textToPrint.Add("Dt. Abertura: " + cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy"));
                    _textToPrint.Add("Dt. Movimento Ref.: " + cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy"));
                    _textToPrint.Add("");
                    // Column titles laid out to sit over the 6/13/11 item columns.
                    _textToPrint.Add("Quant     Descricao     Sub.Tot ");
                    _textToPrint.Add("");

                    if (!string.IsNullOrEmpty(rootMarketingClassificationName))
                    {
                        _textToPrint.Add(rootMarketingClassificationName);
                        _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                    }

                    // Control break over non-combo items in list order: items of one
                    // classification must be adjacent to be subtotaled together, otherwise that
                    // classification appears as several groups. Items with an empty classification
                    // are neither printed nor summed.
                    foreach (var item in cashierClosureRequest.CashierClosure.Items.Where(n => !n.IsCombo))
                    {
                        if (!string.IsNullOrEmpty(item.RootMarketingClassificationName))
                        {
                            // When the seed was null, the first named item becomes the group
                            // without a subtotal, but no heading was printed for it above. When
                            // the seed was an empty string, ??= keeps it and the first named item
                            // triggers a zero subtotal line with a blank name.
                            rootMarketingClassificationName ??= item.RootMarketingClassificationName;

                            if (rootMarketingClassificationName != item.RootMarketingClassificationName)
                            {
                                _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));

                                // Subtotal line: quantity padded to 6, name cut or padded to 13,
                                // value plus " R$" right-aligned in 11, 30 columns in all.
                                // Example: a group of 3 units totalling 27 prints "3.00  ", the
                                // 13-character name and "   27.00 R$".
                                _textToPrint.Add(
                                    (countById.ToString(mask)).PadRight(SellQtyDigits, ' ') +
                                    (rootMarketingClassificationName.Length > 13 ?
                                    rootMarketingClassificationName.Substring(0, 13) : rootMarketingClassificationName).PadRight(13, ' ') +
                                    ((previewsItemValue.ToString(mask) + " R$")).PadLeft(11, ' ')
                                );

                                // The closed group's value moves into the grand total before the
                                // counters restart for the new classification.
                                totalByGrouping += previewsItemValue;
                                countById = 0;
                                previewsItemValue = 0;

                                rootMarketingClassificationName = item.RootMarketingClassificationName;

                                _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                                _textToPrint.Add(rootMarketingClassificationName);
                                _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                            }

                            // Item line in the same 6/13/11 layout; a 17-character description
                            // such as "Refrigerante Lata" is cut to "Refrigerante ".
                            var lineToTextList =
                                item.Quantity.ToString(mask).PadRight(SellQtyDigits, ' ') +
                                (item.Description.Length > 13 ?
                                item.Description.Substring(0, 13) : item.Description).PadRight(13, ' ') +
                                (item.TotalValue.ToString(mask) + " R$").PadLeft(11, ' ');

                            _textToPrint.Add(lineToTextList);

                            previewsItemValue += item.TotalValue;
                            countById += item.Quantity;
                        }
                    }

                    // Closes the last group; if the running name is still empty, no subtotal line
                    // is printed.
                    if (!string.IsNullOrEmpty(rootMarketingClassificationName))
                    {
                        _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                        _textToPrint.Add(
                            (countById.ToString(mask)).PadRight(SellQtyDigits, ' ') +
                            (rootMarketingClassificationName.Length > 13 ?
                            rootMarketingClassificationName.Substring(0, 13) : rootMarketingClassificationName).PadRight(13, ' ') +
                            ((previewsItemValue.ToString(mask) + " R$")).PadLeft(11, ' ')
                        );
                        _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                    }

                    // The last group's value joins the grand total whether or not its subtotal was
                    // printed, and the counters reset before the combo section.
                    totalByGrouping += previewsItemValue;
                    countById = 0;
                    previewsItemValue = 0;

                    // Combo items get their own section with the same control-break rules, seeded
                    // from the first combo item's classification.
                    if (cashierClosureRequest.CashierClosure.Items.Any(n => n.IsCombo))
                    {
                        _textToPrint.Add(StringHelper.FillRl("Detalhes(Combos)", _printerConfiguration.CharactersNumberCondensed));
                        _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                        _textToPrint.Add("Quant     Descricao     Sub.Tot ");
                        _textToPrint.Add("");

                        // First(n => n.IsCombo) cannot throw here because Any just confirmed at
                        // least one combo item.
                        rootMarketingClassificationName = cashierClosureRequest.CashierClosure.Items.First(n => n.IsCombo).RootMarketingClassificationName;

                        if (!string.IsNullOrEmpty(rootMarketingClassificationName))
                        {
                            _textToPrint.Add(rootMarketingClassificationName);
                            _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                        }

                        foreach (var item in cashierClosureRequest.CashierClosure.Items.Where(n => n.IsCombo))
                        {
                            if (!string.IsNullOrEmpty(item.RootMarketingClassificationName))
                            {
                                rootMarketingClassificationName ??= item.RootMarketingClassificationName;

                                if (rootMarketingClassificationName != item.RootMarketingClassificationName)
                                {
                                    _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));

                                    _textToPrint.Add(
                                        (countById.ToString(mask)).PadRight(SellQtyDigits, ' ') +
                                        (rootMarketingClassificationName.Length > 13 ?
                                        rootMarketingClassificationName.Substring(0, 13) : rootMarketingClassificationName).PadRight(13, ' ') +
                                        ((previewsItemValue.ToString(mask) + " R$")).PadLeft(11, ' ')
                                    );

                                    totalByGrouping += previewsItemValue;
                                    countById = 0;
                                    previewsItemValue = 0;

                                    rootMarketingClassificationName = item.RootMarketingClassificationName;

                                    _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                                    _textToPrint.Add(rootMarketingClassificationName);
                                    _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                                }

                                var lineToTextList =
                                    item.Quantity.ToString(mask).PadRight(SellQtyDigits, ' ') +
                                    (item.Description.Length > 13 ?
                                    item.Description.Substring(0, 13) : item.Description).PadRight(13, ' ') +
                                    (item.TotalValue.ToString(mask) + " R$").PadLeft(11, ' ');

                                _textToPrint.Add(lineToTextList);

                                previewsItemValue += item.TotalValue;
                                countById += item.Quantity;
                            }
                        }

                        if (!string.IsNullOrEmpty(rootMarketingClassificationName))
                        {
                            _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                            _textToPrint.Add(
                                (countById.ToString(mask)).PadRight(SellQtyDigits, ' ') +
                                (rootMarketingClassificationName.Length > 13 ?
                                rootMarketingClassificationName.Substring(0, 13) : rootMarketingClassificationName).PadRight(13, ' ') +
                                ((previewsItemValue.ToString(mask) + " R$")).PadLeft(11, ' ')
                            );
                            _textToPrint.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
                        }

                        // Combo groups are added to the same totalByGrouping, so Total Geral
                        // covers both sections.
                        totalByGrouping += previewsItemValue;
                    }

                    _textToPrint.Add("");
                    // Grand total is the sum of printed item values, not a value taken from the
                    // closure model.
                    _textToPrint.Add("Total Geral......: " + ((totalByGrouping.ToString(mask) + " R$")).PadLeft(11, ' '));
                    _textToPrint.Add("");

                }
            }

            //Footer
            PrintFooter(cashierClosureRequest.Footer, false, ref _textToPrint);
            foreach (var item in _textToPrint)
            {
                text += item + "\n";
            }

            // Final printout with normalization; the method returns true whenever it reaches the
            // end, with no try block around any step.
            _printerDevice.Print(StringHelper.NormalizeAccentedChars(text), _printerConfiguration.WindowsPrinterName);

            Task<bool> result = Task.FromResult(true);
            return result;
        }

        /// <summary>
        /// Prints an opening supply slip: header, the amount and a fixed sequence label of 1;
        /// unlike PrintSupply it has no date line of its own and no try block.
        /// </summary>
        public Task<bool> PrintCashierOpening(HeaderInformation headerInformation, double value)
        {
            //Header
            var textToPrint = new List<string>();
            var text = "";
            PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref textToPrint);

            textToPrint.Add("");
            // Amount uses "#0.00" under the current culture, so the decimal separator follows the
            // device's culture settings.
            textToPrint.Add("Suprimento: DINHEIRO  R$ " + value.ToString("#0.00"));
            textToPrint.Add("");
            textToPrint.Add("Suprimento : 1");

            PrintFooter(headerInformation.Footer, false, ref textToPrint);

            foreach (var item in textToPrint)
            {
                text += item + "\n";
            }

            // Lines are joined with '\n' and sent as one normalized string.
            _printerDevice.Print(StringHelper.NormalizeAccentedChars(text), _printerConfiguration.WindowsPrinterName);

            return Task.FromResult(true);
        }

        public Task<bool> PrintRawText(string text)
        {
            // Four newlines are appended after the normalized text before it is printed.
            _printerDevice.Print(StringHelper.NormalizeAccentedChars(text) + "\n\n\n\n", _printerConfiguration.WindowsPrinterName);
            return Task.FromResult(true);
        }


        /// <summary>
        /// Prints a separate savings slip; PrintSale and PrintSaleNfce call it after their main
        /// receipt when DiscountPromotionalValue is positive. It returns nothing and has no try
        /// block, so an exception propagates into the calling method.
        /// </summary>
        public void PrintPromotion(HeaderInformation headerInformation, double value)
        {
            var text = "";

            var textToPrint = new List<string>() {
                headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"),
                StringHelper.FillRl("PARABENS!!!", _printerConfiguration.CharactersNumberCondensed),
                StringHelper.FillRl("VOCE ECONOMIZOU: R$ " + value.ToString("#0.00"), _printerConfiguration.CharactersNumberCondensed)
            };

            // Footer with isSalePromotion false, so the slip ends with four blank lines.
            PrintFooter(headerInformation.Footer, false, ref textToPrint);
            _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
            _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);
        }

        /// <summary>
        /// Prints a sale receipt. Sales with an authorization protocol that are not orders go to
        /// PrintSaleNfce; otherwise the header is followed by a SAT, order or managerial-coupon
        /// heading, the item table, totals and payments, and then either the SAT QR section or the
        /// observation, password and order notes.
        /// </summary>
        public Task<bool> PrintSale(HeaderInformation headerInformation, Sale sale)
        {
            if (!string.IsNullOrEmpty(sale.ProtocoloAut) && !sale.IsOrder)
                return PrintSaleNfce(headerInformation, sale);
            else
            {
                var line = "".PadRight(_printerConfiguration.CharactersNumberCondensed, '-');
                var textToPrint = new List<string>();
                var text = "";
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref textToPrint);

                // SAT is checked first, so a coupon key takes precedence over IsOrder.
                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    textToPrint.Add(StringHelper.FillRl("Extrato No." + sale.CfeNumber, _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("CUPOM FISCAL ELETRONICO - SAT", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(line);
                    if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                    {
                        textToPrint.Add("CPF/CNPJ do Consumidor: ");
                        textToPrint.Add(sale.Consumer?.CouponConsumerCpfCnpj);
                        textToPrint.Add(line);
                    }
                }
                else if (sale.IsOrder)
                {
                    textToPrint.Add(StringHelper.FillRl(sale.IsCredit ? "VENDA DE CREDITO : " : "PEDIDO " + sale.CfeNumber, _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add("(Não é válido como cupom fiscal)");
                }
                else
                {
                    textToPrint.Add(StringHelper.FillRl("Cupom Gerencial " + sale.CfeNumber, _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add("(Não é válido como cupom fiscal)");
                }

                // Column titles for the two-line item layout that follows.
                textToPrint.Add("|DESC|QTD|UN|VL.UN R$|VL.ITEM R$");

                int sellItemNameDigits = 0;
                int sellQtyDigits = 0;
                int sellUnitValueDigits = 0;
                double sumDiscountValue = 0;
                foreach (var item in sale.Items)
                {
                    if (item.Quantity.ToString("#0.000").Length > sellQtyDigits)
                        sellQtyDigits = item.Quantity.ToString("#0.000").Length;
                    if (item.SellValue.ToString("#0.00").Length > sellUnitValueDigits)
                        sellUnitValueDigits = item.SellValue.ToString("#0.00").Length;
                    if (item.TotalValue.ToString("#0.00").Length > sellItemNameDigits)
                        sellItemNameDigits = item.TotalValue.ToString("#0.00").Length;
                }
                {
                    foreach (var item in sale.Items)
                    {
                        // First item line: name cut to 18, lower-cased and padded to 18, then the
                        // quantity with three decimals and the upper-cased unit. Example: "Coca
                        // Cola 350ml", 2 units of "un" gives "coca cola 350ml    2.000xUN", 27
                        // characters.
                        var nomeResumido = item.ProductName.Length > 18 ? item.ProductName.Substring(0, 18) : item.ProductName;
                        textToPrint.Add(nomeResumido.ToLower().PadRight(18) + " " + item.Quantity.ToString("#0.000") + "x" + item.ProductUnitAcronym.ToUpper());
                        // Second item line: unit price padded right to 15 and item total
                        // right-aligned in 8, 23 columns.
                        textToPrint.Add(item.SellValue.ToString("#0.00").PadRight(15, ' ') + item.TotalValue.ToString("#0.00").PadLeft(8, ' '));
                    }
                    // Gross total is summed from item TotalValue; the 24-character label plus the
                    // 8-wide amount fills the 32-column line.
                    textToPrint.Add("Total bruto de itens R$ " + sale.Items.Sum(n => n.TotalValue).ToString("#0.00").PadLeft(8, ' '));
                    // Regular and promotional discounts print as one combined DESCONTO amount.
                    if (sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0)
                    {
                        textToPrint.Add("DESCONTO             R$ " + (sale.DiscountValue + sale.DiscountPromotionalValue).ToString("#0.00").PadLeft(8, ' '));
                        if (sumDiscountValue > 0)
                            textToPrint.Add("Desconto Total       R$ " + (sale.DiscountValue + sale.DiscountPromotionalValue + sumDiscountValue).ToString("#0.00").PadLeft(8, ' '));
                    }
                    else if (sumDiscountValue > 0)
                    {
                        textToPrint.Add("Desconto Total       R$ " + sumDiscountValue.ToString("#0.00").PadLeft(8, ' '));
                    }
                }

                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                // The final total comes from sale.TotalValue, not from the item sum minus
                // discounts, and is formatted with the second flag set.
                textToPrint = new List<string> { "TOTAL                R$ " + sale.TotalValue.ToString("#0.00").PadLeft(8, ' ') };
                _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);

                textToPrint = new List<string>();

                foreach (var itemPayment in sale.Payments)
                {
                    // The group name is preferred over the payment name; the mapped label padded
                    // to 20, then " R$ " and the 8-wide amount make 32 columns.
                    textToPrint.Add(ConvertFiscalPaymentName(string.IsNullOrEmpty(itemPayment.PaymentGroupName) ? itemPayment.Name : itemPayment.PaymentGroupName).PadRight(20, ' ') + " R$ " + itemPayment.Value.ToString("#0.00").PadLeft(8, ' '));
                }

                if (sale.ChangeValue > 0)
                    textToPrint.Add("Troco                R$ " + sale.ChangeValue.ToString("#0.00").PadLeft(8, ' '));

                // SAT coupons print the device serial, date, grouped key, barcodes and QR code;
                // other documents skip straight to observation and password.
                if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                {
                    textToPrint.Add(line);
                    textToPrint.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, _printerConfiguration.CharactersNumberCondensed));
                    // The SAT date printed here is the sale's EmissionDate, while the QR payload
                    // below uses CouponEmissionDate.
                    textToPrint.Add(StringHelper.FillRl(sale.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"), _printerConfiguration.CharactersNumberCondensed));
                    string chave = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " +
                    sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " +
                    sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " +
                    sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);
                    textToPrint.Add(StringHelper.FillRl((chave.Substring(0, 27)), _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl((chave.Substring(27, 27)), _printerConfiguration.CharactersNumberCondensed));

                    textToPrint.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey.Substring(0, 22)), _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl(_printerDevice.GenerateBarcode128(sale.CouponQueryKey.Substring(22, 22)), _printerConfiguration.CharactersNumberCondensed));

                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                    // This part goes out as a plain string without accent normalization, and the
                    // buffer is cleared for the QR section.
                    _printerDevice.Print(text, _printerConfiguration.WindowsPrinterName);
                    text = "";
                    textToPrint = new List<string>();
                    var emissionDateString = Convert.ToDateTime(sale.CouponEmissionDate).ToString("yyyyMMddHHmmss");

                    string qrcode = sale.CouponQueryKey + "|" + emissionDateString + "|" + sale.CouponCfeTotalValue.ToString()
                        + "|" + sale.Consumer?.CouponConsumerCpfCnpj + "|" + sale.CouponQrcodeSignature;
                    qrcode = qrcode.Replace(",", ".");

                    // FormatPrint receives an empty list here with the third flag set, the
                    // position PrintText fills with condensed; whatever it leaves in text precedes
                    // the QR bytes.
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, true);
                    var bytesInicial = Encoding.UTF8.GetBytes(text);
                    var commandos = _printerDevice.GenerateQrcodeAscii(qrcode);
                    int tamanhoConcat = bytesInicial.Length + commandos.Length;

                    byte[] sendData = new byte[tamanhoConcat];
                    System.Buffer.BlockCopy(bytesInicial, 0, sendData, 0, bytesInicial.Length);
                    Thread.Sleep(200);
                    System.Buffer.BlockCopy(commandos, 0, sendData, bytesInicial.Length, commandos.Length);
                    Thread.Sleep(200);
                    _printerDevice.SendPrintByteArray(sendData, _printerConfiguration.WindowsPrinterName);

                    textToPrint = new List<string>();
                    text = "";
                    textToPrint.Add("");
                    textToPrint.Add(StringHelper.FillRl("Consulte o QR Code pelo", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("aplicativo 'De Olho na Nota'", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("disponível na AppStore(Apple)", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("e PlayStore (Android)", _printerConfiguration.CharactersNumberCondensed));

                    // Fiscal and customer information strings are printed as supplied, each only
                    // when non-empty.
                    if (!string.IsNullOrEmpty(sale.FiscalCouponFiscalInformation))
                    {
                        textToPrint.Add(sale.FiscalCouponFiscalInformation);
                    }
                    if (!string.IsNullOrEmpty(sale.FiscalCouponCustomerInformation))
                    {
                        textToPrint.Add(sale.FiscalCouponCustomerInformation);
                    }

                    if (!string.IsNullOrEmpty(sale.Observation))
                    {
                        textToPrint.Add(line);
                        textToPrint.Add(StringHelper.FillRl("OBSERVACOES CONTRIBUINTE", _printerConfiguration.CharactersNumberCondensed));
                        textToPrint.Add(sale.Observation);
                    }

                    // A password gets its own section with the second and third flags set, and the
                    // consumer name is added under it when present. Without a password, a consumer
                    // name alone gets a section with only the second flag.
                    if (!string.IsNullOrEmpty(sale.PasswordOrder))
                    {
                        _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                        textToPrint = new() { line, StringHelper.FillRl("SENHA: " + sale.PasswordOrder, _printerConfiguration.CharactersNumberCondensed) };
                        if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                            textToPrint.Add(StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, _printerConfiguration.CharactersNumberCondensed));
                        _printerDevice.FormatPrint(ref text, textToPrint, false, true, true);
                        textToPrint = new();
                    }
                    else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                    {
                        _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                        textToPrint = new() { line, StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, _printerConfiguration.CharactersNumberCondensed) };
                        _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);
                        textToPrint = new();
                    }

                    // The footer ends with a single blank line instead of four when either
                    // discount is positive.
                    PrintFooter(headerInformation.Footer, sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0, ref textToPrint);
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                    // A 200 ms pause follows the QR send before the closing section is sent.
                    Thread.Sleep(200);
                    _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);
                }
                else
                {
                    // Non-SAT documents go straight from payments to the observation block.
                    if (!string.IsNullOrEmpty(sale.Observation))
                    {
                        textToPrint.Add(line);
                        textToPrint.Add(StringHelper.FillRl("OBSERVACOES CONTRIBUINTE", _printerConfiguration.CharactersNumberCondensed));
                        textToPrint.Add(sale.Observation);
                    }

                    if (!string.IsNullOrEmpty(sale.PasswordOrder))
                    {
                        _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                        textToPrint = new() { line, StringHelper.FillRl("SENHA: " + sale.PasswordOrder, _printerConfiguration.CharactersNumberCondensed) };
                        if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                            textToPrint.Add(StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, _printerConfiguration.CharactersNumberCondensed));
                        _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);
                        textToPrint = new();
                    }
                    else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                    {
                        _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                        textToPrint = new() { line, StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, _printerConfiguration.CharactersNumberCondensed) };
                        _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);
                        textToPrint = new();
                    }

                    // Orders end with a request note formatted with the third flag set.
                    if (sale.IsOrder)
                    {
                        textToPrint = new() { StringHelper.FillRl("(Solicite seu cupom fiscal)", _printerConfiguration.CharactersNumberCondensed) };
                        _printerDevice.FormatPrint(ref text, textToPrint, false, false, true);
                        textToPrint = new();
                    }

                    PrintFooter(headerInformation.Footer, sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0, ref textToPrint);
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                    _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);
                }
                // Runs after the receipt has been sent, whichever branch printed it, so the
                // savings slip always follows the sale.
                if (sale.DiscountPromotionalValue > 0)
                {
                    PrintPromotion(headerInformation, sale.DiscountPromotionalValue);
                }
                return Task.FromResult(true);
            }
        }

        /// <summary>
        /// Prints an NFC-e auxiliary document: items, totals, payments, contingency or
        /// authorization data, the grouped access key, consumer identification, the QR code and
        /// closing messages. Any exception returns false, but sections already sent through Print
        /// or SendPrintByteArray stay printed.
        /// </summary>
        public Task<bool> PrintSaleNfce(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                var line = "".PadRight(_printerConfiguration.CharactersNumberCondensed, '-');
                var textToPrint = new List<string>();
                var text = "";
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref textToPrint);
                textToPrint.Add("");
                textToPrint.Add(StringHelper.FillRl("DOCUMENTO AUXILIAR DA NOTA", _printerConfiguration.CharactersNumberCondensed));
                textToPrint.Add(StringHelper.FillRl("FISCAL DE CONSUMIDOR ELETRONICA", _printerConfiguration.CharactersNumberCondensed));
                textToPrint.Add(line);
                textToPrint.Add("COD|DESC|QTD|UN|VL.UN|VL.ITEM");
                // Item counter starting at 1 and printed as three digits, so the first item shows
                // "001".
                int itemCounter = 0;

                double sumDiscountValue = 0;
                {
                    foreach (var item in sale.Items)
                    {
                        itemCounter++;
                        // Names are cut and padded to 16 here, two less than in PrintSale, leaving
                        // room for the counter.
                        var nomeResumido = item.ProductName.Length > 16 ? item.ProductName.Substring(0, 16) : item.ProductName;
                        textToPrint.Add(itemCounter.ToString("000") + " " + nomeResumido.PadRight(16, ' ') + " " + item.Quantity.ToString("#0.000") + "x" + item.ProductUnitAcronym);
                        textToPrint.Add(item.SellValue.ToString("#0.00").PadRight(12, ' ') + " " + item.TotalValue.ToString("#0.00"));
                    }
                    // Counts item lines, not quantities: two lines of 3 units each print 2.
                    textToPrint.Add("QTD.TOTAL DE ITENS:" + sale.Items.Count.ToString());
                    textToPrint.Add("Total bruto de itens R$ " + sale.Items.Sum(n => n.TotalValue).ToString("#0.00").PadLeft(8, ' '));
                    if (sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0)
                    {
                        textToPrint.Add("DESCONTO             R$ " + (sale.DiscountValue + sale.DiscountPromotionalValue).ToString("#0.00").PadLeft(8, ' '));
                        if (sumDiscountValue > 0)
                            textToPrint.Add("Desconto Total       R$ " + (sale.DiscountValue + sale.DiscountPromotionalValue + sumDiscountValue).ToString("#0.00").PadLeft(8, ' '));
                    }
                    else if (sumDiscountValue > 0)
                    {
                        textToPrint.Add("Desconto Total       R$ " + sumDiscountValue.ToString("#0.00").PadLeft(8, ' '));
                    }
                }

                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                // Total line formatted alone with the second flag set.
                textToPrint = new List<string> { "VALOR TOTAL: " + sale.TotalValue.ToString("#0.00") };
                _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);

                textToPrint = new List<string>();

                // Each payment line uses the same group-name preference and label mapping as
                // PrintSale.
                foreach (var itemPayment in sale.Payments)
                {
                    string name = ConvertFiscalPaymentName(string.IsNullOrEmpty(itemPayment.PaymentGroupName) ? itemPayment.Name : itemPayment.PaymentGroupName);
                    textToPrint.Add(name + itemPayment.Value.ToString("#0.00"));
                }

                if (sale.ChangeValue > 0)
                    textToPrint.Add("Troco: " + sale.ChangeValue.ToString("#0.00"));

                textToPrint.Add(line);

                // In contingency the pending-authorization notice is printed and the protocol
                // block further down is skipped.
                if (sale.Contingencia)
                {
                    textToPrint.Add(StringHelper.FillRl("EMITIDA  EM  CONTINGÊNCIA", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl("Pendente de autorizacao", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(line);
                }

                textToPrint.Add(StringHelper.FillRl("NFC-e n: " + sale.NfceReceiptNumber.ToString() + " Serie: " + sale.NfceReceiptSeries, _printerConfiguration.CharactersNumberCondensed));
                // EmissionDate.ToString() uses the current culture's default date and time
                // pattern.
                textToPrint.Add(StringHelper.FillRl("Emissao: " + sale.EmissionDate.ToString(), _printerConfiguration.CharactersNumberCondensed));
                textToPrint.Add(StringHelper.FillRl("Consulte pela chave de acesso em", _printerConfiguration.CharactersNumberCondensed));
                // URLs longer than the line width are split once: a 50-character URL at width 32
                // prints 32 characters and then the remaining 18. Only two lines are produced, so
                // a URL over 64 characters leaves a second line wider than 32.
                if (sale.UrlConsultaNfce.Length > _printerConfiguration.CharactersNumberCondensed)
                {
                    textToPrint.Add(StringHelper.FillRl(sale.UrlConsultaNfce.Substring(0, _printerConfiguration.CharactersNumberCondensed),
                        _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl(sale.UrlConsultaNfce.Substring(_printerConfiguration.CharactersNumberCondensed,
                        sale.UrlConsultaNfce.Length - _printerConfiguration.CharactersNumberCondensed), _printerConfiguration.CharactersNumberCondensed));
                }
                else
                {
                    textToPrint.Add(sale.UrlConsultaNfce);
                }
                // Protocol number and authorization time are printed as supplied strings.
                if (!sale.Contingencia)
                {
                    textToPrint.Add(StringHelper.FillRl("Protocolo de autorizacao: ", _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl(sale.ProtocoloAut, _printerConfiguration.CharactersNumberCondensed));
                    textToPrint.Add(StringHelper.FillRl(sale.DataHoraAut, _printerConfiguration.CharactersNumberCondensed));
                }

                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                // Heading formatted with the second flag set, followed by an empty line.
                textToPrint = new List<string> { StringHelper.FillRl("CHAVE DE ACESSO", _printerConfiguration.CharactersNumberCondensed), "" };
                _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);
                textToPrint = new List<string>();
                // Same 44-character grouping as the SAT receipts; a short or null CouponQueryKey
                // throws and the method returns false.
                string chave = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " +
                    sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " +
                    sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " +
                    sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);
                textToPrint.Add(StringHelper.FillRl((chave.Substring(0, 27)), _printerConfiguration.CharactersNumberCondensed));
                textToPrint.Add(StringHelper.FillRl((chave.Substring(27, 27)), _printerConfiguration.CharactersNumberCondensed));
                textToPrint.Add(line);

                // Without a CPF/CNPJ the document states that the consumer is not identified.
                if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                {
                    textToPrint.Add("CNPJ ou CPF ou Id. Estrangeiro: " + sale.Consumer?.CouponConsumerCpfCnpj);
                }
                else
                {
                    textToPrint.Add(StringHelper.FillRl("CONSUMIDOR NAO IDENTIFICADO", _printerConfiguration.CharactersNumberCondensed));
                }
                textToPrint.Add(line);
                textToPrint.Add(StringHelper.FillRl("Consulta via leitor de QR Code", _printerConfiguration.CharactersNumberCondensed));


                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                // The NFC-e QR payload arrives ready-made in sale.QrCode; only commas are
                // replaced. A null QrCode throws after the first section has already been printed.
                var qrcode = sale.QrCode;
                _printerDevice.Print(StringHelper.NormalizeAccentedChars(text), _printerConfiguration.WindowsPrinterName);
                text = "";
                textToPrint = new List<string>();
                qrcode = qrcode.Replace(",", ".");
                // Empty line plus the device's centering command form the text that precedes the
                // QR bytes.
                textToPrint.Add("");
                textToPrint.Add(_printerDevice.InitiatesCentering());
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                var bytesInicial = Encoding.UTF8.GetBytes(text);
                var commandos = _printerDevice.GenerateQrcodeAscii(qrcode);
                int tamanhoConcat = bytesInicial.Length + commandos.Length;

                byte[] sendData = new byte[tamanhoConcat];
                System.Buffer.BlockCopy(bytesInicial, 0, sendData, 0, bytesInicial.Length);
                Thread.Sleep(200);
                System.Buffer.BlockCopy(commandos, 0, sendData, bytesInicial.Length, commandos.Length);
                Thread.Sleep(200);
                _printerDevice.SendPrintByteArray(sendData, _printerConfiguration.WindowsPrinterName);

                textToPrint = new List<string>();
                text = "";
                textToPrint.Add("");
                textToPrint.Add(line);
                // The IBPT message is appended after the fiscal and customer information when
                // present.
                var ibptMessage = sale.IbptMessage;

                if (!string.IsNullOrEmpty(sale.FiscalCouponFiscalInformation))
                {
                    textToPrint.Add(sale.FiscalCouponFiscalInformation);
                }
                if (!string.IsNullOrEmpty(sale.FiscalCouponCustomerInformation))
                {
                    textToPrint.Add(sale.FiscalCouponCustomerInformation);
                }

                if (!string.IsNullOrEmpty(ibptMessage))
                {
                    textToPrint.Add(ibptMessage);
                }


                if (!string.IsNullOrEmpty(sale.PasswordOrder))
                {
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                    // Literal 32 matches CharactersNumberCondensed only while ConfigurePrinter
                    // sets it to 32.
                    textToPrint = new() { line, StringHelper.FillRl("SENHA: " + sale.PasswordOrder, 32) };
                    if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                        textToPrint.Add(StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, 32));
                    _printerDevice.FormatPrint(ref text, textToPrint, false, true, true);
                    textToPrint = new();
                }
                else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                {
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                    textToPrint = new() { line, StringHelper.FillRl("Nome: " + sale.Consumer?.ConsumerName, 32) };
                    _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);
                    textToPrint = new();
                }
                // Footer is shortened to one blank line when either discount is positive, then
                // everything left is sent after a 200 ms pause.
                PrintFooter(headerInformation.Footer, sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0, ref textToPrint);
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                Thread.Sleep(200);
                _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);
                if (sale.DiscountPromotionalValue > 0)
                {
                    PrintPromotion(headerInformation, sale.DiscountPromotionalValue);
                }

                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Private helper for PrintCancelSale: prints header, a CANCELAMENTO heading, number and
        /// series, short date, grouped key and footer, and sends everything in one byte array. Any
        /// exception, including a short CouponQueryKey, returns false with nothing sent.
        /// </summary>
        private Task<bool> PrintSaleNfceCanceled(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                var charactersNumber = _printerConfiguration.CharactersNumberCondensed;
                var textToPrint = new List<string>();
                var text = "";
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref textToPrint);
                // Header is formatted alone with no flags so the following title can carry the
                // second flag by itself.
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                textToPrint = new List<string> {
                    StringHelper.FillRl("CANCELAMENTO DE VENDA", charactersNumber),
                };
                _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);
                // Number line and a short date with two-digit year and no seconds; these use the
                // literal 32 rather than charactersNumber.
                textToPrint = new List<string> {
                    StringHelper.FillRl("Numero: " + sale.NfceReceiptNumber.ToString() + " Serie: " + sale.NfceReceiptSeries, 32),
                    StringHelper.FillRl("Data/Hora: " + sale.EmissionDate.ToString("dd/MM/yy HH:mm"), 32)
                };
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                textToPrint = new List<string> {
                    StringHelper.FillRl("CHAVE DE ACESSO", charactersNumber),
                };
                _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);
                textToPrint = new List<string>();
                string chave = sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " + sale.CouponQueryKey.Substring(8, 4) + " " +
                    sale.CouponQueryKey.Substring(12, 4) + " " + sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " +
                    sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " + sale.CouponQueryKey.Substring(32, 4) + " " +
                    sale.CouponQueryKey.Substring(36, 4) + " " + sale.CouponQueryKey.Substring(40, 4);
                textToPrint.Add(StringHelper.FillRl((chave.Substring(0, 27)), charactersNumber));
                textToPrint.Add(StringHelper.FillRl((chave.Substring(27, 27)), charactersNumber));
                // Footer with four trailing blank lines follows the key directly.
                PrintFooter(headerInformation.Footer, false, ref textToPrint);
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a supply slip numbered by index, with header, date, amount and footer; the whole
        /// body runs inside try and makes one Print call at the end, so a failure while building
        /// returns false with nothing sent.
        /// </summary>
        public Task<bool> PrintSupply(HeaderInformation headerInformation, double value, int index)
        {
            try
            {
                //Header
                var textToPrint = new List<string>();
                var text = "";
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref textToPrint);

                // The emission date is printed again here because PrintHeader does not include it.
                textToPrint.Add(StringHelper.FillRl(headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"), _printerConfiguration.CharactersNumberCondensed));
                textToPrint.Add("");
                textToPrint.Add("Suprimento: DINHEIRO R$ " + value.ToString("#0.00"));
                textToPrint.Add("");
                textToPrint.Add("Suprimento : " + index.ToString());

                PrintFooter(headerInformation.Footer, false, ref textToPrint);

                foreach (var item in textToPrint)
                {
                    text += item + "\n";
                }

                _printerDevice.Print(StringHelper.NormalizeAccentedChars(text), _printerConfiguration.WindowsPrinterName);
            }
            catch (Exception ex)
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(true);

        }

        /// <summary>
        /// Prints a withdrawal slip. Observations longer than the line width are split into
        /// width-sized pieces without the "Observacao: " label; shorter ones go on one labelled
        /// line. A null observation throws and the method returns false.
        /// </summary>
        public Task<bool> PrintWithdrawal(HeaderInformation headerInformation, double value, string observation, int index)
        {
            try
            {
                var charactersNumberCondensed = _printerConfiguration.CharactersNumberCondensed;
                var text = "";
                //Header
                var textToPrint = new List<string>();
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref textToPrint);

                textToPrint.Add(StringHelper.FillRl(headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"), _printerConfiguration.CharactersNumberCondensed));
                textToPrint.Add("");
                textToPrint.Add("Sangria: DINHEIRO R$ " + value.ToString("#0.00"));

                if (observation.Length > charactersNumberCondensed)
                {
                    // Trace with width 32: a length of 70 gives pieces 0–31, 32–63 and the last 6
                    // characters, then i becomes 96 and the loop stops. When the length is an
                    // exact multiple such as 64, i reaches 64 and Substring(64, 0) adds an empty
                    // line.
                    for (int i = 0; i <= observation.Length; i += charactersNumberCondensed)
                    {
                        textToPrint.Add(i + charactersNumberCondensed <= observation.Length ? observation.Substring(i, charactersNumberCondensed) : observation.Substring(i, observation.Length - i));
                    }
                }
                else
                {
                    textToPrint.Add("Observacao: " + observation);
                }

                // The index argument numbers the withdrawal, unlike the fixed 1 on opening supply
                // slips.
                textToPrint.Add("Sangria : " + index.ToString());

                PrintFooter(headerInformation.Footer, false, ref textToPrint);

                foreach (var item in textToPrint)
                {
                    text += item + "\n";
                }

                _printerDevice.Print(StringHelper.NormalizeAccentedChars(text), _printerConfiguration.WindowsPrinterName);
            }
            catch (Exception ex)
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Appends the trading name and a CNPJ line; for sale documents an address line built from
        /// the header's location fields goes between them. The address line is not passed through
        /// FillRl and is not limited to the line width.
        /// </summary>
        public void PrintHeader(HeaderModel header, DateTime emissioDateTime, bool sale, ref List<string> stringList)

        {
            stringList.Add(StringHelper.FillRl(header.TradingName, _printerConfiguration.CharactersNumberCondensed));

            if (sale)
            {
                string address = header.Addresses + "," + header.ZipCode + "-" + header.Neighborhood + ", " + header.CityName + "/" + header.StateRegistration;
                stringList.Add(address);
            }
            stringList.Add(StringHelper.FillRl("CNPJ:" + header.Cnpj + " " + header.StateRegistration, _printerConfiguration.CharactersNumberCondensed));
        }

        /// <summary>
        /// Appends a separator, version and POS code, the operator, a fixed closing line and then
        /// blank lines: four normally, one when isSalePromotion is true. The list is changed in
        /// place; the ref parameter is never reassigned.
        /// </summary>
        public void PrintFooter(FooterModel footer, bool isSalePromotion, ref List<string> text)
        {
            string operacao = footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + footer.OperatorLogin + ")";
            text.Add("".PadRight(_printerConfiguration.CharactersNumberCondensed, '-'));
            // PosVersion is padded to 14; a null PosVersion or PosCode throws
            // NullReferenceException.
            text.Add("POS vrs." + footer.PosVersion.PadRight(14, ' ') + " POS:" + footer.PosCode.Trim());
            text.Add("Operador: " + operacao);
            text.Add("DRABERIX            www.draberix.example");
            if (!isSalePromotion)
            {
                for (int i = 0; i < 4; i++)
                    text.Add("");
            }
            else
            {
                text.Add("");
            }
        }

        /// <summary>
        /// Prints a production ticket for a remote package at the default width. Title and subtitle
        /// appear at the top and again at the bottom, and items are listed with combo parts grouped
        /// under their combo and blank lines between groups. Any exception returns false, and since
        /// the only send is the last call, nothing is sent when the failure comes earlier.
        /// </summary>
        public Task<bool> PrintRemotePackage(RemotePrintingPackage package)
        {
            try
            {
                var charactersNumber = _printerConfiguration.CharactersNumberDefault;
                var line = "".PadRight(charactersNumber, '-');

                var text = "";
                // Subtitle text is produced by StringHelper from the package type, POS code and
                // creator.
                var subTitle = StringHelper.PackageSubTitleDescription(package.PackageType.ToString(), package.PosCode, package.CreatedBy);

                if (package.IsCancel)
                {
                    // The cancel banner is formatted with the first flag set, the position
                    // PrintText fills with italic.
                    _printerDevice.FormatPrint(ref text, new() { StringHelper.FillRl("***ATENÇÃO***", charactersNumber), StringHelper.FillRl("***CANCELAMENTO DE ITENS***", charactersNumber) }, true, false, false);
                }

                List<string> stringList = new();
                // A KDS origin replaces the empty list with one starting "Pedido Liberado"; the
                // Origin line below is then left out.
                if (package.Origin == "KDS")
                {
                    stringList = new() { StringHelper.FillRl("Pedido Liberado", charactersNumber) };
                }

                stringList.Add(StringHelper.FillRl(package.Title ?? "", charactersNumber));
                stringList.Add(StringHelper.FillRl(subTitle, charactersNumber));
                _printerDevice.FormatPrint(ref text, stringList, true, false, false);

                // Print time uses day/month and hours:minutes without a year.
                stringList = new() { line, "Impressao: " + package.CreatedOn.ToString("dd/MM - HH:mm") };
                if (!string.IsNullOrEmpty(package.Origin) && package.Origin != "KDS")
                {
                    stringList.Add("Origem: " + package.Origin);
                }
                stringList.Add(line);
                _printerDevice.FormatPrint(ref text, stringList, false, false, false);

                stringList = new();
                // comboId holds the last combo printed, isCombo is true while the previous item
                // was a combo part, and hasComboItems turns true after any item; together they
                // decide where blank separator lines go.
                var comboId = 0;
                bool isCombo = false;
                bool hasComboItems = false;

                foreach (var item in package.Items)
                {
                    // An item counts as a combo part only with a non-zero ComboId and a non-empty
                    // combo name; all others take the plain branch.
                    if (item.ComboId != 0 && !string.IsNullOrEmpty(item.ComboName))
                    {
                        // Truncation rule: when name length plus 5 exceeds the width, padding is
                        // length + 6 − width and the name keeps width − padding characters. At
                        // width 32 a 30-character name keeps 28 and a 40-character name keeps 18;
                        // a 58-character name keeps none and 59 or more throws, returning false.
                        var paddingCombo = item.ComboName.Length + 5 > charactersNumber ? item.ComboName.Length + 6 - charactersNumber : 0;
                        if (comboId != item.ComboId)
                        {
                            // The non-short-circuit | evaluates both sides; a blank line goes
                            // before a new combo whenever any earlier item was printed.
                            if (comboId > 0 | hasComboItems)
                            {
                                stringList.Add("");
                            }
                            stringList.Add(paddingCombo > 0 ? item.ComboQuantity.ToString("#0.###") + " X " + item.ComboName.Substring(0, charactersNumber - paddingCombo) : item.ComboQuantity.ToString("#0.###") + " X " + item.ComboName);
                            if (!string.IsNullOrEmpty(item.ComboObservation))
                            {
                                stringList.Add("  ** " + item.ComboObservation);
                            }
                        }
                        // Combo parts print with " >> " only when their name differs from the
                        // combo name, ignoring case and surrounding spaces; a part named like its
                        // combo adds no line.
                        if (item.ComboName.Trim().ToLower() != item.ProductName.Trim().ToLower())
                        {
                            var padding = item.ProductName.Length + 5 > charactersNumber ? item.ProductName.Length + 6 - charactersNumber : 0;

                            // Here the count shown is item.Quantity alone, without ComboQuantity
                            // multiplied in. Example: quantity 1 in a combo of 3 prints with no
                            // count at all.
                            if (item.Quantity == 1 && item.ComboQuantity == 1)
                            {
                                stringList.Add(" >> " + (padding > 0 ? item.ProductName.Substring(0, charactersNumber - padding) : item.ProductName));

                            }
                            else
                            {
                                var totalQuantity = item.Quantity;
                                if (totalQuantity == 1)
                                {
                                    stringList.Add(" >> " + (padding > 0 ? item.ProductName.Substring(0, charactersNumber - padding) : item.ProductName));
                                }
                                else
                                {
                                    stringList.Add(" >> " + totalQuantity.ToString("#0.###") + " X " + (padding > 0 ? item.ProductName.Substring(0, charactersNumber - padding) : item.ProductName));
                                }
                            }
                        }
                        // Notes are combined into a single list entry rather than one entry per
                        // note.
                        if (item.ProductNoteList?.Count > 0)
                        {
                            var observation = "";
                            var observationExist = false;

                            foreach (var observartionItem in item.ProductNoteList)
                            {
                                if (!string.IsNullOrEmpty(observartionItem.ProductNoteType))
                                {
                                    // Each note with a non-empty type becomes "  ** type name"
                                    // followed by "\n "; notes without a type are skipped.
                                    observation += "  ** " + observartionItem.ProductNoteType + " " + observartionItem.ProductNoteName + "\n ";
                                    observationExist = true;
                                }
                            }
                            // Cutting the last two characters removes the final "\n ", so two
                            // notes give "  ** A x\n   ** B y" as one entry.
                            observation = observationExist ? observation.Substring(0, observation.Length - 2) : observation;

                            if (!string.IsNullOrEmpty(observation))
                            {
                                stringList.Add(observation);
                            }
                        }

                        if (!string.IsNullOrEmpty(item.Observation))
                        {
                            stringList.Add("  ** " + item.Observation);
                        }

                        // These flags record that a combo part was just printed, so the next new
                        // combo or plain item gets a blank separator.
                        isCombo = true;

                        comboId = item.ComboId;

                        hasComboItems = true;
                    }
                    else
                    {
                        // Leaving a combo for a plain item inserts one blank line and clears the
                        // flag.
                        if (isCombo)
                        {
                            stringList.Add("");
                            isCombo = false;
                        }

                        var padding = item.ProductName.Length + 5 > charactersNumber ? item.ProductName.Length + 6 - charactersNumber : 0;
                        // Plain items use a lower-case " x " with the quantity as "#0.###": 2
                        // prints "2", 1.5 prints "1.5".
                        stringList.Add(item.Quantity.ToString("#0.###") + " x " + (padding > 0 ? item.ProductName.Substring(0, charactersNumber - padding) : item.ProductName));


                        if (item.ProductNoteList?.Count > 0)
                        {
                            var observation = "";
                            var observationExist = false;

                            foreach (var observartionItem in item.ProductNoteList)
                            {
                                if (!string.IsNullOrEmpty(observartionItem.ProductNoteType))
                                {
                                    // Plain-item notes start with "** " without the two leading
                                    // spaces used under combos.
                                    observation += "** " + observartionItem.ProductNoteType + " " + observartionItem.ProductNoteName + "\n ";
                                    observationExist = true;
                                }
                            }
                            observation = observationExist ? observation.Substring(0, observation.Length - 2) : observation;

                            if (!string.IsNullOrEmpty(observation))
                            {
                                stringList.Add(observation);
                            }
                        }

                        if (!string.IsNullOrEmpty(item.Observation))
                        {
                            stringList.Add("  ** " + item.Observation);
                        }

                        hasComboItems = true;
                    }
                }
                // The whole item list is formatted in one call with the first flag set.
                _printerDevice.FormatPrint(ref text, stringList, true, false, false);

                stringList = new() { line };
                _printerDevice.FormatPrint(ref text, stringList, false, false, false);

                stringList = new();

                // The observation block appears only when something remains after trailing spaces
                // are removed; Observation?. treats null as absent.
                if (package.Observation?.TrimEnd().Length > 0)
                {
                    stringList.Add(StringHelper.FillRl("OBSERVACAO", charactersNumber));
                    stringList.Add(package.Observation);
                    _printerDevice.FormatPrint(ref text, stringList, true, false, false);
                    stringList = new() { line };
                    _printerDevice.FormatPrint(ref text, stringList, false, false, false);
                    stringList = new();
                }
                if (package.IsCancel)
                {
                    stringList.Add(StringHelper.FillRl("***CANCELAMENTO DE ITENS***", charactersNumber));
                }
                if (package.Origin == "KDS")
                {
                    stringList = new() { StringHelper.FillRl("Pedido Liberado", charactersNumber) };
                }
                stringList.Add(StringHelper.FillRl(package.Title ?? "", charactersNumber));
                stringList.Add(StringHelper.FillRl(subTitle, charactersNumber));
                // Password and consumer name close the ticket; the name is passed through
                // FormatFontBold before FormatPrint.
                if (!string.IsNullOrEmpty(package.PasswordOrder))
                {
                    stringList.Add("#SENHA: " + package.PasswordOrder);
                }
                if (!string.IsNullOrEmpty(package.ConsumerName))
                {
                    stringList.Add(_printerDevice.FormatFontBold("#NOME: " + package.ConsumerName));
                }

                // Closing block with the first flag, then the whole ticket is sent in one byte
                // array.
                _printerDevice.FormatPrint(ref text, stringList, true, false, false);

                _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);

                return Task.FromResult(true);
            }
            catch
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Sends a fixed command string built from character codes. Every code is below 128, so
        /// UTF-8 encoding yields one byte per character with the same values. Returns false if
        /// building or sending throws.
        /// </summary>
        public Task<bool> OpenDrawer()
        {
            try
            {
                string text = Convert.ToChar(27).ToString() + Convert.ToChar(112).ToString() + Convert.ToChar(0).ToString() + Convert.ToChar(0x3C).ToString() + Convert.ToChar(0x78).ToString() + Convert.ToChar(27).ToString() + Convert.ToChar(112).ToString() + Convert.ToChar(1).ToString() + Convert.ToChar(0x3C).ToString() + Convert.ToChar(0x78).ToString();

                _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);
                return Task.FromResult(true);
            }
            catch
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a cancellation slip for one card or table check at the default width, with the
        /// title at the start (first flag) and repeated after the total.
        /// </summary>
        public Task<bool> PrintCancelOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck)
        {
            try
            {
                var charactersNumber = _printerConfiguration.CharactersNumberDefault;

                var linha = "".PadRight(charactersNumber, '-');

                var textToPrint = new List<string>();
                var text = "";

                // IsGroupCheck chooses between table and card wording for the same OrderCheckCode.
                string title = orderCheck.IsGroupCheck ? "MESA: " : "CARTAO: ";
                title += orderCheck.OrderCheckCode;

                textToPrint.Add(StringHelper.FillRl("CANCELAMENTO " + title, charactersNumber));
                _printerDevice.FormatPrint(ref text, textToPrint, true, false, false);

                textToPrint = new List<string> {
                    StringHelper.FillRl("( " + headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss") + " )", charactersNumber),
                    "POS:" + headerInformation.Footer.PosCode
                };
                // The operator line is added only when there is a check code or table number.
                if (orderCheck.OrderCheckCode > 0 || orderCheck.TableNumber > 0)
                {
                    string operacao = headerInformation.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + headerInformation.Footer.OperatorLogin + ")";
                    textToPrint.Add("Operador: " + operacao);
                }
                textToPrint.Add(linha);
                textToPrint.Add("ITENS:");
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                textToPrint = new List<string>();
                if (orderCheck.Items?.Count > 0)
                {
                    foreach (var item in orderCheck.Items)
                    {
                        // Short names are cut to 20; "#0.00#" keeps at least two decimals, so 1
                        // prints "1.00" and 1.125 prints "1.125".
                        var auxDescription = item.ProductShortName.Length > 20 ? item.ProductShortName.Substring(0, 20) : item.ProductShortName;
                        textToPrint.Add(item.Quantity.ToString("#0.00#") + " x " + auxDescription);
                    }
                }
                textToPrint.Add(linha);

                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                // Total and the repeated title close the slip in one batch with the first flag.
                textToPrint = new List<string> {
                    StringHelper.FillRl("TOTAL R$: " + orderCheck.TotalValue.ToString("#0.00"), charactersNumber),
                    "",
                    StringHelper.FillRl("CANCELAMENTO " + title, charactersNumber)
                };

                _printerDevice.FormatPrint(ref text, textToPrint, true, false, false);

                _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a non-fiscal bill for one check: header, card or table title, origin and
        /// operator, merged items, subtotal with consumption and discount, then either
        /// service-charge totals or a plain total with per-person split, followed by observation,
        /// stay time and a non-fiscal notice.
        /// </summary>
        public Task<bool> PrintListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck)
        {
            try
            {
                var charactersNumber = _printerConfiguration.CharactersNumberDefault;

                var linha = "".PadRight(charactersNumber, '-');

                var text = "";

                List<string> textToPrint = new List<string>();

                string title;

                string operacao;

                // First word of the operator name plus the login, as in PrintFooter.
                operacao = headerInformation.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + headerInformation.Footer.OperatorLogin + ")";

                textToPrint = new List<string> {
                        StringHelper.FillRl(headerInformation.Header.TradingName, charactersNumber),
                        StringHelper.FillRl("CNPJ: " + headerInformation.Header.Cnpj, charactersNumber)
                        };
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                textToPrint = new List<string>();
                // With a table number the title names both card and table; otherwise IsGroupCheck
                // picks table or card wording for the check code.
                if (orderCheck.TableNumber > 0)
                {
                    var sellName = " CARTAO: ";
                    string? idCheck = orderCheck.OrderCheckCode.ToString();
                    string? tableName = "  -  MESA: ";
                    string? tableNumber = orderCheck.TableNumber.ToString();
                    title = sellName + idCheck + tableName + tableNumber;
                    textToPrint.Add(StringHelper.FillRl(title, charactersNumber));
                    textToPrint.Add(linha);

                }
                else
                {
                    title = orderCheck.IsGroupCheck ? "MESA: " : "CARTAO: ";
                    string? code = orderCheck.OrderCheckCode.ToString();
                    title = title + code;
                    textToPrint.Add(StringHelper.FillRl(title, charactersNumber));
                }
                _printerDevice.FormatPrint(ref text, textToPrint, true, false, false);

                // Origin, operator and emission time follow the title; "\n" before the last
                // separator adds an extra line break inside that entry.
                textToPrint = new List<string> {
                    linha,
                    StringHelper.FillRl("Origem: POS " + headerInformation.Footer.PosCode, charactersNumber),
                    StringHelper.FillRl("Operador: " + operacao, charactersNumber),
                    StringHelper.FillRl("( " + headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss") + ") ", charactersNumber),
                    "\n" + linha
                };
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                textToPrint = new List<string> { "PRODUTO   QTD  VL UN   VL ITEM", linha };
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                textToPrint = new List<string>();
                if (orderCheck.Items?.Count > 0)
                {
                    // Merges rows with the same barcode, combo flag and unit price: quantities and
                    // totals are summed, name and price come from the first row. Example: 1 and 2
                    // units at 5.00 print as one line of "3.000" and "15.00".
                    var listGroupItem = orderCheck.Items.GroupBy(x => new { x.ProductBarCode, x.IsCombo, x.SellValue })
                       .Select(p => new OrderCheckItemModel { Quantity = p.Sum(n => n.Quantity),
                           ProductBarCode = p.First().ProductBarCode,
                           ProductShortName = p.First().ProductShortName,
                           TotalValue = p.Sum(n => n.TotalValue),
                           SellValue = p.First().SellValue
                       }).ToList();

                    foreach (var item in listGroupItem)
                    {
                        var productShortName = item.ProductShortName.Length > 18 ? item.ProductShortName.Substring(0, 18) : item.ProductShortName;
                        // Unit is always printed as "UN" regardless of the product.
                        textToPrint.Add(productShortName.ToLower().PadRight(18) + " " + item.Quantity.ToString("#0.000") + "x  UN");
                        textToPrint.Add(item.SellValue.ToString("#0.00").PadRight(15, ' ') + item.TotalValue.ToString("#0.00").PadLeft(8, ' '));

                    }

                }

                textToPrint.Add("Subtotal R$  " + orderCheck.SubTotalValue.ToString("#0.00"));
                // Consumption is added to orderCheck.TotalValue on the caller's object, so the
                // totals below include it and the change remains after the call; printing the same
                // model again adds it a second time.
                if (orderCheck.ConsumptionValue is not null && orderCheck.ConsumptionValue > 0)
                {
                    textToPrint.Add("+ Consumação R$ " + orderCheck.ConsumptionValue?.ToString("#0.00"));
                    if (orderCheck.ConsumptionValue != null)
                        orderCheck.TotalValue += (double)orderCheck.ConsumptionValue;
                }
                // Discount is shown only as a line; TotalValue is not reduced here.
                if (orderCheck.DiscountValue > 0)
                {
                    textToPrint.Add("- Desconto R$ " + orderCheck.DiscountValue.ToString("#0.00"));
                }
                textToPrint.Add(linha);

                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                // The service-charge layout is used when at least one charge has a positive
                // calculated value; otherwise a plain total is printed.
                if (orderCheck.ServiceCharge != null && orderCheck.ServiceCharge.Any() && orderCheck.ServiceCharge.Any(n => n.CalculatedValue > 0))
                {
                    List<string> textTotalGeral = new();
                    // "00.00" pads to two integer digits: 5.5 prints "05.50", 123.4 prints
                    // "123.40".
                    textTotalGeral.Add(" ".PadRight(13, ' ') + orderCheck.TotalValue.ToString("00.00"));

                    textToPrint = textTotalGeral;
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                    textToPrint = new List<string>();
                    if (orderCheck.ServiceCharge.Count > 1)
                    {
                        foreach (var item in orderCheck.ServiceCharge)
                        {
                            // Charge line: "Servico N%" padded to 11, the calculated charge
                            // right-aligned in 10, three spaces, then the total with a leading
                            // space from the " 00.00" format. Example: Value 10 and
                            // CalculatedValue 5 give "Servico 10%" followed by "5.00"
                            // right-aligned in 10 columns.
                            textToPrint.Add(("Servico " + item.Value.ToString("F0") + "%").PadRight(11, ' ') +
                               item.CalculatedValue.ToString("0.00").PadLeft(10, ' ') + "   " + item.CalculatedTotalValue.ToString(" 00.00"));
                        }
                    }
                    else
                    {
                        var serviceCharge = orderCheck.ServiceCharge[0];
                        textToPrint.Add(("Servico " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ') +
                           serviceCharge.CalculatedValue.ToString("0.00").PadLeft(10, ' ') + "   " + serviceCharge.CalculatedTotalValue.ToString(" 00.00"));
                    }
                    _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);

                    // Per-person values appear only for group checks with more than one person.
                    if (orderCheck.IsGroupCheck && orderCheck.HeadCount > 1)
                    {
                        List<string> headerCount = new() { linha };
                        headerCount.Add("\nNr de pessoas: " + orderCheck.HeadCount.ToString());
                        headerCount.Add(StringHelper.FillRl("Valores por pessoa", charactersNumber));
                        textToPrint = headerCount;
                        if (orderCheck.ServiceCharge.Count > 1)
                        {
                            foreach (var item in orderCheck.ServiceCharge)
                            {
                                textToPrint.Add(("Servico " + item.Value.ToString("F0") + "%").PadRight(11, ' ') +
                                    item.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ') + "   " + item.CalculatedHeadTotalValue.ToString("00.00"));
                            }
                        }
                        else
                        {
                            var serviceCharge = orderCheck.ServiceCharge[0];
                            textToPrint.Add(("Servico " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ') +
                                serviceCharge.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ') + "   " + serviceCharge.CalculatedHeadTotalValue.ToString("00.00"));
                        }
                        _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                    }
                }
                else
                {
                    List<string> totalGeralToTextList = new();
                    totalGeralToTextList.Add(StringHelper.FillRl("Total R$  " + orderCheck.TotalValue.ToString("#0.00"), charactersNumber));
                    textToPrint = totalGeralToTextList;
                    _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);

                    if (orderCheck.IsGroupCheck && orderCheck.HeadCount > 1)
                    {
                        var totalbyPersonToTextList = new List<string>() { linha };
                        totalbyPersonToTextList.Add("\nNr de pessoas:        " + orderCheck.HeadCount.ToString());
                        // Per-person value divides the total, consumption included, by HeadCount:
                        // 100 over 3 people prints "33.33".
                        totalbyPersonToTextList.Add("Vlr por pessoa:       " + (orderCheck.TotalValue / orderCheck.HeadCount).ToString("#,##0.00"));
                        textToPrint = totalbyPersonToTextList;
                        _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                    }
                }


                // Observation is formatted with the first flag and closed by a separator.
                if (orderCheck.Observation?.TrimEnd().Length > 0)
                {
                    textToPrint = new List<string>() { StringHelper.FillRl("OBSERVACAO", charactersNumber), orderCheck.Observation };
                    _printerDevice.FormatPrint(ref text, textToPrint, true, false, false);
                    textToPrint = new List<string>() { linha };
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                }

                // Stay time is printed as supplied, between separators, with the non-fiscal
                // notice.
                textToPrint = new List<string>() { linha, StringHelper.FillRl("Tempo de permanencia: " + orderCheck.TimeOfStay, charactersNumber), StringHelper.FillRl("* Documento sem valor fiscal *", charactersNumber), linha };
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                textToPrint.Add(StringHelper.FillRl(title, charactersNumber));
                _printerDevice.FormatPrint(ref text, textToPrint, true, false, false);
                _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);

                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints one bill covering several checks: a shared header, then per check its title,
        /// merged items, subtotal, consumption, discount, service or plain total, people count,
        /// observation and stay time. Grand totals follow, from totalServiceCharge or a plain sum,
        /// and finally the per-person split of orderCheck when it is a group table. totalValue and
        /// totalHeadCount accumulate across the loop.
        /// </summary>
        public Task<bool> PrintMultipleListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck, List<OrderCheckModel> orderCheckList, List<ServiceChargeModel> totalServiceCharge)
        {
            try
            {
                var charactersNumber = _printerConfiguration.CharactersNumberDefault;
                double totalValue = 0;
                double totalDiscountValue = 0;
                int totalHeadCount = 0;
                // Right column width is the default width minus 10, which is 22 at width 32, used
                // to right-align subtotals and totals.
                var rightLength = _printerConfiguration.CharactersNumberDefault - 10;
                var leftLength = 10;
                var linha = "".PadRight(charactersNumber, '-');
                var text = "";
                List<string> textToPrint = new List<string>();
                var operacao = headerInformation.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + headerInformation.Footer.OperatorLogin + ")";
                textToPrint = new List<string> {
                        StringHelper.FillRl(headerInformation.Header.TradingName, charactersNumber),
                        StringHelper.FillRl("CNPJ: " + headerInformation.Header.Cnpj, charactersNumber)
                        };
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                // A positive OrderCheckCode names the table in the origin line; a null orderCheck
                // or a zero code prints the multiple-accounts wording.
                textToPrint = new List<string> {
                    orderCheck?.OrderCheckCode > 0 ? StringHelper.FillRl("Origem: POS " + headerInformation.Footer.PosCode + " - MESA: " + orderCheck.OrderCheckCode.ToString(), charactersNumber) :
                    StringHelper.FillRl("Origem: POS " + headerInformation.Footer.PosCode + " - Contas Multiplas", charactersNumber),
                    StringHelper.FillRl("Operador: " + operacao, charactersNumber),
                    StringHelper.FillRl("Emissao:  " + headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss") + " ", charactersNumber)};
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                foreach (var item in orderCheckList)
                {
                    var title = item.IsGroupCheck ? "MESA: " : "CARTAO: ";
                    var code = item.OrderCheckCode.ToString();
                    title = title + code;
                    textToPrint = new List<string> {
                "\n",
                StringHelper.FillRl(title, charactersNumber),
                "\n"
            };

                    // Each check's title is wrapped in "\n" entries and formatted with the first
                    // flag.
                    _printerDevice.FormatPrint(ref text, textToPrint, true, false, false);

                    textToPrint = new List<string> { linha, "PRODUTO   QTD  VL UN   VL ITEM", linha };
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                    textToPrint = new List<string>();

                    if (item.Items?.Count > 0)
                    {
                        // Same merge by barcode, combo flag and unit price as PrintListOrderCheck.
                        var listGroupItem = item.Items.GroupBy(x => new { x.ProductBarCode, x.IsCombo, x.SellValue })
                           .Select(p => new OrderCheckItemModel
                           {
                               Quantity = p.Sum(n => n.Quantity),
                               ProductBarCode = p.First().ProductBarCode,
                               ProductShortName = p.First().ProductShortName,
                               TotalValue = p.Sum(n => n.TotalValue),
                               SellValue = p.First().SellValue
                           }).ToList();
                        foreach (var orderEntry in listGroupItem)
                        {
                            var shortName = orderEntry.ProductShortName.Length > 18 ? orderEntry.ProductShortName.Substring(0, 18) : orderEntry.ProductShortName;
                            textToPrint.Add(shortName.ToLower().PadRight(18) + " " + orderEntry.Quantity.ToString("#0.000") + "x  UN");
                            textToPrint.Add(orderEntry.SellValue.ToString("#0.00").PadRight(15, ' ') + orderEntry.TotalValue.ToString("#0.00").PadLeft(8, ' '));
                        }
                    }
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                    var textSubTotalGeral = new List<string>() { linha };
                    textSubTotalGeral.Add("Subtotal R$".PadRight(leftLength, ' ') + item.SubTotalValue.ToString("#0.00").PadLeft(rightLength, ' '));
                    textToPrint = textSubTotalGeral;
                    if (item.ConsumptionValue is not null && item.ConsumptionValue > 0)
                    {
                        textToPrint.Add("+ Consumação R$  " + item.ConsumptionValue?.ToString("#0.00"));
                        // Consumption is added to each list item's TotalValue, changing the
                        // caller's models, and that updated total later feeds totalValue.
                        item.TotalValue = item.TotalValue + (double)item.ConsumptionValue;
                    }
                    if (item.DiscountValue > 0)
                    {
                        // totalDiscountValue accumulates per-check discounts as they are printed.
                        totalDiscountValue = totalDiscountValue + item.DiscountValue;
                        textToPrint.Add("- Desconto R$".PadRight(leftLength, ' ') + item.DiscountValue.ToString("#0.00").PadLeft(rightLength, ' '));
                    }
                    textToPrint.Add(linha);

                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                    // Per-check choice between service-charge layout and plain total, using the
                    // same positive-charge test as the single bill.
                    if (item.ServiceCharge != null && item.ServiceCharge.Any() && item.ServiceCharge.Any(n => n.CalculatedValue > 0))
                    {
                        List<string> textTotalGeral = new();
                        textTotalGeral.Add(" ".PadRight(13, ' ') + item.TotalValue.ToString("00.00").PadLeft(rightLength, ' '));

                        textToPrint = textTotalGeral;
                        _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                        textToPrint = new List<string>();
                        if (item.ServiceCharge.Count > 1)
                        {
                            foreach (var itemCharge in item.ServiceCharge)
                            {
                                textToPrint.Add(("Servico " + itemCharge.Value.ToString("F0") + "%").PadRight(13, ' ') +
                                   itemCharge.CalculatedValue.ToString("0.00").PadLeft(10, ' ') + "    " + itemCharge.CalculatedTotalValue.ToString(" 00.00"));
                            }
                        }
                        else
                        {
                            var serviceCharge = item.ServiceCharge[0];
                            textToPrint.Add(("Servico " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ') +
                               serviceCharge.CalculatedValue.ToString("0.00").PadLeft(10, ' ') + "    " + serviceCharge.CalculatedTotalValue.ToString(" 00.00"));
                        }
                        _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);

                        if (item.IsGroupCheck && item.HeadCount > 1)
                        {
                            // In this branch people are counted per check: a group with HeadCount
                            // over 1 adds its HeadCount, any other check adds 1. Example: a
                            // 4-person group check plus two single cards gives 6.
                            totalHeadCount += item.HeadCount;
                            List<string> headerCount = new() { linha, "\nNr de pessoas: " + orderCheck.HeadCount.ToString(), StringHelper.FillRl("Valores por pessoa", charactersNumber) };

                            if (item.ServiceCharge.Count > 1)
                            {
                                foreach (var itemCharge in item.ServiceCharge)
                                {
                                    headerCount.Add(("Servico " + itemCharge.Value.ToString("F0") + "%").PadRight(11, ' ') +
                                       itemCharge.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ') + "    " + itemCharge.CalculatedHeadTotalValue.ToString("00.00"));
                                }
                            }
                            else
                            {
                                var serviceCharge = item.ServiceCharge[0];
                                headerCount.Add(("Servico " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ') +
                                    serviceCharge.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ') + "    " + serviceCharge.CalculatedHeadTotalValue.ToString("00.00"));
                            }
                            _printerDevice.FormatPrint(ref text, headerCount, false, false, false);
                        }
                        else
                        {
                            totalHeadCount += 1;
                        }
                    }
                    else
                    {
                        var textTotalGeral = new List<string>();

                        textTotalGeral.Add(StringHelper.FillRl("Total R$  " + orderCheck.TotalValue.ToString("#0.00"), charactersNumber));
                        textToPrint = textTotalGeral;
                        _printerDevice.FormatPrint(ref text, textToPrint, true, false, false);

                        // In the plain-total branch the test holds whenever HeadCount exceeds 1,
                        // whatever IsGroupCheck is.
                        if ((item.IsGroupCheck && item.HeadCount > 1) || item.HeadCount > 1)
                        {
                            totalHeadCount += item.HeadCount;
                            var textValorpessoa = new List<string>() { "\nNr de pessoas:        " + item.HeadCount.ToString() };
                            textValorpessoa.Add("Vlr por pessoa:       " + (item.TotalValue / item.HeadCount).ToString("#,##0.00"));
                            textToPrint = textValorpessoa;
                            _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                        }
                        else
                        {
                            totalHeadCount += 1;
                        }
                    }

                    // Check observation uses the second flag here, while the single-check bill
                    // uses the first.
                    if (item.Observation?.TrimEnd().Length > 0)
                    {
                        textToPrint = new List<string>() { StringHelper.FillRl("OBSERVACAO", charactersNumber), item.Observation };
                        _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);
                        textToPrint = new List<string>() { linha };
                        _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                    }

                    textToPrint = new List<string>() { linha, StringHelper.FillRl("Tempo de permanencia: " + item.TimeOfStay, charactersNumber), linha };
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                    textToPrint = new List<string>() { StringHelper.FillRl(title, charactersNumber) };
                    _printerDevice.FormatPrint(ref text, textToPrint, true, false, false);
                    // Adds each check's TotalValue, consumption included, to the grand total.
                    totalValue += item.TotalValue;
                }

                // Grand totals use the service-charge layout when any supplied charge is positive;
                // each line's total is the summed totalValue plus that charge's CalculatedValue,
                // so 200 plus 20 prints " 220.00".
                if (totalServiceCharge != null && totalServiceCharge.Any(n => n.CalculatedValue > 0))
                {
                    textToPrint = new() { linha, StringHelper.FillRl("VALORES TOTAIS", charactersNumber), linha };
                    _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);
                    List<string> textTotalGeral = new();
                    textTotalGeral.Add(" ".PadRight(13, ' ') + totalValue.ToString("00.00").PadLeft(rightLength, ' '));

                    textToPrint = textTotalGeral;
                    _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);

                    if (totalServiceCharge.Count > 1)
                    {
                        foreach (var item in totalServiceCharge)
                        {
                            var orderTotalValue = totalValue + item.CalculatedValue;
                            textToPrint.Add(("Servico " + item.Value.ToString("F0") + "%").PadRight(11, ' ') +
                               item.CalculatedValue.ToString("0.00").PadLeft(10, ' ') + "    " + orderTotalValue.ToString(" 00.00"));
                        }
                    }
                    else
                    {
                        var item = totalServiceCharge[0];
                        var orderTotalValue = totalValue + item.CalculatedValue;
                        textToPrint = new List<string>();
                        textToPrint.Add(("Servico " + item.Value.ToString("F0") + "%").PadRight(11, ' ') +
                               item.CalculatedValue.ToString("0.00").PadLeft(10, ' ') + "    " + orderTotalValue.ToString(" 00.00"));
                    }
                    _printerDevice.FormatPrint(ref text, textToPrint, false, true, false);

                    // Total people comes from the per-check counts gathered in the loop.
                    List<string> headerCount = new() { "\nNr total de pessoas:  " + totalHeadCount.ToString(), StringHelper.FillRl("Valores por pessoa", charactersNumber) };
                    if (totalServiceCharge.Count > 1)
                    {
                        foreach (var item in totalServiceCharge)
                        {
                            headerCount.Add(("Servico " + item.Value.ToString("F0") + "%").PadRight(11, ' ') +
                               item.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ') + "    " + item.CalculatedHeadTotalValue.ToString("00.00"));
                        }
                    }
                    else
                    {
                        var serviceCharge = totalServiceCharge[0];
                        headerCount.Add(("Servico " + serviceCharge.Value.ToString("F0") + "%").PadRight(11, ' ') +
                            serviceCharge.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ') + "    " + serviceCharge.CalculatedHeadTotalValue.ToString("00.00"));
                    }
                    _printerDevice.FormatPrint(ref text, headerCount, false, false, false);
                }
                else
                {
                    // Without a positive charge, the grand total is the plain sum of check totals.
                    List<string> headerCount = new() { linha, StringHelper.FillRl("VALORES TOTAIS", charactersNumber), StringHelper.FillRl("Total R$  " + totalValue.ToString("#0.00"), charactersNumber), linha };
                    _printerDevice.FormatPrint(ref text, headerCount, false, true, false);
                }

                textToPrint = new List<string>();

                // For a group table with more than one person, consumption is added to
                // orderCheck.TotalValue and the table total is divided per person.
                if (orderCheck?.OrderCheckCode > 0)
                {
                    if (orderCheck.IsGroupCheck && orderCheck.HeadCount > 1)
                    {
                        if (orderCheck.ConsumptionValue is not null && orderCheck.ConsumptionValue > 0)
                        {
                            orderCheck.TotalValue = orderCheck.TotalValue + (double)orderCheck.ConsumptionValue;
                        }

                        var totalbyPersonToTextList = new List<string>() { "\nNr de pessoas:        " + orderCheck.HeadCount.ToString() };
                        totalbyPersonToTextList.Add("Vlr por pessoa:       " + (orderCheck.TotalValue / orderCheck.HeadCount).ToString("#,##0.00"));
                        textToPrint = totalbyPersonToTextList;
                        _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                        textToPrint = new List<string>();
                    }
                }

                // Non-fiscal notice between separators, then one send for the whole bill.
                textToPrint = new List<string>() { linha, StringHelper.FillRl("* Documento sem valor fiscal *", charactersNumber), linha };
                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                textToPrint = new List<string>();
                _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);

                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a cancellation slip for a table and its linked cards, listing each card's items,
        /// with names cut to 18, and each card's total. The closing table total is the totalValue
        /// argument, not a sum of the cards. Everything goes through one FormatPrint and one send.
        /// </summary>
        public Task<bool> PrintCancelMultipleOrderCheck(HeaderInformation headerInformation, int orderCheckCode, bool isGroup, double totalValue, List<OrderCheckModel> orderCheckList)
        {
            try
            {
                var charactersNumber = _printerConfiguration.CharactersNumberDefault;

                var linha = "".PadRight(charactersNumber, '-');

                var textToPrint = new List<string>();
                var text = "";

                // isGroup chooses between table and card wording for orderCheckCode.
                string title = (isGroup ? "MESA: " : "CARTAO: ") + orderCheckCode.ToString();

                textToPrint.Add(StringHelper.FillRl("CANCELAMENTO " + title, charactersNumber));
                var operacao = headerInformation.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + headerInformation.Footer.OperatorLogin + ")";
                _printerDevice.FormatPrint(ref text, textToPrint, true, false, false);
                textToPrint = new List<string>
                {
                    StringHelper.FillRl("( " + headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss") + " )", charactersNumber),
                    "POS:" + headerInformation.Footer.PosCode,
                    "Operador: " + operacao,
                    StringHelper.FillRl("Cartões associados: ", charactersNumber)
                };
                // Each card is framed by separators and ends with its own total line.
                foreach (var item in orderCheckList)
                {
                    textToPrint.Add(linha);
                    textToPrint.Add(StringHelper.FillRl(" CARTÃO: " + item.OrderCheckCode.ToString(), charactersNumber));
                    textToPrint.Add("ITENS:");
                    if (item.Items?.Count > 0)
                    {
                        foreach (var orderCheckItem in item.Items)
                        {
                            var auxDescription = orderCheckItem.ProductShortName.Length > 18 ? orderCheckItem.ProductShortName.Substring(0, 18) : orderCheckItem.ProductShortName;
                            textToPrint.Add(orderCheckItem.Quantity.ToString("#0.00#") + " x " + auxDescription);
                        }
                    }
                    textToPrint.Add(linha);
                    textToPrint.Add(StringHelper.FillRl("TOTAL R$: " + item.TotalValue.ToString("#0.00"), charactersNumber));
                    textToPrint.Add(linha);
                }

                textToPrint.Add(StringHelper.FillRl("TOTAL MESA R$: " + totalValue.ToString("#0.00"), charactersNumber));
                textToPrint.Add("");

                _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints caller-formatted text items. Each item's FontType maps to three flags, long text
        /// is split into width-sized pieces and optionally centered, and each item is formatted
        /// with its own flags before a single send at the end.
        /// </summary>
        public Task<bool> PrintText(List<FormattedText> textToFormat)
        {
            try
            {
                var charactersNumber = _printerConfiguration.CharactersNumberDefault;
                var charactersNumberCondensed = _printerConfiguration.CharactersNumberCondensed;
                var text = "";


                List<string> textToPrint = new();
                foreach (var item in textToFormat)
                {
                    // CondensedBold sets condensed and bold, BoldItalic sets bold and italic; a
                    // null TextFormat leaves all three false.
                    bool condensed = item.TextFormat?.FontType == TextFontType.Condensed || item.TextFormat?.FontType == TextFontType.CondensedBold;
                    bool bold = item.TextFormat?.FontType == TextFontType.Bold || item.TextFormat?.FontType == TextFontType.CondensedBold || item.TextFormat?.FontType == TextFontType.BoldItalic;
                    bool italic = item.TextFormat?.FontType == TextFontType.Italic || item.TextFormat?.FontType == TextFontType.BoldItalic;
                    // Non-condensed text longer than the default width is split at that width,
                    // condensed text longer than the condensed width at that one; under
                    // ConfigurePrinter both are 32.
                    var shouldCondensedText = (condensed == false) && ((item.Text?.Length > charactersNumber));
                    var noCondensedText = item.Text?.Length > charactersNumberCondensed && condensed;

                    if (shouldCondensedText)
                    {
                        var text2 = item.Text;
                        // Piece count is a ceiling division: 70 characters at width 32 give (70 +
                        // 31) / 32 = 3 pieces of 32, 32 and 6 characters.
                        var listaPieces = Enumerable.Range(0, (text2.Length + charactersNumber - 1) / charactersNumber).Select(i => text2.Substring(i * charactersNumber, Math.Min(charactersNumber, text2.Length - i * charactersNumber))).ToList();
                        foreach (var piece in listaPieces)
                        {
                            textToPrint.Add(item.TextFormat?.CenteredText is true ? StringHelper.FillRl(piece, charactersNumber) : piece);
                        }
                    }
                    else if (noCondensedText)
                    {
                        var text2 = item.Text;
                        // condensed is true only when TextFormat is non-null, so TextFormat is
                        // always set when this branch runs.
                        var listaPieces = Enumerable.Range(0, (text2.Length + charactersNumberCondensed - 1) / charactersNumberCondensed).Select(i => text2.Substring(i * charactersNumberCondensed, Math.Min(charactersNumberCondensed, text2.Length - i * charactersNumberCondensed))).ToList();
                        foreach (var piece in listaPieces)
                        {
                            textToPrint.Add(item.TextFormat.CenteredText is true ? StringHelper.FillRl(piece, charactersNumberCondensed) : piece);
                        }
                    }

                    else
                    {
                        // Short text is added whole, centered through FillRl at the default width
                        // when requested.
                        textToPrint.Add(item.TextFormat?.CenteredText is true ? StringHelper.FillRl(item.Text, charactersNumber) : item.Text);
                    }

                    // Flags are passed as italic, bold, condensed; the other methods' flag
                    // positions are read against this order.
                    _printerDevice.FormatPrint(ref text, textToPrint, italic, bold, condensed);
                    textToPrint = new List<string>();

                }

                _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);
                return Task.FromResult(true);
            }
            catch
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a delivery production ticket: optional cancel banner, title with platform and
        /// delivery type, print time and expected delivery or pickup time, observation, the item
        /// list with combo grouping, then title and subtitle again. One send at the end; any
        /// exception returns false.
        /// </summary>
        public Task<bool> PrintDeliveryRemotePackage(DeliveryRemotePrintingPackage package)
        {
            try
            {
                var charactersNumber = _printerConfiguration.CharactersNumberDefault;
                var linha = "".PadRight(charactersNumber, '-');
                // Subtitle joins platform code and delivery type with " - ".
                var subTitulo = package.PlatformCode + " - " + package.TypeOfDelivery;

                var text = "";

                if (package.IsCancel)
                {
                    _printerDevice.FormatPrint(ref text, new() { StringHelper.FillRl("***ATENÇÃO***", charactersNumber), StringHelper.FillRl("***CANCELAMENTO DE ITENS***", charactersNumber) }, true, false, false);
                }

                _printerDevice.FormatPrint(ref text, new() { StringHelper.FillRl(package.Title ?? "", charactersNumber), StringHelper.FillRl(subTitulo, charactersNumber) }, true, false, false);

                List<string> stringList = new() { linha, "Impressao: " + package.CreatedOn.ToString("dd/MM - HH:mm") };
                // KDS tickets omit the expected delivery or pickup time; IsToGo chooses the pickup
                // wording.
                if (package.Origin != "KDS")
                {
                    stringList.Add(package.IsToGo ? "Retirada prevista: " + package.DeliveryDateTime.ToString() : "Entrega prevista: " + package.DeliveryDateTime.ToString());
                }
                if (package.Observation?.TrimEnd().Length > 0)
                {
                    stringList.Add(package.Observation);
                }
                stringList.Add(linha);
                _printerDevice.FormatPrint(ref text, stringList, false, false, false);

                stringList = new();
                var comboId = 0;
                bool isCombo = false;
                bool hasComboItems = false;

                foreach (var item in package.Items)
                {
                    // ComboName.Length is read before the combo test, so every item, combo or not,
                    // needs a non-null ComboName; a null one throws and the method returns false.
                    var paddingCombo = item.ComboName.Length + 5 > charactersNumber ? item.ComboName.Length + 6 - charactersNumber : 0;

                    if (item.ComboId != 0 && !string.IsNullOrEmpty(item.ComboName))
                    {
                        if (comboId != item.ComboId)
                        {
                            if (comboId > 0 | hasComboItems)
                            {
                                stringList.Add("");
                            }
                            stringList.Add(paddingCombo > 0 ? item.ComboQuantity.ToString("#0.###") + " X " + item.ComboName.Substring(0, charactersNumber - paddingCombo) : item.ComboQuantity.ToString("#0.###") + " X " + item.ComboName);
                            if (!string.IsNullOrEmpty(item.ComboObservation))
                            {
                                stringList.Add("  ** " + item.ComboObservation);
                            }
                        }

                        // Parts named like their combo add no line, compared ignoring case and
                        // surrounding spaces.
                        if (item.ComboName.Trim().ToLower() != item.ProductName.Trim().ToLower())
                        {
                            var padding = item.ProductName.Length + 5 > charactersNumber ? item.ProductName.Length + 6 - charactersNumber : 0;

                            if (item.Quantity == 1 && item.ComboQuantity == 1)
                            {
                                stringList.Add(" >> " + (padding > 0 ? item.ProductName.Substring(0, charactersNumber - padding) : item.ProductName));
                            }
                            else
                            {
                                // The count under a combo is item quantity times combo quantity: 2
                                // per combo in a combo of 3 prints "6 X".
                                var totalQuantity = item.Quantity * item.ComboQuantity;
                                if (totalQuantity == 1)
                                {
                                    stringList.Add(" >> " + (padding > 0 ? item.ProductName.Substring(0, charactersNumber - padding) : item.ProductName));
                                }
                                else
                                {
                                    stringList.Add(" >> " + totalQuantity.ToString("#0.###") + " X " + (padding > 0 ? item.ProductName.Substring(0, charactersNumber - padding) : item.ProductName));
                                }
                            }
                        }
                        if (item.ProductNoteList?.Count > 0)
                        {
                            var observation = "";
                            var observationExist = false;

                            foreach (var observartionItem in item.ProductNoteList)
                            {
                                if (!string.IsNullOrEmpty(observartionItem.ProductNoteType))
                                {
                                    observation += "  ** " + observartionItem.ProductNoteType + " " + observartionItem.ProductNoteName + "\n ";
                                    observationExist = true;
                                }
                            }
                            observation = observationExist ? observation.Substring(0, observation.Length - 2) : observation;

                            if (!string.IsNullOrEmpty(observation))
                            {
                                stringList.Add(observation);
                            }
                        }

                        if (!string.IsNullOrEmpty(item.Observation))
                        {
                            stringList.Add("  ** " + item.Observation);
                        }
                        isCombo = true;
                        comboId = item.ComboId;
                        hasComboItems = true;
                    }
                    else
                    {
                        if (isCombo)
                        {
                            stringList.Add("");
                            isCombo = false;
                        }

                        var padding = item.ProductName.Length + 5 > charactersNumber ? item.ProductName.Length + 6 - charactersNumber : 0;
                        stringList.Add(
                            item.Quantity.ToString("#0.###") + " x " + (padding > 0 ? item.ProductName.Substring(0, charactersNumber - padding) : item.ProductName)
                            );


                        if (item.ProductNoteList?.Count > 0)
                        {
                            var observation = "";
                            var observationExist = false;

                            foreach (var observartionItem in item.ProductNoteList)
                            {
                                if (!string.IsNullOrEmpty(observartionItem.ProductNoteType))
                                {
                                    observation += "** " + observartionItem.ProductNoteType + " " + observartionItem.ProductNoteName + "\n ";
                                    observationExist = true;
                                }
                            }
                            observation = observationExist ? observation.Substring(0, observation.Length - 2) : observation;

                            if (!string.IsNullOrEmpty(observation))
                            {
                                stringList.Add(observation);
                            }
                        }

                        if (!string.IsNullOrEmpty(item.Observation))
                        {
                            stringList.Add("  ** " + item.Observation);
                        }
                        hasComboItems = true;
                    }
                }
                // The separator is added to the item list itself, so it is formatted with the
                // first flag along with the items.
                stringList.Add(linha);
                _printerDevice.FormatPrint(ref text, stringList, true, false, false);

                stringList = new() { StringHelper.FillRl(package.Title ?? "", charactersNumber), StringHelper.FillRl(subTitulo, charactersNumber) };

                _printerDevice.FormatPrint(ref text, stringList, true, false, false);

                _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);

                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a non-fiscal delivery order slip at the condensed width: trading name and
        /// creation time, order id and pickup code, expected time, customer, address for
        /// deliveries, items with sub-items and notes, fee, additions, discounts, total, payments
        /// with an online-payment indicator and a closing line. Cancelled orders show the banner at
        /// three points.
        /// </summary>
        public Task<bool> PrintDeliveryOrder(DeliveryOrder package)
        {
            try
            {
                var charactersNumber = _printerConfiguration.CharactersNumberCondensed;
                double totalDiscount = 0;
                double totalAddition = 0;

                var linha = "".PadRight(charactersNumber, '-');
                var printText = new List<string>();
                var text = "";

                printText.Add(StringHelper.FillRl(package.HeaderInformation.Header.TradingName, charactersNumber));
                printText.Add(StringHelper.FillRl(package.CreatedOn.ToString("dd/MM/yyyy HH:mm:ss"), charactersNumber));
                printText.Add(linha);
                printText.Add(StringHelper.FillRl(" (Não é válido como cupom fiscal) ", charactersNumber));

                // Header block is formatted with the third flag set, as are most sections of this
                // slip.
                _printerDevice.FormatPrint(ref text, printText, false, false, true);
                printText = new List<string>();

                if (package.IsCancelled)
                {
                    printText.Add(StringHelper.FillRl("PEDIDO CANCELADO", charactersNumber));
                    printText.Add(linha);
                }

                // Platform code and the short integration id identify the order.
                printText.Add(StringHelper.FillRl(package.PlatformCode + " PEDIDO: " + package.ShortIntegrationId, charactersNumber));
                if (!string.IsNullOrEmpty(package.PickupCode))
                {
                    printText.Add(StringHelper.FillRl("Codigo de Coleta: " + package.PickupCode, charactersNumber));
                }

                // IsToGo chooses pickup or delivery wording; DeliveryDate.ToString() uses the
                // current culture's default pattern.
                printText.Add(package.IsToGo ? StringHelper.FillRl("Retirada prevista: " + package.DeliveryDate.ToString(), charactersNumber) : StringHelper.FillRl("Entrega prevista: " + package.DeliveryDate.ToString(), charactersNumber));

                _printerDevice.FormatPrint(ref text, printText, false, true, true);
                // Customer lines are always added; a null OrderCustomer leaves the labels with
                // empty values.
                printText = new List<string>
                {
                    "Cliente: " + package.OrderCustomer?.Name,
                    "Doc: " + package.OrderCustomer?.Document,
                    "Tel: " + package.OrderCustomer?.Phone
                };

                //Imprime o endereco somente para nao retirada
                if (!package.IsToGo)
                {
                    // Address appears only for deliveries; a null DeliveryAddress adds a null
                    // entry to the list.
                    printText.Add(package.DeliveryAddress?.FormattedAddress);
                }

                printText.Add("");
                printText.Add("Qtde.  Produto   Valor");
                printText.Add(linha);

                int quantidadeParadas = charactersNumber;
                int digitosDeQuantidade = 0;
                int digitosDeTotalDoItem = 0;

                foreach (var item in package.Items)
                {
                    // Discounts and additions are summed over items for the summary lines printed
                    // after the item list.
                    totalDiscount += item.DiscountValue;
                    totalAddition += item.AdditionValue;

                    if (item.Quantity.ToString("#0.000").Length > digitosDeQuantidade)
                    {
                        digitosDeQuantidade = item.Quantity.ToString("#0.000").Length;
                    }

                    if (item.TotalValue.ToString("#0.00").Length > digitosDeTotalDoItem)
                    {
                        digitosDeTotalDoItem = item.TotalValue.ToString("#0.00").Length;
                    }

                    if (charactersNumber - (digitosDeQuantidade + digitosDeTotalDoItem + 2) < quantidadeParadas)
                    {
                        quantidadeParadas = charactersNumber - (digitosDeQuantidade + digitosDeTotalDoItem + 2);
                    }
                }


                foreach (var item in package.Items)
                {
                    var nomeResumido = item.Name.Length > 18 ? item.Name.Substring(0, 18) : item.Name;
                    printText.Add(nomeResumido.ToLower().PadRight(18) + " " + item.Quantity.ToString("#0.000"));

                    printText.Add(item.SellValue.ToString("#0.00").PadRight(15, ' ') + item.TotalValue.ToString("#0.00").PadLeft(8, ' '));
                }


                foreach (var item in package.Items)
                {
                    // Items with sub-items print their note and then each add-on indented with its
                    // quantity and name cut to 18.
                    if (item.SubItems != null && item.SubItems.Any())
                    {
                        var nomeResumido = item.Name.Length > 18 ? item.Name.Substring(0, 18) : item.Name;
                        printText.Add(nomeResumido.ToLower().PadRight(18) + " " + item.Quantity.ToString("#0.000"));

                        printText.Add(item.SellValue.ToString("#0.00").PadRight(15, ' ') + item.TotalValue.ToString("#0.00").PadLeft(8, ' '));

                        if (!string.IsNullOrEmpty(item.Observations)) printText.Add("** " + item.Observations);

                        foreach (var subitem in item.SubItems)
                        {
                            var nomeResumidoAddon = subitem.Name.Length > 18 ? subitem.Name.Substring(0, 18) : subitem.Name;
                            printText.Add("  " + subitem.Quantity.ToString() + "  " + nomeResumidoAddon + "-");
                        }
                    }
                    else
                    {
                        var nomeResumido = item.Name.Length > 18 ? item.Name.Substring(0, 18) : item.Name;
                        printText.Add(nomeResumido.ToLower().PadRight(18) + " " + item.Quantity.ToString("#0.000"));
                        printText.Add(item.SellValue.ToString("#0.00").PadRight(15, ' ') + item.TotalValue.ToString("#0.00").PadLeft(8, ' '));
                        if (!string.IsNullOrEmpty(item.Observations)) printText.Add("** " + item.Observations);
                    }

                }

                printText.Add(linha);
                // Fee, addition and discount lines each appear only when their amount is positive.
                if (package.DeliveryFee > 0)
                {
                    printText.Add("[+] Taxa entrega: R$" + package.DeliveryFee.ToString("#0.00"));
                }
                if (totalAddition > 0)
                {
                    printText.Add("[+] Acrescimo: R$" + totalAddition.ToString("#0.00"));
                }
                if (totalDiscount > 0)
                {
                    printText.Add("[-] Desconto: R$" + totalDiscount.ToString("#0.00"));
                }

                _printerDevice.FormatPrint(ref text, printText, false, false, true);
                printText = new List<string>
                {
                    "TOTAL R$" + package.TotalValue.ToString("#0.00")
                };

                if (package.IsCancelled)
                {
                    printText.Add(StringHelper.FillRl("PEDIDO CANCELADO", charactersNumber));
                    printText.Add(linha);
                }

                _printerDevice.FormatPrint(ref text, printText, false, true, true);
                printText = new List<string>();
                //Formas de pagamento de pedidos online sempre sao CASH por esse motivo vamos validar se o label é vaucher ou se o codigo contem CUP e VOU                
                bool ispaidOnline = false;
                // Payment lines show name and gross value. Codes containing VOU or CUP are skipped
                // for the online flag; every other payment overwrites it with its IsPrepaid, so
                // the last such payment decides. Example: a prepaid card followed by cash prints
                // NAO.
                foreach (var paymentForm in package.PaymentForms)
                {
                    printText.Add(paymentForm.Name + " " + paymentForm.GrossValue.ToString("#0.00"));
                    // A null code becomes empty, so it never matches the voucher test and its
                    // IsPrepaid counts.
                    var code = paymentForm.Code != null ? paymentForm.Code.ToUpper() : "";
                    if ((code.ToUpper().Contains("VOU") || code.ToUpper().Contains("CUP") || code.ToUpper().Contains("CUPOM")) || code.ToUpper() == "CUPOM")
                    {
                        continue;
                    }
                    else
                    {
                        // Anything other than IsPrepaid being true sets the flag to false.
                        ispaidOnline = paymentForm.IsPrepaid is true ? true : false;
                    }
                }

                if (package.ChangeValue > 0)
                {
                    printText.Add("Troco R$" + package.ChangeValue.ToString("#0.00"));
                }
                printText.Add("Pago online? " + (ispaidOnline is true ? "SIM" : "NAO"));
                _printerDevice.FormatPrint(ref text, printText, false, false, true);
                printText = new List<string>();

                if (package.IsCancelled)
                {
                    printText.Add(StringHelper.FillRl("PEDIDO CANCELADO", charactersNumber));
                    _printerDevice.FormatPrint(ref text, printText, false, true, true);
                    printText = new List<string>();
                }

                // Closing line formatted with the third flag, then the whole slip is sent at once.
                printText.Add(StringHelper.FillRl("DRABERIX -  www.draberix.example", charactersNumber));

                _printerDevice.FormatPrint(ref text, printText, false, false, true);

                _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);

                return Task.FromResult(true);
            }
            catch
            {
                return Task.FromResult(false);
            }
        }

        public Task<bool> PrintTefReceipt(List<string> receiptText, bool originalFromSitef = true)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Prints one ticket per unit of each item whose quantity is a whole number of at least 1:
        /// quantity 3 prints three tickets, each sent separately, while 2.5 or 0.5 prints none for
        /// that item. An exception returns false, but tickets already sent stay printed.
        /// </summary>
        public Task<bool> PrintItemTicket(HeaderInformation headerInformation, TicketModel ticketModel)
        {
            try
            {
                foreach (var item in ticketModel.Items)
                {
                    // % 1 on the quantity is zero only for whole numbers, which is what allows the
                    // loop to count units.
                    if (item.ItemQuantity >= 1 && item.ItemQuantity % 1 == 0)
                    {
                        for (int i = 0; i < item.ItemQuantity; i++)
                        {
                            var textToPrint = new List<string>();
                            var text = "";

                            PrintShortHeader(headerInformation.Header, headerInformation.EmissionDate, ref textToPrint);
                            _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);


                            textToPrint = new List<string>();
                            // Item name and unit price, framed by empty lines and formatted with
                            // the first flag.
                            var descriptionDiscount = item.ItemName + " - R$ " + item.SellValue.ToString("#0.00");

                            textToPrint.Add("");
                            textToPrint.Add(StringHelper.FillRl(descriptionDiscount, _printerConfiguration.CharactersNumberDefault));
                            textToPrint.Add("");

                            _printerDevice.FormatPrint(ref text, textToPrint, true, false, false);

                            textToPrint = new List<string>();
                            // Each ticket ends with the standard footer and its four blank lines
                            // before being sent on its own.
                            PrintFooter(headerInformation.Footer, false, ref textToPrint);
                            _printerDevice.FormatPrint(ref text, textToPrint, false, false, false);
                            _printerDevice.SendPrintByteArray(Encoding.UTF8.GetBytes(text), _printerConfiguration.WindowsPrinterName);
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
        /// Short header for item tickets: trading name and emission date at the default width,
        /// without the address or CNPJ of PrintHeader.
        /// </summary>
        public void PrintShortHeader(HeaderModel header, DateTime emissionDateTime, ref List<string> stringList)
        {
            stringList.Add(StringHelper.FillRl(header.TradingName, _printerConfiguration.CharactersNumberDefault));
            stringList.Add(StringHelper.FillRl(emissionDateTime.ToString("dd/MM/yyyy HH:mm:ss"), _printerConfiguration.CharactersNumberDefault));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Printer.Core.Helpers;
using Draberix.Printer.EthernetWin.Application.Contracts;
using Draberix.Printer.EthernetWin.Application.Services;
using Draberix.Printer.EthernetWin.Infrastructure.Bematech;
using Draberix.Printer.EthernetWin.Infrastructure.Default;
using Draberix.Printer.EthernetWin.Infrastructure.EscDaruma;

namespace Draberix.Printer.EthernetWin.Infrastructure.Services
{
    public class PrinterService : IPrinterService
    {
        /// <summary>
        /// Device-level service for the chosen manufacturer. It is null until the first
        /// ConfigureEthernetWinPrinter call, and it is replaced on every later call. Any member
        /// that reads PrinterConfiguration before a configure therefore throws
        /// NullReferenceException. Two prints running at the same time on one instance share this
        /// field and replace each other's device object.
        /// </summary>
        private IEthernetWinPrinterService _ethernetWinPrinterService;
        /// <summary>
        /// Application-level wrapper that every print goes through for OpenConnection, FormatPrint,
        /// Guilhotine, OpenDrawer, the barcode and QR generators, and the send and close calls.
        /// ConfigureEthernetWinPrinter rebuilds it right after the device service, so it always
        /// wraps the current one.
        /// </summary>
        private IPrinterApplicationService _printerApplication;
        private readonly ILogService _logService;
        /// <summary>
        /// Source settings read on every configure. The manufacturer string selects the device
        /// service, and Port, Host, WindowsPrinterName, PrinterName and Type are copied into a new
        /// device-specific configuration each time. Widths and spacings, however, come from the
        /// device configuration, not from this object.
        /// </summary>
        private readonly PrinterConfiguration _printerConfiguration;

        /// <summary>
        /// Stores only the configuration and the logger. No printer object exists until
        /// ConfigureEthernetWinPrinter runs, so constructing the service opens no connection.
        /// </summary>
        public PrinterService(PrinterConfiguration printerConfiguration, ILogService logService)
        {            
            _printerConfiguration = printerConfiguration;
            _logService = logService;
        }

        /// <summary>
        /// Static, so one Autofac container value is shared by every PrinterService instance and is
        /// assigned from outside the class.
        /// </summary>
        public static IContainer Container { get; set; }

        /// <summary>
        /// The manufacturer is upper-cased before matching, so the case of the setting does not
        /// matter; a null PrinterManufactor throws here. Each branch creates a fresh device service
        /// and configuration. Only the fallback branch reads tradingName, and a null tradingName
        /// would throw on ToUpper there. Callers without a header, such as OpenDrawer, PrintText
        /// and the remote packages, pass an empty string.
        /// </summary>
        public void ConfigureEthernetWinPrinter(string tradingName)
        {
            switch (_printerConfiguration.PrinterManufactor.ToUpper())
            {
                // The first manufacturer case sets no GuilhotineLines. That value, together with
                // every width and spacing, comes from the configuration type's own defaults, and
                // the layout code below reads them.
                case "BEMATECH":
                    _ethernetWinPrinterService = new BematechPrinterService();
                    _ethernetWinPrinterService.PrinterConfiguration = new BematechPrinterConfiguration()
                    {
                        Port = _printerConfiguration.Port,
                        Host = _printerConfiguration.Host,
                        WindowsPrinterName = _printerConfiguration.WindowsPrinterName,
                        PrinterName = _printerConfiguration.PrinterName,
                        Type = _printerConfiguration.Type
                    };
                    break;
                // Same copied fields plus two GuilhotineLines, the count later handed to
                // Guilhotine. Widths and spacings again come from this configuration type's
                // defaults.
                case "DARUMA":
                    _ethernetWinPrinterService = new EscDarumaPrinterService();
                    _ethernetWinPrinterService.PrinterConfiguration = new EscDarumaPrinterConfiguration()
                    {
                        Port = _printerConfiguration.Port,
                        Host = _printerConfiguration.Host,                        
                        GuilhotineLines = 2,
                        PrinterName = _printerConfiguration.PrinterName,
                        WindowsPrinterName = _printerConfiguration.WindowsPrinterName,
                        Type = _printerConfiguration.Type
                    };
                    break;
                // Any other manufacturer string, including an empty one, falls back to the generic
                // device service, and the trading-name test below chooses its widths.
                default:
                    _ethernetWinPrinterService = new DefaultPrinterService();
                    // A trading name containing CYBENEX, in any case, gets fixed column widths of
                    // 42 normal and 56 condensed characters, with matching left and right
                    // spacings. Callers that pass an empty trading name never match, so they
                    // always get the plain default widths.
                    if (tradingName.ToUpper().Contains("CYBENEX"))
                    {
                        _ethernetWinPrinterService.PrinterConfiguration = new DefaultPrinterConfiguration()
                        {
                            Port = _printerConfiguration.Port,
                            Host = _printerConfiguration.Host,
                            GuilhotineLines = 2,
                            PrinterName = _printerConfiguration.PrinterName,
                            WindowsPrinterName = _printerConfiguration.WindowsPrinterName,
                            CharactersNumberDefault = 42,
                            CharactersNumberCondensed = 56,
                            RightSpacing = 19,
                            LeftSpacing = 23,
                            RightSpacingCondensed = 26,
                            LeftSpacingCondensed = 30,
                            Type = _printerConfiguration.Type
                        };
                    }
                    else
                    {
                        // Without the name match the widths and spacings keep
                        // DefaultPrinterConfiguration's defaults. Every layout below that reads
                        // CharactersNumberDefault, CharactersNumberCondensed or the spacing
                        // properties follows those values.
                        _ethernetWinPrinterService.PrinterConfiguration = new DefaultPrinterConfiguration()
                        {
                            Port = _printerConfiguration.Port,
                            Host = _printerConfiguration.Host,
                            GuilhotineLines = 2,
                            PrinterName = _printerConfiguration.PrinterName,
                            WindowsPrinterName = _printerConfiguration.WindowsPrinterName,
                            Type = _printerConfiguration.Type
                        };
                    }
                    break;
            }

            // Built after the switch so the wrapper holds the device service just chosen. Every
            // later call in a print method goes through this pair, which is why each print method
            // calls this method first.
            _printerApplication = new EthernetWinPrinterApplicationService(_ethernetWinPrinterService);
        }

        /// <summary>
        /// Prints a sale receipt in one of three forms. Non-order sales with an authorization
        /// protocol go to PrintSaleNfce. Sales with a CouponQueryKey get the key, barcode and QR
        /// section. All other sales print as an order or managerial receipt. The whole layout uses
        /// the condensed width, and a promotion slip may follow on the same connection.
        /// </summary>
        public Task<bool> PrintSale(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                // The hand-off happens before any configure or connection because PrintSaleNfce
                // does both itself. An order stays on this path even when it carries a protocol.
                if (!string.IsNullOrEmpty(sale.ProtocoloAut) && !sale.IsOrder)
                {
                    return PrintSaleNfce(headerInformation, sale);
                }
                
                // Must run before the next line, which reads CharactersNumberCondensed from the
                // device configuration this call creates.
                ConfigureEthernetWinPrinter(headerInformation.Header.TradingName);
                var condensedCharactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberCondensed;               

                // If the connection does not open, the method returns false without calling
                // CloseConnection and without logging.
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    // Width left for right-aligned values after a 20-column label. With a
                    // condensed width of 56 this is 36, so a label padded to 20 plus a value
                    // padded to 36 fills exactly 56 columns.
                    var condensedRightSpacing = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberCondensed - 20;
                    // Full-width dashed rule, reused as the separator throughout the receipt.
                    var linhaSimples = "".PadRight(condensedCharactersNumber, '-');
                    List<string> list = new List<string>();
                    var text = "";
                    // The true argument makes the header use condensed widths and spacings. The
                    // list is passed by ref and keeps growing until the first FormatPrint flush
                    // below.
                    PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref list);                    

                    // A CouponQueryKey selects the tax-coupon layout. The consumer document line
                    // is added only when a document exists, and the ?. operators let a null
                    // Consumer skip it instead of throwing.
                    if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                    {
                        list.Add(StringHelper.FillRl("Extrato No." + sale.CfeNumber, condensedCharactersNumber));
                        list.Add(StringHelper.FillRl("CUPOM FISCAL ELETRONICO - SAT", condensedCharactersNumber));
                        list.Add(linhaSimples);
                        if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                        {
                            list.Add("CPF/CNPJ do Consumidor: " + sale.Consumer?.CouponConsumerCpfCnpj);
                            list.Add(linhaSimples);
                        }
                    }
                    else if (sale.IsOrder)
                    {
                        // Orders print the credit-sale label or the order label, depending on
                        // IsCredit, followed by the not-valid-as-fiscal-coupon notice, all
                        // centered at the condensed width.
                        list.Add(
                            StringHelper.FillRl((sale.IsCredit ? "VENDA DE CREDITO : " : "PEDIDO : ") + sale.CfeNumber, condensedCharactersNumber));
                        list.Add(StringHelper.FillRl("(Não é válido como cupom fiscal)",
                            condensedCharactersNumber));
                    }
                    else
                    {
                        // Non-order sales without a coupon key print as a managerial coupon with
                        // the same notice.
                        list.Add(StringHelper.FillRl("Cupom Gerencial : " + sale.CfeNumber,
                            condensedCharactersNumber));
                        list.Add(StringHelper.FillRl("(Não é válido como cupom fiscal)",
                            condensedCharactersNumber));
                    }

                    // Fixed column heading; it is not padded to the width, so it prints at its
                    // literal length.
                    list.Add("# | COD | DESC | QTD  | UN | VL UN R$  |  VL ITEM R$");
                    
                    // The first pass over the items measures the widest barcode, quantity, unit
                    // price and item total, so the second pass can pad every row to the same
                    // columns. condensedLeftSpacing starts at the full width and only shrinks.
                    int itensCont = 0;
                    var condensedLeftSpacing = condensedCharactersNumber;
                    int barcodeSize = 0;
                    int quantityPadSize = 0;
                    int sellValuePadSize = 0;
                    int totalValueSize = 0;

                    foreach (var item in sale.Items)
                    {
                        // The stored size is the barcode length plus one, which leaves a trailing
                        // space after the padded code. Because a size is replaced only by a larger
                        // one, every measured size only grows.
                        if (item.Barcode.Length > barcodeSize)
                        {
                            barcodeSize = item.Barcode.Length + 1;
                        }

                        // Widths are measured with the same format strings the rows use, #0.000
                        // and #0.00, so the padded values line up. For example, 12.5 formats as
                        // 12.500 and 12.50, five characters each.
                        if (item.Quantity.ToString("#0.000").Length > quantityPadSize)
                        {
                            quantityPadSize = item.Quantity.ToString("#0.000").Length;
                        }

                        if (item.SellValue.ToString("#0.00").Length > sellValuePadSize)
                        {
                            sellValuePadSize = item.SellValue.ToString("#0.00").Length;
                        }

                        if (item.TotalValue.ToString("#0.00").Length > totalValueSize)
                        {
                            totalValueSize = item.TotalValue.ToString("#0.00").Length;
                        }

                        // The description width is whatever remains after the fixed columns:
                        // barcode, quantity, unit price, 2 spacers, total, the 4-character counter
                        // with its space, and 4 more for the unit marker and spacers. For example,
                        // at width 56 with sizes 8, 5, 5 and 5 the fixed part is 33, which leaves
                        // 23 columns for the product name.
                        if ((condensedCharactersNumber - (barcodeSize + quantityPadSize + sellValuePadSize + 2 + totalValueSize + 4 + 4)) < condensedLeftSpacing)
                        {
                            condensedLeftSpacing = condensedCharactersNumber - (barcodeSize + quantityPadSize + sellValuePadSize + 2 + totalValueSize + 4 + 4);
                        }
                    }

                    // Full row width: the description column added back to the fixed columns. Rows
                    // use the one-line form when this does not exceed the condensed width.
                    int totalItemColumn = condensedLeftSpacing + barcodeSize + quantityPadSize + sellValuePadSize + 2 + totalValueSize + 4 + 4;
                    double totalItemsDiscount = 0;

                    foreach (var item in sale.Items)
                    {
                        // Counter for the three-digit row number; it restarts at zero for each
                        // receipt because it is a local.
                        itensCont++;

                        if (totalItemColumn <= condensedCharactersNumber)
                        {
                            // Names longer than the description column are cut to it and shorter
                            // ones are padded, so the numeric columns stay aligned. If the fixed
                            // columns alone exceed the width, the description width is negative,
                            // Substring or PadRight throws, and the sale ends in the catch with
                            // false.
                            var descriptionCut = item.ProductName.Length > condensedLeftSpacing ? item.ProductName.Substring(0, condensedLeftSpacing) : item.ProductName;
                            // Row layout: counter formatted as 000, a space, the padded barcode,
                            // the padded description, a space, the right-aligned quantity, 'x'
                            // with the unit acronym, then the unit price and the item total
                            // right-aligned to their measured widths.
                            list.Add(itensCont.ToString("000") + " " + item.Barcode.PadRight(barcodeSize, ' ') + descriptionCut.PadRight(condensedLeftSpacing, ' ') + " " + item.Quantity.ToString("#0.000").PadLeft(quantityPadSize,' ') + "x" + item.ProductUnitAcronym + " " + item.SellValue.ToString("#0.00").PadLeft(sellValuePadSize, ' ') + " " + item.TotalValue.ToString("#0.00").PadLeft(totalValueSize, ' '));
                        }
                        else
                        {
                            // Two-line form: the counter, barcode and full name on the first line,
                            // and the numbers pushed to the right edge on the second. This form
                            // formats quantity with N instead of #0.000.
                            list.Add(itensCont.ToString("000") + " " + item.Barcode.PadRight(barcodeSize, ' ') + item.ProductName.PadRight(condensedLeftSpacing, ' '));
                            list.Add("".PadLeft(condensedCharactersNumber - quantityPadSize - 4 - sellValuePadSize - 1 - totalValueSize, ' ') + item.Quantity.ToString("N").PadLeft(quantityPadSize, ' ') + "x" + item.ProductUnitAcronym + " " + item.SellValue.ToString("#0.00").PadLeft(sellValuePadSize, ' ') + " " + item.TotalValue.ToString("#0.00").PadLeft(totalValueSize, ' '));
                        }

                        // Each item discount is printed under its row and also summed into
                        // totalItemsDiscount for the combined discount line below.
                        if (item.Discount > 0)
                        {
                            list.Add(("Desconto item " + itensCont.ToString("000") + ": ").PadRight(20, ' ') + item.Discount.ToString("#0.00").PadLeft(condensedRightSpacing, ' '));
                            totalItemsDiscount += item.Discount;
                        }
                    }

                    // The items total adds each discount back to its item's TotalValue, so it
                    // shows the amount before item discounts. For example, an item of 9.00 with
                    // 1.00 off counts as 10.00.
                    list.Add("Total itens".PadRight(20,' ') + sale.Items.Sum(n => n.TotalValue + n.Discount).ToString("#0.00").PadLeft(condensedRightSpacing, ' '));

                    if (sale.AdditionValue > 0)
                    {
                        // The surcharge line appears only for a positive AdditionValue and uses
                        // the same 20-column label and right-aligned value as the other total
                        // lines.
                        list.Add("[+] Acrescimo:".PadRight(20, ' ') + sale.AdditionValue.ToString("#0.00").PadLeft(condensedRightSpacing, ' '));
                    }

                    // Sale-level and promotional discounts print together on one line. When item
                    // discounts also exist, a second line gives all three combined. With only item
                    // discounts, just the combined line is printed.
                    if (sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0)
                    {
                        list.Add("Desconto R$".PadRight(20, ' ') + (sale.DiscountValue + sale.DiscountPromotionalValue).ToString("#0.00").PadLeft(condensedRightSpacing, ' '));
                        if (totalItemsDiscount > 0)
                        {
                            list.Add("Desconto Total R$".PadRight(20, ' ') + (sale.DiscountValue + sale.DiscountPromotionalValue + totalItemsDiscount).ToString("#0.00").PadLeft(condensedRightSpacing, ' '));
                        }
                    }
                    else if (totalItemsDiscount > 0)
                    {
                        list.Add("Desconto Total R$".PadRight(20, ' ') + totalItemsDiscount.ToString("#0.00").PadLeft(condensedRightSpacing, ' '));
                    }

                    // Flushes the first section with only the third flag set. PrintText passes
                    // large, bold and condensed in these three positions, so this section prints
                    // as condensed text.
                    _printerApplication.FormatPrint(ref text, list, false, false, true);                    
                    // The total gets its own FormatPrint call so it can carry the second (bold)
                    // flag together with condensed, while the lines around it stay plain.
                    list = new List<string>() { "TOTAL R$".PadRight(20, ' ') + sale.TotalValue.ToString("#0.00").PadLeft(condensedRightSpacing, ' ') };
                    _printerApplication.FormatPrint(ref text, list, false, true, true);
                    list = new List<string>();
                    
                    // Each payment line uses the group name when one is present and otherwise the
                    // payment name, mapped through ConvertFiscalPaymentName. The term name is
                    // appended after a space and cut to 9 characters. The label is padded to 27
                    // and the value to condensedRightSpacing - 7, so for labels up to 27
                    // characters the line still spans the condensed width: 27 + 29 = 56 at width
                    // 56.
                    foreach (var paymentForm in sale.Payments)
                    {
                        list.Add((ConvertFiscalPaymentName(string.IsNullOrEmpty(paymentForm.PaymentGroupName) ? paymentForm.Name : paymentForm.PaymentGroupName) + (string.IsNullOrEmpty(paymentForm.PaymentTermName) ? "" : " " + (paymentForm.PaymentTermName.Length > 9 ? paymentForm.PaymentTermName.Substring(0, 9) : paymentForm.PaymentTermName))).PadRight(27, ' ') + paymentForm.Value.ToString("#0.00").PadLeft(condensedRightSpacing - 7, ' '));
                    }

                    if (sale.ChangeValue > 0)
                    {
                        // Change appears only when positive and uses the normal 20-column label
                        // layout, not the 27-column payment layout.
                        list.Add("Troco R$".PadRight(20, ' ') + sale.ChangeValue.ToString("#0.00").PadLeft(condensedRightSpacing, ' '));
                    }

                    // Tax-coupon sales add the device serial, the emission time, the grouped
                    // access key, a Code 128 barcode and a QR code. The QR comes back as bytes, so
                    // from here on the receipt is sent as byte arrays, not as one text.
                    if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                    {
                        list.Add(linhaSimples);
                        list.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, condensedCharactersNumber));
                        list.Add(StringHelper.FillRl(sale.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"), condensedCharactersNumber));
                        // Groups the key into eleven blocks of four characters separated by
                        // spaces, so 44 characters become 54. A key shorter than 44 makes
                        // Substring throw, and the sale ends in the catch.
                        string chaveFormatada = 
                            sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " +
                            sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " +
                            sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " +
                            sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " +
                            sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " +
                            sale.CouponQueryKey.Substring(40, 4);
                        // Below 54 columns the 54-character grouped key does not fit on one line,
                        // so it is split into two 27-character lines, and the barcode is split
                        // into two codes of 22 key characters each. Wider printers print both in
                        // one piece.
                        if (condensedCharactersNumber < 54)
                        {
                            list.Add(StringHelper.FillRl(chaveFormatada.Substring(0, 27), condensedCharactersNumber));
                            list.Add(StringHelper.FillRl(chaveFormatada.Substring(27, 27), condensedCharactersNumber));

                            list.Add(StringHelper.FillRl(_printerApplication.GenerateBarcode128(sale.CouponQueryKey.Substring(0, 22)), condensedCharactersNumber));
                            list.Add(StringHelper.FillRl(_printerApplication.GenerateBarcode128(sale.CouponQueryKey.Substring(22, 22)), condensedCharactersNumber));
                        }
                        else
                        {
                            list.Add(StringHelper.FillRl(chaveFormatada, condensedCharactersNumber));
                            list.Add(StringHelper.FillRl(_printerApplication.GenerateBarcode128(sale.CouponQueryKey), condensedCharactersNumber));
                        }
                                                
                        // CouponEmissionDate goes through Convert.ToDateTime and is written as
                        // yyyyMMddHHmmss with no separators. A value that cannot be converted
                        // throws, and the sale returns false.
                        var ccee = Convert.ToDateTime(sale.CouponEmissionDate).ToString("yyyyMMddHHmmss");
                        // The QR payload joins key, timestamp, coupon total, consumer document and
                        // signature with '|'. A missing consumer leaves that field empty between
                        // two bars rather than dropping it.
                        var qrcodeText = $"{sale.CouponQueryKey}|{ccee}|{sale.CouponCfeTotalValue.ToString()}|{sale.Consumer?.CouponConsumerCpfCnpj}|{sale.CouponQrcodeSignature}";
                        // Every comma in the payload becomes a dot. This turns a decimal comma
                        // produced by the current culture's ToString into a dot, and it applies to
                        // every field, not only the total.
                        qrcodeText = qrcodeText.Replace(",", ".");

                        // Flushing here puts the whole first section and the key block into text
                        // before the conversion, so textBytes holds everything printed so far.
                        _printerApplication.FormatPrint(ref text, list, false, false, true); 
                        var textBytes = Encoding.UTF8.GetBytes(text);
                        
                        // The QR bytes are copied after the text bytes into one array, so the code
                        // prints directly after the barcode block when the array is sent.
                        var qrCode = _printerApplication.GenerateQrCodeAscii(qrcodeText);                        
                        var mergedBytes = textBytes.Length + qrCode.Length;
                        byte[] bytes = new byte[mergedBytes];
                        textBytes.CopyTo(bytes, 0);
                        qrCode.CopyTo(bytes, textBytes.Length);

                        // List and text start empty again; from here on text holds only what
                        // prints after the QR code.
                        list = new List<string>();
                        text = "";

                        // Two centered lines with the app-lookup notice follow the QR code.
                        list.Add(StringHelper.FillRl("consulte o QRCode pelo aplicativo'De Olho na Nota'", condensedCharactersNumber));
                        list.Add(StringHelper.FillRl("disponível na AppStore(Apple) e PlayStore (Android)", condensedCharactersNumber));
                        _printerApplication.FormatPrint(ref text, list, false, false, true); 
                        // Card or table codes are printed only when OrderCheckCodes is not empty.
                        if (!string.IsNullOrEmpty(sale.OrderCheckCodes))
                        {
                            list = new List<string>() { $"CARTOES/MESAS: {sale.OrderCheckCodes}" };
                            _printerApplication.FormatPrint(ref text, list, false, false, true); 
                        }
                        if (!string.IsNullOrEmpty(sale.Observation))
                        {
                            // The observation block frames Observation and IbptMessage between two
                            // rules. It is printed only when Observation is not empty, even if
                            // IbptMessage has text.
                            list = new List<string> { linhaSimples, "OBSERVACOES CONTRIBUINTE", sale.Observation, sale.IbptMessage, linhaSimples };
                            _printerApplication.FormatPrint(ref text, list, false, false, true); 
                        }
                        // A password order prints the password and, when known, the consumer name
                        // with only the first flag set. Without a password, the name alone is
                        // printed the same way.
                        if (!string.IsNullOrEmpty(sale.PasswordOrder))
                        {
                            list = new List<string>() { $"***SENHA: {sale.PasswordOrder}" };
                            if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                                list.Add($"***NOME: {sale.Consumer?.ConsumerName}");

                            _printerApplication.FormatPrint(ref text, list, true);
                        }
                        else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                        {
                            list = new List<string>() { $"***NOME: {sale.Consumer?.ConsumerName}" };
                            _printerApplication.FormatPrint(ref text, list, true);
                        }

                        list = new List<string>();
                        // Footer, Guilhotine entries and the drawer entry are appended to one list
                        // before the flush, so the drawer entry comes after the footer's
                        // Guilhotine entries.
                        PrintFooter(headerInformation.Footer, true, ref list);
                        _printerApplication.OpenDrawer(ref list);
                        _printerApplication.FormatPrint(ref text, list, false, false, true); 
                        
                        // Send order matters: first the section that ends with the QR bytes, then
                        // a single-space line, then the remaining text. Swapping them would print
                        // the footer before the key and the QR code.
                        _printerApplication.SendPrintByteArray(bytes);
                        _printerApplication.SendPrintString(new List<string>() { " " });
                        _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                        
                    }
                    else
                    {
                        // Orders and managerial receipts have no binary part, so everything
                        // accumulates in text and is sent once at the end.
                        _printerApplication.FormatPrint(ref text, list, false, false, true);
                        if (!string.IsNullOrEmpty(sale.OrderCheckCodes))
                        {
                            list = new List<string>() { $"CARTOES/MESAS: {sale.OrderCheckCodes}" };
                            _printerApplication.FormatPrint(ref text, list, false, false, true); 
                        }
                        if (!string.IsNullOrEmpty(sale.Observation))
                        {
                            list = new List<string> { linhaSimples, "OBSERVACOES CONTRIBUINTE", sale.Observation, sale.IbptMessage, linhaSimples };
                            _printerApplication.FormatPrint(ref text, list, false, false, true);
                        }
                        if (!string.IsNullOrEmpty(sale.PasswordOrder))
                        {
                            list = new List<string>() { $"***SENHA: {sale.PasswordOrder}" };
                            if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                                list.Add("***NOME: " + sale.Consumer?.ConsumerName);
                            // The password and name lines use the first flag alone, the same style
                            // as the coupon path.
                            _printerApplication.FormatPrint(ref text, list, true);
                        }
                        else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                        {
                            list = new List<string>() { $"***NOME: {sale.Consumer?.ConsumerName}" };
                            _printerApplication.FormatPrint(ref text, list, true);
                        }
                        // Orders get one more centered line asking the customer to request the
                        // fiscal coupon.
                        if (sale.IsOrder)
                        {
                            list = new List<string>() { StringHelper.FillRl("(Solicite seu cupom fiscal)", condensedCharactersNumber) };
                            _printerApplication.FormatPrint(ref text, list, false, false, true);
                        }

                        list = new List<string>();
                        PrintFooter(headerInformation.Footer, true, ref list);
                        // Here the drawer entry is added through the device service directly
                        // rather than through the application wrapper used in the coupon path.
                        _ethernetWinPrinterService.OpenDrawer(ref list);
                        _printerApplication.FormatPrint(ref text, list, false, false, true);
                        _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                    }

                    // The promotion slip reuses the current configuration and the open connection,
                    // so it has to run before CloseConnection.
                    if (sale.DiscountPromotionalValue > 0)
                    {
                        PrintPromotion(headerInformation, sale.DiscountPromotionalValue);
                    }
                    _printerApplication.CloseConnection();

                    // True means the data was handed to the printer application; the method does
                    // not read any result back from the send calls.
                    return Task.FromResult(true);
                }

                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                // Logs the exception with the footer's POS code and the method name, then reports
                // failure as false.
                _logService.LogException(ex, headerInformation.Footer.PosCode, nameof(PrintSale));
                return Task.FromResult(false);
            }

        }


        /// <summary>
        /// Prints the consumer fiscal document: header, item rows, totals, payments, document
        /// number and series, lookup URL, authorization, access key, consumer, a QR code built from
        /// sale.QrCode, the IBPT message and the footer. It configures and connects by itself, and
        /// unlike PrintSale it also calls CloseConnection when the connection fails to open.
        /// </summary>
        public Task<bool> PrintSaleNfce(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                ConfigureEthernetWinPrinter(headerInformation.Header.TradingName);

                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    var condensedRightSpacing = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberCondensed - 20;
                    // All widths here are condensed widths; the header below is also condensed.
                    var condensedCharactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberCondensed;
                    var linhaSimples = "".PadRight(condensedCharactersNumber, '-');
                    List<string> list = new List<string>();
                    var text = "";
                    PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref list);
                    // Centers the 18-character title by hand. At width 56, (56 - 21) / 2 + 21 =
                    // 38, so PadLeft adds 20 spaces and PadRight fills the rest of the line to 56.
                    list.Add("DOCUMENTO AUXILIAR".PadLeft(((condensedCharactersNumber - 21) / 2) + 21, ' ').PadRight(condensedCharactersNumber, ' '));
                    // This title line is centered in a fixed 57 columns rather than the configured
                    // condensed width.
                    list.Add(StringHelper.FillRl("DA NOTA FISCAL DE CONSUMIDOR ELETRONICA", 57));
                    list.Add(linhaSimples);
                    list.Add("# | COD | DESC | QTD  | UN | VL UN R$  |  VL ITEM R$");
                    
                    // Columns are measured exactly as in PrintSale: each size grows to the widest
                    // value, and the description column shrinks to what the fixed columns leave.
                    int itensCont = 0;
                    var condensedLeftSpacing = condensedCharactersNumber;
                    int barcodeSize = 0;
                    int quantityPadSize = 0;
                    int sellValuePadSize = 0;
                    int totalValueSize = 0;
                    

                    foreach (var item in sale.Items)
                    {
                        if (item.Barcode.Length > barcodeSize)
                        {
                            barcodeSize = item.Barcode.Length + 1;
                        }

                        if (item.Quantity.ToString("#0.000").Length > quantityPadSize)
                        {
                            quantityPadSize = item.Quantity.ToString("#0.000").Length;
                        }

                        if (item.SellValue.ToString("#0.00").Length > sellValuePadSize)
                        {
                            sellValuePadSize = item.SellValue.ToString("#0.00").Length;
                        }

                        if (item.TotalValue.ToString("#0.00").Length > totalValueSize)
                        {
                            totalValueSize = item.TotalValue.ToString("#0.00").Length;
                        }

                        // Same description-width rule as PrintSale: the condensed width minus
                        // barcode, quantity, price, total and the 12 fixed spacer and counter
                        // columns.
                        if ((condensedCharactersNumber - (barcodeSize + quantityPadSize + sellValuePadSize + 2 + totalValueSize + 4 + 4)) < condensedLeftSpacing)
                        {
                            condensedLeftSpacing = condensedCharactersNumber - (barcodeSize + quantityPadSize + sellValuePadSize + 2 + totalValueSize + 4 + 4);
                        }
                    }

                    int totalItemColumn = condensedLeftSpacing + barcodeSize + quantityPadSize + sellValuePadSize + 2 + totalValueSize + 4 + 4;
                    double totalItemsDiscount = 0;

                    foreach (var item in sale.Items)
                    {
                        itensCont++;

                        if (totalItemColumn <= condensedCharactersNumber)
                        {
                            // Names are cut or padded to the description column so the numeric
                            // columns align under the heading.
                            var descriptionCut = item.ProductName.Length > condensedLeftSpacing ? item.ProductName.Substring(0, condensedLeftSpacing) : item.ProductName;
                            list.Add(itensCont.ToString("000") + " " + item.Barcode.PadRight(barcodeSize, ' ') + descriptionCut.PadRight(condensedLeftSpacing, ' ') + " " + item.Quantity.ToString("#0.000").PadLeft(quantityPadSize,' ') + "x" + item.ProductUnitAcronym + " " + item.SellValue.ToString("#0.00").PadLeft(sellValuePadSize, ' ') + " " + item.TotalValue.ToString("#0.00").PadLeft(totalValueSize, ' '));
                        }
                        else
                        {
                            list.Add(itensCont.ToString("000") + " " + item.Barcode.PadRight(barcodeSize, ' ') + item.ProductName.PadRight(condensedLeftSpacing, ' '));
                            list.Add("".PadLeft(condensedCharactersNumber - quantityPadSize - 4 - sellValuePadSize - 1 - totalValueSize, ' ') + item.Quantity.ToString("N").PadLeft(quantityPadSize, ' ') + "x" + item.ProductUnitAcronym + " " + item.SellValue.ToString("#0.00").PadLeft(sellValuePadSize, ' ') + " " + item.TotalValue.ToString("#0.00").PadLeft(totalValueSize, ' '));
                        }

                        if (item.Discount > 0)
                        {
                            // Item discounts are printed under their rows with the 20-column label
                            // layout.
                            list.Add(("Desconto item " + itensCont.ToString("000") + ": ").PadRight(20, ' ') + item.Discount.ToString("#0.00").PadLeft(condensedRightSpacing, ' '));
                        }
                    }
                                        
                    // Shows the number of item rows, sale.Items.Count, instead of a gross value,
                    // right-aligned in condensedRightSpacing.
                    list.Add("QTD. TOTAL DE ITENS".PadRight(20, ' ') + sale.Items.Count.ToString().PadLeft(condensedRightSpacing, ' '));

                    if (sale.AdditionValue > 0)
                    {
                        list.Add("[+] Acrescimo:".PadRight(20, ' ') + sale.AdditionValue.ToString("#0.00").PadLeft(condensedRightSpacing, ' '));
                    }

                    // Sale and promotional discounts print together; the combined line appears
                    // only when totalItemsDiscount is positive.
                    if (sale.DiscountValue > 0 || sale.DiscountPromotionalValue > 0)
                    {
                        list.Add("DESCONTO R$".PadRight(20, ' ') + (sale.DiscountValue + sale.DiscountPromotionalValue).ToString("#0.00").PadLeft(condensedRightSpacing, ' '));
                        if (totalItemsDiscount > 0)
                        {
                            list.Add("Desconto Total R$".PadRight(20, ' ') + (sale.DiscountValue + sale.DiscountPromotionalValue + totalItemsDiscount).ToString("#0.00").PadLeft(condensedRightSpacing, ' '));
                        }
                    }
                    else if (totalItemsDiscount > 0)
                    {
                        list.Add("Desconto Total R$".PadRight(20, ' ') + totalItemsDiscount.ToString("#0.00").PadLeft(condensedRightSpacing, ' '));
                    }

                    // Flushes the items and discounts as condensed text before the total gets its
                    // own bold FormatPrint call.
                    _printerApplication.FormatPrint(ref text, list, false, false, true);

                    list = new List<string>() { "VALOR TOTAL R$".PadRight(20, ' ') + sale.TotalValue.ToString("#0.00").PadLeft(condensedRightSpacing, ' ') };
                    _printerApplication.FormatPrint(ref text, list, false, true, true);

                    // The payment table starts with its own heading, padded to the same 20 plus
                    // condensedRightSpacing columns as the value lines.
                    list = new List<string>() { "FORMA PAGAMENTO ".PadRight(20, ' ') + "Valor Pago".PadLeft(condensedRightSpacing, ' ') };
                    foreach (var paymentForm in sale.Payments)
                    {
                        // Payment names are mapped through ConvertFiscalPaymentName, and terms are
                        // cut to 9 characters, as in PrintSale.
                        list.Add((ConvertFiscalPaymentName(string.IsNullOrEmpty(paymentForm.PaymentGroupName) ? paymentForm.Name : paymentForm.PaymentGroupName) + (string.IsNullOrEmpty(paymentForm.PaymentTermName) ? "" : " " + (paymentForm.PaymentTermName.Length > 9 ? paymentForm.PaymentTermName.Substring(0, 9) : paymentForm.PaymentTermName))).PadRight(27, ' ') + paymentForm.Value.ToString("#0.00").PadLeft(condensedRightSpacing - 7, ' '));
                    }

                    if (sale.ChangeValue > 0)
                    {
                        list.Add("Troco R$".PadRight(20, ' ') + sale.ChangeValue.ToString("#0.00").PadLeft(condensedRightSpacing, ' '));
                    }

                    list.Add(linhaSimples);

                    // A document issued in contingency gets a centered notice block here, and
                    // later it skips the authorization protocol lines.
                    if (sale.Contingencia)
                    {
                        list.Add(StringHelper.FillRl("EMITIDA  EM  CONTINGÊNCIA", 57));
                        list.Add(StringHelper.FillRl("Pendente de autorizacao", 57));
                        list.Add(linhaSimples);
                    }

                    // Receipt number and series are printed unpadded here, unlike the cancellation
                    // slip, which zero-pads them.
                    list.Add(StringHelper.FillRl("NFC-e n: " + sale.NfceReceiptNumber.ToString() + " Serie: " + sale.NfceReceiptSeries, condensedCharactersNumber));
                    // Emission date uses DateTime.ToString's default format for the current
                    // culture.
                    list.Add(StringHelper.FillRl("Emissao: " + sale.EmissionDate.ToString(), condensedCharactersNumber));
                    list.Add(StringHelper.FillRl("Consulte pela chave de acesso em", condensedCharactersNumber));

                    // A lookup URL longer than the width is split once: the first width
                    // characters, then the remainder on a second line. For example, 70 characters
                    // at width 56 become 56 and 14. A remainder longer than the width is not split
                    // again, and a null URL throws.
                    if (sale.UrlConsultaNfce.Length > condensedCharactersNumber) {
                        list.Add(StringHelper.FillRl(sale.UrlConsultaNfce.Substring(0, condensedCharactersNumber), condensedCharactersNumber));
                        list.Add(StringHelper.FillRl(sale.UrlConsultaNfce.Substring(condensedCharactersNumber, sale.UrlConsultaNfce.Length - condensedCharactersNumber), condensedCharactersNumber));
                    } else {
                        list.Add(sale.UrlConsultaNfce);
                    }
                    if (!sale.Contingencia) {
                        // The protocol and the authorization time are printed only for documents
                        // that were not issued in contingency.
                        list.Add(StringHelper.FillRl("Protocolo de autorizacao: " + sale.ProtocoloAut, condensedCharactersNumber));
                        list.Add(StringHelper.FillRl(sale.DataHoraAut, condensedCharactersNumber));
                    }

                    // Flushes the pending lines, then prints the access-key heading alone with the
                    // bold flag.
                    _printerApplication.FormatPrint(ref text, list, false, false, true);
                    list = new List<string>() { StringHelper.FillRl("CHAVE DE ACESSO", condensedCharactersNumber) };
                    _printerApplication.FormatPrint(ref text, list, false, true, true);

                    list = new List<string>();

                    // The key is grouped into eleven four-character blocks and always split into
                    // two 27-character lines here, whatever the width.
                    var chaveFormatada = 
                        sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " +
                        sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " +
                        sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " +
                        sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " +
                        sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " +
                        sale.CouponQueryKey.Substring(40, 4);
                    list.Add(StringHelper.FillRl(chaveFormatada.Substring(0, 27), condensedCharactersNumber));
                    list.Add(StringHelper.FillRl(chaveFormatada.Substring(27, 27), condensedCharactersNumber));

                    list.Add(linhaSimples);

                    // Prints the consumer's document when present; otherwise it prints the
                    // centered unidentified-consumer line.
                    if (!string.IsNullOrEmpty(sale.Consumer?.CouponConsumerCpfCnpj))
                    {
                        list.Add("CNPJ ou CPF ou Id. Estrangeiro: " + sale.Consumer?.CouponConsumerCpfCnpj);
                    }
                    else
                    {
                        list.Add(StringHelper.FillRl("CONSUMIDOR NAO IDENTIFICADO", condensedCharactersNumber));
                    }

                    list.Add(linhaSimples);
                    list.Add(StringHelper.FillRl("Consulta via leitor de QR Code", condensedCharactersNumber));
                    // The string returned by InitiatesCentering is added as the last text line, so
                    // it directly precedes the QR bytes appended below.
                    list.Add(_printerApplication.InitiatesCentering());

                    _printerApplication.FormatPrint(ref text, list, false, false, true);
                    // Everything up to the QR code is converted now, because text is reset right
                    // after the QR bytes are merged.
                    var textBytes = Encoding.UTF8.GetBytes(text);

                    // The QR payload arrives ready-built in sale.QrCode, and only commas are
                    // replaced. A null QrCode throws on Replace, and the method returns false.
                    var qrcodeText = sale.QrCode;
                    qrcodeText = qrcodeText.Replace(",", ".");
                    var qrCode = _printerApplication.GenerateQrCodeAscii(qrcodeText);                                         
                    var mergedBytes = textBytes.Length + qrCode.Length;
                    byte[] bytes = new byte[mergedBytes];
                    textBytes.CopyTo(bytes, 0);
                    qrCode.CopyTo(bytes, textBytes.Length);

                    list = new List<string>();
                    text = "";
                    
                    // A blank line and a rule start the section that prints after the QR code.
                    list.Add("");
                    list.Add(linhaSimples);

                    var nfceMessage = sale.IbptMessage;
                    if (!string.IsNullOrEmpty(nfceMessage))
                    {
                        list.Add(nfceMessage);
                    }

                    // Pending lines are flushed first in the plain condensed style, so only the
                    // password and name lines get the bold flag.
                    if (!string.IsNullOrEmpty(sale.PasswordOrder))
                    {
                        _printerApplication.FormatPrint(ref text, list, false, false, true); 
                        list = new List<string>() { $"***SENHA: {sale.PasswordOrder}" };
                        if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                            list.Add("***NOME: " + sale.Consumer?.ConsumerName);
                        _printerApplication.FormatPrint(ref text, list, false, true, true);
                        list = new List<string>();
                    }
                    else if (!string.IsNullOrEmpty(sale.Consumer?.ConsumerName))
                    {
                        // The name-only case flushes the same way but prints the name with the
                        // first flag instead of bold.
                        _printerApplication.FormatPrint(ref text, list, false, false, true);
                        list = new List<string>() { $"***NOME: {sale.Consumer?.ConsumerName}" };
                        _printerApplication.FormatPrint(ref text, list, true);
                        list = new List<string>();
                    }
                    
                    // Footer, Guilhotine entries and the drawer entry close the second part of the
                    // document.
                    PrintFooter(headerInformation.Footer, true, ref list);
                    _printerApplication.OpenDrawer(ref list);
                    _printerApplication.FormatPrint(ref text, list, false, false, true); 
                    
                    // The first array carries everything up to and including the QR code. The
                    // second carries the IBPT message, password or name, footer, Guilhotine
                    // entries and drawer entry.
                    _printerApplication.SendPrintByteArray(bytes);
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));

                    // The promotion slip prints on the same open connection before it is closed.
                    if (sale.DiscountPromotionalValue > 0)
                    {
                        PrintPromotion(headerInformation, sale.DiscountPromotionalValue);
                    }

                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);
                }

                // Closed even though opening failed, then false is returned without logging.
                _printerApplication.CloseConnection();
                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                // Logged with the footer's POS code and this method's name, so it can be told
                // apart from PrintSale failures.
                _logService.LogException(ex, headerInformation.Footer.PosCode, nameof(PrintSaleNfce));
                return Task.FromResult(false);
            }

        }

        /// <summary>
        /// Prints a cancellation receipt. Non-order sales with a fiscal series go to
        /// PrintSaleNfceCanceled. Tax-coupon cancellations print the coupon data twice, each copy
        /// with key, barcode and QR code, merged into one byte array. Other cancellations print the
        /// order number, emission time, total and footer as plain text.
        /// </summary>
        public Task<bool> PrintCancelSale(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                // This path is chosen by NfceReceiptSeries, whereas PrintSale chooses its fiscal
                // path by ProtocoloAut, so a sale with a series but no protocol still takes the
                // fiscal cancellation here.
                if (!string.IsNullOrEmpty(sale.NfceReceiptSeries) && !sale.IsOrder)
                {
                    return PrintSaleNfceCanceled(headerInformation, sale);
                }

                ConfigureEthernetWinPrinter(headerInformation.Header.TradingName);
                // Read after the configure call; all cancellation lines use the condensed width.
                var condensedCharactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberCondensed;
                
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    var linhaSimples = "".PadRight(condensedCharactersNumber, '-');
                    List<string> list = new List<string>();
                    var text = "";
                    PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref list);
                    
                    if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                    {
                        list.Add(StringHelper.FillRl("Extrato No. " + sale.CfeNumber, condensedCharactersNumber));
                        list.Add(StringHelper.FillRl("CUPOM FISCAL ELETRONICO - SAT", condensedCharactersNumber));
                        list.Add(StringHelper.FillRl("CANCELAMENTO", condensedCharactersNumber));
                        list.Add(linhaSimples);
                        list.Add(StringHelper.FillRl("DADOS DO CUPOM FISCAL ELETRONICO CANCELADO", condensedCharactersNumber));
                        // The consumer document line is printed even when the document is empty,
                        // leaving only the label.
                        list.Add(StringHelper.FillRl("CPF / CNPJ do Consumidor: " + sale.Consumer?.CouponConsumerCpfCnpj, condensedCharactersNumber));
                    }
                    else
                    {
                        // Non-coupon cancellations show the order number and the emission time in
                        // parentheses.
                        list.Add(StringHelper.FillRl("CANCELAMENTO PEDIDO: " + sale.CfeNumber, condensedCharactersNumber));
                        list.Add(
                            StringHelper.FillRl("( " + sale.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss") + " )",
                                condensedCharactersNumber));
                    }

                    // The total prints centered with #0.00, then a blank line separates it from
                    // the coupon data.
                    list.Add(StringHelper.FillRl("TOTAL R$: " + sale.TotalValue.ToString("#0.00"), condensedCharactersNumber));
                    list.Add(""); 
                    if (!string.IsNullOrEmpty(sale.CouponQueryKey))
                    {
                        list.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, condensedCharactersNumber));
                        // CouponEmissionDate is converted with Convert.ToDateTime; a value that
                        // cannot be parsed throws, and the cancellation returns false.
                        list.Add(StringHelper.FillRl(Convert.ToDateTime(sale.CouponEmissionDate).ToString("dd/MM/yyyy HH:mm:ss"), condensedCharactersNumber));
                        var chaveFormatada = 
                            sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " +
                            sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " +
                            sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " +
                            sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " +
                            sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " +
                            sale.CouponQueryKey.Substring(40, 4);
                        // Same width rule as the sale: below 54 columns the grouped key and the
                        // barcode are each split in two.
                        if (condensedCharactersNumber < 54)
                        {
                            list.Add(StringHelper.FillRl(chaveFormatada.Substring(0, 27), condensedCharactersNumber));
                            list.Add(StringHelper.FillRl(chaveFormatada.Substring(27, 27), condensedCharactersNumber));
                            list.Add(StringHelper.FillRl(_printerApplication.GenerateBarcode128(sale.CouponQueryKey.Substring(0, 22)),condensedCharactersNumber));
                            list.Add(StringHelper.FillRl(_printerApplication.GenerateBarcode128(sale.CouponQueryKey.Substring(22, 22)), condensedCharactersNumber));
                        }
                        else
                        {
                            list.Add(StringHelper.FillRl(chaveFormatada, condensedCharactersNumber));                                                        
                            list.Add(StringHelper.FillRl(_printerApplication.GenerateBarcode128(sale.CouponQueryKey),condensedCharactersNumber));
                        }                        
                        // Flushes the first copy of the coupon data so it can be converted to
                        // bytes before the first QR code.
                        _printerApplication.FormatPrint(ref text, list, false, false, true); 

                        var textBytes = Encoding.UTF8.GetBytes(text);                        
                        
                        // The same QR payload as the sale receipt: key, timestamp, total, consumer
                        // document and signature joined by '|', with commas turned into dots.
                        var ccee = Convert.ToDateTime(sale.CouponEmissionDate).ToString("yyyyMMddHHmmss");
                        var qrcodeText = $"{sale.CouponQueryKey}|{ccee}|{sale.CouponCfeTotalValue.ToString()}|{sale.Consumer?.CouponConsumerCpfCnpj}|{sale.CouponQrcodeSignature}";
                        qrcodeText = qrcodeText.Replace(",", ".");

                        var qrCode = _printerApplication.GenerateQrCodeAscii(qrcodeText);
                        
                        // bytes holds the first section followed by the first QR code.
                        var mergedBytes = textBytes.Length + qrCode.Length;
                        byte[] bytes = new byte[mergedBytes];
                        textBytes.CopyTo(bytes, 0);
                        qrCode.CopyTo(bytes, textBytes.Length);

                        list = new List<string>();
                        text = "";
                        // Text restarts with the app-lookup lines, then a second block with the
                        // cancelled coupon's data.
                        list.Add(StringHelper.FillRl("Consulte o QR Code pelo aplicativo 'De Olho na Nota'",condensedCharactersNumber));
                        list.Add(StringHelper.FillRl("disponível na AppStore(Apple) e PlayStore (Android)", condensedCharactersNumber));
                        list.Add(linhaSimples);

                        list.Add(StringHelper.FillRl("DADOS DO CUPOM FISCAL ELETRONICO CANCELADO", condensedCharactersNumber));
                        list.Add(StringHelper.FillRl("Sat No. " + headerInformation.SatDeviceSerialNumber, condensedCharactersNumber));
                        list.Add(StringHelper.FillRl(Convert.ToDateTime(sale.CouponEmissionDate).ToString("dd/MM/yyyy HH:mm:ss"), condensedCharactersNumber));
                        if (condensedCharactersNumber < 54)
                        {
                            list.Add(StringHelper.FillRl(chaveFormatada.Substring(0, 27), condensedCharactersNumber));
                            list.Add(StringHelper.FillRl(chaveFormatada.Substring(27, 27), condensedCharactersNumber));
                            list.Add(StringHelper.FillRl(_printerApplication.GenerateBarcode128(sale.CouponQueryKey.Substring(0, 22)),condensedCharactersNumber));
                            list.Add(StringHelper.FillRl(_printerApplication.GenerateBarcode128(sale.CouponQueryKey.Substring(22, 22)), condensedCharactersNumber));
                        }
                        else
                        {
                            list.Add(StringHelper.FillRl(chaveFormatada, condensedCharactersNumber));                            
                            list.Add(StringHelper.FillRl(_printerApplication.GenerateBarcode128(sale.CouponQueryKey),condensedCharactersNumber));
                        }
                        _printerApplication.FormatPrint(ref text, list, false, false, true);

                        // textBytes is reused for the second key block; text was reset above, so
                        // it holds only that block.
                        textBytes = Encoding.UTF8.GetBytes(text);

                        // Rebuilt from the same fields, so the second QR code carries the same
                        // payload as the first.
                        qrcodeText = $"{sale.CouponQueryKey}|{ccee}|{sale.CouponCfeTotalValue.ToString()}|{sale.Consumer?.CouponConsumerCpfCnpj}|{sale.CouponQrcodeSignature}";
                        qrcodeText = qrcodeText.Replace(",", ".");

                        qrCode = _printerApplication.GenerateQrCodeAscii(qrcodeText);
                        
                        // bytes2 holds the first section, then the second text block, then the
                        // second QR code; the offsets 0, bytes.Length and bytes.Length +
                        // textBytes.Length keep them in that order.
                        mergedBytes = textBytes.Length + qrCode.Length + bytes.Length;
                        byte[] bytes2 = new byte[mergedBytes];
                        bytes.CopyTo(bytes2, 0);
                        textBytes.CopyTo(bytes2, bytes.Length);
                        qrCode.CopyTo(bytes2, bytes.Length + textBytes.Length);

                        list = new List<string>();
                        text = "";
                        list.Add(StringHelper.FillRl("Consulte o QR Code pelo aplicativo 'De Olho na Nota'",condensedCharactersNumber));
                        list.Add(StringHelper.FillRl("disponível na AppStore(Apple) e PlayStore (Android)",condensedCharactersNumber));
                        // The closing part has the lookup lines, footer, Guilhotine entries and
                        // drawer entry, formatted as condensed text.
                        PrintFooter(headerInformation.Footer, true, ref list);
                        _printerApplication.OpenDrawer(ref list);
                        _printerApplication.FormatPrint(ref text, list, false, false, true); 
                        textBytes = Encoding.UTF8.GetBytes(text);
                        // bytes3 appends the closing text to bytes2, so a single
                        // SendPrintByteArray call carries the whole receipt, including both QR
                        // codes.
                        mergedBytes = textBytes.Length + bytes2.Length;
                        byte[] bytes3 = new byte[mergedBytes];
                        bytes2.CopyTo(bytes3, 0);
                        textBytes.CopyTo(bytes3, bytes2.Length);
                        _printerApplication.SendPrintByteArray(bytes3);
                    }
                    else
                    {
                        // Non-coupon cancellations have no binary part. As on PrintSale's order
                        // path, the drawer entry comes from the device service directly.
                        PrintFooter(headerInformation.Footer, true, ref list);
                        _ethernetWinPrinterService.OpenDrawer(ref list);
                        _printerApplication.FormatPrint(ref text, list, false, false, true); 
                        _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                    }
                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);
                    
                }

                // A failed connection returns false without closing or logging.
                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, headerInformation.Footer.PosCode, nameof(PrintCancelSale));
                return Task.FromResult(false);
            }
        }


        /// <summary>
        /// Prints a short fiscal cancellation slip: header, a bold title, number, series and time,
        /// a bold access-key heading, the key on two 27-character lines, and the footer, all sent
        /// as one text.
        /// </summary>
        private Task<bool> PrintSaleNfceCanceled(HeaderInformation headerInformation, Sale sale)
        {
            try
            {
                ConfigureEthernetWinPrinter(headerInformation.Header.TradingName);

                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    List<string> lista = new List<string>();
                    var text = "";
                    var condensedCharactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberCondensed;
                    PrintHeader(headerInformation.Header, headerInformation.EmissionDate, true, ref lista);

                    // The header is flushed alone with the condensed flag so the title after it
                    // can carry bold as well.
                    _printerApplication.FormatPrint(ref text, lista, false, false, true); 
                    lista = new List<string>() {StringHelper.FillRl("CANCELAMENTO DE VENDA", condensedCharactersNumber )}; 
                    _printerApplication.FormatPrint(ref text, lista, false, true, true); 
                    
                    lista = new List<string>();
                    // The number is zero-padded to 9 digits and the series to 3. For example,
                    // receipt 123 with series 1 prints as 000000123 and 001. The date uses a
                    // two-digit year without seconds.
                    lista.Add("Numero: " + sale.NfceReceiptNumber.ToString().PadLeft(9, '0') + " Serie: " +
                              sale.NfceReceiptSeries.PadLeft(3, '0') + " Data/Hora: " +
                              sale.EmissionDate.ToString("dd/MM/yy HH:mm"));
                    _printerApplication.FormatPrint(ref text, lista, false, false, true); 
                    lista = new List<string>() { StringHelper.FillRl("CHAVE DE ACESSO",condensedCharactersNumber) }; 
                    _printerApplication.FormatPrint(ref text, lista, false, true, true);
                    lista = new List<string>();
                    // The key must hold at least 44 characters; a shorter key makes Substring
                    // throw, and the slip returns false.
                    var chaveFormatada = 
                        sale.CouponQueryKey.Substring(0, 4) + " " + sale.CouponQueryKey.Substring(4, 4) + " " +
                        sale.CouponQueryKey.Substring(8, 4) + " " + sale.CouponQueryKey.Substring(12, 4) + " " +
                        sale.CouponQueryKey.Substring(16, 4) + " " + sale.CouponQueryKey.Substring(20, 4) + " " +
                        sale.CouponQueryKey.Substring(24, 4) + " " + sale.CouponQueryKey.Substring(28, 4) + " " +
                        sale.CouponQueryKey.Substring(32, 4) + " " + sale.CouponQueryKey.Substring(36, 4) + " " +
                        sale.CouponQueryKey.Substring(40, 4);
                    lista.Add(StringHelper.FillRl(chaveFormatada.Substring(0, 27), condensedCharactersNumber));
                    lista.Add(StringHelper.FillRl(chaveFormatada.Substring(27, 27), condensedCharactersNumber));                    
                    PrintFooter(headerInformation.Footer, true, ref lista);
                    _printerApplication.FormatPrint(ref text, lista, false, false, true); 
                    // No QR code here, so the text alone is sent.
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));

                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);
                }

                _printerApplication.CloseConnection();
                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, headerInformation.Footer.PosCode, "PrintCancelNfceSale");
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a cash-opening slip in the default width with the value and the footer, followed
        /// by the drawer entry.
        /// </summary>
        public Task<bool> PrintCashierOpening(HeaderInformation headerInformation, double value)
        {
            try
            {
                ConfigureEthernetWinPrinter(headerInformation.Header.TradingName);

                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    List<string> list = new List<string>();
                    var text = "";
                    // The false argument selects the default width and spacings for the header.
                    PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref list);
                    list.Add("");
                    // The label is padded to LeftSpacing, and ' R$ ' plus the value is padded left
                    // to RightSpacing, so the line spans LeftSpacing + RightSpacing columns. With
                    // the spacings 23 and 19 set in the name-matched fallback branch, that is 42,
                    // the default width used there.
                    list.Add("Suprimento: DINHEIRO".PadRight(_ethernetWinPrinterService.PrinterConfiguration.LeftSpacing, ' ') + (" R$ " + value.ToString("#0.00")).PadLeft(_ethernetWinPrinterService.PrinterConfiguration.RightSpacing, ' '));
                    list.Add("");                  

                    PrintFooter(headerInformation.Footer, false, ref list);
                    _printerApplication.OpenDrawer(ref list);
                    // Called without flags, so FormatPrint uses its own defaults for all three
                    // style arguments.
                    _printerApplication.FormatPrint(ref text, list);
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);                    
                }

                // Closed after a failed open, then false without logging.
                _printerApplication.CloseConnection();
                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, headerInformation.Footer.PosCode, nameof(PrintCashierOpening));
                return Task.FromResult(false);
            }
        }
    
        /// <summary>
        /// Prints the cashier closure in the default width. It contains totals, an optional
        /// detailed section, the values the operator reported, an optional differences section, an
        /// optional items summary grouped by classification, and the footer. When customer-credit
        /// payments exist, a second closure prints on the same connection before it closes.
        /// </summary>
        public Task<bool> PrintCashierClosure(CashierClosureRequestModel cashierClosureRequest)
        {
            try
            {
                ConfigureEthernetWinPrinter(cashierClosureRequest.Header.TradingName);
                // Default width for the whole closure; the condensed width is not used in this
                // method.
                var charactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;

                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    List<string> list = new List<string>();
                    var text = "";

                    // The first word of OperatorName plus the login in parentheses. A null
                    // OperatorName leaves only ' (login)', because string concatenation treats
                    // null as empty.
                    var operatorName = cashierClosureRequest.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + cashierClosureRequest.Footer.OperatorLogin + ")";
                    PrintHeader(cashierClosureRequest.Header, cashierClosureRequest.EmissionDate, false, ref list);

                    list.Add("".PadRight(charactersNumber, '*'));
                    list.Add(StringHelper.FillRl(cashierClosureRequest.Header.TradingName, charactersNumber));
                    list.Add("".PadRight(charactersNumber, '*'));
                    list.Add(StringHelper.FillRl("Fechamento Cego de Caixa", charactersNumber));
                    list.Add("".PadRight(charactersNumber, '='));
                    list.Add($"POS: {cashierClosureRequest.Footer.PosCode}");
                    list.Add($"Dt. Emissao: {cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")}");
                    list.Add($"Dt. Abertura: {cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy")}");
                    list.Add($"Dt. Movimento Ref.: {cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy")}");
                    list.Add($"Operador: {operatorName}");
                    list.Add("".PadRight(charactersNumber, '-'));
                    list.Add(StringHelper.FillRl("Totalizadores", charactersNumber));
                    list.Add("".PadRight(charactersNumber, '-'));
                    // A value of zero or below prints as a plain '0' instead of the padded
                    // #,##0.00 form, so such lines are shorter than the others.
                    string valueSalesCanceledLine = cashierClosureRequest.CashierClosure.TotalValueSalesCanceled > 0
                        ? cashierClosureRequest.CashierClosure.TotalValueSalesCanceled.ToString("#,##0.00").PadLeft(10, ' ')
                        : "0";
                    string valueDiscountLine = cashierClosureRequest.CashierClosure.TotalDiscountValue > 0
                        ? cashierClosureRequest.CashierClosure.TotalDiscountValue.ToString("#,##0.00").PadLeft(10, ' ')
                        : "0";
                    list.Add($"Descontos...............: {valueDiscountLine} R$");
                    list.Add($"Cancelamentos de Cupons.: {valueSalesCanceledLine} R$");
                    list.Add($"Qtd Cupons Cancelados...: {cashierClosureRequest.CashierClosure.TotalSalesCanceled.ToString()}");

                    // Detailed closings add the per-payment system values, the drawer total and
                    // the revenue breakdown.
                    if (cashierClosureRequest.IsPosDetailedClosing)
                    {
                        var list1 = new List<string>();
                        foreach (var payment in cashierClosureRequest.CashierClosure.Payments)
                        {
                            var paymentFormName = payment.Name;
                            var valor = payment.Value.ToString("#,##0.00").PadLeft(10, ' ');

                            // '+ ' and the name dot-padded to 22 keep the colon in one column for
                            // names up to 22 characters; longer names push it to the right.
                            paymentFormName = "+ " + paymentFormName.PadRight(22, '.');
                            list1.Add($"{paymentFormName}: {valor} R$");
                        }

                        // The detail heading and rules appear only when at least one payment line
                        // was built.
                        if (list1.Count > 0)
                        {
                            list.Add("".PadRight(charactersNumber, '-'));
                            list.Add(StringHelper.FillRl("Detalhamento", charactersNumber));
                            list.Add("".PadRight(charactersNumber, '-'));
                            list.AddRange(list1);
                        }

                        list.Add("");
                        // The drawer total is printed from TotalValueDrawer, not summed from the
                        // payments above.
                        string netValueLine = cashierClosureRequest.CashierClosure.TotalValueDrawer.ToString("#,##0.00").PadLeft(10, ' ');
                        list.Add($"= Total caixa...........: {netValueLine} R$");
                        list.Add("".PadRight(charactersNumber, '-'));
                        list.Add("Informações adicionais");

                        string openingCashValueLine = cashierClosureRequest.CashierClosure.OpeningCashValue.ToString("#,##0.00").PadLeft(10, ' ');
                        string suppliesValueLine = cashierClosureRequest.CashierClosure.SupplierValue.ToString("#,##0.00").PadLeft(10, ' ');
                        string withdrawalValueLine = cashierClosureRequest.CashierClosure.WithdrawalValue.ToString("#,##0.00").PadLeft(10, ' ');
                        string totalGrossValueLine = cashierClosureRequest.CashierClosure.TotalGrossValue.ToString("#,##0.00").PadLeft(10, ' ');
                        string totalServiceTaxValueLine = cashierClosureRequest.CashierClosure.TotalServiceChargeValue.ToString("#,##0.00").PadLeft(10, ' ');
                        string totalTipToWaiterValueLine = cashierClosureRequest.CashierClosure.TotalTipToWaiterValue.ToString("#,##0.00").PadLeft(10, ' ');
                        string totalSalesValueLine = cashierClosureRequest.CashierClosure.TotalSalesValue.ToString("#,##0.00").PadLeft(10, ' ');
                        string totalDiscountValueLine = cashierClosureRequest.CashierClosure.TotalDiscountValue.ToString("#,##0.00").PadLeft(10, ' ');
                        string subTotalValueLine = cashierClosureRequest.CashierClosure.SubTotalValue.ToString("#,##0.00").PadLeft(10, ' ');


                        list.Add($"Abertura de Caixa.......: {openingCashValueLine} R$");
                        list.Add($"Suprimento..............: {suppliesValueLine} R$");
                        list.Add($"Sangria.................: {withdrawalValueLine} R$");
                        list.Add($"(+)Faturamento Bruto....: {totalGrossValueLine} R$");
                        list.Add($"(-)Serviços.............: {totalServiceTaxValueLine} R$");
                        list.Add($"(-)Repique..............: {totalTipToWaiterValueLine} R$");
                        list.Add($"(=)Total de Vendas......: {totalSalesValueLine} R$");
                        list.Add($"(-)Descontos............: {totalDiscountValueLine} R$");
                        list.Add($"(=)Faturamento liquido..: {subTotalValueLine} R$");

                        // Head count and the average per head are printed only when the closure's
                        // PrintAverageTicketValues flag is set.
                        if (cashierClosureRequest.CashierClosure.PrintAverageTicketValues)
                        {
                            string totalHeadCount = cashierClosureRequest.CashierClosure.HeadCount.ToString().PadLeft(10, ' ');
                            string averageTicketPerHeadValueLine = cashierClosureRequest.CashierClosure.AverageTicketPerHead.ToString("#,##0.00").PadLeft(10, ' ');
                            list.Add($"Numero de pessoas.......:    {totalHeadCount}");
                            list.Add($"Ticket Medio............: {averageTicketPerHeadValueLine} R$");
                        }
                    }

                    // One pass builds both lists. The reported-values list is always printed; the
                    // differences list is printed only for detailed closings.
                    double netOperatorRealValue = 0;
                    double valueDif = 0;
                    var infoOperator = new List<string>();
                    var infoDiff = new List<string>();

                    foreach (var payment in cashierClosureRequest.CashierClosure.Payments)
                    {
                        // Names are dot-padded to LeftSpacing - 2; with the LeftSpacing of 23 used
                        // for CYBENEX that is 21.
                        var paymentFormName = payment.Name.PadRight(_ethernetWinPrinterService.PrinterConfiguration.LeftSpacing - 2, '.');
                        var valueReport = payment.ReportedValue.ToString("#,##0.00").PadLeft(10, ' ');

                        infoOperator.Add($"{paymentFormName}: {valueReport} R$");
                        netOperatorRealValue += payment.ReportedValue;

                        // A difference is the reported value minus the system value. An operator
                        // who reports 100.00 where the system has 90.00 shows 10.00, and a
                        // shortfall shows a negative value; valueDif sums these differences.
                        infoDiff.Add($"{paymentFormName}: {(payment.ReportedValue - payment.Value).ToString("#,##0.00").PadLeft(10, ' ')} R$");
                        valueDif += payment.ReportedValue - payment.Value;
                    }

                    list.Add("");
                    list.Add(StringHelper.FillRl("Valores Informados no Fechamento", charactersNumber));
                    list.Add("".PadRight(charactersNumber, '-'));

                    list.AddRange(infoOperator);

                    list.Add("".PadRight(charactersNumber, '-'));
                    string operatorTotalReportedValueLine = netOperatorRealValue.ToString("#,##0.00").PadLeft(10, ' ');
                    list.Add($"Total Informado.........: {operatorTotalReportedValueLine} R$");

                    if (cashierClosureRequest.IsPosDetailedClosing)
                    {
                        list.Add("");
                        list.Add(StringHelper.FillRl("Diferencas Encontradas em Valores", charactersNumber));
                        list.Add("".PadRight(charactersNumber, '-'));
                        list.AddRange(infoDiff);
                        list.Add("".PadRight(charactersNumber, '-'));
                        string totalDifLine = valueDif.ToString("#,##0.00").PadLeft(10, ' ');
                        list.Add($"Total Diferencas........: {totalDifLine} R$");
                    }

                    // Width of the description column in the items summary. At width 42 it is 20,
                    // so a row is 8 for quantity, 20 for the description and 10 for the value.
                    var descriptionTruncate = charactersNumber - 22;

                    // The summary prints only when requested and when the item list is non-empty;
                    // the ?. makes a null list count as empty. The closure and its footer are
                    // formatted first, so the summary follows the footer's Guilhotine entries as a
                    // separate slip.
                    if (cashierClosureRequest.PrintPosItemsSummary && cashierClosureRequest.CashierClosure.Items?.Count > 0)
                    {
                        PrintFooter(cashierClosureRequest.Footer, false, ref list);
                        _printerApplication.FormatPrint(ref text, list);
                        list = new List<string>();

                        double linhaQtd = 0;
                        double linhaValor = 0;
                        double tValor = 0;
                        // Grouping starts from the first non-combo item's classification. If none
                        // exists this is null, and the loop adopts the first non-empty
                        // classification it meets.
                        string rootMarketingClassificationName = cashierClosureRequest
                            .CashierClosure.Items
                            .FirstOrDefault(n => !n.IsCombo)?.RootMarketingClassificationName;
                        
                        list.Add("".PadRight(charactersNumber, '-'));
                        list.Add(StringHelper.FillRl("Resumo de vendas - Itens", charactersNumber));
                        list.Add("".PadRight(charactersNumber, '-'));
                        list.Add($"POS: {cashierClosureRequest.Footer.PosCode}");
                        list.Add($"Dt. Emissao: {cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")}");
                        list.Add($"Dt. Abertura: {cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy")}");
                        list.Add($"Dt. Movimento Ref.: {cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy")}");
                        list.Add("");
                        list.Add("Quant.".PadRight(12, ' ') +
                                 "Descricao".PadRight(20, ' ') + "Sub.Tot".PadLeft(7, ' '));
                        list.Add("");

                        // The first group heading is printed before the loop, because the loop
                        // only prints headings when the classification changes.
                        if (!string.IsNullOrEmpty(rootMarketingClassificationName))
                        {
                            list.Add(rootMarketingClassificationName);
                            list.Add("".PadRight(charactersNumber, '-'));
                        }

                        // A subtotal is written each time the classification differs from the
                        // previous counted item, so only consecutive items of one classification
                        // share a subtotal. Items without a classification are not printed or
                        // counted.
                        foreach(var item in cashierClosureRequest.CashierClosure.Items.Where(n => !n.IsCombo))
                        {
                            if (!string.IsNullOrEmpty(item.RootMarketingClassificationName))
                            {
                                if (rootMarketingClassificationName == null)
                                {
                                    rootMarketingClassificationName = item.RootMarketingClassificationName;
                                }

                                if (rootMarketingClassificationName != item.RootMarketingClassificationName)
                                {

                                    list.Add("".PadRight(charactersNumber, '-'));
                                    // Group subtotal: the summed quantity padded to 8, the
                                    // classification cut to 18 characters when longer than 18,
                                    // then the summed value with ' R$' right-aligned in 10. The
                                    // subtotal is added to tValor and the counters reset before
                                    // the new group's heading.
                                    list.Add(linhaQtd.ToString("#,###0.00").PadRight(8, ' ') + (rootMarketingClassificationName.Length > 18 ? rootMarketingClassificationName.Substring(0, 18).PadRight(descriptionTruncate, ' ') : rootMarketingClassificationName.PadRight(descriptionTruncate, ' ')) + (linhaValor.ToString("#,###0.00") + " R$").PadLeft(10, ' '));
                                    tValor += linhaValor;
                                    linhaQtd = 0;
                                    linhaValor = 0;
                                    rootMarketingClassificationName = item.RootMarketingClassificationName;
                                    list.Add("".PadRight(charactersNumber, '-'));
                                    list.Add(rootMarketingClassificationName);
                                    list.Add("".PadRight(charactersNumber, '-'));
                                }

                                // Descriptions longer than 20 characters are cut to their first
                                // 18; shorter ones are padded to descriptionTruncate. Values use
                                // #,###0.00 with the current culture's separators.
                                var linhaDetalhe = item.Quantity.ToString("#,###0.00").PadRight(8, ' ') +
                                                   (item.Description.Length > 20
                                                       ? item.Description.Substring(0, 18)
                                                           .PadRight(descriptionTruncate, ' ')
                                                       : item.Description.PadRight(descriptionTruncate, ' ')) +
                                                   (item.TotalValue.ToString("#,###0.00") + " R$").PadLeft(10, ' ');
                                list.Add(linhaDetalhe);
                                // Non-combo values are rounded to two decimals before they are
                                // added to the group sum; combo values below are added unrounded.
                                linhaValor += System.Math.Round(item.TotalValue, 2);
                                linhaQtd += item.Quantity;
                            }
                        }

                        // Closes the last group, which the loop itself does not close because no
                        // later classification change follows it.
                        if (!string.IsNullOrEmpty(rootMarketingClassificationName))
                        {
                            list.Add("".PadRight(charactersNumber, '-'));
                            list.Add(linhaQtd.ToString("#,###0.00").PadRight(8, ' ') +
                                     (rootMarketingClassificationName.Length > 20 ? rootMarketingClassificationName.Substring(0, 18).PadRight(descriptionTruncate, ' ') : rootMarketingClassificationName.PadRight(descriptionTruncate, ' ')) +
                                     (linhaValor.ToString("#,###0.00") + " R$").PadLeft(10, ' '));
                            list.Add("".PadRight(charactersNumber, '-'));
                        }

                        // The last group's value is added to the grand total, and the counters are
                        // cleared before the combo section reuses them.
                        tValor += linhaValor;
                        linhaQtd = 0;
                        linhaValor = 0;
                        
                        // Combos get their own section with a heading, using the same grouping and
                        // subtotal rules as the plain items.
                        if (cashierClosureRequest.CashierClosure.Items.Any(n => n.IsCombo))
                        {
                            
                            list.Add(StringHelper.FillRl("Detalhes(Combos)", charactersNumber));
                            list.Add("".PadRight(charactersNumber, '-'));
                            list.Add("Quant.".PadRight(12, ' ') +
                                     "Descricao".PadRight(20, ' ') + "Sub.Tot".PadLeft(7, ' '));
                            list.Add("");

                            // First cannot throw here, because Any above already confirmed that a
                            // combo exists.
                            rootMarketingClassificationName = cashierClosureRequest
                                .CashierClosure
                                .Items
                                .First(n => n.IsCombo).RootMarketingClassificationName;

                            if (!string.IsNullOrEmpty(rootMarketingClassificationName))
                            {
                                list.Add(rootMarketingClassificationName);
                                list.Add("".PadRight(charactersNumber, '-'));
                            }

                            foreach (var item in cashierClosureRequest.CashierClosure.Items.Where(n => n.IsCombo))
                            {
                                if (rootMarketingClassificationName == null)
                                {
                                    rootMarketingClassificationName = item.RootMarketingClassificationName;
                                }

                                if (!string.IsNullOrEmpty(item.RootMarketingClassificationName))
                                {
                                    if (rootMarketingClassificationName != item.RootMarketingClassificationName)
                                    {

                                        list.Add("".PadRight(charactersNumber, '-'));
                                        list.Add(linhaQtd.ToString("#,###0.00").PadRight(8, ' ') + (rootMarketingClassificationName.Length > 18 ? rootMarketingClassificationName.Substring(0, 18).PadRight(descriptionTruncate, ' ') : rootMarketingClassificationName.PadRight(descriptionTruncate, ' ')) + (linhaValor.ToString("#,###0.00") + " R$").PadLeft(10, ' '));
                                        tValor += linhaValor;
                                        linhaQtd = 0;
                                        linhaValor = 0;
                                        rootMarketingClassificationName = item.RootMarketingClassificationName;
                                        list.Add("".PadRight(charactersNumber, '-'));
                                        list.Add(rootMarketingClassificationName);
                                        list.Add("".PadRight(charactersNumber, '-'));
                                    }

                                    var linhaDetalhe = item.Quantity.ToString("#,###0.00").PadRight(8, ' ') +
                                                       (item.Description.Length > 20
                                                           ? item.Description.Substring(0, 18)
                                                               .PadRight(descriptionTruncate, ' ')
                                                           : item.Description.PadRight(descriptionTruncate, ' ')) +
                                                       (item.TotalValue.ToString("#,###0.00") + " R$").PadLeft(10, ' ');
                                    list.Add(linhaDetalhe);
                                    linhaValor += item.TotalValue;
                                    linhaQtd += item.Quantity;
                                }
                            }

                            if (!string.IsNullOrEmpty(rootMarketingClassificationName))
                            {
                                list.Add("".PadRight(charactersNumber, '-'));
                                list.Add(linhaQtd.ToString("#,###0.00").PadRight(8, ' ') +
                                         (rootMarketingClassificationName.Length > 20 ? rootMarketingClassificationName.Substring(0, 18).PadRight(descriptionTruncate, ' ') : rootMarketingClassificationName.PadRight(descriptionTruncate, ' ')) +
                                         (linhaValor.ToString("#,###0.00") + " R$").PadLeft(10, ' '));
                                list.Add("".PadRight(charactersNumber, '-'));
                            }

                            tValor += linhaValor;
                        }

                        list.Add("");
                        // Grand total of all group subtotals; it covers only items that had a
                        // classification.
                        list.Add("Total Geral........: ".PadRight(20, ' ') +
                                         (tValor.ToString("#,###0.00") + " R$").PadLeft(10, ' '));
                        list.Add("");
                    }

                    // The footer closes the main closure or the summary slip, and all text built
                    // so far is sent in one array.
                    PrintFooter(cashierClosureRequest.Footer, false, ref list);
                    _printerApplication.FormatPrint(ref text, list);                    
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));

                    // The customer-credit closure prints only with a non-null, non-empty Payments
                    // list, and it reuses this configuration and the still-open connection.
                    if (cashierClosureRequest.CashierClosureCustomerCredit.Payments != null 
                        && cashierClosureRequest.CashierClosureCustomerCredit.Payments.Count > 0)
                    {
                        // Runs before CloseConnection below, which it depends on.
                        PrintCashierClosureCustomerCredit(cashierClosureRequest);
                    }

                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);                    
                }

                _printerApplication.CloseConnection();
                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, cashierClosureRequest.Footer.PosCode, nameof(PrintCashierClosure));
                return Task.FromResult(false);
            }
        }


        /// <summary>
        /// Prints the closure for sales paid with customer credit. It neither configures nor opens
        /// a connection, so it works only after PrintCashierClosure has done both. Exceptions are
        /// logged under PrintCashierClosure's name and not rethrown, so the main closure still
        /// closes the connection and returns true.
        /// </summary>
        public void PrintCashierClosureCustomerCredit(CashierClosureRequestModel cashierClosureRequest)
        {
            try
            {                
                // Reads the configuration left by the caller's configure call; without one, this
                // line throws and the catch logs it.
                var charactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;

                    List<string> list = new List<string>();
                    var text = "";

                    var operatorName = cashierClosureRequest.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + cashierClosureRequest.Footer.OperatorLogin + ")";
                    PrintHeader(cashierClosureRequest.Header, cashierClosureRequest.EmissionDate, false, ref list);

                    list.Add("".PadRight(charactersNumber, '*'));
                    list.Add(StringHelper.FillRl(cashierClosureRequest.Header.TradingName, charactersNumber));
                    list.Add("".PadRight(charactersNumber, '*'));
                    list.Add(StringHelper.FillRl("Fechamento  de Caixa" , charactersNumber));
                    list.Add(StringHelper.FillRl("*Vendas por credito de cliente*", charactersNumber));
                    list.Add("".PadRight(charactersNumber, '='));
                    list.Add("POS: " + cashierClosureRequest.Footer.PosCode);
                    list.Add("Dt. Emissao: " + cashierClosureRequest.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
                    list.Add("Dt. Abertura: " + cashierClosureRequest.CashierOpeningDateTime.ToString("dd/MM/yyyy"));
                    list.Add("Dt. Movimento Ref.: " + cashierClosureRequest.MovementDate.ToString("dd/MM/yyyy"));
                    list.Add("Operador: " + operatorName);
                    list.Add("".PadRight(charactersNumber, '-'));
                    list.Add(StringHelper.FillRl("Totalizadores", charactersNumber));
                    list.Add("".PadRight(charactersNumber, '-'));

                    // Count of credit sales, printed as-is without padding.
                    list.Add("Qtd Cupons .................: " + cashierClosureRequest.CashierClosureCustomerCredit.TotalSales.ToString());					
                    // As in the main closure, a discount of zero or below prints as a plain '0'.
                    string valueDiscount = cashierClosureRequest.CashierClosureCustomerCredit.TotalDiscountValue > 0
                        ? cashierClosureRequest.CashierClosureCustomerCredit.TotalDiscountValue.ToString("#,##0.00")
                            .PadLeft(10, ' ')
                        : "0";
                    list.Add("Descontos...................: " + valueDiscount + " R$");
                    

                    double netOperatorRealValue = 0;
                    var list1 = new List<string>();
                    // The total here sums each payment's Value, whereas the main closure's
                    // reported total sums ReportedValue.
                    foreach (var payment in cashierClosureRequest.CashierClosureCustomerCredit.Payments)
                    {
                        // Names are dot-padded to LeftSpacing - 2, the same rule as the main
                        // closure's reported values.
                        var paymentFormName = payment.Name.PadRight(_ethernetWinPrinterService.PrinterConfiguration.LeftSpacing - 2, '.');
                        var valor = payment.Value.ToString("#,##0.00").PadLeft(10, ' ');

                        list1.Add(paymentFormName + ": " + valor + " R$");
                        netOperatorRealValue += payment.Value;
                    }

                    list.Add("");
                    list.Add(StringHelper.FillRl("Valores de creditos debitados", charactersNumber));
                    list.Add("".PadRight(charactersNumber, '-'));

                    list.AddRange(list1);

                    list.Add("".PadRight(charactersNumber, '-'));
                    var netValue = netOperatorRealValue.ToString("#,##0.00").PadLeft(10, ' ');
                    list.Add("Total.......................: " + netValue + " R$");                    

                    var descriptionTruncate = charactersNumber - 22;
                    // Items summary, printed only when requested and when credit items exist; the
                    // main part and its footer are flushed first.
                    if (cashierClosureRequest.PrintPosItemsSummary)
                    {
                        if (cashierClosureRequest.CashierClosureCustomerCredit.Items?.Count > 0)
                        {
                            PrintFooter(cashierClosureRequest.Footer, false, ref list);
                            _printerApplication.FormatPrint(ref text, list);
                            list = new List<string>();

                            double linhaQtd = 0;
                            double linhaValor = 0;
                            double tValor = 0;
                            // The first group name comes from Items[0], which may be a combo; the
                            // Count check above guarantees index 0 exists.
                            string rootMarketingClassificationName = cashierClosureRequest.CashierClosureCustomerCredit.Items[0].RootMarketingClassificationName;


                            list.Add("".PadRight(charactersNumber, '-'));
                            list.Add(StringHelper.FillRl("Resumo de vendas por credito - Itens", charactersNumber));
                            list.Add("".PadRight(charactersNumber, '-'));
                            list.Add("Quant.".PadRight(12, ' ') + "Descricao".PadRight(20, ' ') + "Sub.Tot".PadLeft(7, ' '));
                            list.Add("");

                            if (!string.IsNullOrEmpty(rootMarketingClassificationName))
                            {
                                list.Add(rootMarketingClassificationName);
                                list.Add("".PadRight(charactersNumber, '-'));
                            }

                            // Same consecutive-classification grouping as the main closure:
                            // subtotal on change, unclassified items skipped, values rounded to
                            // two decimals.
                            foreach (var item in cashierClosureRequest.CashierClosureCustomerCredit.Items.Where(n => !n.IsCombo))
                            {
                                if (!string.IsNullOrEmpty(item.RootMarketingClassificationName))
                                {
                                    if (rootMarketingClassificationName == null)
                                    {
                                        rootMarketingClassificationName = item.RootMarketingClassificationName;
                                    }

                                    if (rootMarketingClassificationName != item.RootMarketingClassificationName)
                                    {
                                        list.Add("".PadRight(charactersNumber, '-'));
                                        list.Add(linhaQtd.ToString("#,###0.00").PadRight(8, ' ') + (rootMarketingClassificationName.Length > 18 ? rootMarketingClassificationName.Substring(0, 18).PadRight(descriptionTruncate, ' ') : rootMarketingClassificationName.PadRight(descriptionTruncate, ' ')) + (linhaValor.ToString("#,###0.00") + " R$").PadLeft(10, ' '));
                                        tValor += linhaValor;
                                        linhaQtd = 0;
                                        linhaValor = 0;
                                        rootMarketingClassificationName = item.RootMarketingClassificationName;
                                        list.Add("".PadRight(charactersNumber, '-'));
                                        list.Add(rootMarketingClassificationName);
                                        list.Add("".PadRight(charactersNumber, '-'));
                                    }

                                    var linhaDetalhe = item.Quantity.ToString("#,###0.00").PadRight(8, ' ') + (item.Description.Length > 20 ? item.Description.Substring(0, 18).PadRight(descriptionTruncate, ' ') : item.Description.PadRight(descriptionTruncate, ' ')) + (item.TotalValue.ToString("#,###0.00") + " R$").PadLeft(10, ' ');
                                    list.Add(linhaDetalhe);
                                    linhaValor += System.Math.Round(item.TotalValue, 2);
                                    linhaQtd += item.Quantity;
                                }
                            }

                            // Closes the last non-combo group, which the loop leaves open.
                            if (!string.IsNullOrEmpty(rootMarketingClassificationName))
                            {
                                list.Add("".PadRight(charactersNumber, '-'));
                                list.Add(linhaQtd.ToString("#,###0.00").PadRight(8, ' ') + (rootMarketingClassificationName.Length > 20 ? rootMarketingClassificationName.Substring(0, 18).PadRight(descriptionTruncate, ' ') : rootMarketingClassificationName.PadRight(descriptionTruncate, ' ')) + (linhaValor.ToString("#,###0.00") + " R$").PadLeft(10, ' '));
                                list.Add("".PadRight(charactersNumber, '-'));
                            }

                            tValor += linhaValor;
                            linhaQtd = 0;
                            linhaValor = 0;

                            // Combo items get their own section; First cannot throw because Any
                            // confirmed a combo.
                            if (cashierClosureRequest.CashierClosureCustomerCredit.Items.Any(n => n.IsCombo))
                            {

                                list.Add(StringHelper.FillRl("Detalhes(Combos)", charactersNumber));
                                list.Add("".PadRight(charactersNumber, '-'));
                                list.Add("Quant.".PadRight(12, ' ') + "Descricao".PadRight(20, ' ') + "Sub.Tot".PadLeft(7, ' '));
                                list.Add("");

                                rootMarketingClassificationName = cashierClosureRequest.CashierClosureCustomerCredit
                                        .Items
                                        .First(n => n.IsCombo).RootMarketingClassificationName;

                                if (!string.IsNullOrEmpty(rootMarketingClassificationName))
                                {
                                    list.Add(rootMarketingClassificationName);
                                    list.Add("".PadRight(charactersNumber, '-'));
                                }

                                foreach (var item in cashierClosureRequest.CashierClosureCustomerCredit.Items.Where(n => n.IsCombo))
                                {
                                    if (rootMarketingClassificationName == null)
                                    {
                                        rootMarketingClassificationName = item.RootMarketingClassificationName;
                                    }

                                    if (!string.IsNullOrEmpty(item.RootMarketingClassificationName))
                                    {
                                        if (rootMarketingClassificationName != item.RootMarketingClassificationName)
                                        {

                                            list.Add("".PadRight(charactersNumber, '-'));
                                            list.Add(linhaQtd.ToString("#,###0.00").PadRight(8, ' ') + (rootMarketingClassificationName.Length > 18 ? rootMarketingClassificationName.Substring(0, 18).PadRight(descriptionTruncate, ' ') : rootMarketingClassificationName.PadRight(descriptionTruncate, ' ')) + (linhaValor.ToString("#,###0.00") + " R$").PadLeft(10, ' '));
                                            tValor += linhaValor;
                                            linhaQtd = 0;
                                            linhaValor = 0;
                                            rootMarketingClassificationName = item.RootMarketingClassificationName;
                                            list.Add("".PadRight(charactersNumber, '-'));
                                            list.Add(rootMarketingClassificationName);
                                            list.Add("".PadRight(charactersNumber, '-'));
                                        }

                                        var linhaDetalhe = item.Quantity.ToString("#,###0.00").PadRight(8, ' ') + (item.Description.Length > 20 ? item.Description.Substring(0, 18).PadRight(descriptionTruncate, ' ') : item.Description.PadRight(descriptionTruncate, ' ')) + (item.TotalValue.ToString("#,###0.00") + " R$").PadLeft(10, ' ');
                                        list.Add(linhaDetalhe);
                                        linhaValor += item.TotalValue;
                                        linhaQtd += item.Quantity;
                                    }
                                }

                                if (!string.IsNullOrEmpty(rootMarketingClassificationName))
                                {
                                    list.Add("".PadRight(charactersNumber, '-'));
                                    list.Add(linhaQtd.ToString("#,###0.00").PadRight(8, ' ') + (rootMarketingClassificationName.Length > 20 ? rootMarketingClassificationName.Substring(0, 18).PadRight(descriptionTruncate, ' ') : rootMarketingClassificationName.PadRight(descriptionTruncate, ' ')) + (linhaValor.ToString("#,###0.00") + " R$").PadLeft(10, ' '));
                                    list.Add("".PadRight(charactersNumber, '-'));
                                }

                                tValor += linhaValor;
                            }

                            list.Add("");
                            // The grand total sums every group subtotal written above.
                            list.Add("Total Geral...................: ".PadRight(20, ' ') + (tValor.ToString("#,###0.00") + " R$").PadLeft(10, ' '));
                            list.Add("");
                        }
                    }

                    // Footer and send; the caller closes the connection afterwards.
                    PrintFooter(cashierClosureRequest.Footer, false, ref list);
                    _printerApplication.FormatPrint(ref text, list);                    
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                                        
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, cashierClosureRequest.Footer.PosCode, nameof(PrintCashierClosure));                
            }
        }

        /// <summary>
        /// Prints a cash-supply slip with its time, value and sequence index, followed by the
        /// drawer entry. Failures return false without logging, and a failed open closes the
        /// connection before returning false.
        /// </summary>
        public Task<bool> PrintSupply(HeaderInformation headerInformation, double value, int index)
        {
            try
            {
                ConfigureEthernetWinPrinter(headerInformation.Header.TradingName);

                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    List<string> list = new List<string>();
                    var text = "";
                    PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref list);
                    list.Add(headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
                    list.Add("");
                    // Same LeftSpacing plus RightSpacing layout as the cash-opening slip.
                    list.Add("Suprimento: DINHEIRO".PadRight(_ethernetWinPrinterService.PrinterConfiguration.LeftSpacing, ' ') + (" R$ " + value.ToString("#0.00")).PadLeft(_ethernetWinPrinterService.PrinterConfiguration.RightSpacing, ' '));
                    list.Add("");
                    // The sequence index is printed as given by the caller.
                    list.Add("Suprimento : " + index.ToString());
                    PrintFooter(headerInformation.Footer, false, ref list);
                    _printerApplication.OpenDrawer(ref list);
                    _printerApplication.FormatPrint(ref text, list);
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);

                }

                _printerApplication.CloseConnection();
            }
            catch
            {
                return Task.FromResult(false);
            }

            // Reached only when the connection did not open.
            return Task.FromResult(false);
        }

        /// <summary>
        /// Prints a cash-withdrawal slip with its time, value, observation and sequence index,
        /// followed by the drawer entry. Failures return false without logging.
        /// </summary>
        public Task<bool> PrintWithdrawal(HeaderInformation headerInformation, double value, string observation, int index)
        {
            try
            {
                ConfigureEthernetWinPrinter(headerInformation.Header.TradingName);
                // Despite its name this holds the default width; it is used to wrap the
                // observation.
                var condensedCharactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;

                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    List<string> list = new List<string>();
                    var text = "";
                    PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref list);
                    list.Add(headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss"));
                    list.Add("");
                    list.Add("Sangria: DINHEIRO".PadRight(_ethernetWinPrinterService.PrinterConfiguration.LeftSpacing, ' ') + (" R$ " + value.ToString("#0.00")).PadLeft(_ethernetWinPrinterService.PrinterConfiguration.RightSpacing, ' '));
                    // An observation longer than the default width prints without its label, in
                    // width-sized chunks. For example, 90 characters at width 42 print as 42, 42
                    // and 6. A shorter observation prints on one line after the label, and a null
                    // observation throws so the method returns false.
                    if (observation.Length > condensedCharactersNumber)
                    {
                        for (int i = 0; i <= observation.Length; i += condensedCharactersNumber)
                        {
                            list.Add(i + condensedCharactersNumber <= observation.Length ? observation.Substring(i, condensedCharactersNumber) : observation.Substring(i, observation.Length - i));
                        }
                    }
                    else
                    {
                        list.Add("Observacao: " + observation);
                    }
                    list.Add("");
                    list.Add("Sangria : " + index.ToString());
                    list.Add("");
                    PrintFooter(headerInformation.Footer, false, ref list);
                    _printerApplication.OpenDrawer(ref list);
                    _printerApplication.FormatPrint(ref text, list);
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);
                }

                _printerApplication.CloseConnection();
            }
            catch
            {
                return Task.FromResult(false);
            }

            // Reached only when the connection did not open.
            return Task.FromResult(false);
        }


        public Task<bool> PrintRawText(string text)
        {
            return Task.FromResult(true);
        }


        /// <summary>
        /// Adds a savings slip on the caller's open connection. It neither configures, opens nor
        /// closes a connection, and its timestamp is DateTime.Now rather than the sale's emission
        /// date. Errors are logged and not rethrown, so the sale keeps its own result.
        /// </summary>
        public void PrintPromotion(HeaderInformation headerInformation, double value)
        {
            try
            {
                List<string> list = new List<string>();
                var text = "";
                PrintHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref list);
                list.Add(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                list.Add("");
                list.Add("PARABENS!!!");
                // Label padded to LeftSpacing and value padded to RightSpacing, the same
                // two-column layout as the cash slips.
                list.Add("VOCE ECONOMIZOU: ".PadRight(_ethernetWinPrinterService.PrinterConfiguration.LeftSpacing, ' ') + (" R$ " + value.ToString("#0.00")).PadLeft(_ethernetWinPrinterService.PrinterConfiguration.RightSpacing, ' '));
                list.Add("");
                PrintFooter(headerInformation.Footer, false, ref list);
                _printerApplication.FormatPrint(ref text, list);
                _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, headerInformation.Footer.PosCode, nameof(PrintPromotion));
            }
        }

        /// <summary>
        /// Appends four or five lines to stringList: the trading name and emission time centered,
        /// the address on one or two lines, and a CNPJ plus state registration line. The flag
        /// chooses condensed or default widths and spacings.
        /// </summary>
        public void PrintHeader(HeaderModel header, DateTime emissionDateTime, bool condensed,ref List<string> stringList)
        {
            var condensedCharactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberCondensed;
            var nonCondensedCharactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;
            stringList.Add(StringHelper.FillRl(header.TradingName, condensed ? condensedCharactersNumber : nonCondensedCharactersNumber));
            stringList.Add(StringHelper.FillRl(emissionDateTime.ToString("dd/MM/yyyy HH:mm:ss"), condensed ? condensedCharactersNumber : nonCondensedCharactersNumber));
            
            // The address parts are concatenated into one line; a null part adds nothing.
            var padText = header.Addresses + "," + header.ZipCode + "-" + header.Neighborhood + ", " + header.CityName + "/" + header.StateRegistration;

            // When the address is longer than the width it is split once at width - 1. For
            // example, a 60-character address at width 42 prints as 41 and then 19 characters, and
            // the second part is not wrapped further.
            if (padText.Length > (condensed ? condensedCharactersNumber : nonCondensedCharactersNumber))
            {
                var charCount = condensed ? condensedCharactersNumber : nonCondensedCharactersNumber;
                stringList.Add(padText.Substring(0, charCount - 1));
                stringList.Add(padText.Substring(charCount - 1, padText.Length - (charCount - 1)));
            }
            else
            {
                stringList.Add(padText);
            }
            // CNPJ padded to the left spacing, with the state registration right-aligned in the
            // right spacing minus one. A null StateRegistration drops the second part through ?.
            // and leaves the padded CNPJ alone.
            stringList.Add(("CNPJ:" + header.Cnpj).PadRight(condensed ? _ethernetWinPrinterService.PrinterConfiguration.LeftSpacingCondensed : _ethernetWinPrinterService.PrinterConfiguration.LeftSpacing, ' ') + header.StateRegistration?.PadLeft(condensed ? _ethernetWinPrinterService.PrinterConfiguration.RightSpacingCondensed - 1 : _ethernetWinPrinterService.PrinterConfiguration.RightSpacing - 1, ' '));
        }

        /// <summary>
        /// Appends a dashed rule, a version and POS code line, the operator line, a fixed two-part
        /// line and the Guilhotine entries. Every receipt that ends with this footer ends with
        /// those entries.
        /// </summary>
        public void PrintFooter(FooterModel footer, bool condensed, ref List<string> stringList)
        {
            var condensedCharactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberCondensed;
            var nonCondensedCharactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;

            stringList.Add("".PadRight(condensed ? condensedCharactersNumber : nonCondensedCharactersNumber, '-'));
            // The operator is shown as the first word of the name plus the login; a null name
            // leaves only the login part.
            var operatorName = footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + footer.OperatorLogin + ")";
            // PosCode is trimmed before right-alignment; a null PosCode throws here.
            stringList.Add(("POS vrs." + footer.PosVersion).PadRight(condensed ? _ethernetWinPrinterService.PrinterConfiguration.LeftSpacingCondensed : _ethernetWinPrinterService.PrinterConfiguration.LeftSpacing, ' ') + ("POS:" + footer.PosCode.Trim()).PadLeft(condensed ? _ethernetWinPrinterService.PrinterConfiguration.RightSpacingCondensed : _ethernetWinPrinterService.PrinterConfiguration.RightSpacing, ' '));
            stringList.Add("Operador: " + operatorName);
            stringList.Add("DRABERIX".PadRight(condensed ? _ethernetWinPrinterService.PrinterConfiguration.LeftSpacingCondensed : _ethernetWinPrinterService.PrinterConfiguration.LeftSpacing, ' ') + "www.draberix.com.br".PadLeft(condensed ? _ethernetWinPrinterService.PrinterConfiguration.RightSpacingCondensed : _ethernetWinPrinterService.PrinterConfiguration.RightSpacing, ' '));
            // Guilhotine gets GuilhotineLines from the current configuration and appends to the
            // same list, so it must run after the text lines.
            _printerApplication.Guilhotine(_ethernetWinPrinterService.PrinterConfiguration.GuilhotineLines, ref stringList);
        }

        /// <summary>
        /// Maps a payment name, compared upper-cased, to a fixed display label. Spaced and
        /// underscored spellings map to the same label, and any unknown name, including an empty
        /// one, becomes 'Outros'. A null name throws on ToUpper.
        /// </summary>
        public string ConvertFiscalPaymentName(string paymentFormName)
        {
            string value;

            switch (paymentFormName.ToUpper())
            {
                case "DINHEIRO":
                    value = "Dinheiro";
                    break;
                case "CREDITO":
                case "CARTAO CREDITO":
                case "CARTAO_CREDITO":
                case "CARTAO DE CREDITO":
                    value = "Cartao de Credito";
                    break;
                case "DEBITO":
                case "CARTAO DEBITO":
                case "CARTAO_DEBITO":
                case "CARTAO DE DEBITO":
                    value = "Cartao de Debito";
                    break;
                case "CREDITO LOJA":
                case "CREDITO_LOJA":
                    value = "Credito Loja";
                    break;
                case "VALE_ALIMENTACAO":
                case "VALE ALIMENTACAO":
                    value = "Vale Alimentacao";
                    break;
                case "VALE_COMBUSTIVEL":
                case "VALE COMBUSTIVEL":
                    value = "Vale Combustivel";
                    break;
                case "VALE_REFEICAO":
                case "VALE REFEICAO":
                    value = "Vale Refeicao";
                    break;
                case "VALE_PRESENTE":
                case "VALE PRESENTE":
                    value = "Vale Presente";
                    break;
                case "CHEQUE":
                    value = "Cheque";
                    break;
                case "PIX":
                    value = "Pix";
                    break;
                default:
                    value = "Outros";
                    break;
            }
            return value;
        }

        /// <summary>
        /// Prints a preparation ticket from a remote printing package: an optional cancel banner,
        /// the title, time, origin, POS and waiter, the items grouped under their combos with
        /// notes, an optional observation, the title again with password or name, and the
        /// Guilhotine entries. It configures with an empty trading name, and most text uses the
        /// first flag, the position PrintText fills with large.
        /// </summary>
        public Task<bool> PrintRemotePackage(RemotePrintingPackage package)
        {
            try
            {
                ConfigureEthernetWinPrinter("");
                var result = false;
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    var line = "".PadRight(_ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault, '-');
                    var text = "";

                   
                    // Cancelled packages open with a two-line banner in the first-flag style.
                    if (package.IsCancel)
                    {
                        _printerApplication.FormatPrint(ref text, new List<string>()
                            {
                                StringHelper.FillRl("***ATENÇÃO***", _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault),
                                StringHelper.FillRl("***CANCELAMENTO DE ITENS***", _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault)
                            }, true
                        );
                    }

                    _printerApplication.FormatPrint(ref text, new List<string>() { StringHelper.FillRl(package.Title, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault) }, true);
                    var list = new List<string>()
                    {
                        line,
                        "Impressao: " + package.CreatedOn.ToString("dd/MM - HH:mm"),
                    };
                    if (!string.IsNullOrEmpty(package.Origin))
                    {
                        list.Add("Origem: " + package.Origin);
                    }
                    list.Add("POS:" + package.PosCode);
                    // The waiter line appears only when the package has a positive check or table
                    // code.
                    if (package.OrderCheckCode > 0 || package.OrderCheckTableCode > 0)
                    {
                        list.Add("Garcon: " + package.CreatedBy);
                    }

                    list.Add(line);
                    _printerApplication.FormatPrint(ref text, list);

                    list = new List<string>();
                    // comboCod holds the combo currently being listed, addCombo records that
                    // something has already been written, and addSpace asks for a blank line
                    // before the next plain item after a combo.
                    int comboCod = 0;
                    bool addCombo = false;
                    bool addSpace = false;
                    foreach (var itm in package.Items)
                    {
                        // An item counts as a combo component only with a non-zero ComboId and a
                        // non-empty combo name; otherwise it prints as a plain item.
                        if (itm.ComboId != 0 && !string.IsNullOrEmpty(itm.ComboName))
                        {
                            // Cut rule for long names: when the name plus 5 exceeds the width, cut
                            // = length + 6 - width and the name keeps width - cut characters. At
                            // width 42 a 40-character name gives a cut of 4 and prints 38
                            // characters.
                            var comboCutSize = itm.ComboName.Length + 5 > _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault ? itm.ComboName.Length + 6 - _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault : 0;

                            // The combo heading is written once, when ComboId differs from the
                            // previous item's, so components of one combo must be consecutive to
                            // share a heading. A blank line separates it from earlier output.
                            if (comboCod != itm.ComboId)
                            {
                                if (comboCod > 0 | addCombo)
                                {
                                    list.Add("");
                                }
                                // With a cut, the combo quantity uses #0.###; without a cut it
                                // uses the plain ToString form.
                                list.Add(comboCutSize > 0 ? itm.ComboQuantity.ToString("#0.###") + " X " + itm.ComboName.Substring(0, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - comboCutSize) : itm.ComboQuantity.ToString() + " X " + itm.ComboName);
                                if (!string.IsNullOrEmpty(itm.ComboObservation))
                                {
                                    list.Add("  ** " + itm.ComboObservation);
                                }
                            }
                            // A component is listed under the heading only when its name differs
                            // from the combo name, compared trimmed and lower-cased.
                            if (itm.ComboName.Trim().ToLower() != itm.ProductName.Trim().ToLower())
                            {
                                var cutSize = itm.ProductName.Length + 5 > _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault ? itm.ProductName.Length + 6 - _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault : 0;
                                if(itm.Quantity == 1 && itm.ComboQuantity == 1)
                                {
                                    list.Add(" > " + (cutSize > 0 ? itm.ProductName.Substring(0, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - cutSize) : itm.ProductName));
                                }
                                else
                                {
                                    // The component quantity is multiplied by the combo quantity
                                    // unless PosCode is '0'. For example, 2 combos with 1
                                    // component each print as 2 X name, while a PosCode of '0'
                                    // keeps the item's own quantity.
                                    var totalQuantity = package.PosCode != "0" ? itm.Quantity * itm.ComboQuantity: itm.Quantity;
                                    if(totalQuantity == 1)
                                    {
                                        list.Add(" > " + (cutSize > 0 ? itm.ProductName.Substring(0, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - cutSize) : itm.ProductName));
                                    }
                                    else
                                    {
                                        list.Add(" > " + totalQuantity.ToString("#0.###") + " X " + (cutSize > 0 ? itm.ProductName.Substring(0, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - cutSize) : itm.ProductName));
                                    }
                                    
                                }
                            }

                            if (itm.ProductNoteList?.Count > 0)
                            {
                                var text1 = "";
                                bool addProdObs = false;
                                foreach (var productNote in itm.ProductNoteList)
                                {
                                    if (!string.IsNullOrEmpty(productNote.ProductNoteType))
                                    {
                                        // Each note with a type adds '  ** type name' followed by
                                        // a newline and a space; notes with an empty type are
                                        // skipped.
                                        text1 += "  ** " + productNote.ProductNoteType + " " + productNote.ProductNoteName + "\n ";
                                        addProdObs = true;
                                    }
                                }

                                // Removes the trailing newline and space left by the last note.
                                text1 = addProdObs ? text1.Substring(0, text1.Length - 2) : text1;

                                if (!String.IsNullOrEmpty(text1))
                                {
                                    // Pending lines are flushed before the notes so the notes
                                    // print after the item they belong to.
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    if (!string.IsNullOrEmpty(itm.Observation))
                                    {
                                        // The observation is changed on the package item itself by
                                        // merging the notes into it, so the caller's object keeps
                                        // the merged text afterwards.
                                        itm.Observation = itm.Observation + " \n" + text1;
                                        list = new List<string>() { "  ** " + itm.Observation };
                                    }
                                    else
                                    {
                                        list = new List<string>() { text1 };
                                    }
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>();
                                }
                                else if (!string.IsNullOrEmpty(itm.Observation))
                                {
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>() { "  ** " + itm.Observation };
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>();
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(itm.Observation))
                                {
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>() { "  ** " + itm.Observation };
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>();
                                }
                            }

                            // After any component, the next plain item gets a blank line, and
                            // comboCod remembers this combo so its heading is not repeated.
                            addSpace = true;
                            comboCod = itm.ComboId;
                            addCombo = true;
                        }
                        else
                        {
                            // A blank line separates a plain item from a preceding combo block.
                            if (addSpace)
                            {
                                list.Add("");
                                addSpace = false;
                            }
                            var cutSize = itm.ProductName.Length + 5 > _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault ? itm.ProductName.Length + 6 - _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault : 0;
                            // Plain items print the quantity with #0.###, so 3 prints as 3 and 2.5
                            // as 2.5, then ' x ' and the name, cut by the same rule as combos.
                            list.Add(itm.Quantity.ToString("#0.###") + " x " + (cutSize > 0 ? itm.ProductName.Substring(0, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - cutSize) : itm.ProductName));
                            if (itm.ProductNoteList?.Count > 0)
                            {
                                var text1 = "";
                                bool addProdObs = false;
                                foreach (var productNote in itm.ProductNoteList)
                                {
                                    if (!string.IsNullOrEmpty(productNote.ProductNoteType))
                                    {
                                        // Plain-item notes use '** ' without the two-space indent
                                        // that component notes have.
                                        text1 += "** " + productNote.ProductNoteType + " " + productNote.ProductNoteName + "\n ";
                                        addProdObs = true;
                                    }
                                }

                                text1 = addProdObs ? text1.Substring(0, text1.Length - 2) : text1;

                                if (!String.IsNullOrEmpty(text1))
                                {
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    if (!string.IsNullOrEmpty(itm.Observation))
                                    {
                                        itm.Observation = itm.Observation + " \n" + text1;
                                        list = new List<string>() { "** " + itm.Observation };
                                    }
                                    else
                                    {
                                        list = new List<string>() { text1 };
                                    }
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>();
                                }
                                else if (!string.IsNullOrEmpty(itm.Observation))
                                {
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>() { "** " + itm.Observation };
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>();
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(itm.Observation))
                                {
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>() { "** " + itm.Observation };
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>();
                                }
                            }
                            addCombo = true;
                        }
                    }

                    list.Add(line);
                    _printerApplication.FormatPrint(ref text, list, true);

                    list = new List<string>();
                    // The package observation prints under a centered heading only when it has
                    // non-space text; the ?. treats a null observation as absent.
                    if (package.Observation?.TrimEnd().Length > 0)
                    {
                        list.Add(StringHelper.FillRl("OBSERVACAO", _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault));
                        list.Add(package.Observation);
                        _printerApplication.FormatPrint(ref text, list, true);
                        list = new List<string>() { line };
                        _printerApplication.FormatPrint(ref text, list);
                        list = new List<string>();
                    }

                    // Cancelled packages repeat the cancel label near the end so it appears at
                    // both ends of the ticket.
                    if (package.IsCancel)
                    {
                        _printerApplication.FormatPrint(ref text, new List<string>() { StringHelper.FillRl("***CANCELAMENTO DE ITENS***", _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault) }, true);
                    }


                    // The title is printed again at the bottom, followed by the password and name
                    // lines when present.
                    list.Add(StringHelper.FillRl(package.Title, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault));
                    if (!string.IsNullOrEmpty(package.PasswordOrder))
                    {
                        list.Add($"***SENHA: {package.PasswordOrder}");
                        if (!string.IsNullOrEmpty(package.ConsumerName))
                        {
                           list.Add("***NOME: " + package.ConsumerName);
                        }
                    }
                    else if (!string.IsNullOrEmpty(package.ConsumerName))
                    {
                        list.Add("***NOME: " + package.ConsumerName);
                    }
                    _printerApplication.FormatPrint(ref text, list, true);
                    list = new List<string>();

                    // The Guilhotine entries are flushed in a separate plain FormatPrint call
                    // after the styled lines.
                    _printerApplication.Guilhotine(_ethernetWinPrinterService.PrinterConfiguration.GuilhotineLines, ref list);
                    _printerApplication.FormatPrint(ref text, list);

                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));

                    _printerApplication.CloseConnection();
                    result = true;
                }

                // result stays false when the connection did not open, and no CloseConnection call
                // is made on that path.
                return Task.FromResult(result);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, package.PosCode, nameof(PrintRemotePackage));
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Opens the cash drawer on its own, using the configuration chosen with an empty trading
        /// name. It returns false when the connection fails or anything throws, without logging.
        /// </summary>
        public Task<bool> OpenDrawer()
        {
            try
            {
                ConfigureEthernetWinPrinter("");
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    _printerApplication.OpenDrawer();
                    _printerApplication.CloseConnection();
                    return Task.FromResult(true);
                }

                return Task.FromResult(false);
            }
            catch
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a slip for an order check: Cancelled status gives the cancel label and any other
        /// status the transfer label. It is followed by time, POS, operator, the item list and the
        /// total, with the label repeated at the end.
        /// </summary>
        public Task<bool> PrintCancelOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck)
        {
            try
            {
                ConfigureEthernetWinPrinter(headerInformation.Header.TradingName);
                var charactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    var line = "".PadRight(charactersNumber, '-');
                    var list = new List<string>();
                    var text = "";
                    // Group checks are labelled as tables, others as cards, and the code follows
                    // the label.
                    var tag = orderCheck.IsGroupCheck ? "MESA: " : "CARTAO: ";
                    string orderNumStr = $"{tag}{orderCheck.OrderCheckCode}";
                    string cancelType = orderCheck.Status == Status.Cancelled ? "CANCELAMENTO " : "TRANSFERENCIA ";
                    list.Add(StringHelper.FillRl($"{cancelType}{orderNumStr}", charactersNumber));
                    _printerApplication.FormatPrint(ref text, list, true);

                    list = new List<string>()
                    {
                        StringHelper.FillRl("( " + headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss") + " )", charactersNumber),
                        "POS:" + headerInformation.Footer.PosCode
                    };
                    // The operator line appears only when the check has a positive code or table
                    // number.
                    if (orderCheck.OrderCheckCode > 0 || orderCheck.TableNumber > 0)
                    {
                        var operatorName =  headerInformation.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + headerInformation.Footer.OperatorLogin + ")";
                        list.Add("Operador: " + operatorName);
                    }
                    list.Add(line);
                    list.Add("ITENS:");


                    _printerApplication.FormatPrint(ref text, list);
                    list = new List<string>();
                    if (orderCheck.Items?.Count > 0)
                    {
                        foreach (var itm in orderCheck.Items)
                        {
                            // Item names are cut to 26 characters. Quantities use #0.00#, so 1
                            // prints as 1.00 and 1.125 keeps three decimals.
                            var itemName = itm.ProductShortName.Length > 26 ? itm.ProductShortName.Substring(0, 26) : itm.ProductShortName;
                            list.Add(itm.Quantity.ToString("#0.00#") + " x " + itemName);
                        }
                    }
                    list.Add(line);
                    _printerApplication.FormatPrint(ref text, list);
                    list = new List<string>()
                    {
                        StringHelper.FillRl("TOTAL R$: " + orderCheck.TotalValue.ToString("#0.00"), charactersNumber),
                        "",
                        StringHelper.FillRl(cancelType + orderNumStr, charactersNumber)
                    };

                    _printerApplication.FormatPrint(ref text, list, true);
                    list = new List<string>();
                    _printerApplication.Guilhotine(_ethernetWinPrinterService.PrinterConfiguration.GuilhotineLines, ref list);
                    _printerApplication.FormatPrint(ref text, list);
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));

                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);
                }

                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, headerInformation.Footer.PosCode, nameof(PrintCancelOrderCheck));
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints the bill for an order check. It contains the card or table heading; origin, time
        /// and operator; items merged by barcode, combo flag and unit price; consumption, discount
        /// and subtotal; the observation; then either the service-charge totals or a plain total
        /// with a per-person split; the time of stay; and the heading again.
        /// </summary>
        public Task<bool> PrintListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck)
        {
            try
            {
                ConfigureEthernetWinPrinter(headerInformation.Header.TradingName);
                var charactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    // charactersSpace is the width minus 10, the space that a label padded to 10
                    // leaves. Value columns use charactersSpace - 3 or - 2.
                    var charactersSpace = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - 10;
                    var line = "".PadRight(charactersNumber, '-');
                    var list = new List<string>();
                    var text = "";
                    var tag = orderCheck.IsGroupCheck ? "MESA: " : "CARTAO: ";
                    string tableNumberStr = $"{tag}{orderCheck.OrderCheckCode}";

                    // With a table number the heading shows both card and table. This string
                    // replaces tableNumberStr and is reprinted at the end.
                    if (orderCheck.TableNumber > 0)
                    {
                        string numberCard = $" CARTAO: {orderCheck.OrderCheckCode}";
                        string tableNumber = $"  -  MESA: {orderCheck.TableNumber}";
                        tableNumberStr = $"{numberCard}{tableNumber}";

                        list.Add(StringHelper.FillRl(tableNumberStr, charactersNumber));
                        list.Add(line);
                    }
                    else
                    {
                        list.Add(StringHelper.FillRl(tableNumberStr, charactersNumber));
                    }

                    _printerApplication.FormatPrint(ref text, list, true);
                    var operatorName =  headerInformation.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + headerInformation.Footer.OperatorLogin + ")";
                    list = new List<string>()
                    {
                        line,
                        StringHelper.FillRl("Origem: POS " + headerInformation.Footer.PosCode + " - ", charactersNumber),
                        StringHelper.FillRl("( " + headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss") + ") ", charactersNumber),                        
                        StringHelper.FillRl("Operador: " + operatorName, charactersNumber),
                        "\n"+line,
                    };
                    _printerApplication.FormatPrint(ref text, list);
                    // Printers wider than 40 columns get the heading with a wider product column.
                    if (charactersNumber > 40)
                    {
                        list = new List<string>()
                        {
                            "PRODUTO                 | QTD |VL UN  |VL ITEM"
                        };
                        _printerApplication.FormatPrint(ref text, list, true);
                    }
                    else
                    {
                        list = new List<string>()
                        {
                            "PRODUTO          | QTD |VL UN  |VL ITEM"
                        };
                        _printerApplication.FormatPrint(ref text, list, true);
                    }
                    list = new List<string>()
                    {
                        line
                    };
                    _printerApplication.FormatPrint(ref text, list);
                    list = new List<string>();
                    int itensCount = 0;                    
                    // The item name width is width - 26, so the name, three spaces, quantity 7,
                    // price 7 and total 8 fill width - 1. At 42 this is 16 + 3 + 22 = 41.
                    var itemNameLength = charactersNumber - 26;
                    var totalSizeColumn = itemNameLength + 7 + 2 + 7 + 8 + 2;
                    if (orderCheck.Items?.Count > 0)
                    {
                        // Lines with the same product, combo flag and unit price are merged:
                        // quantities and totals are summed, and the name and price come from the
                        // first line. For example, lines of 2 and 1 at 5.00 print once as 3 with a
                        // total of 15.00.
                        var distinctLists = orderCheck.Items.GroupBy(x => new {x.ProductBarCode, x.IsCombo, x.SellValue})
                            .Select(p => new OrderCheckItemModel()
                            {
                                Quantity = p.Sum(n => n.Quantity), 
                                ProductBarCode = p.First().ProductBarCode,
                                ProductShortName = p.First().ProductShortName,
                                TotalValue = p.Sum(n => n.TotalValue),
                                SellValue = p.First().SellValue
                            });


                        foreach (var item in distinctLists)
                        {                            
                            itensCount++;
                             
                            if (totalSizeColumn <= charactersNumber)
                            {
                                var itemName = item.ProductShortName.Length > itemNameLength
                                    ? item.ProductShortName.Substring(0, itemNameLength)
                                    : item.ProductShortName;
                                list.Add(
                                    itemName.PadRight(itemNameLength, ' ') +
                                    " " +
                                    item.Quantity.ToString("#0.###").PadLeft(7, ' ') +
                                    " " +
                                    item.SellValue.ToString("#0.00").PadLeft(7, ' ') +
                                    " " +
                                    item.TotalValue.ToString("#0.00").PadLeft(8, ' '));
                            }
                            else
                            {
                                list.Add(itensCount.ToString("000") + " " + item.ProductShortName.PadRight(itemNameLength, ' '));
                                list.Add("".PadLeft(charactersNumber - 7 - 4 - 7 - 1 - 8, ' ') +
                                    item.Quantity.ToString("#0.###").PadLeft(7, ' ') +
                                    " " +
                                    item.SellValue.ToString("#0.00").PadLeft(7, ' ') +
                                    " " +
                                    item.TotalValue.ToString("#0.00").PadLeft(8, ' '));
                            }
                        }
                    }

                    if(orderCheck.ConsumptionValue > 0)
                    {
                        // Consumption is printed and then added to orderCheck.TotalValue on the
                        // caller's object, so the subtotal and total below include it.
                        list.Add("Consumação ".PadRight(10, ' ') + orderCheck.ConsumptionValue?.ToString("#0.00").PadLeft(charactersSpace - 3, ' '));
                        orderCheck.TotalValue += (double)orderCheck.ConsumptionValue;
                    }
                    _printerApplication.FormatPrint(ref text, list, true);
                    list = new List<string>() { line };  
                    if (orderCheck.DiscountValue > 0)
                    {                        
                        // The discount prints only when positive; the subtotal below is TotalValue
                        // as stored, not TotalValue minus this discount.
                        list.Add("Desconto R$".PadRight(10, ' ') + orderCheck.DiscountValue.ToString("#0.00").PadLeft(charactersSpace - 3, ' '));                        
                    }

                    list.Add("Subtotal R$".PadRight(10, ' ') + orderCheck.TotalValue.ToString("#0.00").PadLeft(charactersSpace - 3, ' '));
                    list.Add(line); 
                    _printerApplication.FormatPrint(ref text, list);

                    if (orderCheck.Observation?.TrimEnd().Length > 0)
                    {
                        list = new List<string>()
                        {
                            StringHelper.FillRl("OBSERVACAO", charactersNumber),
                            orderCheck.Observation
                        };
                        _printerApplication.FormatPrint(ref text, list, true);
                        list = new List<string>() {line}; 
                        _printerApplication.FormatPrint(ref text, list);
                    }
                    // Service-charge totals replace the plain total when at least one charge has a
                    // positive calculated value.
                    if(orderCheck.ServiceCharge != null && orderCheck.ServiceCharge.Any() && orderCheck.ServiceCharge.Any( n => n.CalculatedValue > 0))
                    {
                        // Per-person service lines appear only for group checks with more than one
                        // head.
                        if (orderCheck.IsGroupCheck && orderCheck.HeadCount > 1)
                        {
                            list = new List<string>
                            {
                                "\nNr de pessoas:        " + orderCheck.HeadCount,
                                "SERVICO ".PadRight(15, ' ') + "VALOR TOTAL POR PESSOA".PadLeft(charactersNumber - 17, ' ')
                            };
                            if (orderCheck.ServiceCharge.Count > 1)
                            {
                                foreach (var item in orderCheck.ServiceCharge)
                                {
                                    // The rate is printed with F0 and '%' in 4 columns, the
                                    // per-head value in 10, and the per-head total with the custom
                                    // format '[ ] 00.00' right-aligned in width - 16. Since 00.00
                                    // forces two integer digits, 5.5 prints as '[ ] 05.50'.
                                    list.Add((item.Value.ToString("F0") + "%").PadRight(4, ' ') + item.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ') + item.CalculatedHeadTotalValue.ToString("[ ] 00.00").PadLeft(charactersNumber - 16, ' '));
                                }
                            }
                            else
                            {
                                var item = orderCheck.ServiceCharge[0];
                                // A single charge uses ' 00.00', with no bracket prefix.
                                list.Add((item.Value.ToString("F0") + "%").PadRight(4, ' ') + item.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ') + item.CalculatedHeadTotalValue.ToString(" 00.00").PadLeft(charactersNumber - 16, ' '));
                            }
                            _printerApplication.FormatPrint(ref text, list);
                        }
                        // The whole-check totals follow under a centered heading, using the same
                        // formats with CalculatedValue and CalculatedTotalValue.
                        list = new List<string>
                        {
                            "\n",
                            line,
                            StringHelper.FillRl("Total Geral", charactersNumber),
                            "SERVICO ".PadRight(15, ' ') + "VALOR TOTAL".PadLeft(charactersNumber - 17, ' ')
                        };
                        if (orderCheck.ServiceCharge.Count > 1)
                        {
                            foreach (var item in orderCheck.ServiceCharge)
                            {
                                list.Add((item.Value.ToString("F0") + "%").PadRight(4, ' ') + item.CalculatedValue.ToString("0.00").PadLeft(10, ' ') + item.CalculatedTotalValue.ToString("[ ] 00.00").PadLeft(charactersNumber - 16, ' '));
                            }
                        }
                        else
                        {
                            var item = orderCheck.ServiceCharge[0];
                            list.Add((item.Value.ToString("F0") + "%").PadRight(4, ' ') + item.CalculatedValue.ToString("0.00").PadLeft(10, ' ') + item.CalculatedTotalValue.ToString(" 00.00").PadLeft(charactersNumber - 16, ' '));
                        }

                        _printerApplication.FormatPrint(ref text, list);
                    }
                    else
                    {
                        list = new List<string>()
                        {
                            "TOTAL R$".PadRight(10, ' ') + orderCheck.TotalValue.ToString("#0.00").PadLeft(charactersSpace - 2, ' ')
                        };
                        // The per-person value divides the total by HeadCount: for example, 120.00
                        // over 4 people prints 30.00.
                        if (orderCheck.IsGroupCheck && orderCheck.HeadCount > 1)
                        {
                            list.Add("\nNr de pessoas:        " + orderCheck.HeadCount);
                            list.Add("Vlr por pessoa:       " + (orderCheck.TotalValue / orderCheck.HeadCount).ToString("#,##0.00"));
                        }

                        _printerApplication.FormatPrint(ref text, list, true);
                    }

                    // The time of stay is printed as provided, between two rules.
                    list = new List<string>()
                    {
                        line,
                        "Tempo de permanencia: " + orderCheck.TimeOfStay,
                        line
                    };


                    _printerApplication.FormatPrint(ref text, list);
                    // The heading is repeated in the first-flag style just before the Guilhotine
                    // entries.
                    list = new List<string>()
                    {
                        StringHelper.FillRl(tableNumberStr, charactersNumber)
                    };
                    _printerApplication.FormatPrint(ref text, list, true);

                    list = new List<string>();
                    _printerApplication.Guilhotine(_ethernetWinPrinterService.PrinterConfiguration.GuilhotineLines, ref list);
                    _printerApplication.FormatPrint(ref text, list);
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);
                }

                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, headerInformation.Footer.PosCode, nameof(PrintListOrderCheck));
                return Task.FromResult(false);
            }
        }


        /// <summary>
        /// Prints several order checks on one slip: a common origin header, then each check's
        /// items, consumption, discount, subtotal, observation, service or plain total and time of
        /// stay, then combined per-person and overall totals. orderCheck may be null, which
        /// switches the header and the closing lines to the multiple-checks form.
        /// </summary>
        public Task<bool> PrintMultipleListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck, List<OrderCheckModel> orderCheckList, List<ServiceChargeModel> totalServiceCharge)
        {
            try
            {
                ConfigureEthernetWinPrinter(headerInformation.Header.TradingName);
                var charactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;
                double totalDiscount = 0;
                double totalValue = 0;
                // Counts people across checks that have service charges: a group check with more
                // than one head adds its HeadCount, and any other such check adds 1.
                int totalLines = 0;
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    var charactersSpace = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - 10;
                    int rightSpace = 10;
                    var line = "".PadRight(charactersNumber, '-');
                    var list = new List<string>();
                    var text = "";
                    

                    var operatorName =  headerInformation.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + headerInformation.Footer.OperatorLogin + ")";
                    // With a positive check code the origin line names the table; otherwise,
                    // including when orderCheck is null, it uses the multiple-checks label.
                    list.Add(orderCheck?.OrderCheckCode > 0 ? StringHelper.FillRl("Origem: POS " + headerInformation.Footer.PosCode + " - MESA: " +orderCheck.OrderCheckCode.ToString(), charactersNumber) : StringHelper.FillRl("Origem: POS " + headerInformation.Footer.PosCode + " - Contas Multiplas", charactersNumber));
                    list.Add(StringHelper.FillRl("Emissao:  " + headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss") + " ", charactersNumber));
                    list.Add(StringHelper.FillRl("Operador: " + operatorName, charactersNumber));
                    _printerApplication.FormatPrint(ref text, list);

                    foreach (var item in orderCheckList)
                    {
                        string tableNumberStr = (item.IsGroupCheck ? "MESA: " : "CARTAO: ") + item.OrderCheckCode;
                        list = new List<string>()
                        {
                            "\n",
                            StringHelper.FillRl(tableNumberStr, charactersNumber)
                        };
                        _printerApplication.FormatPrint(ref text, list, true);
                        list = new List<string>()
                        {
                            line
                        };
                        list.Add(charactersNumber > 40 ? "PRODUTO                 | QTD |VL UN  |VL ITEM" : "PRODUTO          | QTD |VL UN  |VL ITEM");

                        _printerApplication.FormatPrint(ref text, list, true);
                        list = new List<string>()
                        {
                           line
                        };
                        _printerApplication.FormatPrint(ref text, list);

                        list = new List<string>();
                        int itensCount = 0;                        
                        // The item name width is width - 32 here, six less than in
                        // PrintListOrderCheck, so at 42 names get 10 columns while the numeric
                        // columns stay at 7, 7 and 8.
                        var itemNameLength = charactersNumber - 32;
                        var totalSizeColumn = itemNameLength + 7 + 2 + 7 + 8  + 8;
                        if (item.Items?.Count > 0)
                        {
                            // Items are merged per product, combo flag and unit price, as in the
                            // single-check bill.
                            var distinctLists = item.Items.GroupBy(x => new { x.ProductBarCode, x.IsCombo, x.SellValue })
                                .Select(p => new OrderCheckItemModel()
                                {
                                    Quantity = p.Sum(n => n.Quantity),
                                    ProductBarCode = p.First().ProductBarCode,
                                    ProductShortName = p.First().ProductShortName,
                                    TotalValue = p.Sum(n => n.TotalValue),
                                    SellValue = p.First().SellValue
                                });


                            foreach (var itemProduct in distinctLists)
                            {
                                itensCount++;
                                if (totalSizeColumn <= charactersNumber)
                                {
                                    var itemName = itemProduct.ProductShortName.Length > itemNameLength ? itemProduct.ProductShortName.Substring(0, itemNameLength) : itemProduct.ProductShortName;
                                    list.Add(
                                        itemName.PadRight(itemNameLength, ' ') +
                                        " " +
                                        itemProduct.Quantity.ToString("#0.###").PadLeft(7, ' ') +
                                        " " +
                                        itemProduct.SellValue.ToString("#0.00").PadLeft(7, ' ') +
                                        " " +
                                        itemProduct.TotalValue.ToString("#0.00").PadLeft(8, ' '));
                                }
                                else
                                {
                                    list.Add(itensCount.ToString("000") + " " + itemProduct.ProductShortName.PadRight(itemNameLength, ' '));
                                    list.Add("".PadLeft(charactersNumber - 7 - 4 - 7 - 1 - 8, ' ') +
                                        itemProduct.Quantity.ToString("#0.###").PadLeft(7, ' ') +
                                        " " +
                                        itemProduct.SellValue.ToString("#0.00").PadLeft(7, ' ') +
                                        " " +
                                        itemProduct.TotalValue.ToString("#0.00").PadLeft(8, ' '));
                                }
                            }
                        }
                        if (item.ConsumptionValue > 0)
                        {
                            list.Add("Consumação ".PadRight(rightSpace, ' ') + item.ConsumptionValue?.ToString("#0.00").PadLeft(charactersSpace - 3, ' '));
                            // Consumption is added to each check's TotalValue on the caller's
                            // objects before that value is summed into totalValue below.
                            item.TotalValue += (double)item.ConsumptionValue;
                        }

                        _printerApplication.FormatPrint(ref text, list, true);
                        list = new List<string>() {line};
                        
                        if (item.DiscountValue > 0)
                        {
                            // Discounts are summed only for the final discount line; the check
                            // totals are not reduced by them here.
                            totalDiscount +=item.DiscountValue;
                            
                            list.Add("Desconto R$".PadRight(rightSpace, ' ') + item.DiscountValue.ToString("#0.00").PadLeft(charactersSpace - 3, ' '));
                        }

                        list.Add("Subtotal R$".PadRight(rightSpace, ' ') + item.TotalValue.ToString("#0.00").PadLeft(charactersSpace - 3, ' '));

                        list.Add(line);
                        _printerApplication.FormatPrint(ref text, list);
                        list = new List<string>();
                        if (item.Observation?.TrimEnd().Length > 0)
                        {
                            list.Add(StringHelper.FillRl("OBSERVACAO", charactersNumber));
                            list.Add(item.Observation);
                        }
                        _printerApplication.FormatPrint(ref text, list, true);
                        list = new List<string>() { line };  
                        _printerApplication.FormatPrint(ref text, list);
                        // Per-check service totals print when any charge is positive; otherwise
                        // the check gets a plain total with the optional per-person split.
                        if (item.ServiceCharge != null && item.ServiceCharge.Any() && item.ServiceCharge.Any( n => n.CalculatedValue > 0))
                        {
                            if (item.IsGroupCheck && item.HeadCount > 1)
                            {
                                totalLines += item.HeadCount;
                                list = new List<string>
                                {
                                    "\nNr de pessoas:        " + item.HeadCount,
                                    "SERVICO ".PadRight(15, ' ') + "VALOR TOTAL POR PESSOA".PadLeft(charactersNumber - 17, ' ')
                                };

                                if (item.ServiceCharge.Count > 1)
                                {
                                    foreach (var itemGroup in item.ServiceCharge)
                                    {
                                        list.Add((itemGroup.Value.ToString("F0") + "%").PadRight(4, ' ') + itemGroup.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ') + itemGroup.CalculatedHeadTotalValue.ToString("[ ] 00.00").PadLeft(charactersNumber - 16, ' '));
                                    }
                                }
                                else
                                {
                                    var itemGroup = item.ServiceCharge[0];
                                    list.Add((itemGroup.Value.ToString("F0") + "%").PadRight(4, ' ') + itemGroup.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ') + itemGroup.CalculatedHeadTotalValue.ToString(" 00.00").PadLeft(charactersNumber - 16, ' '));
                                }
                                _printerApplication.FormatPrint(ref text, list);    
                            }
                            else
                            {
                                totalLines += 1;
                            }

                            list = new List<string>
                            {
                                "\n",
                                line,
                                StringHelper.FillRl("Total Geral", charactersNumber),
                                "SERVICO ".PadRight(15, ' ') + "VALOR TOTAL".PadLeft(charactersNumber - 17, ' ')
                            };
                            if (item.ServiceCharge.Count > 1)
                            {
                                foreach (var itemGroup in item.ServiceCharge)
                                {
                                    list.Add((itemGroup.Value.ToString("F0") + "%").PadRight(4, ' ') + itemGroup.CalculatedValue.ToString("0.00").PadLeft(10, ' ') + itemGroup.CalculatedTotalValue.ToString("[ ] 00.00").PadLeft(charactersNumber - 16, ' '));
                                }
                            }
                            else
                            {
                                var itemGroup = item.ServiceCharge[0];
                                list.Add((itemGroup.Value.ToString("F0") + "%").PadRight(4, ' ') + itemGroup.CalculatedValue.ToString("0.00").PadLeft(10, ' ') + itemGroup.CalculatedTotalValue.ToString(" 00.00").PadLeft(charactersNumber - 16, ' '));
                            }

                            list.Add(line);
                            
                            _printerApplication.FormatPrint(ref text, list);
                        }
                        else
                        {
                            list = new List<string>()
                            {
                                "TOTAL R$".PadRight(rightSpace, ' ') + item.TotalValue.ToString("#0.00").PadLeft(charactersSpace - 2, ' ')
                            };
                            if (item.IsGroupCheck && item.HeadCount > 1)
                            {
                                list.Add("\nNr de pessoas:        " + item.HeadCount);
                                list.Add("Vlr por pessoa:       " + (item.TotalValue / item.HeadCount).ToString("#,##0.00"));
                            }
                            _printerApplication.FormatPrint(ref text, list, true);
                        }

                        list = new List<string>()
                        {
                            line,
                            "Tempo de permanencia: " + item.TimeOfStay,
                            line,
                            "\n"
                        };
                        _printerApplication.FormatPrint(ref text, list);
                        // The grand total sums each check's TotalValue after consumption was
                        // added.
                        totalValue += item.TotalValue;
                    }

                    if (totalServiceCharge != null && totalServiceCharge.Any(n => n.CalculatedValue > 0))
                    {
                        // Per-person totals are kept only when totalLines exceeds the number of
                        // checks, which happens when a group check contributed more than one head.
                        // For example, three checks with heads 4, 1 and 1 give 6 > 3 and print;
                        // three single checks give 3 and are skipped.
                        totalLines = totalLines > orderCheckList?.Count ? totalLines : 0;
                        if (totalLines > 0)
                        {
                            list = new List<string>()
                            {
                                line,
                                StringHelper.FillRl("TOTAIS POR PESSOA", charactersNumber),
                                line,
                                "\nNr de pessoas:        " + totalLines,
                                "SERVICO ".PadRight(15, ' ') + "VALOR TOTAL POR PESSOA".PadLeft(charactersNumber - 17, ' ')
                            };
                              
                            if (totalServiceCharge.Count > 1)
                            {
                                foreach (var item in totalServiceCharge)
                                {
                                    list.Add((item.Value.ToString("F0") + "%").PadRight(4, ' ') + item.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ') + item.CalculatedHeadTotalValue.ToString("[ ] 00.00").PadLeft(charactersNumber - 16, ' '));
                                }
                            }
                            else
                            {
                                var item = totalServiceCharge[0];
                                list.Add((item.Value.ToString("F0") + "%").PadRight(4, ' ') + item.CalculatedHeadValue.ToString("0.00").PadLeft(10, ' ') + item.CalculatedHeadTotalValue.ToString(" 00.00").PadLeft(charactersNumber - 16, ' '));
                            }
                            list.Add(line);
                            
                            _printerApplication.FormatPrint(ref text, list);
                        }

                        list = new List<string>()
                        {
                            line,
                            StringHelper.FillRl("VALORES TOTAIS", charactersNumber),                            
                            line
                        };
                        
                        _printerApplication.FormatPrint(ref text, list, true);

                        // The combined subtotal is the sum of the check totals, printed between
                        // rules.
                        list = new List<string>() {
                            line,
                            "Subtotal R$".PadRight(rightSpace, ' ') + totalValue.ToString("#0.00").PadLeft(charactersSpace - 3, ' '),
                            line
                        };
                        _printerApplication.FormatPrint(ref text, list);

                        if (totalDiscount > 0)
                        {
                            list = new List<string>() {
                                "Desconto R$".PadRight(rightSpace, ' ') + totalDiscount.ToString("#0.00").PadLeft(charactersSpace - 3, ' ') + "\n"
                            };
                            _printerApplication.FormatPrint(ref text, list);
                        }
                        list = new List<string>
                        {
                            "SERVICO ".PadRight(15, ' ') + "VALOR TOTAL".PadLeft(charactersNumber - 17, ' ')
                        };
                        if (totalServiceCharge.Count > 1)
                        {
                            foreach (var item in totalServiceCharge)
                            {
                                // Each overall total adds that charge's calculated value to the
                                // sum of the check totals.
                                var total = totalValue + item.CalculatedValue;
                                list.Add((item.Value.ToString("F0") + "%").PadRight(4, ' ') + item.CalculatedValue.ToString("0.00").PadLeft(10, ' ') +  total.ToString("[ ] 00.00").PadLeft(charactersNumber - 16, ' '));
                            }
                        }
                        else
                        {
                            var item = totalServiceCharge[0];
                            var total = totalValue + item.CalculatedValue;
                            list.Add((item.Value.ToString("F0") + "%").PadRight(4, ' ') + item.CalculatedValue.ToString("0.00").PadLeft(10, ' ') + total.ToString(" 00.00").PadLeft(charactersNumber - 16, ' '));
                        }
                        list.Add(line);
                        _printerApplication.FormatPrint(ref text, list);
                    }
                    else
                    {
                        // Without service charges the slip ends with the total discount and the
                        // combined total, in the first-flag style.
                        list = new List<string>()
                        {
                            "\nDesconto R$".PadRight(rightSpace, ' ') + totalDiscount.ToString("#0.00").PadLeft(charactersSpace - 3, ' '),
                            "\nTOTAL R$".PadRight(rightSpace, ' ') + totalValue.ToString("#0.00").PadLeft(charactersSpace, ' '),
                            line
                        };
                        _printerApplication.FormatPrint(ref text, list, true);
                    }

                    list = new List<string>();
                    if (orderCheck != null)
                    {
                        if (orderCheck.IsGroupCheck && orderCheck.HeadCount > 1)
                        {
                            // Consumption is added to orderCheck.TotalValue before dividing by the
                            // heads.
                            if(orderCheck.ConsumptionValue > 0)
                            {
                                orderCheck.TotalValue += (double)orderCheck.ConsumptionValue;
                            }
                            list = new List<string>()
                            {
                                "\nNr de pessoas:        " + orderCheck.HeadCount
                            };
                            list.Add("Vlr por pessoa:       " + (orderCheck.TotalValue / orderCheck.HeadCount).ToString("#,##0.00"));
                        }
                    }
                    else
                    {
                        // Without orderCheck, the combined total is divided by the number of
                        // listed checks.
                        list = new List<string>()
                        {
                            "\nNr de cartoes/mesas:  " + orderCheckList.Count,
                        };
                        list.Add("Vlr total dividido:  " + (totalValue / orderCheckList.Count).ToString("#,##0.00"));
                    }

                    // The Guilhotine entries are appended to the closing list so they follow the
                    // per-person or divided-total lines.
                    _printerApplication.Guilhotine(_ethernetWinPrinterService.PrinterConfiguration.GuilhotineLines, ref list);
                    _printerApplication.FormatPrint(ref text, list);
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                    
                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);
                }

                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, headerInformation.Footer.PosCode, nameof(PrintMultipleListOrderCheck));
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints a cancellation for a table and its associated cards: the label, time, POS and
        /// operator, then each card with its items and total, and finally the table total passed in
        /// by the caller.
        /// </summary>
        public Task<bool> PrintCancelMultipleOrderCheck(HeaderInformation headerInformation, int orderCheckCode, bool isGroup, double totalValue, List<OrderCheckModel> orderCheckList)
        {
            try
            {
                ConfigureEthernetWinPrinter(headerInformation.Header.TradingName);
                var charactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    var line = "".PadRight(charactersNumber, '-');
                    var list = new List<string>();
                    var text = "";
                    var tag = isGroup ? "MESA: " : "CARTAO: ";
                    string orderNumStr = $"{tag}{orderCheckCode}";
                    list.Add(StringHelper.FillRl($"CANCELAMENTO {orderNumStr}", charactersNumber));
                    _printerApplication.FormatPrint(ref text, list, true);

                    var operatorName = headerInformation.Footer.OperatorName?.Split(' ').FirstOrDefault() + " (" + headerInformation.Footer.OperatorLogin + ")";
                    list = new List<string>()
                    {
                        StringHelper.FillRl("( " + headerInformation.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss") + " )", charactersNumber),
                        "POS:" + headerInformation.Footer.PosCode,
                        "Operador: " + operatorName,
                        StringHelper.FillRl("Cartões associados: ", charactersNumber)
                    };

                    foreach (var orderCheckItem in orderCheckList)
                    {
                        list.Add(line);
                        list.Add(StringHelper.FillRl(" CARTÃO: " + orderCheckItem.OrderCheckCode.ToString(), charactersNumber));                        
                        list.Add("ITENS:");
                        if (orderCheckItem.Items?.Count > 0)
                        {
                            foreach (var itm in orderCheckItem.Items)
                            {
                                // Item names are cut to 26 characters; quantities use #0.###, so
                                // whole numbers show no decimals.
                                var itemName = itm.ProductShortName.Length > 26 ? itm.ProductShortName.Substring(0, 26) : itm.ProductShortName;
                                list.Add(itm.Quantity.ToString("#0.###") + " x " + itemName);
                            }
                        }
                        list.Add(line);
                        list.Add(StringHelper.FillRl("TOTAL R$: " + orderCheckItem.TotalValue.ToString("#0.00"), charactersNumber));
                        list.Add(line);
                    }
                    
                    // The table total comes from the totalValue argument, not from summing the
                    // listed cards.
                    list.Add(StringHelper.FillRl("TOTAL MESA R$: " +totalValue.ToString("#0.00"), charactersNumber));
                    list.Add("");
                    _printerApplication.Guilhotine(_ethernetWinPrinterService.PrinterConfiguration.GuilhotineLines, ref list);
                    _printerApplication.FormatPrint(ref text, list);
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                    
                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);
                }

                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, headerInformation.Footer.PosCode, nameof(PrintCancelMultipleOrderCheck));
                return Task.FromResult(false);
            }
        }


        /// <summary>
        /// Prints caller-formatted text. Each entry's font type is reduced to large, bold and
        /// condensed flags, long text is wrapped at the default or condensed width, optional
        /// centering is applied, and each entry is formatted separately with its own flags before
        /// everything is sent at once.
        /// </summary>
        public Task<bool> PrintText(List<FormattedText> textToFormat)
        {
            try
            {
                ConfigureEthernetWinPrinter("");
                int charactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;
                int charactersNumberCondensed = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberCondensed;
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    var text = "";
                    var printDataList = new List<string>();                    
                    foreach (var textItem in textToFormat)
                    {
                        // BoldCondensed counts as both condensed and bold, and BoldLarge as both
                        // bold and large; a null TextFormat leaves all three flags false.
                        var isCondensedText = textItem.TextFormat?.FontType == TextFontType.Condensed || textItem.TextFormat?.FontType == TextFontType.BoldCondensed;
                        var isBoldTextBool = textItem.TextFormat?.FontType == TextFontType.Bold || textItem.TextFormat?.FontType == TextFontType.BoldCondensed || textItem.TextFormat?.FontType == TextFontType.BoldLarge;
                        var isLargeText = textItem.TextFormat?.FontType == TextFontType.Large || textItem.TextFormat?.FontType == TextFontType.BoldLarge;


                        // Non-condensed text longer than the default width is cut into width-sized
                        // chunks. (length + width - 1) / width rounds up, so 100 characters at
                        // width 42 become chunks of 42, 42 and 16.
                        if (textItem.Text?.Length > charactersNumber && !isCondensedText)
                        {
                            var text1 = textItem.Text;
                            var chunked = Enumerable.Range(0, (text1.Length + charactersNumber - 1) / charactersNumber).Select(i => text1.Substring(i * charactersNumber, Math.Min(charactersNumber, text1.Length - i * charactersNumber))).ToList();
                            foreach (var subText in chunked)
                            {                                
                                printDataList.Add(textItem.TextFormat?.CenteredText == true ? StringHelper.FillRl(subText, charactersNumber) : subText);
                            }
                        }
                        else if (textItem.Text?.Length > charactersNumberCondensed && isCondensedText)
                        {
                            // Condensed text wraps at the condensed width instead; isCondensedText
                            // being true already means TextFormat is not null.
                            var text1 = textItem.Text;
                            var chunked = Enumerable.Range(0, (text1.Length + charactersNumberCondensed - 1) / charactersNumberCondensed).Select(i => text1.Substring(i * charactersNumberCondensed, Math.Min(charactersNumberCondensed, text1.Length - i * charactersNumberCondensed))).ToList();
                            foreach (var subText in chunked)
                            {
                                printDataList.Add(textItem.TextFormat.CenteredText == true ? StringHelper.FillRl(subText, charactersNumberCondensed) : subText);
                            }
                        }
                        else
                        {
                            // Short text is centered against the default width even when it is
                            // condensed, and a null Text reaches this branch and is added as null.
                            printDataList.Add(textItem.TextFormat?.CenteredText == true ? StringHelper.FillRl(textItem.Text, charactersNumber) : textItem.Text);
                        }
                        // Flags are passed in the order large, bold, condensed, and the list is
                        // renewed so each entry keeps its own style.
                        _printerApplication.FormatPrint(ref text, printDataList, isLargeText, isBoldTextBool, isCondensedText);
                        printDataList = new List<string>();
                    }
                                        
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));                    
                    _printerApplication.CloseConnection();
                    return Task.FromResult(true);
                }
                return Task.FromResult(false);
            }
            catch
            {
                return Task.FromResult(false);
            }
        }


        /// <summary>
        /// Delivery variant of the remote package ticket. The observation prints before the item
        /// list instead of after it, the component quantity is always multiplied by the combo
        /// quantity, and the consumer name is wrapped with the device service's FormatFontBold.
        /// </summary>
        public Task<bool> PrintDeliveryRemotePackage(DeliveryRemotePrintingPackage package)
        {
            try
            {
                ConfigureEthernetWinPrinter("");
                var result = false;
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    var line = "".PadRight(_ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault, '-');
                    var text = "";

                    
                    if (package.IsCancel)
                    {
                        _printerApplication.FormatPrint(ref text, new List<string>()
                            {
                                StringHelper.FillRl("***ATENÇÃO***", _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault),
                                StringHelper.FillRl("***CANCELAMENTO DE ITENS***", _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault)
                            }, true
                        );
                    }

                    _printerApplication.FormatPrint(ref text, new List<string>() { StringHelper.FillRl(package.Title, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault) }, true);
                    var list = new List<string>()
                    {
                        line,
                        "Impressao: " + package.CreatedOn.ToString("dd/MM - HH:mm"),
                    };
                    if (!string.IsNullOrEmpty(package.Origin))
                    {
                        list.Add("Origem: " + package.Origin);
                    }
                    list.Add("POS:" + package.PosCode);
                    if (package.OrderCheckCode > 0 || package.OrderCheckTableCode > 0)
                    {
                        list.Add("Garcon: " + package.CreatedBy);
                    }

                    // Pending header lines are flushed before the observation so it follows the
                    // POS and waiter lines.
                    if (package.Observation?.TrimEnd().Length > 0)
                    {
                        _printerApplication.FormatPrint(ref text, list);
                        list = new List<string>() { package.Observation };
                        _printerApplication.FormatPrint(ref text, list);
                        list = new List<string>();
                    }
                    
                    list.Add(line);
                    _printerApplication.FormatPrint(ref text, list);

                    list = new List<string>();
                    int comboCod = 0;
                    bool addCombo = false;
                    bool addSpace = false;
                    foreach (var itm in package.Items)
                    {
                        if (itm.ComboId != 0 && !string.IsNullOrEmpty(itm.ComboName))
                        {
                            // The same cut rule as the remote package: a name longer than width -
                            // 5 keeps width - cut characters.
                            var comboCutSize = itm.ComboName.Length + 5 > _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault ? itm.ComboName.Length + 6 - _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault : 0;

                            if (comboCod != itm.ComboId)
                            {
                                if (comboCod > 0 | addCombo)
                                {
                                    list.Add("");
                                }
                                list.Add(comboCutSize > 0 ? itm.ComboQuantity.ToString("#0.###") + " X " + itm.ComboName.Substring(0, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - comboCutSize) : itm.ComboQuantity.ToString() + " X " + itm.ComboName);
                                if (!string.IsNullOrEmpty(itm.ComboObservation))
                                {
                                    list.Add("  ** " + itm.ComboObservation);
                                }
                            }
                            if (itm.ComboName.Trim().ToLower() != itm.ProductName.Trim().ToLower())
                            {
                                var cutSize = itm.ProductName.Length + 5 > _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault ? itm.ProductName.Length + 6 - _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault : 0;
                                if(itm.Quantity == 1 && itm.ComboQuantity == 1)
                                {
                                    list.Add(" > " + (cutSize > 0 ? itm.ProductName.Substring(0, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - cutSize) : itm.ProductName));
                                }
                                else
                                {
                                    // No PosCode exception here: 2 combos with 1 component each
                                    // always print 2 X.
                                    var totalQuantity = itm.Quantity * itm.ComboQuantity;
                                    if(totalQuantity == 1)
                                    {
                                        list.Add(" > " + (cutSize > 0 ? itm.ProductName.Substring(0, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - cutSize) : itm.ProductName));
                                    }
                                    else
                                    {
                                        list.Add(" > " + totalQuantity.ToString("#0.###") + " X " + (cutSize > 0 ? itm.ProductName.Substring(0, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - cutSize) : itm.ProductName));
                                    }

                                }
                            }

                            if (itm.ProductNoteList?.Count > 0)
                            {
                                var text1 = "";
                                bool addProdObs = false;
                                foreach (var productNote in itm.ProductNoteList)
                                {
                                    if (!string.IsNullOrEmpty(productNote.ProductNoteType))
                                    {
                                        text1 += "  ** " + productNote.ProductNoteType + " " + productNote.ProductNoteName + "\n ";
                                        addProdObs = true;
                                    }
                                }

                                text1 = addProdObs ? text1.Substring(0, text1.Length - 2) : text1;

                                if (!String.IsNullOrEmpty(text1))
                                {
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    if (!string.IsNullOrEmpty(itm.Observation))
                                    {
                                        // As in PrintRemotePackage, the merged notes are written
                                        // back into the caller's item observation.
                                        itm.Observation = itm.Observation + " \n" + text1;
                                        list = new List<string>() { "  ** " + itm.Observation };
                                    }
                                    else
                                    {
                                        list = new List<string>() { text1 };
                                    }
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>();
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(itm.Observation))
                                {
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>() { "  ** " + itm.Observation };
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>();
                                }
                            }

                            addSpace = true;
                            comboCod = itm.ComboId;
                            addCombo = true;
                        }
                        else
                        {
                            if (addSpace)
                            {
                                list.Add("");
                                addSpace = false;
                            }
                            var cutSize = itm.ProductName.Length + 5 > _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault ? itm.ProductName.Length + 6 - _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault : 0;
                            list.Add(itm.Quantity.ToString("#0.###") + " x " + (cutSize > 0 ? itm.ProductName.Substring(0, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - cutSize) : itm.ProductName));
                            if (itm.ProductNoteList?.Count > 0)
                            {
                                var  text1 = "";
                                bool addProdObs = false;
                                foreach (var productNote in itm.ProductNoteList)
                                {
                                    if (!string.IsNullOrEmpty(productNote.ProductNoteType))
                                    {
                                        text1 +=  "** " + productNote.ProductNoteType + " " + productNote.ProductNoteName + "\n ";
                                        addProdObs = true;
                                    }
                                }

                                text1 = addProdObs ? text1.Substring(0, text1.Length - 2) : text1;

                                if (!String.IsNullOrEmpty(text1))
                                {
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    if (!string.IsNullOrEmpty(itm.Observation))
                                    {
                                        itm.Observation = itm.Observation + " \n" + text1;
                                        list = new List<string>() { "** " + itm.Observation };
                                    }
                                    else
                                    {
                                        list = new List<string>() { text1 };
                                    }
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>();
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(itm.Observation))
                                {
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>() { "** " + itm.Observation };
                                    _printerApplication.FormatPrint(ref text, list, true);
                                    list = new List<string>();
                                }
                            }
                            addCombo = true;
                        }
                    }

                    list.Add(line);
                    _printerApplication.FormatPrint(ref text, list, true);
                    // The title and the password or name lines close the ticket before the
                    // Guilhotine entries.
                    list = new List<string>() {StringHelper.FillRl(package.Title, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault)};
                    if (!string.IsNullOrEmpty(package.PasswordOrder))
                    {
                        list.Add($"***SENHA: {package.PasswordOrder}");
                        if (!string.IsNullOrEmpty(package.ConsumerName))
                        {
                            list.Add(_ethernetWinPrinterService.FormatFontBold("***NOME: " + package.ConsumerName));
                        }
                    }
                    else if (!string.IsNullOrEmpty(package.ConsumerName))
                    {
                        list.Add(
                            _ethernetWinPrinterService.FormatFontBold("***NOME: " + package.ConsumerName));
                    }
                    _printerApplication.FormatPrint(ref text, list, true);
                   
                    list = new List<string>();
                    _printerApplication.Guilhotine(_ethernetWinPrinterService.PrinterConfiguration.GuilhotineLines, ref list);
                    _printerApplication.FormatPrint(ref text, list);                    
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                    
                    _printerApplication.CloseConnection();
                    result = true;
                }

                return Task.FromResult(result);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, package.PosCode, nameof(PrintDeliveryRemotePackage));
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Delivery order receipt. It is configured with the company name, so the CYBENEX widths
        /// apply when that name matches.
        /// </summary>
        public Task<bool> PrintDeliveryOrder(DeliveryOrder package)
        {
            // The trading name printed comes from HeaderInformation.Header, while the widths come
            // from the CompanyName-based configure below. A cancelled order shows the cancelled
            // banner three times: at the top, after the total and before the closing line.
            try
            {
                ConfigureEthernetWinPrinter(package.CompanyName);
                var charactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    double totalDiscount = 0;
                    double totalAddition = 0;
                    // charactersSpace is width - 10, used for the total line and, minus 20, for
                    // change.
                    var charactersSpace = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault - 10;
                    var line = "".PadRight(charactersNumber, '-');
                    var list = new List<string>();
                    var text = "";
                    list.Add(StringHelper.FillRl(package.HeaderInformation.Header.TradingName, charactersNumber));
                    list.Add(StringHelper.FillRl(package.CreatedOn.ToString("dd/MM/yyyy HH:mm:ss"), charactersNumber));
                    list.Add(line);
                    list.Add(StringHelper.FillRl("(Não é válido como cupom fiscal)", charactersNumber));
                    _printerApplication.FormatPrint(ref text, list);

                    list = new List<string>();
                    if (package.IsCancelled)
                    {
                        list.Add(StringHelper.FillRl("PEDIDO CANCELADO", charactersNumber));
                        list.Add(line);
                    }

                    list.Add(StringHelper.FillRl(package.PlatformCode + " PEDIDO: " + package.ShortIntegrationId, charactersNumber));
                    if (!string.IsNullOrEmpty(package.PickupCode))
                    {
                        list.Add(StringHelper.FillRl("Codigo de Coleta: " + package.PickupCode, charactersNumber));
                    }
                    // To-go orders show the expected pickup time and others the expected delivery
                    // time, both in DateTime.ToString's default format.
                    list.Add(package.IsToGo ? StringHelper.FillRl("Retirada prevista: " + package.DeliveryDate.ToString(), charactersNumber) : StringHelper.FillRl("Entega prevista: " + package.DeliveryDate.ToString(), charactersNumber));
                    list.Add(line);
                    _printerApplication.FormatPrint(ref text, list);


                    // A null customer leaves the three labels without values.
                    list = new List<string>()
                    {
                        "Cliente: " + package.OrderCustomer?.Name,
                        "Doc: " + package.OrderCustomer?.Document,
                        "Tel: " + package.OrderCustomer?.Phone
                    };
                    if (!package.IsToGo)
                    {
                        // Only delivery orders print the address; a null address adds a null line.
                        list.Add(package.DeliveryAddress?.FormattedAddress);
                    }
                    _printerApplication.FormatPrint(ref text, list, true);

                    // Heading: a 20-column product label and the value label right-aligned in the
                    // remaining width, framed by rules.
                    list = new List<string>() {line,  "",  "Qtde.  Produto".PadRight(20) + "Valor".PadLeft(charactersNumber - 20), line};
                    int itemNameLength = charactersNumber;
                    int quantityPadSize = 0;
                    int sellValuePadSize = 0;

                    // The first pass sums item discounts and additions and measures the quantity
                    // and value widths. The name column is the width minus both plus 2 spaces,
                    // shrinking as wider values appear; at 42 with sizes 5 and 6 the name gets 29
                    // columns.
                    foreach (var checkItem in package.Items)
                    {
                        totalDiscount += checkItem.DiscountValue;
                        totalAddition += checkItem.AdditionValue;
                        if (checkItem.Quantity.ToString("#0.000").Length > quantityPadSize)
                        {
                            quantityPadSize = checkItem.Quantity.ToString("#0.000").Length;
                        }

                        if (checkItem.TotalValue.ToString("#0.00").Length > sellValuePadSize)
                        {
                            sellValuePadSize = checkItem.TotalValue.ToString("#0.00").Length;
                        }

                        if ((charactersNumber - (quantityPadSize + sellValuePadSize + 2)) < itemNameLength)
                        {
                            itemNameLength = charactersNumber - (quantityPadSize + sellValuePadSize + 2);
                        }
                    }

                    foreach (var item in package.Items)
                    {

                        if (item.SubItems != null && item.SubItems.Any())
                        {
                            var itemName = item.Name.Length > itemNameLength ? item.Name.Substring(0, itemNameLength) : item.Name;
                            // The quantity is printed with ToString but padded to the #0.000 width
                            // measured above, so 2 becomes '2' followed by four spaces when that
                            // width is 5.
                            list.Add(item.Quantity.ToString().PadRight(quantityPadSize, ' ') + itemName.PadRight(itemNameLength, ' ') + " " + item.TotalValue.ToString("#0.00").PadLeft(sellValuePadSize, ' '));
                            if (!string.IsNullOrEmpty(item.Observations))
                            {
                                // Observations are split on ';' and each part gets its own '** '
                                // line.
                                var observations = item.Observations.Split(';');
                                foreach (var obs in observations)
                                {
                                    list.Add("** " + obs);
                                }
                            }
                            foreach (var subItem in item.SubItems)
                            {
                                var subItemName = subItem.Name.Length > itemNameLength ? subItem.Name.Substring(0, itemNameLength) : subItem.Name;

                                // Sub-items are indented four spaces and end with '-' instead of a
                                // value.
                                list.Add("    " + subItem.Quantity.ToString().PadRight(quantityPadSize, ' ') + subItemName.PadRight(itemNameLength, ' ') + "-".PadLeft(1, ' '));

                            }
                        }
                        else
                        {
                            var itemName = item.Name.Length > itemNameLength ? item.Name.Substring(0, itemNameLength) : item.Name;
                            list.Add(item.Quantity.ToString().PadRight(quantityPadSize, ' ') + itemName.PadRight(itemNameLength, ' ') + " " + item.TotalValue.ToString("#0.00").PadLeft(sellValuePadSize, ' '));
                            if (!string.IsNullOrEmpty(item.Observations))
                            {
                                var observations = item.Observations.Split(';');
                                foreach(var obs in observations)
                                {
                                    list.Add("** " + obs);
                                }
                                
                            }
                        }
                    }


                    list.Add(line);
                    if (package.DeliveryFee > 0)
                    {
                        // Delivery fee, surcharge and discount lines appear only when positive,
                        // right-aligned in width - 20.
                        list.Add("[+] Taxa entrega:".PadRight(20, ' ') + package.DeliveryFee.ToString("#0.00").PadLeft(charactersNumber - 20));
                    }
                    if (totalAddition > 0)
                    {
                        list.Add("[+] Acrescimo:".PadRight(20, ' ') + totalAddition.ToString("#0.00").PadLeft(charactersNumber - 20));
                    }
                    if (totalDiscount > 0)
                    {
                        list.Add("[-] Desconto:".PadRight(20, ' ') + totalDiscount.ToString("#0.00").PadLeft(charactersNumber - 20));
                    }

                    _printerApplication.FormatPrint(ref text, list);
                    // The total comes from package.TotalValue, not from the item sums, and prints
                    // with the bold flag.
                    list = new List<string>() { "TOTAL R$".PadRight(10, ' ') + package.TotalValue.ToString("#0.00").PadLeft(charactersSpace, ' ') };
                    if (package.IsCancelled)
                    {
                        list.Add(StringHelper.FillRl("PEDIDO CANCELADO", charactersNumber));
                        list.Add(line);
                    }
                    _printerApplication.FormatPrint(ref text, list, false, true);

                    list = new List<string>();
                    bool isPrePaid = false;
                    foreach (var paymentForm in package.PaymentForms)
                    {
                        list.Add(paymentForm.Name.PadRight(20, ' ') + paymentForm.GrossValue.ToString("#0.00").PadLeft(charactersNumber - 20, ' '));
                        // isPrePaid is overwritten by each payment, so the last payment's flag
                        // decides the online-paid line.
                        isPrePaid = paymentForm.IsPrepaid;
                    }

                    if (package.ChangeValue > 0)
                    {
                        // Change uses charactersSpace - 20, ten columns less than the other value
                        // lines, so at width 42 its value is right-aligned in 12.
                        list.Add("Troco R$".PadRight(20, ' ') + package.ChangeValue.ToString("#0.00").PadLeft(charactersSpace - 20, ' '));
                    }

                    list.Add("Pago online? ".PadRight(20, ' ') + (isPrePaid ? "Sim" : "NAO").PadLeft(charactersNumber - 20));
                    _printerApplication.FormatPrint(ref text, list);
                    list = new List<string>();

                    if (package.IsCancelled)
                    {
                        list.Add(StringHelper.FillRl("PEDIDO CANCELADO", charactersNumber));
                        _printerApplication.FormatPrint(ref text, list, false, true);
                        list = new List<string>();
                    }

                    // The closing line is written directly instead of through PrintFooter, so
                    // there is no operator or POS line; the Guilhotine and drawer entries follow.
                    list.Add("DRABERIX".PadRight(20) + "www.draberix.com.br".PadLeft(charactersNumber - 20));
                    _printerApplication.Guilhotine(_ethernetWinPrinterService.PrinterConfiguration.GuilhotineLines, ref list);
                    _printerApplication.OpenDrawer(ref list);
                    _printerApplication.FormatPrint(ref text, list);
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);

                }

                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, package.HeaderInformation.Footer.PosCode, nameof(PrintDeliveryOrder));
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Prints one ticket per unit for items with whole quantities: a quantity of 3 gives three
        /// tickets, each with the short header, item name and price, and the footer, each sent
        /// separately. Quantities below 1 or with a fraction, such as 2.5, print nothing. It
        /// returns true once the loop ends, even if no ticket was printed.
        /// </summary>
        public Task<bool> PrintItemTicket(HeaderInformation headerInformation, TicketModel ticketModel)
        {
            try
            {
                ConfigureEthernetWinPrinter(headerInformation.Header.TradingName);
                
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {                    
                    foreach (var checkItem in ticketModel.Items)
                    {
                        // The modulus test admits only whole quantities, and the >= 1 test skips
                        // zero and negatives.
                        if(checkItem.ItemQuantity >= 1 && (checkItem.ItemQuantity % 1) == 0)
                        {
                            for(int i = 0; i < checkItem.ItemQuantity; i++)
                            {
                                var list = new List<string>();
                                var text = "";

                                // Each ticket starts a fresh list and text, so tickets never share
                                // content.
                                PrintShortHeader(headerInformation.Header, headerInformation.EmissionDate, false, ref list);

                                list.Add("");
                                _printerApplication.FormatPrint(ref text, list);
                                var itemName = checkItem.ItemName + " - R$ " + checkItem.SellValue.ToString("#0.00");
                                // Item name and price are centered together at the default width
                                // and printed with the first flag.
                                list = new List<string>() { StringHelper.FillRl(itemName, _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault) };
                                _printerApplication.FormatPrint(ref text, list, true);


                                list = new List<string>() { "" };
                                PrintFooter(headerInformation.Footer, false, ref list);
                                _printerApplication.FormatPrint(ref text, list);
                                _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                            }
                        }                        
                    }
                    _printerApplication.CloseConnection();

                    return Task.FromResult(true);

                }

            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }

            // Reached only when the connection did not open; no CloseConnection is called on that
            // path.
            return Task.FromResult(false);

        }

        /// <summary>
        /// Appends only the trading name and emission time, centered at the chosen width, leaving
        /// out the address and CNPJ lines that PrintHeader adds.
        /// </summary>
        public void PrintShortHeader(HeaderModel header, DateTime emissionDateTime, bool condensed, ref List<string> stringList)
        {
            var condensedCharactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberCondensed;
            var nonCondensedCharactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;
            stringList.Add(StringHelper.FillRl(header.TradingName, condensed ? condensedCharactersNumber : nonCondensedCharactersNumber));
            stringList.Add(StringHelper.FillRl(emissionDateTime.ToString("dd/MM/yyyy HH:mm:ss"), condensed ? condensedCharactersNumber : nonCondensedCharactersNumber));
        }

        /// <summary>
        /// Prints card-payment receipt lines in bold at the default width, followed by the
        /// Guilhotine entries. With the flag true, each line is trimmed and indented to sit
        /// centered in 42 columns before printing.
        /// </summary>
        public Task<bool> PrintTefReceipt(List<string> receiptText, bool originalFromSitef = true)
        {
            List<FormattedText> formatTextList = new List<FormattedText>();
            // The indent is half of what the trimmed line leaves of 42 columns and is not allowed
            // to go negative: a 20-character line gets 11 spaces, and lines of 42 or more get
            // none.
            int leftSpace = 42;
            if (originalFromSitef)
            {
                receiptText.ForEach(n => {
                    formatTextList.Add(
                        new FormattedText
                        {
                            Text = new string(' ', Math.Max(0, (leftSpace - n.Trim().Length) / 2)) + n.Trim(),
                            TextFormat = new TextFormat
                            {
                                CenteredText = false,
                                FontType = TextFontType.Bold
                            }
                        }
                    );
                });
            }
            try
            {
                // Configured with an empty trading name, so the fallback branch uses its plain
                // default widths.
                ConfigureEthernetWinPrinter("");
                int charactersNumber = _ethernetWinPrinterService.PrinterConfiguration.CharactersNumberDefault;                
                if (_printerApplication.OpenConnection(_ethernetWinPrinterService.PrinterConfiguration.Host, _ethernetWinPrinterService.PrinterConfiguration.Port))
                {
                    var text = "";
                    var printDataList = new List<string>();

                    foreach (var textItem in formatTextList)
                    {
                        var isBoldTextBool = textItem.TextFormat?.FontType == TextFontType.Bold || textItem.TextFormat?.FontType == TextFontType.BoldCondensed || textItem.TextFormat?.FontType == TextFontType.BoldLarge;
                        // Lines longer than the default width are chunked the same way as in
                        // PrintText; the indented lines are at most 42 characters plus their
                        // indent.
                        if (textItem.Text?.Length > charactersNumber)
                        {
                            var text1 = textItem.Text;
                            var chunked = Enumerable.Range(0, (text1.Length + charactersNumber - 1) / charactersNumber).Select(i => text1.Substring(i * charactersNumber, Math.Min(charactersNumber, text1.Length - i * charactersNumber))).ToList();
                            foreach (var subText in chunked)
                            {
                                printDataList.Add(textItem.TextFormat?.CenteredText == true ? StringHelper.FillRl(subText, charactersNumber) : subText);
                            }
                        }
                        else
                        {
                            printDataList.Add(textItem.TextFormat?.CenteredText == true ? StringHelper.FillRl(textItem.Text, charactersNumber) : textItem.Text);
                        }



                        // Each entry is formatted with the bold flag alone.
                        _printerApplication.FormatPrint(ref text, printDataList, false, true, false);
                        printDataList = new List<string>();                        
                    }
                    printDataList = new List<string>();
                    // The Guilhotine entries are formatted last and sent in the same array as the
                    // receipt lines.
                    _printerApplication.Guilhotine(_ethernetWinPrinterService.PrinterConfiguration.GuilhotineLines, ref printDataList);
                    _printerApplication.FormatPrint(ref text, printDataList);
                    _printerApplication.SendPrintByteArray(Encoding.UTF8.GetBytes(text));
                    _printerApplication.CloseConnection();
                    return Task.FromResult(true);
                }
                return Task.FromResult(false);
            }
            catch
            {
                return Task.FromResult(false);
            }
        }        
    }
}

/*
 * Emulates a SAT device in process for sale submission and cancellation. SubmitSaleData parses the
 * sale XML and checks it with ValidateSale. It then fills in item values, apportioned subtotal
 * adjustments, taxes, change and totals, and stamps the document with a key from NewKey, the ide
 * fields and a hash-based signature. The key, total and buyer id of that sale are kept in static
 * fields, so CancelLastSale accepts only that key and builds its cancellation from them. Both
 * methods run under one static lock, because the counter and the last-sale fields are shared by
 * every instance.
 */
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Model;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Draberix.Fiscal.Sat.Infrastructure.InMemory
{
    /// <summary>
    /// Sale and cancellation as a SAT would answer them with no device: the sale data is checked,
    /// the item, tax and total values are worked out and the CF-e comes back in the six reply
    /// fields (base64 CF-e | timestamp | CFe key | total | CPF/CNPJ | QR signature).
    /// Only the last sale can be cancelled, as on a device.
    /// </summary>
    public partial class InMemorySatService
    {
        /// <summary>
        /// Written into every key and every ide as nserieSAT; the fixed key positions read in
        /// FillIde assume it is nine characters long.
        /// </summary>
        private const string SerialNumber = "900003997";
        /// <summary>
        /// Static, so a single lock covers all instances and the static last-sale state.
        /// </summary>
        private static readonly object Gate = new object();
        /// <summary>
        /// Incremented by every key, for sales and cancellations alike, and never reset; its
        /// zero-padded value is the CF-e number in the key.
        /// </summary>
        private static int _lastCfeNumber;
        /// <summary>
        /// Holds the key without the CFe prefix; null until a sale succeeds and again after that
        /// sale is cancelled.
        /// </summary>
        private static string _lastKey;
        private static string _lastTotal;
        private static string _lastCpfCnpj;

        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            additionalInformation = "";
            lock (Gate)
            {
                // With no resolver the parser fetches no external DTDs or entities. Malformed XML
                // throws out of the method instead of producing an error reply.
                var doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml(saleData);
                var infCFe = (XmlElement)doc.SelectSingleNode("/CFe/infCFe");
                // A missing infCFe and the first failed content rule both give reply 6010 with
                // that rule's message.
                var error = infCFe == null ? "CFe/infCFe não informado" : ValidateSale(infCFe);
                if (error != null)
                {
                    return Reply(6010, "Erro de validação do conteúdo. " + error);
                }

                var items = infCFe.SelectNodes("det").Cast<XmlElement>().ToList();
                decimal vProdTotal = 0, vDescTotal = 0, vOutroTotal = 0, vItemTotal = 0, vIcms = 0, vPis = 0, vCofins = 0, vPisSt = 0, vCofinsSt = 0;
                foreach (var det in items)
                {
                    var prod = det["prod"];
                    // Example with qCom 3 and vUnCom 0.335, a product of 1.005: indRegra T
                    // truncates to 1.00, while any other value rounds half away from zero to 1.01.
                    var vProd = Text(prod, "indRegra") == "T"
                        ? Math.Truncate(Dec(prod, "qCom") * Dec(prod, "vUnCom") * 100) / 100
                        : Math.Round(Dec(prod, "qCom") * Dec(prod, "vUnCom"), 2, MidpointRounding.AwayFromZero);
                    // A missing vDesc or vOutro reads as 0 through Dec, so vItem equals vProd when
                    // neither is given.
                    var vItem = vProd - Dec(prod, "vDesc") + Dec(prod, "vOutro");
                    // Set overwrites any vProd or vItem the caller sent, so the computed values
                    // always replace them.
                    Set(prod, "vProd", vProd);
                    Set(prod, "vItem", vItem);
                    vProdTotal += vProd;
                    vDescTotal += Dec(prod, "vDesc");
                    vOutroTotal += Dec(prod, "vOutro");
                    vItemTotal += vItem;
                }

                var descSubtot = Dec(infCFe, "total/DescAcrEntr/vDescSubtot");
                var acresSubtot = Dec(infCFe, "total/DescAcrEntr/vAcresSubtot");
                decimal descLeft = descSubtot, acresLeft = acresSubtot;
                // This is a second pass because the subtotal discount and surcharge are shared out
                // in proportion to vItem, which needs the vItemTotal from the first pass.
                for (var i = 0; i < items.Count; i++)
                {
                    var prod = items[i]["prod"];
                    var last = i == items.Count - 1;
                    // Uses the default banker's rounding, and the last item takes what is left so
                    // the shares add up exactly. Example: a 1.00 discount over items of 1.00 and
                    // 2.00 gives 0.33, then the remaining 0.67.
                    var vRatDesc = last ? descLeft : Math.Round(descSubtot * Dec(prod, "vItem") / vItemTotal, 2);
                    var vRatAcr = last ? acresLeft : Math.Round(acresSubtot * Dec(prod, "vItem") / vItemTotal, 2);
                    descLeft -= vRatDesc;
                    acresLeft -= vRatAcr;
                    // Zero shares are not written, so an item without a share carries no vRatDesc
                    // or vRatAcr element.
                    if (vRatDesc > 0) Set(prod, "vRatDesc", vRatDesc);
                    if (vRatAcr > 0) Set(prod, "vRatAcr", vRatAcr);

                    // ICMS is charged on the item value after its shares: vItem minus the discount
                    // share plus the surcharge share.
                    var baseValue = Dec(prod, "vItem") - vRatDesc + vRatAcr;
                    var imposto = items[i]["imposto"];
                    // Each child of ICMS is a tax group; a missing imposto or ICMS element gives
                    // an empty loop.
                    foreach (XmlElement icms in imposto?["ICMS"]?.ChildNodes.OfType<XmlElement>() ?? Enumerable.Empty<XmlElement>())
                    {
                        // pICMS is a percentage, hence the division by 100; for example, a base of
                        // 10.00 at 18 gives 1.80.
                        var value = Math.Round(baseValue * Dec(icms, "pICMS") / 100, 2);
                        // Groups without pICMS get no vICMS and add nothing to the total.
                        if (icms["pICMS"] != null) Set(icms, "vICMS", value);
                        vIcms += icms["pICMS"] != null ? value : 0;
                    }
                    foreach (XmlElement pis in imposto?["PIS"]?.ChildNodes.OfType<XmlElement>() ?? Enumerable.Empty<XmlElement>())
                    {
                        // PIS and COFINS amounts come from the group's own vBC or quantity fields,
                        // not from baseValue.
                        var value = TaxValue(pis, "pPIS", "vPIS");
                        // The element name decides which total the amount joins; PISST goes to the
                        // substitution total and every other group to vPis.
                        if (pis.Name == "PISST") vPisSt += value; else vPis += value;
                    }
                    foreach (XmlElement cofins in imposto?["COFINS"]?.ChildNodes.OfType<XmlElement>() ?? Enumerable.Empty<XmlElement>())
                    {
                        var value = TaxValue(cofins, "pCOFINS", "vCOFINS");
                        if (cofins.Name == "COFINSST") vCofinsSt += value; else vCofins += value;
                    }
                }

                // The document total applies the subtotal adjustments as given, which equals the
                // item values minus the apportioned shares.
                var vCFe = vItemTotal - descSubtot + acresSubtot;
                var pgto = infCFe["pgto"];
                // Sums every MP/vMP. ValidateSale has already required a pgto/MP, so pgto is not
                // null when vTroco is written below.
                var paid = pgto?.SelectNodes("MP/vMP").Cast<XmlNode>().Sum(n => Dec(n, ".")) ?? 0;
                if (paid < vCFe)
                {
                    return Reply(6010, "Erro de validação do conteúdo. Soma dos pagamentos (" + Format(paid) + ") menor que o total do CF-e (" + Format(vCFe) + ")");
                }
                // Change is the overpayment: paying 20.00 on a 17.50 total stores 2.50, and exact
                // payment stores 0.00.
                Set(pgto, "vTroco", paid - vCFe);

                // Reuses an existing total element so that DescAcrEntr stays inside it, and
                // creates one only when none exists.
                var total = infCFe["total"] ?? (XmlElement)infCFe.AppendChild(doc.CreateElement("total"));
                var icmsTot = doc.CreateElement("ICMSTot");
                foreach (var value in new[] { ("vICMS", vIcms), ("vProd", vProdTotal), ("vDesc", vDescTotal), ("vPIS", vPis), ("vCOFINS", vCofins), ("vPISST", vPisSt), ("vCOFINSST", vCofinsSt), ("vOutro", vOutroTotal) })
                {
                    Set(icmsTot, value.Item1, value.Item2);
                }
                var vCFeNode = doc.CreateElement("vCFe");
                vCFeNode.InnerText = Format(vCFe);
                // Prepending vCFe and then ICMSTot leaves ICMSTot first, vCFe second, then any
                // children that were already there.
                total.PrependChild(vCFeNode);
                total.PrependChild(icmsTot);

                // One timestamp feeds the key, the ide date and time, and the reply, so they all
                // agree.
                var now = DateTime.Now;
                // Whichever of CPF or CNPJ comes first under dest is used; the value is empty when
                // there is no buyer id.
                var cpfCnpj = infCFe.SelectSingleNode("dest/CPF|dest/CNPJ")?.InnerText ?? "";
                var key = NewKey(Text(infCFe, "emit/CNPJ"), now);
                // The QR value is a base64 SHA-256 of the key, the formatted total and the buyer
                // id, joined by bars.
                var qrSignature = Sign(key + "|" + Format(vCFe) + "|" + cpfCnpj);
                // FillIde reads fixed positions of the key, so the key must come from NewKey.
                FillIde(infCFe["ide"], key, now, qrSignature);
                infCFe.SetAttribute("Id", "CFe" + key);
                infCFe.SetAttribute("versao", "0.08");
                infCFe.SetAttribute("versaoSB", "010000");
                // Must run after every attribute and element is set, because the digest covers
                // infCFe's serialized form at that moment.
                AppendSignature(doc, infCFe, key);

                // Recorded only after success, so a rejected sale leaves the previous sale
                // cancellable.
                _lastKey = key;
                _lastTotal = Format(vCFe);
                _lastCpfCnpj = cpfCnpj;
                // The base64 document is taken after the signature is appended, so the reply
                // includes it.
                additionalInformation = string.Join("|", Convert.ToBase64String(Encoding.UTF8.GetBytes(doc.OuterXml)), now.ToString("yyyyMMddHHmmss"), "CFe" + key, _lastTotal, cpfCnpj, qrSignature);
                return Reply(1, null);
            }
        }

        public SatResult CancelLastSale(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string key, [MarshalAs(UnmanagedType.AnsiBStr)] string cancelData, out string additionalInformation)
        {
            additionalInformation = "";
            lock (Gate)
            {
                // key must be CFe followed by the last sale's key. Cancelling the same sale twice
                // fails because _lastKey is cleared below.
                if (_lastKey == null || key != "CFe" + _lastKey)
                {
                    return Reply(7002, "Cupom inválido. A chave informada não é a do último CF-e emitido.");
                }

                var doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml(cancelData);
                var infCFe = (XmlElement)doc.SelectSingleNode("/CFeCanc/infCFe");
                var now = DateTime.Now;
                // Characters 6 to 19 of a key hold the padded CNPJ, so the cancellation key reuses
                // the sale's issuer; NewKey also advances the shared counter.
                var cancelKey = NewKey(_lastKey.Substring(6, 14), now);
                var qrSignature = Sign(cancelKey + "|" + _lastTotal + "|" + _lastCpfCnpj);
                FillIde(infCFe["ide"], cancelKey, now, qrSignature);
                infCFe.SetAttribute("Id", "CFe" + cancelKey);
                infCFe.SetAttribute("chCanc", key);
                infCFe.SetAttribute("versao", "0.08");
                var total = infCFe["total"] ?? (XmlElement)infCFe.AppendChild(doc.CreateElement("total"));
                // The cancellation carries the cancelled sale's total, parsed back from its
                // invariant-culture text.
                Set(total, "vCFe", Convert.ToDecimal(_lastTotal, CultureInfo.InvariantCulture));
                AppendSignature(doc, infCFe, cancelKey);

                additionalInformation = string.Join("|", Convert.ToBase64String(Encoding.UTF8.GetBytes(doc.OuterXml)), now.ToString("yyyyMMddHHmmss"), "CFe" + cancelKey, _lastTotal, _lastCpfCnpj, qrSignature);
                // Cleared only once the reply is built; an exception before this point leaves the
                // sale cancellable.
                _lastKey = null;
                return Reply(1, null);
            }
        }

        /// <summary>
        /// The content rules a device checks on each item; null when the sale is valid.
        /// </summary>
        private static string ValidateSale(XmlElement infCFe)
        {
            var items = infCFe.SelectNodes("det/prod").Cast<XmlElement>().ToList();
            // An empty item list is rejected before any per-item rule runs.
            if (items.Count == 0) return "CF-e sem itens";
            for (var i = 0; i < items.Count; i++)
            {
                var prod = items[i];
                // Item numbers in messages start at 1.
                var item = " (item " + (i + 1) + ")";
                if (string.IsNullOrWhiteSpace(Text(prod, "cProd"))) return "Código do produto não informado" + item;
                if (string.IsNullOrWhiteSpace(Text(prod, "xProd"))) return "Descrição do produto não informada" + item;
                if (string.IsNullOrWhiteSpace(Text(prod, "uCom"))) return "Unidade comercial não informada" + item;
                // A missing CFOP gives a null length and fails; the value must be exactly four
                // digits.
                if (Text(prod, "CFOP")?.Length != 4 || !Text(prod, "CFOP").All(char.IsDigit)) return "CFOP inválido" + item;
                // Missing or unparsable quantities read as 0 and fail, as do negatives.
                if (Dec(prod, "qCom") <= 0) return "Quantidade comercial inválida" + item;
                if (Dec(prod, "vUnCom") <= 0) return "Valor unitário inválido" + item;
            }
            // Payment is checked here only for being present; its amount is compared with the
            // total after the computation.
            return infCFe.SelectSingleNode("pgto/MP") == null ? "Nenhum meio de pagamento informado" : null;
        }

        /// <summary>
        /// Uses the rate times vBC when both exist, otherwise the quantity times the per-unit
        /// amount; with neither, nothing is written and 0 is returned. Example: vBC 100.00 with
        /// rate 0.0165 gives 1.65.
        /// </summary>
        private static decimal TaxValue(XmlElement group, string rateName, string valueName)
        {
            decimal value;
            if (group[rateName] != null && group["vBC"] != null)
                value = Math.Round(Dec(group, "vBC") * Dec(group, rateName), 2);
            else if (group["qBCProd"] != null && group["vAliqProd"] != null)
                value = Math.Round(Dec(group, "qBCProd") * Dec(group, "vAliqProd"), 2);
            else
                return 0;
            Set(group, valueName, value);
            return value;
        }

        /// <summary>
        /// Inserting the reversed list one by one at the front leaves the fields at the start of
        /// ide in listed order, ahead of the caller's content. From the 44-character key, cUF is
        /// characters 0–1, nCFe 31–36, cNF 37–42 and cDV 43. assinaturaQRCODE goes before
        /// numeroCaixa, or at the end when numeroCaixa is absent.
        /// </summary>
        private static void FillIde(XmlElement ide, string key, DateTime now, string qrSignature)
        {
            var numeroCaixa = ide["numeroCaixa"];
            foreach (var field in new[] { ("cUF", key.Substring(0, 2)), ("cNF", key.Substring(37, 6)), ("mod", "59"), ("nserieSAT", SerialNumber), ("nCFe", key.Substring(31, 6)), ("dEmi", now.ToString("yyyyMMdd")), ("hEmi", now.ToString("HHmmss")), ("cDV", key.Substring(43, 1)), ("tpAmb", "2") }.Reverse())
            {
                var node = ide.OwnerDocument.CreateElement(field.Item1);
                node.InnerText = field.Item2;
                ide.InsertBefore(node, ide.FirstChild);
            }
            var qr = ide.OwnerDocument.CreateElement("assinaturaQRCODE");
            qr.InnerText = qrSignature;
            ide.InsertBefore(qr, numeroCaixa);
        }

        /// <summary>
        /// cUF(35) + AAMM + CNPJ + model 59 + serial + CF-e number + random code + check digit.
        /// </summary>
        private static string NewKey(string cnpj, DateTime now)
        {
            _lastCfeNumber++;
            // The parts are 2, 4, 14, 2, 9, 6 and 6 characters long, giving 43 digits before the
            // check digit; the CNPJ is left-padded with zeros and cut to 14.
            var key = "35" + now.ToString("yyMM") + (cnpj ?? "").PadLeft(14, '0').Substring(0, 14) + "59" + SerialNumber +
                      _lastCfeNumber.ToString("000000") + new Random().Next(0, 999999).ToString("000000");
            var sum = 0;
            // Weights run from 2 to 9 starting at the rightmost digit and wrap back to 2.
            for (int i = key.Length - 1, weight = 2; i >= 0; i--, weight = weight == 9 ? 2 : weight + 1)
            {
                sum += (key[i] - '0') * weight;
            }
            var rest = sum % 11;
            // Remainders 0 and 1 give digit 0; for example, a sum of 200 leaves 2 and gives digit
            // 9.
            return key + (rest < 2 ? 0 : 11 - rest);
        }

        /// <summary>
        /// Builds an XML-DSig shaped Signature whose Reference points at the infCFe Id and whose
        /// DigestValue is the base64 SHA-256 of infCFe's outer XML.
        /// </summary>
        private static void AppendSignature(XmlDocument doc, XmlElement infCFe, string key)
        {
            const string ns = "http://www.w3.org/2000/09/xmldsig#";
            var signature = doc.CreateElement("Signature", ns);
            var reference = doc.CreateElement("Reference", ns);
            reference.SetAttribute("URI", "#CFe" + key);
            var digest = doc.CreateElement("DigestValue", ns);
            digest.InnerText = Sign(infCFe.OuterXml);
            reference.AppendChild(digest);
            // SignedInfo receives the Reference, and the signature goes at the end of the document
            // element, after infCFe.
            signature.AppendChild(doc.CreateElement("SignedInfo", ns)).AppendChild(reference);
            doc.DocumentElement.AppendChild(signature);
        }

        /// <summary>
        /// Base64 SHA-256 of the UTF-8 text, used both for QR values and for the digest.
        /// </summary>
        private static string Sign(string text)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        /// <summary>
        /// Starts from the table's entry for code 1 and, for any other code, replaces its code and
        /// message.
        /// </summary>
        private static SatResult Reply(int code, string message)
        {
            var result = new SatResult { ResultMessage = ReturnMessageTable.ReturnMessage(1, "") };
            if (code != 1)
            {
                result.ResultMessage.Code = code;
                result.ResultMessage.Message = message;
            }
            return result;
        }

        /// <summary>
        /// Null when the path matches nothing.
        /// </summary>
        private static string Text(XmlNode node, string path) => node.SelectSingleNode(path)?.InnerText;

        /// <summary>
        /// Missing or unparsable text reads as 0. The invariant culture expects a dot as the
        /// decimal separator, as in "1.50".
        /// </summary>
        private static decimal Dec(XmlNode node, string path) =>
            decimal.TryParse(Text(node, path), NumberStyles.Number, CultureInfo.InvariantCulture, out var value) ? value : 0;

        /// <summary>
        /// Always two decimals with a dot: 1.5 becomes "1.50".
        /// </summary>
        private static string Format(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);

        /// <summary>
        /// Updates the first child with that name, or appends a new one at the end.
        /// </summary>
        private static void Set(XmlElement parent, string name, decimal value)
        {
            var node = parent[name] ?? (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
            node.InnerText = Format(value);
        }
    }
}

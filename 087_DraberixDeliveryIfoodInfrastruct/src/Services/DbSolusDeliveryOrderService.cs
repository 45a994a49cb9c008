/*
 * Turns an incoming delivery order into order, item and payment rows of the sales database, and
 * into XML print packages that are moved to a remote-print folder. SaveDeliveryOrder drives the
 * main path: it rejects an already stored platform code, resolves products, operator, client,
 * vendor and payment forms, and spreads the order-level discount and fee over the items. It then
 * inserts the rows, optionally moves stock and posts financial entries, and writes the print
 * package. UpdateDeliveryOrder cancels a stored order, and PrintDeliveryOrder rebuilds one from
 * the database to reprint it. InitiatesSettings must run first, since ParamVendas, Db and DbUtils
 * feed rounding, product lookup, stock and financial steps, and GetProducts must run before
 * GeneratesRemotePackage and FinancialInsertion because it refills the shared Listprod.
 */
using Autofac;
using Draberix.Database;
using Draberix.Delivery.Ifood.Application.Model;
using Draberix.Delivery.Ifood.Application.Services;
using Draberix.Delivery.Ifood.Core;
using Draberix.Delivery.Ifood.Infrastructure.Models;
using Draberix.Functions;
using Draberix.Serialization;
using Draberix.Solus;
using Draberix.Solus.Financeiro.BLL;
using Draberix.Solus.Financeiro.DAL;
using Draberix.Solus.Financeiro.DO;
using Draberix.Solus.Financeiro.ML;
using Draberix.Sql_Assistant;
using Draberix.Srv.Imp;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ProdSolus = Draberix.Solus.Prod;
using OrderItem = Draberix.Delivery.Ifood.Application.Model.DeliveryOrderItem;
using OrderClient = Draberix.Delivery.Ifood.Application.Model.DeliveryOrderClient;
using System.IO;
using static Draberix.Solus.bsDescontoAcrescimo;
using Draberix.Class;

namespace Draberix.Delivery.Ifood.Infrastructure.Services
{
    /// <summary>
    /// Keeps per-order state in instance fields (Listprod, FindProd, PctOrigem, listaProd) that
    /// every call overwrites, so the print and financial steps always see the products of the most
    /// recent GetProducts call on this instance.
    /// </summary>
    public class DbSolusDeliveryOrderService : IDbSolusDeliveryOrderService
    {
        /// <summary>
        /// Carries the SQL for lookups, inserts and updates; every public entry point opens it at
        /// the start and closes it in a finally block.
        /// </summary>
        private readonly IDataRepositoryService _repositoryService;
        /// <summary>
        /// Supplies the connection string parsed by GetDataBaseConnection and the configured
        /// mapping from platform payment names to local payment forms.
        /// </summary>
        private readonly IInfrastructureConfiguration _infrastructureConfiguration;
        /// <summary>
        /// Receives log entries; most private helpers log here and return a neutral value instead
        /// of rethrowing.
        /// </summary>
        private readonly IExceptionHandlerExtensions _exceptionHandler;

        /// <summary>
        /// Filled by GetParamVendas with only five settings; it stays as it was (null on the first
        /// call) when param_Vendas returns no row.
        /// </summary>
        public ParamVendas ParamVendas;
        /// <summary>
        /// Built from the configured connection string and used by FindProd, SqlAssistant, the
        /// financial classes and the cancellation of financial entries, apart from
        /// _repositoryService.
        /// </summary>
        public DatabaseConnection Db;
        /// <summary>
        /// Created by InitiatesSettings right after Db, because its constructor takes that
        /// connection.
        /// </summary>
        public dbUtils DbUtils;

        /// <summary>
        /// Holds one product per found order item, in item order, as rebuilt by the last
        /// GetProducts call; GeneratesRemotePackage and FinancialInsertion read it.
        /// </summary>
        public List<ProdSolus> Listprod;
        /// <summary>
        /// Recreated for every item inside GetProducts, so it only holds the lookup object of the
        /// last item processed.
        /// </summary>
        public FindProd FindProd;
        /// <summary>
        /// Set by GetOrigem: a filled object when the point-of-sale row exists, null when it does
        /// not, and a default object with -1 identifiers when the query throws.
        /// </summary>
        public PctOrigem PctOrigem;
        /// <summary>
        /// Compared for exact equality with item descriptions in GetProducts; items with this
        /// description get their barcode from the catalog product that carries the same
        /// description.
        /// </summary>
        private readonly string _ifoodAdditionalFeelProductName = "TAXA ADICIONAL IFOOD";
        /// <summary>
        /// Scratch list reused by ItensDesAcresCalculo, where index i always matches
        /// deliveryOrder.Items[i].
        /// </summary>
        private List<ProdSolus> listaProd = new List<ProdSolus>();

        /// <summary>
        /// Only stores the injected services; nothing is usable until InitiatesSettings has loaded
        /// the settings and built the database objects.
        /// </summary>
        public DbSolusDeliveryOrderService(IDataRepositoryService repositoryService, IInfrastructureConfiguration infrastructureConfiguration, IExceptionHandlerExtensions exceptionHandler)
        {
            _repositoryService = repositoryService;
            _infrastructureConfiguration = infrastructureConfiguration;
            _exceptionHandler = exceptionHandler;
        }

        /// <summary>
        /// The order matters: GetParamVendas tests the server and loads the settings,
        /// GetDataBaseConnection builds Db, and only then can dbUtils be created from Db. Any query
        /// failure propagates to the caller; on success the task is already completed with true.
        /// </summary>
        public Task<bool> InitiatesSettings()
        {
            GetParamVendas();
            GetDataBaseConnection();

            DbUtils = new dbUtils(Db);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Splits products flagged SeparaUnidades whose quantity is above 1 and that are not
        /// weighed into one line per unit, plus one line for a fractional remainder; other products
        /// pass through as the same object. The per-combo quantity divides first: Qtde 6 with
        /// QtdeCombo 2 gives 3, so three lines of Qtde 1 each; Qtde 3 with QtdeCombo 0 also gives
        /// three lines of Qtde 1.
        /// </summary>
        List<ProdSolus> SepararUnidadeProduto(List<ProdSolus> lstProd)
        {
            List<ProdSolus> newLstProd = new List<ProdSolus>();

            for (int i = 0; i < lstProd.Count; i++)
            {
                if (lstProd[i].Qtde.ToDecimal() > 1 && lstProd[i].Flags.SeparaUnidades && !lstProd[i].Flags.Pesavel)
                {
                    // A QtdeCombo of zero or below is replaced by 1, so the division never runs by
                    // zero and plain products keep their own quantity.
                    decimal divisorQtdCombo = lstProd[i].QtdeCombo > 0 ? lstProd[i].QtdeCombo : 1;

                    decimal qtde = (lstProd[i].Qtde / divisorQtdCombo).ToDecimal();
                    int qtTotal = qtde.ToInt();
                    // The remainder is whatever ToInt leaves of the divided quantity; it is only
                    // emitted when positive, so a whole quantity gives unit lines alone.
                    decimal restante = qtde - qtTotal.ToDecimal();

                    ProdSolus prdTemp = new ProdSolus();
                    prdTemp.Assign(lstProd[i]);

                    // The remainder line is added before the unit lines, and its total is
                    // recomputed from the unit price with the same truncate-or-round setting as
                    // GetProducts.
                    if (restante > 0)
                    {
                        prdTemp.Qtde = restante;
                        prdTemp.VlrTotal = GetVlrTotal(prdTemp.VlrVenda, restante, ParamVendas.TRUNCAR_VLR_PROD == "S");
                        newLstProd.Add(prdTemp);
                    }

                    for (int j = 0; j < qtTotal; j++)
                    {
                        prdTemp = new ProdSolus();
                        prdTemp.Assign(lstProd[i]);
                        prdTemp.Qtde = 1;
                        // Each unit line has quantity 1, so its total is simply the unit sale
                        // price, with no rounding step.
                        prdTemp.VlrTotal = prdTemp.VlrVenda;
                        newLstProd.Add(prdTemp);
                    }
                }
                else
                {
                    // Unsplit products are added by reference, so later edits to the returned
                    // list, such as the Obs rewrite in GeneratesRemotePackage, also change the
                    // matching Listprod entry.
                    newLstProd.Add(lstProd[i]);
                }

            }

            return newLstProd;
        }
        /// <summary>
        /// Builds the print package from the order and from Listprod, so GetProducts must already
        /// have run for this same order. The print type only changes the title and whether the
        /// short platform code is set; cancellations also leave out the delivery address.
        /// </summary>
        public Task<PctImpressao> GeneratesRemotePackage(DeliveryOrder deliveryOrder, DeliveryPrintType type)
        {
            // Reloads the point of sale on each call; when it resolves to null, the package origin
            // is null and the code and remote-search flag are not set on it.
            GetOrigem();
            if (PctOrigem != null)
            {
                PctOrigem.Codigo = deliveryOrder.Code;
                PctOrigem.pesquisarImp_Remota = true;
            }

            var pctImpressao = new PctImpressao();

            // Cancel leaves IfoodCodigo unset, while Normal and Reprint both carry the short code;
            // any other enum value leaves the title unset as well.
            switch (type)
            {
                case DeliveryPrintType.Normal:
                    pctImpressao.IfoodCodigo = deliveryOrder.IFoodShortCode;
                    pctImpressao.Titulo = "PEDIDO";
                    break;
                case DeliveryPrintType.Cancel:
                    pctImpressao.Titulo = "CANC. PEDIDO";
                    break;
                case DeliveryPrintType.Reprint:
                    pctImpressao.IfoodCodigo = deliveryOrder.IFoodShortCode;
                    pctImpressao.Titulo = "REIMP. PEDIDO";
                    break;
            }

            pctImpressao.Comanda = deliveryOrder.Code;
            pctImpressao.CodVendedor = deliveryOrder.VendorCode;
            // The vendor name comes from the first item, so an order with no items makes First
            // throw InvalidOperationException.
            pctImpressao.NomeVendedor = deliveryOrder.Items.First().VendorName;
            pctImpressao.TipoIntegracao = deliveryOrder.PlatformCode;
            // Lines are split per unit before printing, so a product sold as 3 units prints as
            // three lines.
            var aListProd = SepararUnidadeProduto(Listprod);
            string tverprod;
            for (int i = 0; i < aListProd.Count; i++)
            {
                // Combo components (IdCombo not 0) keep their Obs untouched; only standalone
                // products and combo heads are reformatted.
                if (aListProd[i].IdCombo != 0)
                    continue;

                tverprod = aListProd[i].Obs;
                // Each ';'-separated note becomes its trimmed text plus a line break, and blank
                // notes become empty strings. Example: "A; ;B" gives "A"+NL, "" and "B"+NL, which
                // join to "A"+NL+"B"+NL.
                List<string> lines = tverprod?.Split(';').Select(p => p.Trim() != "" ? p.Trim() + Environment.NewLine : "").ToList();
                // Reset to empty before the null check, so a null Obs is printed as an empty
                // string rather than null.
                tverprod = "";

                if (lines != null)
                {
                    foreach (string item in lines)
                    {
                        tverprod += item;
                    }
                    if (tverprod.EndsWith(Environment.NewLine))
                    {
                        // Drops exactly one trailing line break.
                        tverprod = tverprod.Remove(tverprod.LastIndexOf(Environment.NewLine), Environment.NewLine.Length);
                    }
                    // After the trailing break is dropped, one line break is put in front: "A; ;B"
                    // ends as NL+"A"+NL+"B".
                    tverprod = Environment.NewLine + tverprod;
                }
                aListProd[i].Obs = tverprod;
            }
            pctImpressao.Items = aListProd;
            pctImpressao.Origem = PctOrigem;
            pctImpressao.pesquisarImp_Remota = true;

            // The date comes from DeliveryDateTime when present, else from EmissionDate, and is
            // passed through a dd/MM/yyyy text and ConvertToDateTime; the same DateTime is stored
            // as both delivery date and delivery hour.
            if (deliveryOrder.DeliveryDateTime.HasValue)
            {
                var dtHrEnt = Convert.ToDateTime(deliveryOrder.DeliveryDateTime).ToString("dd/MM/yyyy HH:mm:ss");
                var dtEntrega = ConvertToDateTime(dtHrEnt);
                pctImpressao.dtEntrega = dtEntrega;
                pctImpressao.hrEntrega = dtEntrega;
            }
            else
            {
                var dtHrEnt = deliveryOrder.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss");
                var dtEntrega = ConvertToDateTime(dtHrEnt);
                pctImpressao.dtEntrega = dtEntrega;
                pctImpressao.hrEntrega = dtEntrega;
            }

            // The address is built only for non-cancel packages with a non-blank street, in the
            // form "street nº number, complement", a line break, then "neighborhood, city, state".
            if (deliveryOrder.Client != null && type != DeliveryPrintType.Cancel && !String.IsNullOrWhiteSpace(deliveryOrder.Client.ENDERECO))
            {
                pctImpressao.EnderecoDelivery = deliveryOrder.Client.ENDERECO + " nº " + deliveryOrder.Client.NRCASA +
                                      ", " + deliveryOrder.Client.COMPLEMENTO + "\n" +
                                      deliveryOrder.Client.BAIRRO + ", " + deliveryOrder.Client.CIDADE +
                                      ", " + deliveryOrder.Client.ESTADO;
            }

            return Task.FromResult(pctImpressao);
        }

        /// <summary>
        /// Tries Convert.ToDateTime with the current culture first; if that fails, splits the text
        /// by hand as day/month/year and hour:minute:second, and if that also fails returns the
        /// local current time instead of throwing.
        /// </summary>
        private DateTime ConvertToDateTime(string value)
        {
            DateTime newValue;

            try
            {
                newValue = Convert.ToDateTime(value);
                return newValue;
            }
            catch
            {
                try
                {
                    // The manual parse expects a space between date and time, so text without a
                    // time part fails at parts[1] and falls through to DateTime.Now.
                    var parts = value.Split(' ');
                    string date = parts[0], time = parts[1];

                    var dmy_Parts = date.Split('/');

                    var day = Convert.ToInt32(dmy_Parts[0]);
                    var month = Convert.ToInt32(dmy_Parts[1]);
                    var year = Convert.ToInt32(dmy_Parts[2]);

                    var time_parts = time.Split(':');

                    var hour = Convert.ToInt32(time_parts[0]);
                    var minute = Convert.ToInt32(time_parts[1]);
                    // Anything after a '.' in the seconds is dropped, so "09.500" gives 9 seconds.
                    var seconds = Convert.ToInt32(time_parts[2].Split('.')[0]);

                    newValue = new DateTime(year, month, day, hour, minute, seconds);
                    return newValue;
                }
                catch
                {
                }
            }
            // Reached only when both parses failed; the empty inner catch makes every malformed
            // value end here.
            return DateTime.Now;
        }

        /// <summary>
        /// Writes the package as XML into the current directory and then moves it into
        /// PATH_IMP_REMOTA. With remote printing on, a "PED_" file is written first with the
        /// caller's title; the title is then replaced and a "Deli_" file is always written. The
        /// package object is changed in place, so the caller sees the replaced title.
        /// </summary>
        public Task<bool> SendRemotePackage(PctImpressao pctImpressao, bool printsOnRemotePrinters = true)
        {
            // The file name is "Deli_", the order code, an underscore, the current date-time text
            // with '/', ':' and spaces removed, and the current milliseconds, so two packages in
            // the same millisecond for the same order would share a name.
            var pdv_xmlName = "Deli_" + pctImpressao.Comanda.ToString() + "_" + DateTime.Now.ToString().Replace("/", "").Replace(":", "").Replace(" ", "") + DateTime.Now.Millisecond.ToString();
            var pdv_path = Directory.GetCurrentDirectory() + @"\" + pdv_xmlName + ".xml";

            if (printsOnRemotePrinters)
            {
                // Built with a separate DateTime.Now read, so its time part can differ slightly
                // from the "Deli_" file name.
                var imp_xmlName = "PED_" + pctImpressao.Comanda.ToString() + "_" + DateTime.Now.ToString().Replace("/", "").Replace(":", "").Replace(" ", "") + DateTime.Now.Millisecond.ToString();
                var imp_path = Directory.GetCurrentDirectory() + @"\" + imp_xmlName + ".xml";

                // Serialized before Titulo is overwritten below, which is what lets the "PED_"
                // file keep the Normal, Cancel or Reprint title.
                Srl.Serialize(imp_path, pctImpressao);
                Files.MoveSecurityWithoutAccessRule(imp_path, ParamVendas.PATH_IMP_REMOTA, true);
            }

            // Every "Deli_" file carries this fixed title, whatever the print type was.
            pctImpressao.Titulo = "PEDIDO iFOOD";
            Srl.Serialize(pdv_path, pctImpressao);
            Files.MoveSecurityWithoutAccessRule(pdv_path, ParamVendas.PATH_IMP_REMOTA, true);

            return Task.FromResult(true);
        }

        /// <summary>
        /// Spreads the order-level fee (AdditionValue) and discount (DiscountValue) across items by
        /// value, then recomputes each item's totals. Per item: SubTotal = SellPrice × Quantity,
        /// Total = SubTotal − Discount + Fee, LiquidPrice = Total / Quantity. Example: price 10,
        /// quantity 2, discount 1, fee 3 gives 20, 22 and 11. A zero quantity makes the last
        /// division throw DivideByZeroException.
        /// </summary>
        void ItensDesAcresCalculo(DeliveryOrder deliveryOrder)
        {
            if (listaProd == null)
            {
                listaProd = new List<ProdSolus>();
            }

            // The list is a reused field, so it is cleared before refilling; the copy-back below
            // depends on positions matching deliveryOrder.Items.
            listaProd.Clear();

            for (int i = 0; i < deliveryOrder.Items.Count; i++)
            {
                ProdSolus p = new ProdSolus();
                p.Desconto.Value = deliveryOrder.Items[i].DiscountValue;
                p.Desconto.Percent = deliveryOrder.Items[i].DiscountPercent;
                p.Acrescimo.Value = deliveryOrder.Items[i].FeeValue;
                p.Acrescimo.Percent = deliveryOrder.Items[i].FeePercent;
                p.Custo = deliveryOrder.Items[i].CostPrice;
                p.VlrVenda = deliveryOrder.Items[i].SellPrice;
                p.VlrTotal = deliveryOrder.Items[i].SubTotalValue;
                p.Qtde = deliveryOrder.Items[i].Quantity;
                listaProd.Add(p);
            }

            var valorAcrescimo = deliveryOrder.AdditionValue.ToDecimal();
            var acres = new bsDescontoAcrescimo();
            // The fee is spread before the discount, both by value; the copy-back reads listaProd
            // by the same index, so these calls must keep its length and order.
            acres.ratearAcrescimoItens(valorAcrescimo, tipoValorRateio.VALOR, ref listaProd);
            acres.ratearDescontoItens(deliveryOrder.DiscountValue, tipoValorRateio.VALOR, ref listaProd);

            for (int i = 0; i < deliveryOrder.Items.Count; i++)
            {
                deliveryOrder.Items[i].DiscountValue = listaProd[i].Desconto.Value;
                deliveryOrder.Items[i].DiscountPercent = listaProd[i].Desconto.Percent;
                deliveryOrder.Items[i].FeeValue = listaProd[i].Acrescimo.Value;
                deliveryOrder.Items[i].FeePercent = listaProd[i].Acrescimo.Percent;

                // SubTotalValue is recomputed from the raw price and quantity, which replaces the
                // truncated or rounded value GetProducts stored.
                deliveryOrder.Items[i].SubTotalValue = deliveryOrder.Items[i].SellPrice * deliveryOrder.Items[i].Quantity;
                deliveryOrder.Items[i].TotalValue = deliveryOrder.Items[i].SubTotalValue
                                                -  deliveryOrder.Items[i].DiscountValue + deliveryOrder.Items[i].FeeValue;

                deliveryOrder.Items[i].LiquidPrice = deliveryOrder.Items[i].TotalValue / deliveryOrder.Items[i].Quantity;
            }
        }

        /// <summary>
        /// Spreads the order discount and fee over the items, then rebuilds the order totals from
        /// them: SubTotal is the sum of each item's Total + Discount − Fee, Total is SubTotal −
        /// discounts + fees, and the percentages come from those sums. Example: item subtotals 20
        /// and 30 with discounts 5 and fees 2 give SubTotal 50, Total 47, DiscountPercent 10 and
        /// AdditionPercent 4.
        /// </summary>
        void PedidoDescAcresCalculo(DeliveryOrder deliveryOrder)
        {
            ItensDesAcresCalculo(deliveryOrder);

            // The order-level values were already consumed by ItensDesAcresCalculo, so they are
            // zeroed here and rebuilt only from the item sums.
            deliveryOrder.TotalValue = 0;
            deliveryOrder.DiscountValue = 0;
            deliveryOrder.AdditionValue = 0;
            deliveryOrder.SubTotalValue = 0;
            decimal descontoTotal = 0, acrescimoTotal = 0;
            for (int i = 0; i < deliveryOrder.Items.Count; i++)
            {
                descontoTotal += deliveryOrder.Items[i].DiscountValue;
                acrescimoTotal += deliveryOrder.Items[i].FeeValue;
                deliveryOrder.SubTotalValue += deliveryOrder.Items[i].TotalValue + deliveryOrder.Items[i].DiscountValue - deliveryOrder.Items[i].FeeValue;
            }

            // With a subtotal of zero or below, the divisions are skipped: TotalValue,
            // DiscountValue and AdditionValue stay 0, and the two percentages keep whatever they
            // held before.
            if (deliveryOrder.SubTotalValue > 0)
            {
                deliveryOrder.TotalValue = deliveryOrder.SubTotalValue - descontoTotal + acrescimoTotal;
                deliveryOrder.DiscountPercent = descontoTotal * 100 / deliveryOrder.SubTotalValue ;
                // The discount value is derived back from the percentage and rounded to 2 places
                // with banker's rounding, so it can differ by a cent from the summed item
                // discounts.
                deliveryOrder.DiscountValue = Math.Round(deliveryOrder.SubTotalValue * deliveryOrder.DiscountPercent / 100,2,MidpointRounding.ToEven);
                deliveryOrder.AdditionPercent = acrescimoTotal * 100 / deliveryOrder.SubTotalValue;
                deliveryOrder.AdditionValue = Math.Round(deliveryOrder.SubTotalValue * deliveryOrder.AdditionPercent / 100, 2, MidpointRounding.ToEven);
            }

            // Every order amount goes through the truncate-or-round setting, so these are the
            // exact values stored in the order row.
            deliveryOrder.TotalValue = tratarDigitos(deliveryOrder.TotalValue, 2);
            deliveryOrder.SubTotalValue = tratarDigitos(deliveryOrder.SubTotalValue, 2);
            deliveryOrder.DiscountValue = tratarDigitos(deliveryOrder.DiscountValue, 2);
            deliveryOrder.AdditionValue = tratarDigitos(deliveryOrder.AdditionValue, 2);

            // Finishes each item for storage: LiquidPrice keeps the computed net price only when
            // the item has a discount, a fee or a sale price different from the catalog price;
            // otherwise it is reset to the catalog price. The gross subtotal is then rebuilt from
            // the rounded total, and a unit subtotal is derived from it.
            for (int i = 0; i < deliveryOrder.Items.Count; i++)
            {
                // These unit values only decide which price is kept; a positive discount or fee on
                // a zero-quantity item makes this division throw DivideByZeroException.
                decimal unitDiscountValue = deliveryOrder.Items[i].DiscountValue > 0 ? deliveryOrder.Items[i].DiscountValue / deliveryOrder.Items[i].Quantity : 0;
                decimal unitAdditionValue = deliveryOrder.Items[i].FeeValue > 0 ? deliveryOrder.Items[i].FeeValue / deliveryOrder.Items[i].Quantity : 0;
                bool priceIsDiferent = deliveryOrder.Items[i].SellPrice != deliveryOrder.Items[i].OriginalSellPrice;

                decimal unitPriceWithDiscount = (unitDiscountValue > 0 || unitAdditionValue > 0 || priceIsDiferent) ? deliveryOrder.Items[i].LiquidPrice : deliveryOrder.Items[i].OriginalSellPrice;
                deliveryOrder.Items[i].LiquidPrice = tratarDigitos(unitPriceWithDiscount,2);

                deliveryOrder.Items[i].TotalValue = tratarDigitos(deliveryOrder.Items[i].TotalValue,2);
                // Example: total 22, discount 1, fee 3 and quantity 2 give a subtotal of 20 and a
                // unit subtotal of 10.00.
                var subTotal2 = tratarDigitos(deliveryOrder.Items[i].TotalValue + deliveryOrder.Items[i].DiscountValue - deliveryOrder.Items[i].FeeValue, 2);
                var unitarioIntegral2 = subTotal2 / deliveryOrder.Items[i].Quantity;
                var unitarioTruncado2 = Math.Round(unitarioIntegral2, 2, MidpointRounding.ToEven);

                deliveryOrder.Items[i].SubTotalValue = subTotal2;
                deliveryOrder.Items[i].UnitSubTotalValue = unitarioTruncado2;
            }
        }

        /// <summary>
        /// Cuts a value to the given number of decimals: Trunc when TRUNCAR_VLR_PROD is "S",
        /// otherwise banker's rounding, so 2.345 becomes 2.34 and 2.355 becomes 2.36. Any
        /// exception, including a null ParamVendas, returns the value unchanged.
        /// </summary>
        private decimal tratarDigitos(decimal valor, int qtdeDigitos)
        {
            try
            {
                if (ParamVendas.TRUNCAR_VLR_PROD == "S")
                {
                    return valor.Trunc(qtdeDigitos);
                }
                else
                {
                    var teste = Math.Round(valor, qtdeDigitos, MidpointRounding.ToEven);
                    return teste;
                }
            }
            catch
            {
                return valor;
            }
        }

        /// <summary>
        /// Maps a platform payment to a local payment form and returns the same payment object,
        /// changed in place. A configured mapping is matched by case-insensitive name; its local
        /// side may list several names separated by ';', and the first local form matching any of
        /// them wins. With no mapping, the payment becomes a card form or an online form by its
        /// name and online flag.
        /// </summary>
        public DeliveryOrderPayment GetSolusDeliveryOrderPayment(string ifoodCode, List<CdFormaPgto> cdFormaPgtos, DeliveryOrderPayment payment, bool isOrderCenter = false)
        {
            var dPayment = _infrastructureConfiguration.IfoodSolusIntegration.IfoodSolusPayments.FirstOrDefault(p => p.IfoodDescription.ToUpper() == payment.Name.ToUpper());
            // The original name is kept because Name is overwritten below, while the card-brand
            // lookup needs the platform text.
            var oldName = payment.Name;

            if (dPayment != null)
            {
                string[] solusFormas = dPayment.SolusDescription.Split(';');
                var formaPgto = cdFormaPgtos.FirstOrDefault(p => solusFormas.Any(f => f.ToUpper() == p.DESCRICAO.ToUpper()));

                // A configured mapping whose local forms are all missing is an ArgumentException,
                // which SaveDeliveryOrder hands back to the caller as the visible message; the
                // order code is left out of the text for order-center orders.
                if (formaPgto == null)
                {
                    var ifoodText = isOrderCenter ? "" : $"Pedido IFoodCode({ifoodCode}), ";
                    throw new ArgumentException($"{ifoodText}Forma não encontrado ({dPayment.SolusDescription}) para ({payment.Name}).") ;
                }

                payment.Name = formaPgto.DESCRICAO;
                payment.CodForma = formaPgto.CODFORMA;
            }
            else
            {
                // Names carrying the "(MÁQUINA)" or "(CARTÃO)" marker, and every payment not
                // flagged online, go to the card form; the lookup accepts either spelling of the
                // card description.
                if (payment.Name.ToUpper().Contains("(MÁQUINA)") || payment.Name.ToUpper().Contains("(CARTÃO)") || payment.IsOnlinePayment == false)
                {
                    var descricao = "CARTAO";
                    var formaPgto = cdFormaPgtos.FirstOrDefault(p => p.DESCRICAO.ToUpper() == descricao || p.DESCRICAO.ToUpper() == "CARTÃO");

                    // When no local form matches, the name falls back to the fixed text and
                    // CodForma to 0, which also skips the card-brand lookup below.
                    payment.Name = formaPgto?.DESCRICAO ?? descricao;
                    payment.CodForma = formaPgto?.CODFORMA ?? 0;
                }
                else
                {
                    var descricao = "ONLINE";
                    var formaPgto = cdFormaPgtos.FirstOrDefault(p => p.DESCRICAO.ToUpper() == descricao);

                    payment.Name = formaPgto?.DESCRICAO ?? descricao;
                    payment.CodForma = formaPgto?.CODFORMA ?? 0;
                }
            }

            // The brand lookup runs only for a known form whose name is exactly "ONLINE" or
            // "CARTAO", so a form stored with the accented description keeps that name and skips
            // it.
            if (payment.CodForma > 0 && (payment.Name == "ONLINE" || payment.Name == "CARTAO"))
            {
                // The brand name is the original payment name with the two markers removed and
                // accents normalized, matched against active administrators of that form;
                // QueryFirstOrDefault yields 0 when none matches.
                var brandName = oldName.Replace("(MÁQUINA)", "").Replace("(CARTÃO)", "");
                brandName = Functions.Utils.NormalizeAccentedChars(brandName);
                payment.CreditCardBrandCode = _repositoryService.QueryFirstOrDefault<int>(
                                           $" select top 1 CODADMINISTRADORA from CDADMINISTRADORAS " +
                                            $" where INATIVO = 'N' and CODFORMAPGTO = {payment.CodForma} and NOME = '{SqlText(brandName.Trim())}'");
            }

            return payment;
        }


        /// <summary>
        /// Stores a new delivery order and prints it. The steps run in a fixed order because each
        /// one fills values the next one reads: products, operator, client and vendor first, then
        /// payments, then totals, then inserts. Stock, financial posting and the print package
        /// follow. Returns true only when every step finished; otherwise error holds the message
        /// and false is returned.
        /// </summary>
        public Task<bool> SaveDeliveryOrder(DeliveryOrder deliveryOrder, ref string error)
        {
            var basePath = AppDomain.CurrentDomain.BaseDirectory + "Logs\\";
            // These flags record which side effects ran, so the catch block undoes only those.
            bool stockAltered = false, financialPosted = false;
            // The incoming order is serialized before any change, so the logs always carry the
            // order as received.
            var json = JsonConvert.SerializeObject(deliveryOrder);

            try
            {
                _repositoryService.Open();

                // The duplicate check matches the platform order code alone, while GetOrderId also
                // filters by platform.
                int codPedidoIfood = _repositoryService.Query<int>("select top 1 1 from PEDIDO where CODPEDIDO_IFOOD = '" + SqlText(deliveryOrder.IFoodCode) + "'").FirstOrDefault();
                if (codPedidoIfood > 0)
                {
                    error = deliveryOrder.IsOrderCenter ? "Pedido já foi confirmado." : $"Pedido Ifood '{deliveryOrder.IFoodCode}' já foi confirmado.";
                    return Task.FromResult(false);
                }

                // GetProducts throws ArgumentException for unknown products before any insert;
                // Code is only assigned by InsertIntoDeliveryOrderTable, so no cleanup runs at
                // this stage.
                deliveryOrder.Items = GetProducts(deliveryOrder);
                deliveryOrder.OperatorCode = GetUser();
                // GetClient returns 0 when lookup or insert fails, and the order is still saved
                // with that client code.
                deliveryOrder.ClientCode = GetClient(deliveryOrder);
                deliveryOrder.VendorCode = GetVendor(deliveryOrder.PlatformCode);
                // Payments named as vouchers or coupons are moved into the order discount; they
                // are removed only when the resulting discount is positive, so they are not also
                // stored as payment forms.
                deliveryOrder.DiscountValue += deliveryOrder.DeliveryOrderPayments.Where(p => p.Name != null && (p.Name.ToUpper().Contains("VOUCHER") || p.Name.ToUpper().Contains("CUPOM"))).Sum(p => p.Value);

                if (deliveryOrder.DiscountValue > 0)
                {
                    deliveryOrder.DeliveryOrderPayments.RemoveAll(p => p.Name != null && (p.Name.ToUpper().Contains("VOUCHER") || p.Name.ToUpper().Contains("CUPOM")));
                }
                var cdFormaPgtos = _repositoryService.Query<CdFormaPgto>("select CODFORMA, DESCRICAO from CDFORMAPGTO");
                foreach (var payment in deliveryOrder.DeliveryOrderPayments)
                {
                    // The payment list is passed as a fresh list each time, and the returned
                    // object is the same payment instance, so the two assignments write back
                    // values it already holds.
                    var solusPayment = GetSolusDeliveryOrderPayment(deliveryOrder.IFoodCode, cdFormaPgtos.ToList(), payment, deliveryOrder.IsOrderCenter);
                    payment.CodForma = solusPayment.CodForma;
                    payment.Name = solusPayment.Name;
                }

                // The incoming AdditionValue is replaced by the delivery fee, which is what
                // ItensDesAcresCalculo spreads over the items as a fee.
                deliveryOrder.AdditionValue = deliveryOrder.DeliveryFeeValue;
                // Change is the amount handed over minus the amount due: payments with Value 47
                // and TotalPaid 50 give a change of 3.
                deliveryOrder.ChangeValue = deliveryOrder.DeliveryOrderPayments.Sum(p => p.TotalPaid) - deliveryOrder.DeliveryOrderPayments.Sum(p => p.Value);
                deliveryOrder.TotalPaid = deliveryOrder.DeliveryOrderPayments.Sum(p => p.TotalPaid);

                // Must run after the discount and fee above are set and before the inserts, which
                // store the totals it computes.
                PedidoDescAcresCalculo(deliveryOrder);

                // The order insert assigns Code, which the item and payment inserts use; the
                // payment insert sets each payment's Id, which FinancialInsertion links to its
                // forms.
                InsertIntoDeliveryOrderTable(ref deliveryOrder);
                InsertIntoDeliveryOrderItemTable(ref deliveryOrder);
                InsertIntoDeliveryOrderPaymentFormTable(ref deliveryOrder);

                // The settings flags are compared as the character 'S'.
                if (ParamVendas.PED_ALTER_ESTQ == 'S')
                {
                    string observation = "Emissão Pedido: " + deliveryOrder.Code.ToString() + " - Cliente: " + deliveryOrder.ClientCode.ToString() + " - Data: " + GetServerDateTime().ToString("dd/MM/yyyy");
                    // AlterStock catches and logs its own errors, so stockAltered is set even when
                    // only part of the stock moved.
                    AlterStock(deliveryOrder, false, observation);
                    stockAltered = true;
                }

                if (ParamVendas.PED_LANC_FIN == 'S')
                {
                    // FinancialInsertion also logs instead of throwing, so financialPosted is set
                    // whether or not the posting succeeded.
                    FinancialInsertion(deliveryOrder);
                    financialPosted = true;
                }
                //Gerar impressão remota
                PctImpressao pctImpressao;
                // The task is already completed, so Result returns at once.
                pctImpressao = GeneratesRemotePackage(deliveryOrder, DeliveryPrintType.Normal).Result;

                // Printing runs inside the try, so a failure while writing or moving the files
                // deletes the stored order and reverses the stock and financial steps.
                SendRemotePackage(pctImpressao, true);

                return Task.FromResult(true);

            }
            catch (Exception exception)
            {
                // ArgumentException carries a message meant for the user and is returned as is;
                // any other exception is replaced by a generic text with the log folder path, and
                // the full exception is logged with the order JSON.
                if (exception is ArgumentException)
                {
                    error = exception.Message;
                    _exceptionHandler.LogException(error + "json:" + json, "SaveDeliveryOrder");
                }
                else
                {
                    error = $"Erro ao gravar pedido IFoodCode({deliveryOrder.IFoodCode}). " + basePath;
                    _exceptionHandler.LogException(error + Environment.NewLine + exception.ToString() + "json:" + json, "SaveDeliveryOrder");
                }

                // On failure, the order, item and payment rows for this Code are deleted, and the
                // stock and financial steps that already ran are reversed.
                // Errors during the delete are ignored so the original error is the one reported.
                if (deliveryOrder.Code > 0)
                {
                    try
                    {
                        // Child rows are deleted before the order row: payment forms, then items,
                        // then the order.
                        _repositoryService.Execute(
                                                     $" delete from pedidoformapgto where codpedido = {deliveryOrder.Code}; " +
                                                     $"delete from pedidoitem where codpedido ={deliveryOrder.Code}; " +
                                                     $"delete from pedido where codpedido = {deliveryOrder.Code};");
                        if (stockAltered)
                            AlterStock(deliveryOrder, true, "Cancelamento Pedido: " + deliveryOrder.Code.ToString());
                        if (financialPosted)
                            CancelarLancamento.Start(Db, DbUtils, deliveryOrder.Code, "P");
                    }
                    catch
                    {

                    }


                }
            }
            finally
            {
                // Runs on every exit, including the early return for a duplicate order.
                _repositoryService.Close();
            }

            // Reached only after an exception was caught.
            return Task.FromResult(false);
        }

        /// <summary>
        /// Finds the stored order by platform code and platform; without cancel it only checks that
        /// the order exists and returns true. With cancel it reloads products and operator, marks
        /// order and items cancelled, reverses the financial entries and, when configured, the
        /// stock, then writes a cancel print package.
        /// </summary>
        public Task<bool> UpdateDeliveryOrder(DeliveryOrder deliveryOrder, bool cancel, ref string error)
        {
            var basePath = AppDomain.CurrentDomain.BaseDirectory + "Logs\\";
            var json = JsonConvert.SerializeObject(deliveryOrder);

            try
            {
                _repositoryService.Open();

                var codPedido = GetOrderId(deliveryOrder.IFoodCode, deliveryOrder.PlatformCode);

                if (codPedido == 0)
                {
                    error = $"Pedido Ifood '{deliveryOrder.IFoodCode}' não foi encontrado.";
                    return Task.FromResult(false);
                }

                // The stored code replaces whatever Code the caller sent, so the cancel and print
                // steps act on the stored row.
                deliveryOrder.Code = codPedido;

                if (cancel)
                {
                    // GetProducts rebuilds Listprod from the caller's items, which the cancel
                    // package prints and whose stock is returned.
                    deliveryOrder.Items = GetProducts(deliveryOrder);
                    deliveryOrder.OperatorCode = GetUser();

                    CancelDeliveryOrderTable(deliveryOrder);
                    //Gerar impressão remota
                    var pctImpressao = GeneratesRemotePackage(deliveryOrder, DeliveryPrintType.Cancel).Result;

                    SendRemotePackage(pctImpressao, true);
                }
                return Task.FromResult(true);
            }
            catch (Exception exception)
            {
                if (exception is ArgumentException)
                {
                    error = exception.Message;
                    _exceptionHandler.LogException(error + "json:" + json, "UpdateDeliveryOrder");
                }
                else
                {
                    error = $"Erro ao atualizar pedido IFoodCode({deliveryOrder.IFoodCode}). " + basePath;
                    _exceptionHandler.LogException(error + Environment.NewLine + exception.ToString() + "json:" + json, "UpdateDeliveryOrder");
                }
            }
            finally
            {
                _repositoryService.Close();
            }
            return Task.FromResult(false);
        }

        /// <summary>
        /// Reprints a stored order by rebuilding a DeliveryOrder from the order and item rows and
        /// then following the same product and print steps as a new order. With
        /// printsOnRemotePrinters false, only the "Deli_" file is written.
        /// </summary>
        public Task<bool> PrintDeliveryOrder(string iFoodCode, ref string error, string platformCode, bool printsOnRemotePrinters = true)
        {
            int codPedido = 0;
            var basePath = AppDomain.CurrentDomain.BaseDirectory + "Logs\\";
            DeliveryOrder deliveryOrder = new DeliveryOrder { Items = new List<OrderItem>() };

            try
            {
                _repositoryService.Open();

                codPedido = GetOrderId(iFoodCode, platformCode);

                if (codPedido == 0)
                {
                    error = $"Pedido Ifood '{iFoodCode}' não foi encontrado.";
                    return Task.FromResult(false);
                }

                // One row comes back per item; header columns repeat on every row, and the
                // delivery date and hour are combined into one DeliveryDateTime.
                var dbResult = _repositoryService.Query<PrintDeliveryOrderModel>("select ped.codpedido Code, ped.codpedido_ifood IFoodCode, ped.codreduzido_ifood IFoodShortCode, ped.dtentrega + cast(ped.hrentrega as datetime) as DeliveryDateTime,  item.codbarra Barcode, item.qtde Quantity, item.precovendbruto SellPrice, item.totalitembruto TotalValue, item.obs Observation,  item.codvendedor VendorCode, col.nome VendorName,  ped.ENDERECO, ped.COMPLEMENTO, ped.BAIRRO, ped.CIDADE, ped.ESTADO,  item.NOME_COMBO as ComboName, item.ID_COMBO as ComboId, item.OBS_COMBO as ComboObservation, item.IDMONTAGEM as FractionedComboId, item.QTDE_COMBO as ComboQuantity  from pedido ped inner  join pedidoitem item on ped.codpedido = item.codpedido  left outer join cdvendedores ven on item.codvendedor = ven.codvendedor  left outer join cdcolaboradores col on ven.idcdcolaboradores = col.idcdcolaboradores " +
                        $" where ped.CODPEDIDO = {codPedido}").ToList();

                // Closed here, before the product lookup and print steps; the finally block calls
                // Close again.
                _repositoryService.Close();

                // An order without item rows returns nothing from the inner join, so First throws
                // and the generic reprint error is returned.
                var item = dbResult.First();

                deliveryOrder.Code = item.Code;
                deliveryOrder.IFoodCode = item.IFoodCode;
                deliveryOrder.IFoodShortCode = item.IFoodShortCode;
                // The stored delivery date-time goes into EmissionDate and DeliveryDateTime is not
                // assigned here, so GeneratesRemotePackage takes the date from EmissionDate.
                deliveryOrder.EmissionDate = item.DeliveryDateTime;
                deliveryOrder.VendorCode = dbResult.First().VendorCode;
                deliveryOrder.PlatformCode = platformCode;
                deliveryOrder.Client = new OrderClient
                {
                    ENDERECO = item.Endereco,
                    COMPLEMENTO = item.Complemento,
                    BAIRRO = item.Bairro,
                    CIDADE = item.Cidade,
                    ESTADO = item.Estado
                };

                // Each row becomes one item carrying its stored gross price as SellPrice and its
                // stored gross total.
                for (var i = 0; i < dbResult.Count(); i++)
                {
                    var dbItem = dbResult[i];
                    deliveryOrder.Items.Add(new OrderItem
                    {
                        Barcode = dbItem.Barcode,
                        Quantity = dbItem.Quantity,
                        SellPrice = dbItem.SellPrice,
                        TotalValue = dbItem.TotalValue,
                        VendorCode = dbItem.VendorCode,
                        VendorName = dbItem.VendorName,
                        Observation = dbItem.Observation,
                        ComboName = dbItem.ComboName,
                        ComboId = dbItem.ComboId,
                        ComboObservation = dbItem.ComboObservation,
                        ComboQuantity = dbItem.ComboQuantity,
                        FractionedComboId = dbItem.FractionedComboId
                    });
                }

                // Catalog data is looked up again, and Listprod is rebuilt so the reprint shows
                // the stored lines.
                deliveryOrder.Items = GetProducts(deliveryOrder);

                PctImpressao pctImpressao;
                pctImpressao = GeneratesRemotePackage(deliveryOrder, DeliveryPrintType.Reprint).Result;

                SendRemotePackage(pctImpressao, printsOnRemotePrinters);

                return Task.FromResult(true);
            }
            catch (Exception exception)
            {
                if (exception is ArgumentException)
                {
                    error = exception.Message;
                    _exceptionHandler.LogException(error + $"codpedido:{codPedido}", "PrintDeliveryOrder");
                }
                else
                {
                    error = $"Erro ao imprimir pedido ({codPedido}). {basePath}";
                    _exceptionHandler.LogException(error + Environment.NewLine + exception.ToString() + $"codpedido:{codPedido}", "PrintDeliveryOrder");
                }
            }
            finally
            {
                _repositoryService.Close();
            }
            return Task.FromResult(false);
        }

        /// <summary>
        /// Inserts the order header. Dates go as dd/MM/yyyy text and times as the HH:mm:ss part of
        /// it; the delivery fields fall back to the emission date and time. Address fields are
        /// taken from Client, which must not be null here.
        /// </summary>
        private void InsertIntoDeliveryOrderTable(ref DeliveryOrder deliveryOrder)
        {
            string sqlIns = " INSERT INTO PEDIDO(CODPEDIDO, DTEMISSAO, HREMISSAO, VLRTOTAL, PERDESC, PERACRES, VLRDESC, VLRACRES, OBS, STATUS, CODUSUARIO, " +
                            " NOMECOMPT, IDPEDPROPORIGEM, VLRPAGO, TROCO, DESC_COMISSAO, CODTABPRECO, DTBAIXA,   " +
                            " DTENTREGA, HRENTREGA, IDENTREGADOR, CODZONA, VLRPGTOTXENTREGA, TIPODESCACRES, STATUSMOVIMENTACAO, DTMOVTO, DESCRICAO_MODELO, CODTPENTR, " +
                            " VLRTOTALBRUTO, DTALTER, HRALTER, CODCLI, CODCLI_ANTERIOR, CODPEDIDO_IFOOD, CODREDUZIDO_IFOOD, DOCCLI_IFOOD,ENDERECO, COMPLEMENTO, BAIRRO, CEP, ESTADO, CIDADE, TIPO_INTEGRACAO)  VALUES ( " +
                            "@CODPEDIDO, @DTEMISSAO, @HREMISSAO, @VLRTOTAL, @PERDESC, @PERACRES, @VLRDESC, @VLRACRES, @OBS, @STATUS, " +
                            " @CODUSUARIO, @NOMECOMPT, @IDPEDPROPORIGEM, @VLRPAGO, @TROCO, @DESC_COMISSAO, @CODTABPRECO, @DTBAIXA,   " +
                            " @DTENTREGA, @HRENTREGA, @IDENTREGADOR, @CODZONA, @VLRPGTOTXENTREGA, @TIPODESCACRES,  @STATUSMOVIMENTACAO, @DTMOVTO, @DESCRICAO_MODELO, @CODTPENTR, " +
                            "@VLRTOTALBRUTO, @DTALTER, @HRALTER, @CODCLI, @CODCLI_ANTERIOR, @CODPEDIDO_IFOOD, @CODREDUZIDO_IFOOD, @DOCCLI_IFOOD, @ENDERECO, @COMPLEMENTO, @BAIRRO, " +
                            "@CEP, @ESTADO, @CIDADE, @TIPO_INTEGRACAO)";

            var paramDateAndTime = deliveryOrder.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss");
            // The time is the second part of the formatted text, for example "18:05:09" out of a
            // date followed by that time.
            var paramTime = paramDateAndTime.Split(' ')[1];

            var paramTimeEnt = paramDateAndTime;
            var paramTimeEntTime = paramTime;
            if(deliveryOrder.DeliveryDateTime.HasValue)
            {
                paramTimeEnt = Convert.ToDateTime(deliveryOrder.DeliveryDateTime).ToString("dd/MM/yyyy HH:mm:ss");
                paramTimeEntTime = paramTimeEnt.Split(' ')[1];
            }

            // The next code is read after the date strings are built and just before the insert;
            // UpdateIdControl records it after the insert succeeds.
            deliveryOrder.Code = GetNextIdentId("PEDIDO", "CODPEDIDO");

            _repositoryService.Execute(sqlIns,
            new
            {
                CODPEDIDO = deliveryOrder.Code,
                CODPEDIDO_IFOOD = deliveryOrder.IFoodCode,
                CODREDUZIDO_IFOOD = deliveryOrder.IFoodShortCode,
                DTEMISSAO = paramDateAndTime,
                HREMISSAO = paramTime,
                VLRTOTAL = deliveryOrder.TotalValue,
                PERDESC = deliveryOrder.DiscountPercent,
                PERACRES = deliveryOrder.AdditionPercent,
                VLRDESC = deliveryOrder.DiscountValue,
                VLRACRES = deliveryOrder.AdditionValue,
                OBS = deliveryOrder.Observation,
                STATUS = "AB",
                CODUSUARIO = deliveryOrder.OperatorCode,
                NOMECOMPT = Environment.MachineName,
                IDPEDPROPORIGEM = 1,
                VLRPAGO = deliveryOrder.TotalPaid,
                TROCO = deliveryOrder.ChangeValue,
                DESC_COMISSAO = 0,
                CODTABPRECO = 0,
                DTBAIXA = paramDateAndTime,
                DTENTREGA = paramTimeEnt,
                HRENTREGA = paramTimeEntTime,
                IDENTREGADOR = deliveryOrder.DeliveryManCode,
                CODZONA = deliveryOrder.ZoneCode,
                VLRPGTOTXENTREGA = deliveryOrder.DeliveryFeeValue,
                TIPODESCACRES = deliveryOrder.DiscountValue > 0 || deliveryOrder.AdditionValue > 0 ? "CAPA" : null,
                STATUSMOVIMENTACAO = 0,
                DTMOVTO = paramDateAndTime,
                DESCRICAO_MODELO = "",
                CODTPENTR = deliveryOrder.Type?.ToUpper() == "DELIVERY" ? 1 : 2,
                VLRTOTALBRUTO = deliveryOrder.SubTotalValue,
                DTALTER = paramDateAndTime,
                HRALTER = paramTime,
                CODCLI = deliveryOrder.ClientCode,
                CODCLI_ANTERIOR = deliveryOrder.ClientCode,
                DOCCLI_IFOOD = Core.StringExtension.GetLeft(deliveryOrder.Client.DOCCLI_IFOOD, 20),
                ENDERECO = Core.StringExtension.GetLeft(deliveryOrder.Client.ENDERECO, 60),
                COMPLEMENTO = Core.StringExtension.GetLeft((deliveryOrder.Client.NRCASA + " -" + deliveryOrder.Client.COMPLEMENTO), 400),
                BAIRRO = Core.StringExtension.GetLeft(deliveryOrder.Client.BAIRRO, 40),
                CEP = deliveryOrder.Client.CEP,
                ESTADO = deliveryOrder.Client.ESTADO,
                CIDADE = deliveryOrder.Client.CIDADE,
                TIPO_INTEGRACAO = deliveryOrder.PlatformCode.ToString()
            });

            UpdateIdControl("PEDIDO", deliveryOrder.Code);
        }

        /// <summary>
        /// Inserts one item row per order item, each with its own next id recorded in the id
        /// control after the insert. PRECOVEND gets the net LiquidPrice, PRECOVENDBRUTO the sale
        /// price and PRECOVENDORIG the catalog price, and PRECOVENDMODIFICADO is "S" when sale and
        /// catalog prices differ. The vendor comes from the order, not from the item.
        /// </summary>
        private void InsertIntoDeliveryOrderItemTable(ref DeliveryOrder deliveryOrder)
        {
            string sqlIns = " INSERT INTO PEDIDOITEM(CODPEDIDOITEM, CODPEDIDO, CODBARRA, CODPROD, CODGENERO, CODGRUPO, CODSUBGRUPO, DESCRICAO, QTDE, PRECOCUST, PRECOVEND, TOTALITEM, " +
                            " PERDESC, VLRDESC, PERACRES, VLRACRES, OBS, UNIDADE, CODVENDEDOR, PRECOVENDORIG, COMISSAO, STATUS, QTD_DEVOLVIDA, IDMONTAGEM, CODTABPRECO, TOTALITEMBRUTO, PRECOVENDBRUTO, PRECOVENDMODIFICADO, MONTAGEM, " +
                            " NOME_COMBO, ID_COMBO, OBS_COMBO, QTDE_COMBO) VALUES (@CODPEDIDOITEM, @CODPEDIDO, @CODBARRA, @CODPROD, @CODGENERO, @CODGRUPO, @CODSUBGRUPO, @DESCRICAO, @QTDE, @PRECOCUST, " +
                            " @PRECOVEND, @TOTALITEM, @PERDESC, @VLRDESC, @PERACRES, @VLRACRES, @OBS, @UNIDADE, @CODVENDEDOR, @PRECOVENDORIG, @COMISSAO, @STATUS,  @QTD_DEVOLVIDA, @IDMONTAGEM, @CODTABPRECO, " +
                            " @TOTALITEMBRUTO, @PRECOVENDBRUTO, @PRECOVENDMODIFICADO, @MONTAGEM, @NOME_COMBO, @ID_COMBO, @OBS_COMBO, @QTDE_COMBO)";

            foreach (var item in deliveryOrder.Items)
            {
                // Fractional quantities mark an assembled item: quantity 0.5 with
                // FractionedComboId 7 stores IDMONTAGEM 7 and MONTAGEM "S", while quantity 1
                // stores 0 and null.
                int lastId = GetNextIdentId("PEDIDOITEM", "CODPEDIDOITEM");
                _repositoryService.Execute(sqlIns, new
                {
                    CODPEDIDOITEM = lastId,
                    CODPEDIDO = deliveryOrder.Code,
                    CODBARRA = item.Barcode,
                    CODPROD = item.Code,
                    CODGENERO = item.GenreCode,
                    CODGRUPO = item.GroupCode,
                    CODSUBGRUPO = item.SubGroupCode,
                    DESCRICAO = item.Description,
                    QTDE = item.Quantity,
                    PRECOCUST = item.CostPrice,
                    PRECOVEND = item.LiquidPrice,
                    TOTALITEM = item.TotalValue,
                    PERDESC = item.DiscountPercent,
                    VLRDESC = item.DiscountValue,
                    PERACRES = item.FeePercent,
                    VLRACRES = item.FeeValue,
                    OBS = item.Observation,
                    UNIDADE = item.Unity,
                    CODVENDEDOR = deliveryOrder.VendorCode,
                    PRECOVENDORIG = item.OriginalSellPrice,
                    COMISSAO = (double)0,
                    STATUS = "AB",
                    QTD_DEVOLVIDA = 0,
                    IDMONTAGEM = item.Quantity % 1 != 0 ? item.FractionedComboId : 0,
                    CODTABPRECO = item.TablePriceCode,
                    TOTALITEMBRUTO = item.SubTotalValue,
                    PRECOVENDBRUTO = item.SellPrice,
                    PRECOVENDMODIFICADO = item.OriginalSellPrice != item.SellPrice ? "S" : "N",
                    MONTAGEM = item.FractionedComboId > 0 && item.Quantity % 1 != 0 ? "S" : null,
                    NOME_COMBO = item.ComboName,
                    ID_COMBO = item.ComboId,
                    OBS_COMBO = item.ComboObservation,
                    QTDE_COMBO = item.ComboQuantity
                });

                UpdateIdControl("PEDIDOITEM", lastId);
            }
        }

        /// <summary>
        /// Inserts one row per payment form and writes the new id back into the payment, where
        /// FinancialInsertion reads it as the form reference.
        /// </summary>
        private void InsertIntoDeliveryOrderPaymentFormTable(ref DeliveryOrder deliveryOrder)
        {
            foreach (var item in deliveryOrder.DeliveryOrderPayments)
            {
                string sqlIns = " INSERT INTO PEDIDOFORMAPGTO(IDPEDIDOFORMAPGTO, CODPEDIDO, CODFORMA, CODCOND, VLRFORMAPGTO, VLRFORMAPGTO_USER, CODADMINISTRADORA) " +
                                " VALUES (@IDPEDIDOFORMAPGTO, @CODPEDIDO,@CODFORMA, @CODCOND, @VLRFORMAPGTO, @VLRFORMAPGTO_USER, @CODADMINISTRADORA) ";

                item.Id = GetNextIdentId("PEDIDOFORMAPGTO", "IDPEDIDOFORMAPGTO");
                _repositoryService.Execute(sqlIns, new
                {
                    IDPEDIDOFORMAPGTO = item.Id,
                    CODPEDIDO = deliveryOrder.Code,
                    CODFORMA = item.CodForma,
                    CODCOND = 0,
                    VLRFORMAPGTO = item.Value,
                    VLRFORMAPGTO_USER = item.TotalPaid,
                    CODADMINISTRADORA = item.CreditCardBrandCode
                });

                UpdateIdControl("PEDIDOFORMAPGTO", item.Id);
            }
        }

        /// <summary>
        /// Marks the order and all its items with status "CA", records the cancelling operator, and
        /// reverses the order's financial entries.
        /// </summary>
        private void CancelDeliveryOrderTable(DeliveryOrder deliveryOrder)
        {
            string status = "CA";
            _repositoryService.Execute($" UPDATE PEDIDO SET STATUS = @status, CODUSUARIO = @CODUSUARIO  WHERE CODPEDIDO = @codpedido",
                new
                {
                    status,
                    CODUSUARIO = deliveryOrder.OperatorCode,
                    codpedido = deliveryOrder.Code
                });

            _repositoryService.Execute($" UPDATE R SET R.STATUS = @status FROM PEDIDOITEM AS R INNER JOIN PEDIDO P ON R.CODPEDIDO = P.CODPEDIDO" +
                                       $"  WHERE P.CODPEDIDO = @codpedido",
                new
                {
                    status,
                    codpedido = deliveryOrder.Code
                });

            var assistant = new SqlAssistant(Db);
            var finLan = new bsLANC_FINANCEIRO(Db, assistant, DbUtils, enmTipoPesquisaFinanceiro.SERVIDOR);
            CancelarLancamento.Start(Db, DbUtils, deliveryOrder.Code, "P");

            // The client code in this text is the one on the caller's order object;
            // UpdateDeliveryOrder does not reload it.
            string observation = "Cancelamento Pedido: " + deliveryOrder.Code.ToString() + " - Cliente: " + deliveryOrder.ClientCode.ToString() + " - Data: " + GetServerDateTime().ToString();
            // The cancel returns stock only when PED_ALTER_ESTQ is set to alter stock on orders.
            if (ParamVendas.PED_ALTER_ESTQ == 'S')
                AlterStock(deliveryOrder, true, observation);
        }

        /// <summary>
        /// Reads the connection string by position rather than by key: part 1 is the user, 2 the
        /// password, 3 the database and 5 the server, each taken after its first '='. A string with
        /// fewer than six parts makes the indexing throw.
        /// </summary>
        private void GetDataBaseConnection()
        {
            var arrCon = _infrastructureConfiguration.Data.DefaultConnectionString.Split(';');
            var databaseName = arrCon[3].Substring(arrCon[3].IndexOf('=') + 1);
            var serverName = arrCon[5].Substring(arrCon[5].IndexOf('=') + 1);
            var userName = arrCon[1].Substring(arrCon[1].IndexOf('=') + 1);
            var password = arrCon[2].Substring(arrCon[2].IndexOf('=') + 1);

            Db = new DatabaseConnection("SqlServer", databaseName, serverName, userName, password);
        }

        /// <summary>
        /// Uses the database server's clock, so stock and financial dates follow the server and not
        /// the local machine.
        /// </summary>
        public DateTime GetServerDateTime()
        {
            var serverDate = _repositoryService.QueryFirst<DateTime>("SELECT GETDATE() AS DATA");
            return serverDate;
        }

        /// <summary>
        /// Reloads all settings on every call and returns the hour part of HRMOVTO.
        /// </summary>
        public Task<int> GetClosingMovementHour()
        {
            InitiatesSettings();

            var clousingHour = ParamVendas.HRMOVTO.Hours;

            return Task.FromResult(clousingHour);
        }

        /// <summary>
        /// Starts from an origin with null descriptions and -1 identifiers, copies the
        /// point-of-sale row named for the platform when present, and sets the origin to null when
        /// it is absent. A query failure is logged and leaves the -1 default in place.
        /// </summary>
        public void GetOrigem()
        {
            try
            {
                PctOrigem = new PctOrigem();
                PctOrigem.Descricao = null;
                PctOrigem.IdCdOrigem = -1;
                PctOrigem.IdentificadorPV = -1;
                PctOrigem.PontoVenda = null;

                var origemIfood = _repositoryService.QueryFirstOrDefault<PctOrigem>("select * from PARAM_PONTOVENDA WHERE DESCRICAO = 'IFOOD'");

                if (origemIfood != null)
                {
                    PctOrigem.Descricao = origemIfood.Descricao;
                    PctOrigem.IdCdOrigem = origemIfood.IdCdOrigem;
                    PctOrigem.IdentificadorPV = origemIfood.IdentificadorPV;
                    PctOrigem.PontoVenda = origemIfood.PontoVenda;
                }
                else
                {
                    PctOrigem = null;
                }
            }
            catch (Exception ex)
            {
                _exceptionHandler.LogException(ex, "GetOrigem");
            }
        }

        /// <summary>
        /// Finds the client for one specific platform code by company name and delivery street, and
        /// for every other platform by the platform client id. A found client on a delivery order
        /// of another platform has its address refreshed; an unknown client is inserted. Any
        /// exception is logged and gives 0.
        /// </summary>
        public int GetClient(DeliveryOrder deliveryOrder)
        {
            try
            {
                var sql = "";
                if(deliveryOrder.PlatformCode == "PEDEMAIS")
                {
                    sql = "select top 1 codcli from cdclientes where RAZAOSOCIAL = '" + SqlText(deliveryOrder.Client.RAZAOSOCIAL) + "' and ENDENTRG = '" + SqlText(deliveryOrder.Client.ENDERECO) + "'";
                }
                else
                {
                    sql = "select codcli from cdclientes where codcli_ifood = '" + SqlText(deliveryOrder.Client.CODCLI_IFOOD) + "'";
                }
                var codcli = _repositoryService.QueryFirstOrDefault<int>(sql);

                if (codcli > 0)
                {
                    if (deliveryOrder.Type?.ToUpper() == "DELIVERY" && deliveryOrder.PlatformCode != "PEDEMAIS")
                    {
                        // The update's result is ignored; the found code is returned even if no
                        // row changed.
                        UpdateClientAddressDbSolus(deliveryOrder.Client);
                    }
                    return codcli;
                }

                return InsertClientDbSolus(deliveryOrder.Client);
            }
            catch (Exception ex)
            {
                _exceptionHandler.LogException(ex, "GetClient");
                return 0;
            }
        }

        /// <summary>
        /// Inserts a new client with the next id, cutting names and addresses with Substring to 60,
        /// 20 or 40 characters. The delivery address columns get the same values as the main
        /// address. Returns the new id only when a row was written, and 0 otherwise or on error.
        /// </summary>
        private int InsertClientDbSolus(OrderClient deliveryOrderClient)
        {
            try
            {
                var retorno = false;
                // Both BAIRRO and BAIRROENTRG take the @BAIRROENTRG parameter, so the shortened
                // neighborhood fills both columns.
                var sqlIns = " INSERT INTO CDCLIENTES(CODCLI, RAZAOSOCIAL, FANTASIA, ENDERECO, NRCASA, EMAIL, CEP, CIDADE, ESTADO, CELULAR, CODCLI_IFOOD,BAIRROENTRG,CIDADEENTRG,ESTADOENTRG,ENDENTRG,NRCASAENTR,DTALTER,HRALTER,INATIVO,COMPLEMENTO,BAIRRO) VALUES (@CODCLI, @RAZAOSOCIAL, @FANTASIA, @ENDERECO, @NRCASA, @EMAIL, @CEP, @CIDADE, @ESTADO, @CELULAR, @CODCLI_IFOOD, @BAIRROENTRG, @CIDADEENTRG, @ESTADOENTRG, @ENDENTRG, @NRCASAENTR,@DTALTER,@HRALTER,@INATIVO,@COMPLEMENTO,@BAIRROENTRG)";
                var lastId = GetNextIdentId("CDCLIENTES", "CODCLI");

                retorno = _repositoryService.Execute(sqlIns, new
                {
                    CODCLI = lastId,
                    RAZAOSOCIAL = deliveryOrderClient.RAZAOSOCIAL?.Length > 60 ? deliveryOrderClient.RAZAOSOCIAL.Substring(0, 60) : deliveryOrderClient.RAZAOSOCIAL,
                    FANTASIA = deliveryOrderClient.FANTASIA?.Length > 60 ? deliveryOrderClient.FANTASIA.Substring(0, 60) : deliveryOrderClient.FANTASIA,
                    ENDERECO = deliveryOrderClient.ENDERECO?.Length > 60 ? deliveryOrderClient.ENDERECO.Substring(0, 60) : deliveryOrderClient.ENDERECO,
                    NRCASA = deliveryOrderClient.NRCASA?.Length > 20 ? deliveryOrderClient.NRCASA.Substring(0, 20) : deliveryOrderClient.NRCASA,
                    COMPLEMENTO = deliveryOrderClient.COMPLEMENTO,
                    EMAIL = deliveryOrderClient.EMAIL,
                    CEP = deliveryOrderClient.CEP,
                    CIDADE = deliveryOrderClient.CIDADE,
                    ESTADO = deliveryOrderClient.ESTADO,
                    CELULAR = deliveryOrderClient.CELULAR?.Length > 40 ? deliveryOrderClient.CELULAR.Substring(0, 40) : deliveryOrderClient.CELULAR,
                    CODCLI_IFOOD = deliveryOrderClient.CODCLI_IFOOD,
                    BAIRROENTRG = deliveryOrderClient.BAIRRO?.Length > 40 ? deliveryOrderClient.BAIRRO.Substring(0, 40) : deliveryOrderClient.BAIRRO,
                    CIDADEENTRG = deliveryOrderClient.CIDADE,
                    ESTADOENTRG = deliveryOrderClient.ESTADO,
                    ENDENTRG = deliveryOrderClient.ENDERECO,
                    NRCASAENTR = deliveryOrderClient.NRCASA,
                    DTALTER = DateTime.Now,
                    HRALTER = DateTime.Now.ToString("HH:mm:ss"),
                    INATIVO = "N"
                }) > 0;

                if (retorno)
                {
                    UpdateIdControl("CDCLIENTES", lastId);
                    return lastId;
                }
                return 0;
            }
            catch (Exception ex)
            {
                _exceptionHandler.LogException(ex, "InsertClientDbSolus");
                return 0;
            }
        }

        /// <summary>
        /// Refreshes the address of every client row with the given platform client id, cutting the
        /// street and neighborhood as the insert does, and returns the affected row count, or 0 on
        /// error.
        /// </summary>
        private int UpdateClientAddressDbSolus(OrderClient deliveryOrderClient)
        {
            try
            {
                var sqlIns = " UPDATE CDCLIENTES SET ENDERECO = @ENDERECO, NRCASA = @NRCASA, CEP = @CEP, CIDADE = @CIDADE, COMPLEMENTO = @COMPLEMENTO, " +
                             " ESTADO = @ESTADO, BAIRRO = @BAIRROENTRG, BAIRROENTRG = @BAIRROENTRG, CIDADEENTRG = @CIDADEENTRG, ESTADOENTRG = @ESTADOENTRG, " +
                             " ENDENTRG = @ENDENTRG, NRCASAENTR = @NRCASAENTR, DTALTER = @DTALTER, HRALTER = @HRALTER WHERE CODCLI_IFOOD = @CODCLI_IFOOD";

                var retorno = _repositoryService.Execute(sqlIns, new
                {
                    CODCLI_IFOOD = deliveryOrderClient.CODCLI_IFOOD,
                    ENDERECO = deliveryOrderClient.ENDERECO?.Length > 60 ? deliveryOrderClient.ENDERECO.Substring(0, 60) : deliveryOrderClient.ENDERECO,
                    NRCASA = deliveryOrderClient.NRCASA?.Length > 20 ? deliveryOrderClient.NRCASA.Substring(0, 20) : deliveryOrderClient.NRCASA,
                    COMPLEMENTO = deliveryOrderClient.COMPLEMENTO,
                    EMAIL = deliveryOrderClient.EMAIL,
                    CEP = deliveryOrderClient.CEP,
                    CIDADE = deliveryOrderClient.CIDADE,
                    ESTADO = deliveryOrderClient.ESTADO,
                    BAIRROENTRG = deliveryOrderClient.BAIRRO?.Length > 40 ? deliveryOrderClient.BAIRRO.Substring(0, 40) : deliveryOrderClient.BAIRRO,
                    CIDADEENTRG = deliveryOrderClient.CIDADE,
                    ESTADOENTRG = deliveryOrderClient.ESTADO,
                    ENDENTRG = deliveryOrderClient.ENDERECO,
                    NRCASAENTR = deliveryOrderClient.NRCASA,
                    DTALTER = DateTime.Now,
                    HRALTER = DateTime.Now.ToString("HH:mm:ss"),
                });

                return retorno;
            }
            catch (Exception ex)
            {
                _exceptionHandler.LogException(ex, "UpdateClientAddressDbSolus");
                return 0;
            }
        }

        /// <summary>
        /// Resolves the vendor through a collaborator whose name equals the platform code. With no
        /// such collaborator it returns vendor 1; a collaborator without a vendor row gives 0.
        /// </summary>
        public int GetVendor(string platformCode)
        {
            var codCol = _repositoryService.QueryFirstOrDefault<int>("select IDCDCOLABORADORES from CDCOLABORADORES where NOME = '" + SqlText(platformCode) + "'");
            if (codCol > 0)
            {
                var codVend = _repositoryService.QueryFirstOrDefault<int>("select CODVENDEDOR from CDVENDEDORES where IDCDCOLABORADORES = " + codCol.ToString());
                return codVend;
            }
            return 1;
        }

        /// <summary>
        /// Returns the id of the active user with a fixed user name, or 0 when there is none.
        /// </summary>
        public int GetUser()
        {
            var userIfood = _repositoryService.QueryFirstOrDefault<int>("SELECT IDUSER FROM USR_USERS INNER JOIN CDCOLABORADORES ON(CDCOLABORADORES.IDCDCOLABORADORES = USR_USERS.IDCDCOLABORADORES) WHERE USR_USERS.USER_NAME = 'DRABERIX' AND USR_USERS.ISACTIVE = 'S'");
            return userIfood;
        }

        /// <summary>
        /// Tests the server connection, then copies the settings this service needs from the first
        /// param_Vendas row, plus the remote-print folder from param_geral. With no row,
        /// ParamVendas keeps its previous value.
        /// </summary>
        public void GetParamVendas()
        {
            _repositoryService.TestServerConnection();

            var query = @"Select * from param_Vendas";

            var result = _repositoryService.Query<ParamVendas>(query).FirstOrDefault();

            if (result != null)
            {
                result.PATH_IMP_REMOTA = _repositoryService.QueryFirstOrDefault<string>("Select PATH_IMP_REMOTA from param_geral");

                ParamVendas = new ParamVendas
                {
                    HRMOVTO = result.HRMOVTO,
                    PED_LANC_FIN = result.PED_LANC_FIN,
                    PED_ALTER_ESTQ = result.PED_ALTER_ESTQ,
                    PATH_IMP_REMOTA = result.PATH_IMP_REMOTA,
                    TRUNCAR_VLR_PROD = result.TRUNCAR_VLR_PROD
                };
            }
        }

        /// <summary>
        /// Multiplies price by the quantity rounded to 3 decimals and keeps 2 decimals, truncated
        /// or rounded by the flag. Example: 2.99 × 1.3 = 3.887, giving 3.88 truncated and 3.89
        /// rounded.
        /// </summary>
        private decimal GetVlrTotal(decimal precoVenda, decimal aQtde, bool truncar)
        {
            decimal newVlr = 0;

            if (truncar)
            {
                newVlr = (precoVenda * Math.Round(aQtde, 3)).ToDecimal(enmCalcType.Truncate, 2);
            }
            else
            {
                newVlr = (precoVenda * Math.Round(aQtde, 3)).ToDecimal(enmCalcType.Round, 2);
            }

            return newVlr;
        }

        /// <summary>
        /// Resolves each order item against the product catalog, copying catalog data into the item
        /// and building a matching product for Listprod. Listprod is rebuilt from scratch each
        /// call. A missing product throws ArgumentException: at once for platform orders, and after
        /// the loop for order-center orders, where all missing names are listed. So a returned list
        /// always has every item, in order.
        /// </summary>
        private List<OrderItem> GetProducts(DeliveryOrder deliveryOrder)
        {
            var deliveryOrderItems = new List<OrderItem>();
            Listprod = new List<ProdSolus>();
            var productsNotFound = new List<string>();

            foreach (var item in deliveryOrder.Items)
            {
                if (item.Description == _ifoodAdditionalFeelProductName)
                {
                    // The fee item's barcode is replaced by the catalog barcode of the product
                    // with that description; no such product leaves it null and the lookup then
                    // fails.
                    item.Barcode = GetIfoodAdditionalFeelProductBarcode();
                }

                OrderItem deliveryOrderItem = item;
                ProdSolus prod = new ProdSolus();
                FindProd = new FindProd(Db, DbUtils);
                var foundProduct = FindProd.BuscaProduto(ref prod, item.Barcode);

                if (!foundProduct)
                {
                    if (deliveryOrder.IsOrderCenter)
                    {
                        productsNotFound.Add("'" + item.Description + "'");
                    }
                    else
                    {
                        var messageError = $"Pedido IFoodCode({deliveryOrder.IFoodCode}), produto não encontrado Barcode({item.Barcode})";
                        _exceptionHandler.LogException(messageError, "GetProducts");
                        throw new ArgumentException(messageError);
                    }
                }
                else
                {
                    // The catalog price is kept as OriginalSellPrice, while the product line
                    // carries the price sent with the order.
                    item.OriginalSellPrice = prod.VlrVenda;
                    item.SubTotalValue = GetVlrTotal(item.SellPrice, item.Quantity, ParamVendas.TRUNCAR_VLR_PROD == "S");

                    prod.Qtde = item.Quantity;
                    prod.VlrVenda = Convert.ToDecimal(item.SellPrice);
                    prod.VlrTotal = item.SubTotalValue;
                    prod.Obs = item.Observation;
                    // Only fractional quantities carry the assembly id and the assembled flag,
                    // matching the values stored in the item row.
                    prod.IdMontagem = item.Quantity % 1 != 0 ? item.FractionedComboId : 0;
                    prod.Flags.Montado = item.FractionedComboId > 0 && item.Quantity % 1 != 0;
                    prod.NomeCombo = item.ComboName;
                    prod.IdCombo = item.ComboId;
                    prod.ObsCombo = item.ComboObservation;
                    prod.QtdeCombo = item.ComboQuantity;
                    Listprod.Add(prod);

                    ConvertProdToDeliveryOrderItems(prod, ref deliveryOrderItem);
                    deliveryOrderItems.Add(deliveryOrderItem);
                }
            }

            if (productsNotFound.Any())
            {
                string messageError = "";

                // Platform orders with an item lacking a barcode get the message about missing
                // integration codes; every other case lists the descriptions not found.
                if (deliveryOrder.PlatformCode == "IFOOD" && deliveryOrder.Items.Any(m => m.Barcode == null))
                    messageError = "Este pedido não será importado pois existem itens (destacados em vermelho) que não possuem código de integração. Para corrigir, é necessário configurar o campo \"Código PDV\" de cada item no Portal do iFood." ;
                else
                    messageError = "Pedido não pode ser importado, itens não cadastrados no SGM: " + string.Join(", ", productsNotFound);
                
                _exceptionHandler.LogException(messageError, "GetProducts");
                throw new ArgumentException(messageError);
            }
            return deliveryOrderItems;
        }

        private void ConvertProdToDeliveryOrderItems(ProdSolus prod, ref OrderItem deliveryOrderItem)
        {
            deliveryOrderItem.Code = prod.CodProd;
            deliveryOrderItem.Description = prod.Descricao;
            deliveryOrderItem.Stock = prod.Estoque;
            deliveryOrderItem.CostPrice = prod.Custo;
            deliveryOrderItem.GenreCode = prod.CodGenero;
            deliveryOrderItem.GroupCode = prod.CodGrupo;
            deliveryOrderItem.SubGroupCode = prod.CodSubGrupo;
            deliveryOrderItem.Unity = prod.Unidade;
        }

        /// <summary>
        /// Returns one more than the larger of the table's highest key and the id-control value for
        /// that table, each defaulting to 0. Example: highest key 120 and control 125 give 126; an
        /// empty table with no control row gives 1. Reading the id and inserting are separate
        /// statements.
        /// </summary>
        private int GetNextIdentId(string tableName, string primaryKey)
        {
            var query = $@"declare @idreal int = ISNULL((select top 1 {primaryKey} from {tableName} order by {primaryKey} desc),0) " +
            $"declare @idcontrol int = ISNULL((select valorid from idcontrol where NOMETABELA = '{tableName}'),0) " +
            $"if (@idreal > @idcontrol) begin " +
            $" select @idreal " +
            $" end " +
            $" else begin " +
            $" select @idcontrol end";

            var lastCode = _repositoryService.Query<int>(query);
            var id = lastCode.FirstOrDefault();
            return id + 1;
        }

        /// <summary>
        /// Records the last used id through a stored procedure; every insert that takes an id from
        /// GetNextIdentId calls this afterwards.
        /// </summary>
        private void UpdateIdControl(string tableName, int lastid)
        {
            string updIdPedi = $"EXEC SP_ATUALIZA_IDCONTROL @NOME_TABELA=@tableName, @VALORID = @lastid";
            _repositoryService.Execute(updIdPedi, new { tableName = tableName, lastid = lastid });
        }

        /// <summary>
        /// Moves stock for each item. Composition or packaging products are expanded into their
        /// components, with each component quantity multiplied by the sold quantity: a kit holding
        /// 2 of a component, sold 3 times, moves that component by 6. The first error is logged and
        /// stops the loop, leaving the items before it already moved.
        /// </summary>
        private void AlterStock(DeliveryOrder deliveryOrder, bool cancel, string observation)
        {
            try
            {
                foreach (var item in deliveryOrder.Items)
                {
                    // The screen id for order items is cached in a global on first use and reused
                    // for every later stock log row.
                    if (Globals.IdTelaPedidoItem == 0) {
                        Globals.IdTelaPedidoItem = _repositoryService.QueryFirstOrDefault<int>($@"SELECT IDTELAS FROM CDTELAS WHERE NOME_TABELA = 'PEDIDOITEM'");
                    }

                    bool prodIsComp = _repositoryService.QueryFirstOrDefault<bool>("SELECT top 1 1 FROM CDPRODUTOS WHERE CODBARRA = '" + SqlText(item.Barcode) + "' and (COMPOSICAO = 'S' or EMBALAGEM = 'S')");

                    if (prodIsComp)
                    {
                        var query = $@"
	select
		Barcode = CODBARRA_PROD,
		Quantity = QTDE,
		Stock = ESTOATU
	from
		CDCOMPOSICAO as c
		join
		CDPRODUTOS as p
		on
		p.CODBARRA = c.CODBARRA_PROD
	where
		CODBARRA_COMP = '" + SqlText(item.Barcode) + @"'
	union
	select
		CODBARRA_PROD,
		QTDE,
		ESTOATU
	from
		CDEMBALAGEM as e
		join
		CDPRODUTOS as p
		on
		p.CODBARRA = e.CODBARRA_PROD
	where
		e.CODBARRA_EMBAL = '" + SqlText(item.Barcode) + @"'
";
                        var items = _repositoryService.Query<OrderItem>(query);

                        foreach (var temp in items)
                        {
                            // Quantity and stock here come from the composition or packaging row,
                            // so each component is logged with its own stored stock.
                            temp.Quantity *= item.Quantity;
                            AlterStockItem(temp, cancel, observation, deliveryOrder.EmissionDate, deliveryOrder.OperatorCode);
                        }
                    }
                    else
                    {
                        AlterStockItem(item, cancel, observation, deliveryOrder.EmissionDate, deliveryOrder.OperatorCode);
                    }
                }
            }
            catch (Exception ex)
            {
                _exceptionHandler.LogException(ex, "AlterStock");
            }
        }

        /// <summary>
        /// Updates one product's stock and writes a movement log row with a new id. The row type is
        /// "S" for a sale and "E" for a cancel, and its stock column holds the value on the item,
        /// not the updated stock.
        /// </summary>
        private void AlterStockItem(OrderItem item, bool cancel, string observation, DateTime emissionDate, int operatorCode)
        {
            string updEstProd = $"UPDATE CDPRODUTOS SET ESTOATU = ISNULL(ESTOATU, 0) + @ESTOATU WHERE CODBARRA = @CODBARRA";
            string sqlLogEstq = $"INSERT INTO MOV_ESTOQUE( DTMOVIMENTO, CODBARRA, TIPO, QTDE, LOGINUSUARIO, OBS, HRMOVIMENTO, ESTOATU, IDTELAS, IDCDTIPOESTOQUE , CODMOV_ESTOQUE ) " +
                    "VALUES(@DTMOVIMENTO,@CODBARRA,@TIPO,@QTDE, @LOGINUSUARIO, @OBS, @HRMOVIMENTO, @ESTOATU, @IDTELAS, @IDCDTIPOESTOQUE , @CODMOV_ESTOQUE)";

            // The stored stock is moved by the quantity: minus on a sale, plus on a cancel. For
            // example, stock 10 and quantity 2 gives 8 on a sale and 12 on a cancel.
            // The comma is replaced by a dot so a culture with a comma decimal separator still
            // sends "7.5" rather than "7,5".
            var estoatu = (cancel ? item.Quantity : -item.Quantity).ToString().Replace(",", ".");

            _repositoryService.Execute(updEstProd, new
            {
                ESTOATU = estoatu,
                CODBARRA = item.Barcode
            });

            int lastId = GetNextIdentId("MOV_ESTOQUE", "CODMOV_ESTOQUE");
            _repositoryService.Execute(sqlLogEstq, new
            {
                DTMOVIMENTO = emissionDate,
                CODBARRA = item.Barcode,
                TIPO = !cancel ? "S" : "E",
                QTDE = item.Quantity,
                LOGINUSUARIO = operatorCode,
                OBS = observation,
                HRMOVIMENTO = DateTime.Now.ToLongTimeString(),
                ESTOATU = item.Stock,
                IDTELAS = Globals.IdTelaPedidoItem,
                IDCDTIPOESTOQUE = 0,
                CODMOV_ESTOQUE = lastId
            });

            UpdateIdControl("MOV_ESTOQUE", lastId);
        }

        /// <summary>
        /// Posts the order to the financial module as a credit from an order origin, using Listprod
        /// as the sold items and the order total. Each payment form is then added with its value
        /// and linked to its payment row by Id. Errors are logged and not rethrown.
        /// </summary>
        private void FinancialInsertion(DeliveryOrder deliveryOrder)
        {
            try
            {
                var assistant = new SqlAssistant(Db);
                var finLan = new bsLANC_FINANCEIRO(Db, assistant, DbUtils, enmTipoPesquisaFinanceiro.SERVIDOR);
                // The global parameters object is created once, on the first posting, and reused
                // after that.
                if (Global.Dados.par == null)
                    Global.Dados.par = new Draberix.Solus.Param.Parametros(Db);

                var inicLancarFin = new ralmefenInicialLancaFinanceiro()
                {
                    aOrigemLancamento = enmOrigemLancamento.PEDIDO,
                    codLoja = 1,
                    codUser = deliveryOrder.OperatorCode,
                    dtEmissao = GetServerDateTime(),
                    idNumTitulo = "",
                    idRef = deliveryOrder.Code,
                    IndiceCondicaoPagamento = 0,
                    ItensVenda = Listprod,
                    oCodCliForn = deliveryOrder.ClientCode,
                    oTipoLancamento = enmTipoLancamento.CREDITO,
                    vlrTotal = deliveryOrder.TotalValue
                };

                finLan.iniciar(inicLancarFin);

                // A static flag on the financial entry, set before the forms are added so their
                // values are taken as given.
                Lancamento.NaoCalcularAcrescCondPagto = true;

                foreach (var item in deliveryOrder.DeliveryOrderPayments)
                {
                    finLan.addForma(item.CodForma, 0, 0, Convert.ToDecimal(item.Value), Convert.ToDecimal(item.Value), 0, out string Erro);
                    // Links the form just added by addForma, which is read as the last entry of
                    // the static list, to the stored payment row.
                    Lancamento.FormaPagamento[Lancamento.FormaPagamento.Count - 1].IdRefForma = item.Id;
                }

                string Msg;
                finLan.gravarLancamento(deliveryOrder.Code, out Msg);
            }
            catch (Exception ex)
            {
                _exceptionHandler.LogException(ex, "FinancialInsertion");
            }
        }

        /// <summary>
        /// A null platform column in the order table counts as "IFOOD"; no match gives 0.
        /// </summary>
        private int GetOrderId(string ifoodCode, string platformCode)
        {
            var codPedido = _repositoryService.Query<int>("select CODPEDIDO from PEDIDO where CODPEDIDO_IFOOD = '" + SqlText(ifoodCode) + "' " + " and isnull(TIPO_INTEGRACAO, 'IFOOD') = '" + SqlText(platformCode) + "'").FirstOrDefault();
            return codPedido;
        }

        /// <summary>
        /// True when a product with this barcode is flagged to be split into units on sale, false
        /// otherwise.
        /// </summary>
        public Task<bool> ProductIsSplitOnSale(string productBarcode)
        {
            var result = _repositoryService.Query<bool>("select top 1 1 from CDPRODUTOS where CODBARRA = '" + SqlText(productBarcode) + "' and SEPARA_UNIDADES = 'S'").FirstOrDefault();
            return Task.FromResult(result);
        }

        /// <summary>
        /// Returns the barcode of the first product whose description is the fee product name, or
        /// null when there is none.
        /// </summary>
        private string GetIfoodAdditionalFeelProductBarcode()
        {
            var barcode = _repositoryService.Query<string>("select top 1 CODBARRA from CDPRODUTOS where DESCRICAO = '" + _ifoodAdditionalFeelProductName + "'").FirstOrDefault(); ;
            return barcode;
        }

        /// <summary>
        /// Doubles single quotes so values fit inside SQL string literals; null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}

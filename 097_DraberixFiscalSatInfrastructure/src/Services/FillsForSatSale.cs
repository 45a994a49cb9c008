/*
 * Converts the generic fiscal sale model into the SAT device model. Company, items with their PIS,
 * COFINS and ICMS fields, consumer, payments and totals are each mapped by a separate static
 * method that reads only its argument, so the methods can be called in any order. The sale service
 * calls them one after another and passes the results together to the SAT sale call. PaymentCode
 * is also used inside FillSatPayments to turn a payment description into a payment method.
 */
using System.Linq;
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Core.Validators;
using Draberix.Fiscal.Sat.Application.Enums;
using Draberix.Fiscal.Sat.Application.Model;

namespace Draberix.Fiscal.Sat.Infrastructure.Services
{
    public static class FillsForSatSale
    {
        /// <summary>
        /// Copies the company fields across one to one, with Name becoming the business name and
        /// TradingName the fantasy name.
        /// </summary>
        public static SatCompany FillSatCompany(FiscalCompany company)
        {
            var satCompany = new SatCompany
            {
                Cnpj = company.Cnpj,
                Address = company.Address,
                BusinessName = company.Name,
                FantasyName = company.TradingName,
                Ie = company.StateRegistration,
                Im = company.MunicipalRegistration
            };
            return satCompany;
        }
        /// <summary>
        /// Builds one SatProduct per sale item, in the same order, and simpleNational decides which
        /// ICMS field carries the rule's CST code.
        /// </summary>
        public static System.Collections.Generic.List<SatProduct> FillSatProducts(System.Collections.Generic.List<FiscalSaleItem> product, bool simpleNational)
        {
            var satProducts = product.Select(n => new SatProduct
            {
                AdditionalInformation = "",
                BarCode = n.ProductBarCode,
                CestCode = n.CestCode,
                Cfop = n.FiscalRule.CfopCode,
                CofinsAliquotPercentual = (decimal)(n.FiscalRule.CofinsAliquot ?? 0),
                CofinsAliquotValue = n.FiscalRule.CofinsAliquot == null ? 0 : System.Math.Round((decimal)n.FiscalRule.CofinsAliquot.Value / 100 * (decimal)n.TotalValue, 4),
                Description = n.Name,
                Quantity = (decimal)n.Quantity,
                Unity = n.ProductUnitAcronym,
                UnitaryValue = (decimal)n.SellValue,
                RoundingIndicator = SatRoundingRule.Item,
                NcmCode = n.NcmCode,
                CofinsBaseValue = (decimal)n.TotalValue,
                PisBaseValue = (decimal)n.TotalValue,
                IcmsCstCode = simpleNational ? null : n.FiscalRule.CstIcmsCode,
                CofinsCstCode = n.FiscalRule.CstCofinsCode,
                PisCstCode = n.FiscalRule.CstPisCode,
                IcmsAliquotPercentual = (decimal)(n.FiscalRule?.IcmsAliquot ?? 0),
                IcmsOriginCode = n.FiscalRule.FiscalScenarioCstOriginCode,
                IcmsCsosnCode = simpleNational == true ? n.FiscalRule.CstIcmsCode : null,
                PisAliquotPercentual = (decimal)(n.FiscalRule?.PisAliquot ?? 0),
                PisAliquotValue = n.FiscalRule?.PisAliquot == null ? 0 : System.Math.Round((decimal)n.FiscalRule.PisAliquot.Value / 100 * (decimal)n.TotalValue, 4),
                Gtin = GtinValidator.GtinValidation(n.ProductBarCode),
                DiscountValue = (decimal)n.DiscountValue,
                IncreasedValue = (decimal)n.AdditionValue,
            }).ToList();
            return satProducts;
        }
        /// <summary>
        /// A null consumer yields an empty SatConsumer, so the sale still carries a consumer
        /// object, just without a name or document.
        /// </summary>
        public static SatConsumer FillSatConsumer(FiscalConsumer consumer)
        {
            var consumerCpf = new SatConsumer();
            if (consumer == null)
            {
                return consumerCpf;
            }
            consumerCpf.Name = consumer.Name;
            // Length decides the document type: an 18-character formatted CNPJ goes to Cnpj, a
            // 14-character formatted CPF goes to Cpf, and a null document leaves both null.
            consumerCpf.Cnpj = consumer.CpfCnpj?.Length > 14 ? consumer.CpfCnpj : null;
            consumerCpf.Cpf = consumer.CpfCnpj?.Length <= 14 ? consumer.CpfCnpj : null;
            return consumerCpf;
        }
        public static System.Collections.Generic.List<SatPayment> FillSatPayments(System.Collections.Generic.List<FiscalPayments> payments)
        {
            // Keeps each payment's value, always leaves the card administrator code null, and
            // takes the method from the description through PaymentCode.
            var listSatPayments = payments.Select(n => new SatPayment
            {
                Value = n.Value,
                CardAdmininistratorCode = null,
                Method = PaymentCode(n.Description),
            }).ToList();
            return listSatPayments;
        }
        public static SatTotal FillSatTotal(FiscalTotal fiscalTotal)
        {
            // Only the discount and the addition are carried over, and the tax value is set to
            // zero here.
            var total = new SatTotal
            {
                DiscountValue = (decimal)fiscalTotal.DiscountValue,
                IncreasedValue = (decimal)fiscalTotal.AdditionValue,
                TaxValue = decimal.Zero                
            };
            return total;
        }
        /// <summary>
        /// Matches the upper-cased description against fixed names and accepts underscore, space
        /// and "DE" variants, so "Cartao de Credito" maps to CreditCard; anything unmatched becomes
        /// Other.
        /// </summary>
        public static SatPaymentMethod PaymentCode(string paymentName)
        {
            switch (paymentName.ToUpper())
            {
                case "DINHEIRO":
                    return SatPaymentMethod.Cash;
                case "CHEQUE":
                    return SatPaymentMethod.Check;
                case "CARTAO_CREDITO":
                case "CARTAO CREDITO":
                case "CARTAO DE CREDITO":
                    return SatPaymentMethod.CreditCard;
                case "CARTAO_DEBITO":
                case "CARTAO DEBITO":
                case "CARTAO DE DEBITO":
                    return SatPaymentMethod.DebitCard;
                case "CREDITO_LOJA":
                case "CREDITO LOJA":
                    return SatPaymentMethod.StoreCredit;
                case "VALE_ALIMENTACAO":
                case "VALE ALIMENTACAO":
                    return SatPaymentMethod.FoodVoucher;
                case "VALE_REFEICAO":
                case "VALE REFEICAO":
                    return SatPaymentMethod.MealVoucher;
                case "VALE_PRESENTE":
                case "VALE PRESENTE":
                    return SatPaymentMethod.GiftVoucher;
                case "VALE_COMBUSTIVEL":
                case "VALE COMBUSTIVEL":
                    return SatPaymentMethod.FuelVoucher;
                default:
                    return SatPaymentMethod.Other;
            }
        }
    }
}

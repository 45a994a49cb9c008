/*
 * Supplies the sample request body shown in Swagger for the cancel operation: one cash-paid
 * delivery order with a single item line. The object is a DeliveryPrintOrderRequest. Neither that
 * subclass nor the cancel one adds members to DeliveryOrderRequest, so the sample has the same
 * fields.
 */
using Draberix.Delivery.Ifood.API.Request;
using Swashbuckle.Examples;
using System;
using System.Collections.Generic;

namespace Draberix.Delivery.Ifood.API.Swagger
{
    public class DeliveryCancelOrderRequestModelExample : IExamplesProvider
    {

        public virtual object GetExamples()
        {
            // Read fresh on every call and converted to UTC, so EmissionDate and EmissionTime hold
            // the same current instant.
            DateTime now = DateTime.Now.ToUniversalTime();

            var deliveryOrderPrintRequest = new DeliveryPrintOrderRequest()
            {
                IFoodCode = "0000000000000001",
                IFoodShortCode = "0000000000000001",
                EmissionDate = now,
                Observation = "item(3),desc(0),taxa(10),total(25),pago(50)",
                Status = "CONFIRMED",
                EmissionTime = now,
                TotalValue = 15,
                ZoneCode = 0,
                DeliveryFeeValue = 0,
                Type = "DELIVERY",
                DeliveryManCode = 0,
                Client = new DeliveryOrderClientRequest()
                {
                    RAZAOSOCIAL = "RAZAO SOCIAL DE TESTE",
                    FANTASIA = "FANTASIA DE TESTE",
                    ENDERECO = "ENDEREÇO DE TESTE",
                    NRCASA = "123",
                    EMAIL = "EMAIL@TESTE.COM",
                    CEP = "12345-678",
                    BAIRRO = "BAIRRO DE TESTE",
                    CIDADE = "SOROCABA",
                    ESTADO = "SP",
                    CELULAR = "0800 007 0110 ID: 99999999",
                    CODCLI_IFOOD = "19861629",
                },
                Items = new List<DeliveryOrderItemRequest>()
                {
                    new DeliveryOrderItemRequest()
                    {
                        // Quantity 3 at SellPrice 5 gives 15, matching the order TotalValue. The
                        // line's own TotalValue is left unset and stays 0.
                        BarCode = "2",
                        Quantity = 3,
                        SellPrice = 5,
                        Observation = "COM OBSERVAÇÃO",
                    }
                },
                DeliveryOrderPaymentsRequest = new List<DeliveryOrderPaymentRequest>()
                {
                    new DeliveryOrderPaymentRequest()
                    {
                        // Value 15 equals the order total and TotalPaid 20 exceeds it by 5.
                        // IsOnlinePayment is not set, so it stays null.
                        Name =  "DINHEIRO",
                        Value = 15,
                        TotalPaid = 20
                    }
                },
            };

            return deliveryOrderPrintRequest;
        }
    }
}

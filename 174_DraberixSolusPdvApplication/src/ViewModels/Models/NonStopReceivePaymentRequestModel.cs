/*
 * Request shape with lower-case names: cdNSU, token, placaVeiculo, sticker, dataEntrada and
 * dataSaida DateTime values, and a double valorTransacao.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class NonStopReceivePaymentRequestModel
    {
        public string cdNSU { get; set; }
        public DateTime dataEntrada { get; set; }
        public DateTime dataSaida { get; set; }
        public string token { get; set; }
        public string placaVeiculo { get; set; }
        public string sticker { get; set; }
        public double valorTransacao { get; set; }
    }
}

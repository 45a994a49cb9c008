/*
 * Flat response with Dispositivo, Placa, Token, Mensagem, a Pdv number and CodigoRetorno; the int
 * fields stay zero when not set.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class NonStopPrePaymentResponseModel
    {
        public string Dispositivo { get; set; }
        public string Placa { get; set; }
        public int Pdv { get; set; }
        public string Token { get; set; }
        public string Mensagem { get; set; }
        public int CodigoRetorno { get; set; }
    }
}

/*
 * Carries the customer data of a delivery order as plain string properties with no checks or
 * conversion, so even values such as the house number, postal code and phone keep whatever format
 * the caller sends.
 */
namespace Draberix.Delivery.Ifood.API.Request
{
    public class DeliveryOrderClientRequest
    {
        public string RAZAOSOCIAL { get; set; }
        public string FANTASIA { get; set; }
        public string ENDERECO { get; set; }
        public string NRCASA { get; set; }
        public string EMAIL { get; set; }
        public string CEP { get; set; }
        public string BAIRRO { get; set; }
        public string CIDADE { get; set; }
        public string ESTADO { get; set; }
        public string CELULAR { get; set; }
        public string CODCLI_IFOOD { get; set; }
        public string DOCCLI_IFOOD {get;set;}
        public string COMPLEMENTO { get; set; }
    }
}

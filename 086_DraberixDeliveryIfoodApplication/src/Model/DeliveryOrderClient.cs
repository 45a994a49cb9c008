/*
 * Client data reached through DeliveryOrder.Client. Every member is a string, so values such as
 * CEP keep leading zeros and formatting, and nothing here validates them.
 */
namespace Draberix.Delivery.Ifood.Application.Model
{
    public class DeliveryOrderClient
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
        public string DOCCLI_IFOOD { get; set; }
        public string COMPLEMENTO { get; set; }
    }
}

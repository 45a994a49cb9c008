/*
 * Pairs an integer code with a description string, as plain data.
 */
namespace Draberix.Delivery.Ifood.Application.Model
{
    public class CdFormaPgto
    {
        public int CODFORMA { get; set; }
        public string DESCRICAO { get; set; }
    }
}

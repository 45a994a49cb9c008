/*
 * A numbered message: Codigo pairs with its Mensagem text.
 */
namespace Draberix.Automacao.ECF
{
    public class MensagemIF
    {
        public int Codigo { get; set; }
        public string Mensagem { get; set; }
    }
}

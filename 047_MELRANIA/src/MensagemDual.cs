/*
 * Pairs a numeric status code with its readable message text.
 */
namespace MELRANIA
{
    public class MensagemDual
    {
        public int Codigo { get; set; }
        public string Mensagem { get; set; }
    }
}

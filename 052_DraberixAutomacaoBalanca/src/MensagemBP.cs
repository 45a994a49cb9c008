/*
 * A numeric result code paired with its text, as built by RetornoBP.RetornaMensagem.
 */
namespace Draberix.Automacao.Balanca
{
    public class MensagemBP
    {
        public int Codigo { get; set; }
        public string Mensagem { get; set; }
    }
}

/*
 * Pairs a cancellation reason's text with its id.
 */
namespace PDV.BL.Classes
{
    public class JustificativasCancelamento
    {
        public string justificativa_descricao { get; set; }
        public int idJustificativaCancelamento { get; set; }

        /// <summary>
        /// Starts with an empty text, not null, and id 0.
        /// </summary>
        public JustificativasCancelamento()
        {
            justificativa_descricao = "";
            idJustificativaCancelamento = 0;
        }
    }
}

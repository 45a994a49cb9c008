namespace Draberix.Automacao.Dual.Tanca
{
    /// <summary>
    /// Tanca TP-650: impressora ESC/POS; a base DUAL não lhe envia o ESC @ antes dos textos (marca "Tanca650").
    /// </summary>
    public class TC650 : EscPos.ESCPOS
    {
        public TC650()
        {
            DUAL.marca = "Tanca650";
        }
    }
}

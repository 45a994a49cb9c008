namespace Draberix.Automacao.Dual.Tanca
{
    /// <summary>
    /// Tanca TP-825: impressora ESC/POS, sem comandos próprios além dos do ESCPOS.
    /// </summary>
    public class TC825 : EscPos.ESCPOS
    {
        public TC825()
        {
            DUAL.marca = "Tanca";
        }
    }
}

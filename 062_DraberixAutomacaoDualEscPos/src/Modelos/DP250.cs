namespace Draberix.Automacao.Dual.Dimep
{
    /// <summary>
    /// Dimep DP-250: impressora ESC/POS, sem comandos próprios além dos do ESCPOS.
    /// </summary>
    public class DP250 : EscPos.ESCPOS
    {
        public DP250()
        {
            DUAL.marca = "Dimep";
        }
    }
}

namespace Draberix.Automacao.Dual.Dascom
{
    /// <summary>
    /// Dascom DT-230: impressora ESC/POS, sem comandos próprios além dos do ESCPOS.
    /// </summary>
    public class DT230 : EscPos.ESCPOS
    {
        public DT230()
        {
            DUAL.marca = "Dascom";
        }
    }
}

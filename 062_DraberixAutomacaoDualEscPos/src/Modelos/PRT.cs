namespace Draberix.Automacao.Dual.Perto
{
    /// <summary>
    /// Perto PRT-100: impressora ESC/POS, sem comandos próprios além dos do ESCPOS.
    /// </summary>
    public class PRT : EscPos.ESCPOS
    {
        public PRT()
        {
            DUAL.marca = "Perto";
        }
    }
}

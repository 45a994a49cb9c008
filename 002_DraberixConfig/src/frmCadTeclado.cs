namespace Draberix.Config
{
    /// <summary>Teclado (CDTECLADO): the columns its register lists.</summary>
    public class frmCadTeclado : frmCadTabela
    {
        public frmCadTeclado()
            : base("Teclado", "CDTECLADO", "CODTECLADO",
                   new[] { "NOMETECLADO" },
                   new[] { "Descrição" })
        {
        }
    }
}

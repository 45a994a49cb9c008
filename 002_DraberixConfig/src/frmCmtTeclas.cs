namespace Draberix.Config
{
    /// <summary>Tecla (CMTTECLAS): the columns its register lists.</summary>
    public class frmCmtTeclas : frmCadTabela
    {
        public frmCmtTeclas()
            : base("Tecla", "CMTTECLAS", "CODTECLA",
                   new[] { "DESCRICAO" },
                   new[] { "Descrição" })
        {
        }
    }
}

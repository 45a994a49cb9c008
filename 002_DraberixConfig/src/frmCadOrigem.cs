namespace Draberix.Config
{
    /// <summary>Origem (CDORIGEM): the columns its register lists.</summary>
    public class frmCadOrigem : frmCadTabela
    {
        public frmCadOrigem()
            : base("Origem", "CDORIGEM", "IDCDORIGEM",
                   new[] { "DESCRICAO", "INATIVO" },
                   new[] { "Descrição", "Inativo (S/N)" })
        {
        }
    }
}

namespace Draberix.Config
{
    /// <summary>TEF (CDTEF): the columns its register lists.</summary>
    public class frmCadTef : frmCadTabela
    {
        public frmCadTef()
            : base("TEF", "CDTEF", "IDTEF",
                   new[] { "DESCRICAO", "INSTALADO" },
                   new[] { "Descrição", "Instalado (S/N)" })
        {
        }
    }
}

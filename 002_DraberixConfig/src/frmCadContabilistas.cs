/*
 * Register of accountants: hands frmCadTabela the CDCONTABILISTAS table, its IDCONTABILISTA key
 * and five columns with their labels, one text box each.
 */
namespace Draberix.Config
{
    /// <summary>Contabilista (CDCONTABILISTAS): the columns its register lists.</summary>
    public class frmCadContabilistas : frmCadTabela
    {
        public frmCadContabilistas()
            : base("Contabilista", "CDCONTABILISTAS", "IDCONTABILISTA",
                   new[] { "DESCRICAO", "CRC", "CPF", "CNPJ", "INATIVO" },
                   new[] { "Nome", "CRC", "CPF", "CNPJ", "Inativo (S/N)" })
        {
        }
    }
}

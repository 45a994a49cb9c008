/*
 * ECF register: frmCadTabela edits CDECFS rows keyed by IDECF through five labelled text boxes,
 * from brand to the inactive flag, so MARCA is the field that must be filled.
 */
namespace Draberix.Config
{
    /// <summary>ECF (CDECFS): the columns its register lists.</summary>
    public class frmCadEcf : frmCadTabela
    {
        public frmCadEcf()
            : base("ECF", "CDECFS", "IDECF",
                   new[] { "MARCA", "MODELO", "NUMECF", "NUMSERIE", "INATIVO" },
                   new[] { "Marca", "Modelo", "Núm. ECF", "Núm. série", "Inativo (S/N)" })
        {
        }
    }
}

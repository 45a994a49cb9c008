/*
 * Work shift register: frmCadTabela edits CDTURNOTRABALHO rows keyed by IDCDTURNOTRABALHO; the
 * periods are typed as hh:mm text, and the description must be filled.
 */
namespace Draberix.Config
{
    /// <summary>Turno de trabalho (CDTURNOTRABALHO): the columns its register lists.</summary>
    public class frmCadTurnoTrabalho : frmCadTabela
    {
        public frmCadTurnoTrabalho()
            : base("Turno de trabalho", "CDTURNOTRABALHO", "IDCDTURNOTRABALHO",
                   new[] { "DESCRICAO", "HRPERIODODE", "HRPERIODOATE", "INATIVO" },
                   new[] { "Descrição", "Período de (hh:mm)", "Período até (hh:mm)", "Inativo (S/N)" })
        {
        }
    }
}

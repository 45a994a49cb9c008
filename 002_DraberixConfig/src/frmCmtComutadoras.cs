/*
 * Switch register: frmCadTabela edits CMTCOMUTADORAS rows keyed by CODCOMUTADORA through two
 * boxes, so SCHEDULE is the field required before saving.
 */
namespace Draberix.Config
{
    /// <summary>Comutadora (CMTCOMUTADORAS): the columns its register lists.</summary>
    public class frmCmtComutadoras : frmCadTabela
    {
        public frmCmtComutadoras()
            : base("Comutadora", "CMTCOMUTADORAS", "CODCOMUTADORA",
                   new[] { "SCHEDULE", "DELAYRETORNO" },
                   new[] { "Schedule", "Delay de retorno" })
        {
        }
    }
}

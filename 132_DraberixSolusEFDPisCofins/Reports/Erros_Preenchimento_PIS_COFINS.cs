using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Draberix.Solus.EFD.PisCofins.Relatorios
{
    /// <summary>
    /// Fill errors of the PIS/COFINS validation (GeradorSped, ucValidaCadBase): lists the rows of the data set "DBSolus"
    /// (TIPO, ID, NOME, CAMPOSINVALIDO, NOMECOLUNAS) that Reports.Exibir hands to the data source of that name.
    /// </summary>
    public class Erros_Preenchimento_PIS_COFINS : StiReport
    {
        public Erros_Preenchimento_PIS_COFINS()
        {
            DataSources.Add(new StiDataSource("DBSolus"));
        }
    }
}

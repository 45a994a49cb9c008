using Draberix.Database;

namespace Draberix.Config
{
    /// <summary>SAT unit (CAD_SAT); the cloud connection it is opened with is the one the SAT register looked up.</summary>
    public class frmCadSat : frmCadTabela
    {
        private readonly DatabaseConnection conn;

        public frmCadSat(DatabaseConnection aConn)
            : base("SAT", "CAD_SAT", "ID_SAT",
                   new[] { "MARCA", "MODELO", "MODO_SAT", "COD_ATIVACAO", "NUM_SERIE", "IT_SAT", "INATIVO" },
                   new[] { "Marca", "Modelo", "Modo", "Código de ativação", "Núm. série", "Interpretador", "Inativo (0/1)" })
        {
            conn = aConn;
        }
    }
}

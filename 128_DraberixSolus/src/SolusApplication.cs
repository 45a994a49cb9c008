using Draberix.Database;
using Draberix.Solus.Requirements;

namespace Draberix.Solus
{
    /// <summary>
    /// Start checks of the Solus programs: the system prerequisites (146) must be met before the program opens.
    /// </summary>
    public static class SolusApplication
    {
        public static bool VerificarPreRequisitoSistema(DatabaseConnection db)
        {
            return new RequisitoSistema(db).ChecarRequisitoAtendido();
        }
    }
}

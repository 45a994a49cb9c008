/*
 * Wraps a Draberix database connection by passing it to the Dados base.
 */
namespace DRABERIX.NFe2
{
    public class DbNFe : Dados
    {

        public DbNFe(Draberix.Database.DatabaseConnection adb)
            : base(adb)
        {
        }
    }    
}

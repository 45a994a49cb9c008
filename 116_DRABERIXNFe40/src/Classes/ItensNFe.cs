/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace DRABERIX.NFe40.Classes
{
    public class ItensNFe
    {

        public ItensNFe()
        {

        }
    }
}

/*
 * Holds only a tax situation code and cofinsId, with no amounts.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosCofinsNT
    {
        public string codSituacaoTributaria;
        public int cofinsId;
    }
}

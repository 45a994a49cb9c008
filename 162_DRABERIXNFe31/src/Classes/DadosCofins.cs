/*
 * Holds one reference for each COFINS group (Aliq, Qtde, NT and Outr), each null until set, next
 * to cofinsId and impostoId.
 */
namespace DRABERIX.NFe31.Classes
{
    public class DadosCofins
    {
        public int cofinsId;
        public int impostoId;
        public DadosCofinsAliq cofinsAliq;
        public DadosCofinsQtde cofinsQtde;
        public DadosCofinsNT cofinsNt;
        public DadosCofinsOutr cofinsOutr;
    }
}

/*
 * Per-item tax container linking the ICMS, PIS, COFINS and ISSQN groups, plus the PIS and COFINS
 * substitution groups.
 */
using Draberix.Framework.Core;

namespace Draberix.Automacao.SAT.Estrutura
{
    public class Imposto
    {
        public string vItem12741;
        public ICMS ICMS;
        public PIS PIS;
        public PISST PISST;
        public COFINS COFINS;
        public ISSQN ISSQN;
        public COFINSST COFINSST;
    }
}

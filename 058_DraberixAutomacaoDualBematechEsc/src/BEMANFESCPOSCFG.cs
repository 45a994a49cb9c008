/*
 * Reuses the Daruma ESC/POS configuration but hides FontePequena so that it always reads 63 and
 * ignores assignments.
 */
using Draberix.Automacao.Dual.BematechEscPos;
using Draberix.Automacao.Dual.DarumaEscPos;
using Draberix.Automacao.Dual.Structs;

namespace Draberix.Automacao.Dual.BematechEscPos
{
    public class BEMANFESCPOSCFG : DARUMAESCPOSCFG, ICFGDUAL
    {
        public new int FontePequena { get => 63; set { } }
    }
}

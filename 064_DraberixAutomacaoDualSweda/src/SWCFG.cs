/*
 * Supplies the font part of ICFGDUAL as constants: small is 56, normal is 40 and large is 20, so
 * the smaller font gets the larger number.
 */
using Draberix.Automacao.Dual.Structs;

namespace Draberix.Automacao.Dual.Sweda
{
    public partial class SWCFG : ICFGDUAL
    {
        #region Fontes
        public int FontePequena
        {
            get { return 56; }
        }

        public int FonteNormal
        {
            get { return 40; }
        }

        public int FonteGrande
        {
            get { return 20; }
        }

        #endregion
    }
}

/*
 * Computes a reduced tax base: a reduction rate in percent is applied to the full base, and the
 * result is subtracted from it. Both derived values are recomputed on every read from the two
 * settable inputs, so changing either input updates them at once.
 */
using System;
using Draberix.Framework.Data;
using Draberix.Framework.Core;

namespace Draberix.Solus.GT
{
    public class MdTributoIcmsReducao
    {
        /// <summary>
        /// Leaving AliquotaReducao at its default of 0 makes VlrBase equal VlrBaseIntegral.
        /// </summary>
        public MdTributoIcmsReducao(decimal VlrBaseIntegral, decimal AliquotaReducao = 0)
        {
            this.AliquotaReducao = AliquotaReducao;
            this.VlrBaseIntegral = VlrBaseIntegral;
        }

        private decimal aliquotaReducao;
        public decimal AliquotaReducao
        {
            get
            {
                return aliquotaReducao;
            }
            set
            {
                aliquotaReducao = value;
            }
        }

        private decimal vlrBaseIntegral;
        public decimal VlrBaseIntegral
        {
            get
            {
                return vlrBaseIntegral;
            }
            set
            {
                vlrBaseIntegral = value;
            }
        }

        public decimal VlrBase
        {
            get
            {
                decimal tmp = VlrBaseIntegral - VlrReducaoBase;
                return tmp;
            }
        }

        public decimal VlrReducaoBase
        {
            get
            {
                // The reduction is rounded to two decimals with the AwayFromZero rule before
                // VlrBase subtracts it. For example, a base of 150.55 at 12.5 gives 18.81875, kept
                // as 18.82, which leaves a VlrBase of 131.73.
                decimal vlr = VlrBaseIntegral * AliquotaReducao / 100;
                vlr = vlr.ToDecimal(2, RoundingRule.AwayFromZero);
                return vlr;
            }
        }
    }
}

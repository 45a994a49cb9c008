/*
 * Holds one consolidated PIS or COFINS row for a C405 record; tipo says which half is filled, and
 * CST 03 or 04 rows set the quantity fields while leaving base and percentage null.
 */
using System;

namespace Draberix.Solus.EFD.PisCofins
{
    internal class RalmefenItemMapaResumo
    {
        /// <summary>
        /// Restarts at 1 for each tax type within one call.
        /// </summary>
        public int PK;
        public int FK;
        public string CST_PIS;
        public Decimal? VL_BC_PIS;
        public Decimal? ALIQ_PIS;
        public Decimal VL_PIS;
        public Decimal? ALIQ_PIS_QUANT;
        public Decimal? QUANT_BC_PIS;
        public Decimal? BASEPIS_SEM_ICMS;
        public Decimal? VLRPIS_SEM_ICMS;

        public string CST_COFINS;
        public Decimal? VL_BC_COFINS;
        public Decimal? ALIQ_COFINS;
        public Decimal VL_COFINS;
        public Decimal? ALIQ_COFINS_QUANT;
        public Decimal? QUANT_BC_COFINS;
        public Decimal? BASECOFINS_SEM_ICMS;
        public Decimal? VLRCOFINS_SEM_ICMS;

        public Decimal VL_ITEM;
        public string COD_ITEM;
        public string COD_CTA;
        public CSTTipoPisCofins tipo;
    }
}

/*
 * Discount and surcharge kinds 0 to 3, by value or by percent; ADARE and ADDES alias the two
 * by-value kinds.
 */
using System;

namespace Draberix.Automacao.SAT
{
    [Serializable()]
    public enum IAD_SAT:int
    {
        ACRESCVLR   = 3,
        ACRESCPERC  = 2,
        DESCVLR     = 1,
        DESCPERC    = 0      ,
        ADARE       = ACRESCVLR,
        ADDES       = DESCVLR
    }
}

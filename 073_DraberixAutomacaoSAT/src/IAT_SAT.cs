/*
 * Rounding is 0 and truncation is 1, each with an alias; IATAplicativo and IATContraCertificadora
 * reuse those same two values.
 */
using System;

namespace Draberix.Automacao.SAT
{
    [Serializable()]
    public enum IAT_SAT
    {
        Arredondamento = 0, 
        Truncamento = 1, 
        ATARR = Arredondamento,
        ATTES = Truncamento,
        IATAplicativo = 0,
        IATContraCertificadora = 1,
    }
}

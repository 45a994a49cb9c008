using System;

namespace Draberix.Controls
{
    /// <summary>
    /// A narrower column type set than enmDraberixTypeColumn, lacking STATUS and COD; members are
    /// not interchangeable by value.
    /// </summary>
    public enum talsatorTypeColumn
    {
        String,
        Int,
        Decimal,
        Date,
        Time,
        DateTime
    }
}

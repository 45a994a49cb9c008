using System;

namespace Draberix.Controls
{ 
/// <summary>
    /// Indica aonde deve ser aplicado o texto pdrão
    /// </summary>
public enum enmAutoTypeValue
{
    /// <summary>
    /// Normal is value zero, so a field left unassigned means no automatic typing.
    /// </summary>
    Normal,
    Int,
    Decimal,
    Date,
    Letter
}
}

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
    Letter,
    DateTime,
    // Names other screens use for the same value types.
    None = Normal, tvString = Normal,
    Integer = Int, Inteiro = Int, Int16 = Int, tvInteger = Int, AsInteger = Int, AutoInteger = Int, cAT_ID = Int,
    OnlyNumbers = Int, Zeros = Int,
    Cash = Decimal, Currency = Decimal, Double_2Decimal_3Digits = Decimal, InsertFormatValue2Decimals = Decimal,
    Quantidade = Decimal, atNumeric = Decimal,
    AsDateTime = DateTime, AutoDateTime = DateTime,
    UpperCase = Letter
}
}

namespace Draberix.Controls
{
    /// <summary>
    /// Enumerador  dos tipos dos dados possíveis na tabela do banco de dados
    /// </summary>
    public enum enmDraberixTypeColumn
    {
        STRING,
        INT,
        DECIMAL,
        DATE,
        TIME,
        DATETIME,
        /// <summary>
        /// STATUS and COD have no counterpart in talsatorTypeColumn, so conversions between the two
        /// enums cannot map them.
        /// </summary>
        STATUS,
        COD,
        // Names other screens use for the same column types.
        NORMAL = STRING, Text = STRING,
        INTEGER = INT,
        NUMERIC = DECIMAL, Decimal = DECIMAL,
        Boolean = STATUS
    }
}

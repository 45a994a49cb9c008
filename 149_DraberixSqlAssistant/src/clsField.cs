/*
 * Holds one column name and its value, already rendered as SQL literal text by AddField.
 */
using System;

namespace Draberix.Sql_Assistant
{
    class clsField
    {
        public String strFieldName = "";
        public String strFieldValue = "";

        public clsField(String aFieldName, String aFieldValue)
        {
            strFieldName = aFieldName;
            strFieldValue = aFieldValue;
        }
    }
}

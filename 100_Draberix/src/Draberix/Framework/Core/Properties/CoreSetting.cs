/*
 * Holds the conversion and formatting switches as plain properties; the constructor fills them
 * from fixed values and nothing is read from or written to storage.
 */
using System;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core.Properties
{
    /// <summary>
    /// Conversion and formatting switches read through Globals.Settings by ConvertType and
    /// StringFormatter. Load sets fixed defaults, as IOSetting does.
    /// </summary>
    [DraberixTestAssemblySetting]
    [Serializable]
    public class CoreSetting : ISetting
    {
        public CoreSetting()
        {
            // Construction always ends with every property set, because Load only assigns
            // constants; any exception is swallowed by TryLoad.
            TryLoad();
        }

        public bool TryLoad()
        {
            try
            {
                Load();
                return true;
            }
            catch (Exception)
            {
                // Failure is reported only as false, with the exception dropped.
                return false;
            }
        }

        public void Load()
        {
            // DecimalHelper.CalcValue's short overload passes ToEven explicitly, so this rule does
            // not reach it.
            ROUND_RULE = RoundingRule.AwayFromZero;
            DOUBLE_DEC_PLACES = 2;
            REAL_DEC_PLACES = 2;
            FORMAT_IGNORE_CASE_SENSITIVE = true;
            FORMAT_STRING_PADDING_ALIGNMENT = FillingAlignment.ToRight;
            FORMAT_PADDING_FILL_CHARACTER = ' ';
            STRING_HORIZONTAL_ALIGNMENT = HorizontalAlignment.Left;
            CONV_BOOL_RULE = BooleanRule.NumberOtherThanZeroIsTrue;
            // All entries are upper case, and a plain "1" sits among the word forms.
            CONV_STRING_TO_BOOL_TRUE = new string[] { "TRUE", "T", "S", "SIM", "Y", "YES", "V", "VERDADEIRO", "1" };
            CONV_BOOL_TRUE_TO_STRING = "S";
            CONV_BOOL_FALSE_TO_STRING = "N";
            CONV_BOOL_TRUE_TO_CHAR = 'S';
            CONV_BOOL_FALSE_TO_CHAR = 'N';
            // True maps to the earliest DateTime and false to the latest, not to any real date.
            CONV_BOOL_TRUE_TO_DATETIME = DateTime.MinValue;
            CONV_BOOL_FALSE_TO_DATETIME = DateTime.MaxValue;
            // Positioned against CONV_STRINGS_CHAR_TO_CHAR entry by entry: TRUE and SIM sit beside
            // S, FALSE and NAO beside N; keeping both arrays the same length keeps that pairing.
            CONV_STRINGS_TO_CHAR = new string[] { "TRUE", "FALSE", "SIM", "NAO" };
            CONV_STRINGS_CHAR_TO_CHAR = new string[] { "S", "N", "S", "N" };
            // The CONV_TYPE_TO_ values are neutral ones: false, a space, zeros, DateTime.MinValue
            // and the empty string.
            CONV_TYPE_TO_BOOL = false;
            CONV_TYPE_TO_CHAR = ' ';
            CONV_TYPE_TO_FLOAT = 0;
            CONV_TYPE_TO_INT16 = 0;
            CONV_TYPE_TO_INT32 = 0;
            CONV_TYPE_TO_INT64 = 0;
            CONV_TYPE_TO_DOUBLE = 0;
            CONV_TYPE_TO_DECIMAL = 0;
            CONV_TYPE_TO_DATETIME = DateTime.MinValue;
            CONV_TYPE_TO_STRING = string.Empty;
        }

        /// <summary>
        /// Always reports success since Save writes nothing; changed values last only for the life
        /// of this instance.
        /// </summary>
        public bool TrySave()
        {
            return true;
        }

        public void Save()
        {
        }

        public RoundingRule ROUND_RULE { get; set; }
        public int DOUBLE_DEC_PLACES { get; set; }
        public int REAL_DEC_PLACES { get; set; }
        public bool FORMAT_IGNORE_CASE_SENSITIVE { get; set; }
        public FillingAlignment FORMAT_STRING_PADDING_ALIGNMENT { get; set; }
        public char FORMAT_PADDING_FILL_CHARACTER { get; set; }
        public HorizontalAlignment STRING_HORIZONTAL_ALIGNMENT { get; set; }
        public BooleanRule CONV_BOOL_RULE { get; set; }
        public string[] CONV_STRING_TO_BOOL_TRUE { get; set; }
        public string CONV_BOOL_TRUE_TO_STRING { get; set; }
        public string CONV_BOOL_FALSE_TO_STRING { get; set; }
        public char CONV_BOOL_TRUE_TO_CHAR { get; set; }
        public char CONV_BOOL_FALSE_TO_CHAR { get; set; }
        public DateTime CONV_BOOL_TRUE_TO_DATETIME { get; set; }
        public DateTime CONV_BOOL_FALSE_TO_DATETIME { get; set; }
        public string[] CONV_STRINGS_TO_CHAR { get; set; }
        public string[] CONV_STRINGS_CHAR_TO_CHAR { get; set; }
        public bool CONV_TYPE_TO_BOOL { get; set; }
        public char CONV_TYPE_TO_CHAR { get; set; }
        public float CONV_TYPE_TO_FLOAT { get; set; }
        public short CONV_TYPE_TO_INT16 { get; set; }
        public int CONV_TYPE_TO_INT32 { get; set; }
        public long CONV_TYPE_TO_INT64 { get; set; }
        public double CONV_TYPE_TO_DOUBLE { get; set; }
        public decimal CONV_TYPE_TO_DECIMAL { get; set; }
        public DateTime CONV_TYPE_TO_DATETIME { get; set; }
        public string CONV_TYPE_TO_STRING { get; set; }
    }
}

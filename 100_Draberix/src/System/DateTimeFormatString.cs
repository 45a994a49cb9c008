using System.Collections.Generic;
using Draberix.Framework.Core;

namespace System
{
    /// <summary>
    /// Format type enumeration used to determine the final
    /// format of the string date time used as a data mask.
    /// </summary>
    public enum DateTimeFormatType
    {
        /// <summary>
        /// Zero value of the enum. GetFormatString returns an empty string for it, and the string
        /// overload never returns it.
        /// </summary>
        None,
        /// <summary>
        /// Short date format, includes day, month and year
        /// </summary>
        Date,
        /// <summary>
        /// The 24 hour time format, includes day, month and year
        /// </summary>
        DateTime,
        /// <summary>
        /// The 24 hour short time format, includes day, month and year
        /// </summary>
        ShortDateTime,
        /// <summary>
        /// Short format of the 24 hour time, includes only hours
        /// and minutes
        /// </summary>
        ShortTime,
        /// <summary>
        /// The 24 hour time format, includes only the hours,
        /// minutes and seconds
        /// </summary>
        Time
    }

    /// <summary>
    /// Extended class of the DateTime class.
    /// </summary>
    public static class DateTimeFormatString
    {
        #region Fields and properties

        /// <summary>
        /// Format string for the short dtae format,
        /// which includes the days, month and year.
        /// </summary>
        public static string Date = "{0:dd/MM/yyyy}";
        /// <summary>
        /// Format string the 24 hour time format,
        /// which includes the hours, minutes and seconds.
        /// </summary>
        public static string Time = "{0:HH:mm:ss}";
        /// <summary>
        /// Format string for the short 24 hour time
        /// format, which includes the hours and minutes.
        /// </summary>
        public static string ShortTime = "{0:HH:mm}";
        /// <summary>
        /// Format string for the 24 hour time format
        /// which includes the short and long date
        /// as well as hours, minutes and seconds.
        /// </summary>
        public static string DateTime = "{0:dd/MM/yyyy HH:mm:ss}";
        /// <summary>
        /// Format string for the short 24 hour time format
        /// which includes the short format of the date
        /// as well as hours and minutes.
        /// </summary>
        public static string ShortDateTime = "{0:dd/MM/yyyy HH:mm}";

        /// <summary>
        /// List of the masked formatter objects for time.
        /// </summary>
        public static List<DateTimeFormatter> TimeFormatters = new List<DateTimeFormatter>()
        {
            new DateTimeFormatter() 
            { 
                // Static fields initialize in textual order, so the five format strings above are
                // already set when these lists are built. If these lists moved above them,
                // GetFormatString would call Replace on null and the type initializer would fail.
                Display = GetFormatString( DateTimeFormatType.ShortTime ), 
                Format = ShortTime, 
                FormatEnum = DateTimeFormatType.ShortTime 
            },
            new DateTimeFormatter() 
            { 
                Display = GetFormatString( DateTimeFormatType.Time ), 
                Format = Time, 
                FormatEnum = DateTimeFormatType.Time 
            }
        };

        /// <summary>
        /// List of the masked formatter objects for date.
        /// </summary>
        public static List<DateTimeFormatter> DateFormatters = new List<DateTimeFormatter>()
        {
            new DateTimeFormatter() 
            { 
                // Same ordering rule as TimeFormatters: this list depends on Date, ShortDateTime
                // and DateTime being assigned first.
                Display = GetFormatString( DateTimeFormatType.Date ), 
                Format = Date, 
                FormatEnum = DateTimeFormatType.Date 
            },
            new DateTimeFormatter() 
            { 
                Display = GetFormatString( DateTimeFormatType.ShortDateTime ), 
                Format = ShortDateTime, 
                FormatEnum = DateTimeFormatType.ShortDateTime 
            },
            new DateTimeFormatter() 
            { 
                Display = GetFormatString( DateTimeFormatType.DateTime ), 
                Format = DateTime, 
                FormatEnum = DateTimeFormatType.DateTime 
            }
        };

        #endregion

        #region Methods

        /// <summary>
        /// Gets the formatter string for the specified type.
        /// </summary>
        /// <param name="format_enum">Type of format.</param>
        public static string GetFormatString( DateTimeFormatType format_enum )
        {
            // The cleaned form strips the composite wrapper, so "{0:HH:mm}" becomes "HH:mm". This
            // is the pattern a mask or a ToString call expects.
            return GetFormatString( format_enum, true );
        }
        /// <summary>
        /// Obtiene el formato de cadena de texto del tipo especificado.
        /// </summary>
        /// <param name="format_enum">Tipo de formato</param>
        /// <param name="clean">Indica el formato al cual se le remiten las palabras reservadas</param>
        public static string GetFormatString( DateTimeFormatType format_enum, bool clean )
        {
            // None, or any value outside the switch, falls through and returns this empty string.
            string format = "";

            switch ( format_enum )
            {
                case DateTimeFormatType.Date:
                    // With clean false the raw "{0:dd/MM/yyyy}" is returned for string.Format.
                    // With clean true the result is "dd/MM/yyyy".
                    format = clean ? Date.Replace( "{0:", "" ).Replace( "}", "" ) : Date;
                    break;

                case DateTimeFormatType.DateTime:
                    format = clean ? DateTime.Replace( "{0:", "" ).Replace( "}", "" ) : DateTime;
                    break;

                case DateTimeFormatType.ShortDateTime:
                    format = clean ? ShortDateTime.Replace( "{0:", "" ).Replace( "}", "" ) : ShortDateTime;
                    break;

                case DateTimeFormatType.ShortTime:
                    format = clean ? ShortTime.Replace( "{0:", "" ).Replace( "}", "" ) : ShortTime;
                    break;

                case DateTimeFormatType.Time:
                    format = clean ? Time.Replace( "{0:", "" ).Replace( "}", "" ) : Time;
                    break;
            }

            return format;
        }
        /// <summary>
        /// Gets the DateTimeFormatString enum type from a string of text.
        /// </summary>
        /// <param name="format">Date time format string to be tested against.</param>
        public static DateTimeFormatType GetFormatString( string format )
        {
            // The comparison is ordinal and case sensitive, so "DD/MM/YYYY" does not match. A null
            // format throws NullReferenceException here.
            if ( format.Equals( Date.Replace( "{0:", "" ).Replace( "}", "" ) ) )
            {
                return DateTimeFormatType.Date;
            }
            else if ( format.Equals( DateTime.Replace( "{0:", "" ).Replace( "}", "" ) ) )
            {
                return DateTimeFormatType.DateTime;
            }
            else if ( format.Equals( ShortDateTime.Replace( "{0:", "" ).Replace( "}", "" ) ) )
            {
                return DateTimeFormatType.ShortDateTime;
            }
            else if ( format.Equals( ShortTime.Replace( "{0:", "" ).Replace( "}", "" ) ) )
            {
                return DateTimeFormatType.ShortTime;
            }
            else if ( format.Equals( Time.Replace( "{0:", "" ).Replace( "}", "" ) ) )
            {
                return DateTimeFormatType.Time;
            }
            else
            {
                // Unrecognised text, including the empty string returned for None, maps to
                // DateTime rather than None. A None to string to enum round trip therefore does
                // not return None.
                return DateTimeFormatType.DateTime;
            }
        }

        #endregion
    }

    /// <summary>
    /// Date time formatter class used as a string format
    /// type and as a display for comboboxes.
    /// </summary>
    public class DateTimeFormatter
    {
        /// <summary>
        /// Display for the combobox.
        /// </summary>
        public string Display { get; set; }
        /// <summary>
        /// String format for the datetime object.
        /// </summary>
        public string Format { get; set; }
        /// <summary>
        /// The datetime format enumeration type.
        /// </summary>
        public DateTimeFormatType FormatEnum { get; set; }
    }
}

/*
 * Turns a .NET value and its DbType into the text of an SQL literal for a chosen database
 * provider, so it can be written straight into a statement. StrDbValue picks one per-provider
 * formatter from the provider enum. Each formatter then switches on the DbType to choose quoting,
 * escaping, and number or date formatting. Shared private helpers hold the rules common to several
 * formatters: NumericLiteral and BooleanLiteral check that text parses and hand it back unchanged,
 * and HandleSqlServerStrDbValue doubles single quotes before ToQuoted. No state is kept between
 * calls, and a DbType a formatter has no case for comes back as null, or as the text NULL for SQL
 * Server.
 */
using Draberix.Framework.Core;
using System;
using System.Data;
using System.Globalization;

namespace Draberix.Framework.Data
{
    /// <summary>
    /// All members are static and keep no state, and the per-provider methods are public, so
    /// callers may skip StrDbValue and call one directly.
    /// </summary>
    public static class DBValue
    {
        /// <summary>
        /// The provider only chooses a group. Firebird and Interbase share StrFbValue, every Odbc
        /// entry shares StrOdbcValue, every OleDb entry shares StrOleDbValue, and Access, Oracle,
        /// Postgre and SqlServer each have their own method. Whatever the chosen formatter returns,
        /// including null, is passed back as is.
        /// </summary>
        public static string StrDbValue(DbConnectionProvider provider, DbType dbType, object value, bool isNullable)
        {
            string str = null;

            switch (provider)
            {
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.Interbase:
                    str = StrFbValue(dbType, value, isNullable);
                    break;
                case DbConnectionProvider.MySql:
                    str = StrMySqlValue(dbType, value, isNullable);
                    break;
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcOracle:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcSqlServer:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcAccess:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcVisualFoxPro:
                    str = StrOdbcValue(dbType, value, isNullable);
                    break;
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.OleDbAS400:
                case DbConnectionProvider.OleDbDB2:
                case DbConnectionProvider.OleDbDBFFoxPro:
                case DbConnectionProvider.OleDbDBMarker:
                case DbConnectionProvider.OleDbExcel:
                case DbConnectionProvider.OleDbInformix:
                case DbConnectionProvider.OleDbInterbase:
                case DbConnectionProvider.OleDbMySQL:
                case DbConnectionProvider.OleDbNetezzaDBMS:
                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.OleDbParadox:
                case DbConnectionProvider.OleDbPervasive:
                case DbConnectionProvider.OleDbPostgre:
                case DbConnectionProvider.OleDbSQLBase:
                case DbConnectionProvider.OleDbSqlServer:
                case DbConnectionProvider.OleDbSybaseAdaptive:
                case DbConnectionProvider.OleDbSybaseAdvantage:
                case DbConnectionProvider.OleDbTeradata:
                case DbConnectionProvider.OleDbTextFile:
                case DbConnectionProvider.OleDbUniverse:
                case DbConnectionProvider.OleDbVisualFoxPro:
                    str = StrOleDbValue(dbType, value, isNullable);
                    break;
                case DbConnectionProvider.Access:
                    str = StrAccessDbValue(dbType, value, isNullable);
                    break;
                case DbConnectionProvider.Oracle:
                    str = StrOracleDbValue(dbType, value, isNullable);
                    break;
                case DbConnectionProvider.Postgre:
                    str = StrPostgreDbValue(dbType, value, isNullable);
                    break;
                case DbConnectionProvider.SqlServer:
                    str = StrSqlServerDbValue(dbType, value, isNullable);
                    break;
                // Any provider value not listed above is formatted with the ODBC rules.
                default:
                    str = StrOdbcValue(dbType, value, isNullable);
                    break;
            }

            return str;
        }

        /// <summary>
        /// Firebird and Interbase formatter. For dates, numbers and strings, a nullable column with
        /// a null or DBNull value gives the text NULL. For the integer cases, a non-nullable DBNull
        /// gives 0.
        /// </summary>
        public static string StrFbValue(DbType dbType, object value, bool isNullable)
        {
            var shortDatePattern = "MM/dd/yyyy";
            // Month, day and year are joined by literal dashes. The Date case uses this pattern
            // alone, and the DateTime case adds the time after a space.
            var shortDateTimePattern = "MM-dd-yyyy";
            // In a custom .NET format the colon stands for the current culture's time separator,
            // so the printed separator follows the running thread's culture.
            var shortTimePattern = "HH:mm:ss";
            string str = null;
            // Cases that only break leave str null, so the caller gets null for those types.
            switch (dbType)
            {
                case System.Data.DbType.AnsiString:
                    break;
                case System.Data.DbType.AnsiStringFixedLength:
                    break;
                case System.Data.DbType.Boolean:
                    // value must not be null here, because ToString is called on it. The text must
                    // be true, false or a number, or BooleanLiteral throws FormatException.
                    str = BooleanLiteral(value.ToString());
                    break;
                // Date output has no time part, only the dashed month-day-year text handed to
                // ToQuoted.
                case System.Data.DbType.Date:
                    // Comparing against DBNull.Value by reference works because DBNull has a
                    // single instance.
                    if (isNullable && (value == null || value == System.DBNull.Value))
                        str = "NULL";
                    else
                        str = Draberix.Framework.Core.ConvertType.ToDateTime(value).ToString(shortDateTimePattern).ToQuoted();
                    break;
                // DateTime output is the dashed date, a space, then a 24-hour time with whole
                // seconds, so fractions of a second are dropped.
                case System.Data.DbType.DateTime:
                    if (isNullable && (value == null || value == System.DBNull.Value))
                        str = "NULL";
                    else
                        str = Draberix.Framework.Core.ConvertType.ToDateTime(value).ToString(shortDateTimePattern + " " + shortTimePattern).ToQuoted();
                    break;
                case System.Data.DbType.DateTime2:
                    break;
                case System.Data.DbType.DateTimeOffset:
                    break;
                // All five numeric types go through decimal with four fixed places. The "0.0000"
                // pattern has no group separators, so the only comma a comma-decimal culture can
                // produce is the decimal one, and the Replace turns it into a dot. Example:
                // 3.14159 prints as 3,1416 in such a culture and leaves here as 3.1416.
                case System.Data.DbType.Decimal:
                case System.Data.DbType.Currency:
                case System.Data.DbType.Double:
                case System.Data.DbType.Single:
                case System.Data.DbType.VarNumeric:
                    if (isNullable && (value == null || value == System.DBNull.Value))
                        str = "NULL";
                    else
                        str = Draberix.Framework.Core.ConvertType.ToDecimal(value).ToString("0.0000").Replace(",", ".");
                    break;
                case System.Data.DbType.Guid:
                    break;
                // For a nullable column, null and DBNull give NULL. For a non-nullable one, DBNull
                // gives 0 and anything else goes through ConvertType.ToInt32; for example, the
                // string "42" becomes 42.
                case System.Data.DbType.Int32:
                    if (isNullable && (value == null || value == System.DBNull.Value))
                        str = "NULL";
                    else
                        if (value == System.DBNull.Value)
                            str = (0).ToString();
                        else
                            str = Draberix.Framework.Core.ConvertType.ToInt32(value).ToString();
                    break;
                // Same rules as Int32, but converted to a 64-bit integer, so values beyond the
                // Int32 range keep their digits.
                case System.Data.DbType.Int64:
                    if (isNullable && (value == null || value == System.DBNull.Value))
                        str = "NULL";
                    else if (value == System.DBNull.Value)
                        str = (0).ToString();
                    else
                        str = Draberix.Framework.Core.ConvertType.ToInt64(value).ToString();
                    break;
                // Binary, Byte and Int16 all convert through ConvertType.ToInt16 and are written
                // as a 16-bit integer.
                case System.Data.DbType.Binary:
                case System.Data.DbType.Byte:
                case System.Data.DbType.Int16:
                    if (isNullable && (value == null || value == System.DBNull.Value))
                        str = "NULL";
                    else if (value == System.DBNull.Value)
                        str = (0).ToString();
                    else
                        str = Draberix.Framework.Core.ConvertType.ToInt16(value).ToString();

                    break;
                case System.Data.DbType.Object:
                    break;
                case System.Data.DbType.SByte:
                    break;
                // NUL characters are stripped first, then each single quote is doubled so it stays
                // inside the literal: O'Brien becomes O''Brien before ToQuoted.
                case System.Data.DbType.String:
                    if (isNullable && (value == null || value == System.DBNull.Value))
                        str = "NULL";
                    else
                        str = Draberix.Framework.Core.ConvertType.ToString(value).Replace("\0", "").Replace("'", "''").ToQuoted();

                    break;
                case System.Data.DbType.StringFixedLength:
                    break;
                case System.Data.DbType.Time:
                    break;
                case System.Data.DbType.UInt16:
                    break;
                case System.Data.DbType.UInt32:
                    break;
                case System.Data.DbType.UInt64:
                    break;
                case System.Data.DbType.Xml:
                    break;
                default:
                    break;
            }
            return str;
        }

        /// <summary>
        /// MySQL formatter. Only Boolean, the integer types and String produce text, and every
        /// other DbType returns null.
        /// </summary>
        public static string StrMySqlValue(DbType dbType, object value, bool isNullable)
        {
            var shortDatePattern = "yyyy-MM-dd";
            var shortTimePattern = "HH:mm:ss";

            string s = null;

            switch (dbType)
            {
                case System.Data.DbType.AnsiString:
                    break;
                case System.Data.DbType.AnsiStringFixedLength:
                    break;
                case System.Data.DbType.Boolean:
                    // value must not be null, because ToString is called on it. DBNull gives an
                    // empty string, which BooleanLiteral returns unchanged.
                    s = BooleanLiteral(value.ToString());
                    break;
                case System.Data.DbType.Currency:
                    break;
                case System.Data.DbType.Date:
                    break;
                case System.Data.DbType.DateTime:
                    break;
                case System.Data.DbType.DateTime2:
                    break;
                case System.Data.DbType.DateTimeOffset:
                    break;
                case System.Data.DbType.Decimal:
                    break;
                case System.Data.DbType.Double:
                    break;
                case System.Data.DbType.Guid:
                    break;
                case System.Data.DbType.Binary:
                case System.Data.DbType.Byte:
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                case System.Data.DbType.Int64:
                    // The text is returned exactly as value.ToString() produced it. NumericLiteral
                    // only checks that it parses, so 1e3 stays 1e3 rather than becoming 1000.
                    s = NumericLiteral(value.ToString());
                    break;
                case System.Data.DbType.Object:
                    break;
                case System.Data.DbType.SByte:
                    break;
                case System.Data.DbType.Single:
                    break;
                case System.Data.DbType.String:
                    // Backslashes are doubled before quotes are doubled, so a\b becomes a\\b and
                    // it's becomes it''s. A null conversion result is treated as an empty string.
                    s = (Draberix.Framework.Core.ConvertType.ToString(value) ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''").ToQuoted();
                    break;
                case System.Data.DbType.StringFixedLength:
                    break;
                case System.Data.DbType.Time:
                    break;
                case System.Data.DbType.UInt16:
                    break;
                case System.Data.DbType.UInt32:
                    break;
                case System.Data.DbType.UInt64:
                    break;
                case System.Data.DbType.VarNumeric:
                    break;
                case System.Data.DbType.Xml:
                    break;
                default:
                    break;
            }

            return s;
        }

        /// <summary>
        /// ODBC formatter, also used for any unlisted provider. It has the same branches as the
        /// MySQL formatter, but String only doubles single quotes and leaves backslashes as they
        /// are.
        /// </summary>
        public static string StrOdbcValue(DbType dbType, object value, bool isNullable)
        {
            var shortDatePattern = "yyyy-MM-dd";
            var shortTimePattern = "HH:mm:ss";

            string s = null;

            switch (dbType)
            {
                case System.Data.DbType.AnsiString:
                    break;
                case System.Data.DbType.AnsiStringFixedLength:
                    break;
                case System.Data.DbType.Boolean:
                    s = BooleanLiteral(value.ToString());
                    break;
                case System.Data.DbType.Currency:
                    break;
                case System.Data.DbType.Date:
                    break;
                case System.Data.DbType.DateTime:
                    break;
                case System.Data.DbType.DateTime2:
                    break;
                case System.Data.DbType.DateTimeOffset:
                    break;
                case System.Data.DbType.Decimal:
                    break;
                case System.Data.DbType.Double:
                    break;
                case System.Data.DbType.Guid:
                    break;
                case System.Data.DbType.Binary:
                case System.Data.DbType.Byte:
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                case System.Data.DbType.Int64:
                    s = NumericLiteral(value.ToString());
                    break;
                case System.Data.DbType.Object:
                    break;
                case System.Data.DbType.SByte:
                    break;
                case System.Data.DbType.Single:
                    break;
                case System.Data.DbType.String:
                    // A null conversion result becomes an empty string, which is then passed to
                    // ToQuoted.
                    s = (Draberix.Framework.Core.ConvertType.ToString(value) ?? string.Empty).Replace("'", "''").ToQuoted();
                    break;
                case System.Data.DbType.StringFixedLength:
                    break;
                case System.Data.DbType.Time:
                    break;
                case System.Data.DbType.UInt16:
                    break;
                case System.Data.DbType.UInt32:
                    break;
                case System.Data.DbType.UInt64:
                    break;
                case System.Data.DbType.VarNumeric:
                    break;
                case System.Data.DbType.Xml:
                    break;
                default:
                    break;
            }

            return s;
        }

        /// <summary>
        /// OLE DB formatter. Its branches and output match StrOdbcValue case for case.
        /// </summary>
        public static string StrOleDbValue(DbType dbType, object value, bool isNullable)
        {
            var shortDatePattern = "yyyy-MM-dd";
            var shortTimePattern = "HH:mm:ss";

            string s = null;

            switch (dbType)
            {
                case System.Data.DbType.AnsiString:
                    break;
                case System.Data.DbType.AnsiStringFixedLength:
                    break;
                case System.Data.DbType.Boolean:
                    s = BooleanLiteral(value.ToString());
                    break;
                case System.Data.DbType.Currency:
                    break;
                case System.Data.DbType.Date:
                    break;
                case System.Data.DbType.DateTime:
                    break;
                case System.Data.DbType.DateTime2:
                    break;
                case System.Data.DbType.DateTimeOffset:
                    break;
                case System.Data.DbType.Decimal:
                    break;
                case System.Data.DbType.Double:
                    break;
                case System.Data.DbType.Guid:
                    break;
                case System.Data.DbType.Binary:
                case System.Data.DbType.Byte:
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                case System.Data.DbType.Int64:
                    s = NumericLiteral(value.ToString());
                    break;
                case System.Data.DbType.Object:
                    break;
                case System.Data.DbType.SByte:
                    break;
                case System.Data.DbType.Single:
                    break;
                case System.Data.DbType.String:
                    s = (Draberix.Framework.Core.ConvertType.ToString(value) ?? string.Empty).Replace("'", "''").ToQuoted();
                    break;
                case System.Data.DbType.StringFixedLength:
                    break;
                case System.Data.DbType.Time:
                    break;
                case System.Data.DbType.UInt16:
                    break;
                case System.Data.DbType.UInt32:
                    break;
                case System.Data.DbType.UInt64:
                    break;
                case System.Data.DbType.VarNumeric:
                    break;
                case System.Data.DbType.Xml:
                    break;
                default:
                    break;
            }

            return s;
        }

        /// <summary>
        /// Access formatter. Its branches match the ODBC formatter except for how Boolean reads the
        /// value.
        /// </summary>
        public static string StrAccessDbValue(DbType dbType, object value, bool isNullable)
        {
            string s = null;

            switch (dbType)
            {
                case System.Data.DbType.AnsiString:
                    break;
                case System.Data.DbType.AnsiStringFixedLength:
                    break;
                case System.Data.DbType.Boolean:
                    // Convert.ToString maps a null value to an empty string instead of throwing,
                    // and BooleanLiteral returns empty text unchanged, so a null Boolean yields an
                    // empty string here.
                    s = BooleanLiteral(Convert.ToString(value));
                    break;
                case System.Data.DbType.Currency:
                    break;
                case System.Data.DbType.Date:
                    break;
                case System.Data.DbType.DateTime:
                    break;
                case System.Data.DbType.DateTime2:
                    break;
                case System.Data.DbType.DateTimeOffset:
                    break;
                case System.Data.DbType.Decimal:
                    break;
                case System.Data.DbType.Double:
                    break;
                case System.Data.DbType.Guid:
                    break;
                case System.Data.DbType.Binary:
                case System.Data.DbType.Byte:
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                case System.Data.DbType.Int64:
                    s = NumericLiteral(value.ToString());
                    break;
                case System.Data.DbType.Object:
                    break;
                case System.Data.DbType.SByte:
                    break;
                case System.Data.DbType.Single:
                    break;
                case System.Data.DbType.String:
                    s = (Draberix.Framework.Core.ConvertType.ToString(value) ?? string.Empty).Replace("'", "''").ToQuoted();
                    break;
                case System.Data.DbType.StringFixedLength:
                    break;
                case System.Data.DbType.Time:
                    break;
                case System.Data.DbType.UInt16:
                    break;
                case System.Data.DbType.UInt32:
                    break;
                case System.Data.DbType.UInt64:
                    break;
                case System.Data.DbType.VarNumeric:
                    break;
                case System.Data.DbType.Xml:
                    break;
                default:
                    break;
            }

            return s;
        }

        /// <summary>
        /// Oracle formatter. Only Boolean, the integer types and String produce text, with the same
        /// rules as StrOdbcValue, and any other DbType returns null.
        /// </summary>
        public static string StrOracleDbValue(DbType dbType, object value, bool isNullable)
        {
            var shortDatePattern = "dd/MM/yyyy";
            var shortTimePattern = "HH:mm:ss";
            var shortDateTimePattern = "dd/MM/yyyy HH:mm:ss";
            var funcStrToShortDate = "TO_DATE({0},'DD/MM/YYYY')";
            var funcStrToShortTime = "TO_DATE({0},'HH24:MI:SS')";
            var funcStrToDateTime = "TO_DATE({0},'DD/MM/YYYY HH24:MI:SS')";

            string s = null;

            switch (dbType)
            {
                case System.Data.DbType.AnsiString:
                    break;
                case System.Data.DbType.AnsiStringFixedLength:
                    break;
                case System.Data.DbType.Boolean:
                    s = BooleanLiteral(value.ToString());
                    break;
                case System.Data.DbType.Currency:
                    break;
                case System.Data.DbType.Date:
                    break;
                case System.Data.DbType.DateTime:
                    break;
                case System.Data.DbType.DateTime2:
                    break;
                case System.Data.DbType.DateTimeOffset:
                    break;
                case System.Data.DbType.Decimal:
                    break;
                case System.Data.DbType.Double:
                    break;
                case System.Data.DbType.Guid:
                    break;
                case System.Data.DbType.Binary:
                case System.Data.DbType.Byte:
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                case System.Data.DbType.Int64:
                    s = NumericLiteral(value.ToString());
                    break;
                case System.Data.DbType.Object:
                    break;
                case System.Data.DbType.SByte:
                    break;
                case System.Data.DbType.Single:
                    break;
                case System.Data.DbType.String:
                    s = (Draberix.Framework.Core.ConvertType.ToString(value) ?? string.Empty).Replace("'", "''").ToQuoted();
                    break;
                case System.Data.DbType.StringFixedLength:
                    break;
                case System.Data.DbType.Time:
                    break;
                case System.Data.DbType.UInt16:
                    break;
                case System.Data.DbType.UInt32:
                    break;
                case System.Data.DbType.UInt64:
                    break;
                case System.Data.DbType.VarNumeric:
                    break;
                case System.Data.DbType.Xml:
                    break;
                default:
                    break;
            }

            return s;
        }

        /// <summary>
        /// Postgre formatter with the same branches and escaping as StrOdbcValue.
        /// </summary>
        public static string StrPostgreDbValue(DbType dbType, object value, bool isNullable)
        {
            string s = null;

            switch (dbType)
            {
                case System.Data.DbType.AnsiString:
                    break;
                case System.Data.DbType.AnsiStringFixedLength:
                    break;
                case System.Data.DbType.Boolean:
                    s = BooleanLiteral(value.ToString());
                    break;
                case System.Data.DbType.Currency:
                    break;
                case System.Data.DbType.Date:
                    break;
                case System.Data.DbType.DateTime:
                    break;
                case System.Data.DbType.DateTime2:
                    break;
                case System.Data.DbType.DateTimeOffset:
                    break;
                case System.Data.DbType.Decimal:
                    break;
                case System.Data.DbType.Double:
                    break;
                case System.Data.DbType.Guid:
                    break;
                case System.Data.DbType.Binary:
                case System.Data.DbType.Byte:
                case System.Data.DbType.Int16:
                case System.Data.DbType.Int32:
                case System.Data.DbType.Int64:
                    s = NumericLiteral(value.ToString());
                    break;
                case System.Data.DbType.Object:
                    break;
                case System.Data.DbType.SByte:
                    break;
                case System.Data.DbType.Single:
                    break;
                case System.Data.DbType.String:
                    s = (Draberix.Framework.Core.ConvertType.ToString(value) ?? string.Empty).Replace("'", "''").ToQuoted();
                    break;
                case System.Data.DbType.StringFixedLength:
                    break;
                case System.Data.DbType.Time:
                    break;
                case System.Data.DbType.UInt16:
                    break;
                case System.Data.DbType.UInt32:
                    break;
                case System.Data.DbType.UInt64:
                    break;
                case System.Data.DbType.VarNumeric:
                    break;
                case System.Data.DbType.Xml:
                    break;
                default:
                    break;
            }

            return s;
        }

        /// <summary>
        /// Checks that text is a number without reformatting it. Null or empty input is returned as
        /// is. Otherwise the text must parse as a decimal under NumberStyles.Float, which allows
        /// surrounding white space, a leading sign, a decimal point and an exponent, using the
        /// current culture's separators. The original string is returned, not the parsed value.
        /// Text that fails, such as abc, or that overflows decimal, such as 1e30, throws
        /// FormatException.
        /// </summary>
        static string NumericLiteral(string value)
        {
            decimal d;
            if (String.IsNullOrEmpty(value)
                || decimal.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                return value;

            throw new FormatException("The value is not a valid number.");
        }

        /// <summary>
        /// Accepts true or false in any letter case, or empty text, and returns the input
        /// unchanged. Anything else goes to NumericLiteral, so 1 or 0 pass through and yes throws
        /// FormatException.
        /// </summary>
        static string BooleanLiteral(string value)
        {
            bool b;
            if (String.IsNullOrEmpty(value) || bool.TryParse(value, out b))
                return value;

            return NumericLiteral(value);
        }

        /// <summary>
        /// Extension on string used only by the SQL Server formatter; value must not be null,
        /// because Replace is called on it.
        /// </summary>
        static string HandleSqlServerStrDbValue(this string value)
        {
            value = value.Replace("'", "''");
            value = value.ToQuoted();

            return value;
        }

        /// <summary>
        /// SQL Server formatter. The result starts as the text NULL and stays so when isNullable is
        /// true and value is null or DBNull, because the switch is then skipped. A DbType with no
        /// branch, such as AnsiString, Time or Xml, also returns NULL rather than null.
        /// </summary>
        public static string StrSqlServerDbValue(DbType dbType, object value, bool isNullable)
        {
            // Passing false for useUserOverride keeps the standard en-US settings regardless of
            // machine customisations, so numbers always use a dot. A newly built CultureInfo is
            // writable, which the next lines rely on.
            var cultureInfo = new System.Globalization.CultureInfo("en-US", false);
            var nfi = cultureInfo.NumberFormat;
            // With NumberDecimalDigits set to 4, the F format gives exactly four places: 2.5
            // becomes 2.5000 and 1234.56789 becomes 1234.5679, with no group separators.
            nfi.NumberDecimalDigits = 4;
            var numberFormat = "F";
            // In a custom .NET format the slash stands for the current culture's date separator,
            // and the date ToString calls below are not given this en-US instance, so the printed
            // separator follows the running thread's culture.
            var shortDatePattern = "dd/MM/yyyy";
            var shortTimePattern = "HH:mm:ss";

            string s = "NULL";

            // When isNullable is false the switch always runs, so a DBNull value reaches the
            // branches; for example, the integer branch turns it into 0.
            if (!isNullable || (value != null && value != System.DBNull.Value))
                switch (dbType)
                {
                    case System.Data.DbType.AnsiString:
                    case System.Data.DbType.AnsiStringFixedLength:
                        break;
                    case System.Data.DbType.Boolean:
                        // Boolean values are written as their ToString text, for example True,
                        // passed through HandleSqlServerStrDbValue rather than BooleanLiteral.
                        s = value.ToString().HandleSqlServerStrDbValue();
                        break;
                    case System.Data.DbType.Date:
                        s = Draberix.Framework.Core.ConvertType.ToDateTime(value).ToString(shortDatePattern).HandleSqlServerStrDbValue();
                        break;
                    // DateTime2 and DateTimeOffset are formatted the same way after
                    // ConvertType.ToDateTime. The pattern writes whole seconds only, so fractions
                    // of a second are dropped.
                    case System.Data.DbType.DateTime:
                    case System.Data.DbType.DateTime2:
                    case System.Data.DbType.DateTimeOffset:
                        s = Draberix.Framework.Core.ConvertType.ToDateTime(value).ToString(shortDatePattern + " " + shortTimePattern).HandleSqlServerStrDbValue();
                        break;
                    case System.Data.DbType.Time:
                        break;
                    case System.Data.DbType.Currency:
                    case System.Data.DbType.Decimal:
                    case System.Data.DbType.VarNumeric:
                        // ConvertTo is an extension on object, and the decimal it returns is
                        // printed with the fixed en-US four-place format set up above.
                        s = value.ConvertTo<decimal>().ToString(numberFormat, nfi);
                        if (String.IsNullOrEmpty(s))
                            s = "0";

                        break;
                    case System.Data.DbType.Double:
                        s = value.ConvertTo<double>().ToString(numberFormat, nfi);
                        if (String.IsNullOrEmpty(s))
                            s = "0";

                        break;
                    case System.Data.DbType.Single:
                        s = value.ConvertTo<float>().ToString(numberFormat, nfi);
                        if (String.IsNullOrEmpty(s))
                            s = "0";

                        break;
                    case System.Data.DbType.Guid:
                        // A Guid is used directly, and anything else is parsed from its text;
                        // Guid.Parse throws FormatException if that text is not a GUID. The
                        // default output is 32 hex digits in hyphen-separated groups.
                        s = (value is Guid ? (Guid)value : Guid.Parse(value.ToString())).ToString();
                        break;
                    case System.Data.DbType.Binary:
                    case System.Data.DbType.Byte:
                    case System.Data.DbType.Int16:
                    case System.Data.DbType.Int32:
                    case System.Data.DbType.Int64:
                    case System.Data.DbType.SByte:
                    case System.Data.DbType.UInt16:
                    case System.Data.DbType.UInt32:
                    case System.Data.DbType.UInt64:
                        // Trace for a non-nullable DBNull: its ToString is empty, NumericLiteral
                        // returns the empty string unchanged, and the next check turns it into 0.
                        // Unsigned and SByte types also take this path.
                        s = NumericLiteral(value.ToString());
                        if (String.IsNullOrEmpty(s))
                            s = "0";

                        break;
                    case System.Data.DbType.Object:
                    case System.Data.DbType.String:
                    case System.Data.DbType.StringFixedLength:
                        // Object, String and StringFixedLength share the string path, so an Object
                        // value is written as its converted text with quotes doubled.
                        s = Draberix.Framework.Core.ConvertType.ToString(value).HandleSqlServerStrDbValue();
                        break;
                    case System.Data.DbType.Xml:
                        break;
                    default:
                        break;
                }

            return s;
        }
    }
}

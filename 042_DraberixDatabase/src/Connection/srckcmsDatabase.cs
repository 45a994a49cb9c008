/*
 * Defines Oracle, Postgres and SqlServer providers on top of Base and Odbc. Each constructor
 * stores the server, database, user and password, fills a connection-string template from Strings
 * and, when CanConnect allows, creates the provider's connection in the shared Conn field. Query
 * methods record the SQL in LastSql, open Conn on demand, run the command, and write failures to
 * DataBaseLog instead of throwing; AsString and AsDataset also report success through ErrorInSql.
 * AsDataset and DateTimeServer close the connection afterwards, while ToModify and AsString leave
 * it open. The get… helpers return dialect-specific SQL fragments for dates, concatenation, row
 * limits and date parts, and GetNextIdFromTable builds on AsString and ErrorInSql.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Windows.Forms;

using FirebirdSql.Data.FirebirdClient;
using MySql.Data.MySqlClient;
using Oracle.DataAccess.Client;

using Draberix.Class;
using Draberix.Database.Connection;
using Draberix.Log_Events;
using Draberix.Serialization;

namespace Draberix.Database.Connection
{
	/// <summary>
	/// Pasta Database.Connection
	/// </summary>
	[Serializable()]
	public class Oracle : Base
	{
		/// <summary>
		/// Any exception while setting up is logged through Log.Save and does not escape the
		/// constructor.
		/// </summary>
		public Oracle( string aDatabase, string aServerName, string aUser, string oPwd )
			: base( aDatabase, aServerName, aUser )
		{
			try
			{
				Database = aDatabase;
				ServerName = ServerName;
				User = aUser;

				if ( !string.IsNullOrEmpty( oPwd ) )
				{
					setPwdDb( oPwd );
				}

				// The connection string is built only after the fields and password above are set,
				// because LoadConnectionString reads them back.
				if ( CanConnect() )
				{
					string connectionString = LoadConnectionString();
					Conn = new OracleConnection( connectionString );
				}
			}
			catch ( Exception e )
			{
				Log.Save( "Erro ao instanciar a OracleConnection.", e );
			}
		}
		#region Construtores
		
		/// <summary>
		/// Wraps a connection that already exists, so no connection string is built here.
		/// </summary>
		public Oracle( IDbConnection aConn ) : base( aConn )
		{
		}
		#endregion Construtores
		
		#region Métodos

		/// <summary>
		/// string.Format fills the Strings.Oracle template by position: {0} server, {1} database,
		/// {2} user, {3} password. The template decides where each one appears.
		/// </summary>
		public override string LoadConnectionString()
		{
			string ss = ServerName;
			string dd = Database;
			string uu = User;
			string pp = getPwdDb();
			string template = Strings.Oracle;
			
			string strConn = string.Format( template, ss, dd, uu, pp );
			
			return strConn;
		}

		/// <summary>
		/// Returns true only if ExecuteNonQuery raised no exception. A failure is appended to
		/// DataBaseLog with the message, the SQL and the local time rather than thrown. Null or
		/// empty SQL returns false without touching LastSql or the connection.
		/// </summary>
		public override bool ToModify( string sql )
		{
			if ( !string.IsNullOrEmpty( sql ) )
			{
				LastSql = sql;
				// The result of OpenDatabase is not checked. If opening fails, ExecuteNonQuery
				// throws and the catch below records it.
				OpenDatabase();
				bool retorno = false;
				OracleCommand cmdSql = null;
				try
				{
					cmdSql = new OracleCommand( sql, (OracleConnection)Conn );
					cmdSql.ExecuteNonQuery();
					retorno = true;
				}
				catch( Exception ex )
				{
					string msg = 	"Erro executando uma modificação no banco." + 
									"\nMensagem Original: " + ex.Message + 
									"\nSQL: " + sql + 
									"\nData e Hora: " + DateTime.Now.ToString() + 
									"\n\n\n";
					
					DataBaseLog.Add( msg );
					
					retorno = false;
				}
				finally
				{
					cmdSql.Dispose();
				}
				return retorno;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Calls Open only when Conn is not already open, then reports whether it ends up open. A
		/// null Conn, or an exception from Open (logged via Log.Save), gives false.
		/// </summary>
		public override bool OpenDatabase()
		{
			if ( Conn != null )
			{
				if ( ((OracleConnection)Conn).State != ConnectionState.Open )
				{
					try
					{
						Conn.Open();
					}
					catch ( Exception e )
					{
						Log.Save( "Erro ao conectar o banco.", e );
						return false;
					}
				}
				return ( Conn.State == ConnectionState.Open );
			}
			else
				return false;
		}

		/// <summary>
		/// Acts only on an open connection, so a second call or a null Conn does nothing.
		/// </summary>
		public override void CloseDatabase()
		{
			if ( Conn != null )
			{
				if ( Conn.State == ConnectionState.Open )
				{
					Conn.Close();
				}
			}
		}

		/// <summary>
		/// An empty table name makes the other overload call Fill(data), so the result table gets
		/// the adapter's default name.
		/// </summary>
		public override DataSet AsDataset( string sql )
		{
			return AsDataset( sql, "" );
		}

		/// <summary>
		/// Null comes back only for null or empty SQL. When Fill throws, ErrorInSql is set, the
		/// error is logged, and the DataSet is returned as it stood after the failed Fill.
		/// </summary>
		public override DataSet AsDataset( string sql, string table )
		{
			ErrorInSql = false;
			if ( !string.IsNullOrEmpty( sql ) )
			{
				LastSql = sql;

				OpenDatabase();
				OracleDataAdapter adapter = new OracleDataAdapter( sql, (OracleConnection)Conn );
				DataSet data = new DataSet();

				try
				{
					// With a name given, the filled table can be looked up by that name in
					// data.Tables.
					if ( !string.IsNullOrEmpty( table ) )
					{
						adapter.Fill( data, table );
					}
					else
					{
						adapter.Fill( data );
					}
				}
				catch ( Exception e )
				{
					ErrorInSql = true;
					
					string msg = 	"Erro executando uma consulta de SQL." + 
									"\nMensagem Original: " + e.Message + 
									"\nSQL: " + sql + 
									"\nData e Hora: " + DateTime.Now.ToString() + 
									"\n\n\n";
					
					DataBaseLog.Add( msg );
				}

				// Closing here means each AsDataset call opens and closes the connection for
				// itself.
				CloseDatabase();
				adapter.Dispose();

				return data;
			}
			else
				return null;
		}

		/// <summary>
		/// Returns the first column of the first row as text, or an empty string when there are no
		/// rows or the SQL is empty. ErrorInSql is cleared first and set when the converted value
		/// is null or an exception reaches the outer catch. GetNextIdFromTable relies on this flag.
		/// </summary>
		public override string AsString( string sql )
		{
			ErrorInSql = false;
			if ( !string.IsNullOrEmpty( sql ) )
			{
				LastSql = sql;

				OpenDatabase();
				OracleCommand cmdSql = new OracleCommand( sql, (OracleConnection)Conn );
				OracleDataReader reader = null;
				string value = "";

				try
				{
					try
					{
						reader = cmdSql.ExecuteReader();
					}
					catch ( Exception e )
					{
						string msg = 	"Erro executando uma consulta de SQL." + 
										"\nMensagem Original: " + e.Message + 
										"\nSQL: " + sql + 
										"\nData e Hora: " + DateTime.Now.ToString() + 
										"\n\n\n";
						
						DataBaseLog.Add( msg );
					}
					
					// If ExecuteReader threw, reader is still null here. This access then throws,
					// and the outer catch sets ErrorInSql and returns an empty string.
					if ( reader.HasRows )
					{
						try
						{
							reader.Read();
							// GetOracleValue returns the provider's own value type, which
							// ConvertValue.ToString turns into text.
							value = ConvertValue.ToString( reader.GetOracleValue( 0 ) );
							if ( value == null )
							{
								ErrorInSql = true;
								value = "";
							}
						}
						catch
						{
							ErrorInSql = false;
							value = "";
						}
					}
					else
					{
						value = "";
					}
				}
				catch
				{
					ErrorInSql = true;
					value = "";
				}
				finally
				{
					// The command is disposed and the reader closed, but the connection is left
					// open.
					cmdSql.Dispose();
					if ( reader != null )
					{
						reader.Close();
					}
				}

				return value;
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// Reads the server clock. A null Conn, an empty result or any exception falls back to the
		/// local DateTime.Now, so the caller cannot tell which source the value came from.
		/// </summary>
		public override DateTime DateTimeServer()
		{
			LastSql = "SELECT CURRENT_DATE + CURRENT_TIME FROM RDB$DATABASE";
			string query = "SELECT CURRENT_DATE + CURRENT_TIME FROM RDB$DATABASE";
			DateTime value = DateTime.Now;

			if ( Conn != null )
			{
				OpenDatabase();
				OracleCommand comm = new OracleCommand( query, (OracleConnection)Conn );
				OracleDataReader reader = null;
				try
				{
					try
					{
						reader = comm.ExecuteReader();

						if ( reader.HasRows )
						{
							reader.Read();
							value = reader.GetDateTime( 0 );
						}
						else
						{
							value = DateTime.Now;
						}
					}
					catch
					{
						value = DateTime.Now;
					}
				}
				catch
				{
					value = DateTime.Now;
				}

				// Runs whether or not the query succeeded, as long as Conn exists.
				CloseDatabase();
			}
			else
			{
				value = DateTime.Now;
			}
			return value;
		}

		/// <summary>
		/// Lists the TNAME values from TAB, read back through the TABLES alias. A DataSet with no
		/// tables, or any exception, yields an empty array.
		/// </summary>
		public override string[] ShowTables()
		{
			try
			{
				DataSet ds = AsDataset( "SELECT TNAME AS TABLES FROM TAB" );
				string[] list;
				if ( ds.Tables.Count != 0 )
				{
					list = new string[ds.Tables[0].Rows.Count];
					for ( int i = 0 ; i < ds.Tables[0].Rows.Count ; i++ )
					{
						list[i] = ConvertValue.ToString( "TABLES", i, ds );
					}
					return (list);
				}
				else
				{
					return (new string[0]);
				}
			}
			catch
			{
				return ( new string[0] );
			}
		}

		/// <summary>
		/// The column comes back as text in the DD/MM/YYYY HH24:MI:SS mask instead of as a DATE
		/// value.
		/// </summary>
		public override string getDateField( string field )
		{
			return ( "TO_CHAR(" + field + ",'DD/MM/YYYY HH24:MI:SS')" );
		}

		/// <summary>
		/// Wraps the formatted value in TO_DATE with a matching Oracle mask. Any type not listed
		/// falls back to the date-only form. The formatted text is placed directly after TO_DATE(
		/// with no quotes added around it.
		/// </summary>
		public override string getDateValue( enmTypeDateField dtType, DateTime dtValue )
		{
			switch ( dtType )
			{
				case enmTypeDateField.Date:
					{
						return ( "TO_DATE(" + dtValue.ToString( "dd/MM/yyyy" ) + ",'DD/MM/YYYY')" );
						
					}

				case enmTypeDateField.DateTime:
					{
						return ( "TO_DATE(" + dtValue.ToString( "dd/MM/yyyy HH:mm:ss" ) + ",'DD/MM/YYYY HH24:MI:SS')" );
						
					}

				case enmTypeDateField.Time:
					{
						return ( "TO_DATE(" + dtValue.ToString( "HH:mm:ss" ) + ",'HH24:MI:SS')" );
					}

				default:
					{
						return ( "TO_DATE(" + dtValue.ToString( "dd/MM/yyyy" ) + ",'DD/MM/YYYY')" );
					}
			}
		}

		/// <summary>
		/// Joins the fields with ||, then drops the trailing pair: for A and B with alias X it
		/// gives (A||B) as X. No fields gives () as X.
		/// </summary>
		public override string getFieldJoin( string[] Fields, string AliasName )
		{
			string campos = "";
			for ( int i = 0 ; i < Fields.Length ; i++ )
			{
				campos = campos + Fields[i];
				campos = campos + "||";
			}
			if ( campos.Length >= 2 )
			{
				campos = campos.Substring( 0, campos.Length - 2 );
			}
			return ( "(" + campos + ") as " + AliasName );
		}

		/// <summary>
		/// Backup and Restore are not supported here and both return false.
		/// </summary>
		public override bool Backup( string DirBackup )
		{
			return false;
		}

		public override bool Restore( string BackupFile )
		{
			return false;
		}

		/// <summary>
		/// The row limit is applied by wrapping the query in an outer ROWNUM filter.
		/// </summary>
		public override DataSet AsDataset( string sql, int rows )
		{
			return AsDataset( getSqlLimitandoRegistros( sql, rows ) );
		}

		/// <summary>
		/// Formats the date part and the time part as text, joins them with a space, and parses the
		/// result back into one DATE.
		/// </summary>
		public override string getDateTimeConcatenado( string campoDate, string campoTime )
		{
			return "(TO_DATE(TO_CHAR(" + campoDate + ",'DD/MM/YYYY') || ' ' || TO_CHAR(" + campoTime + ",'HH24:MI:SS'),'DD/MM/YYYY HH24:MI:SS'))";
		}

		/// <summary>
		/// For 10 rows, SELECT A FROM T becomes SELECT * FROM (SELECT A FROM T) WHERE ROWNUM &lt;=
		/// 10. Because the query is nested, any ORDER BY inside it is applied before the ROWNUM
		/// filter.
		/// </summary>
		public override string getSqlLimitandoRegistros( string sqlSelect, int quantidadeLinhas )
		{
			return "SELECT * FROM (" + sqlSelect + ") WHERE ROWNUM <= " + quantidadeLinhas.ToString();
		}

		/// <summary>
		/// The same expression is used for day, month and year.
		/// </summary>
		public override string[] getSqlExtracaoDiaMesAno( string data )
		{
			return getSqlExtracaoDiaMesAno( data, data, data );
		}

		/// <summary>
		/// Index 0 holds the day, 1 the month and 2 the year. Each is padded with spaces so it can
		/// be concatenated straight into SQL.
		/// </summary>
		public override string[] getSqlExtracaoDiaMesAno( string dataParaDia, string dataParaMes, string dataParaAno )
		{
			string[] strFormula = new string[3];
			strFormula[0] = " EXTRACT(DAY FROM " + dataParaDia + ") ";
			strFormula[1] = " EXTRACT(MONTH FROM " + dataParaMes + ") ";
			strFormula[2] = " EXTRACT(YEAR FROM " + dataParaAno + ") ";
			return strFormula;
		}

		// Retorna o maior ID da coluna + 1
		public override int GetNextIdFromTable( string nomeTabela, string nomeColuna )
		{
			int carga = 0;
			// A conversion error is swallowed and leaves carga at 0, so the method returns 1. A
			// maximum of 41 gives 42.
			try
			{
				carga = Convert.ToInt32( AsString( "SELECT MAX(" + nomeColuna + ") FROM " + nomeTabela ) );
			}
			catch
			{
			}
			// Only a query failure flagged by AsString becomes an InvalidOperationException. A
			// parse failure does not.
			if ( ErrorInSql )
			{
				throw new InvalidOperationException( "Erro ao consultar o maior ID da tabela " + nomeTabela + "." );
			}
			return carga + 1;
		}
		#endregion Métodos
	}
}
namespace Draberix.Database.Connection
{
	/// <summary>
	/// Pasta Database.Connection
	/// </summary>
	[Serializable()]
	public class Postgres : Odbc
	{
		public Postgres(string aDatabase, string aServerName) : base(aDatabase, aServerName)
		{
		}
		#region Construtores
		
		public Postgres(IDbConnection aConn) : base(aConn)
		{
		}
		#endregion Construtores
		#region Interface Methods

		/// <summary>
		/// Only the ODBC connection string is supplied here; the rest of the behaviour is inherited
		/// from Odbc.
		/// </summary>
		protected override string StrOdbcConnection()
		{
			return Strings.Postgres;
		}
		#endregion
	}
}
namespace Draberix.Database.Connection
{
	/// <summary>
	/// Pasta Database.Connection
	/// </summary>
	[Serializable()]
	public class SqlServer : Base
	{
		/// <summary>
		/// Same setup as the Oracle constructor but without a try/catch, so an exception from
		/// LoadConnectionString or SqlConnection reaches the caller.
		/// </summary>
		public SqlServer( string aDatabase, string aServerName, string aUser, string oPwd )
			: base( aDatabase, aServerName, aUser )
		{
			Database = aDatabase;
			ServerName = aServerName;
			User = aUser;
			

			if ( !string.IsNullOrEmpty( oPwd ) )
			{
				setPwdDb( oPwd );
			}
			
			if ( CanConnect() )
			{
				Conn = new SqlConnection( LoadConnectionString() );
			}
		}
		#region Construtores
		public SqlServer(IDbConnection aConn) : base(aConn)
		{
		}
		#endregion Construtores

		#region Métodos

		/// <summary>
		/// A server name starting with (W), in any case, selects the Windows template. The prefix
		/// is removed, so (w)SRV becomes SRV, and only server {0} and database {1} are filled.
		/// Otherwise the high-timeout template takes user {0}, password {1}, server {2} and
		/// database {3}.
		/// </summary>
		public override string LoadConnectionString()
		{
			string ss = ServerName;
			string dd = Database;
			string pp = getPwdDb();
			string uu = User;
			string template = "", strConn = "";

			if (ss.ToUpper().StartsWith("(W)"))
			{
				ss = ss.Remove(0, 3);
				
				template = Strings.SqlServerWindows;
			
				strConn = string.Format( template, ss, dd );
			}
			else
			{
				template = Strings.SqlServerHighTimeout;
			
				strConn = string.Format( template, uu, pp, ss, dd );
			}

			return strConn;
		}

		/// <summary>
		/// Same contract as the Oracle ToModify, with a 600-second command timeout.
		/// </summary>
		public override bool ToModify( string sql )
		{
			if ( !string.IsNullOrEmpty( sql ) )
			{
				LastSql = sql;
				OpenDatabase();
				bool retorno = false;
				SqlCommand cmdSql = null;
				try
				{
					cmdSql = new SqlCommand( sql, (SqlConnection)Conn );
					cmdSql.CommandTimeout = 600;
					cmdSql.ExecuteNonQuery();
					retorno = true;
				}
				catch( Exception ex )
				{
					string msg = 	"Erro executando uma modificação no banco." + 
									"\nMensagem Original: " + ex.Message + 
									"\nSQL: " + sql + 
									"\nData e Hora: " + DateTime.Now.ToString() + 
									"\n\n\n";
					
					DataBaseLog.Add( msg );
					
					retorno = false;
				}
				finally
				{
					cmdSql.Dispose();
				}
				return retorno;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Unlike the Oracle version, an Open failure returns false without being logged.
		/// </summary>
		public override bool OpenDatabase()
		{
			if ( Conn != null )
			{
				if ( ((SqlConnection)Conn).State != ConnectionState.Open )
				{
					try
					{
						Conn.Open();
					}
					catch
					{
						return false;
					}
				}
				return ( Conn.State == ConnectionState.Open );
			}
			else
				return false;
		}

		public override void CloseDatabase()
		{
			if ( Conn != null )
			{
				if ( Conn.State == ConnectionState.Open )
				{
					Conn.Close();
				}
			}
		}

		public override DataSet AsDataset( string sql )
		{
			return AsDataset( sql, "" );
		}

		/// <summary>
		/// Both public overloads lead into the private AsDataset below. A row count below 1, such
		/// as the -1 passed for table queries, means no limit.
		/// </summary>
		public override DataSet AsDataset( string sql, int rows )
		{
			return AsDataset( sql, "", rows );
		}

		public override DataSet AsDataset( string sql, string table )
		{
			return AsDataset( sql, table, -1 );
		}

		/// <summary>
		/// The SQL is upper-cased first, quoted literals included. LastSql records it before the
		/// TOP clause is added, so LastSql never shows the limit.
		/// </summary>
		private DataSet AsDataset( string sql, string table, int rows )
		{
			ErrorInSql = false;
			if ( !string.IsNullOrEmpty( sql ) )
			{
				sql = sql.ToUpper();
				LastSql = sql;

				OpenDatabase();
				if ( rows > 0 )
				{
					sql = getSqlLimitandoRegistros( sql, rows );
				}
				SqlDataAdapter adapter = new SqlDataAdapter( sql, (SqlConnection)Conn );
				DataSet data = new DataSet();
				adapter.SelectCommand.CommandTimeout = 600;//10 minutos
				try
				{
					if ( !string.IsNullOrEmpty( table ) )
					{
						adapter.Fill( data, table );
					}
					else
					{
						adapter.Fill( data );
					}
				}
				catch ( Exception e )
				{
					ErrorInSql = true;
					
					string msg = 	"Erro executando uma consulta de SQL." + 
									"\nMensagem Original: " + e.Message + 
									"\nSQL: " + sql + 
									"\nData e Hora: " + DateTime.Now.ToString() + 
									"\n\n\n";
					
					DataBaseLog.Add( msg );
				}

				CloseDatabase();
				adapter.Dispose();

				return data;
			}
			else
				return null;
		}

		public override string AsString( string sql )
		{
			ErrorInSql = false;
			if ( !string.IsNullOrEmpty( sql ) )
			{
				LastSql = sql;

				OpenDatabase();
				SqlCommand cmdSql = new SqlCommand( sql, (SqlConnection)Conn );
				cmdSql.CommandTimeout = 600;
				SqlDataReader reader = null;
				string value = "";

				try
				{
					try
					{
						reader = cmdSql.ExecuteReader();
					}
					catch ( Exception e )
					{
						string msg = 	"Erro executando uma consulta de SQL." + 
										"\nMensagem Original: " + e.Message + 
										"\nSQL: " + sql + 
										"\nData e Hora: " + DateTime.Now.ToString() + 
										"\n\n\n";
						
						DataBaseLog.Add( msg );
					}
					// If ExecuteReader threw, reader is null here. This access then throws and the
					// outer catch sets ErrorInSql.
					if ( reader.HasRows )
					{
						try
						{
							reader.Read();
							// A database NULL arrives as DBNull, whose ToString gives an empty
							// string, so it yields "" without setting ErrorInSql.
							value = reader.GetValue( 0 ).ToString();
							if ( value == null )
							{
								ErrorInSql = true;
								value = "";
							}
						}
						catch
						{
							ErrorInSql = false;
							value = "";
						}
					}
					else
					{
						value = "";
					}
				}
				catch
				{
					ErrorInSql = true;
					value = "";
				}

				finally
				{
					cmdSql.Dispose();
					if ( reader != null )
					{
						reader.Close();
					}
				}

				return value;
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// Asks the server for GETDATE() and falls back to the local DateTime.Now on a null Conn,
		/// an empty result or any exception.
		/// </summary>
		public override DateTime DateTimeServer()
		{
			string query = "SELECT GETDATE() AS DATA";
			LastSql = query;
			DateTime value = DateTime.Now;

			if ( Conn != null )
			{
				OpenDatabase();
				SqlCommand comm = new SqlCommand( query, (SqlConnection)Conn );
				SqlDataReader reader = null;
				try
				{
					try
					{
						reader = comm.ExecuteReader();

						if ( reader.HasRows )
						{
							reader.Read();
							value = reader.GetDateTime( 0 );
						}
						else
						{
							value = DateTime.Now;
						}
					}
					catch
					{
						value = DateTime.Now;
					}
				}
				catch
				{
					value = DateTime.Now;
				}

				CloseDatabase();
			}
			else
			{
				value = DateTime.Now;
			}
			return value;
		}

		public override string[] ShowTables()
		{
			try
			{
				// AsDataset upper-cases this query, which leaves it unchanged, and the NAME column
				// is read back by that name.
				string sql = " SELECT NAME FROM SYS.TABLES  ORDER BY NAME";
				DataSet ds = AsDataset( sql );
				string[] list;
				if ( ds.Tables.Count != 0 )
				{
					list = new string[ds.Tables[0].Rows.Count];
					for ( int i = 0 ; i < ds.Tables[0].Rows.Count ; i++ )
					{
						list[i] = ConvertValue.ToString( "NAME", i, ds );
					}
					return (list);
				}
				else
				{
					return (new string[0]);
				}
			}
			catch
			{
				return ( new string[0] );
			}
		}

		/// <summary>
		/// No conversion is needed here, so the column is returned as it is.
		/// </summary>
		public override string getDateField( string field )
		{
			return field;
		}

		/// <summary>
		/// Returns bare text formatted with the invariant culture, so quoting is left to the
		/// caller. DateTime gives yyyyMMdd HH:mm:ss, and Time adds milliseconds, for example
		/// 13:05:09.250.
		/// </summary>
		public override string getDateValue( enmTypeDateField dtType, DateTime dtValue )
		{
			string datePattern = "yyyyMMdd";
			string timePattern = "HH:mm:ss";
			
			switch ( dtType )
			{
				case enmTypeDateField.Date:
				{
					// The value is returned as plain yyyyMMdd text with no quotes or conversion,
					// which SQL Server reads the same way under any language or DATEFORMAT.
					return dtValue.ToString(datePattern, System.Globalization.CultureInfo.InvariantCulture);
				}

				case enmTypeDateField.DateTime:
				{
					string toReturn = dtValue.ToString(datePattern+ " " + timePattern, System.Globalization.CultureInfo.InvariantCulture);
					return toReturn;
				}

				case enmTypeDateField.Time:
				{
					return dtValue.ToString(timePattern+".fff", System.Globalization.CultureInfo.InvariantCulture);
				}

				default:
				{
					return dtValue.ToString(datePattern, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// Casts each field to varchar(400), joins them with +, and drops the trailing +. For A and
		/// B with alias X the result is ( cast(A as varchar(400)) + cast(B as varchar(400)) ) as X.
		/// </summary>
		public override string getFieldJoin( string[] Fields, string AliasName )
		{
			string campos = "";
			for ( int i = 0 ; i < Fields.Length ; i++ )
			{
				campos = campos + " cast(" + Fields[i] + " as varchar(400)) +";
			}
			
			if ( campos.Length > 1 )
			{
				campos = campos.Substring(0, campos.Length - 1);
			}
			
			return ( "(" + campos + ") as " + AliasName );
		}

		/// <summary>
		/// Adds the two values after casting each to DATETIME, so the time part is added to the
		/// date part.
		/// </summary>
		public override string getDateTimeConcatenado( string campoDate, string campoTime )
		{
			string sql = "(CAST(" + campoDate + " as DATETIME) + CAST(" + campoTime + " as DATETIME))";
			return sql;
		}

		public override string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas)
		{
			string com = "";
			int inicioPosicao;
			try
			{			
				com = sqlSelect;
				
				// TOP is placed right after the first "SELECT" found, in any case, or after the
				// DISTINCT that directly follows it. For 5 rows, "SELECT A FROM T" becomes
				// "SELECT TOP 5  A FROM T". Text without SELECT comes back unchanged.
				inicioPosicao = com.ToUpper().IndexOf("SELECT");
				if (inicioPosicao < 0){ return sqlSelect; }
				
				string coluna = " TOP " + quantidadeLinhas.ToString() + " ";
				// The offset of 6 is the length of "SELECT", 8 that of "DISTINCT".
				inicioPosicao += 6;
				if (com.Substring(inicioPosicao).TrimStart().ToUpper().StartsWith("DISTINCT "))
					inicioPosicao = com.ToUpper().IndexOf("DISTINCT", inicioPosicao) + 8;
				com = com.Insert(inicioPosicao, coluna);
			}
			catch
			{
				// Any exception while locating or inserting returns the query unchanged.
				return sqlSelect;
			}
			
			return com;
		}
		
		/// <summary>
		/// Same order as the three-argument overload: day, month, year.
		/// </summary>
		public override string[] getSqlExtracaoDiaMesAno(string data)
		{
			string[] strFormula = new string[3];
			strFormula[0] = " DAY(" + data + ") ";
			strFormula[1] = " MONTH(" + data + ") ";
			strFormula[2] = " YEAR(" + data + ") ";
			return strFormula;
		}

		public override string[] getSqlExtracaoDiaMesAno(string dataParaDia, string dataParaMes, string dataParaAno)
		{
			string[] strFormula = new string[3];
			strFormula[0] = " DAY(" + dataParaDia + ") ";
			strFormula[1] = " MONTH(" + dataParaMes + ") ";
			strFormula[2] = " YEAR(" + dataParaAno + ") ";
			return strFormula;
		}

		/// <summary>
		/// Backup and Restore are not supported here and both return false.
		/// </summary>
		public override bool Backup( string DirBackup )
		{
			return false;
		}

		public override bool Restore( string BackupFile )
		{
			return false;
		}

		// Retorna o maior ID da coluna + 1
		public override int GetNextIdFromTable(string nomeTabela, string nomeColuna)
		{
			int carga = 0;
			try
			{
				// After the limit is added this becomes SELECT TOP 1  C FROM T ORDER BY C DESC, so
				// AsString reads the largest value. An empty table returns no rows, so AsString
				// gives "". Convert.ToInt32 then throws, the exception is swallowed, and the
				// method returns 1.
				string sql = "SELECT " + nomeColuna + " FROM " + nomeTabela + " ORDER BY " + nomeColuna + " DESC";
				sql = getSqlLimitandoRegistros(sql, 1);
				carga = Convert.ToInt32(AsString(sql));
			}
			catch
			{
			}
			if ( ErrorInSql )
			{
				throw new InvalidOperationException( "Erro ao consultar o maior ID da tabela " + nomeTabela + "." );
			}
			return carga  + 1;
		}
		#endregion Métodos
	}
}

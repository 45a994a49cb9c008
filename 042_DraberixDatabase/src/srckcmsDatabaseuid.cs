using System;

namespace Draberix.Database
{
	/// <summary>
	/// Pasta Database
	/// </summary>
	public enum enmDatabaseStatus
	{
		/// <summary>
		/// Connection state as reported by the database classes.
		/// </summary>
		Connected, Disconnected
	}

	/// <summary>
	/// Pasta Database
	/// </summary>
	public enum enmTypeDatabase
	{
		/// <summary>
		/// Database kinds that a connection can be created for.
		/// </summary>
		Interbase, SqlServer, Oracle, OleDb, Odbc, Access, Postgres, MySql
	}

	/// <summary>
	/// Pasta Database
	/// </summary>
	public enum enmTypeDateField
	{
		/// <summary>
		/// Selects which part of a DateTime the getDateValue methods put into SQL.
		/// </summary>
		Date, DateTime, Time
	}

	/// <summary>
	/// Pasta Database
	/// </summary>
	public enum enmTypeGenerator
	{
		Reading, Writing
	}
}

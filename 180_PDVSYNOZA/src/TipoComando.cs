using System.Data.OleDb;
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;
using Draberix.Solus.GT;
using Draberix.Solus.GB;
using Draberix.Framework.Data;
using Draberix.Framework.Windows.Handling;
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Management;
using Draberix.Framework.IO;
using PDV.BL.Classes;

namespace PDV.SYNOZA
{
	/**
	<summary>
	Classe que tem como objetivo guardar o tipoComando e os Comandos de acordo com os parametros .
	</summary>
	**/
	public class TipoComando
	{
		/// <summary>
		/// Starts with an empty Tipo and list so callers can add commands without a null check.
		/// </summary>
		public TipoComando()
		{
			Tipo = "";
			Comandos = new List<string>();
		}
		public string Tipo { get; set; }
		public List<string> Comandos { get; set; }

	}
}

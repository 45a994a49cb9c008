/*
 * Holds an int ID, an int CODFORN and two strings. The ints read 0 until set and the strings read
 * null, and Clone returns a shallow copy typed as object.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PRODFORN : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _ID;
		private int _CODFORN;
		private string _CODBARRA;
		/// <summary>
		/// CODBARRA and CODPRODFORN are separate strings with no format or length check.
		/// </summary>
		private string _CODPRODFORN;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int ID { get { return _ID; } set { _ID = value; } }
		public int CODFORN { get { return _CODFORN; } set { _CODFORN = value; } }
		public string CODBARRA { get { return _CODBARRA; } set { _CODBARRA = value; } }
		public string CODPRODFORN { get { return _CODPRODFORN; } set { _CODPRODFORN = value; } }
		#endregion

		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}

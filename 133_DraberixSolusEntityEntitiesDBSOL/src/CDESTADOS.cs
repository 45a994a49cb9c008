/*
 * Holds a record with SIGLA, ESTADO and CODIBGE strings plus a nullable IDPAIS link value, each
 * property passing straight to its field, with Clone for a shallow copy.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Draberix.Solus.Entity;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDESTADOS : ICloneable
    {
        private int _IDESTADO;
		private string _SIGLA;
		private string _ESTADO;
		/// <summary>
		/// Kept as a string, so leading zeros a caller supplies are preserved, which an int field
		/// would drop.
		/// </summary>
		private string _CODIBGE;
		private Nullable<int> _IDPAIS;
		
		public int IDESTADO
		{
			get {return _IDESTADO; }
			set {_IDESTADO = value; }
		}
				public string SIGLA
		{
			get {return _SIGLA; }
			set {_SIGLA = value; }
		}
				public string ESTADO
		{
			get {return _ESTADO; }
			set {_ESTADO = value; }
		}
				public string CODIBGE
		{
			get {return _CODIBGE; }
			set {_CODIBGE = value; }
		}
				public Nullable<int> IDPAIS
		{
			get {return _IDPAIS; }
			set {_IDPAIS = value; }
		}
		
		public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

/*
 * Holds a record of a nullable decimal QTDE for a CODBARRA under an IDCDTIPOESTOQUE code, with a
 * change timestamp and a CODUSUARIO value, set and read directly and copied shallowly by Clone.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Draberix.Solus.Entity;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDESTOQUE : ICloneable
    {
        private int _IDCDESTOQUE;
		private Nullable<int> _IDCDTIPOESTOQUE;
		private string _CODBARRA;
		/// <summary>
		/// No sign or range check is made, so negative quantities and null are stored as given.
		/// </summary>
		private Nullable<decimal> _QTDE;
		/// <summary>
		/// A single DateTime holds both date and time here, unlike the split date and TimeSpan
		/// fields in CDEMBALAGEM.
		/// </summary>
		private Nullable<DateTime> _DHALTER;
		private Nullable<int> _CODUSUARIO;
		
		public int IDCDESTOQUE
		{
			get {return _IDCDESTOQUE; }
			set {_IDCDESTOQUE = value; }
		}
				public Nullable<int> IDCDTIPOESTOQUE
		{
			get {return _IDCDTIPOESTOQUE; }
			set {_IDCDTIPOESTOQUE = value; }
		}
				public string CODBARRA
		{
			get {return _CODBARRA; }
			set {_CODBARRA = value; }
		}
				public Nullable<decimal> QTDE
		{
			get {return _QTDE; }
			set {_QTDE = value; }
		}
				public Nullable<DateTime> DHALTER
		{
			get {return _DHALTER; }
			set {_DHALTER = value; }
		}
				public Nullable<int> CODUSUARIO
		{
			get {return _CODUSUARIO; }
			set {_CODUSUARIO = value; }
		}
		
		public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

/*
 * Holds a record pairing a CODBARRA_EMBAL value with a CODBARRA_PROD value and a nullable QTDE,
 * plus change date and time fields, an IDSERVER code and an ENVIADO string. Properties pass
 * straight to fields with no checks, and Clone returns a shallow copy with no shared mutable
 * state.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Draberix.Solus.Entity;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDEMBALAGEM : ICloneable
    {
        private int _CODEMBAL;
		private string _CODBARRA_EMBAL;
		private string _CODBARRA_PROD;
		/// <summary>
		/// No positivity check is applied, so 0, negative values and null are all stored as given.
		/// </summary>
		private Nullable<decimal> _QTDE;
		/// <summary>
		/// The date and the time are held in two separate fields; combine them as
		/// DTALTER.Value.Date + HRALTER.Value when both have values, since either may be null on
		/// its own.
		/// </summary>
		private Nullable<DateTime> _DTALTER;
		private Nullable<TimeSpan> _HRALTER;
		private Nullable<int> _IDSERVER;
		/// <summary>
		/// ENVIADO is free text with no accepted values enforced here.
		/// </summary>
		private string _ENVIADO;
		
		public int CODEMBAL
		{
			get {return _CODEMBAL; }
			set {_CODEMBAL = value; }
		}
				public string CODBARRA_EMBAL
		{
			get {return _CODBARRA_EMBAL; }
			set {_CODBARRA_EMBAL = value; }
		}
				public string CODBARRA_PROD
		{
			get {return _CODBARRA_PROD; }
			set {_CODBARRA_PROD = value; }
		}
				public Nullable<decimal> QTDE
		{
			get {return _QTDE; }
			set {_QTDE = value; }
		}
				public Nullable<DateTime> DTALTER
		{
			get {return _DTALTER; }
			set {_DTALTER = value; }
		}
				public Nullable<TimeSpan> HRALTER
		{
			get {return _HRALTER; }
			set {_HRALTER = value; }
		}
				public Nullable<int> IDSERVER
		{
			get {return _IDSERVER; }
			set {_IDSERVER = value; }
		}
				public string ENVIADO
		{
			get {return _ENVIADO; }
			set {_ENVIADO = value; }
		}
		
		public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

/*
 * Holds one record pairing a CODCOTACAO value with a CODFORN value, plus CODCOND, PRAZOENTR and
 * two nullable dates, each property passing straight to its field with no checks.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Draberix.Solus.Entity;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDCOTFORN : ICloneable
    {
        private int _IDCOTFORN;
		private Nullable<int> _CODCOTACAO;
		private Nullable<int> _CODFORN;
		private Nullable<int> _CODCOND;
		private Nullable<int> _PRAZOENTR;
		/// <summary>
		/// The two dates are independent: no ordering between them is enforced, and either may be
		/// null on its own.
		/// </summary>
		private Nullable<DateTime> _DTCOTACAO;
		private Nullable<DateTime> _DTCOTFORN;
		
		public int IDCOTFORN
		{
			get {return _IDCOTFORN; }
			set {_IDCOTFORN = value; }
		}
				public Nullable<int> CODCOTACAO
		{
			get {return _CODCOTACAO; }
			set {_CODCOTACAO = value; }
		}
				public Nullable<int> CODFORN
		{
			get {return _CODFORN; }
			set {_CODFORN = value; }
		}
				public Nullable<int> CODCOND
		{
			get {return _CODCOND; }
			set {_CODCOND = value; }
		}
				public Nullable<int> PRAZOENTR
		{
			get {return _PRAZOENTR; }
			set {_PRAZOENTR = value; }
		}
				public Nullable<DateTime> DTCOTACAO
		{
			get {return _DTCOTACAO; }
			set {_DTCOTACAO = value; }
		}
				public Nullable<DateTime> DTCOTFORN
		{
			get {return _DTCOTFORN; }
			set {_DTCOTFORN = value; }
		}
		
		/// <summary>
		/// Every field is a value type, so the cast copy is fully independent of the source.
		/// </summary>
		public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

/*
 * Holds a record with a LOGRADOURO string, nullable IDBAIRRO and IDCEP link values and an INATIVO
 * string, each property reading or writing its field, with Clone for a shallow copy.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Draberix.Solus.Entity;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDENDERECOS : ICloneable
    {
        private int _IDENDERECO;
		private string _LOGRADOURO;
		/// <summary>
		/// Both links are plain nullable ints; nothing here checks that matching records exist.
		/// </summary>
		private Nullable<int> _IDBAIRRO;
		private Nullable<int> _IDCEP;
		/// <summary>
		/// Free text or null, compared only by whatever the caller stored.
		/// </summary>
		private string _INATIVO;
		
		public int IDENDERECO
		{
			get {return _IDENDERECO; }
			set {_IDENDERECO = value; }
		}
				public string LOGRADOURO
		{
			get {return _LOGRADOURO; }
			set {_LOGRADOURO = value; }
		}
				public Nullable<int> IDBAIRRO
		{
			get {return _IDBAIRRO; }
			set {_IDBAIRRO = value; }
		}
				public Nullable<int> IDCEP
		{
			get {return _IDCEP; }
			set {_IDCEP = value; }
		}
				public string INATIVO
		{
			get {return _INATIVO; }
			set {_INATIVO = value; }
		}
		
		public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

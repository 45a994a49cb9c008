/*
 * Holds a record with an int key, an optional IDMASTER link value and a DESCRICAO string, copied
 * shallowly by Clone.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Draberix.Solus.Entity;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDDESCGRADE : ICloneable
    {
        private int _IDCDDESCGRADE;
		/// <summary>
		/// Stored as a value only; a null here and a dangling code are both accepted.
		/// </summary>
		private Nullable<int> _IDMASTER;
		private string _DESCRICAO;
		
		public int IDCDDESCGRADE
		{
			get {return _IDCDDESCGRADE; }
			set {_IDCDDESCGRADE = value; }
		}
				public Nullable<int> IDMASTER
		{
			get {return _IDMASTER; }
			set {_IDMASTER = value; }
		}
				public string DESCRICAO
		{
			get {return _DESCRICAO; }
			set {_DESCRICAO = value; }
		}
		
		public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

/*
 * Holds one record with MARCA, MODELO, NUMSERIE, a nullable NUMECF and an INATIVO string, each set
 * and read directly, with Clone giving an independent shallow copy.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Draberix.Solus.Entity;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDECFS : ICloneable
    {
        private int _IDECF;
		private string _MARCA;
		private string _MODELO;
		/// <summary>
		/// NUMSERIE is a string, so any leading zeros or letters a caller supplies are kept as
		/// given.
		/// </summary>
		private string _NUMSERIE;
		private Nullable<int> _NUMECF;
		/// <summary>
		/// Free text or null; no set of accepted values is enforced, so comparisons must match
		/// whatever the caller stored.
		/// </summary>
		private string _INATIVO;
		
		public int IDECF
		{
			get {return _IDECF; }
			set {_IDECF = value; }
		}
				public string MARCA
		{
			get {return _MARCA; }
			set {_MARCA = value; }
		}
				public string MODELO
		{
			get {return _MODELO; }
			set {_MODELO = value; }
		}
				public string NUMSERIE
		{
			get {return _NUMSERIE; }
			set {_NUMSERIE = value; }
		}
				public Nullable<int> NUMECF
		{
			get {return _NUMECF; }
			set {_NUMECF = value; }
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

/*
 * Holds a record with an int key, an optional IDCDCOLABORADORES link value, OBS and DESCRICAO
 * text, an INATIVO string and a nullable TXENTREGA decimal, all set and read directly, with Clone
 * for a shallow copy.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Draberix.Solus.Entity;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDENTREGADORES : ICloneable
    {
        private int _IDENTREGADOR;
		/// <summary>
		/// Held by value only, with no check that a matching record exists.
		/// </summary>
		private Nullable<int> _IDCDCOLABORADORES;
		private string _OBS;
		private string _INATIVO;
		private string _DESCRICAO;
		/// <summary>
		/// Any decimal or null is accepted; null and 0 stay distinct, and arithmetic with a null
		/// value yields null.
		/// </summary>
		private Nullable<decimal> _TXENTREGA;
		
		public int IDENTREGADOR
		{
			get {return _IDENTREGADOR; }
			set {_IDENTREGADOR = value; }
		}
				public Nullable<int> IDCDCOLABORADORES
		{
			get {return _IDCDCOLABORADORES; }
			set {_IDCDCOLABORADORES = value; }
		}
				public string OBS
		{
			get {return _OBS; }
			set {_OBS = value; }
		}
				public string INATIVO
		{
			get {return _INATIVO; }
			set {_INATIVO = value; }
		}
				public string DESCRICAO
		{
			get {return _DESCRICAO; }
			set {_DESCRICAO = value; }
		}
				public Nullable<decimal> TXENTREGA
		{
			get {return _TXENTREGA; }
			set {_TXENTREGA = value; }
		}
		
		public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

/*
 * Holds one history note: an IDHISTORICO key, a nullable DHINCLUSAO timestamp, a nullable
 * CODUSUARIO, and MODULO and OBS text, as mutable properties with a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class HISTORICO : System.ICloneable
	{
		private int _IDHISTORICO;
		/// <summary>
		/// The constructor does not set DHINCLUSAO, so a new instance has no timestamp until a
		/// caller assigns one.
		/// </summary>
		private Nullable<System.DateTime> _DHINCLUSAO;
		private Nullable<int> _CODUSUARIO;
		private string _MODULO;
		private string _OBS;
		public int IDHISTORICO {
			get { return  _IDHISTORICO; }
			set { _IDHISTORICO = value; }
		}
		public Nullable<System.DateTime> DHINCLUSAO {
			get { return  _DHINCLUSAO; }
			set { _DHINCLUSAO = value; }
		}
		public Nullable<int> CODUSUARIO {
			get { return  _CODUSUARIO; }
			set { _CODUSUARIO = value; }
		}
		public string MODULO {
			get { return  _MODULO; }
			set { _MODULO = value; }
		}
		public string OBS {
			get { return  _OBS; }
			set { _OBS = value; }
		}
		
		
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		public HISTORICO () {}
	}
}

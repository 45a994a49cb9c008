/*
 * Holds one small record as get/set properties over private fields, with date and time each kept
 * in a single DateTime? value. Clone returns a shallow MemberwiseClone as object.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS{
	
	/// <summary>
	/// CDCONTROLE_IMPRESSAO
	/// </summary>
	public class CDCONTROLE_IMPRESSAO : ICloneable
	{				
		/// <summary>
		/// Non-nullable key; 0 until assigned.
		/// </summary>
		private int _ID;
		public int ID
		{
			get { return _ID; }
			set { _ID = value;}
		}
		
		private string _IDENTIFICACAO;
		public string IDENTIFICACAO
		{
			get { return _IDENTIFICACAO; }
			set { _IDENTIFICACAO = value;}
		}
		private string _IMPRESSO;
		public string IMPRESSO
		{
			get { return _IMPRESSO; }
			set { _IMPRESSO = value;}
		}
		/// <summary>
		/// DHALTER and DHEMISSAO each carry date and time together; null means no value.
		/// </summary>
		private DateTime? _DHALTER;
		public DateTime? DHALTER
		{
			get { return _DHALTER; }
			set { _DHALTER = value;}
		}
		private DateTime? _DHEMISSAO;
		public DateTime? DHEMISSAO
		{
			get { return _DHEMISSAO; }
			set { _DHEMISSAO = value;}
		}	
		#region ICloneable Members
		/// <summary>
		/// Clona a classe atual
		/// </summary>
		public object Clone()
		{
			// Independent copy, since all fields are strings or value types.
			return this.MemberwiseClone();
		}

		#endregion ICloneable Members
	}
}

/*
 * Holds one short record as get/set properties over private fields with no checks. Clone returns a
 * shallow MemberwiseClone as object.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS{
	
	/// <summary>
	/// CDCOTACAO
	/// </summary>
	public class CDCOTACAO : ICloneable
	{				
		/// <summary>
		/// Non-nullable key; 0 until assigned.
		/// </summary>
		private int _CODCOTACAO;
		public int CODCOTACAO
		{
			get { return _CODCOTACAO; }
			set { _CODCOTACAO = value;}
		}
		
		private DateTime? _DTCOTACAO;
		public DateTime? DTCOTACAO
		{
			get { return _DTCOTACAO; }
			set { _DTCOTACAO = value;}
		}
		private string _OBS;
		public string OBS
		{
			get { return _OBS; }
			set { _OBS = value;}
		}
		private string _STATUS;
		public string STATUS
		{
			get { return _STATUS; }
			set { _STATUS = value;}
		}	
		#region ICloneable Members
		/// <summary>
		/// Clona a classe atual
		/// </summary>
		public object Clone()
		{
			// The copy is independent, since every field is a string or a value type.
			return this.MemberwiseClone();
		}

		#endregion ICloneable Members
	}
}

/*
 * Holds one record of a code, two strings and sync fields as get/set properties over private
 * fields, stored without checks. Clone returns a shallow MemberwiseClone as object, which the
 * caller casts back to CDCORES.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS{
	
	/// <summary>
	/// CDCORES
	/// </summary>
	public class CDCORES : ICloneable
	{				
		/// <summary>
		/// Non-nullable key; a new instance reads 0 until set.
		/// </summary>
		private int _CODCOR;
		public int CODCOR
		{
			get { return _CODCOR; }
			set { _CODCOR = value;}
		}
		
		/// <summary>
		/// Any string is accepted here, whatever its length, and nothing checks it for uniqueness.
		/// </summary>
		private string _SIGLA_COR;
		public string SIGLA_COR
		{
			get { return _SIGLA_COR; }
			set { _SIGLA_COR = value;}
		}
		private string _DESCRICAO;
		public string DESCRICAO
		{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value;}
		}
		private DateTime? _DTALTER;
		public DateTime? DTALTER
		{
			get { return _DTALTER; }
			set { _DTALTER = value;}
		}
		private TimeSpan? _HRALTER;
		public TimeSpan? HRALTER
		{
			get { return _HRALTER; }
			set { _HRALTER = value;}
		}
		private int? _IDSERVER;
		public int? IDSERVER
		{
			get { return _IDSERVER; }
			set { _IDSERVER = value;}
		}
		private string _ENVIADO;
		public string ENVIADO
		{
			get { return _ENVIADO; }
			set { _ENVIADO = value;}
		}	
		#region ICloneable Members
		/// <summary>
		/// Clona a classe atual
		/// </summary>
		public object Clone()
		{
			// The fields are strings and value types, so editing the copy leaves this instance
			// unchanged.
			return this.MemberwiseClone();
		}

		#endregion ICloneable Members
	}
}

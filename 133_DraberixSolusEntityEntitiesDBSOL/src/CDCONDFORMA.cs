/*
 * Holds one record of two nullable int codes plus nullable settings and sync fields, as get/set
 * properties over private fields that store any value unchecked. Clone returns a shallow
 * MemberwiseClone as object, which the caller casts back to CDCONDFORMA.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS{
	
	/// <summary>
	/// CDCONDFORMA
	/// </summary>
	public class CDCONDFORMA : ICloneable
	{				
		private int _IDCONDFORMA;
		public int IDCONDFORMA
		{
			get { return _IDCONDFORMA; }
			set { _IDCONDFORMA = value;}
		}
		
		/// <summary>
		/// Both CODFORMA and CODCOND are int?, so either can be null while IDCONDFORMA is set;
		/// nothing requires the pair to be filled.
		/// </summary>
		private int? _CODFORMA;
		public int? CODFORMA
		{
			get { return _CODFORMA; }
			set { _CODFORMA = value;}
		}
		private int? _CODCOND;
		public int? CODCOND
		{
			get { return _CODCOND; }
			set { _CODCOND = value;}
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
		private string _INATIVO;
		public string INATIVO
		{
			get { return _INATIVO; }
			set { _INATIVO = value;}
		}
		/// <summary>
		/// No range check: negative, zero or large values are stored as given.
		/// </summary>
		private int? _VAR_DIAS_DTVENC;
		public int? VAR_DIAS_DTVENC
		{
			get { return _VAR_DIAS_DTVENC; }
			set { _VAR_DIAS_DTVENC = value;}
		}
		private decimal? _DESC_COMISSAO;
		public decimal? DESC_COMISSAO
		{
			get { return _DESC_COMISSAO; }
			set { _DESC_COMISSAO = value;}
		}
		/// <summary>
		/// decimal?, so a stored 0 and an absent value (null) stay distinct.
		/// </summary>
		private decimal? _PERACRESC;
		public decimal? PERACRESC
		{
			get { return _PERACRESC; }
			set { _PERACRESC = value;}
		}	
		#region ICloneable Members
		/// <summary>
		/// Clona a classe atual
		/// </summary>
		public object Clone()
		{
			// The fields are strings and nullable value types, so the shallow copy is fully
			// independent of this instance.
			return this.MemberwiseClone();
		}

		#endregion ICloneable Members
	}
}

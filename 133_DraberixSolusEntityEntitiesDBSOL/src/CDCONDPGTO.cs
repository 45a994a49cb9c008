/*
 * Holds one record with a count, twelve numbered VENC slots and nullable percentage fields, each a
 * get/set property over a private field with no validation. Nothing links the slots to the count.
 * Clone returns a shallow MemberwiseClone as object, which the caller must cast back to
 * CDCONDPGTO.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS{
	
	/// <summary>
	/// CDCONDPGTO
	/// </summary>
	public class CDCONDPGTO : ICloneable
	{				
		/// <summary>
		/// Non-nullable key; a fresh instance reads 0 until assigned.
		/// </summary>
		private int _CODCOND;
		public int CODCOND
		{
			get { return _CODCOND; }
			set { _CODCOND = value;}
		}
		
		private string _DESCRICAO;
		public string DESCRICAO
		{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value;}
		}
		/// <summary>
		/// QTDPARC is not checked against the VENC slots, so QTDPARC = 3 with VENC4 through VENC12
		/// also set, or with VENC2 left null, is stored as given.
		/// </summary>
		private int? _QTDPARC;
		public int? QTDPARC
		{
			get { return _QTDPARC; }
			set { _QTDPARC = value;}
		}
		/// <summary>
		/// VENC1 to VENC12 are twelve separate int? properties, not a list, so code that walks them
		/// must name each one; there is no slot past VENC12.
		/// </summary>
		private int? _VENC1;
		public int? VENC1
		{
			get { return _VENC1; }
			set { _VENC1 = value;}
		}
		private int? _VENC2;
		public int? VENC2
		{
			get { return _VENC2; }
			set { _VENC2 = value;}
		}
		private int? _VENC3;
		public int? VENC3
		{
			get { return _VENC3; }
			set { _VENC3 = value;}
		}
		private int? _VENC4;
		public int? VENC4
		{
			get { return _VENC4; }
			set { _VENC4 = value;}
		}
		private int? _VENC5;
		public int? VENC5
		{
			get { return _VENC5; }
			set { _VENC5 = value;}
		}
		private int? _VENC6;
		public int? VENC6
		{
			get { return _VENC6; }
			set { _VENC6 = value;}
		}
		private int? _VENC7;
		public int? VENC7
		{
			get { return _VENC7; }
			set { _VENC7 = value;}
		}
		private int? _VENC8;
		public int? VENC8
		{
			get { return _VENC8; }
			set { _VENC8 = value;}
		}
		private int? _VENC9;
		public int? VENC9
		{
			get { return _VENC9; }
			set { _VENC9 = value;}
		}
		private int? _VENC10;
		public int? VENC10
		{
			get { return _VENC10; }
			set { _VENC10 = value;}
		}
		private int? _VENC11;
		public int? VENC11
		{
			get { return _VENC11; }
			set { _VENC11 = value;}
		}
		/// <summary>
		/// Last of the fixed slots; a value here is kept even when QTDPARC is below 12.
		/// </summary>
		private int? _VENC12;
		public int? VENC12
		{
			get { return _VENC12; }
			set { _VENC12 = value;}
		}
		/// <summary>
		/// PERACRESC and PERDESC are independent decimal? values; both may be set at once and
		/// neither limits the other.
		/// </summary>
		private decimal? _PERACRESC;
		public decimal? PERACRESC
		{
			get { return _PERACRESC; }
			set { _PERACRESC = value;}
		}
		private decimal? _PERDESC;
		public decimal? PERDESC
		{
			get { return _PERDESC; }
			set { _PERDESC = value;}
		}
		private string _INATIVO;
		public string INATIVO
		{
			get { return _INATIVO; }
			set { _INATIVO = value;}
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
		/// <summary>
		/// int?, stored without any check against the other fields.
		/// </summary>
		private int? _INDICE_CONDICAO;
		public int? INDICE_CONDICAO
		{
			get { return _INDICE_CONDICAO; }
			set { _INDICE_CONDICAO = value;}
		}	
		#region ICloneable Members
		/// <summary>
		/// Clona a classe atual
		/// </summary>
		public object Clone()
		{
			// Every field is a string or nullable value type, so the shallow copy can be edited
			// without touching this instance.
			return this.MemberwiseClone();
		}

		#endregion ICloneable Members
	}
}

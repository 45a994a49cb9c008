using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTELEFONE
	/// </summary>
	public class CDTELEFONE : ICloneable
	{
		#region Campos
		/// <summary>
		/// One phone number. Both links, CODTELEFONETIPO and CODPESSOA, are nullable, so a number
		/// can exist with neither set.
		/// </summary>
		private int _IDTELEFONE;
		private Nullable<int> _CODTELEFONETIPO;
		private Nullable<int> _CODPESSOA;
		/// <summary>
		/// NRTEL is text, so leading zeros and separators are kept as entered. No format is checked
		/// here.
		/// </summary>
		private string _NRTEL;
		private string _CONTATO;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// IDTELEFONE
		/// </summary>
		public int IDTELEFONE{
			get { return _IDTELEFONE; }
			set { _IDTELEFONE = value; }
		}
		/// <summary>
		/// CODTELEFONETIPO
		/// </summary>
		public Nullable<int> CODTELEFONETIPO{
			get { return _CODTELEFONETIPO; }
			set { _CODTELEFONETIPO = value; }
		}
		/// <summary>
		/// CODPESSOA
		/// </summary>
		public Nullable<int> CODPESSOA{
			get { return _CODPESSOA; }
			set { _CODPESSOA = value; }
		}
		/// <summary>
		/// NRTEL
		/// </summary>
		public string NRTEL{
			get { return _NRTEL; }
			set { _NRTEL = value; }
		}
		/// <summary>
		/// CONTATO
		/// </summary>
		public string CONTATO{
			get { return _CONTATO; }
			set { _CONTATO = value; }
		}
		#endregion
		#region Métodos
		/// <summary>
		/// Clona objeto da classe atual
		/// </summary>
		public object Clone()
		{
			// The copy keeps the same link values. Editing it leaves the original unchanged.
			return this.MemberwiseClone();
		}
		#endregion
	}
}

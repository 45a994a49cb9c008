using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTIPONF
	/// </summary>
	public class CDTIPONF : ICloneable
	{
		#region Campos
		/// <summary>
		/// Invoice type. CODTIPO is the only required number, while CODFINALIDADENFE and IDSERVER
		/// may be null.
		/// </summary>
		private int _CODTIPO;
		private string _DESCRICAO;
		/// <summary>
		/// The change date and time live in two nullable members that can be null independently.
		/// </summary>
		private Nullable<DateTime> _DTALTER;
		private Nullable<TimeSpan> _HRALTER;
		private Nullable<int> _IDSERVER;
		/// <summary>
		/// ENVIADO and INATIVO are text flags, and this class checks neither value.
		/// </summary>
		private string  _ENVIADO;
		private string _INATIVO;
		/// <summary>
		/// CODFINALIDADENFE holds an int code by value. Nothing here ties it to another record.
		/// </summary>
		private Nullable<int> _CODFINALIDADENFE;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// CODTIPO
		/// </summary>
		public int CODTIPO{
			get { return _CODTIPO; }
			set { _CODTIPO = value; }
		}
		/// <summary>
		/// DESCRICAO
		/// </summary>
		public string DESCRICAO{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value; }
		}
		/// <summary>
		/// DTALTER
		/// </summary>
		public Nullable<DateTime> DTALTER{
			get { return _DTALTER; }
			set { _DTALTER = value; }
		}
		/// <summary>
		/// HRALTER
		/// </summary>
		public Nullable<TimeSpan>HRALTER{
			get { return _HRALTER; }
			set { _HRALTER = value; }
		}
		/// <summary>
		/// IDSERVER
		/// </summary>
		public Nullable<int> IDSERVER{
			get { return _IDSERVER; }
			set { _IDSERVER = value; }
		}
		/// <summary>
		/// ENVIADO
		/// </summary>
		public string  ENVIADO{
			get { return _ENVIADO; }
			set { _ENVIADO = value; }
		}
		/// <summary>
		/// INATIVO
		/// </summary>
		public string INATIVO{
			get { return _INATIVO; }
			set { _INATIVO = value; }
		}
		/// <summary>
		/// CODFINALIDADENFE
		/// </summary>
		public Nullable<int> CODFINALIDADENFE{
			get { return _CODFINALIDADENFE; }
			set { _CODFINALIDADENFE = value; }
		}
		#endregion
		#region Métodos
		/// <summary>
		/// Clona objeto da classe atual
		/// </summary>
		public object Clone()
		{
			// Shallow copy. Every field is a value type or a string, so edits to the copy stay on
			// the copy.
			return this.MemberwiseClone();
		}
		#endregion
	}
}

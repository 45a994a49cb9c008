/*
 * Holds one record as private fields behind pass-through get/set properties with no validation: an
 * int key, several strings, nullable ints, nullable decimals and one nullable DateTime. Clone
 * copies every field. Unlike CDTECLADO, this class keeps its change stamp in a single DateTime.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTEMPLATETRIB
	/// </summary>
	public class CDTEMPLATETRIB : ICloneable
	{
		#region Campos
		/// <summary>
		/// Non-nullable, so it reads 0 on a new instance until it is set.
		/// </summary>
		private int _IDTEMPLATE;
		private string _DESCRTEMPLATE;
		private Nullable<int> _CODTRIBUTACAO;
		/// <summary>
		/// The nullable decimals keep the exact value assigned, scale included; nothing limits them
		/// to 0 through 100 or rounds them, so 12.50 is stored and read back as 12.50.
		/// </summary>
		private Nullable<decimal> _PERCALIQTRIB;
		/// <summary>
		/// TIPOALIQTRIB is free text; nothing here ties its content to the decimal rate fields.
		/// </summary>
		private string _TIPOALIQTRIB;
		private Nullable<decimal> _PERCREDTRIB;
		private Nullable<int> _CODNF;
		private Nullable<int> _CODECF;
		private Nullable<int> _CODIPI;
		private Nullable<int> _IDCFOP;
		private Nullable<int> _CODTPCOFINS;
		private Nullable<int> _CODTPPIS;
		private Nullable<decimal> _PERCICMSCRED;
		private string _CODGRPFISCAL;
		/// <summary>
		/// A single nullable DateTime holds both date and time, unlike the separate DTALTER and
		/// HRALTER pair in CDTECLADO; its Kind is stored unchanged.
		/// </summary>
		private Nullable<DateTime> _DHALTER;
		/// <summary>
		/// INATIVO is a string, so any value including null passes; no allowed values are enforced.
		/// </summary>
		private string _INATIVO;
		private Nullable<int> _CODALIQECF;
		private Nullable<int> _CODALIQNF;
		private Nullable<int> _CODALIQ;
		private Nullable<decimal> _PERCALIQTRIBNF;
		private Nullable<int> _CODTRIBSN;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// IDTEMPLATE
		/// </summary>
		public int IDTEMPLATE{
			get { return _IDTEMPLATE; }
			set { _IDTEMPLATE = value; }
		}
		/// <summary>
		/// DESCRTEMPLATE
		/// </summary>
		public string DESCRTEMPLATE{
			get { return _DESCRTEMPLATE; }
			set { _DESCRTEMPLATE = value; }
		}
		/// <summary>
		/// CODTRIBUTACAO
		/// </summary>
		public Nullable<int> CODTRIBUTACAO{
			get { return _CODTRIBUTACAO; }
			set { _CODTRIBUTACAO = value; }
		}
		/// <summary>
		/// PERCALIQTRIB
		/// </summary>
		public Nullable<decimal> PERCALIQTRIB{
			// Assigning null clears the rate; reading .Value while it is null throws, so callers
			// should test HasValue first.
			get { return _PERCALIQTRIB; }
			set { _PERCALIQTRIB = value; }
		}
		/// <summary>
		/// TIPOALIQTRIB
		/// </summary>
		public string TIPOALIQTRIB{
			get { return _TIPOALIQTRIB; }
			set { _TIPOALIQTRIB = value; }
		}
		/// <summary>
		/// PERCREDTRIB
		/// </summary>
		public Nullable<decimal> PERCREDTRIB{
			get { return _PERCREDTRIB; }
			set { _PERCREDTRIB = value; }
		}
		/// <summary>
		/// CODNF
		/// </summary>
		public Nullable<int> CODNF{
			get { return _CODNF; }
			set { _CODNF = value; }
		}
		/// <summary>
		/// CODECF
		/// </summary>
		public Nullable<int> CODECF{
			get { return _CODECF; }
			set { _CODECF = value; }
		}
		/// <summary>
		/// CODIPI
		/// </summary>
		public Nullable<int> CODIPI{
			get { return _CODIPI; }
			set { _CODIPI = value; }
		}
		/// <summary>
		/// IDCFOP
		/// </summary>
		public Nullable<int> IDCFOP{
			get { return _IDCFOP; }
			set { _IDCFOP = value; }
		}
		/// <summary>
		/// CODTPCOFINS
		/// </summary>
		public Nullable<int> CODTPCOFINS{
			get { return _CODTPCOFINS; }
			set { _CODTPCOFINS = value; }
		}
		/// <summary>
		/// CODTPPIS
		/// </summary>
		public Nullable<int> CODTPPIS{
			get { return _CODTPPIS; }
			set { _CODTPPIS = value; }
		}
		/// <summary>
		/// PERCICMSCRED
		/// </summary>
		public Nullable<decimal> PERCICMSCRED{
			get { return _PERCICMSCRED; }
			set { _PERCICMSCRED = value; }
		}
		/// <summary>
		/// CODGRPFISCAL
		/// </summary>
		public string CODGRPFISCAL{
			get { return _CODGRPFISCAL; }
			set { _CODGRPFISCAL = value; }
		}
		/// <summary>
		/// DHALTER
		/// </summary>
		public Nullable<DateTime> DHALTER{
			// Stored as given; a caller starting from a separate date and TimeSpan must combine
			// them before assigning.
			get { return _DHALTER; }
			set { _DHALTER = value; }
		}
		/// <summary>
		/// INATIVO
		/// </summary>
		public string INATIVO{
			get { return _INATIVO; }
			set { _INATIVO = value; }
		}
		/// <summary>
		/// CODALIQECF
		/// </summary>
		public Nullable<int> CODALIQECF{
			get { return _CODALIQECF; }
			set { _CODALIQECF = value; }
		}
		/// <summary>
		/// CODALIQNF
		/// </summary>
		public Nullable<int> CODALIQNF{
			get { return _CODALIQNF; }
			set { _CODALIQNF = value; }
		}
		/// <summary>
		/// CODALIQ
		/// </summary>
		public Nullable<int> CODALIQ{
			get { return _CODALIQ; }
			set { _CODALIQ = value; }
		}
		/// <summary>
		/// PERCALIQTRIBNF
		/// </summary>
		public Nullable<decimal> PERCALIQTRIBNF{
			get { return _PERCALIQTRIBNF; }
			set { _PERCALIQTRIBNF = value; }
		}
		/// <summary>
		/// CODTRIBSN
		/// </summary>
		public Nullable<int> CODTRIBSN{
			get { return _CODTRIBSN; }
			set { _CODTRIBSN = value; }
		}
		#endregion
		#region Métodos
		/// <summary>
		/// Clona objeto da classe atual
		/// </summary>
		public object Clone()
		{
			// Makes a shallow copy of every field. With only value types, nullable value types and
			// immutable strings, changing the clone never alters the original. Cast the returned
			// object back to CDTEMPLATETRIB.
			return this.MemberwiseClone();
		}
		#endregion
	}
}

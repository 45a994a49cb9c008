//----------------------------------------------------------------------------------------
// Código gerado automaticamente. Qualquer alteração neste arquivo poderá ser perdida.
// Template 		 : Draberix_DbFirstModel_POCO_v3.4.x.tt
// Versão do Template: 3.4.10
//----------------------------------------------------------------------------------------

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	using System;
	#region Usings customizados
		using System.Data.SqlClient;
	#endregion

	/// <summary>
	/// Holds one record of a non-nullable int, an int?, a nullable date and time, and a long run of
	/// string properties, each read and written straight through its own private field. No accessor
	/// validates, converts or relates one property to another, so any rule about allowed values
	/// lives with the callers. Clone returns a member-by-member copy. Every field is an int, a
	/// nullable value type or an immutable string, so the copy can be edited without altering the
	/// source.
	/// </summary>
	public class CDOPERADORES : ICloneable
	{

		#region Properties
		#region property: CODOPER
		/// <summary>
		/// Non-nullable, so a new instance reads 0 here until assigned.
		/// </summary>
		private int _CODOPER;
		public int CODOPER
		{
			get
			{
				return _CODOPER;
			}
			set
			{
				_CODOPER = value;
				
			}
		}
		#endregion
		#region property: IDCDCOLABORADORES
		/// <summary>
		/// An int? holding only a number: null is kept apart from 0, and no object is loaded or
		/// checked through it.
		/// </summary>
		private int? _IDCDCOLABORADORES;
		public int? IDCDCOLABORADORES
		{
			get
			{
				return _IDCDCOLABORADORES;
			}
			set
			{
				_IDCDCOLABORADORES = value;
				
			}
		}
		#endregion
		#region property: NOME
		private string _NOME;
		public string NOME
		{
			get
			{
				return _NOME;
			}
			set
			{
				_NOME = value;
				
			}
		}
		#endregion
		#region property: SENHA
		/// <summary>
		/// Returned exactly as assigned, with no transformation in the getter or setter, and copied
		/// to any instance made by Clone.
		/// </summary>
		private string _SENHA;
		public string SENHA
		{
			get
			{
				return _SENHA;
			}
			set
			{
				_SENHA = value;
				
			}
		}
		#endregion
		#region property: FECHAPDV
		/// <summary>
		/// This and the string properties that follow accept any text. Comparing them with == is
		/// ordinal and case-sensitive, so values differing only in letter case, or null against
		/// empty, count as different.
		/// </summary>
		private string _FECHAPDV;
		public string FECHAPDV
		{
			get
			{
				return _FECHAPDV;
			}
			set
			{
				_FECHAPDV = value;
				
			}
		}
		#endregion
		#region property: FECHAMENTODIA
		private string _FECHAMENTODIA;
		public string FECHAMENTODIA
		{
			get
			{
				return _FECHAMENTODIA;
			}
			set
			{
				_FECHAMENTODIA = value;
				
			}
		}
		#endregion
		#region property: CANCELAITEM
		/// <summary>
		/// CANCELAITEM, CANCELACUPOM and CANCELAESPECIAL are three separate fields, and setting one
		/// never changes another.
		/// </summary>
		private string _CANCELAITEM;
		public string CANCELAITEM
		{
			get
			{
				return _CANCELAITEM;
			}
			set
			{
				_CANCELAITEM = value;
				
			}
		}
		#endregion
		#region property: CANCELACUPOM
		private string _CANCELACUPOM;
		public string CANCELACUPOM
		{
			get
			{
				return _CANCELACUPOM;
			}
			set
			{
				_CANCELACUPOM = value;
				
			}
		}
		#endregion
		#region property: CANCELAESPECIAL
		private string _CANCELAESPECIAL;
		public string CANCELAESPECIAL
		{
			get
			{
				return _CANCELAESPECIAL;
			}
			set
			{
				_CANCELAESPECIAL = value;
				
			}
		}
		#endregion
		#region property: ABREGAVETA
		private string _ABREGAVETA;
		public string ABREGAVETA
		{
			get
			{
				return _ABREGAVETA;
			}
			set
			{
				_ABREGAVETA = value;
				
			}
		}
		#endregion
		#region property: LIBERADESCONTO
		private string _LIBERADESCONTO;
		public string LIBERADESCONTO
		{
			get
			{
				return _LIBERADESCONTO;
			}
			set
			{
				_LIBERADESCONTO = value;
				
			}
		}
		#endregion
		#region property: LIBERACLIENTE
		private string _LIBERACLIENTE;
		public string LIBERACLIENTE
		{
			get
			{
				return _LIBERACLIENTE;
			}
			set
			{
				_LIBERACLIENTE = value;
				
			}
		}
		#endregion
		#region property: CANCELACOMANDA
		/// <summary>
		/// Separate from CANCELAR_ITEM_COMANDA further down. The class keeps no link between the
		/// two, so each must be assigned on its own.
		/// </summary>
		private string _CANCELACOMANDA;
		public string CANCELACOMANDA
		{
			get
			{
				return _CANCELACOMANDA;
			}
			set
			{
				_CANCELACOMANDA = value;
				
			}
		}
		#endregion
		#region property: DTALTER
		private DateTime? _DTALTER;
		public DateTime? DTALTER
		{
			get
			{
				return _DTALTER;
			}
			set
			{
				_DTALTER = value;
				
			}
		}
		#endregion
		#region property: HRALTER
		/// <summary>
		/// Stored apart from _DTALTER, so either may be null while the other is set.
		/// </summary>
		private TimeSpan? _HRALTER;
		public TimeSpan? HRALTER
		{
			get
			{
				return _HRALTER;
			}
			set
			{
				_HRALTER = value;
				
			}
		}
		#endregion
		#region property: IDSERVER
		/// <summary>
		/// Null and 0 remain different values in this int?.
		/// </summary>
		private int? _IDSERVER;
		public int? IDSERVER
		{
			get
			{
				return _IDSERVER;
			}
			set
			{
				_IDSERVER = value;
				
			}
		}
		#endregion
		#region property: ENVIADO
		private string _ENVIADO;
		public string ENVIADO
		{
			get
			{
				return _ENVIADO;
			}
			set
			{
				_ENVIADO = value;
				
			}
		}
		#endregion
		#region property: GERENCIA
		/// <summary>
		/// Plain text like the other string properties; no setter gives it precedence over, or lets
		/// it imply, any of the others.
		/// </summary>
		private string _GERENCIA;
		public string GERENCIA
		{
			get
			{
				return _GERENCIA;
			}
			set
			{
				_GERENCIA = value;
				
			}
		}
		#endregion
		#region property: INATIVO
		/// <summary>
		/// Kept as a string, so an empty or null value is stored as given rather than defaulted.
		/// </summary>
		private string _INATIVO;
		public string INATIVO
		{
			get
			{
				return _INATIVO;
			}
			set
			{
				_INATIVO = value;
				
			}
		}
		#endregion
		#region property: TRANSFERECOMANDA
		private string _TRANSFERECOMANDA;
		public string TRANSFERECOMANDA
		{
			get
			{
				return _TRANSFERECOMANDA;
			}
			set
			{
				_TRANSFERECOMANDA = value;
				
			}
		}
		#endregion
		#region property: ALTERPDV
		private string _ALTERPDV;
		public string ALTERPDV
		{
			get
			{
				return _ALTERPDV;
			}
			set
			{
				_ALTERPDV = value;
				
			}
		}
		#endregion
		#region property: OUTROS_SERVICOS
		private string _OUTROS_SERVICOS;
		public string OUTROS_SERVICOS
		{
			get
			{
				return _OUTROS_SERVICOS;
			}
			set
			{
				_OUTROS_SERVICOS = value;
				
			}
		}
		#endregion
		#region property: CANCELAR_ITEM_COMANDA
		private string _CANCELAR_ITEM_COMANDA;
		public string CANCELAR_ITEM_COMANDA
		{
			get
			{
				return _CANCELAR_ITEM_COMANDA;
			}
			set
			{
				_CANCELAR_ITEM_COMANDA = value;
				
			}
		}
		#endregion
		#region property: BLOQUEAR_COMANDA
		private string _BLOQUEAR_COMANDA;
		public string BLOQUEAR_COMANDA
		{
			get
			{
				return _BLOQUEAR_COMANDA;
			}
			set
			{
				_BLOQUEAR_COMANDA = value;
				
			}
		}
		#endregion
		#region property: SAIR_COMANDA
		private string _SAIR_COMANDA;
		public string SAIR_COMANDA
		{
			get
			{
				return _SAIR_COMANDA;
			}
			set
			{
				_SAIR_COMANDA = value;
				
			}
		}
		#endregion
		#region property: CONSULTA_MAPA_MESAS
		private string _CONSULTA_MAPA_MESAS;
		public string CONSULTA_MAPA_MESAS
		{
			get
			{
				return _CONSULTA_MAPA_MESAS;
			}
			set
			{
				_CONSULTA_MAPA_MESAS = value;
				
			}
		}
		#endregion
		#region property: BAIXAR_TITULO
		private string _BAIXAR_TITULO;
		public string BAIXAR_TITULO
		{
			get
			{
				return _BAIXAR_TITULO;
			}
			set
			{
				_BAIXAR_TITULO = value;
				
			}
		}
		#endregion
		#endregion

		#region Clone Method
		/// <summary>
		/// A shallow copy is enough here because no field holds a mutable object; for example,
		/// setting NOME on the clone leaves the original's NOME as it was.
		/// </summary>
		public object Clone(){
			return MemberwiseClone();
		}
		#endregion

	}


}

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
	/// Stores one record as get/set properties over private fields: an int, strings, and a nullable
	/// date, time and int. No accessor holds any logic. Clone makes a member-by-member copy that
	/// can be changed freely without touching the source.
	/// </summary>
	public class CDOPERACAOFIN : ICloneable
	{

		#region Properties
		#region property: CODOPERACAO
		private int _CODOPERACAO;
		public int CODOPERACAO
		{
			get
			{
				return _CODOPERACAO;
			}
			set
			{
				_CODOPERACAO = value;
				
			}
		}
		#endregion
		#region property: DESCRICAO
		private string _DESCRICAO;
		public string DESCRICAO
		{
			get
			{
				return _DESCRICAO;
			}
			set
			{
				_DESCRICAO = value;
				
			}
		}
		#endregion
		#region property: INATIVO
		/// <summary>
		/// Text, not a bool: whatever string is assigned, null and empty included, comes back
		/// unchanged.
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
		/// Independent of _DTALTER, so a value here with a null date, or the reverse, is accepted.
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
		/// An int? keeps null apart from 0, so a missing value does not read as 0.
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
		/// <summary>
		/// Free text with no fixed set of allowed values enforced by the setter.
		/// </summary>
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
		#endregion

		#region Clone Method
		public object Clone(){
			return MemberwiseClone();
		}
		#endregion

	}


}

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
	/// Carries one record's values through plain get/set properties, each reading and writing its
	/// own private field with no validation, conversion or change tracking. Clone returns a
	/// member-by-member copy. Every field is an int, a nullable value type or a string, so
	/// reassigning a property on the copy leaves the original untouched.
	/// </summary>
	public class CDNCM : ICloneable
	{

		#region Properties
		#region property: IDNCM
		private int _IDNCM;
		public int IDNCM
		{
			get
			{
				return _IDNCM;
			}
			set
			{
				_IDNCM = value;
				
			}
		}
		#endregion
		#region property: CODNCM
		private string _CODNCM;
		public string CODNCM
		{
			get
			{
				return _CODNCM;
			}
			set
			{
				_CODNCM = value;
				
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
		#region property: DTALTER
		/// <summary>
		/// This DateTime? and the TimeSpan? in _HALTER are stored apart. Nothing combines or
		/// cross-checks them, so one may be null while the other holds a value.
		/// </summary>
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
		#region property: HALTER
		private TimeSpan? _HALTER;
		public TimeSpan? HALTER
		{
			get
			{
				return _HALTER;
			}
			set
			{
				_HALTER = value;
				
			}
		}
		#endregion
		#region property: INATIVO
		/// <summary>
		/// A string rather than a bool, so any text, empty or null included, is kept and returned
		/// exactly as assigned.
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
		#endregion

		#region Clone Method
		public object Clone(){
			return MemberwiseClone();
		}
		#endregion

	}


}

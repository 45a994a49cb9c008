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
	/// Wraps an int and a string in get/set properties with no validation. Clone returns a
	/// member-by-member copy whose properties can be reassigned without affecting the original.
	/// </summary>
	public class CDOBSERVACAOPROD : ICloneable
	{

		#region Properties
		#region property: CODOBSPROD
		/// <summary>
		/// Starts at 0 on a new instance, while DESCRICAO starts as null.
		/// </summary>
		private int _CODOBSPROD;
		public int CODOBSPROD
		{
			get
			{
				return _CODOBSPROD;
			}
			set
			{
				_CODOBSPROD = value;
				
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
		#endregion

		#region Clone Method
		/// <summary>
		/// A member-by-member copy suffices because neither field refers to a mutable object.
		/// </summary>
		public object Clone(){
			return MemberwiseClone();
		}
		#endregion

	}


}

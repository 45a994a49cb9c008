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
	/// Stores an int and two strings through get/set properties that neither validate nor
	/// transform. Clone returns a member-by-member copy that can be changed without affecting the
	/// source.
	/// </summary>
	public class CDPACOTESVENDAS : ICloneable
	{

		#region Properties
		#region property: CODPACOTESVENDAS
		/// <summary>
		/// Non-nullable, so a new instance holds 0 here, which cannot be told apart from an
		/// assigned 0.
		/// </summary>
		private int _CODPACOTESVENDAS;
		public int CODPACOTESVENDAS
		{
			get
			{
				return _CODPACOTESVENDAS;
			}
			set
			{
				_CODPACOTESVENDAS = value;
				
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
		/// Free text rather than a bool, and == on it is case-sensitive.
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

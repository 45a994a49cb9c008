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
	/// Keeps an int and two strings in plain get/set properties with no checks. Clone copies them
	/// into an independent instance.
	/// </summary>
	public class CDORIGEM : ICloneable
	{

		#region Properties
		#region property: IDCDORIGEM
		/// <summary>
		/// Reads 0 on a new instance, while both strings start as null.
		/// </summary>
		private int _IDCDORIGEM;
		public int IDCDORIGEM
		{
			get
			{
				return _IDCDORIGEM;
			}
			set
			{
				_IDCDORIGEM = value;
				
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
		/// Any string, null or empty included, is stored and returned unchanged; nothing limits it
		/// to a fixed set.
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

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
	/// Pairs an int and a string in plain get/set properties with no checks. Clone returns a
	/// member-by-member copy that can be changed without touching the original.
	/// </summary>
	public class CDPEDIDOTPENTR : ICloneable
	{

		#region Properties
		#region property: CODTPENTR
		/// <summary>
		/// Reads 0 on a new instance, while DESCRICAO starts as null; no setter rejects 0,
		/// negatives or null text.
		/// </summary>
		private int _CODTPENTR;
		public int CODTPENTR
		{
			get
			{
				return _CODTPENTR;
			}
			set
			{
				_CODTPENTR = value;
				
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
		public object Clone(){
			return MemberwiseClone();
		}
		#endregion

	}


}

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
	/// Holds three integers behind plain get/set properties with no checks. Clone copies them
	/// member by member into an independent instance.
	/// </summary>
	public class CDOBSPROD_GRUPO : ICloneable
	{

		#region Properties
		#region property: IDOBSPROD_GRUPO
		/// <summary>
		/// Non-nullable, so it reads 0 until set, unlike the two int? properties that follow.
		/// </summary>
		private int _IDOBSPROD_GRUPO;
		public int IDOBSPROD_GRUPO
		{
			get
			{
				return _IDOBSPROD_GRUPO;
			}
			set
			{
				_IDOBSPROD_GRUPO = value;
				
			}
		}
		#endregion
		#region property: IDGRUPO
		/// <summary>
		/// IDGRUPO and CODOBSPROD are int?, so null stays distinct from 0. The class stores bare
		/// numbers and never checks them against other records.
		/// </summary>
		private int? _IDGRUPO;
		public int? IDGRUPO
		{
			get
			{
				return _IDGRUPO;
			}
			set
			{
				_IDGRUPO = value;
				
			}
		}
		#endregion
		#region property: CODOBSPROD
		private int? _CODOBSPROD;
		public int? CODOBSPROD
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
		#endregion

		#region Clone Method
		public object Clone(){
			return MemberwiseClone();
		}
		#endregion

	}


}

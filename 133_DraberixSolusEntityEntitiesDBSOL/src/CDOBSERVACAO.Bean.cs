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
	/// Holds one record as plain get/set properties over private fields, with no checks in any
	/// setter. Clone gives a member-by-member copy that shares nothing mutable with the original.
	/// </summary>
	public class CDOBSERVACAO : ICloneable
	{

		#region Properties
		#region property: CODOBS
		/// <summary>
		/// Non-nullable, so a fresh instance reads 0 here until assigned; the nullable fields below
		/// start as null instead.
		/// </summary>
		private int _CODOBS;
		public int CODOBS
		{
			get
			{
				return _CODOBS;
			}
			set
			{
				_CODOBS = value;
				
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
		/// Kept apart from the DateTime? in _DTALTER, and the class never merges the two, so a
		/// caller joining them must handle either being null.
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
		/// As an int?, null and 0 remain distinct values, and nothing here maps one to the other.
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
		#region property: OBSPERSONALIZADA
		private string _OBSPERSONALIZADA;
		public string OBSPERSONALIZADA
		{
			get
			{
				return _OBSPERSONALIZADA;
			}
			set
			{
				_OBSPERSONALIZADA = value;
				
			}
		}
		#endregion
		#endregion

		#region Clone Method
		/// <summary>
		/// MemberwiseClone copies each field; strings are shared but immutable, so setting
		/// OBSPERSONALIZADA on the copy does not change the original.
		/// </summary>
		public object Clone(){
			return MemberwiseClone();
		}
		#endregion

	}


}

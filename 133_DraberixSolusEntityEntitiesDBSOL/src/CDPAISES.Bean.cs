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
	/// Holds one record as get/set properties over private fields, mixing a non-nullable int,
	/// strings, and nullable date, time and int values. Clone gives a member-by-member copy that
	/// shares nothing mutable.
	/// </summary>
	public class CDPAISES : ICloneable
	{

		#region Properties
		#region property: IDPAISES
		private int _IDPAISES;
		public int IDPAISES
		{
			get
			{
				return _IDPAISES;
			}
			set
			{
				_IDPAISES = value;
				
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
		#region property: DTALTER
		/// <summary>
		/// This DateTime? and the TimeSpan? in _HRALTER are separate, and nothing joins them into
		/// one moment.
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
		#region property: HRALTER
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
		/// As an int?, a missing value is null rather than 0.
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
		/// Free text with no restriction on allowed values.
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
		#region property: CODBACEN
		/// <summary>
		/// Being a string, a digit code such as 0105 keeps its leading zero, which an int would
		/// drop.
		/// </summary>
		private string _CODBACEN;
		public string CODBACEN
		{
			get
			{
				return _CODBACEN;
			}
			set
			{
				_CODBACEN = value;
				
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

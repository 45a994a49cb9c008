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
	/// Holds one record as plain get/set properties: dates, a status string, several int? codes, a
	/// decimal? total, a text field, and a separate pair of nullable date and time values. No
	/// accessor computes or checks anything, so consistency between fields is left to callers.
	/// Clone gives a member-by-member copy.
	/// </summary>
	public class CDPEDCOMPRA : ICloneable
	{

		#region Properties
		#region property: CODPEDCOMPRA
		private int _CODPEDCOMPRA;
		public int CODPEDCOMPRA
		{
			get
			{
				return _CODPEDCOMPRA;
			}
			set
			{
				_CODPEDCOMPRA = value;
				
			}
		}
		#endregion
		#region property: DTEMISSAO
		/// <summary>
		/// DTEMISSAO and DTENTREGA are independent DateTime? values. The class does not require
		/// either to be set, or DTENTREGA to be on or after DTEMISSAO.
		/// </summary>
		private DateTime? _DTEMISSAO;
		public DateTime? DTEMISSAO
		{
			get
			{
				return _DTEMISSAO;
			}
			set
			{
				_DTEMISSAO = value;
				
			}
		}
		#endregion
		#region property: DTENTREGA
		private DateTime? _DTENTREGA;
		public DateTime? DTENTREGA
		{
			get
			{
				return _DTENTREGA;
			}
			set
			{
				_DTENTREGA = value;
				
			}
		}
		#endregion
		#region property: STATUS
		/// <summary>
		/// Any string is accepted, so the class does not restrict it to a known list of states.
		/// </summary>
		private string _STATUS;
		public string STATUS
		{
			get
			{
				return _STATUS;
			}
			set
			{
				_STATUS = value;
				
			}
		}
		#endregion
		#region property: CODFORN
		/// <summary>
		/// CODFORN, CODCOND, CODFORMA and CODUSUARIO are int?, holding bare numbers where null
		/// stays distinct from 0.
		/// </summary>
		private int? _CODFORN;
		public int? CODFORN
		{
			get
			{
				return _CODFORN;
			}
			set
			{
				_CODFORN = value;
				
			}
		}
		#endregion
		#region property: CODCOND
		private int? _CODCOND;
		public int? CODCOND
		{
			get
			{
				return _CODCOND;
			}
			set
			{
				_CODCOND = value;
				
			}
		}
		#endregion
		#region property: VLRTOTAL
		/// <summary>
		/// Stored, not derived: nothing here sums CDPEDCOMPRAITEM values into it, so it changes
		/// only when assigned.
		/// </summary>
		private decimal? _VLRTOTAL;
		public decimal? VLRTOTAL
		{
			get
			{
				return _VLRTOTAL;
			}
			set
			{
				_VLRTOTAL = value;
				
			}
		}
		#endregion
		#region property: OBS
		private string _OBS;
		public string OBS
		{
			get
			{
				return _OBS;
			}
			set
			{
				_OBS = value;
				
			}
		}
		#endregion
		#region property: CODFORMA
		private int? _CODFORMA;
		public int? CODFORMA
		{
			get
			{
				return _CODFORMA;
			}
			set
			{
				_CODFORMA = value;
				
			}
		}
		#endregion
		#region property: CODUSUARIO
		private int? _CODUSUARIO;
		public int? CODUSUARIO
		{
			get
			{
				return _CODUSUARIO;
			}
			set
			{
				_CODUSUARIO = value;
				
			}
		}
		#endregion
		#region property: DTBAIXA
		/// <summary>
		/// DTBAIXA and HRBAIXA are stored apart and may each be null independently.
		/// </summary>
		private DateTime? _DTBAIXA;
		public DateTime? DTBAIXA
		{
			get
			{
				return _DTBAIXA;
			}
			set
			{
				_DTBAIXA = value;
				
			}
		}
		#endregion
		#region property: HRBAIXA
		private TimeSpan? _HRBAIXA;
		public TimeSpan? HRBAIXA
		{
			get
			{
				return _HRBAIXA;
			}
			set
			{
				_HRBAIXA = value;
				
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

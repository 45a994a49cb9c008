/*
 * Holds five values, two nullable ints and three strings, behind plain get/set properties with no
 * validation. Clone returns a copy that shares no mutable state with the original.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PARAM_NFP_GERAL : ICloneable
	{
		#region Campos
			private int? _IM_SOFTWARE_HOUSE;
			private string _DADOS_APP1;
			private string _DADOS_APP2;
			private string _VERSAO_COTEP;
			private int? _NR_APP;
        #endregion

        #region Propriedades
		public int? IM_SOFTWARE_HOUSE
		{ 
			get { return _IM_SOFTWARE_HOUSE; } 	
			set { _IM_SOFTWARE_HOUSE = value; } 
		} 
		
		public string DADOS_APP1
		{ 
			get { return _DADOS_APP1; } 	
			set { _DADOS_APP1 = value; } 
		} 
		
		public string DADOS_APP2
		{ 
			get { return _DADOS_APP2; } 	
			set { _DADOS_APP2 = value; } 
		} 
		
		public string VERSAO_COTEP
		{ 
			get { return _VERSAO_COTEP; } 	
			set { _VERSAO_COTEP = value; } 
		} 
		
		public int? NR_APP
		{ 
			get { return _NR_APP; } 	
			set { _NR_APP = value; } 
		} 
        #endregion

		#region impl ICloneable

		/// <summary>
		/// MemberwiseClone is enough because every field is a string or an int?. The returned
		/// object must be cast back to PARAM_NFP_GERAL.
		/// </summary>
		public object Clone()
        {
            return MemberwiseClone();
        }

		#endregion

	}

}

/*
 * Holds two parallel groups of eight string fields, prefixed IDPLNCNT_ and IDPLNCTA_ and sharing
 * the same suffixes, plus an int ID, each exposed as a plain get/set property. The two groups are
 * not linked: setting one property leaves its same-suffix partner untouched. Clone returns a copy
 * that shares no mutable state with the original.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// There is no constructor or validation, so every string starts null and any text, including
	/// an empty string, is stored as given.
	/// </summary>
	public class PARAM_DRE : ICloneable
	{
		#region Campos
			private string _IDPLNCNT_MATPRIMA;
			private string _IDPLNCNT_SCRAPS;
			private string _IDPLNCNT_FRETES;
			private string _IDPLNCNT_COMISSOES;
			private string _IDPLNCNT_OUTROS;
			private string _IDPLNCNT_DESPFIXAS;
			private string _IDPLNCNT_DESPVAR;
			private string _IDPLNCNT_INVESTMTOS;
			/// <summary>
			/// ID is a non-nullable int, so a new instance reads 0, and an unset ID cannot be told
			/// apart from an assigned 0.
			/// </summary>
			private int _ID;
			/// <summary>
			/// This group declares the same suffixes as the first group in a different order, with
			/// SCRAPS before MATPRIMA, so pair the two groups by name rather than by declaration
			/// order.
			/// </summary>
			private string _IDPLNCTA_SCRAPS;
			private string _IDPLNCTA_MATPRIMA;
			private string _IDPLNCTA_FRETES;
			private string _IDPLNCTA_COMISSOES;
			private string _IDPLNCTA_OUTROS;
			private string _IDPLNCTA_DESPFIXAS;
			private string _IDPLNCTA_DESPVAR;
			private string _IDPLNCTA_INVESTMTOS;
        #endregion

        #region Propriedades
		public string IDPLNCNT_MATPRIMA
		{ 
			get { return _IDPLNCNT_MATPRIMA; } 	
			set { _IDPLNCNT_MATPRIMA = value; } 
		} 
		
		public string IDPLNCNT_SCRAPS
		{ 
			get { return _IDPLNCNT_SCRAPS; } 	
			set { _IDPLNCNT_SCRAPS = value; } 
		} 
		
		public string IDPLNCNT_FRETES
		{ 
			get { return _IDPLNCNT_FRETES; } 	
			set { _IDPLNCNT_FRETES = value; } 
		} 
		
		public string IDPLNCNT_COMISSOES
		{ 
			get { return _IDPLNCNT_COMISSOES; } 	
			set { _IDPLNCNT_COMISSOES = value; } 
		} 
		
		public string IDPLNCNT_OUTROS
		{ 
			get { return _IDPLNCNT_OUTROS; } 	
			set { _IDPLNCNT_OUTROS = value; } 
		} 
		
		public string IDPLNCNT_DESPFIXAS
		{ 
			get { return _IDPLNCNT_DESPFIXAS; } 	
			set { _IDPLNCNT_DESPFIXAS = value; } 
		} 
		
		public string IDPLNCNT_DESPVAR
		{ 
			get { return _IDPLNCNT_DESPVAR; } 	
			set { _IDPLNCNT_DESPVAR = value; } 
		} 
		
		public string IDPLNCNT_INVESTMTOS
		{ 
			get { return _IDPLNCNT_INVESTMTOS; } 	
			set { _IDPLNCNT_INVESTMTOS = value; } 
		} 
		
		public int ID
		{ 
			get { return _ID; } 	
			set { _ID = value; } 
		} 
		
		public string IDPLNCTA_SCRAPS
		{ 
			get { return _IDPLNCTA_SCRAPS; } 	
			set { _IDPLNCTA_SCRAPS = value; } 
		} 
		
		public string IDPLNCTA_MATPRIMA
		{ 
			get { return _IDPLNCTA_MATPRIMA; } 	
			set { _IDPLNCTA_MATPRIMA = value; } 
		} 
		
		public string IDPLNCTA_FRETES
		{ 
			get { return _IDPLNCTA_FRETES; } 	
			set { _IDPLNCTA_FRETES = value; } 
		} 
		
		public string IDPLNCTA_COMISSOES
		{ 
			get { return _IDPLNCTA_COMISSOES; } 	
			set { _IDPLNCTA_COMISSOES = value; } 
		} 
		
		public string IDPLNCTA_OUTROS
		{ 
			get { return _IDPLNCTA_OUTROS; } 	
			set { _IDPLNCTA_OUTROS = value; } 
		} 
		
		public string IDPLNCTA_DESPFIXAS
		{ 
			get { return _IDPLNCTA_DESPFIXAS; } 	
			set { _IDPLNCTA_DESPFIXAS = value; } 
		} 
		
		public string IDPLNCTA_DESPVAR
		{ 
			get { return _IDPLNCTA_DESPVAR; } 	
			set { _IDPLNCTA_DESPVAR = value; } 
		} 
		
		public string IDPLNCTA_INVESTMTOS
		{ 
			get { return _IDPLNCTA_INVESTMTOS; } 	
			set { _IDPLNCTA_INVESTMTOS = value; } 
		} 
        #endregion

		#region impl ICloneable

		/// <summary>
		/// The shallow copy is enough here because every field is a string or an int. The result is
		/// typed object and must be cast back to PARAM_DRE.
		/// </summary>
		public object Clone()
        {
            return MemberwiseClone();
        }

		#endregion

	}

}

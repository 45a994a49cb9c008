/*
 * Holds one record's values as a flat set of typed properties and can copy itself. Each property
 * only reads or writes its own private field, with no checks, conversions or links between fields,
 * so any value, including null, is kept exactly as given. Clone copies all of those fields at once
 * into a new object of the same type.
 */
using System; 
using Draberix.ExtensionMethods; 

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Implements ICloneable. Every field is a string, an int, or a nullable int or DateTime, so
	/// any property on a copy made by Clone can be reassigned without changing the original.
	/// </summary>
	public class PARAM_NFP_PDV: ICloneable
	{
		/// <summary>
		/// Nullable fields start as null on a new object, so readers should test HasValue before
		/// using Value; reading Value while it is null throws InvalidOperationException.
		/// </summary>
		private Nullable<int> _NRUSUARIO;
		public Nullable<int> NRUSUARIO{ get 
			{ return this._NRUSUARIO;} 
			set { _NRUSUARIO=value;} }
		private string _MF_AD;
		public string MF_AD{ get 
			{ return this._MF_AD;} 
			set { _MF_AD=value;} }
		private string _NRFABRICACAO;
		public string NRFABRICACAO{ get 
			{ return this._NRFABRICACAO;} 
			set { _NRFABRICACAO=value;} }
		private string _TIPOECF;
		public string TIPOECF{ get 
			{ return this._TIPOECF;} 
			set { _TIPOECF=value;} }
		private string _MARCA_ECF;
		public string MARCA_ECF{ get 
			{ return this._MARCA_ECF;} 
			set { _MARCA_ECF=value;} }
		private string _MODELO_ECF;
		public string MODELO_ECF{ get 
			{ return this._MODELO_ECF;} 
			set { _MODELO_ECF=value;} }
		private Nullable<int> _CCF_CVC_CBP;
		public Nullable<int> CCF_CVC_CBP{ get 
			{ return this._CCF_CVC_CBP;} 
			set { _CCF_CVC_CBP=value;} }
		private string _VERSAO_SBECF;
		public string VERSAO_SBECF{ get 
			{ return this._VERSAO_SBECF;} 
			set { _VERSAO_SBECF=value;} }
		/// <summary>
		/// The DateTime setters keep the value exactly, including its Kind; no time zone conversion
		/// or truncation is done here.
		/// </summary>
		private Nullable<System.DateTime> _DH_FIRMWARE;
		public Nullable<System.DateTime> DH_FIRMWARE{ get 
			{ return this._DH_FIRMWARE;} 
			set { _DH_FIRMWARE=value;} }
		private Nullable<System.DateTime> _DH_CADASTRO;
		public Nullable<System.DateTime> DH_CADASTRO{ get 
			{ return this._DH_CADASTRO;} 
			set { _DH_CADASTRO=value;} }
		private string _VERSAO_DLL;
		public string VERSAO_DLL{ get 
			{ return this._VERSAO_DLL;} 
			set { _VERSAO_DLL=value;} }
		private string _DESCR_ISENTO;
		public string DESCR_ISENTO{ get 
			{ return this._DESCR_ISENTO;} 
			set { _DESCR_ISENTO=value;} }
		private string _DESCR_NAOTRIB;
		public string DESCR_NAOTRIB{ get 
			{ return this._DESCR_NAOTRIB;} 
			set { _DESCR_NAOTRIB=value;} }
		private string _DESCR_SUBTRIB;
		public string DESCR_SUBTRIB{ get 
			{ return this._DESCR_SUBTRIB;} 
			set { _DESCR_SUBTRIB=value;} }
		private string _DESCR_TA;
		public string DESCR_TA{ get 
			{ return this._DESCR_TA;} 
			set { _DESCR_TA=value;} }
		private string _DESCR_TB;
		public string DESCR_TB{ get 
			{ return this._DESCR_TB;} 
			set { _DESCR_TB=value;} }
		private string _DESCR_TC;
		public string DESCR_TC{ get 
			{ return this._DESCR_TC;} 
			set { _DESCR_TC=value;} }
		private string _DESCR_TD;
		public string DESCR_TD{ get 
			{ return this._DESCR_TD;} 
			set { _DESCR_TD=value;} }
		private string _DESCR_TE;
		public string DESCR_TE{ get 
			{ return this._DESCR_TE;} 
			set { _DESCR_TE=value;} }
		private string _DESCR_TF;
		public string DESCR_TF{ get 
			{ return this._DESCR_TF;} 
			set { _DESCR_TF=value;} }
		private string _DESCR_TG;
		public string DESCR_TG{ get 
			{ return this._DESCR_TG;} 
			set { _DESCR_TG=value;} }
		private string _DESCR_TH;
		public string DESCR_TH{ get 
			{ return this._DESCR_TH;} 
			set { _DESCR_TH=value;} }
		private string _DESCR_TI;
		public string DESCR_TI{ get 
			{ return this._DESCR_TI;} 
			set { _DESCR_TI=value;} }
		/// <summary>
		/// CODPDV is the only non-nullable field in this class, so a new object reports 0 for it
		/// rather than null, and 0 cannot be told apart from a value that was never set.
		/// </summary>
		private int _CODPDV;
		public int CODPDV{ get 
			{ return this._CODPDV;} 
			set { _CODPDV=value;} }
		private string _IDECF_NFP;
		public string IDECF_NFP{ get 
			{ return this._IDECF_NFP;} 
			set { _IDECF_NFP=value;} }
		private Nullable<int> _MODECF_NFP;
		public Nullable<int> MODECF_NFP{ get 
			{ return this._MODECF_NFP;} 
			set { _MODECF_NFP=value;} }
		/// <summary>
		/// Returns a shallow copy typed as object, so callers cast it back. For example, after var
		/// copy = (PARAM_NFP_PDV)row.Clone(); setting copy.CODPDV = 5 leaves row.CODPDV unchanged.
		/// </summary>
		public object Clone() 
		{ 
			return this.MemberwiseClone(); 
		}
	}
}

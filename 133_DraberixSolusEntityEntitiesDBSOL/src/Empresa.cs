/*
 * Carries the registration, address, contact and tax settings of one store as mutable properties,
 * each a direct pass-through to a private field. Nothing is computed or checked: any string,
 * including null or empty, and any nullable number is stored exactly as given. Callers build the
 * object with the parameterless constructor and fill it field by field. They can take an
 * independent copy with Clone before editing.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class EMPRESA : System.ICloneable
	{
		/// <summary>
		/// CODLOJA is held as a string, so codes compare as text and keep any leading zeros the
		/// caller supplies.
		/// </summary>
		private string _CODLOJA;
		private string _NRREGISTRO;
		private string _RAZAOSOCIAL;
		private string _FANTASIA;
		private string _ENDERECO;
		private string _BAIRRO;
		private string _CEP;
		private string _CIDADE;
		private string _ESTADO;
		private string _EMAIL;
		private string _CNPJ;
		private string _IE;
		private string _FONE;
		private string _FAX;
		/// <summary>
		/// PTL, REGIME_TRIBUTACAO, CODTIPO_LIG_ENERGIA and CODGRUPO_TENSAO_ENERGIA are
		/// Nullable&lt;int&gt;, so null ("never set") stays distinct from an explicit 0.
		/// </summary>
		private Nullable<int> _PTL;
		private string _TIPOLOJADIA;
		private string _KEY_SKV;
		/// <summary>
		/// DT_SKV is a string rather than a DateTime, so no parsing or range check happens here and
		/// whatever format the caller supplies is kept verbatim.
		/// </summary>
		private string _DT_SKV;
		private string _NRCASA;
		private string _COMPLEMENTO;
		private string _NOME_CONTATO;
		private string _WEBSITE;
		private Nullable<int> _REGIME_TRIBUTACAO;
		private string _CODIBGE_MUNICIPIO;
		private string _INSCRICAO_SUFRAMA;
		/// <summary>
		/// PERCCOFINS, PERCPIS, ALIQIMPCFSN and ALIQISSQN are decimals, so base-ten fractions such
		/// as 1.65 stay exact, unlike with double. No range is enforced, so negative or very large
		/// values are accepted.
		/// </summary>
		private Nullable<decimal> _PERCCOFINS;
		private Nullable<decimal> _PERCPIS;
		private string _REGIME_INCIDENCIA;
		private string _ATIVIDADE_COMERCIO;
		/// <summary>
		/// ATIVIDADE_COMERCIO, ATIVIDADE_INDUSTRIA and ATIVIDADE_SERVICO are independent strings,
		/// so nothing stops several, or none, of them from being filled at once.
		/// </summary>
		private string _ATIVIDADE_INDUSTRIA;
		private string _ATIVIDADE_SERVICO;
		private string _PERFIL_EFD_ICMS;
		private string _CODCLASSE_ENERGIA_GAS;
		private Nullable<int> _CODTIPO_LIG_ENERGIA;
		private Nullable<int> _CODGRUPO_TENSAO_ENERGIA;
		private Nullable<decimal> _ALIQIMPCFSN;
		private Nullable<decimal> _ALIQISSQN;
		private string _IM;
		public string CODLOJA {
			get { return  _CODLOJA; }
			set { _CODLOJA = value; }
		}
		public string NRREGISTRO {
			get { return  _NRREGISTRO; }
			set { _NRREGISTRO = value; }
		}
		public string RAZAOSOCIAL {
			get { return  _RAZAOSOCIAL; }
			set { _RAZAOSOCIAL = value; }
		}
		public string FANTASIA {
			get { return  _FANTASIA; }
			set { _FANTASIA = value; }
		}
		public string ENDERECO {
			get { return  _ENDERECO; }
			set { _ENDERECO = value; }
		}
		public string BAIRRO {
			get { return  _BAIRRO; }
			set { _BAIRRO = value; }
		}
		public string CEP {
			get { return  _CEP; }
			set { _CEP = value; }
		}
		public string CIDADE {
			get { return  _CIDADE; }
			set { _CIDADE = value; }
		}
		public string ESTADO {
			get { return  _ESTADO; }
			set { _ESTADO = value; }
		}
		public string EMAIL {
			get { return  _EMAIL; }
			set { _EMAIL = value; }
		}
		public string CNPJ {
			get { return  _CNPJ; }
			set { _CNPJ = value; }
		}
		public string IE {
			get { return  _IE; }
			set { _IE = value; }
		}
		public string FONE {
			get { return  _FONE; }
			set { _FONE = value; }
		}
		public string FAX {
			get { return  _FAX; }
			set { _FAX = value; }
		}
		public Nullable<int> PTL {
			get { return  _PTL; }
			set { _PTL = value; }
		}
		public string TIPOLOJADIA {
			get { return  _TIPOLOJADIA; }
			set { _TIPOLOJADIA = value; }
		}
		public string KEY_SKV {
			get { return  _KEY_SKV; }
			set { _KEY_SKV = value; }
		}
		public string DT_SKV {
			get { return  _DT_SKV; }
			set { _DT_SKV = value; }
		}
		public string NRCASA {
			get { return  _NRCASA; }
			set { _NRCASA = value; }
		}
		public string COMPLEMENTO {
			get { return  _COMPLEMENTO; }
			set { _COMPLEMENTO = value; }
		}
		public string NOME_CONTATO {
			get { return  _NOME_CONTATO; }
			set { _NOME_CONTATO = value; }
		}
		public string WEBSITE {
			get { return  _WEBSITE; }
			set { _WEBSITE = value; }
		}
		public Nullable<int> REGIME_TRIBUTACAO {
			get { return  _REGIME_TRIBUTACAO; }
			set { _REGIME_TRIBUTACAO = value; }
		}
		public string CODIBGE_MUNICIPIO {
			get { return  _CODIBGE_MUNICIPIO; }
			set { _CODIBGE_MUNICIPIO = value; }
		}
		public string INSCRICAO_SUFRAMA {
			get { return  _INSCRICAO_SUFRAMA; }
			set { _INSCRICAO_SUFRAMA = value; }
		}
		public Nullable<decimal> PERCCOFINS {
			get { return  _PERCCOFINS; }
			set { _PERCCOFINS = value; }
		}
		public Nullable<decimal> PERCPIS {
			get { return  _PERCPIS; }
			set { _PERCPIS = value; }
		}
		public string REGIME_INCIDENCIA {
			get { return  _REGIME_INCIDENCIA; }
			set { _REGIME_INCIDENCIA = value; }
		}
		public string ATIVIDADE_COMERCIO {
			get { return  _ATIVIDADE_COMERCIO; }
			set { _ATIVIDADE_COMERCIO = value; }
		}
		public string ATIVIDADE_INDUSTRIA {
			get { return  _ATIVIDADE_INDUSTRIA; }
			set { _ATIVIDADE_INDUSTRIA = value; }
		}
		public string ATIVIDADE_SERVICO {
			get { return  _ATIVIDADE_SERVICO; }
			set { _ATIVIDADE_SERVICO = value; }
		}
		public string PERFIL_EFD_ICMS {
			get { return  _PERFIL_EFD_ICMS; }
			set { _PERFIL_EFD_ICMS = value; }
		}
		public string CODCLASSE_ENERGIA_GAS {
			get { return  _CODCLASSE_ENERGIA_GAS; }
			set { _CODCLASSE_ENERGIA_GAS = value; }
		}
		public Nullable<int> CODTIPO_LIG_ENERGIA {
			get { return  _CODTIPO_LIG_ENERGIA; }
			set { _CODTIPO_LIG_ENERGIA = value; }
		}
		public Nullable<int> CODGRUPO_TENSAO_ENERGIA {
			get { return  _CODGRUPO_TENSAO_ENERGIA; }
			set { _CODGRUPO_TENSAO_ENERGIA = value; }
		}
		public Nullable<decimal> ALIQIMPCFSN {
			get { return  _ALIQIMPCFSN; }
			set { _ALIQIMPCFSN = value; }
		}
		public Nullable<decimal> ALIQISSQN {
			get { return  _ALIQISSQN; }
			set { _ALIQISSQN = value; }
		}
		public string IM {
			get { return  _IM; }
			set { _IM = value; }
		}
		
		
		/// <summary>
		/// MemberwiseClone makes a shallow copy. Every field here is a string, a
		/// Nullable&lt;int&gt; or a Nullable&lt;decimal&gt;, so setting a property on the copy
		/// leaves the original unchanged. The result is typed object and must be cast back to
		/// EMPRESA.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		/// <summary>
		/// Leaves every string null and every nullable field without a value, so a fresh instance
		/// reports HasValue false for PTL and for all the rates.
		/// </summary>
		public EMPRESA () {}
	}
}

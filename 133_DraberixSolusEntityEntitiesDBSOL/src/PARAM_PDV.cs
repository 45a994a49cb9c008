/*
 * Holds one record's values as a flat set of typed properties and can copy itself. Each property
 * reads or writes a private field with no validation or side effects, and no property depends on
 * another, so they can be set in any order. Values are strings, ints, decimals and DateTimes, most
 * of them nullable. Clone copies every field at once into a new instance of the same type.
 */
using System; 
using Draberix.ExtensionMethods; 

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// The only reference-typed fields are strings, so the shallow copy from Clone acts as an
	/// independent copy for callers that reassign properties on it.
	/// </summary>
	public class PARAM_PDV: ICloneable
	{
		/// <summary>
		/// Unlike most numeric fields here, PDV is a plain int, so a new object reports 0 and it
		/// has no unset state; any int, including a negative one, is accepted.
		/// </summary>
		private int _PDV;
		public int PDV{ get 
			{ return this._PDV;} 
			set { _PDV=value;} }
		/// <summary>
		/// Nullable ints start as null, so code reading them should check HasValue or call
		/// GetValueOrDefault, which turns null into 0.
		/// </summary>
		private Nullable<int> _COD_OPERADOR;
		public Nullable<int> COD_OPERADOR{ get 
			{ return this._COD_OPERADOR;} 
			set { _COD_OPERADOR=value;} }
		private Nullable<int> _PDV_LOJA;
		public Nullable<int> PDV_LOJA{ get 
			{ return this._PDV_LOJA;} 
			set { _PDV_LOJA=value;} }
		private string _PDV_TIPO;
		public string PDV_TIPO{ get 
			{ return this._PDV_TIPO;} 
			set { _PDV_TIPO=value;} }
		private Nullable<int> _PDVNF;
		public Nullable<int> PDVNF{ get 
			{ return this._PDVNF;} 
			set { _PDVNF=value;} }
		/// <summary>
		/// Because DATAABERTURA is nullable, null can mean no value was set; the setter keeps the
		/// DateTime unchanged, including its Kind.
		/// </summary>
		private Nullable<System.DateTime> _DATAABERTURA;
		public Nullable<System.DateTime> DATAABERTURA{ get 
			{ return this._DATAABERTURA;} 
			set { _DATAABERTURA=value;} }
		/// <summary>
		/// String fields are null on a new object, and the setters store null, empty or any text as
		/// given, so readers must handle both null and empty.
		/// </summary>
		private string _CUPOM_ABERTO;
		public string CUPOM_ABERTO{ get 
			{ return this._CUPOM_ABERTO;} 
			set { _CUPOM_ABERTO=value;} }
		private string _CUPOMNF_ABERTO;
		public string CUPOMNF_ABERTO{ get 
			{ return this._CUPOMNF_ABERTO;} 
			set { _CUPOMNF_ABERTO=value;} }
		/// <summary>
		/// ULTIMO_CUPOM and ULTIMO_CUPOMNF are independent nullable ints; setting one never changes
		/// the other or any of the string fields above.
		/// </summary>
		private Nullable<int> _ULTIMO_CUPOM;
		public Nullable<int> ULTIMO_CUPOM{ get 
			{ return this._ULTIMO_CUPOM;} 
			set { _ULTIMO_CUPOM=value;} }
		private Nullable<int> _ULTIMO_CUPOMNF;
		public Nullable<int> ULTIMO_CUPOMNF{ get 
			{ return this._ULTIMO_CUPOMNF;} 
			set { _ULTIMO_CUPOMNF=value;} }
		/// <summary>
		/// TEMPO_ESPERA and, further down, TX_UPD_DISPLAY are nullable ints with no unit or range
		/// enforced here, so a value such as 0 or -1 is stored as given.
		/// </summary>
		private Nullable<int> _TEMPO_ESPERA;
		public Nullable<int> TEMPO_ESPERA{ get 
			{ return this._TEMPO_ESPERA;} 
			set { _TEMPO_ESPERA=value;} }
		private string _LETREIRO_ESPERA;
		public string LETREIRO_ESPERA{ get 
			{ return this._LETREIRO_ESPERA;} 
			set { _LETREIRO_ESPERA=value;} }
		/// <summary>
		/// DIRETORIO_IMAGEM is held as plain text; the setter does not check that it names an
		/// existing directory.
		/// </summary>
		private string _DIRETORIO_IMAGEM;
		public string DIRETORIO_IMAGEM{ get 
			{ return this._DIRETORIO_IMAGEM;} 
			set { _DIRETORIO_IMAGEM=value;} }
		private string _NOME_TECLADO;
		public string NOME_TECLADO{ get 
			{ return this._NOME_TECLADO;} 
			set { _NOME_TECLADO=value;} }
		private string _DISPLAYTECLADO;
		public string DISPLAYTECLADO{ get 
			{ return this._DISPLAYTECLADO;} 
			set { _DISPLAYTECLADO=value;} }
		private string _INSTAL_IMPRESSAO;
		public string INSTAL_IMPRESSAO{ get 
			{ return this._INSTAL_IMPRESSAO;} 
			set { _INSTAL_IMPRESSAO=value;} }
		private string _INSTAL_IMPRESSAO_NF;
		public string INSTAL_IMPRESSAO_NF{ get 
			{ return this._INSTAL_IMPRESSAO_NF;} 
			set { _INSTAL_IMPRESSAO_NF=value;} }
		private string _INSTAL_GAVETA;
		public string INSTAL_GAVETA{ get 
			{ return this._INSTAL_GAVETA;} 
			set { _INSTAL_GAVETA=value;} }
		private string _INSTAL_LEITOR;
		public string INSTAL_LEITOR{ get 
			{ return this._INSTAL_LEITOR;} 
			set { _INSTAL_LEITOR=value;} }
		private string _INSTAL_TEF;
		public string INSTAL_TEF{ get 
			{ return this._INSTAL_TEF;} 
			set { _INSTAL_TEF=value;} }
		private string _INSTAL_BALANCA;
		public string INSTAL_BALANCA{ get 
			{ return this._INSTAL_BALANCA;} 
			set { _INSTAL_BALANCA=value;} }
		private string _PORTA_IMPRESSAO;
		public string PORTA_IMPRESSAO{ get 
			{ return this._PORTA_IMPRESSAO;} 
			set { _PORTA_IMPRESSAO=value;} }
		private string _PORTA_IMPRESSAO_NF;
		public string PORTA_IMPRESSAO_NF{ get 
			{ return this._PORTA_IMPRESSAO_NF;} 
			set { _PORTA_IMPRESSAO_NF=value;} }
		private string _TIPO_GAVETA;
		public string TIPO_GAVETA{ get 
			{ return this._TIPO_GAVETA;} 
			set { _TIPO_GAVETA=value;} }
		private string _PORTA_LEITOR;
		public string PORTA_LEITOR{ get 
			{ return this._PORTA_LEITOR;} 
			set { _PORTA_LEITOR=value;} }
		private string _PORTA_BALANCA;
		public string PORTA_BALANCA{ get 
			{ return this._PORTA_BALANCA;} 
			set { _PORTA_BALANCA=value;} }
		private string _IT_IMPRESSAO;
		public string IT_IMPRESSAO{ get 
			{ return this._IT_IMPRESSAO;} 
			set { _IT_IMPRESSAO=value;} }
		private string _IT_IMPRESSAO_NF;
		public string IT_IMPRESSAO_NF{ get 
			{ return this._IT_IMPRESSAO_NF;} 
			set { _IT_IMPRESSAO_NF=value;} }
		private Nullable<int> _TIPO_BALANCA;
		public Nullable<int> TIPO_BALANCA{ get 
			{ return this._TIPO_BALANCA;} 
			set { _TIPO_BALANCA=value;} }
		private string _TIPO_TEF;
		public string TIPO_TEF{ get 
			{ return this._TIPO_TEF;} 
			set { _TIPO_TEF=value;} }
		/// <summary>
		/// ULTIMOCOO_TEF and the following ULTIMOVALOR_TEF are separate fields, and nothing here
		/// keeps them in step, so a caller that updates one must update the other itself.
		/// </summary>
		private Nullable<int> _ULTIMOCOO_TEF;
		public Nullable<int> ULTIMOCOO_TEF{ get 
			{ return this._ULTIMOCOO_TEF;} 
			set { _ULTIMOCOO_TEF=value;} }
		/// <summary>
		/// A decimal keeps the assigned value and scale exactly; for example, 10.50m is stored as
		/// 10.50 with no rounding. Null means no value.
		/// </summary>
		private Nullable<decimal> _ULTIMOVALOR_TEF;
		public Nullable<decimal> ULTIMOVALOR_TEF{ get 
			{ return this._ULTIMOVALOR_TEF;} 
			set { _ULTIMOVALOR_TEF=value;} }
		private string _TECBAN;
		public string TECBAN{ get 
			{ return this._TECBAN;} 
			set { _TECBAN=value;} }
		private string _SOROCRED;
		public string SOROCRED{ get 
			{ return this._SOROCRED;} 
			set { _SOROCRED=value;} }
		private string _CARNEFACIL;
		public string CARNEFACIL{ get 
			{ return this._CARNEFACIL;} 
			set { _CARNEFACIL=value;} }
		private string _TRUNCAR_VLR_PROD;
		public string TRUNCAR_VLR_PROD{ get 
			{ return this._TRUNCAR_VLR_PROD;} 
			set { _TRUNCAR_VLR_PROD=value;} }
		private string _EMITE_TOT_FECHA_DUAL;
		public string EMITE_TOT_FECHA_DUAL{ get 
			{ return this._EMITE_TOT_FECHA_DUAL;} 
			set { _EMITE_TOT_FECHA_DUAL=value;} }
		private string _HAB_IMP_REMOTA;
		public string HAB_IMP_REMOTA{ get 
			{ return this._HAB_IMP_REMOTA;} 
			set { _HAB_IMP_REMOTA=value;} }
		private Nullable<int> _TX_UPD_DISPLAY;
		public Nullable<int> TX_UPD_DISPLAY{ get 
			{ return this._TX_UPD_DISPLAY;} 
			set { _TX_UPD_DISPLAY=value;} }
		private string _ECOABARRA;
		public string ECOABARRA{ get 
			{ return this._ECOABARRA;} 
			set { _ECOABARRA=value;} }
		private string _HABILITA_COMANDA;
		public string HABILITA_COMANDA{ get 
			{ return this._HABILITA_COMANDA;} 
			set { _HABILITA_COMANDA=value;} }
		private string _ALTER_STATUS_CMD_VDA;
		public string ALTER_STATUS_CMD_VDA{ get 
			{ return this._ALTER_STATUS_CMD_VDA;} 
			set { _ALTER_STATUS_CMD_VDA=value;} }
		private string _ALTER_STATUS_CMD_AUX;
		public string ALTER_STATUS_CMD_AUX{ get 
			{ return this._ALTER_STATUS_CMD_AUX;} 
			set { _ALTER_STATUS_CMD_AUX=value;} }
		/// <summary>
		/// The CMD_ properties from here on are plain strings with no shared state, so setting one
		/// has no effect on the others or on HABILITA_COMANDA.
		/// </summary>
		private string _CMD_GERAR;
		public string CMD_GERAR{ get 
			{ return this._CMD_GERAR;} 
			set { _CMD_GERAR=value;} }
		private string _CMD_FECHAR;
		public string CMD_FECHAR{ get 
			{ return this._CMD_FECHAR;} 
			set { _CMD_FECHAR=value;} }
		private string _CMD_TRANSFERIR;
		public string CMD_TRANSFERIR{ get 
			{ return this._CMD_TRANSFERIR;} 
			set { _CMD_TRANSFERIR=value;} }
		private string _CMD_CONSULTAR;
		public string CMD_CONSULTAR{ get 
			{ return this._CMD_CONSULTAR;} 
			set { _CMD_CONSULTAR=value;} }
		private string _CMD_CANCELAR;
		public string CMD_CANCELAR{ get 
			{ return this._CMD_CANCELAR;} 
			set { _CMD_CANCELAR=value;} }
		private string _CMD_EMITIR;
		public string CMD_EMITIR{ get 
			{ return this._CMD_EMITIR;} 
			set { _CMD_EMITIR=value;} }
		private string _CMD_AUX_GERAR;
		public string CMD_AUX_GERAR{ get 
			{ return this._CMD_AUX_GERAR;} 
			set { _CMD_AUX_GERAR=value;} }
		private string _CMD_AUX_CONSULTAR;
		public string CMD_AUX_CONSULTAR{ get 
			{ return this._CMD_AUX_CONSULTAR;} 
			set { _CMD_AUX_CONSULTAR=value;} }
		private string _CMD_AUX_EMITIR;
		public string CMD_AUX_EMITIR{ get 
			{ return this._CMD_AUX_EMITIR;} 
			set { _CMD_AUX_EMITIR=value;} }
		private string _PEDE_NRPESSOAS;
		public string PEDE_NRPESSOAS{ get 
			{ return this._PEDE_NRPESSOAS;} 
			set { _PEDE_NRPESSOAS=value;} }
		private string _BLOQ_COMANDA_FECHAR;
		public string BLOQ_COMANDA_FECHAR{ get 
			{ return this._BLOQ_COMANDA_FECHAR;} 
			set { _BLOQ_COMANDA_FECHAR=value;} }
		/// <summary>
		/// VLR_MAX_ITEM_VENDA is only stored; this class does not check it against any other field
		/// or value.
		/// </summary>
		private Nullable<decimal> _VLR_MAX_ITEM_VENDA;
		public Nullable<decimal> VLR_MAX_ITEM_VENDA{ get 
			{ return this._VLR_MAX_ITEM_VENDA;} 
			set { _VLR_MAX_ITEM_VENDA=value;} }
		private Nullable<int> _NR_LINHA_ESP_DUAL;
		public Nullable<int> NR_LINHA_ESP_DUAL{ get 
			{ return this._NR_LINHA_ESP_DUAL;} 
			set { _NR_LINHA_ESP_DUAL=value;} }
		private string _CMD_HAB_IMP_REMOTA;
		public string CMD_HAB_IMP_REMOTA{ get 
			{ return this._CMD_HAB_IMP_REMOTA;} 
			set { _CMD_HAB_IMP_REMOTA=value;} }
		private string _FECHA_PDV_CMD_ABERTA;
		public string FECHA_PDV_CMD_ABERTA{ get 
			{ return this._FECHA_PDV_CMD_ABERTA;} 
			set { _FECHA_PDV_CMD_ABERTA=value;} }
		private string _TP_GERA_ARQ_SINTEGRA;
		public string TP_GERA_ARQ_SINTEGRA{ get 
			{ return this._TP_GERA_ARQ_SINTEGRA;} 
			set { _TP_GERA_ARQ_SINTEGRA=value;} }
		private string _CMD_IMP_LISTA_LOCAL;
		public string CMD_IMP_LISTA_LOCAL{ get 
			{ return this._CMD_IMP_LISTA_LOCAL;} 
			set { _CMD_IMP_LISTA_LOCAL=value;} }
		private string _PERM_ALTERPDV;
		public string PERM_ALTERPDV{ get 
			{ return this._PERM_ALTERPDV;} 
			set { _PERM_ALTERPDV=value;} }
		private string _INSTALADO;
		public string INSTALADO{ get 
			{ return this._INSTALADO;} 
			set { _INSTALADO=value;} }
		private string _IMPRIME_CHEQUE;
		public string IMPRIME_CHEQUE{ get 
			{ return this._IMPRIME_CHEQUE;} 
			set { _IMPRIME_CHEQUE=value;} }
		private string _EXIBIR_TELA_PESAGEM;
		public string EXIBIR_TELA_PESAGEM{ get 
			{ return this._EXIBIR_TELA_PESAGEM;} 
			set { _EXIBIR_TELA_PESAGEM=value;} }
		private string _EXIBIR_PRECO_TELA_PESAGEM;
		public string EXIBIR_PRECO_TELA_PESAGEM{ get 
			{ return this._EXIBIR_PRECO_TELA_PESAGEM;} 
			set { _EXIBIR_PRECO_TELA_PESAGEM=value;} }
		private string _COMANDODUAL;
		public string COMANDODUAL{ get 
			{ return this._COMANDODUAL;} 
			set { _COMANDODUAL=value;} }
		/// <summary>
		/// IMPDUAL_TIPO, IMPDUAL_LINVENDA and IMPDUAL_TIMER are nullable ints, while
		/// IMPDUAL_CODGAVETA is a string; the setters accept any int, including zero or a negative
		/// number, without range checks.
		/// </summary>
		private Nullable<int> _IMPDUAL_TIPO;
		public Nullable<int> IMPDUAL_TIPO{ get 
			{ return this._IMPDUAL_TIPO;} 
			set { _IMPDUAL_TIPO=value;} }
		private Nullable<int> _IMPDUAL_LINVENDA;
		public Nullable<int> IMPDUAL_LINVENDA{ get 
			{ return this._IMPDUAL_LINVENDA;} 
			set { _IMPDUAL_LINVENDA=value;} }
		private string _IMPDUAL_CODGAVETA;
		public string IMPDUAL_CODGAVETA{ get 
			{ return this._IMPDUAL_CODGAVETA;} 
			set { _IMPDUAL_CODGAVETA=value;} }
		private Nullable<int> _IMPDUAL_TIMER;
		public Nullable<int> IMPDUAL_TIMER{ get 
			{ return this._IMPDUAL_TIMER;} 
			set { _IMPDUAL_TIMER=value;} }
		private string _IMPFISCAL_CONTRAVALEAPENASDUAL;
		public string IMPFISCAL_CONTRAVALEAPENASDUAL{ get 
			{ return this._IMPFISCAL_CONTRAVALEAPENASDUAL;} 
			set { _IMPFISCAL_CONTRAVALEAPENASDUAL=value;} }
		private string _IMPFISCAL_ORDEMRESUMOVENDA;
		public string IMPFISCAL_ORDEMRESUMOVENDA{ get 
			{ return this._IMPFISCAL_ORDEMRESUMOVENDA;} 
			set { _IMPFISCAL_ORDEMRESUMOVENDA=value;} }
		private string _IMPFISCAL_VERIFICASTATUSPAPEL;
		public string IMPFISCAL_VERIFICASTATUSPAPEL{ get 
			{ return this._IMPFISCAL_VERIFICASTATUSPAPEL;} 
			set { _IMPFISCAL_VERIFICASTATUSPAPEL=value;} }
		/// <summary>
		/// PDVSRV_EXTENSAOSCRIPT is kept as raw text; no path or format check is made when it is
		/// set.
		/// </summary>
		private string _PDVSRV_EXTENSAOSCRIPT;
		public string PDVSRV_EXTENSAOSCRIPT{ get 
			{ return this._PDVSRV_EXTENSAOSCRIPT;} 
			set { _PDVSRV_EXTENSAOSCRIPT=value;} }
		private string _CMD_BLOQUEAR;
		public string CMD_BLOQUEAR{ get 
			{ return this._CMD_BLOQUEAR;} 
			set { _CMD_BLOQUEAR=value;} }
		private string _CMD_MAPA_MESAS;
		public string CMD_MAPA_MESAS{ get 
			{ return this._CMD_MAPA_MESAS;} 
			set { _CMD_MAPA_MESAS=value;} }
		private string _CMD_PEDE_JUSTIFICATIVA_CANCELAMENTOITEM;
		public string CMD_PEDE_JUSTIFICATIVA_CANCELAMENTOITEM{ get 
			{ return this._CMD_PEDE_JUSTIFICATIVA_CANCELAMENTOITEM;} 
			set { _CMD_PEDE_JUSTIFICATIVA_CANCELAMENTOITEM=value;} }
		private string _USA_INDICADORES;
		public string USA_INDICADORES{ get 
			{ return this._USA_INDICADORES;} 
			set { _USA_INDICADORES=value;} }
		private string _IMPDUAL_IMPRIMECOMPROVANTE;
		public string IMPDUAL_IMPRIMECOMPROVANTE{ get 
			{ return this._IMPDUAL_IMPRIMECOMPROVANTE;} 
			set { _IMPDUAL_IMPRIMECOMPROVANTE=value;} }
		private Nullable<int> _IDCDORIGEM;
		public Nullable<int> IDCDORIGEM{ get 
			{ return this._IDCDORIGEM;} 
			set { _IDCDORIGEM=value;} }
		private string _DESCRICAO;
		public string DESCRICAO{ get 
			{ return this._DESCRICAO;} 
			set { _DESCRICAO=value;} }
		private string _PERMITE_RECARGA_CELULAR_TEF;
		public string PERMITE_RECARGA_CELULAR_TEF{ get 
			{ return this._PERMITE_RECARGA_CELULAR_TEF;} 
			set { _PERMITE_RECARGA_CELULAR_TEF=value;} }
		private string _PERMITE_CONSULTA_CHEQUE_TEF;
		public string PERMITE_CONSULTA_CHEQUE_TEF{ get 
			{ return this._PERMITE_CONSULTA_CHEQUE_TEF;} 
			set { _PERMITE_CONSULTA_CHEQUE_TEF=value;} }
		/// <summary>
		/// For IDECF, null and 0 are distinct values, so a caller that treats them alike must
		/// convert explicitly; for example, IDECF.GetValueOrDefault() gives 0 for both.
		/// </summary>
		private Nullable<int> _IDECF;
		public Nullable<int> IDECF{ get 
			{ return this._IDECF;} 
			set { _IDECF=value;} }
		/// <summary>
		/// USA_SAT is a string and ID_SAT below is a nullable int. The two are independent, so a
		/// value in one does not mean the other is set.
		/// </summary>
		private string _USA_SAT;
		public string USA_SAT{ get 
			{ return this._USA_SAT;} 
			set { _USA_SAT=value;} }
		/// <summary>
		/// ID_SAT has no declared field, yet Clone still copies it, because MemberwiseClone copies
		/// every instance field, including the hidden one behind an auto-property.
		/// </summary>
		public Nullable<int> ID_SAT { get; set; }
		/// <summary>
		/// Returns a shallow copy as object, so callers cast it back. For example, after var copy =
		/// (PARAM_PDV)src.Clone(); setting copy.PDV = 2 leaves src.PDV unchanged, while both
		/// objects start with equal string values.
		/// </summary>
		public object Clone() 
		{ 
			return this.MemberwiseClone(); 
		}
	}
}

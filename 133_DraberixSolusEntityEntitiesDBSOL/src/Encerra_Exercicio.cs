/*
 * Stores one set of period-closing financial figures as mutable nullable decimal properties, along
 * with MES and ANO and a nullable DTEMISSAO date. The type does no arithmetic. Totals such as
 * RECEITA_BRUTA, IMPOSTO_VENDA, RECEITA_LIQUIDA and CUSTO_PRODUTO sit beside the component fields
 * that share their prefixes, but they are not derived from them. Whatever fills the object must
 * compute those figures and keep them consistent.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class ENCERRA_EXERCICIO : System.ICloneable
	{
		/// <summary>
		/// ID is a non-nullable int, so a new instance reports 0 rather than null until a key is
		/// assigned.
		/// </summary>
		private int _ID;
		/// <summary>
		/// RECEITA_BRUTA is stored apart from RB_PDV, RB_FATURAMENTO, RB_PEDIDO and RB_FINANCEIRO.
		/// For example, setting RB_PDV to 100 and RB_PEDIDO to 50 leaves RECEITA_BRUTA null until a
		/// caller sets it to 150.
		/// </summary>
		private Nullable<decimal> _RECEITA_BRUTA;
		private Nullable<decimal> _RB_PDV;
		private Nullable<decimal> _RB_FATURAMENTO;
		private Nullable<decimal> _RB_PEDIDO;
		private Nullable<decimal> _RB_FINANCEIRO;
		/// <summary>
		/// IMPOSTO_VENDA is likewise not summed from the IV_ fields, so changing one IV_ value
		/// leaves it stale.
		/// </summary>
		private Nullable<decimal> _IMPOSTO_VENDA;
		private Nullable<decimal> _IV_ICMS;
		private Nullable<decimal> _IV_IPI;
		private Nullable<decimal> _IV_ISS;
		private Nullable<decimal> _IV_PIS;
		private Nullable<decimal> _IV_CONFINS;
		private Nullable<decimal> _RECEITA_LIQUIDA;
		/// <summary>
		/// CUSTO_PRODUTO is a separate stored value, not the sum of the CP_ fields that follow it.
		/// </summary>
		private Nullable<decimal> _CUSTO_PRODUTO;
		private Nullable<decimal> _CP_MATERIA_PRIMA;
		private Nullable<decimal> _CP_SCRAPS;
		private Nullable<decimal> _CP_FRETES;
		private Nullable<decimal> _CP_COMISSOES;
		private Nullable<decimal> _CP_OUTROS;
		/// <summary>
		/// MARGEM_BRUTA, LUCRO_ANTES_IR and LUCRO_APOS_IR are plain stored values; no property
		/// recomputes them when other figures change.
		/// </summary>
		private Nullable<decimal> _MARGEM_BRUTA;
		private Nullable<decimal> _DESPESAS_FIXAS;
		private Nullable<decimal> _DESPESAS_VARIAVEIS;
		private Nullable<decimal> _INVESTIMENTOS;
		private Nullable<decimal> _LUCRO_ANTES_IR;
		private Nullable<decimal> _IMPOSTO_RENDA;
		private Nullable<decimal> _LUCRO_APOS_IR;
		/// <summary>
		/// MES and ANO accept any int or null; nothing here rejects a month of 0 or 13.
		/// </summary>
		private Nullable<int> _MES;
		private Nullable<int> _ANO;
		private Nullable<System.DateTime> _DTEMISSAO;
		public int ID {
			get { return  _ID; }
			set { _ID = value; }
		}
		public Nullable<decimal> RECEITA_BRUTA {
			get { return  _RECEITA_BRUTA; }
			set { _RECEITA_BRUTA = value; }
		}
		public Nullable<decimal> RB_PDV {
			get { return  _RB_PDV; }
			set { _RB_PDV = value; }
		}
		public Nullable<decimal> RB_FATURAMENTO {
			get { return  _RB_FATURAMENTO; }
			set { _RB_FATURAMENTO = value; }
		}
		public Nullable<decimal> RB_PEDIDO {
			get { return  _RB_PEDIDO; }
			set { _RB_PEDIDO = value; }
		}
		public Nullable<decimal> RB_FINANCEIRO {
			get { return  _RB_FINANCEIRO; }
			set { _RB_FINANCEIRO = value; }
		}
		public Nullable<decimal> IMPOSTO_VENDA {
			get { return  _IMPOSTO_VENDA; }
			set { _IMPOSTO_VENDA = value; }
		}
		public Nullable<decimal> IV_ICMS {
			get { return  _IV_ICMS; }
			set { _IV_ICMS = value; }
		}
		public Nullable<decimal> IV_IPI {
			get { return  _IV_IPI; }
			set { _IV_IPI = value; }
		}
		public Nullable<decimal> IV_ISS {
			get { return  _IV_ISS; }
			set { _IV_ISS = value; }
		}
		public Nullable<decimal> IV_PIS {
			get { return  _IV_PIS; }
			set { _IV_PIS = value; }
		}
		public Nullable<decimal> IV_CONFINS {
			get { return  _IV_CONFINS; }
			set { _IV_CONFINS = value; }
		}
		public Nullable<decimal> RECEITA_LIQUIDA {
			get { return  _RECEITA_LIQUIDA; }
			set { _RECEITA_LIQUIDA = value; }
		}
		public Nullable<decimal> CUSTO_PRODUTO {
			get { return  _CUSTO_PRODUTO; }
			set { _CUSTO_PRODUTO = value; }
		}
		public Nullable<decimal> CP_MATERIA_PRIMA {
			get { return  _CP_MATERIA_PRIMA; }
			set { _CP_MATERIA_PRIMA = value; }
		}
		public Nullable<decimal> CP_SCRAPS {
			get { return  _CP_SCRAPS; }
			set { _CP_SCRAPS = value; }
		}
		public Nullable<decimal> CP_FRETES {
			get { return  _CP_FRETES; }
			set { _CP_FRETES = value; }
		}
		public Nullable<decimal> CP_COMISSOES {
			get { return  _CP_COMISSOES; }
			set { _CP_COMISSOES = value; }
		}
		public Nullable<decimal> CP_OUTROS {
			get { return  _CP_OUTROS; }
			set { _CP_OUTROS = value; }
		}
		public Nullable<decimal> MARGEM_BRUTA {
			get { return  _MARGEM_BRUTA; }
			set { _MARGEM_BRUTA = value; }
		}
		public Nullable<decimal> DESPESAS_FIXAS {
			get { return  _DESPESAS_FIXAS; }
			set { _DESPESAS_FIXAS = value; }
		}
		public Nullable<decimal> DESPESAS_VARIAVEIS {
			get { return  _DESPESAS_VARIAVEIS; }
			set { _DESPESAS_VARIAVEIS = value; }
		}
		public Nullable<decimal> INVESTIMENTOS {
			get { return  _INVESTIMENTOS; }
			set { _INVESTIMENTOS = value; }
		}
		public Nullable<decimal> LUCRO_ANTES_IR {
			get { return  _LUCRO_ANTES_IR; }
			set { _LUCRO_ANTES_IR = value; }
		}
		public Nullable<decimal> IMPOSTO_RENDA {
			get { return  _IMPOSTO_RENDA; }
			set { _IMPOSTO_RENDA = value; }
		}
		public Nullable<decimal> LUCRO_APOS_IR {
			get { return  _LUCRO_APOS_IR; }
			set { _LUCRO_APOS_IR = value; }
		}
		public Nullable<int> MES {
			get { return  _MES; }
			set { _MES = value; }
		}
		public Nullable<int> ANO {
			get { return  _ANO; }
			set { _ANO = value; }
		}
		public Nullable<System.DateTime> DTEMISSAO {
			get { return  _DTEMISSAO; }
			set { _DTEMISSAO = value; }
		}
		
		
		/// <summary>
		/// Shallow copy via MemberwiseClone. All fields are an int, nullable decimals, nullable
		/// ints and a nullable DateTime, so the copy is fully independent. It must be cast from
		/// object.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		public ENCERRA_EXERCICIO () {}
	}
}

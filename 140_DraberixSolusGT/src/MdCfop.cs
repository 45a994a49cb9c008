/*
 * Holds one CFOP record as plain properties over backing fields, with no validation. It has a code
 * and text fields, boolean flags that steer stock, price, financial and tax handling, an inactive
 * mark and two timestamps. The constructor produces one of two starting states, depending on
 * whether a code is passed.
 */
using System;

namespace Draberix.Solus.GT
{
	public class MdCfop
	{
		private string _codigo;

		private string _descricao;

		private bool _MovimentaEstoque;

		private bool _TributadoIss;

		private bool _DestacaIcms;

		private bool _DestacaST;

		/// <summary>
		/// The constructor does not assign Devolucao in either branch, so it always starts false.
		/// </summary>
		private bool _Devolucao;

		private bool _VinculaFinanceiro;

		private bool _UsaPrecoEntrada;

		private bool _AtualizaPrecoVenda;

		private bool _PermiteCreditoIcms;

		private string _TipoEntradaSaida;

		private string _TipoOperacaoPisCofins;

		private string _Obs;

		private bool _Inativo;

		private DateTime _DH_Insercao;

		private DateTime _DH_Alteracao;

		public string Codigo
		{
			get
			{
				return this._codigo;
			}
			set
			{
				this._codigo = value;
			}
		}

		public string Descricao
		{
			get
			{
				return this._descricao;
			}
			set
			{
				this._descricao = value;
			}
		}

		public bool MovimentaEstoque
		{
			get
			{
				return this._MovimentaEstoque;
			}
			set
			{
				this._MovimentaEstoque = value;
			}
		}

		public bool TributadoIss
		{
			get
			{
				return this._TributadoIss;
			}
			set
			{
				this._TributadoIss = value;
			}
		}

		public bool DestacaIcms
		{
			get
			{
				return this._DestacaIcms;
			}
			set
			{
				this._DestacaIcms = value;
			}
		}

		public bool DestacaST
		{
			get
			{
				return this._DestacaST;
			}
			set
			{
				this._DestacaST = value;
			}
		}

		public bool Devolucao
		{
			get
			{
				return this._Devolucao;
			}
			set
			{
				this._Devolucao = value;
			}
		}

		public bool VinculaFinanceiro
		{
			get
			{
				return this._VinculaFinanceiro;
			}
			set
			{
				this._VinculaFinanceiro = value;
			}
		}

		public bool UsaPrecoEntrada
		{
			get
			{
				return this._UsaPrecoEntrada;
			}
			set
			{
				this._UsaPrecoEntrada = value;
			}
		}

		public bool AtualizaPrecoVenda
		{
			get
			{
				return this._AtualizaPrecoVenda;
			}
			set
			{
				this._AtualizaPrecoVenda = value;
			}
		}

		public bool PermiteCreditoIcms
		{
			get
			{
				return this._PermiteCreditoIcms;
			}
			set
			{
				this._PermiteCreditoIcms = value;
			}
		}

		public string TipoEntradaSaida
		{
			get
			{
				return this._TipoEntradaSaida;
			}
			set
			{
				this._TipoEntradaSaida = value;
			}
		}

		public string TipoOperacaoPisCofins
		{
			get
			{
				return this._TipoOperacaoPisCofins;
			}
			set
			{
				this._TipoOperacaoPisCofins = value;
			}
		}

		public string Obs
		{
			get
			{
				return this._Obs;
			}
			set
			{
				this._Obs = value;
			}
		}

		public bool Inativo
		{
			get
			{
				return this._Inativo;
			}
			set
			{
				this._Inativo = value;
			}
		}

		public DateTime DH_Insercao
		{
			get
			{
				return this._DH_Insercao;
			}
			set
			{
				this._DH_Insercao = value;
			}
		}

		public DateTime DH_Alteracao
		{
			get
			{
				return this._DH_Alteracao;
			}
			set
			{
				this._DH_Alteracao = value;
			}
		}

		/// <summary>
		/// With null, every field keeps its default: strings are null, flags are false and both
		/// dates are DateTime.MinValue. MdIcms builds one this way as an empty target to copy into.
		/// With a code, every flag except Devolucao and Inativo starts true.
		/// </summary>
		public MdCfop(object codigo = null)
		{
			bool flag = codigo == null;
			if (!flag)
			{
				// codigo may be any object and is kept as its ToString text.
				this.Codigo = codigo.ToString();
				this.Descricao = null;
				this.MovimentaEstoque = true;
				this.TributadoIss = true;
				this.DestacaIcms = true;
				this.DestacaST = true;
				this.VinculaFinanceiro = true;
				this.UsaPrecoEntrada = true;
				this.AtualizaPrecoVenda = true;
				this.PermiteCreditoIcms = true;
				this.TipoEntradaSaida = null;
				this.TipoOperacaoPisCofins = null;
				this.Obs = null;
				this.Inativo = false;
				// Both timestamps are set to DateTime.MinValue rather than the current time. The
				// insertion time is copied from the change time, so the two match.
				this.DH_Alteracao = default(DateTime);
				this.DH_Insercao = this.DH_Alteracao;
			}
		}
	}
}

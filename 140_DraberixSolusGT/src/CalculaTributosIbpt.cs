/*
 * Estimates the tax burden of a sale item by item. Each MdTributoIbpt turns a base value and a
 * percentage load into a rounded tax amount. MdProdIbpt adds up the stored tax amounts of one
 * product and states them as a percentage of the product value. MdCalcTributosIbpt holds the item
 * list together with slots for the totals of the whole sale. Federal loads depend on the ICMS
 * origin code, so a product gets either the national or the imported federal load, not both. Each
 * calculation returns 0 on an exception rather than throwing.
 */
using System;
using System.Collections.Generic;
using Draberix.Framework.Core;

namespace Draberix.Solus.GT
{
	public class MdCalcTributosIbpt
	{
		public List<MdProdIbpt> Itens;
		public decimal VlrTotalItens;
		public decimal VlrImpostoTotal;
		public decimal VlrImpostoFederal;
		public decimal VlrImpostoEstadual;
		public decimal VlrImpostoMunicipal;
		public decimal PercImpostoTotal;
		public decimal PercImpostoFederal;
		public decimal PercImpostoEstadual;
		public decimal PercImpostoMunicipal;
		public int OpcaoLayout;
		public string Chave;
		public List<string> Mensagem;

		/// <summary>
		/// Stores the inputs and sets every total and percentage to zero. Mensagem is not assigned
		/// here, so it stays null until a caller sets it.
		/// </summary>
		public MdCalcTributosIbpt(List<MdProdIbpt> itens, decimal vlrTotalItens, int opcaoLayout, string chave)
		{
			this.Itens = itens;
			this.VlrTotalItens = vlrTotalItens;
			this.OpcaoLayout = opcaoLayout;			
			this.Chave = chave;

			this.VlrImpostoTotal = 0;
			this.VlrImpostoFederal = 0;
			this.VlrImpostoEstadual = 0;
			this.VlrImpostoMunicipal = 0;
			this.PercImpostoTotal = 0;
			this.PercImpostoFederal = 0;
			this.PercImpostoEstadual = 0;
			this.PercImpostoMunicipal = 0;
		}
	}


	public class MdTributoIbpt
	{
		public int OrigemIcms;

		private EnmTributoIbpt _tributo;

		private decimal _vlrBase;

		private decimal _cargaTributaria;

		private decimal _vlrTributo;

		/// <summary>
		/// True when OrigemIcms is one of the codes in lstNacional (0, 3, 4 or 5).
		/// </summary>
		private bool nacional
		{
			get
			{
				bool flag = this.lstNacional.Exists((int l) => l.Equals(this.OrigemIcms));
				return flag;
			}
		}

		public EnmTributoIbpt Tributo
		{
			get
			{
				return this._tributo;
			}
			set
			{
				this._tributo = value;
			}
		}

		public decimal VlrBase
		{
			get
			{
				return this._vlrBase;
			}
			set
			{
				this._vlrBase = value;
			}
		}

		public decimal CargaTributaria
		{
			get
			{
				return this._cargaTributaria;
			}
			set
			{
				this._cargaTributaria = value;
			}
		}

		public decimal VlrTributo
		{
			get
			{
				return this._vlrTributo;
			}
			set
			{
				this._vlrTributo = value;
			}
		}

		/// <summary>
		/// Clears the load of a federal entry whose origin does not match. Federal_nacional keeps
		/// its load only for national origins, Federal_importado keeps it only for the other
		/// origins, and any other tributo keeps its load as given. The cleared load is written back
		/// to CargaTributaria, so later calls also return 0. Example: VlrBase 150 with a load of
		/// 13.45 gives 20.175, which is rounded away from zero to 20.18.
		/// </summary>
		public decimal calcularVlrTributo()
		{
			decimal result;
			try
			{
				EnmTributoIbpt tributo = this.Tributo;
				if (tributo != EnmTributoIbpt.Federal_nacional)
				{
					if (tributo == EnmTributoIbpt.Federal_importado)
					{
						this.CargaTributaria = (this.nacional ? 0 : this.CargaTributaria);
					}
				}
				else
				{
					this.CargaTributaria = (this.nacional ? this.CargaTributaria : 0);
				}
				if (this.CargaTributaria == 0)
				{
					result = 0;
				}
				else
				{
					decimal num = this.VlrBase * this.CargaTributaria / 100;
					num = num.ToDecimal(2, RoundingRule.AwayFromZero);
					result = num;
				}
			}
			catch
			{
				result = 0;
			}
			return result;
		}

		public MdTributoIbpt(EnmTributoIbpt tributo, decimal vlrBase, decimal cargaTributaria, int origemIcms)
		{
			this.Tributo = tributo;
			this.CargaTributaria = cargaTributaria;
			this.VlrBase = vlrBase;
			this.OrigemIcms = origemIcms;
		}

		private List<int> lstNacional = new List<int>
		{
			0,
			3,
			4,
			5
		};
	}


	public class MdProdIbpt
	{
		/// <summary>
		/// VlrTotalTributos sums the stored VlrTributo of these entries and does not call
		/// calcularVlrTributo, so VlrTributo has to be filled beforehand.
		/// </summary>
		public List<MdTributoIbpt> Tributos = new List<MdTributoIbpt>();

		private bool Ativo;

		private decimal VlrTotal;

		public bool Servico;

		public decimal VlrTotalTributos
		{
			get
			{
				decimal result;
				try
				{
					decimal total = 0;
					bool ativo = this.Ativo;
					if (ativo)
					{
						this.Tributos.ForEach(delegate(MdTributoIbpt t)
						{
							total += t.VlrTributo;
						});
					}
					result = total;
				}
				catch
				{
					result = 0;
				}
				return result;
			}
		}

		/// <summary>
		/// Gives the share of the product value taken by its taxes, rounded to two places. It is 0
		/// when the product is inactive or VlrTotal is 0. Example: 12.50 of tax on a VlrTotal of 80
		/// gives 15.625, which becomes 15.63.
		/// </summary>
		public decimal PercTotalTributos
		{
			get
			{
				decimal result;
				try
				{
					bool ativo = this.Ativo;
					if (ativo)
					{
						decimal vlrTotalTributos = this.VlrTotalTributos;
						bool flag = this.VlrTotal != 0;
						if (flag)
						{
							decimal num = vlrTotalTributos * 100 / this.VlrTotal;
							num = num.ToDecimal(2, RoundingRule.AwayFromZero);
							result = num;
						}
						else
						{
							result = 0;
						}
					}
					else
					{
						result = 0;
					}
				}
				catch
				{
					result = 0;
				}
				return result;
			}
		}

		/// <summary>
		/// Ativo decides whether the two totals above report anything; an inactive product reports
		/// 0 for both.
		/// </summary>
		public MdProdIbpt(decimal vlrTotal, int origemIcms, bool ativo, bool servico, List<MdTributoIbpt> tributos)
		{
			this.Ativo = ativo;
			this.VlrTotal = vlrTotal;
			this.Tributos = tributos;
			this.Servico = servico;
		}
	}
}

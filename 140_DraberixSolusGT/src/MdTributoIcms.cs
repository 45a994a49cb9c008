/*
 * Computes ICMS for one item from an MdValoresIcms. The constructor picks the rate, the base
 * reduction and the relief part from the taxation flags. The read-only properties work out the
 * base and the tax value from these on every read.
 */
using System;
using Draberix.Framework.Core;

namespace Draberix.Solus.GT
{
	public class MdTributoIcms
	{
		private MdAliquotaIcms aliquota;

		private MdTributoIcmsReducao reducao;

		private MdTributo desoneracao;

		public decimal VlrBase
		{
			get
			{
				// The reduced base counts only when the rate is above zero; otherwise the base,
				// and so the tax, is 0.
				return (this.Aliquota.PercAliquota > 0) ? this.reducao.VlrBase : 0;
			}
		}

		public MdAliquotaIcms Aliquota
		{
			get
			{
				return this.aliquota;
			}
		}

		public decimal VlrTributo
		{
			get
			{
				// Example: a base of 200.00 at 18 percent gives 36.00. A base of 99.99 at 12.5
				// percent gives 12.49875, rounded to 12.50.
				return (this.VlrBase * this.Aliquota.PercAliquota / 100).ToDecimal(2, RoundingRule.AwayFromZero);
			}
		}

		public MdTributoIcmsReducao Reducao
		{
			get
			{
				return this.reducao;
			}
		}

		public MdTributo Desoneracao
		{
			get
			{
				return this.desoneracao;
			}
		}

		public MdTributoIcms(MdValoresIcms valores)
		{
			bool destacaIcms = valores.Tributacao.DestacaIcms;
			if (destacaIcms)
			{
				this.aliquota = new MdAliquotaIcms(valores.PercAliquotaIcms, EnmPesquisaAliquota.Aliquota);
			}
			else
			{
				this.aliquota = new MdAliquotaIcms(null, null);
			}
			// The reduction percentage is applied only when ICMS is highlighted and ReducaoIcms is
			// set. Otherwise the integral base goes in with a reduction of 0.
			bool destacaIcms2 = valores.Tributacao.DestacaIcms;
			if (destacaIcms2)
			{
				bool reducaoIcms = valores.Tributacao.ReducaoIcms;
				if (reducaoIcms)
				{
					this.reducao = new MdTributoIcmsReducao(valores.VlrBaseIntegral, valores.PercAliquotaRedBcIcms);
				}
				else
				{
					this.reducao = new MdTributoIcmsReducao(valores.VlrBaseIntegral, 0);
				}
			}
			else
			{
				this.reducao = new MdTributoIcmsReducao(valores.VlrBaseIntegral, 0);
			}
			// This step must run after aliquota and reducao are set, since the relief part is
			// built from VlrBase, which reads both.
			bool permiteDesoneracaoIcms = valores.Tributacao.PermiteDesoneracaoIcms;
			if (permiteDesoneracaoIcms)
			{
				this.desoneracao = new MdTributo(valores.PercAliquotaIcmsDeson, this.VlrBase);
			}
			else
			{
				this.desoneracao = new MdTributo();
			}
		}
	}
}

/*
 * Groups the ICMS data of one item (origin, taxation, CFOP and computed tax) behind read-only
 * properties.
 */
using System;
namespace Draberix.Solus.GT
{
	public class MdIcms
	{
		private MdOrigemIcms origem;

		private MdTributacaoIcms tributacao;

		private MdTributoIcms tributo;

		private MdCfop cfop;

		public MdOrigemIcms Origem
		{
			get
			{
				return this.origem;
			}
		}

		public MdTributacaoIcms Tributacao
		{
			get
			{
				return this.tributacao;
			}
		}

		public MdTributoIcms Tributo
		{
			get
			{
				return this.tributo;
			}
		}

		public MdCfop Cfop
		{
			get
			{
				return this.cfop;
			}
		}

		public MdIcms()
		{
		}

		/// <summary>
		/// The empty origin, taxation and CFOP objects are created first because CopyInstance is
		/// given them as targets to fill from Valores. The tax part is then computed from Valores
		/// itself. The parameterless constructor leaves all four null.
		/// </summary>
		public MdIcms(MdValoresIcms Valores)
		{
			this.origem = new MdOrigemIcms(null);
			this.tributacao = new MdTributacaoIcms(null);
			this.cfop = new MdCfop(null);
			Valores.Origem.CopyInstance(this.origem);
			Valores.Tributacao.CopyInstance(this.tributacao);
			Valores.Cfop.CopyInstance(this.cfop);
			this.tributo = new MdTributoIcms(Valores);
		}
	}
}

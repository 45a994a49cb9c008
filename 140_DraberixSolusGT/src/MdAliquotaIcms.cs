/*
 * Builds an ICMS rate record from a single lookup value, and tipo picks the member that gets
 * filled. Id takes obj converted to int, CodTotParcial takes obj as text, and Aliquota sets the
 * inherited PercAliquota from obj as a decimal.
 */
using System;
namespace Draberix.Solus.GT
{
	public class MdAliquotaIcms : MdAliquota
	{
		private string _codTotParcial;

		public string CodTotParcial
		{
			get
			{
				return this._codTotParcial;
			}
			set
			{
				this._codTotParcial = value;
			}
		}

		public MdAliquotaIcms(object obj = null, EnmPesquisaAliquota? tipo = null)
		{
			// Both obj and tipo are required. If either is null, or tipo is any other value,
			// nothing is set.
			bool flag = obj != null && tipo != null;
			if (flag)
			{
				EnmPesquisaAliquota? enmPesquisaAliquota = tipo;
				EnmPesquisaAliquota enmPesquisaAliquota2 = EnmPesquisaAliquota.Id;
				if (!((enmPesquisaAliquota.GetValueOrDefault() == enmPesquisaAliquota2) & enmPesquisaAliquota != null))
				{
					enmPesquisaAliquota2 = EnmPesquisaAliquota.CodTotParcial;
					if (!((enmPesquisaAliquota.GetValueOrDefault() == enmPesquisaAliquota2) & enmPesquisaAliquota != null))
					{
						enmPesquisaAliquota2 = EnmPesquisaAliquota.Aliquota;
						if ((enmPesquisaAliquota.GetValueOrDefault() == enmPesquisaAliquota2) & enmPesquisaAliquota != null)
						{
							base.PercAliquota = obj.ConvertTo<decimal>();
						}
					}
					else
					{
						this.CodTotParcial = obj.ToString();
					}
				}
				else
				{
					base.Id = obj.ConvertTo<int>();
				}
			}
		}
	}
}

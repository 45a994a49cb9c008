/*
 * One item of InformacoesCFe.Detalhamento, numbered by nItem.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class det
	{
		public int nItem;
		public Prod prod;
		public Imposto imposto;
		public string infAdProd;
	}
}

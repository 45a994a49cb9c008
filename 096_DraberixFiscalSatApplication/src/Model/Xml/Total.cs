/*
 * Held in InformacoesCFe.total: the nested DescAcrEntr plus one string amount.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class Total
	{
		public DescAcrTotal DescAcrEntr;
		public string vCFeLei12741;
	}
}

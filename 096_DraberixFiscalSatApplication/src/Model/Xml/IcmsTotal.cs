/*
 * Totals kept as decimals, unlike the string amounts in Prod, with idTotal as an int.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class IcmsTotal
	{
		public int idTotal;
		public decimal vICMS;
		public decimal vProd;
		public decimal vDesc;
		public decimal vPIS;
		public decimal vCOFINS;
		public decimal vPISST;
		public decimal vCOFINSST;
		public decimal vOutro;
		public decimal vCFe;
	}
}

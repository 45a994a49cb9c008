/*
 * Decimal totals sharing idTotal, vPIS, vCOFINS and the ST fields with IcmsTotal, plus vBC and
 * vISS.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class IssqnTotal
	{
		public int idTotal;
		public decimal vBC;
		public decimal vISS;
		public decimal vPIS;
		public decimal vCOFINS;
		public decimal vPISST;
		public decimal vCOFINSST;
	}
}

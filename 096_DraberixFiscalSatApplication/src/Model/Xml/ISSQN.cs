/*
 * Unlike the other tax groups, amounts here are decimals and several codes are ints.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class ISSQN
	{
		public decimal vDeducISSQN;
		public decimal vAliq;
		public int cMunFG;
		public string cListServ;
		public string cServTribMun;
		public int cNatOp;
		public int indIncFisc;
	}
}

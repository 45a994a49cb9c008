/*
 * One entry of Pagamento.MeiosPagamento, with its amount and codes kept as strings.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class MP
	{
		public string cMP;
		public string vMP;
		public string cAdmC;
	}
}

/*
 * Held in InformacoesCFe.pgto, with a list of MP entries plus vTroco.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class Pagamento
	{
		public List<MP> MeiosPagamento;
		public string vTroco;
	}
}

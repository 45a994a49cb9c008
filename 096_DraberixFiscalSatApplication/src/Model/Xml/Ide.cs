/*
 * Held in InformacoesCFe.ide, with the same three fields as IdeCancelamento.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class Ide
	{
		public string CNPJ;
		public string signAC;
		public string numeroCaixa;
	}
}

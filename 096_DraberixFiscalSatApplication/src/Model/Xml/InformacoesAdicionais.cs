/*
 * Held in InformacoesCFe.infAdic, carrying only the infCpl string.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class InformacoesAdicionais
	{
		public string infCpl;
	}
}

/*
 * Held in InformacoesCancelamento.ide, matching Ide field for field.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class IdeCancelamento
	{
		public string CNPJ;
		public string signAC;
		public string numeroCaixa;
	}
}

/*
 * Held in InformacoesCancelamento.dest, with CNPJ and CPF but no name field.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class DestCancelamento
	{
		public string CNPJ;
		public string CPF;
	}
}

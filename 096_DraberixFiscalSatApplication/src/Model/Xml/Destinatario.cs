/*
 * Held in InformacoesCFe.dest; adds xNome to the CNPJ and CPF that DestCancelamento carries.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class Destinatario
	{
		public string CNPJ;
		public string CPF;
		public string xNome;
	}
}

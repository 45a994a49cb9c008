/*
 * Held in InformacoesCFe.emit, with all five identifiers kept as strings.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class Emitente
	{
		public string CNPJ;
		public string IE;
		public string IM;
		public string cRegTribISSQN;
		public string indRatISSQN;
	}
}

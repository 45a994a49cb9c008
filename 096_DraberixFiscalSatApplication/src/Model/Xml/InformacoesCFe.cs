/*
 * Body of the CFeXml document, with one field per section and the items listed in Detalhamento as
 * det entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class InformacoesCFe
	{
		public Ide ide;
		public Emitente emit;
		public Destinatario dest;
		public Entrega entrega;
		public List<det> Detalhamento;
		public Total total;
		public Pagamento pgto;
		public InformacoesAdicionais infAdic;
	}
}

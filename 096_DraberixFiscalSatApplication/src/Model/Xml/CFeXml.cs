/*
 * Root of the sale document tree, holding only infCFe.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class CFeXml
	{
		public InformacoesCFe infCFe;
	}
}

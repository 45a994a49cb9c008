/*
 * Cancellation body with only ide and dest, typed IdeCancelamento and DestCancelamento.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class InformacoesCancelamento
	{
		public IdeCancelamento ide;
		public DestCancelamento dest;
	}
}

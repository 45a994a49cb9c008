namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	/// <summary>
	/// Root of a cancellation request (serialized as CFeCanc).
	/// </summary>
	public class Cancelamento
	{
		public InformacoesCancelamento infCFe;
	}
}

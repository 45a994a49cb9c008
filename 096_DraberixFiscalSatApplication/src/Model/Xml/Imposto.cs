/*
 * Per-item tax group in det.imposto, with one field per tax kind.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class Imposto
	{
		public string vItem12741;
		public ICMS ICMS;
		public PIS PIS;
		public COFINS COFINS;		
		public ISSQN ISSQN;
	}
}

/*
 * Two strings held in Prod.obsFiscoDet.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class ObsFiscoDet
	{
		public string xCampoDet;
		public string xTextoDet;
	}
}

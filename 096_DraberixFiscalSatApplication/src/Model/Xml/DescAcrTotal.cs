/*
 * Two string amounts for the subtotal, held in Total.DescAcrEntr.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class DescAcrTotal
	{
		public string vDescSubtot;
		public string vAcresSubtot;
	}
}

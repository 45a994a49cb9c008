/*
 * Six string fields held in InformacoesCFe.entrega; nro is text, not a number.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class Entrega
	{
		public string xLgr;
		public string nro;
		public string xCpl;
		public string xBairro;
		public string xMun;
		public string UF;
	}
}

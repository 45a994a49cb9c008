/*
 * Item data in det.prod. Every value, including qCom and vUnCom, is kept as a string, and
 * obsFiscoDet is the only nested object.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class Prod
	{
		public string cProd;
		public string cEAN;
		public string xProd;
		public string NCM;
		public string CEST;
		public string CFOP;
		public string uCom;
		public string qCom;
		public string vUnCom;
		public string vProd;
		public string indRegra;
		public string vItem;
		public string vDesc;
		public string vOutro;
		public ObsFiscoDet obsFiscoDet;
	}
}

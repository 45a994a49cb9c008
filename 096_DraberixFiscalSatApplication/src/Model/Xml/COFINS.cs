/*
 * Tax group nested as holders: COFINS has one field per variant, and each variant carries its CST
 * plus the base, rate or quantity values it needs, all kept as strings. COFINSST alone has no CST.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class COFINS
	{
		public COFINSAliq COFINSAliq;
		public COFINSQtde COFINSQtde;
		public COFINSNT COFINSNT;
		public COFINSSN COFINSSN;
		public COFINSOutr COFINSOutr;
		public COFINSST COFINSST;
	}
	
	public class COFINSAliq
	{
		public string CST;
		public string vBC;
		public string pCOFINS;
	}
	
	public class COFINSQtde
	{
		public string CST;
		public string qBCProd;
		public string vAliqProd;
	}
	
	public class COFINSNT
	{
		public string CST;
	}
	
	public class COFINSSN
	{
		public string CST;
	}
	
	public class COFINSOutr
	{
		public string CST;
		public string vBC;
		public string pCOFINS;
		public string qBCProd;
		public string vAliqProd;
	}

	public class COFINSST
	{
		public string vBC;
		public string pCOFINS;
		public string qBCProd;
		public string vAliqProd;
	}
}

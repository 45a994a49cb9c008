/*
 * Mirrors the COFINS groups: PIS has one field per variant, and each variant holds CST plus the
 * string base, rate or quantity values it needs. PISST alone lacks CST. The first variant's class
 * is PisAliq, cased differently from the other variants.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class PIS
	{
		public PisAliq PISAliq;
		public PISQtde PISQtde;
		public PISNT PISNT;
		public PISSN PISSN;
		public PISOutr PISOutr;
		public PISST PISST;
	}
	
	public class PisAliq
	{
		public string CST;
		public string vBC;
		public string pPIS;
	}
	
	public class PISNT
	{
		public string CST;
	}
	
	public class PISQtde
	{
		public string CST;
		public string qBCProd;
		public string vAliqProd;
	}
	
	public class PISSN
	{
		public string CST;
	}
	
	public class PISOutr
	{
		public string CST;
		public string vBC;
		public string pPIS;
		public string qBCProd;
		public string vAliqProd;
	}

	public class PISST
	{
		public string vBC;
		public string pPIS;
		public string qBCProd;
		public string vAliqProd;
	}
}

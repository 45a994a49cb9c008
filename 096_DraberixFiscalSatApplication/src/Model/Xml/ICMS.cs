/*
 * Holder with one field per tax variant. Every variant keeps Orig as an int and has either a CST
 * or a CSOSN string, and only ICMS00 and ICMSSN900 add pICMS.
 */
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	public class ICMS
	{
		public ICMS00 ICMS00;
		public ICMS40 ICMS40;
		public ICMSSN102 ICMSSN102;
		public ICMSSN900 ICMSSN900;
	}
	
	public class ICMS00
	{
		public int Orig;
		public string CST;
		public string pICMS;
	}
	
	public class ICMSSN102
	{
		public int Orig;
		public string CSOSN;
	}
	
	public class ICMSSN900
	{
		public int Orig;
		public string CSOSN;
		public string pICMS;
	}
	
	public class ICMS40
	{
		public int Orig;
		public string CST;
	}
}

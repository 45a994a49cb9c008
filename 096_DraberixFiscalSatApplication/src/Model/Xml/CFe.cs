using System.Collections.Generic;
using System.Xml.Serialization;

namespace Draberix.Fiscal.Sat.Application.Model.Xml
{
	/// <summary>
	/// A CF-e as the SAT returns it, read back for its items and payments.
	/// </summary>
	public class CFe
	{
		public CFeInformacoes infCFe;
	}

	public class CFeInformacoes
	{
		[XmlElement("det")]
		public List<CFeDet> det;
		public CFePagamento pgto;
	}

	public class CFeDet
	{
		public CFeProd prod;
	}

	public class CFeProd
	{
		public decimal vItem;
		public decimal vDesc;
		public decimal vOutro;
		public decimal vRatDesc;
		public decimal vRatAcr;
	}

	public class CFePagamento
	{
		[XmlElement("MP")]
		public List<CFeMP> MP;
	}

	public class CFeMP
	{
		public decimal vMP;
	}
}

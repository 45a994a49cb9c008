/*
 * Holds PIS ST amounts and rates as text, plus the integer impostoId.
 */
namespace DRABERIX.NFe31
{
    public class DadosPisST
	{
		public string vlrBaseCalculo;
		public string vlrAliquotaPis;
		public string quantidadeBaseCalculoProd;
		public string aliqPisProd;
		public string vlrPIS;
		public int impostoId;
	}
}

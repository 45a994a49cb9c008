/*
 * COFINS ST fields with both base-and-rate and quantity inputs. Unlike the other COFINS classes,
 * it holds impostoId rather than cofinsId, and it has no tax code.
 */
using DRABERIX.NFe40.Classes.Enumerados;
namespace DRABERIX.NFe31.Classes
{
    public class DadosCofinsST
    {
        public string vlrBaseCalculo;
        public string aliqCofins;
        public string quantidadeBaseCalculoProd;
        public string vlrAliqProd;
        public string vlrCofins;
        public int impostoId;
    }
}

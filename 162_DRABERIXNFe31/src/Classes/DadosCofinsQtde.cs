/*
 * Fields for the COFINS Qtde group: the quantity, the per-product rate and the value as strings,
 * plus cofinsId.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosCofinsQtde
    {
        public string codigoSituacaoTributaria;
        public string quantidadeBaseCalculoProd;
        public string aliqCofinsProd;
        public string vlrCofins;
        public int cofinsId;
    }
}

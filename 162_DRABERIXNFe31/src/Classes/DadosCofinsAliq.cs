/*
 * Fields for the COFINS Aliq group: the tax code, base, rate and value are all kept as strings,
 * plus cofinsId.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosCofinsAliq
    {
        public string codSituacaoTributaria;
        public string vlrBaseCalculo;
        public string aliqCofins;
        public string vlrCofins;
        public int cofinsId;
    }
}

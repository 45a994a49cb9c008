/*
 * Combines the base-and-rate fields of DadosCofinsAliq with the quantity fields of
 * DadosCofinsQtde, and shares one vlrCofins between them. Every amount is a string, and only
 * cofinsId is an int.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosCofinsOutr
    {
        public string codigoSituacaoTributaria;
        public string vlrBaseCalculo;
        public string aliqCofins;
        public string quantidadeBaseCalculoProd;
        public string aliqCofinsProd;
        public string vlrCofins;
        public int cofinsId;
    }
}

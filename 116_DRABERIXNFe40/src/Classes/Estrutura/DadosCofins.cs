/*
 * Plain data holders for Cofins values: DadosCofins has one field per variant class (Aliq, Qtde,
 * NT, Outr), each variant carries the shared cofinsId key, and DadosCofinsST stands apart, keyed
 * by impostoId.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosCofins
    {
        public int cofinsId;
        public int impostoId;
        /// <summary>
        /// None of the four variant fields is initialized, so each one not set stays null.
        /// </summary>
        public DadosCofinsAliq cofinsAliq;
        public DadosCofinsQtde cofinsQtde;
        public DadosCofinsNT cofinsNt;
        public DadosCofinsOutr cofinsOutr;
    }

    public class DadosCofinsAliq
    {
        /// <summary>
        /// Amounts and rates in these classes are strings, not numbers.
        /// </summary>
        public string codSituacaoTributaria;
        public string vlrBaseCalculo;
        public string aliqCofins;
        public string vlrCofins;
        public int cofinsId;
    }

    public class DadosCofinsNT
    {
        public string codSituacaoTributaria;
        public int cofinsId;
    }
    
    public class DadosCofinsOutr
    {
        /// <summary>
        /// Unlike DadosCofinsAliq and DadosCofinsNT, this class and DadosCofinsQtde name the field
        /// codigoSituacaoTributaria, so code that maps fields by name must handle both spellings.
        /// </summary>
        public string codigoSituacaoTributaria;
        public string vlrBaseCalculo;
        public string aliqCofins;
        public string quantidadeBaseCalculoProd;
        public string aliqCofinsProd;
        public string vlrCofins;
        public int cofinsId;
    }

    public class DadosCofinsQtde
    {
        public string codigoSituacaoTributaria;
        public string quantidadeBaseCalculoProd;
        public string aliqCofinsProd;
        public string vlrCofins;
        public int cofinsId;
    }

    /// <summary>
    /// Not referenced by DadosCofins; linked through impostoId rather than cofinsId.
    /// </summary>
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

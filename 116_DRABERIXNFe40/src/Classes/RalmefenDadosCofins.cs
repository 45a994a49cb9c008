/*
 * Value types for the COFINS tax of one item: a wrapper with one slot per calculation variant, and
 * the variant records themselves. Every amount, rate and quantity is text, so the number format is
 * up to whoever fills them. Because all members are structs, every slot always exists, with null
 * strings when unset. Nothing in the wrapper marks which variant applies.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosCOFINS
    {
        public int COFINS_Id;
        public int imposto_Id;

        public ralmefenDadosCOFINSAliq ralmefen_cofinsaliq;
        public ralmefenDadosCOFINSQtde ralmefen_cofinsqtde;
        public ralmefenDadosCOFINSNT ralmefen_cofinsnt;
        public ralmefenDadosCOFINSOutr ralmefen_cofinsoutr;
    }

    public struct ralmefenDadosCOFINSAliq
    {
        public string COFINS_CodigoSituacaoTributaria;
        public string ValorBaseCalculo;
        public string AliquotaCOFINS;
        public string ValorCOFINS;
        public int COFINS_Id;

    }

    public struct ralmefenDadosCOFINSNT
    {
        public string COFINS_CodigoSituacaoTributaria;
        public int COFINS_Id;
    }

    public struct ralmefenDadosCOFINSOutr
    {
        public string COFINS_CodigoSituacaoTributaria;
        public string ValorBaseCalculo;
        public string AliquotaCOFINS;
        public string QuantidadeBaseCalculoProd;
        public string AliquotaCOFINSProd;
        public string ValorCOFINS;

        public int COFINS_Id;

    }

    public struct ralmefenDadosCOFINSQtde
    {
        public string COFINS_CodigoSituacaoTributaria;
        public string QuantidadeBaseCalculoProd;
        public string AliquotaCOFINSProd;
        public string ValorCOFINS;
        public int COFINS_Id;

    }

    /// <summary>
    /// Holds imposto_Id instead of COFINS_Id and is not a slot of ralmefenDadosCOFINS, so it links
    /// to the tax record directly.
    /// </summary>
    public struct ralmefenDadosCOFINSST
    {
        public string ValorBaseCalculo;
        public string AliquotaCOFINS;
        public string QuantidadeBaseCalculoProd;
        public string ValorAliquotaProd;
        public string ValorCOFINS;

        public int imposto_Id;
    }
}

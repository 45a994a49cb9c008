using Draberix.Framework.Core;
using Draberix.Framework.Security;
using Draberix.Framework.Data;

namespace Draberix.Solus.GB
{
    #region Enumeradores

    /// <summary>
    /// Enumerador que contém os IAT's de arredondamento e truncamento que pode ser usado em seu aplicativo.
    /// <para>
    /// <list type="bullet"><listheader><description>Lista de Enumeradores ------ Codificação usada</description></listheader>
    /// <item><description><b>Arredondamento Simples</b>: 'A'</description></item>
    /// <item><description><b>Truncamento</b>: 'T'</description></item>
    /// </list>
    /// </para>
    /// </summary>
    public enum EnmIAT_SYS
    {
        /// <summary>
        /// O Campo será truncado quando adequado.
        /// </summary>
        Trunca,

        /// <summary>
        /// O Campo será arredondado quando adequado.
        /// </summary>
        Arredonda,

        // Names the till (PDV.BL) gives these rules.
        IAT = Trunca, ADTES = Trunca, IAT_Contra_CERTICAMARA = Trunca, ABNT = Arredonda, EXATO_PARA_TODOS = Arredonda
    }

    /// <summary>
    /// Este enumerador é utilizado pela Descrição de Produtos Pesáveis para retornar o resultadp da comparação do mesmo.
    /// </summary>
    public enum EnmMontagemItem
    {
        /// <summary>
        /// Código e Descrição estão compatíveis.
        /// </summary>
        Correto,

        /// <summary>
        /// Código e Descrição com quantidade menor que a requerida.
        /// </summary>
        Menor,

        /// <summary>
        /// Código e Descrição com quantidades maior que a requereida.
        /// </summary>
        Maior
    }

    /// <summary>
    /// Enumerador que contém os tipos de produto que podemos efetuar a busca, podendo ser pesável ou comum.
    /// </summary>
    public enum EnmTipoBuscaProd
    {
        /// <summary>
        /// Tipo de Produto PESÁVEL.
        /// </summary>
        Pesavel,

        /// <summary>
        /// Tipo de Produto COMUM.
        /// </summary>
        ProdComum
    }

    /// <summary>
    /// Enumerador para tipos de Comissões.
    /// </summary>
    public enum EnmTipoComissao
    {
        /// <summary>
        /// Enumerador para Vendedor.
        /// </summary>
        Vendedor,

        /// <summary>
        /// Enumerador para Produto.
        /// </summary>
        Produto,

        // Names the till (PDV.BL) gives them: cod_tipo_comissao "P" is Percentual.
        Percentual = Produto, Fixo = Vendedor
    }

    /// <summary>
    /// Enumerador que contém os tipos de promoções que podemos usar em nosso sistema.
    /// <para>
    /// <list type="bullet"><listheader><description>Lista de Enumeradores ------ Codificação usada</description></listheader>
    /// <item><description><b>Desconto Simples</b>: 'DE'</description></item>
    /// <item><description><b>Leve X Pague Y</b>: 'LP'</description></item>
    /// <item><description><b>Leve Mais Pague Menos</b>: 'LM'</description></item>
    /// </list>
    /// </para>
    /// </summary>
    public enum EnmTipoPromocao
    {
        /// <summary>
        /// Tipo de Promoção DESCONTO SIMPLES.
        /// </summary>
        DescontoSimples,

        /// <summary>
        /// Tipo de Promoção LEVE X PAGUE Y.
        /// </summary>
        LeveXPagueY,

        /// <summary>
        /// Tipo de Promoção LEVE MAIS PAGUE MENOS.
        /// </summary>
        LeveMaisPagueMenos
    }

    /// <summary>
    /// Este enumerador é uterilizado na rotina de Rateio para identificar se o tipo do mesmo é Valor ou Percentual.
    /// </summary>
    public enum EnmTipoValorRateio
    {
        /// <summary>
        /// Para Tipo de Valor.
        /// </summary>
        Valor,

        /// <summary>
        /// Para Tipo de Percentual.
        /// </summary>
        Percentual
    }


    /// <summary>
    /// Enumerador que contém os modos de rateio que podemos usar em nosso sistema.
    /// </summary>
    public enum EnmModoRateio
    {
        /// <summary>
        /// Padrão Sistema.
        /// </summary>
        PadraoSistema,

        /// <summary>
        /// Rateio para ECF.
        /// </summary>
        ECF,

        /// <summary>
        /// Rteio para SAT.
        /// </summary>
        SAT
    }


    #endregion

}

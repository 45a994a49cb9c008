using Draberix.Framework.Core;

namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Product line. cProd is 1 to 14 characters, xProd is 1 to 120, and NCM is 8 characters or 00
    /// under tax substitution. All amounts are strings. Per-item discounts go in vDesc and
    /// surcharges in vOutro, one field each even when several apply. After taxes are worked out,
    /// vDesc is subtracted from the item value and vOutro is added to give vProd; for example,
    /// 20.00 - 1.00 + 0.50 = 19.50.
    /// </summary>
    public class Prod
    {
        /// <summary>
        /// Código do produto ou serviço de 1 a 14 Caracteres
        /// </summary>
        public string cProd;
        /// <summary>
        /// GTIN (Global Trade Item Number) do produto, antigo código EAN ou código de barras, bem como os códigos de barras em tabelas de produtos desenvolvido pelo Sistema de Códigos de Barras do GS1, comumente chamado "Código de Barras" 
        /// </summary>
        public string cEAN;
        /// <summary>
        /// Descrição do produto ou do se1-120 Caracteres
        /// </summary>
        public string xProd;
        /// <summary>
        /// Código NCM (8 caracteres) ou 00 quando sujeito a substituição tributária.
        /// </summary>
        public string NCM;
        /// <summary>
        /// Código especificador da Substituição Tributária—CEST
        /// </summary>
        public string CEST;
        /// <summary>
        /// Código Fiscal de Operações e Prestações
        /// </summary>
        public string CFOP;
        /// <summary>
        /// Unidade Comercial do Produto ou Serviço. (será mantida a descrição atual, por exemplo, "CX", "UN" etc.)
        /// </summary>
        public string uCom;
        /// <summary>
        /// Quantidade do produto ou serviço. (será mantida a formatação integer atual).
        /// </summary>
        public string qCom;
        /// <summary>
        /// Valor unitário do produto ou serviço. (será mantida a formatação)
        /// </summary>
        public string vUnCom;
        /// <summary>
        /// Atividades da Construção Civil
        /// </summary>
        public string indRegra;

        //Nas linhas abaixo serão publicadas a área para captação dos descontos e acréscimos a serem 
        //provenientes do PDV e que serão normalmente individualizados por produto. Apurados os tributos
        //pertinentes ele (vDesc ou vOutro) serão somados ou diminuídos do valor do material informado e 
        //corresponderá ao valor líquido do produto a ser informado no campo vProd. A sugestão deste leiaute é que 
        //os acréscimos possam ser agrupados em 1(um) campo apenas (Campo vOutro) e que os descontos sejam 
        //agrupados em 1(um) campo único (Campo vDesc), no caso de existência de mais de um tipo em cada situação.
        //Essa regra é válida para situações em que não é possível o rateo à VENDA.

        /// <summary>
        /// Desconto sobre o item. Campo filho do grupo de detalhamento do ITEM
        /// </summary>
        public string vDesc;
        /// <summary>
        /// Outras despesas acessórias. Campo filho do grupo de detalhamento do ITEM
        /// </summary>
        public string vOutro;
        /// <summary>
        /// Grupo de observações do fisco (V008-V009).
        /// </summary>
        public ObsFiscoDet obsFiscoDet;
    }
}

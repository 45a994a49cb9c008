namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Substitution PIS with no CST field. It is held in Imposto beside PIS and has both rate and
    /// quantity fields.
    /// </summary>
    public class PISST
    {
        /// <summary>
        /// Captação da regra manual "Valor da Base de Cálculo do PIS ST. (será mantido o mesmo formato integer atual) .Campo filho do PISST do grupo de detalhamento do ITEM
        /// </summary>
        public string vBC;
        /// <summary>
        /// Alíquota do PIS ST. (será mantido o mesmo formato integer atual). Campo filho do PISST do grupo de detalhamento do ITE
        /// </summary>
        public string pPIS;
        public string qBCProd;
        public string vAliqProd;
    }
}

/*
 * Holds one entry as plain get/set properties over private fields; Parcelas keeps a list of these
 * in ObjRateios, and that list starts empty.
 */
namespace Draberix.Solus.Financeiro.ML
{
    public class Rateios
    {
        /// <summary>
        /// No field has an initializer and there is no constructor, so a new instance has 0 codes
        /// and amounts, false for IsAdministradora and null descriptions.
        /// </summary>
        int _codCentroCusto;
        int _codPlanoDeContas;
        string _descricaoCentroCusto;
        string _descricaoPlanoContas;
        decimal _vlrRateio;
        bool _isAdministradora;
        decimal _percEmRelacaoAoTotal;


        public int CodCentroCusto
        {
            get { return _codCentroCusto; }
            set { _codCentroCusto = value; }
        }

        public int CodPlanoDeContas
        {
            get { return _codPlanoDeContas; }
            set { _codPlanoDeContas = value; }
        }

        public string DescricaoCentroCusto
        {
            get { return _descricaoCentroCusto; }
            set { _descricaoCentroCusto = value; }
        }


        public string DescricaoPlanoContas
        {
            get { return _descricaoPlanoContas; }
            set { _descricaoPlanoContas = value; }
        }


        /// <summary>
        /// VlrRateio and PercEmRelacaoAoTotal are stored separately; nothing here computes one from
        /// the other or checks that they agree.
        /// </summary>
        public decimal VlrRateio
        {
            get { return _vlrRateio; }
            set { _vlrRateio = value; }
        }

        public bool IsAdministradora
        {
            get { return _isAdministradora; }
            set { _isAdministradora = value; }
        }

        public decimal PercEmRelacaoAoTotal
        {
            get { return _percEmRelacaoAoTotal; }
            set { _percEmRelacaoAoTotal = value; }
        }
    }
}

/*
 * Carries a comanda number and total together with calculated and registered consumacao and
 * couvert amounts, the flags that control them and an error message.
 */
namespace Draberix.Solus.Comanda.ML
{
    public class mdValoresCalculo
    {
        public int NrComanda;
        public decimal vlrTotalComanda;
        public decimal vlrConsumacaoCalculado;
        public decimal vlrCouvertCalculado;
        public bool usaConsumacao;
        public bool incluirCouvert;
        public decimal vlrConsumacaoCadastrado;
        public decimal vlrCouvertCadastrado;
        public string msgErro;
        public bool pagaCouvert;

        /// <summary>
        /// Sets the four given values, zeroes all four amounts, clears msgErro and starts
        /// pagaCouvert as true.
        /// </summary>
        public mdValoresCalculo(bool usaConsumacao, bool incluirCouvert, int NrComanda, decimal vlrTotalComanda)
        {
            this.usaConsumacao = usaConsumacao;
            this.incluirCouvert = incluirCouvert;
            this.NrComanda = NrComanda;
            this.vlrTotalComanda = vlrTotalComanda;

            vlrConsumacaoCalculado = 0;
            vlrCouvertCalculado = 0;
            vlrConsumacaoCadastrado = 0;
            vlrCouvertCadastrado = 0;
            msgErro = null;
            pagaCouvert = true;
        }
    }
}

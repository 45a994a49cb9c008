/*
 * Carries a comanda's number and total with the consumption and cover flags, plus calculated and
 * registered amounts and an error message, all of which start empty.
 */
using System;

namespace PDV.BL.Classes
{
    public class ValoresComanda
    {
        public int NrComanda;
        public decimal vlrTotalComanda;
        public decimal vlrConsumacaoCalculado;
        public decimal vlrCouvertCalculado;
        public bool usaConsumacao;
        public bool incluirCouvert;
        public decimal vlrConsumacaoCadastrado;
        public decimal vlrCouvertCadastrado;
        public String msgErro;

        /// <summary>
        /// Only the two flags, the number and the total come from the caller; the four amounts
        /// start at 0.00 and msgErro at null.
        /// </summary>
        public ValoresComanda(bool usaConsumacao, bool incluirCouvert, int NrComanda, decimal vlrTotalComanda)
        {
            this.usaConsumacao = usaConsumacao;
            this.incluirCouvert = incluirCouvert;
            this.NrComanda = NrComanda;
            this.vlrTotalComanda = vlrTotalComanda;
            this.vlrConsumacaoCalculado = 0.00m;
            this.vlrCouvertCalculado = 0.00m;
            this.vlrConsumacaoCadastrado = 0.00m;
            this.vlrCouvertCadastrado = 0.00m;
            this.msgErro = null;
        }
    }
}

using System;

namespace Draberix.Automacao.ECF.Bematech
{
    /// <summary>
    /// IECF reads and commands this driver had no body for. The library calls used here give no
    /// running change, balance or last-item value, and the consumer is identified when the coupon
    /// is opened, so those answer "Comando não suportado." (54).
    /// </summary>
    public partial class BemaECF
    {
        private static RetornoIF NaoSuportado()
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(0);
            retorno.Erros.Add(RetornoIF.RetornaMensagem(54));
            return retorno;
        }

        public RetornoIF LeVlrTotalCupomFiscal(out decimal vlrTotal)
        {
            return LeVlrSubTotalCupomFiscal(out vlrTotal);
        }

        public RetornoIF LeVlrTotalUltimoItemCupomFiscal(out decimal vlrTotal)
        {
            vlrTotal = 0;
            return NaoSuportado();
        }

        public RetornoIF LeVlrSaldoPagarCupomFiscal(out decimal vlrSaldoPagar)
        {
            vlrSaldoPagar = 0;
            return NaoSuportado();
        }

        public RetornoIF LeVlrTrocoCupomFiscal(out decimal vlrTroco)
        {
            vlrTroco = 0;
            return NaoSuportado();
        }

        public RetornoIF IdentificaConsumidor(ConsumidorIF consumidor)
        {
            return NaoSuportado();
        }

        /// <summary>
        /// Only coo is used: 0 reverses the current voucher, any other value that COO.
        /// </summary>
        public RetornoIF EstornaCcd(int idFpgto, decimal vlrPgto, int coo)
        {
            return coo == 0 ? EstornaCcd() : EstornaCcd(coo, null);
        }
    }
}

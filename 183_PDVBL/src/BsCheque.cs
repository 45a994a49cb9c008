/*
 * Holds the state of one cheque installment while it is entered: the cheque model, its installment
 * number and total count, the total amount, the amount paid and whether it has been filled in.
 */
using Draberix.Solus.GF;

namespace PDV.BL
{
    public class BsCheque
    {
        public MdCheque MdCheque { get; set; }
        public int NumParcela { get; set; }
        public bool Preenchido { get; set; }
        public int QtdTotalParcelas { get; set; }
        public decimal VlrTotal { get; set; }
        public decimal Pago { get; set; }

        public BsCheque()
        {
            // The account is created together with the cheque, so Conta is not null on a fresh
            // instance.
            MdCheque = new MdCheque {Conta = new MdConta()};
            NumParcela = 0;
            Preenchido = false;
            QtdTotalParcelas = 0;
            VlrTotal = decimal.Zero;
            Pago = decimal.Zero;
        }
    }
}

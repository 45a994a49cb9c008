using System;

namespace Draberix.Solus.Financeiro.ML
{
    /// <summary>A cheque taken as payment of an instalment.</summary>
    public class Cheque
    {
        public int CodBanco { get; set; }
        public string Agencia { get; set; }
        public string Conta { get; set; }
        public string NumCheque { get; set; }
        public decimal Valor { get; set; }
        public DateTime Vencimento { get; set; }
    }
}

using System;
using Draberix.Framework.Core;
namespace Draberix.Solus.GF
{
    /// <summary>
    /// Armazena informações sobre o Cheque.
    /// </summary>
    public class MdCheque
    {
        /// <summary>
        /// Construtor da Classe MdCheque.
        /// </summary>
        public MdCheque()
        {
            // Conta is created up front so code can set Conta.CodBanco on a new cheque directly,
            // as BsLancFinCheque.Open does.
            this.Conta = new MdConta();
        }
        /// <summary>
        /// Número do cheque
        /// </summary>
        public string NumCheque { get; set; }
        /// <summary>
        /// Conta com a qual o Cheque está relacionado.
        /// </summary>
        public MdConta Conta { get; set; }
        /// <summary>
        /// Vencimento do Cheque.
        /// </summary>
        public DateTime Vencimento { get; set; }
        /// <summary>
        /// Valor no Cheque.
        /// </summary>
        public decimal Valor { get; set; }
        /// <summary>
        /// Valor Formatado a ser exibido no cheque.
        /// </summary>
        public int Formata { get; set; }
        public RoundingRule iat { get; set; }
        public string ValorFormatado
        {
            get
           {
               // Formata and iat are passed to ToDecimalFormat as they stand; when unset they hold
               // 0 and the default of RoundingRule.
               return this.Valor.ToDecimalFormat(this.Formata, this.iat);
           }
        }
    }
}

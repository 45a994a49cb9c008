/*
 * Keeps process-wide PDV state in static booleans: server connection, cashier closed, closing
 * done, and sale, cancellation, discount or observation in progress. It also tracks totalized
 * sale, payment, Z-reduction check, PIN-pad entry, training mode and partial table payment. Every
 * flag starts false and is shared by every reader in the process, so one assignment changes what
 * all of them see.
 */
using Draberix.Automacao.Leitor;
using Draberix.Solus.GB;
using PDV.DL;

namespace PDV.BL
{
    public static class Status
    {
		public static bool ConectadoServidor { get; set; }
		public static bool CaixaFechado { get; set; }
        public static bool RealizadoFechamento { get; set; }
		public static bool EmProcessoVenda { get; set; }
        public static bool EmProcessoCancelamento { get; set; }
        public static bool EmProcessoDesconto { get; set; }
        public static bool MenuBloqueado
        {
            get
            {
                // True only while a sale is in progress and a cancellation, discount or
                // observation is also in progress. A sale in progress with only EmProcessoCnf or
                // EmProcessoRV set still gives false.
                return (EmProcessoVenda == true) && (EmProcessoCancelamento == true || EmProcessoDesconto == true || EmProcessoObs == true);
            }
        }
        public static bool EmProcessoObs { get; set; }
        public static bool EmProcessoCnf { get; set; }
        
        public static bool EmProcessoRV { get; set; }
        
        public static bool VendaTotalizada { get; set; }
        public static bool RealizandoPagamento { get; set; }
        public static bool ReducaoZVerificada { get; set; }
        public static bool ValorDigitadoPeloPinPad { get; set; }
        public static bool ModoTreinamentoAtivo { get; set; }
        public static bool EmPagamentoParcialMesa { get; set; }
    }
}

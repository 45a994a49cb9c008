/*
 * Holds a company's financial parameters: payment-day type, receipt printing, general interest
 * rate, grace and due-date variation day counts, and the customer limit check. Its flags are short
 * values rather than bools.
 */
namespace PDV.BL
{
    public class ParamFinanceiro
    {
        #region Atributos Públicos

        public int IdEmpresa { get; set; }
        public int IdParamFinanceiro { get; set; }
        public int IdTipoDiaPgto { get; set; }
        public short ImprimeComprovantePgto { get; set; }
        public decimal PercJurosGeral { get; set; }
        public int NumDiasVariacaoDataVcto { get; set; }
        public int NumDiasCarenciaRecebimento { get; set; }
        public int NumDiasCarenciaPgto { get; set; }
        public short VerificaLimiteSaldoCliente { get; set; }
        
        #endregion
    }
}

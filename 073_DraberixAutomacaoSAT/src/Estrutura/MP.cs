namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// One payment. cMP is a two-digit string; for example, FPGTO_SAT.CARTAO_DE_DEBITO (4) becomes
    /// 04. vMP has two decimals, as in 10.50.
    /// </summary>
    public class MP
    {
        /// <summary>
        /// Código da forma de pagamento:
        /// 01=Dinheiro|02=Cheque|03=Cartao de credito|04=Cartao de debito|05=Credito Loja|10=Vale Alimentacao|11=Vale Refeicao|12=Vale Presente|13=Vale Combustível|99=Outros|
        /// </summary>
        public string cMP;
        /// <summary>
        /// Valor do Pagamento, com duas casas decimais
        /// </summary>
        public string vMP;
        /// <summary>
        /// CNPJ da Credenciadora de cartão de crédito
        /// </summary>
        public string cAdmC;
    }
}

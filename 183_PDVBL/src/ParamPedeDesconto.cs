/*
 * Carries the inputs and results of a discount prompt: the sale total, the maximum allowed
 * percentage, the decimal places, the rounding rule and the applied value and percentage. The
 * constructor sets all numbers to zero, uses two decimals and picks the rounding rule from the
 * global IAT setting. Where and how the discount applies (tipoAplicacao, localAplicacao) and
 * mensagem are not set by the constructor and keep their defaults.
 */
using Draberix.Framework.Core;

namespace PDV.BL
{
    public class ParamPedeDesconto
    {
        public ParamPedeDesconto()
        {
            vlrTotal = decimal.Zero;
            PercDescMaxPermitido = decimal.Zero;
            qtdeCasasDecimais = 2;
            // The global bsPdv.SYS_REGRA_IAT is read only once, here: IAT gives Truncate, any
            // other value gives AwayFromZero. Changing the setting later does not affect instances
            // that already exist.
            rule = bsPdv.SYS_REGRA_IAT == Draberix.Solus.GB.EnmIAT_SYS.IAT ? RoundingRule.Truncate : RoundingRule.AwayFromZero;
            vlrDescontoAplicado = decimal.Zero;
            percDescontoAplicado = decimal.Zero;
            valor = decimal.Zero;
            comanda = false;
        }

        public TipoAplicacao tipoAplicacao
        {
            get;
            set;
        }

        public LocalAplicacao localAplicacao
        {
            get; set;
        }

        /// <summary>
        /// Mensagem
        /// </summary>
        public string mensagem
        {
            get; set;
        }

        /// <summary>
        /// Valor total da venda
        /// </summary>
        public decimal vlrTotal
        {
            get; set;
        }

        /// <summary>
        /// Percentual maximo de desconto
        /// </summary>
        public decimal PercDescMaxPermitido
        {
            get; set;
        }

        /// <summary>
        /// Qtde de casas decimais
        /// </summary>
        public int qtdeCasasDecimais
        {
            get; set;
        }

        /// <summary>
        /// Regra de arredondamento
        /// </summary>
        public RoundingRule rule
        {
            get; set;
        }

        /// <summary>
        /// The applied value and percentage start at zero and are meant to be filled in as results.
        /// </summary>
        public decimal vlrDescontoAplicado
        {
            get; set;
        }

        public decimal percDescontoAplicado
        {
            get; set;
        }

        public decimal valor
        {
            get; set;
        }

        /// <summary>
        /// Starts false, so the prompt is not tied to a comanda unless a caller sets this.
        /// </summary>
        public bool comanda
        {
            get;
            set;
        }
    }
}

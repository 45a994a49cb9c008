using System;
using Draberix.Solus.GB;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Classe que representa uma forma de pagamento
    /// </summary>
    public class MdFormaPgto
    {
        /// <summary>
        /// Construtor default da classe
        /// </summary>
        public MdFormaPgto()
        {
            // Codes and indexes start at -1, which the model uses as "not assigned". Code checking
            // whether a value was set should compare with -1, not with 0.
            IdEmpresa = -1;
            CodLancamento = -1;
            CodForma = -1;
            CodOperacao = -1;
            // Descricao is the only text field and is left null rather than empty, so readers must
            // handle null.
            Descricao = null;
            // ObjCondicao is never null after construction, so callers can read it without a null
            // check unless they assign null themselves.
            ObjCondicao = new MdCondicaoPgto(0);
            // All amounts start at zero, so a new form adds nothing to any total until its values
            // are filled in.
            VlrBruto = 0;
            VlrLiquido = 0;
            VlrDesconto = 0;
            VlrAcrescimo = 0;
            VlrTroco = 0;
            // new DateTime() equals DateTime.MinValue, which marks an issue date that has not been
            // set yet.
            DtEmissao = new DateTime();
            IdxLancamento = -1;
            VlrTaxaDaForma = 0;
            CodAdm = -1;
            #region Rateio
            // The cost-centre and chart-of-accounts pairs start at -1 separately from the
            // sales-order pair, so either pair can be set without the other.
            IdCentroCusto = -1;
            IdPlanoContas = -1;
            IdCentroCustoPedVda = -1;
            IdPlanoContasPedVda = -1;
            #endregion
            DescontoComissao = 0;
            IsDevolucao = false;
            IdRefForma = -1;
            // Dentro is the default calculation type. It applies to this payment form only and not
            // to how instalments are computed.
            tipoCalculo = EnmTipoCalculo.Dentro;
        }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o codigo da empresa. 
        /// </summary>
        public Int32 IdEmpresa { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o codigo da operacao. 
        /// </summary>
        public Int32 CodOperacao { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o codigo da administradora. 
        /// </summary>
        public Int32 CodAdm { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o codigo da forma de pagamento. 
        /// </summary>
        public Int32 CodForma { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o codigo do lancamento. 
        /// </summary>
        public Int32 CodLancamento { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a descricao da forma de pagamento. 
        /// </summary>
        public String Descricao { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o objeto da condicao. 
        /// </summary>
        public MdCondicaoPgto ObjCondicao { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor bruto. 
        /// </summary>
        public Decimal VlrBruto { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor liquido. 
        /// </summary>
        public Decimal VlrLiquido { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor do desconto. 
        /// </summary>
        public Decimal VlrDesconto { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor de acrescimo. 
        /// </summary>
        public Decimal VlrAcrescimo { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o troco da forma de pagamento. 
        /// </summary>
        public Decimal VlrTroco { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data de emissao do lancamento. 
        /// </summary>
        public DateTime DtEmissao { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o indice de lancamento no caso de amarrado pela operacao. 
        /// </summary>
        public Int32 IdxLancamento { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor da taxa da forma de pagamento. 
        /// </summary>
        public Decimal VlrTaxaDaForma { get; set; }
        /// <summary>
        /// Retorna o código do centro de custo relacionado a esse lançamento
        /// </summary>
        public int IdCentroCusto { get; set; }
        /// <summary>
        /// Retorna o código do plano de contas relacionado a esse lançamento
        /// </summary>
        public int IdPlanoContas { get; set; }
        /// <summary>
        /// Retorna o código do centro de custo do pedido de venda relacionado a esse lançamento
        /// </summary>
        public int IdCentroCustoPedVda { get; set; }
        /// <summary>
        /// Retorna o código do plano de contas do pedido de venda relacionado a esse lançamento
        /// </summary>
        public int IdPlanoContasPedVda { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o descontono da comissao dessa forma. 
        /// </summary>
        public Decimal DescontoComissao { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa se o recibo e dessa forma e uma devolucao. 
        /// </summary>
        public Boolean IsDevolucao { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a referencia da formaa. 
        /// </summary>
        public Int32 IdRefForma { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o tipo de calculo da forma de pagamento e não tem nada haver com o calculo da parcela. 
        /// </summary>
        public EnmTipoCalculo tipoCalculo { get; set; }
    }
}

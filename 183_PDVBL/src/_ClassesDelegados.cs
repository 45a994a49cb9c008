using System;
using System.Collections.Generic;
using Draberix.Solus.GF;

namespace PDV.BL
{
    #region _CondPgtoPromissoria

    /// <summary>
    /// Guarda as condicoes de pagamento da Nota Promissoria.
    /// </summary>
    [Serializable]
    public class _CondPgtoPromissoria
    {
        /// <summary>
        /// Descrição da condição de pagamento.
        /// </summary>
        public string Descricao = "";

        /// <summary>
        /// Valor pago na condição.
        /// </summary>
        public decimal ValorPago = 0;

        /// <summary>
        /// Valor pago na condição que requer financeiro.
        /// </summary>
        public decimal ValorFinanceiro = 0;

        /// <summary>
        /// Valor de desconto que é aplicado no total da condição.
        /// </summary>
        public decimal ValorDesconto = 0;

        /// <summary>
        /// Valor de acrescimo que é aplicado no total da condição.
        /// </summary>
        public decimal ValorAcrescimo = 0;

        /// <summary>
        /// Numero total de parcelas da condiçao.
        /// </summary>
        public int nrTotParcelas = 1;

        /// <summary>
        /// Parcelas geradas na nota promissoria referentes a esta condição.
        /// </summary>
        public List<_ParcelaPromissoria> Parcelas = new List<_ParcelaPromissoria>();
    }

    #endregion

    #region _DadosCliente

    /// <summary>
    /// Dados de um cliente PBM buscados durante o processo de POS. 
    /// </summary>
    [Serializable]
    public class _DadosCliente
    {
        /// <summary>
        /// Dia de vencimento da fatura do cliente.
        /// </summary>
        public int DiaVencFatura = 0;
        /// <summary>
        /// Código do cliente da conveniada.
        /// </summary>
        public int CodCli = 0;
        /// <summary>
        /// Senha do cartão do usuario
        /// </summary>
        public string Senha = "";
        /// <summary>
        /// Bairro do cliente.
        /// </summary>
        public string Bairro = "";
        /// <summary>
        /// Cidade do cliente.
        /// </summary>
        public string Cidade = "";
        /// <summary>
        /// CEP do cliente.
        /// </summary>
        public string CEP = "";
        /// <summary>
        /// CPF do cliente.
        /// </summary>
        public string CPF = "";
        /// <summary>
        /// CNPJ do cliente.
        /// </summary>
        public string CNPJ = "";
        /// <summary>
        /// Endereço do cliente.
        /// </summary>
        public string Endereco = "";
        /// <summary>
        /// IE do cliente.
        /// </summary>
        public string IE = "";
        /// <summary>
        /// Número do cartão do cliente.
        /// </summary>
        public string NrCartao = "";
        /// <summary>
        /// Razão social do cliente.
        /// </summary>
        public string RazaoSocial = "";
        /// <summary>
        /// RG do cliente.
        /// </summary>
        public string RG = "";
        /// <summary>
        /// Saldo disponível para compra do cliente.
        /// </summary>
        public decimal Saldo = 0;
        /// <summary>
        /// Também chamado de PercAtacado, é o percentual de desconto que a convenia de da para este cliente.
        /// </summary>
        public decimal PercDesc = 0;
        /// <summary>
        /// Indica se existe algum aviso que deve ser exibido durante o POS. Ex: cliente interditado ou limite pré-pago ultrapassa 80%
        /// </summary>
        public bool AvisoInVenda = false;
        /// <summary>
        /// Indica se exste alguma restrição para que o cliente compre, como: cartão bloqueado ou tentativas de digitar a senha > 3.
        /// </summary>
        public bool CartaoBloqueado = false;
        /// <summary>
        /// Indica se o cartão do cliente está vencido.
        /// </summary>
        public bool CartaoVencido = false;
        /// <summary>
        /// Indica se o cliente é cadastrado ou não.
        /// </summary>
        public bool Cadastrado = false;
    }

    #endregion

    #region _DadosVendedor

    /// <summary>
    /// Holds the seller's code, name and commission. All fields start at 0 or "" on a new instance.
    /// </summary>
    public class _DadosVendedor
    {
        public int CodVendedor = 0;
        public string Nome = "";
        public decimal Comissao = 0;
    }

    #endregion

    #region Financeiro

    /// <summary>
    /// Guarda informações refentes a um financeiro.
    /// </summary>
    [Serializable]
    public class _Financeiro
    {
        /// <summary>
        /// Code 0 in CodForn and IDAdministradora means none was set. Both are copied from the
        /// payment form when titles are built.
        /// </summary>
        public int CodForn = 0;
        /// <summary>
        /// The nested _TipoTrans numbers Credito 0 and Debito 1 by declaration order, so reordering
        /// it changes stored integer values. TipoTrans defaults to Credito, Aberto and AplicaJuros
        /// default to true, and DtVenc defaults to the time the instance is created.
        /// </summary>
        public int IDAdministradora = 0;
        /// <summary>
        /// Tipo de grande da transação (debito ou credito).
        /// </summary>
        public enum _TipoTrans : int
        {
            /// <summary>
            /// Tipo é credito.
            /// </summary>
            Credito,

            /// <summary>
            /// Tipo é debito.
            /// </summary>
            Debito
        }

        /// <summary>
        /// Código da formma de pagamento.
        /// </summary>
        public int CodFormaPgto = 0;

        /// <summary>
        /// Código da operação que fez esta transação.
        /// </summary>
        public int CodOperacao = 0;

        /// <summary>
        /// Código do banco que será baixado esta transação.
        /// </summary>
        public int Banco = 0;

        /// <summary>
        /// Valor do título.
        /// </summary>
        public decimal VlrTit = 0;

        /// <summary>
        /// Número do cheque da transação.
        /// </summary>
        public string NrCheque = "";

        /// <summary>
        /// Agência que sacou o cheque.
        /// </summary>
        public string Agencia = "";

        /// <summary>
        /// Conta corrente do dono do cheque.
        /// </summary>
        public string CtCorrente = "";

        /// <summary>
        /// Flag para informar se o título esta em aberto ou baixado.
        /// </summary>
        public bool Aberto = true;

        /// <summary>
        /// Flag para informar se é necessário aplicar juros no título.
        /// </summary>
        public bool AplicaJuros = true;

        /// <summary>
        /// Tipo de transação do financeiro. Ex: Crédito, Débito.
        /// </summary>
        public _TipoTrans TipoTrans = _TipoTrans.Credito;

        /// <summary>
        /// Data de vencimento de uma parcela.
        /// </summary>
        public DateTime DtVenc = DateTime.Now;
    }

    #endregion

    #region _FormaPGTO

    /// <summary>
    /// Guarda informações sobre uma forma de pagamento.
    /// </summary>
    public class _FormaPGTO
    {
        /// <summary>
        /// Código da forma de pagamento da venda.
        /// </summary>
        public int CodForma = 0;

        /// <summary>
        /// Códgigo da forma de pagamento da impressora. Somente para Dual.
        /// </summary>
        public int CodFormaImpressora = 0;

        /// <summary>
        /// Código da condição de do pagamento.
        /// </summary>
        public int IDCondicao = 0;

        /// <summary>
        /// Dados da condição de pagamento.
        /// </summary>
        public MdCondicaoPgto CondPagto;

        /// <summary>
        /// Informa se a gaveta deve ser aberta nesta forma de pagamento.
        /// </summary>
        public bool AbreGaveta;

        /// <summary>
        /// Data e hora de emissão do pagamento.
        /// </summary>
        public DateTime DataHoraEmissao;

        /// <summary>
        /// Informa se esta forma de pagamento é um cartão promoção.
        /// </summary>
        public bool CartaoPromocao;

        /// <summary>
        /// Informa se deve ser impresso o contra-vale.
        /// </summary>
        public bool ImprimirContraVale;

        /// <summary>
        /// Descrição da forma de pagamento.
        /// </summary>
        public string Descricao = "";

        /// <summary>
        /// Percentual de acréscimo para esta forma de pagamento.
        /// </summary>
        public decimal PercAcrescimo;

        /// <summary>
        /// Percentual de desconto para esta forma de pagamento.
        /// </summary>
        public decimal PercDesconto;

        /// <summary>
        /// Taxa de embarque desta forma de pagamento.
        /// </summary>
        /// <remarks>Exemplo: Taxa de cartão = 1.64</remarks>
        public decimal TaxaForma = 0;

        /// <summary>
        /// Valor a pagar nesta forma de pagamento.
        /// </summary>
        public decimal ValorPagar = 0;

        /// <summary>
        /// Valor pago nesta forma de pagamento.
        /// </summary>
        public decimal ValorPago = 0;


        /// <summary>
        /// Valor da forma que será gravado em arquivo
        /// </summary>
        public decimal ValorForma = 0;

        /// <summary>
        /// Valor do desconto da comissão do cartão
        /// </summary>
        public decimal DescComissao = 0;

        /// <summary>
        /// Valor do acrdscimo em reais desta forma de pagamento
        /// </summary>
        public decimal VlrAcrescimo = 0;

        /// <summary>
        /// Id da administradora desta forma de pgto
        /// </summary>
        public int IDAdministradora = 0;

        /// <summary>
        /// Código do fornecedor desta forma de pgto
        /// </summary>
        public int CodForn = 0;

        /// <summary>
        /// Quantidade máxima de dias de troca para excluir a TROCA em troca de produto e dar o reembolso em dinheiro.
        /// </summary>
        public int DiasReembolso = 0;

        /// <summary>
        /// Quantidade máxima de dias para definir a venda como fora do prazo
        /// </summary>
        public int ForaQtdeDias = 0;

        /// <summary>
        /// Operação desta forma de pagamento
        /// </summary>
        public int Operacao = 0;

        /// <summary>
        /// Variação do dia de vencimento. Este atributo calcula a data de vencimento do dinheiro. (Ex: Dinheiro=0, Débito=1, Crédito-À Vista=30).
        /// </summary>
        public int VarDiasDtVenc = 0;

        /// <summary>
        /// Percentual da taxa de administração desta forma de pagamento
        /// </summary>
        public decimal PercTaxaADM = 0;

        /// <summary>
        /// Informa se esta forma de pagamento imprime o comprovante de pagamento
        /// </summary>
        public bool ImprimeComprovante = false;

        /// <summary>
        /// Informa se necessario pedir o cpf do cliente para esta forma de pagamento
        /// </summary>
        public bool PedeCli = false;

        /// <summary>
        /// Informa se necessária a leitura do cartão do cliente
        /// </summary>
        public bool PegaVencCli = false;

        /// <summary>
        /// Informa se é permitido gerar troco nesta forma de pagamento 
        /// </summary>
        public bool PermiteTroco = false;

        /// <summary>
        /// Informa se pode ver os dados do cartão do cliente
        /// </summary>
        public bool VerDadosCartaoCli = false;

        /// <summary>
        /// Informa se é necessario verificar o saldo do cliente antes de finalizar a venda
        /// </summary>
        public bool VerificaSaldo = false;

        /// <summary>
        /// Informa se lancar o título a pagar na baixa do sistema Financeiro
        /// </summary>
        public bool LancarBaixadoFinanceiroPagar = false;

        /// <summary>
        /// Informa se lancar o título a receber na baixa do sistema Financeiro
        /// </summary>
        public bool LancarBaixadoFinanceiroReceber = false;

        /// <summary>
        /// Indica se é necessário imprimir itens no comprovante de pagamento desta forma
        /// </summary>
        public bool ImprimeItensComprovante = false;

        /// <summary>
        /// Informa se é necessário pedir a senha do cliente no POS
        /// </summary>
        public bool PedeSenhaCli = false;

        /// <summary>
        /// Informa se esta forma de pagamento usa Tef ou não
        /// </summary>
        public bool UsaTef { get; set; }

        /// <summary>
        /// Id da transacao TEF caso esta venda tenha sido com a Tef. Parametro do AbrirDll.
        /// </summary>
        public int IdTef { get; set; }

        /// <summary>
        /// Informa qual é o conteúdo usado na gravação da escrituração do ICMS
        /// </summary>
        public string EscrituraEFDICMS = "";

        /// <summary>
        /// informa a qual cnpj está ligada o tef
        /// </summary>
        public string cnpj = "";

        /// <summary>
        /// Percentual da taxa de administração
        /// </summary>
        public decimal percTaxaAdm = 0;

        /// <summary>
        /// Transação realizada no Tef. Somente retornado quando for gp.UsaTef == true
        /// </summary>
        public Draberix.Automacao.TEF.Classes.TransacaoTEF TransacaoTef { get; set; }

        /// <summary>
        /// Informa se a venda está sendo parcelada.
        /// </summary>
        public bool PgtoParcial = false;
    }

    #endregion

    #region _FormaPgtoPromissoria

    /// <summary>
    /// Guarda informações de uma forma de pagamento que utiliza nota promissoria.
    /// </summary>
    [Serializable]
    public class _FormaPgtoPromissoria
    {
        /// <summary>
        /// Código da forma de pagamento.
        /// </summary>
        public int id = 0;
        /// <summary>
        /// Descrição da forma de pagamento.
        /// </summary>
        public string Descricao = "";
        /// <summary>
        /// Total que será pago nesta forma de pagamento.
        /// </summary>
        public decimal ValorPago = 0;
        /// <summary>
        /// Condições que possuem parcelamento.
        /// </summary>
        public List<_CondPgtoPromissoria> Condicoes = new List<_CondPgtoPromissoria>();
    }

    #endregion

    #region _PromissoriaPgto

    /// <summary>
    /// Guarda informações das parcelas e valores de uma nota promissoria.
    /// </summary>
    [Serializable]
    public class _NotaPromissoria
    {
        /// <summary>
        /// Forma de pagamentos (as condições ficam dentro de cada forma).
        /// </summary>
        public List<_FormaPgtoPromissoria> FormasPgto = new List<_FormaPgtoPromissoria>();
    }

    #endregion

    #region _ParcelaPromissoria

    /// <summary>
    /// Guarda informações de uma parcela da nota promissoria.
    /// </summary>
    [Serializable]
    public class _ParcelaPromissoria
    {
        /// <summary>
        /// Número da parcela.
        /// </summary>
        public int nrParcela = 1;

        /// <summary>
        /// Valor pago na parcela.
        /// </summary>
        public decimal ValorParcela = 0;

        /// <summary>
        /// Data de vencimento da parcela.
        /// </summary>
        public DateTime DTVencimento = DateTime.Now;
    }

    #endregion
}

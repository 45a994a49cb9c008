using System;
using System.Collections.Generic;
using Draberix.Solus.GB;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Classe que representa um lancamento
    /// </summary>
    public static class MdLancamento
    {
        
        /// <summary>
        /// Retorna e atribui a propriedade que rpresenta os itens amarrados com o lancamento.
        /// </summary>
        public static List<MdBuscaProd> ObjItensVenda;
        /// <summary>
        /// Retorna e atribui a propriedade que representa a lista de formas amarrados com o lancamento.
        /// </summary>
        public static List<MdFormaPgto> FormaPagamento = new List<MdFormaPgto>();
        /// <summary>
        /// Retorna e atribui a propriedade que representa a lista de rateio amarrados com o lancamento.
        /// </summary>
        public static List<MdRateio> Rateios = new List<MdRateio>();
        /// <summary>
        /// Retorna e atribui a propriedade que representa o enum para verificar se e Credito ou Debito.
        /// </summary>
        public static EnmTipoTransacao EnmTipoLancamento;

        /// <summary>
        /// Retorna e atribui a propriedade que representa o objeto do tipo MdFormPgto. 
        /// </summary>
        public static MdFormaPgto ObjForma = new MdFormaPgto();
        /// <summary>
        /// Retorna e atribui a propriedade que representa o objeto da condicao do tipo MdCondicaoPgto. 
        /// </summary>
        public static MdCondicaoPgto ObjCond = new MdCondicaoPgto(0);
        /// <summary>
        /// Retorna e atribui a propriedade que representa o objteo do tipo MdParcela. 
        /// </summary>
        public static MdParcela ObjParcelas = new MdParcela();
        /// <summary>
        /// Retorna e atribui a propriedade que representa o objeot do tipo MdRateio. 
        /// </summary>
        public static MdRateio ObjRateios = new MdRateio();
        /// <summary>
        /// Retorna e atribui a propriedade que representa o objeto do tipo MdAdministradora. 
        /// </summary>
        public static MdAdministradora ObjAdministradora;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o objeto do tipo MdParcelaAdm. 
        /// </summary>
        public static MdParcelaAdm ObjParcelasAdm = new MdParcelaAdm();
        /// <summary>
        /// Retorna e atribui a propriedade que representa o objeto do tipo EnmOrigemLancamento. 
        /// </summary>
        public static EnmOrigemLancamento EnmOrigemLancamento;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o objeto do tipo EnmStatusFin. 
        /// </summary>
        public static EnmStatusFin EnmStatusFin;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o numero de parcelas 
        /// </summary>
        public static int NumParcelas;
        /// <summary>
        /// Retorna e atribui a propriedade que representa a situacao do titulo. 
        /// </summary>
        public static int SituacaoTitulo;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor total da venda. 
        /// </summary>
        public static Decimal VlrTotalBruto;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor total da venda, caso seja algo similar póis nesse caso e fixo. 
        /// </summary>
        public static Decimal VlrTotalLiquido;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor total pago. 
        /// </summary>
        public static Decimal VlrPago;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o troco da venda. 
        /// </summary>
        public static Decimal VlrTroco;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor restante da venda. 
        /// </summary>
        public static Decimal VlrRestante;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor total da taxa. 
        /// </summary>
        public static Decimal VlrTotalTaxa;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor temporario da taxa da forma sem conversão de forma. 
        /// </summary>
        public static Decimal VlrTaxaTemporaria;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor da taxa. 
        /// </summary>
        public static Decimal VlrTaxa;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o IdLancTelas. 
        /// </summary>
        public static String IdLancTelas;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o Código da Tela. 
        /// </summary>
        public static int CodTela;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o Administradora. 
        /// </summary>
        public static int Administradora;
        /// <summary>
        /// Retorna e atribui a propriedade que representa a Id de referência. 
        /// </summary>
        public static int IdRef;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código de tela. 
        /// </summary>
        public static int IdTela;
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data de emissão do lançamento. 
        /// </summary>
        public static DateTime DtEmissao;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da loja. 
        /// </summary>
        public static int CodLoja;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do usuário. 
        /// </summary>
        public static int CodUser;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do cliente. 
        /// </summary>
        public static int CodCliente;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do fornecedor. 
        /// </summary>
        public static int CodFornecedor;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do vendedor. 
        /// </summary>
        public static int CodVendedor;
        /// <summary>
        /// Retorna e atribui a propriedade que representa a lista de vendedores. 
        /// </summary>
        public static List<MdVendedorComissao> ObjVendedores;
        /// <summary>
        /// Retorna e atribui a propriedade que representa a lista de comissão de vendedores. 
        /// </summary>
        public static List<MdComissaoVendedor> ObjComissaoVendedor = new List<MdComissaoVendedor>();
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da situação do título. 
        /// </summary>
        public static int CodSituacaoTitulo;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o histórico. 
        /// </summary>
        public static String Historico;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor de desconto e acrescimo da condicao de pagamento. 
        /// </summary>
        public static Decimal VlrDescAcreCond;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor temporario do acrescimo e desconto da condicao. 
        /// </summary>
        public static Decimal VlrDescAcreCondTemporario;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o enum dos tipos de erros retornados pelo recibo. 
        /// </summary>
        public static EnmTipoErro MsgErro = EnmTipoErro.Nenhum;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor do limite de crédito, tem que ser static por que a gente faz o lancamento dela em varias telas. 
        /// </summary>
        public static Decimal VlrCreditoCliente = 0;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor de credito ja lancado em outra venda. 
        /// </summary>
        public static Decimal VlrPagoComCreditos = 0;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o numero do titulo do CR.
        /// </summary>
        public static String IdNumTitulo = "";
        /// <summary>
        /// Indica se o calculo de acrescimo da condicao de pagamento deve ser desabilitado.
        /// </summary>
        public static Boolean NaoCalcularAcrescCondPagto = false;
        /// <summary>
        /// Índice de condição de pagamento selecionado
        /// </summary>
        public static int IndiceCondicaoPagamento;
    }
}

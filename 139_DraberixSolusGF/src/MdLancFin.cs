using System;
using Draberix.Framework.Core;
using Draberix.Framework.Data;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Classe que representa o cadastro de Lancamento Financeiro
    /// </summary>
    public class MdLancFin
    {
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da empresa
        /// </summary>
        public Int32 IdEmpresa { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do lançamento financeiro
        /// </summary>
        public Int32 IdLancFin { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código de referência
        /// </summary>
        public Int32 IdRef { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do evento
        /// </summary>
        public String CodEvento { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código de previsão financeira
        /// </summary>
        public Int32 IdLancPrevisoes { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código de lancamento de contas
        /// </summary>
        public Int32 IdLancContas { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código  do fornecedor
        /// </summary>
        public Int32 CodForn { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do cliente
        /// </summary>
        public Int32 CodCli { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da operação
        /// </summary>
        public Int32 CodOperacao { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da forma de pagamento
        /// </summary>
        public Int32 CodForma { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o número da sequencia da parcela
        /// </summary>
        public Int32 NrSeqParc { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o número do título financeiro
        /// </summary>
        public String NrTitulo { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o histórico
        /// </summary>
        public String Historico { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o tipo de transação
        /// </summary>
        public String TipoTrans { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o status (Aberto, Cancelado, Baixado total ou parcial
        /// </summary>
        public String Status { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data de entrada
        /// </summary>
        public DateTime DtEntrada { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data de emissão
        /// </summary>
        public DateTime DtEmissao { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data do vencimento inicial
        /// </summary>
        public DateTime DtVenc_Inicial { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data do vencimento
        /// </summary>
        public DateTime DtVenc { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data de pagamento
        /// </summary>
        public DateTime DtPgto { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data de cancelamento
        /// </summary>
        public DateTime DtCancel { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o título do valor financeiro
        /// </summary>
        public Decimal VlrTitulo { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor financeiro
        /// </summary>
        public Decimal VlrInicial { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor pago
        /// </summary>
        public Decimal VlrPago { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor restante
        /// </summary>
        public Decimal VlrRestante { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o percentual de juros
        /// </summary>
        public Decimal PerJuros { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o Valor dos  juros
        /// </summary>
        public Decimal VlrJuros { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o percentual de desconto
        /// </summary>
        public Decimal PercDesc { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor do desconto
        /// </summary>
        public Decimal VlrDesc { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o percentual de acréscimo
        /// </summary>
        public Decimal PercAcres { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor do acréscimo
        /// </summary>
        public Decimal VlrAcres { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da administradora
        /// </summary>
        public Int32 CodAdministradora { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o título de contas que pagar que esse lançamento veio a gerar
        /// </summary>
        public Int32 VincTitPagar { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa se foi emitido boleto
        /// </summary>
        public String EmitiuBoleto { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da forma de pagamento de lancamento referencia
        /// </summary>
        public Int32 IdRefForma { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor sem a taxa acoplada
        /// </summary>
        public Decimal VlrSemTaxa { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o data e hora de inserção
        /// </summary>
        public DateTime DhInsercao { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o data e hora de alteração
        /// </summary>
        public DateTime DhAlteracao { get; set; }

    }
}

namespace PDV.BL
{
    public enum enmTypeGenerator
    {
        Reading, Writing
    }
    
    public enum ModoFrmUltimasVendas
    {
        Cancelamento, ModoTreinamento, RepetirVenda
    }

    public enum TipoVenda
    {
        Fiscal, NaoFiscal
    }

    public enum TipoFechCaixa
    {
        Produto, Tipo
    }   

    /// <summary>
    /// The int values follow declaration order, so NaoGerar is 0, which is also what an unset field
    /// of this type holds.
    /// </summary>
    public enum TipoGeraNfp : int { NaoGerar, Sistema, Impressora }

    public enum TipoMontagemItem : int { Correto, Menor, Maior }

    /// <summary>
    /// Nenhum is 2, not 0, so a field of this type left at its default holds Item.
    /// </summary>
    public enum LocalAplicacao : int { Item, Cupom, Nenhum }

    public enum TipoBuscaConsumidor
    {
        Codigo, CPF, CNPJ, Cartao
    }

    /// <summary>
    /// Values follow declaration order (Valor is 0, Pre is 3), so inserting a member shifts every
    /// value stored as a number.
    /// </summary>
    public enum TipoAplicacao : int { Valor, Percentual, Cancelado, Pre };

    public enum TipoComissao { Vendedor, Produto }

    /// <summary>IECF.RetornaStatus requests the sale sends (the numbers its log lines name).</summary>
    public enum eStatusECF { GAVETA_ABERTA = 14, CUPOM_ABERTO = 22 }

    /// <summary>
    /// Closing a coupon: the status request (CF 22 / CNF 23) and the answer telling it is no longer
    /// open (122 "CF não aberto" / 123 "CNF não aberto").
    /// </summary>
    public enum EnmStatus { CF_ENCERRANDO = 22, CNF_ENCERRANDO = 23, CF_ENCERRADO = 122, CNF_ENCERRADO = 123 }

    /// <summary>IDUAL.RetornaStatus requests (the numbers the log lines name).</summary>
    public static class StatusDUAL
    {
        public const int tcpDUAL_ECNF_Operacao_Nao_Fiscal_Permitida = 7;
        public const int tcpDUAL_ECNF_Estado_Dispositivo = 9;
    }
}

namespace PDV.BL.Enumerados
{
    /// <summary>Return codes of the ECF/SAT message tables (RetornoIF, RetornoSAT).</summary>
    public enum eRetornosECF { TID_INEXISTENTE = Draberix.Automacao.ECF.RetornoIF.STATUS_ECF_SEM_RETORNO_ECF, EXECUTADO_COM_SUCESSO = 1 }

    /// <summary>Return codes of the RetornoDual message table.</summary>
    public enum RetornosMsgDUAL { GAVETA_ABERTA = Draberix.Automacao.Dual.Enumerados.TipoRetornoDual.Ok_gaveta_aberta }

    /// <summary>
    /// Tipos de comparação.
    /// </summary>
    public enum TipoComparacao
    {
        /// <summary>
        /// Não Especificado.
        /// </summary>
        Nenhum = 0,
        /// <summary>
        /// Igual [=].
        /// </summary>
        Igual,
        /// <summary>
        /// Diferente [&lt;&gt;].
        /// </summary>
        Diferente,
        /// <summary>
        /// Maior [&gt;].
        /// </summary>
        Maior,
        /// <summary>
        /// Menor [&lt;].
        /// </summary>
        Menor,
        /// <summary>
        /// Maior ou igual [&gt;=].
        /// </summary>
        MaiorIgual,
        /// <summary>
        /// Menor ou igual [&lt;=].
        /// </summary>
        MenorIgual
    }

    /// <summary>
    /// enum que descreve as operações no display (para manter a compatibilidade entre eles)
    /// </summary>
    public enum TipoOperacaoDisplay
    {
        /// <summary>
        /// Members have no explicit values, so each value is its position: CancelaItem is 0 and
        /// Sangria is 3. Adding or moving a member renumbers everything after it.
        /// </summary>
        CancelaItem,
        DocInvalido,
        Suprimento,
        Sangria,
        MenuGerenciaAbreCaixa,
        ConsPreco,
        MenuGerenciaFechCaixa,

        /// <summary>
        /// Informa Desconto tipo: 'Valor' ou 'Percentual'
        /// </summary>
       DescontoTipoPerc,

        DescontoTipoValor,
        DescontoValor,
        DescontoPerc,

        /// <summary>
        /// OBS. Está operação deverá ser chamada pelo Protocolo ECF (SetDisplay)
        /// </summary>
        CancelaCF,
        /// <summary>
        /// Two members on one line are still consecutive values.
        /// </summary>
        InforDescSenha, InformaDescVlr,
        ProdNaoEncontrado,
        Comanda,
        PgtoRestante,

        /// <summary>
        /// Abertura (código operador)
        /// </summary>
        AbreCaixaCod,

        /// <summary>
        /// Abertura (senha)
        /// </summary>
        AbreCaixaSenha,

        /// <summary>
        /// Fechamento (código operador)
        /// </summary>
        FechCaixaCod,

        ConfirmarCheque,
        CaixaLivre,
        NFP,
        IdentificaVendedor,
        MontagemItem,
        PesqCliente,
        Desligar,
        PdvFinalizado,
        ReducaoZ,
        InsiraNovaFormaPgto,
        FormaPgtoNaoPermiteTroco,
        NumeroSerie,
        NumeroReceita,
        InformePgto,
        DescontoPre,
        ConfirmarParcelas,
        // Named by the payment screen (182); no case in BsTeclado.ExibirTexto, so it shows nothing.
        VerifiqueTela

    };
}

namespace PDV.BL
{
    /// <summary>
    /// Enumerados com os nomes das ações realizadas pelo operador que precisam de autorização de supervisor.
    /// </summary>
    public enum TipoAcaoOperador
    {
        /// <summary>
        /// Numbers 1 to 21 line up with TipoAcessoOperador for the same action, for example
        /// Fechamento_pdv 1 with permite_fech_pdv 1. However, 0 means Abertura_pdv here and NENHUM
        /// there, and 22 to 28 have no TipoAcessoOperador member. A cast such as
        /// (TipoAcessoOperador)TipoAcaoOperador.Vende_Item gives 28, an undefined value.
        /// </summary>
        Abertura_pdv = 0,
        Fechamento_pdv = 1,
        Fechamento_dia = 2,
        Cancelamento_item = 3,
        Cancelamento_item_mesa = 4,
        Cancelamento_cupom_fiscal = 5,
        Cancelamento_mesa = 6,
        Transferencia_mesa = 7,
        Aplicacao_desconto = 8,
        Liberacao_desconto = 9,
        Liberacao_cliente = 10,
        Acesso_gerencia = 11,
        Acesso_outros_servicos = 12,
        Bloqueio_mesa = 13,
        Saida_mesa = 14,
        Abertura_mapa_mesa = 15,
        Cancelamento_especial = 16,
        Abertura_gaveta = 17,
        Desconto_item = 18,
        Alter_pdv = 19,
        Renegociar_pedido = 20,
        Acesso_menu_operacao = 21,
        Pesquisa_Cliente = 22,
        Identifica_Consumidor = 23,
        Pesquisa_Vendedor = 24,
        Consulta_Preco = 25,
        Pesquisa_Produto = 26,
        Montagem_Item = 27,
        Vende_Item = 28,
        // Actions the screens (182) name with no counterpart above.
        CancelarPedido, CancelarAcrescimoItem, CancelarDesconto, ExclusaoItem, RemoverPedidoItem
    }
    /// <summary>
    /// Enumerador com os tipos de acesso do operador
    /// </summary>
    public enum TipoAcessoOperador
    {
        NENHUM = 0,
        permite_fech_pdv = 1,
        permite_fech_dia = 2,
        permite_canc_item = 3,
        permite_cancelar_item_mesa = 4,
        permite_canc_cupom_fiscal = 5,
        permite_cancelar_mesa = 6,
        permite_transferir_mesa = 7,
        permite_aplica_desconto = 8,
        permite_libera_desconto = 9,
        permite_libera_cliente = 10,
        permite_acesso_gerencia = 11,
        permite_outros_servicos = 12,
        permite_bloquear_mesa = 13,
        permite_sair_mesa = 14,
        permite_abrir_mapa_mesa = 15,
        permite_canc_especial = 16,
        permite_abertura_gaveta = 17,
        permite_desconto_item = 18,
        permite_alter_pdv = 19,
        permite_renegociar_pedido = 20,
        permite_acesso_menu_operacao = 21,
        // Access types the screens (182) name with no cad_operador_caixa column above: Todos asks for
        // no column; the rest only pick the permission screen's colours.
        Todos, CancelarVenda, CancelarItemAcrescimo, LeituraX, ReducaoZ, SuprimentoSangire, Finalizar, Pesagem,
        ReceberCrediarioCarne, Reimpressao, PreVenda, CancelamentoPreVenda, ClienteFidelidade,
        SuprimentoSangirePersonalizado, SangriaSuprimentoAutomatico
    }
}

using System;

namespace ClsSerializar
{
    /// <summary>
    /// Payment form used in a sale. Each instance gets its own _DadosTEF.
    /// </summary>
    [Serializable()]
    public class _FormaPGTO
    {
        public bool AbreGaveta;
        public Int32 CodForma = 0;
        public Int32 CodFormaImpressora = 0;
        public Int32 IDCondicao = 0;
        public String Descricao = "";
        public Decimal PercAcrescimo = 0;
        public Decimal PercDesconto = 0;
        public Decimal TaxaForma = 0;
        public Decimal ValorPagar = 0;
        public Decimal ValorPago = 0;
        public decimal ValorForma = 0; //Cópia do valor da forma caso tenha algum acrescimo
        public decimal DescComissao = 0;
        public Int32 IDAdministradora = 0;
        public Decimal VlrAcrescimo = 0;
        public Int32 CodForn = 0;
        public Int32 DiasReembolso = 0;
        public Int32 ForaQtdeDias = 0;
        public Int32 Operacao = 0;
        public Int32 VarDiasDtVenc = 0;
        public Decimal PercTaxaADM = 0;
        //dados para chamar a TEF
        public Int32 IdTef = 0; //id do cliente TEF na lista->guardar para fazer o GET futuramente
        /// <summary>
        /// Values: 0 Cielo, 1 TecBan, 2 GetNet.
        /// </summary>
        public Int32 Rede = 0; //0=Cielo 1=TecBan 2=GetNet
        public String PathAtv = "";
        public String PathReq = "";
        public String PathRsp = "";
        public String PathSts = "";
        public bool ImprimeComprovante = false;
        public bool PedeCli = false; //true==obriga a escolher o cliente na venda para usar esta forma
        public bool PegaVencCli = false; //true==Atualiza data vencimento com o cliente
        public bool PermiteTroco = false; //Se esta forma permite ter troco
        public bool VerDadosCartaoCli = false; //Se TRUE===vai ver ver os dados do cartão do cliente
        public bool VerificaSaldo = false;
        //Forma de pagamento para a conta corrente
        public bool LancarBaixadoFinanceiroPagar = false;
        public bool LancarBaixadoFinanceiroReceber = false;

        //se a forma permite imprimir o contravale ou não.
        public bool ImprimirContraVale = false;
        //para identificar se a forma paga permite imprimir ou não os itens da venda
        public bool ImprimeItensComprovante=false;
        //Escrituração EFD ICMS
        public String EscrituraEFDICMS = "";
    
        /// <summary>
        /// The constructor assigns this again, so the instance created here is replaced at
        /// construction.
        /// </summary>
        public _DadosTEF dadosTEF = new _DadosTEF();

        public _FormaPGTO()
        {
            dadosTEF = new _DadosTEF();
        }
    }

    /// <summary>
    /// Covers only some fields, and CODCONDICAO has no field of the same name. Map by name, not by
    /// the class's field order.
    /// </summary>
    public enum enmFORMA
    {
        CODFORMA,
        CODADMINISTRADORA,
        CODCONDICAO,
        TAXA,
        VALOR,
        PERC_ACRESCIMO,
        ESCRITURA_EFD_ICMS
    }
}

namespace Draberix.Solus.Financeiro.DAL {
    using System;

    public enum enmTipoCalculoFinanceiro {
        DENTRO,
        FORA
    }

    public enum enmTipoPesquisaFinanceiro {
        PDV,
        SERVIDOR
    }

    /// <summary>
    /// Input bundle used to start a financial entry; idRef together with aOrigemLancamento points
    /// to the source document.
    /// </summary>
    public struct ralmefenInicialLancaFinanceiro {
        //----------------------------------------------------------------
        // Parametros do sistema e do usuário
        public int idRef;
        public System.DateTime dtEmissao;
        public decimal vlrTotal;
        public int codLoja;
        public int codUser;
        public Draberix.Solus.Financeiro.DO.enmOrigemLancamento aOrigemLancamento;
        public int oCodCliForn;
        public Draberix.Solus.Financeiro.DO.enmTipoLancamento oTipoLancamento;
        public System.Collections.Generic.List<Prod> ItensVenda;
        public string idNumTitulo;
        public int IndiceCondicaoPagamento;
        // para nao precisar criar um formulario de aviso devido a quantidade de lançamweno financeiro
        public string MensagemAviso;
        public bool MostraAviso;


    }
}

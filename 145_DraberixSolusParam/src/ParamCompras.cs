/*
 * Maps the columns of the PARAM_COMPRAS table to typed properties over the BasicParam cache. Each
 * getter converts one column of Source through ConvertValue. Each setter stages the value with
 * InsereCampo, and the property type picks the overload. A caller constructs the object, calls
 * Open, sets properties and calls Save; setters used before Open change nothing.
 */
using System;
using Draberix.Database;

namespace Draberix.Solus.Param
{
    public class ParamCompras: Solus.Param.BasicParam
    {   
        public ParamCompras()
        {
            // Must be set before Open, which builds SELECT * FROM PARAM_COMPRAS plus the caller's
            // filter.
            this.Table = "PARAM_COMPRAS";
        }

        public Boolean NotaFiscalAtualizaQtdeEmbal
        {
             // Reads the cached DataSet, not the database. When the cache has a row, this reflects
             // a setter call made since Open.
             get { return Draberix.Class.ConvertValue.ToBool("NF_ATUALIZA_QTDEEMBAL", this.Source); }
             // A Boolean value goes through the Boolean overload. The column literal must match
             // the table column, or AtuSource cannot find it and only the assistant receives the
             // value.
             set { this.InsereCampo("NF_ATUALIZA_QTDEEMBAL", value); }
        }

        public Boolean NotaFiscalLancaFinanceiro
        {
             get { return Draberix.Class.ConvertValue.ToBool("NF_LANC_FIN", this.Source); }
             set { this.InsereCampo("NF_LANC_FIN", value); }
        }

        public String NfCFOP
        {
            get { return Draberix.Class.ConvertValue.ToString("NF_CFOP", this.Source); }
            // String overload. AtuSource writes only to the first cached row, so if Open loaded
            // several rows, the others keep their database values.
            set { this.InsereCampo("NF_CFOP", value); }
        }

        public Boolean CotacaoProdutoFornecedor
        {
            get { return Draberix.Class.ConvertValue.ToBool("COT_PROD_FORN", this.Source); }
            set { this.InsereCampo("COT_PROD_FORN", value); }
        }

        public Boolean CotacaoFornecedorSenha
        {
            get { return Draberix.Class.ConvertValue.ToBool("COT_FORN_SENHA", this.Source); }
            set { this.InsereCampo("COT_FORN_SENHA", value); }
        }

        public Boolean BaixaTrocaNoEstoque
        {
            get { return Draberix.Class.ConvertValue.ToBool("BX_ESTOQ_TROCAS", this.Source); }
            set { this.InsereCampo("BX_ESTOQ_TROCAS", value); }
        }

        public Boolean NfNaoConsiderarIcmsCr
        {
             get { return Draberix.Class.ConvertValue.ToBool("NF_NAO_CONSIDERAR_ICMSCR", this.Source); }
             set { this.InsereCampo("NF_NAO_CONSIDERAR_ICMSCR", value); }
        }

        public Boolean VerificaLimiteDeCompra
        {
            get { return Draberix.Class.ConvertValue.ToBool("VERIFICA_LIMITE_CMP", this.Source); }
            set { this.InsereCampo("VERIFICA_LIMITE_CMP", value); }
        }

        public Boolean PedeSenhaLimiteCompra
        {
            get { return Draberix.Class.ConvertValue.ToBool("PEDSENHA_LIMITE_CMP", this.Source); }
            set { this.InsereCampo("PEDSENHA_LIMITE_CMP", value); }
        }

        public Boolean AnalisaFluxoLimiteCompra
        {
            get { return Draberix.Class.ConvertValue.ToBool("ANALISA_FLUXO_LIMITE_CMP", this.Source); }
            set { this.InsereCampo("ANALISA_FLUXO_LIMITE_CMP", value); }
        }

        public Boolean CompraGeraPrevisao
        {
            get { return Draberix.Class.ConvertValue.ToBool("CMP_GERA_PREVISAO", this.Source); }
            set { this.InsereCampo("CMP_GERA_PREVISAO", value); }
        }

        public Boolean NF_ItensObrigatorio
        {
             get { return Draberix.Class.ConvertValue.ToBool("NF_PEDITEM", this.Source); }
             set { this.InsereCampo("NF_PEDITEM", value); }
        }

        public Int32 IdCdTipoEstoque
        {
            get { return Draberix.Class.ConvertValue.ToInt("IDCDTIPOESTOQUE", this.Source); }
            // Int32 overload. If the column type rejects the boxed Int32, AtuSource retries with
            // its text, for example "15" for 15.
            set { this.InsereCampo("IDCDTIPOESTOQUE", value); }
        }

        public Int32 CodTipoProduto
        {
            get { return Draberix.Class.ConvertValue.ToInt("CODTIPOPRODUTO", this.Source); }
            set { this.InsereCampo("CODTIPOPRODUTO", value); }
        }

        public Boolean AutoEtiqMovEstoq
        {
            get { return Draberix.Class.ConvertValue.ToBool("AUTO_ETIQ_MOV_ESTOQ", this.Source); }
            set { this.InsereCampo("AUTO_ETIQ_MOV_ESTOQ", value); }
        }

        public Decimal NfValorMaximoVariacao
        {
            get { return Draberix.Class.ConvertValue.ToDecimal("VLRMAXVARENF", this.Source); }
            // Decimal overload, with the same cache update and the same fallback to text as the
            // other setters.
            set { this.InsereCampo("VLRMAXVARENF", value); }
        }

        public Boolean AutoEtiqNfEntrada
        {
            get { return Draberix.Class.ConvertValue.ToBool("AUTO_ETIQ_NFENTRADA", this.Source); }
            set { this.InsereCampo("AUTO_ETIQ_NFENTRADA", value); }
        }

        public Boolean NfAlteraPrecoVenda
        {
            get { return Draberix.Class.ConvertValue.ToBool("NF_ALTERA_PRECOVENDA", this.Source); }
            set { this.InsereCampo("NF_ALTERA_PRECOVENDA", value); }
        }

        public DateTime DataHoraTeminalConsulta
        {
            get { return Draberix.Class.ConvertValue.ToDateTime("DH_TERM_CONSULTA", this.Source); }
            // The date overload passes enmTypeDateField.DateTime to the assistant. The cache
            // receives the full DateTime unchanged.
            set { this.InsereCampo("DH_TERM_CONSULTA", enmTypeDateField.DateTime, value); }
        }

        public String PlanoContasImportacao
        {
            get { return Draberix.Class.ConvertValue.ToString("PLANOCONTAS_IMPORTACAO", this.Source); }
            set { this.InsereCampo("PLANOCONTAS_IMPORTACAO", value); }
        }

        public Int32 CentroCustoImportacao
        {
            get { return Draberix.Class.ConvertValue.ToInt("CENTROCUSTO_IMPORTACAO", this.Source); }
            set { this.InsereCampo("CENTROCUSTO_IMPORTACAO", value); }
        }

        public String WebServiceCotacao
        {
            get { return Draberix.Class.ConvertValue.ToString("WS_COTACAO", this.Source); }
            set { this.InsereCampo("WS_COTACAO", value); }
        }

        public String EmailCotaFacil
        {
            // This column literal is in mixed case, unlike most others here, and is passed exactly
            // as written to both ConvertValue and InsereCampo.
            get { return Draberix.Class.ConvertValue.ToString("EmailCotaFacil", this.Source); }
            set { this.InsereCampo("EmailCotaFacil", value); }
        }

        public String SenhaCotaFacil
        {
            get { return Draberix.Class.ConvertValue.ToString("SenhaCotaFacil", this.Source); }
            set { this.InsereCampo("SenhaCotaFacil", value); }
        }

        public Int32 IdEmpresaCotaFacil
        {
            get { return Draberix.Class.ConvertValue.ToInt("IdEmpresaCotaFacil", this.Source); }
            // The getter and the setter each name the column separately, so a renamed column needs
            // both literals changed.
            set { this.InsereCampo("IdEmpresaCotaFacil", value); }
        }

        public Boolean NfAlteraPrecoCusto
        {
            get { return Draberix.Class.ConvertValue.ToBool("NF_ALTERA_PRECOCUSTO", this.Source); }
            set { this.InsereCampo("NF_ALTERA_PRECOCUSTO", value); }
        }

        public Boolean NfCalcPrecoMedio
        {
             get { return Draberix.Class.ConvertValue.ToBool("NF_CALC_PRECO_MEDIO", this.Source); }
             // As with every setter here, any exception while staging is caught inside
             // InsereCampo, so the assignment itself returns normally.
             set { this.InsereCampo("NF_CALC_PRECO_MEDIO", value); }
        }
    }
}

/*
 * Maps the columns of PARAM_GERAL to typed properties over the BasicParam cache. Getters convert a
 * column of Source through ConvertValue, and setters stage values with InsereCampo. Two properties
 * are enums stored as single letters. Static helper pairs translate letter to enum for the getters
 * and enum to letter for the setters, and unknown letters fall back to NENHUMA. Open must run
 * before setters take effect, and Save writes the staged fields.
 */
using System;
using Draberix.Database;
namespace Draberix.Solus.Param
{
    public class ParamGeral : Solus.Param.BasicParam
    {   
        public ParamGeral()
        {
            // Read by Open to build the query and to target the assistant, so it must be set
            // before Open runs.
            this.Table = "PARAM_GERAL";
        }
        
        //Propriedades
        public Boolean UsaPrecoOffLine
        {
            // Reads the row cached by Open. A setter on the same property updates that row first,
            // so the new value is visible before Save.
            get { return Draberix.Class.ConvertValue.ToBool("USA_PRECO_OFFLINE",this.Source); }
            // Boolean overload of InsereCampo. Any error while staging is caught inside it, and
            // the assignment returns normally.
            set { this.InsereCampo("USA_PRECO_OFFLINE", value); }
        }

        public Boolean CPF_Errado
        {
            get { return Draberix.Class.ConvertValue.ToBool("CPF_ERRADO", this.Source); }
            set { this.InsereCampo("CPF_ERRADO", value); }
        }

        public Boolean CNPJ_Errado
        {
            get { return Draberix.Class.ConvertValue.ToBool("CNPJ_ERRADO", this.Source); }
            set { this.InsereCampo("CNPJ_ERRADO", value); }
        }

        public Boolean CNPJ_CPF_Obrigatorio
        {
            get { return Draberix.Class.ConvertValue.ToBool("CNPJ_CPF_OBRIG", this.Source); }
            set { this.InsereCampo("CNPJ_CPF_OBRIG", value); }
        }

        public Boolean GeraCodigoBarrasAutomatico
        {
            get { return Draberix.Class.ConvertValue.ToBool("GERA_COD_BARRA_AUTO", this.Source); }
            set { this.InsereCampo("GERA_COD_BARRA_AUTO", value); }
        }

        public Boolean AlteraEstoqueCadProd
        {
            get { return Draberix.Class.ConvertValue.ToBool("ALTER_ESTOQ_CADPROD", this.Source); }
            set { this.InsereCampo("ALTER_ESTOQ_CADPROD", value); }
        }

        public Boolean AlteraEstoqueServico
        {
            get { return Draberix.Class.ConvertValue.ToBool("ALTER_ESTOQ_SERVICO", this.Source); }
            set { this.InsereCampo("ALTER_ESTOQ_SERVICO", value); }
        }

        public Boolean AlteraPrecoCadProd
        {
            get { return Draberix.Class.ConvertValue.ToBool("ALTER_PRECOS_CADPROD", this.Source); }
            set { this.InsereCampo("ALTER_PRECOS_CADPROD", value); }
        }

        public Decimal PercentualDespesasIndiretas
        {
            get { return Draberix.Class.ConvertValue.ToDecimal("PERC_DESP_IND", this.Source); }
            // Decimal overload. If the column rejects the boxed Decimal, AtuSource stores its
            // ToString text instead.
            set { this.InsereCampo("PERC_DESP_IND", value); }
        }

        public Decimal PercentualDespesasVariaveis
        {
            get { return Draberix.Class.ConvertValue.ToDecimal("PERC_DESP_VAR", this.Source); }
            set { this.InsereCampo("PERC_DESP_VAR", value); }
        }

        public Decimal VariacaoQtdeTotalCotacao
        {
            get { return Draberix.Class.ConvertValue.ToDecimal("VAR_QTDE_TOTAL_COT", this.Source); }
            set { this.InsereCampo("VAR_QTDE_TOTAL_COT", value); }
        }

        public Boolean AutoEtiqCadProdutos
        {
            get { return Draberix.Class.ConvertValue.ToBool("AUTO_ETIQ_CAD_PROD", this.Source); }
            set { this.InsereCampo("AUTO_ETIQ_CAD_PROD", value); }
        }

        public Decimal PercentualDespesasFixas
        {
            get { return Draberix.Class.ConvertValue.ToDecimal("PERC_FIXAS", this.Source); }
            // The literal PERC_FIXAS does not follow the PERC_DESP_ pattern of its neighbours. It
            // is the name AtuSource and ConvertValue look up, so it must stay as written.
            set { this.InsereCampo("PERC_FIXAS", value); }
        }

        public Decimal DescontoMaximoPermitido
        {
            get { return Draberix.Class.ConvertValue.ToDecimal("DESC_MAX_PERMITIDO", this.Source); }
            set { this.InsereCampo("DESC_MAX_PERMITIDO", value); }
        }

        public Decimal DescontoMaximoPermitidoProdRural
        {
            get { return Draberix.Class.ConvertValue.ToDecimal("DESC_MAX_PRODRURAL", this.Source); }
            set { this.InsereCampo("DESC_MAX_PRODRURAL", value); }
        }

        public Decimal AcrescimoMaximoPermitido
        {
            get { return Draberix.Class.ConvertValue.ToDecimal("ACRESC_MAX_PERMITIDO", this.Source); }
            set { this.InsereCampo("ACRESC_MAX_PERMITIDO", value); }
        }

        public Int32 CodFormaPgtoDinheiro
        {
            get { return Draberix.Class.ConvertValue.ToInt("COD_FORMA_DINHEIRO", this.Source); }
            // Int32 overload. The code is stored as given, with no check in this class against any
            // other table.
            set { this.InsereCampo("COD_FORMA_DINHEIRO", value); }
        }

        public Int32 CodFormaPgtoTicket
        {
            get { return Draberix.Class.ConvertValue.ToInt("COD_FORMA_TICKET", this.Source); }
            set { this.InsereCampo("COD_FORMA_TICKET", value); }
        }

        public Int32 CodFormaPgtoCheque
        {
            get { return Draberix.Class.ConvertValue.ToInt("COD_FORMA_CHEQUE", this.Source); }
            set { this.InsereCampo("COD_FORMA_CHEQUE", value); }
        }

        public Int32 CodFormaPgtoCartao
        {
            get { return Draberix.Class.ConvertValue.ToInt("COD_FORMA_CARTAO", this.Source); }
            set { this.InsereCampo("COD_FORMA_CARTAO", value); }
        }

        public Int32 Cod_FormaCredito
        {
            get { return Draberix.Class.ConvertValue.ToInt("COD_FORMA_CREDITO", this.Source); }
            set { this.InsereCampo("COD_FORMA_CREDITO", value); }
        }

        public Int32 DigitsPercentual
        {
            get { return Draberix.Class.ConvertValue.ToInt("DIGITS_PERC", this.Source); }
            // Only the stored number changes. Nothing in this class applies it when reading the
            // decimal properties.
            set { this.InsereCampo("DIGITS_PERC", value); }
        }

        public Int32 DigitsValor
        {
            get { return Draberix.Class.ConvertValue.ToInt("DIGITS_VLR", this.Source); }
            set { this.InsereCampo("DIGITS_VLR", value); }
        }

        public Int32 DigitsQtde
        {
            get { return Draberix.Class.ConvertValue.ToInt("DIGITS_QTDE", this.Source); }
            set { this.InsereCampo("DIGITS_QTDE", value); }
        }

        public Int32 DigitsPrecoCusto
        {
            get { return Draberix.Class.ConvertValue.ToInt("DIGITS_CUSTO", this.Source); }
            set { this.InsereCampo("DIGITS_CUSTO", value); }
        }

        public Int32 DigitsPrecoVenda
        {
            get { return Draberix.Class.ConvertValue.ToInt("DIGITS_VENDA", this.Source); }
            set { this.InsereCampo("DIGITS_VENDA", value); }
        }

        public String PastaImagensClientes
        {
            get { return Draberix.Class.ConvertValue.ToString("PATH_IMG_CLIENTES", this.Source); }
            // String overload. The text is stored as given, with no check here for existence or
            // separators.
            set { this.InsereCampo("PATH_IMG_CLIENTES", value); }
        }

        public String PastaImagensProdutos
        {
            get { return Draberix.Class.ConvertValue.ToString("PATH_IMG_PRODUTOS", this.Source); }
            set { this.InsereCampo("PATH_IMG_PRODUTOS", value); }
        }

        public Boolean CartaUsaCodigoCliente
        {
            get { return Draberix.Class.ConvertValue.ToBool("CARTAO_USA_CODIGO_CLIENTE", this.Source); }
            set { this.InsereCampo("CARTAO_USA_CODIGO_CLIENTE", value); }
        }

        public String PathArqDadosBalanca
        {
            get { return Draberix.Class.ConvertValue.ToString("PATH_ARQ_DADOS_BALANCA", this.Source); }
            set { this.InsereCampo("PATH_ARQ_DADOS_BALANCA", value); }
        }

        public String ServerManual
        {
            get { return Draberix.Class.ConvertValue.ToString("SERVER_MANUAL", this.Source); }
            set { this.InsereCampo("SERVER_MANUAL", value); }
        }

        public String CodBarraProdComplementaConsumacao
        {
            get { return Draberix.Class.ConvertValue.ToString("CODBARRA_COMPLEM_CONSUMO", this.Source); }
            set { this.InsereCampo("CODBARRA_COMPLEM_CONSUMO", value); }
        }

        public String PathSintegra
        {
            get { return Draberix.Class.ConvertValue.ToString("PATH_SINTEGRA", this.Source); }
            set { this.InsereCampo("PATH_SINTEGRA", value); }
        }

        public String RelDadosSPC
        {
            get { return Draberix.Class.ConvertValue.ToString("REL_DADOS_SPC", this.Source); }
            set { this.InsereCampo("REL_DADOS_SPC", value); }
        }

        public Boolean ValidaIE
        {
            get { return Draberix.Class.ConvertValue.ToBool("VALIDA_IE", this.Source); }
            set { this.InsereCampo("VALIDA_IE", value); }
        }

        public Solus.Param.enmTipoImpRemota TipoImpRemota
        {
            get {
                // The column holds one letter, which the String overload of getTipoImpRemota turns
                // into the enum. For example, "S" gives SIMPLES, and an empty or unknown value
                // gives NENHUMA.
                String vTmp = Draberix.Class.ConvertValue.ToString("TIPO_IMP_REMOTA", this.Source);
                return getTipoImpRemota(vTmp);
            }
            // The enum overload turns the value back into its letter, so the String overload of
            // InsereCampo stores "N", "S" or "M".
            set { this.InsereCampo("TIPO_IMP_REMOTA", getTipoImpRemota(value)); }
        }

        public String PathImpRemota
        {
            get { return Draberix.Class.ConvertValue.ToString("PATH_IMP_REMOTA", this.Source); }
            set { this.InsereCampo("PATH_IMP_REMOTA", value); }
        }

        public DateTime DataExpiracaoCartaoFidelidade
        {
            get { return Draberix.Class.ConvertValue.ToDateTime("DTEXPIRACAOPONTOSFIDELIDADE", this.Source); }
            // The assistant receives enmTypeDateField.Date, but AtuSource copies the whole
            // DateTime into the cache. The cached value keeps its time part until Open reloads the
            // data.
            set { this.InsereCampo("DTEXPIRACAOPONTOSFIDELIDADE", enmTypeDateField.Date, value); }
        }

        public enmTipoExpiracaoCardFidelidade TipoExpiracaoCartaoFidelidade
        {

            get
            {
                String vTmp = Draberix.Class.ConvertValue.ToString("TIPOEXPIRACAOFIDELIDADE", this.Source);
                // Only "D" maps to DATA. Any other text, including "N" and empty, yields NENHUMA.
                return GetTipoExpiracaoCartaoFidelidade(vTmp);
            }
            
            // Writes "D" for DATA and "N" for anything else. An unknown letter read from the table
            // is therefore rewritten as "N" if the value is set back.
            set { this.InsereCampo("TIPOEXPIRACAOFIDELIDADE", GetTipoExpiracaoCartaoFidelidade(value)); }
        }

        public String EnderecoHostServico
        {
            get { return Draberix.Class.ConvertValue.ToString("ENDERECO_HOST_SERVICO", this.Source); }
            set { this.InsereCampo("ENDERECO_HOST_SERVICO", value); }
        }

        public String EnderecoWebServiceServico
        {
            get { return Draberix.Class.ConvertValue.ToString("ENDERECO_WEBSERVICE_SERVICO", this.Source); }
            set { this.InsereCampo("ENDERECO_WEBSERVICE_SERVICO", value); }
        }

        public Boolean UsaSolusService
        {
            get { return Draberix.Class.ConvertValue.ToBool("USA_SOLUS_SERVICE", this.Source); }
            set { this.InsereCampo("USA_SOLUS_SERVICE", value); }
        }

        public String CodBarraProdComplemCouvert
        {
            get { return Draberix.Class.ConvertValue.ToString("CODBARRA_COMPLEM_COUVERT", this.Source); }
            set { this.InsereCampo("CODBARRA_COMPLEM_COUVERT", value); }
        }

        public String UrlConsultaNFeNacional
        {
            get { return Draberix.Class.ConvertValue.ToString("URL_CONSULTA_NFE_NACIONAL", this.Source); }
            // URL text is stored verbatim; no format check happens in this class.
            set { this.InsereCampo("URL_CONSULTA_NFE_NACIONAL", value); }
        }

        public String UrlConsultaNFeSaoPaulo
        {
            get { return Draberix.Class.ConvertValue.ToString("URL_CONSULTA_NFE_SAOPAULO", this.Source); }
            set { this.InsereCampo("URL_CONSULTA_NFE_SAOPAULO", value); }
        }


        public String UrlWebService_Impostos_IBPT
        {
            get { return Draberix.Class.ConvertValue.ToString("URL_WEBSERVICE_IMPOSTOS_IBPT", this.Source); }
            set { this.InsereCampo("URL_WEBSERVICE_IMPOSTOS_IBPT", value); }
        }

        public DateTime DtUltSyncIBPT
        {
            get { return Draberix.Class.ConvertValue.ToDateTime("DTULTSYNCIBPT", this.Source); }
            // Staged with enmTypeDateField.DateTime, so the assistant receives both date and time.
            // DtUltSyncCest below does the same with a mixed-case column name.
            set { this.InsereCampo("DTULTSYNCIBPT", enmTypeDateField.DateTime, value); }
        }

        public DateTime DtUltSyncCest
        {
            get { return Draberix.Class.ConvertValue.ToDateTime("DtUltSyncCest", this.Source); }
            set { this.InsereCampo("DtUltSyncCest", enmTypeDateField.DateTime, value); }
        }

        public Boolean AplicaRegraCSTCFOPAliq
        {
            get { return Draberix.Class.ConvertValue.ToBool("APLICA_REGRA_CSTCFOPALIQ", this.Source); }
            set { this.InsereCampo("APLICA_REGRA_CSTCFOPALIQ", value); }
        }

        public String UrlLiberacao
        {
            get { return Draberix.Class.ConvertValue.ToString("URL_LIBERACAO", this.Source); }
            set { this.InsereCampo("URL_LIBERACAO", value); }
        }

        public String PathArQCFe
        {
            get { return Draberix.Class.ConvertValue.ToString("DIR_ARQ_CFE", this.Source); }
            // The column literal DIR_ARQ_CFE differs from the property name, and only the literal
            // ties the property to the table.
            set { this.InsereCampo("DIR_ARQ_CFE", value); }
        }

        public String UrlWebServiceSat
        {
            get { return Draberix.Class.ConvertValue.ToString("URL_WEBSERVICE_SAT", this.Source); }
            set { this.InsereCampo("URL_WEBSERVICE_SAT", value); }
        }

        public String CodBarraProdComplementaTxServico
        {
            get { return Draberix.Class.ConvertValue.ToString("CODBARRA_COMPLEM_TXSERVICO", this.Source); }
            set { this.InsereCampo("CODBARRA_COMPLEM_TXSERVICO", value); }
        }

        public String PathArqNFCe
        {
            get { return Draberix.Class.ConvertValue.ToString("DIR_ARQ_NFCE", this.Source); }
            set { this.InsereCampo("DIR_ARQ_NFCE", value); }
        }

        public String PathArqMidia
        {
            get { return Draberix.Class.ConvertValue.ToString("DIR_ARQ_XML_MIDIA", this.Source); }
            // Getter and setter name the column separately, so a new or renamed column needs both
            // literals.
            set { this.InsereCampo("DIR_ARQ_XML_MIDIA", value); }
        }
        #region Propriedades de Apoio
        /// <summary>
        /// Letter to enum, used by the getter. The string switch compares case-sensitively, so "d"
        /// also gives NENHUMA, and a null string reaches default.
        /// </summary>
        public static Param.enmTipoExpiracaoCardFidelidade GetTipoExpiracaoCartaoFidelidade(String tipo)
        {
            switch (tipo)
            {
                case "D":
                    return Param.enmTipoExpiracaoCardFidelidade.DATA;
                default:
                    return Param.enmTipoExpiracaoCardFidelidade.NENHUMA;
            }
        }

        /// <summary>
        /// Enum to letter, used by the setter. Every value other than DATA, including values
        /// outside the enum, becomes "N".
        /// </summary>
        public static String GetTipoExpiracaoCartaoFidelidade(Param.enmTipoExpiracaoCardFidelidade tipo)
        {
            switch (tipo)
            {
                case Param.enmTipoExpiracaoCardFidelidade.DATA:
                    return "D";
                default:
                    return "N";
            }
        }

        /// <summary>
        /// Shares its name with the enum-to-letter method, and C# picks this one for String
        /// arguments. The "N" case and default return the same value, so any text but "S" or "M"
        /// gives NENHUMA, null included.
        /// </summary>
        public static Param.enmTipoImpRemota getTipoImpRemota(String tipo)
        {
            switch (tipo)
            {
                case "N":
                    return Param.enmTipoImpRemota.NENHUMA;
                case "S":
                    return Param.enmTipoImpRemota.SIMPLES;
                case "M":
                    return Param.enmTipoImpRemota.MULTIPLA;
                default:
                    return Param.enmTipoImpRemota.NENHUMA;
            }
        }

        /// <summary>
        /// Round trip: MULTIPLA gives "M", which the other overload turns back into MULTIPLA. A
        /// value outside the enum falls to default and is written as "N".
        /// </summary>
        public static String getTipoImpRemota(Solus.Param.enmTipoImpRemota tipo)
        {
            switch (tipo)
            {
                case Param.enmTipoImpRemota.NENHUMA:
                    return "N";
                case Param.enmTipoImpRemota.SIMPLES:
                    return "S";
                case Param.enmTipoImpRemota.MULTIPLA:
                    return "M";
                default:
                    return "N";
            }
        }

        #endregion
    }
}

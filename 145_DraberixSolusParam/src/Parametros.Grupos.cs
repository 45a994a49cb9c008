namespace Draberix.Solus.Param
{
    /// <summary>
    /// Cria o objeto para o acesso aos parâmetros
    /// </summary>
    public class Parametros
    {
        /// <summary>
        /// Parâmetros Gerais
        /// </summary>
        public ParamGeral Geral;

        /// <summary>
        /// Parâmetros de Compras.
        /// </summary>
        public ParamCompras Compras;

        /// <summary>
        /// Parâmetros de Vendas
        /// </summary>
        public ParamVendas Vendas;

        /// <summary>
        /// Parâmetros do Mótulo Financeiro
        /// </summary>
        public ParamFinanceiro Financeiro;

        /// <summary>
        /// Parâmetros Gerais do PDV
        /// </summary>
        public ParamPdv Pdv;
        
        /// <summary>
        /// Parâmetros Gerais do Frente de Caixa
        /// </summary>
        public ParamPdvGeral PdvGeral;

        /// <summary>
        /// Parametros do SYNOZA
        /// </summary>
        public ParamSynoza Synoza;

        /// <summary>
        /// Parâmetros do Web Pedido
        /// </summary>
        public ParamWeb Web;

        /// <summary>
        /// Parâmetros do TouchScreen
        /// </summary>
        public ParamTouch Touch;

        /// <summary>
        /// Parâmetro de NFP Geral
        /// </summary>
        public ParamNfpGeral NfpGeral;

        /// <summary>
        /// Parâmetros de NFP do PV
        /// </summary>
        public ParamNfpPDV NfpPdv;

        /// <summary>
        /// Contém a lista de programas do microPDV
        /// </summary>
        public ParamCmtProgramas CmtProgramas;

        /// <summary>
        /// Contém a lista de Teclas atalhoas do microPDV
        /// </summary>
        public ParamCmtTeclas CmtTeclas;

        /// <summary>
        /// Contém a lista de CPUs do microPDV
        /// </summary>
        public ParamCmtMicroterminais CmtMicroterminais;

        /// <summary>
        /// Contém a lista de Comutadoras do microPDV
        /// </summary>
        public ParamCmtComutadoras CmtComutadoras;

        /// <summary>
        /// Parâmetros de Dre..
        /// </summary>
        public ParamDRE Dre;

        /// <summary>
        /// Parâmetros de identificação do PV
        /// </summary>
        public ParamIdentificacao Identificacao;

        /// <summary>
        /// Construtor da classe de parametros que cria todas as tabelas de parâmetros disponíveis no Solus.
        /// </summary>
        public Parametros(Database.DatabaseConnection adb)
        {
            // Assigned before any settings object is built, so each constructor and every later
            // load sees this connection. This replaces the connection for all existing instances
            // too.
            Dados.db = adb;
            // Every group is created empty here. Nothing is read from the database until a group
            // is opened through its own methods.
            Geral = new ParamGeral();
            Compras = new ParamCompras();
            Vendas = new ParamVendas();
            Financeiro = new ParamFinanceiro();
            Pdv = new ParamPdv();
            PdvGeral = new ParamPdvGeral();
            Synoza = new ParamSynoza();
            Web = new ParamWeb();
            Touch = new ParamTouch();
            NfpGeral = new ParamNfpGeral();
            NfpPdv = new ParamNfpPDV();
            CmtProgramas = new ParamCmtProgramas();
            CmtMicroterminais = new ParamCmtMicroterminais();
            CmtTeclas = new ParamCmtTeclas();
            CmtComutadoras = new ParamCmtComutadoras();
            Dre = new ParamDRE();
            // Built last and with no data. Its fields stay -1 or empty until Open succeeds.
            Identificacao = new ParamIdentificacao();
        }
    }
}

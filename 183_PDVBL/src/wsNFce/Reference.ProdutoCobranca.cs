namespace PDV.BL.wsNFce {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosImpostos {
        
        private int impostoIdField;
        
        private int detIdField;
        
        private string vlrTotTributosField;
        
        private DadosImpostoImportacao impostoImportacaoField;
        
        private DadosISSQN issqnField;
        
        private DadosPisST pisStField;
        
        private DadosPis pisField;
        
        private DadosCofins cofinsField;
        
        private DadosCofinsST cofinsStField;
        
        private DadosIpi ipiField;
        
        private DadosIcms icmsField;
        
        private Impostos auxiliarImpostosField;
        
        private string percDevolucaoField;
        
        private string vlrIpiDevolucaoField;
        
        /// <remarks/>
        public int impostoId {
            get {
                return this.impostoIdField;
            }
            set {
                this.impostoIdField = value;
            }
        }
        
        /// <remarks/>
        public int detId {
            get {
                return this.detIdField;
            }
            set {
                this.detIdField = value;
            }
        }
        
        /// <remarks/>
        public string vlrTotTributos {
            get {
                return this.vlrTotTributosField;
            }
            set {
                this.vlrTotTributosField = value;
            }
        }
        
        /// <remarks/>
        public DadosImpostoImportacao impostoImportacao {
            get {
                return this.impostoImportacaoField;
            }
            set {
                this.impostoImportacaoField = value;
            }
        }
        
        /// <remarks/>
        public DadosISSQN issqn {
            get {
                return this.issqnField;
            }
            set {
                this.issqnField = value;
            }
        }
        
        /// <remarks/>
        public DadosPisST pisSt {
            get {
                return this.pisStField;
            }
            set {
                this.pisStField = value;
            }
        }
        
        /// <remarks/>
        public DadosPis pis {
            get {
                return this.pisField;
            }
            set {
                this.pisField = value;
            }
        }
        
        /// <remarks/>
        public DadosCofins cofins {
            get {
                return this.cofinsField;
            }
            set {
                this.cofinsField = value;
            }
        }
        
        /// <remarks/>
        public DadosCofinsST cofinsSt {
            get {
                return this.cofinsStField;
            }
            set {
                this.cofinsStField = value;
            }
        }
        
        /// <remarks/>
        public DadosIpi ipi {
            get {
                return this.ipiField;
            }
            set {
                this.ipiField = value;
            }
        }
        
        /// <remarks/>
        public DadosIcms icms {
            get {
                return this.icmsField;
            }
            set {
                this.icmsField = value;
            }
        }
        
        /// <remarks/>
        public Impostos auxiliarImpostos {
            get {
                return this.auxiliarImpostosField;
            }
            set {
                this.auxiliarImpostosField = value;
            }
        }
        
        /// <remarks/>
        public string percDevolucao {
            get {
                return this.percDevolucaoField;
            }
            set {
                this.percDevolucaoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrIpiDevolucao {
            get {
                return this.vlrIpiDevolucaoField;
            }
            set {
                this.vlrIpiDevolucaoField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosItemExportacao {
        
        private string numDrawField;
        
        private string numRegistroField;
        
        private string chaveAcessoField;
        
        private decimal qtdeExpField;
        
        /// <remarks/>
        public string numDraw {
            get {
                return this.numDrawField;
            }
            set {
                this.numDrawField = value;
            }
        }
        
        /// <remarks/>
        public string numRegistro {
            get {
                return this.numRegistroField;
            }
            set {
                this.numRegistroField = value;
            }
        }
        
        /// <remarks/>
        public string chaveAcesso {
            get {
                return this.chaveAcessoField;
            }
            set {
                this.chaveAcessoField = value;
            }
        }
        
        /// <remarks/>
        public decimal qtdeExp {
            get {
                return this.qtdeExpField;
            }
            set {
                this.qtdeExpField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosAdicao {
        
        private int numAdicaoField;
        
        private int numSequencialAdicaoField;
        
        private string codFabricanteEstrangeiroField;
        
        private string vlrDescontoItemDIField;
        
        private string numDrawbackField;
        
        private int idField;
        
        private int diIdField;
        
        /// <remarks/>
        public int numAdicao {
            get {
                return this.numAdicaoField;
            }
            set {
                this.numAdicaoField = value;
            }
        }
        
        /// <remarks/>
        public int numSequencialAdicao {
            get {
                return this.numSequencialAdicaoField;
            }
            set {
                this.numSequencialAdicaoField = value;
            }
        }
        
        /// <remarks/>
        public string codFabricanteEstrangeiro {
            get {
                return this.codFabricanteEstrangeiroField;
            }
            set {
                this.codFabricanteEstrangeiroField = value;
            }
        }
        
        /// <remarks/>
        public string vlrDescontoItemDI {
            get {
                return this.vlrDescontoItemDIField;
            }
            set {
                this.vlrDescontoItemDIField = value;
            }
        }
        
        /// <remarks/>
        public string numDrawback {
            get {
                return this.numDrawbackField;
            }
            set {
                this.numDrawbackField = value;
            }
        }
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public int diId {
            get {
                return this.diIdField;
            }
            set {
                this.diIdField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosImportacao {
        
        private string numDocumentoImportacaoField;
        
        private string dtRegistroDocumentoImportacaoField;
        
        private string localDesembaracoField;
        
        private string ufDesembaracaoField;
        
        private string dataDesembaracoField;
        
        private string codigoExportadorField;
        
        private int viaTransporteField;
        
        private string vlrAfrmnField;
        
        private int intermedioField;
        
        private string cnpjAdquirenteField;
        
        private string ufTerceiroField;
        
        private int prodIdField;
        
        private int diIdField;

        private DadosAdicao[] adicaoField;
        
        /// <remarks/>
        public string numDocumentoImportacao {
            get {
                return this.numDocumentoImportacaoField;
            }
            set {
                this.numDocumentoImportacaoField = value;
            }
        }
        
        /// <remarks/>
        public string dtRegistroDocumentoImportacao {
            get {
                return this.dtRegistroDocumentoImportacaoField;
            }
            set {
                this.dtRegistroDocumentoImportacaoField = value;
            }
        }
        
        /// <remarks/>
        public string localDesembaraco {
            get {
                return this.localDesembaracoField;
            }
            set {
                this.localDesembaracoField = value;
            }
        }
        
        /// <remarks/>
        public string ufDesembaracao {
            get {
                return this.ufDesembaracaoField;
            }
            set {
                this.ufDesembaracaoField = value;
            }
        }
        
        /// <remarks/>
        public string dataDesembaraco {
            get {
                return this.dataDesembaracoField;
            }
            set {
                this.dataDesembaracoField = value;
            }
        }
        
        /// <remarks/>
        public string codigoExportador {
            get {
                return this.codigoExportadorField;
            }
            set {
                this.codigoExportadorField = value;
            }
        }
        
        /// <remarks/>
        public int viaTransporte {
            get {
                return this.viaTransporteField;
            }
            set {
                this.viaTransporteField = value;
            }
        }
        
        /// <remarks/>
        public string vlrAfrmn {
            get {
                return this.vlrAfrmnField;
            }
            set {
                this.vlrAfrmnField = value;
            }
        }
        
        /// <remarks/>
        public int intermedio {
            get {
                return this.intermedioField;
            }
            set {
                this.intermedioField = value;
            }
        }
        
        /// <remarks/>
        public string cnpjAdquirente {
            get {
                return this.cnpjAdquirenteField;
            }
            set {
                this.cnpjAdquirenteField = value;
            }
        }
        
        /// <remarks/>
        public string ufTerceiro {
            get {
                return this.ufTerceiroField;
            }
            set {
                this.ufTerceiroField = value;
            }
        }
        
        /// <remarks/>
        public int prodId {
            get {
                return this.prodIdField;
            }
            set {
                this.prodIdField = value;
            }
        }
        
        /// <remarks/>
        public int diId {
            get {
                return this.diIdField;
            }
            set {
                this.diIdField = value;
            }
        }
        
        /// <remarks/>
        public DadosAdicao[] adicao {
            get {
                return this.adicaoField;
            }
            set {
                this.adicaoField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosVeiculo {
        
        private int prodIdField;

        private int tipoOperacaoField;
        
        private string tipoVeiculoField;
        
        private int combustivelField;
        
        private int condVeiculoField;
        
        private string numMotorField;
        
        private string chassiField;
        
        private string cilindradasField;
        
        private string potenciaField;
        
        private decimal pesoLiqField;
        
        private string anoFabField;
        
        private string anoModField;
        
        private string numSerieField;
        
        private decimal tracaoMaxField;
        
        private string distEixosField;
        
        private int lotacaoField;
        
        private string descCorField;
        
        private string codCorMontField;
        
        private string especieField;
        
        private int restricaoField;
        
        private string condVinField;
        
        private decimal pesoBrutoField;
        
        private string codMarcaModField;
        
        private string tipoPinturaField;
        
        private string codCorDenatranField;
        
        /// <remarks/>
        public int prodId {
            get {
                return this.prodIdField;
            }
            set {
                this.prodIdField = value;
            }
        }
        
        /// <remarks/>
        public int tipoOperacao {
            get {
                return this.tipoOperacaoField;
            }
            set {
                this.tipoOperacaoField = value;
            }
        }
        
        /// <remarks/>
        public string tipoVeiculo {
            get {
                return this.tipoVeiculoField;
            }
            set {
                this.tipoVeiculoField = value;
            }
        }
        
        /// <remarks/>
        public int combustivel {
            get {
                return this.combustivelField;
            }
            set {
                this.combustivelField = value;
            }
        }
        
        /// <remarks/>
        public int condVeiculo {
            get {
                return this.condVeiculoField;
            }
            set {
                this.condVeiculoField = value;
            }
        }

        /// <remarks/>
        public string numMotor {
            get {
                return this.numMotorField;
            }
            set {
                this.numMotorField = value;
            }
        }
        
        /// <remarks/>
        public string chassi {
            get {
                return this.chassiField;
            }
            set {
                this.chassiField = value;
            }
        }
        
        /// <remarks/>
        public string cilindradas {
            get {
                return this.cilindradasField;
            }
            set {
                this.cilindradasField = value;
            }
        }
        
        /// <remarks/>
        public string potencia {
            get {
                return this.potenciaField;
            }
            set {
                this.potenciaField = value;
            }
        }
        
        /// <remarks/>
        public decimal pesoLiq {
            get {
                return this.pesoLiqField;
            }
            set {
                this.pesoLiqField = value;
            }
        }
        
        /// <remarks/>
        public string anoFab {
            get {
                return this.anoFabField;
            }
            set {
                this.anoFabField = value;
            }
        }
        
        /// <remarks/>
        public string anoMod {
            get {
                return this.anoModField;
            }
            set {
                this.anoModField = value;
            }
        }
        
        /// <remarks/>
        public string numSerie {
            get {
                return this.numSerieField;
            }
            set {
                this.numSerieField = value;
            }
        }
        
        /// <remarks/>
        public decimal tracaoMax {
            get {
                return this.tracaoMaxField;
            }
            set {
                this.tracaoMaxField = value;
            }
        }
        
        /// <remarks/>
        public string distEixos {
            get {
                return this.distEixosField;
            }
            set {
                this.distEixosField = value;
            }
        }
        
        /// <remarks/>
        public int lotacao {
            get {
                return this.lotacaoField;
            }
            set {
                this.lotacaoField = value;
            }
        }
        
        /// <remarks/>
        public string descCor {
            get {
                return this.descCorField;
            }
            set {
                this.descCorField = value;
            }
        }
        
        /// <remarks/>
        public string codCorMont {
            get {
                return this.codCorMontField;
            }
            set {
                this.codCorMontField = value;
            }
        }
        
        /// <remarks/>
        public string especie {
            get {
                return this.especieField;
            }
            set {
                this.especieField = value;
            }
        }
        
        /// <remarks/>
        public int restricao {
            get {
                return this.restricaoField;
            }
            set {
                this.restricaoField = value;
            }
        }
        
        /// <remarks/>
        public string condVin {
            get {
                return this.condVinField;
            }
            set {
                this.condVinField = value;
            }
        }
        
        /// <remarks/>
        public decimal pesoBruto {
            get {
                return this.pesoBrutoField;
            }
            set {
                this.pesoBrutoField = value;
            }
        }
        
        /// <remarks/>
        public string codMarcaMod {
            get {
                return this.codMarcaModField;
            }
            set {
                this.codMarcaModField = value;
            }
        }
        
        /// <remarks/>
        public string tipoPintura {
            get {
                return this.tipoPinturaField;
            }
            set {
                this.tipoPinturaField = value;
            }
        }
        
        /// <remarks/>
        public string codCorDenatran {
            get {
                return this.codCorDenatranField;
            }
            set {
                this.codCorDenatranField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosProduto {
        
        private int idField;
        
        private string codProdutoField;
        
        private string codEANField;
        
        private string descProdutoServicoField;
        
        private string codNCMField;
        
        private string codNVEField;
        
        private string extIpiField;
        
        private int cfopField;
        
        private string unidadeField;
        
        private string quantidadeField;
        
        private string vlrUnitarioField;
        
        private string vlrTotalProdutoField;
        
        private string codEANTributavelField;
        
        private string unidadeTributavelField;
        
        private string quantidadeTributavelField;
        
        private string vlrUnitarioTributacaoField;
        
        private string vlrTotalFreteField;
        
        private string vlrTotalSeguroField;
        
        private string vlrDescontoField;
        
        private string vlrOutrasDespesasField;
        
        private int produtoCompoeTocytaNiataField;
        
        private string infoAdicionaisField;

        private int detIdField;

        private DadosVeiculo veiculoField;

        private DadosImportacao detImportacaoField;
        
        private DadosItemExportacao[] exportacaoField;
        
        private string informacoesPedidoField;
        
        private int? numeroItemPedidoField;
        
        private string numeroControleFCIField;
        
        /// <remarks/>
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        /// <remarks/>
        public string codProduto {
            get {
                return this.codProdutoField;
            }
            set {
                this.codProdutoField = value;
            }
        }
        
        /// <remarks/>
        public string codEAN {
            get {
                return this.codEANField;
            }
            set {
                this.codEANField = value;
            }
        }
        
        /// <remarks/>
        public string descProdutoServico {
            get {
                return this.descProdutoServicoField;
            }
            set {
                this.descProdutoServicoField = value;
            }
        }
        
        /// <remarks/>
        public string codNCM {
            get {
                return this.codNCMField;
            }
            set {
                this.codNCMField = value;
            }
        }
        
        /// <remarks/>
        public string codNVE {
            get {
                return this.codNVEField;
            }
            set {
                this.codNVEField = value;
            }
        }
        
        /// <remarks/>
        public string extIpi {
            get {
                return this.extIpiField;
            }
            set {
                this.extIpiField = value;
            }
        }
        
        /// <remarks/>
        public int cfop {
            get {
                return this.cfopField;
            }
            set {
                this.cfopField = value;
            }
        }
        
        /// <remarks/>
        public string unidade {
            get {
                return this.unidadeField;
            }
            set {
                this.unidadeField = value;
            }
        }
        
        /// <remarks/>
        public string quantidade {
            get {
                return this.quantidadeField;
            }
            set {
                this.quantidadeField = value;
            }
        }
        
        /// <remarks/>
        public string vlrUnitario {
            get {
                return this.vlrUnitarioField;
            }
            set {
                this.vlrUnitarioField = value;
            }
        }
        
        /// <remarks/>
        public string vlrTotalProduto {
            get {
                return this.vlrTotalProdutoField;
            }
            set {
                this.vlrTotalProdutoField = value;
            }
        }
        
        /// <remarks/>
        public string codEANTributavel {
            get {
                return this.codEANTributavelField;
            }
            set {
                this.codEANTributavelField = value;
            }
        }
        
        /// <remarks/>
        public string unidadeTributavel {
            get {
                return this.unidadeTributavelField;
            }
            set {
                this.unidadeTributavelField = value;
            }
        }
        
        /// <remarks/>
        public string quantidadeTributavel {
            get {
                return this.quantidadeTributavelField;
            }
            set {
                this.quantidadeTributavelField = value;
            }
        }
        
        /// <remarks/>
        public string vlrUnitarioTributacao {
            get {
                return this.vlrUnitarioTributacaoField;
            }
            set {
                this.vlrUnitarioTributacaoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrTotalFrete {
            get {
                return this.vlrTotalFreteField;
            }
            set {
                this.vlrTotalFreteField = value;
            }
        }
        
        /// <remarks/>
        public string vlrTotalSeguro {
            get {
                return this.vlrTotalSeguroField;
            }
            set {
                this.vlrTotalSeguroField = value;
            }
        }
        
        /// <remarks/>
        public string vlrDesconto {
            get {
                return this.vlrDescontoField;
            }
            set {
                this.vlrDescontoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrOutrasDespesas {
            get {
                return this.vlrOutrasDespesasField;
            }
            set {
                this.vlrOutrasDespesasField = value;
            }
        }
        
        /// <remarks/>
        public int produtoCompoeTocytaNiata {
            get {
                return this.produtoCompoeTocytaNiataField;
            }
            set {
                this.produtoCompoeTocytaNiataField = value;
            }
        }
        
        /// <remarks/>
        public string infoAdicionais {
            get {
                return this.infoAdicionaisField;
            }
            set {
                this.infoAdicionaisField = value;
            }
        }

        /// <remarks/>
        public int detId {
            get {
                return this.detIdField;
            }
            set {
                this.detIdField = value;
            }
        }
        
        /// <remarks/>
        public DadosVeiculo veiculo {
            get {
                return this.veiculoField;
            }
            set {
                this.veiculoField = value;
            }
        }
        
        /// <remarks/>
        public DadosImportacao detImportacao {
            get {
                return this.detImportacaoField;
            }
            set {
                this.detImportacaoField = value;
            }
        }
        
        /// <remarks/>
        public DadosItemExportacao[] exportacao {
            get {
                return this.exportacaoField;
            }
            set {
                this.exportacaoField = value;
            }
        }
        
        /// <remarks/>
        public string informacoesPedido {
            get {
                return this.informacoesPedidoField;
            }
            set {
                this.informacoesPedidoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public int? numeroItemPedido {
            get {
                return this.numeroItemPedidoField;
            }
            set {
                this.numeroItemPedidoField = value;
            }
        }
        
        /// <remarks/>
        public string numeroControleFCI {
            get {
                return this.numeroControleFCIField;
            }
            set {
                this.numeroControleFCIField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosDet {
        
        private int detIdField;
        
        private int numItemNfField;

        private string informacaoAdicionalProdutoField;
        
        private int infNfeIdField;
        
        private DadosProduto prodField;
        
        private DadosImpostos impostoField;
        
        /// <remarks/>
        public int detId {
            get {
                return this.detIdField;
            }
            set {
                this.detIdField = value;
            }
        }
        
        /// <remarks/>
        public int numItemNf {
            get {
                return this.numItemNfField;
            }
            set {
                this.numItemNfField = value;
            }
        }
        
        /// <remarks/>
        public string informacaoAdicionalProduto {
            get {
                return this.informacaoAdicionalProdutoField;
            }
            set {
                this.informacaoAdicionalProdutoField = value;
            }
        }
        
        /// <remarks/>
        public int infNfeId {
            get {
                return this.infNfeIdField;
            }
            set {
                this.infNfeIdField = value;
            }
        }
        
        /// <remarks/>
        public DadosProduto prod {
            get {
                return this.prodField;
            }
            set {
                this.prodField = value;
            }
        }
        
        /// <remarks/>
        public DadosImpostos imposto {
            get {
                return this.impostoField;
            }
            set {
                this.impostoField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class RetornoInformacoes {
        
        private string chaveAcessoField;
        
        private string protocoloAutField;
        
        private string dataHoraAutField;
        
        private string verAplicacaoSefazField;
        
        private string digestValueField;
        
        private string xMLField;
        
        private string xMLEnvioField;
        
        private string xMLRetornoField;
        
        /// <remarks/>
        public string ChaveAcesso {
            get {
                return this.chaveAcessoField;
            }
            set {
                this.chaveAcessoField = value;
            }
        }
        
        /// <remarks/>
        public string ProtocoloAut {
            get {
                return this.protocoloAutField;
            }
            set {
                this.protocoloAutField = value;
            }
        }
        
        /// <remarks/>
        public string DataHoraAut {
            get {
                return this.dataHoraAutField;
            }
            set {
                this.dataHoraAutField = value;
            }
        }
        
        /// <remarks/>
        public string VerAplicacaoSefaz {
            get {
                return this.verAplicacaoSefazField;
            }
            set {
                this.verAplicacaoSefazField = value;
            }
        }
        
        /// <remarks/>
        public string DigestValue {
            get {
                return this.digestValueField;
            }
            set {
                this.digestValueField = value;
            }
        }
        
        /// <remarks/>
        public string XML {
            get {
                return this.xMLField;
            }
            set {
                this.xMLField = value;
            }
        }
        
        /// <remarks/>
        public string XMLEnvio {
            get {
                return this.xMLEnvioField;
            }
            set {
                this.xMLEnvioField = value;
            }
        }
        
        /// <remarks/>
        public string XMLRetorno {
            get {
                return this.xMLRetornoField;
            }
            set {
                this.xMLRetornoField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class FormaPgto {
        
        private int idNotaField;
        
        private int idFormapgtoField;
        
        private string codFormapgtoField;
        
        private decimal vlrFormapgtoField;
        
        private string cnpjCredenciadoraField;
        
        private string codBandeiraField;
        
        private string numeroAutorizacaoField;
        
        /// <remarks/>
        public int IdNota {
            get {
                return this.idNotaField;
            }
            set {
                this.idNotaField = value;
            }
        }
        
        /// <remarks/>
        public int IdFormapgto {
            get {
                return this.idFormapgtoField;
            }
            set {
                this.idFormapgtoField = value;
            }
        }
        
        /// <remarks/>
        public string CodFormapgto {
            get {
                return this.codFormapgtoField;
            }
            set {
                this.codFormapgtoField = value;
            }
        }
        
        /// <remarks/>
        public decimal VlrFormapgto {
            get {
                return this.vlrFormapgtoField;
            }
            set {
                this.vlrFormapgtoField = value;
            }
        }
        
        /// <remarks/>
        public string CnpjCredenciadora {
            get {
                return this.cnpjCredenciadoraField;
            }
            set {
                this.cnpjCredenciadoraField = value;
            }
        }
        
        /// <remarks/>
        public string CodBandeira {
            get {
                return this.codBandeiraField;
            }
            set {
                this.codBandeiraField = value;
            }
        }
        
        /// <remarks/>
        public string NumeroAutorizacao {
            get {
                return this.numeroAutorizacaoField;
            }
            set {
                this.numeroAutorizacaoField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Compra {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private string notaEmpenhoField;
        
        private string pedidoField;
        
        private string contratoField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        /// <remarks/>
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        /// <remarks/>
        public string NotaEmpenho {
            get {
                return this.notaEmpenhoField;
            }
            set {
                this.notaEmpenhoField = value;
            }
        }
        
        /// <remarks/>
        public string Pedido {
            get {
                return this.pedidoField;
            }
            set {
                this.pedidoField = value;
            }
        }
        
        /// <remarks/>
        public string Contrato {
            get {
                return this.contratoField;
            }
            set {
                this.contratoField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Exportacao {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private string ufSaidaField;
        
        private string codBacenSaidaField;

        private string localSaidaField;
        
        private string localDespachoField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        /// <remarks/>
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        /// <remarks/>
        public string UfSaida {
            get {
                return this.ufSaidaField;
            }
            set {
                this.ufSaidaField = value;
            }
        }
        
        /// <remarks/>
        public string CodBacenSaida {
            get {
                return this.codBacenSaidaField;
            }
            set {
                this.codBacenSaidaField = value;
            }
        }
        
        /// <remarks/>
        public string LocalSaida {
            get {
                return this.localSaidaField;
            }
            set {
                this.localSaidaField = value;
            }
        }
        
        /// <remarks/>
        public string LocalDespacho {
            get {
                return this.localDespachoField;
            }
            set {
                this.localDespachoField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Duplicata {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private int idNotaFiscalEmissaoDuplicataField;
        
        private string numDuplicataField;
        
        private System.DateTime dataVencimentoDuplicataField;
        
        private decimal vlrDuplicataField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        /// <remarks/>
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        /// <remarks/>
        public int IdNotaFiscalEmissaoDuplicata {
            get {
                return this.idNotaFiscalEmissaoDuplicataField;
            }
            set {
                this.idNotaFiscalEmissaoDuplicataField = value;
            }
        }
        
        /// <remarks/>
        public string NumDuplicata {
            get {
                return this.numDuplicataField;
            }
            set {
                this.numDuplicataField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataVencimentoDuplicata {
            get {
                return this.dataVencimentoDuplicataField;
            }
            set {
                this.dataVencimentoDuplicataField = value;
            }
        }
        
        /// <remarks/>
        public decimal VlrDuplicata {
            get {
                return this.vlrDuplicataField;
            }
            set {
                this.vlrDuplicataField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Fatura {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private string numFaturaField;
        
        private decimal vlrOriginalFaturaField;
        
        private decimal vlrDescontoFaturaField;
        
        private decimal vlrLiquidoFaturaField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        /// <remarks/>
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        /// <remarks/>
        public string NumFatura {
            get {
                return this.numFaturaField;
            }
            set {
                this.numFaturaField = value;
            }
        }
        
        /// <remarks/>
        public decimal VlrOriginalFatura {
            get {
                return this.vlrOriginalFaturaField;
            }
            set {
                this.vlrOriginalFaturaField = value;
            }
        }
        
        /// <remarks/>
        public decimal VlrDescontoFatura {
            get {
                return this.vlrDescontoFaturaField;
            }
            set {
                this.vlrDescontoFaturaField = value;
            }
        }
        
        /// <remarks/>
        public decimal VlrLiquidoFatura {
            get {
                return this.vlrLiquidoFaturaField;
            }
            set {
                this.vlrLiquidoFaturaField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Cobranca {
        
        private Fatura faturaField;

        private Duplicata[] duplicataField;

        /// <remarks/>
        public Fatura Fatura {
            get {
                return this.faturaField;
            }
            set {
                this.faturaField = value;
            }
        }
        
        /// <remarks/>
        public Duplicata[] Duplicata {
            get {
                return this.duplicataField;
            }
            set {
                this.duplicataField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Lacre {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private int idNotaFiscalEmissaoTransporteLacreField;
        
        private string numLacreField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        /// <remarks/>
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        /// <remarks/>
        public int IdNotaFiscalEmissaoTransporteLacre {
            get {
                return this.idNotaFiscalEmissaoTransporteLacreField;
            }
            set {
                this.idNotaFiscalEmissaoTransporteLacreField = value;
            }
        }
        
        /// <remarks/>
        public string NumLacre {
            get {
                return this.numLacreField;
            }
            set {
                this.numLacreField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }
}

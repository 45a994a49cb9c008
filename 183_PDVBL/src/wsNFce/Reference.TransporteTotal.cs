namespace PDV.BL.wsNFce {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Volume {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private int idNotaFiscalEmissaoTransporteVolumeField;
        
        private decimal quantidadeVolumesField;
        
        private string especieField;
        
        private string marcaField;
        
        private string numeracaoVolumesField;
        
        private decimal pesoLiquidoField;
        
        private decimal pesoBrutoField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        public int IdNotaFiscalEmissaoTransporteVolume {
            get {
                return this.idNotaFiscalEmissaoTransporteVolumeField;
            }
            set {
                this.idNotaFiscalEmissaoTransporteVolumeField = value;
            }
        }
        
        public decimal quantidadeVolumes {
            get {
                return this.quantidadeVolumesField;
            }
            set {
                this.quantidadeVolumesField = value;
            }
        }
        
        public string especie {
            get {
                return this.especieField;
            }
            set {
                this.especieField = value;
            }
        }
        
        public string marca {
            get {
                return this.marcaField;
            }
            set {
                this.marcaField = value;
            }
        }
        
        public string numeracaoVolumes {
            get {
                return this.numeracaoVolumesField;
            }
            set {
                this.numeracaoVolumesField = value;
            }
        }
        
        public decimal pesoLiquido {
            get {
                return this.pesoLiquidoField;
            }
            set {
                this.pesoLiquidoField = value;
            }
        }
        
        public decimal pesoBruto {
            get {
                return this.pesoBrutoField;
            }
            set {
                this.pesoBrutoField = value;
            }
        }
        
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Reboque {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private int idNotaFiscalEmissaoTransporteReboqueField;
        
        private string placaReboqueField;
        
        private string uFPlacaReboqueField;
        
        private string codBacenPlacaReboqueField;
        
        private string rntcReboqueField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        public int IdNotaFiscalEmissaoTransporteReboque {
            get {
                return this.idNotaFiscalEmissaoTransporteReboqueField;
            }
            set {
                this.idNotaFiscalEmissaoTransporteReboqueField = value;
            }
        }
        
        public string PlacaReboque {
            get {
                return this.placaReboqueField;
            }
            set {
                this.placaReboqueField = value;
            }
        }
        
        public string UFPlacaReboque {
            get {
                return this.uFPlacaReboqueField;
            }
            set {
                this.uFPlacaReboqueField = value;
            }
        }
        
        public string CodBacenPlacaReboque {
            get {
                return this.codBacenPlacaReboqueField;
            }
            set {
                this.codBacenPlacaReboqueField = value;
            }
        }
        
        public string RntcReboque {
            get {
                return this.rntcReboqueField;
            }
            set {
                this.rntcReboqueField = value;
            }
        }
        
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class RetencaoIcms {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private decimal vlrServicoField;
        
        private decimal vlrBaseRetIcmsField;
        
        private decimal percAliquotaRetencaoField;
        
        private decimal vlrRetIcmsField;
        
        private string codCfopField;
        
        private string codIbgeField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHotaAlteracaoField;
        
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        public decimal VlrServico {
            get {
                return this.vlrServicoField;
            }
            set {
                this.vlrServicoField = value;
            }
        }
        
        public decimal VlrBaseRetIcms {
            get {
                return this.vlrBaseRetIcmsField;
            }
            set {
                this.vlrBaseRetIcmsField = value;
            }
        }
        
        public decimal PercAliquotaRetencao {
            get {
                return this.percAliquotaRetencaoField;
            }
            set {
                this.percAliquotaRetencaoField = value;
            }
        }
        
        public decimal VlrRetIcms {
            get {
                return this.vlrRetIcmsField;
            }
            set {
                this.vlrRetIcmsField = value;
            }
        }
        
        public string CodCfop {
            get {
                return this.codCfopField;
            }
            set {
                this.codCfopField = value;
            }
        }
        
        public string CodIbge {
            get {
                return this.codIbgeField;
            }
            set {
                this.codIbgeField = value;
            }
        }
        
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        public System.DateTime DataHotaAlteracao {
            get {
                return this.dataHotaAlteracaoField;
            }
            set {
                this.dataHotaAlteracaoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class VeiculoTransporte {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private string placaVeiculoField;
        
        private string uFPlacaVeiculoField;
        
        private string codBacenPlacaVeiculoField;
        
        private string rntcVeiculoField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        public string PlacaVeiculo {
            get {
                return this.placaVeiculoField;
            }
            set {
                this.placaVeiculoField = value;
            }
        }
        
        public string UFPlacaVeiculo {
            get {
                return this.uFPlacaVeiculoField;
            }
            set {
                this.uFPlacaVeiculoField = value;
            }
        }
        
        public string CodBacenPlacaVeiculo {
            get {
                return this.codBacenPlacaVeiculoField;
            }
            set {
                this.codBacenPlacaVeiculoField = value;
            }
        }
        
        public string RntcVeiculo {
            get {
                return this.rntcVeiculoField;
            }
            set {
                this.rntcVeiculoField = value;
            }
        }
        
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Transporte {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private int idTransportadoraField;
        
        private string nomeField;
        
        private string cnpjField;
        
        private string cpfField;
        
        private string ieField;
        
        private string enderecoField;
        
        private string codIbgeField;
        
        private string cidadeField;
        
        private string ufField;
        
        private string codBacenField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        private VeiculoTransporte veiculoTransField;
        
        private RetencaoIcms retencaoIcmsField;
        
        private Reboque[] reboqueField;
        
        private Volume volumeField;
        
        private Lacre lacreField;
        
        private string vagaoField;
        
        private string balsaField;
        
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        public int IdTransportadora {
            get {
                return this.idTransportadoraField;
            }
            set {
                this.idTransportadoraField = value;
            }
        }
        
        public string Nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
        
        public string Cnpj {
            get {
                return this.cnpjField;
            }
            set {
                this.cnpjField = value;
            }
        }
        
        public string Cpf {
            get {
                return this.cpfField;
            }
            set {
                this.cpfField = value;
            }
        }
        
        public string IE {
            get {
                return this.ieField;
            }
            set {
                this.ieField = value;
            }
        }
        
        public string Endereco {
            get {
                return this.enderecoField;
            }
            set {
                this.enderecoField = value;
            }
        }
        
        public string CodIbge {
            get {
                return this.codIbgeField;
            }
            set {
                this.codIbgeField = value;
            }
        }
        
        public string Cidade {
            get {
                return this.cidadeField;
            }
            set {
                this.cidadeField = value;
            }
        }
        
        public string UF {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }
        
        public string CodBacen {
            get {
                return this.codBacenField;
            }
            set {
                this.codBacenField = value;
            }
        }
        
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
        
        public VeiculoTransporte VeiculoTrans {
            get {
                return this.veiculoTransField;
            }
            set {
                this.veiculoTransField = value;
            }
        }
        
        public RetencaoIcms RetencaoIcms {
            get {
                return this.retencaoIcmsField;
            }
            set {
                this.retencaoIcmsField = value;
            }
        }
        
        public Reboque[] Reboque {
            get {
                return this.reboqueField;
            }
            set {
                this.reboqueField = value;
            }
        }
        
        public Volume Volume {
            get {
                return this.volumeField;
            }
            set {
                this.volumeField = value;
            }
        }
        
        public Lacre Lacre {
            get {
                return this.lacreField;
            }
            set {
                this.lacreField = value;
            }
        }
        
        public string Vagao {
            get {
                return this.vagaoField;
            }
            set {
                this.vagaoField = value;
            }
        }
        
        public string Balsa {
            get {
                return this.balsaField;
            }
            set {
                this.balsaField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class RetencaoTributos {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private decimal vlrRetPisField;
        
        private decimal vlrRetCofinsField;
        
        private decimal vlrRetCsllField;
        
        private decimal vlrBaseIrrfField;
        
        private decimal vlrRetIrrfField;
        
        private decimal vlrBasePrevField;
        
        private decimal vlrRetPrevField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        public decimal VlrRetPis {
            get {
                return this.vlrRetPisField;
            }
            set {
                this.vlrRetPisField = value;
            }
        }
        
        public decimal VlrRetCofins {
            get {
                return this.vlrRetCofinsField;
            }
            set {
                this.vlrRetCofinsField = value;
            }
        }
        
        public decimal VlrRetCsll {
            get {
                return this.vlrRetCsllField;
            }
            set {
                this.vlrRetCsllField = value;
            }
        }
        
        public decimal VlrBaseIrrf {
            get {
                return this.vlrBaseIrrfField;
            }
            set {
                this.vlrBaseIrrfField = value;
            }
        }
        
        public decimal VlrRetIrrf {
            get {
                return this.vlrRetIrrfField;
            }
            set {
                this.vlrRetIrrfField = value;
            }
        }
        
        public decimal VlrBasePrev {
            get {
                return this.vlrBasePrevField;
            }
            set {
                this.vlrBasePrevField = value;
            }
        }
        
        public decimal VlrRetPrev {
            get {
                return this.vlrRetPrevField;
            }
            set {
                this.vlrRetPrevField = value;
            }
        }
        
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class IssTotal {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private decimal vlrServicoField;
        
        private decimal vlrBaseIssField;
        
        private decimal vlrIssField;
        
        private decimal vlrPisField;
        
        private decimal vlrCofinsField;
        
        private System.DateTime dataPrestacaoServicoField;
        
        private decimal vlrReducaoBcIssField;
        
        private decimal vlrOutrasRetencoesIssField;
        
        private decimal vlrDescontoIncondIssField;
        
        private decimal vlrDescontoCondIssField;
        
        private decimal vlrRetencaoIssField;
        
        private int codRegimeEspecialField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        public decimal VlrServico {
            get {
                return this.vlrServicoField;
            }
            set {
                this.vlrServicoField = value;
            }
        }
        
        public decimal VlrBaseIss {
            get {
                return this.vlrBaseIssField;
            }
            set {
                this.vlrBaseIssField = value;
            }
        }
        
        public decimal VlrIss {
            get {
                return this.vlrIssField;
            }
            set {
                this.vlrIssField = value;
            }
        }
        
        public decimal VlrPis {
            get {
                return this.vlrPisField;
            }
            set {
                this.vlrPisField = value;
            }
        }
        
        public decimal VlrCofins {
            get {
                return this.vlrCofinsField;
            }
            set {
                this.vlrCofinsField = value;
            }
        }
        
        public System.DateTime DataPrestacaoServico {
            get {
                return this.dataPrestacaoServicoField;
            }
            set {
                this.dataPrestacaoServicoField = value;
            }
        }
        
        public decimal VlrReducaoBcIss {
            get {
                return this.vlrReducaoBcIssField;
            }
            set {
                this.vlrReducaoBcIssField = value;
            }
        }
        
        public decimal VlrOutrasRetencoesIss {
            get {
                return this.vlrOutrasRetencoesIssField;
            }
            set {
                this.vlrOutrasRetencoesIssField = value;
            }
        }
        
        public decimal VlrDescontoIncondIss {
            get {
                return this.vlrDescontoIncondIssField;
            }
            set {
                this.vlrDescontoIncondIssField = value;
            }
        }
        
        public decimal VlrDescontoCondIss {
            get {
                return this.vlrDescontoCondIssField;
            }
            set {
                this.vlrDescontoCondIssField = value;
            }
        }
        
        public decimal VlrRetencaoIss {
            get {
                return this.vlrRetencaoIssField;
            }
            set {
                this.vlrRetencaoIssField = value;
            }
        }
        
        public int CodRegimeEspecial {
            get {
                return this.codRegimeEspecialField;
            }
            set {
                this.codRegimeEspecialField = value;
            }
        }
        
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Total {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private decimal vlrBaseIcmsField;
        
        private decimal vlrIcmsField;
        
        private decimal vlrIcmsDesoneradoField;
        
        private decimal vlrBaseIcmsStField;
        
        private decimal vlrIcmsStField;
        
        private decimal vlrProdutosServicosField;
        
        private decimal vlrFreteField;
        
        private decimal vlrSeguroField;
        
        private decimal vlrImpostoImportacaoField;
        
        private decimal vlrIpiField;
        
        private decimal vlrPisField;
        
        private decimal vlrCofinsField;
        
        private decimal vlrDespAcessoriasField;
        
        private decimal vlrTotalTributosField;
        
        private decimal vlrSubtotalField;
        
        private decimal vlrDescontoField;
        
        private decimal vlrAcrescimoField;
        
        private decimal vlrDescontoTotalField;
        
        private decimal vlrAcrescimoTotalField;
        
        private decimal vlrTotalField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        private IssTotal issTotField;
        
        private RetencaoTributos retencaoTribField;
        
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        public decimal VlrBaseIcms {
            get {
                return this.vlrBaseIcmsField;
            }
            set {
                this.vlrBaseIcmsField = value;
            }
        }
        
        public decimal VlrIcms {
            get {
                return this.vlrIcmsField;
            }
            set {
                this.vlrIcmsField = value;
            }
        }
        
        public decimal VlrIcmsDesonerado {
            get {
                return this.vlrIcmsDesoneradoField;
            }
            set {
                this.vlrIcmsDesoneradoField = value;
            }
        }
        
        public decimal VlrBaseIcmsSt {
            get {
                return this.vlrBaseIcmsStField;
            }
            set {
                this.vlrBaseIcmsStField = value;
            }
        }
        
        public decimal VlrIcmsSt {
            get {
                return this.vlrIcmsStField;
            }
            set {
                this.vlrIcmsStField = value;
            }
        }
        
        public decimal VlrProdutosServicos {
            get {
                return this.vlrProdutosServicosField;
            }
            set {
                this.vlrProdutosServicosField = value;
            }
        }
        
        public decimal VlrFrete {
            get {
                return this.vlrFreteField;
            }
            set {
                this.vlrFreteField = value;
            }
        }
        
        public decimal VlrSeguro {
            get {
                return this.vlrSeguroField;
            }
            set {
                this.vlrSeguroField = value;
            }
        }
        
        public decimal VlrImpostoImportacao {
            get {
                return this.vlrImpostoImportacaoField;
            }
            set {
                this.vlrImpostoImportacaoField = value;
            }
        }
        
        public decimal VlrIpi {
            get {
                return this.vlrIpiField;
            }
            set {
                this.vlrIpiField = value;
            }
        }
        
        public decimal VlrPis {
            get {
                return this.vlrPisField;
            }
            set {
                this.vlrPisField = value;
            }
        }
        
        public decimal VlrCofins {
            get {
                return this.vlrCofinsField;
            }
            set {
                this.vlrCofinsField = value;
            }
        }
        
        public decimal VlrDespAcessorias {
            get {
                return this.vlrDespAcessoriasField;
            }
            set {
                this.vlrDespAcessoriasField = value;
            }
        }
        
        public decimal VlrTotalTributos {
            get {
                return this.vlrTotalTributosField;
            }
            set {
                this.vlrTotalTributosField = value;
            }
        }
        
        public decimal VlrSubtotal {
            get {
                return this.vlrSubtotalField;
            }
            set {
                this.vlrSubtotalField = value;
            }
        }
        
        public decimal VlrDesconto {
            get {
                return this.vlrDescontoField;
            }
            set {
                this.vlrDescontoField = value;
            }
        }
        
        public decimal VlrAcrescimo {
            get {
                return this.vlrAcrescimoField;
            }
            set {
                this.vlrAcrescimoField = value;
            }
        }
        
        public decimal VlrDescontoTotal {
            get {
                return this.vlrDescontoTotalField;
            }
            set {
                this.vlrDescontoTotalField = value;
            }
        }
        
        public decimal VlrAcrescimoTotal {
            get {
                return this.vlrAcrescimoTotalField;
            }
            set {
                this.vlrAcrescimoTotalField = value;
            }
        }
        
        public decimal VlrTotal {
            get {
                return this.vlrTotalField;
            }
            set {
                this.vlrTotalField = value;
            }
        }
        
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
        
        public IssTotal IssTot {
            get {
                return this.issTotField;
            }
            set {
                this.issTotField = value;
            }
        }
        
        public RetencaoTributos RetencaoTrib {
            get {
                return this.retencaoTribField;
            }
            set {
                this.retencaoTribField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class InfoAdicItem {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private string infoComplementarField;
        
        private System.DateTime datahoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        public string InfoComplementar {
            get {
                return this.infoComplementarField;
            }
            set {
                this.infoComplementarField = value;
            }
        }
        
        public System.DateTime DatahoraInsercao {
            get {
                return this.datahoraInsercaoField;
            }
            set {
                this.datahoraInsercaoField = value;
            }
        }
        
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Iss {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private int idNotaFiscalEmissaoItemField;
        
        private int idPerfilFiscalIssField;
        
        private decimal vlrBaseIssField;
        
        private int idAliquotaIssField;
        
        private decimal percAliquotaIssField;
        
        private decimal vlrIssField;
        
        private string codIbgeFatoGeradorField;
        
        private string ufFatoGeradorField;
        
        private string codBacenFatoGeradorField;
        
        private string codListaServicosField;
        
        private decimal vlrReducaoBcIssField;
        
        private decimal vlrOutrasRetencoesIssField;
        
        private decimal vlrDescontoIncondIssField;
        
        private decimal vlrDescontoCondIssField;
        
        private decimal vlrRetencaoIssField;
        
        private int indicadorExigibilidadeIssField;
        
        private string codServicoMunicipioField;
        
        private string codIbgeIncidenciaIssField;
        
        private string ufIncidenciaIssField;
        
        private string codBacenIncidenciaIssField;
        
        private string codBacenLocalServicoField;
        
        private string numProcessoIssField;
        
        private int indicadorIncentivoIssField;
        
        private System.DateTime dataHoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }
        
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }
        
        public int IdNotaFiscalEmissaoItem {
            get {
                return this.idNotaFiscalEmissaoItemField;
            }
            set {
                this.idNotaFiscalEmissaoItemField = value;
            }
        }
        
        public int IdPerfilFiscalIss {
            get {
                return this.idPerfilFiscalIssField;
            }
            set {
                this.idPerfilFiscalIssField = value;
            }
        }
        
        public decimal VlrBaseIss {
            get {
                return this.vlrBaseIssField;
            }
            set {
                this.vlrBaseIssField = value;
            }
        }
        
        public int IdAliquotaIss {
            get {
                return this.idAliquotaIssField;
            }
            set {
                this.idAliquotaIssField = value;
            }
        }
        
        public decimal PercAliquotaIss {
            get {
                return this.percAliquotaIssField;
            }
            set {
                this.percAliquotaIssField = value;
            }
        }
        
        public decimal VlrIss {
            get {
                return this.vlrIssField;
            }
            set {
                this.vlrIssField = value;
            }
        }
        
        public string CodIbgeFatoGerador {
            get {
                return this.codIbgeFatoGeradorField;
            }
            set {
                this.codIbgeFatoGeradorField = value;
            }
        }
        
        public string UfFatoGerador {
            get {
                return this.ufFatoGeradorField;
            }
            set {
                this.ufFatoGeradorField = value;
            }
        }
        
        public string CodBacenFatoGerador {
            get {
                return this.codBacenFatoGeradorField;
            }
            set {
                this.codBacenFatoGeradorField = value;
            }
        }
        
        public string CodListaServicos {
            get {
                return this.codListaServicosField;
            }
            set {
                this.codListaServicosField = value;
            }
        }
        
        public decimal VlrReducaoBcIss {
            get {
                return this.vlrReducaoBcIssField;
            }
            set {
                this.vlrReducaoBcIssField = value;
            }
        }
        
        public decimal VlrOutrasRetencoesIss {
            get {
                return this.vlrOutrasRetencoesIssField;
            }
            set {
                this.vlrOutrasRetencoesIssField = value;
            }
        }
        
        public decimal VlrDescontoIncondIss {
            get {
                return this.vlrDescontoIncondIssField;
            }
            set {
                this.vlrDescontoIncondIssField = value;
            }
        }
        
        public decimal VlrDescontoCondIss {
            get {
                return this.vlrDescontoCondIssField;
            }
            set {
                this.vlrDescontoCondIssField = value;
            }
        }
        
        public decimal VlrRetencaoIss {
            get {
                return this.vlrRetencaoIssField;
            }
            set {
                this.vlrRetencaoIssField = value;
            }
        }
        
        public int IndicadorExigibilidadeIss {
            get {
                return this.indicadorExigibilidadeIssField;
            }
            set {
                this.indicadorExigibilidadeIssField = value;
            }
        }
        
        public string CodServicoMunicipio {
            get {
                return this.codServicoMunicipioField;
            }
            set {
                this.codServicoMunicipioField = value;
            }
        }
        
        public string CodIbgeIncidenciaIss {
            get {
                return this.codIbgeIncidenciaIssField;
            }
            set {
                this.codIbgeIncidenciaIssField = value;
            }
        }
        
        public string UfIncidenciaIss {
            get {
                return this.ufIncidenciaIssField;
            }
            set {
                this.ufIncidenciaIssField = value;
            }
        }
        
        public string CodBacenIncidenciaIss {
            get {
                return this.codBacenIncidenciaIssField;
            }
            set {
                this.codBacenIncidenciaIssField = value;
            }
        }
        
        public string CodBacenLocalServico {
            get {
                return this.codBacenLocalServicoField;
            }
            set {
                this.codBacenLocalServicoField = value;
            }
        }
        
        public string NumProcessoIss {
            get {
                return this.numProcessoIssField;
            }
            set {
                this.numProcessoIssField = value;
            }
        }
        
        public int IndicadorIncentivoIss {
            get {
                return this.indicadorIncentivoIssField;
            }
            set {
                this.indicadorIncentivoIssField = value;
            }
        }
        
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }
        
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

using OrigemMercadoria = DRABERIX.NFe40.Classes.Enumerados.OrigemMercadoria;
using MotivoDesoneracaoIcms = DRABERIX.NFe40.Classes.Enumerados.MotivoDesoneracaoIcms;
namespace PDV.BL.wsNFce {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcmsSNSemCredNTImune {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigoSituacaoOperacaoSimplesNacionalField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigoSituacaoOperacaoSimplesNacional {
            get {
                return this.codigoSituacaoOperacaoSimplesNacionalField;
            }
            set {
                this.codigoSituacaoOperacaoSimplesNacionalField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcmsSN101 {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigoSituacaoOperacaoSimplesNacionalField;
        
        private string aliqCalculoCreditoSimplesNacionalField;
        
        private string vlrCreditoSimplesNacionalField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigoSituacaoOperacaoSimplesNacional {
            get {
                return this.codigoSituacaoOperacaoSimplesNacionalField;
            }
            set {
                this.codigoSituacaoOperacaoSimplesNacionalField = value;
            }
        }
        
        /// <remarks/>
        public string aliqCalculoCreditoSimplesNacional {
            get {
                return this.aliqCalculoCreditoSimplesNacionalField;
            }
            set {
                this.aliqCalculoCreditoSimplesNacionalField = value;
            }
        }
        
        /// <remarks/>
        public string vlrCreditoSimplesNacional {
            get {
                return this.vlrCreditoSimplesNacionalField;
            }
            set {
                this.vlrCreditoSimplesNacionalField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcmsSt {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigosTributacaoIcmsField;
        
        private string vlrBCSTRetidoField;
        
        private string vlrSTRetidoField;
        
        private string vlrBcSTUfField;
        
        private string vlrSTUfField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigosTributacaoIcms {
            get {
                return this.codigosTributacaoIcmsField;
            }
            set {
                this.codigosTributacaoIcmsField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBCSTRetido {
            get {
                return this.vlrBCSTRetidoField;
            }
            set {
                this.vlrBCSTRetidoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrSTRetido {
            get {
                return this.vlrSTRetidoField;
            }
            set {
                this.vlrSTRetidoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBcSTUf {
            get {
                return this.vlrBcSTUfField;
            }
            set {
                this.vlrBcSTUfField = value;
            }
        }
        
        /// <remarks/>
        public string vlrSTUf {
            get {
                return this.vlrSTUfField;
            }
            set {
                this.vlrSTUfField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcmsPart {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigoTributacaoICMSField;
        
        private int modalidadeBaseCalculoField;
        
        private string vlrBaseCalculoField;
        
        private string pctReducaoBCField;
        
        private string aliqImpostoField;
        
        private string vlrIcmsField;
        
        private int modalidadeBaseCalculoSubTribField;
        
        private string pctMargemValorAdicionadoField;
        
        private string pctReducaoBCSTField;
        
        private string vlrBCSTField;
        
        private string aliqSTField;
        
        private string vlrSTField;
        
        private string pctDeterminacaoVlrBCField;
        
        private string ufSTField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigoTributacaoICMS {
            get {
                return this.codigoTributacaoICMSField;
            }
            set {
                this.codigoTributacaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public int modalidadeBaseCalculo {
            get {
                return this.modalidadeBaseCalculoField;
            }
            set {
                this.modalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBaseCalculo {
            get {
                return this.vlrBaseCalculoField;
            }
            set {
                this.vlrBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string pctReducaoBC {
            get {
                return this.pctReducaoBCField;
            }
            set {
                this.pctReducaoBCField = value;
            }
        }
        
        /// <remarks/>
        public string aliqImposto {
            get {
                return this.aliqImpostoField;
            }
            set {
                this.aliqImpostoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrIcms {
            get {
                return this.vlrIcmsField;
            }
            set {
                this.vlrIcmsField = value;
            }
        }
        
        /// <remarks/>
        public int modalidadeBaseCalculoSubTrib {
            get {
                return this.modalidadeBaseCalculoSubTribField;
            }
            set {
                this.modalidadeBaseCalculoSubTribField = value;
            }
        }
        
        /// <remarks/>
        public string pctMargemValorAdicionado {
            get {
                return this.pctMargemValorAdicionadoField;
            }
            set {
                this.pctMargemValorAdicionadoField = value;
            }
        }
        
        /// <remarks/>
        public string pctReducaoBCST {
            get {
                return this.pctReducaoBCSTField;
            }
            set {
                this.pctReducaoBCSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBCST {
            get {
                return this.vlrBCSTField;
            }
            set {
                this.vlrBCSTField = value;
            }
        }
        
        /// <remarks/>
        public string aliqST {
            get {
                return this.aliqSTField;
            }
            set {
                this.aliqSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrST {
            get {
                return this.vlrSTField;
            }
            set {
                this.vlrSTField = value;
            }
        }
        
        /// <remarks/>
        public string pctDeterminacaoVlrBC {
            get {
                return this.pctDeterminacaoVlrBCField;
            }
            set {
                this.pctDeterminacaoVlrBCField = value;
            }
        }
        
        /// <remarks/>
        public string ufST {
            get {
                return this.ufSTField;
            }
            set {
                this.ufSTField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcms90 {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigosTributacaoIcmsField;
        
        private int modalidadeBaseCalculoField;
        
        private string vlrBaseCalculoField;
        
        private string pctReducaoBCField;
        
        private string aliquotaImpostoField;
        
        private string vlrICMSField;
        
        private int modalidadeBaseCalculoSubTribField;
        
        private string pctMargemValorAdicionadoField;
        
        private string pctReducaoBCSTField;
        
        private string vlrBCSTField;
        
        private string aliqSTField;
        
        private string vlrSTField;
        
        private string vlrIcmsDesoneradoField;
        
        private MotivoDesoneracaoIcms? motivoDesoneracaoIcmsField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigosTributacaoIcms {
            get {
                return this.codigosTributacaoIcmsField;
            }
            set {
                this.codigosTributacaoIcmsField = value;
            }
        }
        
        /// <remarks/>
        public int modalidadeBaseCalculo {
            get {
                return this.modalidadeBaseCalculoField;
            }
            set {
                this.modalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBaseCalculo {
            get {
                return this.vlrBaseCalculoField;
            }
            set {
                this.vlrBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string pctReducaoBC {
            get {
                return this.pctReducaoBCField;
            }
            set {
                this.pctReducaoBCField = value;
            }
        }
        
        /// <remarks/>
        public string aliquotaImposto {
            get {
                return this.aliquotaImpostoField;
            }
            set {
                this.aliquotaImpostoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrICMS {
            get {
                return this.vlrICMSField;
            }
            set {
                this.vlrICMSField = value;
            }
        }
        
        /// <remarks/>
        public int modalidadeBaseCalculoSubTrib {
            get {
                return this.modalidadeBaseCalculoSubTribField;
            }
            set {
                this.modalidadeBaseCalculoSubTribField = value;
            }
        }
        
        /// <remarks/>
        public string pctMargemValorAdicionado {
            get {
                return this.pctMargemValorAdicionadoField;
            }
            set {
                this.pctMargemValorAdicionadoField = value;
            }
        }
        
        /// <remarks/>
        public string pctReducaoBCST {
            get {
                return this.pctReducaoBCSTField;
            }
            set {
                this.pctReducaoBCSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBCST {
            get {
                return this.vlrBCSTField;
            }
            set {
                this.vlrBCSTField = value;
            }
        }
        
        /// <remarks/>
        public string aliqST {
            get {
                return this.aliqSTField;
            }
            set {
                this.aliqSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrST {
            get {
                return this.vlrSTField;
            }
            set {
                this.vlrSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrIcmsDesonerado {
            get {
                return this.vlrIcmsDesoneradoField;
            }
            set {
                this.vlrIcmsDesoneradoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MotivoDesoneracaoIcms? motivoDesoneracaoIcms {
            get {
                return this.motivoDesoneracaoIcmsField;
            }
            set {
                this.motivoDesoneracaoIcmsField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcms70 {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigosTributacaoIcmsField;
        
        private int modalidadeBaseCalculoField;
        
        private string pctReducaoBCField;
        
        private string vlrBaseCalculoField;
        
        private string aliqImpostoField;
        
        private string vlrIcmsField;
        
        private int modalidadeBaseCalculoSubTribField;
        
        private string pctMargemValorAdicionadoField;
        
        private string pctReducaoBCSTField;
        
        private string vlrBCSTField;
        
        private string aliqSTField;
        
        private string vlrSTField;
        
        private string vlrICMSDesoneradoField;
        
        private MotivoDesoneracaoIcms? motivoDesoneracaoICMSField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigosTributacaoIcms {
            get {
                return this.codigosTributacaoIcmsField;
            }
            set {
                this.codigosTributacaoIcmsField = value;
            }
        }
        
        /// <remarks/>
        public int modalidadeBaseCalculo {
            get {
                return this.modalidadeBaseCalculoField;
            }
            set {
                this.modalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string pctReducaoBC {
            get {
                return this.pctReducaoBCField;
            }
            set {
                this.pctReducaoBCField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBaseCalculo {
            get {
                return this.vlrBaseCalculoField;
            }
            set {
                this.vlrBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string aliqImposto {
            get {
                return this.aliqImpostoField;
            }
            set {
                this.aliqImpostoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrIcms {
            get {
                return this.vlrIcmsField;
            }
            set {
                this.vlrIcmsField = value;
            }
        }
        
        /// <remarks/>
        public int modalidadeBaseCalculoSubTrib {
            get {
                return this.modalidadeBaseCalculoSubTribField;
            }
            set {
                this.modalidadeBaseCalculoSubTribField = value;
            }
        }
        
        /// <remarks/>
        public string pctMargemValorAdicionado {
            get {
                return this.pctMargemValorAdicionadoField;
            }
            set {
                this.pctMargemValorAdicionadoField = value;
            }
        }
        
        /// <remarks/>
        public string pctReducaoBCST {
            get {
                return this.pctReducaoBCSTField;
            }
            set {
                this.pctReducaoBCSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBCST {
            get {
                return this.vlrBCSTField;
            }
            set {
                this.vlrBCSTField = value;
            }
        }
        
        /// <remarks/>
        public string aliqST {
            get {
                return this.aliqSTField;
            }
            set {
                this.aliqSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrST {
            get {
                return this.vlrSTField;
            }
            set {
                this.vlrSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrICMSDesonerado {
            get {
                return this.vlrICMSDesoneradoField;
            }
            set {
                this.vlrICMSDesoneradoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MotivoDesoneracaoIcms? motivoDesoneracaoICMS {
            get {
                return this.motivoDesoneracaoICMSField;
            }
            set {
                this.motivoDesoneracaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcms60 {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigosTributacaoIcmsField;
        
        private string vlrBaseCalculoSTRetidoField;
        
        private string vlrSTRetidoField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigosTributacaoIcms {
            get {
                return this.codigosTributacaoIcmsField;
            }
            set {
                this.codigosTributacaoIcmsField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBaseCalculoSTRetido {
            get {
                return this.vlrBaseCalculoSTRetidoField;
            }
            set {
                this.vlrBaseCalculoSTRetidoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrSTRetido {
            get {
                return this.vlrSTRetidoField;
            }
            set {
                this.vlrSTRetidoField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcms51 {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigosTributacaoICMSField;
        
        private int modalidadeBaseCalculoField;
        
        private string pctReducaoBCField;
        
        private string vlrBaseCalculoField;
        
        private string aliqImpostoField;
        
        private string vlrICMSDaOperacaoField;
        
        private string percDiferimentoField;
        
        private string vlrDiferimentoField;
        
        private string vlrICMSField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigosTributacaoICMS {
            get {
                return this.codigosTributacaoICMSField;
            }
            set {
                this.codigosTributacaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public int modalidadeBaseCalculo {
            get {
                return this.modalidadeBaseCalculoField;
            }
            set {
                this.modalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string pctReducaoBC {
            get {
                return this.pctReducaoBCField;
            }
            set {
                this.pctReducaoBCField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBaseCalculo {
            get {
                return this.vlrBaseCalculoField;
            }
            set {
                this.vlrBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string aliqImposto {
            get {
                return this.aliqImpostoField;
            }
            set {
                this.aliqImpostoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrICMSDaOperacao {
            get {
                return this.vlrICMSDaOperacaoField;
            }
            set {
                this.vlrICMSDaOperacaoField = value;
            }
        }
        
        /// <remarks/>
        public string percDiferimento {
            get {
                return this.percDiferimentoField;
            }
            set {
                this.percDiferimentoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrDiferimento {
            get {
                return this.vlrDiferimentoField;
            }
            set {
                this.vlrDiferimentoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrICMS {
            get {
                return this.vlrICMSField;
            }
            set {
                this.vlrICMSField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcmsIsentaNT {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigosTributacaoIcmsField;
        
        private string vlrIcmsField;
        
        private MotivoDesoneracaoIcms? motivoDesoneracaoField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigosTributacaoIcms {
            get {
                return this.codigosTributacaoIcmsField;
            }
            set {
                this.codigosTributacaoIcmsField = value;
            }
        }
        
        /// <remarks/>
        public string vlrIcms {
            get {
                return this.vlrIcmsField;
            }
            set {
                this.vlrIcmsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MotivoDesoneracaoIcms? motivoDesoneracao {
            get {
                return this.motivoDesoneracaoField;
            }
            set {
                this.motivoDesoneracaoField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcms30 {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigosTributacaoIcmsField;
        
        private int modalidadeBaseCalculoField;
        
        private string pctMargemValorAdicionadoField;
        
        private string pctReducaoBCSTField;
        
        private string vlrBCSTField;
        
        private string aliqSTField;
        
        private string vlrSTField;
        
        private string vlrICMSDesoneradoField;
        
        private MotivoDesoneracaoIcms? motivoDesoneracaoIcmsField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigosTributacaoIcms {
            get {
                return this.codigosTributacaoIcmsField;
            }
            set {
                this.codigosTributacaoIcmsField = value;
            }
        }
        
        /// <remarks/>
        public int modalidadeBaseCalculo {
            get {
                return this.modalidadeBaseCalculoField;
            }
            set {
                this.modalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string pctMargemValorAdicionado {
            get {
                return this.pctMargemValorAdicionadoField;
            }
            set {
                this.pctMargemValorAdicionadoField = value;
            }
        }
        
        /// <remarks/>
        public string pctReducaoBCST {
            get {
                return this.pctReducaoBCSTField;
            }
            set {
                this.pctReducaoBCSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBCST {
            get {
                return this.vlrBCSTField;
            }
            set {
                this.vlrBCSTField = value;
            }
        }
        
        /// <remarks/>
        public string aliqST {
            get {
                return this.aliqSTField;
            }
            set {
                this.aliqSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrST {
            get {
                return this.vlrSTField;
            }
            set {
                this.vlrSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrICMSDesonerado {
            get {
                return this.vlrICMSDesoneradoField;
            }
            set {
                this.vlrICMSDesoneradoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MotivoDesoneracaoIcms? motivoDesoneracaoIcms {
            get {
                return this.motivoDesoneracaoIcmsField;
            }
            set {
                this.motivoDesoneracaoIcmsField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcms20 {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigosTributacaoIcmsField;
        
        private int modalidadeBaseCalculoField;
        
        private string pctReducaoBCField;
        
        private string vlrBaseCalculoField;
        
        private string aliquotaImpostoField;
        
        private string vlrIcmsField;
        
        private string vlrIcmsDesoneradoField;
        
        private MotivoDesoneracaoIcms? motivoDesoneracaoIcmsField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigosTributacaoIcms {
            get {
                return this.codigosTributacaoIcmsField;
            }
            set {
                this.codigosTributacaoIcmsField = value;
            }
        }
        
        /// <remarks/>
        public int modalidadeBaseCalculo {
            get {
                return this.modalidadeBaseCalculoField;
            }
            set {
                this.modalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string pctReducaoBC {
            get {
                return this.pctReducaoBCField;
            }
            set {
                this.pctReducaoBCField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBaseCalculo {
            get {
                return this.vlrBaseCalculoField;
            }
            set {
                this.vlrBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string aliquotaImposto {
            get {
                return this.aliquotaImpostoField;
            }
            set {
                this.aliquotaImpostoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrIcms {
            get {
                return this.vlrIcmsField;
            }
            set {
                this.vlrIcmsField = value;
            }
        }
        
        /// <remarks/>
        public string vlrIcmsDesonerado {
            get {
                return this.vlrIcmsDesoneradoField;
            }
            set {
                this.vlrIcmsDesoneradoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MotivoDesoneracaoIcms? motivoDesoneracaoIcms {
            get {
                return this.motivoDesoneracaoIcmsField;
            }
            set {
                this.motivoDesoneracaoIcmsField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcms10 {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigosTributacaoIcmsField;
        
        private int modalidadeBaseCalculoField;
        
        private string vlrBaseCalculoField;
        
        private string aliqImpostoField;
        
        private string vlrICMSField;
        
        private int modalidadeBaseCalculoSubTribField;
        
        private string pctMargemValorAdicionadoField;
        
        private string pctReducaoBCSTField;
        
        private string vlrBCSTField;
        
        private string aliquotaSTField;
        
        private string vlrSTField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigosTributacaoIcms {
            get {
                return this.codigosTributacaoIcmsField;
            }
            set {
                this.codigosTributacaoIcmsField = value;
            }
        }
        
        /// <remarks/>
        public int modalidadeBaseCalculo {
            get {
                return this.modalidadeBaseCalculoField;
            }
            set {
                this.modalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBaseCalculo {
            get {
                return this.vlrBaseCalculoField;
            }
            set {
                this.vlrBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string aliqImposto {
            get {
                return this.aliqImpostoField;
            }
            set {
                this.aliqImpostoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrICMS {
            get {
                return this.vlrICMSField;
            }
            set {
                this.vlrICMSField = value;
            }
        }
        
        /// <remarks/>
        public int modalidadeBaseCalculoSubTrib {
            get {
                return this.modalidadeBaseCalculoSubTribField;
            }
            set {
                this.modalidadeBaseCalculoSubTribField = value;
            }
        }
        
        /// <remarks/>
        public string pctMargemValorAdicionado {
            get {
                return this.pctMargemValorAdicionadoField;
            }
            set {
                this.pctMargemValorAdicionadoField = value;
            }
        }
        
        /// <remarks/>
        public string pctReducaoBCST {
            get {
                return this.pctReducaoBCSTField;
            }
            set {
                this.pctReducaoBCSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBCST {
            get {
                return this.vlrBCSTField;
            }
            set {
                this.vlrBCSTField = value;
            }
        }
        
        /// <remarks/>
        public string aliquotaST {
            get {
                return this.aliquotaSTField;
            }
            set {
                this.aliquotaSTField = value;
            }
        }
        
        /// <remarks/>
        public string vlrST {
            get {
                return this.vlrSTField;
            }
            set {
                this.vlrSTField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosIcms00 {
        
        private OrigemMercadoria origemMercadoriaField;
        
        private string codigosTributacaoICMSField;
        
        private int modalidadeBaseCalculoField;
        
        private string vlrBaseCalculoField;
        
        private string aliqImpostoField;
        
        private string vlrIcmsField;
        
        private int icmsIdField;
        
        /// <remarks/>
        public OrigemMercadoria origemMercadoria {
            get {
                return this.origemMercadoriaField;
            }
            set {
                this.origemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string codigosTributacaoICMS {
            get {
                return this.codigosTributacaoICMSField;
            }
            set {
                this.codigosTributacaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public int modalidadeBaseCalculo {
            get {
                return this.modalidadeBaseCalculoField;
            }
            set {
                this.modalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrBaseCalculo {
            get {
                return this.vlrBaseCalculoField;
            }
            set {
                this.vlrBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string aliqImposto {
            get {
                return this.aliqImpostoField;
            }
            set {
                this.aliqImpostoField = value;
            }
        }
        
        /// <remarks/>
        public string vlrIcms {
            get {
                return this.vlrIcmsField;
            }
            set {
                this.vlrIcmsField = value;
            }
        }
        
        /// <remarks/>
        public int icmsId {
            get {
                return this.icmsIdField;
            }
            set {
                this.icmsIdField = value;
            }
        }
    }
}

namespace PDV.BL.wsNFce {
    using System.Diagnostics;
    using System.Xml.Serialization;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Emitente : Endereco {

        private int idEmpresaField;

        private int idNotaFiscalEmissaoField;

        private string razaoSocialField;

        private string fantasiaField;

        private string cnpjField;

        private string ieField;

        private string imField;

        private string numCnaeFiscalField;

        private string iEStField;

        private string telefoneField;

        private string crtField;

        private string modalidadeFreteField;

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
        public string RazaoSocial {
            get {
                return this.razaoSocialField;
            }
            set {
                this.razaoSocialField = value;
            }
        }

        /// <remarks/>
        public string Fantasia {
            get {
                return this.fantasiaField;
            }
            set {
                this.fantasiaField = value;
            }
        }

        /// <remarks/>
        public string Cnpj {
            get {
                return this.cnpjField;
            }
            set {
                this.cnpjField = value;
            }
        }

        /// <remarks/>
        public string IE {
            get {
                return this.ieField;
            }
            set {
                this.ieField = value;
            }
        }

        /// <remarks/>
        public string IM {
            get {
                return this.imField;
            }
            set {
                this.imField = value;
            }
        }

        /// <remarks/>
        public string NumCnaeFiscal {
            get {
                return this.numCnaeFiscalField;
            }
            set {
                this.numCnaeFiscalField = value;
            }
        }

        /// <remarks/>
        public string IESt {
            get {
                return this.iEStField;
            }
            set {
                this.iEStField = value;
            }
        }

        /// <remarks/>
        public string Telefone {
            get {
                return this.telefoneField;
            }
            set {
                this.telefoneField = value;
            }
        }

        /// <remarks/>
        public string Crt {
            get {
                return this.crtField;
            }
            set {
                this.crtField = value;
            }
        }

        /// <remarks/>
        public string ModalidadeFrete {
            get {
                return this.modalidadeFreteField;
            }
            set {
                this.modalidadeFreteField = value;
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class CFReferenciado {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoRefEcfField;
        
        private int idNotaFiscalEmissaoField;
        
        private string codModeloDocumentoFiscalField;
        
        private int numEcfField;
        
        private int numCooField;
        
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
        public int IdNotaFiscalEmissaoRefEcf {
            get {
                return this.idNotaFiscalEmissaoRefEcfField;
            }
            set {
                this.idNotaFiscalEmissaoRefEcfField = value;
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
        public string CodModeloDocumentoFiscal {
            get {
                return this.codModeloDocumentoFiscalField;
            }
            set {
                this.codModeloDocumentoFiscalField = value;
            }
        }
        
        /// <remarks/>
        public int NumEcf {
            get {
                return this.numEcfField;
            }
            set {
                this.numEcfField = value;
            }
        }
        
        /// <remarks/>
        public int NumCoo {
            get {
                return this.numCooField;
            }
            set {
                this.numCooField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class NFReferenciada {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoRefNfField;
        
        private int idNotaFiscalEmissaoField;
        
        private string ufField;
        
        private string anoMesField;
        
        private string cnpjField;
        
        private string cpfField;
        
        private string ieField;
        
        private string codModeloDocumentoFiscalField;
        
        private int numDocumentoField;
        
        private string serieField;
        
        private bool produtorRuralField;
        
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
        public int IdNotaFiscalEmissaoRefNf {
            get {
                return this.idNotaFiscalEmissaoRefNfField;
            }
            set {
                this.idNotaFiscalEmissaoRefNfField = value;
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
        public string UF {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }
        
        /// <remarks/>
        public string AnoMes {
            get {
                return this.anoMesField;
            }
            set {
                this.anoMesField = value;
            }
        }
        
        /// <remarks/>
        public string Cnpj {
            get {
                return this.cnpjField;
            }
            set {
                this.cnpjField = value;
            }
        }
        
        /// <remarks/>
        public string Cpf {
            get {
                return this.cpfField;
            }
            set {
                this.cpfField = value;
            }
        }
        
        /// <remarks/>
        public string IE {
            get {
                return this.ieField;
            }
            set {
                this.ieField = value;
            }
        }
        
        /// <remarks/>
        public string CodModeloDocumentoFiscal {
            get {
                return this.codModeloDocumentoFiscalField;
            }
            set {
                this.codModeloDocumentoFiscalField = value;
            }
        }
        
        /// <remarks/>
        public int NumDocumento {
            get {
                return this.numDocumentoField;
            }
            set {
                this.numDocumentoField = value;
            }
        }
        
        /// <remarks/>
        public string Serie {
            get {
                return this.serieField;
            }
            set {
                this.serieField = value;
            }
        }
        
        /// <remarks/>
        public bool ProdutorRural {
            get {
                return this.produtorRuralField;
            }
            set {
                this.produtorRuralField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DocEReferenciado {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoRefDocEField;
        
        private int idNotaFiscalEmissaoField;
        
        private string codModeloDocumentoFiscalField;
        
        private string chaveAcessoField;
        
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
        public int IdNotaFiscalEmissaoRefDocE {
            get {
                return this.idNotaFiscalEmissaoRefDocEField;
            }
            set {
                this.idNotaFiscalEmissaoRefDocEField = value;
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
        public string CodModeloDocumentoFiscal {
            get {
                return this.codModeloDocumentoFiscalField;
            }
            set {
                this.codModeloDocumentoFiscalField = value;
            }
        }
        
        /// <remarks/>
        public string ChaveAcesso {
            get {
                return this.chaveAcessoField;
            }
            set {
                this.chaveAcessoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DocRef {
        
        private DocEReferenciado docERefField;
        
        private NFReferenciada nFRefField;
        
        private CFReferenciado cFRefField;
        
        /// <remarks/>
        public DocEReferenciado DocERef {
            get {
                return this.docERefField;
            }
            set {
                this.docERefField = value;
            }
        }
        
        /// <remarks/>
        public NFReferenciada NFRef {
            get {
                return this.nFRefField;
            }
            set {
                this.nFRefField = value;
            }
        }
        
        /// <remarks/>
        public CFReferenciado CFRef {
            get {
                return this.cFRefField;
            }
            set {
                this.cFRefField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ProcessoReferenciado {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private int idNotaFiscalEmissaoProcessoReferenciadoField;
        
        private string nomeCampoField;
        
        private string conteudoCampoField;
        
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
        public int IdNotaFiscalEmissaoProcessoReferenciado {
            get {
                return this.idNotaFiscalEmissaoProcessoReferenciadoField;
            }
            set {
                this.idNotaFiscalEmissaoProcessoReferenciadoField = value;
            }
        }
        
        /// <remarks/>
        public string NomeCampo {
            get {
                return this.nomeCampoField;
            }
            set {
                this.nomeCampoField = value;
            }
        }
        
        /// <remarks/>
        public string ConteudoCampo {
            get {
                return this.conteudoCampoField;
            }
            set {
                this.conteudoCampoField = value;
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class CampoLivre {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private int idNotaFiscalEmissaoCampoLivreField;
        
        private string nomeCampoField;
        
        private string conteudoCampoField;
        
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
        public int IdNotaFiscalEmissaoCampoLivre {
            get {
                return this.idNotaFiscalEmissaoCampoLivreField;
            }
            set {
                this.idNotaFiscalEmissaoCampoLivreField = value;
            }
        }
        
        /// <remarks/>
        public string NomeCampo {
            get {
                return this.nomeCampoField;
            }
            set {
                this.nomeCampoField = value;
            }
        }
        
        /// <remarks/>
        public string ConteudoCampo {
            get {
                return this.conteudoCampoField;
            }
            set {
                this.conteudoCampoField = value;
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class InfoAdic {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private string infoComplementarField;
        
        private System.DateTime datahoraInsercaoField;
        
        private System.DateTime dataHoraAlteracaoField;
        
        private CampoLivre campoLivreField;
        
        private ProcessoReferenciado processoReferenciadoField;
        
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
        public string InfoComplementar {
            get {
                return this.infoComplementarField;
            }
            set {
                this.infoComplementarField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DatahoraInsercao {
            get {
                return this.datahoraInsercaoField;
            }
            set {
                this.datahoraInsercaoField = value;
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
        
        /// <remarks/>
        public CampoLivre CampoLivre {
            get {
                return this.campoLivreField;
            }
            set {
                this.campoLivreField = value;
            }
        }
        
        /// <remarks/>
        public ProcessoReferenciado ProcessoReferenciado {
            get {
                return this.processoReferenciadoField;
            }
            set {
                this.processoReferenciadoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Nota {
        
        private int idEmpresaField;
        
        private int idNotaFiscalEmissaoField;
        
        private int numDocumentoField;
        
        private string serieField;
        
        private string codModeloDocumentoFiscalField;
        
        private int idFisOperacaoField;
        
        private string naturezaOperacaoField;
        
        private string tipoEntradaSaidaField;
        
        private System.DateTime dataHoraEmissaoField;
        
        private System.DateTime dataHoraEntradaSaidaField;
        
        private System.DateTime dataHoraUltimoMovtoField;
        
        private int codStatusField;
        
        private string chaveAcessoField;
        
        private string versaoLeiauteField;
        
        private int indicadorFormaPgtoField;
        
        private int codigoChaveAcessoField;
        
        private int digitoChaveAcessoField;
        
        private int identificadorLocalDestinoField;
        
        private int ambienteField;
        
        private int tipoDanfeField;
        
        private int tipoEmissaoField;
        
        private int finalidadeEmissaoField;
        
        private int indicadorConsumidorFinalField;
        
        private int indicadorPresencaField;
        
        private int processoEmissaoField;
        
        private string versaoProcessoField;
        
        private string assinaturaField;
        
        private string reciboField;
        
        private string numProtocoloField;
        
        private InfoAdic infoField;
        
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
        public int NumDocumento {
            get {
                return this.numDocumentoField;
            }
            set {
                this.numDocumentoField = value;
            }
        }
        
        /// <remarks/>
        public string Serie {
            get {
                return this.serieField;
            }
            set {
                this.serieField = value;
            }
        }
        
        /// <remarks/>
        public string CodModeloDocumentoFiscal {
            get {
                return this.codModeloDocumentoFiscalField;
            }
            set {
                this.codModeloDocumentoFiscalField = value;
            }
        }
        
        /// <remarks/>
        public int IdFisOperacao {
            get {
                return this.idFisOperacaoField;
            }
            set {
                this.idFisOperacaoField = value;
            }
        }
        
        /// <remarks/>
        public string NaturezaOperacao {
            get {
                return this.naturezaOperacaoField;
            }
            set {
                this.naturezaOperacaoField = value;
            }
        }
        
        /// <remarks/>
        public string TipoEntradaSaida {
            get {
                return this.tipoEntradaSaidaField;
            }
            set {
                this.tipoEntradaSaidaField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraEmissao {
            get {
                return this.dataHoraEmissaoField;
            }
            set {
                this.dataHoraEmissaoField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraEntradaSaida {
            get {
                return this.dataHoraEntradaSaidaField;
            }
            set {
                this.dataHoraEntradaSaidaField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraUltimoMovto {
            get {
                return this.dataHoraUltimoMovtoField;
            }
            set {
                this.dataHoraUltimoMovtoField = value;
            }
        }
        
        /// <remarks/>
        public int CodStatus {
            get {
                return this.codStatusField;
            }
            set {
                this.codStatusField = value;
            }
        }
        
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
        public string VersaoLeiaute {
            get {
                return this.versaoLeiauteField;
            }
            set {
                this.versaoLeiauteField = value;
            }
        }
        
        /// <remarks/>
        public int IndicadorFormaPgto {
            get {
                return this.indicadorFormaPgtoField;
            }
            set {
                this.indicadorFormaPgtoField = value;
            }
        }
        
        /// <remarks/>
        public int CodigoChaveAcesso {
            get {
                return this.codigoChaveAcessoField;
            }
            set {
                this.codigoChaveAcessoField = value;
            }
        }
        
        /// <remarks/>
        public int DigitoChaveAcesso {
            get {
                return this.digitoChaveAcessoField;
            }
            set {
                this.digitoChaveAcessoField = value;
            }
        }
        
        /// <remarks/>
        public int IdentificadorLocalDestino {
            get {
                return this.identificadorLocalDestinoField;
            }
            set {
                this.identificadorLocalDestinoField = value;
            }
        }
        
        /// <remarks/>
        public int Ambiente {
            get {
                return this.ambienteField;
            }
            set {
                this.ambienteField = value;
            }
        }
        
        /// <remarks/>
        public int TipoDanfe {
            get {
                return this.tipoDanfeField;
            }
            set {
                this.tipoDanfeField = value;
            }
        }
        
        /// <remarks/>
        public int TipoEmissao {
            get {
                return this.tipoEmissaoField;
            }
            set {
                this.tipoEmissaoField = value;
            }
        }
        
        /// <remarks/>
        public int FinalidadeEmissao {
            get {
                return this.finalidadeEmissaoField;
            }
            set {
                this.finalidadeEmissaoField = value;
            }
        }
        
        /// <remarks/>
        public int IndicadorConsumidorFinal {
            get {
                return this.indicadorConsumidorFinalField;
            }
            set {
                this.indicadorConsumidorFinalField = value;
            }
        }
        
        /// <remarks/>
        public int IndicadorPresenca {
            get {
                return this.indicadorPresencaField;
            }
            set {
                this.indicadorPresencaField = value;
            }
        }
        
        /// <remarks/>
        public int ProcessoEmissao {
            get {
                return this.processoEmissaoField;
            }
            set {
                this.processoEmissaoField = value;
            }
        }
        
        /// <remarks/>
        public string VersaoProcesso {
            get {
                return this.versaoProcessoField;
            }
            set {
                this.versaoProcessoField = value;
            }
        }
        
        /// <remarks/>
        public string Assinatura {
            get {
                return this.assinaturaField;
            }
            set {
                this.assinaturaField = value;
            }
        }
        
        /// <remarks/>
        public string Recibo {
            get {
                return this.reciboField;
            }
            set {
                this.reciboField = value;
            }
        }
        
        /// <remarks/>
        public string NumProtocolo {
            get {
                return this.numProtocoloField;
            }
            set {
                this.numProtocoloField = value;
            }
        }
        
        /// <remarks/>
        public InfoAdic Info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class PacoteEnvio {
        
        private Nota notaField;
        
        private DocRef[] docRefField;
        
        private Emitente emitenteField;
        
        private Destinatario destinatarioField;
        
        private RetiradaEntrega entregaField;
        
        private RetiradaEntrega retiradaField;
        
        private AutorizadosXml[] autorizadosXmlField;
        
        private Produto[] produtoField;
        
        private Total totalField;
        
        private Transporte transporteField;
        
        private Cobranca cobrancaField;
        
        private Exportacao exportacaoField;
        
        private Compra compraField;
        
        private FormaPgto[] formaPgtoField;
        
        private string assinaturaField;
        
        /// <remarks/>
        public Nota Nota {
            get {
                return this.notaField;
            }
            set {
                this.notaField = value;
            }
        }
        
        /// <remarks/>
        public DocRef[] DocRef {
            get {
                return this.docRefField;
            }
            set {
                this.docRefField = value;
            }
        }
        
        /// <remarks/>
        public Emitente Emitente {
            get {
                return this.emitenteField;
            }
            set {
                this.emitenteField = value;
            }
        }
        
        /// <remarks/>
        public Destinatario Destinatario {
            get {
                return this.destinatarioField;
            }
            set {
                this.destinatarioField = value;
            }
        }
        
        /// <remarks/>
        public RetiradaEntrega Entrega {
            get {
                return this.entregaField;
            }
            set {
                this.entregaField = value;
            }
        }
        
        /// <remarks/>
        public RetiradaEntrega Retirada {
            get {
                return this.retiradaField;
            }
            set {
                this.retiradaField = value;
            }
        }
        
        /// <remarks/>
        public AutorizadosXml[] AutorizadosXml {
            get {
                return this.autorizadosXmlField;
            }
            set {
                this.autorizadosXmlField = value;
            }
        }
        
        /// <remarks/>
        public Produto[] Produto {
            get {
                return this.produtoField;
            }
            set {
                this.produtoField = value;
            }
        }
        
        /// <remarks/>
        public Total Total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
        
        /// <remarks/>
        public Transporte Transporte {
            get {
                return this.transporteField;
            }
            set {
                this.transporteField = value;
            }
        }
        
        /// <remarks/>
        public Cobranca Cobranca {
            get {
                return this.cobrancaField;
            }
            set {
                this.cobrancaField = value;
            }
        }
        
        /// <remarks/>
        public Exportacao Exportacao {
            get {
                return this.exportacaoField;
            }
            set {
                this.exportacaoField = value;
            }
        }
        
        /// <remarks/>
        public Compra Compra {
            get {
                return this.compraField;
            }
            set {
                this.compraField = value;
            }
        }
        
        /// <remarks/>
        public FormaPgto[] FormaPgto {
            get {
                return this.formaPgtoField;
            }
            set {
                this.formaPgtoField = value;
            }
        }
        
        /// <remarks/>
        public string Assinatura {
            get {
                return this.assinaturaField;
            }
            set {
                this.assinaturaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventoCartaCorrecao))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventoCancelamento))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Evento {
        
        private System.DateTime dhRegEventoField;
        
        private int nrNotaField;
        
        private string protocoloField;
        
        private int serieField;
        
        private int orgaoField;
        
        private System.DateTime dhEventoField;
        
        private int tipoEventoField;
        
        private string descEventoField;
        
        private int numSeqEventoField;
        
        private string versaoEventoField;
        
        private string statusField;
        
        /// <remarks/>
        public System.DateTime DhRegEvento {
            get {
                return this.dhRegEventoField;
            }
            set {
                this.dhRegEventoField = value;
            }
        }
        
        /// <remarks/>
        public int NrNota {
            get {
                return this.nrNotaField;
            }
            set {
                this.nrNotaField = value;
            }
        }
        
        /// <remarks/>
        public string Protocolo {
            get {
                return this.protocoloField;
            }
            set {
                this.protocoloField = value;
            }
        }
        
        /// <remarks/>
        public int Serie {
            get {
                return this.serieField;
            }
            set {
                this.serieField = value;
            }
        }
        
        /// <remarks/>
        public int Orgao {
            get {
                return this.orgaoField;
            }
            set {
                this.orgaoField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dhEvento {
            get {
                return this.dhEventoField;
            }
            set {
                this.dhEventoField = value;
            }
        }
        
        /// <remarks/>
        public int TipoEvento {
            get {
                return this.tipoEventoField;
            }
            set {
                this.tipoEventoField = value;
            }
        }
        
        /// <remarks/>
        public string DescEvento {
            get {
                return this.descEventoField;
            }
            set {
                this.descEventoField = value;
            }
        }
        
        /// <remarks/>
        public int NumSeqEvento {
            get {
                return this.numSeqEventoField;
            }
            set {
                this.numSeqEventoField = value;
            }
        }
        
        /// <remarks/>
        public string VersaoEvento {
            get {
                return this.versaoEventoField;
            }
            set {
                this.versaoEventoField = value;
            }
        }
        
        /// <remarks/>
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class EventoCartaCorrecao : Evento {
        
        private int idCartaCorrecaoField;
        
        private int idNotaField;
        
        private string correcaoField;
        
        private string condusoField;
        
        private string xmlEnvioField;
        
        private string xmlRespostaField;
        
        /// <remarks/>
        public int IdCartaCorrecao {
            get {
                return this.idCartaCorrecaoField;
            }
            set {
                this.idCartaCorrecaoField = value;
            }
        }
        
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
        public string Correcao {
            get {
                return this.correcaoField;
            }
            set {
                this.correcaoField = value;
            }
        }
        
        /// <remarks/>
        public string Conduso {
            get {
                return this.condusoField;
            }
            set {
                this.condusoField = value;
            }
        }
        
        /// <remarks/>
        public string XmlEnvio {
            get {
                return this.xmlEnvioField;
            }
            set {
                this.xmlEnvioField = value;
            }
        }
        
        /// <remarks/>
        public string XmlResposta {
            get {
                return this.xmlRespostaField;
            }
            set {
                this.xmlRespostaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class EventoCancelamento : Evento {
        
        private string justificativaField;
        
        private string chaveAcessoField;
        
        /// <remarks/>
        public string Justificativa {
            get {
                return this.justificativaField;
            }
            set {
                this.justificativaField = value;
            }
        }
        
        /// <remarks/>
        public string ChaveAcesso {
            get {
                return this.chaveAcessoField;
            }
            set {
                this.chaveAcessoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVENTO_CCORRECAO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVENTO_CANCELAMENTO))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class EVENTO {
        
        private System.DateTime dHREGEVENTOField;
        
        private int nRNOTAField;
        
        private string pROTOCOLOField;
        
        private int sERIEField;
        
        private int oRGAOField;
        
        private System.DateTime dHEVENTOField;
        
        private int tPEVENTOField;
        
        private string dESCEVENTOField;
        
        private int nSEQEVENTOField;
        
        private string vEREVENTOField;
        
        private string sTATUSField;
        
        /// <remarks/>
        public System.DateTime DHREGEVENTO {
            get {
                return this.dHREGEVENTOField;
            }
            set {
                this.dHREGEVENTOField = value;
            }
        }
        
        /// <remarks/>
        public int NRNOTA {
            get {
                return this.nRNOTAField;
            }
            set {
                this.nRNOTAField = value;
            }
        }
        
        /// <remarks/>
        public string PROTOCOLO {
            get {
                return this.pROTOCOLOField;
            }
            set {
                this.pROTOCOLOField = value;
            }
        }
        
        /// <remarks/>
        public int SERIE {
            get {
                return this.sERIEField;
            }
            set {
                this.sERIEField = value;
            }
        }
        
        /// <remarks/>
        public int ORGAO {
            get {
                return this.oRGAOField;
            }
            set {
                this.oRGAOField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DHEVENTO {
            get {
                return this.dHEVENTOField;
            }
            set {
                this.dHEVENTOField = value;
            }
        }
        
        /// <remarks/>
        public int TPEVENTO {
            get {
                return this.tPEVENTOField;
            }
            set {
                this.tPEVENTOField = value;
            }
        }
        
        /// <remarks/>
        public string DESCEVENTO {
            get {
                return this.dESCEVENTOField;
            }
            set {
                this.dESCEVENTOField = value;
            }
        }
        
        /// <remarks/>
        public int NSEQEVENTO {
            get {
                return this.nSEQEVENTOField;
            }
            set {
                this.nSEQEVENTOField = value;
            }
        }
        
        /// <remarks/>
        public string VEREVENTO {
            get {
                return this.vEREVENTOField;
            }
            set {
                this.vEREVENTOField = value;
            }
        }
        
        /// <remarks/>
        public string STATUS {
            get {
                return this.sTATUSField;
            }
            set {
                this.sTATUSField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class EVENTO_CCORRECAO : EVENTO {
        
        private int iDCARTACORRECAOField;
        
        private int iDNOTAField;
        
        private string cORRECAOField;
        
        private string cONDUSOField;
        
        private string xML_ENVIOField;
        
        private string xML_RESPOSTAField;
        
        /// <remarks/>
        public int IDCARTACORRECAO {
            get {
                return this.iDCARTACORRECAOField;
            }
            set {
                this.iDCARTACORRECAOField = value;
            }
        }
        
        /// <remarks/>
        public int IDNOTA {
            get {
                return this.iDNOTAField;
            }
            set {
                this.iDNOTAField = value;
            }
        }
        
        /// <remarks/>
        public string CORRECAO {
            get {
                return this.cORRECAOField;
            }
            set {
                this.cORRECAOField = value;
            }
        }
        
        /// <remarks/>
        public string CONDUSO {
            get {
                return this.cONDUSOField;
            }
            set {
                this.cONDUSOField = value;
            }
        }
        
        /// <remarks/>
        public string XML_ENVIO {
            get {
                return this.xML_ENVIOField;
            }
            set {
                this.xML_ENVIOField = value;
            }
        }
        
        /// <remarks/>
        public string XML_RESPOSTA {
            get {
                return this.xML_RESPOSTAField;
            }
            set {
                this.xML_RESPOSTAField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class EVENTO_CANCELAMENTO : EVENTO {
        
        private string jUSTIFICATIVAField;
        
        /// <remarks/>
        public string JUSTIFICATIVA {
            get {
                return this.jUSTIFICATIVAField;
            }
            set {
                this.jUSTIFICATIVAField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenInutilizadas {
        
        private string numero_notaField;
        
        private string nr_protocoloField;
        
        private System.DateTime dhmovtoField;
        
        /// <remarks/>
        public string numero_nota {
            get {
                return this.numero_notaField;
            }
            set {
                this.numero_notaField = value;
            }
        }
        
        /// <remarks/>
        public string nr_protocolo {
            get {
                return this.nr_protocoloField;
            }
            set {
                this.nr_protocoloField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dhmovto {
            get {
                return this.dhmovtoField;
            }
            set {
                this.dhmovtoField = value;
            }
        }
    }
}

#pragma warning disable 1591

using DRABERIX.NFe2;
namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class PACOTEENVIO {
        
        private NOTA notaField;
        
        private DADOSPRODUTO[] dadosProdutoField;
        
        private DUPLICATA[] duplicataField;
        
        private FATURA faturaField;
        
        private DESTINATARIO destinatarioField;
        
        private TRANSPORTADORA transportadoraField;
        
        private TOTAL totalField;
        
        private REFNF refNFField;
        
        private REFECF refECFField;
        
        private RETIRADA retiradaField;
        
        private EMITENTE emitenteField;
        
        private ENTREGA entregaField;
        
        private string assinaturaField;
        
        /// <remarks/>
        public NOTA Nota {
            get {
                return this.notaField;
            }
            set {
                this.notaField = value;
            }
        }
        
        /// <remarks/>
        public DADOSPRODUTO[] DadosProduto {
            get {
                return this.dadosProdutoField;
            }
            set {
                this.dadosProdutoField = value;
            }
        }
        
        /// <remarks/>
        public DUPLICATA[] Duplicata {
            get {
                return this.duplicataField;
            }
            set {
                this.duplicataField = value;
            }
        }
        
        /// <remarks/>
        public FATURA Fatura {
            get {
                return this.faturaField;
            }
            set {
                this.faturaField = value;
            }
        }
        
        /// <remarks/>
        public DESTINATARIO Destinatario {
            get {
                return this.destinatarioField;
            }
            set {
                this.destinatarioField = value;
            }
        }
        
        /// <remarks/>
        public TRANSPORTADORA Transportadora {
            get {
                return this.transportadoraField;
            }
            set {
                this.transportadoraField = value;
            }
        }
        
        /// <remarks/>
        public TOTAL Total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
        
        /// <remarks/>
        public REFNF RefNF {
            get {
                return this.refNFField;
            }
            set {
                this.refNFField = value;
            }
        }
        
        /// <remarks/>
        public REFECF RefECF {
            get {
                return this.refECFField;
            }
            set {
                this.refECFField = value;
            }
        }
        
        /// <remarks/>
        public RETIRADA Retirada {
            get {
                return this.retiradaField;
            }
            set {
                this.retiradaField = value;
            }
        }
        
        /// <remarks/>
        public EMITENTE Emitente {
            get {
                return this.emitenteField;
            }
            set {
                this.emitenteField = value;
            }
        }
        
        /// <remarks/>
        public ENTREGA Entrega {
            get {
                return this.entregaField;
            }
            set {
                this.entregaField = value;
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class NOTA {
        
        private int iDNOTAField;
        
        private int nRNOTAField;
        
        private int nRSERIEField;
        
        private System.DateTime dTEMISSAOField;
        
        private System.DateTime dTMOVTOField;
        
        private System.DateTime hRMOVTOField;
        
        private string tIPOESField;
        
        private string fINALIDADEField;
        
        private string oBSField;
        
        private int cODSTATUSNFEField;
        
        private string rECIBOField;
        
        private string nRPROTOCOLField;
        
        private string cHAVEACESSOField;
        
        private string mODELOField;
        
        private string nATUREZAField;
        
        private string tIPOEMISSAOField;
        
        private int iNDICEPAGAMENTOField;
        
        private string tIPONOTAField;
        
        private string aMBIENTEField;
        
        private string iNFOADICField;
        
        private string iNFOADICFISCOField;
        
        private bsREBOQUES rEBOQUESField;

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
        public int NRNOTA {
            get {
                return this.nRNOTAField;
            }
            set {
                this.nRNOTAField = value;
            }
        }
        
        /// <remarks/>
        public int NRSERIE {
            get {
                return this.nRSERIEField;
            }
            set {
                this.nRSERIEField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DTEMISSAO {
            get {
                return this.dTEMISSAOField;
            }
            set {
                this.dTEMISSAOField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DTMOVTO {
            get {
                return this.dTMOVTOField;
            }
            set {
                this.dTMOVTOField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime HRMOVTO {
            get {
                return this.hRMOVTOField;
            }
            set {
                this.hRMOVTOField = value;
            }
        }
        
        /// <remarks/>
        public string TIPOES {
            get {
                return this.tIPOESField;
            }
            set {
                this.tIPOESField = value;
            }
        }
        
        /// <remarks/>
        public string FINALIDADE {
            get {
                return this.fINALIDADEField;
            }
            set {
                this.fINALIDADEField = value;
            }
        }
        
        /// <remarks/>
        public string OBS {
            get {
                return this.oBSField;
            }
            set {
                this.oBSField = value;
            }
        }
        
        /// <remarks/>
        public int CODSTATUSNFE {
            get {
                return this.cODSTATUSNFEField;
            }
            set {
                this.cODSTATUSNFEField = value;
            }
        }
        
        /// <remarks/>
        public string RECIBO {
            get {
                return this.rECIBOField;
            }
            set {
                this.rECIBOField = value;
            }
        }
        
        /// <remarks/>
        public string NRPROTOCOL {
            get {
                return this.nRPROTOCOLField;
            }
            set {
                this.nRPROTOCOLField = value;
            }
        }
        
        /// <remarks/>
        public string CHAVEACESSO {
            get {
                return this.cHAVEACESSOField;
            }
            set {
                this.cHAVEACESSOField = value;
            }
        }
        
        /// <remarks/>
        public string MODELO {
            get {
                return this.mODELOField;
            }
            set {
                this.mODELOField = value;
            }
        }
        
        /// <remarks/>
        public string NATUREZA {
            get {
                return this.nATUREZAField;
            }
            set {
                this.nATUREZAField = value;
            }
        }
        
        /// <remarks/>
        public string TIPOEMISSAO {
            get {
                return this.tIPOEMISSAOField;
            }
            set {
                this.tIPOEMISSAOField = value;
            }
        }
        
        /// <remarks/>
        public int INDICEPAGAMENTO {
            get {
                return this.iNDICEPAGAMENTOField;
            }
            set {
                this.iNDICEPAGAMENTOField = value;
            }
        }
        
        /// <remarks/>
        public string TIPONOTA {
            get {
                return this.tIPONOTAField;
            }
            set {
                this.tIPONOTAField = value;
            }
        }
        
        /// <remarks/>
        public string AMBIENTE {
            get {
                return this.aMBIENTEField;
            }
            set {
                this.aMBIENTEField = value;
            }
        }
        
        /// <remarks/>
        public string INFOADIC {
            get {
                return this.iNFOADICField;
            }
            set {
                this.iNFOADICField = value;
            }
        }
        
        /// <remarks/>
        public string INFOADICFISCO {
            get {
                return this.iNFOADICFISCOField;
            }
            set {
                this.iNFOADICFISCOField = value;
            }
        }
        
        /// <remarks/>
        public bsREBOQUES REBOQUES {
            get {
                return this.rEBOQUESField;
            }
            set {
                this.rEBOQUESField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class bsREBOQUES : mdlCrud {
        
        private REBOQUE[] tabField;

        /// <remarks/>
        public REBOQUE[] Tab {
            get {
                return this.tabField;
            }
            set {
                this.tabField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class REBOQUE {
        
        private int iDREBOQUEField;
        
        private int iDNOTAField;
        
        private string pLACAField;
        
        private string ufField;
        
        private string rNTCField;
        
        private string vAGAOField;
        
        private string bALSAField;

        /// <remarks/>
        public int IDREBOQUE {
            get {
                return this.iDREBOQUEField;
            }
            set {
                this.iDREBOQUEField = value;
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
        public string PLACA {
            get {
                return this.pLACAField;
            }
            set {
                this.pLACAField = value;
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
        public string RNTC {
            get {
                return this.rNTCField;
            }
            set {
                this.rNTCField = value;
            }
        }
        
        /// <remarks/>
        public string VAGAO {
            get {
                return this.vAGAOField;
            }
            set {
                this.vAGAOField = value;
            }
        }
        
        /// <remarks/>
        public string BALSA {
            get {
                return this.bALSAField;
            }
            set {
                this.bALSAField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DADOSCADASTRO {
        
        private int rESP_CODSTATUSField;
        
        private string rESP_MOTIVOField;
        
        private string cONS_UFField;
        
        private string cONS_IEField;
        
        private string cONS_CNPJField;
        
        private string cONS_CPFField;
        
        private System.DateTime rESP_DHPROCESSField;
        
        private string rESP_UF_ATENDEUField;
        
        private string rESP_INFOCADField;
        
        private string rESP_IEField;
        
        private string rESP_CNPJField;
        
        private string rESP_CPFField;
        
        private string rESP_UFField;
        
        private string rESP_SITUACAOField;
        
        private string rESP_NOMEField;
        
        private string rESP_FANTASIAField;
        
        private string rESP_REGIMEAPURACAOField;
        
        private string rESP_CNAEField;
        
        private string rESP_INICIOATIVIDADEField;
        
        private string rESP_ULTIMAMODIFICAOField;
        
        private string rESP_LOGRADOUROField;
        
        private string rESP_NUMEROField;
        
        private string rESP_COMPLEMENTOField;
        
        private string rESP_BAIRROField;
        
        private string rESP_CODIGBEMUNField;
        
        private string rESP_MUNICIPIOField;
        
        private string rESP_CEPField;

        /// <remarks/>
        public int RESP_CODSTATUS {
            get {
                return this.rESP_CODSTATUSField;
            }
            set {
                this.rESP_CODSTATUSField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_MOTIVO {
            get {
                return this.rESP_MOTIVOField;
            }
            set {
                this.rESP_MOTIVOField = value;
            }
        }
        
        /// <remarks/>
        public string CONS_UF {
            get {
                return this.cONS_UFField;
            }
            set {
                this.cONS_UFField = value;
            }
        }
        
        /// <remarks/>
        public string CONS_IE {
            get {
                return this.cONS_IEField;
            }
            set {
                this.cONS_IEField = value;
            }
        }
        
        /// <remarks/>
        public string CONS_CNPJ {
            get {
                return this.cONS_CNPJField;
            }
            set {
                this.cONS_CNPJField = value;
            }
        }
        
        /// <remarks/>
        public string CONS_CPF {
            get {
                return this.cONS_CPFField;
            }
            set {
                this.cONS_CPFField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime RESP_DHPROCESS {
            get {
                return this.rESP_DHPROCESSField;
            }
            set {
                this.rESP_DHPROCESSField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_UF_ATENDEU {
            get {
                return this.rESP_UF_ATENDEUField;
            }
            set {
                this.rESP_UF_ATENDEUField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_INFOCAD {
            get {
                return this.rESP_INFOCADField;
            }
            set {
                this.rESP_INFOCADField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_IE {
            get {
                return this.rESP_IEField;
            }
            set {
                this.rESP_IEField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_CNPJ {
            get {
                return this.rESP_CNPJField;
            }
            set {
                this.rESP_CNPJField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_CPF {
            get {
                return this.rESP_CPFField;
            }
            set {
                this.rESP_CPFField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_UF {
            get {
                return this.rESP_UFField;
            }
            set {
                this.rESP_UFField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_SITUACAO {
            get {
                return this.rESP_SITUACAOField;
            }
            set {
                this.rESP_SITUACAOField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_NOME {
            get {
                return this.rESP_NOMEField;
            }
            set {
                this.rESP_NOMEField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_FANTASIA {
            get {
                return this.rESP_FANTASIAField;
            }
            set {
                this.rESP_FANTASIAField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_REGIMEAPURACAO {
            get {
                return this.rESP_REGIMEAPURACAOField;
            }
            set {
                this.rESP_REGIMEAPURACAOField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_CNAE {
            get {
                return this.rESP_CNAEField;
            }
            set {
                this.rESP_CNAEField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_INICIOATIVIDADE {
            get {
                return this.rESP_INICIOATIVIDADEField;
            }
            set {
                this.rESP_INICIOATIVIDADEField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_ULTIMAMODIFICAO {
            get {
                return this.rESP_ULTIMAMODIFICAOField;
            }
            set {
                this.rESP_ULTIMAMODIFICAOField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_LOGRADOURO {
            get {
                return this.rESP_LOGRADOUROField;
            }
            set {
                this.rESP_LOGRADOUROField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_NUMERO {
            get {
                return this.rESP_NUMEROField;
            }
            set {
                this.rESP_NUMEROField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_COMPLEMENTO {
            get {
                return this.rESP_COMPLEMENTOField;
            }
            set {
                this.rESP_COMPLEMENTOField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_BAIRRO {
            get {
                return this.rESP_BAIRROField;
            }
            set {
                this.rESP_BAIRROField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_CODIGBEMUN {
            get {
                return this.rESP_CODIGBEMUNField;
            }
            set {
                this.rESP_CODIGBEMUNField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_MUNICIPIO {
            get {
                return this.rESP_MUNICIPIOField;
            }
            set {
                this.rESP_MUNICIPIOField = value;
            }
        }
        
        /// <remarks/>
        public string RESP_CEP {
            get {
                return this.rESP_CEPField;
            }
            set {
                this.rESP_CEPField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosNFe {
        
        private string numero_notaField;
        
        private string chave_acessoField;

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
        public string chave_acesso {
            get {
                return this.chave_acessoField;
            }
            set {
                this.chave_acessoField = value;
            }
        }

    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Impostos  {
        
        private string cFOPField;
        
        private decimal pIS_VlrBCField;
        
        private decimal pIS_AliquotaField;
        
        private decimal pIS_VlrField;
        
        private decimal pIS_QtdeVendidaField;
        
        private decimal pIS_AliquotaVlrField;
        
        private string pIS_CodigoSituacaoTributariaField;
        
        private decimal cOFINS_VlrBCField;
        
        private decimal cOFINS_AliquotaField;
        
        private decimal cOFINS_VlrField;
        
        private decimal cOFINS_QtdeVendidaField;
        
        private decimal cOFINS_AliquotaVlrField;
        
        private string cOFINS_CodigoSituacaoTributariaField;
        
        private decimal iI_VlrField;
        
        private decimal iI_VlrDespesasAduaneirasField;
        
        private decimal iI_VlrIOFField;
        
        private decimal iI_VlrBCField;
        
        private EnmISSQN_CodigoListaServicos iSS_cListaServicosField;
        
        private EnmSituacaoTributariaISSQN iSS_cSituacaoTributariaField;
        
        private decimal iSS_AliquotaField;
        
        private decimal iSS_VlrField;
        
        private decimal iSS_VlrBCField;
        
        private int iSS_codigoMunicipioFatoGeradorField;
        
        private string iSS_ItemListaServicosField;
        
        private Enm_CodigoSituacaoTributaria_IPI iPI_CodigoSituacaoTributariaField;
        
        private decimal iPI_AliquotaField;
        
        private decimal iPI_QtdeUnidadeField;
        
        private decimal iPI_VlrField;
        
        private decimal iPI_VlrUnidadeField;
        
        private string iPI_ClasseEnquadramentoField;
        
        private string iPI_CodEnquadramentoLegalField;
        
        private string iPI_CodSeloControleField;
        
        private string iPI_QtdeSeloControleField;
        
        private Enm_MotivoDesoneracaoICMS iCMS_MotivoDesoneracaoField;
        
        private EnmICMS_CodigosTributacaoICMS iCMS_CodigoTributacaoICMSPartField;
        
        private EnmICMS_ModalidadeBaseCalculoICMS iCMS_ModalidadeBaseCalculoField;
        
        private EnmICMS_ModalidadeBaseCalculoICMSSubTrib iCMS_ModalidadeBaseCalculoSubTribField;
        
        private EnmOrigemMercadoria iCMS_OrigemMercadoriaField;
        
        private decimal aliquotaCalculoCreditoSimplesNacionalField;
        
        private decimal iCMS_AliquotaField;
        
        private decimal iCMS_Aliquota_STField;
        
        private decimal iCMS_PctDeterminacaoValorBCField;
        
        private decimal iCMS_PctMargemValorAdicionadoField;
        
        private decimal iCMS_PctReducaoBCField;
        
        private decimal iCMS_PctReducaoBC_STField;
        
        private decimal iCMS_SN_VlrCreditoField;
        
        private decimal iCMS_VlrField;
        
        private decimal iCMS_Vlr_STField;
        
        private decimal iCMS_Vlr_ST_RetidoField;
        
        private decimal iCMS_Vlr_ST_UFField;
        
        private decimal iCMS_VlrBC_ST_UFField;
        
        private decimal iCMS_VlrBCField;
        
        private decimal iCMS_VlrBC_STField;
        
        private decimal iCMS_VlrBC_ST_RetidoField;
        
        private string iCMS_SitTribField;
        
        private string iCMS_UF_STField;
        
        /// <remarks/>
        public string CFOP {
            get {
                return this.cFOPField;
            }
            set {
                this.cFOPField = value;
            }
        }
        
        /// <remarks/>
        public decimal PIS_VlrBC {
            get {
                return this.pIS_VlrBCField;
            }
            set {
                this.pIS_VlrBCField = value;
            }
        }
        
        /// <remarks/>
        public decimal PIS_Aliquota {
            get {
                return this.pIS_AliquotaField;
            }
            set {
                this.pIS_AliquotaField = value;
            }
        }
        
        /// <remarks/>
        public decimal PIS_Vlr {
            get {
                return this.pIS_VlrField;
            }
            set {
                this.pIS_VlrField = value;
            }
        }
        
        /// <remarks/>
        public decimal PIS_QtdeVendida {
            get {
                return this.pIS_QtdeVendidaField;
            }
            set {
                this.pIS_QtdeVendidaField = value;
            }
        }
        
        /// <remarks/>
        public decimal PIS_AliquotaVlr {
            get {
                return this.pIS_AliquotaVlrField;
            }
            set {
                this.pIS_AliquotaVlrField = value;
            }
        }
        
        /// <remarks/>
        public string PIS_CodigoSituacaoTributaria {
            get {
                return this.pIS_CodigoSituacaoTributariaField;
            }
            set {
                this.pIS_CodigoSituacaoTributariaField = value;
            }
        }
        
        /// <remarks/>
        public decimal COFINS_VlrBC {
            get {
                return this.cOFINS_VlrBCField;
            }
            set {
                this.cOFINS_VlrBCField = value;
            }
        }
        
        /// <remarks/>
        public decimal COFINS_Aliquota {
            get {
                return this.cOFINS_AliquotaField;
            }
            set {
                this.cOFINS_AliquotaField = value;
            }
        }
        
        /// <remarks/>
        public decimal COFINS_Vlr {
            get {
                return this.cOFINS_VlrField;
            }
            set {
                this.cOFINS_VlrField = value;
            }
        }
        
        /// <remarks/>
        public decimal COFINS_QtdeVendida {
            get {
                return this.cOFINS_QtdeVendidaField;
            }
            set {
                this.cOFINS_QtdeVendidaField = value;
            }
        }
        
        /// <remarks/>
        public decimal COFINS_AliquotaVlr {
            get {
                return this.cOFINS_AliquotaVlrField;
            }
            set {
                this.cOFINS_AliquotaVlrField = value;
            }
        }
        
        /// <remarks/>
        public string COFINS_CodigoSituacaoTributaria {
            get {
                return this.cOFINS_CodigoSituacaoTributariaField;
            }
            set {
                this.cOFINS_CodigoSituacaoTributariaField = value;
            }
        }
        
        /// <remarks/>
        public decimal II_Vlr {
            get {
                return this.iI_VlrField;
            }
            set {
                this.iI_VlrField = value;
            }
        }
        
        /// <remarks/>
        public decimal II_VlrDespesasAduaneiras {
            get {
                return this.iI_VlrDespesasAduaneirasField;
            }
            set {
                this.iI_VlrDespesasAduaneirasField = value;
            }
        }
        
        /// <remarks/>
        public decimal II_VlrIOF {
            get {
                return this.iI_VlrIOFField;
            }
            set {
                this.iI_VlrIOFField = value;
            }
        }
        
        /// <remarks/>
        public decimal II_VlrBC {
            get {
                return this.iI_VlrBCField;
            }
            set {
                this.iI_VlrBCField = value;
            }
        }
        
        /// <remarks/>
        public EnmISSQN_CodigoListaServicos ISS_cListaServicos {
            get {
                return this.iSS_cListaServicosField;
            }
            set {
                this.iSS_cListaServicosField = value;
            }
        }
        
        /// <remarks/>
        public EnmSituacaoTributariaISSQN ISS_cSituacaoTributaria {
            get {
                return this.iSS_cSituacaoTributariaField;
            }
            set {
                this.iSS_cSituacaoTributariaField = value;
            }
        }
        
        /// <remarks/>
        public decimal ISS_Aliquota {
            get {
                return this.iSS_AliquotaField;
            }
            set {
                this.iSS_AliquotaField = value;
            }
        }
        
        /// <remarks/>
        public decimal ISS_Vlr {
            get {
                return this.iSS_VlrField;
            }
            set {
                this.iSS_VlrField = value;
            }
        }
        
        /// <remarks/>
        public decimal ISS_VlrBC {
            get {
                return this.iSS_VlrBCField;
            }
            set {
                this.iSS_VlrBCField = value;
            }
        }
        
        /// <remarks/>
        public int ISS_codigoMunicipioFatoGerador {
            get {
                return this.iSS_codigoMunicipioFatoGeradorField;
            }
            set {
                this.iSS_codigoMunicipioFatoGeradorField = value;
            }
        }
        
        /// <remarks/>
        public string ISS_ItemListaServicos {
            get {
                return this.iSS_ItemListaServicosField;
            }
            set {
                this.iSS_ItemListaServicosField = value;
            }
        }
        
        /// <remarks/>
        public Enm_CodigoSituacaoTributaria_IPI IPI_CodigoSituacaoTributaria {
            get {
                return this.iPI_CodigoSituacaoTributariaField;
            }
            set {
                this.iPI_CodigoSituacaoTributariaField = value;
            }
        }
        
        /// <remarks/>
        public decimal IPI_Aliquota {
            get {
                return this.iPI_AliquotaField;
            }
            set {
                this.iPI_AliquotaField = value;
            }
        }
        
        /// <remarks/>
        public decimal IPI_QtdeUnidade {
            get {
                return this.iPI_QtdeUnidadeField;
            }
            set {
                this.iPI_QtdeUnidadeField = value;
            }
        }
        
        /// <remarks/>
        public decimal IPI_Vlr {
            get {
                return this.iPI_VlrField;
            }
            set {
                this.iPI_VlrField = value;
            }
        }
        
        /// <remarks/>
        public decimal IPI_VlrUnidade {
            get {
                return this.iPI_VlrUnidadeField;
            }
            set {
                this.iPI_VlrUnidadeField = value;
            }
        }
        
        /// <remarks/>
        public string IPI_ClasseEnquadramento {
            get {
                return this.iPI_ClasseEnquadramentoField;
            }
            set {
                this.iPI_ClasseEnquadramentoField = value;
            }
        }
        
        /// <remarks/>
        public string IPI_CodEnquadramentoLegal {
            get {
                return this.iPI_CodEnquadramentoLegalField;
            }
            set {
                this.iPI_CodEnquadramentoLegalField = value;
            }
        }
        
        /// <remarks/>
        public string IPI_CodSeloControle {
            get {
                return this.iPI_CodSeloControleField;
            }
            set {
                this.iPI_CodSeloControleField = value;
            }
        }
        
        /// <remarks/>
        public string IPI_QtdeSeloControle {
            get {
                return this.iPI_QtdeSeloControleField;
            }
            set {
                this.iPI_QtdeSeloControleField = value;
            }
        }
        
        /// <remarks/>
        public Enm_MotivoDesoneracaoICMS ICMS_MotivoDesoneracao {
            get {
                return this.iCMS_MotivoDesoneracaoField;
            }
            set {
                this.iCMS_MotivoDesoneracaoField = value;
            }
        }
        
        /// <remarks/>
        public EnmICMS_CodigosTributacaoICMS ICMS_CodigoTributacaoICMSPart {
            get {
                return this.iCMS_CodigoTributacaoICMSPartField;
            }
            set {
                this.iCMS_CodigoTributacaoICMSPartField = value;
            }
        }
        
        /// <remarks/>
        public EnmICMS_ModalidadeBaseCalculoICMS ICMS_ModalidadeBaseCalculo {
            get {
                return this.iCMS_ModalidadeBaseCalculoField;
            }
            set {
                this.iCMS_ModalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public EnmICMS_ModalidadeBaseCalculoICMSSubTrib ICMS_ModalidadeBaseCalculoSubTrib {
            get {
                return this.iCMS_ModalidadeBaseCalculoSubTribField;
            }
            set {
                this.iCMS_ModalidadeBaseCalculoSubTribField = value;
            }
        }
        
        /// <remarks/>
        public EnmOrigemMercadoria ICMS_OrigemMercadoria {
            get {
                return this.iCMS_OrigemMercadoriaField;
            }
            set {
                this.iCMS_OrigemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public decimal AliquotaCalculoCreditoSimplesNacional {
            get {
                return this.aliquotaCalculoCreditoSimplesNacionalField;
            }
            set {
                this.aliquotaCalculoCreditoSimplesNacionalField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_Aliquota {
            get {
                return this.iCMS_AliquotaField;
            }
            set {
                this.iCMS_AliquotaField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_Aliquota_ST {
            get {
                return this.iCMS_Aliquota_STField;
            }
            set {
                this.iCMS_Aliquota_STField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_PctDeterminacaoValorBC {
            get {
                return this.iCMS_PctDeterminacaoValorBCField;
            }
            set {
                this.iCMS_PctDeterminacaoValorBCField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_PctMargemValorAdicionado {
            get {
                return this.iCMS_PctMargemValorAdicionadoField;
            }
            set {
                this.iCMS_PctMargemValorAdicionadoField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_PctReducaoBC {
            get {
                return this.iCMS_PctReducaoBCField;
            }
            set {
                this.iCMS_PctReducaoBCField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_PctReducaoBC_ST {
            get {
                return this.iCMS_PctReducaoBC_STField;
            }
            set {
                this.iCMS_PctReducaoBC_STField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_SN_VlrCredito {
            get {
                return this.iCMS_SN_VlrCreditoField;
            }
            set {
                this.iCMS_SN_VlrCreditoField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_Vlr {
            get {
                return this.iCMS_VlrField;
            }
            set {
                this.iCMS_VlrField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_Vlr_ST {
            get {
                return this.iCMS_Vlr_STField;
            }
            set {
                this.iCMS_Vlr_STField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_Vlr_ST_Retido {
            get {
                return this.iCMS_Vlr_ST_RetidoField;
            }
            set {
                this.iCMS_Vlr_ST_RetidoField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_Vlr_ST_UF {
            get {
                return this.iCMS_Vlr_ST_UFField;
            }
            set {
                this.iCMS_Vlr_ST_UFField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_VlrBC_ST_UF {
            get {
                return this.iCMS_VlrBC_ST_UFField;
            }
            set {
                this.iCMS_VlrBC_ST_UFField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_VlrBC {
            get {
                return this.iCMS_VlrBCField;
            }
            set {
                this.iCMS_VlrBCField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_VlrBC_ST {
            get {
                return this.iCMS_VlrBC_STField;
            }
            set {
                this.iCMS_VlrBC_STField = value;
            }
        }
        
        /// <remarks/>
        public decimal ICMS_VlrBC_ST_Retido {
            get {
                return this.iCMS_VlrBC_ST_RetidoField;
            }
            set {
                this.iCMS_VlrBC_ST_RetidoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_SitTrib {
            get {
                return this.iCMS_SitTribField;
            }
            set {
                this.iCMS_SitTribField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_UF_ST {
            get {
                return this.iCMS_UF_STField;
            }
            set {
                this.iCMS_UF_STField = value;
            }
        }
    }
}

#pragma warning restore 1591

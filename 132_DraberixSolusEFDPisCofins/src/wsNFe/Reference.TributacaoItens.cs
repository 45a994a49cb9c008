#pragma warning disable 1591

namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class TRIBUTACAO_PIS_COFINS {
        
        private string cSTField;
        
        private decimal bASE_CALCULOField;
        
        private decimal aLIQUOTA_PERCENTUALField;
        
        private decimal vALORField;
        
        private decimal qTDE_VENDIDAField;
        
        private decimal aLIQUOTA_VALORField;
        
        /// <remarks/>
        public string CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }
        
        /// <remarks/>
        public decimal BASE_CALCULO {
            get {
                return this.bASE_CALCULOField;
            }
            set {
                this.bASE_CALCULOField = value;
            }
        }
        
        /// <remarks/>
        public decimal ALIQUOTA_PERCENTUAL {
            get {
                return this.aLIQUOTA_PERCENTUALField;
            }
            set {
                this.aLIQUOTA_PERCENTUALField = value;
            }
        }
        
        /// <remarks/>
        public decimal VALOR {
            get {
                return this.vALORField;
            }
            set {
                this.vALORField = value;
            }
        }
        
        /// <remarks/>
        public decimal QTDE_VENDIDA {
            get {
                return this.qTDE_VENDIDAField;
            }
            set {
                this.qTDE_VENDIDAField = value;
            }
        }
        
        /// <remarks/>
        public decimal ALIQUOTA_VALOR {
            get {
                return this.aLIQUOTA_VALORField;
            }
            set {
                this.aLIQUOTA_VALORField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class TRIBUTACAO_IMPORTACAO {
        
        private decimal vLRBASECALCULOField;
        
        private decimal vLRDESPADUANEIRASField;
        
        private decimal vLRIMPOSTOIMPORTACAOField;
        
        private decimal vLRIMPOPFINANCEIRASField;
        
        /// <remarks/>
        public decimal VLRBASECALCULO {
            get {
                return this.vLRBASECALCULOField;
            }
            set {
                this.vLRBASECALCULOField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRDESPADUANEIRAS {
            get {
                return this.vLRDESPADUANEIRASField;
            }
            set {
                this.vLRDESPADUANEIRASField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRIMPOSTOIMPORTACAO {
            get {
                return this.vLRIMPOSTOIMPORTACAOField;
            }
            set {
                this.vLRIMPOSTOIMPORTACAOField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRIMPOPFINANCEIRAS {
            get {
                return this.vLRIMPOPFINANCEIRASField;
            }
            set {
                this.vLRIMPOPFINANCEIRASField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class TRIBUTACAO {
        
        private int iDITEMField;
        
        private int oRIGEMField;
        
        private int cSTField;
        
        private int mODALIDADEField;
        
        private decimal bASEICMSField;
        
        private decimal bASESTField;
        
        private decimal bASEIPIField;
        
        private decimal bASEISSField;
        
        private decimal aLIQICMSField;
        
        private decimal aLIQSTField;
        
        private decimal aLIQIPIField;
        
        private decimal aLIQISSField;
        
        private decimal vLRICMSField;
        
        private decimal vLRSTField;
        
        private decimal vLRIPIField;
        
        private decimal vLRISSField;
        
        private decimal pERCREDBASEICMSField;
        
        private int mODALIDADESTField;
        
        private decimal pERCMARGVLRADICSTField;
        
        private decimal pERCREDBASESTField;
        
        private string cODSELOCONTROLEField;
        
        private int qTDESELOCONTROLEField;
        
        private string cLASSEENQUADField;
        
        private string cODENQUADField;
        
        private string cNPJPRODUTORField;
        
        private string tIPOCALCIPIField;
        
        private decimal vLRUNPADRAOIPIField;
        
        private decimal qTDEUNPADRAOIPIField;
        
        private int sITTRIBIPIField;
        
        private string uF_DEVIDO_ICMSSTField;
        
        private decimal pERCBCOPERPROPRIAField;
        
        private decimal bASEICMSRETField;
        
        private decimal vLRICMSRETField;
        
        private int mOTIVODESONERACAOField;
        
        private decimal bASEICMSSTUFDESTINOField;
        
        private decimal vLRICMSSTUFDESTINOField;
        
        private decimal pERCCREDITOSNField;
        
        private decimal vLRCREDITOSNField;
        
        private int cSTPARTILHAField;
        
        private TRIBUTACAO_IMPORTACAO iMPORTACAOField;
        
        private TRIBUTACAO_PIS_COFINS pISField;
        
        private TRIBUTACAO_PIS_COFINS cOFINSField;
        
        /// <remarks/>
        public int IDITEM {
            get {
                return this.iDITEMField;
            }
            set {
                this.iDITEMField = value;
            }
        }
        
        /// <remarks/>
        public int ORIGEM {
            get {
                return this.oRIGEMField;
            }
            set {
                this.oRIGEMField = value;
            }
        }
        
        /// <remarks/>
        public int CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }
        
        /// <remarks/>
        public int MODALIDADE {
            get {
                return this.mODALIDADEField;
            }
            set {
                this.mODALIDADEField = value;
            }
        }
        
        /// <remarks/>
        public decimal BASEICMS {
            get {
                return this.bASEICMSField;
            }
            set {
                this.bASEICMSField = value;
            }
        }
        
        /// <remarks/>
        public decimal BASEST {
            get {
                return this.bASESTField;
            }
            set {
                this.bASESTField = value;
            }
        }
        
        /// <remarks/>
        public decimal BASEIPI {
            get {
                return this.bASEIPIField;
            }
            set {
                this.bASEIPIField = value;
            }
        }
        
        /// <remarks/>
        public decimal BASEISS {
            get {
                return this.bASEISSField;
            }
            set {
                this.bASEISSField = value;
            }
        }
        
        /// <remarks/>
        public decimal ALIQICMS {
            get {
                return this.aLIQICMSField;
            }
            set {
                this.aLIQICMSField = value;
            }
        }
        
        /// <remarks/>
        public decimal ALIQST {
            get {
                return this.aLIQSTField;
            }
            set {
                this.aLIQSTField = value;
            }
        }
        
        /// <remarks/>
        public decimal ALIQIPI {
            get {
                return this.aLIQIPIField;
            }
            set {
                this.aLIQIPIField = value;
            }
        }
        
        /// <remarks/>
        public decimal ALIQISS {
            get {
                return this.aLIQISSField;
            }
            set {
                this.aLIQISSField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRICMS {
            get {
                return this.vLRICMSField;
            }
            set {
                this.vLRICMSField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRST {
            get {
                return this.vLRSTField;
            }
            set {
                this.vLRSTField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRIPI {
            get {
                return this.vLRIPIField;
            }
            set {
                this.vLRIPIField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRISS {
            get {
                return this.vLRISSField;
            }
            set {
                this.vLRISSField = value;
            }
        }
        
        /// <remarks/>
        public decimal PERCREDBASEICMS {
            get {
                return this.pERCREDBASEICMSField;
            }
            set {
                this.pERCREDBASEICMSField = value;
            }
        }
        
        /// <remarks/>
        public int MODALIDADEST {
            get {
                return this.mODALIDADESTField;
            }
            set {
                this.mODALIDADESTField = value;
            }
        }
        
        /// <remarks/>
        public decimal PERCMARGVLRADICST {
            get {
                return this.pERCMARGVLRADICSTField;
            }
            set {
                this.pERCMARGVLRADICSTField = value;
            }
        }
        
        /// <remarks/>
        public decimal PERCREDBASEST {
            get {
                return this.pERCREDBASESTField;
            }
            set {
                this.pERCREDBASESTField = value;
            }
        }
        
        /// <remarks/>
        public string CODSELOCONTROLE {
            get {
                return this.cODSELOCONTROLEField;
            }
            set {
                this.cODSELOCONTROLEField = value;
            }
        }
        
        /// <remarks/>
        public int QTDESELOCONTROLE {
            get {
                return this.qTDESELOCONTROLEField;
            }
            set {
                this.qTDESELOCONTROLEField = value;
            }
        }
        
        /// <remarks/>
        public string CLASSEENQUAD {
            get {
                return this.cLASSEENQUADField;
            }
            set {
                this.cLASSEENQUADField = value;
            }
        }
        
        /// <remarks/>
        public string CODENQUAD {
            get {
                return this.cODENQUADField;
            }
            set {
                this.cODENQUADField = value;
            }
        }
        
        /// <remarks/>
        public string CNPJPRODUTOR {
            get {
                return this.cNPJPRODUTORField;
            }
            set {
                this.cNPJPRODUTORField = value;
            }
        }
        
        /// <remarks/>
        public string TIPOCALCIPI {
            get {
                return this.tIPOCALCIPIField;
            }
            set {
                this.tIPOCALCIPIField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRUNPADRAOIPI {
            get {
                return this.vLRUNPADRAOIPIField;
            }
            set {
                this.vLRUNPADRAOIPIField = value;
            }
        }
        
        /// <remarks/>
        public decimal QTDEUNPADRAOIPI {
            get {
                return this.qTDEUNPADRAOIPIField;
            }
            set {
                this.qTDEUNPADRAOIPIField = value;
            }
        }
        
        /// <remarks/>
        public int SITTRIBIPI {
            get {
                return this.sITTRIBIPIField;
            }
            set {
                this.sITTRIBIPIField = value;
            }
        }
        
        /// <remarks/>
        public string UF_DEVIDO_ICMSST {
            get {
                return this.uF_DEVIDO_ICMSSTField;
            }
            set {
                this.uF_DEVIDO_ICMSSTField = value;
            }
        }
        
        /// <remarks/>
        public decimal PERCBCOPERPROPRIA {
            get {
                return this.pERCBCOPERPROPRIAField;
            }
            set {
                this.pERCBCOPERPROPRIAField = value;
            }
        }
        
        /// <remarks/>
        public decimal BASEICMSRET {
            get {
                return this.bASEICMSRETField;
            }
            set {
                this.bASEICMSRETField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRICMSRET {
            get {
                return this.vLRICMSRETField;
            }
            set {
                this.vLRICMSRETField = value;
            }
        }
        
        /// <remarks/>
        public int MOTIVODESONERACAO {
            get {
                return this.mOTIVODESONERACAOField;
            }
            set {
                this.mOTIVODESONERACAOField = value;
            }
        }
        
        /// <remarks/>
        public decimal BASEICMSSTUFDESTINO {
            get {
                return this.bASEICMSSTUFDESTINOField;
            }
            set {
                this.bASEICMSSTUFDESTINOField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRICMSSTUFDESTINO {
            get {
                return this.vLRICMSSTUFDESTINOField;
            }
            set {
                this.vLRICMSSTUFDESTINOField = value;
            }
        }
        
        /// <remarks/>
        public decimal PERCCREDITOSN {
            get {
                return this.pERCCREDITOSNField;
            }
            set {
                this.pERCCREDITOSNField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRCREDITOSN {
            get {
                return this.vLRCREDITOSNField;
            }
            set {
                this.vLRCREDITOSNField = value;
            }
        }
        
        /// <remarks/>
        public int CSTPARTILHA {
            get {
                return this.cSTPARTILHAField;
            }
            set {
                this.cSTPARTILHAField = value;
            }
        }
        
        /// <remarks/>
        public TRIBUTACAO_IMPORTACAO IMPORTACAO {
            get {
                return this.iMPORTACAOField;
            }
            set {
                this.iMPORTACAOField = value;
            }
        }
        
        /// <remarks/>
        public TRIBUTACAO_PIS_COFINS PIS {
            get {
                return this.pISField;
            }
            set {
                this.pISField = value;
            }
        }
        
        /// <remarks/>
        public TRIBUTACAO_PIS_COFINS COFINS {
            get {
                return this.cOFINSField;
            }
            set {
                this.cOFINSField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ITEM {
        
        private int iDITEMField;
        
        private int nRITEMField;
        
        private int iDNOTAField;
        
        private string cODNCMField;
        
        private int cODCFOPField;
        
        private string cODBARRAField;
        
        private string dESCRICAOField;
        
        private string uNIDADEField;
        
        private decimal qTDEField;
        
        private decimal vLRUNITARIOField;
        
        private decimal vLRBRUTOField;
        
        private decimal vLRFRETEField;
        
        private decimal vLRSEGUROField;
        
        private decimal vLRDESCONTOField;
        
        private decimal vLROUTRASDESPField;
        
        private decimal vLRTOTALField;
        
        private string cODPRODField;
        
        private string nRPEDIDOField;
        
        private System.Nullable<int> nRITEMPEDIDOField;
        
        private string pRODESPECIFICOField;
        
        private string iNFADPRODField;
        
        private bsDETALHES_IMPORTACAO dETALHES_IMPORTACAOField;
        
        /// <remarks/>
        public int IDITEM {
            get {
                return this.iDITEMField;
            }
            set {
                this.iDITEMField = value;
            }
        }
        
        /// <remarks/>
        public int NRITEM {
            get {
                return this.nRITEMField;
            }
            set {
                this.nRITEMField = value;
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
        public string CODNCM {
            get {
                return this.cODNCMField;
            }
            set {
                this.cODNCMField = value;
            }
        }
        
        /// <remarks/>
        public int CODCFOP {
            get {
                return this.cODCFOPField;
            }
            set {
                this.cODCFOPField = value;
            }
        }
        
        /// <remarks/>
        public string CODBARRA {
            get {
                return this.cODBARRAField;
            }
            set {
                this.cODBARRAField = value;
            }
        }
        
        /// <remarks/>
        public string DESCRICAO {
            get {
                return this.dESCRICAOField;
            }
            set {
                this.dESCRICAOField = value;
            }
        }
        
        /// <remarks/>
        public string UNIDADE {
            get {
                return this.uNIDADEField;
            }
            set {
                this.uNIDADEField = value;
            }
        }
        
        /// <remarks/>
        public decimal QTDE {
            get {
                return this.qTDEField;
            }
            set {
                this.qTDEField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRUNITARIO {
            get {
                return this.vLRUNITARIOField;
            }
            set {
                this.vLRUNITARIOField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRBRUTO {
            get {
                return this.vLRBRUTOField;
            }
            set {
                this.vLRBRUTOField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRFRETE {
            get {
                return this.vLRFRETEField;
            }
            set {
                this.vLRFRETEField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRSEGURO {
            get {
                return this.vLRSEGUROField;
            }
            set {
                this.vLRSEGUROField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRDESCONTO {
            get {
                return this.vLRDESCONTOField;
            }
            set {
                this.vLRDESCONTOField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLROUTRASDESP {
            get {
                return this.vLROUTRASDESPField;
            }
            set {
                this.vLROUTRASDESPField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRTOTAL {
            get {
                return this.vLRTOTALField;
            }
            set {
                this.vLRTOTALField = value;
            }
        }
        
        /// <remarks/>
        public string CODPROD {
            get {
                return this.cODPRODField;
            }
            set {
                this.cODPRODField = value;
            }
        }
        
        /// <remarks/>
        public string NRPEDIDO {
            get {
                return this.nRPEDIDOField;
            }
            set {
                this.nRPEDIDOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> NRITEMPEDIDO {
            get {
                return this.nRITEMPEDIDOField;
            }
            set {
                this.nRITEMPEDIDOField = value;
            }
        }
        
        /// <remarks/>
        public string PRODESPECIFICO {
            get {
                return this.pRODESPECIFICOField;
            }
            set {
                this.pRODESPECIFICOField = value;
            }
        }
        
        /// <remarks/>
        public string INFADPROD {
            get {
                return this.iNFADPRODField;
            }
            set {
                this.iNFADPRODField = value;
            }
        }
        
        /// <remarks/>
        public bsDETALHES_IMPORTACAO DETALHES_IMPORTACAO {
            get {
                return this.dETALHES_IMPORTACAOField;
            }
            set {
                this.dETALHES_IMPORTACAOField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(bsDETALHES_IMPORTACAO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(bsREBOQUES))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public abstract partial class mdlCrud {
        
        private DatabaseConnection dbField;
        
        private SqlAssistant saField;
        
        /// <remarks/>
        public DatabaseConnection db {
            get {
                return this.dbField;
            }
            set {
                this.dbField = value;
            }
        }
        
        /// <remarks/>
        public SqlAssistant sa {
            get {
                return this.saField;
            }
            set {
                this.saField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class bsDETALHES_IMPORTACAO : mdlCrud {
        
        private DETALHES_IMPORTACAO tabField;
        
        /// <remarks/>
        public DETALHES_IMPORTACAO Tab {
            get {
                return this.tabField;
            }
            set {
                this.tabField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DETALHES_IMPORTACAO {
        
        private int iDITEMField;
        
        private int iDITEMIMPORTACAOField;
        
        private string nUMDOCIMPORTACAOField;
        
        private string dATAREGDOCIMPORTACAOField;
        
        private string lOCALDESEMBARACOField;
        
        private string uFDESEMBARACOField;
        
        private string dATADESEMBARACOField;
        
        private string cODEXPORTADORField;
        
        private ADICAO[] aDICOESField;
        
        /// <remarks/>
        public int IDITEM {
            get {
                return this.iDITEMField;
            }
            set {
                this.iDITEMField = value;
            }
        }
        
        /// <remarks/>
        public int IDITEMIMPORTACAO {
            get {
                return this.iDITEMIMPORTACAOField;
            }
            set {
                this.iDITEMIMPORTACAOField = value;
            }
        }
        
        /// <remarks/>
        public string NUMDOCIMPORTACAO {
            get {
                return this.nUMDOCIMPORTACAOField;
            }
            set {
                this.nUMDOCIMPORTACAOField = value;
            }
        }
        
        /// <remarks/>
        public string DATAREGDOCIMPORTACAO {
            get {
                return this.dATAREGDOCIMPORTACAOField;
            }
            set {
                this.dATAREGDOCIMPORTACAOField = value;
            }
        }
        
        /// <remarks/>
        public string LOCALDESEMBARACO {
            get {
                return this.lOCALDESEMBARACOField;
            }
            set {
                this.lOCALDESEMBARACOField = value;
            }
        }
        
        /// <remarks/>
        public string UFDESEMBARACO {
            get {
                return this.uFDESEMBARACOField;
            }
            set {
                this.uFDESEMBARACOField = value;
            }
        }
        
        /// <remarks/>
        public string DATADESEMBARACO {
            get {
                return this.dATADESEMBARACOField;
            }
            set {
                this.dATADESEMBARACOField = value;
            }
        }
        
        /// <remarks/>
        public string CODEXPORTADOR {
            get {
                return this.cODEXPORTADORField;
            }
            set {
                this.cODEXPORTADORField = value;
            }
        }
        
        /// <remarks/>
        public ADICAO[] ADICOES {
            get {
                return this.aDICOESField;
            }
            set {
                this.aDICOESField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ADICAO {
        
        private int iDITEMIMPORTACAOField;
        
        private int iDITEMADICAOField;
        
        private int nUMADICAOField;
        
        private int nUMSEQADICAOField;
        
        private string cODFABRICESTRANGField;
        
        private decimal vLRDESCITEMDIField;
        
        /// <remarks/>
        public int IDITEMIMPORTACAO {
            get {
                return this.iDITEMIMPORTACAOField;
            }
            set {
                this.iDITEMIMPORTACAOField = value;
            }
        }
        
        /// <remarks/>
        public int IDITEMADICAO {
            get {
                return this.iDITEMADICAOField;
            }
            set {
                this.iDITEMADICAOField = value;
            }
        }
        
        /// <remarks/>
        public int NUMADICAO {
            get {
                return this.nUMADICAOField;
            }
            set {
                this.nUMADICAOField = value;
            }
        }
        
        /// <remarks/>
        public int NUMSEQADICAO {
            get {
                return this.nUMSEQADICAOField;
            }
            set {
                this.nUMSEQADICAOField = value;
            }
        }
        
        /// <remarks/>
        public string CODFABRICESTRANG {
            get {
                return this.cODFABRICESTRANGField;
            }
            set {
                this.cODFABRICESTRANGField = value;
            }
        }
        
        /// <remarks/>
        public decimal VLRDESCITEMDI {
            get {
                return this.vLRDESCITEMDIField;
            }
            set {
                this.vLRDESCITEMDIField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SqlAssistant {
        
        private DatabaseConnection databaseField;
        
        private string tableField;
        
        private bool autoIncrementPrimaryKeyField;
        
        /// <remarks/>
        public DatabaseConnection Database {
            get {
                return this.databaseField;
            }
            set {
                this.databaseField = value;
            }
        }
        
        /// <remarks/>
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        /// <remarks/>
        public bool AutoIncrementPrimaryKey {
            get {
                return this.autoIncrementPrimaryKeyField;
            }
            set {
                this.autoIncrementPrimaryKeyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DADOSPRODUTO {
        
        private ITEM itemField;
        
        private TRIBUTACAO tributacaoField;
        
        private VEICULO veiculoField;
        
        /// <remarks/>
        public ITEM Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        public TRIBUTACAO Tributacao {
            get {
                return this.tributacaoField;
            }
            set {
                this.tributacaoField = value;
            }
        }
        
        /// <remarks/>
        public VEICULO Veiculo {
            get {
                return this.veiculoField;
            }
            set {
                this.veiculoField = value;
            }
        }
    }
}

#pragma warning restore 1591

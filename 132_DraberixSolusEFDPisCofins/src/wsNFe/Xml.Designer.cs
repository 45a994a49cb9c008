namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class EVENTO_CCORRECAO : EVENTO {
        
        private int iDCARTACORRECAOField;
        
        private int iDNOTAField;
        
        private string cORRECAOField;
        
        private string cONDUSOField;
        
        private string xML_ENVIOField;

        private string xML_RESPOSTAField;

        public int IDCARTACORRECAO {
            get {
                return this.iDCARTACORRECAOField;
            }
            set {
                this.iDCARTACORRECAOField = value;
            }
        }
        
        public int IDNOTA {
            get {
                return this.iDNOTAField;
            }
            set {
                this.iDNOTAField = value;
            }
        }
        
        public string CORRECAO {
            get {
                return this.cORRECAOField;
            }
            set {
                this.cORRECAOField = value;
            }
        }
        
        public string CONDUSO {
            get {
                return this.cONDUSOField;
            }
            set {
                this.cONDUSOField = value;
            }
        }

        public string XML_ENVIO {
            get {
                return this.xML_ENVIOField;
            }
            set {
                this.xML_ENVIOField = value;
            }
        }

        public string XML_RESPOSTA {
            get {
                return this.xML_RESPOSTAField;
            }
            set {
                this.xML_RESPOSTAField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class EVENTO_CANCELAMENTO : EVENTO {
        
        private string jUSTIFICATIVAField;
        
        public string JUSTIFICATIVA {
            get {
                return this.jUSTIFICATIVAField;
            }
            set {
                this.jUSTIFICATIVAField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ENTREGA {
        
        private int iDNOTAField;
        
        private string cNPJField;
        
        private string cPFField;
        
        private string eNDERECOField;
        
        private string nUMENDField;
        
        private string cOMPLEMENTOField;
        
        private string bAIRROField;
        
        private string mUNICIPIOField;
        
        private int iDMUNICIPIOField;
        
        private string ufField;
        
        public int IDNOTA {
            get {
                return this.iDNOTAField;
            }
            set {
                this.iDNOTAField = value;
            }
        }
        
        public string CNPJ {
            get {
                return this.cNPJField;
            }
            set {
                this.cNPJField = value;
            }
        }
        
        public string CPF {
            get {
                return this.cPFField;
            }
            set {
                this.cPFField = value;
            }
        }
        
        public string ENDERECO {
            get {
                return this.eNDERECOField;
            }
            set {
                this.eNDERECOField = value;
            }
        }
        
        public string NUMEND {
            get {
                return this.nUMENDField;
            }
            set {
                this.nUMENDField = value;
            }
        }
        
        public string COMPLEMENTO {
            get {
                return this.cOMPLEMENTOField;
            }
            set {
                this.cOMPLEMENTOField = value;
            }
        }
        
        public string BAIRRO {
            get {
                return this.bAIRROField;
            }
            set {
                this.bAIRROField = value;
            }
        }
        
        public string MUNICIPIO {
            get {
                return this.mUNICIPIOField;
            }
            set {
                this.mUNICIPIOField = value;
            }
        }
        
        public int IDMUNICIPIO {
            get {
                return this.iDMUNICIPIOField;
            }
            set {
                this.iDMUNICIPIOField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class EMITENTE {
        
        private int iDNOTAField;
        
        private string rAZAOSOCIALField;
        
        private string fANTASIAField;
        
        private string ieField;
        
        private string imField;
        
        private string cNPJField;
        
        private string cPFField;
        
        private string eNDERECOField;
        
        private string nUMENDField;
        
        private string cOMPLEMENTOField;
        
        private string bAIRROField;
        
        private string mUNICIPIOField;
        
        private int iDMUNICIPIOField;
        
        private string ufField;
        
        private string tELEFONEField;
        
        private string fAXField;

        private string cEPField;

        public int IDNOTA {
            get {
                return this.iDNOTAField;
            }
            set {
                this.iDNOTAField = value;
            }
        }
        
        public string RAZAOSOCIAL {
            get {
                return this.rAZAOSOCIALField;
            }
            set {
                this.rAZAOSOCIALField = value;
            }
        }
        
        public string FANTASIA {
            get {
                return this.fANTASIAField;
            }
            set {
                this.fANTASIAField = value;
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
        
        public string IM {
            get {
                return this.imField;
            }
            set {
                this.imField = value;
            }
        }
        
        public string CNPJ {
            get {
                return this.cNPJField;
            }
            set {
                this.cNPJField = value;
            }
        }
        
        public string CPF {
            get {
                return this.cPFField;
            }
            set {
                this.cPFField = value;
            }
        }
        
        public string ENDERECO {
            get {
                return this.eNDERECOField;
            }
            set {
                this.eNDERECOField = value;
            }
        }
        
        public string NUMEND {
            get {
                return this.nUMENDField;
            }
            set {
                this.nUMENDField = value;
            }
        }
        
        public string COMPLEMENTO {
            get {
                return this.cOMPLEMENTOField;
            }
            set {
                this.cOMPLEMENTOField = value;
            }
        }
        
        public string BAIRRO {
            get {
                return this.bAIRROField;
            }
            set {
                this.bAIRROField = value;
            }
        }
        
        public string MUNICIPIO {
            get {
                return this.mUNICIPIOField;
            }
            set {
                this.mUNICIPIOField = value;
            }
        }
        
        public int IDMUNICIPIO {
            get {
                return this.iDMUNICIPIOField;
            }
            set {
                this.iDMUNICIPIOField = value;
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
        
        public string TELEFONE {
            get {
                return this.tELEFONEField;
            }
            set {
                this.tELEFONEField = value;
            }
        }
        
        public string FAX {
            get {
                return this.fAXField;
            }
            set {
                this.fAXField = value;
            }
        }

        public string CEP {
            get {
                return this.cEPField;
            }
            set {
                this.cEPField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class RETIRADA {
        
        private int iDNOTAField;
        
        private string cNPJField;
        
        private string cPFField;
        
        private string eNDERECOField;
        
        private string nUMENDField;
        
        private string cOMPLEMENTOField;
        
        private string bAIRROField;
        
        private string mUNICIPIOField;

        private string ufField;

        public int IDNOTA {
            get {
                return this.iDNOTAField;
            }
            set {
                this.iDNOTAField = value;
            }
        }
        
        public string CNPJ {
            get {
                return this.cNPJField;
            }
            set {
                this.cNPJField = value;
            }
        }
        
        public string CPF {
            get {
                return this.cPFField;
            }
            set {
                this.cPFField = value;
            }
        }
        
        public string ENDERECO {
            get {
                return this.eNDERECOField;
            }
            set {
                this.eNDERECOField = value;
            }
        }
        
        public string NUMEND {
            get {
                return this.nUMENDField;
            }
            set {
                this.nUMENDField = value;
            }
        }
        
        public string COMPLEMENTO {
            get {
                return this.cOMPLEMENTOField;
            }
            set {
                this.cOMPLEMENTOField = value;
            }
        }
        
        public string BAIRRO {
            get {
                return this.bAIRROField;
            }
            set {
                this.bAIRROField = value;
            }
        }
        
        public string MUNICIPIO {
            get {
                return this.mUNICIPIOField;
            }
            set {
                this.mUNICIPIOField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class REFECF {
        
        private int iDNOTAField;
        
        private string mODELOField;
        
        private string nRECFField;
        
        private string nRCOOField;
        
        public int IDNOTA {
            get {
                return this.iDNOTAField;
            }
            set {
                this.iDNOTAField = value;
            }
        }
        
        public string MODELO {
            get {
                return this.mODELOField;
            }
            set {
                this.mODELOField = value;
            }
        }
        
        public string NRECF {
            get {
                return this.nRECFField;
            }
            set {
                this.nRECFField = value;
            }
        }
        
        public string NRCOO {
            get {
                return this.nRCOOField;
            }
            set {
                this.nRCOOField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class REFNF {
        
        private int iDNOTAField;
        
        private string ufField;
        
        private string aAMMField;
        
        private string mODELOField;
        
        private string sERIEField;
        
        private string nRNOTAField;
        
        public int IDNOTA {
            get {
                return this.iDNOTAField;
            }
            set {
                this.iDNOTAField = value;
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
        
        public string AAMM {
            get {
                return this.aAMMField;
            }
            set {
                this.aAMMField = value;
            }
        }
        
        public string MODELO {
            get {
                return this.mODELOField;
            }
            set {
                this.mODELOField = value;
            }
        }
        
        public string SERIE {
            get {
                return this.sERIEField;
            }
            set {
                this.sERIEField = value;
            }
        }
        
        public string NRNOTA {
            get {
                return this.nRNOTAField;
            }
            set {
                this.nRNOTAField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class TOTAL {
        
        private int iDNOTAField;
        
        private decimal bASEICMSField;
        
        private decimal bASESTField;
        
        private decimal bASEIPIField;
        
        private decimal bASEISSField;
        
        private decimal vLRICMSField;
        
        private decimal vLRSTField;
        
        private decimal vLRIPIField;
        
        private decimal vLRISSField;
        
        private decimal vLRDESCONTOField;
        
        private decimal vLRACRESCIMOField;
        
        private decimal vLRTOTALField;
        
        private decimal vLRFRETEField;
        
        private decimal vLRSEGUROField;
        
        private decimal vLRSERVICOField;
        
        private decimal vLRPRODUTOSERVICOField;
        
        private decimal vLROUTRASDESPField;
        
        private decimal vLRIIField;
        
        private decimal vLRPISField;

        private decimal vLRCOFINSField;

        public int IDNOTA {
            get {
                return this.iDNOTAField;
            }
            set {
                this.iDNOTAField = value;
            }
        }
        
        public decimal BASEICMS {
            get {
                return this.bASEICMSField;
            }
            set {
                this.bASEICMSField = value;
            }
        }
        
        public decimal BASEST {
            get {
                return this.bASESTField;
            }
            set {
                this.bASESTField = value;
            }
        }
        
        public decimal BASEIPI {
            get {
                return this.bASEIPIField;
            }
            set {
                this.bASEIPIField = value;
            }
        }
        
        public decimal BASEISS {
            get {
                return this.bASEISSField;
            }
            set {
                this.bASEISSField = value;
            }
        }
        
        public decimal VLRICMS {
            get {
                return this.vLRICMSField;
            }
            set {
                this.vLRICMSField = value;
            }
        }
        
        public decimal VLRST {
            get {
                return this.vLRSTField;
            }
            set {
                this.vLRSTField = value;
            }
        }
        
        public decimal VLRIPI {
            get {
                return this.vLRIPIField;
            }
            set {
                this.vLRIPIField = value;
            }
        }
        
        public decimal VLRISS {
            get {
                return this.vLRISSField;
            }
            set {
                this.vLRISSField = value;
            }
        }
        
        public decimal VLRDESCONTO {
            get {
                return this.vLRDESCONTOField;
            }
            set {
                this.vLRDESCONTOField = value;
            }
        }
        
        public decimal VLRACRESCIMO {
            get {
                return this.vLRACRESCIMOField;
            }
            set {
                this.vLRACRESCIMOField = value;
            }
        }
        
        public decimal VLRTOTAL {
            get {
                return this.vLRTOTALField;
            }
            set {
                this.vLRTOTALField = value;
            }
        }
        
        public decimal VLRFRETE {
            get {
                return this.vLRFRETEField;
            }
            set {
                this.vLRFRETEField = value;
            }
        }
        
        public decimal VLRSEGURO {
            get {
                return this.vLRSEGUROField;
            }
            set {
                this.vLRSEGUROField = value;
            }
        }
        
        public decimal VLRSERVICO {
            get {
                return this.vLRSERVICOField;
            }
            set {
                this.vLRSERVICOField = value;
            }
        }
        
        public decimal VLRPRODUTOSERVICO {
            get {
                return this.vLRPRODUTOSERVICOField;
            }
            set {
                this.vLRPRODUTOSERVICOField = value;
            }
        }
        
        public decimal VLROUTRASDESP {
            get {
                return this.vLROUTRASDESPField;
            }
            set {
                this.vLROUTRASDESPField = value;
            }
        }
        
        public decimal VLRII {
            get {
                return this.vLRIIField;
            }
            set {
                this.vLRIIField = value;
            }
        }
        
        public decimal VLRPIS {
            get {
                return this.vLRPISField;
            }
            set {
                this.vLRPISField = value;
            }
        }
        
        public decimal VLRCOFINS {
            get {
                return this.vLRCOFINSField;
            }
            set {
                this.vLRCOFINSField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class TRANSPORTADORA {
        
        private int iDNOTAField;
        
        private string rAZAOSOCIALField;
        
        private string fANTASIAField;
        
        private string cNPJField;
        
        private string ieField;
        
        private string imField;
        
        private string eNDERECOField;
        
        private string nUMENDField;
        
        private string cOMPLEMENTOField;
        
        private string bAIRROField;
        
        private string cEPField;
        
        private string mUNICIPIOField;
        
        private int iDMUNICIPIOField;
        
        private string mODAL_FRETEField;
        
        private decimal vLRSERVICOField;
        
        private decimal bASEICMS_RETIDOField;
        
        private decimal aLIQICMS_RETIDOField;
        
        private decimal vLRICMS_RETIDOField;
        
        private int cFOP_RETENCAOField;
        
        private int iDMUNICIPIO_GERADORField;
        
        private string pLACA_VEICULOField;
        
        private string uF_VEICULOField;
        
        private string rNTC_VEICULOField;
        
        private decimal qTDE_VOLUMESField;
        
        private string eSPECIE_VOLUMESField;
        
        private string mARCA_VOLUMESField;
        
        private decimal pESOLIQUIDOField;
        
        private decimal pESOBRUTOField;
        
        private string cPFField;
        
        private string ufField;

        private string nUM_VOLUMESField;

        public int IDNOTA {
            get {
                return this.iDNOTAField;
            }
            set {
                this.iDNOTAField = value;
            }
        }
        
        public string RAZAOSOCIAL {
            get {
                return this.rAZAOSOCIALField;
            }
            set {
                this.rAZAOSOCIALField = value;
            }
        }
        
        public string FANTASIA {
            get {
                return this.fANTASIAField;
            }
            set {
                this.fANTASIAField = value;
            }
        }
        
        public string CNPJ {
            get {
                return this.cNPJField;
            }
            set {
                this.cNPJField = value;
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
        
        public string IM {
            get {
                return this.imField;
            }
            set {
                this.imField = value;
            }
        }
        
        public string ENDERECO {
            get {
                return this.eNDERECOField;
            }
            set {
                this.eNDERECOField = value;
            }
        }
        
        public string NUMEND {
            get {
                return this.nUMENDField;
            }
            set {
                this.nUMENDField = value;
            }
        }
        
        public string COMPLEMENTO {
            get {
                return this.cOMPLEMENTOField;
            }
            set {
                this.cOMPLEMENTOField = value;
            }
        }
        
        public string BAIRRO {
            get {
                return this.bAIRROField;
            }
            set {
                this.bAIRROField = value;
            }
        }
        
        public string CEP {
            get {
                return this.cEPField;
            }
            set {
                this.cEPField = value;
            }
        }
        
        public string MUNICIPIO {
            get {
                return this.mUNICIPIOField;
            }
            set {
                this.mUNICIPIOField = value;
            }
        }
        
        public int IDMUNICIPIO {
            get {
                return this.iDMUNICIPIOField;
            }
            set {
                this.iDMUNICIPIOField = value;
            }
        }
        
        public string MODAL_FRETE {
            get {
                return this.mODAL_FRETEField;
            }
            set {
                this.mODAL_FRETEField = value;
            }
        }
        
        public decimal VLRSERVICO {
            get {
                return this.vLRSERVICOField;
            }
            set {
                this.vLRSERVICOField = value;
            }
        }
        
        public decimal BASEICMS_RETIDO {
            get {
                return this.bASEICMS_RETIDOField;
            }
            set {
                this.bASEICMS_RETIDOField = value;
            }
        }
        
        public decimal ALIQICMS_RETIDO {
            get {
                return this.aLIQICMS_RETIDOField;
            }
            set {
                this.aLIQICMS_RETIDOField = value;
            }
        }
        
        public decimal VLRICMS_RETIDO {
            get {
                return this.vLRICMS_RETIDOField;
            }
            set {
                this.vLRICMS_RETIDOField = value;
            }
        }
        
        public int CFOP_RETENCAO {
            get {
                return this.cFOP_RETENCAOField;
            }
            set {
                this.cFOP_RETENCAOField = value;
            }
        }
        
        public int IDMUNICIPIO_GERADOR {
            get {
                return this.iDMUNICIPIO_GERADORField;
            }
            set {
                this.iDMUNICIPIO_GERADORField = value;
            }
        }
        
        public string PLACA_VEICULO {
            get {
                return this.pLACA_VEICULOField;
            }
            set {
                this.pLACA_VEICULOField = value;
            }
        }
        
        public string UF_VEICULO {
            get {
                return this.uF_VEICULOField;
            }
            set {
                this.uF_VEICULOField = value;
            }
        }
        
        public string RNTC_VEICULO {
            get {
                return this.rNTC_VEICULOField;
            }
            set {
                this.rNTC_VEICULOField = value;
            }
        }
        
        public decimal QTDE_VOLUMES {
            get {
                return this.qTDE_VOLUMESField;
            }
            set {
                this.qTDE_VOLUMESField = value;
            }
        }
        
        public string ESPECIE_VOLUMES {
            get {
                return this.eSPECIE_VOLUMESField;
            }
            set {
                this.eSPECIE_VOLUMESField = value;
            }
        }
        
        public string MARCA_VOLUMES {
            get {
                return this.mARCA_VOLUMESField;
            }
            set {
                this.mARCA_VOLUMESField = value;
            }
        }
        
        public decimal PESOLIQUIDO {
            get {
                return this.pESOLIQUIDOField;
            }
            set {
                this.pESOLIQUIDOField = value;
            }
        }
        
        public decimal PESOBRUTO {
            get {
                return this.pESOBRUTOField;
            }
            set {
                this.pESOBRUTOField = value;
            }
        }
        
        public string CPF {
            get {
                return this.cPFField;
            }
            set {
                this.cPFField = value;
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
        
        public string NUM_VOLUMES {
            get {
                return this.nUM_VOLUMESField;
            }
            set {
                this.nUM_VOLUMESField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DESTINATARIO {
        
        private int iDNOTAField;
        
        private string rAZAOSOCIALField;
        
        private string fANTASIAField;
        
        private string cNPJField;
        
        private string cPFField;
        
        private string ieField;
        
        private string eNDERECOField;
        
        private string nRCASAField;
        
        private string cOMPLEMENTOField;
        
        private string bAIRROField;
        
        private string cEPField;
        
        private int iDMUNICIPIOField;
        
        private string mUNICIPIOField;
        
        private string tELEFONEField;
        
        private string fAXField;
        
        private string ufField;
        
        private string eMAILField;
        
        private int cODBACENField;
        
        private string pAISField;
        
        private string iNSCRICAO_SUFRAMAField;

        public int IDNOTA {
            get {
                return this.iDNOTAField;
            }
            set {
                this.iDNOTAField = value;
            }
        }
        
        public string RAZAOSOCIAL {
            get {
                return this.rAZAOSOCIALField;
            }
            set {
                this.rAZAOSOCIALField = value;
            }
        }
        
        public string FANTASIA {
            get {
                return this.fANTASIAField;
            }
            set {
                this.fANTASIAField = value;
            }
        }
        
        public string CNPJ {
            get {
                return this.cNPJField;
            }
            set {
                this.cNPJField = value;
            }
        }
        
        public string CPF {
            get {
                return this.cPFField;
            }
            set {
                this.cPFField = value;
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
        
        public string ENDERECO {
            get {
                return this.eNDERECOField;
            }
            set {
                this.eNDERECOField = value;
            }
        }
        
        public string NRCASA {
            get {
                return this.nRCASAField;
            }
            set {
                this.nRCASAField = value;
            }
        }
        
        public string COMPLEMENTO {
            get {
                return this.cOMPLEMENTOField;
            }
            set {
                this.cOMPLEMENTOField = value;
            }
        }
        
        public string BAIRRO {
            get {
                return this.bAIRROField;
            }
            set {
                this.bAIRROField = value;
            }
        }
        
        public string CEP {
            get {
                return this.cEPField;
            }
            set {
                this.cEPField = value;
            }
        }
        
        public int IDMUNICIPIO {
            get {
                return this.iDMUNICIPIOField;
            }
            set {
                this.iDMUNICIPIOField = value;
            }
        }
        
        public string MUNICIPIO {
            get {
                return this.mUNICIPIOField;
            }
            set {
                this.mUNICIPIOField = value;
            }
        }
        
        public string TELEFONE {
            get {
                return this.tELEFONEField;
            }
            set {
                this.tELEFONEField = value;
            }
        }
        
        public string FAX {
            get {
                return this.fAXField;
            }
            set {
                this.fAXField = value;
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
        
        public string EMAIL {
            get {
                return this.eMAILField;
            }
            set {
                this.eMAILField = value;
            }
        }
        
        public int CODBACEN {
            get {
                return this.cODBACENField;
            }
            set {
                this.cODBACENField = value;
            }
        }
        
        public string PAIS {
            get {
                return this.pAISField;
            }
            set {
                this.pAISField = value;
            }
        }
        
        public string INSCRICAO_SUFRAMA {
            get {
                return this.iNSCRICAO_SUFRAMAField;
            }
            set {
                this.iNSCRICAO_SUFRAMAField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class FATURA {
        
        private int iDNOTAField;
        
        private string nRFATURAField;
        
        private decimal vLRORIGINALField;
        
        private decimal vLRDESCONTOField;

        private decimal vLRLIQUIDOField;
        
        public int IDNOTA {
            get {
                return this.iDNOTAField;
            }
            set {
                this.iDNOTAField = value;
            }
        }
        
        public string NRFATURA {
            get {
                return this.nRFATURAField;
            }
            set {
                this.nRFATURAField = value;
            }
        }
        
        public decimal VLRORIGINAL {
            get {
                return this.vLRORIGINALField;
            }
            set {
                this.vLRORIGINALField = value;
            }
        }
        
        public decimal VLRDESCONTO {
            get {
                return this.vLRDESCONTOField;
            }
            set {
                this.vLRDESCONTOField = value;
            }
        }

        public decimal VLRLIQUIDO {
            get {
                return this.vLRLIQUIDOField;
            }
            set {
                this.vLRLIQUIDOField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DUPLICATA {
        
        private int iDDUPLICATAField;
        
        private int iDNOTAField;
        
        private string nRDUPLICATAField;
        
        private System.DateTime dTVENCIMENTOField;

        private decimal vLRDUPLICATAField;

        public int IDDUPLICATA {
            get {
                return this.iDDUPLICATAField;
            }
            set {
                this.iDDUPLICATAField = value;
            }
        }
        
        public int IDNOTA {
            get {
                return this.iDNOTAField;
            }
            set {
                this.iDNOTAField = value;
            }
        }
        
        public string NRDUPLICATA {
            get {
                return this.nRDUPLICATAField;
            }
            set {
                this.nRDUPLICATAField = value;
            }
        }
        
        public System.DateTime DTVENCIMENTO {
            get {
                return this.dTVENCIMENTOField;
            }
            set {
                this.dTVENCIMENTOField = value;
            }
        }
        
        public decimal VLRDUPLICATA {
            get {
                return this.vLRDUPLICATAField;
            }
            set {
                this.vLRDUPLICATAField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class VEICULO {
        
        private int iD_VEICULOField;
        
        private int iD_ITEMField;
        
        private int tIPOOPERACAOField;
        
        private string tIPOVEICULOField;
        
        private int cOMBUSTIVELField;
        
        private int cONDVEICULOField;
        
        private string nUMMOTORField;
        
        private string cHASSIField;
        
        private string cILINDRADASField;
        
        private string pOTENCIAField;
        
        private decimal pESOLIQField;
        
        private string aNOFABField;
        
        private string aNOMODField;
        
        private string nUMSERIEField;
        
        private decimal tRACAOMAXField;
        
        private string dISTEIXOSField;
        
        private int lOTACAOField;
        
        private string dESCCORField;
        
        private string cODCORMONTField;
        
        private string eSPECIEField;
        
        private int rESTRICAOField;
        
        private string cONDVINField;
        
        private decimal pESOBRUTOField;
        
        private string cODMARCAMODField;
        
        private string tIPOPINTURAField;

        private string cODCORDENATRANField;

        public int ID_VEICULO {
            get {
                return this.iD_VEICULOField;
            }
            set {
                this.iD_VEICULOField = value;
            }
        }
        
        public int ID_ITEM {
            get {
                return this.iD_ITEMField;
            }
            set {
                this.iD_ITEMField = value;
            }
        }
        
        public int TIPOOPERACAO {
            get {
                return this.tIPOOPERACAOField;
            }
            set {
                this.tIPOOPERACAOField = value;
            }
        }
        
        public string TIPOVEICULO {
            get {
                return this.tIPOVEICULOField;
            }
            set {
                this.tIPOVEICULOField = value;
            }
        }
        
        public int COMBUSTIVEL {
            get {
                return this.cOMBUSTIVELField;
            }
            set {
                this.cOMBUSTIVELField = value;
            }
        }
        
        public int CONDVEICULO {
            get {
                return this.cONDVEICULOField;
            }
            set {
                this.cONDVEICULOField = value;
            }
        }
        
        public string NUMMOTOR {
            get {
                return this.nUMMOTORField;
            }
            set {
                this.nUMMOTORField = value;
            }
        }
        
        public string CHASSI {
            get {
                return this.cHASSIField;
            }
            set {
                this.cHASSIField = value;
            }
        }
        
        public string CILINDRADAS {
            get {
                return this.cILINDRADASField;
            }
            set {
                this.cILINDRADASField = value;
            }
        }
        
        public string POTENCIA {
            get {
                return this.pOTENCIAField;
            }
            set {
                this.pOTENCIAField = value;
            }
        }
        
        public decimal PESOLIQ {
            get {
                return this.pESOLIQField;
            }
            set {
                this.pESOLIQField = value;
            }
        }
        
        public string ANOFAB {
            get {
                return this.aNOFABField;
            }
            set {
                this.aNOFABField = value;
            }
        }
        
        public string ANOMOD {
            get {
                return this.aNOMODField;
            }
            set {
                this.aNOMODField = value;
            }
        }
        
        public string NUMSERIE {
            get {
                return this.nUMSERIEField;
            }
            set {
                this.nUMSERIEField = value;
            }
        }
        
        public decimal TRACAOMAX {
            get {
                return this.tRACAOMAXField;
            }
            set {
                this.tRACAOMAXField = value;
            }
        }
        
        public string DISTEIXOS {
            get {
                return this.dISTEIXOSField;
            }
            set {
                this.dISTEIXOSField = value;
            }
        }
        
        public int LOTACAO {
            get {
                return this.lOTACAOField;
            }
            set {
                this.lOTACAOField = value;
            }
        }
        
        public string DESCCOR {
            get {
                return this.dESCCORField;
            }
            set {
                this.dESCCORField = value;
            }
        }
        
        public string CODCORMONT {
            get {
                return this.cODCORMONTField;
            }
            set {
                this.cODCORMONTField = value;
            }
        }
        
        public string ESPECIE {
            get {
                return this.eSPECIEField;
            }
            set {
                this.eSPECIEField = value;
            }
        }
        
        public int RESTRICAO {
            get {
                return this.rESTRICAOField;
            }
            set {
                this.rESTRICAOField = value;
            }
        }
        
        public string CONDVIN {
            get {
                return this.cONDVINField;
            }
            set {
                this.cONDVINField = value;
            }
        }
        
        public decimal PESOBRUTO {
            get {
                return this.pESOBRUTOField;
            }
            set {
                this.pESOBRUTOField = value;
            }
        }
        
        public string CODMARCAMOD {
            get {
                return this.cODMARCAMODField;
            }
            set {
                this.cODMARCAMODField = value;
            }
        }
        
        public string TIPOPINTURA {
            get {
                return this.tIPOPINTURAField;
            }
            set {
                this.tIPOPINTURAField = value;
            }
        }
        
        public string CODCORDENATRAN {
            get {
                return this.cODCORDENATRANField;
            }
            set {
                this.cODCORDENATRANField = value;
            }
        }
    }
}

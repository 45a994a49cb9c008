namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVENTO_CCORRECAO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVENTO_CANCELAMENTO))]
    public class EVENTO {
        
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
        
        public System.DateTime DHREGEVENTO {
            get {
                return this.dHREGEVENTOField;
            }
            set {
                this.dHREGEVENTOField = value;
            }
        }
        
        public int NRNOTA {
            get {
                return this.nRNOTAField;
            }
            set {
                this.nRNOTAField = value;
            }
        }
        
        public string PROTOCOLO {
            get {
                return this.pROTOCOLOField;
            }
            set {
                this.pROTOCOLOField = value;
            }
        }
        
        public int SERIE {
            get {
                return this.sERIEField;
            }
            set {
                this.sERIEField = value;
            }
        }
        
        public int ORGAO {
            get {
                return this.oRGAOField;
            }
            set {
                this.oRGAOField = value;
            }
        }
        
        public System.DateTime DHEVENTO {
            get {
                return this.dHEVENTOField;
            }
            set {
                this.dHEVENTOField = value;
            }
        }
        
        public int TPEVENTO {
            get {
                return this.tPEVENTOField;
            }
            set {
                this.tPEVENTOField = value;
            }
        }
        
        public string DESCEVENTO {
            get {
                return this.dESCEVENTOField;
            }
            set {
                this.dESCEVENTOField = value;
            }
        }
        
        public int NSEQEVENTO {
            get {
                return this.nSEQEVENTOField;
            }
            set {
                this.nSEQEVENTOField = value;
            }
        }
        
        public string VEREVENTO {
            get {
                return this.vEREVENTOField;
            }
            set {
                this.vEREVENTOField = value;
            }
        }
        
        public string STATUS {
            get {
                return this.sTATUSField;
            }
            set {
                this.sTATUSField = value;
            }
        }
    }
}

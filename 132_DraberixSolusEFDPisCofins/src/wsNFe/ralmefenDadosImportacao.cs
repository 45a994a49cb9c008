namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosImportacao {
        
        private string numeroDocumentoImportacaoField;
        
        private string dataDeRegistroDocumentoImportacaoField;
        
        private string localDesembaracoField;
        
        private string uFDesembaracaoField;
        
        private string dataDesembaracoField;
        
        private string codigoExportadorField;
        
        private int prod_IdField;
        
        private int dI_IdField;
        
        private ralmefenDadosAdicao[] ralmefen_adiField;
        
        public string NumeroDocumentoImportacao {
            get {
                return this.numeroDocumentoImportacaoField;
            }
            set {
                this.numeroDocumentoImportacaoField = value;
            }
        }
        
        public string DataDeRegistroDocumentoImportacao {
            get {
                return this.dataDeRegistroDocumentoImportacaoField;
            }
            set {
                this.dataDeRegistroDocumentoImportacaoField = value;
            }
        }
        
        public string LocalDesembaraco {
            get {
                return this.localDesembaracoField;
            }
            set {
                this.localDesembaracoField = value;
            }
        }
        
        public string UFDesembaracao {
            get {
                return this.uFDesembaracaoField;
            }
            set {
                this.uFDesembaracaoField = value;
            }
        }
        
        public string DataDesembaraco {
            get {
                return this.dataDesembaracoField;
            }
            set {
                this.dataDesembaracoField = value;
            }
        }
        
        public string CodigoExportador {
            get {
                return this.codigoExportadorField;
            }
            set {
                this.codigoExportadorField = value;
            }
        }
        
        public int prod_Id {
            get {
                return this.prod_IdField;
            }
            set {
                this.prod_IdField = value;
            }
        }
        
        public int DI_Id {
            get {
                return this.dI_IdField;
            }
            set {
                this.dI_IdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ralmefenDadosAdicao[] ralmefen_adi {
            get {
                return this.ralmefen_adiField;
            }
            set {
                this.ralmefen_adiField = value;
            }
        }
    }
}

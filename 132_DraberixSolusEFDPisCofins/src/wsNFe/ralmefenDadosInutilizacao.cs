namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosInutilizacao {
        
        private int numeroField;
        
        private string modeloField;
        
        private string serieField;
        
        private string justificativaField;
        
        private System.Nullable<int> idNFFatField;
        
        private int retorno_codField;
        
        private bool retorno_autorizadoField;
        
        private string retorno_protocoloField;
        
        public int numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
            }
        }
        
        public string modelo {
            get {
                return this.modeloField;
            }
            set {
                this.modeloField = value;
            }
        }
        
        public string serie {
            get {
                return this.serieField;
            }
            set {
                this.serieField = value;
            }
        }
        
        public string justificativa {
            get {
                return this.justificativaField;
            }
            set {
                this.justificativaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> idNFFat {
            get {
                return this.idNFFatField;
            }
            set {
                this.idNFFatField = value;
            }
        }
        
        public int Retorno_cod {
            get {
                return this.retorno_codField;
            }
            set {
                this.retorno_codField = value;
            }
        }
        
        public bool Retorno_autorizado {
            get {
                return this.retorno_autorizadoField;
            }
            set {
                this.retorno_autorizadoField = value;
            }
        }
        
        public string Retorno_protocolo {
            get {
                return this.retorno_protocoloField;
            }
            set {
                this.retorno_protocoloField = value;
            }
        }
    }
}

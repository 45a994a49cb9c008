namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosAdicao {
        
        private int numeroAdicaoField;
        
        private int numeroSequencialAdicaoField;
        
        private string codFabricanteEstrangeiroField;
        
        private string valorDescontoItemDIField;
        
        private int dI_IdField;
        
        public int NumeroAdicao {
            get {
                return this.numeroAdicaoField;
            }
            set {
                this.numeroAdicaoField = value;
            }
        }
        
        public int NumeroSequencialAdicao {
            get {
                return this.numeroSequencialAdicaoField;
            }
            set {
                this.numeroSequencialAdicaoField = value;
            }
        }
        
        public string CodFabricanteEstrangeiro {
            get {
                return this.codFabricanteEstrangeiroField;
            }
            set {
                this.codFabricanteEstrangeiroField = value;
            }
        }
        
        public string ValorDescontoItemDI {
            get {
                return this.valorDescontoItemDIField;
            }
            set {
                this.valorDescontoItemDIField = value;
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
    }
}

namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosImpostos {
        
        private int imposto_IdField;
        
        private int det_IdField;
        
        private ralmefenDadosImpostoImportacao ralmefen_impostoimportacaoField;
        
        private ralmefenDadosISSQN ralmefen_issqnField;
        
        private ralmefenDadosPISST ralmefen_pisstField;
        
        private ralmefenDadosCOFINS ralmefen_cofinsField;
        
        private ralmefenDadosPIS ralmefen_pisField;
        
        private ralmefenDadosIPI ralmefen_ipiField;
        
        private ralmefenDadosICMS ralmefen_icmsField;
        
        private Impostos auxiliarImpostosField;
        
        public int imposto_Id {
            get {
                return this.imposto_IdField;
            }
            set {
                this.imposto_IdField = value;
            }
        }
        
        public int det_Id {
            get {
                return this.det_IdField;
            }
            set {
                this.det_IdField = value;
            }
        }
        
        public ralmefenDadosImpostoImportacao ralmefen_impostoimportacao {
            get {
                return this.ralmefen_impostoimportacaoField;
            }
            set {
                this.ralmefen_impostoimportacaoField = value;
            }
        }
        
        public ralmefenDadosISSQN ralmefen_issqn {
            get {
                return this.ralmefen_issqnField;
            }
            set {
                this.ralmefen_issqnField = value;
            }
        }
        
        public ralmefenDadosPISST ralmefen_pisst {
            get {
                return this.ralmefen_pisstField;
            }
            set {
                this.ralmefen_pisstField = value;
            }
        }
        
        public ralmefenDadosCOFINS ralmefen_cofins {
            get {
                return this.ralmefen_cofinsField;
            }
            set {
                this.ralmefen_cofinsField = value;
            }
        }
        
        public ralmefenDadosPIS ralmefen_pis {
            get {
                return this.ralmefen_pisField;
            }
            set {
                this.ralmefen_pisField = value;
            }
        }
        
        public ralmefenDadosIPI ralmefen_ipi {
            get {
                return this.ralmefen_ipiField;
            }
            set {
                this.ralmefen_ipiField = value;
            }
        }
        
        public ralmefenDadosICMS ralmefen_icms {
            get {
                return this.ralmefen_icmsField;
            }
            set {
                this.ralmefen_icmsField = value;
            }
        }
        
        public Impostos auxiliarImpostos {
            get {
                return this.auxiliarImpostosField;
            }
            set {
                this.auxiliarImpostosField = value;
            }
        }
    }
}

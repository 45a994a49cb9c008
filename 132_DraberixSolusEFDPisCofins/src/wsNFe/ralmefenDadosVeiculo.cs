namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosVeiculo {
        
        private int tipooperacaoField;
        
        private string tipoveiculoField;
        
        private int combustivelField;
        
        private int condveiculoField;
        
        private string nummotorField;
        
        private string chassiField;
        
        private string cilindradasField;
        
        private string potenciaField;
        
        private decimal pesoliqField;
        
        private string anofabField;
        
        private string anomodField;
        
        private string numserieField;
        
        private decimal tracaomaxField;
        
        private string disteixosField;
        
        private int lotacaoField;
        
        private string desccorField;
        
        private string codcormontField;
        
        private string especieField;
        
        private int restricaoField;
        
        private string condvinField;
        
        private decimal pesobrutoField;
        
        private string codmarcamodField;
        
        private string tipopinturaField;
        
        private string codcordenatranField;
        
        public int tipooperacao {
            get {
                return this.tipooperacaoField;
            }
            set {
                this.tipooperacaoField = value;
            }
        }
        
        public string tipoveiculo {
            get {
                return this.tipoveiculoField;
            }
            set {
                this.tipoveiculoField = value;
            }
        }
        
        public int combustivel {
            get {
                return this.combustivelField;
            }
            set {
                this.combustivelField = value;
            }
        }
        
        public int condveiculo {
            get {
                return this.condveiculoField;
            }
            set {
                this.condveiculoField = value;
            }
        }
        
        public string nummotor {
            get {
                return this.nummotorField;
            }
            set {
                this.nummotorField = value;
            }
        }
        
        public string chassi {
            get {
                return this.chassiField;
            }
            set {
                this.chassiField = value;
            }
        }
        
        public string cilindradas {
            get {
                return this.cilindradasField;
            }
            set {
                this.cilindradasField = value;
            }
        }
        
        public string potencia {
            get {
                return this.potenciaField;
            }
            set {
                this.potenciaField = value;
            }
        }
        
        public decimal pesoliq {
            get {
                return this.pesoliqField;
            }
            set {
                this.pesoliqField = value;
            }
        }
        
        public string anofab {
            get {
                return this.anofabField;
            }
            set {
                this.anofabField = value;
            }
        }
        
        public string anomod {
            get {
                return this.anomodField;
            }
            set {
                this.anomodField = value;
            }
        }
        
        public string numserie {
            get {
                return this.numserieField;
            }
            set {
                this.numserieField = value;
            }
        }
        
        public decimal tracaomax {
            get {
                return this.tracaomaxField;
            }
            set {
                this.tracaomaxField = value;
            }
        }
        
        public string disteixos {
            get {
                return this.disteixosField;
            }
            set {
                this.disteixosField = value;
            }
        }
        
        public int lotacao {
            get {
                return this.lotacaoField;
            }
            set {
                this.lotacaoField = value;
            }
        }
        
        public string desccor {
            get {
                return this.desccorField;
            }
            set {
                this.desccorField = value;
            }
        }
        
        public string codcormont {
            get {
                return this.codcormontField;
            }
            set {
                this.codcormontField = value;
            }
        }
        
        public string especie {
            get {
                return this.especieField;
            }
            set {
                this.especieField = value;
            }
        }
        
        public int restricao {
            get {
                return this.restricaoField;
            }
            set {
                this.restricaoField = value;
            }
        }
        
        public string condvin {
            get {
                return this.condvinField;
            }
            set {
                this.condvinField = value;
            }
        }
        
        public decimal pesobruto {
            get {
                return this.pesobrutoField;
            }
            set {
                this.pesobrutoField = value;
            }
        }
        
        public string codmarcamod {
            get {
                return this.codmarcamodField;
            }
            set {
                this.codmarcamodField = value;
            }
        }
        
        public string tipopintura {
            get {
                return this.tipopinturaField;
            }
            set {
                this.tipopinturaField = value;
            }
        }
        
        public string codcordenatran {
            get {
                return this.codcordenatranField;
            }
            set {
                this.codcordenatranField = value;
            }
        }
    }
}

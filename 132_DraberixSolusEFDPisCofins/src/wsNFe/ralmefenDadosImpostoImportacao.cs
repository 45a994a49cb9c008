namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosImpostoImportacao {
        
        private string valorBaseCalculoField;
        
        private string valorDespesasAduaneirasField;
        
        private string valorImpostoImportacaoField;
        
        private string valorImpostoOperacoesFinanceirasField;
        
        private int imposto_IdField;
        
        public string ValorBaseCalculo {
            get {
                return this.valorBaseCalculoField;
            }
            set {
                this.valorBaseCalculoField = value;
            }
        }
        
        public string ValorDespesasAduaneiras {
            get {
                return this.valorDespesasAduaneirasField;
            }
            set {
                this.valorDespesasAduaneirasField = value;
            }
        }
        
        public string ValorImpostoImportacao {
            get {
                return this.valorImpostoImportacaoField;
            }
            set {
                this.valorImpostoImportacaoField = value;
            }
        }
        
        public string ValorImpostoOperacoesFinanceiras {
            get {
                return this.valorImpostoOperacoesFinanceirasField;
            }
            set {
                this.valorImpostoOperacoesFinanceirasField = value;
            }
        }
        
        public int imposto_Id {
            get {
                return this.imposto_IdField;
            }
            set {
                this.imposto_IdField = value;
            }
        }
    }
}

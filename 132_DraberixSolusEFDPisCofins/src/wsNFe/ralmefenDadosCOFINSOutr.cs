namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosCOFINSOutr {
        
        private string cOFINS_CodigoSituacaoTributariaField;
        
        private string valorBaseCalculoField;
        
        private string aliquotaCOFINSField;
        
        private string quantidadeBaseCalculoProdField;
        
        private string aliquotaCOFINSProdField;
        
        private string valorCOFINSField;
        
        private int cOFINS_IdField;
        
        public string COFINS_CodigoSituacaoTributaria {
            get {
                return this.cOFINS_CodigoSituacaoTributariaField;
            }
            set {
                this.cOFINS_CodigoSituacaoTributariaField = value;
            }
        }
        
        public string ValorBaseCalculo {
            get {
                return this.valorBaseCalculoField;
            }
            set {
                this.valorBaseCalculoField = value;
            }
        }
        
        public string AliquotaCOFINS {
            get {
                return this.aliquotaCOFINSField;
            }
            set {
                this.aliquotaCOFINSField = value;
            }
        }
        
        public string QuantidadeBaseCalculoProd {
            get {
                return this.quantidadeBaseCalculoProdField;
            }
            set {
                this.quantidadeBaseCalculoProdField = value;
            }
        }
        
        public string AliquotaCOFINSProd {
            get {
                return this.aliquotaCOFINSProdField;
            }
            set {
                this.aliquotaCOFINSProdField = value;
            }
        }
        
        public string ValorCOFINS {
            get {
                return this.valorCOFINSField;
            }
            set {
                this.valorCOFINSField = value;
            }
        }
        
        public int COFINS_Id {
            get {
                return this.cOFINS_IdField;
            }
            set {
                this.cOFINS_IdField = value;
            }
        }
    }
}

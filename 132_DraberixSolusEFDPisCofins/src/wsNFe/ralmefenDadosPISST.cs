namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosPISST {
        
        private string valorBaseCalculoField;
        
        private string vlrAliquotaPISField;
        
        private string quantidadeBaseCalculoProdField;
        
        private string aliquotaPISProdField;
        
        private string vlrPISField;
        
        private int imposto_IdField;
        
        public string ValorBaseCalculo {
            get {
                return this.valorBaseCalculoField;
            }
            set {
                this.valorBaseCalculoField = value;
            }
        }
        
        public string VlrAliquotaPIS {
            get {
                return this.vlrAliquotaPISField;
            }
            set {
                this.vlrAliquotaPISField = value;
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
        
        public string AliquotaPISProd {
            get {
                return this.aliquotaPISProdField;
            }
            set {
                this.aliquotaPISProdField = value;
            }
        }
        
        public string VlrPIS {
            get {
                return this.vlrPISField;
            }
            set {
                this.vlrPISField = value;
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

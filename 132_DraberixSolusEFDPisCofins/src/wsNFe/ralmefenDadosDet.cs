namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosDet {
        
        private int det_IdField;
        
        private int numeroItemNFField;
        
        private string informacaoAdicionalProdutoField;
        
        private int infNFe_IdField;
        
        private ralmefenDadosProduto ralmefen_prodField;
        
        private ralmefenDadosImpostos ralmefen_impostoField;
        
        public int det_Id {
            get {
                return this.det_IdField;
            }
            set {
                this.det_IdField = value;
            }
        }
        
        public int NumeroItemNF {
            get {
                return this.numeroItemNFField;
            }
            set {
                this.numeroItemNFField = value;
            }
        }
        
        public string InformacaoAdicionalProduto {
            get {
                return this.informacaoAdicionalProdutoField;
            }
            set {
                this.informacaoAdicionalProdutoField = value;
            }
        }
        
        public int infNFe_Id {
            get {
                return this.infNFe_IdField;
            }
            set {
                this.infNFe_IdField = value;
            }
        }
        
        public ralmefenDadosProduto ralmefen_prod {
            get {
                return this.ralmefen_prodField;
            }
            set {
                this.ralmefen_prodField = value;
            }
        }
        
        public ralmefenDadosImpostos ralmefen_imposto {
            get {
                return this.ralmefen_impostoField;
            }
            set {
                this.ralmefen_impostoField = value;
            }
        }
    }
}

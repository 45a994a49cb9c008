namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosCOFINSNT {
        
        private string cOFINS_CodigoSituacaoTributariaField;
        
        private int cOFINS_IdField;
        
        public string COFINS_CodigoSituacaoTributaria {
            get {
                return this.cOFINS_CodigoSituacaoTributariaField;
            }
            set {
                this.cOFINS_CodigoSituacaoTributariaField = value;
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

namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosCOFINS {
        
        private int cOFINS_IdField;
        
        private int imposto_IdField;
        
        private ralmefenDadosCOFINSAliq ralmefen_cofinsaliqField;
        
        private ralmefenDadosCOFINSQtde ralmefen_cofinsqtdeField;
        
        private ralmefenDadosCOFINSNT ralmefen_cofinsntField;
        
        private ralmefenDadosCOFINSOutr ralmefen_cofinsoutrField;
        
        public int COFINS_Id {
            get {
                return this.cOFINS_IdField;
            }
            set {
                this.cOFINS_IdField = value;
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
        
        public ralmefenDadosCOFINSAliq ralmefen_cofinsaliq {
            get {
                return this.ralmefen_cofinsaliqField;
            }
            set {
                this.ralmefen_cofinsaliqField = value;
            }
        }
        
        public ralmefenDadosCOFINSQtde ralmefen_cofinsqtde {
            get {
                return this.ralmefen_cofinsqtdeField;
            }
            set {
                this.ralmefen_cofinsqtdeField = value;
            }
        }
        
        public ralmefenDadosCOFINSNT ralmefen_cofinsnt {
            get {
                return this.ralmefen_cofinsntField;
            }
            set {
                this.ralmefen_cofinsntField = value;
            }
        }
        
        public ralmefenDadosCOFINSOutr ralmefen_cofinsoutr {
            get {
                return this.ralmefen_cofinsoutrField;
            }
            set {
                this.ralmefen_cofinsoutrField = value;
            }
        }
    }
}

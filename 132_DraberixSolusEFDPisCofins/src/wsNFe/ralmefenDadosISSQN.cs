using DRABERIX.NFe2;
namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosISSQN {
        
        private string valorBaseCalculoField;
        
        private string valorAliquotaField;
        
        private string valorISSQNField;
        
        private int codigoMunicipioFatoGeradorField;
        
        private string itemListaServicosField;
        
        private EnmISSQN_CodigoListaServicos cListaServicosField;
        
        private string cSituacaoTributariaField;
        
        private int imposto_IdField;
        
        public string ValorBaseCalculo {
            get {
                return this.valorBaseCalculoField;
            }
            set {
                this.valorBaseCalculoField = value;
            }
        }
        
        public string ValorAliquota {
            get {
                return this.valorAliquotaField;
            }
            set {
                this.valorAliquotaField = value;
            }
        }
        
        public string ValorISSQN {
            get {
                return this.valorISSQNField;
            }
            set {
                this.valorISSQNField = value;
            }
        }
        
        public int codigoMunicipioFatoGerador {
            get {
                return this.codigoMunicipioFatoGeradorField;
            }
            set {
                this.codigoMunicipioFatoGeradorField = value;
            }
        }
        
        public string ItemListaServicos {
            get {
                return this.itemListaServicosField;
            }
            set {
                this.itemListaServicosField = value;
            }
        }
        
        public EnmISSQN_CodigoListaServicos cListaServicos {
            get {
                return this.cListaServicosField;
            }
            set {
                this.cListaServicosField = value;
            }
        }
        
        public string cSituacaoTributaria {
            get {
                return this.cSituacaoTributariaField;
            }
            set {
                this.cSituacaoTributariaField = value;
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

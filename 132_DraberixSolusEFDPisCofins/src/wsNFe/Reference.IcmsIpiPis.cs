using DRABERIX.NFe2;
namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosICMS51 {
        
        private EnmOrigemMercadoria iCMS_OrigemMercadoriaField;
        
        private string iCMS_CodigosTributacaoICMSField;
        
        private int iCMS_ModalidadeBaseCalculoField;
        
        private string iCMS_PctReducaoBCField;
        
        private string iCMS_ValorBaseCalculoField;
        
        private string iCMS_AliquotaImpostoField;
        
        private string iCMS_ValorICMSField;
        
        private int iCMS_IdField;
        
        /// <remarks/>
        public EnmOrigemMercadoria ICMS_OrigemMercadoria {
            get {
                return this.iCMS_OrigemMercadoriaField;
            }
            set {
                this.iCMS_OrigemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_CodigosTributacaoICMS {
            get {
                return this.iCMS_CodigosTributacaoICMSField;
            }
            set {
                this.iCMS_CodigosTributacaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public int ICMS_ModalidadeBaseCalculo {
            get {
                return this.iCMS_ModalidadeBaseCalculoField;
            }
            set {
                this.iCMS_ModalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_PctReducaoBC {
            get {
                return this.iCMS_PctReducaoBCField;
            }
            set {
                this.iCMS_PctReducaoBCField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_ValorBaseCalculo {
            get {
                return this.iCMS_ValorBaseCalculoField;
            }
            set {
                this.iCMS_ValorBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_AliquotaImposto {
            get {
                return this.iCMS_AliquotaImpostoField;
            }
            set {
                this.iCMS_AliquotaImpostoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_ValorICMS {
            get {
                return this.iCMS_ValorICMSField;
            }
            set {
                this.iCMS_ValorICMSField = value;
            }
        }
        
        /// <remarks/>
        public int ICMS_Id {
            get {
                return this.iCMS_IdField;
            }
            set {
                this.iCMS_IdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosICMS40_41_50 {
        
        private EnmOrigemMercadoria iCMS_OrigemMercadoriaField;
        
        private string iCMS_CodigosTributacaoICMSField;
        
        private string iCMS_ValorICMSField;
        
        private Nullable<Enm_MotivoDesoneracaoICMS> iCMS_MotivoDesoneracaoField;
        
        private int iCMS_IdField;
        
        /// <remarks/>
        public EnmOrigemMercadoria ICMS_OrigemMercadoria {
            get {
                return this.iCMS_OrigemMercadoriaField;
            }
            set {
                this.iCMS_OrigemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_CodigosTributacaoICMS {
            get {
                return this.iCMS_CodigosTributacaoICMSField;
            }
            set {
                this.iCMS_CodigosTributacaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_ValorICMS {
            get {
                return this.iCMS_ValorICMSField;
            }
            set {
                this.iCMS_ValorICMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Nullable<Enm_MotivoDesoneracaoICMS> ICMS_MotivoDesoneracao {
            get {
                return this.iCMS_MotivoDesoneracaoField;
            }
            set {
                this.iCMS_MotivoDesoneracaoField = value;
            }
        }
        
        /// <remarks/>
        public int ICMS_Id {
            get {
                return this.iCMS_IdField;
            }
            set {
                this.iCMS_IdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosICMS30 {
        
        private EnmOrigemMercadoria iCMS_OrigemMercadoriaField;
        
        private string iCMS_CodigosTributacaoICMSField;
        
        private int iCMS_ModalidadeBaseCalculoField;
        
        private string iCMS_PctMargemValorAdicionadoField;
        
        private string iCMS_PctReducaoBC_STField;
        
        private string iCMS_VlrBC_STField;
        
        private string iCMS_Aliquota_STField;
        
        private string iCMS_Vlr_STField;
        
        private int iCMS_IdField;
        
        /// <remarks/>
        public EnmOrigemMercadoria ICMS_OrigemMercadoria {
            get {
                return this.iCMS_OrigemMercadoriaField;
            }
            set {
                this.iCMS_OrigemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_CodigosTributacaoICMS {
            get {
                return this.iCMS_CodigosTributacaoICMSField;
            }
            set {
                this.iCMS_CodigosTributacaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public int ICMS_ModalidadeBaseCalculo {
            get {
                return this.iCMS_ModalidadeBaseCalculoField;
            }
            set {
                this.iCMS_ModalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_PctMargemValorAdicionado {
            get {
                return this.iCMS_PctMargemValorAdicionadoField;
            }
            set {
                this.iCMS_PctMargemValorAdicionadoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_PctReducaoBC_ST {
            get {
                return this.iCMS_PctReducaoBC_STField;
            }
            set {
                this.iCMS_PctReducaoBC_STField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_VlrBC_ST {
            get {
                return this.iCMS_VlrBC_STField;
            }
            set {
                this.iCMS_VlrBC_STField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_Aliquota_ST {
            get {
                return this.iCMS_Aliquota_STField;
            }
            set {
                this.iCMS_Aliquota_STField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_Vlr_ST {
            get {
                return this.iCMS_Vlr_STField;
            }
            set {
                this.iCMS_Vlr_STField = value;
            }
        }
        
        /// <remarks/>
        public int ICMS_Id {
            get {
                return this.iCMS_IdField;
            }
            set {
                this.iCMS_IdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosICMS20 {
        
        private EnmOrigemMercadoria iCMS_OrigemMercadoriaField;
        
        private string iCMS_CodigosTributacaoICMSField;
        
        private int iCMS_ModalidadeBaseCalculoField;
        
        private string iCMS_PctReducaoBCField;
        
        private string iCMS_ValorBaseCalculoField;
        
        private string iCMS_AliquotaImpostoField;
        
        private string iCMS_ValorICMSField;
        
        private int iCMS_IdField;
        
        /// <remarks/>
        public EnmOrigemMercadoria ICMS_OrigemMercadoria {
            get {
                return this.iCMS_OrigemMercadoriaField;
            }
            set {
                this.iCMS_OrigemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_CodigosTributacaoICMS {
            get {
                return this.iCMS_CodigosTributacaoICMSField;
            }
            set {
                this.iCMS_CodigosTributacaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public int ICMS_ModalidadeBaseCalculo {
            get {
                return this.iCMS_ModalidadeBaseCalculoField;
            }
            set {
                this.iCMS_ModalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_PctReducaoBC {
            get {
                return this.iCMS_PctReducaoBCField;
            }
            set {
                this.iCMS_PctReducaoBCField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_ValorBaseCalculo {
            get {
                return this.iCMS_ValorBaseCalculoField;
            }
            set {
                this.iCMS_ValorBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_AliquotaImposto {
            get {
                return this.iCMS_AliquotaImpostoField;
            }
            set {
                this.iCMS_AliquotaImpostoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_ValorICMS {
            get {
                return this.iCMS_ValorICMSField;
            }
            set {
                this.iCMS_ValorICMSField = value;
            }
        }
        
        /// <remarks/>
        public int ICMS_Id {
            get {
                return this.iCMS_IdField;
            }
            set {
                this.iCMS_IdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosICMS10 {
        
        private EnmOrigemMercadoria iCMS_OrigemMercadoriaField;
        
        private string iCMS_CodigosTributacaoICMSField;
        
        private int iCMS_ModalidadeBaseCalculoField;
        
        private string iCMS_ValorBaseCalculoField;
        
        private string iCMS_AliquotaImpostoField;
        
        private string iCMS_ValorICMSField;
        
        private int iCMS_ModalidadeBaseCalculoSubTribField;
        
        private string iCMS_PctMargemValorAdicionadoField;
        
        private string iCMS_PctReducaoBC_STField;
        
        private string iCMS_VlrBC_STField;
        
        private string iCMS_Aliquota_STField;
        
        private string iCMS_Vlr_STField;
        
        private int iCMS_IdField;
        
        /// <remarks/>
        public EnmOrigemMercadoria ICMS_OrigemMercadoria {
            get {
                return this.iCMS_OrigemMercadoriaField;
            }
            set {
                this.iCMS_OrigemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_CodigosTributacaoICMS {
            get {
                return this.iCMS_CodigosTributacaoICMSField;
            }
            set {
                this.iCMS_CodigosTributacaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public int ICMS_ModalidadeBaseCalculo {
            get {
                return this.iCMS_ModalidadeBaseCalculoField;
            }
            set {
                this.iCMS_ModalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_ValorBaseCalculo {
            get {
                return this.iCMS_ValorBaseCalculoField;
            }
            set {
                this.iCMS_ValorBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_AliquotaImposto {
            get {
                return this.iCMS_AliquotaImpostoField;
            }
            set {
                this.iCMS_AliquotaImpostoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_ValorICMS {
            get {
                return this.iCMS_ValorICMSField;
            }
            set {
                this.iCMS_ValorICMSField = value;
            }
        }
        
        /// <remarks/>
        public int ICMS_ModalidadeBaseCalculoSubTrib {
            get {
                return this.iCMS_ModalidadeBaseCalculoSubTribField;
            }
            set {
                this.iCMS_ModalidadeBaseCalculoSubTribField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_PctMargemValorAdicionado {
            get {
                return this.iCMS_PctMargemValorAdicionadoField;
            }
            set {
                this.iCMS_PctMargemValorAdicionadoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_PctReducaoBC_ST {
            get {
                return this.iCMS_PctReducaoBC_STField;
            }
            set {
                this.iCMS_PctReducaoBC_STField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_VlrBC_ST {
            get {
                return this.iCMS_VlrBC_STField;
            }
            set {
                this.iCMS_VlrBC_STField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_Aliquota_ST {
            get {
                return this.iCMS_Aliquota_STField;
            }
            set {
                this.iCMS_Aliquota_STField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_Vlr_ST {
            get {
                return this.iCMS_Vlr_STField;
            }
            set {
                this.iCMS_Vlr_STField = value;
            }
        }
        
        /// <remarks/>
        public int ICMS_Id {
            get {
                return this.iCMS_IdField;
            }
            set {
                this.iCMS_IdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosICMS00 {
        
        private EnmOrigemMercadoria iCMS_OrigemMercadoriaField;
        
        private string iCMS_CodigosTributacaoICMSField;
        
        private int iCMS_ModalidadeBaseCalculoField;
        
        private string iCMS_ValorBaseCalculoField;
        
        private string iCMS_AliquotaImpostoField;
        
        private string iCMS_ValorICMSField;
        
        private int iCMS_IdField;
        
        /// <remarks/>
        public EnmOrigemMercadoria ICMS_OrigemMercadoria {
            get {
                return this.iCMS_OrigemMercadoriaField;
            }
            set {
                this.iCMS_OrigemMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_CodigosTributacaoICMS {
            get {
                return this.iCMS_CodigosTributacaoICMSField;
            }
            set {
                this.iCMS_CodigosTributacaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public int ICMS_ModalidadeBaseCalculo {
            get {
                return this.iCMS_ModalidadeBaseCalculoField;
            }
            set {
                this.iCMS_ModalidadeBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_ValorBaseCalculo {
            get {
                return this.iCMS_ValorBaseCalculoField;
            }
            set {
                this.iCMS_ValorBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_AliquotaImposto {
            get {
                return this.iCMS_AliquotaImpostoField;
            }
            set {
                this.iCMS_AliquotaImpostoField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_ValorICMS {
            get {
                return this.iCMS_ValorICMSField;
            }
            set {
                this.iCMS_ValorICMSField = value;
            }
        }
        
        /// <remarks/>
        public int ICMS_Id {
            get {
                return this.iCMS_IdField;
            }
            set {
                this.iCMS_IdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosICMS {
        
        private int iCMS_IdField;
        
        private int imposto_IdField;
        
        private ralmefenDadosICMS00 ralmefen_icms00Field;
        
        private ralmefenDadosICMS10 ralmefen_icms10Field;
        
        private ralmefenDadosICMS20 ralmefen_icms20Field;
        
        private ralmefenDadosICMS30 ralmefen_icms30Field;
        
        private ralmefenDadosICMS40_41_50 ralmefen_icms40_41_50Field;
        
        private ralmefenDadosICMS51 ralmefen_icms51Field;
        
        private ralmefenDadosICMS60 ralmefen_icms60Field;
        
        private ralmefenDadosICMS70 ralmefen_icms70Field;
        
        private ralmefenDadosICMS90 ralmefen_icms90Field;
        
        private ralmefenDadosICMSPart ralmefen_icmspartField;
        
        private ralmefenDadosICMSSt ralmefen_icmsstField;
        
        private ralmefenDadosICMSSN101 ralmefen_icms101Field;
        
        private ralmefenDadosICMSSN102_103_300_400 ralmefen_icms102_103_300_400Field;
        
        private ralmefenDadosICMSSN201 ralmefen_icmssn201Field;
        
        private ralmefenDadosICMSSN202_203 ralmefen_icmssn202_203Field;
        
        private ralmefenDadosICMSSN500 ralmefen_icmssn500Field;
        
        private ralmefenDadosICMSSN900 ralmefen_icmssn900Field;
        
        /// <remarks/>
        public int ICMS_Id {
            get {
                return this.iCMS_IdField;
            }
            set {
                this.iCMS_IdField = value;
            }
        }
        
        /// <remarks/>
        public int imposto_Id {
            get {
                return this.imposto_IdField;
            }
            set {
                this.imposto_IdField = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMS00 ralmefen_icms00 {
            get {
                return this.ralmefen_icms00Field;
            }
            set {
                this.ralmefen_icms00Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMS10 ralmefen_icms10 {
            get {
                return this.ralmefen_icms10Field;
            }
            set {
                this.ralmefen_icms10Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMS20 ralmefen_icms20 {
            get {
                return this.ralmefen_icms20Field;
            }
            set {
                this.ralmefen_icms20Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMS30 ralmefen_icms30 {
            get {
                return this.ralmefen_icms30Field;
            }
            set {
                this.ralmefen_icms30Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMS40_41_50 ralmefen_icms40_41_50 {
            get {
                return this.ralmefen_icms40_41_50Field;
            }
            set {
                this.ralmefen_icms40_41_50Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMS51 ralmefen_icms51 {
            get {
                return this.ralmefen_icms51Field;
            }
            set {
                this.ralmefen_icms51Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMS60 ralmefen_icms60 {
            get {
                return this.ralmefen_icms60Field;
            }
            set {
                this.ralmefen_icms60Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMS70 ralmefen_icms70 {
            get {
                return this.ralmefen_icms70Field;
            }
            set {
                this.ralmefen_icms70Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMS90 ralmefen_icms90 {
            get {
                return this.ralmefen_icms90Field;
            }
            set {
                this.ralmefen_icms90Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMSPart ralmefen_icmspart {
            get {
                return this.ralmefen_icmspartField;
            }
            set {
                this.ralmefen_icmspartField = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMSSt ralmefen_icmsst {
            get {
                return this.ralmefen_icmsstField;
            }
            set {
                this.ralmefen_icmsstField = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMSSN101 ralmefen_icms101 {
            get {
                return this.ralmefen_icms101Field;
            }
            set {
                this.ralmefen_icms101Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMSSN102_103_300_400 ralmefen_icms102_103_300_400 {
            get {
                return this.ralmefen_icms102_103_300_400Field;
            }
            set {
                this.ralmefen_icms102_103_300_400Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMSSN201 ralmefen_icmssn201 {
            get {
                return this.ralmefen_icmssn201Field;
            }
            set {
                this.ralmefen_icmssn201Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMSSN202_203 ralmefen_icmssn202_203 {
            get {
                return this.ralmefen_icmssn202_203Field;
            }
            set {
                this.ralmefen_icmssn202_203Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMSSN500 ralmefen_icmssn500 {
            get {
                return this.ralmefen_icmssn500Field;
            }
            set {
                this.ralmefen_icmssn500Field = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosICMSSN900 ralmefen_icmssn900 {
            get {
                return this.ralmefen_icmssn900Field;
            }
            set {
                this.ralmefen_icmssn900Field = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosIPINT {
        
        private string iCMS_CodigosTributacaoICMSField;
        
        private int iPI_IdField;
        
        /// <remarks/>
        public string ICMS_CodigosTributacaoICMS {
            get {
                return this.iCMS_CodigosTributacaoICMSField;
            }
            set {
                this.iCMS_CodigosTributacaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public int IPI_Id {
            get {
                return this.iPI_IdField;
            }
            set {
                this.iPI_IdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosIPITrib {
        
        private string iCMS_CodigosTributacaoICMSField;
        
        private string iCMS_ValorBaseCalculoField;
        
        private string aliquotaIPIField;
        
        private string quantidadeUnidadeField;
        
        private string valorUnidadeField;
        
        private string valorIPIField;
        
        private int iPI_IdField;
        
        /// <remarks/>
        public string ICMS_CodigosTributacaoICMS {
            get {
                return this.iCMS_CodigosTributacaoICMSField;
            }
            set {
                this.iCMS_CodigosTributacaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_ValorBaseCalculo {
            get {
                return this.iCMS_ValorBaseCalculoField;
            }
            set {
                this.iCMS_ValorBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string AliquotaIPI {
            get {
                return this.aliquotaIPIField;
            }
            set {
                this.aliquotaIPIField = value;
            }
        }
        
        /// <remarks/>
        public string QuantidadeUnidade {
            get {
                return this.quantidadeUnidadeField;
            }
            set {
                this.quantidadeUnidadeField = value;
            }
        }
        
        /// <remarks/>
        public string ValorUnidade {
            get {
                return this.valorUnidadeField;
            }
            set {
                this.valorUnidadeField = value;
            }
        }
        
        /// <remarks/>
        public string ValorIPI {
            get {
                return this.valorIPIField;
            }
            set {
                this.valorIPIField = value;
            }
        }
        
        /// <remarks/>
        public int IPI_Id {
            get {
                return this.iPI_IdField;
            }
            set {
                this.iPI_IdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosIPI {
        
        private int iPI_IdField;
        
        private string iPI_ClasseEnquadramentoField;
        
        private string cPNJ_ProdutorQuandoNaoEmitenteField;
        
        private string iPI_CodSeloControleField;
        
        private string iPI_QtdeSeloControleField;
        
        private string iPI_CodEnquadramentoLegalField;
        
        private int imposto_IdField;
        
        private ralmefenDadosIPITrib ralmefen_ipitribField;
        
        private ralmefenDadosIPINT ralmefen_ipintField;
        
        /// <remarks/>
        public int IPI_Id {
            get {
                return this.iPI_IdField;
            }
            set {
                this.iPI_IdField = value;
            }
        }
        
        /// <remarks/>
        public string IPI_ClasseEnquadramento {
            get {
                return this.iPI_ClasseEnquadramentoField;
            }
            set {
                this.iPI_ClasseEnquadramentoField = value;
            }
        }
        
        /// <remarks/>
        public string CPNJ_ProdutorQuandoNaoEmitente {
            get {
                return this.cPNJ_ProdutorQuandoNaoEmitenteField;
            }
            set {
                this.cPNJ_ProdutorQuandoNaoEmitenteField = value;
            }
        }
        
        /// <remarks/>
        public string IPI_CodSeloControle {
            get {
                return this.iPI_CodSeloControleField;
            }
            set {
                this.iPI_CodSeloControleField = value;
            }
        }
        
        /// <remarks/>
        public string IPI_QtdeSeloControle {
            get {
                return this.iPI_QtdeSeloControleField;
            }
            set {
                this.iPI_QtdeSeloControleField = value;
            }
        }
        
        /// <remarks/>
        public string IPI_CodEnquadramentoLegal {
            get {
                return this.iPI_CodEnquadramentoLegalField;
            }
            set {
                this.iPI_CodEnquadramentoLegalField = value;
            }
        }
        
        /// <remarks/>
        public int imposto_Id {
            get {
                return this.imposto_IdField;
            }
            set {
                this.imposto_IdField = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosIPITrib ralmefen_ipitrib {
            get {
                return this.ralmefen_ipitribField;
            }
            set {
                this.ralmefen_ipitribField = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosIPINT ralmefen_ipint {
            get {
                return this.ralmefen_ipintField;
            }
            set {
                this.ralmefen_ipintField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosPISOutr {
        
        private string pIS_CodigoSituacaoTributariaField;
        
        private string valorBaseCalculoField;
        
        private string aliquotaPISField;
        
        private string quantidadeBCVendidaField;
        
        private string vlrAliquotaPISField;
        
        private string valorPISField;
        
        private int pIS_IdField;
        
        /// <remarks/>
        public string PIS_CodigoSituacaoTributaria {
            get {
                return this.pIS_CodigoSituacaoTributariaField;
            }
            set {
                this.pIS_CodigoSituacaoTributariaField = value;
            }
        }
        
        /// <remarks/>
        public string ValorBaseCalculo {
            get {
                return this.valorBaseCalculoField;
            }
            set {
                this.valorBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string AliquotaPIS {
            get {
                return this.aliquotaPISField;
            }
            set {
                this.aliquotaPISField = value;
            }
        }
        
        /// <remarks/>
        public string QuantidadeBCVendida {
            get {
                return this.quantidadeBCVendidaField;
            }
            set {
                this.quantidadeBCVendidaField = value;
            }
        }
        
        /// <remarks/>
        public string VlrAliquotaPIS {
            get {
                return this.vlrAliquotaPISField;
            }
            set {
                this.vlrAliquotaPISField = value;
            }
        }
        
        /// <remarks/>
        public string ValorPIS {
            get {
                return this.valorPISField;
            }
            set {
                this.valorPISField = value;
            }
        }
        
        /// <remarks/>
        public int PIS_Id {
            get {
                return this.pIS_IdField;
            }
            set {
                this.pIS_IdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosPISNT {
        
        private string pIS_CodigoSituacaoTributariaField;
        
        private int pIS_IdField;
        
        /// <remarks/>
        public string PIS_CodigoSituacaoTributaria {
            get {
                return this.pIS_CodigoSituacaoTributariaField;
            }
            set {
                this.pIS_CodigoSituacaoTributariaField = value;
            }
        }
        
        /// <remarks/>
        public int PIS_Id {
            get {
                return this.pIS_IdField;
            }
            set {
                this.pIS_IdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosPISQtde {
        
        private string iCMS_CodigosTributacaoICMSField;
        
        private string quantidadeBCVendidaField;
        
        private string vlrAliquotaPISField;
        
        private string valorPISField;
        
        private int pIS_IdField;
        
        /// <remarks/>
        public string ICMS_CodigosTributacaoICMS {
            get {
                return this.iCMS_CodigosTributacaoICMSField;
            }
            set {
                this.iCMS_CodigosTributacaoICMSField = value;
            }
        }
        
        /// <remarks/>
        public string QuantidadeBCVendida {
            get {
                return this.quantidadeBCVendidaField;
            }
            set {
                this.quantidadeBCVendidaField = value;
            }
        }
        
        /// <remarks/>
        public string VlrAliquotaPIS {
            get {
                return this.vlrAliquotaPISField;
            }
            set {
                this.vlrAliquotaPISField = value;
            }
        }
        
        /// <remarks/>
        public string ValorPIS {
            get {
                return this.valorPISField;
            }
            set {
                this.valorPISField = value;
            }
        }
        
        /// <remarks/>
        public int PIS_Id {
            get {
                return this.pIS_IdField;
            }
            set {
                this.pIS_IdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosPISAliq {
        
        private string pIS_CodigoSituacaoTributariaField;
        
        private string iCMS_ValorBaseCalculoField;
        
        private string aliquotaPISField;
        
        private string valorPISField;
        
        private int pIS_IdField;
        
        /// <remarks/>
        public string PIS_CodigoSituacaoTributaria {
            get {
                return this.pIS_CodigoSituacaoTributariaField;
            }
            set {
                this.pIS_CodigoSituacaoTributariaField = value;
            }
        }
        
        /// <remarks/>
        public string ICMS_ValorBaseCalculo {
            get {
                return this.iCMS_ValorBaseCalculoField;
            }
            set {
                this.iCMS_ValorBaseCalculoField = value;
            }
        }
        
        /// <remarks/>
        public string AliquotaPIS {
            get {
                return this.aliquotaPISField;
            }
            set {
                this.aliquotaPISField = value;
            }
        }
        
        /// <remarks/>
        public string valorPIS {
            get {
                return this.valorPISField;
            }
            set {
                this.valorPISField = value;
            }
        }
        
        /// <remarks/>
        public int PIS_Id {
            get {
                return this.pIS_IdField;
            }
            set {
                this.pIS_IdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ralmefenDadosPIS {
        
        private int pIS_IdField;
        
        private int imposto_IdField;
        
        private ralmefenDadosPISAliq ralmefen_pisaliqField;
        
        private ralmefenDadosPISQtde ralmefen_pisqtdeField;
        
        private ralmefenDadosPISNT ralmefen_pisntField;
        
        private ralmefenDadosPISOutr ralmefen_pisoutrField;
        
        /// <remarks/>
        public int PIS_Id {
            get {
                return this.pIS_IdField;
            }
            set {
                this.pIS_IdField = value;
            }
        }
        
        /// <remarks/>
        public int imposto_Id {
            get {
                return this.imposto_IdField;
            }
            set {
                this.imposto_IdField = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosPISAliq ralmefen_pisaliq {
            get {
                return this.ralmefen_pisaliqField;
            }
            set {
                this.ralmefen_pisaliqField = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosPISQtde ralmefen_pisqtde {
            get {
                return this.ralmefen_pisqtdeField;
            }
            set {
                this.ralmefen_pisqtdeField = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosPISNT ralmefen_pisnt {
            get {
                return this.ralmefen_pisntField;
            }
            set {
                this.ralmefen_pisntField = value;
            }
        }
        
        /// <remarks/>
        public ralmefenDadosPISOutr ralmefen_pisoutr {
            get {
                return this.ralmefen_pisoutrField;
            }
            set {
                this.ralmefen_pisoutrField = value;
            }
        }
    }
}

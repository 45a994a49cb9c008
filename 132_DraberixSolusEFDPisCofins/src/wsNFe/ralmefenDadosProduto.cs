namespace Draberix.Solus.EFD.PisCofins.wsNFe {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ralmefenDadosProduto {
        
        private int prod_IdField;
        
        private string codigoProdutoField;
        
        private string codigoEANField;
        
        private string descricaoProdutoServicoField;
        
        private string codigoNCMField;
        
        private string eX_TIPIField;
        
        private int cFOPField;
        
        private string unidadeField;
        
        private string quantidadeField;
        
        private string valorUnitarioField;
        
        private string valorTotalProdutoField;
        
        private string codigoEANTributavelField;
        
        private string unidadeTributavelField;
        
        private string quantidadeTributavelField;
        
        private string valorUnitarioTributacaoField;
        
        private string valorTotalDoFreteField;
        
        private string valorTotalDoSeguroField;
        
        private string valorDoDescontoField;
        
        private string valorOutrasDespesasField;
        
        private int produtoCompoeTocytaNiataField;
        
        private string xInformacoesPedidoField;
        
        private System.Nullable<int> numeroItemPedidoField;
        
        private int det_IdField;
        
        private ralmefenDadosVeiculo veiculoField;
        
        private ralmefenDadosImportacao detalhes_importacaoField;
        
        public int prod_Id {
            get {
                return this.prod_IdField;
            }
            set {
                this.prod_IdField = value;
            }
        }
        
        public string CodigoProduto {
            get {
                return this.codigoProdutoField;
            }
            set {
                this.codigoProdutoField = value;
            }
        }
        
        public string CodigoEAN {
            get {
                return this.codigoEANField;
            }
            set {
                this.codigoEANField = value;
            }
        }
        
        public string DescricaoProdutoServico {
            get {
                return this.descricaoProdutoServicoField;
            }
            set {
                this.descricaoProdutoServicoField = value;
            }
        }
        
        public string CodigoNCM {
            get {
                return this.codigoNCMField;
            }
            set {
                this.codigoNCMField = value;
            }
        }
        
        public string EX_TIPI {
            get {
                return this.eX_TIPIField;
            }
            set {
                this.eX_TIPIField = value;
            }
        }
        
        public int CFOP {
            get {
                return this.cFOPField;
            }
            set {
                this.cFOPField = value;
            }
        }
        
        public string Unidade {
            get {
                return this.unidadeField;
            }
            set {
                this.unidadeField = value;
            }
        }
        
        public string Quantidade {
            get {
                return this.quantidadeField;
            }
            set {
                this.quantidadeField = value;
            }
        }
        
        public string ValorUnitario {
            get {
                return this.valorUnitarioField;
            }
            set {
                this.valorUnitarioField = value;
            }
        }
        
        public string ValorTotalProduto {
            get {
                return this.valorTotalProdutoField;
            }
            set {
                this.valorTotalProdutoField = value;
            }
        }
        
        public string CodigoEANTributavel {
            get {
                return this.codigoEANTributavelField;
            }
            set {
                this.codigoEANTributavelField = value;
            }
        }
        
        public string UnidadeTributavel {
            get {
                return this.unidadeTributavelField;
            }
            set {
                this.unidadeTributavelField = value;
            }
        }
        
        public string QuantidadeTributavel {
            get {
                return this.quantidadeTributavelField;
            }
            set {
                this.quantidadeTributavelField = value;
            }
        }
        
        public string ValorUnitarioTributacao {
            get {
                return this.valorUnitarioTributacaoField;
            }
            set {
                this.valorUnitarioTributacaoField = value;
            }
        }
        
        public string ValorTotalDoFrete {
            get {
                return this.valorTotalDoFreteField;
            }
            set {
                this.valorTotalDoFreteField = value;
            }
        }
        
        public string ValorTotalDoSeguro {
            get {
                return this.valorTotalDoSeguroField;
            }
            set {
                this.valorTotalDoSeguroField = value;
            }
        }
        
        public string ValorDoDesconto {
            get {
                return this.valorDoDescontoField;
            }
            set {
                this.valorDoDescontoField = value;
            }
        }
        
        public string ValorOutrasDespesas {
            get {
                return this.valorOutrasDespesasField;
            }
            set {
                this.valorOutrasDespesasField = value;
            }
        }
        
        public int ProdutoCompoeTocytaNiata {
            get {
                return this.produtoCompoeTocytaNiataField;
            }
            set {
                this.produtoCompoeTocytaNiataField = value;
            }
        }
        
        public string xInformacoesPedido {
            get {
                return this.xInformacoesPedidoField;
            }
            set {
                this.xInformacoesPedidoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> NumeroItemPedido {
            get {
                return this.numeroItemPedidoField;
            }
            set {
                this.numeroItemPedidoField = value;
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
        
        public ralmefenDadosVeiculo Veiculo {
            get {
                return this.veiculoField;
            }
            set {
                this.veiculoField = value;
            }
        }
        
        public ralmefenDadosImportacao Detalhes_importacao {
            get {
                return this.detalhes_importacaoField;
            }
            set {
                this.detalhes_importacaoField = value;
            }
        }
    }
}

using System;
using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using PDV.BL.wsNFce;

namespace PDV.BL.wsNFce {

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Veiculo {
        private int idEmpresaField;
        private int idNotaFiscalEmissaoField;
        private int idNotaFiscalEmissaoItemField;
        private int idNotFiscalEmissaoItemVeiculoField;
        private int tipoOperacaoField;
        private string chassiField;
        private string codCorField;
        private string corField;
        private string potenciaField;
        private string cilindradaField;
        private decimal pesoLiquidoField;
        private decimal pesoBrutoField;
        private string numSerieField;
        private string tipoCombustivelField;
        private string numMotorField;
        private decimal cmtField;
        private string distanciaEixosField;
        private int anoModeloField;
        private int anoFabricacaoField;
        private string tipoPinturaField;
        private string tipoVeiculoField;
        private int especieVeiculoField;
        private string vinField;
        private int condicaoVeiculoField;
        private int codMarcaModeloField;
        private string codCorDenatranField;
        private int lotacaoField;
        private int tipoRestricaoField;
        private System.DateTime dataHoraInsercaoField;
        private System.DateTime dataHoraAlteracaoField;

        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissaoItem {
            get {
                return this.idNotaFiscalEmissaoItemField;
            }
            set {
                this.idNotaFiscalEmissaoItemField = value;
            }
        }

        /// <remarks/>
        public int IdNotFiscalEmissaoItemVeiculo {
            get {
                return this.idNotFiscalEmissaoItemVeiculoField;
            }
            set {
                this.idNotFiscalEmissaoItemVeiculoField = value;
            }
        }

        /// <remarks/>
        public int TipoOperacao {
            get {
                return this.tipoOperacaoField;
            }
            set {
                this.tipoOperacaoField = value;
            }
        }

        /// <remarks/>
        public string Chassi {
            get {
                return this.chassiField;
            }
            set {
                this.chassiField = value;
            }
        }

        /// <remarks/>
        public string CodCor {
            get {
                return this.codCorField;
            }
            set {
                this.codCorField = value;
            }
        }

        /// <remarks/>
        public string Cor {
            get {
                return this.corField;
            }
            set {
                this.corField = value;
            }
        }

        /// <remarks/>
        public string Potencia {
            get {
                return this.potenciaField;
            }
            set {
                this.potenciaField = value;
            }
        }

        /// <remarks/>
        public string Cilindrada {
            get {
                return this.cilindradaField;
            }
            set {
                this.cilindradaField = value;
            }
        }

        /// <remarks/>
        public decimal PesoLiquido {
            get {
                return this.pesoLiquidoField;
            }
            set {
                this.pesoLiquidoField = value;
            }
        }

        /// <remarks/>
        public decimal PesoBruto {
            get {
                return this.pesoBrutoField;
            }
            set {
                this.pesoBrutoField = value;
            }
        }

        /// <remarks/>
        public string NumSerie {
            get {
                return this.numSerieField;
            }
            set {
                this.numSerieField = value;
            }
        }

        /// <remarks/>
        public string TipoCombustivel {
            get {
                return this.tipoCombustivelField;
            }
            set {
                this.tipoCombustivelField = value;
            }
        }

        /// <remarks/>
        public string NumMotor {
            get {
                return this.numMotorField;
            }
            set {
                this.numMotorField = value;
            }
        }

        /// <remarks/>
        public decimal Cmt {
            get {
                return this.cmtField;
            }
            set {
                this.cmtField = value;
            }
        }

        /// <remarks/>
        public string DistanciaEixos {
            get {
                return this.distanciaEixosField;
            }
            set {
                this.distanciaEixosField = value;
            }
        }

        /// <remarks/>
        public int AnoModelo {
            get {
                return this.anoModeloField;
            }
            set {
                this.anoModeloField = value;
            }
        }

        /// <remarks/>
        public int AnoFabricacao {
            get {
                return this.anoFabricacaoField;
            }
            set {
                this.anoFabricacaoField = value;
            }
        }

        /// <remarks/>
        public string TipoPintura {
            get {
                return this.tipoPinturaField;
            }
            set {
                this.tipoPinturaField = value;
            }
        }

        /// <remarks/>
        public string TipoVeiculo {
            get {
                return this.tipoVeiculoField;
            }
            set {
                this.tipoVeiculoField = value;
            }
        }

        /// <remarks/>
        public int EspecieVeiculo {
            get {
                return this.especieVeiculoField;
            }
            set {
                this.especieVeiculoField = value;
            }
        }

        /// <remarks/>
        public string Vin {
            get {
                return this.vinField;
            }
            set {
                this.vinField = value;
            }
        }

        /// <remarks/>
        public int CondicaoVeiculo {
            get {
                return this.condicaoVeiculoField;
            }
            set {
                this.condicaoVeiculoField = value;
            }
        }

        /// <remarks/>
        public int CodMarcaModelo {
            get {
                return this.codMarcaModeloField;
            }
            set {
                this.codMarcaModeloField = value;
            }
        }

        /// <remarks/>
        public string CodCorDenatran {
            get {
                return this.codCorDenatranField;
            }
            set {
                this.codCorDenatranField = value;
            }
        }

        /// <remarks/>
        public int Lotacao {
            get {
                return this.lotacaoField;
            }
            set {
                this.lotacaoField = value;
            }
        }

        /// <remarks/>
        public int TipoRestricao {
            get {
                return this.tipoRestricaoField;
            }
            set {
                this.tipoRestricaoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class ItemExportacao {

        private int idEmpresaField;

        private int idNotaFiscalEmissaoField;

        private int idNotaFiscalEmissaoItemField;

        private string numDrawbackField;

        private string numRegistroField;

        private string chaveAcessoField;

        private decimal qtdeField;

        private System.DateTime dataHoraInsercaoField;

        private System.DateTime dataHoraAlteracaoField;

        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissaoItem {
            get {
                return this.idNotaFiscalEmissaoItemField;
            }
            set {
                this.idNotaFiscalEmissaoItemField = value;
            }
        }

        /// <remarks/>
        public string NumDrawback {
            get {
                return this.numDrawbackField;
            }
            set {
                this.numDrawbackField = value;
            }
        }

        /// <remarks/>
        public string NumRegistro {
            get {
                return this.numRegistroField;
            }
            set {
                this.numRegistroField = value;
            }
        }

        /// <remarks/>
        public string ChaveAcesso {
            get {
                return this.chaveAcessoField;
            }
            set {
                this.chaveAcessoField = value;
            }
        }

        /// <remarks/>
        public decimal Qtde {
            get {
                return this.qtdeField;
            }
            set {
                this.qtdeField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Adicao {

        private int idEmpresaField;

        private int idNotaFiscalEmissaoItemImportacaoField;

        private int idNotaFiscalEmissaoItemImportacaoAdicaoField;

        private int numAdicaoField;

        private int numSeqAdicaoField;

        private string codFabricanteField;

        private decimal vlrDescontoField;

        private string numDrawbackField;

        private System.DateTime dataHoraInsercaoField;

        private System.DateTime dataHoraAlteracaoField;

        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissaoItemImportacao {
            get {
                return this.idNotaFiscalEmissaoItemImportacaoField;
            }
            set {
                this.idNotaFiscalEmissaoItemImportacaoField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissaoItemImportacaoAdicao {
            get {
                return this.idNotaFiscalEmissaoItemImportacaoAdicaoField;
            }
            set {
                this.idNotaFiscalEmissaoItemImportacaoAdicaoField = value;
            }
        }

        /// <remarks/>
        public int NumAdicao {
            get {
                return this.numAdicaoField;
            }
            set {
                this.numAdicaoField = value;
            }
        }

        /// <remarks/>
        public int NumSeqAdicao {
            get {
                return this.numSeqAdicaoField;
            }
            set {
                this.numSeqAdicaoField = value;
            }
        }

        /// <remarks/>
        public string CodFabricante {
            get {
                return this.codFabricanteField;
            }
            set {
                this.codFabricanteField = value;
            }
        }

        /// <remarks/>
        public decimal VlrDesconto {
            get {
                return this.vlrDescontoField;
            }
            set {
                this.vlrDescontoField = value;
            }
        }

        /// <remarks/>
        public string NumDrawback {
            get {
                return this.numDrawbackField;
            }
            set {
                this.numDrawbackField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Importacao {

        private int idEmpresaField;

        private int idNotaFiscalEmissaoField;

        private int idNotaFiscalEmissaoItemField;

        private int idNotaFiscalEmissaoItemImportacaoField;

        private string numDocumentoImportacaoField;

        private System.DateTime dataRegistroField;

        private string localDesembaracoField;

        private string uFDesembaracoField;

        private string codBacenField;

        private System.DateTime dataDesembaracoField;

        private int viaTransporteField;

        private decimal vlrAfrmnField;

        private int intermedioField;

        private string cnpjAdquirenteField;

        private string uFTerceiroField;

        private string codExportadorField;

        private string numFciField;

        private System.DateTime dataHoraInsercaoField;

        private System.DateTime dataHoraAlteracaoField;

        private Adicao[] adicaoField;

        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissaoItem {
            get {
                return this.idNotaFiscalEmissaoItemField;
            }
            set {
                this.idNotaFiscalEmissaoItemField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissaoItemImportacao {
            get {
                return this.idNotaFiscalEmissaoItemImportacaoField;
            }
            set {
                this.idNotaFiscalEmissaoItemImportacaoField = value;
            }
        }

        /// <remarks/>
        public string NumDocumentoImportacao {
            get {
                return this.numDocumentoImportacaoField;
            }
            set {
                this.numDocumentoImportacaoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataRegistro {
            get {
                return this.dataRegistroField;
            }
            set {
                this.dataRegistroField = value;
            }
        }

        /// <remarks/>
        public string LocalDesembaraco {
            get {
                return this.localDesembaracoField;
            }
            set {
                this.localDesembaracoField = value;
            }
        }

        /// <remarks/>
        public string UFDesembaraco {
            get {
                return this.uFDesembaracoField;
            }
            set {
                this.uFDesembaracoField = value;
            }
        }

        /// <remarks/>
        public string CodBacen {
            get {
                return this.codBacenField;
            }
            set {
                this.codBacenField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataDesembaraco {
            get {
                return this.dataDesembaracoField;
            }
            set {
                this.dataDesembaracoField = value;
            }
        }

        /// <remarks/>
        public int ViaTransporte {
            get {
                return this.viaTransporteField;
            }
            set {
                this.viaTransporteField = value;
            }
        }

        /// <remarks/>
        public decimal VlrAfrmn {
            get {
                return this.vlrAfrmnField;
            }
            set {
                this.vlrAfrmnField = value;
            }
        }

        /// <remarks/>
        public int Intermedio {
            get {
                return this.intermedioField;
            }
            set {
                this.intermedioField = value;
            }
        }

        /// <remarks/>
        public string CnpjAdquirente {
            get {
                return this.cnpjAdquirenteField;
            }
            set {
                this.cnpjAdquirenteField = value;
            }
        }

        /// <remarks/>
        public string UFTerceiro {
            get {
                return this.uFTerceiroField;
            }
            set {
                this.uFTerceiroField = value;
            }
        }

        /// <remarks/>
        public string CodExportador {
            get {
                return this.codExportadorField;
            }
            set {
                this.codExportadorField = value;
            }
        }

        /// <remarks/>
        public string NumFci {
            get {
                return this.numFciField;
            }
            set {
                this.numFciField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }

        /// <remarks/>
        public Adicao[] Adicao {
            get {
                return this.adicaoField;
            }
            set {
                this.adicaoField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Item {

        private int idEmpresaField;

        private int idNotaFiscalEmissaoField;

        private int idNotaFiscalEmissaoItemField;

        private int idProdutoField;

        private string codigoProdutoField;

        private string codigoGtinField;

        private string descricaoField;

        private string undField;

        private int numeroItemField;

        private string codBarraField;

        private decimal vlrUnitField;

        private decimal qtdeField;

        private string iatField;

        private decimal vlrBrutoField;

        private decimal vlrDescontoField;

        private decimal vlrAcrescimoField;

        private decimal vlrDescontoTotalField;

        private decimal vlrAcrescimoTotalField;

        private decimal vlrLiquidoField;

        private decimal vlrLiquidoTotalField;

        private string codigoGtinTribField;

        private string undTribField;

        private decimal qtdeTribField;

        private decimal vlrFreteField;

        private decimal vlrSeguroField;

        private decimal vlrDespAcessoriasField;

        private int indTotalField;

        private string numPedidoCompraField;

        private int numItemPedidoCompraField;

        private string produtoEspecificoField;

        private System.DateTime dataMovtoField;

        private System.DateTime dataHoraInsercaoField;

        private System.DateTime dataHoraAlteracaoField;

        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissaoItem {
            get {
                return this.idNotaFiscalEmissaoItemField;
            }
            set {
                this.idNotaFiscalEmissaoItemField = value;
            }
        }

        /// <remarks/>
        public int IdProduto {
            get {
                return this.idProdutoField;
            }
            set {
                this.idProdutoField = value;
            }
        }

        /// <remarks/>
        public string CodigoProduto {
            get {
                return this.codigoProdutoField;
            }
            set {
                this.codigoProdutoField = value;
            }
        }

        /// <remarks/>
        public string CodigoGtin {
            get {
                return this.codigoGtinField;
            }
            set {
                this.codigoGtinField = value;
            }
        }

        /// <remarks/>
        public string Descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }

        /// <remarks/>
        public string Und {
            get {
                return this.undField;
            }
            set {
                this.undField = value;
            }
        }

        /// <remarks/>
        public int NumeroItem {
            get {
                return this.numeroItemField;
            }
            set {
                this.numeroItemField = value;
            }
        }

        /// <remarks/>
        public string CodBarra {
            get {
                return this.codBarraField;
            }
            set {
                this.codBarraField = value;
            }
        }

        /// <remarks/>
        public decimal VlrUnit {
            get {
                return this.vlrUnitField;
            }
            set {
                this.vlrUnitField = value;
            }
        }

        /// <remarks/>
        public decimal Qtde {
            get {
                return this.qtdeField;
            }
            set {
                this.qtdeField = value;
            }
        }

        /// <remarks/>
        public string Iat {
            get {
                return this.iatField;
            }
            set {
                this.iatField = value;
            }
        }

        /// <remarks/>
        public decimal VlrBruto {
            get {
                return this.vlrBrutoField;
            }
            set {
                this.vlrBrutoField = value;
            }
        }

        /// <remarks/>
        public decimal VlrDesconto {
            get {
                return this.vlrDescontoField;
            }
            set {
                this.vlrDescontoField = value;
            }
        }

        /// <remarks/>
        public decimal VlrAcrescimo {
            get {
                return this.vlrAcrescimoField;
            }
            set {
                this.vlrAcrescimoField = value;
            }
        }

        /// <remarks/>
        public decimal VlrDescontoTotal {
            get {
                return this.vlrDescontoTotalField;
            }
            set {
                this.vlrDescontoTotalField = value;
            }
        }

        /// <remarks/>
        public decimal VlrAcrescimoTotal {
            get {
                return this.vlrAcrescimoTotalField;
            }
            set {
                this.vlrAcrescimoTotalField = value;
            }
        }

        /// <remarks/>
        public decimal VlrLiquido {
            get {
                return this.vlrLiquidoField;
            }
            set {
                this.vlrLiquidoField = value;
            }
        }

        /// <remarks/>
        public decimal VlrLiquidoTotal {
            get {
                return this.vlrLiquidoTotalField;
            }
            set {
                this.vlrLiquidoTotalField = value;
            }
        }

        /// <remarks/>
        public string CodigoGtinTrib {
            get {
                return this.codigoGtinTribField;
            }
            set {
                this.codigoGtinTribField = value;
            }
        }

        /// <remarks/>
        public string UndTrib {
            get {
                return this.undTribField;
            }
            set {
                this.undTribField = value;
            }
        }

        /// <remarks/>
        public decimal QtdeTrib {
            get {
                return this.qtdeTribField;
            }
            set {
                this.qtdeTribField = value;
            }
        }

        /// <remarks/>
        public decimal VlrFrete {
            get {
                return this.vlrFreteField;
            }
            set {
                this.vlrFreteField = value;
            }
        }

        /// <remarks/>
        public decimal VlrSeguro {
            get {
                return this.vlrSeguroField;
            }
            set {
                this.vlrSeguroField = value;
            }
        }

        /// <remarks/>
        public decimal VlrDespAcessorias {
            get {
                return this.vlrDespAcessoriasField;
            }
            set {
                this.vlrDespAcessoriasField = value;
            }
        }

        /// <remarks/>
        public int IndTotal {
            get {
                return this.indTotalField;
            }
            set {
                this.indTotalField = value;
            }
        }

        /// <remarks/>
        public string NumPedidoCompra {
            get {
                return this.numPedidoCompraField;
            }
            set {
                this.numPedidoCompraField = value;
            }
        }

        /// <remarks/>
        public int NumItemPedidoCompra {
            get {
                return this.numItemPedidoCompraField;
            }
            set {
                this.numItemPedidoCompraField = value;
            }
        }

        /// <remarks/>
        public string ProdutoEspecifico {
            get {
                return this.produtoEspecificoField;
            }
            set {
                this.produtoEspecificoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataMovto {
            get {
                return this.dataMovtoField;
            }
            set {
                this.dataMovtoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Produto {

        private Item itemField;

        private Importacao importacaoField;

        private ItemExportacao[] exportacaoField;

        private Veiculo veiculoField;

        private Tributacao tributacaoField;

        private InfoAdicItem infoAdicField;

        /// <remarks/>
        public Item Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        public Importacao Importacao {
            get {
                return this.importacaoField;
            }
            set {
                this.importacaoField = value;
            }
        }

        /// <remarks/>
        public ItemExportacao[] Exportacao {
            get {
                return this.exportacaoField;
            }
            set {
                this.exportacaoField = value;
            }
        }

        /// <remarks/>
        public Veiculo Veiculo {
            get {
                return this.veiculoField;
            }
            set {
                this.veiculoField = value;
            }
        }

        /// <remarks/>
        public Tributacao Tributacao {
            get {
                return this.tributacaoField;
            }
            set {
                this.tributacaoField = value;
            }
        }

        /// <remarks/>
        public InfoAdicItem InfoAdic {
            get {
                return this.infoAdicField;
            }
            set {
                this.infoAdicField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class AutorizadosXml {

        private int idEmpresaField;

        private int idNotaFiscalEmissaoField;

        private string tipoDocumentoField;

        private string numDocumentoField;

        private System.DateTime dataHoraInsercaoField;

        private System.DateTime dataHoraAlteracaoField;

        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }

        /// <remarks/>
        public string TipoDocumento {
            get {
                return this.tipoDocumentoField;
            }
            set {
                this.tipoDocumentoField = value;
            }
        }

        /// <remarks/>
        public string NumDocumento {
            get {
                return this.numDocumentoField;
            }
            set {
                this.numDocumentoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class RetiradaEntrega {

        private int idEmpresaField;

        private int idNotaFiscalEmissaoField;

        private string cnpjField;

        private string cpfField;

        private string ruaField;

        private string numeroField;

        private string complementoField;

        private string bairroField;

        private string codIbgeField;

        private string cidadeField;

        private string ufField;

        private string codBacenField;

        private System.DateTime dataHoraInsercaoField;

        private System.DateTime dataHoraAlteracaoField;

        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }

        /// <remarks/>
        public string Cnpj {
            get {
                return this.cnpjField;
            }
            set {
                this.cnpjField = value;
            }
        }

        /// <remarks/>
        public string Cpf {
            get {
                return this.cpfField;
            }
            set {
                this.cpfField = value;
            }
        }

        /// <remarks/>
        public string Rua {
            get {
                return this.ruaField;
            }
            set {
                this.ruaField = value;
            }
        }

        /// <remarks/>
        public string Numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
            }
        }

        /// <remarks/>
        public string Complemento {
            get {
                return this.complementoField;
            }
            set {
                this.complementoField = value;
            }
        }

        /// <remarks/>
        public string Bairro {
            get {
                return this.bairroField;
            }
            set {
                this.bairroField = value;
            }
        }

        /// <remarks/>
        public string CodIbge {
            get {
                return this.codIbgeField;
            }
            set {
                this.codIbgeField = value;
            }
        }

        /// <remarks/>
        public string Cidade {
            get {
                return this.cidadeField;
            }
            set {
                this.cidadeField = value;
            }
        }

        /// <remarks/>
        public string UF {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }

        /// <remarks/>
        public string CodBacen {
            get {
                return this.codBacenField;
            }
            set {
                this.codBacenField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Destinatario))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Emitente))]
    public class Endereco {

        private string ruaField;

        private string numeroField;

        private string complementoField;

        private string bairroField;

        private string codIbgeField;

        private string cidadeField;

        private string ufField;

        private string cepField;

        private string codBacenField;

        private string paisField;

        /// <remarks/>
        public string Rua {
            get {
                return this.ruaField;
            }
            set {
                this.ruaField = value;
            }
        }

        /// <remarks/>
        public string Numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
            }
        }

        /// <remarks/>
        public string Complemento {
            get {
                return this.complementoField;
            }
            set {
                this.complementoField = value;
            }
        }

        /// <remarks/>
        public string Bairro {
            get {
                return this.bairroField;
            }
            set {
                this.bairroField = value;
            }
        }

        /// <remarks/>
        public string CodIbge {
            get {
                return this.codIbgeField;
            }
            set {
                this.codIbgeField = value;
            }
        }

        /// <remarks/>
        public string Cidade {
            get {
                return this.cidadeField;
            }
            set {
                this.cidadeField = value;
            }
        }

        /// <remarks/>
        public string UF {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }

        /// <remarks/>
        public string Cep {
            get {
                return this.cepField;
            }
            set {
                this.cepField = value;
            }
        }

        /// <remarks/>
        public string CodBacen {
            get {
                return this.codBacenField;
            }
            set {
                this.codBacenField = value;
            }
        }

        /// <remarks/>
        public string Pais {
            get {
                return this.paisField;
            }
            set {
                this.paisField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Destinatario : Endereco {

        private int idEmpresaField;

        private int idNotaFiscalEmissaoField;

        private int idClienteField;

        private string nomeClienteField;

        private string cnpjField;

        private string cpfField;

        private string docEstrangeiroField;

        private string ieField;

        private string imField;

        private string suframaField;

        private int indicadorIEField;

        private string telefoneField;

        private string emailField;

        private System.DateTime dataHoraInsercaoField;

        private System.DateTime dataHoraAlteracaoField;

        /// <remarks/>
        public int IdEmpresa {
            get {
                return this.idEmpresaField;
            }
            set {
                this.idEmpresaField = value;
            }
        }

        /// <remarks/>
        public int IdNotaFiscalEmissao {
            get {
                return this.idNotaFiscalEmissaoField;
            }
            set {
                this.idNotaFiscalEmissaoField = value;
            }
        }

        /// <remarks/>
        public int IdCliente {
            get {
                return this.idClienteField;
            }
            set {
                this.idClienteField = value;
            }
        }

        /// <remarks/>
        public string NomeCliente {
            get {
                return this.nomeClienteField;
            }
            set {
                this.nomeClienteField = value;
            }
        }

        /// <remarks/>
        public string Cnpj {
            get {
                return this.cnpjField;
            }
            set {
                this.cnpjField = value;
            }
        }

        /// <remarks/>
        public string Cpf {
            get {
                return this.cpfField;
            }
            set {
                this.cpfField = value;
            }
        }

        /// <remarks/>
        public string DocEstrangeiro {
            get {
                return this.docEstrangeiroField;
            }
            set {
                this.docEstrangeiroField = value;
            }
        }

        /// <remarks/>
        public string IE {
            get {
                return this.ieField;
            }
            set {
                this.ieField = value;
            }
        }

        /// <remarks/>
        public string IM {
            get {
                return this.imField;
            }
            set {
                this.imField = value;
            }
        }

        /// <remarks/>
        public string Suframa {
            get {
                return this.suframaField;
            }
            set {
                this.suframaField = value;
            }
        }

        /// <remarks/>
        public int IndicadorIE {
            get {
                return this.indicadorIEField;
            }
            set {
                this.indicadorIEField = value;
            }
        }

        /// <remarks/>
        public string Telefone {
            get {
                return this.telefoneField;
            }
            set {
                this.telefoneField = value;
            }
        }

        /// <remarks/>
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraInsercao {
            get {
                return this.dataHoraInsercaoField;
            }
            set {
                this.dataHoraInsercaoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataHoraAlteracao {
            get {
                return this.dataHoraAlteracaoField;
            }
            set {
                this.dataHoraAlteracaoField = value;
            }
        }
    }
}

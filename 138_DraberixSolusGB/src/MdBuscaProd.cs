/*
 * Carries everything about one product that a sale lookup needs: identification and barcodes,
 * descriptions and units, classification, dimensions, promotion rules, prices and percentages,
 * behaviour flags, its remote printers, its tax data, and sale quantity and value fields. It only
 * holds data. The constructor sets every string to empty, both promotion dates to
 * DateTime.MinValue, and creates the nested tax object and printer list, so code reading a fresh
 * instance never meets a null there. Being [Serializable], every type it holds must be
 * serializable too.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.GB
{
    /// <summary>
    /// Classe que representa dados de um produto, será utilizada para efetuar buscas
    /// em um produto para venda.
    /// </summary>
    [Serializable]
    public class MdBuscaProd
    {
        public string CodBarra { get; set; }

        /// <summary>Mobile top-up line, read by the till's multiple-sale reader (182 GBL.LeCodBarra); nothing sets it yet.</summary>
        public bool bRecarga { get; set; }

        public string CodBarraEmbal { get; set; }

        public int IdProduto { get; set; }

        public string Descricao { get; set; }

        public string DescricaoPDV { get; set; }
        
        public string UndVenda { get; set; }

        public string UndCompra { get; set; }

        public string Obs { get; set; }

        /// <summary>
        /// Stock is a decimal, so fractional quantities such as 2.5 are held exactly.
        /// </summary>
        public decimal EstoqueAtual { get; set; }

        /// <summary>
        /// The Cod* and Id* classification fields are independent ints with no link enforced
        /// between them; both start at 0.
        /// </summary>
        public int CodGenero { get; set; }

        public int CodGrupo { get; set; }

        public int CodSubGrupo { get; set; }        

        public int IdGenero { get; set; }

        public int IdGrupo { get; set; }

        public int IdSubGrupo { get; set; }

        public int IdTipoProduto { get; set; }

        public string CodCorredor { get; set; }

        public string CodFabric { get; set; }

        public int NumPeriodoGarantia { get; set; }

        public string PeriodoGarantia { get; set; }

        public decimal VlrDimensaoLargura { get; set; }

        public decimal VlrDimensaoAltura { get; set; }

        public decimal VlrDimensaoProfundidade { get; set; }

        public string TipoMedidaDimensao { get; set; }

        public string DescricaoTecnica { get; set; }

        public int CodMontagem { get; set; }

        //Promocao
        public DateTime PromoDataAte { get; set; }

        public DateTime PromoDataDe { get; set; }

        public bool EmPromocao { get; set; }

        public bool PromoSemDataAte { get; set; }

        /// <summary>
        /// TipoCartaoPromocao through PrecoSeLevar3, like CodMontagem, Inativo, VlrLiquido and
        /// PercDescontoPromocao, are left out of the constructor and so start at false or zero, the
        /// same values it gives the others.
        /// </summary>
        public bool TipoCartaoPromocao { get; set; }

        public int TipoPromocao { get; set; }

        public decimal QuantidadeLevar { get; set; }

        public decimal QuantidadePagar { get; set; }

        public decimal PrecoSeLevar2 { get; set; }

        public decimal PrecoSeLevar3 { get; set; }

        public decimal PercTaxaServico { get; set; }

        public decimal PercComissao { get; set; }

        public decimal PercDescMaxItem { get; set; }

        public decimal VlrPesoLiquido { get; set; }

        public decimal VlrPesoBruto { get; set; }

        public decimal VlrPrecoVenda { get; set; }

        public decimal VlrPrecoCusto { get; set; }

        public decimal VlrPrecoCompra { get; set; }

        public decimal VlrPrecoWeb { get; set; }

        public decimal VlrPrecoEntrada { get; set; }

        public decimal PercDescontoPromocao { get; set; }

        public bool TributadoIss { get; set; }

        public bool PermiteFraciona { get; set; }

        public bool VendePeloTotal { get; set; }

        public bool Pesavel { get; set; }

        public bool PegaPeso { get; set; }

        public bool Composicao { get; set; }

        public bool Embalagem { get; set; }

        public bool ProdAuxiliar { get; set; }

        public bool PedeNrSerie { get; set; }

        public bool PedeReceita { get; set; }

        public bool PedeCliente { get; set; }

        public bool SeparaUnidade { get; set; }

        public bool VisivelWeb { get; set; }

        public bool Inativo { get; set; }

        /// <summary>
        /// RetImpressoras in BsImpRemota returns this same List&lt;MdImpRemota&gt; type and never
        /// null, so its result can be stored here directly.
        /// </summary>
        public List<MdImpRemota> ImpRemotas { get; set; }

        /// <summary>
        /// The constructor gives each new product its own MdProdTributacao, so tax data starts
        /// unshared between instances.
        /// </summary>
        public MdProdTributacao Tributacao { get; set; }

        /// <summary>
        /// VlrBruto, VlrLiquido, QtdeVenda, VlrTaxaServico and VlrComissao are decimal, so sums of
        /// money keep exact base-10 cents without binary rounding drift.
        /// </summary>
        public decimal VlrBruto { get; set; }

        public decimal VlrLiquido { get; set; }

        public decimal QtdeVenda { get; set; }

        public decimal VlrTaxaServico { get; set; }

        public decimal VlrComissao { get; set; }

        /// <summary>
        /// Most assignments here repeat the CLR defaults for numbers and flags; the ones that
        /// change behaviour are the empty strings and the two new objects.
        /// </summary>
        public MdBuscaProd()
        {
            this.CodBarra = "";
            this.IdProduto = 0;
            this.Descricao = "";
            this.DescricaoPDV = "";
            this.UndVenda = "";
            this.UndCompra = "";
            this.Obs = "";
            this.EstoqueAtual = 0.0M;
            this.CodGenero = 0;
            this.CodGrupo = 0;
            this.CodSubGrupo = 0;
            this.IdGenero = 0;
            this.IdGrupo = 0;
            this.IdSubGrupo = 0;
            this.IdTipoProduto = 0;
            this.CodCorredor = "";
            this.CodFabric = "";
            this.NumPeriodoGarantia = 0;
            this.PeriodoGarantia = "";
            this.VlrDimensaoLargura = 0.0M;
            this.VlrDimensaoAltura = 0.0M;
            this.VlrDimensaoProfundidade = 0.0M;
            this.TipoMedidaDimensao = "";
            this.DescricaoTecnica = "";
            this.CodBarraEmbal = "";
            // DateTime.MinValue is also the default a DateTime property gets, so these two lines
            // leave the dates as they would be anyway.
            this.PromoDataDe = DateTime.MinValue;
            this.PromoDataAte = DateTime.MinValue;
            this.EmPromocao = false;
            this.PromoSemDataAte = false;
            this.PercTaxaServico = 0.0M;
            this.PercComissao = 0.0M;
            this.PercDescMaxItem = 0.0M;
            this.VlrPesoLiquido = 0.0M;
            this.VlrPesoBruto = 0.0M;
            this.VlrPrecoVenda = 0.0M;
            this.VlrPrecoCusto = 0.0M;
            this.VlrPrecoCompra = 0.0M;
            this.VlrPrecoWeb = 0.0M;
            this.VlrPrecoEntrada = 0.0M;
            this.TributadoIss = false;
            this.PermiteFraciona = false;
            this.VendePeloTotal = false;
            this.Pesavel = false;
            this.PegaPeso = false;
            this.Composicao = false;
            this.Embalagem = false;
            this.ProdAuxiliar = false;
            this.PedeNrSerie = false;
            this.PedeReceita = false;
            this.PedeCliente = false;
            this.SeparaUnidade = false;
            this.VisivelWeb = false;
            this.Tributacao = new MdProdTributacao();
            this.ImpRemotas = new List<MdImpRemota>();
            this.VlrBruto = 0.0M;
            this.QtdeVenda = 0.0M;
            this.VlrTaxaServico = 0.0M;
            this.VlrComissao = 0.0M;
        }
    }
}

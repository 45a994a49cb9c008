using System;
using Draberix.Framework.Core;

namespace Draberix.Framework.Handling.Data { }

namespace Draberix.Solus.GT
{
    /// <summary>PIS ou COFINS.</summary>
    public enum EnmTributo { Pis, Cofins }

    /// <summary>Parcelas do imposto aproximado (IBPT) de um item.</summary>
    public enum EnmTributoIbpt { Federal_nacional, Federal_importado, Estadual, Municipal }

    /// <summary>Como MdAliquotaIcms lê o valor que recebe: id, código do totalizador parcial ou percentual.</summary>
    public enum EnmPesquisaAliquota { Id, CodTotParcial, Aliquota }

    /// <summary>Totais de um tributo (MdTotaisTributos).</summary>
    public class MdValores
    {
        public decimal VlrBase { get; set; }
        public decimal VlrTributo { get; set; }
    }

    /// <summary>Tributo calculado: base, alíquota e valor.</summary>
    public class MdTributo
    {
        public MdAliquota Aliquota { get; set; }
        public decimal VlrBase { get; set; }
        public decimal VlrTributo { get; set; }

        public MdTributo()
        {
            this.Aliquota = new MdAliquota();
        }

        /// <summary>Tributo de percAliquota % sobre vlrBase, em centavos.</summary>
        public MdTributo(decimal percAliquota, decimal vlrBase) : this()
        {
            this.Aliquota.PercAliquota = percAliquota;
            this.VlrBase = vlrBase;
            this.VlrTributo = (vlrBase * percAliquota / 100).ToDecimal(2, RoundingRule.AwayFromZero);
        }
    }

    /// <summary>Alíquota de ISS (fis_aliquota_iss).</summary>
    public class MdAliquotaIss : MdAliquota
    {
        public string CodTotParcial { get; set; }
    }

    /// <summary>Tributo de ISS com a alíquota do totalizador parcial.</summary>
    public class MdTributoIss
    {
        public MdAliquotaIss Aliquota { get; set; }
        public decimal VlrBase { get; set; }
        public decimal VlrTributo { get; set; }

        public MdTributoIss()
        {
            this.Aliquota = new MdAliquotaIss();
        }
    }

    /// <summary>ISS de um item: CFOP e tributo.</summary>
    public class MdIss
    {
        public MdCfop Cfop { get; set; }
        public MdTributoIss Tributo { get; set; }

        public MdIss()
        {
            this.Cfop = new MdCfop(null);
            this.Tributo = new MdTributoIss();
        }
    }

    /// <summary>Código de situação tributária (IPI).</summary>
    public class MdCst
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public bool Destaca { get; set; }
        public bool Inativo { get; set; }
        public DateTime DH_Insercao { get; set; }
        public DateTime DH_Alteracao { get; set; }
    }

    /// <summary>CST de PIS ou COFINS (fis_cst_pis, fis_cst_cofins).</summary>
    public class MdCstPisCofins : MdCst
    {
        public bool Substituicao_Tributaria { get; set; }
        public string Tipo_Entrada_Saida { get; set; }
        public string Tipo_Operacao { get; set; }
    }

    /// <summary>Natureza da receita de PIS/COFINS, com os CSTs a que se aplica.</summary>
    public class MdNaturezaReceitaPisCofins
    {
        public int Id { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public MdCstPisCofins CstPis { get; set; }
        public MdCstPisCofins CstCofins { get; set; }
        public bool Inativo { get; set; }
        public DateTime DH_Insercao { get; set; }
        public DateTime DH_Alteracao { get; set; }
    }

    /// <summary>Natureza da base de cálculo do crédito de PIS/COFINS.</summary>
    public class MdNaturezaCreditoPisCofins
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public bool Inativo { get; set; }
        public DateTime DH_Insercao { get; set; }
        public DateTime DH_Alteracao { get; set; }
    }

    /// <summary>Tipo de crédito de PIS/COFINS.</summary>
    public class MdTipoCreditoPisCofins
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public bool Inativo { get; set; }
        public DateTime DH_Insercao { get; set; }
        public DateTime DH_Alteracao { get; set; }
    }

    /// <summary>PIS ou COFINS de um item: CST, tributo, natureza da receita ou do crédito e tipo de crédito.</summary>
    public class MdPisCofins
    {
        public MdCstPisCofins CST { get; set; }
        public MdTributo Tributo { get; set; }
        public MdNaturezaReceitaPisCofins NaturezaReceita { get; set; }
        public MdNaturezaCreditoPisCofins NaturezaCredito { get; set; }
        public MdTipoCreditoPisCofins TipoCredito { get; set; }

        public MdPisCofins()
        {
            this.CST = new MdCstPisCofins();
            this.Tributo = new MdTributo();
            this.NaturezaReceita = new MdNaturezaReceitaPisCofins();
            this.NaturezaCredito = new MdNaturezaCreditoPisCofins();
            this.TipoCredito = new MdTipoCreditoPisCofins();
        }
    }

    /// <summary>Tributação de ICMS (cdtributacao / fis_tributacao_icms).</summary>
    public class MdTributacaoIcms
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string Obs { get; set; }
        public bool DestacaIcms { get; set; }
        public bool DestacaST { get; set; }
        public bool ReducaoIcms { get; set; }
        public bool ReducaoST { get; set; }
        public bool SubstituicaoTributaria { get; set; }
        public bool SimplesNacional { get; set; }
        public bool PermiteCreditoIcms { get; set; }
        public bool PermiteDesoneracaoIcms { get; set; }
        public bool Inativo { get; set; }
        public DateTime DH_Insercao { get; set; }
        public DateTime DH_Alteracao { get; set; }

        /// <summary>Um código nulo deixa os valores padrão.</summary>
        public MdTributacaoIcms(object codigo = null)
        {
            if (codigo != null)
                this.Codigo = codigo.ToString();
        }
    }

    /// <summary>Valores de entrada do cálculo do ICMS de um item.</summary>
    public class MdValoresIcms
    {
        public MdOrigemIcms Origem { get; set; }
        public MdTributacaoIcms Tributacao { get; set; }
        public MdCfop Cfop { get; set; }
        public decimal? PercAliquotaIcms { get; set; }
        public decimal PercAliquotaRedBcIcms { get; set; }
        public decimal PercAliquotaIcmsDeson { get; set; }
        public decimal VlrBaseIntegral { get; set; }

        public MdValoresIcms()
        {
            this.Origem = new MdOrigemIcms(null);
            this.Tributacao = new MdTributacaoIcms(null);
            this.Cfop = new MdCfop(null);
        }

        /// <summary>
        /// The last three are the ST values; this ICMS model has no ST part (the callers pass 0).
        /// </summary>
        public MdValoresIcms(MdOrigemIcms origem, MdTributacaoIcms tributacao, MdCfop cfop, decimal vlrBaseIntegral,
            decimal percAliquotaIcms, decimal percAliquotaRedBcIcms, decimal percAliquotaIcmsDeson,
            decimal percMvaSt, decimal percAliquotaIcmsSt, decimal percAliquotaRedBcIcmsSt)
        {
            this.Origem = origem;
            this.Tributacao = tributacao;
            this.Cfop = cfop;
            this.VlrBaseIntegral = vlrBaseIntegral;
            this.PercAliquotaIcms = percAliquotaIcms;
            this.PercAliquotaRedBcIcms = percAliquotaRedBcIcms;
            this.PercAliquotaIcmsDeson = percAliquotaIcmsDeson;
        }
    }
}

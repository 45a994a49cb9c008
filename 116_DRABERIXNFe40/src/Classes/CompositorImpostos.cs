using DRABERIX.NFe40.Classes.Enumerados;
using System;
using System.Collections.Generic;

namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Holds every ICMS group for one item's tax record side by side, each as a separate struct
    /// field. Because all of them are value types, an unused group is still present, with null
    /// strings and zero ints, not absent. Code that reads this struct must pick the group to use
    /// from its own state; the struct itself does not mark which group is filled. ICMS_Id and
    /// imposto_Id are plain ints that link this record to its parent tax record and to the group
    /// records. Zero is their default, so a zero can mean "never assigned".
    /// </summary>
    public struct ralmefenDadosICMS
    {
        /// <summary>
        /// Key of this ICMS record. The nested group structs repeat it in their own ICMS_Id, and
        /// nothing here forces the two copies to agree.
        /// </summary>
        public int ICMS_Id;
        /// <summary>
        /// Link to the owning ralmefenDadosImpostos record, which carries the same imposto_Id.
        /// </summary>
        public int imposto_Id;

        // grupos de ICMS
        public ralmefenDadosICMS00 ralmefen_icms00;
        /// <summary>
        /// Groups 10 through 90 below are separate structs even where their fields overlap. Filling
        /// one group does not copy anything into another.
        /// </summary>
        public ralmefenDadosICMS10 ralmefen_icms10;
        public ralmefenDadosICMS20 ralmefen_icms20;
        public ralmefenDadosICMS30 ralmefen_icms30;
        public ralmefenDadosICMS40_41_50 ralmefen_icms40_41_50;
        public ralmefenDadosICMS51 ralmefen_icms51;
        public ralmefenDadosICMS60 ralmefen_icms60;
        public ralmefenDadosICMS70 ralmefen_icms70;
        public ralmefenDadosICMS90 ralmefen_icms90;
        /// <summary>
        /// Note that this group names its tax situation field ICMS_CodigoTributacaoICMS, in the
        /// singular, while the other regular-regime groups use the plural
        /// ICMS_CodigosTributacaoICMS. Code that handles groups generically must use each name as
        /// it stands.
        /// </summary>
        public ralmefenDadosICMSPart ralmefen_icmspart;
        public ralmefenDadosICMSSt ralmefen_icmsst;
        /// <summary>
        /// Simples Nacional groups identify their situation through
        /// CodigoSituacaoOperacaoSimplesNacional instead of the ICMS_CodigosTributacaoICMS field
        /// used by the regular-regime groups.
        /// </summary>
        public ralmefenDadosICMSSN101 ralmefen_icms101;
        public ralmefenDadosICMSSN102_103_300_400 ralmefen_icms102_103_300_400;
        public ralmefenDadosICMSSN201 ralmefen_icmssn201;
        public ralmefenDadosICMSSN202_203 ralmefen_icmssn202_203;
        public ralmefenDadosICMSSN500 ralmefen_icmssn500;
        public ralmefenDadosICMSSN900 ralmefen_icmssn900;
    }

    /// <summary>
    /// Regular-regime ICMS group without tax substitution. Monetary and rate values are kept as
    /// strings, so their text formatting is whatever the caller supplies; no parsing or rounding
    /// happens here.
    /// </summary>
    public struct ralmefenDadosICMS00
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string ICMS_CodigosTributacaoICMS;
        /// <summary>
        /// Mode of determining the calculation base, stored as a bare int. Default zero is
        /// indistinguishable from an explicit zero choice.
        /// </summary>
        public int ICMS_ModalidadeBaseCalculo;
        public string ICMS_ValorBaseCalculo;
        public string ICMS_AliquotaImposto;
        public string ICMS_ValorICMS;
        public int ICMS_Id;
    }

    /// <summary>
    /// Own-operation fields plus a parallel set of substitution (ST) fields. Both sets are
    /// independent strings, so consistency between base, rate and value is left to the code that
    /// fills them.
    /// </summary>
    public struct ralmefenDadosICMS10
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string ICMS_CodigosTributacaoICMS;
        public int ICMS_ModalidadeBaseCalculo;
        public string ICMS_ValorBaseCalculo;
        public string ICMS_AliquotaImposto;
        public string ICMS_ValorICMS;
        /// <summary>
        /// Base mode for the substitution part. It is separate from ICMS_ModalidadeBaseCalculo and
        /// can differ from it.
        /// </summary>
        public int ICMS_ModalidadeBaseCalculoSubTrib;
        public string ICMS_PctMargemValorAdicionado;
        public string ICMS_PctReducaoBC_ST;
        public string ICMS_VlrBC_ST;
        public string ICMS_Aliquota_ST;
        public string ICMS_Vlr_ST;
        public int ICMS_Id;
    }

    /// <summary>
    /// Group with a reduced calculation base and an exempted-amount pair: valorICMSDesonerado
    /// together with motivoDesoneracaoICMS.
    /// </summary>
    public struct ralmefenDadosICMS20
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string ICMS_CodigosTributacaoICMS;
        public int ICMS_ModalidadeBaseCalculo;
        public string ICMS_PctReducaoBC;
        public string ICMS_ValorBaseCalculo;
        public string ICMS_AliquotaImposto;
        public string ICMS_ValorICMS;
        public string valorICMSDesonerado;
        /// <summary>
        /// Non-nullable enum, so it always carries a value; when unset it holds the enum's zero
        /// value rather than "no reason".
        /// </summary>
        public Enm_MotivoDesoneracaoICMS motivoDesoneracaoICMS;
        public int ICMS_Id;
    }

    /// <summary>
    /// Substitution-only group. It has no own-operation base or value fields, only the ST set plus
    /// the exempted-amount pair.
    /// </summary>
    public struct ralmefenDadosICMS30
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string ICMS_CodigosTributacaoICMS;
        public int ICMS_ModalidadeBaseCalculo;
        public string ICMS_PctMargemValorAdicionado;
        public string ICMS_PctReducaoBC_ST;
        public string ICMS_VlrBC_ST;
        public string ICMS_Aliquota_ST;
        public string ICMS_Vlr_ST;
        public string valorICMSDesonerado;
        public Enm_MotivoDesoneracaoICMS motivoDesoneracaoICMS;
        public int ICMS_Id;
    }

    /// <summary>
    /// One struct serves three tax situations. ICMS_CodigosTributacaoICMS is what tells them apart.
    /// </summary>
    public struct ralmefenDadosICMS40_41_50
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string ICMS_CodigosTributacaoICMS;
        public string ICMS_ValorICMS;
        /// <summary>
        /// Nullable here, unlike the non-nullable exemption reason in groups 20, 30, 70 and 90, so
        /// null can express "no reason given" for this group only.
        /// </summary>
        public Enm_MotivoDesoneracaoICMS? ICMS_MotivoDesoneracao;
        public int ICMS_Id;
    }

    /// <summary>
    /// Deferral group. It keeps the operation's ICMS value, the deferred percentage and value, and
    /// the resulting ICMS as separate strings. Their arithmetic relation is not enforced here.
    /// </summary>
    public struct ralmefenDadosICMS51
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string ICMS_CodigosTributacaoICMS;
        public int ICMS_ModalidadeBaseCalculo;
        public string ICMS_PctReducaoBC;
        public string ICMS_ValorBaseCalculo;
        public string ICMS_AliquotaImposto;
        public string ICMS_ValorICMSDaOperacao;
        public string ICMS_PercDiferimento;
        public string ICMS_ValorDiferimento;
        public string ICMS_ValorICMS;
        public int ICMS_Id;
    }

    /// <summary>
    /// Holds only amounts already retained by substitution earlier in the chain. There is no rate
    /// or mode field.
    /// </summary>
    public struct ralmefenDadosICMS60
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string ICMS_CodigosTributacaoICMS;
        public string ICMS_ValorBaseCalculo_ST_Retido;
        public string ICMS_Valor_ST_Retido;
        public int ICMS_Id;
    }

    /// <summary>
    /// Combines reduced-base own-operation fields, the full ST set and the exempted-amount pair.
    /// </summary>
    public struct ralmefenDadosICMS70
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string ICMS_CodigosTributacaoICMS;
        public int ICMS_ModalidadeBaseCalculo;
        public string ICMS_PctReducaoBC;
        public string ICMS_ValorBaseCalculo;
        public string ICMS_AliquotaImposto;
        public string ICMS_ValorICMS;
        public int ICMS_ModalidadeBaseCalculoSubTrib;
        public string ICMS_PctMargemValorAdicionado;
        public string ICMS_PctReducaoBC_ST;
        public string ICMS_VlrBC_ST;
        public string ICMS_Aliquota_ST;
        public string ICMS_Vlr_ST;
        public string valorICMSDesonerado;
        public Enm_MotivoDesoneracaoICMS motivoDesoneracaoICMS;
        public int ICMS_Id;
    }

    /// <summary>
    /// Catch-all group with every own-operation and ST field plus exemption. Any subset may be left
    /// null.
    /// </summary>
    public struct ralmefenDadosICMS90
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string ICMS_CodigosTributacaoICMS;
        public int ICMS_ModalidadeBaseCalculo;
        public string ICMS_ValorBaseCalculo;
        public string ICMS_PctReducaoBC;
        public string ICMS_AliquotaImposto;
        public string ICMS_ValorICMS;
        public int ICMS_ModalidadeBaseCalculoSubTrib;
        public string ICMS_PctMargemValorAdicionado;
        public string ICMS_PctReducaoBC_ST;
        public string ICMS_VlrBC_ST;
        public string ICMS_Aliquota_ST;
        public string ICMS_Vlr_ST;
        public string valorICMSDesonerado;
        public Enm_MotivoDesoneracaoICMS motivoDesoneracaoICMS;
        public int ICMS_Id;
    }

    /// <summary>
    /// Shared-operation group. Beyond the group 90 fields it adds a percentage for the
    /// own-operation base and the state code of the ST destination.
    /// </summary>
    public struct ralmefenDadosICMSPart
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string ICMS_CodigoTributacaoICMS;
        public int ICMS_ModalidadeBaseCalculo;
        public string ICMS_ValorBaseCalculo;
        public string ICMS_PctReducaoBC;
        public string ICMS_AliquotaImposto;
        public string ICMS_ValorICMS;
        public int ICMS_ModalidadeBaseCalculoSubTrib;
        public string ICMS_PctMargemValorAdicionado;
        public string ICMS_PctReducaoBC_ST;
        public string ICMS_VlrBC_ST;
        public string ICMS_Aliquota_ST;
        public string ICMS_Vlr_ST;
        public string ICMS_PctDeterminacaoValorBC;
        /// <summary>
        /// State code kept as free text, with no length or format check in this struct.
        /// </summary>
        public string ICMS_UF_ST;
        public int ICMS_Id;
    }

    /// <summary>
    /// Simples Nacional group carrying only a credit rate and credit value besides origin and
    /// situation.
    /// </summary>
    public struct ralmefenDadosICMSSN101
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string CodigoSituacaoOperacaoSimplesNacional;
        public string AliquotaCalculoCreditoSimplesNacional;
        public string ICMS_ValorCreditoSimplesNacional;
        public int ICMS_Id;
    }

    /// <summary>
    /// One struct for four Simples Nacional situations, told apart only by
    /// CodigoSituacaoOperacaoSimplesNacional.
    /// </summary>
    public struct ralmefenDadosICMSSN102_103_300_400
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string CodigoSituacaoOperacaoSimplesNacional;
        public int ICMS_Id;
    }

    /// <summary>
    /// Simples Nacional with substitution and credit. The field name
    /// AliquotaCalculoCreditoSimplesNacinal is spelled differently from the one in group 101 and
    /// must be used as written.
    /// </summary>
    public struct ralmefenDadosICMSSN201
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string CodigoSituacaoOperacaoSimplesNacional;
        public int ICMS_ModalidadeBaseCalculoSubTrib;
        public string ICMS_PctMargemValorAdicionado;
        public string ICMS_PctReducaoBC_ST;
        public string ICMS_VlrBC_ST;
        public string ICMS_Aliquota_ST;
        public string ICMS_Vlr_ST;
        public string AliquotaCalculoCreditoSimplesNacinal;
        public string ValorCreditoIcmsSimplesNacional;
        public int ICMS_Id;
    }

    /// <summary>
    /// Covers two Simples Nacional situations with substitution and no credit fields.
    /// </summary>
    public struct ralmefenDadosICMSSN202_203
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string CodigoSituacaoOperacaoSimplesNacional;
        public int ICMS_ModalidadeBaseCalculoSubTrib;
        public string ICMS_PctMargemValorAdicionado;
        public string ICMS_PctReducaoBC_ST;
        public string ICMS_VlrBC_ST;
        public string ICMS_Aliquota_ST;
        public string ICMS_Vlr_ST;
        public int ICMS_Id;
    }

    /// <summary>
    /// Simples Nacional counterpart of group 60, holding only retained ST base and value.
    /// </summary>
    public struct ralmefenDadosICMSSN500
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string CodigoSituacaoOperacaoSimplesNacional;
        public string ICMS_valorBC_ST_retido;
        public string ICMS_valor_ST_retido;
        public int ICMS_Id;
    }

    /// <summary>
    /// Simples Nacional catch-all with own-operation, ST and credit fields. It shares the spelling
    /// AliquotaCalculoCreditoSimplesNacinal with group 201.
    /// </summary>
    public struct ralmefenDadosICMSSN900
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string CodigoSituacaoOperacaoSimplesNacional;
        public int ICMS_ModalidadeBaseCalculo;
        public string ICMS_ValorBaseCalculo;
        public string ICMS_PctReducaoBC;
        public string ICMS_AliquotaImposto;
        public string ICMS_ValorICMS;
        public int ICMS_ModalidadeBaseCalculoSubTrib;
        public string ICMS_PctMargemValorAdicionado;
        public string ICMS_PctReducaoBC_ST;
        public string ICMS_VlrBC_ST;
        public string ICMS_Aliquota_ST;
        public string ICMS_Vlr_ST;
        public string AliquotaCalculoCreditoSimplesNacinal;
        public string ValorCreditoIcmsSimplesNacional;
        public int ICMS_Id;
    }

    /// <summary>
    /// Holds retained ST amounts together with the base and value of the ST for the destination
    /// state, as separate string pairs.
    /// </summary>
    public struct ralmefenDadosICMSSt
    {
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        public string ICMS_CodigosTributacaoICMS;
        public string ICMS_valorBC_ST_retido;
        public string ICMS_valor_ST_retido;
        public string ICMS_valorBC_ST_UF;
        public string ICMS_valor_ST_UF;
        public int ICMS_Id;
    }

    /// <summary>
    /// Invoice-level ICMS and overall totals, all as strings. Nothing here sums the items, so every
    /// total must be computed and formatted by the caller.
    /// </summary>
    public struct ralmefenDadosICMSTotal
    {
        public string ValorBaseCalculoICMS;
        public string ValorTotalICMS;
        public string valorICMSDesonerado;
        public string ValorBaseCalculoICMS_ST;
        public string ValorTotalICMS_ST;
        public string ValorTotalProdutosServicos;
        public string ValorTotalFrete;
        public string ValorTotalSeguro;
        public string ValorTotalDesconto;
        public string ValorTotalII;
        public string ValorTotalIPI;
        public string ValorTotalPIS;
        public string ValorTotalCOFINS;
        public string ValorTotalOutrasDespesasAcessorias;
        public string ValorTotalNF;
        public string ValorTotalTributos;
        /// <summary>
        /// Link to the owning ralmefenDadosTotalNota, which holds the same total_Id.
        /// </summary>
        public int total_Id;
    }

    /// <summary>
    /// IPI record for an item. It holds both the taxed and the non-taxed variant as value-type
    /// fields, so both always exist; which one applies is decided outside this struct.
    /// </summary>
    public struct ralmefenDadosIPI
    {
        public int IPI_Id;
        public string IPI_ClasseEnquadramento;
        /// <summary>
        /// Field name is spelled CPNJ in this struct, not CNPJ as elsewhere; references must match
        /// the spelling exactly.
        /// </summary>
        public string CPNJ_ProdutorQuandoNaoEmitente;
        public string IPI_CodSeloControle;
        public string IPI_QtdeSeloControle;
        public string IPI_CodEnquadramentoLegal;
        /// <summary>
        /// Link back to the owning ralmefenDadosImpostos.
        /// </summary>
        public int imposto_Id;

        public ralmefenDadosIPITrib ralmefen_ipitrib;
        public ralmefenDadosIPINT ralmefen_ipint;
    }

    /// <summary>
    /// Non-taxed IPI variant. It carries its situation code in a field named like the ICMS one,
    /// plus an embedded import tax record.
    /// </summary>
    public struct ralmefenDadosIPINT
    {
        public string ICMS_CodigosTributacaoICMS;
        public int IPI_Id;
        public int IPINT_Id;
        /// <summary>
        /// An embedded struct copy, independent of ralmefen_impostoimportacao on ralmefenDadosImpostos.
        /// Changing one does not change the other.
        /// </summary>
        public ralmefenDadosImpostoImportacao ralmefen_DadosImpostoImportacao;
    }

    /// <summary>
    /// Taxed IPI variant. It has fields for both a percentage-over-base calculation and a per-unit
    /// calculation; which pair is filled is left to the caller.
    /// </summary>
    public struct ralmefenDadosIPITrib
    {
        public string ICMS_CodigosTributacaoICMS;
        public string ICMS_ValorBaseCalculo;
        public string AliquotaIPI;
        public string QuantidadeUnidade;
        public string ValorUnidade;
        public string ValorIPI;
        public int IPI_Id;
    }

    /// <summary>
    /// Informações do detalhe de Imposto sobre serviço na nota fiscal de prestação de serviços
    /// </summary>
    public struct ralmefenDadosISSQN
    {
        /// <summary>
        /// Valor da Base de Cálculo relativo ao ISSQN
        /// </summary>
        public string ValorBaseCalculo;
        /// <summary>
        /// Rate and tax value as strings, with no check that ISSQN equals base times rate.
        /// </summary>
        public string ValorAliquota;
        public string ValorISSQN;

        /// <summary>
        /// Código do município fato gegador do imposto
        /// </summary>
        public int codigoMunicipioFatoGerador;
        /// <summary>
        /// Deduction, retention and discount amounts as separate strings; any of them may stay
        /// null.
        /// </summary>
        public string valorDeducao;
        public string valorOutrasRetencoes;
        public string valorDescontoIncondicionado;
        public string valorDescontoCondicionado;
        public string valorRetencaoISS;
        /// <summary>
        /// Non-nullable enum, so an unset value reads as the enum's zero member.
        /// </summary>
        public EnmIndicadorExigibilidadeISS exigibilidadeIss;
        /// <summary>
        /// List item code as free text. It is not typed as CodigoListaServicos, so the enum's
        /// ordinals are not what gets stored here.
        /// </summary>
        public string cListaServicos;
        public string codigoServicoMunicipio;
        public string codigoMunicipioIncidencia;
        public string codigoPaisServico;
        public string numProcessoSuspensao;
        /// <summary>
        /// Incentive indicator as a bare int; zero is also the default when unset.
        /// </summary>
        public int incentivoFiscal;
        public int imposto_Id;
        /// <summary>
        /// Own key of this ISS record, separate from imposto_Id, which links it to the parent tax
        /// record.
        /// </summary>
        public int iss_Id;
    }

    /// <summary>
    /// Valores Totais relativos ao ISSQN
    /// </summary>
    public struct ralmefenDadosISSQNTOT
    {
        /// <summary>
        /// Valor Total de Serviços sob não-incidência ou não tributados pelo ICMS
        /// </summary>
        public string ValorServico;

        /// <summary>
        /// Valor Total da Base de Cálculo do ISSQN
        /// </summary>
        public string ValorBaseCalculo;

        /// <summary>
        /// Valor total do ISSQN
        /// </summary>
        public string ValorISS;

        /// <summary>
        /// Valor total do PIS sobre serviços
        /// </summary>
        public string ValorPIS;

        /// <summary>
        /// Valor total do COFINS sobre Serviços
        /// </summary>
        public string ValorCOFINS;

        /// <summary>
        /// Data da prestação do serviço
        /// </summary>
        public int dataServico;
        /// <summary>
        /// Service-total deductions, discounts and retention as strings, parallel to the per-item
        /// fields in ralmefenDadosISSQN.
        /// </summary>
        public string valorDeducaoReducaoBC;
        public string valorOutros;
        public string valorDescontoIncondicionado;
        public string valorDescontoCondicionado;
        public string valorRetencaoISS;
        /// <summary>
        /// Non-nullable, so an unset struct reports the enum's zero value.
        /// </summary>
        public EnmRegimeEspecialTributacao regimeEspTrib;
        /// <summary>
        /// Link to the owning ralmefenDadosTotalNota.
        /// </summary>
        public int total_Id;
    }

    /// <summary>
    /// Estrutura de identificação da nota fiscal
    /// </summary>
    public struct ralmefenDadosIdentificacaoNota
    {
        /// <summary>
        /// Key of this identification record; ralmefen_nfref links back through ide_Id.
        /// </summary>
        public int ide_Id;
        /// <summary>
        /// Código do estado de origem onde ocorreu a venda
        /// </summary>
        public string UF;
        /// <summary>
        /// código numérico que compõe a Chave de Acesso
        /// </summary>
        public string codigoNumericoNf;
        /// <summary>
        /// natureza de operação da nota fiscal
        /// </summary>
        public string naturezaOperacao;
        /// <summary>
        /// Forma de pagamento. À vista, a prazo ou outros
        /// </summary>
        public EnmFormaPagamento indiceCondicaoPagamento;
        /// <summary>
        /// modelo da nota fiscal. Nota Fiscal, Nota Fiscal x Consumidor, etc.
        /// </summary>
        public string modeloNotaFiscal;
        /// <summary>
        /// 	Série do Documento Fiscal, atualmente existem somente 3 (TRÊS) séries 
        /// para a NF-e –   Nota Fiscal Eletrônica (‘0’, ‘1’ e ‘890’ a ‘899’)
        /// </summary>
        public int serieNotaFiscal;
        /// <summary>
        /// número da nota fiscal
        /// </summary>
        public int numeroNotaFiscal;
        /// <summary>
        /// Data e hora da emissão no formato: aaaa-mm-dd(ano-mês-dia) e hora H:M:S
        /// </summary>
        public string dataEmissao;
        /// <summary>
        /// Exit or entry date and time are kept as two separate strings, unlike dataEmissao, which
        /// holds both in one.
        /// </summary>
        public string dataSaidaOuEntrada;
        public string horaSaidaOuEntrada;
        public EnmTipoDocFiscal tipoDocumentoFiscal;
        public EnmIdentDestinoOperacao identDestOperacao;
        /// <summary>
        /// código munícipio de ocorrência do fato gerador do ICMS.
        /// </summary>
        public string codigoMunicipioFatoGerador;
        /// <summary>
        /// formato da impressão da nota fiscal. Retrato, paisagem, normal...
        /// </summary>
        public EnmTipoImpressaoDANFE formatoImpressaoDANFE;
        /// <summary>
        /// Forma de Emissão da NF-e emissão normal
        /// </summary>
        public EnmFormaEmissaoNFE formaEmissaoNFe;
        /// <summary>
        /// Dígito Verificador da Chave de Acesso
        /// </summary>
        public int DigitoVerificadorChaveDeAcesso;
        /// <summary>
        /// Environment, purpose, consumer and presence indicators are non-nullable enums. In a
        /// default-constructed struct each reads as its zero member, not as "unset".
        /// </summary>
        public EnmTipoAmbiente tipoDoAmbienteDeEmissao;
        public EnmFinalidadeEmissao finalidadeDaEmissao;
        public EnmIndicaConsumidorFinal indConsumidorFinal;
        public EnmIndicadorPresencaConsumidor indPresConsumidor;
        public EnmProcessoEmissaoNFE processoEmissaoNFe;
        /// <summary>
        /// Free-text version of the issuing process, not validated here.
        /// </summary>
        public string versaoProcessoEmissaoNFe;
        /// <summary>
        /// Default false. The two contingency strings below are only meaningful when this is true,
        /// but nothing here ties them together.
        /// </summary>
        public bool emContigencia;
        public string dataHoraEntradaEmContigencia;
        public string justificativaContigencia;
        /// <summary>
        /// Link to the owning ralmefenDadosInformacoesNFe.
        /// </summary>
        public int infNFe_Id;

        /// <summary>
        /// A single referenced-document record embedded by value, so this struct can hold at most
        /// one reference.
        /// </summary>
        public ralmefenDadosNFref ralmefen_nfref;
    }

    /// <summary>
    /// Estrutura para os dados da Declaração de Importação (DI)
    /// </summary>
    public struct ralmefenDadosImportacao
    {
        /// <summary>
        /// Dates are strings, so their format is up to the caller.
        /// </summary>
        public string NumeroDocumentoImportacao;
        public string DataDeRegistroDocumentoImportacao;
        public string LocalDesembaraco;
        public string UFDesembaracao;
        public string DataDesembaraco;
        public string CodigoExportador;
        /// <summary>
        /// Link to the owning product through prod_Id; DI_Id is this record's own key.
        /// </summary>
        public int prod_Id;
        public int DI_Id;

        /// <summary>
        /// Reference type inside a struct. It is null until assigned, and copies of the struct
        /// share the same list instance.
        /// </summary>
        public List<ralmefenDadosAdicao> ralmefen_adi;
    }

    /// <summary>
    /// Import tax amounts as strings. This struct is embedded both in ralmefenDadosImpostos and in
    /// ralmefenDadosIPINT, each holding its own copy.
    /// </summary>
    public struct ralmefenDadosImpostoImportacao
    {
        public string ValorBaseCalculo;
        public string ValorDespesasAduaneiras;
        public string ValorImpostoImportacao;
        public string ValorImpostoOperacoesFinanceiras;
        public int imposto_Id;
    }

    /// <summary>
    /// Per-item tax container. Every tax group is embedded by value, so all are present at once;
    /// the caller decides which are written out.
    /// </summary>
    public struct ralmefenDadosImpostos
    {
        /// <summary>
        /// Key shared with the imposto_Id fields of the nested ICMS, IPI, PIS and ISSQN records.
        /// Nothing here keeps those copies in sync.
        /// </summary>
        public int imposto_Id;
        /// <summary>
        /// Link to the owning item record.
        /// </summary>
        public int det_Id;
        /// <summary>
        /// 	Valor Total aproximado dos tributos –Lei 12.741
        /// </summary>     
        public string VlrTotTributos;

        /// <summary>
        /// Embedded copies. Assigning this struct copies all nested groups, so edits made to a copy
        /// do not reach the original.
        /// </summary>
        public ralmefenDadosImpostoImportacao ralmefen_impostoimportacao;
        public ralmefenDadosISSQN ralmefen_issqn;
        public ralmefenDadosPISST ralmefen_pisst;
        public ralmefenDadosCOFINS ralmefen_cofins;
        public ralmefenDadosPIS ralmefen_pis;
        public ralmefenDadosIPI ralmefen_ipi;

        /// <summary>
        /// quais tributos sobre a mercadoria são recolhidos por ICMS. importações ou nacionais???
        /// </summary>
        public ralmefenDadosICMS ralmefen_icms;

        /// <summary>
        /// The only reference-type member here. Copies of this struct share the same Impostos
        /// instance.
        /// </summary>
        public Impostos auxiliarImpostos;
    }

    /// <summary>
    /// Additional-information block. It embeds one contingency note, one tax-authority note and one
    /// referenced process, each as a single value, not a list.
    /// </summary>
    public struct ralmefenDadosInformacoesAdicionais
    {
        public int infAdic_Id;
        /// <summary>
        /// Named "Fisico" here; it is the field for information of interest to the tax authority.
        /// </summary>
        public string InformacoesAdicionaisInteresseFisico;
        public string InformacoesComplementares;
        /// <summary>
        /// Link to the owning ralmefenDadosInformacoesNFe.
        /// </summary>
        public int infNFe_Id;

        public ralmefenDadosObsContingencia ralmefen_obscont;
        public ralmefenDadosObsFisco ralmefen_obsfisco;
        public ralmefenDadosProcessoReferenciado ralmefen_procref;
    }

    /// <summary>
    /// Root of one invoice. Most sections are embedded structs and are always present; ralmefen_det and
    /// ralmefen_fpgto are lists that stay null until assigned.
    /// </summary>
    public struct ralmefenDadosInformacoesNFe
    {
        /// <summary>
        /// X - IDENTIFICAÇÃO DA NF-E
        /// </summary>
        public int NFe_Id;
        /// <summary>
        /// Layout version as free text.
        /// </summary>
        public string versao;
        /// <summary>
        /// Valor da Tag infNFe na tabela XML de NFe
        /// </summary>
        public int infNFe_Id;
        /// <summary>
        /// String identifier kept apart from the int keys NFe_Id and infNFe_Id.
        /// </summary>
        public string Id;
        /// <summary>
        /// Default false; it marks the invoice as an import.
        /// </summary>
        public bool NFe_Importacao;

        /// <summary>
        /// Dados de Identificação da Nota Fiscal
        /// </summary>
        public ralmefenDadosIdentificacaoNota ralmefen_ide;
        /// <summary>
        /// Documento fiscal avulso. As informações que ficaram neste documento são 
        /// as mesmas de quando as impressoras imprimiam Guias de Remessas e Guias 
        /// de devolução ao se completar uma venda
        /// </summary>
        public ralmefenDadosAvulsa ralmefen_avulsa;
        /// <summary>
        /// Local onde está cadastrado a forma de recuperação do produto
        /// </summary>
        public ralmefenDadosLocalEntrega ralmefen_entrega;
        /// <summary>
        /// Identificação de onde vêm os produtos vendidos
        /// </summary>
        public ralmefenDadosEmitenteNota ralmefen_emit;
        /// <summary>
        /// Identificação de a quem está sendo vendido adquirido o produto
        /// </summary>
        public ralmefenDadosDestinatarioNota ralmefen_dest;
        /// <summary>
        /// Formas de pagamento e totalizadores da nota
        /// </summary>
        public ralmefenDadosTotalNota ralmefen_total;
        /// <summary>
        /// Pickup place, with the same shape as ralmefen_entrega.
        /// </summary>
        public ralmefenDadosLocalRetirada ralmefen_retirada;
        /// <summary>
        /// Detalhes de cada produto vendido (Lista)
        /// </summary>
        public List<ralmefenDadosDet> ralmefen_det;
        /// <summary>
        /// Transport section embedded by value. Its ralmefen_reboque list starts as null.
        /// </summary>
        public ralmefenDadosTransp ralmefen_transp;
        /// <summary>
        /// Documentos de Cobrança
        /// </summary>
        public ralmefenDadosCobranca ralmefen_cobr;
        /// <summary>
        /// Null until assigned. Copies of this struct share the list instance.
        /// </summary>
        public List<ralmefenDadosFormaPagamento> ralmefen_fpgto;
        public ralmefenDadosInformacoesAdicionais ralmefen_infAdic;
        public ralmefenDadosExporta ralmefen_exporta;
        /// <summary>
        /// Dados da Compra (notas de compra)
        /// </summary>
        public ralmefenDadosCompra ralmefen_compra;
    }

    /// <summary>
    /// One voided number. It holds the request data (number, model, series, justification) and the
    /// authority's reply (code, authorized flag, protocol) in the same struct.
    /// </summary>
    public struct ralmefenDadosInutilizacao
    {
        public int numero;
        public string modelo;
        public string serie;
        public string justificativa;
        /// <summary>
        /// Nullable, so a voided number may have no linked invoice.
        /// </summary>
        public int? idNFFat;
        /// <summary>
        /// Return code defaults to zero and Retorno_autorizado to false until a reply is stored.
        /// </summary>
        public int Retorno_cod;
        public bool Retorno_autorizado;
        public string Retorno_protocolo;
    }

    /// <summary>
    /// Seal numbers as a single string, not a list; the volume struct embeds only one of these.
    /// </summary>
    public struct ralmefenDadosLacre
    {
        public string NumeroLacres;
        public int vol_Id;
    }

    /// <summary>
    /// Estrutura de Endereço onde está o cliente (destinatário da venda)
    /// </summary>
    public struct ralmefenDadosLocalEntrega
    {
        #region v1.1
        /// <summary>
        /// CNPJ do Estabelecimento onde está o cliente mas não é pessoa física (Exportação)
        /// </summary>
        public string CNPJ;
        /// <summary>
        /// CPF do estabelecimento onde o cliente receberá o produto
        /// </summary>
        public string CPF;
        /// <summary>
        /// Endereço do estabelecimento
        /// </summary>
        public string Logradouro;
        /// <summary>
        /// Número do estabelecimento
        /// </summary>
        public string Numero;
        /// <summary>
        /// Informações complementares ao Endereço
        /// </summary>
        public string Complemento;
        /// <summary>
        /// Bairro do estabelecimento
        /// </summary>
        public string Bairro;
        /// <summary>
        /// Código IBGE do Município
        /// </summary>
        public string CodigoMunicipio;
        /// <summary>
        /// Descrição do município onde está o estabelecimento
        /// </summary>
        public string Municipio;
        /// <summary>
        /// UF onde está o estabelecimento
        /// </summary>
        public string UF;

        /// <summary>
        /// Link to the owning ralmefenDadosInformacoesNFe.
        /// </summary>
        public int infNFe_Id;
        #endregion
    }

    /// <summary>
    /// Has the same fields as ralmefenDadosLocalEntrega, but is a distinct type, so values must be
    /// copied field by field between them.
    /// </summary>
    public struct ralmefenDadosLocalRetirada
    {
        #region v1.1
        /// <summary>
        /// CNPJ do Estabelecimento onde está o cliente mas não é pessoa física (Exportação)
        /// </summary>
        public string CNPJ;
        /// <summary>
        /// CPF do estabelecimento onde o cliente receberá o produto
        /// </summary>
        public string CPF;
        /// <summary>
        /// Endereço do estabelecimento
        /// </summary>
        public string Logradouro;
        /// <summary>
        /// Número do estabelecimento
        /// </summary>
        public string Numero;
        /// <summary>
        /// Informações complementares ao Endereço
        /// </summary>
        public string Complemento;
        /// <summary>
        /// Bairro do estabelecimento
        /// </summary>
        public string Bairro;
        /// <summary>
        /// Código IBGE do Município
        /// </summary>
        public string CodigoMunicipio;
        /// <summary>
        /// Descrição do município onde está o estabelecimento
        /// </summary>
        public string Municipio;
        /// <summary>
        /// UF onde está o estabelecimento
        /// </summary>
        public string UF;

        /// <summary>
        /// Link to the owning ralmefenDadosInformacoesNFe.
        /// </summary>
        public int infNFe_Id;
        #endregion
    }

    /// <summary>
    /// Pairs a number with an access key. Both are strings, so no numeric range applies.
    /// </summary>
    public struct ralmefenDadosNFe
    {
        #region v1.1

        public string numero_nota;
        public string chave_acesso;

        #endregion
    }

    /// <summary>
    /// Referenced document. It holds an NF-e key, a CT-e key and three embedded reference kinds
    /// side by side; which one applies is decided by the caller.
    /// </summary>
    public struct ralmefenDadosNFref
    {
        public int NFref_Id;
        /// <summary>
        /// Link back to ralmefenDadosIdentificacaoNota through its ide_Id.
        /// </summary>
        public int ide_Id;
        public string refNFe;
        public string refCTe;
        public ralmefenDadosRefNF ralmefen_refnf;
        public ralmefenDadosRefECF ralmefen_refecf;
        public ralmefenDadosRefNFP ralmefen_refnfp;
    }

    /// <summary>
    /// Field name and field text pair. ralmefenDadosObsFisco below has the same shape but is a separate
    /// type.
    /// </summary>
    public struct ralmefenDadosObsContingencia
    {
        public string NomeCampo;
        public string TextoDoCampo;
        public int infAdic_Id;
    }

    public struct ralmefenDadosObsFisco
    {
        public string NomeCampo;
        public string TextoDoCampo;
        public int infAdic_Id;
    }

    /// <summary>
    /// PIS record holding four variants by value. All exist at once and the caller chooses which to
    /// emit.
    /// </summary>
    public struct ralmefenDadosPIS
    {
        public int PIS_Id;
        public int imposto_Id;
        /// <summary>
        /// The percentage variant names its situation field PIS_CodigoSituacaoTributaria, while the
        /// quantity variant below uses ICMS_CodigosTributacaoICMS.
        /// </summary>
        public ralmefenDadosPISAliq ralmefen_pisaliq;
        public ralmefenDadosPISQtde ralmefen_pisqtde;
        public ralmefenDadosPISNT ralmefen_pisnt;
        public ralmefenDadosPISOutr ralmefen_pisoutr;
    }

    /// <summary>
    /// Percentage-based PIS. The base field is named ICMS_ValorBaseCalculo here even though it is
    /// the PIS base.
    /// </summary>
    public struct ralmefenDadosPISAliq
    {
        public string PIS_CodigoSituacaoTributaria;
        public string ICMS_ValorBaseCalculo;
        public string AliquotaPIS;
        public string valorPIS;
        public int PIS_Id;
    }

    /// <summary>
    /// Non-taxed PIS: only the situation code and the link key.
    /// </summary>
    public struct ralmefenDadosPISNT
    {
        public string PIS_CodigoSituacaoTributaria;
        public int PIS_Id;
    }

    /// <summary>
    /// Catch-all PIS variant with both percentage and per-unit fields. Either pair may be left
    /// null.
    /// </summary>
    public struct ralmefenDadosPISOutr
    {
        public string PIS_CodigoSituacaoTributaria;
        public string ValorBaseCalculo;
        public string AliquotaPIS;
        public string QuantidadeBCVendida;
        public string VlrAliquotaPIS;
        public string ValorPIS;
        public int PIS_Id;
    }

    /// <summary>
    /// Per-unit PIS: a quantity times a per-unit amount. Its situation code sits in a field named
    /// like the ICMS one.
    /// </summary>
    public struct ralmefenDadosPISQtde
    {
        public string ICMS_CodigosTributacaoICMS;
        public string QuantidadeBCVendida;
        public string VlrAliquotaPIS;
        public string ValorPIS;
        public int PIS_Id;
    }

    /// <summary>
    /// Detalhamento do PIS-ST
    /// </summary>
    public struct ralmefenDadosPISST
    {
        /// <summary>
        /// Valor da Base de Cálculo do PIS
        /// </summary>
        public string ValorBaseCalculo;
        /// <summary>
        /// Alíquota do PIS (em reais)
        /// </summary>
        public string VlrAliquotaPIS;
        /// <summary>
        /// Quantidade Vendida
        /// </summary>
        public string QuantidadeBaseCalculoProd;
        /// <summary>
        /// Alíquota do PIS (em percentual)
        /// </summary>
        public string AliquotaPISProd;
        /// <summary>
        /// Valor do PIS-ST
        /// </summary>
        public string VlrPIS;
        /// <summary>
        /// Chave do Imposto
        /// </summary>
        public int imposto_Id;
    }

    public struct ralmefenDadosProcessoReferenciado
    {
        /// <summary>
        /// Process identifier as an int, so leading zeros cannot be kept.
        /// </summary>
        public int IndentificadorProcesso;
        public EnmOrigemProcesso OrigemProcesso;
        public int infAdic_Id;
    }

    /// <summary>
    /// Estrutura de Produto
    /// </summary>
    public struct ralmefenDadosProduto
    {
        /// <summary>
        /// Own key; ralmefenDadosImportacao links back through prod_Id.
        /// </summary>
        public int prod_Id;
        public string CodigoProduto;
        public string CodigoEAN;
        public string DescricaoProdutoServico;
        public string CodigoNCM;
        /// <summary>
        /// Field name kept as written.
        /// </summary>
        public string EX_TIPI;

        /// <summary>
        /// Código Fiscal da Operação ou Prestação (CFOP)
        /// </summary>
        public int CFOP;
        /// <summary>
        /// Commercial unit, quantity and values, with a parallel taxable set below. The two sets
        /// may use different units.
        /// </summary>
        public string Unidade;
        public string Quantidade;
        public string ValorUnitario;
        public string ValorTotalProduto;
        public string CodigoEANTributavel;
        public string UnidadeTributavel;
        public string QuantidadeTributavel;
        public string ValorUnitarioTributacao;
        public string ValorTotalDoFrete;
        public string ValorTotalDoSeguro;
        public string ValorDoDesconto;
        public string ValorOutrasDespesas;
        /// <summary>
        /// Int flag, not bool; zero is also the default when unset.
        /// </summary>
        public int ProdutoCompoeTocytaNiata;
        public string InfoAdicionais;

        /// <summary>
        /// Informações de compra
        /// </summary>
        public string xInformacoesPedido;
        /// <summary>
        /// Nullable, so an order item number can be left out separately from xInformacoesPedido.
        /// </summary>
        public int? NumeroItemPedido;
        public string NumeroControleFCI;
        /// <summary>
        /// Link to the owning item.
        /// </summary>
        public int det_Id;

        /// <summary>
        /// Vehicle and import details are embedded by value and always present, even for items that
        /// are not vehicles or imports.
        /// </summary>
        public ralmefenDadosVeiculo Veiculo;
        public ralmefenDadosImportacao Detalhes_importacao;
    }

    /// <summary>
    /// Trailer data. A transport record holds these in a list, while the main vehicle is a single
    /// embedded ralmefenDadosVeicTransporte.
    /// </summary>
    public struct ralmefenDadosReboque
    {
        public string Placa;
        public string UF;
        public string RegistroNacionalTransportadorCarga;
        public int transp_Id;
    }

    /// <summary>
    /// Referenced fiscal coupon. The ECF and COO numbers are ints, so leading zeros are not
    /// preserved.
    /// </summary>
    public struct ralmefenDadosRefECF
    {
        public EnmModeloDocumentoFiscal modalidade;
        public int NumeroECF;
        public int NumeroCOO;
        public int NFref_Id;
    }

    /// <summary>
    /// Referenced model 1/1A invoice. All fields are strings except the link key.
    /// </summary>
    public struct ralmefenDadosRefNF
    {
        public string cUF;
        /// <summary>
        /// Year and month of issue of the referenced document, as text.
        /// </summary>
        public string AAMM;
        public string CNPJ;
        public string modalidade;
        public string serie;
        public string NumeroNotaFiscal;
        public int NFref_Id;
    }

    /// <summary>
    /// Referenced producer invoice. Unlike ralmefenDadosRefNF it adds CPF and IE and keeps the invoice
    /// number as an int.
    /// </summary>
    public struct ralmefenDadosRefNFP
    {
        public string cUF;
        public string AAMM;
        public string CNPJ;
        public string CPF;
        public string IE;
        public string modalidade;
        public string serie;
        public int NumeroNotaFiscal; 
        public int NFref_Id;
    }

    /// <summary>
    /// Estrutura de dados para as retenções de tributo
    /// </summary>
    public struct ralmefenDadosRetencaoDeTributos
    {
        /// <summary>
        /// Retained PIS, COFINS, CSLL, IRRF and social security amounts, all as strings.
        /// </summary>
        public string ValorRetidoPIS;
        public string ValorRetidoCOFINS;
        /// <summary>
        /// Valor Retido de CSLL
        /// </summary>
        public string ValorRetidoCSLL;
        /// <summary>
        /// Base de Cálculo do IRRF
        /// </summary>
        public string BaseCalculoIRRF;
        /// <summary>
        /// Valor Retido do IRRF
        /// </summary>
        public string ValorRetidoIRRF;
        /// <summary>
        /// BASE DE CÁLCULO DA RETENÇÃO DA PREVIDÊNCIA SOCIAL
        /// </summary>
        public string BaseCalculoRetencaoPrevidencicaSocial;
        /// <summary>
        /// VALOR DA RETENÇÃO DA PREVIDÊNCIA SOCIAL
        /// </summary>
        public string ValorRetencaoPrevidnciaSocial;
        /// <summary>
        /// Link to the owning ralmefenDadosTotalNota.
        /// </summary>
        public int total_Id;
    }

    /// <summary>
    /// Retenção de ICMS do Transporte
    /// </summary>
    public struct ralmefenDadosRetencaoTransporte
    {
        /// <summary>
        /// Valor do Serviço de Transporte
        /// </summary>
        public string ValorServico;

        /// <summary>
        /// Base de Cálculo da Retenção do ICMS
        /// </summary>
        public string BCRetencaoICMS;

        /// <summary>
        /// Alíquota de Retenção do ICMS
        /// </summary>
        public string AliquotaRetencao;

        /// <summary>
        /// Valor do ICMS Retido
        /// </summary>
        public string ValorICMSRetido;

        /// <summary>
        /// CFOP
        /// </summary>
        public string CFOP;

        /// <summary>
        /// Código do Munícipio de ocorrência do fato gerador do ICMS do transporte
        /// </summary>
        public string CodigoMunicipioFatoGerador;
        /// <summary>
        /// Link to the owning ralmefenDadosTransp.
        /// </summary>
        public int transp_Id;
    }

    /// <summary>
    /// Totals section. It embeds the ICMS totals, ISSQN totals and retentions by value, so all
    /// three exist even when unused.
    /// </summary>
    public struct ralmefenDadosTotalNota
    {
        public int total_Id;
        public int infNFe_Id;

        /// <summary>
        /// Estrutura de Valores totalizados do ICMS
        /// </summary>
        public ralmefenDadosICMSTotal ralmefen_icmstotal;

        /// <summary>
        /// Estrutura de Valores totalizados do ISSQN
        /// </summary>
        public ralmefenDadosISSQNTOT ralmefen_issqntotal;

        /// <summary>
        /// Estrutura de Valores de Retenção de Tributo
        /// </summary>
        public ralmefenDadosRetencaoDeTributos ralmefen_rettrib;
    }

    /// <summary>
    /// Transport section. Carrier, retention, vehicle and volumes are single embedded values, while
    /// trailers are a list that is null until assigned.
    /// </summary>
    public struct ralmefenDadosTransp
    {
        public int transp_Id;
        /// <summary>
        /// MODALIDADE DO FRETE -> Por conta do Emitente, por conta do Destinatário, por conta de terceiros, sem frete e custos do transporte correm por conta do Emitente
        /// </summary>
        public EnmModalidadeFrete ModalidadeFrete;
        /// <summary>
        /// Wagon and ferry identifiers as free text.
        /// </summary>
        public string Vagao;
        public string Balsa;
        /// <summary>
        /// Link to the owning ralmefenDadosInformacoesNFe.
        /// </summary>
        public int infNFe_Id;

        public ralmefenDadosTransportadora ralmefen_transportadora;
        public ralmefenDadosRetencaoTransporte ralmefen_rettransp;
        public ralmefenDadosVeicTransporte ralmefen_veictransp;
        /// <summary>
        /// Null until assigned. Copies of this struct share the same list.
        /// </summary>
        public List<ralmefenDadosReboque> ralmefen_reboque;
        /// <summary>
        /// A single volumes entry, so this struct holds only one volume group.
        /// </summary>
        public ralmefenDadosVolumes ralmefen_vol;
    }

    /// <summary>
    /// CNPJ, Nome, Nr. de Inscrição Estadual, endereço completo, município e uf da Transportadora
    /// </summary>
    public struct ralmefenDadosTransportadora
    {
        /// <summary>
        /// CNPJ and CPF are both present; which one is filled is up to the caller.
        /// </summary>
        public string CNPJ;
        public string CPF;
        public string Nome;
        public string InscricaoEstadual;
        public string EnderecoCompleto;
        public string Municipio;
        public string UF;
        /// <summary>
        /// Link to the owning ralmefenDadosTransp.
        /// </summary>
        public int transp_Id;
    }

    /// <summary>
    /// Main transport vehicle. Its fields match ralmefenDadosReboque, but it is a separate type.
    /// </summary>
    public struct ralmefenDadosVeicTransporte
    {
        public string Placa;
        public string UF;
        public string RegistroNacionalTransportadorCarga;
        public int transp_Id;
    }

    /// <summary>
    /// New-vehicle details. The numeric and weight fields mix int, decimal and string types, so
    /// formatting differs per field when the values are written out.
    /// </summary>
    public struct ralmefenDadosVeiculo
    {
        /// <summary>
        /// tipo da Operação do veículo novo
        /// </summary>
        public int tipooperacao;

        /// <summary>
        /// tipo do Veículo
        /// </summary>
        public string tipoveiculo;

        /// <summary>
        /// tipo do combustível
        /// </summary>
        public int combustivel;

        /// <summary>
        /// condição do Veículo
        /// </summary>
        public int condveiculo;
        /// <summary>
        /// Engine number and chassis as free text.
        /// </summary>
        public string nummotor;
        public string chassi;

        /// <summary>
        /// cilindradas do motor
        /// </summary>
        public string cilindradas;

        /// <summary>
        /// potência
        /// </summary>
        public string potencia;

        /// <summary>
        /// Peso Líquido
        /// </summary>
        public decimal pesoliq;

        /// <summary>
        /// ano de Fabricação
        /// </summary>
        public string anofab;

        /// <summary>
        /// ano do Modelo de Fabricação
        /// </summary>
        public string anomod;
        /// <summary>
        /// Serial number as text.
        /// </summary>
        public string numserie;

        /// <summary>
        /// Tração Máxima
        /// </summary>
        public decimal tracaomax;

        /// <summary>
        /// Distância entre eixos
        /// </summary>
        public string disteixos;

        /// <summary>
        /// lotação do Veículo
        /// </summary>
        public int lotacao;

        /// <summary>
        /// descrição da Cor
        /// </summary>
        public string desccor;

        /// <summary>
        /// código da Cor Monta
        /// </summary>
        public string codcormont;

        /// <summary>
        /// espécie do veículo
        /// </summary>
        public string especie;

        /// <summary>
        /// indicador de Restrição
        /// </summary>
        public int restricao;

        /// <summary>
        /// indicador de Venda Vinculada
        /// </summary>
        public string condvin;

        /// <summary>
        /// Peso Bruto
        /// </summary>
        public decimal pesobruto;

        /// <summary>
        /// código da Marca/Modelo
        /// </summary>
        public string codmarcamod;
        /// <summary>
        /// Paint type and color code as text.
        /// </summary>
        public string tipopintura;
        public string codcordenatran;
    }

    public struct ralmefenDadosVolumes
    {
        /// <summary>
        /// Own key; ralmefen_lacre links back through vol_Id.
        /// </summary>
        public int vol_Id;
        /// <summary>
        /// Quantidade de volumes transportados
        /// </summary>
        public string QuantidadeVolumes;
        /// <summary>
        /// Espécie dos volumes transportados
        /// </summary>
        public string Especie;
        /// <summary>
        /// Marca dos volumes transportados
        /// </summary>
        public string Marca;
        /// <summary>
        /// Numeração dos volumes transportados
        /// </summary>
        public string NumeracaoVolumes;
        /// <summary>
        /// Peso Líquido
        /// </summary>
        public string PesoLiquido;
        /// <summary>
        /// Peso Bruto
        /// </summary>
        public string PesoBruto;
        /// <summary>
        /// Link to the owning ralmefenDadosTransp.
        /// </summary>
        public int transp_Id;

        /// <summary>
        /// A single seal entry embedded by value.
        /// </summary>
        public ralmefenDadosLacre ralmefen_lacre;
    }

    /// <summary>
    /// Record of a voided number with its protocol and a DateTime timestamp. The timestamp defaults
    /// to DateTime.MinValue when unset.
    /// </summary>
    public struct ralmefenInutilizadas
    {
        #region v1.1

        public string numero_nota;
        public string nr_protocolo;
        public DateTime dhmovto;

        #endregion
    }
}

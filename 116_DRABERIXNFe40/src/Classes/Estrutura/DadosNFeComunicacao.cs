/*
 * Plain data types that hold the content of an NF-e or NFC-e being built, sent, voided or read
 * back, with no behavior of their own. DadosEnviaNFe wraps a DadosDetalhesNF, which holds a
 * DadosInformacoesNFe; that groups identification, parties, items, totals, transport, payment and
 * additional information, and the tax types hang below each item's DadosImpostos. Child records
 * repeat their parent's integer id (icmsId, totalId, transpId, infAdicId and so on), so separately
 * stored rows can be joined back. Amounts, rates and quantities are mostly strings, so the filling
 * code decides their format, and unset references and lists stay null.
 */
using System;
using System.Collections.Generic;

namespace DRABERIX.NFe40.Classes.Estrutura
{
    /// <summary>
    /// Carries the operation's own ICMS (base, rate and value with modalidadeBaseCalculo) together
    /// with the ST set (modalidadeBaseCalculoSubTrib, margin, reduction, base, rate, value) and
    /// both the FCP and FCP-ST triples of base, percentage and value.
    /// </summary>
    public class DadosIcms10
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        /// <summary>
        /// A bare int, so no range of modality codes is checked here; a new instance holds 0 until
        /// set.
        /// </summary>
        public int modalidadeBaseCalculo;
        public string vlrBaseCalculo;
        public string aliqImposto;
        public string vlrICMS;
        public int modalidadeBaseCalculoSubTrib;
        public string pctMargemValorAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliquotaST;
        public string vlrST;
        public int icmsId; //realacionamento com os dados dados xml
        public string valorBaseCalculoFCP;
        public string percFCP;
        public string valorFCP;
        public string valorBaseCalculoFCPST;
        public string percFCPST;
        public string valorFCPST;
    }

    /// <summary>
    /// Own ICMS with a base reduction percentage, plus an exonerated value with an optional reason
    /// and the FCP triple; unlike DadosIcms10 it has no ST fields.
    /// </summary>
    public class DadosIcms20
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public int modalidadeBaseCalculo;
        public string pctReducaoBC;
        public string vlrBaseCalculo;
        public string aliquotaImposto;
        public string vlrIcms;
        public string vlrIcmsDesonerado;
        /// <summary>
        /// Nullable so that having no reason can be told apart from every enum member, including
        /// one whose value is 0.
        /// </summary>
        public Enumerados.MotivoDesoneracaoIcms? motivoDesoneracaoIcms;
        public int icmsId; //realacionamento com os dados dados xml
        public string valorBaseCalculoFCP;
        public string percFCP;
        public string valorFCP;
    }

    /// <summary>
    /// Holds only the ST side plus exoneration and FCP-ST; there is no own base, rate or ICMS
    /// value, although modalidadeBaseCalculo is still present.
    /// </summary>
    public class DadosIcms30
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public int modalidadeBaseCalculo;
        public string pctMargemValorAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public string vlrICMSDesonerado;
        public Enumerados.MotivoDesoneracaoIcms? motivoDesoneracaoIcms;
        public int icmsId; //realacionamento com os dados dados xml
        public string valorBaseCalculoFCPST;
        public string percFCPST;
        public string valorFCPST;
    }

    /// <summary>
    /// Uses auto-properties where the other ICMS types use fields, and links to DadosImpostos
    /// through impostoId rather than icmsId; it holds the base, the rates and the UFDestinatario
    /// and UFRemetente values.
    /// </summary>
    public class DadosICMSInterestadual
    {

        public int impostoId { get; set; }
        public string vlrBCUFDestinatario { get; set; }
        public string percFCPDest { get; set; }
        public string percICMSDest { get; set; }
        public string percICMSIterstadual { get; set; }
        public string percICMSIterstadualPartilha { get; set; }
        public string vlrFCPUFDestinatario { get; set; }
        public string vlrICMSUFDestinataria { get; set; }
        public string vlrICMSUFRemetente { get; set; }
        public string valorBaseCalculoFCPUFDest { get; set; }
    }


    /// <summary>
    /// The concrete situation is carried only by the codigosTributacaoIcms string; the type holds
    /// just origin, a value and an optional reason, whose field is named motivoDesoneracao rather
    /// than motivoDesoneracaoIcms as elsewhere.
    /// </summary>
    public class DadosIcmsIsentaNT
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public string vlrIcms;
        public Enumerados.MotivoDesoneracaoIcms? motivoDesoneracao;
        public int icmsId; //realacionamento com os dados dados xml
    }

    /// <summary>
    /// Holds three ICMS amounts side by side, vlrICMSDaOperacao, vlrDiferimento and vlrICMS, with
    /// percDiferimento; none is derived from the others here, so whoever fills the object must keep
    /// them consistent.
    /// </summary>
    public class DadosIcms51
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigosTributacaoICMS;
        public int modalidadeBaseCalculo;
        public string pctReducaoBC;
        public string vlrBaseCalculo;
        public string aliqImposto;
        public string vlrICMSDaOperacao;
        public string percDiferimento;
        public string vlrDiferimento;
        public string vlrICMS;
        public int icmsId; //realacionamento com os dados dados xml
        public string valorBaseCalculoFCP;
        public string percFCP;
        public string valorFCP;
    }

    /// <summary>
    /// Only retained-ST amounts, retained FCP-ST values and vlrICMSSubstituto; there are no
    /// own-calculation fields.
    /// </summary>
    public class DadosIcms60
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public string vlrBaseCalculoSTRetido;
        public string vlrSTRetido;
        public int icmsId; //realacionamento com os dados dados xml
        public string percST;
        public string valorBaseCalculoFCPSTRet;
        public string percFCPSTRet;
        public string valorFCPSTRet;
        public string vlrICMSSubstituto;
    }

    /// <summary>
    /// The widest ICMS shape here: own base with reduction, the ST set, exoneration with an
    /// optional reason, and both FCP triples.
    /// </summary>
    public class DadosIcms70
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public int modalidadeBaseCalculo;
        public string pctReducaoBC;
        public string vlrBaseCalculo;
        public string aliqImposto;
        public string vlrIcms;
        public int modalidadeBaseCalculoSubTrib;
        public string pctMargemValorAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public string vlrICMSDesonerado;
        public Enumerados.MotivoDesoneracaoIcms? motivoDesoneracaoICMS;
        public int icmsId; //realacionamento com os dados dados xml
        public string valorBaseCalculoFCP;
        public string percFCP;
        public string valorFCP;
        public string valorBaseCalculoFCPST;
        public string percFCPST;
        public string valorFCPST;
    }

    /// <summary>
    /// Has the same set of concepts as DadosIcms70 but different member names and order
    /// (aliquotaImposto, vlrICMS, vlrIcmsDesonerado, motivoDesoneracaoIcms), so copying between the
    /// two, or mapping by member name, must pair fields by hand.
    /// </summary>
    public class DadosIcms90
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public int modalidadeBaseCalculo;
        public string vlrBaseCalculo;
        public string pctReducaoBC;
        public string aliquotaImposto;
        public string vlrICMS;
        public int modalidadeBaseCalculoSubTrib;
        public string pctMargemValorAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public string vlrIcmsDesonerado;
        public Enumerados.MotivoDesoneracaoIcms? motivoDesoneracaoIcms;
        public int icmsId; //realacionamento com os dados dados xml
        public string valorBaseCalculoFCP;
        public string percFCP;
        public string valorFCP;
        public string valorBaseCalculoFCPST;
        public string percFCPST;
        public string valorFCPST;
    }

    /// <summary>
    /// Adds pctDeterminacaoVlrBC and ufST to the own and ST sets, and names its code field
    /// codigoTributacaoICMS, singular, unlike codigosTributacaoIcms in most other ICMS types.
    /// </summary>
    public class DadosIcmsPart
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigoTributacaoICMS;
        public int modalidadeBaseCalculo;
        public string vlrBaseCalculo;
        public string pctReducaoBC;
        public string aliqImposto;
        public string vlrIcms;
        public int modalidadeBaseCalculoSubTrib;
        public string pctMargemValorAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public string pctDeterminacaoVlrBC;
        public string ufST;
        public int icmsId; //realacionamento com os dados dados xml
    }

    /// <summary>
    /// The Simples Nacional types key their situation by codigoSituacaoOperacaoSimplesNacional
    /// instead of an ICMS code field; this one adds only the credit rate and credit value.
    /// </summary>
    public class DadosIcmsSN101
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigoSituacaoOperacaoSimplesNacional;
        public string aliqCalculoCreditoSimplesNacional;
        public string vlrCreditoSimplesNacional;
        public int icmsId; //realacionamento com os dados dados xml
    }

    /// <summary>
    /// Only origin, situation code and the link id; no amounts at all.
    /// </summary>
    public class DadosIcmsSNSemCredNTImune
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigoSituacaoOperacaoSimplesNacional;
        public int icmsId; //realacionamento com os dados dados xml
    }

    /// <summary>
    /// Combines the ST set and FCP-ST with the Simples Nacional credit rate and value; mapping by
    /// name must match the member name aliqCalculoCreditoSimplesNacinal exactly as written.
    /// </summary>
    public class DadosIcmsSN201
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigoSituacaoOperacaoSimplesNacional;
        public int modalidadeBaseCalculoSubTrib;
        public string pctMargemValorAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public string aliqCalculoCreditoSimplesNacinal;
        public string vlrCreditoIcmsSimplesNacional;
        public int icmsId; //realacionamento com os dados dados xml
        public string valorBaseCalculoFCPST;
        public string percFCPST;
        public string valorFCPST;
    }

    /// <summary>
    /// Same ST and FCP-ST content as DadosIcmsSN201 without the credit fields, under shorter names
    /// such as modalidadeBCST and pctMargemVlrAdicionado.
    /// </summary>
    public class DadosIcmsSNSubsTrib
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigoSituacaoOperacaoSimplesNacional;
        public int modalidadeBCST;
        public string pctMargemVlrAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public int icmsId; //realacionamento com os dados dados xml
        public string valorBaseCalculoFCPST;
        public string percFCPST;
        public string valorFCPST;
    }

    /// <summary>
    /// Mirrors DadosIcms60 (retained ST, retained FCP-ST, vlrICMSSubstituto) but with the Simples
    /// Nacional code field, here spelled codSituacaoOperacaoSimplesNacional.
    /// </summary>
    public class DadosIcmsSN500
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codSituacaoOperacaoSimplesNacional;
        public string vlrBCSTRetido;
        public string vlrSTRetido;
        public int icmsId; //realacionamento com os dados dados xml
        public string percST;
        public string valorBaseCalculoFCPSTRet;
        public string percFCPSTRet;
        public string valorFCPSTRet;
        public string vlrICMSSubstituto;
    }

    /// <summary>
    /// Own calculation, ST set, credit and FCP-ST together; the own base fields use the short names
    /// modalidadeBC and vlrBC.
    /// </summary>
    public class DadosIcmsSN900
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codSituacaoOperacaoSimplesNacional;
        public int modalidadeBC;
        public string vlrBC;
        public string pctReducaoBC;
        public string aliquotaImposto;
        public string vlrIcms;
        public int modalidadeBCST;
        public string pctMargemVlrAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public string aliqCalculoCreditoSimplesNacinal;
        public string vlrCreditoIcmsSimplesNacional;
        public int icmsId; //realacionamento com os dados dados xml
        public string valorBaseCalculoFCPST;
        public string percFCPST;
        public string valorFCPST;
    }

    /// <summary>
    /// Retained ST values plus a second pair for a UF, vlrBcSTUf and vlrSTUf.
    /// </summary>
    public class DadosIcmsSt
    {
        public Enumerados.OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public string vlrBCSTRetido;
        public string vlrSTRetido;
        public string vlrBcSTUf;
        public string vlrSTUf;
        public int icmsId; //realacionamento com os dados dados xml
    }


    /// <summary>
    /// Invoice-level totals; totalId matches DadosTotalNota.totalId, as do the other totalId-linked
    /// records, DadosISSQNTOT and DadosRetencaoDeTributos.
    /// </summary>
    public class DadosIcmsTotal
    {
        public string vlrBaseCalculoIcms;
        public string vlrTotalIcms;
        public string vlrIcmsDesonerado;
        public string vlrBaseCalculoIcmsST;
        public string vlrTotalIcmsST;
        public string vlrTotalProdutosServicos;
        public string vlrTotalFrete;
        public string vlrTotalSeguro;
        public string vlrTotalDesconto;
        public string vlrTotalII;
        public string vlrTotalIpi;
        public string vlrTotalIpiDevol;
        public string vlrTotalPis;
        public string vlrTotalCofins;
        public string vlrTotalOutrasDespesasAcessorias;
        public string vlrTotalNf;
        public string vlrTotalTributos;
        public int totalId; //realacionamento com os dados dados xml
        public string vlrFCPUFDest;
        public string vlrFCP;
        public string vlrFCPST;
        public string vlrFCPSTRet;
        /// <summary>
        /// These two members are auto-properties while the rest of the type is fields, so
        /// reflection or a serializer that picks only fields or only properties sees a different
        /// member set.
        /// </summary>
        public string vlrICMSUFDestinatario { get; set; }
        public string vlrICMSUFRemetente { get; set; }
    }

    /// <summary>
    /// The identification block; ideId is what DadosNFref.ideId points back to, and infNFeId ties
    /// it to its document. Dates and times are kept as strings, with the exit or entry date and its
    /// hour in separate fields.
    /// </summary>
    public class DadosIdentificacaoNota
    {
        public Enumerados.FormaPagamento indiceCondicaoPagamento; // NFC-e 3.10 indPag
        public int ideId; //realacionamento com os dados dados xml
        public string uf;
        public string codigoNumericoNf;
        public string naturezaOperacao;
        public string modeloNotaFiscal;
        public int serieNotaFiscal;
        public int numNotaFiscal;
        public string dataEmissao;
        public string dataSaidaOuEntrada;
        public string horaSaidaOuEntrada;
        public Enumerados.TipoDocFiscal tipoDocumentoFiscal;
        public Enumerados.IdentDestinoOperacao identDestOperacao;
        public string codMunicipioFatoGerador;
        public Enumerados.TipoImpressaoDANFE formatoImpressaoDANFE;
        public Enumerados.FormaEmissaoNFe formaEmissaoNfe;
        public int digitoVerificadorChaveAcesso;
        public Enumerados.TipoAmbiente tipoDoAmbienteDeEmissao;
        public Enumerados.FinalidadeEmissao finalidadeDaEmissao;
        public Enumerados.IndicaConsumidorFinal indConsumidorFinal;
        public Enumerados.IndicadorPresencaConsumidor indPresConsumidor;
        /// <summary>
        /// Nullable, so it can stay unset, unlike the non-nullable enums above, which always hold a
        /// value (0 if never assigned).
        /// </summary>
        public Enumerados.IndicadorIntermediador? indIntermediador;
        public Enumerados.ProcessoEmissaoNFe processoEmissaoNfe;
        public string versaoProcessoEmissaoNfe;
        /// <summary>
        /// The flag and the two contingency strings are independent fields; nothing here requires
        /// the date-time and justification when the flag is true.
        /// </summary>
        public bool emContigencia;
        public string dataHoraEntradaEmContigencia;
        public string justificativaContigencia;
        public int infNFeId;
        /// <summary>
        /// Null until a caller assigns a list; each DadosNFref in it links back through its ideId.
        /// </summary>
        public List<DadosNFref> nfRef;
    }

    /// <summary>
    /// One document inside a batch: infNfe holds the content, infNFeSupl the optional QR-code
    /// group, and enviNfeId names the DadosEnviaNFe it belongs to.
    /// </summary>
    public class DadosDetalhesNF
    {
        
        public DadosInfNFeSupl infNFeSupl; // NFC-e: QR-code group after infNFe
        public int nfeId;
        public int enviNfeId;
        public string obsNota; //observacao do pane
        public DadosInformacoesNFe infNfe;
    }

    /// <summary>
    /// The send batch: versao and idLote describe the batch, and nfe is a single reference, so one
    /// instance carries one document.
    /// </summary>
    public class DadosEnviaNFe
    {
        public int enviNfeId;
        public string versao;
        public int idLote;
        public DadosDetalhesNF nfe;
    }

    /// <summary>
    /// Same members as DadosImportacao except that it has no numDocumentoImportacao; both carry
    /// prodId, diId and an adicao list.
    /// </summary>
    public class DadosRastreabilidadeProduto
    {
        public string dtRegistroDocumentoImportacao;
        public string localDesembaraco;
        public string ufDesembaracao;
        public string dataDesembaraco;
        public string codigoExportador;
        public int viaTransporte;
        public string vlrAfrmn;
        public int intermedio;
        public string cnpjAdquirente;
        public string ufTerceiro;
        public int prodId;
        public int diId;
        public List<DadosAdicao> adicao;
    }

    /// <summary>
    /// Referenced from DadosProduto.detImportacao; prodId points at the product, and viaTransporte
    /// and intermedio are bare ints with no range check.
    /// </summary>
    public class DadosImportacao
    {
        public string numDocumentoImportacao;
        public string dtRegistroDocumentoImportacao;
        public string localDesembaraco;
        public string ufDesembaracao;
        public string dataDesembaraco;
        public string codigoExportador;
        public int viaTransporte;
        public string vlrAfrmn;
        public int intermedio;
        public string cnpjAdquirente;
        public string ufTerceiro;
        public int prodId;
        public int diId;
        public List<DadosAdicao> adicao;
    }

    /// <summary>
    /// Linked by impostoId to DadosImpostos, and also nested inside DadosIpiNT as
    /// dadosImpostoImportacao.
    /// </summary>
    public class DadosImpostoImportacao
    {
        public string vlrBaseCalculo;
        public string vlrDespesasAduaneiras;
        public string vlrImpostoImportacao;
        public string vlrImpostoOperacoesFinanceiras;
        public int impostoId;
    }

    /// <summary>
    /// Per-item tax hub: detId links it to its item, impostoId is the key the tax records below
    /// repeat, and each tax reference stays null unless assigned.
    /// </summary>
    public class DadosImpostos
    {

        public int impostoId;
        public int detId;
        public string vlrTotTributos;
        public DadosImpostoImportacao impostoImportacao;
        public DadosISSQN issqn;
        public DadosPisST pisSt;
        public DadosPis pis;
        public DadosCofins cofins;
        public DadosCofinsST cofinsSt;
        public DadosIpi ipi;
        public DadosIcms icms;
        public Impostos auxiliarImpostos;
        /// <summary>
        /// The return percentage and the returned IPI value are held here as strings next to the
        /// tax objects, not inside DadosIpi.
        /// </summary>
        public string percDevolucao;
        public string vlrIpiDevolucao;
    }

    /// <summary>
    /// infAdicId is the key repeated by DadosObsContingencia, DadosObsFisco and
    /// DadosProcessoReferenciado, and infNFeId ties the block to its document; each of these is a
    /// single reference, so only one of each fits.
    /// </summary>
    public class DadosInformacoesAdicionais
    {
        public int infAdicId;
        public string infoAdicionaisInteresseFisico;
        public string infoComplementares;
        public int infNFeId;
        public DadosObsContingencia obsCont;
        public DadosObsFisco obsFisco;
        public DadosProcessoReferenciado procRef;
    }


    /// <summary>
    /// Root of one document's content; nfeId and infNFeId tie it to the wrapping DadosDetalhesNF
    /// and to child blocks. Payment can sit in the fpgto list or in pgtos, and nothing in the type
    /// keeps the two consistent; det and autorizadosXml are null until assigned.
    /// </summary>
    public class DadosInformacoesNFe
    {
        public List<DadosFormaPagamento> fpgto; // NFC-e 3.10: payment groups directly under infNFe
        public int nfeId; //realacionamento com as tags anteriores
        public string versao;
        public int infNFeId; //realacionamento com as tags anteriores
        public string id;
        public bool nfeImportacao;
        public DadosIdentificacaoNota ide;
        public DadosAvulsa avulsa;
        public DadosLocalEntrega entrega;
        public DadosEmitenteNota emit;
        public DadosResponsavelTecnico infRespTec;
        public DadosDestinatarioNota dest;
        public DadosTotalNota total;
        public DadosLocalRetirada retirada;        
        public List<DadosDet> det;        
        public List<DadosAutorizadosXML> autorizadosXml;              
        public DadosTransp transp;
        public DadosCobranca cobr;
        public DadosPagamento pgtos;
        public DadosInformacoesAdicionais infAdic;
        public DadosExporta exporta;
        public DadosCompra compra;
        public DadosIntermediador infIntermed;
    }

    /// <summary>
    /// Describes one number to void, not a range, with model and series as strings; idNfFat is
    /// nullable so an invoice link can be absent.
    /// </summary>
    public class DadosInutilizacao
    {
        public string ambiente; // NFC-e: environment of the range to void
        public int numero;
        public string modelo;
        public string serie;
        public string justificativa;
        public int? idNfFat;
        //retorno do servidor
        public int retornoCod;
        public bool retornoAutorizado;
        public string retornoProtocolo;
    }

    /// <summary>
    /// ipiTrib and ipiNt are alternatives held side by side, and the type does not stop both from
    /// being set; ipiId is the key both children repeat.
    /// </summary>
    public class DadosIpi
    {
        public string ipiClasseEnquadramento; // clEnq of layout 3.10
        public int ipiId;
        public string cnpjProdutorQuandoNaoEmitente;
        public string ipiCodSeloControle;
        public string ipiQtdeSeloControle;
        public string ipiCodEnquadramentoLegal;
        public int impostoId;
        public DadosIpiTrib ipiTrib;
        public DadosIpiNT ipiNt;
    }

    /// <summary>
    /// Its code field carries the name codigosTributacaoIcms, as in the ICMS types, and it nests a
    /// DadosImpostoImportacao.
    /// </summary>
    public class DadosIpiNT
    {
        public string codigosTributacaoIcms;
        public int ipiId;
        public int ipiNtId;
        public DadosImpostoImportacao dadosImpostoImportacao;
    }

    /// <summary>
    /// Holds both the rate pair (vlrBaseCalculo, aliqIpi) and the per-unit pair (quantidadeUnidade,
    /// vlrUnidade) next to the resulting vlrIpi; nothing here computes vlrIpi from either.
    /// </summary>
    public class DadosIpiTrib
    {
        public string codigosTributacaoIcms;
        public string vlrBaseCalculo;
        public string aliqIpi;
        public string quantidadeUnidade;
        public string vlrUnidade;
        public string vlrIpi;
        public int ipiId;
    }

    /// <summary>
    /// codMunicipioFatoGerador and incentivoFiscal are ints while codMunicipioIncidencia and
    /// codPaisServico are strings, so the two municipality codes need different handling; impostoId
    /// links to DadosImpostos and issId is this record's own key.
    /// </summary>
    public class DadosISSQN
    {
        public string vlrBaseCalculo;
        public string vlrAliquota;
        public string vlrISSQN;
        public int codMunicipioFatoGerador;
        public string vlrDeducao;
        public string vlrOutrasRetencoes;
        public string vlrDescontoIncondicionado;
        public string vlrDescontoCondicionado;
        public string vlrRetencaoISS;
        public Enumerados.IndicadorExigibilidadeIss exigibilidadeIss;
        public string codListaServicos;
        public string codServicoMunicipio;
        public string codMunicipioIncidencia;
        public string codPaisServico;
        public string numProcessoSuspensao;
        public int incentivoFiscal;
        public int impostoId;
        public int issId;
    }

    /// <summary>
    /// Service totals linked by totalId; dataServico is an int, unlike the string dates elsewhere,
    /// and regimeEspTrib is a non-nullable enum holding 0 if never set.
    /// </summary>
    public class DadosISSQNTOT
    {
        public string vlrServico;
        public string vlrBaseCalculo;
        public string vlrIss;
        public string vlrPis;
        public string vlrCofins;
        public int dataServico;
        public string vlrDeducaoReducaoBC;
        public string vlrOutros;
        public string vlrDescontoIncondicionado;
        public string vlrDescontoCondicionado;
        public string vlrRetencaoIss;
        public Enumerados.RegimeEspecialTributacao regimeEspTrib;
        public int totalId;
    }

    /// <summary>
    /// qtdeExp is a decimal while most quantities in these types are strings; prodId links the
    /// entry to its product.
    /// </summary>
    public class DadosItemExportacao
    {
        public int prodId;
        public string numDraw;
        public string numRegistro;
        public string chaveAcesso;
        public decimal qtdeExp;
    }

    /// <summary>
    /// A single string for the seal numbers; both DadosTransp and DadosVolumes hold one, and volId
    /// links it to a volume.
    /// </summary>
    public class DadosLacre
    {        
        public string numLacres;
        public int volId;
    }

    /// <summary>
    /// Same layout as DadosLocalRetirada; cnpj and cpf are separate fields and the type does not
    /// require exactly one of them.
    /// </summary>
    public class DadosLocalEntrega
    {
        public string cnpj;
        public string cpf;
        public string logradouro;
        public string numero;
        public string complemento;
        public string bairro;
        public string codMunicipio;
        public string municipio;
        public string uf;
        public int infNFeId;
    }

    /// <summary>
    /// Same layout as DadosLocalEntrega, linked to its document by infNFeId.
    /// </summary>
    public class DadosLocalRetirada
    {
        public string cnpj;
        public string cpf;
        public string logradouro;
        public string numero;
        public string complemento;
        public string bairro;
        public string codMunicipio;
        public string municipio;
        public string uf;
        public int infNFeId;
    }

    /// <summary>
    /// Just a number and access key pair, both strings.
    /// </summary>
    public class DadosNFe
    {
        public string numNota;
        public string chaveAcesso;
    }

    /// <summary>
    /// One reference per instance: refNFe and refCTe hold keys as strings, while refNf, refEcf and
    /// refNfp are nested groups that repeat nfRefId (spelled nfrefId in DadosRefNFP).
    /// </summary>
    public class DadosNFref
    {
        public int nfRefId;
        public int ideId;
        public string refNFe;
        public string refCTe;
        public DadosRefNF refNf;
        public DadosRefECF refEcf;
        public DadosRefNFP refNfp;
    }

    /// <summary>
    /// Identical layout to DadosObsFisco: a name and text pair linked by infAdicId.
    /// </summary>
    public class DadosObsContingencia
    {
        public string nomeCampo;
        public string textoDoCampo;
        public int infAdicId;
    }

    public class DadosObsFisco
    {
        public string nomeCampo;
        public string textoDoCampo;
        public int infAdicId;
    }

    /// <summary>
    /// Four alternative PIS shapes side by side; which ones are set is left to the caller, and
    /// pisId is the key they repeat.
    /// </summary>
    public class DadosPis
    {
        public int pisId;
        public int impostoId;
        public DadosPisAliq pisAliq;
        public DadosPisQtde pisQtde;
        public DadosPisNT pisNt;
        public DadosPisOutr pisOutr;
    }

    public class DadosPisAliq
    {
        public string codigoSituacaoTributaria;
        public string vlrBaseCalculo;
        public string aliqPis;
        public string vlrPis;
        public int pisId;
    }

    /// <summary>
    /// Its code field starts with an uppercase C, CodigoSituacaoTributaria, unlike the lowercase
    /// field in the other PIS types.
    /// </summary>
    public class DadosPisNT
    {
        public string CodigoSituacaoTributaria;
        public int pisId;
    }

    public class DadosPisOutr
    {
        public string codigoSituacaoTributaria;
        public string vlrBaseCalculo;
        public string aliqPis;
        public string quantidadeBCVendida;
        public string vlrAliquotaPis;
        public string vlrPis;
        public int pisId;
    }

    /// <summary>
    /// Uses codigosTributacaoIcms for its code and vlrpis, all lowercase, for the value; name-based
    /// mapping must match these spellings.
    /// </summary>
    public class DadosPisQtde
    {
        public string codigosTributacaoIcms;
        public string quantidadeBCVendida;
        public string vlrAliquotaPis;
        public string vlrpis;
        public int pisId;
    }

    /// <summary>
    /// Linked by impostoId directly to DadosImpostos rather than through DadosPis and pisId.
    /// </summary>
    public class DadosPisST
    {
        public string vlrBaseCalculo;
        public string vlrAliquotaPis;
        public string quantidadeBaseCalculoProd;
        public string aliqPisProd;
        public string vlrPIS;
        public int impostoId;
    }

    /// <summary>
    /// identificadorProcesso is an int, and origemProcesso is a non-nullable enum holding 0 if
    /// never set.
    /// </summary>
    public class DadosProcessoReferenciado
    {
        public int identificadorProcesso;
        public Enumerados.OrigemProcesso origemProcesso;
        public int infAdicId;
    }

    /// <summary>
    /// One item's product data: Id is this record's own key and detId links it to its item; cfop is
    /// an int, numeroItemPedido is nullable so an absent order item number stays null, and veiculo,
    /// detImportacao and exportacao stay null until assigned.
    /// </summary>
    public class DadosProduto
    {
        public int Id;
        public string codProduto;
        public string codEAN;
        public string descProdutoServico;
        public string codNCM;
        public string codNVE;
        public string codCEST; // Dados Obrigatório para o NFe Sefaz PE
        public string indEscala;
        public string CNPJfab;
        public string codBenef;
        public string extIpi;
        public int cfop;
        public string unidade;
        public string quantidade;
        public string vlrUnitario;
        public string vlrTotalProduto;
        public string codEANTributavel;
        public string unidadeTributavel;
        public string quantidadeTributavel;
        public string vlrUnitarioTributacao;
        public string vlrTotalFrete;
        public string vlrTotalSeguro;
        public string vlrDesconto;
        public string vlrOutrasDespesas;
        public int produtoCompoeTocytaNiata;
        public string infoAdicionais;
        public int detId;
        public DadosVeiculo veiculo;
        public DadosImportacao detImportacao;
        public List<DadosItemExportacao> exportacao;
        public string informacoesPedido;
        public int? numeroItemPedido;
        public string numeroControleFCI;
    }

    /// <summary>
    /// Same layout as DadosVeicTransporte; DadosTransp holds a list of these but only one
    /// DadosVeicTransporte.
    /// </summary>
    public class DadosReboque
    {
        public string placa;
        public string uf;
        public string registroNacionalTransportadorCarga;
        public int transpId;
    }

    /// <summary>
    /// numECF and numCOO are ints, while modalidade is a string.
    /// </summary>
    public class DadosRefECF
    {
        public string modalidade;
        public int numECF;
        public int numCOO;
        public int nfRefId;
    }

    /// <summary>
    /// numNotaFiscal is a string here while DadosRefNFP uses an int numeroNotaFiscal; AAMM keeps
    /// its uppercase name.
    /// </summary>
    public class DadosRefNF
    {
        public string codUf;
        public string AAMM;
        public string cnpj;
        public string modelo;
        public string serie;
        public string numNotaFiscal;
        public int nfRefId;
    }

    /// <summary>
    /// Adds cpf and ie to the DadosRefNF shape; its link field is nfrefId, with a lowercase r.
    /// </summary>
    public class DadosRefNFP
    {
        public string codUf;
        public string AAMM;
        public string cnpj;
        public string cpf;
        public string ie;
        public string modelo;
        public string serie;
        public int numeroNotaFiscal;
        public int nfrefId;
    }

    /// <summary>
    /// Links to its document by infNfeId, spelled with a lowercase f unlike infNFeId elsewhere.
    /// </summary>
    public class DadosResponsavelTecnico
    {
        public string cnpj;
        public string contato;
        public string email;
        public string fone;
        public string idCSRT;
        public string hashCSRT;
        public int infNfeId;
    }

    /// <summary>
    /// Withholding totals linked by totalId to DadosTotalNota.
    /// </summary>
    public class DadosRetencaoDeTributos
    {        
        public string vlrRetidoPis;
        public string vlrRetidoCofins;
        public string vlrRetidoCsll;
        public string bcIrrf;
        public string vlrRetidoIRRF;
        public string bcRetencaoPrevidencicaSocial;
        public string vlrRetencaoPrevidnciaSocial;
        public int totalId;
    }
    
    /// <summary>
    /// cfop is a string here, while DadosProduto.cfop is an int.
    /// </summary>
    public class DadosRetencaoTransporte
    {
        public string vlrServico;
        public string bcRetencaoIcms;
        public string aliquotaRetencao;
        public string vlrIcmsRetido;
        public string cfop;
        public string codMunicipioFatoGerador;
        public int transpId;
    }
    
    /// <summary>
    /// Groups the ICMS, service and withholding totals; totalId is the key all three repeat and
    /// infNFeId ties the block to the document.
    /// </summary>
    public class DadosTotalNota
    {
        public int totalId;
        public int infNFeId;
        public DadosIcmsTotal icmsTotal;
        public DadosISSQNTOT issqnTotal;
        public DadosRetencaoDeTributos retTributos;
    }

    /// <summary>
    /// Transport block keyed by transpId, which DadosTransportadora, DadosRetencaoTransporte,
    /// DadosVeicTransporte, DadosReboque and DadosVolumes repeat; modalidadeFrete is a non-nullable
    /// enum and reboque stays null until assigned.
    /// </summary>
    public class DadosTransp
    {
        public int transpId;
        public Enumerados.ModalidadeFrete modalidadeFrete;
        public string identifVagao;
        public string identifBalsa;
        public int infNFeId;
        public DadosTransportadora transportadora;
        public DadosRetencaoTransporte retTransp;
        public DadosVeicTransporte veicTransp;
        public List<DadosReboque> reboque;
        public DadosVolumes volumes;
        public DadosLacre lacre;
    }

    public class DadosTransportadora
    {
        public string cnpj;
        public string cpf;
        public string nome;
        public string ie;
        public string enderecoCompleto;
        public string municipio;
        public string uf;
        public int transpId;
    }
    
    public class DadosVeicTransporte
    {
        public string placa;
        public string uf;
        public string registroNacionalTransportadorCarga;
        public int transpId;
    }
    
    /// <summary>
    /// pesoLiq, pesoBruto and tracaoMax are decimals while cilindradas, potencia and distEixos are
    /// strings and several codes are bare ints, so converting this type needs per-field handling.
    /// </summary>
    public class DadosVeiculo
    {
        public int prodId;
        public int tipoOperacao;
        public string tipoVeiculo;
        public int combustivel;
        public int condVeiculo;
        public string numMotor;
        public string chassi;
        public string cilindradas;
        public string potencia;
        public decimal pesoLiq;
        public string anoFab;
        public string anoMod;
        public string numSerie;
        public decimal tracaoMax;
        public string distEixos;
        public int lotacao;
        public string descCor;
        public string codCorMont;
        public string especie;
        public int restricao;
        public string condVin;
        public decimal pesoBruto;
        public string codMarcaMod;
        public string tipoPintura;
        public string codCorDenatran;
    }
    
    /// <summary>
    /// One volume group: quantities and weights are strings, transpId links it to DadosTransp, and
    /// volId is the key its DadosLacre repeats.
    /// </summary>
    public class DadosVolumes
    {
        public int volId;
        public string quantidadeVolumes;
        public string especie;
        public string marca;
        public string numeracaoVolumes;
        public string pesoLiquido;
        public string pesoBruto;
        public int transpId;
        public DadosLacre lacre;
    }

    /// <summary>
    /// dhMovto is a DateTime, unlike the string dates in the other types.
    /// </summary>
    public class Inutilizadas
    {
        public string numNota;
        public string numProtocolo;
        public DateTime dhMovto;
    }

    /// <summary>
    /// Linked by issId; valorIpi and percentualMercDevolvida are strings.
    /// </summary>
    public class TributosDevolvidos
    {
        public string infoImpostoDevolvido;
        public string percentualMercDevolvida;
        public string informacaoIpiDevolvido;
        public string valorIpi;
        public int issId;
    }

    /// <summary>
    /// NFC-e supplementary group (infNFeSupl) carrying the QR-code text.
    /// </summary>
    public class DadosInfNFeSupl
    {
        /// <summary>
        /// Held as plain text; nothing here checks its length or format.
        /// </summary>
        public string qrCode;
    }
}

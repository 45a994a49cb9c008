/*
 * Converts a PacoteEnvio into a new NFe2 PACOTEENVIO by copying it field by field, one block of
 * the package at a time: invoice header, billing, recipient, carrier, totals, products,
 * installments, payment forms, referenced documents, pickup, issuer and delivery. Each block is
 * mapped only when its source part is non-null (and, for lists, non-empty). Otherwise the matching
 * part of the result keeps whatever the PACOTEENVIO constructor put there. Text codes become
 * integers through the ToInt32 extension from Draberix.Functions. Numbers, enums and dates become
 * text through ToString(). Some target fields get a fixed null, empty string or zero.
 */
using System;
using System.Collections.Generic;
using Draberix.Functions;

namespace DRABERIX.NFe40.Classes
{
    public partial class EnviaNFe
    {

        /// <summary>
        /// Builds and returns a fresh PACOTEENVIO; the input is only read, never changed. pct4
        /// itself must be non-null, because every block check reads a member of it. The blocks are
        /// independent of each other except in three places: the freight mode comes from Emitente,
        /// trailers go into Nota, and Cobranca feeds both the invoice and the installments.
        /// </summary>
        public DRABERIX.NFe2.CLASSES.PACOTEENVIO ConvertePacoteEnvio(PacoteEnvio pct4)
        {
            // Every section below writes straight into pct.Nota, pct.Fatura, pct.Destinatario,
            // pct.Transportadora, pct.Total, pct.Retirada, pct.Emitente, pct.Entrega, pct.RefECF
            // and pct.RefNF without creating them. This method therefore relies on the constructor
            // having already built each of those objects and lists.
            DRABERIX.NFe2.CLASSES.PACOTEENVIO pct = new NFe2.CLASSES.PACOTEENVIO();
            if(pct4.Nota != null)
            {
                // Inside this block pct4.Nota.Info and pct4.Compra are read with no null check.
                // Both must be present whenever Nota is, even though Compra is a separate part of
                // the package.
                pct.Nota.IDNOTA = pct4.Nota.IdNotaFiscalEmissao;
                pct.Nota.NRNOTA = pct4.Nota.NumDocumento;
                // The series is a string in the source and an integer in the target, converted
                // with ToInt32 from Draberix.Functions. The same conversion is used for
                // municipality, country, CFOP, CST and modality codes further down.
                pct.Nota.NRSERIE = pct4.Nota.Serie.ToInt32();
                pct.Nota.DTEMISSAO = pct4.Nota.DataHoraEmissao;
                // The target keeps movement date and movement time in two fields. Both get the
                // same full timestamp, and each consumer of the target picks out the part it
                // needs.
                pct.Nota.DTMOVTO = pct4.Nota.DataHoraUltimoMovto;
                pct.Nota.HRMOVTO = pct4.Nota.DataHoraUltimoMovto;
                // Only an exact, case-sensitive "E" maps to "0". Every other value, including "S",
                // "e" and null, maps to "1".
                pct.Nota.TIPOES = pct4.Nota.TipoEntradaSaida == "E" ? "0" : "1";
                // The emission purpose, emission type and environment are copied as their
                // ToString() text, because the target holds these codes as strings.
                pct.Nota.FINALIDADE = pct4.Nota.FinalidadeEmissao.ToString();
                // OBS and TIPONOTA are always cleared to null and INFOADICFISCO is always set to
                // an empty string, whatever the source holds.
                pct.Nota.OBS = null;
                pct.Nota.CODSTATUSNFE = pct4.Nota.CodStatus;
                pct.Nota.RECIBO = pct4.Nota.Recibo;
                pct.Nota.NRPROTOCOL = pct4.Nota.NumProtocolo;
                pct.Nota.CHAVEACESSO = pct4.Nota.ChaveAcesso;
                pct.Nota.MODELO = pct4.Nota.CodModeloDocumentoFiscal;
                pct.Nota.NATUREZA = pct4.Nota.NaturezaOperacao;
                pct.Nota.TIPOEMISSAO = pct4.Nota.TipoEmissao.ToString();
                pct.Nota.TIPONOTA = null;
                pct.Nota.AMBIENTE = pct4.Nota.Ambiente.ToString();
                pct.Nota.INFOADIC = pct4.Nota.Info.InfoComplementar;
                pct.Nota.INFOADICFISCO = "";
                pct.Nota.CONTRATO = pct4.Compra.Contrato;
                pct.Nota.PEDIDO = pct4.Compra.Pedido;
                pct.Nota.EMPENHO = pct4.Compra.NotaEmpenho;
                pct.Nota.INDPRES = pct4.Nota.IndicadorPresenca;
                pct.Nota.INDFINAL = pct4.Nota.IndicadorConsumidorFinal;
                pct.Nota.IDDEST = pct4.Nota.IdentificadorLocalDestino;
                pct.Nota.JUSTIFICATIVACONTINGENCIA = pct4.Nota.JustificativaContingencia;
                pct.Nota.DATAHORACONTINGENCIA = pct4.Nota.DatahoraContingencia;
                // IsNull is an extension from Draberix.Functions. When the package has no export
                // block, the three export fields of the target keep their constructor defaults.
                if (!pct4.Exportacao.IsNull())
                {
                    pct.Nota.UFSAIDAEXPORTACAO = pct4.Exportacao.UfSaida;
                    pct.Nota.LOCALEXPORTACAO = pct4.Exportacao.LocalSaida;
                    pct.Nota.LOCALDESPACHO = pct4.Exportacao.LocalDespacho;
                }
                // The intermediary indicator is always copied. The intermediary identifier and
                // CNPJ follow only when the indicator is exactly 1, so an indicator of 0 leaves
                // both target fields at their defaults.
                pct.Nota.INDINTERMED = pct4.Nota.IndicadorIntermediador;
                if(pct4.Nota.IndicadorIntermediador == 1)
                {
                    pct.Nota.IDENTIFICADORINTERMED = pct4.Nota.IdentificadorIntermediador;
                    pct.Nota.CNPJINTERMED = pct4.Nota.CnpjIntermediador;
                }
            }
            // Envio de dados da Nota fiscal de venda de Cliente (Fatura)
            if (pct4.Cobranca != null)
            {
                // A Cobranca with no Fatura leaves pct.Fatura untouched. The same Cobranca is read
                // again further down for its installments, and that step runs whether or not a
                // Fatura exists.
                if (pct4.Cobranca.Fatura != null)
                {
                    pct.Fatura.IDNOTA = pct4.Cobranca.Fatura.IdNotaFiscalEmissao;
                    pct.Fatura.NRFATURA =  pct4.Cobranca.Fatura.NumFatura;
                    pct.Fatura.VLRORIGINAL =  pct4.Cobranca.Fatura.VlrOriginalFatura;
                    pct.Fatura.VLRDESCONTO =  pct4.Cobranca.Fatura.VlrDescontoFatura;
                    pct.Fatura.VLRLIQUIDO = pct4.Cobranca.Fatura.VlrLiquidoFatura;
                }
            }
            // Envio de dados do Destinatario
            if (pct4.Destinatario != null)
            {
                // The source has a single customer name. It fills both the company-name field and
                // the trade-name field of the target.
                pct.Destinatario.IDNOTA = pct4.Destinatario.IdNotaFiscalEmissao;
                pct.Destinatario.RAZAOSOCIAL = pct4.Destinatario.NomeCliente;
                pct.Destinatario.FANTASIA = pct4.Destinatario.NomeCliente;
                pct.Destinatario.CNPJ = pct4.Destinatario.Cnpj;
                pct.Destinatario.CPF = pct4.Destinatario.Cpf;
                pct.Destinatario.IE = pct4.Destinatario.IE;
                pct.Destinatario.ENDERECO = pct4.Destinatario.Rua;
                pct.Destinatario.NRCASA = pct4.Destinatario.Numero;
                pct.Destinatario.COMPLEMENTO = pct4.Destinatario.Complemento;
                pct.Destinatario.BAIRRO = pct4.Destinatario.Bairro;
                pct.Destinatario.CEP = pct4.Destinatario.Cep;
                // CodIbge and CodBacen are held as text in the source. They are turned into the
                // integer ids the target uses for municipality and country code.
                pct.Destinatario.IDMUNICIPIO = pct4.Destinatario.CodIbge.ToInt32();
                pct.Destinatario.MUNICIPIO = pct4.Destinatario.Cidade;
                pct.Destinatario.TELEFONE = pct4.Destinatario.Telefone;
                // The target has a fax field and the source has none, so it is set to an empty
                // string here. The issuer section does the same.
                pct.Destinatario.FAX = "";
                pct.Destinatario.UF = pct4.Destinatario.UF;
                pct.Destinatario.EMAIL = pct4.Destinatario.Email;
                pct.Destinatario.CODBACEN = pct4.Destinatario.CodBacen.ToInt32();
                pct.Destinatario.PAIS = pct4.Destinatario.Pais;
                pct.Destinatario.INSCRICAO_SUFRAMA = pct4.Destinatario.Suframa;
                pct.Destinatario.INDIE = pct4.Destinatario.IndicadorIE;
                pct.Destinatario.DOCESTRANGEIRO = pct4.Destinatario.DocEstrangeiro;
            }
            //Envio dos dados da Transportadora---------------------------------------------
            if (pct4.Transporte != null)
            {
                // When Transporte is present, its RetencaoIcms, VeiculoTrans and Volume parts are
                // dereferenced without checks. All three must therefore be non-null.
                pct.Transportadora.IDNOTA = pct4.Transporte.IdNotaFiscalEmissao;
                pct.Transportadora.RAZAOSOCIAL = pct4.Transporte.Nome;
                pct.Transportadora.FANTASIA = pct4.Transporte.Nome;
                pct.Transportadora.CNPJ = pct4.Transporte.Cnpj;
                pct.Transportadora.IE = pct4.Transporte.IE;
                pct.Transportadora.IM = pct4.Transporte.CodIbge;
                pct.Transportadora.ENDERECO = pct4.Transporte.Endereco;
                pct.Transportadora.NUMEND = null;
                pct.Transportadora.COMPLEMENTO = null;
                pct.Transportadora.BAIRRO = null;
                pct.Transportadora.CEP = null;
                pct.Transportadora.MUNICIPIO = pct4.Transporte.Cidade;
                // The same CodIbge text is used as text for IM above and as an integer for
                // IDMUNICIPIO here.
                pct.Transportadora.IDMUNICIPIO = pct4.Transporte.CodIbge.ToInt32();
                // The freight mode is read from Emitente, not from Transporte. It is set only when
                // the issuer block is present; the issuer itself is copied further down, under its
                // own null check.
                if (pct4.Emitente != null)
                    pct.Transportadora.MODAL_FRETE = pct4.Emitente.ModalidadeFrete;
                // The retention values, the retention CFOP and the municipality where the
                // retention arises all come from the RetencaoIcms part of Transporte.
                pct.Transportadora.VLRSERVICO = pct4.Transporte.RetencaoIcms.VlrServico;
                pct.Transportadora.BASEICMS_RETIDO = pct4.Transporte.RetencaoIcms.VlrBaseRetIcms;
                pct.Transportadora.ALIQICMS_RETIDO = pct4.Transporte.RetencaoIcms.PercAliquotaRetencao;
                pct.Transportadora.VLRICMS_RETIDO = pct4.Transporte.RetencaoIcms.VlrRetIcms;
                pct.Transportadora.CFOP_RETENCAO = pct4.Transporte.RetencaoIcms.CodCfop.ToInt32();
                pct.Transportadora.IDMUNICIPIO_GERADOR = pct4.Transporte.RetencaoIcms.CodIbge.ToInt32();
                pct.Transportadora.PLACA_VEICULO = pct4.Transporte.VeiculoTrans.PlacaVeiculo;
                pct.Transportadora.UF_VEICULO = pct4.Transporte.VeiculoTrans.UFPlacaVeiculo;
                pct.Transportadora.RNTC_VEICULO = pct4.Transporte.VeiculoTrans.RntcVeiculo;
                // The quantity, kind, brand, weights and numbering of volumes all come from the
                // single Volume object.
                pct.Transportadora.QTDE_VOLUMES = pct4.Transporte.Volume.quantidadeVolumes;
                pct.Transportadora.ESPECIE_VOLUMES = pct4.Transporte.Volume.especie;
                pct.Transportadora.MARCA_VOLUMES = pct4.Transporte.Volume.marca;
                pct.Transportadora.PESOLIQUIDO = pct4.Transporte.Volume.pesoLiquido;
                pct.Transportadora.PESOBRUTO = pct4.Transporte.Volume.pesoBruto;
                pct.Transportadora.CPF = pct4.Transporte.Cpf;
                pct.Transportadora.UF = pct4.Transporte.UF;
                pct.Transportadora.NUM_VOLUMES = pct4.Transporte.Volume.numeracaoVolumes;
                pct.Transportadora.VAGAO = pct4.Transporte.Vagao;
                pct.Transportadora.BALSA = pct4.Transporte.Balsa;
                // A null trailer list and an empty trailer list are treated alike: no trailer
                // table is built at all.
                if (pct4.Transporte.Reboque != null && pct4.Transporte.Reboque.Count > 0)
                {
                    // Each source trailer becomes one REBOQUE, in the same order. For example, two
                    // source trailers give a Tab with two entries, each carrying its own plate,
                    // state and RNTC.
                    DRABERIX.NFe2.bsREBOQUES rebs = new NFe2.bsREBOQUES();
                    rebs.Tab = new List<NFe2.REBOQUE>();
                    for (int i = 0; i < pct4.Transporte.Reboque.Count; i++)
                    {
                        DRABERIX.NFe2.REBOQUE reb = new NFe2.REBOQUE();
                        reb.IDREBOQUE = pct4.Transporte.Reboque[i].IdNotaFiscalEmissaoTransporteReboque;
                        reb.IDNOTA = pct4.Transporte.Reboque[i].IdNotaFiscalEmissao;
                        reb.PLACA = pct4.Transporte.Reboque[i].PlacaReboque;
                        reb.UF = pct4.Transporte.Reboque[i].UFPlacaReboque;
                        reb.RNTC = pct4.Transporte.Reboque[i].RntcReboque;
                        rebs.Tab.Add(reb);
                    }
                    // The trailer table goes into Nota, not into Transportadora. This happens even
                    // when pct4.Nota was null, so it relies on pct.Nota existing from the
                    // constructor.
                    pct.Nota.REBOQUES = rebs;
                }
            }

            //Envio dos totais
            if (pct4.Total != null)
            {
                // The ISS base, ISS value and service value are read from the nested IssTot, which
                // must be non-null whenever Total is present.
                pct.Total.IDNOTA = pct4.Total.IdNotaFiscalEmissao;
                pct.Total.BASEICMS = pct4.Total.VlrBaseIcms;
                pct.Total.BASEST = pct4.Total.VlrBaseIcmsSt;
                pct.Total.BASEISS = pct4.Total.IssTot.VlrBaseIss;
                pct.Total.VLRICMS = pct4.Total.VlrIcms;
                pct.Total.VLRST = pct4.Total.VlrIcmsSt;
                pct.Total.VLRIPI = pct4.Total.VlrIpi;
                pct.Total.VLRIPIDEVOL = pct4.Total.VlrIpiDevol;
                pct.Total.VLRISS = pct4.Total.IssTot.VlrIss;
                pct.Total.VLRDESCONTO = pct4.Total.VlrDesconto;
                pct.Total.VLRACRESCIMO = pct4.Total.VlrAcrescimo;
                pct.Total.VLRTOTAL = pct4.Total.VlrTotal;
                pct.Total.VLRFRETE = pct4.Total.VlrFrete;
                pct.Total.VLRSEGURO = pct4.Total.VlrSeguro;
                pct.Total.VLRSERVICO = pct4.Total.IssTot.VlrServico;
                pct.Total.VLRPRODUTOSERVICO = pct4.Total.VlrProdutosServicos;
                pct.Total.VLROUTRASDESP = pct4.Total.VlrDespAcessorias;
                pct.Total.VLRII = pct4.Total.VlrImpostoImportacao;
                pct.Total.VLRPIS = pct4.Total.VlrPis;
                pct.Total.VLRCOFINS = pct4.Total.VlrCofins;
                pct.Total.VLRTOTIMPOSTO = pct4.Total.VlrTotalTributos;
                pct.Total.VLRICMSDESON = pct4.Total.VlrIcmsDesonerado;
                // The IBPT percentage is always zero at the totals level. The percentage for each
                // item is copied in the product loop.
                pct.Total.PERCIBPT = 0.0M;
                pct.Total.VICMSUFDEST = pct4.Total.VlrICMSUFDestinatario;
                pct.Total.VICMSUFREMET = pct4.Total.VlrICMSUFRemetente;
                pct.Total.VFCPUFDEST = pct4.Total.VlrFCPUFDest;
                pct.Total.VFCP = pct4.Total.VlrFCP;
                pct.Total.VFCPST = pct4.Total.VlrFCPST;
                pct.Total.VFCPSTRET = pct4.Total.VlrFCPSTRet;


            }
            //Envio dos itens da venda-------------------------------
            if(pct4.Produto != null && pct4.Produto.Count > 0)
            {
                // Product entries are built into a local list in source order and attached to the
                // package only after the loop. The target list therefore is replaced as a whole,
                // not added to.
                List<NFe2.CLASSES.DADOSPRODUTO> dadosl = new List<NFe2.CLASSES.DADOSPRODUTO>();
                for (int iDi = 0; iDi < pct4.Produto.Count; iDi++)
                {
                    NFe2.CLASSES.DADOSPRODUTO dados = new NFe2.CLASSES.DADOSPRODUTO();
                    // Item and InfoAdic of each product are read with no null check, so every
                    // product must carry both.
                    dados.Item.IDITEM = pct4.Produto[iDi].Item.IdProduto;
                    dados.Item.NRITEM = pct4.Produto[iDi].Item.NumeroItem;
                    dados.Item.IDNOTA = pct4.Produto[iDi].Item.IdNotaFiscalEmissao;
                    // The NCM, CFOP, CEST, scale, manufacturer and benefit codes come from
                    // Tributacao, so they are copied only when Tributacao is present.
                    if (pct4.Produto[iDi].Tributacao != null)
                    {
                        dados.Item.CODNCM = pct4.Produto[iDi].Tributacao.CodNcm;
                        dados.Item.CODCFOP = pct4.Produto[iDi].Tributacao.CodCfop.ToInt32();
                        dados.Item.CODCEST = pct4.Produto[iDi].Tributacao.CodCEST;
                        dados.Item.INDESCALA = pct4.Produto[iDi].Tributacao.indEscala;
                        dados.Item.CNPJFAB = pct4.Produto[iDi].Tributacao.CNPJFab;
                        dados.Item.CODBENEF = pct4.Produto[iDi].Tributacao.CodBenef;
                    }
                    // These commercial values are copied as they are; nothing here recomputes or
                    // checks them. Freight, insurance, discount and other expenses per item
                    // therefore stay whatever the source computed.
                    dados.Item.CODBARRA = pct4.Produto[iDi].Item.CodBarra;
                    dados.Item.DESCRICAO = pct4.Produto[iDi].Item.Descricao;
                    dados.Item.UNIDADE = pct4.Produto[iDi].Item.Und;
                    dados.Item.QTDE = pct4.Produto[iDi].Item.Qtde;
                    dados.Item.VLRUNITARIO = pct4.Produto[iDi].Item.VlrUnit;
                    dados.Item.VLRBRUTO = pct4.Produto[iDi].Item.VlrBruto;
                    dados.Item.VLRFRETE = pct4.Produto[iDi].Item.VlrFrete;
                    dados.Item.VLRSEGURO = pct4.Produto[iDi].Item.VlrSeguro;
                    dados.Item.VLRDESCONTO = pct4.Produto[iDi].Item.VlrDesconto;
                    dados.Item.VLROUTRASDESP = pct4.Produto[iDi].Item.VlrDespAcessorias;
                    dados.Item.VLRTOTAL = pct4.Produto[iDi].Item.VlrLiquidoTotal;
                    dados.Item.CODPROD = pct4.Produto[iDi].Item.CodigoProduto;
                    dados.Item.NRPEDIDO = pct4.Produto[iDi].Item.NumPedidoCompra;
                    dados.Item.NRITEMPEDIDO = pct4.Produto[iDi].Item.NumItemPedidoCompra;
                    dados.Item.PRODESPECIFICO = pct4.Produto[iDi].Item.ProdutoEspecifico;
                    // InfoAdic is dereferenced directly, so a product without InfoAdic would stop
                    // the whole conversion.
                    dados.Item.INFADPROD = pct4.Produto[iDi].InfoAdic.InfoComplementar;

                    // Each export record of the product is added to
                    // dados.Item.DETALHES_EXPORTACAO.Tab. That table must already exist on a new
                    // DADOSPRODUTO, because it is never created here.
                    if (!pct4.Produto[iDi].Exportacao.IsNull())
                    {
                        foreach (var exportacao in pct4.Produto[iDi].Exportacao)
                        {
                            NFe2.DETALHES_EXPORTACAO export = new NFe2.DETALHES_EXPORTACAO();
                            export.CHAVENFE = exportacao.ChaveAcesso;
                            export.NDRAW = exportacao.NumDrawback;
                            export.NRE = exportacao.NumRegistro;
                            export.QTDEEXPORT = exportacao.Qtde;
                            dados.Item.DETALHES_EXPORTACAO.Tab.Add(export);
                        }
                    }

                    // A product has at most one import document. It is built as a
                    // DETALHES_IMPORTACAO carrying its own list of additions.
                    if(pct4.Produto[iDi].Importacao != null)
                    {
                        NFe2.DETALHES_IMPORTACAO imp = new NFe2.DETALHES_IMPORTACAO();
                        List<NFe2.ADICAO> adic = new List<NFe2.ADICAO>();
                        imp.IDITEM = pct4.Produto[iDi].Importacao.IdNotaFiscalEmissaoItem;
                        imp.IDITEMIMPORTACAO = pct4.Produto[iDi].Importacao.IdNotaFiscalEmissaoItemImportacao;
                        imp.NUMDOCIMPORTACAO = pct4.Produto[iDi].Importacao.NumDocumentoImportacao;
                        // The registration and clearance dates are stored as text from ToString(),
                        // because the target holds them as strings.
                        imp.DATAREGDOCIMPORTACAO = pct4.Produto[iDi].Importacao.DataRegistro.ToString();
                        imp.LOCALDESEMBARACO = pct4.Produto[iDi].Importacao.LocalDesembaraco;
                        imp.UFDESEMBARACO = pct4.Produto[iDi].Importacao.UFDesembaraco;
                        imp.DATADESEMBARACO = pct4.Produto[iDi].Importacao.DataDesembaraco.ToString();
                        imp.CODEXPORTADOR = pct4.Produto[iDi].Importacao.CodExportador;
                        imp.NFCI = pct4.Produto[iDi].Importacao.NumFci;
                        imp.UFTERCEIRO = pct4.Produto[iDi].Importacao.UFTerceiro;
                        imp.CNPJ = pct4.Produto[iDi].Importacao.CnpjAdquirente;
                        imp.TPINTERMEDIO = pct4.Produto[iDi].Importacao.Intermedio;
                        imp.VAFRMM = pct4.Produto[iDi].Importacao.VlrAfrmn;
                        imp.TPVIATRANSP = pct4.Produto[iDi].Importacao.ViaTransporte;
                        // When there are no additions, adic stays an empty list rather than null.
                        if (pct4.Produto[iDi].Importacao.Adicao != null && pct4.Produto[iDi].Importacao.Adicao.Count > 0)
                        {
                            for (int adicLoop = 0; adicLoop < pct4.Produto[iDi].Importacao.Adicao.Count; adicLoop++)
                            {
                                NFe2.ADICAO AD = new NFe2.ADICAO();
                                AD.IDITEMIMPORTACAO = pct4.Produto[iDi].Importacao.Adicao[adicLoop].IdNotaFiscalEmissaoItemImportacao;
                                AD.IDITEMADICAO = pct4.Produto[iDi].Importacao.Adicao[adicLoop].IdNotaFiscalEmissaoItemImportacaoAdicao;
                                AD.NUMADICAO = pct4.Produto[iDi].Importacao.Adicao[adicLoop].NumAdicao;
                                AD.NUMSEQADICAO = pct4.Produto[iDi].Importacao.Adicao[adicLoop].NumSeqAdicao;
                                AD.CODFABRICESTRANG = pct4.Produto[iDi].Importacao.Adicao[adicLoop].CodFabricante;
                                AD.VLRDESCITEMDI = pct4.Produto[iDi].Importacao.Adicao[adicLoop].VlrDesconto;
                                adic.Add(AD);
                            }
                        }
                        // So ADICOES is always a non-null list whenever the product has an import
                        // block. With two source additions it holds two ADICAO entries, in source
                        // order.
                        imp.ADICOES = adic;
                        dados.Item.DETALHES_IMPORTACAO.Tab = imp;

                    }

                    //Envio dos dados de tributação de cada ITEM---------------
                    if(pct4.Produto[iDi].Tributacao != null)
                    {
                        //Tributação do ICMS, IPI, ISS
                        dados.Tributacao.IDITEM = pct4.Produto[iDi].Tributacao.IdNotaFiscalEmissaoItem;
                        // Inside this block the Icms, Ipi, Iss, Partilha and Repasse parts of
                        // Tributacao are read without checks. All five must be non-null.
                        dados.Tributacao.ORIGEM = pct4.Produto[iDi].Tributacao.Icms.CodOrigemIcms;
                        // The ICMS CST, the ICMS base modality, the ST modality, the IPI CST and
                        // the sharing CST are text in the source. They become integers in the
                        // target.
                        dados.Tributacao.CST = pct4.Produto[iDi].Tributacao.Icms.CodTributacao.ToInt32();
                        dados.Tributacao.MODALIDADE = pct4.Produto[iDi].Tributacao.Icms.ModalidadeBcIcms.ToInt32();
                        dados.Tributacao.BASEICMS = pct4.Produto[iDi].Tributacao.Icms.VlrBaseIcms;
                        dados.Tributacao.BASEST = pct4.Produto[iDi].Tributacao.Icms.VlrBaseIcmsSt;
                        dados.Tributacao.BASEIPI = pct4.Produto[iDi].Tributacao.Ipi.VlrBaseIpi;
                        dados.Tributacao.BASEISS = pct4.Produto[iDi].Tributacao.Iss.VlrBaseIss;
                        dados.Tributacao.ALIQICMS = pct4.Produto[iDi].Tributacao.Icms.PercAliquotaIcms;
                        dados.Tributacao.ALIQST = pct4.Produto[iDi].Tributacao.Icms.PercAliquotaIcmsSt;
                        dados.Tributacao.ALIQIPI = pct4.Produto[iDi].Tributacao.Ipi.PercAliquotaIpi;
                        dados.Tributacao.ALIQISS = pct4.Produto[iDi].Tributacao.Iss.PercAliquotaIss;
                        dados.Tributacao.VLRICMS = pct4.Produto[iDi].Tributacao.Icms.VlrIcms;
                        dados.Tributacao.VLRST = pct4.Produto[iDi].Tributacao.Icms.VlrIcmsSt;
                        dados.Tributacao.VLRIPI = pct4.Produto[iDi].Tributacao.Ipi.VlrIpi;
                        dados.Tributacao.VLRISS = pct4.Produto[iDi].Tributacao.Iss.VlrIss;
                        dados.Tributacao.PERCREDBASEICMS = pct4.Produto[iDi].Tributacao.Icms.PercAliquotaReducaoBcIcms;
                        dados.Tributacao.MODALIDADEST = pct4.Produto[iDi].Tributacao.Icms.ModalidadeBcIcmsSt.ToInt32();
                        dados.Tributacao.PERCMARGVLRADICST = pct4.Produto[iDi].Tributacao.Icms.PercMvaSt;
                        dados.Tributacao.PERCREDBASEST = pct4.Produto[iDi].Tributacao.Icms.PercAliquotaReducaoBcIcmsSt;
                        dados.Tributacao.CODSELOCONTROLE = pct4.Produto[iDi].Tributacao.Ipi.CodSeloControleIpi;
                        dados.Tributacao.QTDESELOCONTROLE = pct4.Produto[iDi].Tributacao.Ipi.QtdeSeloControleIpi;
                        dados.Tributacao.CODENQUAD = pct4.Produto[iDi].Tributacao.Ipi.CodEnquadramentoIpi;
                        dados.Tributacao.CNPJPRODUTOR = pct4.Produto[iDi].Tributacao.Ipi.CnpjProdutor;
                        // The IPI calculation type is always set to an empty string and is not
                        // taken from the source.
                        dados.Tributacao.TIPOCALCIPI = "";
                        dados.Tributacao.VLRUNPADRAOIPI = pct4.Produto[iDi].Tributacao.Ipi.VlrUnidPadraoIpi;
                        dados.Tributacao.QTDEUNPADRAOIPI = pct4.Produto[iDi].Tributacao.Ipi.QtdeUnidPadraoIpi;
                        dados.Tributacao.SITTRIBIPI = pct4.Produto[iDi].Tributacao.Ipi.CodCstIpi.ToInt32();
                        // The state that is owed ICMS-ST is copied as the ToString() text of UFSt.
                        dados.Tributacao.UF_DEVIDO_ICMSST = pct4.Produto[iDi].Tributacao.Partilha.UFSt.ToString();
                        dados.Tributacao.PERCBCOPERPROPRIA = pct4.Produto[iDi].Tributacao.Partilha.PercBcOperPropria;
                        dados.Tributacao.BASEICMSRET = pct4.Produto[iDi].Tributacao.Icms.VlrBaseIcmsStRetido;
                        dados.Tributacao.VLRICMSRET = pct4.Produto[iDi].Tributacao.Icms.VlrIcmsStRetido;
                        dados.Tributacao.MOTIVODESONERACAO = pct4.Produto[iDi].Tributacao.Icms.MotivoDesoneracao;
                        dados.Tributacao.VLRICMSDESON = pct4.Produto[iDi].Tributacao.Icms.VlrIcmsDesonerado;
                        dados.Tributacao.BASEICMSSTUFDESTINO = pct4.Produto[iDi].Tributacao.Repasse.VlrBaseIcmsStDestino;
                        dados.Tributacao.VLRICMSSTUFDESTINO = pct4.Produto[iDi].Tributacao.Repasse.VlrIcmsStDestino;
                        dados.Tributacao.PERCCREDITOSN = pct4.Produto[iDi].Tributacao.Icms.PercAliquotaIcmsCredito;
                        dados.Tributacao.VLRCREDITOSN = pct4.Produto[iDi].Tributacao.Icms.VlrIcmsCredito;
                        dados.Tributacao.CSTPARTILHA = pct4.Produto[iDi].Tributacao.Partilha.CodTributacao.ToInt32();
                        dados.Tributacao.PERCDIF = pct4.Produto[iDi].Tributacao.Icms.PercAliquotaDiferimento;
                        dados.Tributacao.VLRICMSOP = pct4.Produto[iDi].Tributacao.Icms.VlrIcmsOperacao;
                        dados.Tributacao.VLRICMSDIF = pct4.Produto[iDi].Tributacao.Icms.VlrIcmsDiferido;
                        // The repasse CST is built by joining the origin code and the tax code as
                        // text. For example, origin 0 and tax code "60" give "060".
                        dados.Tributacao.CSTREPASSE = pct4.Produto[iDi].Tributacao.Repasse.CodOrigemIcms.ToString() + pct4.Produto[iDi].Tributacao.Repasse.CodTributacao;
                        dados.Tributacao.PERCFCP = pct4.Produto[iDi].Tributacao.Icms.PercFCP;
                        dados.Tributacao.VALORFCP = pct4.Produto[iDi].Tributacao.Icms.ValorFCP;
                        dados.Tributacao.VALORBCFCPST = pct4.Produto[iDi].Tributacao.Icms.ValorBaseCalculoFCPST;
                        dados.Tributacao.PERCFCPST = pct4.Produto[iDi].Tributacao.Icms.PercFCPST;
                        dados.Tributacao.VALORFCPST = pct4.Produto[iDi].Tributacao.Icms.ValorFCPST;
                        dados.Tributacao.VALORBCFCP = pct4.Produto[iDi].Tributacao.Icms.ValorBaseCalculoFCP;
                        dados.Tributacao.PERCST = pct4.Produto[iDi].Tributacao.Icms.PercST;
                        dados.Tributacao.VALORBASECALCULOFCPSTRET = pct4.Produto[iDi].Tributacao.Icms.ValorBaseCalculoFCPSTRet;
                        dados.Tributacao.PERCFCPSTRET = pct4.Produto[iDi].Tributacao.Icms.PercFCPSTRet;
                        dados.Tributacao.VALORFCPSTRET = pct4.Produto[iDi].Tributacao.Icms.ValorFCPSTRet;
                        // Import tax data is optional per item. When II is null,
                        // dados.Tributacao.IMPORTACAO keeps its default.
                        if (pct4.Produto[iDi].Tributacao.II != null)
                        {
                            NFe2.TRIBUTACAO_IMPORTACAO imp = new NFe2.TRIBUTACAO_IMPORTACAO();
                            imp.VLRBASECALCULO = pct4.Produto[iDi].Tributacao.II.VlrBaseII;
                            imp.VLRDESPADUANEIRAS = pct4.Produto[iDi].Tributacao.II.VlrDespAduaneiras;
                            imp.VLRIMPOSTOIMPORTACAO = pct4.Produto[iDi].Tributacao.II.VlrII;
                            imp.VLRIMPOPFINANCEIRAS = pct4.Produto[iDi].Tributacao.II.VlrIof;
                            dados.Tributacao.IMPORTACAO = imp;
                        }
                        // PIS and COFINS are each mapped to their own TRIBUTACAO_PIS_COFINS
                        // object, with the same field mapping. Either one can be absent without
                        // affecting the other.
                        if(pct4.Produto[iDi].Tributacao.Pis != null)
                        {
                            NFe2.TRIBUTACAO_PIS_COFINS pib = new NFe2.TRIBUTACAO_PIS_COFINS();
                            pib.CST = pct4.Produto[iDi].Tributacao.Pis.CodCst;
                            pib.BASE_CALCULO = pct4.Produto[iDi].Tributacao.Pis.VlrBase;
                            pib.ALIQUOTA_PERCENTUAL = pct4.Produto[iDi].Tributacao.Pis.PercAliquota;
                            pib.VALOR = pct4.Produto[iDi].Tributacao.Pis.Vlr;
                            pib.QTDE_VENDIDA = pct4.Produto[iDi].Tributacao.Pis.QtdeUnidPadrao;
                            pib.ALIQUOTA_VALOR = pct4.Produto[iDi].Tributacao.Pis.VlrUnidPadrao;

                            dados.Tributacao.PIS = pib;
                        }
                        if (pct4.Produto[iDi].Tributacao.Cofins != null)
                        {
                            NFe2.TRIBUTACAO_PIS_COFINS cof = new NFe2.TRIBUTACAO_PIS_COFINS();
                            cof.CST = pct4.Produto[iDi].Tributacao.Cofins.CodCst;
                            cof.BASE_CALCULO = pct4.Produto[iDi].Tributacao.Cofins.VlrBase;
                            cof.ALIQUOTA_PERCENTUAL = pct4.Produto[iDi].Tributacao.Cofins.PercAliquota;
                            cof.VALOR = pct4.Produto[iDi].Tributacao.Cofins.Vlr;
                            cof.QTDE_VENDIDA = pct4.Produto[iDi].Tributacao.Cofins.QtdeUnidPadrao;
                            cof.ALIQUOTA_VALOR = pct4.Produto[iDi].Tributacao.Cofins.VlrUnidPadrao;

                            dados.Tributacao.COFINS = cof;
                        }
                    }
                    // These two lines read Tributacao, so they are set only when it is present.
                    if (pct4.Produto[iDi].Tributacao != null)
                    {
                        dados.Tributacao.VLRTOTIMPOSTO = pct4.Produto[iDi].Tributacao.VlrTotalTributos;
                        dados.Tributacao.PERCIBPT = pct4.Produto[iDi].Tributacao.PercTotalTributos;
                    }

                    // Envio dos dados de Veículo
                    if (pct4.Produto[iDi].Veiculo != null)
                    {
                        // Vehicle data is copied only for products that carry a Veiculo. All other
                        // products leave dados.Veiculo at its default.
                        dados.Veiculo.ID_VEICULO = pct4.Produto[iDi].Veiculo.IdNotFiscalEmissaoItemVeiculo;
                        dados.Veiculo.ID_ITEM = pct4.Produto[iDi].Veiculo.IdNotaFiscalEmissaoItem;
                        dados.Veiculo.TIPOOPERACAO = pct4.Produto[iDi].Veiculo.TipoOperacao;
                        dados.Veiculo.TIPOVEICULO = pct4.Produto[iDi].Veiculo.TipoVeiculo;
                        // The fuel type becomes an integer through ToInt32.
                        dados.Veiculo.COMBUSTIVEL = pct4.Produto[iDi].Veiculo.TipoCombustivel.ToInt32();
                        dados.Veiculo.CONDVEICULO = pct4.Produto[iDi].Veiculo.CondicaoVeiculo;
                        dados.Veiculo.NUMMOTOR = pct4.Produto[iDi].Veiculo.NumMotor;
                        dados.Veiculo.CHASSI = pct4.Produto[iDi].Veiculo.Chassi;
                        dados.Veiculo.CILINDRADAS = pct4.Produto[iDi].Veiculo.Cilindrada;
                        dados.Veiculo.POTENCIA = pct4.Produto[iDi].Veiculo.Potencia;
                        dados.Veiculo.PESOLIQ = pct4.Produto[iDi].Veiculo.PesoLiquido;
                        // The manufacture year, model year, species and make-model code are stored
                        // as ToString() text.
                        dados.Veiculo.ANOFAB = pct4.Produto[iDi].Veiculo.AnoFabricacao.ToString();
                        dados.Veiculo.ANOMOD = pct4.Produto[iDi].Veiculo.AnoModelo.ToString();
                        dados.Veiculo.NUMSERIE = pct4.Produto[iDi].Veiculo.NumSerie;
                        dados.Veiculo.TRACAOMAX = pct4.Produto[iDi].Veiculo.Cmt;
                        dados.Veiculo.DISTEIXOS = pct4.Produto[iDi].Veiculo.DistanciaEixos;
                        dados.Veiculo.LOTACAO = pct4.Produto[iDi].Veiculo.Lotacao;
                        dados.Veiculo.DESCCOR = pct4.Produto[iDi].Veiculo.Cor;
                        dados.Veiculo.CODCORMONT = pct4.Produto[iDi].Veiculo.CodCor;
                        dados.Veiculo.ESPECIE = pct4.Produto[iDi].Veiculo.EspecieVeiculo.ToString();
                        dados.Veiculo.RESTRICAO = pct4.Produto[iDi].Veiculo.TipoRestricao;
                        dados.Veiculo.CONDVIN = pct4.Produto[iDi].Veiculo.Vin;
                        dados.Veiculo.PESOBRUTO = pct4.Produto[iDi].Veiculo.PesoBruto;
                        dados.Veiculo.CODMARCAMOD = pct4.Produto[iDi].Veiculo.CodMarcaModelo.ToString();
                        dados.Veiculo.TIPOPINTURA = pct4.Produto[iDi].Veiculo.TipoPintura;
                        dados.Veiculo.CODCORDENATRAN = pct4.Produto[iDi].Veiculo.CodCorDenatran;
                    }

                    // Each product is added once it is mapped, even when its taxation, import,
                    // export or vehicle parts were skipped.
                    dadosl.Add(dados);
                }
                // When the product list is null or empty, this assignment never runs and
                // pct.DadosProduto keeps its constructor value.
                pct.DadosProduto = dadosl;
            }

            //Envio da Cobrança da Fatura
            if (pct4.Cobranca != null && pct4.Cobranca.Duplicata.Count > 0)
            {
                // Each installment becomes one DUPLICATA in the same order. Three source
                // installments give a list of three.
                List<NFe2.DUPLICATA> param = new List<NFe2.DUPLICATA>();
                for (int i = 0; i < pct4.Cobranca.Duplicata.Count; i++)
                {
                    NFe2.DUPLICATA par = new NFe2.DUPLICATA();
                    par.IDDUPLICATA = pct4.Cobranca.Duplicata[i].IdNotaFiscalEmissaoDuplicata;
                    par.IDNOTA = pct4.Cobranca.Duplicata[i].IdNotaFiscalEmissao;
                    par.NRDUPLICATA = pct4.Cobranca.Duplicata[i].NumDuplicata;
                    par.DTVENCIMENTO = pct4.Cobranca.Duplicata[i].DataVencimentoDuplicata;
                    par.VLRDUPLICATA = pct4.Cobranca.Duplicata[i].VlrDuplicata;
                    param.Add(par);
                }
                pct.Duplicata = param;
            }

            //Gravar as formas de pagamento
            if (pct4.FormasPagto != null && pct4.FormasPagto.FormaPgto.Count > 0)
            {
                // Each payment form, with its card brand, acquirer CNPJ and authorization number,
                // is copied one to one and in order.
                List<NFe2.FORMAPGTO> fpg = new List<NFe2.FORMAPGTO>();
                for (int x = 0; x < pct4.FormasPagto.FormaPgto.Count; x++)
                {
                    NFe2.FORMAPGTO fg = new NFe2.FORMAPGTO();
                    fg.IDFORMAPGTO = pct4.FormasPagto.FormaPgto[x].IdFormapgto;
                    fg.CODFORMAPGTO = pct4.FormasPagto.FormaPgto[x].CodFormapgto;
                    fg.VLRFORMAPGTO = pct4.FormasPagto.FormaPgto[x].VlrFormapgto;
                    fg.TIPOINTEGRACAO = pct4.FormasPagto.FormaPgto[x].TipoIntegracao;
                    fg.CODBANDEIRA = pct4.FormasPagto.FormaPgto[x].CodBandeira;
                    fg.CNPJCREDENCIADORA = pct4.FormasPagto.FormaPgto[x].CnpjCredenciadora;
                    fg.NUMEROAUTORIZACAO = pct4.FormasPagto.FormaPgto[x].NumeroAutorizacao;
                    fpg.Add(fg);
                }
                pct.FormasPgto = fpg;
            }

            //Grava Documentos Ref
            if (pct4.DocRef != null && pct4.DocRef.Count > 0)
            {
                // Each referenced document lands in at most one target list, chosen in a fixed
                // order: first a fiscal-coupon reference with NumCoo above 0, then an electronic
                // reference with an access key, then a paper reference with a document number
                // above 0. An item that matches none of these is dropped without notice.
                foreach (var item in pct4.DocRef)
                {
                    // An item that has a CFRef but NumCoo 0 is not treated as a coupon. It falls
                    // through to the access-key and paper tests.
                    if (item.CFRef != null && item.CFRef.NumCoo > 0)
                    {
                        NFe2.REFECF CF = new NFe2.REFECF();
                        // The ECF number and the COO number are stored as text.
                        CF.IDNOTA = item.CFRef.IdNotaFiscalEmissao;
                        CF.MODELO = item.CFRef.CodModeloDocumentoFiscal;
                        CF.NRECF = item.CFRef.NumEcf.ToString();
                        CF.NRCOO = item.CFRef.NumCoo.ToString();
                        pct.RefECF.Add(CF);
                    }
                    else if (item.DocERef != null && item.DocERef.ChaveAcesso.IsNotNullOrEmpty())
                    {
                        // This branch is taken when a non-empty access key is present. Only the
                        // key and the model are filled, and the entry goes into RefNF.
                        NFe2.REFNF NF = new NFe2.REFNF();
                        NF.IDNOTA = item.DocERef.IdNotaFiscalEmissao;
                        NF.CHAVEACESSO = item.DocERef.ChaveAcesso.ToString();
                        NF.MODELO = item.DocERef.CodModeloDocumentoFiscal;
                        pct.RefNF.Add(NF);
                    }
                    else if (item.NFRef != null && item.NFRef.NumDocumento > 0)
                    {
                        // Paper-note references also go into RefNF. They are filled from state,
                        // year-month, series and number instead of an access key.
                        NFe2.REFNF NF = new NFe2.REFNF();
                        NF.IDNOTA = item.NFRef.IdNotaFiscalEmissao;
                        NF.UF = item.NFRef.UF;
                        NF.AAMM = item.NFRef.AnoMes;
                        NF.MODELO = item.NFRef.CodModeloDocumentoFiscal;
                        NF.SERIE = item.NFRef.Serie;
                        NF.NRNOTA = item.NFRef.NumDocumento.ToString();
                        // CPF, CNPJ and IE stay null when the source field is null; otherwise
                        // their ToString() text is stored.
                        NF.CPF = item.NFRef.Cpf != null? item.NFRef.Cpf.ToString(): null;
                        NF.CNPJ = item.NFRef.Cnpj != null ? item.NFRef.Cnpj.ToString() : null;
                        NF.IE = item.NFRef.IE != null ? item.NFRef.IE.ToString() : null;
                        pct.RefNF.Add(NF);
                    }
                }
            }

            //Gravar os dados de retirada
            if (pct4.Retirada != null)
            {
                // The pickup address is copied only when Retirada is present. Without it,
                // pct.Retirada keeps its defaults.
                pct.Retirada.IDNOTA = pct4.Retirada.IdNotaFiscalEmissao;
                pct.Retirada.CNPJ = pct4.Retirada.Cnpj;
                pct.Retirada.CPF = pct4.Retirada.Cpf;
                pct.Retirada.ENDERECO = pct4.Retirada.Rua;
                pct.Retirada.NUMEND = pct4.Retirada.Numero;
                pct.Retirada.COMPLEMENTO = pct4.Retirada.Complemento;
                pct.Retirada.BAIRRO = pct4.Retirada.Bairro;
                pct.Retirada.MUNICIPIO = pct4.Retirada.Cidade;
                pct.Retirada.UF = pct4.Retirada.UF;
            }

            //Gravar os dados de Emitente Diferente Remetente
            if (pct4.Emitente != null)
            {
                // This is the second place that reads Emitente; the first took the freight mode
                // for the carrier. Here the issuer's own identity and address are copied.
                pct.Emitente.IDNOTA = pct4.Emitente.IdNotaFiscalEmissao;
                pct.Emitente.RAZAOSOCIAL = pct4.Emitente.RazaoSocial;
                pct.Emitente.FANTASIA = pct4.Emitente.Fantasia;
                pct.Emitente.IE = pct4.Emitente.IE;
                pct.Emitente.IM = pct4.Emitente.IM;
                pct.Emitente.CNPJ = pct4.Emitente.Cnpj;
                pct.Emitente.ENDERECO = pct4.Emitente.Rua;
                pct.Emitente.NUMEND = pct4.Emitente.Numero;
                pct.Emitente.COMPLEMENTO = pct4.Emitente.Complemento;
                pct.Emitente.BAIRRO = pct4.Emitente.Bairro;
                pct.Emitente.MUNICIPIO = pct4.Emitente.Cidade;
                // The municipality name and its IBGE code are kept in separate target fields. The
                // code is converted to an integer.
                pct.Emitente.IDMUNICIPIO = pct4.Emitente.CodIbge.ToInt32();
                pct.Emitente.UF = pct4.Emitente.UF;
                pct.Emitente.TELEFONE = pct4.Emitente.Telefone;
                pct.Emitente.FAX = "";
                pct.Emitente.CEP = pct4.Emitente.Cep;
            }

            //Gravar dados do Local de entrega
            if (pct4.Entrega != null)
            {
                // The delivery address is copied only when Entrega is present. Its IBGE code
                // becomes an integer, as in the recipient and issuer sections.
                pct.Entrega.IDNOTA = pct4.Entrega.IdNotaFiscalEmissao;
                pct.Entrega.CNPJ = pct4.Entrega.Cnpj;
                pct.Entrega.CPF = pct4.Entrega.Cpf;
                pct.Entrega.ENDERECO = pct4.Entrega.Rua;
                pct.Entrega.NUMEND = pct4.Entrega.Numero;
                pct.Entrega.COMPLEMENTO = pct4.Entrega.Complemento;
                pct.Entrega.BAIRRO = pct4.Entrega.Bairro;
                pct.Entrega.MUNICIPIO = pct4.Entrega.Cidade;
                pct.Entrega.IDMUNICIPIO = pct4.Entrega.CodIbge.ToInt32();
                pct.Entrega.UF = pct4.Entrega.UF;

            }


            // A null or empty signature leaves pct.Assinatura at its constructor value; only
            // non-empty text is copied.
            if (pct4.Assinatura != null && pct4.Assinatura != "")
                pct.Assinatura = pct4.Assinatura;

            // Sections whose source was null, or whose list was empty, come back with the
            // constructor defaults of PACOTEENVIO rather than null.
            return pct;
        }
    }
}

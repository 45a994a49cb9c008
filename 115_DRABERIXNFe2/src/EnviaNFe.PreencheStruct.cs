/*
 * Builds the complete in-memory NF-e submission from a PACOTEENVIO send package, plus rows read
 * from two databases. preencheStruct creates the root, sets the access-key Id, and then calls one
 * fill method per XML group. Each group member is passed by ref, so the callee writes straight
 * into the member held by the root. Every group gets id 1 and the same infNFe link id, which is
 * what ties child records to their parents. Emitter and issuer data come from the company row
 * selected by autenticacao; delivery, pickup and reference rows are opened by idnota. The ide
 * group reads the access-key Id, so that Id must be set before preencheIde runs.
 */
using Draberix.Sql_Assistant;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Serialization;
using Draberix.Database;
using System.Data;
using System.Xml.Serialization;
using DRABERIX.NFe2.CLASSES;
using Draberix.Functions;
using Draberix.Report;
using MySql.Data.MySqlClient;

namespace DRABERIX.NFe2
{
    public partial class EnviaNFe
    {
        /// <summary>
        /// Assembles one note per batch, so every group id starts at 1 and the parent links all use
        /// envinfNfe_Id. The fill calls below run in a fixed order. preencheIde is passed
        /// infNfe.Id, which is built earlier in this method. preencheDet shares IdImpostos across
        /// all items.
        /// </summary>
        private ralmefenDadosEnviaNFe preencheStruct(string autenticacao, PACOTEENVIO pct, int idnota, ConfigXml cfg, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            // Link id copied into every group's infNFe_Id/enviNFe_Id field, so all groups point at
            // the same note.
            int envinfNfe_Id = 1;

            // One counter per XML group; each is used once because the batch holds a single note.
            int infnfe_id = 1;
            int dest_id = 1;
            int emit_id = 1;
            int nfref_id = 1;
            int ide_id = 1;
            int infadic_id = 1;
            int cobr_id = 1;
            int cobr_parcela_id = 1;
            int tot_id = 1; // id para a tag 'total'
            int transp_id = 1;//id para a tag 'transporte'
            int vol_id = 1; //id para a tag 'volumes'

            ralmefenDadosEnviaNFe str;
            str = new ralmefenDadosEnviaNFe();

            // Created once and passed by ref through preencheDet into each item's
            // Impostos.preencheImpostos, so any ids it holds carry over from one item to the next.
            Impostos.StructID IdImpostos = new Impostos.StructID();

            str.enviNFe_Id = envinfNfe_Id;
            // If reading the note number throws, the exception is ignored and idLote keeps its
            // default value.
            try
            {
                str.idLote = pct.Nota.NRNOTA;
            }
            catch { }
            // The same data version is written again below into infNFe.versao.
            str.versao = cfg.VersaoDados;

            // Estado do emitente
            string codEstado = dbDraberix.getCodIBGE_Estado(pct.Emitente.UF.ToUpper());

            // Preenche Id referente a chave de acesso
            str.ralmefen_NFe.enviNFe_Id = envinfNfe_Id;
            // Both NFe_Id here and infNFe.NFe_Id below come from infnfe_id, while the enviNFe link
            // comes from envinfNfe_Id; all are 1.
            str.ralmefen_NFe.NFe_Id = infnfe_id;
            str.ralmefen_NFe.obsNota = "";
            // The Id is "NFe" followed by the key from getChaveAcesso. The date part is the issue
            // date as yyMM: two-digit year, then two-digit month. The note number is passed twice,
            // as the sixth and the last argument. preencheIde later parses the final character of
            // this string, so the key must be computed here first.
            str.ralmefen_NFe.ralmefen_infNfe.Id = "NFe"
                                        + getChaveAcesso(codEstado,
                                                        pct.Nota.DTEMISSAO.ToString("yyMM"),
                                                                pct.Emitente.CNPJ,
                                                                pct.Nota.MODELO,
                                                                pct.Nota.NRSERIE.ToString(),
                                                                pct.Nota.NRNOTA.ToString(),
                                                                pct.Nota.TIPOEMISSAO,
                                                                pct.Nota.NRNOTA.ToString()
                                                            );
            // These link ids let the serialized infNFe record refer back to the NFe and batch
            // records.
            str.ralmefen_NFe.ralmefen_infNfe.infNFe_Id = envinfNfe_Id;
            str.ralmefen_NFe.ralmefen_infNfe.NFe_Id = infnfe_id;
            str.ralmefen_NFe.ralmefen_infNfe.versao = cfg.VersaoDados;

            // The retirada link is set here and again inside preencheRetirada with the same value.
            str.ralmefen_NFe.ralmefen_infNfe.ralmefen_retirada.infNFe_Id = envinfNfe_Id;
            // The infAdic ids are preset here; preencheInfAdic also receives them as arguments.
            str.ralmefen_NFe.ralmefen_infNfe.ralmefen_infAdic.infAdic_Id = infadic_id;
            str.ralmefen_NFe.ralmefen_infNfe.ralmefen_infAdic.infNFe_Id = envinfNfe_Id;

            // Destinatario
            preencheDest(ref str.ralmefen_NFe.ralmefen_infNfe.ralmefen_dest, dest_id, envinfNfe_Id, pct, dbDraberix, cfg.Ambiente);

            // Items
            preencheDet(ref str, pct, ref IdImpostos);

            // Emitente
            preencheEmit(autenticacao, ref str.ralmefen_NFe.ralmefen_infNfe.ralmefen_emit, emit_id, envinfNfe_Id, dbDraberix);

            // Entrega
            preencheEntrega(autenticacao, ref str.ralmefen_NFe.ralmefen_infNfe.ralmefen_entrega, envinfNfe_Id, idnota, dbDraberix, dbNfe);

            // Retirada
            preencheRetirada(autenticacao, ref str.ralmefen_NFe.ralmefen_infNfe.ralmefen_retirada, envinfNfe_Id, idnota, dbDraberix, dbNfe);

            // Preenche tag 'ide'
            preencheIde(autenticacao, ref str.ralmefen_NFe.ralmefen_infNfe.ralmefen_ide, envinfNfe_Id, nfref_id, ide_id, pct, str.ralmefen_NFe.ralmefen_infNfe.Id, idnota, dbDraberix, dbNfe);

            // Informações adicionais da nota
            preencheInfAdic(ref str.ralmefen_NFe.ralmefen_infNfe.ralmefen_infAdic, envinfNfe_Id, infadic_id, pct);

            // Preenche a tag 'total'
            preencheTotal(autenticacao, ref str.ralmefen_NFe.ralmefen_infNfe.ralmefen_total, envinfNfe_Id, tot_id, idnota, dbNfe);

            // Preenche a tag 'transp'
            preencheTransp(autenticacao, ref str.ralmefen_NFe.ralmefen_infNfe.ralmefen_transp, transp_id, envinfNfe_Id, vol_id, idnota, dbNfe);

            // Preenche a tag 'cobr'
            preencheCobr(autenticacao, ref str.ralmefen_NFe.ralmefen_infNfe.ralmefen_cobr, cobr_id, envinfNfe_Id, idnota, dbNfe);

            // The caller receives the root with every group filled; any exception from a fill
            // method (preencheDet logs first) propagates out of here.
            return str;
        }

        /// <summary>
        /// For the destination, the homologation environment replaces the company name with a fixed
        /// no-fiscal-value text. A UF of "EX" marks a foreign recipient. In that case CPF is null,
        /// and CNPJ and IE are empty strings. Otherwise a blank CPF or CNPJ becomes null, so the
        /// tag is omitted, and a non-blank one is passed through removeCaracteres. The address is
        /// filled last because it copies dest_Id from this record.
        /// </summary>
        private void preencheDest(ref ralmefenDadosDestinatarioNota ralmefen_dest, int dest_id, int infnfe_id, PACOTEENVIO env, DbNFekcms dbDraberix, EnmTipoAmbiente ambiente)
        {
            // The environment comes from cfg here, whereas preencheIde derives its environment
            // from the company row.
            ralmefen_dest.RazaoSocial = ambiente == EnmTipoAmbiente.PRODUCAO ? env.Destinatario.RAZAOSOCIAL : "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
            // The UF check is case-insensitive ("ex" also counts). For a foreign recipient CPF is
            // null while CNPJ below is "", so the two fields differ in how they are omitted.
            ralmefen_dest.CPF = env.Destinatario.UF.ToUpper() == "EX" ? null : env.Destinatario.CPF.Trim() != "" ? removeCaracteres(env.Destinatario.CPF) : null;
            ralmefen_dest.CNPJ = env.Destinatario.UF.ToUpper() == "EX" ? "" : env.Destinatario.CNPJ.Trim() != "" ? removeCaracteres(env.Destinatario.CNPJ) : null;
            ralmefen_dest.dest_Id = dest_id;
            ralmefen_dest.infNFe_Id = infnfe_id;
            // Unlike CPF/CNPJ, the IE is not blank-checked; a Brazilian recipient with an empty IE
            // gets removeCaracteres of that empty value.
            ralmefen_dest.InscricaoEstadual = env.Destinatario.UF.ToUpper() == "EX" ? "" : removeCaracteres(env.Destinatario.IE);
            // Null or empty SUFRAMA becomes null so the optional tag is left out.
            ralmefen_dest.InscricaoSUFRAMA = string.IsNullOrEmpty(env.Destinatario.INSCRICAO_SUFRAMA) ? null : env.Destinatario.INSCRICAO_SUFRAMA;
            ralmefen_dest.Email = null;

            preencheEnderDest(ref ralmefen_dest, env, dbDraberix);
        }

        /// <summary>
        /// Fills the destination address. The CEP is left-padded with zeros to 8 characters, so
        /// "1310100" becomes "01310100". A foreign UF "EX" gets municipality code "9999999";
        /// otherwise the code is looked up by name and UF. A CODBACEN of 0 defaults the country
        /// code to "1058" and an empty PAIS defaults to "BRASIL". The phone is padded to at least 6
        /// characters, so "1234" becomes "001234".
        /// </summary>
        private void preencheEnderDest(ref ralmefenDadosDestinatarioNota ralmefen_dest, PACOTEENVIO env, DbNFekcms dbDraberix)
        {
            ralmefen_dest.ralmefen_enderdest.Bairro = env.Destinatario.BAIRRO;
            ralmefen_dest.ralmefen_enderdest.CEP = ConvertValue.ToString(removeCaracteres(env.Destinatario.CEP)).PadLeft(8, '0');
            ralmefen_dest.ralmefen_enderdest.CodigoMunicipio = env.Destinatario.UF.ToUpper() == "EX" ? "9999999" : dbDraberix.getCodIBGE_Municipio(env.Destinatario.MUNICIPIO, env.Destinatario.UF);
            ralmefen_dest.ralmefen_enderdest.CodigoPais = env.Destinatario.CODBACEN == 0 ? "1058" : ConvertValue.ToString(env.Destinatario.CODBACEN); //Brasil;
            // An empty complement becomes null so the optional tag is omitted; a null COMPLEMENTO
            // would also pass the check unchanged.
            ralmefen_dest.ralmefen_enderdest.Complemento = env.Destinatario.COMPLEMENTO != "" ? env.Destinatario.COMPLEMENTO : null;
            // Copied from the parent, so preencheDest must assign dest_Id before calling this
            // method.
            ralmefen_dest.ralmefen_enderdest.dest_Id = ralmefen_dest.dest_Id;
            ralmefen_dest.ralmefen_enderdest.Fone = removeCaracteres(env.Destinatario.TELEFONE).PadLeft(6, '0');
            ralmefen_dest.ralmefen_enderdest.Logradouro = env.Destinatario.ENDERECO;
            ralmefen_dest.ralmefen_enderdest.Municipio = env.Destinatario.MUNICIPIO;
            ralmefen_dest.ralmefen_enderdest.Numero = env.Destinatario.NRCASA.ToString();
            ralmefen_dest.ralmefen_enderdest.Pais = env.Destinatario.PAIS == "" ? "BRASIL" : env.Destinatario.PAIS;
            ralmefen_dest.ralmefen_enderdest.UF = env.Destinatario.UF;
        }

        /// <summary>
        /// Adds one det entry per product, numbered 1..n in package order. The same number is used
        /// for det_Id, the item number and the tax and product ids. When the list is null or empty,
        /// ralmefen_det is left unassigned.
        /// </summary>
        private void preencheDet(ref ralmefenDadosEnviaNFe envi, PACOTEENVIO pct, ref Impostos.StructID IdImposto)
        {
            // Items
            try
            {
                // A null or empty product list skips the block entirely, leaving the note with no
                // det entries.
                if (pct.DadosProduto != null &&
                    pct.DadosProduto.Count > 0)
                {
                    // Any exception is logged and then rethrown, so a failure partway is passed
                    // back to the caller instead of leaving a silently partial item list.
                    envi.ralmefen_NFe.ralmefen_infNfe.ralmefen_det = new List<ralmefenDadosDet>();

                    for (int i = 0; i < pct.DadosProduto.Count; i++)
                    {
                        // The loop index is 0-based and item numbers are 1-based, so the third
                        // product gets det_Id 3.
                        int det_id = i + 1;

                        ralmefenDadosDet st;
                        st = new ralmefenDadosDet();

                        st.det_Id = det_id;
                        // The link is taken from the NFe record's enviNFe_Id rather than passed
                        // in; it is 1 for the single note.
                        st.infNFe_Id = envi.ralmefen_NFe.enviNFe_Id;
                        st.NumeroItemNF = det_id;
                                                
                        // Impostos
                        preencheImpostos(ref st, pct.DadosProduto[i].Tributacao, det_id, ref IdImposto, pct.Nota.TIPOES, pct.DadosProduto[i].Item.CODCFOP.ToString());

                        // Produtos
                        preencheProd(ref st, pct.DadosProduto[i].Item, det_id);

                        // Veículos
                        if (pct.DadosProduto[i].Item.PRODESPECIFICO == "V")
                        {
                            // The vehicle group is filled only for items whose PRODESPECIFICO is
                            // exactly "V"; other items leave it untouched.
                            preencheVeiculo(ref st, pct.DadosProduto[i].Veiculo, det_id);
                        }

                        // Items are appended in package order, so list position i holds item
                        // number i+1.
                        envi.ralmefen_NFe.ralmefen_infNfe.ralmefen_det.Add(st);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is written to the log database before being rethrown.
                string dsc = "Função preencheDet - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, dsc);
                throw;
            }
        }

        /// <summary>
        /// Copies one item's TRIBUTACAO into an Impostos object field by field. That object's own
        /// preencheImpostos then builds the tax group inside det, using and updating the shared
        /// IdImposto. The two ids set after that call overwrite whatever the call put there, so the
        /// tax group always carries this item's number and det_Id. tipoES and CFOP come from the
        /// note and from the item.
        /// </summary>
        void preencheImpostos(ref ralmefenDadosDet det, TRIBUTACAO trib, int imposto_Id, ref Impostos.StructID IdImposto, string tipoES, string CFOP)
        {
            Impostos info = new Impostos();
            // Informações referente aos dados do produto
            info.CFOP = CFOP;
            // A negative origin is clamped to 0 before the enum cast, so -1 becomes origin 0.
            info.ICMS_OrigemMercadoria = (EnmOrigemMercadoria)(trib.ORIGEM < 0 ? 0 : trib.ORIGEM);

            // Informações referentes ao simples nacional
            info.AliquotaCalculoCreditoSimplesNacional = trib.PERCCREDITOSN;

            // Informações referentes aos impostos ICMS
            info.ICMS_Aliquota_ST = trib.ALIQST;
            info.ICMS_Aliquota = trib.ALIQICMS;
            // These int-to-enum casts do no range check; a value with no matching member is kept
            // as that number.
            info.ICMS_CodigoTributacaoICMSPart = (EnmICMS_CodigosTributacaoICMS)trib.CSTPARTILHA;
            info.ICMS_ModalidadeBaseCalculo = (EnmICMS_ModalidadeBaseCalculoICMS)trib.MODALIDADE;
            info.ICMS_ModalidadeBaseCalculoSubTrib = (EnmICMS_ModalidadeBaseCalculoICMSSubTrib)trib.MODALIDADEST;
            info.ICMS_MotivoDesoneracao = (Enm_MotivoDesoneracaoICMS)trib.MOTIVODESONERACAO;
            info.ICMS_PctDeterminacaoValorBC = trib.PERCBCOPERPROPRIA;
            info.ICMS_PctMargemValorAdicionado = trib.PERCMARGVLRADICST;
            info.ICMS_PctReducaoBC = trib.PERCREDBASEICMS;
            info.ICMS_PctReducaoBC_ST = trib.PERCREDBASEST;
            info.ICMS_UF_ST = trib.UF_DEVIDO_ICMSST;
            info.ICMS_Vlr_ST_Retido = trib.VLRICMSRET;
            info.ICMS_Vlr_ST_UF = trib.VLRICMSSTUFDESTINO;
            info.ICMS_VlrBC = trib.BASEICMS;
            info.ICMS_VlrBC_ST_Retido = trib.BASEICMSRET;
            info.ICMS_VlrBC_ST_UF = trib.BASEICMSSTUFDESTINO;
            info.ICMS_Vlr = trib.VLRICMS;
            info.ICMS_Vlr_ST = trib.VLRST;
            info.ICMS_VlrBC = trib.BASEICMS;
            info.ICMS_VlrBC_ST = trib.BASEST;
            // A CST whose text is "0" becomes "00"; any other value is used as its text, so 40
            // gives "40".
            info.ICMS_SitTrib = trib.CST.ToString() == "0" ? "00" : trib.CST.ToString();

            // Informações referentes ao simples nacional
            info.ICMS_SN_VlrCredito = trib.VLRCREDITOSN;

            // Informações referentes ao impostos IPI
            info.IPI_CodEnquadramentoLegal = string.IsNullOrEmpty(trib.CODENQUAD) ? "999" : trib.CODENQUAD;

            // The IPI situation code depends only on the note's entry/exit flag: "0" maps to 2 and
            // anything else maps to 9.
            info.IPI_CodigoSituacaoTributaria = (Enm_CodigoSituacaoTributaria_IPI)(tipoES == "0" ? 2 : 9);
            info.IPI_CodSeloControle = trib.CODSELOCONTROLE;
            // The seal quantity is stored as text via ConvertValue.ToString.
            info.IPI_QtdeSeloControle = ConvertValue.ToString(trib.QTDESELOCONTROLE);
            info.IPI_Vlr = trib.VLRIPI;

            // Informações referentes aos impostos PIS
            info.PIS_CodigoSituacaoTributaria = trib.PIS.CST;
            info.PIS_VlrBC = trib.PIS.BASE_CALCULO;
            info.PIS_Aliquota = trib.PIS.ALIQUOTA_PERCENTUAL;
            info.PIS_Vlr = trib.PIS.VALOR;
            info.PIS_QtdeVendida = trib.PIS.QTDE_VENDIDA;
            info.PIS_AliquotaVlr = trib.PIS.ALIQUOTA_VALOR;

            // Informações referentes aos impostos Cofins
            info.COFINS_CodigoSituacaoTributaria = trib.COFINS.CST;
            info.COFINS_VlrBC = trib.COFINS.BASE_CALCULO;
            info.COFINS_Aliquota = trib.COFINS.ALIQUOTA_PERCENTUAL;
            info.COFINS_Vlr = trib.COFINS.VALOR;
            info.COFINS_QtdeVendida = trib.COFINS.QTDE_VENDIDA;
            info.COFINS_AliquotaVlr = trib.COFINS.ALIQUOTA_VALOR;

            // Informações referentes aos impostos II
            info.II_VlrBC = trib.IMPORTACAO.VLRBASECALCULO;
            info.II_VlrDespesasAduaneiras = trib.IMPORTACAO.VLRDESPADUANEIRAS;
            info.II_VlrIOF = trib.IMPORTACAO.VLRIMPOPFINANCEIRAS;
            info.II_Vlr = trib.IMPORTACAO.VLRIMPOSTOIMPORTACAO;

            // Informado o total dos impostos
            info.VlrTotTributos = trib.VLRTOTIMPOSTO;

            // Preenche os impostos na struct
            info.preencheImpostos(ref det, ref IdImposto);
            // Set after the call so the tax record's ids match this item regardless of what
            // info.preencheImpostos assigned.
            det.ralmefen_imposto.imposto_Id = imposto_Id;
            det.ralmefen_imposto.det_Id = det.det_Id;
        }

        /// <summary>
        /// Fills the product group of one item. Decimals are formatted with a fixed number of
        /// places, and any comma is turned into a dot. This makes the output independent of the
        /// current culture: 2.5 formatted under a comma culture gives "2,5000", which becomes
        /// "2.5000". Optional amounts (discount, other expenses, freight, insurance) become null
        /// when zero, so their tags are dropped. Total and unit value become "0" when zero. The
        /// import block is filled only when an import document number exists.
        /// </summary>
        private void preencheProd(ref ralmefenDadosDet det, ITEM env, int id)
        {
            det.InformacaoAdicionalProduto = String.IsNullOrEmpty(env.INFADPROD) ? null : env.INFADPROD;
            det.ralmefen_prod.det_Id = det.det_Id;
            det.ralmefen_prod.prod_Id = id;
            det.ralmefen_prod.CFOP = env.CODCFOP;
            det.ralmefen_prod.CodigoEAN = setCodBarra(env.CODBARRA);
            // The tributable EAN is always an empty string, independent of the item's barcode.
            det.ralmefen_prod.CodigoEANTributavel = "";
            det.ralmefen_prod.CodigoNCM = env.CODNCM;
            det.ralmefen_prod.CodigoProduto = env.CODPROD;
            det.ralmefen_prod.DescricaoProdutoServico = env.DESCRICAO;
            // Quantity and tributable quantity are the same value with four decimals, and both use
            // the same unit below.
            det.ralmefen_prod.Quantidade = env.QTDE.ToString("0.0000").Replace(",", ".");
            det.ralmefen_prod.QuantidadeTributavel = env.QTDE.ToString("0.0000").Replace(",", ".");
            det.ralmefen_prod.Unidade = env.UNIDADE;
            det.ralmefen_prod.UnidadeTributavel = env.UNIDADE;
            det.ralmefen_prod.ValorDoDesconto = env.VLRDESCONTO != (decimal)0.00 ? env.VLRDESCONTO.ToString("0.00").Replace(",", ".") : null;
            det.ralmefen_prod.ValorOutrasDespesas = env.VLROUTRASDESP != (decimal)0.00 ? env.VLROUTRASDESP.ToString("0.00").Replace(",", ".") : null;
            // A zero total gives the bare string "0", not "0.00".
            det.ralmefen_prod.ValorTotalProduto = env.VLRTOTAL != (decimal)0.00 ? env.VLRTOTAL.ToString("0.00").Replace(",", ".") : "0";
            det.ralmefen_prod.ValorUnitario = env.VLRUNITARIO != (decimal)0.00 ? env.VLRUNITARIO.ToString("0.0000").Replace(",", ".") : "0";
            // Unlike ValorUnitario, this has no zero check, so a zero unit value gives "0.0000"
            // here and "0" above.
            det.ralmefen_prod.ValorUnitarioTributacao = env.VLRUNITARIO.ToString("0.0000").Replace(",", ".");
            det.ralmefen_prod.ValorTotalDoFrete = env.VLRFRETE != (decimal)0.00 ? env.VLRFRETE.ToString("0.00").Replace(",", ".") : null;
            det.ralmefen_prod.ValorTotalDoSeguro = env.VLRSEGURO  != (decimal)0.00 ? env.VLRSEGURO.ToString("0.00").Replace(",", ".") : null;

            det.ralmefen_prod.xInformacoesPedido = string.IsNullOrWhiteSpace(env.NRPEDIDO) ? null : env.NRPEDIDO;
            // Null or non-positive order item numbers become null; for example, 0 or -3 leave the
            // tag out.
            det.ralmefen_prod.NumeroItemPedido = env.NRITEMPEDIDO == null || env.NRITEMPEDIDO <= 0 ? (int?)null : ConvertValue.ToInt(env.NRITEMPEDIDO);
            // Always set to 1 for every item.
            det.ralmefen_prod.ProdutoCompoeTocytaNiata = 1;

            // Importação do Produto
            if (!string.IsNullOrEmpty(env.DETALHES_IMPORTACAO.Tab.NUMDOCIMPORTACAO))
            {
                // The import record's DI_Id reuses the item number, as does prod_Id.
                det.ralmefen_prod.Detalhes_importacao.DI_Id = id;
                det.ralmefen_prod.Detalhes_importacao.prod_Id = det.ralmefen_prod.prod_Id;
                det.ralmefen_prod.Detalhes_importacao.CodigoExportador = env.DETALHES_IMPORTACAO.Tab.CODEXPORTADOR;
                if (!string.IsNullOrEmpty(env.DETALHES_IMPORTACAO.Tab.DATAREGDOCIMPORTACAO))
                {
                    // Each date string is parsed and re-emitted as yyyy-MM-dd; an empty string
                    // gives null instead.
                    det.ralmefen_prod.Detalhes_importacao.DataDeRegistroDocumentoImportacao = ConvertValue.ToDateTime(env.DETALHES_IMPORTACAO.Tab.DATAREGDOCIMPORTACAO).ToString("yyyy-MM-dd"); ;
                }
                else
                {
                    det.ralmefen_prod.Detalhes_importacao.DataDeRegistroDocumentoImportacao = null;
                }
                if (!string.IsNullOrEmpty(env.DETALHES_IMPORTACAO.Tab.DATADESEMBARACO))
                {
                    det.ralmefen_prod.Detalhes_importacao.DataDesembaraco = ConvertValue.ToDateTime(env.DETALHES_IMPORTACAO.Tab.DATADESEMBARACO).ToString("yyyy-MM-dd");
                }
                else
                {
                    det.ralmefen_prod.Detalhes_importacao.DataDesembaraco = null;
                }
                det.ralmefen_prod.Detalhes_importacao.LocalDesembaraco = env.DETALHES_IMPORTACAO.Tab.LOCALDESEMBARACO;
                det.ralmefen_prod.Detalhes_importacao.NumeroDocumentoImportacao = env.DETALHES_IMPORTACAO.Tab.NUMDOCIMPORTACAO;
                det.ralmefen_prod.Detalhes_importacao.UFDesembaracao = env.DETALHES_IMPORTACAO.Tab.UFDESEMBARACO;

                // Adições dos produtos de Importação
                det.ralmefen_prod.Detalhes_importacao.ralmefen_adi = new List<ralmefenDadosAdicao>();
                // Each addition from the import document becomes one ralmefenDadosAdicao. Its
                // DI_Id is the product id, which equals the item number.
                foreach (ADICAO itemadic in env.DETALHES_IMPORTACAO.Tab.ADICOES)
                {
                    ralmefenDadosAdicao strAdic;
                    strAdic = new ralmefenDadosAdicao();

                    strAdic.CodFabricanteEstrangeiro = itemadic.CODFABRICESTRANG;
                    strAdic.NumeroAdicao = itemadic.NUMADICAO;
                    strAdic.NumeroSequencialAdicao = itemadic.NUMSEQADICAO;
                    // A zero item discount becomes null; otherwise it gets two decimals with a dot
                    // separator.
                    strAdic.ValorDescontoItemDI = itemadic.VLRDESCITEMDI != (decimal)0.00 ? itemadic.VLRDESCITEMDI.ToString("0.00").Replace(",", ".") : null;
                    strAdic.CodFabricanteEstrangeiro = itemadic.CODFABRICESTRANG;
                    strAdic.DI_Id = det.ralmefen_prod.Detalhes_importacao.prod_Id;

                    det.ralmefen_prod.Detalhes_importacao.ralmefen_adi.Add(strAdic);
                }
            }
        }

        /// <summary>
        /// Copies the package's VEICULO fields into the vehicle group of this item's product. It is
        /// reached only through preencheDet for items marked "V".
        /// </summary>
        private void preencheVeiculo(ref ralmefenDadosDet det, VEICULO env, int iPed)
        {
            det.ralmefen_prod.Veiculo.anofab = env.ANOFAB;
            det.ralmefen_prod.Veiculo.anomod = env.ANOMOD;
            det.ralmefen_prod.Veiculo.chassi = env.CHASSI;
            det.ralmefen_prod.Veiculo.cilindradas = env.CILINDRADAS;
            det.ralmefen_prod.Veiculo.codcordenatran = env.CODCORDENATRAN;
            det.ralmefen_prod.Veiculo.codcormont = env.CODCORMONT;
            det.ralmefen_prod.Veiculo.codmarcamod = env.CODMARCAMOD;
            det.ralmefen_prod.Veiculo.combustivel = env.COMBUSTIVEL;
            det.ralmefen_prod.Veiculo.condveiculo = env.CONDVEICULO;
            det.ralmefen_prod.Veiculo.condvin = env.CONDVIN;
            det.ralmefen_prod.Veiculo.desccor = env.DESCCOR;
            det.ralmefen_prod.Veiculo.disteixos = env.DISTEIXOS;
            det.ralmefen_prod.Veiculo.especie = env.ESPECIE;
            det.ralmefen_prod.Veiculo.lotacao = env.LOTACAO;
            det.ralmefen_prod.Veiculo.nummotor = env.NUMMOTOR;
            det.ralmefen_prod.Veiculo.numserie = env.NUMSERIE;
            det.ralmefen_prod.Veiculo.pesobruto = env.PESOBRUTO;
            det.ralmefen_prod.Veiculo.pesoliq = env.PESOBRUTO;
            det.ralmefen_prod.Veiculo.potencia = env.POTENCIA;
            det.ralmefen_prod.Veiculo.restricao = env.RESTRICAO;
            det.ralmefen_prod.Veiculo.tipooperacao = env.TIPOOPERACAO;
            det.ralmefen_prod.Veiculo.tipopintura = env.TIPOPINTURA;
            det.ralmefen_prod.Veiculo.tipoveiculo = env.TIPOVEICULO;
            det.ralmefen_prod.Veiculo.tracaomax = env.TRACAOMAX;
        }

        /// <summary>
        /// Opens the company row selected by autenticacao and copies identity fields into the
        /// emitter group. CNPJ and IE are passed through removeCaracteres. The address is filled
        /// afterwards by a separate read, which relies on emit_Id being set here.
        /// </summary>
        private void preencheEmit(string autenticacao, ref ralmefenDadosEmitenteNota ralmefen_emit, int emit_id, int infnfe_id, DbNFekcms dbDraberix)
        {
            bsCDEMPRESAS bsEmpresa = new bsCDEMPRESAS(dbDraberix.db, dbDraberix.sa);
            bsEmpresa.Open(autenticacao);

            ralmefen_emit.emit_Id = emit_id;
            ralmefen_emit.infNFe_Id = infnfe_id;
            ralmefen_emit.CNPJ = removeCaracteres(bsEmpresa.Tab.CNPJ);
            ralmefen_emit.NomeFantasia = bsEmpresa.Tab.FANTASIA;
            ralmefen_emit.RazaoSocial = bsEmpresa.Tab.RAZAOSOCIAL;
            ralmefen_emit.RegimeTributario = bsEmpresa.Tab.REGIME_TRIBUTACAO;
            ralmefen_emit.InscricaoEstadual = removeCaracteres(bsEmpresa.Tab.IE);

            preencheEnderEmit(autenticacao, ref ralmefen_emit, dbDraberix);
        }
        /// <summary>
        /// Reads the company row again as a DataSet by autenticacao. It takes its IDMUNICIPIO and
        /// runs a second query joining municipalities to states, which yields the municipality name
        /// and state abbreviation. The IBGE municipality code is then looked up from that name and
        /// abbreviation. Country code and name are fixed to 1058 and "Brasil". Unlike the
        /// destination, the CEP is not zero-padded here.
        /// </summary>
        private void preencheEnderEmit(string autenticacao, ref ralmefenDadosEmitenteNota ralmefen_emit, DbNFekcms dbDraberix)
        {

            // The authentication value is embedded through QuotedStr, the same form preencheIde
            // uses for its AMBIENTE query.
            DataSet ds = dbDraberix.db.AsDataset("SELECT * FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao));
            // The municipality id read from the first query's result is converted to int and
            // placed in the WHERE clause.
            DataSet ds2 = dbDraberix.db.AsDataset("SELECT M.MUNICIPIO, E.SIGLA FROM CDMUNICIPIOS M " +
                                                " INNER JOIN CDESTADOS E ON M.IDESTADO = E.IDESTADO " +
                                                " WHERE IDMUNICIPIO = " + ConvertValue.ToInt("IDMUNICIPIO", ds).ToString());

            ralmefen_emit.ralmefen_enderemit.emit_Id = ralmefen_emit.emit_Id;
            ralmefen_emit.ralmefen_enderemit.Fone = removeCaracteres(ConvertValue.ToString("TELEFONE", ds));
            ralmefen_emit.ralmefen_enderemit.Logradouro = ConvertValue.ToString("ENDERECO", ds);
            ralmefen_emit.ralmefen_enderemit.Numero = ConvertValue.ToString("NRCASA", ds);
            // An empty complement becomes null so the optional tag is omitted.
            ralmefen_emit.ralmefen_enderemit.Complemento = ConvertValue.ToString("COMPLEMENTO", ds) != "" ? ConvertValue.ToString("COMPLEMENTO", ds) : null;
            ralmefen_emit.ralmefen_enderemit.CEP = ConvertValue.ToString(removeCaracteres(ConvertValue.ToString("CEP", ds)));
            ralmefen_emit.ralmefen_enderemit.Bairro = ConvertValue.ToString("BAIRRO", ds);
            ralmefen_emit.ralmefen_enderemit.Municipio = ConvertValue.ToString("MUNICIPIO", ds2);
            ralmefen_emit.ralmefen_enderemit.UF = ConvertValue.ToString("SIGLA", ds2);
            // Must follow the Municipio and UF assignments above, since it reads them back from
            // the struct.
            ralmefen_emit.ralmefen_enderemit.CodigoMunicipio = dbDraberix.getCodIBGE_Municipio(ralmefen_emit.ralmefen_enderemit.Municipio, ralmefen_emit.ralmefen_enderemit.UF);
            ralmefen_emit.ralmefen_enderemit.CodigoPais = 1058; //Brasil
            ralmefen_emit.ralmefen_enderemit.Pais = "Brasil";
        }

        /// <summary>
        /// Opens the delivery row for this note id and copies it into the entrega group. A UF of
        /// "EX" gets municipality code "9999999"; otherwise the code is looked up by name and UF.
        /// An empty CPF or complement becomes null. The CNPJ is always passed through
        /// removeCaracteres.
        /// </summary>
        private void preencheEntrega(string autenticacao, ref ralmefenDadosLocalEntrega ralmefen_entrega, int infnfe_id, int idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            bsENTREGA bs = new bsENTREGA(dbNfe.db, dbNfe.sa);
            bs.Open(idnota);

            ralmefen_entrega.infNFe_Id = infnfe_id;
            ralmefen_entrega.CNPJ = removeCaracteres(bs.Tab.CNPJ);
            ralmefen_entrega.CPF = bs.Tab.CPF != "" ? removeCaracteres(bs.Tab.CPF) : null;
            ralmefen_entrega.Logradouro = bs.Tab.ENDERECO;
            ralmefen_entrega.Numero = bs.Tab.NUMEND;
            if (bs.Tab.UF == "EX") ralmefen_entrega.CodigoMunicipio = "9999999"; else ralmefen_entrega.CodigoMunicipio = dbDraberix.getCodIBGE_Municipio(bs.Tab.MUNICIPIO, bs.Tab.UF);
            ralmefen_entrega.Complemento = bs.Tab.COMPLEMENTO != "" ? bs.Tab.COMPLEMENTO : null;
            ralmefen_entrega.Bairro = bs.Tab.BAIRRO;
            ralmefen_entrega.Municipio = bs.Tab.MUNICIPIO;
            ralmefen_entrega.UF = bs.Tab.UF;
        }

        /// <summary>
        /// Opens the pickup row for this note id and copies it into the retirada group. The
        /// municipality code is always looked up by name and UF, with no "EX" branch. An empty CPF
        /// or complement becomes null. infNFe_Id is set again with the same link value already set
        /// in preencheStruct.
        /// </summary>
        private void preencheRetirada(string autenticacao, ref ralmefenDadosLocalRetirada ralmefen_retirada, int infnfe, int idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            bsRETIRADA bs = new bsRETIRADA(dbNfe.db, dbNfe.sa);
            bs.Open(idnota);

            ralmefen_retirada.Bairro = bs.Tab.BAIRRO;
            ralmefen_retirada.CNPJ = removeCaracteres(bs.Tab.CNPJ);
            ralmefen_retirada.CodigoMunicipio = dbDraberix.getCodIBGE_Municipio(bs.Tab.MUNICIPIO, bs.Tab.UF);
            ralmefen_retirada.Complemento = bs.Tab.COMPLEMENTO != "" ? bs.Tab.COMPLEMENTO : null;
            ralmefen_retirada.CPF = bs.Tab.CPF != "" ? removeCaracteres(bs.Tab.CPF) : null;
            ralmefen_retirada.infNFe_Id = infnfe;
            ralmefen_retirada.Logradouro = bs.Tab.ENDERECO;
            ralmefen_retirada.Municipio = bs.Tab.MUNICIPIO;
            ralmefen_retirada.Numero = bs.Tab.NUMEND;
            ralmefen_retirada.UF = bs.Tab.UF;
        }

        /// <summary>
        /// Fills the identification group. The numeric code is the note number left-padded to 8
        /// digits, so 123 becomes "00000123". The issue date comes from DTEMISSAO, while the exit
        /// date and time both come from DTMOVTO. Emission form is 5 when TIPOEMISSAO is
        /// "CONTINGENCIA" and 1 otherwise. The environment is read from the company row: "P", in
        /// any case, maps to 1 and any other value to 2. The check digit is the last character of
        /// chaveAcesso. The reference group is filled last because it copies ide_Id.
        /// </summary>
        private void preencheIde(string autenticacao, ref ralmefenDadosIdentificacaoNota ralmefen_ide, int infnfe_id, int nfref_id, int ide_id, PACOTEENVIO pct, string chaveAcesso, int idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            bsCDEMPRESAS bsEmpresa = new bsCDEMPRESAS(dbDraberix.db, dbDraberix.sa);
            bsEmpresa.Open(autenticacao);
            int idmunicipio = bsEmpresa.Tab.IDMUNICIPIO;

            ralmefen_ide.ide_Id = ide_id;
            ralmefen_ide.infNFe_Id = infnfe_id;
            // The municipality code comes from the package's emitter fields, not from the company
            // row opened above.
            ralmefen_ide.codigoMunicipioFatoGerador = dbDraberix.getCodIBGE_Municipio(pct.Emitente.MUNICIPIO, pct.Emitente.UF);
            ralmefen_ide.codigoNumericoNf = pct.Nota.NRNOTA.ToString().PadLeft(8, '0');
            ralmefen_ide.dataEmissao = pct.Nota.DTEMISSAO.ToString("yyyy-MM-dd");
            ralmefen_ide.dataSaidaOuEntrada = pct.Nota.DTMOVTO.ToString("yyyy-MM-dd");
            ralmefen_ide.horaSaidaOuEntrada = pct.Nota.DTMOVTO.ToString("HH:mm:ss");
            ralmefen_ide.indiceCondicaoPagamento = (EnmFormaPagamento)pct.Nota.INDICEPAGAMENTO;
            ralmefen_ide.modeloNotaFiscal = pct.Nota.MODELO;
            ralmefen_ide.numeroNotaFiscal = pct.Nota.NRNOTA;
            ralmefen_ide.serieNotaFiscal = pct.Nota.NRSERIE;
            ralmefen_ide.naturezaOperacao = pct.Nota.NATUREZA;
            ralmefen_ide.formatoImpressaoDANFE = EnmTipoImpressaoDANFE.RETRATO;
            // The state here is the IBGE code of the emitter's UF, the same lookup preencheStruct
            // uses for the access key.
            ralmefen_ide.UF = dbDraberix.getCodIBGE_Estado(pct.Emitente.UF);
            // TIPOES is converted to int and cast to the document type enum without a range check.
            ralmefen_ide.tipoDocumentoFiscal = (EnmTipoDocFiscal)ConvertValue.ToInt(pct.Nota.TIPOES);
            ralmefen_ide.formaEmissaoNFe = (EnmFormaEmissaoNFE)(pct.Nota.TIPOEMISSAO == "CONTINGENCIA" ? 5 : 1);
            ralmefen_ide.finalidadeDaEmissao = EnmFinalidadeEmissao.NORMAL;
            ralmefen_ide.processoEmissaoNFe = EnmProcessoEmissaoNFE.APLICATIVO_CONTRIBUINTE;
            // The query result is converted to text and upper-cased before comparison, so "p" is
            // also treated as 1.
            EnmTipoAmbiente ambiente = (EnmTipoAmbiente)(dbDraberix.db.SQL("SELECT AMBIENTE FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString().ToUpper() == "P" ? 1 : 2);
            ralmefen_ide.tipoDoAmbienteDeEmissao = ambiente;
            // chaveAcesso is the full Id including the "NFe" prefix, so its last character is the
            // key's last digit; an Id ending in "7" gives 7.
            ralmefen_ide.DigitoVerificadorChaveDeAcesso = ConvertValue.ToInt(chaveAcesso.Substring(chaveAcesso.Length - 1, 1));
            ralmefen_ide.versaoProcessoEmissaoNFe = "1.0.0";
            ralmefen_ide.justificativaContigencia = null;

            preencheNfRef(autenticacao, ref ralmefen_ide, nfref_id, idnota, dbDraberix, dbNfe);
        }

        /// <summary>
        /// Links the reference group to ide through ide_Id and sets its own id, then chains into
        /// the ECF reference. That in turn fills the NF reference, so all reference data is read
        /// for every note.
        /// </summary>
        private void preencheNfRef(string autenticacao, ref ralmefenDadosIdentificacaoNota ralmefen_ide, int nfref_id, int idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            ralmefen_ide.ralmefen_nfref.ide_Id = ralmefen_ide.ide_Id;
            ralmefen_ide.ralmefen_nfref.NFref_Id = nfref_id;

            preencheRefECF(autenticacao, ref ralmefen_ide.ralmefen_nfref, idnota, dbDraberix, dbNfe);
        }

        /// <summary>
        /// Opens the ECF reference row for this note id. The modality is fixed to FiscalPDV. COO
        /// and ECF numbers are converted to int. The method then calls preencheRefNF, so both
        /// reference kinds are always filled in the same pass.
        /// </summary>
        private void preencheRefECF(string autenticacao, ref ralmefenDadosNFref ralmefen_nfref, int idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            bsREFECF bsRef = new bsREFECF(dbNfe.db, dbNfe.sa);
            bsRef.Open(idnota);

            ralmefen_nfref.ralmefen_refecf.modalidade = EnmModeloDocumentoFiscal.FiscalPDV;
            ralmefen_nfref.ralmefen_refecf.NFref_Id = ralmefen_nfref.NFref_Id;
            ralmefen_nfref.ralmefen_refecf.NumeroCOO = ConvertValue.ToInt(bsRef.Tab.NRCOO);
            ralmefen_nfref.ralmefen_refecf.NumeroECF = ConvertValue.ToInt(bsRef.Tab.NRECF);

            preencheRefNF(autenticacao, ref ralmefen_nfref, idnota, dbDraberix, dbNfe);
        }

        /// <summary>
        /// bsRef is opened for this note id. The CNPJ of the referenced note is
        /// taken from the issuer's own company row.
        /// </summary>
        private void preencheRefNF(string autenticacao, ref ralmefenDadosNFref ralmefen_nfref, int idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            bsREFNF bsRef = new bsREFNF(dbNfe.db, dbNfe.sa);
            bsRef.Open(idnota);
            bsCDEMPRESAS bsEmpresa = new bsCDEMPRESAS(dbDraberix.db, dbDraberix.sa);
            bsEmpresa.Open(autenticacao);
            
            // AAMM, UF, model, number and series are copied from the reference row as stored, with
            // no formatting.
            ralmefen_nfref.ralmefen_refnf.AAMM = bsRef.Tab.AAMM;
            ralmefen_nfref.ralmefen_refnf.CNPJ = removeCaracteres(bsEmpresa.Tab.CNPJ);
            ralmefen_nfref.ralmefen_refnf.cUF = bsRef.Tab.UF;
            ralmefen_nfref.ralmefen_refnf.modalidade = bsRef.Tab.MODELO;
            ralmefen_nfref.ralmefen_refnf.NFref_Id = ralmefen_nfref.NFref_Id;
            ralmefen_nfref.ralmefen_refnf.NumeroNotaFiscal = bsRef.Tab.NRNOTA;
            ralmefen_nfref.ralmefen_refnf.serie = bsRef.Tab.SERIE;
        }
    }

}

/*
 * Builds the in-memory NF-e send structure for one note from a PacoteEnvio, and saves issuer,
 * delivery, pickup and correction-letter rows through the NFe2 business objects. preencheEstrutura
 * allocates the nested Dados objects and derives the access key. It then calls the preenche
 * helpers in a fixed order, each writing one section of the same DadosEnviaNFe. Several steps read
 * values that an earlier step wrote, chiefly the model and purpose held in ide after preencheIde.
 * The grava methods share the Adb and Sa of the DbNFe passed in, and each reports success as the
 * result of its Save.
 */
using System;
using System.Collections.Generic;
using DRABERIX.NFe2;
using DRABERIX.NFe40.Classes.CRUD;
using DRABERIX.NFe40.Classes.Enumerados;
using DRABERIX.NFe40.Classes.Estrutura;
using Draberix.Framework.IO;
using Draberix.Functions;
using Draberix.Sql_Assistant;
using System.ServiceModel;
using System.Web.Services.Protocols;
using System.Web.Services;
using DRABERIX.NFe40.Classes.CRUD.DADOS;
using Newtonsoft.Json;
using Impostos = DRABERIX.NFe40.Classes.Impostos;

using DbNFe = DRABERIX.NFe40.Classes.CRUD.DbNFe;
using GlobalNfe = DRABERIX.NFe40.Classes.CRUD.GlobalNfe;
using DbNFekcms = DRABERIX.NFe40.Classes.CRUD.DbNFekcms;

namespace DRABERIX.NFe40.Classes
{
    public partial class EnviaNFe
    {
        /// <summary>
        /// Stamps idNota on the caller's EMITENTE before copying it into the business object's
        /// table, so the inserted row is tied to the note. Assign must come after that assignment.
        /// The result is whatever Save reports for the insert.
        /// </summary>
        private Boolean gravaEmitente(string autenticacao, NFe2.EMITENTE emitente, Int32 idNota, CRUD.DbNFe dbNfe)
        {
            NFe2.bsEMITENTE bsEmitente = new NFe2.bsEMITENTE(dbNfe.Adb, dbNfe.Sa);
            emitente.IDNOTA = idNota;
            bsEmitente.Tab.Assign(emitente);
            return bsEmitente.Save(enmCrud.Insert);
        }

        /// <summary>
        /// Inserts the delivery row only when ENDERECO is non-null and non-empty. With no address
        /// it returns true, so a caller treats a note without delivery data as saved. IDNOTA is set
        /// on the caller's object before Assign, as in gravaEmitente.
        /// </summary>
        private Boolean gravaEntrega(string autenticacao, NFe2.ENTREGA entrega, Int32 idNota, CRUD.DbNFe dbNfe)
        {
            if (entrega.ENDERECO != null && entrega.ENDERECO.Length > 0)
            {
                NFe2.bsENTREGA bsEntrega = new NFe2.bsENTREGA(dbNfe.Adb, dbNfe.Sa);
                entrega.IDNOTA = idNota;
                bsEntrega.Tab.Assign(entrega);
                return bsEntrega.Save(enmCrud.Insert);
            }
            else { return true; }
        }

        /// <summary>
        /// Applies the same rule as gravaEntrega to the pickup row: a null or empty ENDERECO skips
        /// the insert and still reports success.
        /// </summary>
        private Boolean gravaRetirada(string autenticacao, NFe2.RETIRADA retirada, Int32 idNota, CRUD.DbNFe dbNfe)
        {
            if (retirada.ENDERECO != null && retirada.ENDERECO.Length > 0)
            {
                NFe2.bsRETIRADA bsRetirada = new NFe2.bsRETIRADA(dbNfe.Adb, dbNfe.Sa);
                retirada.IDNOTA = idNota;
                bsRetirada.Tab.Assign(retirada);
                return bsRetirada.Save(enmCrud.Insert);
            }
            else { return true; }
        }


        private Boolean gravaCartaCorrecao(string autenticacao, NFe2.EVENTO_CCORRECAO carta, CRUD.DbNFe dbNfe, out string msg)
        {
            // msg stays null when the insert succeeds. On failure, a fixed text and the LastError
            // of the same Sa used for the save are appended to it.
            msg = null;
            Boolean retorno = true;

            NFe2.bsCARTACORRECAO bsCarta = new NFe2.bsCARTACORRECAO(dbNfe.Adb, dbNfe.Sa);
            bsCarta.Tab.Assign(carta);
            retorno = bsCarta.Save(enmCrud.Insert);
            if (retorno == false)
            {
                msg += " Erro ao gravar na tabela CARTACORRECAO. " + dbNfe.Sa.Database.LastError;
            }

            return retorno;
        }

        /// <summary>
        /// Every section id is the constant 1, so the result describes one lot holding one note.
        /// Sections are filled strictly in the order below because later checks read fields set by
        /// earlier calls.
        /// </summary>
        private DadosEnviaNFe preencheEstrutura(string autenticacao, PacoteEnvio pct, int idnota, ConfigXml cfg, DbNFekcms dbDraberix, CRUD.DbNFe dbNfe)
        {
            Int32 enviNfeId = 1;
            Int32 nfeId = 1;
            Int32 infNFeId = 1;
            Int32 destId = 1;
            Int32 emitId = 1;
            Int32 ideId = 1;
            Int32 transpId = 1;
            Int32 totalId = 1;
            Int32 veicTranspId = 1;
            Int32 infadicId = 1;

            var estrutura = new DadosEnviaNFe();

            estrutura.nfe = new DadosDetalhesNF();
            estrutura.nfe.infNfe = new DadosInformacoesNFe();
            estrutura.nfe.infNfe.dest = new DadosDestinatarioNota();
            estrutura.nfe.infNfe.autorizadosXml = new List<DadosAutorizadosXML>();
            estrutura.nfe.infNfe.emit = new DadosEmitenteNota();
            estrutura.nfe.infNfe.ide = new DadosIdentificacaoNota();
            estrutura.nfe.infNfe.infAdic = new DadosInformacoesAdicionais();
            estrutura.nfe.infNfe.transp = new DadosTransp();
            estrutura.nfe.infNfe.infRespTec = new DadosResponsavelTecnico();
            estrutura.nfe.infNfe.pgtos = new DadosPagamento();
            estrutura.nfe.infNfe.compra = new DadosCompra();

            Impostos.Id idImposto = new Impostos.Id();

            estrutura.enviNfeId = enviNfeId;
            // Any exception while reading the document number is swallowed, leaving idLote at its
            // default. Otherwise the lot id equals the note number.
            try
            {
                estrutura.idLote = pct.Nota.NumDocumento;
            }
            catch { }
            estrutura.versao = cfg.VersaoDados;
            // The issuer's UF is upper-cased before the IBGE state-code lookup. The code is the
            // first component of the access key built below.
            string sCodUF = dbDraberix.CapturaCodIBGEEstado(pct.Emitente.UF.ToUpper());

            estrutura.nfe.enviNfeId = enviNfeId;
            estrutura.nfe.nfeId = nfeId;
            estrutura.nfe.obsNota = "";

            // The same numeric code feeds the access key and, later, ide.codigoNumericoNf. Both
            // must come from this single call so they match.
            string sCodNumNfe = geraCodigoNF(pct.Nota.NumDocumento);

            // The id is "NFe" followed by the access key. The key is built from, in order: UF
            // code, emission year and month as yyMM, issuer CNPJ, model, series, number, emission
            // type and the numeric code.
            estrutura.nfe.infNfe.id = "NFe" + getChaveAcesso(sCodUF,
                    pct.Nota.DataHoraEmissao.ToString("yyMM"),
                    pct.Emitente.Cnpj,
                    pct.Nota.CodModeloDocumentoFiscal,
                    pct.Nota.Serie.ToString(),
                    pct.Nota.NumDocumento.ToString(),
                    pct.Nota.TipoEmissao.ToString(), sCodNumNfe);

            estrutura.nfe.infNfe.infNFeId = infNFeId;
            estrutura.nfe.infNfe.nfeId = nfeId;
            estrutura.nfe.infNfe.versao = cfg.VersaoDados;
            estrutura.nfe.infNfe.infAdic.infAdicId = infadicId;
            estrutura.nfe.infNfe.infAdic.infNFeId = infNFeId;
            // cfg.Ambiente decides whether the recipient name is the real customer name or the
            // fixed homologation text.
            preencheDest(ref estrutura.nfe.infNfe.dest, destId, infNFeId, pct, dbDraberix, cfg.Ambiente);

            preencheAutorizadosXML(ref estrutura.nfe.infNfe.autorizadosXml, pct);

            // Receives the whole structure because it creates infNfe.det itself. Item tax ids are
            // numbered through idImposto, which is shared by ref.
            preencheDet(ref estrutura, pct, ref idImposto, dbNfe.Db);

            preencheEmit(autenticacao, ref estrutura.nfe.infNfe.emit, emitId, infNFeId, dbDraberix);

            // Assigned before preencheIde runs, using the same value that went into the key.
            estrutura.nfe.infNfe.ide.codigoNumericoNf = sCodNumNfe;

            // The model and purpose checks below read ide after this call. If they were moved
            // above it, they would see a freshly constructed ide.
            preencheIde(autenticacao, ref estrutura.nfe.infNfe.ide, infNFeId, ideId, pct, estrutura.nfe.infNfe.id, idnota, dbDraberix, dbNfe);

            preencheInfAdic(ref estrutura.nfe.infNfe.infAdic, infNFeId, ideId, pct);

            // Purchase data is filled only for model "55". For other models, compra stays the
            // empty object allocated above.
            if (estrutura.nfe.infNfe.ide.modeloNotaFiscal == "55")
            {
                preencheCompra(ref estrutura.nfe.infNfe.compra, infNFeId, pct);
            }


            preencheFormaPGTO(ref estrutura, pct, idnota, dbNfe.Db);
            // total was not allocated above. It is passed by ref, which lets the callee assign it.
            preencheTotal(autenticacao, ref estrutura.nfe.infNfe.total, infNFeId, totalId, idnota, dbNfe, pct);
            preencheExportacao(ref estrutura, pct, idnota);

            //entrega e retirada
            if (pct.Entrega != null && pct.Entrega.Cidade.IsNotNullOrEmpty())
            {
                // Delivery is added only when pct.Entrega exists and has a city; otherwise
                // infNfe.entrega stays unset. Unlike retirada, its infNFeId is not set here and is
                // left to preencheEntrega.
                estrutura.nfe.infNfe.entrega = new DadosLocalEntrega();
                preencheEntrega(autenticacao, ref estrutura.nfe.infNfe.entrega, infNFeId, idnota, dbDraberix, dbNfe);
            }

            if (pct.Retirada != null && pct.Retirada.Cidade.IsNotNullOrEmpty())
            {
                estrutura.nfe.infNfe.retirada = new DadosLocalRetirada();
                estrutura.nfe.infNfe.retirada.infNFeId = infNFeId;
                preencheRetirada(autenticacao, ref estrutura.nfe.infNfe.retirada, infNFeId, idnota, dbDraberix, dbNfe);
            }

            if (estrutura.nfe.infNfe.ide.modeloNotaFiscal == "55")
            {
                // Transport and billing are built only for model "55". The purpose code read back
                // from ide is passed as an int.
                preencheTransp(autenticacao, ref estrutura.nfe.infNfe.transp, transpId, infNFeId, veicTranspId, idnota, dbNfe, (int)estrutura.nfe.infNfe.ide.finalidadeDaEmissao);

                preencheCobr(ref estrutura.nfe.infNfe.cobr, infNFeId, idnota, dbNfe);
            }

            // Intermediary data is filled for every model, after all other sections.
            preencheIntermediador(ref estrutura.nfe.infNfe.infIntermed, pct, infNFeId);

            // The technical-responsible block uses fixed contact values. The CNPJ passes through
            // removeCaracteres, the phone through ToNumericString, and the CSRT id and hash are
            // sent as null.
            estrutura.nfe.infNfe.infRespTec.cnpj = removeCaracteres("11.111.111/0001-11");
            estrutura.nfe.infNfe.infRespTec.contato = "Responsavel Tecnico Exemplo";
            estrutura.nfe.infNfe.infRespTec.email = "contato@fornecedor.example";
            estrutura.nfe.infNfe.infRespTec.fone = "(11) 5555-0100".ToNumericString();
            estrutura.nfe.infNfe.infRespTec.hashCSRT = null;
            estrutura.nfe.infNfe.infRespTec.idCSRT = null;
            estrutura.nfe.infNfe.infRespTec.infNfeId = infNFeId;

            return estrutura;
        }


        private void preencheDest(ref DadosDestinatarioNota dest, int destId, int infnfeId, PacoteEnvio env, DbNFekcms dbDraberix, TipoAmbiente ambiente)
        {
            // The recipient is filled only when CNPJ or CPF is non-null. When both are null, dest
            // keeps its empty fields and no address is created.
            if (env.Destinatario.Cnpj != null || env.Destinatario.Cpf != null)
            {
                // Outside production the name is replaced by the fixed homologation text; in
                // production, accents are normalized instead.
                dest.razaoSocial = ambiente == TipoAmbiente.producao ? env.Destinatario.NomeCliente.NormalizeAccentedCharacters() : "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                // CPF and CNPJ become null for UF "EX", a null source or a whitespace-only value;
                // otherwise they pass through removeCaracteres. For example, a recipient with UF
                // "EX" and a filled CNPJ still gets cnpj null.
                dest.cpf = ((env.Destinatario.UF.ToUpper() == "EX") || (env.Destinatario.Cpf == null)) ? null : env.Destinatario.Cpf.Trim() != "" ? removeCaracteres(env.Destinatario.Cpf) : null;
                dest.cnpj = ((env.Destinatario.UF.ToUpper() == "EX") || (env.Destinatario.Cnpj == null)) ? null : env.Destinatario.Cnpj.Trim() != "" ? removeCaracteres(env.Destinatario.Cnpj) : null;

                dest.destId = destId;
                dest.infNfeId = infnfeId;

                // CAMPOS DO MODELO 55 
                if (env.Nota.CodModeloDocumentoFiscal == "55")
                {
                    // IE is null for UF "EX" or when the IE reads "ISENTO" in any letter case. The
                    // IE indicator is copied as given.
                    dest.ie = (env.Destinatario.UF.ToUpper() == "EX") || (env.Destinatario.IE.ToUpper() == "ISENTO") ? null : removeCaracteres(env.Destinatario.IE);
                    dest.indIEDest = env.Destinatario.IndicadorIE;
                    // Hyphens are removed from the SUFRAMA code; a null or empty value gives null.
                    dest.inscricaoSUFRAMA = String.IsNullOrEmpty(env.Destinatario.Suframa) ? null : env.Destinatario.Suframa.Replace("-", "");

                }
                else
                {
                    // Models other than "55" always get indicator 9, and IE and SUFRAMA are left
                    // unset.
                    dest.indIEDest = 9;
                }

                // The foreign document is sent only for UF "EX"; any other UF yields null.
                dest.idEstrangeiro = env.Destinatario.UF.ToUpper() == "EX" ? env.Destinatario.DocEstrangeiro : null;
                dest.im = env.Destinatario.IM;

                //INFORMAÇÕES REMOVIDAS DO XML DEVIDO A Nota Técnica 2020.006
                dest.email = null;
                preencheEnderDest(ref dest, env, dbDraberix);
            }
        }

        private void preencheEnderDest(ref DadosDestinatarioNota dest, PacoteEnvio env, DbNFekcms dbDraberix)
        {
            dest.enderDest = new DadosEnderecoDestinatario();
            dest.enderDest.bairro = env.Destinatario.Bairro.NormalizeAccentedCharacters();
            // A missing CEP becomes "00000000". Otherwise the removeCaracteres result is
            // left-padded with zeros to 8 characters, so "1234567" becomes "01234567". Longer
            // values are not cut.
            dest.enderDest.cep = env.Destinatario.Cep.IsNotNullOrEmpty() ? removeCaracteres(env.Destinatario.Cep).ToString().PadLeft(8, '0') : "00000000";
            // UF "EX" gets the municipality code "9999999" without a lookup. Any other UF is
            // looked up by city name and UF.
            dest.enderDest.codigoMunicipio = env.Destinatario.UF.ToUpper() == "EX" ? "9999999" : dbDraberix.CapturaCodIBGEMunicipio(env.Destinatario.Cidade, env.Destinatario.UF);
            // CodBacen "0" maps to the country code "1058"; any other value is used as given.
            dest.enderDest.codigoPais = env.Destinatario.CodBacen == "0" ? "1058" : env.Destinatario.CodBacen.ToString();
            dest.enderDest.complemento = env.Destinatario.Complemento != "" ? env.Destinatario.Complemento.NormalizeAccentedCharacters() : null;
            // En dashes become hyphens. The null-conditional call keeps a complement that was
            // empty (and so set to null) as null.
            dest.enderDest.complemento = dest.enderDest.complemento?.Replace("–", "-");
            dest.enderDest.destId = dest.destId;

            var tel = removeCaracteres(env.Destinatario.Telefone);
            // A phone that is empty after cleaning becomes null. A short one is left-padded with
            // zeros to six characters, so "1234" becomes "001234".
            dest.enderDest.fone = tel.IsNullOrEmpty() ? null : tel.PadLeft(6, '0');
            dest.enderDest.logradouro = env.Destinatario.Rua.NormalizeAccentedCharacters();
            dest.enderDest.municipio = env.Destinatario.Cidade.NormalizeAccentedCharacters();
            dest.enderDest.numero = env.Destinatario.Numero.ToString();
            // An empty country name defaults to "BRASIL".
            dest.enderDest.pais = env.Destinatario.Pais == "" ? "BRASIL" : env.Destinatario.Pais;
            dest.enderDest.uf = env.Destinatario.UF;
        }

        /// <summary>
        /// Copies each entry of pct.AutorizadosXml into the structure list. A null or empty list
        /// adds nothing.
        /// </summary>
        private void preencheAutorizadosXML(ref List<DadosAutorizadosXML> envi, PacoteEnvio pct)
        {
            if (!pct.AutorizadosXml.IsNull() && pct.AutorizadosXml.Count > 0)
            {
                foreach (var item in pct.AutorizadosXml)
                {
                    var autorizado = new DadosAutorizadosXML
                    {
                        numDocumento = item.NumDocumento,
                        tipoDocumento = item.TipoDocumento
                    };

                    envi.Add(autorizado);
                }
            }
        }

        /// <summary>
        /// det is created only when there is at least one product; with none, infNfe.det stays
        /// unset. Item numbers are 1-based, so the third product gets detId and numItemNf 3.
        /// </summary>
        private void preencheDet(ref DadosEnviaNFe envi, PacoteEnvio pct, ref Impostos.Id IdImposto, Draberix.Framework.Data.DatabaseConnection dbNfe)
        {
            try
            {
                if (pct.Produto != null && pct.Produto.Count > 0)
                {
                    envi.nfe.infNfe.det = new List<DadosDet>();

                    for (int j = 0; j < pct.Produto.Count; j++)
                    {
                        int detId = (j + 1);

                        DadosDet det = new DadosDet();
                        det.detId = detId;
                        det.infNfeId = envi.nfe.enviNfeId;
                        det.numItemNf = detId;

                        bool preencheIcmsInter = false;
                        // The interstate partition flag is set when IndicadorConsumidorFinal is 1,
                        // IdentificadorLocalDestino is 2 and the recipient's IE indicator is 9.
                        // Since these inputs are note-level, every item gets the same flag.
                        if (pct.Nota.IndicadorConsumidorFinal == 1 && pct.Nota.IdentificadorLocalDestino == 2 && pct.Destinatario.IndicadorIE == 9) preencheIcmsInter = true;

                        // Taxes are filled before product data. preencheImpostos copies det.detId
                        // into det.imposto, so detId must already be set, as it is above.
                        preencheImpostos(ref det, pct.Produto[j].Tributacao, detId, ref IdImposto, pct.Nota.TipoEntradaSaida, pct.Produto[j].Tributacao.CodCfop.ToString(), pct.Emitente.Crt, preencheIcmsInter);

                        preencheProd(ref det, pct.Produto[j], detId);

                        // Returned-tax data is filled only when FinalidadeEmissao is 4.
                        if (pct.Nota.FinalidadeEmissao == 4)
                        {
                            preencheImpostoDevolucao(ref det, pct.Produto[j].ImpostoDevolucao, detId);
                        }

                        // ALTERACAO: GERAR PROD ESPECIFICO PARA VEICULO INDEPENDENTE SE FOR SAIDA OU ENTRADA da nota
                        if (pct.Produto[j].Item.ProdutoEspecifico == "V" && pct.Nota.CodModeloDocumentoFiscal == "55")
                        {
                            preencheVeiculo(ref det, pct.Produto[j].Veiculo, detId, pct.Produto[j].Item.IdProduto);
                        }
                        // Items are appended in pct.Produto order, which keeps numItemNf
                        // ascending.
                        envi.nfe.infNfe.det.Add(det);
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged to the database with the function name and message. The
                // bare throw then rethrows it with its original stack trace.
                string msg = "Função preencheDet - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe, msg);
                throw;
            }
        }

        /// <summary>
        /// Copies one item's Tributacao into an Impostos object, then lets
        /// Impostos.preencheImpostos write det.imposto. The ISS and ICMS blocks are exclusive: ISS
        /// fields are filled only when VlrIss is above zero and a service list code exists,
        /// otherwise the ICMS, IPI and II fields are filled. PIS, COFINS and totals are copied in
        /// both cases. impostoId is the item's detId.
        /// </summary>
        private void preencheImpostos(ref DadosDet det, CRUD.DADOS.Tributacao trib, int impostoId, ref Impostos.Id idImposto, string tipoES, string cfop, string crt, bool preencheIcmsInter)
        {
            Impostos imposto = new Impostos();

            imposto.cfop = cfop;
            // ISS
            if (trib.Iss.VlrIss > 0 && trib.Iss.CodListaServicos.IsNotNullOrEmpty())
            {
                imposto.issAliquota = trib.Iss.IdAliquotaIss;
                imposto.issListaServicos = trib.Iss.CodListaServicos;
                imposto.issCodigoMunicipioFatoGerador = trib.Iss.CodIbgeFatoGerador.ToInt32();
                imposto.issCodMunIncid = trib.Iss.CodIbgeIncidenciaIss.ToInt32();
                imposto.issCodPais = trib.Iss.CodBacenFatoGerador.ToInt32();
                imposto.issCodServico = trib.Iss.CodServicoMunicipio;
                imposto.issIndExigibilidade = (IndicadorExigibilidadeIss)trib.Iss.IndicadorExigibilidadeIss;
                imposto.issIndIncentivo = trib.Iss.IndicadorIncentivoIss;
                imposto.issNumProcesso = trib.Iss.NumProcessoIss;
                imposto.issVlr = trib.Iss.VlrIss;
                imposto.issVlrBC = trib.Iss.VlrBaseIss;
                imposto.issVlrDeducao = trib.Iss.VlrReducaoBcIss;
                imposto.issVlrDescCond = trib.Iss.VlrDescontoCondIss;
                imposto.issVlrDescIncond = trib.Iss.VlrDescontoIncondIss;
                imposto.issVlrISSRet = trib.Iss.VlrRetencaoIss;
                // Other ISS retentions that are zero or negative become 0.00.
                imposto.issVlrOutro = trib.Iss.VlrOutrasRetencoesIss > 0 ? trib.Iss.VlrOutrasRetencoesIss : 0.00M;
            }
            // ICMS e seus impostos
            else
            {
                // Negative origin codes are clamped to 0 before the cast to OrigemMercadoria.
                imposto.icmsOrigemMercadoria = (OrigemMercadoria)(trib.Icms.CodOrigemIcms < 0 ? 0 : trib.Icms.CodOrigemIcms);

                // REGIME SIMPLES NACONAL ICMS_101

                imposto.aliquotaCalculoCreditoSimplesNacional = trib.Icms.PercAliquotaIcmsCredito;

                imposto.icmsAliquotaSt = trib.Icms.PercAliquotaIcmsSt;
                imposto.icmsAliquota = trib.Icms.PercAliquotaIcms;

                imposto.icmsCodigoTributacaoIcmsPart = (CodigosTributacaoIcms)trib.Partilha.CodTributacao.ToInt32();

             
                imposto.icmsModalidadeBaseCalculo = (ModalidadeBaseCalculoIcms)trib.Icms.ModalidadeBcIcms.ToInt32();
                imposto.icmsModalidadeBaseCalculoSubTrib = (ModalidadeBaseCalculoIcmsSubTrib)trib.Icms.ModalidadeBcIcmsSt.ToInt32();

                imposto.icmsMotivoDesoneracao = (MotivoDesoneracaoIcms)trib.Icms.MotivoDesoneracao;
                imposto.icmsVlrDeson = trib.Icms.VlrIcmsDesonerado;
                imposto.icmsPctDeterminacaoValorBc = trib.Partilha.PercBcOperPropria;
                imposto.icmsPctMargemValorAdicionado = trib.Icms.PercMvaSt;
                imposto.icmsPctReducaoBc = trib.Icms.PercAliquotaReducaoBcIcms;
                imposto.icmsPctReducaoBcSt = trib.Icms.PercAliquotaReducaoBcIcmsSt;
                imposto.icmsUfSt = trib.Partilha.UFSt;
                imposto.icmsVlrStRetido = trib.Icms.VlrIcmsStRetido;
                imposto.icmsVlrStUf = trib.Repasse.VlrIcmsStDestino;
                imposto.icmsVlrBC = trib.Icms.VlrBaseIcms;
                imposto.icmsVlrBcStRetido = trib.Icms.VlrBaseIcmsStRetido;
                imposto.icmsVlrBcStUf = trib.Repasse.VlrBaseIcmsStDestino;
                imposto.icmsVlr = trib.Icms.VlrIcms;
                imposto.icmsVlrSt = trib.Icms.VlrIcmsSt;
                imposto.icmsVlrBcSt = trib.Icms.VlrBaseIcmsSt;

                // An ICMS code of "0" becomes "00"; other codes keep their string form, so 40
                // stays "40".
                imposto.icmsSitTrib = trib.Icms.CodTributacao.ToString() == "0" ? "00" : trib.Icms.CodTributacao.ToString();
                imposto.icmsSNVlrCredito = trib.Icms.VlrIcmsCredito;
                imposto.tributadoUnd = trib.TributadoUnidade;

                //ICMS Diferimento

                imposto.icmsPercAliqDiferimento = trib.Icms.PercAliquotaDiferimento;
                imposto.icmsVlrDiferimento = trib.Icms.VlrIcmsDiferido;
                imposto.icmsVlrOperacaoDiferimento = trib.Icms.VlrIcmsOperacao;

                imposto.icmsVlrBCUFDestinatario = trib.Icms.VlrBCUFDestinatario;
                
                // ICMS Interestadual - Inscritos ou não
                imposto.icmsPercICMSIterstadual = trib.Icms.PercICMSIterstadual;
                imposto.icmsPercICMSDest = trib.Icms.PercICMSDest;
                imposto.icmsPercICMSIterstadualPartilha = trib.Icms.PercICMSIterstadualPartilha;
                imposto.vlrFCPUFDestinatario = trib.Icms.VlrFCPUFDestinatario;
                imposto.icmsVlrICMSUFDestinataria = trib.Icms.VlrICMSUFDestinataria;
                imposto.icmsVlrICMSUFRemetente = trib.Icms.VlrICMSUFRemetente;

                //FCP
                imposto.percFCP = trib.Icms.PercFCP;
                imposto.valorFCP = trib.Icms.ValorFCP;

                //ST
                imposto.percFCPST = trib.Icms.PercFCPST;
                imposto.valorBaseCalculoFCPST = trib.Icms.ValorBaseCalculoFCPST;
                imposto.valorFCPST = trib.Icms.ValorFCPST;

                //DIFAL
                imposto.valorBaseCalculoFCP = trib.Icms.ValorBaseCalculoFCP;

                //SUBSTITUICAO
                imposto.percST = trib.Icms.PercST;
                // The substitute ICMS value is always sent as 0, whatever trib holds.
                imposto.vlrICMSSubstituto = 0;
                imposto.valorBaseCalculoFCPSTRet = trib.Icms.ValorBaseCalculoFCPSTRet;
                        imposto.percFCPSTRet = trib.Icms.PercFCPSTRet;
                        imposto.valorFCPSTRet = trib.Icms.ValorFCPSTRet;

                // An empty IPI framing code defaults to "999".
                imposto.ipiCodEnquadramentoLegal = String.IsNullOrEmpty(trib.Ipi.CodEnquadramentoIpi) ? "999" : trib.Ipi.CodEnquadramentoIpi;
                imposto.ipiCodigoSituacaoTributaria = (CodigoSituacaoTributariaIpi)trib.Ipi.CodCstIpi.ToInt32();
                imposto.ipiCodSeloControle = trib.Ipi.CodSeloControleIpi;
                imposto.ipiQtdeSeloControle = trib.Ipi.QtdeSeloControleIpi.ToString();
                imposto.ipiVlr = trib.Ipi.VlrIpi;
                imposto.vlrIpiDevolucao = trib.Ipi.VIPIDEVOL.ToDecimal();

                imposto.iiVlrBC = trib.II.VlrBaseII;
                imposto.iiVlrDespesasAduaneiras = trib.II.VlrDespAduaneiras;
                imposto.iiVlrIOF = trib.II.VlrIof;
                imposto.iiVlr = trib.II.VlrII;
            }

            // PIS
            imposto.pisCodigoSituacaoTributaria = trib.Pis.CodCst;
            imposto.pisVlrBC = trib.Pis.VlrBase;
            imposto.pisAliquota = trib.Pis.PercAliquota;
            imposto.pisVlr = trib.Pis.Vlr;
            imposto.pisQtdeVendida = trib.Pis.QtdeUnidPadrao;
            imposto.pisAliquotaVlr = trib.Pis.VlrSt;

            // COFINS
            imposto.cofinsCodigoSituacaoTributaria = trib.Cofins.CodCst;
            imposto.cofinsVlrBC = trib.Cofins.VlrBase;
            imposto.cofinsAliquota = trib.Cofins.PercAliquota;
            imposto.cofinsVlr = trib.Cofins.Vlr;
            imposto.cofinsQtdeVendida = trib.Cofins.QtdeUnidPadrao;
            imposto.cofinsAliquotaVlr = trib.Cofins.VlrSt;

            // Valor dos Tributos
            imposto.vlrTotTributos = trib.VlrTotalTributos;

            // estorno de ipi na devolução
            imposto.percDevolucao = trib.PercDevolucao;
            // Replaces the value taken from trib.Ipi.VIPIDEVOL in the ICMS block. This is the
            // value Impostos.preencheImpostos receives.
            imposto.vlrIpiDevolucao = trib.VlrIpiDevolucao;

            // det.imposto must be non-null after this call, because the next two lines dereference
            // it to set its ids.
            imposto.preencheImpostos(ref det, ref idImposto, crt, preencheIcmsInter);
            det.imposto.impostoId = impostoId;
            det.imposto.detId = det.detId;
        }
    }
}

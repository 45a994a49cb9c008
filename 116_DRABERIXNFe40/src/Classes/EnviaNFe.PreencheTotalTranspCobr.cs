/*
 * Fills the NFe 4.0 submission structures from the per-company NFe database and the PacoteEnvio
 * package. It covers referenced ECF coupons and prior invoices, additional info, purchase data,
 * ICMS and ISSQN totals, payment methods, transport, billing, intermediary and export, plus a GTIN
 * check and a listing of access keys. Most fillers open a record bean keyed by the note id through
 * dbNfe.Adb/Sa and copy its Tab fields into a structure passed by ref. Amounts are formatted with
 * "0.00" and any comma is replaced by a dot, so output is dot-decimal under any culture.
 * preencheTotal and preencheTransp call their sub-fillers in a fixed order, and those sub-fillers
 * copy ids already set on the parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using DRABERIX.NFe2;
using DRABERIX.NFe40;
using Draberix.Serialization;
using DRABERIX.NFe40.Classes.Estrutura;
using Draberix.Sql_Assistant;
using DRABERIX.NFe40.Classes.CRUD;
using DRABERIX.NFe40.Classes.Enumerados;
using DRABERIX.NFe40.Classes.CRUD.DADOS;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using static Draberix.Functions.Utils;

using DbNFe = DRABERIX.NFe40.Classes.CRUD.DbNFe;
using GlobalNfe = DRABERIX.NFe40.Classes.CRUD.GlobalNfe;
using DbNFekcms = DRABERIX.NFe40.Classes.CRUD.DbNFekcms;

namespace DRABERIX.NFe40.Classes
{
    public partial class EnviaNFe
    {
        #region Funções para preencher dados

        /// <summary>
        /// Builds nfref.refEcf from the coupon record of note idNota and links it to its parent by
        /// copying nfref.nfRefId, so that id must be set before the call. The modalidade is always
        /// the fixed value below, and the COO and ECF numbers are converted to int from the stored
        /// fields.
        /// </summary>
        private void preencheRefECF(string autenticacao, ref DadosNFref nfref, int idNota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            bsREFECF nfCupom = new bsREFECF(dbNfe.Adb, dbNfe.Sa);
            nfCupom.Open(idNota);

            nfref.refEcf = new DadosRefECF();
            nfref.refEcf.modalidade = "2D";
            nfref.refEcf.nfRefId = nfref.nfRefId;
            nfref.refEcf.numCOO = nfCupom.Tab.NRCOO.ToInt32();
            nfref.refEcf.numECF = nfCupom.Tab.NRECF.ToInt32();
        }

        /// <summary>
        /// Builds nfref.refNf for a referenced invoice. Year-month, UF, model, number and series
        /// come from the REFNF row of the note. The CNPJ comes from the company record found by the
        /// authentication string in the Draberix database, so the referenced invoice carries the
        /// emitting company's CNPJ.
        /// </summary>
        private void preencheRefNF(string autenticacao, ref DadosNFref nfref, int idNota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            bsREFNF nf = new bsREFNF(dbNfe.Adb, dbNfe.Sa);
            nf.Open(idNota);

            bsCDEMPRESAS ce = new bsCDEMPRESAS(dbDraberix.Adb, dbDraberix.Sa);
            // This lookup is keyed by autenticacao, not by the note id, and runs against
            // dbDraberix rather than the per-company NFe database.
            ce.Open(autenticacao);

            nfref.refNf = new DadosRefNF();
            nfref.refNf.AAMM = nf.Tab.AAMM;
            nfref.refNf.cnpj = removeCaracteres(ce.Tab.CNPJ);
            nfref.refNf.codUf = nf.Tab.UF;
            nfref.refNf.modelo = nf.Tab.MODELO;
            nfref.refNf.nfRefId = nfref.nfRefId;
            nfref.refNf.numNotaFiscal = nf.Tab.NRNOTA;
            nfref.refNf.serie = nf.Tab.SERIE;
        }

        /// <summary>
        /// infAdicId takes the ide id passed in, and infNFeId ties the group to its invoice. When
        /// pct.Nota.Info is null only these ids are set, and the text fields keep whatever they
        /// held before.
        /// </summary>
        private void preencheInfAdic(ref DadosInformacoesAdicionais infAdic, int infnfeId, int ideId, PacoteEnvio pct)
        {
            //Preenche infAdic
            infAdic.infAdicId = ideId;
            infAdic.infNFeId = infnfeId;
            if (pct.Nota.Info != null)
            {
                infAdic.infoAdicionaisInteresseFisico = null;
                // A null or empty InfoComplementar becomes "", so normalization and Replace are
                // only called on real text. Otherwise accents are normalized first, then the fixed
                // Portaria CAT sentence is cut out, and removeCaracteres is applied last.
                string ic = (pct.Nota.Info.InfoComplementar.IsNullOrEmpty()) ? "" : pct.Nota.Info.InfoComplementar.NormalizeAccentedCharacters().Replace("Emitida nos termos da Portaria CAT nº – / 2015", "");
                infAdic.infoComplementares = removeCaracteres(ic);
            }
        }

        /// <summary>
        /// Copies contract, order and public purchase commitment from pct.Compra, turning null or
        /// empty strings into null so that empty values are stored as null rather than as "".
        /// pct.Compra itself must not be null.
        /// </summary>
        private void preencheCompra(ref DadosCompra compra, int infNfeId, PacoteEnvio pct)
        {
            //Preenche compra
            compra.infNfeId = infNfeId;
            compra.informacaoContrato = pct.Compra.Contrato.IsNullOrEmpty() ? null : pct.Compra.Contrato;
            compra.informacaoPedido = pct.Compra.Pedido.IsNullOrEmpty() ? null : pct.Compra.Pedido;
            compra.notaEmpenhoComprasPublicas = pct.Compra.NotaEmpenho.IsNullOrEmpty() ? null : pct.Compra.NotaEmpenho;
        }

        /// <summary>
        /// Replaces whatever total held with a new instance. totalId is assigned before both
        /// sub-fillers run because each of them copies total.totalId into its child group.
        /// </summary>
        private void preencheTotal(string autenticacao, ref DadosTotalNota total, int infnfeId, int totalId, int idNota, DbNFe dbNfe, PacoteEnvio pct)
        {
            total = new DadosTotalNota();
            total.infNFeId = infnfeId;
            total.totalId = totalId;
            preencheIcmsTotal(autenticacao, ref total, idNota, dbNfe, pct);
            preencheIssqn(autenticacao, ref total, idNota, dbNfe);
        }

        /// <summary>
        /// Most totals come from the TOTAL row of the note, while the interstate ICMS and FCP
        /// amounts come from pct.Total. Each amount follows the same rule: a positive value is
        /// formatted "0.00" with any comma turned into a dot, and zero or a negative value gives
        /// "0.00". For example, 1234.5 under a comma culture formats as "1234,50" and becomes
        /// "1234.50", while -3 becomes "0.00". The "0.00" format has no group separator, so the
        /// only comma replaced is the decimal one.
        /// </summary>
        private void preencheIcmsTotal(string autenticacao, ref DadosTotalNota total, int idNota, DbNFe dbNfe, PacoteEnvio pct)
        {
            bsTOTAL nTot = new bsTOTAL(dbNfe.Adb, dbNfe.Sa);
            nTot.Open(idNota);

            total.icmsTotal = new DadosIcmsTotal();
            total.icmsTotal.totalId = total.totalId;
            total.icmsTotal.vlrBaseCalculoIcms = nTot.Tab.BASEICMS > 0 ? nTot.Tab.BASEICMS.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrBaseCalculoIcmsST = nTot.Tab.BASEST > 0 ? nTot.Tab.BASEST.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalDesconto = nTot.Tab.VLRDESCONTO > 0 ? nTot.Tab.VLRDESCONTO.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalFrete = nTot.Tab.VLRFRETE > 0 ? nTot.Tab.VLRFRETE.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalIcms = nTot.Tab.VLRICMS > 0 ? nTot.Tab.VLRICMS.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalIcmsST = nTot.Tab.VLRST > 0 ? nTot.Tab.VLRST.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalIpi = nTot.Tab.VLRIPI > 0 ? nTot.Tab.VLRIPI.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalIpiDevol = nTot.Tab.VLRIPIDEVOL > 0 ? nTot.Tab.VLRIPIDEVOL.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalNf = nTot.Tab.VLRTOTAL > 0 ? nTot.Tab.VLRTOTAL.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalOutrasDespesasAcessorias = nTot.Tab.VLROUTRASDESP > 0 ? nTot.Tab.VLROUTRASDESP.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalProdutosServicos = nTot.Tab.VLRPRODUTOSERVICO > 0 ? nTot.Tab.VLRPRODUTOSERVICO.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalPis = nTot.Tab.VLRPIS > 0 ? nTot.Tab.VLRPIS.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalII = nTot.Tab.VLRII > 0 ? nTot.Tab.VLRII.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalSeguro = nTot.Tab.VLRSEGURO > 0 ? nTot.Tab.VLRSEGURO.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalCofins = nTot.Tab.VLRCOFINS > 0 ? nTot.Tab.VLRCOFINS.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrTotalTributos = nTot.Tab.VLRTOTIMPOSTO > 0 ? nTot.Tab.VLRTOTIMPOSTO.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrIcmsDesonerado = nTot.Tab.VLRICMSDESON > 0 ? nTot.Tab.VLRICMSDESON.ToString("0.00").Replace(",", ".") : "0.00";
            /*
             * Informação do ICMS Interestadual
             * vlrICMSUFDestinatario = Valor de ICMS para UF do destinatário
             * vlrICMSUFRemetente = Valor de ICMS devido à UF de origem.
             * vlrFCPUFDest = Valor do ICMS devido à UF de destino do Fundo de
             * Combate à Pobreza.
             */
            total.icmsTotal.vlrICMSUFDestinatario = pct.Total.VlrICMSUFDestinatario > 0 ? pct.Total.VlrICMSUFDestinatario.ToString("0.00").Replace(",", ".") : "0.00";
            // These three interstate amounts are read from the package, not from the database row
            // opened above.
            total.icmsTotal.vlrICMSUFRemetente = pct.Total.VlrICMSUFRemetente > 0 ? pct.Total.VlrICMSUFRemetente.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrFCPUFDest = pct.Total.VlrFCPUFDest > 0 ? pct.Total.VlrFCPUFDest.ToString("0.00").Replace(",", ".") : "0.00";
            /*
             * Informações do Fundo de Combate à Pobreza
             * VlrFCP = total de FCP
             * VlrFCPST = Total de FCP com ICMS ST
             * VlrFCPSTRet = Total de FCP com ICMS ST retido anteriormente
             */
            total.icmsTotal.vlrFCP = pct.Total.VlrFCP > 0 ? pct.Total.VlrFCP.ToString("0.00").Replace(",", ".") : "0.00";
            // The FCP figures likewise come from pct.Total, so the caller must have filled them in
            // the package beforehand.
            total.icmsTotal.vlrFCPST = pct.Total.VlrFCPST > 0 ? pct.Total.VlrFCPST.ToString("0.00").Replace(",", ".") : "0.00";
            total.icmsTotal.vlrFCPSTRet = pct.Total.VlrFCPSTRet > 0 ? pct.Total.VlrFCPSTRet.ToString("0.00").Replace(",", ".") : "0.00";
        }

        private void preencheIssqn(string autenticacao, ref DadosTotalNota total, int idNota, DbNFe dbNfe)
        {
            // Opens the same TOTAL row of the note again, through its own bean instance.
            bsTOTAL nTot = new bsTOTAL(dbNfe.Adb, dbNfe.Sa);
            nTot.Open(idNota);

            total.issqnTotal = new DadosISSQNTOT();
            total.issqnTotal.totalId = total.totalId;
            // Any comma from the current culture is turned into a dot in these ISSQN amounts, and
            // zero or negative amounts become "0" rather than "0.00".
            total.issqnTotal.vlrBaseCalculo = nTot.Tab.BASEISS > 0 ? nTot.Tab.BASEISS.ToString("0.00").Replace(",", ".") : "0";
            total.issqnTotal.vlrIss = nTot.Tab.VLRISS > 0 ? nTot.Tab.VLRISS.ToString("0.00").Replace(",", ".") : "0";
            total.issqnTotal.vlrServico = nTot.Tab.VLRSERVICO > 0 ? nTot.Tab.VLRSERVICO.ToString("0.00").Replace(",", ".") : "0";
        }

        /// <summary>
        /// Builds the payment group on envi.nfe.infNfe, with fPgtoId 1 and infNFeId taken from
        /// enviNfeId. It produces either a single no-payment entry or one entry per package
        /// payment, numbered by detPagId from 1 to n. Any exception, including a null envi.nfe or
        /// infNfe, is written to dbNfe through GravaLogDb and not rethrown. The caller therefore
        /// continues with whatever entries had been added before the failure.
        /// </summary>
        private void preencheFormaPGTO(ref DadosEnviaNFe envi, PacoteEnvio pct, int idnota, DatabaseConnection dbNfe)
        {
            try
            {
                envi.nfe.infNfe.pgtos = new DadosPagamento();
                envi.nfe.infNfe.pgtos.dadosFormaPagamento = new List<DadosFormaPagamento>();
                envi.nfe.infNfe.pgtos.infNFeId = envi.nfe.enviNfeId;
                envi.nfe.infNfe.pgtos.fPgtoId = 1;

                //Para essas finalidades de emissão, ou quando não existam formas de pagamento definidas,
                //a nota é indicada como sem pagamento (90).
                int qtde = pct.FormasPagto?.FormaPgto?.Count ?? 0;
                // The finality test comes before the count, so a purchase, return or adjustment
                // note ignores package payments. For example, a return carrying two payments still
                // gets a single entry with code "90" and value "0.00".
                if (pct.Nota.FinalidadeEmissao == (int)EntradaSaida.compra
                    || pct.Nota.FinalidadeEmissao == (int)EntradaSaida.devolucao
                    || pct.Nota.FinalidadeEmissao == (int)EntradaSaida.ajuste
                    || qtde == 0)
                {
                    DadosFormaPagamento formaPGTO = new DadosFormaPagamento();

                    formaPGTO.detPagId = 1;
                    formaPGTO.fPgtoId = 1;
                    formaPGTO.fPgto = "90";
                    formaPGTO.vlrPgto = "0.00";
                    // The no-payment entry still receives an empty DadosCartoes, just as every
                    // entry built by auxPreencheFormaPGTO does.
                    formaPGTO.dadosCartoes = new DadosCartoes();
                    envi.nfe.infNfe.pgtos.dadosFormaPagamento.Add(formaPGTO);

                    // Returning here skips the loop, so this branch always leaves exactly one
                    // entry.
                    return;
                }

                for (int i = 0; i < qtde; i++)
                {
                    // detPagId is 1-based (i = 0 gives 1), and the same id is passed on so that
                    // card data carries the number of its own payment entry.
                    int detPagID = (i + 1) ;

                    DadosFormaPagamento formaPGTO = new DadosFormaPagamento();
                    formaPGTO.detPagId = detPagID;
                    formaPGTO.fPgtoId = 1;
                    auxPreencheFormaPGTO(ref formaPGTO, pct.FormasPagto.FormaPgto[i], detPagID);
                    envi.nfe.infNfe.pgtos.dadosFormaPagamento.Add(formaPGTO);
                }
            }
            catch (Exception ex)
            {
                String erro = "Função preencheFormaPGTO - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe, erro);
            }
        }

        /// <summary>
        /// Copies the payment code and amount. A positive amount becomes a dot-decimal "0.00"
        /// string, while zero or a negative amount becomes null, unlike the totals, which fall back
        /// to "0.00". Codes are compared as two-character strings, so "3" would not match "03".
        /// Codes other than the card codes and "99" keep an empty DadosCartoes and get no
        /// description.
        /// </summary>
        private void auxPreencheFormaPGTO(ref DadosFormaPagamento formaPGTO, FormaPgto env, int id)
        {
            formaPGTO.fPgto = env.CodFormapgto;
            formaPGTO.vlrPgto = env.VlrFormapgto > 0.00m ? env.VlrFormapgto.ToString("0.00").Replace(",", ".") : null;

            formaPGTO.dadosCartoes = new DadosCartoes();

            //Caso o formaPGTO tenha sido definida como cartão de debito (4) ou cartão de crédito(3).
            if (formaPGTO.fPgto == "03" || formaPGTO.fPgto == "04")
            {
                // The card block repeats the payment's detPagId so it can be matched to its entry.
                formaPGTO.dadosCartoes.detPagId = id;
                formaPGTO.dadosCartoes.tipoIntegracao = env.TipoIntegracao;
                formaPGTO.dadosCartoes.bandeiraCartao = env.CodBandeira;
                formaPGTO.dadosCartoes.cnpjCredenciadora = env.CnpjCredenciadora;
                formaPGTO.dadosCartoes.numeroAutorizacao = env.NumeroAutorizacao;
            }
            else if (formaPGTO.fPgto == "99")//Caso o formaPGTO tenha sido definido como outros(99).
            {
                // An empty description for code "99" is replaced by the fixed text "99-Outros".
                formaPGTO.descPgto = env.DescrFormapgto.IsNullOrEmpty() ? "99-Outros" : env.DescrFormapgto;
            }
        }

        /// <summary>
        /// Opens the TRANSPORTADORA row of the note and picks the freight mode. A return note
        /// always uses porContaEmitente, whatever MODAL_FRETE holds. Otherwise "9" maps to
        /// semFrete, "1" to porContaDestinatarioRemetente, "0" to porContaEmitente and "2" to
        /// porContaTerceiros. Any other value, including null or empty, keeps the default set
        /// below.
        /// </summary>
        private void preencheTransp(string autenticacao, ref DadosTransp transp, int transpId, int infnfeId, int volId, int idNota, DbNFe dbNfe, int finEmissao)
        {
            bsTRANSPORTADORA nTrans = new bsTRANSPORTADORA(dbNfe.Adb, dbNfe.Sa);
            nTrans.Open(idNota);

            //Mod Frete
            ModalidadeFrete modFrete = ModalidadeFrete.porContaDestinatarioRemetente;
            //Quando se tratar de uma Nota Fiscal de Devolução, o Modalidade do Frete deve ser Contratação do Frete por conta do Emitente.
            if (finEmissao == (int)EntradaSaida.devolucao)
            {
                modFrete = ModalidadeFrete.porContaEmitente;
            }
            else
            {
                if (nTrans.Tab.MODAL_FRETE == "9")
                {
                    modFrete = ModalidadeFrete.semFrete;
                }
                else if (nTrans.Tab.MODAL_FRETE == "1")
                {
                    modFrete = ModalidadeFrete.porContaDestinatarioRemetente;
                }
                else if (nTrans.Tab.MODAL_FRETE == "0")
                {
                    modFrete = ModalidadeFrete.porContaEmitente;
                }
                else if (nTrans.Tab.MODAL_FRETE == "2")
                {
                    modFrete = ModalidadeFrete.porContaTerceiros;
                }
            }
            // transpId has to be set before the sub-fillers below run, because each of them copies
            // transp.transpId into the object it creates.
            transp.transpId = transpId;
            transp.infNFeId = infnfeId;
            transp.modalidadeFrete = modFrete;

            // When no transporter data exists, this call leaves transp.transportadora null; the
            // bool it returns is not used here.
            preencheTransportadora(autenticacao, ref transp, nTrans.Tab);
            preencheVeicTransp(autenticacao, ref transp, nTrans.Tab);
            // Trailers come from a separate REBOQUES query by note id, not from the nTrans.Tab row
            // shared by the other sub-fillers.
            preencheReboquesTransp(autenticacao, ref transp, idNota, dbNfe);
            preencheVolume(autenticacao, ref transp, volId, nTrans.Tab);
            transp.identifBalsa = removeCaracteres(nTrans.Tab.BALSA);
            transp.identifVagao = removeCaracteres(nTrans.Tab.VAGAO);
        }

        /// <summary>
        /// Every empty field becomes null. When cnpj, cpf, address, municipality, name and uf are
        /// all empty, the transporter object is dropped and false is returned. IE is left out of
        /// that check, so a row with only IE filled still yields null and false.
        /// </summary>
        private bool preencheTransportadora(string autenticacao, ref DadosTransp transp, TRANSPORTADORA dadosTrans)
        {
            bool existeTrans = true;

            transp.transportadora = new DadosTransportadora();
            transp.transportadora.transpId = transp.transpId;
            //Como existe a possibilidade de termos CPF ou CNPJ, precisamos associa-los a uma variavel para tratar em seguida
            string cnpj = removeCaracteres(dadosTrans.CNPJ);
            string cpf = removeCaracteres(dadosTrans.CPF);

            transp.transportadora.cnpj = cnpj.IsNullOrEmpty() ? null : cnpj;
            transp.transportadora.cpf = cpf.IsNullOrEmpty() ? null : cpf;
            transp.transportadora.enderecoCompleto = dadosTrans.ENDERECO.IsNullOrEmpty() ? null : dadosTrans.ENDERECO.NormalizeAccentedCharacters();
            //Inscrição da empresa precisa ser armazenada como string
            transp.transportadora.ie = removeCaracteres(dadosTrans.IE).IsNullOrEmpty() ? null : removeCaracteres(dadosTrans.IE);
            transp.transportadora.municipio = dadosTrans.MUNICIPIO.IsNullOrEmpty() ? null : dadosTrans.MUNICIPIO.NormalizeAccentedCharacters();
            transp.transportadora.nome = dadosTrans.RAZAOSOCIAL.IsNullOrEmpty() ? null : dadosTrans.RAZAOSOCIAL.NormalizeAccentedCharacters();
            transp.transportadora.uf = dadosTrans.UF.IsNullOrEmpty() ? null : dadosTrans.UF;

            if (transp.transportadora.cnpj.IsNullOrEmpty()
                && transp.transportadora.cpf.IsNullOrEmpty()
                && transp.transportadora.enderecoCompleto.IsNullOrEmpty()
                && transp.transportadora.municipio.IsNullOrEmpty()
                && transp.transportadora.nome.IsNullOrEmpty()
                && transp.transportadora.uf.IsNullOrEmpty()) { existeTrans = false; transp.transportadora = null; }

            return existeTrans;
        }

        /// <summary>
        /// The vehicle object is always created, even when no vehicle data exists. The plate goes
        /// through removeCaracteres with no null mapping. Only an exact "" RNTC becomes null, so a
        /// null RNTC is passed on to removeCaracteres, and an empty UF becomes null.
        /// </summary>
        private void preencheVeicTransp(string autenticacao, ref DadosTransp transp, TRANSPORTADORA dadosTrans)
        {
            transp.veicTransp = new DadosVeicTransporte();
            transp.veicTransp.transpId = transp.transpId;
            transp.veicTransp.placa = removeCaracteres(dadosTrans.PLACA_VEICULO);
            transp.veicTransp.registroNacionalTransportadorCarga = dadosTrans.RNTC_VEICULO == "" ? null : removeCaracteres(dadosTrans.RNTC_VEICULO);
            transp.veicTransp.uf = dadosTrans.UF_VEICULO.IsNullOrEmpty() ? null : dadosTrans.UF_VEICULO;
        }

        /// <summary>
        /// Resets the trailer list and adds one DadosReboque per REBOQUE row of the note, in the
        /// order reboque.Tab yields them. A note without trailers ends with an empty list, not
        /// null, and UF is copied unchanged.
        /// </summary>
        private void preencheReboquesTransp(string autenticacao, ref DadosTransp transp, int idNota, DbNFe dbNfe)
        {
            transp.reboque = new List<DadosReboque>();
            bsREBOQUES reboque = new bsREBOQUES(dbNfe.Adb, dbNfe.Sa);
            reboque.Open(idNota);
            foreach (REBOQUE trp in reboque.Tab)
            {
                DadosReboque novoRebo = new DadosReboque();
                novoRebo.transpId = transp.transpId;
                novoRebo.placa = removeCaracteres(trp.PLACA);
                novoRebo.registroNacionalTransportadorCarga = trp.RNTC == "" ? null : removeCaracteres(trp.RNTC);
                novoRebo.uf = trp.UF;
                transp.reboque.Add(novoRebo);
            }
        }

        /// <summary>
        /// Species and brand are accent-normalized or set to null, and the numbering becomes null
        /// only when it is exactly "". Weights use three decimals with a dot: 1.5 gives "1.500",
        /// and zero or a negative weight gives "0". The quantity is padded to seven digits, so 12
        /// gives "0000012".
        /// </summary>
        private void preencheVolume(string autenticacao, ref DadosTransp transp, int volId, TRANSPORTADORA dadosTrans)
        {
            transp.volumes = new DadosVolumes();
            transp.volumes.volId = volId;
            transp.volumes.transpId = transp.transpId;
            transp.volumes.especie = dadosTrans.ESPECIE_VOLUMES.IsNotNullOrEmpty() ? dadosTrans.ESPECIE_VOLUMES.NormalizeAccentedCharacters() : null;
            transp.volumes.marca = dadosTrans.MARCA_VOLUMES.IsNotNullOrEmpty() ? dadosTrans.MARCA_VOLUMES.NormalizeAccentedCharacters() : null;
            transp.volumes.numeracaoVolumes = dadosTrans.NUM_VOLUMES != "" ? dadosTrans.NUM_VOLUMES : null;
            transp.volumes.pesoBruto = dadosTrans.PESOBRUTO > 0 ? dadosTrans.PESOBRUTO.ToString("0.000").Replace(",", ".") : "0";
            transp.volumes.pesoLiquido = dadosTrans.PESOLIQUIDO > 0 ? dadosTrans.PESOLIQUIDO.ToString("0.000").Replace(",", ".") : "0";
            transp.volumes.quantidadeVolumes = dadosTrans.QTDE_VOLUMES > 0 ? dadosTrans.QTDE_VOLUMES.ToString("0000000").Replace(",", ".") : "0";
        }

        /// <summary>
        /// Billing always uses cobrId 1. The invoice comes from the FATURA row when it has a
        /// number, and the installments come from every DUPLICATA row of the note. cobr is only
        /// replaced when an invoice exists or can be built from installments; otherwise it keeps
        /// the value the caller passed in.
        /// </summary>
        private void preencheCobr(ref DadosCobranca cobr, int infnfeId, int idnota, DbNFe dbNfe)
        {
            int cobrId = 1;

            DadosFatura fatura = null;
            List<DadosDuplicatas> duplicatas = null;

            bsFATURA faturaBean = new bsFATURA(dbNfe.Adb, dbNfe.Sa);
            faturaBean.Open(idnota);
            if (!String.IsNullOrEmpty(faturaBean.Tab.NRFATURA))
            {
                fatura = new DadosFatura();
                fatura.cobrId = cobrId;
                fatura.numFatura = faturaBean.Tab.NRFATURA;
                fatura.vlrDesconto = faturaBean.Tab.VLRDESCONTO.ToString("0.00").Replace(",", ".");
                fatura.vlrLiquido = faturaBean.Tab.VLRLIQUIDO.ToString("0.00").Replace(",", ".");
                fatura.vlrOgirinal = faturaBean.Tab.VLRORIGINAL.ToString("0.00").Replace(",", ".");
            }

            bsDUPLICATA dupBean = new bsDUPLICATA(dbNfe.Adb, dbNfe.Sa);

            // No ORDER BY is given, so the database's row order decides which installment numDup
            // comes from and the order of the list.
            DataSet data = dbNfe.Db.GetDataSet("SELECT IDDUPLICATA FROM DUPLICATA WHERE IDNOTA = " + idnota.ToString());
            if (data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
            {
                duplicatas = new List<DadosDuplicatas>();
                decimal vlrDup = 0;
                string numDup = "";
                for (int i = 0; i < data.Tables[0].Rows.Count; i++)
                {
                    dupBean.Open(data.GetRowCell<int>(i, "IDDUPLICATA"));

                    DadosDuplicatas duplicata = new DadosDuplicatas();
                    duplicata.cobrId = cobrId;
                    // The due date is written as year-month-day, for example "2024-03-05".
                    duplicata.dtVencimento = dupBean.Tab.DTVENCIMENTO.ToString("yyyy-MM-dd");
                    if (i == 0)
                    {
                        numDup = dupBean.Tab.NRDUPLICATA;
                    }

                    // Keeps the part after the first '/', parses it as an int and pads it to three
                    // digits, so "1234/2" gives "002". Without a '/', IndexOf returns -1, the
                    // substring starts at 0, and "5" gives "005".
                    duplicata.numDuplicatas = dupBean.Tab.NRDUPLICATA.Substring(dupBean.Tab.NRDUPLICATA.IndexOf('/') + 1).ToInt32().ToString("000");
                    duplicata.vlrDuplicata = dupBean.Tab.VLRDUPLICATA.ToString("0.00").Replace(",", ".");
                    // The running sum is only used when the invoice has to be built from the
                    // installments below.
                    vlrDup += dupBean.Tab.VLRDUPLICATA;
                    duplicatas.Add(duplicata);
                }

                // An invoice is built only when FATURA had no number. It takes the first
                // installment's full number, a discount of "0.00", and the sum of the installments
                // as both original and net value. For example, 100.00 and 50.50 give "150.50" for
                // both.
                if (fatura == null)
                {
                    fatura = new DadosFatura();
                    fatura.cobrId = cobrId;
                    fatura.numFatura = numDup;
                    fatura.vlrDesconto = "0.00";
                    fatura.vlrOgirinal = vlrDup.ToString("0.00").Replace(",", ".");
                    fatura.vlrLiquido = fatura.vlrOgirinal;
                }
            }
            if (fatura != null)
            {
                cobr = new DadosCobranca();
                cobr.cobrId = cobrId;
                cobr.infNfeId = infnfeId;
                cobr.fatura = fatura;
                cobr.duplicatas = duplicatas;
            }
        }

        private void preencheIntermediador(ref DadosIntermediador intermed, PacoteEnvio pct, int infnfeId)
        {
            // Only presence indicators above the presencial value get an intermediary; otherwise
            // intermed keeps the value the caller passed in. A null intermediary CNPJ stays null
            // because of the ?. operator.
            if (pct.Nota.IndicadorPresenca > (int)IndicadorPresencaConsumidor.presencial)
            {
                intermed = new DadosIntermediador();
                intermed.infNfeId = infnfeId;
                intermed.cnpjIntermed = pct.Nota.CnpjIntermediador?.ToNumericString();
                intermed.idCadIntTran = pct.Nota.IdentificadorIntermediador;
            }
        }

        private void preencheExportacao(ref DadosEnviaNFe envi, PacoteEnvio pct, int idnota)
        {
            // Export data is attached only when the package has an export block with a non-empty
            // departure UF; otherwise infNfe.exporta is left untouched.
            if (!pct.Exportacao.IsNull() && pct.Exportacao.UfSaida.IsNotNullOrEmpty())
            {
                DadosExporta exporta = new DadosExporta();
                exporta.infNFeId = envi.nfe.enviNfeId;
                exporta.localDespacho = pct.Exportacao.LocalDespacho;
                exporta.localEmbarque = pct.Exportacao.LocalSaida;
                exporta.ufEmbarque = pct.Exportacao.UfSaida;
                envi.nfe.infNfe.exporta = exporta;
            }
        }

        private String setaCodBarra(String codBarra)
        {
            // The code is returned unchanged only when its length is 8, 12, 13 or 14, it starts
            // with one of the two fixed prefixes, and its last digit equals the GS1 check digit
            // computed over the rest. Every other code, such as a 10-digit one, gives "SEM GTIN".
            // A null codBarra throws on Length.
            if (codBarra.Length == 8 || codBarra.Length == 12 || codBarra.Length == 13 || codBarra.Length == 14)
            {
                string prefixo = codBarra.Substring(0, 3);
                if (prefixo == "789" || prefixo == "790")
                {
                    string gtinSemDigito = codBarra.Substring(0, codBarra.Length - 1);
                    string digitoOriginal = codBarra.Substring(codBarra.Length - 1, 1);
                    string digitoGerado = CodBarra.getDigitoVerificadorGS1(gtinSemDigito);
                    if (digitoOriginal == digitoGerado)
                        return codBarra;
                }
            }

            return "SEM GTIN";
        }

        #endregion

        /// <summary>
        /// Retorna todas as chaves de acesso das notas
        /// </summary>
        /// <param name="autenticacao"></param>
        /// <param name="dados"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool getChavesAcesso(string autenticacao, out List<DadosNFe> dados, out string msg)
        {
            // Opens the Draberix database, resolves the company database from autenticacao, and
            // delegates to the private overload when it is connected. dados is assigned at the
            // start so callers always get a list, and every failure path returns false with msg
            // filled.
            msg = null;
            dados = new List<DadosNFe>();
            DbNFekcms dbDraberix = null;
            DbNFe dbNFe = null;
            try
            {
                dbDraberix = new DbNFekcms(GlobalNfe.GetDbDraberix());
                dbNFe = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbDraberix));

                if (dbNFe.Db.IsConnected())
                {
                    try
                    {
                        // The overload handles its own exceptions, so this handler only runs if
                        // one still escapes it.
                        return getChavesAcesso(dbNFe, out dados, out msg);
                    }
                    catch (Exception ex)
                    {
                        msg = "Erro na recuperação das chaves de acesso: " + dbNFe.Db.LastSqlError + ".\nÚltimo SQL: " + dbNFe.Db.LastSqlExecuted + "Exceção: " + ex.Message;
                        GlobalNfe.GravaLogDb(dbNFe.Db, "Sql:" + dbNFe.Db.LastSqlExecuted);
                        return false;
                    }
                }
                else
                {
                    // When the company database is not connected, the message names that database
                    // and the method falls through to return false.
                    msg = "Não foi possível conexão ao banco WEB : " + dbNFe.Db.DatabaseName;
                }
            }
            catch (Exception ex)
            {
                String erro = "Função getChavesAcesso - Exceção: " + ex.Message;
                msg = erro;
                // An exception can occur before dbNFe is created, and in that case nothing is
                // logged; the message is only returned.
                if (dbNFe != null)
                    GlobalNfe.GravaLogDb(dbNFe.Db, erro);
            }
            return false;
        }

        /// <summary>
        /// Reads the number and access key of every note, ordered by NRNOTA. It returns true
        /// whenever the dataset holds a table, even one with no rows, in which case the list is
        /// empty. It returns false with an empty list when no table comes back. On an exception,
        /// msg carries the last SQL error and statement, and the statement is also logged.
        /// </summary>
        private bool getChavesAcesso(DbNFe dbNFe, out List<DadosNFe> dados, out string msg)
        {
            try
            {
                msg = null;

                DataSet dsChaves = dbNFe.Db.GetDataSet("SELECT NRNOTA, CHAVEACESSO FROM NOTA ORDER BY NRNOTA");
                if (dsChaves.Tables.Count > 0)
                {
                    dados = new List<DadosNFe>();
                    DadosNFe novo = null;
                    for (int i = 0; i < dsChaves.Tables[0].Rows.Count; i++)
                    {
                        novo = new DadosNFe();
                        // NRNOTA is read as a string, while the sort order is decided by the
                        // column's type in the database.
                        novo.numNota = dsChaves.GetRowCell<string>(i, "NRNOTA");
                        novo.chaveAcesso = dsChaves.GetRowCell<string>(i, "CHAVEACESSO");
                        dados.Add(novo);
                    }
                    return true;
                }
                else
                {
                    dados = new List<DadosNFe>();
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "Erro na recuperação das chaves de acesso: " + dbNFe.Db.LastSqlError + ".\nÚltimo SQL: " + dbNFe.Db.LastSqlExecuted + "Exceção: " + ex.Message;
                dados = new List<DadosNFe>();
                GlobalNfe.GravaLogDb(dbNFe.Db, "Sql:" + dbNFe.Db.LastSqlExecuted);
                return false;
            }
        }
    }
}

/*
 * Fills the totals, transport, billing and additional-information parts of an outgoing NFe record
 * from the company database, and answers lookups for access keys, notes by status code,
 * certificate expiry and whether a note is authorised. Each preenche method gets its target record
 * by ref and sets the ids passed by its caller. It then either reads a table opened by note id or
 * calls narrower helpers that copy the parent id into child records, so parent ids must be set
 * first. The public lookups open the master database, resolve the company database from the
 * authentication string, and hand off to private overloads that return data through out arrays and
 * a message.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Draberix.Class;
using System.Data;
using System.Web;
using static Draberix.Functions.Utils;

namespace DRABERIX.NFe2
{
    public partial class EnviaNFe
    {
        /// <summary>
        /// Explicit values starting at 0, one per kind of note field that can be changed.
        /// </summary>
        private enum enmTipoModificacaoNota
        {
            Protocolo =0,
            Status = 1,
            Recibo = 2,
            ChaveDeAcesso = 3
        }

        /// <summary>
        /// No member has the value 0, so default(enmTipoEmissao), the value of an unassigned field
        /// of this type, matches none of the named members.
        /// </summary>
        private enum enmTipoEmissao
        {
            NORMAL = 1,
            FS = 2,
            SCAN = 3,
            DPEC = 4,
            FSDA = 5,
        }

        /// <summary>
        /// The only public enum here, so callers outside the class can choose whether a lookup goes
        /// by receipt or by access key.
        /// </summary>
        public enum enmTipoConsulta
        {
            RECIBO = 0,
            CHAVE_ACESSO = 1
        }

        /// <summary>
        /// One member per web service operation, numbered 0 to 7 in declaration order.
        /// </summary>
        private enum enmTipoWebService
        {
            STATUS = 0,
            CANCELAMENTO = 1,
            INUTILIZACAO = 2,
            RECEPCAO = 3,
            RETORNO_RECEPCAO = 4,
            CONSULTA = 5,
            CONSULTACADASTRO =6,
            RECEPCAO_EVENTO = 7
        }

        /// <summary>
        /// Builds the additional-information block from the note in pct; the two ids are stamped as
        /// given.
        /// </summary>
        private void preencheInfAdic(
                                      ref ralmefenDadosInformacoesAdicionais ralmefen_infAdic
                                    , int infnfe_id
                                    , int ide_id
                                    , CLASSES.PACOTEENVIO pct
                                    )
        {


            ralmefen_infAdic.infAdic_Id = ide_id;
            ralmefen_infAdic.infNFe_Id = infnfe_id;
            // An empty fiscal-interest text becomes null rather than an empty string.
            ralmefen_infAdic.InformacoesAdicionaisInteresseFisico = string.IsNullOrEmpty(pct.Nota.INFOADICFISCO) ? null : pct.Nota.INFOADICFISCO;
            string infAdicNota = string.IsNullOrEmpty(pct.Nota.OBS) ? null : pct.Nota.OBS;
            string infAdicNota1 = string.IsNullOrEmpty(pct.Nota.INFOADIC) ? null : pct.Nota.INFOADIC;
            // Joins OBS and INFOADIC with one space, skipping whichever is empty. With OBS "A" and
            // INFOADIC "B" the result is "A B". With OBS empty and INFOADIC "B", null plus "B"
            // gives "B". With both empty, null plus null gives "" in C#, so the Replace below
            // never sees null.
            infAdicNota += string.IsNullOrEmpty(infAdicNota) ? infAdicNota1 : string.IsNullOrEmpty(infAdicNota1) ? null : " " + infAdicNota1;
            // Line breaks become spaces, so "x\ny" is sent as "x y".
            ralmefen_infAdic.InformacoesComplementares = infAdicNota.Replace("\n"," ");
        }

        /// <summary>
        /// Stamps the ids before calling the helpers, because each helper copies
        /// ralmefen_total.total_Id into its own sub-record.
        /// </summary>
        private void preencheTotal(
                                          string autenticacao
                                        , ref ralmefenDadosTotalNota ralmefen_total
                                        , int infnfe_id
                                        , int total_id
                                        , int idnota
                                        , DbNFe dbNfe
                                        )
        {
            ralmefen_total.infNFe_Id = infnfe_id;
            ralmefen_total.total_Id = total_id;
            preencheIcmsTotal(autenticacao, ref ralmefen_total, idnota, dbNfe);
            preencheIssqn(autenticacao, ref ralmefen_total, idnota, dbNfe);
        }

        /// <summary>
        /// Opens the totals row for idnota and copies each amount as a string with two decimals.
        /// </summary>
        private void preencheIcmsTotal(
                                          string autenticacao
                                        , ref ralmefenDadosTotalNota ralmefen_total
                                        , int idnota
                                        , DbNFe dbNfe
                                        )
        {
           
            bsTOTAL bsTotal = new bsTOTAL(dbNfe.db,dbNfe.sa);
            bsTotal.Open(idnota);

            // Reads total_Id from the parent, so preencheTotal must assign it before this runs.
            ralmefen_total.ralmefen_icmstotal.total_Id = ralmefen_total.total_Id;
            // Every amount follows one pattern: a positive value is formatted "0.00" in the
            // current culture and a decimal comma becomes a dot, so 1234.5 gives "1234.50" under
            // either separator. Zero or negative gives "0.00". The format has no group separator,
            // so the only comma replaced is the decimal one.
            ralmefen_total.ralmefen_icmstotal.ValorBaseCalculoICMS = bsTotal.Tab.BASEICMS > 0m ? bsTotal.Tab.BASEICMS.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorBaseCalculoICMS_ST = bsTotal.Tab.BASEST > 0m ? bsTotal.Tab.BASEST.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalDesconto = bsTotal.Tab.VLRDESCONTO > 0m ? bsTotal.Tab.VLRDESCONTO.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalFrete = bsTotal.Tab.VLRFRETE > 0m ? bsTotal.Tab.VLRFRETE.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalICMS = bsTotal.Tab.VLRICMS > 0m ? bsTotal.Tab.VLRICMS.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalICMS_ST = bsTotal.Tab.VLRST > 0m ? bsTotal.Tab.VLRST.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalIPI = bsTotal.Tab.VLRIPI > 0m ? bsTotal.Tab.VLRIPI.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalIPIDevol = bsTotal.Tab.VLRIPIDEVOL > 0m ? bsTotal.Tab.VLRIPIDEVOL.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalNF = bsTotal.Tab.VLRTOTAL > 0m ? bsTotal.Tab.VLRTOTAL.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalOutrasDespesasAcessorias = bsTotal.Tab.VLROUTRASDESP > 0m ? bsTotal.Tab.VLROUTRASDESP.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalProdutosServicos = bsTotal.Tab.VLRPRODUTOSERVICO > 0m ? bsTotal.Tab.VLRPRODUTOSERVICO.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalPIS = bsTotal.Tab.VLRPIS > 0m ? bsTotal.Tab.VLRPIS.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalII = bsTotal.Tab.VLRII > 0m ? bsTotal.Tab.VLRII.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalSeguro = bsTotal.Tab.VLRSEGURO > 0m ? bsTotal.Tab.VLRSEGURO.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalCOFINS = bsTotal.Tab.VLRCOFINS > 0m ? bsTotal.Tab.VLRCOFINS.ToString("0.00").Replace(",", ".") : "0.00";
            ralmefen_total.ralmefen_icmstotal.ValorTotalTributos = bsTotal.Tab.VLRTOTIMPOSTO > 0m ? bsTotal.Tab.VLRTOTIMPOSTO.ToString("0.00").Replace(",", ".") : "0.00";
        }

        /// <summary>
        /// Opens the totals row again, separately from preencheIcmsTotal, and fills the service-tax
        /// sub-record.
        /// </summary>
        private void preencheIssqn(
                                          string autenticacao
                                        , ref ralmefenDadosTotalNota ralmefen_total
                                        , int idnota
                                        , DbNFe dbNfe
                                        )
        {
            bsTOTAL bsTotal = new bsTOTAL(dbNfe.db, dbNfe.sa);
            bsTotal.Open(idnota);

            ralmefen_total.ralmefen_issqntotal.total_Id = ralmefen_total.total_Id;
            // Like the ICMS totals, ISSQN values get the comma-to-dot replacement, but zero or
            // negative values are sent as "0" instead of "0.00".
            ralmefen_total.ralmefen_issqntotal.ValorBaseCalculo = bsTotal.Tab.BASEISS > 0m ? bsTotal.Tab.BASEISS.ToString("0.00").Replace(",", ".") : "0";
            ralmefen_total.ralmefen_issqntotal.ValorISS = bsTotal.Tab.VLRISS > 0m ? bsTotal.Tab.VLRISS.ToString("0.00").Replace(",", ".") : "0";
            ralmefen_total.ralmefen_issqntotal.ValorServico = bsTotal.Tab.VLRSERVICO > 0m ? bsTotal.Tab.VLRSERVICO.ToString("0.00").Replace(",", ".") : "0";
        }

        /// <summary>
        /// Sets the freight mode and ids, then fills the carrier, vehicle, trailers and volumes in
        /// that order.
        /// </summary>
        private void preencheTransp(
                                   string autenticacao
                                 , ref ralmefenDadosTransp ralmefen_transp
                                 , int transp_id
                                 , int infnfe_id
                                 , int vol_id
                                 , int idnota
                                 , DbNFe dbNfe
                                 )
        {
            // The record is opened for idnota before MODAL_FRETE is read.
            bsTRANSPORTADORA bsTransportadora = new bsTRANSPORTADORA(dbNfe.db,dbNfe.sa);
            bsTransportadora.Open(idnota);
            // Default when MODAL_FRETE matches none of the four exact strings below, including
            // null or different letter case.
            EnmModalidadeFrete modFrete = EnmModalidadeFrete.POR_CONTA_DESTINATARIO_REMETENTE;
            if (bsTransportadora.Tab.MODAL_FRETE == "SEM_FRETE")
            {
                modFrete = EnmModalidadeFrete.SEM_FRETE;
            }
            else if (bsTransportadora.Tab.MODAL_FRETE == "POR_CONTA_DESTINATARIO_REMETENTE")
            {
                modFrete = EnmModalidadeFrete.POR_CONTA_DESTINATARIO_REMETENTE;
            }
            else if (bsTransportadora.Tab.MODAL_FRETE == "POR_CONTA_EMITENTE")
            {
                modFrete = EnmModalidadeFrete.POR_CONTA_EMITENTE;
            }
            else if (bsTransportadora.Tab.MODAL_FRETE == "POR_CONTA_TERCEIROS")
            {
                modFrete = EnmModalidadeFrete.POR_CONTA_TERCEIROS;
            }

            // transp_Id must be set before the helper calls, because each of them copies it into
            // its child record.
            ralmefen_transp.transp_Id = transp_id;
            ralmefen_transp.infNFe_Id = infnfe_id;
            ralmefen_transp.ModalidadeFrete = modFrete;
            // Each of these helpers, except the trailer one, opens its own bsTRANSPORTADORA for
            // idnota again, so one transport row is read four times in total.
            preencheTransportadora(autenticacao, ref ralmefen_transp, idnota, dbNfe);
            preencheVeicTransp(autenticacao, ref  ralmefen_transp, idnota, dbNfe);
            preencheReboquesTransp(autenticacao, ref ralmefen_transp, idnota, dbNfe);
            preencheVolume(autenticacao, ref ralmefen_transp, vol_id, idnota, dbNfe);
            // Balsa and Vagao are set by none of the helpers called above, so they keep whatever
            // value the caller put in ralmefen_transp.
            ralmefen_transp.Balsa = removeCaracteres(ralmefen_transp.Balsa);
            ralmefen_transp.Vagao = removeCaracteres(ralmefen_transp.Vagao);
        }

        /// <summary>
        /// Copies carrier identity and address from the transport row.
        /// </summary>
        private void preencheTransportadora(
                                              string autenticacao
                                            , ref ralmefenDadosTransp ralmefen_transp
                                            , int idnota
                                            , DbNFe dbNfe
                                            )
        {
            bsTRANSPORTADORA bsTransportadora = new bsTRANSPORTADORA(dbNfe.db,dbNfe.sa);
            bsTransportadora.Open(idnota);

            ralmefen_transp.ralmefen_transportadora.transp_Id = ralmefen_transp.transp_Id;
            // Document numbers go through removeCaracteres before the empty check. A value that
            // becomes empty after that is sent as null.
            string tmp_cnpj =removeCaracteres(bsTransportadora.Tab.CNPJ); 
            string tmp_cpf = removeCaracteres(bsTransportadora.Tab.CPF);

            ralmefen_transp.ralmefen_transportadora.CNPJ = string.IsNullOrEmpty(tmp_cnpj) ? null : tmp_cnpj;
            ralmefen_transp.ralmefen_transportadora.CPF = string.IsNullOrEmpty(tmp_cpf) ? null : tmp_cpf;
            // Address, city, name and UF are not passed through removeCaracteres; only an empty
            // value is changed, to null.
            ralmefen_transp.ralmefen_transportadora.EnderecoCompleto = string.IsNullOrEmpty(bsTransportadora.Tab.ENDERECO) ? null : bsTransportadora.Tab.ENDERECO;
            string tmp_ie = removeCaracteres(bsTransportadora.Tab.IE);
            ralmefen_transp.ralmefen_transportadora.InscricaoEstadual = string.IsNullOrEmpty(tmp_ie) ? null : tmp_ie;
            ralmefen_transp.ralmefen_transportadora.Municipio = string.IsNullOrEmpty(bsTransportadora.Tab.MUNICIPIO) ? null : bsTransportadora.Tab.MUNICIPIO;
            ralmefen_transp.ralmefen_transportadora.Nome = string.IsNullOrEmpty(bsTransportadora.Tab.RAZAOSOCIAL) ? null : bsTransportadora.Tab.RAZAOSOCIAL;
            ralmefen_transp.ralmefen_transportadora.UF = string.IsNullOrEmpty(bsTransportadora.Tab.UF) ? null : bsTransportadora.Tab.UF;
        }

        /// <summary>
        /// Fills the vehicle sub-record. The plate always goes through removeCaracteres, and the
        /// vehicle UF is copied as stored.
        /// </summary>
        private void preencheVeicTransp(
                                          string autenticacao
                                        , ref ralmefenDadosTransp ralmefen_transp
                                        , int idnota
                                        , DbNFe dbNfe
                                        )
        {
            bsTRANSPORTADORA bsTransportadora = new bsTRANSPORTADORA(dbNfe.db, dbNfe.sa);
            bsTransportadora.Open(idnota);

            ralmefen_transp.ralmefen_veictransp.transp_Id = ralmefen_transp.transp_Id;
            ralmefen_transp.ralmefen_veictransp.Placa = removeCaracteres(bsTransportadora.Tab.PLACA_VEICULO);
            // Only an exactly empty RNTC becomes null; any other value is passed through
            // removeCaracteres.
            ralmefen_transp.ralmefen_veictransp.RegistroNacionalTransportadorCarga = bsTransportadora.Tab.RNTC_VEICULO == "" ? null : removeCaracteres(bsTransportadora.Tab.RNTC_VEICULO);
            ralmefen_transp.ralmefen_veictransp.UF = bsTransportadora.Tab.UF_VEICULO;
        }

        /// <summary>
        /// Replaces the trailer list with a new one on every call, so a note with no trailer rows
        /// ends with an empty list, never null. That differs from the instalments in
        /// preencheDuplicata.
        /// </summary>
        private void preencheReboquesTransp(
                                              string autenticacao
                                            , ref ralmefenDadosTransp ralmefen_transp
                                            , int idnota
                                            , DbNFe dbNfe
                                            )
        {
            ralmefen_transp.ralmefen_reboque = new List<ralmefenDadosReboque>();
           
            bsREBOQUES bsReboques = new bsREBOQUES(dbNfe.db,dbNfe.sa);
            bsReboques.Open(idnota);

            // One trailer record is added per row in bsReboques.Tab, in the order the table
            // returns them.
            foreach (REBOQUE reb in bsReboques.Tab)
            {
                ralmefenDadosReboque reboque = new ralmefenDadosReboque();
                reboque.transp_Id = ralmefen_transp.transp_Id;
                reboque.Placa = removeCaracteres(reb.PLACA);
                reboque.RegistroNacionalTransportadorCarga = reb.RNTC == "" ? null : removeCaracteres(reb.RNTC);
                reboque.UF = reb.UF;
                ralmefen_transp.ralmefen_reboque.Add(reboque);
            }
        }

        /// <summary>
        /// Fills the volume sub-record. vol_Id comes from the caller and transp_Id from the parent,
        /// which must already be set.
        /// </summary>
        private void preencheVolume(
                                          string autenticacao
                                        , ref ralmefenDadosTransp ralmefen_transp
                                        , int vol_id
                                        , int idnota
                                        , DbNFe dbNfe
                                        )
        {
            bsTRANSPORTADORA bsTransportadora = new bsTRANSPORTADORA(dbNfe.db, dbNfe.sa);
            bsTransportadora.Open(idnota);

            ralmefen_transp.ralmefen_vol.vol_Id = vol_id;
            ralmefen_transp.ralmefen_vol.transp_Id = ralmefen_transp.transp_Id;
            // Only "" becomes null here. A null value makes the != test true and is copied, so it
            // stays null as well.
            ralmefen_transp.ralmefen_vol.Marca = bsTransportadora.Tab.MARCA_VOLUMES != "" ? bsTransportadora.Tab.MARCA_VOLUMES : null;
            ralmefen_transp.ralmefen_vol.NumeracaoVolumes = bsTransportadora.Tab.NUM_VOLUMES != "" ? bsTransportadora.Tab.NUM_VOLUMES : null;
            // Weights use three decimals and quantities use two. Each of these values gets the
            // comma-to-dot replacement. Zero or negative values become "0".
            ralmefen_transp.ralmefen_vol.PesoBruto = bsTransportadora.Tab.PESOBRUTO > 0 ? bsTransportadora.Tab.PESOBRUTO.ToString("0.000").Replace(",", ".") : "0";
            ralmefen_transp.ralmefen_vol.PesoLiquido = bsTransportadora.Tab.PESOLIQUIDO > 0 ? bsTransportadora.Tab.PESOLIQUIDO.ToString("0.000").Replace(",", ".") : "0";
            ralmefen_transp.ralmefen_vol.QuantidadeVolumes = bsTransportadora.Tab.QTDE_VOLUMES > 0 ? bsTransportadora.Tab.QTDE_VOLUMES.ToString("0.00").Replace(",", ".") : "0"; 
        }

        /// <summary>
        /// Stamps the billing ids, then fills the invoice and its instalments. cobr_Id must be set
        /// first because both helpers copy it.
        /// </summary>
        private void preencheCobr(
                                          string autenticacao
                                        , ref ralmefenDadosCobranca ralmefen_cobr
                                        , int cobr_id
                                        , int infnfe_id
                                        , int idnota
                                        , DbNFe dbNfe
                                        )
        {
            ralmefen_cobr.cobr_Id = cobr_id;
            ralmefen_cobr.infNFe_Id = infnfe_id;
            preencheFatura(autenticacao, ref ralmefen_cobr, idnota, dbNfe);
            preencheDuplicata(autenticacao, ref ralmefen_cobr, idnota, dbNfe);
        }

        /// <summary>
        /// Copies invoice data, treating a zero as absent so that the element is sent as null.
        /// </summary>
        private void preencheFatura(
                                          string autenticacao
                                        , ref ralmefenDadosCobranca ralmefen_cobr
                                        , int idnota
                                        , DbNFe dbNfe
                                        )
        {
            bsFATURA bsFatura = new bsFATURA(dbNfe.db, dbNfe.sa);
            bsFatura.Open(idnota);

            ralmefen_cobr.ralmefen_fat.cobr_Id = ralmefen_cobr.cobr_Id;
            // An empty invoice number or the literal "0" becomes null.
            ralmefen_cobr.ralmefen_fat.NumeroFatura = string.IsNullOrEmpty(bsFatura.Tab.NRFATURA) || bsFatura.Tab.NRFATURA == "0" ? null : bsFatura.Tab.NRFATURA;
            // Only exactly zero becomes null; negative amounts are still formatted, with the comma
            // turned into a dot.
            ralmefen_cobr.ralmefen_fat.ValorDesconto = bsFatura.Tab.VLRDESCONTO == 0m ? null : bsFatura.Tab.VLRDESCONTO.ToString("0.00").Replace(",", ".");
            ralmefen_cobr.ralmefen_fat.ValorLiquido = bsFatura.Tab.VLRLIQUIDO == 0m ? null : bsFatura.Tab.VLRLIQUIDO.ToString("0.00").Replace(",", ".");
            ralmefen_cobr.ralmefen_fat.ValorOgirinal = bsFatura.Tab.VLRORIGINAL == 0m ? null : bsFatura.Tab.VLRORIGINAL.ToString("0.00").Replace(",", ".");
        }

        private void preencheDuplicata(
                                          string autenticacao
                                        , ref ralmefenDadosCobranca ralmefen_cobr
                                        , int idnota
                                        , DbNFe dbNfe
                                        )
        {
            // One bsDUPLICATA instance is reused and reopened for each instalment id found by the
            // query below.
            bsDUPLICATA bsDup = new bsDUPLICATA(dbNfe.db, dbNfe.sa);

            // The query returns only ids; each instalment's data is then loaded through
            // bsDup.Open.
            DataSet data = dbNfe.db.AsDataset("SELECT IDDUPLICATA FROM DUPLICATA WHERE IDNOTA = " + idnota.ToString());

            // ralmefen_dup is created only when at least one instalment exists. With none, it keeps the
            // value the caller passed in, which may be null.
            if (data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
            {
                ralmefen_cobr.ralmefen_dup = new List<ralmefenDadosDuplicatas>();
                for (int i = 0; i < data.Tables[0].Rows.Count; i++)
                {
                    // Reopening replaces bsDup.Tab, so every field is read into a new record
                    // before the next Open.
                    bsDup.Open(ConvertValue.ToInt("IDDUPLICATA", i, data));
                    ralmefenDadosDuplicatas ralmefen_dup = new ralmefenDadosDuplicatas();
                    ralmefen_dup.cobr_Id = ralmefen_cobr.cobr_Id;
                    // Due dates use the yyyy-MM-dd form, whatever the current culture's date
                    // pattern.
                    ralmefen_dup.DataVencimento = bsDup.Tab.DTVENCIMENTO.ToString("yyyy-MM-dd");
                    ralmefen_dup.NumeroDuplicatas = bsDup.Tab.NRDUPLICATA;
                    ralmefen_dup.ValorDuplicata = bsDup.Tab.VLRDUPLICATA.ToString("0.00").Replace(",", ".");
                    ralmefen_cobr.ralmefen_dup.Add(ralmefen_dup);
                }
            }

        }

        /// <summary>
        /// Returns the code unchanged only when it has length 8, 12, 13 or 14, starts with "789" or
        /// "790", and its last character equals the check digit computed from the rest. Otherwise
        /// it returns "". A null codBarra throws on Length.
        /// </summary>
        private string setCodBarra(string codBarra)
        {
            if (
                    (codBarra.Length == 8)
                ||
                    (codBarra.Length == 12)
                ||
                    (codBarra.Length == 13)
                ||
                    (codBarra.Length == 14)
                )
            {
                // Runs only after the length test, so at least 8 characters exist and Substring(0,
                // 3) cannot go out of range.
                string firtNumber = codBarra.Substring(0, 3);
                if (firtNumber == "789" || firtNumber == "790")
                {
                    // For a 13-character code this yields the first 12 characters as the body and
                    // the 13th as the check digit to compare.
                    string code = codBarra.Substring(0, codBarra.Length - 1);
                    string digitoVerificador = codBarra.Substring(codBarra.Length - 1, 1);
                    string digito = CodBarra.getDigitoVerificador(code);
                    if (digitoVerificador == digito)
                    {
                        return codBarra;
                    }

                }
            }
            return "";
        }

        /// <summary>
        /// Returns every note number and access key from the company's database. dados and msg are
        /// assigned before the try, so both out values hold something on every path.
        /// </summary>
        public bool getChavesAcesso(
                                         string autenticacao
                                       , out ralmefenDadosNFe[] dados
                                       , out string msg
                                       )
        {
            msg = null;
            dados = new ralmefenDadosNFe[0];

            try
            {
                DbNFekcms dbDraberix = new DbNFekcms(GlobalNfe.getDbDraberix());

                // The company database is found through the master database using the autenticacao
                // value.
                DbNFe dbNfe = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbDraberix));

                // A Status of 0 is taken as a working connection; any other value returns false
                // with a message naming the database.
                if (dbNfe.db.Status == 0)
                {
                    try
                    {
                        return getChavesAcesso(dbNfe, out dados, out msg);
                    }
                    catch (Exception e)
                    {
                        // The message includes the last SQL sent and the driver's error, which
                        // helps find which statement failed.
                        msg = "Erro na recuperação das chaves de acesso: " + dbNfe.db.ErrorInSql.ToString() + ".\nÚltimo SQL: " + dbNfe.db.LastSql + "Exceção: " + e.Message;
                        GlobalNfe.GravaLogDb(dbNfe.sa, "Sql:" + dbNfe.db.LastSql);
                        return false;
                    }
                }
                else
                {
                    msg = "Não foi possível conexão ao banco WEB : " + dbNfe.db.Conn.Database;
                }
            }
            catch (Exception e)
            {
                // This outer handler only logs, to the global log connection. msg is left null and
                // dados empty, so callers see false with no message.
                string msg_erro = "Função getChavesAcesso - Exceção: " + e.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, msg_erro);
            }

            return false;
        }

        /// <summary>
        /// Reads all notes ordered by number into dados. A result with a table but no rows still
        /// returns true with an empty array.
        /// </summary>
        private bool getChavesAcesso(DbNFe dbNFe, out ralmefenDadosNFe[] dados, out string msg)
        {
            try
            {
                msg = null;

                DataSet data;
                data = dbNFe.db.AsDataset("SELECT NRNOTA, CHAVEACESSO FROM NOTA ORDER BY NRNOTA");

                // False is returned only when the query produced no table at all.
                if (data.Tables.Count > 0)
                {
                    dados = new ralmefenDadosNFe[data.Tables[0].Rows.Count];

                    for (int i = 0; i < data.Tables[0].Rows.Count; i++)
                    {
                        // ralmefenDadosNFe is filled through dados[i] directly, which compiles because
                        // array elements are variables, and that only works because it is a
                        // struct.
                        dados[i].numero_nota = ConvertValue.ToString("NRNOTA", i, data);
                        dados[i].chave_acesso = ConvertValue.ToString("CHAVEACESSO", i, data);

                    }
                    return true;
                }

                dados = new ralmefenDadosNFe[0];
                return false;
            }
            catch (Exception e)
            {
                msg = "Erro na recuperação das chaves de acesso: " + dbNFe.db.ErrorInSql.ToString() + ".\nÚltimo SQL: " + dbNFe.db.LastSql + "Exceção: " + e.Message;
                dados = new ralmefenDadosNFe[0];
                GlobalNfe.GravaLogDb(dbNFe.sa, "Sql:" + dbNFe.db.LastSql);
                return false;
            }
        }

        /// <summary>
        /// Same flow as getChavesAcesso: resolve the company database, check the connection, then
        /// call the private overload.
        /// </summary>
        public bool getInutilizadas(
                                         string autenticacao
                                       , out ralmefenInutilizadas[] dados
                                       , out string msg
                                       )
        {
            msg = null;
            dados = new ralmefenInutilizadas[0];

            try
            {
                DbNFekcms dbDraberix = new DbNFekcms(GlobalNfe.getDbDraberix());

                DbNFe dbNfe = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbDraberix));

                if (dbNfe.db.Status == 0)
                {
                    try
                    {
                        return getInutilizadas(dbNfe, out dados, out msg);
                    }
                    catch (Exception e)
                    {
                        msg = "Erro na recuperação das notas inutilizadas: " + dbNfe.db.ErrorInSql.ToString() + ".\nÚltimo SQL: " + dbNfe.db.LastSql + "Exceção: " + e.Message;
                        GlobalNfe.GravaLogDb(dbNfe.sa, "Sql:" + dbNfe.db.LastSql);
                        return false;
                    }
                }
                else
                {
                    msg = "Não foi possível conexão ao banco WEB : " + dbNfe.db.Conn.Database;
                }
            }
            catch (Exception e)
            {
                string msg_erro = "Função getInutilizadas - Exceção: " + e.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, msg_erro);
            }

            return false;
        }

        /// <summary>
        /// Lists the notes whose CODSTATUSNFE equals 8, with protocol and the movement date and
        /// time read as one column.
        /// </summary>
        private bool getInutilizadas(DbNFe dbNFe, out ralmefenInutilizadas[] dados, out string msg)
        {
            try
            {
                msg = null;

                DataSet data;
                // The date and time columns are joined by an SQL expression that the database
                // wrapper builds for its own dialect, so the same query works whichever engine
                // backs dbNFe.
                string DHMOVTO =
                dbNFe.db.getDateTimeConcatenado("DTMOVTO", "HRMOVTO");
                data = dbNFe.db.AsDataset("SELECT NRNOTA, NRPROTOCOL, " + DHMOVTO + "AS DHMOVTO FROM NOTA WHERE CODSTATUSNFE = 8 ORDER BY NRNOTA");

                if (data.Tables.Count > 0)
                {
                    dados = new ralmefenInutilizadas[data.Tables[0].Rows.Count];

                    for (int i = 0; i < data.Tables[0].Rows.Count; i++)
                    {
                        dados[i].numero_nota = ConvertValue.ToString("NRNOTA", i, data);
                        dados[i].nr_protocolo = ConvertValue.ToString("NRPROTOCOL", i, data);
                        // DHMOVTO is the alias given to the joined expression in the query, and is
                        // read back as a DateTime.
                        dados[i].dhmovto = ConvertValue.ToDateTime("DHMOVTO", i, data);
                    }
                    return true;
                }

                dados = new ralmefenInutilizadas[0];
                return false;
            }
            catch (Exception e)
            {
                msg = "Erro na recuperação das notas inutilizadas: " + dbNFe.db.ErrorInSql.ToString() + ".\nÚltimo SQL: " + dbNFe.db.LastSql + "Exceção: " + e.Message;
                dados = new ralmefenInutilizadas[0];
                GlobalNfe.GravaLogDb(dbNFe.sa, "Sql:" + dbNFe.db.LastSql);
                return false;
            }
        }

        /// <summary>
        /// Unlike the other lookups, this one checks the master database's connection itself, since
        /// the certificate details are kept there and not in the company database.
        /// </summary>
        public bool getExpiracaoCertificadoDigital(
                                         string autenticacao
                                       , out string msg
                                       )
        {
            msg = null;

            try
            {
                DbNFekcms dbDraberix = new DbNFekcms(GlobalNfe.getDbDraberix());

                if (dbDraberix.db.Status == 0)
                {
                    try
                    {
                        return getExpiracaoCertificadoDigital(dbDraberix, autenticacao, out msg);
                    }
                    catch (Exception e)
                    {
                        msg = "Erro na recuperação das data de expiração do certificado digital. Exceção: " + e.Message;
                        GlobalNfe.GravaLogDb(dbDraberix.sa, msg);
                        return false;
                    }
                }
                else
                {
                    msg = "Não foi possível conexão ao banco WEB : " + dbDraberix.db.Conn.Database;
                }
            }
            catch (Exception e)
            {
                string msg_erro = "Função getExpiracaoCertificadoDigital - Exceção: " + e.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, msg_erro);
            }

            return false;
        }

        /// <summary>
        /// Reads the certificate path and password for the company matching autenticacao, asks
        /// Certificado for its expiry, and returns it as text in msg.
        /// </summary>
        private bool getExpiracaoCertificadoDigital(DbNFekcms dbDraberix, string autenticacao, out string msg)
        {
            try
            {
                msg = null;
                DataSet data;
                // autenticacao is embedded through QuotedStr, which puts it in the query as a
                // string literal.
                data = dbDraberix.db.AsDataset("SELECT CAMINHO_CERTIFICADO, SENHA_CERTIFICADO, NOME_CERTIFICADO FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao));

                string caminho = ConvertValue.ToString("CAMINHO_CERTIFICADO", data);
                string senha = ConvertValue.ToString("SENHA_CERTIFICADO", data);

                string dt_expiracao = Certificado.BuscaDataValidade(caminho, senha);

                try
                {
                    // Convert.ToDateTime parses with the current culture. If that works, the date
                    // is rewritten as dd/MM/yyyy HH:mm:ss; otherwise the raw text from
                    // BuscaDataValidade is used.
                    string dt_expiracao_formatada = Convert.ToDateTime(dt_expiracao).ToString("dd/MM/yyyy HH:mm:ss");
                    msg = "Data de expiração do certificado digital: " + dt_expiracao_formatada;
                }
                catch
                {
                    msg = "Data de expiração do certificado digital: " + dt_expiracao;
                }

                // True means the lookup ran without an exception, whether or not the date could be
                // parsed; the result is in msg.
                return true;
            }
            catch (Exception e)
            {
                msg = "Erro na recuperação das data de expiração do certificado digital. Exceção: " + e.Message;
                GlobalNfe.GravaLogDb(dbDraberix.sa, msg);
                return false;
            }
        }

        /// <summary>
        /// Returns true and fills the connection string, the NFe password and the logo path only
        /// when a note with number codNota has CODSTATUSNFE 7. Otherwise all outs stay null and it
        /// returns false.
        /// </summary>
        public bool nfeAutorizada(string autenticacao, int codNota, out string ConnectionString, out string pwd, out string caminhoLogo, out string msg)
        {
            // These two connections are created outside the try, so exceptions raised while
            // opening them reach the caller. The connection Status is not checked here.
            DbNFekcms dbDraberix = new DbNFekcms(GlobalNfe.getDbDraberix());

            DbNFe dbNfe = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbDraberix));

            msg = null;
            ConnectionString = null;
            pwd = null;
            caminhoLogo = null;

            try
            {
                // A count above one is also accepted, since any non-zero count passes the test
                // below.
                int nfeAut = dbNfe.db.SQL("SELECT count(*) FROM NOTA WHERE NRNOTA = " + codNota.ToString() + " AND CODSTATUSNFE = 7 ").ToInt();
                if (nfeAut != 0)
                {
                    ConnectionString = dbNfe.db.Conn.ConnectionString;

                    WebConfigNFe config = new WebConfigNFe();
                    pwd = config.PasswordNfe;

                    // The logo path is read with no WHERE clause, so it comes from whatever the
                    // first row of CONFIG is.
                    caminhoLogo = dbNfe.db.SQL("SELECT LOGO FROM CONFIG").ToString();

                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                msg = "Erro na confirmação de autorização da nota " + codNota.ToString() + ". Exceção: " + e.Message;
                GlobalNfe.GravaLogDb(dbDraberix.sa, msg);
                return false;
            }
        }





        /// <summary>
        /// Copies the fields of a taxpayer-register response into cadastro. Each value is looked up
        /// by its group element (ender, infCad or infCons) and its tag name.
        /// </summary>
        private bool preencheConsultaCadastro(XmlDocument xmlResposta, ref CLASSES.DADOSCADASTRO cadastro)
        {
            try
            {
                bool ret = true;
                // Each field builds a new XmlRetorno over the whole document, so fields are
                // independent and can be reordered freely.
                cadastro.RESP_BAIRRO = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("xBairro").ToString();
                cadastro.RESP_CEP = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("CEP").ToString();
                cadastro.RESP_CNPJ = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("CNPJ").ToString();
                cadastro.RESP_CODIGBEMUN = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("cMun").ToString();
                cadastro.RESP_CODSTATUS = new XmlRetorno(xmlResposta.ChildNodes, "infCons").getValue("cStat").ToInt();
                cadastro.RESP_COMPLEMENTO = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("xCpl").ToString();
                cadastro.RESP_CPF = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("CPF").ToString();
                cadastro.RESP_DHPROCESS = new XmlRetorno(xmlResposta.ChildNodes, "infCons").getValue("dhCons").ToDateTime();
                cadastro.RESP_FANTASIA = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("xFant").ToString();
                cadastro.RESP_IE = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("IE").ToString();
                cadastro.RESP_INDCREDNFE = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("indCredNFe").ToString();
                cadastro.RESP_INICIOATIVIDADE = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("dIniAtiv").ToString();
                cadastro.RESP_LOGRADOURO = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("xLgr").ToString();
                cadastro.RESP_MOTIVO = new XmlRetorno(xmlResposta.ChildNodes, "infCons").getValue("xMotivo").ToString();
                cadastro.RESP_MUNICIPIO = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("xMun").ToString();
                cadastro.RESP_NOME = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("xNome").ToString();
                cadastro.RESP_NUMERO = new XmlRetorno(xmlResposta.ChildNodes, "ender").getValue("nro").ToString();
                cadastro.RESP_REGIMEAPURACAO = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("xRegApur").ToString();
                cadastro.RESP_SITUACAO = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("cSit").ToString();
                cadastro.RESP_UF = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("UF").ToString();
                cadastro.RESP_UF_ATENDEU = new XmlRetorno(xmlResposta.ChildNodes, "infCons").getValue("cUF").ToString();
                cadastro.RESP_ULTIMAMODIFICACAO = new XmlRetorno(xmlResposta.ChildNodes, "infCad").getValue("dUltSit").ToString();

                return ret;
            }
            catch (Exception e)
            {
                // Because cadastro is passed by ref, any failure resets it to a new instance, so
                // fields filled before the exception are discarded rather than left half filled.
                cadastro = new CLASSES.DADOSCADASTRO();
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, "Exceção ao preencher consulta de cadastro. " + e.Message);
                return false;
            }

        }

        /// <summary>
        /// Deletes top-level files in pasta whose last write is more than qtdeDiasAnteriores whole
        /// days ago; subfolders are not visited.
        /// </summary>
        private void deleteArquivos(string pasta, int qtdeDiasAnteriores)
        {
            try
            {
                DirectoryInfo directoryOfZips = new DirectoryInfo(pasta);
                FileInfo[] Zips;
                Zips = directoryOfZips.GetFiles();
                foreach (FileInfo f in Zips)
                {
                    TimeSpan dataArq = DateTime.Now.Subtract(f.LastWriteTime);
                    // TimeSpan.Days counts whole days only. With qtdeDiasAnteriores 3, a file 3
                    // days and 23 hours old has Days 3 and is kept, while one 4 days old is
                    // deleted.
                    if (dataArq.Days > qtdeDiasAnteriores)
                    {
                        f.Delete();
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a locked file, ends the loop, so files after it are left
                // for the next call.
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, "Exceção ao apagar arquivos da pasta " + pasta + "." + e.Message);
                return;
            }
        }

        /// <summary>
        /// Appends "\" plus the first node's name to caminho for each non-empty list, and goes into
        /// each node's children only when the list has two or more nodes. Names come from
        /// XmlNode.Name, so text nodes add "#text".
        /// </summary>
        private void validacaoRecursiva(XmlNodeList listaNos, ref string caminho)
        {
            try
            {
                if (listaNos.Count > 0)
                {
                    // Example: for a list [a, b], where a has one child c and b has childless
                    // children d and e, caminho grows to "\a", then "\a\c", then "\a\c\d". The
                    // recursion into d and e finds empty lists and adds nothing.
                    caminho += "\\" + listaNos[0].Name;
                    if (listaNos.Count == 1)
                    {
                    }
                    else
                    {
                        for (int i = 0; i < listaNos.Count; i++)
                        {
                            XmlNodeList lista = listaNos[i].ChildNodes;
                            validacaoRecursiva(lista, ref caminho);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Errors are only logged, so caminho keeps whatever was appended before the
                // failure.
                string msg = "Função funcaoRecursiva - Exceção: " + e.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, msg);
            }

        }
    }
}

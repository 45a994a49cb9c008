/*
 * Builds the item-level C170 records of block C from the note headers already held in _RC100, then
 * writes per-header PIS and COFINS totals back onto those headers. RC170DAO.Retrieve walks _RC100
 * in order. For each header that is not skipped by its situation and model codes, it reads the
 * items of either an incoming note (NFENTRADAITEM) or a billing note (NFFATITEM), maps them into
 * RC170 entries and appends them to the shared _RC170 list. _RC100 must therefore be filled before
 * this runs. The other register DAOs share the same log-and-rethrow Retrieve wrapper, and RC380DAO
 * caches a filtered query over debit billing notes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.ProdutoLib;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using System.Data.SqlClient;
using System.Data;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using NFENTRADAITEM = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADAITEM;
using NFFATITEM = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM;
using PLANO_CONTAS = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.PLANO_CONTAS;
using fis_cst_cofins = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_cofins;
using fis_cst_pis = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_pis;
using NFFAT = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT;
using Draberix.Class;
using Draberix.Functions;
using Draberix.Database;
using Draberix.Database.Extension;
using Draberix.Database.VO;
using System.Data.OleDb;

namespace Draberix.Solus.EFD.PisCofins
{
    internal sealed partial class BLOCO_C
    {
        /// <summary>
        /// Each RC170 is linked to its header through FK = rc100.PK, and that link is what the
        /// totals step at the end of each header iteration relies on.
        /// </summary>
        public class RC170DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // The list is cleared so that a repeated call does not keep old items. Old
                    // items sharing an FK would otherwise be summed again into the header totals.
                    _RC170.Clear();
                    // The account code for incoming-note items is the CODPLANOCONTAS of the lowest
                    // NIVEL in the type E grouped plan. It is null when that plan is empty, which
                    // leaves COD_CTA null on every incoming item.
                    IQueryable<PLANO_CONTAS> Plano = BLL.Rules.FinanceiroBO.ObtemPlanoDeContasAgrupadoTipoE();
                    string codPlanoContasTECR = Plano.OrderBy(p => p.NIVEL).FirstOrDefault()?.CODPLANOCONTAS;

                    // The same rule applies to billing-note items, using the type F grouped plan
                    // and feeding codPlanoContasTFCP.
                    IQueryable<PLANO_CONTAS> Plano2 = BLL.Rules.FinanceiroBO.ObtemPlanoDeContasAgrupadoTipoF();
                    string codPlanoContasTFCP = Plano2.OrderBy(p => p.NIVEL).FirstOrDefault()?.CODPLANOCONTAS;


                    // An index loop is used because the updated header is written back to
                    // _RC100[i] after its items are built.
                    for (int i = 0; i < _RC100.Count; i++)
                    {
                        RC100 rc100 = _RC100[i];
                        // Only NFENTRADA selects the incoming-note tables; every other TABELA_NOTA
                        // value is read from the billing-note tables.
                        if (rc100.TABELA_NOTA == TipoNota.NFENTRADA)
                        {
                            // Headers with COD_SIT 2 or 3 are skipped for any model. Headers with
                            // COD_SIT 4 or 5 are skipped only when COD_MOD is "55", so COD_SIT 4
                            // with model "01" still gets items.
                            if (!(rc100.COD_SIT == 2 || rc100.COD_SIT == 3 || ((rc100.COD_SIT == 4 || rc100.COD_SIT == 5) && rc100.COD_MOD == "55")))
                            {
                                // Numbering restarts at 1 for each header, so PK is unique only
                                // within one note. Items are told apart across notes by FK.
                                int itemCount = 1;
                                // ID_TABELA on the header is the IDENF of the source incoming
                                // note.
                                var notavenc = Globals.DBSOLUSQueries.NFENTRADAITEMQuery.FindAll(nf => nf.IDENF == rc100.ID_TABELA);
                                foreach (NFENTRADAITEM nfitem in notavenc)
                                {
                                    #region Itens
                                    RC170 item = new RC170();
                                    // The post-increment gives PK the current counter value, and
                                    // NUM_ITEM recovers the same value with itemCount - 1. The
                                    // first item gets PK 1 and NUM_ITEM 1, and the counter moves
                                    // on to 2.
                                    item.PK = itemCount++;
                                    item.FK = rc100.PK;
                                    item.NUM_ITEM = itemCount - 1;
                                    item.COD_ITEM = ConvertValue.ToString(nfitem.CODPROD);
                                    item.DESCR_COMPL = nfitem.DESCRNF;
                                    item.QTD = nfitem.QTDE;
                                    item.UNID = nfitem.UNIDADE;
                                    item.VL_ITEM = ConvertValue.ToDecimal(nfitem.VLRTOTAL);
                                    item.VL_DESC = ConvertValue.ToDecimal(nfitem.VLRDESC);

                                    // This CDTRIBUTACAO lookup is used only to log a missing
                                    // record; the item is still built and added when trib is null.
                                    CDTRIBUTACAO trib = Globals.DBSOLUS.Tables.CDTRIBUTACAO.FirstOrDefault(t => t.CODTRIB == nfitem.CODTRIBSAIDA);
                                    if (trib == null)
                                    {
                                        // The literal "NULL" is used so the log message can still
                                        // be built when CODTRIBSAIDA has no value.
                                        string cod = nfitem.CODTRIBSAIDA == null ? "NULL" : nfitem.CODTRIBSAIDA.ToString();
                                        Globals.log.Save("Erro ao escriturar o registro C170 referente aos itens das notas de entrada:\nIDENFITENS = " + nfitem.IDENFITENS.ToString() + " => Não existe um registro na tabela CDTRIBUTACAO referente ao CODTRIB = " + cod + ".");
                                    }

                                    item.CST_ICMS = nfitem.SITTRIBSAIDA;
                                    item.CFOP = ConvertValue.ToString(nfitem.CFOP_ENTRADA);
                                    // The raw value is copied first so that a null base stays
                                    // null. A present base is rounded to two places with the
                                    // default to-even midpoint rule, for example 10.565 becomes
                                    // 10.56.
                                    item.VL_BC_ICMS = nfitem.BASEICMS;
                                    if (nfitem.BASEICMS != null)
                                    {
                                        item.VL_BC_ICMS = Math.Round(nfitem.BASEICMS.Value, 2);
                                    }
                                    item.ALIQ_ICMS = nfitem.ALIQICMS;
                                    item.VL_ICMS = nfitem.VLRICMS;
                                    item.VL_BC_ICMS_ST = nfitem.BASESUBS;
                                    if (nfitem.BASESUBS != null)
                                    {
                                        item.VL_BC_ICMS_ST = Math.Round(nfitem.BASESUBS.Value, 2);
                                    }
                                    item.ALIQ_ST = nfitem.PERCSUBSNF;
                                    // VL_ICMS_ST is filled only from a present VLRTOTSUBS rounded
                                    // to two places, and stays null otherwise.
                                    item.VL_ICMS_ST = null;
                                    if (nfitem.VLRTOTSUBS != null)
                                    {
                                        item.VL_ICMS_ST = Math.Round(nfitem.VLRTOTSUBS.Value, 2);
                                    }

                                    // An empty or null code is logged but still stored as CST_PIS
                                    // and passed on to getCampoTratado.
                                    string CST_PIS = CST.GetCodCST(nfitem.CSTPIS, CSTTipoPisCofins.PIS);
                                    if (string.IsNullOrEmpty(CST_PIS))
                                    {
                                        Globals.log.Save("Erro ao escriturar o registro C170 referente aos itens das notas de entrada:\nIDENFITENS = " + nfitem.IDENFITENS.ToString() + " => Não existe um registro na tabela FIS_CST_PIS referente ao ID_FIS_CST_PIS = " + nfitem.CSTPIS.ToString() + ".");
                                    }
                                    item.CST_PIS = CST_PIS;
                                    // The rate and base are obtained per CST through
                                    // getCampoTratado rather than read directly from the item.
                                    decimal? ALIQ_PIS = CST.getCampoTratado(CSTTipoPisCofins.PIS, CST.enmTipoCampo.ALIQUOTA, nfitem, CST_PIS);
                                    decimal? BASE_PIS = CST.getCampoTratado(CSTTipoPisCofins.PIS, CST.enmTipoCampo.BASE, nfitem, CST_PIS);
                                    // The value is base times rate divided by 100, rounded to two
                                    // places, and is 0 when either value is null. For example,
                                    // base 1000.00 at rate 1.65 gives 16.50.
                                    decimal VL_PIS = Math.Round((((ALIQ_PIS != null && BASE_PIS != null) ? BASE_PIS.Value * ALIQ_PIS.Value : 0)) / 100, 2);
                                    item.VL_PIS = VL_PIS;

                                    // For CST 03 or 04 the figures go into the quantity pair
                                    // (ALIQ_PIS_QUANT, QUANT_BC_PIS) and the percentage pair is
                                    // nulled. Every other code, including an empty one, fills the
                                    // percentage pair instead, so exactly one pair is set.
                                    if (item.CST_PIS == "03" || item.CST_PIS == "04")
                                    {
                                        item.VL_BC_PIS = null;
                                        item.ALIQ_PIS = null;
                                        item.ALIQ_PIS_QUANT = ALIQ_PIS;
                                        item.QUANT_BC_PIS = BASE_PIS;
                                    }
                                    else
                                    {
                                        item.ALIQ_PIS = ALIQ_PIS;
                                        item.VL_BC_PIS = BASE_PIS;
                                        item.ALIQ_PIS_QUANT = null;
                                        item.QUANT_BC_PIS = null;
                                    }

                                    // COFINS follows the same lookup, logging and calculation as
                                    // PIS. For example, base 1000.00 at rate 7.6 gives VL_COFINS
                                    // 76.00.
                                    string CST_COFINS = CST.GetCodCST(nfitem.CSTCOFINS, CSTTipoPisCofins.COFINS);
                                    if (string.IsNullOrEmpty(CST_COFINS))
                                    {
                                        Globals.log.Save("Erro ao escriturar o registro C170 referente aos itens das notas de entrada:\nIDENFITENS = " + nfitem.IDENFITENS.ToString() + " => Não existe um registro na tabela FIS_CST_COFINS referente ao ID_FIS_CST_COFINS= " + nfitem.CSTCOFINS.ToString() + ".");
                                    }
                                    item.CST_COFINS = CST_COFINS;
                                    decimal? ALIQ_COFINS = CST.getCampoTratado(CSTTipoPisCofins.COFINS, CST.enmTipoCampo.ALIQUOTA, nfitem, CST_COFINS);
                                    decimal? BASE_COFINS = CST.getCampoTratado(CSTTipoPisCofins.COFINS, CST.enmTipoCampo.BASE, nfitem, CST_COFINS);
                                    decimal VL_COFINS = Math.Round((((ALIQ_COFINS != null && BASE_COFINS != null) ? BASE_COFINS.Value * ALIQ_COFINS.Value : 0)) / 100, 2);
                                    item.VL_COFINS = VL_COFINS;
                                    // The CST 03/04 split works as for PIS: a quantity pair or a
                                    // percentage pair, never both.
                                    if (item.CST_COFINS == "03" || item.CST_COFINS == "04")
                                    {
                                        item.VL_BC_COFINS = null;
                                        item.ALIQ_COFINS = null;
                                        item.ALIQ_COFINS_QUANT = ALIQ_COFINS;
                                        item.QUANT_BC_COFINS = BASE_COFINS;
                                    }
                                    else
                                    {
                                        item.ALIQ_COFINS = ALIQ_COFINS;
                                        item.VL_BC_COFINS = BASE_COFINS;
                                        item.ALIQ_COFINS_QUANT = null;
                                        item.QUANT_BC_COFINS = null;
                                    }
                                    item.COD_CTA = codPlanoContasTECR;
                                    _RC170.Add(item);
                                    #endregion
                                }
                            }
                            else
                            {
                                // Skipped headers also skip the totals step below, so their PIS
                                // and COFINS fields keep whatever values they already had.
                                continue;
                            }
                        }
                        else
                        {
                            if (!(rc100.COD_SIT == 2 || rc100.COD_SIT == 3 || ((rc100.COD_SIT == 4 || rc100.COD_SIT == 5) && rc100.COD_MOD == "55")))
                            {
                                int itemCount = 1;
                                // For billing notes, ID_TABELA is matched against IDNFFAT.
                                var notavenc = Globals.DBSOLUSQueries.NFFATITEMQuery.FindAll(nf => nf.IDNFFAT == rc100.ID_TABELA);
                                foreach (NFFATITEM nfitem in notavenc)
                                {
                                    #region Itens
                                    RC170 item = new RC170();
                                    item.PK = itemCount++;
                                    item.FK = rc100.PK;
                                    item.NUM_ITEM = itemCount - 1;
                                    item.COD_ITEM = ConvertValue.ToString(nfitem.CODPROD);
                                    item.DESCR_COMPL = nfitem.DESCRICAO;
                                    // QTD is null unless the quantity is positive; a null quantity
                                    // also compares false and gives null.
                                    item.QTD = (nfitem.QTDE > 0) ? nfitem.QTDE : null;
                                    item.UNID = nfitem.UNIDADE;
                                    // VL_ITEM is recomputed as quantity times unit price rather
                                    // than copied from VLRTOTAL.
                                    decimal auxItemVLRTOT = Convert.ToDecimal(nfitem.QTDE) * Convert.ToDecimal(nfitem.PRECOVEND);
                                    item.VL_ITEM = auxItemVLRTOT;
                                    // The discount is the gap between that product and the stored
                                    // total. For example, 3 × 12.50 = 37.50 against VLRTOTAL 35.00
                                    // gives VL_DESC 2.50, and a stored total above the product
                                    // gives a negative discount.
                                    decimal VL_DESC = auxItemVLRTOT - Convert.ToDecimal(nfitem.VLRTOTAL);
                                    item.VL_DESC = VL_DESC;
                                    item.CST_ICMS = nfitem.SITTRIB;
                                    item.CFOP = nfitem.CODCFOP;

                                    item.VL_BC_ICMS = nfitem.BASEICMS;
                                    if (nfitem.BASEICMS != null)
                                    {
                                        item.VL_BC_ICMS = Math.Round(nfitem.BASEICMS.Value, 2);
                                    }

                                    item.ALIQ_ICMS = nfitem.ALIQICMS;
                                    item.VL_ICMS = nfitem.VLRICMS;
                                    item.VL_BC_ICMS_ST = nfitem.BASESUBST;
                                    if (nfitem.BASESUBST != null)
                                    {
                                        item.VL_BC_ICMS_ST = Math.Round(nfitem.BASESUBST.Value, 2);
                                    }

                                    item.ALIQ_ST = nfitem.ALIQSUBST;
                                    item.VL_ICMS_ST = null;
                                    if (nfitem.VLRSUBST != null)
                                    {
                                        item.VL_ICMS_ST = Math.Round(nfitem.VLRSUBST.Value, 2);
                                    }

                                    // PIS
                                    fis_cst_pis cst_pis = Globals.DBSOLUS.Tables.FIS_CST_PIS.FirstOrDefault(fis => fis.id_fis_cst_pis == (nfitem.CSTPIS ?? 0));
                                    if (cst_pis != null)
                                    {
                                        item.CST_PIS = cst_pis.cod_cst_pis;
                                    }

                                    // Unlike incoming items, the PIS value is taken as stored
                                    // (VLRPIS_SEM_ICMS, null as 0) and only rounded to two places.
                                    decimal VL_PIS = Math.Round(nfitem.VLRPIS_SEM_ICMS ?? 0, 2);
                                    item.VL_PIS = VL_PIS;
                                    if (item.CST_PIS == "03" || item.CST_PIS == "04")
                                    {
                                        item.VL_BC_PIS = null;
                                        item.ALIQ_PIS = null;
                                        item.ALIQ_PIS_QUANT = nfitem.PERCPIS;
                                        // Inside this branch CST_PIS is "03" or "04", so the test
                                        // against 49, 70, 73 and 99 is true and QUANT_BC_PIS
                                        // receives BASEPIS_SEM_ICMS.
                                        item.QUANT_BC_PIS = (item.CST_PIS != "49" && item.CST_PIS != "70" && item.CST_PIS != "73" && item.CST_PIS != "99") ? nfitem.BASEPIS_SEM_ICMS : ((item.ALIQ_PIS > 0) ? nfitem.BASEPIS_SEM_ICMS : 0);
                                    }
                                    else
                                    {
                                        item.ALIQ_PIS = nfitem.PERCPIS;
                                        // For CST 49, 70, 73 or 99 the base is kept only when
                                        // PERCPIS is above zero, otherwise it is 0. CST 49 at rate
                                        // 0 gives VL_BC_PIS 0, while CST 01 keeps BASEPIS_SEM_ICMS
                                        // whatever the rate; a null rate compares false and also
                                        // gives 0.
                                        item.VL_BC_PIS = (item.CST_PIS != "49" && item.CST_PIS != "70" && item.CST_PIS != "73" && item.CST_PIS != "99") ? nfitem.BASEPIS_SEM_ICMS : ((item.ALIQ_PIS > 0) ? nfitem.BASEPIS_SEM_ICMS : 0);
                                        item.ALIQ_PIS_QUANT = null;
                                        item.QUANT_BC_PIS = null;
                                    }

                                    // COFINS
                                    fis_cst_cofins cst_cofins = Globals.DBSOLUS.Tables.FIS_CST_COFINS.FirstOrDefault(fis => fis.id_fis_cst_cofins == (nfitem.CSTCOFINS ?? 0));
                                    if (cst_cofins != null)
                                    {
                                        item.CST_COFINS = cst_cofins.cod_cst_cofins;
                                    }

                                    // The COFINS value comes from the stored VLRCOFINS_SEM_ICMS,
                                    // with null read as 0, rounded to two places.
                                    decimal VL_COFINS = Math.Round(nfitem.VLRCOFINS_SEM_ICMS ?? 0, 2);
                                    item.VL_COFINS = VL_COFINS;
                                    if (item.CST_COFINS == "03" || item.CST_COFINS == "04")
                                    {
                                        item.VL_BC_COFINS = null;
                                        item.ALIQ_COFINS = null;
                                        item.ALIQ_COFINS_QUANT = nfitem.PERCCOFINS;
                                        // The CST list here is read from CST_COFINS and the rate
                                        // tested is the COFINS one; ALIQ_COFINS was just set to null.
                                        item.QUANT_BC_COFINS = (item.CST_COFINS != "49" && item.CST_COFINS != "70" && item.CST_COFINS != "73" && item.CST_COFINS != "99") ? nfitem.BASECOFINS_SEM_ICMS : ((item.ALIQ_COFINS > 0) ? nfitem.BASECOFINS_SEM_ICMS : 0);
                                    }
                                    else
                                    {
                                        item.ALIQ_COFINS = nfitem.PERCCOFINS;
                                        // The CST list here is read from CST_COFINS and the rate
                                        // tested is ALIQ_COFINS, which was set on the line above.
                                        item.VL_BC_COFINS = (item.CST_COFINS != "49" && item.CST_COFINS != "70" && item.CST_COFINS != "73" && item.CST_COFINS != "99") ? nfitem.BASECOFINS_SEM_ICMS : ((item.ALIQ_COFINS > 0) ? nfitem.BASECOFINS_SEM_ICMS : 0);
                                        item.ALIQ_COFINS_QUANT = null;
                                        item.QUANT_BC_COFINS = null;
                                    }
                                    // Billing-note items take the account from the type F plan.
                                    item.COD_CTA = codPlanoContasTFCP;

                                    _RC170.Add(item);
                                    #endregion
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }

                        // All items carrying this header's PK are collected. When the header
                        // produced no items, every sum below is 0.
                        List<RC170> itens = _RC170.FindAll(f => f.FK == rc100.PK);
                        // Se tiver itens para este C100
                        if (itens != null)
                        {
                            // Items with CST "05" are summed into the ST fields and all others
                            // into the regular fields, with null values counted as 0. For example,
                            // PIS items of 16.50 (CST 01) and 2.00 (CST 05) give VL_PIS 16.50 and
                            // VL_PIS_ST 2.00.
                            decimal VL_PIS = itens.FindAll(c170 => c170.CST_PIS != "05").Sum(c170 => c170.VL_PIS ?? 0);
                            decimal VL_COFINS = itens.FindAll(c170 => c170.CST_COFINS != "05").Sum(c170 => c170.VL_COFINS ?? 0);
                            decimal VL_PIS_ST = itens.FindAll(c170 => c170.CST_PIS == "05").Sum(c170 => c170.VL_PIS ?? 0);
                            decimal VL_COFINS_ST = itens.FindAll(c170 => c170.CST_COFINS == "05").Sum(c170 => c170.VL_COFINS ?? 0);

                            // The header is read, updated and stored back at index i, so the
                            // totals end up in the _RC100 entry itself.
                            RC100 auxRC = _RC100[i];
                            auxRC.VL_PIS = VL_PIS;
                            auxRC.VL_COFINS = VL_COFINS;
                            auxRC.VL_PIS_ST = VL_PIS_ST;
                            auxRC.VL_COFINS_ST = VL_COFINS_ST;
                            _RC100[i] = auxRC;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged through gravaLog before it propagates to the caller
                    // of Retrieve.
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// The DAOs from RC180DAO through RC199DAO implement IRegistroDAO.Retrieve with the same
        /// try, log and rethrow shape as RC170DAO.
        /// </summary>
        public class RC180DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    // Any exception is logged and then rethrown, so the caller still sees the
                    // failure.
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        public class RC181DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        public class RC185DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        public class RC188DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        public class RC190DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }
            
        public class RC191DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        public class RC195DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        public class RC198DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// RC199DAO follows the same Retrieve shape as the other block C DAOs above.
        /// </summary>
        public class RC199DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    // As in the other DAOs, gravaLog runs before the exception leaves Retrieve.
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        public partial class RC380DAO : IRegistroDAO
        {
            /// <summary>
            /// This is the cache behind NFFATDEBITO_RC380. A null value means it is not built yet,
            /// and assigning null makes the next get build it again.
            /// </summary>
            public IQueryable<NFFAT> _NFFATDEBITO_RC380;
            public IQueryable<NFFAT> NFFATDEBITO_RC380
            {
                get
                {
                    // On first access, NFFAT_DEBITO is filtered to notes whose form, found in
                    // CDFORMULARIOS by CODFORM, points to an fis_doc_icms row with cod_doc_icms
                    // "02". The result is stored in the field as it is returned.
                    if (_NFFATDEBITO_RC380 == null)
                        return _NFFATDEBITO_RC380 = NFFAT_DEBITO.FindAll(nota => Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis => fis.cod_doc_icms == "02").Exists(fis => fis.id_fis_doc_icms == Globals.DBSOLUS.Tables.CDFORMULARIOS.FirstOrDefault(cdform => cdform.CODFORM == nota.CODFORM).id_fis_doc_icms));
                    // Later gets return the same stored query object without filtering again.
                    return _NFFATDEBITO_RC380;
                }
            }
        }
    }
}

/*
 * Builds the list of C100 records by going through three sets of invoices in turn:
 * credit-generating entry notes (NFENTRADA), then debit-generating issued notes, then
 * credit-generating issued notes (both NFFAT). Each record copies identifiers, dates and totals
 * from its note. It also looks up the document model through fis_doc_icms and the participant code
 * through the 0150 records in BLOCO_0, so those 0150 records must already be filled when Retrieve
 * runs. The first two sets come from properties that build their query once and keep it. Those
 * queries keep only notes whose document type code is 01, 1B, 04 or 55. Any exception is logged
 * and rethrown.
 */
using System;
using System.Linq;
using Draberix.Class;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using NFENTRADAITEM = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADAITEM;
using NFENTRADA = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADA;
using NFFAT = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;

namespace Draberix.Solus.EFD.PisCofins
{
    sealed partial class BLOCO_C
    {
        public partial class RC100DAO : IRegistroDAO
        {
            /// <summary>
            /// Clears _RC100 before refilling it, so a second call rebuilds the list instead of
            /// appending duplicates. If a failure happens partway through, the records added before
            /// it stay in the list.
            /// </summary>
            public void Retrieve()
            {
                try
                {
                    _RC100.Clear();
                    // One counter numbers the records across all three loops, so keys stay unique
                    // and follow loop order: two entry notes followed by one debit note get PK 1,
                    // 2 and 3.
                    int PK = 1;                    
                    // carregando as NFTs de crédito.
                    foreach(NFENTRADA nf in this.NFENTRADACREDITO_RC100)
                    {
                        RC100 registro = new RC100();
                        registro.PK = PK++;
                        // Every C100 record points at the same parent key, 1.
                        registro.FK = 1;
                        registro.ID_TABELA = nf.IDENF;
                        registro.TABELA_NOTA = TipoNota.NFENTRADA;
                        registro.IND_OPER = 0; // entrada
                        // Entry notes get emitter indicator 1, while both NFFAT loops set 0.
                        registro.IND_EMIT = 1;
                        // Finds the supplier participant by the note's CODFORN. When its COD_PART
                        // is zero or less, the problem is logged and COD_PART stays unset, but the
                        // record is still added to the list.
                        BLOCO_0.R0150 participante = BLOCO_0._R0150.FirstOrDefault(r => (r.CODCLI_FORN == nf.CODFORN) && (r.TIPO_PARTICIPANTE == TipoParticipante.Fornecedor));
                        if (participante.COD_PART <= 0)
                            Globals.log.Save("Erro ao escriturar o registro C100 referente as notas de entrada geradoras de crédito:\n" +
                                             "IDENF = " + nf.IDENF.ToString() +
                                             " => Não existe um participante FORNECEDOR no registro 0150 cujo CODFORN = " + nf.CODFORN + ".");
                        else
                            registro.COD_PART = participante.COD_PART; 
                        // COD_MOD stays unset when the note's id_fis_doc_icms matches no document
                        // type.
                        fis_doc_icms docIcms = Globals.DBSOLUS.Tables.fis_doc_icms
                            .FirstOrDefault(doc => doc.id_fis_doc_icms == nf.id_fis_doc_icms);
                        if (docIcms != null)
                            registro.COD_MOD = docIcms.cod_doc_icms;
                        // The status comes from NotaFiscal, looked up by table kind and note id.
                        // The NFFAT loops then use it to decide whether to stop after the
                        // identifying fields.
                        registro.COD_SIT = NotaFiscal.getStatusNotaFiscal(TipoNota.NFENTRADA, nf.IDENF);
                        registro.SER = nf.SERIE;
                        registro.NUM_DOC = nf.CODNOTA;
                        registro.CHV_NFE = ConvertValue.ToString(nf.CHAVEACESSO);
                        registro.DT_DOC = nf.DTEMISSAO;
                        registro.DT_E_S = nf.DTENTRADA;
                        registro.VL_DOC = nf.TOTNOTA.ToDecimal();
                        // Entry notes pass LancTelas.E, and both NFFAT loops pass LancTelas.F; the
                        // note number is the key in each case.
                        registro.IND_PGTO = FinanceiroBO.GetIndicadorTipoPagamento(LancTelas.E, nf.CODNOTA);
                        registro.VL_DESC = nf.VLRDESC.ToDecimal();
                        // The merchandise value is summed from the note's items rather than read
                        // from the header: items of 100.00 and 50.50 give VL_MERC 150.50.
                        registro.VL_MERC = Globals.DBSOLUSQueries.NFENTRADAITEMQuery.FindAll((NFENTRADAITEM item) => { return item.IDENF == nf.IDENF; })
                                .Sum(i => i.VLRTOTAL);
                        // The freight indicator is 0 when any freight is charged and 9 otherwise,
                        // so 12.00 gives 0 and 0.00 gives 9.
                        registro.IND_FRT = nf.VLRFRETE > 0m ? 0 : 9;
                        registro.VL_FRT = nf.VLRFRETE;
                        registro.VL_SEG = nf.VLRSEGURO;
                        registro.VL_OUT_DA = nf.VLRDESPACES;
                        registro.VL_BC_ICMS = nf.TOTBASEICMS;
                        registro.VL_ICMS = nf.TOTICMS;
                        registro.VL_BC_ICMS_ST = nf.TOTBASESUBST;
                        registro.VL_ICMS_ST = nf.TOTSUBSTRIB;
                        registro.VL_IPI = nf.TOTIPI;
                        // PIS and COFINS are taken from the note's credit totals.
                        registro.VL_PIS = nf.TOTPISCRED;
                        registro.VL_COFINS = nf.TOTCOFINSCRED;
                        _RC100.Add(registro);
                    }
                    // carregando as NFTs de débito.
                    foreach(NFFAT nf in this.NFFATDEBITO_RC100)
                    {
                        RC100 registro = new RC100();
                        registro.PK = PK++;
                        registro.FK = 1;
                        registro.ID_TABELA = nf.IDNFFAT;
                        registro.TABELA_NOTA = TipoNota.NFFAT;
                        // Only TIPOES exactly equal to "E" counts as an entry (0); the comparison
                        // is case-sensitive, so any other value, including "e", gives 1.
                        registro.IND_OPER = (nf.TIPOES.Equals("E") ? 0 : 1);
                        registro.IND_EMIT = 0;
                        registro.NUM_DOC = nf.CODNOTA;
                        registro.SER = nf.SERIE;
                        registro.COD_SIT = NotaFiscal.getStatusNotaFiscal(TipoNota.NFFAT, nf.IDNFFAT);                                               
                        registro.CHV_NFE = ConvertValue.ToString(nf.CHAVEACESSO);
                        // The model is found in two steps: the first form whose CODFORM equals the
                        // note's CODFORM converted to int supplies an id_fis_doc_icms, and that id
                        // selects the document type.
                        var docIcms = Globals.DBSOLUS.Tables.fis_doc_icms
                            .FirstOrDefault(doc => doc.id_fis_doc_icms == Globals.DBSOLUS.Tables.CDFORMULARIOS.FirstOrDefault(form => (form.CODFORM == nf.CODFORM.ToInt())).id_fis_doc_icms);
                        if (docIcms != null)
                            registro.COD_MOD = docIcms.cod_doc_icms;
                        // Under C# precedence this reads as status 2, or status 3, or status 4 or
                        // 5 together with model "55". Matching notes are added with only
                        // identifiers, status, series, key and model set; participant, dates and
                        // values are skipped.
                        if ((registro.COD_SIT == 2) || (registro.COD_SIT == 3) || (registro.COD_SIT == 4 || registro.COD_SIT == 5) && (registro.COD_MOD == "55"))
                        {
                            _RC100.Add(registro);
                            continue;
                        }
                        // Issued notes look up a customer participant by CODCLI. A COD_PART of
                        // zero or less is logged in the same way as for entry notes.
                        BLOCO_0.R0150 participante = BLOCO_0._R0150.FirstOrDefault(r => (r.CODCLI_FORN == nf.CODCLI) && (r.TIPO_PARTICIPANTE == TipoParticipante.Cliente));
                        if (participante.COD_PART <= 0)
                            Globals.log.Save("Erro ao escriturar o registro C100 referente as emissões de notas geradoras de débito:\n" +
                                             "IDENF = " + nf.IDNFFAT.ToString() +
                                             " => Não existe um participante CLIENTE no registro 0150 cujo CODCLI = " + nf.CODCLI + ".");
                        else
                            registro.COD_PART = participante.COD_PART;
                        registro.DT_DOC = nf.DTEMISSAO;
                        registro.DT_E_S = nf.DTSAIDA;
                        registro.IND_PGTO = FinanceiroBO.GetIndicadorTipoPagamento(LancTelas.F, nf.CODNOTA);
                        
                        registro.VL_DOC = nf.TOTVLRNOTA.ToDecimal();
                        registro.VL_DESC = nf.TOTVLRDESC.ToDecimal();
                        // The merchandise value is goods plus services from the header: 800.00 and
                        // 200.00 give 1000.00.
                        registro.VL_MERC = (nf.TOTVLRMERCADORIAS + nf.TOTVLRSERVICOS);
                        registro.IND_FRT = (nf.TOTVLRFRETE > 0 ? 0 : 9);
                        registro.VL_FRT = nf.TOTVLRFRETE;
                        registro.VL_SEG = nf.TOTVLRSEGURO;
                        registro.VL_OUT_DA = nf.TOTVLROUTRASDESP;
                        registro.VL_BC_ICMS = nf.TOTBASEICMS;
                        registro.VL_ICMS = nf.TOTVLRICMS;
                        registro.VL_BC_ICMS_ST = nf.TOTBASEICMSSUBST;
                        registro.VL_ICMS_ST = nf.TOTVLRICMSSUBST;
                        registro.VL_IPI = nf.TOTVLRIPI;
                        registro.VL_PIS = nf.TOTVLRPIS;
                        registro.VL_COFINS = nf.TOTVLRCOFINS;
                        // Substitution PIS and COFINS are set to zero for every issued note that
                        // reaches this point.
                        registro.VL_PIS_ST = 0;
                        registro.VL_COFINS_ST = 0;
                        _RC100.Add(registro);
                    }
                    // Credit-generating issued notes are read directly from NFFAT_CREDITO, with no
                    // document type filter in this method. Apart from that, they are filled like
                    // the debit loop.
                    foreach (NFFAT nf in NFFAT_CREDITO)
                    {
                        RC100 registro = new RC100();
                        registro.PK = PK++;
                        registro.FK = 1;
                        registro.ID_TABELA = nf.IDNFFAT;
                        registro.TABELA_NOTA = TipoNota.NFFAT;
                        registro.IND_OPER = (nf.TIPOES.Equals("E") ? 0 : 1);
                        registro.IND_EMIT = 0;
                        registro.NUM_DOC = nf.CODNOTA;
                        registro.COD_SIT = NotaFiscal.getStatusNotaFiscal(TipoNota.NFFAT, nf.IDNFFAT);
                        registro.SER = nf.SERIE;
                        registro.CHV_NFE = ConvertValue.ToString(nf.CHAVEACESSO);
                        var docIcms = Globals.DBSOLUS.Tables.fis_doc_icms
                            .FirstOrDefault(doc => doc.id_fis_doc_icms == Globals.DBSOLUS.Tables.CDFORMULARIOS.FirstOrDefault(form => (form.CODFORM == nf.CODFORM.ToInt())).id_fis_doc_icms);
                        if (docIcms != null)
                            registro.COD_MOD = docIcms.cod_doc_icms;
                        // Here each of the statuses 2 to 5 must come with model "55" before the
                        // note is added with identifying fields only. A status-2 note of another
                        // model goes on to be filled in full.
                        if (((registro.COD_SIT == 2) || 
                            (registro.COD_SIT == 3) || 
                            (registro.COD_SIT == 4) || (registro.COD_SIT == 5)) && (registro.COD_MOD == "55"))
                        {
                            _RC100.Add(registro);
                            continue;
                        }
                        BLOCO_0.R0150 participante = BLOCO_0._R0150.FirstOrDefault(r => (r.CODCLI_FORN == nf.CODCLI) && (r.TIPO_PARTICIPANTE == TipoParticipante.Cliente));
                        if (participante.COD_PART <= 0)
                            Globals.log.Save("Erro ao escriturar o registro C100 referente as emissões de notas geradoras de crédito:\n" +
                                             "IDENF = " + nf.IDNFFAT.ToString() +
                                             " => Não existe um participante CLIENTE no registro 0150 cujo CODCLI = " + nf.CODCLI + ".");
                        else
                            registro.COD_PART = participante.COD_PART;
                        // Dates go through ToDateTime in this loop, whereas the debit loop assigns
                        // them directly.
                        registro.DT_DOC = nf.DTEMISSAO.ToDateTime();
                        registro.DT_E_S = nf.DTSAIDA.ToDateTime();
                        registro.VL_DOC = nf.TOTVLRNOTA.ToDecimal();
                        registro.IND_PGTO = FinanceiroBO.GetIndicadorTipoPagamento(LancTelas.F, nf.CODNOTA);
                        registro.VL_DESC = nf.TOTVLRDESC.ToDecimal();
                        registro.VL_MERC = (nf.TOTVLRMERCADORIAS + nf.TOTVLRSERVICOS);
                        registro.IND_FRT = (nf.TOTVLRFRETE > 0 ? 0 : 9);
                        registro.VL_FRT = nf.TOTVLRFRETE;
                        registro.VL_SEG = nf.TOTVLRSEGURO;
                        registro.VL_OUT_DA = nf.TOTVLROUTRASDESP;
                        registro.VL_BC_ICMS = nf.TOTBASEICMS;
                        registro.VL_ICMS = nf.TOTVLRICMS;
                        registro.VL_BC_ICMS_ST = nf.TOTBASEICMSSUBST;
                        registro.VL_ICMS_ST = nf.TOTVLRICMSSUBST;
                        registro.VL_IPI = nf.TOTVLRIPI;
                        registro.VL_PIS = nf.TOTVLRPIS;
                        registro.VL_COFINS = nf.TOTVLRCOFINS;
                        registro.VL_PIS_ST = 0;
                        registro.VL_COFINS_ST = 0;
                        _RC100.Add(registro);
                    }
                }
                catch (Exception ecxc)
                {
                    // Logs the exception and then rethrows it, so the caller still sees the
                    // failure.
                    Globals.gravaLog(ecxc);
                    throw ecxc;
                }
            }
            /// <summary>
            /// Built on first read and then reused through _NFENTRADACREDITO_RC100. It keeps the
            /// credit entry notes whose id_fis_doc_icms belongs to a document type coded 01, 1B, 04
            /// or 55.
            /// </summary>
            IQueryable<NFENTRADA> NFENTRADACREDITO_RC100 
            { 
                get 
                { 
                    return 
                        _NFENTRADACREDITO_RC100 ?? 
                        ( _NFENTRADACREDITO_RC100 = NFENTRADA_CREDITO.FindAll(nota => 
                            Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis => 
                                    fis.cod_doc_icms == "01" || 
                                    fis.cod_doc_icms == "1B" ||
                                    fis.cod_doc_icms == "04" ||
                                    fis.cod_doc_icms == "55")
                                .Exists(fis => fis.id_fis_doc_icms == nota.id_fis_doc_icms)));
                }
            }
            /// <summary>
            /// Cached in the same way, but for debit NFFAT notes the document type is reached
            /// through the first CDFORMULARIOS row whose CODFORM equals the note's CODFORM.
            /// </summary>
            IQueryable<NFFAT> NFFATDEBITO_RC100
            {
                get 
                {
                    return 
                        _NFFATDEBITO_RC100 ?? 
                        (_NFFATDEBITO_RC100 = NFFAT_DEBITO.FindAll(nota => 
                            Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis => 
                                    fis.cod_doc_icms == "01" || 
                                    fis.cod_doc_icms == "1B" ||
                                    fis.cod_doc_icms == "04" || 
                                    fis.cod_doc_icms == "55")
                                .Exists(fis => 
                                    (fis.id_fis_doc_icms == Globals.DBSOLUS.Tables.CDFORMULARIOS
                                        .FirstOrDefault(cdform => cdform.CODFORM == nota.CODFORM).id_fis_doc_icms))));
                }
            }
        }
    }
}

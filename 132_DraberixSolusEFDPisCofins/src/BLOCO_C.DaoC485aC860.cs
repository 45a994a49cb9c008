/*
 * Builds the PIS/COFINS block C records C500, C501, C505, C485 and C860 from purchase notes,
 * consolidated summary items and model 59 sales, each DAO filling one shared list of the enclosing
 * BLOCO_C through Retrieve. Call order matters: RC500DAO reads _RC010 and _RC100, RC501DAO and
 * RC505DAO read _RC500, and RC485DAO reads _RC405, so those lists must already be filled. RC860DAO
 * reads only VDAPDV_MOD59. Each Retrieve clears its own list before refilling it, so a repeated
 * call replaces the earlier records instead of appending to them. Errors are logged and rethrown
 * to the caller.
 */
using System;
using System.Linq;
using System.Web;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using System.Data;
using Draberix.ExtensionMethods;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using NFENTRADAITEM = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADAITEM;
using NFENTRADA = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADA;
using Draberix.Solus.Entity.Entities.DBSOLUS;

namespace Draberix.Solus.EFD.PisCofins
{
    sealed partial class BLOCO_C
    {
        #region RC500
        /// <summary>
        /// Emits one C500 per credit-generating purchase note of document code 06, 28 or 29, linked
        /// to a C010 parent.
        /// </summary>
        public class RC500DAO : IRegistroDAO
        {
            #region NFENTRADACREDITO_RC500
            /// <summary>
            /// Cache for the filtered note query. It is built on first read and reused by later
            /// reads of the same DAO instance, so a new instance is needed to pick up different
            /// source data.
            /// </summary>
            private IQueryable<NFENTRADA> _NFENTRADACREDITO_RC500;
            private IQueryable<NFENTRADA> NFENTRADACREDITO_RC500
            {
                get
                {
                    if (_NFENTRADACREDITO_RC500 == null)
                    {
                        // A note passes only if its fis_doc_icms code is 06, 29 or 28, it is not
                        // in status "CA", and its CFOP is classed as GeraCredito. The last FindAll
                        // then drops any note whose IDENF is already the ID_TABELA of a C100
                        // record, so _RC100 must be filled before this first runs.
                        return _NFENTRADACREDITO_RC500 = NFENTRADA_CREDITO.FindAll(nota => Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis => fis.cod_doc_icms == "06" || fis.cod_doc_icms == "29" || fis.cod_doc_icms == "28")
                                                                                                                               .Exists(fis => fis.id_fis_doc_icms == nota.id_fis_doc_icms)
                                                                                            && nota.STATUS_NF != "CA"
                                                                                            && CFOP.GetTipoReceita(nota.CODCFOP) == CFOPReceita.GeraCredito)
                                                            .FindAll(N => !_RC100.Exists(R => R.ID_TABELA == N.IDENF));
                    }
                    return _NFENTRADACREDITO_RC500;
                }
            }
            #endregion NFENTRADACREDITO_RC500

            /// <summary>
            /// Método que preenche a Registro C500 - Nota Fiscal/Conta de Energia Elétrica (códigos 06,28 e 29)
            /// </summary>
            public void Retrieve()
            {
                try
                {
                    // Clearing first means a second call replaces the list instead of duplicating
                    // its contents.
                    _RC500.Clear();
                    int i = 1;

                    // Every qualifying note is emitted once under each C010 parent. With two C010
                    // records and three notes, six C500 records are produced with PK 1 to 6.
                    foreach (RC010 Pai in _RC010)
                    {
                        foreach (NFENTRADA Nota in NFENTRADACREDITO_RC500)
                        {
                            RC500 objRegistro = new RC500();

                            // PK counts up across all parents, and C501 and C505 use it as their
                            // FK.
                            objRegistro.PK = i++;
                            objRegistro.FK = Pai.PK;
                            // ID_TABELA keeps the note id so that C501 and C505 can find this
                            // note's items again.
                            objRegistro.ID_TABELA = Nota.IDENF;
                            objRegistro.COD_PART = Nota.CODFORN.ToString();
                            // COD_MOD is the note's fis_doc_icms code, or an empty string when no
                            // row matches.
                            var docIcms = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(D => D.id_fis_doc_icms == Nota.id_fis_doc_icms);
                            objRegistro.COD_MOD = docIcms != null ? docIcms.cod_doc_icms : string.Empty;
                            objRegistro.COD_SIT = NotaFiscal.getStatusNotaFiscal(TipoNota.NFENTRADA, Nota.IDENF).ToString();
                            objRegistro.SER = Nota.SERIE;
                            objRegistro.SUB = Nota.SUBSERIE;
                            objRegistro.NUM_DOC = Nota.CODNOTA.ToString();
                            // DT_DOC, DT_ENT and VL_DOC read .Value, so a note with no emission
                            // date, entry date or total throws InvalidOperationException, and
                            // Retrieve logs and rethrows it.
                            objRegistro.DT_DOC = Nota.DTEMISSAO.Value;
                            objRegistro.DT_ENT = Nota.DTENTRADA.Value;
                            objRegistro.VL_DOC = Nota.TOTNOTA.Value;
                            objRegistro.VL_ICMS = Nota.TOTICMS;
                            // A note without complementary info leaves COD_INF empty.
                            var infoComplementar = Globals.DBSOLUS.Tables.CDINFOCOMPLEMENTAR.FirstOrDefault(I => Nota.IDINFOCOMPLEMENTAR.HasValue && I.IDINFOCOMPLEMENTAR == Nota.IDINFOCOMPLEMENTAR.Value);
                            objRegistro.COD_INF = infoComplementar != null ? infoComplementar.INFO : string.Empty;
                            // PIS and COFINS take the note's credit totals, not its debit totals.
                            objRegistro.VL_PIS = Nota.TOTPISCRED;
                            objRegistro.VL_COFINS = Nota.TOTCOFINSCRED;

                            _RC500.Add(objRegistro);
                        }
                    }
                }
                catch (Exception Erro)
                {
                    // The error is logged and then passed on, so the caller still sees the
                    // failure.
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC500

        #region RC501
        /// <summary>
        /// Emits C501 PIS lines for each C500 by grouping that note's items on product code and PIS
        /// CST.
        /// </summary>
        public class RC501DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _RC501.Clear();
                    int i = 1;

                    foreach (RC500 Pai in _RC500)
                    {
                        // QRY holds every item of the parent note, matched by the IDENF stored in
                        // ID_TABELA.
                        var QRY = Globals.DBSOLUSQueries.NFENTRADAITEMQuery.FindAll(I => I.IDENF == Pai.ID_TABELA);
                        // One item is kept per distinct pair of CODPROD and CSTPIS. It serves as
                        // the representative whose non-summed fields fill the record.
                        var QRYD = QRY.Distinct((NFENTRADAITEM x, NFENTRADAITEM y) => x.CODPROD == y.CODPROD && x.CSTPIS == y.CSTPIS);

                        foreach (NFENTRADAITEM Item in QRYD)
                        {
                            RC501 objRegistro = new RC501();

                            // The counter is not reset per parent, so C501 PKs stay unique across
                            // all notes.
                            objRegistro.PK = i++;
                            objRegistro.FK = Pai.PK;

                            // ITENS collects every item of the note that shares the
                            // representative's product and CST. For example, items of product A
                            // with CST 50 worth 100 and 50, plus product B with CST 50 worth 30,
                            // give two records with VL_ITEM 150 and 30.
                            IQueryable<NFENTRADAITEM> ITENS = QRY.Where(I => I.CODPROD == Item.CODPROD
                                                                          && I.CSTPIS == Item.CSTPIS);

                            objRegistro.CST_PIS = CST.GetCodCST(Item.CSTPIS, CSTTipoPisCofins.PIS);
                            // VL_ITEM, VL_BC_PIS and VL_PIS are sums over the group. The .Value
                            // calls throw if a sum comes back null.
                            objRegistro.VL_ITEM = ITENS.Sum(I => I.VLRTOTAL).Value;
                            objRegistro.NAT_BC_CRED = NaturezaBCCredito.GetCodBCCredito(Item.COD_NAT_BC_CRED_PIS);
                            objRegistro.VL_BC_PIS = ITENS.Sum(I => I.BASEPISCRED).Value;
                            // The rate comes only from the representative item. A group whose
                            // items carry different PERCPISCRED values still reports that single
                            // rate.
                            objRegistro.ALIQ_PIS = Item.PERCPISCRED.Value;
                            objRegistro.VL_PIS = ITENS.Sum(I => I.VLRPISCRED).Value;

                            // COD_CTA is the first account plan found for the note's financial
                            // entries of type "E", or null when there is none.
                            var Lanc_Financ = FinanceiroBO.GetPLANO_CONTASByLANC_FINRef("E", Item.IDENF).FirstOrDefault();
                            objRegistro.COD_CTA = Lanc_Financ?.CODPLANOCONTAS;

                            _RC501.Add(objRegistro);
                        }
                    }
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC501

        #region RC505
        /// <summary>
        /// Mirrors RC501DAO for COFINS, producing C505 lines that group the note's items on product
        /// code and COFINS CST.
        /// </summary>
        public class RC505DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _RC505.Clear();
                    int i = 1;

                    foreach (RC500 Pai in _RC500)
                    {
                        var QRY = Globals.DBSOLUSQueries.NFENTRADAITEMQuery.FindAll(I => I.IDENF == Pai.ID_TABELA);
                        // Grouping uses CSTCOFINS, so a note can yield a different number of C505
                        // than C501 lines when its items' PIS and COFINS CSTs group differently.
                        var QRYD = QRY.Distinct((NFENTRADAITEM x, NFENTRADAITEM y) => x.CODPROD == y.CODPROD && x.CSTCOFINS == y.CSTCOFINS);

                        foreach (NFENTRADAITEM Item in QRYD)
                        {
                            RC505 objRegistro = new RC505();

                            objRegistro.PK = i++;
                            objRegistro.FK = Pai.PK;

                            var ITENS = QRY.Where(I => I.CODPROD == Item.CODPROD && I.CSTCOFINS == Item.CSTCOFINS);

                            objRegistro.CST_COFINS = CST.GetCodCST(Item.CSTCOFINS, CSTTipoPisCofins.COFINS);
                            objRegistro.VL_ITEM = ITENS.Sum(I => I.VLRTOTAL).Value;
                            objRegistro.NAT_BC_CRED = NaturezaBCCredito.GetCodBCCredito(Item.COD_NAT_BC_CRED_COFINS);
                            objRegistro.VL_BC_COFINS = ITENS.Sum(I => I.BASECOFINSCRED).Value;
                            // As with PIS, the COFINS rate is taken from the representative item
                            // alone.
                            objRegistro.ALIQ_COFINS = Item.PERCCOFINSCRED.Value;
                            objRegistro.VL_COFINS = ITENS.Sum(I => I.VLRCOFINSCRED).Value;

                            var Lanc_Financ = FinanceiroBO.GetPLANO_CONTASByLANC_FINRef("E", Item.IDENF).FirstOrDefault();
                            objRegistro.COD_CTA = Lanc_Financ?.CODPLANOCONTAS;

                            _RC505.Add(objRegistro);
                        }
                    }
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC505

        #region RC509
        public class RC509DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC509

        #region RC600
        public class RC600DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC600

        #region RC601
        public class RC601DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC601

        #region RC605
        public class RC605DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC605

        #region RC609
        public class RC609DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC609

        #region RC485
        /// <summary>
        /// Emits C485 COFINS lines from the consolidated summary items that belong to each C405
        /// parent.
        /// </summary>
        public class RC485DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _RC485.Clear();

                    foreach (RC405 Pai in _RC405)
                    {
                        // Only COFINS-type items of this parent with VL_ITEM above zero are kept.
                        // Items with zero or negative value produce no record.
                        var itemQry = itensMapaResumoConsolidados.FindAll(i => i.FK == Pai.PK && i.tipo == CSTTipoPisCofins.COFINS && i.VL_ITEM > decimal.Zero);

                        foreach(RalmefenItemMapaResumo item in itemQry)
                        {
                            RC485 objRegistro = new RC485();

                            // PK and FK are copied from the consolidated item instead of being
                            // counted here, so their uniqueness depends on how those items were
                            // numbered.
                            objRegistro.PK = item.PK;
                            objRegistro.FK = item.FK;
                            objRegistro.CST_COFINS = item.CST_COFINS;
                            objRegistro.VL_ITEM = item.VL_ITEM;
                            objRegistro.COD_ITEM = item.COD_ITEM;
                            objRegistro.VL_COFINS = item.VL_COFINS;

                            // CST 03 and 04 report COFINS by quantity, filling quantity base and
                            // per-unit rate and nulling the value base and percentage. Every other
                            // CST does the reverse, so exactly one of the two pairs is set on each
                            // record.
                            if (objRegistro.CST_COFINS == "03" || objRegistro.CST_COFINS == "04")
                            {
                                objRegistro.ALIQ_COFINS_QUANT = item.ALIQ_COFINS_QUANT;
                                objRegistro.QUANT_BC_COFINS = item.QUANT_BC_COFINS;
                                objRegistro.VL_BC_COFINS = null;
                                objRegistro.ALIQ_COFINS = null;
                            }
                            else
                            {
                                objRegistro.ALIQ_COFINS_QUANT = null;
                                objRegistro.QUANT_BC_COFINS = null;
                                objRegistro.VL_BC_COFINS = item.VL_BC_COFINS;
                                objRegistro.ALIQ_COFINS = item.ALIQ_COFINS;
                            }

                            objRegistro.COD_CTA = item.COD_CTA;

                            _RC485.Add(objRegistro);
                        }
                    }
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC485

        #region RC489
        public class RC489DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC489

        #region RC490
        public class RC490DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC490

        #region RC491
        public class RC491DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC491

        #region RC495
        public class RC495DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC495

        #region RC499
        public class RC499DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC499

        #region RC800
        public class RC800DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC800

        #region RC810
        public class RC810DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC810

        #region RC820
        public class RC820DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC820

        #region RC830
        public class RC830DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception Erro)
                {
                    Globals.gravaLog(Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC830

        #region RC860
        /// <summary>
        /// Registro C860: INFORMAÇÃO DO FABRICANTE DO SAT (ICMS 155)
        /// </summary>
        public class RC860DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // C860 records are rebuilt from scratch on every call.
                    _RC860.Clear();
                    int i = 1;

                    // One representative sale is kept per pair of SAT serial number (NUMSERIEECF)
                    // and emission date, so each device and day yields at most one C860.
                    var dados = VDAPDV_MOD59.Distinct((x, y) => x.NUMSERIEECF == y.NUMSERIEECF && x.DTEMISSAO == y.DTEMISSAO);

                    foreach (VDAPDV vda in dados)
                    {
                        // SATPDV holds all model 59 sales of that device and day. It is null when
                        // the serial number is null or empty, which skips the pair entirely.
                        IQueryable<VDAPDV> SATPDV = String.IsNullOrEmpty(vda.NUMSERIEECF) ? null : VDAPDV_MOD59.FindAll(e => e.NUMSERIEECF == vda.NUMSERIEECF && e.DTEMISSAO == vda.DTEMISSAO);

                        // A pair is emitted when it has more than one sale, or exactly one sale
                        // whose CANCELADO is "N". With a single sale, vda is that sale. A lone
                        // sale with any other CANCELADO value produces no record.
                        if (SATPDV != null && SATPDV.Any() && ((SATPDV.Count() > 1) || (SATPDV.Count() == 1 && vda.CANCELADO.Equals("N"))))
                        {
                            // The first and last document numbers are the lowest and highest COO
                            // among the pair's sales. Cancelled sales are included when there are
                            // several. For COO values 10, 11 and 12 the record gets DOC_INI "10"
                            // and DOC_FIM "12".
                            int? valorMinimo = SATPDV.Min(c => c.COO);
                            int? valorMaximo = SATPDV.Max(c => c.COO);

                            RC860 objRegistro = new RC860();

                            objRegistro.PK = i++;
                            // Every C860 gets FK 1 and model code "59", whatever the sale data.
                            objRegistro.FK = 1;
                            objRegistro.COD_MOD = "59";
                            objRegistro.NR_SAT = vda.NUMSERIEECF;
                            objRegistro.DT_DOC = vda.DTEMISSAO;
                            // A missing minimum or maximum COO is written as the string "0".
                            objRegistro.DOC_INI = valorMinimo.HasValue ? valorMinimo.Value.ToString() : "0";
                            objRegistro.DOC_FIM = valorMaximo.HasValue ? valorMaximo.Value.ToString() : "0";

                            _RC860.Add(objRegistro);
                        }
                    }
                }
                catch (Exception Erro)
                {
                    // This DAO logs through Globals.log.Save with its own message instead of
                    // gravaLog, then rethrows the error.
                    Globals.log.Save("Exceção Registro C860", Erro);
                    throw Erro;
                }
            }
        }
        #endregion RC860
    }
}

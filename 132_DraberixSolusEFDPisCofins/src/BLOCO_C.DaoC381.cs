/*
 * Builds detail records (RC381) under each RC380 summary whose VL_DOC is positive. It groups the
 * items of the selected notes by PIS CST, product and PIS rate. Two lazily cached queries feed
 * Retrieve. The first selects notes whose form (CDFORMULARIOS) points to a fis_doc_icms row coded
 * "02". The second selects items whose STATUS is not "CA". Each group produces one record with
 * item and PIS totals, either a value base with a percent rate or a quantity with a per-unit rate
 * depending on the CST, plus an account code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using Draberix.Controls;
using Draberix.Data;

namespace Draberix.Solus.EFD.PisCofins
{
    partial class BLOCO_C
    {
        public class RC381DAO: IRegistroDAO
        {
            /// <summary>
            /// Built on first read of the matching property and reused for the lifetime of this DAO
            /// instance.
            /// </summary>
            private IQueryable<NFFAT> _NFFATDEBITO_RC381;
            private IQueryable<NFFATITEM> _NFFATITEMDEBITO_RC381;

            public IQueryable<NFFAT> NFFATDEBITO_RC381
            {
                get
                {
                    if (_NFFATDEBITO_RC381 == null)
                    {
                        // A note is kept when the id_fis_doc_icms of its form equals the id of
                        // some fis_doc_icms row with code "02".
                        return _NFFATDEBITO_RC381 = NFFAT_DEBITO.FindAll(nota => Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis => fis.cod_doc_icms == "02").Exists(fis => fis.id_fis_doc_icms == Globals.DBSOLUS.Tables.CDFORMULARIOS.FirstOrDefault(cdform => cdform.CODFORM == nota.CODFORM).id_fis_doc_icms));
                    }
                    else
                    {
                        return _NFFATDEBITO_RC381;
                    }
                }
            }
            private IQueryable<NFFATITEM> NFFATITEMDEBITO_RC381
            {
                get
                {
                    if (_NFFATITEMDEBITO_RC381 == null)
                    {
                        return _NFFATITEMDEBITO_RC381 = NFFATITEM_DEBITO.FindAll(item => item.STATUS != "CA");
                    }
                    else
                    {
                        return _NFFATITEMDEBITO_RC381;
                    }
                }
            }

            public void Retrieve()
            {
                try
                {
                    BLOCO_C._RC381.Clear();

                    // RC380 records whose VL_DOC is zero or less get no detail records.
                    foreach (RC380 _RC380 in BLOCO_C._RC380)
                    {
                        if (_RC380.VL_DOC > 0)
                        {
                            // This query does not depend on _RC380, so every qualifying summary
                            // gets the same groups.
                            IQueryable<NFFATITEM> _NFFATITEM = NFFATITEMDEBITO_RC381.FindAll(I => NFFATDEBITO_RC381.Exists(N => N.IDNFFAT == I.IDNFFAT));
                            // Keeps one representative item per distinct (CSTPIS, CODPROD,
                            // PERCPIS) combination, as defined by the comparer lambda.
                            IEnumerable<NFFATITEM> _NFFATITEMDistinct = Generic.Distinct(_NFFATITEM.Select(I => I), (x, y) => x.CSTPIS == y.CSTPIS && x.CODPROD == y.CODPROD && x.PERCPIS == y.PERCPIS);

                            // PK numbering restarts at 1 under each RC380.
                            int id = 1;
                            foreach (NFFATITEM Comb in _NFFATITEMDistinct)
                            {
                                RC381 _RC381 = new RC381();

                                _RC381.PK = id++;
                                _RC381.FK = _RC380.PK;

                                IQueryable<NFFATITEM> _NFFATITEMlist = _NFFATITEM.Where(I => I.CSTPIS == Comb.CSTPIS && I.PERCPIS == Comb.PERCPIS && I.CODPROD == Comb.CODPROD);

                                _RC381.CST_PIS = BLL.Rules.CST.GetCodCST(Comb.CSTPIS, CSTTipoPisCofins.PIS);
                                _RC381.COD_ITEM = Comb.CODPROD.ToString();
                                _RC381.VL_ITEM = _NFFATITEMlist.Sum(I => I.VLRTOTAL).Value;
                                _RC381.VL_PIS = _NFFATITEMlist.Sum(I => I.VLRPIS_SEM_ICMS).Value;

                                // CST "03" and "04" use quantity fields. For example, PIS 12.3456
                                // rounds to 12.35 and a quantity of 4 gives a rate of 12.35/4 =
                                // 3.0875, which rounds to 3.09.
                                if (_RC381.CST_PIS == "03" || _RC381.CST_PIS == "04")
                                {
                                    decimal qtdTotal = Math.Round(_NFFATITEMlist.Sum(I => I.QTDE).Value, 3);
                                    decimal _VL_PIS = Math.Round(_RC381.VL_PIS, 2);
                                    decimal _ALIQ_PIS_QUANT = Math.Round(_VL_PIS / qtdTotal, 2);

                                    _RC381.VL_BC_PIS = null;
                                    _RC381.ALIQ_PIS = null;
                                    _RC381.ALIQ_PIS_QUANT = _ALIQ_PIS_QUANT;
                                    _RC381.QUANT_BC_PIS = qtdTotal;
                                }
                                else
                                {
                                    // Value-based CSTs fill the base and the percent rate and
                                    // leave the quantity fields null, so only one of the two forms
                                    // is set.
                                    _RC381.VL_BC_PIS = _NFFATITEMlist.Sum(I => I.BASEPIS_SEM_ICMS).Value;
                                    _RC381.ALIQ_PIS = Comb.PERCPIS;
                                    _RC381.ALIQ_PIS_QUANT = null;
                                    _RC381.QUANT_BC_PIS = null;
                                }

                                // The account is looked up only from the representative item's
                                // IDNFFAT. Other notes in the same group do not affect COD_CTA.
                                PLANO_CONTAS planoContas = BLL.Rules.FinanceiroBO.GetPLANO_CONTASByLANC_FINRef("F", Comb.IDNFFAT).FirstOrDefault();

                                // When no plan-of-accounts row is found, COD_CTA is left null.
                                _RC381.COD_CTA = planoContas.IsNotNull() ? planoContas.CODPLANOCONTAS : null;

                                BLOCO_C._RC381.Add(_RC381);
                            }
                        }
                    }
                }
                catch (Exception Er)
                {
                    Globals.gravaLog(Er);
                    throw Er;
                }
            }
        }
    }
}

/*
 * Builds C385 COFINS records under each C380 record whose VL_DOC is positive, one record per
 * distinct combination of COFINS CST, product code and COFINS rate among the debit invoice items.
 * For each combination it sums the item totals and COFINS values of the matching items, then fills
 * either the quantity-based fields (CST 03 or 04) or the value-based fields. The account code
 * comes from the first chart-of-accounts entry found for the kept item's invoice. _RC380 must be
 * filled before Retrieve runs, and _RC385 is cleared and rebuilt on every call.
 */
using System;
using System.Linq;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;

namespace Draberix.Solus.EFD.PisCofins
{
    partial class BLOCO_C
    {
        public partial class RC385DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _RC385.Clear();

                    foreach (var r380 in _RC380)
                    {
                        // C380 records with a zero or negative VL_DOC get no C385 children.
                        if (r380.VL_DOC > 0M)
                        {
                            // The filter does not use r380, so every qualifying C380 receives the
                            // same set of item groups.
                            IQueryable<NFFATITEM> nFFATITENS = NFFATITEMDEBITO_RC385.FindAll(I => NFFATDEBITO_RC385.Exists(N => N.IDNFFAT == I.IDNFFAT));

                            // The comparer keeps one item per CST/product/rate key, and any other
                            // field read from item, such as IDNFFAT, comes from whichever item was
                            // kept.
                            var itensAgrupados = nFFATITENS.Select(I => I).Distinct(
                                    (x, y) => x.CSTCOFINS == y.CSTCOFINS
                                    && x.CODPROD == y.CODPROD
                                    && x.PERCCOFINS == y.PERCCOFINS
                                    );
                            // pk restarts at 1 for each C380, so PK is unique only within one
                            // parent.
                            int pk = 1;
                            foreach (var item in itensAgrupados)
                            {

                                var registroRC385 = new RC385()
                                {
                                    PK = pk++
                                    ,
                                    FK = r380.PK
                                    ,
                                    CST_COFINS = CST.GetCodCST(item.CSTCOFINS, CSTTipoPisCofins.COFINS)
                                    ,
                                    COD_ITEM = item.CODPROD.ToString()
                                    ,
                                    VL_ITEM = nFFATITENS.FindAll(I => I.CSTCOFINS == item.CSTCOFINS && I.PERCCOFINS == item.PERCCOFINS && I.CODPROD == item.CODPROD).Sum(I => I.VLRTOTAL).Value
                                    ,
                                    VL_COFINS = nFFATITENS.FindAll(I => I.CSTCOFINS == item.CSTCOFINS && I.PERCCOFINS == item.PERCCOFINS && I.CODPROD == item.CODPROD).Sum(I => I.VLRCOFINS_SEM_ICMS).Value
                                };


                                // For CST 03 or 04 the rate is per unit: quantity 12.5 with COFINS
                                // 9.80 gives 9.80 / 12.5 = 0.784, rounded to 0.78, and the value
                                // base and percentage rate are cleared; a summed quantity of zero
                                // would make the division throw.
                                if (registroRC385.CST_COFINS == "03" || registroRC385.CST_COFINS == "04")
                                {
                                    decimal quant = Math.Round(nFFATITENS.FindAll(I => I.CSTCOFINS == item.CSTCOFINS && I.PERCCOFINS == item.PERCCOFINS && I.CODPROD == item.CODPROD).Sum(I => I.QTDE).Value, 3);
                                    decimal cof = Math.Round(registroRC385.VL_COFINS, 2);

                                    decimal aliant_quant = Math.Round(cof / quant, 2);

                                    registroRC385.VL_BC_COFINS = null;
                                    registroRC385.ALIQ_COFINS = null;
                                    registroRC385.ALIQ_COFINS_QUANT = aliant_quant;
                                    registroRC385.QUANT_BC_COFINS = quant;
                                }
                                else
                                {

                                    registroRC385.VL_BC_COFINS = (nFFATITENS.FindAll(I => I.CSTCOFINS == item.CSTCOFINS && I.PERCCOFINS == item.PERCCOFINS && I.CODPROD == item.CODPROD).Sum(I => I.BASEPIS_SEM_ICMS)).Value;
                                    // The percentage rate is taken from the kept item, which is
                                    // valid for the whole group because the rate is part of the
                                    // grouping key.
                                    registroRC385.ALIQ_COFINS = item.PERCCOFINS;
                                    registroRC385.ALIQ_COFINS_QUANT = null;
                                    registroRC385.QUANT_BC_COFINS = null;
                                }
                                // The "F" reference and the invoice id select the ledger entries;
                                // when none exist COD_CTA stays null.
                                PLANO_CONTAS pLANO_CONTAS = FinanceiroBO.GetPLANO_CONTASByLANC_FINRef("F", item.IDNFFAT)
                                    .FirstOrDefault();
                                registroRC385.COD_CTA = pLANO_CONTAS?.CODPLANOCONTAS;

                                _RC385.Add(registroRC385);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and then rethrown, so a failure stops the generation of
                    // this register.
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }
    }
}

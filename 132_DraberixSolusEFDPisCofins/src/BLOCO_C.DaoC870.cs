/*
 * Builds the C870 records from the C860 records already held in BLOCO_C._RC860. For each C860
 * entry it finds the matching SAT sale documents and gathers their items. It then emits one C870
 * row per distinct combination of product, CFOP, PIS/COFINS CST and PIS/COFINS rate. The shared
 * static list _RC870 is cleared and refilled, so _RC860 must be populated before Retrieve runs.
 * The two private helpers turn the numeric CST on an item into the two-digit code stored on the
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Functions;
using Draberix.Log_Events;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using Draberix.Solus.Param;
using Draberix.Functions.ExtensionMethods;
using Draberix.Solus.EFD.PisCofins.DAO;
using Draberix.Solus.EFD.PisCofins.DAO.DAOInterfaces;
using Draberix.Solus.Entity.Migrations;

namespace Draberix.Solus.EFD.PisCofins
{
    sealed partial class BLOCO_C
    {

        
        #region REGISTROS

        #region RC870

        /// <summary>
        /// Implements IRegistroDAO for C870; Retrieve returns nothing and instead writes into
        /// BLOCO_C's static record lists.
        /// </summary>
        public class RC870DAO : IRegistroDAO
        {
            #region IRegistroDAO Members

            public void Retrieve()
            {
                try
                {
                    // Clearing first makes a repeated call rebuild the list instead of appending
                    // duplicate rows.
                    BLOCO_C._RC870.Clear();
                    // One counter serves all C860 parents, so PKs are unique across the whole list
                    // rather than restarting per parent.
                    var number = 1;
                    var ctas = FinanceiroBO.ObtemPlanoDeContasAgrupadoTipoC();
                    // The account with the lowest NIVEL is used for every row; if the query
                    // returns no accounts, COD_CTA stays null.
                    var cta = ctas.OrderBy(p => p.NIVEL).FirstOrDefault()?.CODPLANOCONTAS;

                    foreach (var rc860 in BLOCO_C._RC860)
                    {
                        // Sales are matched to the C860 entry by SAT serial number and emission
                        // date.
                        var notas = VDAPDV_MOD59.FindAll(c => c.NUMSERIEECF == rc860.NR_SAT && c.DTEMISSAO == rc860.DT_DOC);
                        var itens = new List<VDAPDVITEMPIS>();
                        foreach (var cupom in notas)
                        {
                            // Items whose PIS or COFINS CST equals 3 are left out of every total
                            // below.
                            itens.AddRange(Globals.DBSOLUSQueries.VDAPDVITEM59Query.Where(vdapdvitem => vdapdvitem.IDVDAPDV == cupom.IDVDAPDV 
                                && (vdapdvitem.CSTPIS != 3) && (vdapdvitem.CSTCOFINS != 3)));
                        }

     
                        // These six fields form the grouping key; the ordering sets the output
                        // order by product, then PIS CST, then PIS rate.
                        var distintos = itens.Distinct((x,y)=> x.CODPROD == y.CODPROD && x.CODCFOP == y.CODCFOP && x.CSTPIS == y.CSTPIS &&
                            x.PERCPIS == y.PERCPIS && x.CSTCOFINS == y.CSTCOFINS && x.PERCCOFINS == y.PERCCOFINS).OrderBy(x=>x.CODPROD).ThenBy(x=>x.CSTPIS).ThenBy(x=>x.PERCPIS);

                        foreach (var distinct in distintos)
                        {
                            // The same six-field test as the distinct key collects every item of
                            // the group. For example, two items of one product with equal CFOP,
                            // CSTs and rates and liquid totals 30 and 20 give totalProduto 50.
                            var produtos = itens.FindAll(x => x.CODPROD == distinct.CODPROD && x.CODCFOP == distinct.CODCFOP && x.CSTPIS == distinct.CSTPIS &&
                                x.PERCPIS == distinct.PERCPIS && x.CSTCOFINS == distinct.CSTCOFINS && x.PERCCOFINS == distinct.PERCCOFINS);
                            var totalProduto = produtos.Sum(p => Convert.ToDecimal(p.TOTALITEMLIQ));
                            // Groups that total zero or less produce no row and do not consume a
                            // PK.
                            if (totalProduto <= decimal.Zero)
                            {
                                continue;
                            }

                            var item = new RC870();
                            item.PK = number++;
                            // FK ties the row to the C860 parent it was derived from.
                            item.FK = rc860.PK;
                            item.ALIQ_COFINS = distinct.PERCCOFINS;
                            item.ALIQ_PIS = distinct.PERCPIS;
                            item.CFOP = distinct.CODCFOP;
                            item.COD_CTA = cta;
                            item.COD_ITEM = distinct.CODPROD.ToString();
                            // Unrecognised or null CST values leave the corresponding CST field
                            // null.
                            AdicionaCstCofins(distinct, ref item);
                            AdicionaCstPis(distinct, ref item);
                            // With ExcluirIcmsBasePisCofins set, both bases sum the ICMS-free base
                            // fields. Otherwise both equal the liquid total, which is 50 in the
                            // example above.
                            item.VL_BC_COFINS = (Globals.ExcluirIcmsBasePisCofins ? produtos.Sum(p=> Convert.ToDecimal(p.BASECOFINS_SEM_ICMS)) : totalProduto);
                            item.VL_BC_PIS = Globals.ExcluirIcmsBasePisCofins ? produtos.Sum(p => Convert.ToDecimal(p.BASEPIS_SEM_ICMS)) : totalProduto;
                            // Tax amounts always sum the ICMS-free value fields, whatever the
                            // ExcluirIcmsBasePisCofins flag says.
                            item.VL_COFINS = produtos.Sum(p => Convert.ToDecimal(p.VLRCOFINS_SEM_ICMS));
                            item.VL_DESC = produtos.Sum(p => Convert.ToDecimal(p.VLRDESC));
                            item.VL_ITEM = totalProduto;
                            item.VL_PIS = produtos.Sum(p => Convert.ToDecimal(p.VLRPIS_SEM_ICMS));
                            _RC870.Add(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and then rethrown, so the caller still sees the
                    // failure.
                    Globals.log.Save("Exceção Registro C870", ex);
                    throw ex;
                }
            }

            /// <summary>
            /// Maps the item's PIS CST to two-digit text. Codes 1-4 and 6-9 are zero-padded, so 7
            /// becomes "07". Codes 10 and 49 give "49", 33 and 99 give "99", and 5 and 34 give
            /// "05". Any other value, or null, yields null.
            /// </summary>
            private static void AdicionaCstPis(VDAPDVITEMPIS distinct, ref RC870 rc870)
            {
                if (distinct.CSTPIS != null)
                    switch (distinct.CSTPIS.Value)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            {
                                // The "00" format pads single digits to two characters.
                                rc870.CST_PIS = distinct.CSTPIS.Value.ToString("00");
                                break;
                            }
                        case 10:
                            {
                                rc870.CST_PIS = "49";
                                break;
                            }
                        case 33:
                            {
                                rc870.CST_PIS = "99";
                                break;
                            }
                        case 34:
                            {
                                rc870.CST_PIS = "05";
                                break;
                            }
                        case 49:
                            {
                                rc870.CST_PIS = "49";
                                break;
                            }
                        case 99:
                            {
                                rc870.CST_PIS = "99";
                                break;
                            }
                        case 5:
                            {
                                rc870.CST_PIS = "05";
                                break;
                            }
                        default:
                            rc870.CST_PIS = null;

                            break;
                    }
                else
                    rc870.CST_PIS = null;
            }

            /// <summary>
            /// Applies the same mapping as AdicionaCstPis, reading CSTCOFINS and writing
            /// CST_COFINS.
            /// </summary>
            private static void AdicionaCstCofins(VDAPDVITEMPIS distinct, ref RC870 rc870)
            {
                if (distinct.CSTCOFINS != null)
                    switch (distinct.CSTCOFINS.Value)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            {
                                rc870.CST_COFINS = distinct.CSTCOFINS.Value.ToString("00");
                                break;
                            }
                        case 10:
                            {
                                rc870.CST_COFINS = "49";
                                break;
                            }
                        case 33:
                            {
                                rc870.CST_COFINS = "99";
                                break;
                            }
                        case 34:
                            {
                                rc870.CST_COFINS = "05";
                                break;
                            }
                        case 49:
                            {
                                rc870.CST_COFINS = "49";
                                break;
                            }
                        case 99:
                            {
                                rc870.CST_COFINS = "99";
                                break;
                            }
                        case 5:
                            {
                                rc870.CST_COFINS = "05";
                                break;
                            }

                        default:
                            rc870.CST_COFINS = null;
                            break;
                    }
                else
                    rc870.CST_COFINS = null;
            }


            #endregion IRegistroDAO Members

        }

        #endregion RC870
    }

        #endregion REGISTROS
}

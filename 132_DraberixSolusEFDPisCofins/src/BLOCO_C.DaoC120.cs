/*
 * Builds the C120 rows for the C100 rows already loaded into _RC100. It first empties _RC120, so
 * running it twice rebuilds the list instead of appending to it. Then, for each outgoing C100 row,
 * it creates one row per matching item and links that row to its parent through FK. One counter
 * numbers all the rows. _RC100 must be filled before this runs; if it is empty or no item matches,
 * _RC120 ends up empty. Any exception is logged and thrown again.
 */
using System;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;

using Draberix.Class;

namespace Draberix.Solus.EFD.PisCofins
{
    partial class BLOCO_C
    {
        public class RC120DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _RC120.Clear();

                    // The counter is not reset per invoice. For example, two matching items on the
                    // first invoice and one on the second get PK 1, 2 and 3.
                    Int32 PK = 1;

                    // Only outgoing invoices (IND_OPER 1) are considered for import data.
                    _RC100.ForEach (c100 =>
                        {
                            if (c100.IND_OPER == 1)
                            {
                                // Only items whose CFOP begins with 3 are selected; each one
                                // yields its own C120 row.
                                var itens = Globals.DBSOLUSQueries.NFFATITEMQuery.FindAll(i => i.IDNFFAT == c100.ID_TABELA && i.CODCFOP.Substring(0, 1).Equals("3"));

                                if ( itens.Count() > 0)
                                {
                                    itens.ForEach(item =>
                                        {
                                            RC120 oRC120 = new RC120();

                                            oRC120.PK = PK++;
                                            oRC120.FK = c100.PK;
                                            // The import document number comes from the item's
                                            // import record; the PIS and COFINS values are the
                                            // item's own amounts.
                                            var importacao = Globals.DBSOLUS.Tables.NFFATITEMIMPORTACAO.FirstOrDefault(imp => imp.IDNFFATITEM == item.IDNFFATITEM);
                                            oRC120.NUM_DOC_IMP = importacao != null ? ConvertValue.ToString(importacao.NUMDOCIMPORTACAO) : String.Empty;
                                            oRC120.VL_PIS_IMP = item.VLRPIS;
                                            oRC120.VL_COFINS_IMP = item.VLRCOFINS;

                                            // Every property is set before this call because RC120
                                            // is a struct. Add receives a copy, so any later
                                            // change to oRC120 would not reach the stored row.
                                            _RC120.Add(oRC120);
                                        }
                                    );
                                }
                            }
                        }
                    );
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

    }
}

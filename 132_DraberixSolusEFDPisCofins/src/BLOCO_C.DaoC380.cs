/*
 * Builds the summary records (RC380) for the note set NFFATDEBITO_RC380. Retrieve empties the
 * shared BLOCO_C._RC380 list and then adds one record per entry of BLOCO_C._RC010, linked by FK to
 * that entry's PK. Each record carries the first and last emission date, the lowest and highest
 * note number, and the note totals split by cancelled status. RC381DAO.Retrieve iterates
 * BLOCO_C._RC380, so it sees whatever this method last filled.
 */
using System;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using Draberix.Controls;
using Draberix.Data;

namespace Draberix.Solus.EFD.PisCofins
{
    partial class BLOCO_C
    {
        //Emissao
        public partial class RC380DAO: IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // Cleared first so that repeated calls do not pile up records from earlier
                    // runs.
                    BLOCO_C._RC380.Clear();

                    // With no notes, nothing is added. This guard also keeps the
                    // FirstOrDefault().Value reads below off an empty set, where a null value
                    // would throw.
                    if (NFFATDEBITO_RC380.Count() > 0)
                    {
                        foreach (RC010 _RC010 in BLOCO_C._RC010)
                        {
                            int id = 1;
                            RC380 _RC380 = new RC380();

                            _RC380.PK = id++;
                            _RC380.FK = _RC010.PK;
                            _RC380.COD_MOD = "02";
                            // The earliest date comes from an ascending sort and the latest from a
                            // descending one.
                            _RC380.DT_DOC_INI = NFFATDEBITO_RC380.OrderBy(N => N.DTEMISSAO).Select(N => N.DTEMISSAO).FirstOrDefault().Value;
                            _RC380.DT_DOC_FIN = NFFATDEBITO_RC380.OrderByDescending(N => N.DTEMISSAO).Select(N => N.DTEMISSAO).FirstOrDefault().Value;
                            _RC380.NUM_DOC_INI = NFFATDEBITO_RC380.OrderBy(N => N.CODNOTA).Select(N => N.CODNOTA).FirstOrDefault().ToString();
                            _RC380.NUM_DOC_FIN = NFFATDEBITO_RC380.OrderByDescending(N => N.CODNOTA).Select(N => N.CODNOTA).FirstOrDefault().ToString();
                            // STATUS "CA" marks cancelled notes. For example, notes of 100
                            // (active) and 50 (CA) give VL_DOC 100 and VL_DOC_CANC 50.
                            _RC380.VL_DOC = NFFATDEBITO_RC380.Where(N => N.STATUS != "CA").Sum(N => N.TOTVLRNOTA).Value;
                            _RC380.VL_DOC_CANC = NFFATDEBITO_RC380.Where(N => N.STATUS == "CA").Sum(N => N.TOTVLRNOTA).Value;

                            BLOCO_C._RC380.Add(_RC380);
                        }
                    }
                }
                catch (Exception Er)
                {
                    // The error is logged and then rethrown, so the caller still sees the failure.
                    Globals.gravaLog(Er);
                    throw Er;
                }
            }
        }
    }
}

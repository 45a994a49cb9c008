/*
 * Builds one C405 record for each reduction map attached to each C400 record, copying the counters
 * and gross total from the map and the ECF identity from the parent C400. Each new record is
 * passed once through ItemMapaResumo, whose consolidated items are appended to the shared
 * itensMapaResumoConsolidados list that C481 later reads. C400 must run first, because it fills
 * Mapas and resets that shared list.
 */
using System;
using System.Collections.Generic;
using Draberix.Solus.EFD.PisCofins.DAO;
using Draberix.Solus.EFD.PisCofins.Model.DBSolus;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using Draberix.Solus.Entity.Entities.DBSOLUS;

namespace Draberix.Solus.EFD.PisCofins
{
    partial class BLOCO_C
    {
        public class RC405DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _RC405.Clear();
                    // pk runs across all C400 parents, so each C405 PK is unique, and C481 matches
                    // items to records through it.
                    var pk = 1;
                    // A single consolidation helper instance serves every map in the run.
                    ItemMapaResumo itemMapaResumo = new ItemMapaResumo();
                    foreach (var rC400 in _RC400)
                    {
                        foreach (CDMAPARESUMO mapa in rC400.Mapas)
                        {
                            var registroRC405 = new RC405()
                            {
                                PK = pk++
                                ,
                                FK = rC400.PK
                                ,
                                ID_MAPA = mapa.ID
                                ,
                                CODPDV = rC400.ECF_CX
                                ,
                                MODELOECF = rC400.ECF_MOD
                                ,
                                NUMSERIEECF = rC400.ECF_FAB
                            };

                            // DT_DOC and VL_BRT keep their default values when the map has no date
                            // or gross total.
                            if (mapa.DTMAPA.HasValue) registroRC405.DT_DOC = mapa.DTMAPA.Value;

                            // The counters are stored as text, so they are copied in whatever
                            // format ToString produces for the stored values.
                            registroRC405.CRO = mapa.COREINICIO.ToString();


                            registroRC405.CRZ = mapa.NRREDUC.ToString();

                            registroRC405.NUM_COO_FIN = mapa.COOFINAL.ToString();

                            registroRC405.GT_FIN = mapa.GTTOTAL.ToString();


                            if (mapa.TOTBRUTO.HasValue) registroRC405.VL_BRT = mapa.TOTBRUTO.Value;

                            // The flag is set right after the items are added, marking the record
                            // as already consolidated so it is not consolidated again.
                            if (!registroRC405.CONSOLIDADO)
                            {
                                itensMapaResumoConsolidados.AddRange(
                                    itemMapaResumo.ConsolidaItensMapaResumo(registroRC405, mapa, rC400.ECF_FAB));
                                registroRC405.CONSOLIDADO = true;

                            }

                            _RC405.Add(registroRC405);
                        }
                    }
                }
                catch (Exception x)
                {
                    // Errors here are written with a register label through log.Save rather than
                    // gravaLog, then rethrown.
                    Globals.log.Save($"Exceção Registro C405", x);
                    throw x;
                }
            }
        }
    }
}

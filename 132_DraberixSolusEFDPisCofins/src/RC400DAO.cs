/*
 * Builds C400 ECF records: for each C010 record, one record per distinct ECF serial number among
 * the VDAPDV_MOD2D sales, each carrying the reduction maps recorded for that serial. It also
 * resets itensMapaResumoConsolidados, the list that C405 fills and C481 reads, so C400 must run
 * before both. A sale with a blank or unregistered serial number stops the whole retrieval with a
 * logged exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Solus.EFD.PisCofins
{
    partial class BLOCO_C
    {
        public class RC400DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _RC400.Clear();
                    // Starting a fresh shared list drops the items consolidated by any earlier run
                    // before C405 adds new ones.
                    itensMapaResumoConsolidados = new List<RalmefenItemMapaResumo>();

                    int pk = 1;
                    var mapasResumo = Globals.DBSOLUSQueries.MAPARESUMOQuery;

                    foreach (var nf in _RC010)
                    {
                        // Sales are reduced to one per serial number, keeping whichever sale comes
                        // first, and the result does not depend on the current C010.
                        var vdaPdvMod2D = Generic.Distinct(VDAPDV_MOD2D, (x, y) => x.NUMSERIEECF == y.NUMSERIEECF);

                        foreach (var venda in vdaPdvMod2D)
                        {
                            // A blank serial skips the lookup and leaves cdECF null, which sends
                            // the sale to the error branch below.
                            var cdECF = string.IsNullOrEmpty(venda.NUMSERIEECF) ? null : Globals.DBSOLUS.Tables.CDECFS
                                .FirstOrDefault(e => e.NUMSERIE == venda.NUMSERIEECF);

                            // The ECF must be registered with a positive IDECF to produce a
                            // record.
                            if (cdECF != null && cdECF.IDECF > 0)
                            {
                                var registroRC400 = new RC400()
                                {
                                    PK = pk++,
                                    FK = nf.PK,
                                    COD_MOD = "2D",
                                    Mapas = mapasResumo.FindAll(m => m.NUMSERIE == cdECF.NUMSERIE),
                                    ECF_MOD = cdECF.MODELO,
                                    ECF_FAB = cdECF.NUMSERIE
                                };
                                // The cash register number comes from the PDV of the first map
                                // when maps exist, otherwise from the CODPDV of the kept sale.
                                registroRC400.ECF_CX = (registroRC400.Mapas != null && registroRC400.Mapas.Count() > 0 
                                    ? registroRC400.Mapas.FirstOrDefault().PDV.ToString() : venda.CODPDV.ToString());
                                _RC400.Add(registroRC400);
                            }
                            else
                            {
                                // The message states whether the serial number is missing or not
                                // registered and includes the sale id for tracing.
                                string msg = (string.IsNullOrEmpty(venda.NUMSERIEECF) 
                                    ? "Número de série do ECF não está preenchido." 
                                    : "ECF não localizado no cadastro: "
                                    + "Número de Série = " + venda.NUMSERIEECF)
                                    + " IdVdaPdv = " + venda.IDVDAPDV.ToString();
                                Globals.log.Save(msg);
                                // The exception is thrown inside the try, so the catch below logs
                                // it a second time before rethrowing.
                                throw new Exception(msg);
                            }
                        }
                    }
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

/*
 * Builds C481 PIS records from the consolidated map items that C405 placed in
 * itensMapaResumoConsolidados, taking for each C405 record the items with the matching FK, PIS
 * type and a positive VL_ITEM. PK and FK are copied from the item rather than counted here. The
 * CST decides whether quantity-based or value-based base and rate fields are filled. C405 must run
 * first in the same pass, because C400 resets the shared list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.EFD.PisCofins.DAO;
using Draberix.Solus.EFD.PisCofins.Model.DBSolus;

namespace Draberix.Solus.EFD.PisCofins
{
    partial class BLOCO_C
    {
        /// <summary>
        /// Registro (FK registroRC405)
        /// </summary>
        public class RC481DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _RC481.Clear();
 
                    // Leitura dos Itens do Mapa Resumo e PAF, considerar apenas os itens de saída

                    foreach (var regC405 in _RC405)
                    {

                        // Items of the COFINS type and items with zero or negative value are left
                        // out, so a C405 can end up with no C481 children.
                        List<RalmefenItemMapaResumo> itensMapaResumoDoC405 = (from item in itensMapaResumoConsolidados
                                                                         where
                                                                            item.FK == regC405.PK
                                                                            && item.tipo == CSTTipoPisCofins.PIS 
                                                                            && item.VL_ITEM > 0
                                                                         select item).ToList<RalmefenItemMapaResumo>();
                      
                        foreach (var item in itensMapaResumoDoC405)
                        {
                            // PK and FK come from consolidation, so their numbering and uniqueness
                            // depend on how ItemMapaResumo assigned them.
                            var registroRC481 = new RC481()
                            {
                                PK = item.PK
                                ,
                                FK = item.FK
                                ,
                                CST_PIS = item.CST_PIS
                                ,
                                VL_ITEM = item.VL_ITEM
                                ,
                                VL_PIS = item.VL_PIS
                                ,
                                COD_ITEM = item.COD_ITEM
                            };
                            // For CST 03 or 04 only the quantity base and per-unit rate are kept,
                            // and for every other CST only the value base and percentage rate, so
                            // exactly one pair is filled.
                            if (registroRC481.CST_PIS == "03" || registroRC481.CST_PIS == "04")
                            {
                                registroRC481.VL_BC_PIS = null;
                                registroRC481.ALIQ_PIS = null;
                                registroRC481.ALIQ_PIS_QUANT= item.ALIQ_PIS_QUANT;
                                registroRC481.QUANT_BC_PIS= item.QUANT_BC_PIS;
                            }
                            else
                            {
                                registroRC481.VL_BC_PIS = item.VL_BC_PIS;
                                registroRC481.ALIQ_PIS = item.ALIQ_PIS;
                                registroRC481.ALIQ_PIS_QUANT = null;
                                registroRC481.QUANT_BC_PIS = null;
                            }
                            // COD_CTA is copied for every CST, including when it is empty on the
                            // item.
                            registroRC481.COD_CTA = item.COD_CTA;

                            _RC481.Add(registroRC481);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // The error is logged and rethrown, so a failure stops the generation of this
                    // register.
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }
    }
}

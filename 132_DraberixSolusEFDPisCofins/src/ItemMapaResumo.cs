/*
 * Builds the PIS and COFINS detail rows for one C405 record from point-of-sale items sold on the
 * map's date by the ECF with the given series. Two grouped SQL queries covering the whole global
 * period are each loaded once per instance and then filtered in memory for every map, so reusing
 * one instance across maps avoids repeated database reads. PIS rows are built first, then COFINS
 * rows, into the same list. Rows with CST 03 or 04 are merged by product and CST, and their
 * per-unit rate is recalculated; other rows are added one per grouped query row.
 */
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draberix.Solus.Entity;

namespace Draberix.Solus.EFD.PisCofins
{
    internal class ItemMapaResumo
    {
        /// <summary>
        /// Cached query results for the whole period; null until first needed, then filled by
        /// ObterVdaPdvItemPis, and the COFINS field below by its own loader.
        /// </summary>
        IQueryable<VDAPDVITEM_MAP_PIS> _vdapdvitemMapPis = null;
        IQueryable<VDAPDVITEM_MAP_COFINS> _vdapdvitemMapCofinss = null;


        /// <summary>
        /// Returns PIS rows followed by COFINS rows, all linked to rc405 through FK.
        /// </summary>
        public List<RalmefenItemMapaResumo> ConsolidaItensMapaResumo(BLOCO_C.RC405 rc405, CDMAPARESUMO mapaResumo, string nrSerie)
        {
            var listaRetorno = new List<RalmefenItemMapaResumo>();

            try
            {
                nrSerie = Draberix.Class.ConvertValue.ToString(nrSerie);

                // Account code given to every row: the plan account with the lowest NIVEL among
                // those returned, or null when there are none.
                var planoContaSaidas = FinanceiroBO.ObtemPlanoDeContasAgrupadoTipoC().OrderBy(p => p.NIVEL).FirstOrDefault()?.CODPLANOCONTAS;
                                                   
                if (_vdapdvitemMapPis == null)
                {
                    ObterVdaPdvItemPis();
                }

                // Items and map are matched by comparing date text, so both sides must format
                // identically; a map without a date compares against a fixed text.
                var data = mapaResumo.DTMAPA == null ? "01-01-1900" : mapaResumo.DTMAPA.ToString();

                var listaVdaPdvPis = _vdapdvitemMapPis.FindAll(iten => iten.DTMOVTO.ToString().Equals(data) && iten.NUMSERIEECF.Equals(nrSerie));

                // PK numbers restart at 1 for COFINS, so a PIS row and a COFINS row can share a PK
                // and are told apart by tipo; a merged row still consumes a number, which leaves
                // gaps.
                var auxPk = 1;
                #region PIS
                foreach (var vdaPdvItem in listaVdaPdvPis)
                {
                    var ralmefenItem = new RalmefenItemMapaResumo()
                    {
                        PK = auxPk++,
                        FK = rc405.PK,
                        tipo = CSTTipoPisCofins.PIS,
                        COD_ITEM = vdaPdvItem.CODPROD.ToString(),
                        VL_ITEM = Draberix.Class.ConvertValue.ToDecimal(vdaPdvItem.TOTALITEMLIQ),
                        CST_PIS = CST.GetCodCST(vdaPdvItem.CSTPIS, CSTTipoPisCofins.PIS),
                        COD_CTA = planoContaSaidas
                    };

                    // CST 03 and 04 are quantity-based: the row carries quantity and per-unit rate
                    // instead of base and percentage.
                    if (ralmefenItem.CST_PIS == "03" || ralmefenItem.CST_PIS == "04")
                    {
                        var quantBCPis = Math.Round(vdaPdvItem.QTDE.GetValueOrDefault(), 3);
                        var vlPis = Math.Round(vdaPdvItem.VLRPIS_SEM_ICMS.GetValueOrDefault(), 2);
                        // The per-unit rate is value divided by quantity, rounded to cents; a zero
                        // quantity gives 0 instead of dividing.
                        var vlQuantBCPisComoDecimal = quantBCPis > 0 ? Math.Round(vlPis / quantBCPis, 2) : 0;

                        ralmefenItem.VL_BC_PIS = null;
                        ralmefenItem.ALIQ_PIS = null;
                        ralmefenItem.ALIQ_PIS_QUANT = vlQuantBCPisComoDecimal;
                        ralmefenItem.QUANT_BC_PIS = quantBCPis;
                        ralmefenItem.VL_PIS = vlPis;

                        #region Buscar por item anterior
                        // Rows with the same product and CST can come from different percentages
                        // in the grouped query, and here they are folded into one. Example:
                        // quantity 10 with value 1.50, then quantity 5 with value 1.00, gives
                        // quantity 15, value 2.50 and rate 2.50/15 = 0.1667, rounded to 0.17.
                        var indexExiste = listaRetorno.FindIndex(f => f.COD_ITEM == ralmefenItem.COD_ITEM && f.CST_PIS == ralmefenItem.CST_PIS);
                        if (indexExiste != -1)
                        {
                            quantBCPis += listaRetorno[indexExiste].QUANT_BC_PIS.GetValueOrDefault();
                            vlPis += listaRetorno[indexExiste].VL_PIS;

                            vlQuantBCPisComoDecimal = quantBCPis > 0 ? Math.Round(vlPis / quantBCPis, 2) : 0;

                            listaRetorno[indexExiste].ALIQ_PIS_QUANT = vlQuantBCPisComoDecimal;
                            listaRetorno[indexExiste].QUANT_BC_PIS = quantBCPis;
                            listaRetorno[indexExiste].VL_PIS = vlPis;
                            listaRetorno[indexExiste].VL_ITEM += ralmefenItem.VL_ITEM;
                            continue;
                        }
                        #endregion
                    }
                    else
                    {
                        // Other CSTs keep base, percentage and value from the query row without
                        // merging, so the same product can appear more than once.
                        ralmefenItem.VL_BC_PIS = vdaPdvItem.BASEPIS_SEM_ICMS.GetValueOrDefault();
                        ralmefenItem.ALIQ_PIS = vdaPdvItem.PERCPIS.GetValueOrDefault();
                        ralmefenItem.ALIQ_PIS_QUANT = null;
                        ralmefenItem.QUANT_BC_PIS = null;
                        ralmefenItem.VL_PIS = vdaPdvItem.VLRPIS_SEM_ICMS.GetValueOrDefault();
                    }

                    listaRetorno.Add(ralmefenItem);
                }
                #endregion

                #region COFINS
                if (_vdapdvitemMapCofinss == null)
                {
                    ObeterVdaPdvItemCofins();
                }

                var listaVdaPdvCofins = _vdapdvitemMapCofinss.FindAll(i => i.DTMOVTO.ToString().Equals(data) && i.NUMSERIEECF.Equals(nrSerie));

                auxPk = 1;
                foreach (var vdaPdvItem in listaVdaPdvCofins)
                {
                    #region COFINS
                    var ralmefenItem = new RalmefenItemMapaResumo()
                    {
                        PK = auxPk++,
                        FK = rc405.PK,
                        tipo = CSTTipoPisCofins.COFINS,
                        COD_ITEM = vdaPdvItem.CODPROD.ToString(),
                        VL_ITEM = Draberix.Class.ConvertValue.ToDecimal(vdaPdvItem.TOTALITEMLIQ),
                        CST_COFINS = CST.GetCodCST(vdaPdvItem.CSTCOFINS, CSTTipoPisCofins.COFINS),
                        COD_CTA = planoContaSaidas
                    };
                    if (ralmefenItem.CST_COFINS == "03" || ralmefenItem.CST_COFINS == "04")
                    {
                        var quantBCCofins = Math.Round(vdaPdvItem.QTDE.GetValueOrDefault(), 3);
                        var vlCofins = Math.Round(vdaPdvItem.VLRCOFINS_SEM_ICMS.GetValueOrDefault(), 2);
                        var vlQuantBCCofinsComoDecimal = quantBCCofins > 0 ? Math.Round(vlCofins / quantBCCofins, 2) : 0;

                        ralmefenItem.VL_BC_COFINS = null;
                        ralmefenItem.ALIQ_COFINS = null;
                        ralmefenItem.ALIQ_COFINS_QUANT = vlQuantBCCofinsComoDecimal;
                        ralmefenItem.QUANT_BC_COFINS = quantBCCofins;
                        ralmefenItem.VL_COFINS = vlCofins;

                        #region Buscar por item anterior
                        // In this branch CST_COFINS is 03 or 04, and PIS rows leave CST_COFINS
                        // null, so only earlier COFINS rows can match.
                        var indexExiste = listaRetorno.FindIndex(f => f.COD_ITEM == ralmefenItem.COD_ITEM && f.CST_COFINS == ralmefenItem.CST_COFINS);
                        if (indexExiste != -1)
                        {
                            quantBCCofins += listaRetorno[indexExiste].QUANT_BC_COFINS.GetValueOrDefault();
                            vlCofins += listaRetorno[indexExiste].VL_COFINS;

                            vlQuantBCCofinsComoDecimal = quantBCCofins > 0 ? Math.Round(vlCofins / quantBCCofins, 2) : 0;

                            listaRetorno[indexExiste].ALIQ_COFINS_QUANT = vlQuantBCCofinsComoDecimal;
                            listaRetorno[indexExiste].QUANT_BC_COFINS = quantBCCofins;
                            listaRetorno[indexExiste].VL_COFINS = vlCofins;
                            listaRetorno[indexExiste].VL_ITEM += ralmefenItem.VL_ITEM;
                            continue;
                        }
                        #endregion
                    }
                    else
                    {
                        ralmefenItem.VL_BC_COFINS = vdaPdvItem.BASECOFINS_SEM_ICMS.GetValueOrDefault();
                        ralmefenItem.ALIQ_COFINS = vdaPdvItem.PERCCOFINS.GetValueOrDefault();
                        ralmefenItem.ALIQ_COFINS_QUANT = null;
                        ralmefenItem.QUANT_BC_COFINS = null;
                        ralmefenItem.VL_COFINS = vdaPdvItem.VLRCOFINS_SEM_ICMS.GetValueOrDefault();
                    }
                    listaRetorno.Add(ralmefenItem);
                    #endregion
                }
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return listaRetorno;
        }

        private void ObeterVdaPdvItemCofins()
        {
            // VLRCOFINS and VLRCOFINS_SEM_ICMS are recalculated as base times percentage over 100,
            // rounded to 2 places; for example, base 100.00 at 7.6 gives 7.60. Only uncancelled
            // sales and items with CODMOVIMENTO 100 and TIPO 1 inside the global period are read.
            // Grouping by product, CST, percentage, date and series gives the rows that
            // ConsolidaItensMapaResumo filters by date and series.
            string sql = " SELECT I.CODPROD, CP.id_fis_cst_cofins as CSTCOFINS, SUM(BASECOFINS) AS BASECOFINS, I.PERCCOFINS,  " +
                         " ROUND(SUM(I.BASECOFINS * I.PERCCOFINS / 100), 2) AS VLRCOFINS,  " +
                         " SUM(BASECOFINS_SEM_ICMS) AS BASECOFINS_SEM_ICMS,  " +
                         " ROUND(SUM(I.BASECOFINS_SEM_ICMS * I.PERCCOFINS / 100), 2) AS VLRCOFINS_SEM_ICMS,  " +
                         " SUM(QTDE) AS QTDE, SUM(TOTALITEMLIQ) AS TOTALITEMLIQ, V.DTMOVTO, ISNULL(V.NUMSERIEECF, '') AS NUMSERIEECF" +
                         " FROM VDAPDVITEM I " +
                         " INNER JOIN VDAPDV V ON V.IDVDAPDV = I.IDVDAPDV " +
                         " LEFT  JOIN fis_cst_cofins CP on CP.cod_cst_cofins = i.CSTCOFINS " +
                         " WHERE V.CODMOVIMENTO = 100 AND V.TIPO = 1 AND " +
                         " V.CANCELADO = 'N' AND I.CANCELADO = 'N' AND " +
                         $" V.DTMOVTO BETWEEN '{Globals.DtInicial}' and '{Globals.DtFinal}' " +
                         " GROUP BY CODPROD, CP.id_fis_cst_cofins, PERCCOFINS, V.DTMOVTO, V.NUMSERIEECF  " +
                         " ORDER BY CODPROD, CP.id_fis_cst_cofins, PERCCOFINS";

            // Stored for reuse across calls; the query covers the whole period, not just one map.
            _vdapdvitemMapCofinss = Globals.DBSOLUS.CreateQueryableObject<VDAPDVITEM_MAP_COFINS>(sql);
        }

        private void ObterVdaPdvItemPis()
        {
            // Unlike the COFINS query, the PIS values are sums of the stored item values rather
            // than recalculated from base and percentage. The CST code is mapped through
            // fis_cst_pis to its id with a left join, so an item whose code has no match is
            // grouped under a null CST; a missing ECF series becomes an empty string.
            string sql = " SELECT I.CODPROD, CP.id_fis_cst_pis as CSTPIS, SUM(BASEPIS) AS BASEPIS, I.PERCPIS, " +
                         " SUM(BASEPIS_SEM_ICMS) AS BASEPIS_SEM_ICMS, " +
                         " SUM(I.VLRPIS) AS VLRPIS, " +
                         " SUM(I.VLRPIS_SEM_ICMS) AS VLRPIS_SEM_ICMS, " +
                         " SUM(QTDE) AS QTDE, SUM(TOTALITEMLIQ) AS TOTALITEMLIQ, V.DTMOVTO, ISNULL(V.NUMSERIEECF, '') AS NUMSERIEECF" +
                         " FROM VDAPDVITEM I " +
                         " INNER JOIN VDAPDV V ON V.IDVDAPDV = I.IDVDAPDV " +
                         " LEFT  JOIN fis_cst_pis CP on CP.cod_cst_pis = i.CSTPIS " +
                         " WHERE V.CODMOVIMENTO = 100 AND V.TIPO = 1 AND " +
                         " V.CANCELADO = 'N' AND I.CANCELADO = 'N' AND " +
                         $" V.DTMOVTO BETWEEN '{Globals.DtInicial}' and '{Globals.DtFinal}' " +
                         " GROUP BY CODPROD, CP.id_fis_cst_pis, PERCPIS, V.DTMOVTO, V.NUMSERIEECF " +
                         " ORDER BY CODPROD, CP.id_fis_cst_pis, PERCPIS";

            _vdapdvitemMapPis = Globals.DBSOLUS.CreateQueryableObject<VDAPDVITEM_MAP_PIS>(sql);
        }
    }
}

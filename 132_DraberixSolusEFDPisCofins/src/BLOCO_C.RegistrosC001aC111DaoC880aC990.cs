/*
 * Defines the Block C record structs, which turn themselves into output lines, and the DAO classes
 * that fill the block's shared record lists. Each struct's LINHA property passes the struct to
 * ArquivoDigital, adds property names in a fixed order and returns the built text. RC880DAO reads
 * the C860 list, which must already be filled, and groups the items of non-cancelled cupons into
 * one C880 row per group. RC990DAO must run after every other Block C DAO, because it totals their
 * list counts into the closing record.
 */
using System;
using Draberix.Models;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using Draberix.Solus.EFD.PisCofins.BLL.Schema;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Entities.DBSOLUS.CAD;
using Draberix.Solus.Entity.Entities.DBSOLUS.FAT;
using Draberix.Solus.Entity.Entities.DBSOLUS.REC;
using Draberix.Solus.Entity.Entities.DBSOLUS.TAG;
using Draberix.Solus.Entity.Entities.DBSOLUS.VDA;
using Draberix.Solus.Entity.Entities.DBSOLUS.PRD;
using Draberix.Solus.EFD;
using Draberix.Solus.Entity.Entities.DBSOLUS.EST;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;

namespace Draberix.Solus.EFD.PisCofins
{
    sealed partial class BLOCO_C
    {

        #region REGISTRYS

        /// <summary>
        /// C001 opening record; only REG and IND_MOV are passed to Add, so they are the only values
        /// that reach the line.
        /// </summary>
        public struct RC001 
        {
            [R(FieldType.Alphanumeric, 4, true, -1)]
            public string REG { get { return "C001"; } }
            /// <summary>
            /// FK and PK are never passed to Add in any LINHA here. The DAOs set PK from a running
            /// counter and FK from the parent row's PK.
            /// </summary>
            public int FK { get; set; }
            public int PK { get; set; }

            [R(FieldType.Numeric, 1, true, -1)]
            public int IND_MOV { get; set; }

            public string LINHA
            {
                get
                {
                    ArquivoDigital obj = new ArquivoDigital(this);

                    // In each LINHA shown here REG is added first, and the remaining names follow
                    // the record's declaration order.
                    obj.Add("REG");
                    obj.Add("IND_MOV");

                    return obj.ToString();
                }
            }
        }

        /// <summary>
        /// C010 establishment record, written as REG, CNPJ and IND_ESCRI.
        /// </summary>
        public struct RC010 
        {
            [R(FieldType.Alphanumeric, 4, true, -1)]
            public string REG { get { return "C010"; } }
            public int FK { get; set; }
            public int PK { get; set; }

            [R(FieldType.Numeric, 14, true, -1)]
            public string CNPJ { get; set; }

            [R(FieldType.Alphanumeric, 1, true, -1)]
            public int IND_ESCRI { get; set; }

            public string LINHA
            {
                get
                {
                    ArquivoDigital obj = new ArquivoDigital(this);

                    obj.Add("REG");
                    obj.Add("CNPJ");
                    obj.Add("IND_ESCRI");

                    return obj.ToString();
                }
            }
        }

        /// <summary>
        /// C100 document record. ID_TABELA and TABELA_NOTA have no attribute and are not passed to
        /// Add, so they stay out of the line alongside FK and PK. Every other property is added in
        /// the order it is declared.
        /// </summary>
        public struct RC100 
        {
            public int ID_TABELA { get; set; }
            [R(FieldType.Alphanumeric, 4, true, -1)]
            public string REG { get { return "C100"; } }
            public int FK { get; set; }
            public int PK { get; set; }
            public TipoNota TABELA_NOTA { get; set; }

            [R(FieldType.Alphanumeric, 1, true, -1)]
            public int IND_OPER { get; set; }

            [R(FieldType.Alphanumeric, 1, true, -1)]
            public int IND_EMIT { get; set; }

            [R(FieldType.Alphanumeric, 60, false, -1)]
            public int? COD_PART { get; set; }

            [R(FieldType.Alphanumeric, 2, true, -1)]
            public string COD_MOD { get; set; }

            [R(FieldType.Numeric, 2, true, -1)]
            public int COD_SIT { get; set; }

            [R(FieldType.Alphanumeric, 3, false, -1)]
            public string SER { get; set; }

            [R(FieldType.Numeric, 9, false, -1)]
            public int NUM_DOC { get; set; }

            [R(FieldType.Numeric, 44, true, -1)]
            public string CHV_NFE { get; set; }

            [R(FieldType.Numeric, 8, true, -1)]
            public DateTime? DT_DOC { get; set; }

            [R(FieldType.Numeric, 8, true, -1)]
            public DateTime? DT_E_S { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DOC { get; set; }

            [R(FieldType.Alphanumeric, 1, true, -1)]
            public int? IND_PGTO { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_ABAT_NT { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_MERC { get; set; }

            [R(FieldType.Alphanumeric, 1, true, -1)]
            public int? IND_FRT { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_FRT { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_SEG { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_OUT_DA { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_ICMS { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_ICMS { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_ICMS_ST { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_ICMS_ST { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_IPI { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS_ST { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS_ST { get; set; }


            public string LINHA
            {
                get
                {
                    ArquivoDigital obj = new ArquivoDigital(this);

                    obj.Add("REG");
                    obj.Add("IND_OPER");
                    obj.Add("IND_EMIT");
                    obj.Add("COD_PART");
                    obj.Add("COD_MOD");
                    obj.Add("COD_SIT");
                    obj.Add("SER");
                    obj.Add("NUM_DOC");
                    obj.Add("CHV_NFE");
                    obj.Add("DT_DOC");
                    obj.Add("DT_E_S");
                    obj.Add("VL_DOC");
                    obj.Add("IND_PGTO");
                    obj.Add("VL_DESC");
                    obj.Add("VL_ABAT_NT");
                    obj.Add("VL_MERC");
                    obj.Add("IND_FRT");
                    obj.Add("VL_FRT");
                    obj.Add("VL_SEG");
                    obj.Add("VL_OUT_DA");
                    obj.Add("VL_BC_ICMS");
                    obj.Add("VL_ICMS");
                    obj.Add("VL_BC_ICMS_ST");
                    obj.Add("VL_ICMS_ST");
                    obj.Add("VL_IPI");
                    obj.Add("VL_PIS");
                    obj.Add("VL_COFINS");
                    obj.Add("VL_PIS_ST");
                    obj.Add("VL_COFINS_ST");

                    return obj.ToString();
                }
            }
        }

        /// <summary>
        /// C110 complementary-information record, written as REG, COD_INF and TXT_COMPL.
        /// </summary>
        public struct RC110 
        {
            [R(FieldType.Alphanumeric, 4, true, -1)]
            public string REG { get { return "C110"; } }
            public int FK { get; set; }
            public int PK { get; set; }

            [R(FieldType.Alphanumeric, 6, false, -1)]
            public int COD_INF { get; set; }

            [R(FieldType.Alphanumeric, 255, false, -1)]
            public string TXT_COMPL { get; set; }

            public string LINHA
            {
                get
                {
                    ArquivoDigital obj = new ArquivoDigital(this);

                    obj.Add("REG");
                    obj.Add("COD_INF");
                    obj.Add("TXT_COMPL");

                    return obj.ToString();
                }
            }
        }

        public partial struct RC111
        {
            private string _NUM_PROC;
            private string _IND_PROC;

            [R(FieldType.Alphanumeric, 4, true, -1)]
            public string REG { get { return "C111"; } }
        }
        #endregion

        #region DAOS

        /// <summary>
        /// Builds the C880 rows, grouped by item, under each C860 row already in _RC860. If _RC860
        /// is empty, the result is an empty _RC880.
        /// </summary>
        public class RC880DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // Clearing first makes repeated calls replace the list instead of appending
                    // duplicate rows.
                    _RC880.Clear();

                    // This counter is shared across all C860 parents, so PKs are unique within the
                    // whole C880 list and start at 1.
                    int pk = 1;
                    var listPlanoContas = FinanceiroBO.ObtemPlanoDeContasAgrupadoTipoC();

                    // Uses the account code of the lowest-NIVEL entry as COD_CTA for every row. If
                    // the plan list is empty, this is null.
                    string codPlanoConta = listPlanoContas.OrderBy(p => p.NIVEL).FirstOrDefault()?.CODPLANOCONTAS;

                    foreach (RC860 c860 in _RC860)
                    {
                        // Selects only cupons with CANCELADO "N" whose serial number and emission
                        // date both equal the C860 row's NR_SAT and DT_DOC.
                        var cupons = VDAPDV_MOD59.FindAll(c => c.CANCELADO == "N" && c.NUMSERIEECF == c860.NR_SAT && c.DTEMISSAO == c860.DT_DOC);

                        List<VDAPDVITEMPIS> allItensCupons = new List<VDAPDVITEMPIS>();

                        // Only items whose PIS and COFINS CST are both 3 are considered. The query
                        // runs again for each C860 row.
                        var vdapdvItem59 = Globals.DBSOLUSQueries.VDAPDVITEM59Query.FindAll(x => x.CSTPIS == 3 && x.CSTCOFINS == 3);

                        foreach (var cupom in cupons)
                        {
                            // Gathers the filtered items that belong to any of this parent's
                            // cupons; these are the pool for grouping.
                            allItensCupons.AddRange(vdapdvItem59.Where(item => item.IDVDAPDV == cupom.IDVDAPDV));
                        }

                        // Keeps one representative item per combination of product, CFOP, PIS CST
                        // and rate, and COFINS CST and rate. The ordering by product, PIS CST and
                        // PIS rate sets the order in which rows, and their PKs, are created.
                        var listItens = Generic.Distinct(allItensCupons, (x, y) =>
                        {
                            if (x.CODPROD == y.CODPROD && x.CODCFOP == y.CODCFOP
                                && x.CSTPIS == y.CSTPIS && x.PERCPIS == y.PERCPIS
                                && x.CSTCOFINS == y.CSTCOFINS && x.PERCCOFINS == y.PERCCOFINS
                                )
                                return true;
                            else
                                return false;
                        })
                        .OrderBy(x => x.CODPROD).ThenBy(x => x.CSTPIS).ThenBy(x => x.PERCPIS);

                        foreach (var distinct in listItens)
                        {
                            // Collects every item that shares the representative's full key, so
                            // the sums below cover the whole group.
                            List<VDAPDVITEMPIS> itens = allItensCupons.FindAll(i => i.CODPROD == distinct.CODPROD && i.CODCFOP == distinct.CODCFOP && i.CSTPIS == distinct.CSTPIS && i.PERCPIS == distinct.PERCPIS && i.CSTCOFINS == distinct.CSTCOFINS && i.PERCCOFINS == distinct.PERCCOFINS);

                            // Despite its name, this local holds the summed TOTALITEMLIQ of the
                            // group. It is later written to VL_ITEM, and it decides whether a row
                            // is made at all.
                            decimal QUANT_BC_COFINS = itens.Sum(p => Convert.ToDecimal(p.TOTALITEMLIQ));

                            // Groups whose liquid total is zero or negative produce no C880 row.
                            if (QUANT_BC_COFINS > 0)
                            {
                                // This local holds the summed QTDE, rounded to 3 places. It feeds
                                // both QUANT_BC_PIS and QUANT_BC_COFINS on the row.
                                decimal QUANT_BC_PIS = Math.Round(itens.Sum(p => Convert.ToDecimal(p.QTDE)), 3);
                                decimal VL_COFINS = Math.Round(itens.Sum(p => Convert.ToDecimal(p.VLRCOFINS)), 2);
                                decimal VL_PIS = Math.Round(itens.Sum(p => Convert.ToDecimal(p.VLRPIS)), 2);

                                // The per-unit rate is the group's tax value divided by its
                                // quantity, rounded to 2 places. For example, quantities 2.5 and
                                // 1.5 give 4.000, COFINS values 0.30 and 0.18 give 0.48, and the
                                // rate is 0.12. A zero quantity gives a rate of 0 rather than a
                                // division by zero.
                                decimal _ALIQ_COFINS_QUANT = QUANT_BC_PIS > 0 ? Math.Round(VL_COFINS / QUANT_BC_PIS, 2) : 0;
                                decimal _ALIQ_PIS_QUANT = QUANT_BC_PIS > 0 ? Math.Round(VL_PIS / QUANT_BC_PIS, 2) : 0;

                                // FK ties each row to its C860 parent. CST codes are formatted as
                                // two digits, so 3 becomes "03". VL_DESC is summed without
                                // rounding, unlike the tax values.
                                _RC880.Add(new RC880
                                {
                                    PK = pk++,
                                    FK = c860.PK,
                                    ALIQ_COFINS_QUANT = _ALIQ_COFINS_QUANT,
                                    ALIQ_PIS_QUANT = _ALIQ_PIS_QUANT,
                                    CFOP = distinct.CODCFOP,
                                    COD_CTA = codPlanoConta,
                                    COD_ITEM = distinct.CODPROD.ToString(),
                                    CST_COFINS = distinct.CSTCOFINS != null ? distinct.CSTCOFINS.Value.ToString("00") : null,
                                    CST_PIS = distinct.CSTPIS != null ? distinct.CSTPIS.Value.ToString("00") : null,
                                    QUANT_BC_COFINS = QUANT_BC_PIS,
                                    QUANT_BC_PIS = QUANT_BC_PIS,
                                    VL_COFINS = VL_COFINS,
                                    VL_DESC = itens.Sum(p => Convert.ToDecimal(p.VLRDESC)),
                                    VL_ITEM = QUANT_BC_COFINS,
                                    VL_PIS = VL_PIS
                                }
                                );
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logs the exception under the C880 label and rethrows it, so the caller still
                    // sees the failure.
                    Globals.log.Save("Exceção Registro C880", ex);
                    throw ex;
                }
            }
        }

        public class RC890DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }

            }
        }

        /// <summary>
        /// Builds the single C990 closing record, which counts the lines of Block C. It reads the
        /// other lists' counts, so it must run after all other Block C DAOs have filled them.
        /// </summary>
        public class RC990DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // After this Clear, _RC990.Count in the sum below is 0. The trailing + 1 then
                    // counts the C990 line itself.
                    _RC990.Clear();

                    var row990 = new RC990();

                    row990.PK = 1;
                    // Example: one C001, one C010 and three C100 rows with every other list empty
                    // give 1 + 1 + 3 + 0 + 1 = 6. A list left out of this sum would make the count
                    // too low.
                    row990.QTD_LIN_C =
                    _RC001.Count +
                    _RC010.Count +
                    _RC100.Count +
                    _RC110.Count +
                    _RC111.Count +
                    _RC120.Count +
                    _RC170.Count +
                    _RC380.Count +
                    _RC381.Count +
                    _RC385.Count +
                    _RC395.Count +
                    _RC396.Count +
                    _RC400.Count +
                    _RC405.Count +
                    _RC481.Count +
                    _RC485.Count +
                    _RC489.Count +
                    _RC500.Count +
                    _RC501.Count +
                    _RC505.Count +
                    _RC509.Count +
                    _RC860.Count +
                    _RC870.Count +
                    _RC880.Count +
                    _RC990.Count + 1;

                    // Exactly one row is added, with PK 1.
                    _RC990.Add(row990);
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        #endregion
    }
}

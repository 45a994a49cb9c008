/*
 * Declares the closing records of block C as structs, each pairing a fixed REG text and two link
 * keys with the data fields of its line. FK and PK have no attribute and are never named in LINHA,
 * so they serve only to tie a row to its parent's PK in memory. Each LINHA passes the struct to
 * ArquivoDigital, adds property names in output order and returns its ToString. C810, C820, C830
 * and C890 add REG alone, so their lines carry nothing else.
 */
using System;
using Draberix.Models;

namespace Draberix.Solus.EFD.PisCofins
{
    /// <summary>Records C810-C990 and the keys of C111 (CF-e/SAT summaries and the closing line) as their DAOs fill them; each line in field order.</summary>
    sealed partial class BLOCO_C
    {
        public partial struct RC111
        {
            /// <summary>
            /// ss holds the value read and written through RC111.FK, and st holds RC111.PK. Those
            /// properties are declared in the other part of this struct, and they only read and
            /// write these two fields.
            /// </summary>
            private int ss;
            private int st;
        }

        public struct RC810
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C810"; } }
            /// <summary>
            /// FK and PK carry no attribute and LINHA never adds them, so they exist only to tie
            /// rows together in memory. Both are 0 on a new instance until assigned.
            /// </summary>
            public int FK { get; set; }
            public int PK { get; set; }

            /// <summary>
            /// REG is the only field, so this line is the same for every C810 instance, whatever FK
            /// and PK hold.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital obj = new ArquivoDigital(this);

                    obj.Add("REG");

                    return obj.ToString();
                }
            }
        }

        public struct RC820
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C820"; } }
            public int FK { get; set; }
            public int PK { get; set; }

            public string LINHA
            {
                get
                {
                    ArquivoDigital obj = new ArquivoDigital(this);

                    obj.Add("REG");

                    return obj.ToString();
                }
            }
        }

        public struct RC830
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C830"; } }
            public int FK { get; set; }
            public int PK { get; set; }

            public string LINHA
            {
                get
                {
                    ArquivoDigital obj = new ArquivoDigital(this);

                    obj.Add("REG");

                    return obj.ToString();
                }
            }
        }

        public struct RC860
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C860"; } }
            public int FK { get; set; }
            public int PK { get; set; }

            [R(FieldType.Alphanumeric, 2, true)]
            public string COD_MOD { get; set; }

            /// <summary>
            /// NR_SAT is numeric in the attribute but typed as string, so any leading zeros the
            /// caller supplies are kept in the stored value.
            /// </summary>
            [R(FieldType.Numeric, 9, true)]
            public string NR_SAT { get; set; }

            /// <summary>
            /// DT_DOC is a nullable DateTime, so an unset C860 holds null here. The dates of C180
            /// and C190 are not nullable and default to DateTime.MinValue instead.
            /// </summary>
            [R(FieldType.Numeric, 8, true)]
            public DateTime? DT_DOC { get; set; }

            /// <summary>
            /// DOC_INI and DOC_FIM pass no third attribute argument, while REG, COD_MOD, NR_SAT and
            /// DT_DOC pass true.
            /// </summary>
            [R(FieldType.Numeric, 6)]
            public string DOC_INI { get; set; }

            [R(FieldType.Numeric, 6)]
            public string DOC_FIM { get; set; }

            public string LINHA
            {
                get
                {
                    ArquivoDigital obj = new ArquivoDigital(this);

                    obj.Add("REG");
                    obj.Add("COD_MOD");
                    obj.Add("NR_SAT");
                    obj.Add("DT_DOC");
                    obj.Add("DOC_INI");
                    obj.Add("DOC_FIM");

                    return obj.ToString();
                }
            }
        }

        /// <summary>
        /// C870 carries value-based bases and rates. C880 below keeps the same frame but puts
        /// quantity-based bases and rates in their place. Every amount here is a non-nullable
        /// decimal that holds 0 when unset, while the two rates are nullable and hold null.
        /// </summary>
        public struct RC870
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C870"; } }
            public int FK { get; set; }
            public int PK { get; set; }

            [R(FieldType.Alphanumeric, 60)]
            public string COD_ITEM { get; set; }

            /// <summary>
            /// CFOP and both CST codes are numeric in the attribute but kept as strings, so a code
            /// such as "01" keeps its leading zero.
            /// </summary>
            [R(FieldType.Numeric, 4, true)]
            public string CFOP { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_ITEM { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_DESC { get; set; }

            [R(FieldType.Numeric, 2, true)]
            public string CST_PIS { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_PIS { get; set; }

            /// <summary>
            /// The rate passes 8 and 4, where the amounts around it pass -1 and 2. ALIQ_COFINS
            /// below repeats the rate's arguments.
            /// </summary>
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_PIS { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_PIS { get; set; }

            [R(FieldType.Numeric, 2, true)]
            public string CST_COFINS { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_COFINS { get; set; }

            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_COFINS { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_COFINS { get; set; }

            [R(FieldType.Alphanumeric, 255)]
            public string COD_CTA { get; set; }

            public string LINHA
            {
                get
                {
                    ArquivoDigital obj = new ArquivoDigital(this);

                    obj.Add("REG");
                    // The Add order is item, CFOP, item value and discount, then the PIS group and
                    // the COFINS group, each as CST, base, rate and amount, with COD_CTA last.
                    obj.Add("COD_ITEM");
                    obj.Add("CFOP");
                    obj.Add("VL_ITEM");
                    obj.Add("VL_DESC");
                    obj.Add("CST_PIS");
                    obj.Add("VL_BC_PIS");
                    obj.Add("ALIQ_PIS");
                    obj.Add("VL_PIS");
                    obj.Add("CST_COFINS");
                    obj.Add("VL_BC_COFINS");
                    obj.Add("ALIQ_COFINS");
                    obj.Add("VL_COFINS");
                    obj.Add("COD_CTA");

                    return obj.ToString();
                }
            }
        }

        /// <summary>
        /// Every field here, rates and quantities included, is a non-nullable decimal or a string.
        /// Unlike C870, no amount or rate is null just because it was never set; a new instance
        /// holds 0 for each of them.
        /// </summary>
        public struct RC880
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C880"; } }
            public int FK { get; set; }
            public int PK { get; set; }

            [R(FieldType.Alphanumeric, 60)]
            public string COD_ITEM { get; set; }

            [R(FieldType.Numeric, 4, true)]
            public string CFOP { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_ITEM { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_DESC { get; set; }

            [R(FieldType.Numeric, 2, true)]
            public string CST_PIS { get; set; }

            /// <summary>
            /// The quantity base passes 3 as its fourth attribute argument and its rate passes 4,
            /// against 2 for the money amounts.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 3)]
            public decimal QUANT_BC_PIS { get; set; }

            [R(FieldType.Numeric, -1, false, 4)]
            public decimal ALIQ_PIS_QUANT { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_PIS { get; set; }

            [R(FieldType.Numeric, 2, true)]
            public string CST_COFINS { get; set; }

            [R(FieldType.Numeric, -1, false, 3)]
            public decimal QUANT_BC_COFINS { get; set; }

            [R(FieldType.Numeric, -1, false, 4)]
            public decimal ALIQ_COFINS_QUANT { get; set; }

            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_COFINS { get; set; }

            [R(FieldType.Alphanumeric, 255)]
            public string COD_CTA { get; set; }

            public string LINHA
            {
                get
                {
                    ArquivoDigital obj = new ArquivoDigital(this);

                    obj.Add("REG");
                    obj.Add("COD_ITEM");
                    obj.Add("CFOP");
                    obj.Add("VL_ITEM");
                    obj.Add("VL_DESC");
                    obj.Add("CST_PIS");
                    // The PIS group after CST_PIS runs quantity base, rate per quantity, then
                    // amount. The COFINS group repeats that shape.
                    obj.Add("QUANT_BC_PIS");
                    obj.Add("ALIQ_PIS_QUANT");
                    obj.Add("VL_PIS");
                    obj.Add("CST_COFINS");
                    obj.Add("QUANT_BC_COFINS");
                    obj.Add("ALIQ_COFINS_QUANT");
                    obj.Add("VL_COFINS");
                    obj.Add("COD_CTA");

                    return obj.ToString();
                }
            }
        }

        /// <summary>
        /// C890 adds REG alone, like C810, C820 and C830.
        /// </summary>
        public struct RC890
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C890"; } }
            public int FK { get; set; }
            public int PK { get; set; }

            public string LINHA
            {
                get
                {
                    ArquivoDigital obj = new ArquivoDigital(this);

                    obj.Add("REG");

                    return obj.ToString();
                }
            }
        }

        /// <summary>
        /// QTD_LIN_C is set by whoever builds this record, since nothing here counts lines. An
        /// unset instance holds 0.
        /// </summary>
        public struct RC990
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C990"; } }
            public int FK { get; set; }
            public int PK { get; set; }

            /// <summary>
            /// The attribute passes only the field type, unlike every other field in this file.
            /// </summary>
            [R(FieldType.Numeric)]
            public int QTD_LIN_C { get; set; }

            public string LINHA
            {
                get
                {
                    ArquivoDigital obj = new ArquivoDigital(this);

                    obj.Add("REG");
                    obj.Add("QTD_LIN_C");

                    return obj.ToString();
                }
            }
        }
    }
}

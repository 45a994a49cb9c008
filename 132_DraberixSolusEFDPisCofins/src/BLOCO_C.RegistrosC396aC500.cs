/*
 * Declares value types for a run of C-block records, one struct per record code, each holding one
 * line's values in properties and turning them into text through its LINHA getter. Each LINHA
 * builds an ArquivoDigital from the current instance, passes it property names through nameof in a
 * fixed sequence that starts with REG, and returns the result of ToString. Callers fill a struct's
 * properties first and read LINHA afterwards. Members such as FK, PK, ID_TABELA or Mapas travel
 * with a record but are never named in any LINHA, so they stay out of the produced text.
 */
using Draberix.Class;
using Draberix.Database;
using System;
using System.Linq;
using Draberix.ExtensionMethods;
using Draberix.Log_Events;
using Draberix.Models;
using Draberix.Models.DbLib;
using Draberix.Solus.EFD.PisCofins.ComumBloco;
using Draberix.Solus.Entity.Entities.DBCOM;
using Draberix.Solus.Entity.Entities.DBSOLUS;

namespace Draberix.Solus.EFD.PisCofins
{
    internal sealed partial class BLOCO_C
    {
        #region Estruturas 

        public partial struct RC396
        {
            #region Campos

            /// <summary>
            /// Like the other properties below, the accessors only read and write the backing
            /// field, with no rounding, range check or trimming. Any shaping of the decimal into
            /// text happens later, when LINHA hands the name to ArquivoDigital. ALIQ_PIS is
            /// nullable, so an unassigned value stays null instead of becoming 0.
            /// </summary>
            [R(FieldType.Numeric, 8, qtdeCasaDecimal: 4)]
            public decimal? ALIQ_PIS {
                get
                {
                    return _ALIQ_PIS;
                }
                set
                {
                    _ALIQ_PIS = value;
                }
            }

            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal? VL_PIS {
                get
                {
                    return _VL_PIS;
                }
                set
                {
                    _VL_PIS = value;
                }
            }

            /// <summary>
            /// CST_COFINS is a string, not a number, so a code such as "01" keeps its leading zero
            /// as assigned. Whatever the caller stores is what LINHA passes on.
            /// </summary>
            [R(FieldType.Numeric, 2, true)]
            public string CST_COFINS {
                get
                {
                    return _CST_COFINS;
                }
                set
                {
                    _CST_COFINS = value;
                }
            }

            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal? VL_BC_COFINS {
                get
                {
                    return _VL_BC_COFINS;
                }
                set
                {
                    _VL_BC_COFINS = value;
                }
            }

            [R(FieldType.Numeric, 8, qtdeCasaDecimal: 4)]
            public decimal? ALIQ_COFINS {
                get
                {
                    return _ALIQ_COFINS;
                }
                set
                {
                    _ALIQ_COFINS = value;
                }
            }

            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal? VL_COFINS {
                get
                {
                    return _VL_COFINS;
                }
                set
                {
                    _VL_COFINS = value;
                }
            }

            /// <summary>
            /// COD_CTA is the last value named in this record's LINHA. A null here is passed on as
            /// it is, since the setter does not replace it with an empty string.
            /// </summary>
            [R(FieldType.Alphanumeric, 60)]
            public string COD_CTA {
                get
                {
                    return _COD_CTA;
                }
                set
                {
                    _COD_CTA = value;
                }
            }
            
            #endregion


            /// <summary>
            /// The sequence of Add calls is the sequence in which the names reach ArquivoDigital.
            /// Inserting, removing or swapping a line changes the text LINHA returns for every C396
            /// record. Some names used here, such as COD_ITEM and NAT_BC_CRED, are declared in
            /// another part of this partial struct, so a rename there must keep these nameof
            /// references compiling.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);

                    // REG goes first in every LINHA in this file. With nameof, renaming a property
                    // through a refactoring updates these calls as well, where a string literal
                    // would silently drift out of step.
                    ad.Add(nameof(REG));
                    ad.Add(nameof(COD_ITEM));
                    ad.Add(nameof(VL_ITEM));
                    ad.Add(nameof(VL_DESC));
                    ad.Add(nameof(NAT_BC_CRED));
                    ad.Add(nameof(CST_PIS));
                    ad.Add(nameof(VL_BC_PIS));
                    ad.Add(nameof(ALIQ_PIS));
                    ad.Add(nameof(VL_PIS));
                    ad.Add(nameof(CST_COFINS));
                    ad.Add(nameof(VL_BC_COFINS));
                    ad.Add(nameof(ALIQ_COFINS));
                    ad.Add(nameof(VL_COFINS));
                    ad.Add(nameof(COD_CTA));
                    return ad.ToString();
                }
            }
        }

        /// <summary>
        /// Record C400 exposes four values in LINHA after REG. FK, PK and Mapas ride along with it
        /// but are not written.
        /// </summary>
        public struct RC400
        {
            /// <summary>
            /// REG is an expression-bodied getter with no setter, so every C400 instance reports
            /// the same code and callers cannot overwrite it.
            /// </summary>
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG => "C400";

            #region Campos
            /// <summary>
            /// FK and PK are plain auto-properties that default to 0 and never appear in LINHA. Any
            /// meaning they carry comes from the code that assigns and reads them.
            /// </summary>
            public int FK { get; set; }

            public int PK { get; set; }

            private string _COD_MOD;
            [R(FieldType.Alphanumeric, 2, true)]
            public string COD_MOD {
                get
                {
                    return _COD_MOD;
                }
                set
                {
                    _COD_MOD = value;
                }
            }

            private string _ECF_MOD;
            [R(FieldType.Alphanumeric, 20)]
            public string ECF_MOD {
                get
                {
                    return _ECF_MOD;
                }
                set
                {
                    _ECF_MOD = value;
                }
            }

            private string _ECF_FAB;
            [R(FieldType.Alphanumeric, 20)]
            public string ECF_FAB {
                get
                {
                    return _ECF_FAB;
                }
                set
                {
                    _ECF_FAB = value;
                }
            }

            /// <summary>
            /// ECF_CX is held as a string, so its digits are kept exactly as assigned, leading
            /// zeros included.
            /// </summary>
            private string _ECF_CX;
            [R(FieldType.Numeric, 3)]
            public string ECF_CX {
                get
                {
                    return _ECF_CX;
                }
                set
                {
                    _ECF_CX = value;
                }
            }

            #endregion

            /// <summary>
            /// Mapas is a public field of reference type. Copying an RC400 struct copies only the
            /// reference, so all copies share one query object. Because it is an IQueryable,
            /// enumerating it runs the query again each time, and it stays null until assigned.
            /// </summary>
            public IQueryable<CDMAPARESUMO> Mapas;

            /// <summary>
            /// LINHA names only REG, COD_MOD, ECF_MOD, ECF_FAB and ECF_CX, so Mapas, FK and PK
            /// never affect the produced text.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);

                    ad.Add(nameof(REG));
                    ad.Add(nameof(COD_MOD));
                    ad.Add(nameof(ECF_MOD));
                    ad.Add(nameof(ECF_FAB));
                    ad.Add(nameof(ECF_CX));
                    return ad.ToString();
                }
            }
        }

        /// <summary>
        /// Record C405 holds one set of day totals. Besides the values written by LINHA, it carries
        /// lookup members (ID_MAPA, ID_TABELA, CONSOLIDADO, MODELOECF, NUMSERIEECF, CODPDV) that
        /// are never written.
        /// </summary>
        public struct RC405
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG => "C405";


            #region Campos
            public int FK { get; set; }

            public int PK { get; set; }

            /// <summary>
            /// ID_MAPA is a public field, while ID_TABELA next to it is an auto-property. Both
            /// default to 0 and neither reaches LINHA.
            /// </summary>
            public int ID_MAPA;
            public int ID_TABELA { get; set; }

            /// <summary>
            /// CONSOLIDADO defaults to false when the struct is created without assigning it, and
            /// nothing in this struct reads it.
            /// </summary>
            public bool CONSOLIDADO { get; set; }
            /// <summary>
            /// DT_DOC is a non-nullable DateTime, so an instance that never had it assigned holds
            /// DateTime.MinValue (year 1). That value, not an empty field, is what LINHA passes on.
            /// </summary>
            private DateTime _DT_DOC;
            [R(FieldType.Numeric, 8, true)]
            public DateTime DT_DOC {
                get
                {
                    return _DT_DOC;
                }
                set
                {
                    _DT_DOC = value;
                }
            }

            /// <summary>
            /// CRO, CRZ and NUM_COO_FIN are strings rather than integers, so leading zeros and the
            /// exact digits assigned are kept unchanged.
            /// </summary>
            private string _CRO;
            [R(FieldType.Numeric, 3)]
            public string CRO {
                get
                {
                    return _CRO;
                }
                set
                {
                    _CRO = value;
                }
            }

            private string _CRZ;
            [R(FieldType.Numeric, 6)]
            public string CRZ {
                get
                {
                    return _CRZ;
                }
                set
                {
                    _CRZ = value;
                }
            }

            private string _NUM_COO_FIN;
            [R(FieldType.Numeric, 6)]
            public string NUM_COO_FIN {
                get
                {
                    return _NUM_COO_FIN;
                }
                set
                {
                    _NUM_COO_FIN = value;
                }
            }

            /// <summary>
            /// GT_FIN is stored as a string even though its neighbour VL_BRT is a decimal. Whatever
            /// text the caller assigns, including its decimal separator, is what LINHA receives.
            /// </summary>
            private string _GT_FIN;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public string GT_FIN {
                get
                {
                    return _GT_FIN;
                }
                set
                {
                    _GT_FIN = value;
                }
            }

            /// <summary>
            /// VL_BRT is a non-nullable decimal, so if it is never assigned it reads as 0 rather
            /// than null.
            /// </summary>
            private decimal _VL_BRT;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal VL_BRT {
                get
                {
                    return _VL_BRT;
                }
                set
                {
                    _VL_BRT = value;
                }
            }

            #endregion

            /// <summary>
            /// Six values follow REG, in the sequence below. MODELOECF, NUMSERIEECF, CODPDV and the
            /// identifier members are left out on purpose of this list and never appear in the
            /// line.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);

                    ad.Add(nameof(REG));
                    ad.Add(nameof(DT_DOC));
                    ad.Add(nameof(CRO));
                    ad.Add(nameof(CRZ));
                    ad.Add(nameof(NUM_COO_FIN));
                    ad.Add(nameof(GT_FIN));
                    ad.Add(nameof(VL_BRT));
                    return ad.ToString();
                }
            }

            /// <summary>
            /// These three public string fields sit outside the Campos region and are never named
            /// in LINHA. They stay null unless a caller sets them.
            /// </summary>
            public string MODELOECF;
            public string NUMSERIEECF;
            public string CODPDV;
        }

        /// <summary>
        /// Record C481 describes one PIS item line. VL_ITEM is non-nullable, while the base, rate,
        /// quantity and tax amount are nullable, so a line can carry an item value with those left
        /// absent.
        /// </summary>
        public struct RC481
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG => "C481";

            #region Campos
            public int FK { get; set; }

            public int PK { get; set; }

            private string _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_PIS {
                get
                {
                    return _CST_PIS;
                }
                set
                {
                    _CST_PIS = value;
                }
            }

            /// <summary>
            /// Since VL_ITEM is a plain decimal, an unassigned instance reports 0. It can never be
            /// null the way VL_BC_PIS and the other amounts can.
            /// </summary>
            private decimal _VL_ITEM;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal VL_ITEM {
                get
                {
                    return _VL_ITEM;
                }
                set
                {
                    _VL_ITEM = value;
                }
            }

            /// <summary>
            /// VL_BC_PIS, ALIQ_PIS, QUANT_BC_PIS, ALIQ_PIS_QUANT and VL_PIS all start as null. For
            /// example, a caller that fills only VL_BC_PIS = 100.00 and ALIQ_PIS = 1.65 leaves the
            /// quantity pair null, and LINHA passes those nulls on unchanged.
            /// </summary>
            private decimal? _VL_BC_PIS;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal? VL_BC_PIS {
                get
                {
                    return _VL_BC_PIS;
                }
                set
                {
                    _VL_BC_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS;
            [R(FieldType.Numeric, 8, qtdeCasaDecimal: 2)]
            public decimal? ALIQ_PIS {
                get
                {
                    return _ALIQ_PIS;
                }
                set
                {
                    _ALIQ_PIS = value;
                }
            }

            private decimal? _QUANT_BC_PIS;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 3)]
            public decimal? QUANT_BC_PIS {
                get
                {
                    return _QUANT_BC_PIS;
                }
                set
                {
                    _QUANT_BC_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS_QUANT;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 4)]
            public decimal? ALIQ_PIS_QUANT {
                get
                {
                    return _ALIQ_PIS_QUANT;
                }
                set
                {
                    _ALIQ_PIS_QUANT = value;
                }
            }

            private decimal? _VL_PIS;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal? VL_PIS {
                get
                {
                    return _VL_PIS;
                }
                set
                {
                    _VL_PIS = value;
                }
            }

            private string _COD_ITEM;
            [R(FieldType.Alphanumeric, 60)]
            public string COD_ITEM {
                get
                {
                    return _COD_ITEM;
                }
                set
                {
                    _COD_ITEM = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60)]
            public string COD_CTA {
                get
                {
                    return _COD_CTA;
                }
                set
                {
                    _COD_CTA = value;
                }
            }

            #endregion

            /// <summary>
            /// After REG come CST_PIS and VL_ITEM, then the nullable amounts, then COD_ITEM and
            /// COD_CTA. This sequence differs from RC491, where COD_ITEM comes right after REG, so
            /// the two LINHA getters cannot be merged by copying one list into the other.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);

                    ad.Add(nameof(REG));
                    ad.Add(nameof(CST_PIS));
                    ad.Add(nameof(VL_ITEM));
                    ad.Add(nameof(VL_BC_PIS));
                    ad.Add(nameof(ALIQ_PIS));
                    ad.Add(nameof(QUANT_BC_PIS));
                    ad.Add(nameof(ALIQ_PIS_QUANT));
                    ad.Add(nameof(VL_PIS));
                    ad.Add(nameof(COD_ITEM));
                    ad.Add(nameof(COD_CTA));
                    return ad.ToString();
                }
            }
        }

        /// <summary>
        /// Record C485 mirrors RC481 with COFINS values in place of PIS. Its LINHA follows the same
        /// sequence, with each PIS name swapped for the matching COFINS one.
        /// </summary>
        public struct RC485
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG => "C485";

            #region Campos
            public int FK { get; set; }

            public int PK { get; set; }

            private string _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_COFINS {
                get
                {
                    return _CST_COFINS;
                }
                set
                {
                    _CST_COFINS = value;
                }
            }

            /// <summary>
            /// VL_ITEM is the only non-nullable amount in this record, so it reads 0 when
            /// unassigned. The COFINS amounts that follow start as null.
            /// </summary>
            private decimal _VL_ITEM;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal VL_ITEM {
                get
                {
                    return _VL_ITEM;
                }
                set
                {
                    _VL_ITEM = value;
                }
            }

            private decimal? _VL_BC_COFINS;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal? VL_BC_COFINS {
                get
                {
                    return _VL_BC_COFINS;
                }
                set
                {
                    _VL_BC_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS;
            [R(FieldType.Numeric, 8, qtdeCasaDecimal: 4)]
            public decimal? ALIQ_COFINS {
                get
                {
                    return _ALIQ_COFINS;
                }
                set
                {
                    _ALIQ_COFINS = value;
                }
            }

            private decimal? _QUANT_BC_COFINS;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 3)]
            public decimal? QUANT_BC_COFINS {
                get
                {
                    return _QUANT_BC_COFINS;
                }
                set
                {
                    _QUANT_BC_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS_QUANT;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 4)]
            public decimal? ALIQ_COFINS_QUANT {
                get
                {
                    return _ALIQ_COFINS_QUANT;
                }
                set
                {
                    _ALIQ_COFINS_QUANT = value;
                }
            }

            private decimal? _VL_COFINS;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal? VL_COFINS {
                get
                {
                    return _VL_COFINS;
                }
                set
                {
                    _VL_COFINS = value;
                }
            }

            private string _COD_ITEM;
            [R(FieldType.Alphanumeric, 60)]
            public string COD_ITEM {
                get
                {
                    return _COD_ITEM;
                }
                set
                {
                    _COD_ITEM = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60)]
            public string COD_CTA {
                get
                {
                    return _COD_CTA;
                }
                set
                {
                    _COD_CTA = value;
                }
            }

            #endregion

            /// <summary>
            /// The names go to ArquivoDigital in this order: REG, CST_COFINS, VL_ITEM, the nullable
            /// COFINS amounts, COD_ITEM, COD_CTA. Keep it in step with RC485's properties when any
            /// of them is renamed or removed.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);

                    ad.Add(nameof(REG));
                    ad.Add(nameof(CST_COFINS));
                    ad.Add(nameof(VL_ITEM));
                    ad.Add(nameof(VL_BC_COFINS));
                    ad.Add(nameof(ALIQ_COFINS));
                    ad.Add(nameof(QUANT_BC_COFINS));
                    ad.Add(nameof(ALIQ_COFINS_QUANT));
                    ad.Add(nameof(VL_COFINS));
                    ad.Add(nameof(COD_ITEM));
                    ad.Add(nameof(COD_CTA));
                    return ad.ToString();
                }
            }
        }

        /// <summary>
        /// Record C489 pairs a process number with an indicator. Both are strings, so LINHA passes
        /// exactly what was assigned, or null if they were left unset.
        /// </summary>
        public struct RC489
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG => "C489";

            #region Campos
            public int FK { get; set; }

            public int PK { get; set; }

            private string _NUM_PROC;
            [R(FieldType.Alphanumeric, 20)]
            public string NUM_PROC {
                get
                {
                    return _NUM_PROC;
                }
                set
                {
                    _NUM_PROC = value;
                }
            }

            private string _IND_PROC;
            [R(FieldType.Alphanumeric, 1, true)]
            public string IND_PROC {
                get
                {
                    return _IND_PROC;
                }
                set
                {
                    _IND_PROC = value;
                }
            }

            #endregion

            /// <summary>
            /// Only REG, NUM_PROC and IND_PROC are handed on, so FK and PK are excluded as in every
            /// other record here.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);

                    ad.Add(nameof(REG));
                    ad.Add(nameof(NUM_PROC));
                    ad.Add(nameof(IND_PROC));
                    return ad.ToString();
                }
            }
        }

        /// <summary>
        /// Record C490 covers a date range plus a model code. Both dates are non-nullable, so they
        /// cannot be left empty and default to DateTime.MinValue when unset.
        /// </summary>
        public struct RC490
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG => "C490";

            #region Campos
            public int FK { get; set; }

            public int PK { get; set; }

            /// <summary>
            /// DT_DOC_INI and DT_DOC_FIN are set independently, and neither setter compares them. A
            /// caller that assigns an end date earlier than the start date gets that pair into
            /// LINHA unchanged.
            /// </summary>
            private DateTime _DT_DOC_INI;
            [R(FieldType.Numeric, 8, true)]
            public DateTime DT_DOC_INI {
                get
                {
                    return _DT_DOC_INI;
                }
                set
                {
                    _DT_DOC_INI = value;
                }
            }

            private DateTime _DT_DOC_FIN;
            [R(FieldType.Numeric, 8, true)]
            public DateTime DT_DOC_FIN {
                get
                {
                    return _DT_DOC_FIN;
                }
                set
                {
                    _DT_DOC_FIN = value;
                }
            }

            private string _COD_MOD;
            [R(FieldType.Alphanumeric, 2, true)]
            public string COD_MOD {
                get
                {
                    return _COD_MOD;
                }
                set
                {
                    _COD_MOD = value;
                }
            }

            #endregion

            /// <summary>
            /// The range goes out as REG, DT_DOC_INI, DT_DOC_FIN, COD_MOD. Swapping the two date
            /// lines would swap the dates in the produced text.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);

                    ad.Add(nameof(REG));
                    ad.Add(nameof(DT_DOC_INI));
                    ad.Add(nameof(DT_DOC_FIN));
                    ad.Add(nameof(COD_MOD));
                    return ad.ToString();
                }
            }
        }

        /// <summary>
        /// Record C491 is a PIS item line keyed by COD_ITEM and CFOP. Its amounts follow the same
        /// nullability pattern as RC481: VL_ITEM is a plain decimal, the rest are nullable.
        /// </summary>
        public struct RC491
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG => "C491";

            #region Campos
            public int FK { get; set; }

            public int PK { get; set; }

            private string _COD_ITEM;
            [R(FieldType.Alphanumeric, 60)]
            public string COD_ITEM {
                get
                {
                    return _COD_ITEM;
                }
                set
                {
                    _COD_ITEM = value;
                }
            }

            private string _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_PIS {
                get
                {
                    return _CST_PIS;
                }
                set
                {
                    _CST_PIS = value;
                }
            }

            /// <summary>
            /// CFOP is a string, so a code keeps exactly the characters assigned. The setter does
            /// not check that they are digits.
            /// </summary>
            private string _CFOP;
            [R(FieldType.Numeric, 4, true)]
            public string CFOP {
                get
                {
                    return _CFOP;
                }
                set
                {
                    _CFOP = value;
                }
            }

            private decimal _VL_ITEM;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal VL_ITEM {
                get
                {
                    return _VL_ITEM;
                }
                set
                {
                    _VL_ITEM = value;
                }
            }

            private decimal? _VL_BC_PIS;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal? VL_BC_PIS {
                get
                {
                    return _VL_BC_PIS;
                }
                set
                {
                    _VL_BC_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS;
            [R(FieldType.Numeric, 8, qtdeCasaDecimal: 4)]
            public decimal? ALIQ_PIS {
                get
                {
                    return _ALIQ_PIS;
                }
                set
                {
                    _ALIQ_PIS = value;
                }
            }

            private decimal? _QUANT_BC_PIS;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 3)]
            public decimal? QUANT_BC_PIS {
                get
                {
                    return _QUANT_BC_PIS;
                }
                set
                {
                    _QUANT_BC_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS_QUANT;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 4)]
            public decimal? ALIQ_PIS_QUANT {
                get
                {
                    return _ALIQ_PIS_QUANT;
                }
                set
                {
                    _ALIQ_PIS_QUANT = value;
                }
            }

            private decimal? _VL_PIS;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal? VL_PIS {
                get
                {
                    return _VL_PIS;
                }
                set
                {
                    _VL_PIS = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60)]
            public string COD_CTA {
                get
                {
                    return _COD_CTA;
                }
                set
                {
                    _COD_CTA = value;
                }
            }

            #endregion

            /// <summary>
            /// Here COD_ITEM comes right after REG and CFOP after CST_PIS, and COD_CTA closes the
            /// line. Moving COD_ITEM to the end, as in RC481, would shift every following value one
            /// position in the produced text.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);

                    ad.Add(nameof(REG));
                    ad.Add(nameof(COD_ITEM));
                    ad.Add(nameof(CST_PIS));
                    ad.Add(nameof(CFOP));
                    ad.Add(nameof(VL_ITEM));
                    ad.Add(nameof(VL_BC_PIS));
                    ad.Add(nameof(ALIQ_PIS));
                    ad.Add(nameof(QUANT_BC_PIS));
                    ad.Add(nameof(ALIQ_PIS_QUANT));
                    ad.Add(nameof(VL_PIS));
                    ad.Add(nameof(COD_CTA));
                    return ad.ToString();
                }
            }
        }

        /// <summary>
        /// Record C495 is the COFINS counterpart of RC491, with the same members and LINHA
        /// sequence, each PIS name replaced by its COFINS one.
        /// </summary>
        public struct RC495
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG => "C495";

            #region Campos
            public int FK { get; set; }

            public int PK { get; set; }

            private string _COD_ITEM;
            [R(FieldType.Alphanumeric, 60)]
            public string COD_ITEM {
                get
                {
                    return _COD_ITEM;
                }
                set
                {
                    _COD_ITEM = value;
                }
            }

            private string _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_COFINS {
                get
                {
                    return _CST_COFINS;
                }
                set
                {
                    _CST_COFINS = value;
                }
            }

            private string _CFOP;
            [R(FieldType.Numeric, 4, true)]
            public string CFOP {
                get
                {
                    return _CFOP;
                }
                set
                {
                    _CFOP = value;
                }
            }

            /// <summary>
            /// VL_ITEM defaults to 0 when not assigned, while VL_BC_COFINS through VL_COFINS
            /// default to null.
            /// </summary>
            private decimal _VL_ITEM;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal VL_ITEM {
                get
                {
                    return _VL_ITEM;
                }
                set
                {
                    _VL_ITEM = value;
                }
            }

            private decimal? _VL_BC_COFINS;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal? VL_BC_COFINS {
                get
                {
                    return _VL_BC_COFINS;
                }
                set
                {
                    _VL_BC_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS;
            [R(FieldType.Numeric, 8, qtdeCasaDecimal: 4)]
            public decimal? ALIQ_COFINS {
                get
                {
                    return _ALIQ_COFINS;
                }
                set
                {
                    _ALIQ_COFINS = value;
                }
            }

            private decimal? _QUANT_BC_COFINS;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 3)]
            public decimal? QUANT_BC_COFINS {
                get
                {
                    return _QUANT_BC_COFINS;
                }
                set
                {
                    _QUANT_BC_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS_QUANT;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 4)]
            public decimal? ALIQ_COFINS_QUANT {
                get
                {
                    return _ALIQ_COFINS_QUANT;
                }
                set
                {
                    _ALIQ_COFINS_QUANT = value;
                }
            }

            private decimal? _VL_COFINS;
            [R(FieldType.Numeric, -1, qtdeCasaDecimal: 2)]
            public decimal? VL_COFINS {
                get
                {
                    return _VL_COFINS;
                }
                set
                {
                    _VL_COFINS = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60)]
            public string COD_CTA {
                get
                {
                    return _COD_CTA;
                }
                set
                {
                    _COD_CTA = value;
                }
            }

            #endregion

            /// <summary>
            /// The sequence matches RC491 position for position: REG, COD_ITEM, CST_COFINS, CFOP,
            /// VL_ITEM, the four nullable COFINS amounts, then VL_COFINS and COD_CTA.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);

                    ad.Add(nameof(REG));
                    ad.Add(nameof(COD_ITEM));
                    ad.Add(nameof(CST_COFINS));
                    ad.Add(nameof(CFOP));
                    ad.Add(nameof(VL_ITEM));
                    ad.Add(nameof(VL_BC_COFINS));
                    ad.Add(nameof(ALIQ_COFINS));
                    ad.Add(nameof(QUANT_BC_COFINS));
                    ad.Add(nameof(ALIQ_COFINS_QUANT));
                    ad.Add(nameof(VL_COFINS));
                    ad.Add(nameof(COD_CTA));
                    return ad.ToString();
                }
            }
        }

        /// <summary>
        /// Record C499 has the same shape as RC489: a process number and an indicator, both
        /// strings, written after REG.
        /// </summary>
        public struct RC499
        {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG => "C499";

            #region Campos
            public int FK { get; set; }

            public int PK { get; set; }

            private string _NUM_PROC;
            [R(FieldType.Alphanumeric, 20)]
            public string NUM_PROC {
                get
                {
                    return _NUM_PROC;
                }
                set
                {
                    _NUM_PROC = value;
                }
            }

            private string _IND_PROC;
            [R(FieldType.Alphanumeric, 1, true)]
            public string IND_PROC {
                get
                {
                    return _IND_PROC;
                }
                set
                {
                    _IND_PROC = value;
                }
            }

            #endregion

            /// <summary>
            /// Three names are passed, REG, NUM_PROC and IND_PROC, and the text comes from
            /// ArquivoDigital.ToString.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);

                    ad.Add(nameof(REG));
                    ad.Add(nameof(NUM_PROC));
                    ad.Add(nameof(IND_PROC));
                    return ad.ToString();
                }
            }
        }

        public partial struct RC500
        {
            /// <summary>
            /// REG is fixed to "C500" by an expression-bodied getter, the same way as in the other
            /// records in this file.
            /// </summary>
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG => "C500";

            #region Campos
            public int FK { get; set; }

            public int PK { get; set; }

            /// <summary>
            /// ID_TABELA, like FK and PK, is an auto-property that defaults to 0. Nothing in this
            /// declaration reads it.
            /// </summary>
            public int ID_TABELA { get; set; }

            /// <summary>
            /// COD_PART is held as a string. The setter stores the assigned value, null included,
            /// without any check.
            /// </summary>
            private string _COD_PART;
            [R(FieldType.Alphanumeric, 60)]
            public string COD_PART {
                get
                {
                    return _COD_PART;
                }
                set
                {
                    _COD_PART = value;
                }
            }

            /// <summary>
            /// The backing fields below are declared here without accessors. Within this
            /// declaration, each one keeps its type's default (null for strings and nullable types,
            /// DateTime.MinValue for DateTime, 0 for decimal) until other code in the struct
            /// assigns it.
            /// </summary>
            private string _COD_MOD;
            private string _COD_SIT;
            private string _SER;
            private string _SUB;
            private string _NUM_DOC;
            private DateTime _DT_DOC;
            /// <summary>
            /// _DT_ENT is nullable, so it can be absent, while _DT_DOC above it is a plain DateTime
            /// that always holds a date, even if that date is only the default.
            /// </summary>
            private DateTime? _DT_ENT;
            /// <summary>
            /// _VL_DOC is a non-nullable decimal, so it reads 0 rather than null. _VL_ICMS, _VL_PIS
            /// and _VL_COFINS are nullable and can stay absent.
            /// </summary>
            private decimal _VL_DOC;
            private decimal? _VL_ICMS;
            private string _COD_INF;
            private decimal? _VL_PIS;
            private decimal? _VL_COFINS;
            #endregion

        }

        #endregion
    }
}

/*
 * Declares the block C records C111 through C190 as structs that each hold one output line. Most
 * expose a REG property with fixed text, FK and PK properties over two private ints, and data
 * properties that keep their values in private fields and carry attribute metadata. LINHA passes
 * the struct to ArquivoDigital, names the properties to emit in order and returns its ToString, so
 * the text reflects whatever the fields hold when LINHA is read. Code such as RC120DAO creates the
 * values, assigns PK, FK and the data, then stores them.
 */
using System;
using Draberix.Models;
using Draberix.ExtensionMethods;
using Draberix.Functions;

namespace Draberix.Solus.EFD.PisCofins
{
    sealed partial class BLOCO_C
    {
        public partial struct RC111
        {
            /// <summary>
            /// FK and PK map onto backing fields declared elsewhere in this partial struct. Callers
            /// that link this record to its parent and children read and write them through these
            /// properties.
            /// </summary>
            public int FK { get { return this.ss; } set { this.ss = value; } }
            /// <summary>
            /// RC120DAO shows how the keys are used: each row gets a fresh PK from a running
            /// counter, and a child row stores its parent's PK in its own FK. A parent therefore
            /// needs its PK assigned before any child copies it, or the child is left holding FK 0.
            /// </summary>
            public int PK { get { return this.st; } set { this.st = value; } }

            /// <summary>
            /// The accessors pass the value through unchanged. Nothing in this struct trims, pads
            /// or checks it against the attribute arguments, so whatever text is assigned is what
            /// the struct holds when LINHA hands it to ArquivoDigital.
            /// </summary>
            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_PROC
            {
                get
                {
                    return _NUM_PROC;
                }
                set
                {
                    _NUM_PROC = value;
                }
            }

            /// <summary>
            /// IND_PROC passes two attribute arguments where NUM_PROC passes three. C188 declares
            /// the same two properties with the same arguments, and a change made to one of them is
            /// not picked up by the other.
            /// </summary>
            [R(FieldType.Alphanumeric, 1)]
            public string IND_PROC
            {
                get
                {
                    return _IND_PROC;
                }
                set
                {
                    _IND_PROC = value;
                }
            }

            /// <summary>
            /// Each Add names a property by its string name, so renaming a property breaks the line
            /// unless the string is renamed too. The order of the Add calls is the order of the
            /// fields in the output line. REG must stay first.
            /// </summary>
            public string LINHA
            {
                // Each read creates a new ArquivoDigital, so the text reflects the field values at
                // the moment of the read. A property set afterwards shows up only on the next read
                // of LINHA.
                get
                {
                    // The builder gets a boxed copy of this struct. It reads the values as they
                    // are at this moment, and nothing it does can change the caller's instance.
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }
        }

        /// <summary>
        /// This is a struct, so assignment and collection access hand out copies. Setting a
        /// property on an element read from a list or a foreach changes only that copy. Write the
        /// whole value back to keep the change.
        /// </summary>
        public struct RC120
        {
            /// <summary>
            /// The FK and PK storage is hidden from the debugger's variable windows. It stays
            /// visible through the FK and PK properties.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int su;

            /// <summary>
            /// su holds the value read and written through FK, and sv holds the value of PK. Both
            /// start at 0 on a new instance. RC120DAO never hands out 0 as a PK, because its
            /// counter starts at 1.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int sv;

            /// <summary>
            /// REG has no setter and always returns the same text, so every instance writes the
            /// same record identifier. It is still listed in the attribute metadata like any other
            /// field.
            /// </summary>
            [R(FieldType.Alphanumeric, 4)]
            public string REG { get { return "C120"; } }

            /// <summary>
            /// RC120DAO sets FK to the PK of the C100 row it is processing, so every C120 row built
            /// from the same invoice carries the same FK. For example, three matching items on the
            /// C100 row with PK 4 give three C120 rows with FK 4.
            /// </summary>
            public int FK { get { return this.su; } set { this.su = value; } }
            /// <summary>
            /// Within one Retrieve call, PK runs 1, 2, 3 and so on across all invoices without
            /// restarting per invoice. It is unique among the C120 rows of that call but does not
            /// show which invoice a row belongs to; FK carries that.
            /// </summary>
            public int PK { get { return this.sv; } set { this.sv = value; } }

            string _COD_DOC_IMP;
            /// <summary>
            /// RC120DAO never assigns COD_DOC_IMP, so in every row it builds this field keeps the
            /// null of a new struct. LINHA still names it as the second field.
            /// </summary>
            [R(FieldType.Alphanumeric, 1)]
            public string COD_DOC_IMP
            {
                get
                {
                    return _COD_DOC_IMP;
                }
                set
                {
                    _COD_DOC_IMP = value;
                }
            }

            string _NUM_DOC_IMP;
            /// <summary>
            /// RC120DAO fills this with ConvertValue.ToString of the item's import document number
            /// when a matching import record exists, and with String.Empty when none does. Rows it
            /// builds therefore hold either that text or an empty string here, never null.
            /// </summary>
            [R(FieldType.Alphanumeric, 10, false)]
            public string NUM_DOC_IMP
            {
                get
                {
                    return _NUM_DOC_IMP;
                }
                set
                {
                    _NUM_DOC_IMP = value;
                }
            }

            /// <summary>
            /// These amounts are nullable. A record built without them has null rather than zero,
            /// and whatever formats the line sees the absence instead of a 0.
            /// </summary>
            decimal? _VL_PIS_IMP;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS_IMP
            {
                get
                {
                    return _VL_PIS_IMP;
                }
                set
                {
                    _VL_PIS_IMP = value;
                }
            }

            decimal? _VL_COFINS_IMP;
            /// <summary>
            /// VL_COFINS_IMP follows the same nullable pattern as VL_PIS_IMP. RC120DAO assigns both
            /// from the same item, so in the rows it builds the two amounts always come from one
            /// invoice item.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS_IMP
            {
                get
                {
                    return _VL_COFINS_IMP;
                }
                set
                {
                    _VL_COFINS_IMP = value;
                }
            }

            string _NUM_ACDRAW;
            /// <summary>
            /// NUM_ACDRAW is the last field of the line. Like COD_DOC_IMP, it is never assigned by
            /// RC120DAO, so the rows it builds leave it null.
            /// </summary>
            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_ACDRAW
            {
                get
                {
                    return _NUM_ACDRAW;
                }
                set
                {
                    _NUM_ACDRAW = value;
                }
            }
            
            public string LINHA
            {
                get
                {
                    // The six fields go out in this order. Adding a property does nothing to the
                    // output until it is also added here, in its intended position.
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_DOC_IMP");
                    linha.Add("NUM_DOC_IMP");
                    linha.Add("VL_PIS_IMP");
                    linha.Add("VL_COFINS_IMP");
                    linha.Add("NUM_ACDRAW");
                    return linha.ToString();
                }
            }
        }

        /// <summary>
        /// This struct holds well over thirty fields. Because it is a value type, every pass by
        /// value copies all of them, so large lists of it cost more to move around than references
        /// would.
        /// </summary>
        public struct RC170
        {
            /// <summary>
            /// sw holds the FK value and sx the PK value. As in the other records here, neither
            /// property is named in LINHA, so the keys never reach the output text.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int sw;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int sx;

            /// <summary>
            /// REG here passes two attribute arguments, while each REG in the C810 to C990 records
            /// passes true as a third. Every REG in this file uses the two-argument form.
            /// </summary>
            [R(FieldType.Alphanumeric, 4)]
            public string REG { get { return "C170"; } }

            public int FK { get { return this.sw; } set { this.sw = value; } }
            public int PK { get { return this.sx; } set { this.sx = value; } }

            /// <summary>
            /// As a non-nullable int, NUM_ITEM is 0 until it is set. Zero cannot be told apart from
            /// a value that was never assigned.
            /// </summary>
            int _NUM_ITEM;
            [R(FieldType.Numeric, 3, false)]
            public int NUM_ITEM
            {
                get
                {
                    return _NUM_ITEM;
                }
                set
                {
                    _NUM_ITEM = value;
                }
            }

            string _COD_ITEM;
            /// <summary>
            /// COD_ITEM passes false as its third argument, as NUM_ITEM, DESCR_COMPL, UNID, IND_MOV
            /// and COD_NAT do in this record.
            /// </summary>
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_ITEM
            {
                get
                {
                    return _COD_ITEM;
                }
                set
                {
                    _COD_ITEM = value;
                }
            }

            string _DESCR_COMPL;
            /// <summary>
            /// DESCR_COMPL is the only text field in this record whose size argument is -1, the
            /// same value the amounts pass.
            /// </summary>
            [R(FieldType.Alphanumeric, -1, false)]
            public string DESCR_COMPL
            {
                get
                {
                    return _DESCR_COMPL;
                }
                set
                {
                    _DESCR_COMPL = value;
                }
            }

            decimal? _QTD;
            /// <summary>
            /// QTD passes 5 as its fourth argument, more than any other field of this record. It is
            /// nullable, so an unset quantity stays null while VL_ITEM holds 0.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 5)]
            public decimal? QTD
            {
                get
                {
                    return _QTD;
                }
                set
                {
                    _QTD = value;
                }
            }

            string _UNID;
            [R(FieldType.Alphanumeric, 6, false)]
            public string UNID
            {
                get
                {
                    return _UNID;
                }
                set
                {
                    _UNID = value;
                }
            }

            /// <summary>
            /// VL_ITEM is the only amount in this record that is not nullable. An unset instance
            /// therefore carries 0 here while the other amounts carry null.
            /// </summary>
            decimal _VL_ITEM;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_ITEM
            {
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
            /// VL_DESC is nullable, so a record with no discount assigned holds null here. VL_ITEM,
            /// declared just above without the question mark, holds 0 in the same case.
            /// </summary>
            decimal? _VL_DESC;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC
            {
                get
                {
                    return _VL_DESC;
                }
                set
                {
                    _VL_DESC = value;
                }
            }

            string _IND_MOV;
            /// <summary>
            /// IND_MOV passes false as its third argument, while CST_ICMS and CFOP right after it
            /// pass true.
            /// </summary>
            [R(FieldType.Alphanumeric, 1, false)]
            public string IND_MOV
            {
                get
                {
                    return _IND_MOV;
                }
                set
                {
                    _IND_MOV = value;
                }
            }

            /// <summary>
            /// CST_ICMS and CFOP are declared as Numeric in the attribute but are stored as
            /// strings. Leading zeros in the code survive only because the value is never converted
            /// to a number here.
            /// </summary>
            string _CST_ICMS;
            [R(FieldType.Numeric, 3, true)]
            public string CST_ICMS
            {
                get
                {
                    return _CST_ICMS;
                }
                set
                {
                    _CST_ICMS = value;
                }
            }

            string _CFOP;
            /// <summary>
            /// Kept as text, a CFOP can be tested by its first character, the same way RC120DAO
            /// tests an item's CODCFOP with Substring(0, 1).
            /// </summary>
            [R(FieldType.Numeric, 4, true)]
            public string CFOP
            {
                get
                {
                    return _CFOP;
                }
                set
                {
                    _CFOP = value;
                }
            }

            string _COD_NAT;
            [R(FieldType.Alphanumeric, 10, false)]
            public string COD_NAT
            {
                get
                {
                    return _COD_NAT;
                }
                set
                {
                    _COD_NAT = value;
                }
            }

            decimal? _VL_BC_ICMS;
            /// <summary>
            /// VL_BC_ICMS, ALIQ_ICMS and VL_ICMS form one group, and each is stored on its own.
            /// Nothing here derives VL_ICMS from the base and the rate, so the three values are
            /// exactly what the caller assigned, and any one of them can be left null while the
            /// others are set.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_ICMS
            {
                get
                {
                    return _VL_BC_ICMS;
                }
                set
                {
                    _VL_BC_ICMS = value;
                }
            }

            /// <summary>
            /// ALIQ_ICMS, ALIQ_ST and ALIQ_IPI carry a size of 6 with 2 decimals in the attribute.
            /// ALIQ_PIS and ALIQ_COFINS carry 8 with 4.
            /// </summary>
            decimal? _ALIQ_ICMS;
            [R(FieldType.Numeric, 6, false, 2)]
            public decimal? ALIQ_ICMS
            {
                get
                {
                    return _ALIQ_ICMS;
                }
                set
                {
                    _ALIQ_ICMS = value;
                }
            }

            decimal? _VL_ICMS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_ICMS
            {
                get
                {
                    return _VL_ICMS;
                }
                set
                {
                    _VL_ICMS = value;
                }
            }

            /// <summary>
            /// VL_BC_ICMS_ST, ALIQ_ST and VL_ICMS_ST repeat the base, rate and amount shape of the
            /// group above, with the same attribute arguments. LINHA emits them right after
            /// VL_ICMS.
            /// </summary>
            decimal? _VL_BC_ICMS_ST;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_ICMS_ST
            {
                get
                {
                    return _VL_BC_ICMS_ST;
                }
                set
                {
                    _VL_BC_ICMS_ST = value;
                }
            }

            decimal? _ALIQ_ST;
            [R(FieldType.Numeric, 6, false, 2)]
            public decimal? ALIQ_ST
            {
                get
                {
                    return _ALIQ_ST;
                }
                set
                {
                    _ALIQ_ST = value;
                }
            }

            decimal? _VL_ICMS_ST;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_ICMS_ST
            {
                get
                {
                    return _VL_ICMS_ST;
                }
                set
                {
                    _VL_ICMS_ST = value;
                }
            }

            string _IND_APUR;
            /// <summary>
            /// IND_APUR, CST_IPI and COD_ENQ are the text fields between VL_ICMS_ST and VL_BC_IPI.
            /// Like CST_ICMS and CFOP, they pass true as a third argument, while the nullable
            /// amounts around them pass false.
            /// </summary>
            [R(FieldType.Alphanumeric, 1, true)]
            public string IND_APUR
            {
                get
                {
                    return _IND_APUR;
                }
                set
                {
                    _IND_APUR = value;
                }
            }

            string _CST_IPI;
            /// <summary>
            /// CST_IPI is declared Alphanumeric, while CST_ICMS, CST_PIS and CST_COFINS are
            /// declared Numeric, although all four are stored as strings.
            /// </summary>
            [R(FieldType.Alphanumeric, 2, true)]
            public string CST_IPI
            {
                get
                {
                    return _CST_IPI;
                }
                set
                {
                    _CST_IPI = value;
                }
            }

            string _COD_ENQ;
            [R(FieldType.Alphanumeric, 3, true)]
            public string COD_ENQ
            {
                get
                {
                    return _COD_ENQ;
                }
                set
                {
                    _COD_ENQ = value;
                }
            }

            /// <summary>
            /// VL_BC_IPI, ALIQ_IPI and VL_IPI follow the same base, rate and amount shape, each
            /// stored independently. ALIQ_IPI passes the same arguments as ALIQ_ICMS and ALIQ_ST.
            /// </summary>
            decimal? _VL_BC_IPI;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_IPI
            {
                get
                {
                    return _VL_BC_IPI;
                }
                set
                {
                    _VL_BC_IPI = value;
                }
            }

            decimal? _ALIQ_IPI;
            [R(FieldType.Numeric, 6, false, 2)]
            public decimal? ALIQ_IPI
            {
                get
                {
                    return _ALIQ_IPI;
                }
                set
                {
                    _ALIQ_IPI = value;
                }
            }

            decimal? _VL_IPI;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_IPI
            {
                get
                {
                    return _VL_IPI;
                }
                set
                {
                    _VL_IPI = value;
                }
            }

            /// <summary>
            /// CST_PIS has no third attribute argument, unlike most fields in this record. Keep
            /// that difference in mind when copying attribute lines between properties.
            /// </summary>
            string _CST_PIS;
            [R(FieldType.Numeric, 2)]
            public string CST_PIS
            {
                get
                {
                    return _CST_PIS;
                }
                set
                {
                    _CST_PIS = value;
                }
            }

            decimal? _VL_BC_PIS;
            /// <summary>
            /// VL_BC_PIS with ALIQ_PIS, and QUANT_BC_PIS with ALIQ_PIS_QUANT, are both nullable
            /// pairs. Either pair can be filled while the other stays null, and LINHA names all
            /// four whatever they hold.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_PIS
            {
                get
                {
                    return _VL_BC_PIS;
                }
                set
                {
                    _VL_BC_PIS = value;
                }
            }

            decimal? _ALIQ_PIS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_PIS
            {
                get
                {
                    return _ALIQ_PIS;
                }
                set
                {
                    _ALIQ_PIS = value;
                }
            }

            /// <summary>
            /// The quantity-based base takes 3 decimals and its rate takes 4. These are separate
            /// from the value-based base and rate just above.
            /// </summary>
            decimal? _QUANT_BC_PIS;
            [R(FieldType.Numeric, -1, false, 3)]
            public decimal? QUANT_BC_PIS
            {
                get
                {
                    return _QUANT_BC_PIS;
                }
                set
                {
                    _QUANT_BC_PIS = value;
                }
            }

            decimal? _ALIQ_PIS_QUANT;
            [R(FieldType.Numeric, -1, false, 4)]
            public decimal? ALIQ_PIS_QUANT
            {
                get
                {
                    return _ALIQ_PIS_QUANT;
                }
                set
                {
                    _ALIQ_PIS_QUANT = value;
                }
            }

            /// <summary>
            /// VL_PIS is assigned directly. Nothing in this struct computes it from either pair
            /// above, so it can disagree with them.
            /// </summary>
            decimal? _VL_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS
            {
                get
                {
                    return _VL_PIS;
                }
                set
                {
                    _VL_PIS = value;
                }
            }

            string _CST_COFINS;
            /// <summary>
            /// CST_COFINS passes the same two arguments as CST_PIS. The COFINS fields from here to
            /// VL_COFINS repeat the PIS fields one for one, with the same arguments and in the same
            /// order.
            /// </summary>
            [R(FieldType.Numeric, 2)]
            public string CST_COFINS
            {
                get
                {
                    return _CST_COFINS;
                }
                set
                {
                    _CST_COFINS = value;
                }
            }

            decimal? _VL_BC_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_COFINS
            {
                get
                {
                    return _VL_BC_COFINS;
                }
                set
                {
                    _VL_BC_COFINS = value;
                }
            }

            decimal? _ALIQ_COFINS;
            /// <summary>
            /// ALIQ_COFINS passes 8 and 4, matching ALIQ_PIS, while the quantity rate
            /// ALIQ_COFINS_QUANT below passes -1 and 4.
            /// </summary>
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_COFINS
            {
                get
                {
                    return _ALIQ_COFINS;
                }
                set
                {
                    _ALIQ_COFINS = value;
                }
            }

            decimal? _QUANT_BC_COFINS;
            [R(FieldType.Numeric, -1, false, 3)]
            public decimal? QUANT_BC_COFINS
            {
                get
                {
                    return _QUANT_BC_COFINS;
                }
                set
                {
                    _QUANT_BC_COFINS = value;
                }
            }

            decimal? _ALIQ_COFINS_QUANT;
            [R(FieldType.Numeric, -1, false, 4)]
            public decimal? ALIQ_COFINS_QUANT
            {
                get
                {
                    return _ALIQ_COFINS_QUANT;
                }
                set
                {
                    _ALIQ_COFINS_QUANT = value;
                }
            }

            decimal? _VL_COFINS;
            /// <summary>
            /// VL_COFINS is nullable like VL_PIS, so both tax amounts of an unset record are null
            /// while VL_ITEM holds 0.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS
            {
                get
                {
                    return _VL_COFINS;
                }
                set
                {
                    _VL_COFINS = value;
                }
            }

            string _COD_CTA;
            [R(FieldType.Alphanumeric, 6, false)]
            public string COD_CTA
            {
                get
                {
                    return _COD_CTA;
                }
                set
                {
                    _COD_CTA = value;
                }
            }

            public string LINHA
            {
                get
                {
                    // The Add calls give the full output order of the record. Reordering them
                    // moves fields in the file even though the properties themselves are
                    // unchanged.
                    ArquivoDigital linha = new ArquivoDigital(this);
                    // Thirty-seven names are added: REG followed by all thirty-six data properties
                    // in declaration order. FK and PK, declared between REG and NUM_ITEM, are not
                    // among them. A new property raises that count only once it is also added
                    // here.
                    linha.Add("REG");
                    linha.Add("NUM_ITEM");
                    linha.Add("COD_ITEM");
                    linha.Add("DESCR_COMPL");
                    linha.Add("QTD");
                    linha.Add("UNID");
                    linha.Add("VL_ITEM");
                    linha.Add("VL_DESC");
                    linha.Add("IND_MOV");
                    linha.Add("CST_ICMS");
                    linha.Add("CFOP");
                    linha.Add("COD_NAT");
                    linha.Add("VL_BC_ICMS");
                    linha.Add("ALIQ_ICMS");
                    linha.Add("VL_ICMS");
                    linha.Add("VL_BC_ICMS_ST");
                    linha.Add("ALIQ_ST");
                    linha.Add("VL_ICMS_ST");
                    linha.Add("IND_APUR");
                    linha.Add("CST_IPI");
                    linha.Add("COD_ENQ");
                    linha.Add("VL_BC_IPI");
                    linha.Add("ALIQ_IPI");
                    linha.Add("VL_IPI");
                    linha.Add("CST_PIS");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    // The PIS group goes out as CST_PIS, VL_BC_PIS, ALIQ_PIS, QUANT_BC_PIS,
                    // ALIQ_PIS_QUANT, VL_PIS, and the COFINS group below keeps the same order.
                    // C181 and C185 use that order too, after their CFOP, VL_ITEM and VL_DESC.
                    linha.Add("QUANT_BC_PIS");
                    linha.Add("ALIQ_PIS_QUANT");
                    linha.Add("VL_PIS");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("QUANT_BC_COFINS");
                    linha.Add("ALIQ_COFINS_QUANT");
                    linha.Add("VL_COFINS");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                
                }
            }
        }

        public struct RC180
        {
            /// <summary>
            /// sy holds the FK value and sz the PK value. Both start at 0 and are never named in
            /// LINHA.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int sy;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int sz;

            [R(FieldType.Alphanumeric, 4)]
            public string REG { get { return "C180"; } }

            public int FK { get { return this.sy; } set { this.sy = value; } }
            public int PK { get { return this.sz; } set { this.sz = value; } }

            string _COD_MOD;
            /// <summary>
            /// COD_MOD passes two arguments, the same as COD_MOD in C190, whose fields up to
            /// COD_NCM mirror this record's.
            /// </summary>
            [R(FieldType.Alphanumeric, 2)]
            public string COD_MOD
            {
                get
                {
                    return _COD_MOD;
                }
                set
                {
                    _COD_MOD = value;
                }
            }

            /// <summary>
            /// Both dates are non-nullable DateTime values. An instance that never had them
            /// assigned holds DateTime.MinValue and still produces a value in its line.
            /// </summary>
            DateTime _DT_DOC_INI;
            [R(FieldType.Numeric, 8)]
            public DateTime DT_DOC_INI
            {
                get
                {
                    return _DT_DOC_INI;
                }
                set
                {
                    _DT_DOC_INI = value;
                }
            }

            DateTime _DT_DOC_FIN;
            /// <summary>
            /// The setters accept any pair of dates. Nothing here checks that DT_DOC_FIN falls on
            /// or after DT_DOC_INI.
            /// </summary>
            [R(FieldType.Numeric, 8)]
            public DateTime DT_DOC_FIN
            {
                get
                {
                    return _DT_DOC_FIN;
                }
                set
                {
                    _DT_DOC_FIN = value;
                }
            }

            string _COD_ITEM;
            /// <summary>
            /// COD_ITEM passes false as a third argument, while COD_NCM below passes none. The same
            /// holds for these two fields in C190.
            /// </summary>
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_ITEM
            {
                get
                {
                    return _COD_ITEM;
                }
                set
                {
                    _COD_ITEM = value;
                }
            }

            string _COD_NCM;
            /// <summary>
            /// COD_NCM passes only two attribute arguments and is a plain string. Nothing here pads
            /// or reformats it, so it holds exactly the text the caller assigned.
            /// </summary>
            [R(FieldType.Alphanumeric, 8)]
            public string COD_NCM
            {
                get
                {
                    return _COD_NCM;
                }
                set
                {
                    _COD_NCM = value;
                }
            }

            string _EX_IPI;
            /// <summary>
            /// EX_IPI passes false as its third argument and, being a string, is null until
            /// assigned.
            /// </summary>
            [R(FieldType.Alphanumeric, 3, false)]
            public string EX_IPI
            {
                get
                {
                    return _EX_IPI;
                }
                set
                {
                    _EX_IPI = value;
                }
            }

            /// <summary>
            /// VL_TOT_ITEM is non-nullable, so an unset record contributes 0 here rather than an
            /// absent value.
            /// </summary>
            decimal _VL_TOT_ITEM;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_TOT_ITEM
            {
                get
                {
                    return _VL_TOT_ITEM;
                }
                set
                {
                    _VL_TOT_ITEM = value;
                }
            }

            public string LINHA
            {
                get
                {
                    // Eight fields go out in this order, starting with REG.
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_MOD");
                    linha.Add("DT_DOC_INI");
                    linha.Add("DT_DOC_FIN");
                    linha.Add("COD_ITEM");
                    linha.Add("COD_NCM");
                    linha.Add("EX_IPI");
                    linha.Add("VL_TOT_ITEM");
                    return linha.ToString();
                }
            }
        }

        public struct RC181
        {
            /// <summary>
            /// ta holds the FK value and tb the PK value, and LINHA names neither.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int ta;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int tb;

            [R(FieldType.Alphanumeric, 4)]
            public string REG { get { return "C181"; } }

            public int FK { get { return this.ta; } set { this.ta = value; } }
            public int PK { get { return this.tb; } set { this.tb = value; } }

            /// <summary>
            /// This record carries only the PIS side. Its matching COFINS fields sit in a separate
            /// struct with the same layout.
            /// </summary>
            string _CST_PIS;
            [R(FieldType.Numeric, 2)]
            public string CST_PIS
            {
                get
                {
                    return _CST_PIS;
                }
                set
                {
                    _CST_PIS = value;
                }
            }

            string _CFOP;
            /// <summary>
            /// CFOP here passes two attribute arguments, while CFOP in C170 passes true as a third.
            /// C185 uses the same two-argument form as this record.
            /// </summary>
            [R(FieldType.Numeric, 4)]
            public string CFOP
            {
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
            /// VL_ITEM is non-nullable, so an unset C181 holds 0 here, while VL_DESC and every PIS
            /// amount, rate and quantity hold null.
            /// </summary>
            decimal _VL_ITEM;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_ITEM
            {
                get
                {
                    return _VL_ITEM;
                }
                set
                {
                    _VL_ITEM = value;
                }
            }

            decimal? _VL_DESC;
            /// <summary>
            /// VL_DESC is nullable here, as in C170, while VL_ITEM just above is not.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC
            {
                get
                {
                    return _VL_DESC;
                }
                set
                {
                    _VL_DESC = value;
                }
            }

            decimal? _VL_BC_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_PIS
            {
                get
                {
                    return _VL_BC_PIS;
                }
                set
                {
                    _VL_BC_PIS = value;
                }
            }

            decimal? _ALIQ_PIS;
            /// <summary>
            /// ALIQ_PIS passes 8 and 4, as in C170, and the quantity pair below passes -1 with 3
            /// and 4, also matching C170.
            /// </summary>
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_PIS
            {
                get
                {
                    return _ALIQ_PIS;
                }
                set
                {
                    _ALIQ_PIS = value;
                }
            }

            decimal? _QUANT_BC_PIS;
            [R(FieldType.Numeric, -1, false, 3)]
            public decimal? QUANT_BC_PIS
            {
                get
                {
                    return _QUANT_BC_PIS;
                }
                set
                {
                    _QUANT_BC_PIS = value;
                }
            }

            decimal? _ALIQ_PIS_QUANT;
            /// <summary>
            /// ALIQ_PIS_QUANT passes -1 where ALIQ_PIS passes 8, though both pass 4 as the fourth
            /// argument.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 4)]
            public decimal? ALIQ_PIS_QUANT
            {
                get
                {
                    return _ALIQ_PIS_QUANT;
                }
                set
                {
                    _ALIQ_PIS_QUANT = value;
                }
            }

            decimal? _VL_PIS;
            /// <summary>
            /// VL_PIS is stored as given. Nothing here multiplies a base by a rate to derive it.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS
            {
                get
                {
                    return _VL_PIS;
                }
                set
                {
                    _VL_PIS = value;
                }
            }

            string _COD_CTA;
            /// <summary>
            /// COD_CTA is sized 60 here and in the COFINS counterpart, while the same-named field
            /// in the item record above is sized 6. Each record uses its own attribute.
            /// </summary>
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA
            {
                get
                {
                    return _COD_CTA;
                }
                set
                {
                    _COD_CTA = value;
                }
            }

            public string LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    // CST_PIS goes out before CFOP here, the reverse of C870 and C880, where CFOP
                    // comes before the CST codes. Eleven names are added, REG included.
                    linha.Add("REG");
                    linha.Add("CST_PIS");
                    linha.Add("CFOP");
                    linha.Add("VL_ITEM");
                    linha.Add("VL_DESC");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("QUANT_BC_PIS");
                    linha.Add("ALIQ_PIS_QUANT");
                    linha.Add("VL_PIS");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }
        }

        /// <summary>
        /// This struct mirrors the PIS struct above, field for field, with COFINS in place of PIS.
        /// </summary>
        public struct RC185
        {
            /// <summary>
            /// tc and td play the part that ta and tb play in C181: tc holds the FK value and td
            /// the PK value.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int tc;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int td;

            [R(FieldType.Alphanumeric, 4)]
            public string REG { get { return "C185"; } }

            public int FK { get { return this.tc; } set { this.tc = value; } }
            public int PK { get { return this.td; } set { this.td = value; } }

            /// <summary>
            /// CST_COFINS takes the place that CST_PIS has in C181, with the same attribute
            /// arguments, and is the first field after REG.
            /// </summary>
            string _CST_COFINS;
            [R(FieldType.Numeric, 2)]
            public string CST_COFINS
            {
                get
                {
                    return _CST_COFINS;
                }
                set
                {
                    _CST_COFINS = value;
                }
            }

            string _CFOP;
            [R(FieldType.Numeric, 4)]
            public string CFOP
            {
                get
                {
                    return _CFOP;
                }
                set
                {
                    _CFOP = value;
                }
            }

            decimal _VL_ITEM;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_ITEM
            {
                get
                {
                    return _VL_ITEM;
                }
                set
                {
                    _VL_ITEM = value;
                }
            }

            decimal? _VL_DESC;
            /// <summary>
            /// VL_DESC is nullable while VL_ITEM above is not, exactly as in C181.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC
            {
                get
                {
                    return _VL_DESC;
                }
                set
                {
                    _VL_DESC = value;
                }
            }

            /// <summary>
            /// VL_BC_COFINS through ALIQ_COFINS_QUANT pass the same attribute arguments as their
            /// PIS counterparts in C181.
            /// </summary>
            decimal? _VL_BC_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_COFINS
            {
                get
                {
                    return _VL_BC_COFINS;
                }
                set
                {
                    _VL_BC_COFINS = value;
                }
            }

            decimal? _ALIQ_COFINS;
            /// <summary>
            /// ALIQ_COFINS passes 8 and 4, the same as ALIQ_PIS in C181 and ALIQ_COFINS in C170.
            /// </summary>
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_COFINS
            {
                get
                {
                    return _ALIQ_COFINS;
                }
                set
                {
                    _ALIQ_COFINS = value;
                }
            }

            decimal? _QUANT_BC_COFINS;
            [R(FieldType.Numeric, -1, false, 3)]
            public decimal? QUANT_BC_COFINS
            {
                get
                {
                    return _QUANT_BC_COFINS;
                }
                set
                {
                    _QUANT_BC_COFINS = value;
                }
            }

            decimal? _ALIQ_COFINS_QUANT;
            [R(FieldType.Numeric, -1, false, 4)]
            public decimal? ALIQ_COFINS_QUANT
            {
                get
                {
                    return _ALIQ_COFINS_QUANT;
                }
                set
                {
                    _ALIQ_COFINS_QUANT = value;
                }
            }

            /// <summary>
            /// The property name is spelled exactly as the string passed to Add below. Both must
            /// change together, or the builder will not find the property.
            /// </summary>
            decimal? _VL_C0OFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_C0OFINS
            {
                get
                {
                    return _VL_C0OFINS;
                }
                set
                {
                    _VL_C0OFINS = value;
                }
            }

            string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA
            {
                get
                {
                    return _COD_CTA;
                }
                set
                {
                    _COD_CTA = value;
                }
            }

            public string LINHA
            {
                get
                {
                    // These strings must match the property names character for character,
                    // including the spelling of VL_C0OFINS.
                    ArquivoDigital linha = new ArquivoDigital(this);
                    // The Add list has the same length and order as the one in C181, eleven names,
                    // with the COFINS properties in place of the PIS ones.
                    linha.Add("REG");
                    linha.Add("CST_COFINS");
                    linha.Add("CFOP");
                    linha.Add("VL_ITEM");
                    linha.Add("VL_DESC");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("QUANT_BC_COFINS");
                    linha.Add("ALIQ_COFINS_QUANT");
                    linha.Add("VL_C0OFINS");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }
        }

        /// <summary>
        /// This struct has the same two data fields as the first struct in this file. Only the REG
        /// text differs.
        /// </summary>
        public struct RC188
        {
            /// <summary>
            /// te holds the FK value and tf the PK value. RC111 keeps its backing fields ss and st
            /// in the other file of BLOCO_C; these two sit in this struct's own declaration.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int te;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int tf;

            [R(FieldType.Alphanumeric, 4)]
            public string REG { get { return "C188"; } }

            public int FK { get { return this.te; } set { this.te = value; } }
            public int PK { get { return this.tf; } set { this.tf = value; } }

            string _NUM_PROC;
            /// <summary>
            /// NUM_PROC passes the same three arguments as in RC111, and IND_PROC below passes the
            /// same two.
            /// </summary>
            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_PROC
            {
                get
                {
                    return _NUM_PROC;
                }
                set
                {
                    _NUM_PROC = value;
                }
            }

            string _IND_PROC;
            [R(FieldType.Alphanumeric, 1)]
            public string IND_PROC
            {
                get
                {
                    return _IND_PROC;
                }
                set
                {
                    _IND_PROC = value;
                }
            }

            public string LINHA
            {
                get
                {
                    // Only three fields go out, REG first.
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }
        }


        public partial struct RC190
        {
            /// <summary>
            /// This partial struct continues in another part of the program, so members and the
            /// line builder may live there as well as here.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int tg;

            /// <summary>
            /// th holds the PK value, and tg above it holds the FK value.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            int th;

            [R(FieldType.Alphanumeric, 4)]
            public string REG { get { return "C190"; } }

            /// <summary>
            /// In the pattern RC120DAO follows, FK holds the parent row's PK and PK numbers this
            /// row.
            /// </summary>
            public int FK { get { return this.tg; } set { this.tg = value; } }
            public int PK { get { return this.th; } set { this.th = value; } }

            string _COD_MOD;
            /// <summary>
            /// From COD_MOD to COD_NCM, this record repeats C180's fields and attribute arguments,
            /// with DT_REF_INI and DT_REF_FIN in place of DT_DOC_INI and DT_DOC_FIN.
            /// </summary>
            [R(FieldType.Alphanumeric, 2)]
            public string COD_MOD
            {
                get
                {
                    return _COD_MOD;
                }
                set
                {
                    _COD_MOD = value;
                }
            }

            /// <summary>
            /// As in the struct above, unassigned dates hold DateTime.MinValue rather than null.
            /// </summary>
            DateTime _DT_REF_INI;
            [R(FieldType.Numeric, 8)]
            public DateTime DT_REF_INI
            {
                get
                {
                    return _DT_REF_INI;
                }
                set
                {
                    _DT_REF_INI = value;
                }
            }

            DateTime _DT_REF_FIN;
            /// <summary>
            /// As in C180, nothing here checks that DT_REF_FIN falls on or after DT_REF_INI.
            /// </summary>
            [R(FieldType.Numeric, 8)]
            public DateTime DT_REF_FIN
            {
                get
                {
                    return _DT_REF_FIN;
                }
                set
                {
                    _DT_REF_FIN = value;
                }
            }

            string _COD_ITEM;
            /// <summary>
            /// COD_ITEM passes false as a third argument, as in C180, and holds null until
            /// assigned.
            /// </summary>
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_ITEM
            {
                get
                {
                    return _COD_ITEM;
                }
                set
                {
                    _COD_ITEM = value;
                }
            }

            string _COD_NCM;
            /// <summary>
            /// COD_NCM passes only two arguments, the same as COD_NCM in C180.
            /// </summary>
            [R(FieldType.Alphanumeric, 8)]
            public string COD_NCM
            {
                get
                {
                    return _COD_NCM;
                }
                set
                {
                    _COD_NCM = value;
                }
            }

            /// <summary>
            /// These two fields carry no attribute and no property in this part of the struct.
            /// </summary>
            string _EX_IPI;

            /// <summary>
            /// As a non-nullable decimal this is 0 until assigned.
            /// </summary>
            decimal _VL_TOT_ITEM;
        }
        
    }
}

/*
 * Holds the fields of the block C records RC190 through RC396 as value types. Each field lives in
 * a private backing field behind a get/set property, and its RAttribute gives the field type, a
 * size, a flag and a number of decimal places. Every record except RC190 declares a constant REG
 * code and the plain int properties FK and PK here. Every record except RC396 has a LINHA
 * property. LINHA creates a new ArquivoDigital over the current struct value, adds field names in
 * a fixed order and returns ArquivoDigital.ToString(). Because these are structs, calling setters
 * on a copy taken out of a list or array changes only that copy, so LINHA on the stored element
 * still shows the old values.
 */
using System;
using Draberix.Models;

namespace Draberix.Solus.EFD.PisCofins
{
    sealed partial class BLOCO_C
    {
        /// <summary>
        /// <para> Consolidação de itens de documentos fiscais por período. </para>
        /// </summary>
        public partial struct RC190
        {
            /// <summary>
            /// Alphanumeric with size 3, kept as a string. A default RC190 holds null here, not an
            /// empty string, until it is assigned.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 3)]
            public string EX_IPI
            {
                get { return _EX_IPI; }
                set { _EX_IPI = value; }
            }

            /// <summary>
            /// Non-nullable decimal with two declared decimal places, so an unset total reads as 0
            /// and can never be null. As a figure at two places, 1234.5 is 1234.50.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
            public decimal VL_TOT_ITEM
            {
                get { return _VL_TOT_ITEM; }
                set { _VL_TOT_ITEM = value; }
            }


            /// <summary>
            /// Passes eight field names to ArquivoDigital in output order. EX_IPI and VL_TOT_ITEM,
            /// the two properties declared alongside, come last after the codes and reference
            /// dates. Each read builds a new ArquivoDigital from the struct as it is at that
            /// moment, so values set earlier on the same variable are reflected.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);
                    ad.Add("REG");
                    ad.Add("COD_MOD");
                    ad.Add("DT_REF_INI");
                    ad.Add("DT_REF_FIN");
                    ad.Add("COD_ITEM");
                    ad.Add("COD_NCM");
                    ad.Add("EX_IPI");
                    ad.Add("VL_TOT_ITEM");
                    return ad.ToString();
                }
            }
        }
        /// <summary>
        /// <para>Complemento do saldo de crédito PIS/Pasep vinculado</para> 
        /// <para>ao participante do item de documento fiscal.</para>
        /// </summary>
        public struct RC191
        {
            /// <summary>
            /// DebuggerBrowsableState.Never hides this backing field in debugger windows; the FK
            /// property still shows the same value, so nothing is lost while inspecting a record.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _FK;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _PK;
            /// <summary>
            /// Get-only and constant, so every RC191, including default(RC191), reports "C191".
            /// Those four characters match the declared size of 4. The third RAttribute argument is
            /// true here, as on the CST and CFOP fields.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C191"; } }
            /// <summary>
            /// FK and PK are plain ints with no RAttribute, and LINHA never names them, so they
            /// live only in memory and default to 0 until a caller assigns them.
            /// </summary>
            public int FK { get { return _FK; } set { _FK = value; } }
            public int PK { get { return _PK; } set { _PK = value; } }

            private string _CNPJ_CPF_PART;
            /// <summary>
            /// Alphanumeric with size 14, stored as a string, so a value with leading zeros keeps
            /// every digit. Nothing here checks the length; at most 14 characters is only what the
            /// attribute declares.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 14)]
            public string CNPJ_CPF_PART
            {
                get
                {
                    return _CNPJ_CPF_PART;
                }

                set
                {
                    _CNPJ_CPF_PART = value;
                }
            }

            private string _CST_PIS;
            /// <summary>
            /// Declared Numeric with size 2 but kept as a string, so a code such as "01" keeps its
            /// leading zero. Held as an int, it would become 1 and lose a digit.
            /// </summary>
            [RAttribute(FieldType.Numeric, 2, true)]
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

            private string _CFOP;
            /// <summary>
            /// Numeric with size 4 and kept as a string, like CST_PIS, so the four-digit form the
            /// caller assigns is carried unchanged into the line.
            /// </summary>
            [RAttribute(FieldType.Numeric, 4, true)]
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

            private decimal _VL_ITEM;
            /// <summary>
            /// The only non-nullable decimal in RC191, so an item value can never be left null; an
            /// unassigned record reads 0 here while the other value fields read null.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private decimal? _VL_DESC;
            /// <summary>
            /// Nullable, so "no discount given" (null) and "discount of zero" (0) stay distinct
            /// until the line is built.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private decimal? _VL_BC_PIS;
            /// <summary>
            /// Nullable base with two declared places; it stays null unless a caller assigns it,
            /// independent of VL_ITEM and VL_DESC, since nothing here derives one value from
            /// another.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            /// <summary>
            /// The only rate field with both an explicit size (8) and qtdeCasaDecimal: 4. Its siblings pass
            /// only furo.
            /// </summary>
            private decimal? _ALIQ_PIS;
            /// <summary>
            /// As a worked figure, a rate of 1.65 carried at four places is 1.6500.
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, qtdeCasaDecimal: 4)]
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
            /// qtdeCasaDecimal: 3 here, while the value fields use 2 and the quantity rate uses 4. Keep the
            /// same furo when copying these fields to another record.
            /// </summary>
            private decimal? _QUANT_BC_PIS;
            /// <summary>
            /// As a worked figure, 10.5 units at three places is 10.500, one place more than the
            /// monetary fields in this record.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 3)]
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

            private decimal? _ALIQ_PIS_QUANT;
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 4)]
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

            private decimal? _VL_PIS;
            /// <summary>
            /// Nullable here, while VL_PIS in RC381 is a plain decimal. Copying this value into
            /// RC381 needs ?? or .Value, and .Value throws InvalidOperationException when it is
            /// null.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private string _COD_CTA;
            /// <summary>
            /// Alphanumeric with size 60, the same size used for COD_ITEM and COD_PART elsewhere in
            /// this block.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60)]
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


            /// <summary>
            /// Adds twelve names: REG first, then each attributed property in the order it is
            /// declared above. FK and PK are not passed. A new field added to RC191 needs its own
            /// Add call here, in the right position, or LINHA will not name it.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);
                    ad.Add("REG");
                    ad.Add("CNPJ_CPF_PART");
                    ad.Add("CST_PIS");
                    ad.Add("CFOP");
                    ad.Add("VL_ITEM");
                    ad.Add("VL_DESC");
                    ad.Add("VL_BC_PIS");
                    ad.Add("ALIQ_PIS");
                    ad.Add("QUANT_BC_PIS");
                    ad.Add("ALIQ_PIS_QUANT");
                    ad.Add("VL_PIS");
                    ad.Add("COD_CTA");
                    return ad.ToString();
                }
            }
        }
        /// <summary>
        /// REGISTRO <para> C195: COMPLEMENTO DO SALDO DE CRÉDITO COFINS VINCULADO </para>  
        /// <para>    AO PARTICIPANTE DO ITEM DE DOCUMENTO FISCAL. </para>  
        /// <para>NÍVEL DE </para> <para>3 </para>
        /// </summary>
        public struct RC195
        {
            /// <summary>
            /// Hidden from the debugger like every _FK and _PK backing field in these records.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _FK;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _PK;
            /// <summary>
            /// Constant "C195", four characters, matching size 4; there is no setter, so the code
            /// cannot drift from the struct type.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C195"; } }

            /// <summary>
            /// Plain int with no attribute, default 0, and never passed to LINHA.
            /// </summary>
            public int FK { get { return _FK; } set { _FK = value; } }

            public int PK { get { return _PK; } set { _PK = value; } }

            private string _CNPJ_CPF_PART;
            /// <summary>
            /// Same size 14 string as CNPJ_CPF_PART in RC191, so a value can be copied between the
            /// two records without change.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 14)]
            public string CNPJ_CPF_PART
            {
                get
                {
                    return _CNPJ_CPF_PART;
                }

                set
                {
                    _CNPJ_CPF_PART = value;
                }
            }

            private string _CST_COFINS;
            /// <summary>
            /// Numeric with size 2 held as a string, keeping a leading zero such as in "06"; it has
            /// the same shape as CST_PIS in RC191.
            /// </summary>
            [RAttribute(FieldType.Numeric, 2, true)]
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

            private string _CFOP;
            /// <summary>
            /// Four-position numeric code kept as a string, declared identically to CFOP in RC191.
            /// </summary>
            [RAttribute(FieldType.Numeric, 4, true)]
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

            private decimal _VL_ITEM;
            /// <summary>
            /// Non-nullable, so a new RC195 starts at 0 here rather than null.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private decimal? _VL_DESC;
            /// <summary>
            /// Nullable discount; null and 0 mean different things to the caller and are both
            /// preserved.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private decimal? _VL_BC_COFINS;
            /// <summary>
            /// Nullable base at two declared places, the COFINS counterpart of VL_BC_PIS in RC191.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            /// <summary>
            /// Explicit size 8 with qtdeCasaDecimal: 4, matching ALIQ_PIS in RC191.
            /// </summary>
            private decimal? _ALIQ_COFINS;
            [RAttribute(FieldType.Numeric, 8, qtdeCasaDecimal: 4)]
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

            /// <summary>
            /// qtdeCasaDecimal: 3, matching QUANT_BC_PIS in RC191.
            /// </summary>
            private decimal? _QUANT_BC_COFINS;
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 3)]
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

            private decimal? _ALIQ_COFINS_QUANT;
            /// <summary>
            /// Four declared decimal places and no explicit size, matching ALIQ_PIS_QUANT in RC191.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 4)]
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

            private decimal? _VL_COFINS;
            /// <summary>
            /// Nullable, unlike VL_COFINS in RC385. Moving a value from here to there needs null
            /// handling, or .Value throws InvalidOperationException.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private string _COD_CTA;
            [RAttribute(FieldType.Alphanumeric, 60)]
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
            /// <summary>
            /// Twelve names in the same positions as RC191.LINHA, with each PIS field swapped for
            /// its COFINS counterpart, so the lines of the two records line up field for field.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);
                    ad.Add("REG");
                    ad.Add("CNPJ_CPF_PART");
                    ad.Add("CST_COFINS");
                    ad.Add("CFOP");
                    ad.Add("VL_ITEM");
                    ad.Add("VL_DESC");
                    ad.Add("VL_BC_COFINS");
                    ad.Add("ALIQ_COFINS");
                    ad.Add("QUANT_BC_COFINS");
                    ad.Add("ALIQ_COFINS_QUANT");
                    ad.Add("VL_COFINS");
                    ad.Add("COD_CTA");
                    return ad.ToString();
                }
            }
        }

        /// <summary>
        /// REGISTRO <para> C198: Processo Referenciado</para>  
        /// <para>    NÍVEL </para> <para>3 </para>
        /// </summary>
        public struct RC198
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _FK;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _PK;
            /// <summary>
            /// Constant "C198", four characters, fixed for every instance.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C198"; } }
            public int FK { get { return _FK; } set { _FK = value; } }
            public int PK { get { return _PK; } set { _PK = value; } }

            private string _NUM_PROC;
            /// <summary>
            /// Alphanumeric with size 20 and no third argument, unlike IND_PROC below, which passes
            /// true.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 20)]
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
            private string _IND_PROC;
            /// <summary>
            /// A one-character field kept as a string rather than a char, so it can be null when
            /// unassigned; a char field would default to '\0'.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 1, true)]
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
            /// Only three names are passed: REG, NUM_PROC and IND_PROC, in that order. FK and PK
            /// are left out, as in every LINHA here.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);
                    ad.Add("REG");
                    ad.Add("NUM_PROC");
                    ad.Add("IND_PROC");
                    return ad.ToString();
                }
            }
        }
        /// <summary>
        /// REGISTRO <para> C199: Informação sobre Documento de Importação</para>  
        /// <para>    NÍVEL </para> <para>3 </para>
        /// </summary>
        public struct RC199
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _FK;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _PK;
            /// <summary>
            /// Constant "C199", four characters, matching the declared size.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C199"; } }
            public int FK { get { return _FK; } set { _FK = value; } }
            public int PK { get { return _PK; } set { _PK = value; } }

            private string _COD_DOC_IMP;
            /// <summary>
            /// A single-character code held as a string and flagged true, like IND_PROC in RC198.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 1, true)]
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

            private string _NUM_DOC_IMP;
            /// <summary>
            /// Alphanumeric with size 10; it is kept as a string, so any leading zeros survive.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 10)]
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

            private decimal? _VL_PIS_IMP;
            /// <summary>
            /// Nullable, so either import value can be set while the other stays null; nothing ties
            /// VL_PIS_IMP to VL_COFINS_IMP.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private decimal? _VL_COFINS_IMP;
            /// <summary>
            /// Nullable, with two declared places, like VL_PIS_IMP.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private string _NUM_ACDRAW;
            /// <summary>
            /// Alphanumeric with size 20, the same declaration as NUM_PROC in RC198.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 20)]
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
            /// <summary>
            /// Passes six names in declared order, REG first. Reordering these calls reorders the
            /// names handed to ArquivoDigital.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);
                    ad.Add("REG");
                    ad.Add("COD_DOC_IMP");
                    ad.Add("NUM_DOC_IMP");
                    ad.Add("VL_PIS_IMP");
                    ad.Add("VL_COFINS_IMP");
                    ad.Add("NUM_ACDRAW");
                    return ad.ToString();
                }
            }
        }

        /// <summary>
        /// REGISTRO <para> C380: Documentos Cupom Fiscal ECF - Resumo Diário das Vendas e dos Totalizadores Parciais</para>  
        /// <para> Nível </para> <para>3 </para>
        /// </summary>
        public struct RC380
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _FK;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _PK;
            /// <summary>
            /// Constant "C380", four characters, with no setter.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C380"; } }
            public int FK { get { return _FK; } set { _FK = value; } }
            public int PK { get { return _PK; } set { _PK = value; } }

            private string _COD_MOD;
            /// <summary>
            /// Two-position code kept as a string, so a value with a leading zero keeps both
            /// characters.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, true)]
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

            private DateTime _DT_DOC_INI;
            /// <summary>
            /// DateTime cannot be null, so an unassigned start date is DateTime.MinValue (year 1)
            /// rather than empty. Size 8 is declared for it as a Numeric field.
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, true)]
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

            private DateTime _DT_DOC_FIN;
            /// <summary>
            /// Same declaration as DT_DOC_INI. Nothing in the struct checks that DT_DOC_FIN falls
            /// on or after DT_DOC_INI; any pair of dates is accepted.
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, true)]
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

            private string _NUM_DOC_INI;
            /// <summary>
            /// Numeric with size 6 held as a string, so "000123" keeps all six digits; as an int it
            /// would be 123.
            /// </summary>
            [RAttribute(FieldType.Numeric, 6)]
            public string NUM_DOC_INI
            {
                get
                {
                    return _NUM_DOC_INI;
                }

                set
                {
                    _NUM_DOC_INI = value;
                }
            }

            private string _NUM_DOC_FIN;
            /// <summary>
            /// Same as NUM_DOC_INI. The two numbers are independent strings, and no ordering
            /// between them is enforced here.
            /// </summary>
            [RAttribute(FieldType.Numeric, 6)]
            public string NUM_DOC_FIN
            {
                get
                {
                    return _NUM_DOC_FIN;
                }

                set
                {
                    _NUM_DOC_FIN = value;
                }
            }

            private decimal _VL_DOC;
            /// <summary>
            /// Non-nullable total at two declared places; it reads 0 until set.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
            public decimal VL_DOC
            {
                get
                {
                    return _VL_DOC;
                }

                set
                {
                    _VL_DOC = value;
                }
            }

            private decimal _VL_DOC_CANC;
            /// <summary>
            /// Non-nullable as well, so it reads 0 rather than null when unassigned, and the line
            /// cannot tell "no cancellations entered" apart from zero.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
            public decimal VL_DOC_CANC
            {
                get
                {
                    return _VL_DOC_CANC;
                }

                set
                {
                    _VL_DOC_CANC = value;
                }
            }

            /// <summary>
            /// Passes eight names, REG followed by the model code, both dates, both numbers and the
            /// two values, in declared order.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);
                    ad.Add("REG");
                    ad.Add("COD_MOD");
                    ad.Add("DT_DOC_INI");
                    ad.Add("DT_DOC_FIN");
                    ad.Add("NUM_DOC_INI");
                    ad.Add("NUM_DOC_FIN");
                    ad.Add("VL_DOC");
                    ad.Add("VL_DOC_CANC");
                    return ad.ToString();
                }
            }
        }
        /// <summary>
        /// REGISTRO <para> C381: Detalhamento do Documento Cupom Fiscal ECF - Itens do Resumo Diário da </para>  
        /// <para>                Emissão do Documento Fiscal </para>
        /// <para> Nível </para> <para>4 </para>
        /// </summary>
        public struct RC381
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _FK;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _PK;
            /// <summary>
            /// Constant "C381", four characters, matching size 4.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C381"; } }
            public int FK { get { return _FK; } set { _FK = value; } }
            public int PK { get { return _PK; } set { _PK = value; } }

            private string _CST_PIS;
            /// <summary>
            /// Held as a string to keep a two-digit code such as "01" intact, as in RC191.
            /// </summary>
            [RAttribute(FieldType.Numeric, 2, true)]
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

            private string _COD_ITEM;
            /// <summary>
            /// Alphanumeric with size 60, the same declaration as COD_CTA below.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60)]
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

            private decimal _VL_ITEM;
            /// <summary>
            /// Non-nullable item value, default 0.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private decimal? _VL_BC_PIS;
            /// <summary>
            /// Nullable base; null is kept apart from 0.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private decimal? _ALIQ_PIS;
            /// <summary>
            /// Explicit size 8 with four places, declared the same as ALIQ_PIS in RC191, so the two
            /// records carry this rate identically.
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, qtdeCasaDecimal: 4)]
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

            private decimal? _QUANT_BC_PIS;
            /// <summary>
            /// Three declared places; for example, 2.25 units at three places is 2.250.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 3)]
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

            private decimal? _ALIQ_PIS_QUANT;
            /// <summary>
            /// Four places with no explicit size, like ALIQ_PIS_QUANT in RC191.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 4)]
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

            private decimal _VL_PIS;
            /// <summary>
            /// A plain decimal here, while RC191 uses decimal? for the same name, so an unassigned
            /// RC381 reads 0 and can never report null.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
            public decimal VL_PIS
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

            private string _COD_CTA;
            /// <summary>
            /// Alphanumeric with size 60, a string that stays null until assigned.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60)]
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

            /// <summary>
            /// Passes ten names. Unlike RC191 there is no participant, CFOP or discount field, and
            /// COD_ITEM follows the CST code.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);
                    ad.Add("REG");
                    ad.Add("CST_PIS");
                    ad.Add("COD_ITEM");
                    ad.Add("VL_ITEM");
                    ad.Add("VL_BC_PIS");
                    ad.Add("ALIQ_PIS");
                    ad.Add("QUANT_BC_PIS");
                    ad.Add("ALIQ_PIS_QUANT");
                    ad.Add("VL_PIS");
                    ad.Add("COD_CTA");
                    return ad.ToString();
                }
            }
        }
        /// <summary>
        /// REGISTRO <para> C385: Detalhamento do Documento Cupom Fiscal ECF - Itens do Resumo Diário da </para>  
        /// <para>                Emissão do Documento Fiscal </para>
        /// <para> Nível </para> <para>4 </para>
        /// </summary>
        public struct RC385
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _FK;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _PK;
            /// <summary>
            /// Constant "C385", four characters, with no setter.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C385"; } }
            public int FK { get { return _FK; } set { _FK = value; } }
            public int PK { get { return _PK; } set { _PK = value; } }

            private string _CST_COFINS;
            /// <summary>
            /// Two-position code held as a string to keep its leading zero.
            /// </summary>
            [RAttribute(FieldType.Numeric, 2, true)]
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

            private string _COD_ITEM;
            /// <summary>
            /// Alphanumeric with size 60, the same as COD_ITEM in RC381.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60)]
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

            private decimal _VL_ITEM;
            /// <summary>
            /// Non-nullable, default 0.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private decimal? _VL_BC_COFINS;
            /// <summary>
            /// Nullable base at two places, the COFINS counterpart of VL_BC_PIS in RC381.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private decimal? _ALIQ_COFINS;
            /// <summary>
            /// Explicit size 8 and four places, declared the same as ALIQ_COFINS in RC195.
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, qtdeCasaDecimal: 4)]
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

            private decimal? _QUANT_BC_COFINS;
            /// <summary>
            /// Three declared places, as for every quantity field in this block.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 3)]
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

            private decimal? _ALIQ_COFINS_QUANT;
            /// <summary>
            /// Four declared places and no explicit size.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 4)]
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

            private decimal _VL_COFINS;
            /// <summary>
            /// Plain decimal, like VL_PIS in RC381 and unlike the nullable VL_COFINS in RC195; an
            /// unset value reads 0.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
            public decimal VL_COFINS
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

            private string _COD_CTA;
            [RAttribute(FieldType.Alphanumeric, 60)]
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

            /// <summary>
            /// Passes ten names in the same positions as RC381.LINHA, with the COFINS fields in
            /// place of the PIS ones, so the two records line up field for field.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);
                    ad.Add("REG");
                    ad.Add("CST_COFINS");
                    ad.Add("COD_ITEM");
                    ad.Add("VL_ITEM");
                    ad.Add("VL_BC_COFINS");
                    ad.Add("ALIQ_COFINS");
                    ad.Add("QUANT_BC_COFINS");
                    ad.Add("ALIQ_COFINS_QUANT");
                    ad.Add("VL_COFINS");
                    ad.Add("COD_CTA");
                    return ad.ToString();
                }
            }
        }
        /// <summary>
        /// REGISTRO <para> C395: Informações sobre o Documento Fiscal Resumo de Saídas de Cupom Fiscal ECF</para>  
        /// <para> Nível hierárquico </para> <para>3 </para>
        /// </summary>
        public struct RC395
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _FK;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _PK;
            /// <summary>
            /// A third hidden backing field, found only in RC395 in this block, behind the
            /// ID_TABELA property.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _ID_TABELA;
            /// <summary>
            /// Constant "C395", four characters, fixed for every instance.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C395"; } }
            public int FK { get { return _FK; } set { _FK = value; } }
            public int PK { get { return _PK; } set { _PK = value; } }
            /// <summary>
            /// Plain int with no RAttribute, default 0, and not passed to LINHA, so it exists only
            /// in memory like FK and PK.
            /// </summary>
            public int ID_TABELA { get { return _ID_TABELA; } set { _ID_TABELA = value; } }

            private string _COD_MOD;
            /// <summary>
            /// Two-position code held as a string, declared the same as COD_MOD in RC380.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, true)]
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

            private string _COD_PART;
            /// <summary>
            /// Alphanumeric with size 60 and no true flag, unlike COD_MOD above.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60)]
            public string COD_PART
            {
                get
                {
                    return _COD_PART;
                }

                set
                {
                    _COD_PART = value;
                }
            }

            private string _SER;
            /// <summary>
            /// Alphanumeric with size 3; it stays null when not assigned.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 3)]
            public string SER
            {
                get
                {
                    return _SER;
                }

                set
                {
                    _SER = value;
                }
            }

            private string _SUB_SER;
            /// <summary>
            /// Same declaration as SER, with size 3.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 3)]
            public string SUB_SER
            {
                get
                {
                    return _SUB_SER;
                }

                set
                {
                    _SUB_SER = value;
                }
            }

            private string _NUM_DOC;
            /// <summary>
            /// Declared Alphanumeric with size 6 here, while NUM_DOC_INI in RC380 is Numeric with
            /// size 6. Both are strings, so leading zeros survive in either.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 6)]
            public string NUM_DOC
            {
                get
                {
                    return _NUM_DOC;
                }

                set
                {
                    _NUM_DOC = value;
                }
            }

            private DateTime _DT_DOC;
            /// <summary>
            /// Non-nullable date; an unassigned value is DateTime.MinValue rather than empty.
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime DT_DOC
            {
                get
                {
                    return _DT_DOC;
                }

                set
                {
                    _DT_DOC = value;
                }
            }

            private decimal _VL_DOC;
            /// <summary>
            /// Non-nullable total at two places, default 0.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
            public decimal VL_DOC
            {
                get
                {
                    return _VL_DOC;
                }

                set
                {
                    _VL_DOC = value;
                }
            }
            /// <summary>
            /// Passes eight names, REG first. FK, PK and ID_TABELA are not passed, so none of them
            /// reach the line.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital ad = new ArquivoDigital(this);
                    ad.Add("REG");
                    ad.Add("COD_MOD");
                    ad.Add("COD_PART");
                    ad.Add("SER");
                    ad.Add("SUB_SER");
                    ad.Add("NUM_DOC");
                    ad.Add("DT_DOC");
                    ad.Add("VL_DOC");
                    return ad.ToString();
                }
            }
        }
        /// <summary>
        /// REGISTRO <para> C396: Itens do Documento - Resumo de Saídas Cupom Fiscal ECF(Código01)</para>  
        /// <para> Nível hierárquico </para> <para>4 </para>
        /// </summary>
        public partial struct RC396
        {
            /// <summary>
            /// Hidden from the debugger, as in the other records.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _FK;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int _PK;
            /// <summary>
            /// Constant "C396", four characters, matching size 4.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C396"; } }
            public int FK { get { return _FK; } set { _FK = value; } }
            public int PK { get { return _PK; } set { _PK = value; } }

            private string _COD_ITEM;
            /// <summary>
            /// Alphanumeric with size 60; it stays null when unassigned.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60)]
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

            private decimal _VL_ITEM;
            /// <summary>
            /// Non-nullable item value, default 0.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private decimal? _VL_DESC;
            /// <summary>
            /// Nullable discount, so null and 0 stay distinct.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            private string _NAT_BC_CRED;
            /// <summary>
            /// Numeric with size 2 held as a string, so a code such as "03" keeps its leading zero.
            /// </summary>
            [RAttribute(FieldType.Numeric, 2, true)]
            public string NAT_BC_CRED
            {
                get
                {
                    return _NAT_BC_CRED;
                }

                set
                {
                    _NAT_BC_CRED = value;
                }
            }
            private string _CST_PIS;
            /// <summary>
            /// Two-digit code as a string, declared the same as CST_PIS in the other records.
            /// </summary>
            [RAttribute(FieldType.Numeric, 2, true)]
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
            private decimal? _VL_BC_PIS;
            /// <summary>
            /// Nullable base at two declared places.
            /// </summary>
            [RAttribute(FieldType.Numeric, qtdeCasaDecimal: 2)]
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

            /// <summary>
            /// Private nullable decimal with no property or RAttribute alongside it, so only code
            /// inside RC396 can read or set it. A new RC396 holds null here.
            /// </summary>
            private decimal? _ALIQ_PIS;

            /// <summary>
            /// Nullable and private, with no property declared beside it; it starts as null.
            /// </summary>
            private decimal? _VL_PIS;

            /// <summary>
            /// Private string with no attribute; it defaults to null and, unlike CST_PIS above, has
            /// no property here.
            /// </summary>
            private string _CST_COFINS;

            /// <summary>
            /// Private nullable decimal, null by default.
            /// </summary>
            private decimal? _VL_BC_COFINS;

            /// <summary>
            /// Private nullable decimal, null until code inside RC396 assigns it.
            /// </summary>
            private decimal? _ALIQ_COFINS;

            /// <summary>
            /// Private nullable decimal; it starts as null.
            /// </summary>
            private decimal? _VL_COFINS;

            /// <summary>
            /// Private string with no property beside it, so it stays null unless code in RC396
            /// sets it.
            /// </summary>
            private string _COD_CTA;
        }
    }
}

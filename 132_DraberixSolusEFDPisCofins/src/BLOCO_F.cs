/*
 * Holds the F block of a PIS/COFINS digital bookkeeping file as three matching sets: a row struct
 * per record type, a shared static list per type, and a retriever class per type that implements
 * IRegistroDAO. A retriever's Retrieve fills its list. Each struct's LINHA passes the struct and
 * its property names, in a fixed order, to an ArquivoDigital and returns that object's text. The
 * lists are public static fields of BLOCO_F, so every retriever and reader in the process sees the
 * same rows. RF001DAO and RF990DAO build their rows in code, and the F990 line count is read from
 * _RF001, so RF001DAO.Retrieve must run before RF990DAO.Retrieve.
 */
using System;
using Draberix.Models;
using System.Collections.Generic;
using System.Windows.Forms;
using Draberix.Sql_Assistant;
using Draberix.Class;
using Draberix.Database;
using Draberix.Solus.Param;

namespace Draberix.Solus.EFD.PisCofins {
    /// <summary>
    /// Registro F001: REGISTRO DE ABERTURA DO BLOCO F   
    /// Registro F010:REGISTRO DE IDENTIFICAÇÃO DO INCORPORADOR (EMPRESA REPASSADORA DA CONTRIBUIÇÃO)   
    /// Registro F100: DEMAIS DOCUMENTOS E OPERAÇÕES GERADORAS DE CONTRIBUIÇÕES E CRÉDITOS DE PIS/PASEP E COFINS   
    /// Registro F120: BENS INCORPORADOS AO ATIVO IMOBILIZADO   
    /// Registro F130: AQUISIÇÕES DE BENS INCORPORADOS AO ATIVO IMOBILIZADO   
    /// Registro F150: INFORMAÇÕES DE CRÉDITO SOBRE SALDO DE ESTOQUES DE ABERTURA   
    /// Registro F200: OPERAÇÕES DA ATIVIDADE IMOBILIÁRIA   
    /// Registro F210: CUSTO INCORRIDO DAS UNIDADES IMOBILIÁRIAS OBJETO DA INCORPORAÇÃO   
    /// Registro F500: CONTRIBUIÇÃO APURADA EM OPERAÇÕES DE REGIME DE CAIXA – RECEITA BRUTA ACUMULADA POR CST, ALÍQUOTA E CÓDIGO DE ACUMULAÇÃO   
    /// Registro F550: CONTRIBUIÇÃO APURADA EM OPERAÇÕES DE REGIME DE COMPETÊNCIA – RECEITA BRUTA ACUMULADA POR CST, ALÍQUOTA E CÓDIGO DE ACUMULAÇÃO   
    /// Registro F600: CONTRIBUIÇÃO RETIDA NA FONTE   
    /// Registro F700: DEDUÇÕES DE CONTRIBUIÇÕES DE MESMA ESPÉCIE, APURADAS NO MESMO PERÍODO   
    /// Registro F800: EVENTOS DE INCORPORAÇÃO, FUSÃO E CISÃO   
    /// Registro F990: ENCERRAMENTO DO BLOCO F   
    /// </summary>
    internal sealed class BLOCO_F {
        /// <summary>
        /// Builds the block's opening row entirely in code, with no query or outside input. Because
        /// it implements IRegistroDAO, it can be held and called through that interface type like
        /// the other retrievers in this class. Its output goes into the static _RF001 rather than
        /// being returned, so callers read the result from the list after Retrieve returns.
        /// </summary>
        public class RF001DAO : IRegistroDAO {
            /// <summary>
            /// On success, leaves _RF001 holding exactly one F001 row, whatever the list held
            /// before. RF990DAO.Retrieve counts that list, so the order of these two calls decides
            /// the closing count.
            /// </summary>
            public void Retrieve() {
                try {
                    // Emptying the shared list first makes Retrieve repeatable: a second call
                    // replaces the row instead of appending another one. Without the Clear, two
                    // calls would leave two F001 rows, and the F990 count computed from this list
                    // would grow from 2 to 3.
                    _RF001.Clear();
                    // RF001 is a struct, so every field is set on this local before Add. List<T>
                    // of a value type stores a copy, so a change made to tabela after the Add
                    // would not reach the stored row.
                    RF001 tabela = new RF001();
                    // PK and FK are plain int auto-properties. LINHA does not pass their names, so
                    // these values stay in memory and never go into the emitted line. They matter
                    // only to code that reads them from the list.
                    tabela.PK = 1;
                    tabela.FK = 1;
                    // 1 is the value that the IND_MOV summary gives for a block with no data.
                    // Nothing here looks at the other F lists, so the opening row reports 1 even
                    // if rows were added to them. Leaving this line out would not give an empty
                    // default, because default(RF001) carries 0, the value for a block with data.
                    tabela.IND_MOV = 1;
                    // The struct is copied into the list here. This copy, not the local, is what
                    // RF990DAO counts and what a later LINHA read sees.
                    _RF001.Add(tabela);

                } catch (Exception ex) {
                    // The exception is logged and then rethrown, so a failure is both recorded and
                    // still seen by the caller. If the failure happens after the Clear, _RF001 is
                    // left empty. A caller that swallows the exception and then runs RF990DAO
                    // would get a count of 0 + 1 = 1.
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }

        }

        public class RF010DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF100DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF111DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF120DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF129DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF130DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF139DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF150DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF200DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF205DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF210DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF211DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF500DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF509DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF510DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF519DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF525DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF550DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF559DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF560DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF569DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF600DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF700DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        public class RF800DAO : IRegistroDAO {
            public void Retrieve() {
                try {

                } catch (Exception ex) {
                    throw ex;
                }
            }

        }

        /// <summary>
        /// Builds the block's closing row. Its single value is derived from the rows already placed
        /// in _RF001, so this retriever depends on shared state that another class fills.
        /// </summary>
        public class RF990DAO : IRegistroDAO {
            /// <summary>
            /// On success, leaves _RF990 holding exactly one row, with QTD_LIN_F computed from the
            /// current size of _RF001.
            /// </summary>
            public void Retrieve() {
                try {
                    // Clearing before adding keeps one closing row per successful call. Without
                    // it, each call would append another F990 row, each with its own count, to the
                    // shared list.
                    _RF990.Clear();
                    RF990 tabela = new RF990();
                    tabela.PK = 1;
                    tabela.FK = 1;
                    // Counts the rows in _RF001 and adds one for this closing row. After
                    // RF001DAO.Retrieve, _RF001 holds 1 row, so QTD_LIN_F is 1 + 1 = 2. If
                    // RF001DAO has not run yet, the count is 0 + 1 = 1. Only _RF001 enters the
                    // sum, so rows placed in _RF100, _RF200 or any other F list leave this value
                    // unchanged. The value is fixed when Retrieve runs, so rows added to _RF001
                    // afterwards are not counted until Retrieve is called again.
                    tabela.QTD_LIN_F = _RF001.Count + 1;
                    _RF990.Add(tabela);

                } catch (Exception ex) {
                    // Same pattern as in RF001DAO: log, then rethrow to the caller. A failure
                    // after the Clear leaves _RF990 empty rather than holding a stale count.
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }

        }
        /// <summary>
        /// One public static list per record type, created once and shared for the life of the
        /// process. Retrievers write to these lists and other code reads them, so they carry data
        /// between calls. Nothing resets them apart from explicit Clear calls, and the shown code
        /// makes those only on _RF001 and _RF990. _RF001 receives the single opening row from
        /// RF001DAO.
        /// </summary>
        public static List<RF001> _RF001 = new List<RF001>();
        /// <summary>
        /// The element types are structs, so reading an element such as _RF010[0] yields a copy. A
        /// statement like _RF010[0].CNPJ = x does not compile. To change a stored row, read it into
        /// a local, change the local, and assign it back by index.
        /// </summary>
        public static List<RF010> _RF010 = new List<RF010>();
        public static List<RF100> _RF100 = new List<RF100>();
        public static List<RF111> _RF111 = new List<RF111>();
        public static List<RF120> _RF120 = new List<RF120>();
        public static List<RF129> _RF129 = new List<RF129>();
        public static List<RF130> _RF130 = new List<RF130>();
        public static List<RF139> _RF139 = new List<RF139>();
        public static List<RF150> _RF150 = new List<RF150>();
        public static List<RF200> _RF200 = new List<RF200>();
        public static List<RF205> _RF205 = new List<RF205>();
        public static List<RF210> _RF210 = new List<RF210>();
        public static List<RF211> _RF211 = new List<RF211>();
        public static List<RF500> _RF500 = new List<RF500>();
        public static List<RF509> _RF509 = new List<RF509>();
        public static List<RF510> _RF510 = new List<RF510>();
        public static List<RF519> _RF519 = new List<RF519>();
        public static List<RF525> _RF525 = new List<RF525>();
        public static List<RF550> _RF550 = new List<RF550>();
        public static List<RF559> _RF559 = new List<RF559>();
        public static List<RF560> _RF560 = new List<RF560>();
        public static List<RF569> _RF569 = new List<RF569>();
        public static List<RF600> _RF600 = new List<RF600>();
        public static List<RF700> _RF700 = new List<RF700>();
        public static List<RF800> _RF800 = new List<RF800>();
        /// <summary>
        /// Receives the closing row from RF990DAO. Because its QTD_LIN_F is computed from _RF001
        /// when that retriever runs, the row is only as current as the last call to
        /// RF990DAO.Retrieve.
        /// </summary>
        public static List<RF990> _RF990 = new List<RF990>();

        /// <summary>
        /// The opening row has only REG and IND_MOV as output fields. As a value type, every copy
        /// taken from _RF001 is independent of the stored row.
        /// </summary>
        public struct RF001 {
            /// <summary>
            /// REG has a getter and no backing field, so every RF001 value, including
            /// default(RF001), reports the same literal, and it cannot be set. LINHA passes it
            /// first.
            /// </summary>
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F001"; }
            }
            /// <summary>
            /// FK and PK are auto-properties without the attribute the output fields carry, and
            /// LINHA does not name them. They hold whatever the creating code assigns; RF001DAO
            /// assigns 1 to both.
            /// </summary>
            public int FK { get; set; }
            public int PK { get; set; }
            /// <summary>
            /// For default(RF001) or new RF001() this field is 0, which per the IND_MOV summary
            /// means a block with data. To mark the block as empty, the creating code must set
            /// IND_MOV explicitly, as RF001DAO does with 1.
            /// </summary>
            private int _IND_MOV;
            [R(FieldType.Numeric, 1, false)]
            /// <summary>
            /// 0 – Bloco com dados informados; 1 – Bloco sem dados informados.
            /// </summary>
            public int IND_MOV {
                get { 
                    return _IND_MOV;
                }
                set {
                    _IND_MOV = value;
                }
            }

            /// <summary>
            /// A fresh ArquivoDigital is built on every read of this property. The text therefore
            /// reflects the struct's current fields at the time of the read, and nothing is cached
            /// between reads.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    // The names are passed as string literals, not as nameof expressions, so
                    // renaming a property does not update them. Each string must be kept identical
                    // to its property name, including case. The order of the Add calls is the
                    // order of the names handed to ArquivoDigital.
                    linha.Add("REG");
                    linha.Add("IND_MOV");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Every amount field here is a non-nullable decimal and both CST codes are ints. A field
        /// that the caller never sets therefore reads as 0, not as absent, and LINHA cannot tell an
        /// unset amount from a real zero.
        /// </summary>
        public struct RF205 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F205"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            /// <summary>
            /// The backing fields are plain private fields that the properties read and write with
            /// no checks. Negative or oversized amounts are stored exactly as given, and any
            /// formatting happens outside this struct.
            /// </summary>
            private decimal _VL_CUS_INC_ACUM_ANT;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CUS_INC_ACUM_ANT {
                get { 
                    return _VL_CUS_INC_ACUM_ANT;
                }
                set {
                    _VL_CUS_INC_ACUM_ANT = value;
                }
            }

            private decimal _VL_CUS_INC_PER_ESC;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CUS_INC_PER_ESC {
                get { 
                    return _VL_CUS_INC_PER_ESC;
                }
                set {
                    _VL_CUS_INC_PER_ESC = value;
                }
            }

            private decimal _VL_CUS_INC_ACUM;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CUS_INC_ACUM {
                get { 
                    return _VL_CUS_INC_ACUM;
                }
                set {
                    _VL_CUS_INC_ACUM = value;
                }
            }

            /// <summary>
            /// Like the other amounts of this record, this decimal is not derived from its
            /// neighbours. No property here computes one value from another, so any relation
            /// between the cost values must be kept by the code that fills them.
            /// </summary>
            private decimal _VL_EXC_BC_CUS_INC_ACUM;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_EXC_BC_CUS_INC_ACUM {
                get { 
                    return _VL_EXC_BC_CUS_INC_ACUM;
                }
                set {
                    _VL_EXC_BC_CUS_INC_ACUM = value;
                }
            }

            private decimal _VL_BC_CUS_INC;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_CUS_INC {
                get { 
                    return _VL_BC_CUS_INC;
                }
                set {
                    _VL_BC_CUS_INC = value;
                }
            }

            /// <summary>
            /// Held as int, a code written with a leading zero such as 01 is stored as 1. Any
            /// zero-padding must come from outside this struct. The CST codes of F100, F150, F200,
            /// F500 and F510 are strings and keep the text as given.
            /// </summary>
            private int _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public int CST_PIS {
                get { 
                    return _CST_PIS;
                }
                set {
                    _CST_PIS = value;
                }
            }

            /// <summary>
            /// The rates are non-nullable decimals in this record, while F100, F120, F130, F200,
            /// F210 and the cash and accrual records use decimal? for their rates. Here an unset
            /// rate reads as 0m.
            /// </summary>
            private decimal _ALIQ_PIS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal ALIQ_PIS {
                get { 
                    return _ALIQ_PIS;
                }
                set {
                    _ALIQ_PIS = value;
                }
            }

            /// <summary>
            /// The PIS credit amounts are four separate decimals with no totals computed between
            /// them. The COFINS group below repeats the same four fields, in the same order, for
            /// the other contribution.
            /// </summary>
            private decimal _VL_CRED_PIS_ACUM;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_PIS_ACUM {
                get { 
                    return _VL_CRED_PIS_ACUM;
                }
                set {
                    _VL_CRED_PIS_ACUM = value;
                }
            }

            private decimal _VL_CRED_PIS_DESC_ANT;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_PIS_DESC_ANT {
                get { 
                    return _VL_CRED_PIS_DESC_ANT;
                }
                set {
                    _VL_CRED_PIS_DESC_ANT = value;
                }
            }

            private decimal _VL_CRED_PIS_DESC;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_PIS_DESC {
                get { 
                    return _VL_CRED_PIS_DESC;
                }
                set {
                    _VL_CRED_PIS_DESC = value;
                }
            }

            private decimal _VL_CRED_PIS_DESC_FUT;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_PIS_DESC_FUT {
                get { 
                    return _VL_CRED_PIS_DESC_FUT;
                }
                set {
                    _VL_CRED_PIS_DESC_FUT = value;
                }
            }

            /// <summary>
            /// The COFINS group mirrors the PIS group above with the same types. If a field is
            /// added to one group, the matching field and its LINHA entry are needed in the other
            /// to keep the two sequences parallel.
            /// </summary>
            private int _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public int CST_COFINS {
                get { 
                    return _CST_COFINS;
                }
                set {
                    _CST_COFINS = value;
                }
            }

            private decimal _ALIQ_COFINS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal ALIQ_COFINS {
                get { 
                    return _ALIQ_COFINS;
                }
                set {
                    _ALIQ_COFINS = value;
                }
            }

            private decimal _VL_CRED_COFINS_ACUM;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_COFINS_ACUM {
                get { 
                    return _VL_CRED_COFINS_ACUM;
                }
                set {
                    _VL_CRED_COFINS_ACUM = value;
                }
            }

            private decimal _VL_CRED_COFINS_DESC_ANT;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_COFINS_DESC_ANT {
                get { 
                    return _VL_CRED_COFINS_DESC_ANT;
                }
                set {
                    _VL_CRED_COFINS_DESC_ANT = value;
                }
            }

            private decimal _VL_CRED_COFINS_DESC;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_COFINS_DESC {
                get { 
                    return _VL_CRED_COFINS_DESC;
                }
                set {
                    _VL_CRED_COFINS_DESC = value;
                }
            }

            private decimal _VL_CRED_COFINS_DESC_FUT;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_COFINS_DESC_FUT {
                get { 
                    return _VL_CRED_COFINS_DESC_FUT;
                }
                set {
                    _VL_CRED_COFINS_DESC_FUT = value;
                }
            }

            /// <summary>
            /// Passes 18 names: REG, five cost values, then seven PIS fields and seven COFINS
            /// fields, each group starting with its CST code. This order is the only place the
            /// output sequence is defined, so inserting a field means inserting its name at the
            /// right spot here.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("VL_CUS_INC_ACUM_ANT");
                    linha.Add("VL_CUS_INC_PER_ESC");
                    linha.Add("VL_CUS_INC_ACUM");
                    linha.Add("VL_EXC_BC_CUS_INC_ACUM");
                    linha.Add("VL_BC_CUS_INC");
                    linha.Add("CST_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_CRED_PIS_ACUM");
                    linha.Add("VL_CRED_PIS_DESC_ANT");
                    linha.Add("VL_CRED_PIS_DESC");
                    linha.Add("VL_CRED_PIS_DESC_FUT");
                    linha.Add("CST_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_CRED_COFINS_ACUM");
                    linha.Add("VL_CRED_COFINS_DESC_ANT");
                    linha.Add("VL_CRED_COFINS_DESC");
                    linha.Add("VL_CRED_COFINS_DESC_FUT");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// The closing row carries one output value, QTD_LIN_F. RF990DAO sets it, and nothing in
        /// the struct recomputes it.
        /// </summary>
        public struct RF990 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F990"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            /// <summary>
            /// A plain int, 0 in default(RF990). A row created outside RF990DAO without setting
            /// this field would report a line count of 0.
            /// </summary>
            private int _QTD_LIN_F;
            [R(FieldType.Numeric, -1, false)]
            public int QTD_LIN_F {
                get { 
                    return _QTD_LIN_F;
                }
                set {
                    _QTD_LIN_F = value;
                }
            }

            /// <summary>
            /// Like the other LINHA getters, builds a new ArquivoDigital per read and passes the
            /// two names in order, REG then QTD_LIN_F.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("QTD_LIN_F");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// One output value besides REG, the CNPJ, held as a string.
        /// </summary>
        public struct RF010 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F010"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            /// <summary>
            /// A 14-digit number cannot fit in an int, whose maximum, 2147483647, has 10 digits. A
            /// string also keeps leading zeros that any numeric type would drop, for example the
            /// text 00123456000100 keeps its first two zeros.
            /// </summary>
            private string _CNPJ;
            [R(FieldType.Numeric, 14, true)]
            public string CNPJ {
                get { 
                    return _CNPJ;
                }
                set {
                    _CNPJ = value;
                }
            }

            /// <summary>
            /// Passes REG then CNPJ. The CNPJ text is handed over exactly as stored, with no digit
            /// or length check in this struct.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("CNPJ");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// The types are mixed: dates, amounts, codes and nullable values sit side by side. The
        /// nullable members are the only ones that can report "not set" instead of a default such
        /// as 0.
        /// </summary>
        public struct RF100 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F100"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            /// <summary>
            /// IND_OPER is an int here, while F200 holds its own IND_OPER as a string, so code that
            /// fills both records converts differently for each.
            /// </summary>
            private int _IND_OPER;
            [R(FieldType.Alphanumeric, 1, true)]
            public int IND_OPER {
                get { 
                    return _IND_OPER;
                }
                set {
                    _IND_OPER = value;
                }
            }

            private string _COD_PART;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_PART {
                get { 
                    return _COD_PART;
                }
                set {
                    _COD_PART = value;
                }
            }

            private string _COD_ITEM;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_ITEM {
                get { 
                    return _COD_ITEM;
                }
                set {
                    _COD_ITEM = value;
                }
            }

            /// <summary>
            /// DT_OPER is a DateTime here, while the dates in F200, F600 and F800 are strings. A
            /// row whose date is never set holds DateTime.MinValue, not null.
            /// </summary>
            private DateTime _DT_OPER;
            [R(FieldType.Numeric, 8, true)]
            public DateTime DT_OPER {
                get { 
                    return _DT_OPER;
                }
                set {
                    _DT_OPER = value;
                }
            }

            /// <summary>
            /// A non-nullable decimal, so an unset operation value reads as 0m.
            /// </summary>
            private decimal _VL_OPER;
            [R(FieldType.Numeric, -1, false)]
            public decimal VL_OPER {
                get { 
                    return _VL_OPER;
                }
                set {
                    _VL_OPER = value;
                }
            }

            /// <summary>
            /// CST_PIS is a string in this struct while CST_COFINS below is an int. A caller
            /// setting both to the same code writes, for example, "01" and 1, and the two keep
            /// different forms.
            /// </summary>
            private string _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_PIS {
                get { 
                    return _CST_PIS;
                }
                set {
                    _CST_PIS = value;
                }
            }

            /// <summary>
            /// Nullable, so null (never set) differs from 0m (set to zero). The same holds for
            /// ALIQ_PIS, VL_BC_COFINS, ALIQ_COFINS and VL_COFINS. VL_PIS and the CST codes are not
            /// nullable.
            /// </summary>
            private decimal? _VL_BC_PIS;
            [R(FieldType.Numeric, -1, false, 4)]
            public decimal? VL_BC_PIS {
                get { 
                    return _VL_BC_PIS;
                }
                set {
                    _VL_BC_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_PIS {
                get { 
                    return _ALIQ_PIS;
                }
                set {
                    _ALIQ_PIS = value;
                }
            }

            /// <summary>
            /// Unlike VL_COFINS further down, which is decimal?, this value cannot be null. An
            /// unset PIS value reads 0m while an unset COFINS value reads null, so the two may
            /// differ in the output for the same blank input.
            /// </summary>
            private decimal _VL_PIS;
            [R(FieldType.Numeric, -1, false)]
            public decimal VL_PIS {
                get { 
                    return _VL_PIS;
                }
                set {
                    _VL_PIS = value;
                }
            }

            private int _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public int CST_COFINS {
                get { 
                    return _CST_COFINS;
                }
                set {
                    _CST_COFINS = value;
                }
            }

            private decimal? _VL_BC_COFINS;
            [R(FieldType.Numeric, -1, false, 4)]
            public decimal? VL_BC_COFINS {
                get { 
                    return _VL_BC_COFINS;
                }
                set {
                    _VL_BC_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_COFINS {
                get { 
                    return _ALIQ_COFINS;
                }
                set {
                    _ALIQ_COFINS = value;
                }
            }

            private decimal? _VL_COFINS;
            [R(FieldType.Numeric, -1, false)]
            public decimal? VL_COFINS {
                get { 
                    return _VL_COFINS;
                }
                set {
                    _VL_COFINS = value;
                }
            }

            /// <summary>
            /// Held as a string here and in F130 and F150, but as an int in F120. The string keeps
            /// a leading zero, such as "03", which the int form stores as 3.
            /// </summary>
            private string _NAT_BC_CRED;
            [R(FieldType.Alphanumeric, 2, true)]
            public string NAT_BC_CRED {
                get { 
                    return _NAT_BC_CRED;
                }
                set {
                    _NAT_BC_CRED = value;
                }
            }

            /// <summary>
            /// int? so a row can leave it null. F120 also uses int? for this field, while F130 uses
            /// a plain int that defaults to 0.
            /// </summary>
            private int? _IND_ORIG_CRED;
            [R(FieldType.Alphanumeric, 1, true)]
            public int? IND_ORIG_CRED {
                get { 
                    return _IND_ORIG_CRED;
                }
                set {
                    _IND_ORIG_CRED = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA {
                get { 
                    return _COD_CTA;
                }
                set {
                    _COD_CTA = value;
                }
            }

            private string _COD_CCUS;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CCUS {
                get { 
                    return _COD_CCUS;
                }
                set {
                    _COD_CCUS = value;
                }
            }

            /// <summary>
            /// Its attribute carries only the field type, unlike most fields, which pass further
            /// arguments. The same one-argument form is used for the free-text description fields
            /// of F120, F130, F200, F500, F510, F525, F550 and F560.
            /// </summary>
            private string _DESC_DOC_OPER;
            [R(FieldType.Alphanumeric)]
            public string DESC_DOC_OPER {
                get { 
                    return _DESC_DOC_OPER;
                }
                set {
                    _DESC_DOC_OPER = value;
                }
            }

            /// <summary>
            /// Passes 19 names in a fixed order, with the description last. The CST, base, rate and
            /// amount of PIS come before the matching COFINS four, and the credit and account
            /// fields follow them.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("IND_OPER");
                    linha.Add("COD_PART");
                    linha.Add("COD_ITEM");
                    linha.Add("DT_OPER");
                    linha.Add("VL_OPER");
                    linha.Add("CST_PIS");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_PIS");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_COFINS");
                    linha.Add("NAT_BC_CRED");
                    linha.Add("IND_ORIG_CRED");
                    linha.Add("COD_CTA");
                    linha.Add("COD_CCUS");
                    linha.Add("DESC_DOC_OPER");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Two output values after REG. F129, F139, F211, F509, F519, F559 and F569 have the same
        /// three-name layout. F111, F509, F519, F559 and F569 hold IND_PROC as a string, while
        /// F129, F139 and F211 hold it as an int.
        /// </summary>
        public struct RF111 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F111"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            /// <summary>
            /// A string, so the text is stored as given, including any letters, dots or dashes. No
            /// length check is made here.
            /// </summary>
            private string _NUM_PROC;
            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_PROC {
                get { 
                    return _NUM_PROC;
                }
                set {
                    _NUM_PROC = value;
                }
            }

            /// <summary>
            /// A string here, so an unset value is null, whereas the int form used by F129 and
            /// other records defaults to 0.
            /// </summary>
            private string _IND_PROC;
            [R(FieldType.Alphanumeric, 1, true)]
            public string IND_PROC {
                get { 
                    return _IND_PROC;
                }
                set {
                    _IND_PROC = value;
                }
            }

            /// <summary>
            /// Passes REG, NUM_PROC, IND_PROC in that order. Reordering these calls changes the
            /// sequence handed to ArquivoDigital.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// 18 output fields mixing int, int? and decimal?. Which fields may stay unset is visible
        /// only through their nullable types.
        /// </summary>
        public struct RF120 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F120"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            /// <summary>
            /// An int here, whereas F100, F130 and F150 use a string for the same field name. Any
            /// leading zero is lost on the way into this record.
            /// </summary>
            private int _NAT_BC_CRED;
            [R(FieldType.Alphanumeric, 2, true)]
            public int NAT_BC_CRED {
                get { 
                    return _NAT_BC_CRED;
                }
                set {
                    _NAT_BC_CRED = value;
                }
            }

            /// <summary>
            /// A non-nullable int in this record, so it reads 0 if never set, while F130 uses int?
            /// for the same field and reads null.
            /// </summary>
            private int _IDENT_BEM_IMOB;
            [R(FieldType.Numeric, 2, true)]
            public int IDENT_BEM_IMOB {
                get { 
                    return _IDENT_BEM_IMOB;
                }
                set {
                    _IDENT_BEM_IMOB = value;
                }
            }

            private int? _IND_ORIG_CRED;
            [R(FieldType.Alphanumeric, 1, true)]
            public int? IND_ORIG_CRED {
                get { 
                    return _IND_ORIG_CRED;
                }
                set {
                    _IND_ORIG_CRED = value;
                }
            }

            private int _IND_UTIL_BEM_IMOB;
            [R(FieldType.Numeric, 1, true)]
            public int IND_UTIL_BEM_IMOB {
                get { 
                    return _IND_UTIL_BEM_IMOB;
                }
                set {
                    _IND_UTIL_BEM_IMOB = value;
                }
            }

            /// <summary>
            /// The only required-looking amount of this record that is not nullable, so it reads 0m
            /// when unset. PARC_OPER_NAO_BC_CRED and the PIS and COFINS amounts below can stay
            /// null.
            /// </summary>
            private decimal _VL_OPER_DEP;
            [R(FieldType.Numeric, -1, false)]
            public decimal VL_OPER_DEP {
                get { 
                    return _VL_OPER_DEP;
                }
                set {
                    _VL_OPER_DEP = value;
                }
            }

            private decimal? _PARC_OPER_NAO_BC_CRED;
            [R(FieldType.Numeric, -1, false)]
            public decimal? PARC_OPER_NAO_BC_CRED {
                get { 
                    return _PARC_OPER_NAO_BC_CRED;
                }
                set {
                    _PARC_OPER_NAO_BC_CRED = value;
                }
            }

            /// <summary>
            /// The CST codes are plain ints here, so an unset code reads 0, not null.
            /// </summary>
            private int _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public int CST_PIS {
                get { 
                    return _CST_PIS;
                }
                set {
                    _CST_PIS = value;
                }
            }

            private decimal? _VL_BC_PIS;
            [R(FieldType.Numeric, -1, false)]
            public decimal? VL_BC_PIS {
                get { 
                    return _VL_BC_PIS;
                }
                set {
                    _VL_BC_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_PIS {
                get { 
                    return _ALIQ_PIS;
                }
                set {
                    _ALIQ_PIS = value;
                }
            }

            private decimal? _VL_PIS;
            [R(FieldType.Numeric, -1, false)]
            public decimal? VL_PIS {
                get { 
                    return _VL_PIS;
                }
                set {
                    _VL_PIS = value;
                }
            }

            private int _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public int CST_COFINS {
                get { 
                    return _CST_COFINS;
                }
                set {
                    _CST_COFINS = value;
                }
            }

            private decimal? _VL_BC_COFINS;
            [R(FieldType.Numeric, -1, false)]
            public decimal? VL_BC_COFINS {
                get { 
                    return _VL_BC_COFINS;
                }
                set {
                    _VL_BC_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_COFINS {
                get { 
                    return _ALIQ_COFINS;
                }
                set {
                    _ALIQ_COFINS = value;
                }
            }

            private decimal? _VL_COFINS;
            [R(FieldType.Numeric, -1, false)]
            public decimal? VL_COFINS {
                get { 
                    return _VL_COFINS;
                }
                set {
                    _VL_COFINS = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA {
                get { 
                    return _COD_CTA;
                }
                set {
                    _COD_CTA = value;
                }
            }

            private string _COD_CCUS;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CCUS {
                get { 
                    return _COD_CCUS;
                }
                set {
                    _COD_CCUS = value;
                }
            }

            private string _DESC_BEM_IMOB;
            [R(FieldType.Alphanumeric)]
            public string DESC_BEM_IMOB {
                get { 
                    return _DESC_BEM_IMOB;
                }
                set {
                    _DESC_BEM_IMOB = value;
                }
            }

            /// <summary>
            /// Passes 18 names, following the declaration order of the properties. Keeping
            /// declaration order and Add order the same makes a mismatch easier to spot when a
            /// field is added.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NAT_BC_CRED");
                    linha.Add("IDENT_BEM_IMOB");
                    linha.Add("IND_ORIG_CRED");
                    linha.Add("IND_UTIL_BEM_IMOB");
                    linha.Add("VL_OPER_DEP");
                    linha.Add("PARC_OPER_NAO_BC_CRED");
                    linha.Add("CST_PIS");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_PIS");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_COFINS");
                    linha.Add("COD_CTA");
                    linha.Add("COD_CCUS");
                    linha.Add("DESC_BEM_IMOB");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Same three-name layout as F111, but IND_PROC is an int, so it defaults to 0 and holds no
        /// leading zeros.
        /// </summary>
        public struct RF129 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F129"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private string _NUM_PROC;
            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_PROC {
                get { 
                    return _NUM_PROC;
                }
                set {
                    _NUM_PROC = value;
                }
            }

            /// <summary>
            /// An int here. A caller holding the indicator as text must convert it, and text that
            /// is not a number cannot be stored at all.
            /// </summary>
            private int _IND_PROC;
            [R(FieldType.Alphanumeric, 1, true)]
            public int IND_PROC {
                get { 
                    return _IND_PROC;
                }
                set {
                    _IND_PROC = value;
                }
            }

            /// <summary>
            /// Same order as in the other records with this layout: REG, NUM_PROC, IND_PROC.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Has the most output fields in this class, 21. These include the acquisition month, the
        /// acquisition value and the parcel indicator, which F120 lacks.
        /// </summary>
        public struct RF130 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F130"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private string _NAT_BC_CRED;
            [R(FieldType.Alphanumeric, 2, true)]
            public string NAT_BC_CRED {
                get { 
                    return _NAT_BC_CRED;
                }
                set {
                    _NAT_BC_CRED = value;
                }
            }

            /// <summary>
            /// int? here but a plain int in F120. A row built by copying values between the two
            /// records has to decide what null becomes in F120.
            /// </summary>
            private int? _IDENT_BEM_IMOB;
            [R(FieldType.Numeric, 2, true)]
            public int? IDENT_BEM_IMOB {
                get { 
                    return _IDENT_BEM_IMOB;
                }
                set {
                    _IDENT_BEM_IMOB = value;
                }
            }

            /// <summary>
            /// A plain int here, defaulting to 0, while F100 and F120 use int? for the same name.
            /// </summary>
            private int _IND_ORIG_CRED;
            [R(FieldType.Alphanumeric, 1, true)]
            public int IND_ORIG_CRED {
                get { 
                    return _IND_ORIG_CRED;
                }
                set {
                    _IND_ORIG_CRED = value;
                }
            }

            private int _IND_UTIL_BEM_IMOB;
            [R(FieldType.Numeric, 1, true)]
            public int IND_UTIL_BEM_IMOB {
                get { 
                    return _IND_UTIL_BEM_IMOB;
                }
                set {
                    _IND_UTIL_BEM_IMOB = value;
                }
            }

            /// <summary>
            /// int? so an unset month stays null. As an int, any leading zero in the value is not
            /// kept: a value written as 012345 is stored as 12345.
            /// </summary>
            private int? _MES_OPER_AQUIS;
            [R(FieldType.Numeric, 6, true)]
            public int? MES_OPER_AQUIS {
                get { 
                    return _MES_OPER_AQUIS;
                }
                set {
                    _MES_OPER_AQUIS = value;
                }
            }

            /// <summary>
            /// VL_OPER_AQUIS and VL_BC_CRED are non-nullable decimals. PARC_OPER_NAO_BC_CRED
            /// between them is decimal?, so it can stay null while its neighbours read 0m.
            /// </summary>
            private decimal _VL_OPER_AQUIS;
            [R(FieldType.Numeric, -1, false)]
            public decimal VL_OPER_AQUIS {
                get { 
                    return _VL_OPER_AQUIS;
                }
                set {
                    _VL_OPER_AQUIS = value;
                }
            }

            private decimal? _PARC_OPER_NAO_BC_CRED;
            [R(FieldType.Numeric, -1, false)]
            public decimal? PARC_OPER_NAO_BC_CRED {
                get { 
                    return _PARC_OPER_NAO_BC_CRED;
                }
                set {
                    _PARC_OPER_NAO_BC_CRED = value;
                }
            }

            private decimal _VL_BC_CRED;
            [R(FieldType.Numeric, -1, false)]
            public decimal VL_BC_CRED {
                get { 
                    return _VL_BC_CRED;
                }
                set {
                    _VL_BC_CRED = value;
                }
            }

            /// <summary>
            /// A plain int, reading 0 when unset. No range is enforced here, so any int value is
            /// kept.
            /// </summary>
            private int _IND_NR_PARC;
            [R(FieldType.Numeric, 1, true)]
            public int IND_NR_PARC {
                get { 
                    return _IND_NR_PARC;
                }
                set {
                    _IND_NR_PARC = value;
                }
            }

            private int _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public int CST_PIS {
                get { 
                    return _CST_PIS;
                }
                set {
                    _CST_PIS = value;
                }
            }

            private decimal? _VL_BC_PIS;
            [R(FieldType.Numeric, -1, false)]
            public decimal? VL_BC_PIS {
                get { 
                    return _VL_BC_PIS;
                }
                set {
                    _VL_BC_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_PIS {
                get { 
                    return _ALIQ_PIS;
                }
                set {
                    _ALIQ_PIS = value;
                }
            }

            private decimal? _VL_PIS;
            [R(FieldType.Numeric, -1, false)]
            public decimal? VL_PIS {
                get { 
                    return _VL_PIS;
                }
                set {
                    _VL_PIS = value;
                }
            }

            private int _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public int CST_COFINS {
                get { 
                    return _CST_COFINS;
                }
                set {
                    _CST_COFINS = value;
                }
            }

            private decimal? _VL_BC_COFINS;
            [R(FieldType.Numeric, -1, false)]
            public decimal? VL_BC_COFINS {
                get { 
                    return _VL_BC_COFINS;
                }
                set {
                    _VL_BC_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_COFINS {
                get { 
                    return _ALIQ_COFINS;
                }
                set {
                    _ALIQ_COFINS = value;
                }
            }

            private decimal? _VL_COFINS;
            [R(FieldType.Numeric, -1, false)]
            public decimal? VL_COFINS {
                get { 
                    return _VL_COFINS;
                }
                set {
                    _VL_COFINS = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA {
                get { 
                    return _COD_CTA;
                }
                set {
                    _COD_CTA = value;
                }
            }

            private string _COD_CCUS;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CCUS {
                get { 
                    return _COD_CCUS;
                }
                set {
                    _COD_CCUS = value;
                }
            }

            private string _DESC_BEM_IMOB;
            [R(FieldType.Alphanumeric)]
            public string DESC_BEM_IMOB {
                get { 
                    return _DESC_BEM_IMOB;
                }
                set {
                    _DESC_BEM_IMOB = value;
                }
            }

            /// <summary>
            /// Passes 21 names in declaration order. MES_OPER_AQUIS through IND_NR_PARC come
            /// between IND_UTIL_BEM_IMOB and CST_PIS.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NAT_BC_CRED");
                    linha.Add("IDENT_BEM_IMOB");
                    linha.Add("IND_ORIG_CRED");
                    linha.Add("IND_UTIL_BEM_IMOB");
                    linha.Add("MES_OPER_AQUIS");
                    linha.Add("VL_OPER_AQUIS");
                    linha.Add("PARC_OPER_NAO_BC_CRED");
                    linha.Add("VL_BC_CRED");
                    linha.Add("IND_NR_PARC");
                    linha.Add("CST_PIS");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_PIS");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_COFINS");
                    linha.Add("COD_CTA");
                    linha.Add("COD_CCUS");
                    linha.Add("DESC_BEM_IMOB");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Same layout and types as F129: NUM_PROC string, IND_PROC int.
        /// </summary>
        public struct RF139 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F139"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private string _NUM_PROC;
            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_PROC {
                get { 
                    return _NUM_PROC;
                }
                set {
                    _NUM_PROC = value;
                }
            }

            private int _IND_PROC;
            [R(FieldType.Alphanumeric, 1, true)]
            public int IND_PROC {
                get { 
                    return _IND_PROC;
                }
                set {
                    _IND_PROC = value;
                }
            }

            /// <summary>
            /// REG, NUM_PROC, IND_PROC, in the same order as every other record with this layout.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Most numeric values of this record are strings: amounts, rates and CST codes. Whatever
        /// text the caller sets is kept as is, and nothing here parses or checks it. EST_IMP is the
        /// one int? field.
        /// </summary>
        public struct RF150 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F150"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private string _NAT_BC_CRED;
            [R(FieldType.Alphanumeric, 2, true)]
            public string NAT_BC_CRED {
                get { 
                    return _NAT_BC_CRED;
                }
                set {
                    _NAT_BC_CRED = value;
                }
            }

            /// <summary>
            /// A string holding an amount, so a value such as "1234,56" or "1234.56" is stored
            /// exactly as written. The decimal separator and rounding depend entirely on the code
            /// that sets it.
            /// </summary>
            private string _VL_TOT_EST;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_TOT_EST {
                get { 
                    return _VL_TOT_EST;
                }
                set {
                    _VL_TOT_EST = value;
                }
            }

            /// <summary>
            /// The only numeric type among this record's values, int?. Fractional values cannot be
            /// held, and null stands for unset.
            /// </summary>
            private int? _EST_IMP;
            [R(FieldType.Numeric, -1, false, 2)]
            public int? EST_IMP {
                get { 
                    return _EST_IMP;
                }
                set {
                    _EST_IMP = value;
                }
            }

            private string _VL_BC_EST;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_BC_EST {
                get { 
                    return _VL_BC_EST;
                }
                set {
                    _VL_BC_EST = value;
                }
            }

            private string _VL_BC_MEN_EST;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_BC_MEN_EST {
                get { 
                    return _VL_BC_MEN_EST;
                }
                set {
                    _VL_BC_MEN_EST = value;
                }
            }

            /// <summary>
            /// As strings, the CST codes keep leading zeros as given, e.g. "50", and an unset code
            /// is null rather than 0.
            /// </summary>
            private string _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_PIS {
                get { 
                    return _CST_PIS;
                }
                set {
                    _CST_PIS = value;
                }
            }

            private string _ALIQ_PIS;
            [R(FieldType.Numeric, 8, false, 4)]
            public string ALIQ_PIS {
                get { 
                    return _ALIQ_PIS;
                }
                set {
                    _ALIQ_PIS = value;
                }
            }

            private string _VL_CRED_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_CRED_PIS {
                get { 
                    return _VL_CRED_PIS;
                }
                set {
                    _VL_CRED_PIS = value;
                }
            }

            private string _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_COFINS {
                get { 
                    return _CST_COFINS;
                }
                set {
                    _CST_COFINS = value;
                }
            }

            private string _ALIQ_COFINS;
            [R(FieldType.Numeric, 8, false, 4)]
            public string ALIQ_COFINS {
                get { 
                    return _ALIQ_COFINS;
                }
                set {
                    _ALIQ_COFINS = value;
                }
            }

            private string _VL_CRED_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_CRED_COFINS {
                get { 
                    return _VL_CRED_COFINS;
                }
                set {
                    _VL_CRED_COFINS = value;
                }
            }

            private string _DESC_EST;
            [R(FieldType.Alphanumeric, 100, false)]
            public string DESC_EST {
                get { 
                    return _DESC_EST;
                }
                set {
                    _DESC_EST = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA {
                get { 
                    return _COD_CTA;
                }
                set {
                    _COD_CTA = value;
                }
            }

            /// <summary>
            /// Passes 14 names. The description and account code come last, after the COFINS group.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NAT_BC_CRED");
                    linha.Add("VL_TOT_EST");
                    linha.Add("EST_IMP");
                    linha.Add("VL_BC_EST");
                    linha.Add("VL_BC_MEN_EST");
                    linha.Add("CST_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_CRED_PIS");
                    linha.Add("CST_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_CRED_COFINS");
                    linha.Add("DESC_EST");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// 22 output fields, the most varied in types: amounts and dates as strings, bases and
        /// rates as decimal?, and counters as int?. Code that fills this record converts each value
        /// into its own type.
        /// </summary>
        public struct RF200 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F200"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            /// <summary>
            /// IND_OPER and UNID_IMOB are strings, so codes such as "01" keep their leading zero.
            /// </summary>
            private string _IND_OPER;
            [R(FieldType.Numeric, 2, true)]
            public string IND_OPER {
                get { 
                    return _IND_OPER;
                }
                set {
                    _IND_OPER = value;
                }
            }

            private string _UNID_IMOB;
            [R(FieldType.Numeric, 2, true)]
            public string UNID_IMOB {
                get { 
                    return _UNID_IMOB;
                }
                set {
                    _UNID_IMOB = value;
                }
            }

            private string _IDENT_EMP;
            [R(FieldType.Alphanumeric)]
            public string IDENT_EMP {
                get { 
                    return _IDENT_EMP;
                }
                set {
                    _IDENT_EMP = value;
                }
            }

            private string _DESC_UNID_IMOB;
            [R(FieldType.Alphanumeric, 90, false)]
            public string DESC_UNID_IMOB {
                get { 
                    return _DESC_UNID_IMOB;
                }
                set {
                    _DESC_UNID_IMOB = value;
                }
            }

            /// <summary>
            /// int? here, so a contract identifier containing letters or leading zeros cannot be
            /// stored. Null marks it unset.
            /// </summary>
            private int? _NUM_CONT;
            [R(FieldType.Alphanumeric, 90, false)]
            public int? NUM_CONT {
                get { 
                    return _NUM_CONT;
                }
                set {
                    _NUM_CONT = value;
                }
            }

            /// <summary>
            /// A string so that identifiers of either length are kept whole. A numeric type would
            /// drop leading zeros.
            /// </summary>
            private string _CPF_CNPJ_ADQU;
            [R(FieldType.Alphanumeric, 14, false)]
            public string CPF_CNPJ_ADQU {
                get { 
                    return _CPF_CNPJ_ADQU;
                }
                set {
                    _CPF_CNPJ_ADQU = value;
                }
            }

            /// <summary>
            /// A string date, stored as given, unlike the DateTime used by F100. No format check is
            /// made here.
            /// </summary>
            private string _DT_OPER;
            [R(FieldType.Numeric, 8, true)]
            public string DT_OPER {
                get { 
                    return _DT_OPER;
                }
                set {
                    _DT_OPER = value;
                }
            }

            /// <summary>
            /// The three sales and revenue amounts are strings, while the PIS and COFINS bases and
            /// values below are decimal?. The two groups are converted differently by any code that
            /// fills them.
            /// </summary>
            private string _VL_TOT_VEND;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_TOT_VEND {
                get { 
                    return _VL_TOT_VEND;
                }
                set {
                    _VL_TOT_VEND = value;
                }
            }

            private string _VL_REC_ACUM;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_REC_ACUM {
                get { 
                    return _VL_REC_ACUM;
                }
                set {
                    _VL_REC_ACUM = value;
                }
            }

            private string _VL_TOT_REC;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_TOT_REC {
                get { 
                    return _VL_TOT_REC;
                }
                set {
                    _VL_TOT_REC = value;
                }
            }

            private string _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_PIS {
                get { 
                    return _CST_PIS;
                }
                set {
                    _CST_PIS = value;
                }
            }

            private decimal? _VL_BC_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_PIS {
                get { 
                    return _VL_BC_PIS;
                }
                set {
                    _VL_BC_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_PIS {
                get { 
                    return _ALIQ_PIS;
                }
                set {
                    _ALIQ_PIS = value;
                }
            }

            private decimal? _VL_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS {
                get { 
                    return _VL_PIS;
                }
                set {
                    _VL_PIS = value;
                }
            }

            private string _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_COFINS {
                get { 
                    return _CST_COFINS;
                }
                set {
                    _CST_COFINS = value;
                }
            }

            private decimal? _VL_BC_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_COFINS {
                get { 
                    return _VL_BC_COFINS;
                }
                set {
                    _VL_BC_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_COFINS {
                get { 
                    return _ALIQ_COFINS;
                }
                set {
                    _ALIQ_COFINS = value;
                }
            }

            private decimal? _VL_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS {
                get { 
                    return _VL_COFINS;
                }
                set {
                    _VL_COFINS = value;
                }
            }

            /// <summary>
            /// A percentage held as a string, so its precision and separator are whatever the
            /// caller writes.
            /// </summary>
            private string _PERC_REC_RECEB;
            [R(FieldType.Numeric, 6, false)]
            public string PERC_REC_RECEB {
                get { 
                    return _PERC_REC_RECEB;
                }
                set {
                    _PERC_REC_RECEB = value;
                }
            }

            /// <summary>
            /// int?, so null marks an unset indicator while 0 is a real value.
            /// </summary>
            private int? _IND_NAT_EMP;
            [R(FieldType.Numeric, 1, true)]
            public int? IND_NAT_EMP {
                get { 
                    return _IND_NAT_EMP;
                }
                set {
                    _IND_NAT_EMP = value;
                }
            }

            private string _INF_COMP;
            [R(FieldType.Alphanumeric, 90, false)]
            public string INF_COMP {
                get { 
                    return _INF_COMP;
                }
                set {
                    _INF_COMP = value;
                }
            }

            /// <summary>
            /// Passes 22 names. The adquirer, contract and date fields precede the amounts, and
            /// PERC_REC_RECEB, IND_NAT_EMP and INF_COMP close the sequence.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("IND_OPER");
                    linha.Add("UNID_IMOB");
                    linha.Add("IDENT_EMP");
                    linha.Add("DESC_UNID_IMOB");
                    linha.Add("NUM_CONT");
                    linha.Add("CPF_CNPJ_ADQU");
                    linha.Add("DT_OPER");
                    linha.Add("VL_TOT_VEND");
                    linha.Add("VL_REC_ACUM");
                    linha.Add("VL_TOT_REC");
                    linha.Add("CST_PIS");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_PIS");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_COFINS");
                    linha.Add("PERC_REC_RECEB");
                    linha.Add("IND_NAT_EMP");
                    linha.Add("INF_COMP");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// The four cost and base values are non-nullable decimals, and the rates and used credits
        /// are decimal?. An unset cost reads 0m while an unset rate reads null.
        /// </summary>
        public struct RF210 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F210"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private decimal _VL_CUS_ORC;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CUS_ORC {
                get { 
                    return _VL_CUS_ORC;
                }
                set {
                    _VL_CUS_ORC = value;
                }
            }

            private decimal _VL_EXC;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_EXC {
                get { 
                    return _VL_EXC;
                }
                set {
                    _VL_EXC = value;
                }
            }

            private decimal _VL_CUS_ORC_AJU;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CUS_ORC_AJU {
                get { 
                    return _VL_CUS_ORC_AJU;
                }
                set {
                    _VL_CUS_ORC_AJU = value;
                }
            }

            private decimal _VL_BC_CRED;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_CRED {
                get { 
                    return _VL_BC_CRED;
                }
                set {
                    _VL_BC_CRED = value;
                }
            }

            /// <summary>
            /// Plain ints for both CST codes, as in F205, so leading zeros are dropped and unset
            /// reads 0.
            /// </summary>
            private int _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public int CST_PIS {
                get { 
                    return _CST_PIS;
                }
                set {
                    _CST_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_PIS {
                get { 
                    return _ALIQ_PIS;
                }
                set {
                    _ALIQ_PIS = value;
                }
            }

            /// <summary>
            /// Nullable, so a row can carry a rate without a used-credit value, or the reverse. No
            /// value here is computed from the rate and the base.
            /// </summary>
            private decimal? _VL_CRED_PIS_UTIL;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_CRED_PIS_UTIL {
                get { 
                    return _VL_CRED_PIS_UTIL;
                }
                set {
                    _VL_CRED_PIS_UTIL = value;
                }
            }

            private int _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public int CST_COFINS {
                get { 
                    return _CST_COFINS;
                }
                set {
                    _CST_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_COFINS {
                get { 
                    return _ALIQ_COFINS;
                }
                set {
                    _ALIQ_COFINS = value;
                }
            }

            private decimal? _VL_CRED_COFINS_UTIL;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_CRED_COFINS_UTIL {
                get { 
                    return _VL_CRED_COFINS_UTIL;
                }
                set {
                    _VL_CRED_COFINS_UTIL = value;
                }
            }

            /// <summary>
            /// Passes 11 names: REG, the four cost values, then the PIS group and the COFINS group
            /// of three each.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("VL_CUS_ORC");
                    linha.Add("VL_EXC");
                    linha.Add("VL_CUS_ORC_AJU");
                    linha.Add("VL_BC_CRED");
                    linha.Add("CST_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_CRED_PIS_UTIL");
                    linha.Add("CST_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_CRED_COFINS_UTIL");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Same layout as F129, with an int IND_PROC.
        /// </summary>
        public struct RF211 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F211"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private string _NUM_PROC;
            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_PROC {
                get { 
                    return _NUM_PROC;
                }
                set {
                    _NUM_PROC = value;
                }
            }

            private int _IND_PROC;
            [R(FieldType.Alphanumeric, 1, true)]
            public int IND_PROC {
                get { 
                    return _IND_PROC;
                }
                set {
                    _IND_PROC = value;
                }
            }

            /// <summary>
            /// REG, NUM_PROC, IND_PROC, in that order.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// The revenue amount and the CST codes are strings, while the discounts, bases, rates and
        /// values are decimal?. COD_MOD is int? and CFOP is a string.
        /// </summary>
        public struct RF500 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F500"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            /// <summary>
            /// A string here, while F510 holds its own VL_REC_CAIXA as a decimal. Values copied
            /// between the two records must be converted.
            /// </summary>
            private string _VL_REC_CAIXA;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_REC_CAIXA {
                get { 
                    return _VL_REC_CAIXA;
                }
                set {
                    _VL_REC_CAIXA = value;
                }
            }

            private string _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_PIS {
                get { 
                    return _CST_PIS;
                }
                set {
                    _CST_PIS = value;
                }
            }

            /// <summary>
            /// Nullable, so null means no discount was set, distinct from a discount of 0m.
            /// </summary>
            private decimal? _VL_DESC_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC_PIS {
                get { 
                    return _VL_DESC_PIS;
                }
                set {
                    _VL_DESC_PIS = value;
                }
            }

            private decimal? _VL_BC_PIS;
            [R(FieldType.Numeric, -1, false, 4)]
            public decimal? VL_BC_PIS {
                get { 
                    return _VL_BC_PIS;
                }
                set {
                    _VL_BC_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_PIS {
                get { 
                    return _ALIQ_PIS;
                }
                set {
                    _ALIQ_PIS = value;
                }
            }

            private decimal? _VL_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS {
                get { 
                    return _VL_PIS;
                }
                set {
                    _VL_PIS = value;
                }
            }

            private string _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_COFINS {
                get { 
                    return _CST_COFINS;
                }
                set {
                    _CST_COFINS = value;
                }
            }

            private decimal? _VL_DESC_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC_COFINS {
                get { 
                    return _VL_DESC_COFINS;
                }
                set {
                    _VL_DESC_COFINS = value;
                }
            }

            private decimal? _VL_BC_COFINS;
            [R(FieldType.Numeric, -1, false, 4)]
            public decimal? VL_BC_COFINS {
                get { 
                    return _VL_BC_COFINS;
                }
                set {
                    _VL_BC_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_COFINS {
                get { 
                    return _ALIQ_COFINS;
                }
                set {
                    _ALIQ_COFINS = value;
                }
            }

            private decimal? _VL_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS {
                get { 
                    return _VL_COFINS;
                }
                set {
                    _VL_COFINS = value;
                }
            }

            /// <summary>
            /// int? here but a string in F510, F550 and F560. As an int, a code such as "01"
            /// becomes 1, so only the string form keeps the leading zero.
            /// </summary>
            private int? _COD_MOD;
            [R(FieldType.Alphanumeric, 2, true)]
            public int? COD_MOD {
                get { 
                    return _COD_MOD;
                }
                set {
                    _COD_MOD = value;
                }
            }

            /// <summary>
            /// CFOP is a string in all four records that carry it, so it keeps any leading
            /// characters exactly as set.
            /// </summary>
            private string _CFOP;
            [R(FieldType.Numeric, 4, true)]
            public string CFOP {
                get { 
                    return _CFOP;
                }
                set {
                    _CFOP = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA {
                get { 
                    return _COD_CTA;
                }
                set {
                    _COD_CTA = value;
                }
            }

            private string _INFO_COMPL;
            [R(FieldType.Alphanumeric)]
            public string INFO_COMPL {
                get { 
                    return _INFO_COMPL;
                }
                set {
                    _INFO_COMPL = value;
                }
            }

            /// <summary>
            /// Passes 16 names: the revenue, then the PIS and COFINS groups with five fields each,
            /// then COD_MOD, CFOP, COD_CTA and INFO_COMPL.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("VL_REC_CAIXA");
                    linha.Add("CST_PIS");
                    linha.Add("VL_DESC_PIS");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_PIS");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_DESC_COFINS");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_COFINS");
                    linha.Add("COD_MOD");
                    linha.Add("CFOP");
                    linha.Add("COD_CTA");
                    linha.Add("INFO_COMPL");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Same three-name layout, with IND_PROC as a string.
        /// </summary>
        public struct RF509 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F509"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private string _NUM_PROC;
            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_PROC {
                get { 
                    return _NUM_PROC;
                }
                set {
                    _NUM_PROC = value;
                }
            }

            private string _IND_PROC;
            [R(FieldType.Alphanumeric, 1, true)]
            public string IND_PROC {
                get { 
                    return _IND_PROC;
                }
                set {
                    _IND_PROC = value;
                }
            }

            /// <summary>
            /// REG, NUM_PROC, IND_PROC, in that order.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Mirrors F500 field for field, except that the base and rate pair is replaced by a
        /// quantity and a per-quantity rate for each contribution. VL_REC_CAIXA is a decimal and
        /// COD_MOD a string.
        /// </summary>
        public struct RF510 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F510"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private decimal _VL_REC_CAIXA;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_REC_CAIXA {
                get { 
                    return _VL_REC_CAIXA;
                }
                set {
                    _VL_REC_CAIXA = value;
                }
            }

            private string _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_PIS {
                get { 
                    return _CST_PIS;
                }
                set {
                    _CST_PIS = value;
                }
            }

            private decimal? _VL_DESC_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC_PIS {
                get { 
                    return _VL_DESC_PIS;
                }
                set {
                    _VL_DESC_PIS = value;
                }
            }

            /// <summary>
            /// decimal? quantity, so null (not informed) differs from 0. Nothing here multiplies
            /// quantity by rate, so VL_PIS must be set by the caller.
            /// </summary>
            private decimal? _QUANT_BC_PIS;
            [R(FieldType.Numeric, -1, false, 3)]
            public decimal? QUANT_BC_PIS {
                get { 
                    return _QUANT_BC_PIS;
                }
                set {
                    _QUANT_BC_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS_QUANT;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_PIS_QUANT {
                get { 
                    return _ALIQ_PIS_QUANT;
                }
                set {
                    _ALIQ_PIS_QUANT = value;
                }
            }

            private decimal? _VL_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS {
                get { 
                    return _VL_PIS;
                }
                set {
                    _VL_PIS = value;
                }
            }

            private string _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_COFINS {
                get { 
                    return _CST_COFINS;
                }
                set {
                    _CST_COFINS = value;
                }
            }

            private decimal? _VL_DESC_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC_COFINS {
                get { 
                    return _VL_DESC_COFINS;
                }
                set {
                    _VL_DESC_COFINS = value;
                }
            }

            private decimal? _QUANT_BC_COFINS;
            [R(FieldType.Numeric, -1, false, 3)]
            public decimal? QUANT_BC_COFINS {
                get { 
                    return _QUANT_BC_COFINS;
                }
                set {
                    _QUANT_BC_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS_QUANT;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_COFINS_QUANT {
                get { 
                    return _ALIQ_COFINS_QUANT;
                }
                set {
                    _ALIQ_COFINS_QUANT = value;
                }
            }

            private decimal? _VL_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS {
                get { 
                    return _VL_COFINS;
                }
                set {
                    _VL_COFINS = value;
                }
            }

            private string _COD_MOD;
            [R(FieldType.Alphanumeric, 2, true)]
            public string COD_MOD {
                get { 
                    return _COD_MOD;
                }
                set {
                    _COD_MOD = value;
                }
            }

            private string _CFOP;
            [R(FieldType.Numeric, 4, true)]
            public string CFOP {
                get { 
                    return _CFOP;
                }
                set {
                    _CFOP = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA {
                get { 
                    return _COD_CTA;
                }
                set {
                    _COD_CTA = value;
                }
            }

            private string _INFO_COMPL;
            [R(FieldType.Alphanumeric)]
            public string INFO_COMPL {
                get { 
                    return _INFO_COMPL;
                }
                set {
                    _INFO_COMPL = value;
                }
            }

            /// <summary>
            /// Passes 16 names. QUANT_BC_* and ALIQ_*_QUANT sit where F500 has VL_BC_* and ALIQ_*.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("VL_REC_CAIXA");
                    linha.Add("CST_PIS");
                    linha.Add("VL_DESC_PIS");
                    linha.Add("QUANT_BC_PIS");
                    linha.Add("ALIQ_PIS_QUANT");
                    linha.Add("VL_PIS");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_DESC_COFINS");
                    linha.Add("QUANT_BC_COFINS");
                    linha.Add("ALIQ_COFINS_QUANT");
                    linha.Add("VL_COFINS");
                    linha.Add("COD_MOD");
                    linha.Add("CFOP");
                    linha.Add("COD_CTA");
                    linha.Add("INFO_COMPL");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Same three-name layout with IND_PROC as a string.
        /// </summary>
        public struct RF519 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F519"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private string _NUM_PROC;
            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_PROC {
                get { 
                    return _NUM_PROC;
                }
                set {
                    _NUM_PROC = value;
                }
            }

            private string _IND_PROC;
            [R(FieldType.Alphanumeric, 1, true)]
            public string IND_PROC {
                get { 
                    return _IND_PROC;
                }
                set {
                    _IND_PROC = value;
                }
            }

            /// <summary>
            /// REG, NUM_PROC, IND_PROC.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Mixes a decimal total with a string detail amount and int? CST codes. It is the only
        /// record here whose LINHA puts INFO_COMPL before COD_CTA.
        /// </summary>
        public struct RF525 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F525"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            /// <summary>
            /// VL_REC is a decimal while VL_REC_DET below is a string, so the two amounts are set
            /// in different forms.
            /// </summary>
            private decimal _VL_REC;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_REC {
                get { 
                    return _VL_REC;
                }
                set {
                    _VL_REC = value;
                }
            }

            private string _IND_REC;
            [R(FieldType.Alphanumeric, 2, true)]
            public string IND_REC {
                get { 
                    return _IND_REC;
                }
                set {
                    _IND_REC = value;
                }
            }

            private string _CNPJ_CPF;
            [R(FieldType.Alphanumeric, 14, false)]
            public string CNPJ_CPF {
                get { 
                    return _CNPJ_CPF;
                }
                set {
                    _CNPJ_CPF = value;
                }
            }

            private string _NUM_DOC;
            [R(FieldType.Alphanumeric, 60, false)]
            public string NUM_DOC {
                get { 
                    return _NUM_DOC;
                }
                set {
                    _NUM_DOC = value;
                }
            }

            private string _COD_ITEM;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_ITEM {
                get { 
                    return _COD_ITEM;
                }
                set {
                    _COD_ITEM = value;
                }
            }

            private string _VL_REC_DET;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_REC_DET {
                get { 
                    return _VL_REC_DET;
                }
                set {
                    _VL_REC_DET = value;
                }
            }

            /// <summary>
            /// int? CST codes, so an unset code is null, unlike the plain int codes of F550 that
            /// default to 0.
            /// </summary>
            private int? _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public int? CST_PIS {
                get { 
                    return _CST_PIS;
                }
                set {
                    _CST_PIS = value;
                }
            }

            private int? _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public int? CST_COFINS {
                get { 
                    return _CST_COFINS;
                }
                set {
                    _CST_COFINS = value;
                }
            }

            private string _INFO_COMPL;
            [R(FieldType.Alphanumeric)]
            public string INFO_COMPL {
                get { 
                    return _INFO_COMPL;
                }
                set {
                    _INFO_COMPL = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA {
                get { 
                    return _COD_CTA;
                }
                set {
                    _COD_CTA = value;
                }
            }

            /// <summary>
            /// Passes 11 names. INFO_COMPL comes before COD_CTA here, the opposite of F500, F510,
            /// F550 and F560, so this order cannot be copied between those records.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("VL_REC");
                    linha.Add("IND_REC");
                    linha.Add("CNPJ_CPF");
                    linha.Add("NUM_DOC");
                    linha.Add("COD_ITEM");
                    linha.Add("VL_REC_DET");
                    linha.Add("CST_PIS");
                    linha.Add("CST_COFINS");
                    linha.Add("INFO_COMPL");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Same fields as F500, but VL_REC_COMP is a decimal, both CST codes are ints and COD_MOD
        /// is a string.
        /// </summary>
        public struct RF550 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F550"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private decimal _VL_REC_COMP;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_REC_COMP {
                get { 
                    return _VL_REC_COMP;
                }
                set {
                    _VL_REC_COMP = value;
                }
            }

            /// <summary>
            /// Both CST codes are non-nullable ints, so an unset code reads 0 and leading zeros are
            /// not kept.
            /// </summary>
            private int _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public int CST_PIS {
                get { 
                    return _CST_PIS;
                }
                set {
                    _CST_PIS = value;
                }
            }

            private decimal? _VL_DESC_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC_PIS {
                get { 
                    return _VL_DESC_PIS;
                }
                set {
                    _VL_DESC_PIS = value;
                }
            }

            private decimal? _VL_BC_PIS;
            [R(FieldType.Numeric, -1, false, 4)]
            public decimal? VL_BC_PIS {
                get { 
                    return _VL_BC_PIS;
                }
                set {
                    _VL_BC_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_PIS {
                get { 
                    return _ALIQ_PIS;
                }
                set {
                    _ALIQ_PIS = value;
                }
            }

            private decimal? _VL_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS {
                get { 
                    return _VL_PIS;
                }
                set {
                    _VL_PIS = value;
                }
            }

            private int _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public int CST_COFINS {
                get { 
                    return _CST_COFINS;
                }
                set {
                    _CST_COFINS = value;
                }
            }

            private decimal? _VL_DESC_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC_COFINS {
                get { 
                    return _VL_DESC_COFINS;
                }
                set {
                    _VL_DESC_COFINS = value;
                }
            }

            private decimal? _VL_BC_COFINS;
            [R(FieldType.Numeric, -1, false, 4)]
            public decimal? VL_BC_COFINS {
                get { 
                    return _VL_BC_COFINS;
                }
                set {
                    _VL_BC_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_COFINS {
                get { 
                    return _ALIQ_COFINS;
                }
                set {
                    _ALIQ_COFINS = value;
                }
            }

            private decimal? _VL_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS {
                get { 
                    return _VL_COFINS;
                }
                set {
                    _VL_COFINS = value;
                }
            }

            private string _COD_MOD;
            [R(FieldType.Alphanumeric, 2, true)]
            public string COD_MOD {
                get { 
                    return _COD_MOD;
                }
                set {
                    _COD_MOD = value;
                }
            }

            private string _CFOP;
            [R(FieldType.Numeric, 4, true)]
            public string CFOP {
                get { 
                    return _CFOP;
                }
                set {
                    _CFOP = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA {
                get { 
                    return _COD_CTA;
                }
                set {
                    _COD_CTA = value;
                }
            }

            private string _INFO_COMPL;
            [R(FieldType.Alphanumeric)]
            public string INFO_COMPL {
                get { 
                    return _INFO_COMPL;
                }
                set {
                    _INFO_COMPL = value;
                }
            }

            /// <summary>
            /// Passes 16 names, in the same order as F500 with VL_REC_COMP in the revenue slot.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("VL_REC_COMP");
                    linha.Add("CST_PIS");
                    linha.Add("VL_DESC_PIS");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_PIS");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_DESC_COFINS");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_COFINS");
                    linha.Add("COD_MOD");
                    linha.Add("CFOP");
                    linha.Add("COD_CTA");
                    linha.Add("INFO_COMPL");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Same three-name layout with IND_PROC as a string.
        /// </summary>
        public struct RF559 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F559"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private string _NUM_PROC;
            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_PROC {
                get { 
                    return _NUM_PROC;
                }
                set {
                    _NUM_PROC = value;
                }
            }

            private string _IND_PROC;
            [R(FieldType.Alphanumeric, 1, true)]
            public string IND_PROC {
                get { 
                    return _IND_PROC;
                }
                set {
                    _IND_PROC = value;
                }
            }

            /// <summary>
            /// REG, NUM_PROC, IND_PROC.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Mirrors F510 with VL_REC_COMP in place of VL_REC_CAIXA. CST_PIS is a string but
        /// CST_COFINS is an int, so the two codes are set in different forms.
        /// </summary>
        public struct RF560 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F560"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private decimal _VL_REC_COMP;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_REC_COMP {
                get { 
                    return _VL_REC_COMP;
                }
                set {
                    _VL_REC_COMP = value;
                }
            }

            private string _CST_PIS;
            [R(FieldType.Numeric, 2, true)]
            public string CST_PIS {
                get { 
                    return _CST_PIS;
                }
                set {
                    _CST_PIS = value;
                }
            }

            private decimal? _VL_DESC_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC_PIS {
                get { 
                    return _VL_DESC_PIS;
                }
                set {
                    _VL_DESC_PIS = value;
                }
            }

            private decimal? _QUANT_BC_PIS;
            [R(FieldType.Numeric, -1, false, 3)]
            public decimal? QUANT_BC_PIS {
                get { 
                    return _QUANT_BC_PIS;
                }
                set {
                    _QUANT_BC_PIS = value;
                }
            }

            private decimal? _ALIQ_PIS_QUANT;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_PIS_QUANT {
                get { 
                    return _ALIQ_PIS_QUANT;
                }
                set {
                    _ALIQ_PIS_QUANT = value;
                }
            }

            private decimal? _VL_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS {
                get { 
                    return _VL_PIS;
                }
                set {
                    _VL_PIS = value;
                }
            }

            private int _CST_COFINS;
            [R(FieldType.Numeric, 2, true)]
            public int CST_COFINS {
                get { 
                    return _CST_COFINS;
                }
                set {
                    _CST_COFINS = value;
                }
            }

            private decimal? _VL_DESC_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC_COFINS {
                get { 
                    return _VL_DESC_COFINS;
                }
                set {
                    _VL_DESC_COFINS = value;
                }
            }

            private decimal? _QUANT_BC_COFINS;
            [R(FieldType.Numeric, -1, false, 3)]
            public decimal? QUANT_BC_COFINS {
                get { 
                    return _QUANT_BC_COFINS;
                }
                set {
                    _QUANT_BC_COFINS = value;
                }
            }

            private decimal? _ALIQ_COFINS_QUANT;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal? ALIQ_COFINS_QUANT {
                get { 
                    return _ALIQ_COFINS_QUANT;
                }
                set {
                    _ALIQ_COFINS_QUANT = value;
                }
            }

            private decimal? _VL_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS {
                get { 
                    return _VL_COFINS;
                }
                set {
                    _VL_COFINS = value;
                }
            }

            private string _COD_MOD;
            [R(FieldType.Alphanumeric, 2, true)]
            public string COD_MOD {
                get { 
                    return _COD_MOD;
                }
                set {
                    _COD_MOD = value;
                }
            }

            private string _CFOP;
            [R(FieldType.Numeric, 4, true)]
            public string CFOP {
                get { 
                    return _CFOP;
                }
                set {
                    _CFOP = value;
                }
            }

            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA {
                get { 
                    return _COD_CTA;
                }
                set {
                    _COD_CTA = value;
                }
            }

            private string _INFO_COMPL;
            [R(FieldType.Alphanumeric)]
            public string INFO_COMPL {
                get { 
                    return _INFO_COMPL;
                }
                set {
                    _INFO_COMPL = value;
                }
            }

            /// <summary>
            /// Passes 16 names, in the same order as F510.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("VL_REC_COMP");
                    linha.Add("CST_PIS");
                    linha.Add("VL_DESC_PIS");
                    linha.Add("QUANT_BC_PIS");
                    linha.Add("ALIQ_PIS_QUANT");
                    linha.Add("VL_PIS");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_DESC_COFINS");
                    linha.Add("QUANT_BC_COFINS");
                    linha.Add("ALIQ_COFINS_QUANT");
                    linha.Add("VL_COFINS");
                    linha.Add("COD_MOD");
                    linha.Add("CFOP");
                    linha.Add("COD_CTA");
                    linha.Add("INFO_COMPL");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Same three-name layout with IND_PROC as a string.
        /// </summary>
        public struct RF569 {
            [R(FieldType.Alphanumeric, 4, false)]
            public string REG {
                get { return "F569"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private string _NUM_PROC;
            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_PROC {
                get { 
                    return _NUM_PROC;
                }
                set {
                    _NUM_PROC = value;
                }
            }

            private string _IND_PROC;
            [R(FieldType.Alphanumeric, 1, true)]
            public string IND_PROC {
                get { 
                    return _IND_PROC;
                }
                set {
                    _IND_PROC = value;
                }
            }

            /// <summary>
            /// REG, NUM_PROC, IND_PROC.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// The date, indicators, CNPJ and split amounts are strings, the base and total withheld
        /// are non-nullable decimals, and IND_NAT_REC is int?. An unset base or total reads 0m.
        /// </summary>
        public struct RF600 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F600"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private string _IND_NAT_RET;
            [R(FieldType.Numeric, 2, true)]
            public string IND_NAT_RET {
                get { 
                    return _IND_NAT_RET;
                }
                set {
                    _IND_NAT_RET = value;
                }
            }

            /// <summary>
            /// A string date, kept exactly as set, with no DateTime parsing.
            /// </summary>
            private string _DT_RET;
            [R(FieldType.Numeric, 8, true)]
            public string DT_RET {
                get { 
                    return _DT_RET;
                }
                set {
                    _DT_RET = value;
                }
            }

            /// <summary>
            /// VL_BC_RET and VL_RET are decimals, while the PIS and COFINS portions below are
            /// strings. No sum links the portions to the total here.
            /// </summary>
            private decimal _VL_BC_RET;
            [R(FieldType.Numeric, -1, false, 4)]
            public decimal VL_BC_RET {
                get { 
                    return _VL_BC_RET;
                }
                set {
                    _VL_BC_RET = value;
                }
            }

            private decimal _VL_RET;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_RET {
                get { 
                    return _VL_RET;
                }
                set {
                    _VL_RET = value;
                }
            }

            private string _COD_REC;
            [R(FieldType.Alphanumeric, 4, false)]
            public string COD_REC {
                get { 
                    return _COD_REC;
                }
                set {
                    _COD_REC = value;
                }
            }

            private int? _IND_NAT_REC;
            [R(FieldType.Numeric, 1, true)]
            public int? IND_NAT_REC {
                get { 
                    return _IND_NAT_REC;
                }
                set {
                    _IND_NAT_REC = value;
                }
            }

            /// <summary>
            /// A string for the same reasons as in F010: 14 digits exceed int's range, and leading
            /// zeros are kept.
            /// </summary>
            private string _CNPJ;
            [R(FieldType.Numeric, 14, true)]
            public string CNPJ {
                get { 
                    return _CNPJ;
                }
                set {
                    _CNPJ = value;
                }
            }

            private string _VL_RET_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_RET_PIS {
                get { 
                    return _VL_RET_PIS;
                }
                set {
                    _VL_RET_PIS = value;
                }
            }

            private string _VL_RET_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_RET_COFINS {
                get { 
                    return _VL_RET_COFINS;
                }
                set {
                    _VL_RET_COFINS = value;
                }
            }

            private string _IND_DEC;
            [R(FieldType.Numeric, 1, true)]
            public string IND_DEC {
                get { 
                    return _IND_DEC;
                }
                set {
                    _IND_DEC = value;
                }
            }

            /// <summary>
            /// Passes 11 names, ending with IND_DEC after the PIS and COFINS amounts.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("IND_NAT_RET");
                    linha.Add("DT_RET");
                    linha.Add("VL_BC_RET");
                    linha.Add("VL_RET");
                    linha.Add("COD_REC");
                    linha.Add("IND_NAT_REC");
                    linha.Add("CNPJ");
                    linha.Add("VL_RET_PIS");
                    linha.Add("VL_RET_COFINS");
                    linha.Add("IND_DEC");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Every output field is a string, so all values, amounts included, are stored as the text
        /// the caller supplies, and an unset value is null.
        /// </summary>
        public struct RF700 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F700"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private string _IND_ORI_DED;
            [R(FieldType.Numeric, 2, true)]
            public string IND_ORI_DED {
                get { 
                    return _IND_ORI_DED;
                }
                set {
                    _IND_ORI_DED = value;
                }
            }

            private string _IND_NAT_DED;
            [R(FieldType.Numeric, 1, true)]
            public string IND_NAT_DED {
                get { 
                    return _IND_NAT_DED;
                }
                set {
                    _IND_NAT_DED = value;
                }
            }

            /// <summary>
            /// The deduction amounts and the operation base are strings. Their separator and
            /// precision depend on the caller, since nothing here formats a number.
            /// </summary>
            private string _VL_DED_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_DED_PIS {
                get { 
                    return _VL_DED_PIS;
                }
                set {
                    _VL_DED_PIS = value;
                }
            }

            private string _VL_DED_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_DED_COFINS {
                get { 
                    return _VL_DED_COFINS;
                }
                set {
                    _VL_DED_COFINS = value;
                }
            }

            private string _VL_BC_OPER;
            [R(FieldType.Numeric, -1, false, 2)]
            public string VL_BC_OPER {
                get { 
                    return _VL_BC_OPER;
                }
                set {
                    _VL_BC_OPER = value;
                }
            }

            private string _CNPJ;
            [R(FieldType.Numeric, 14, true)]
            public string CNPJ {
                get { 
                    return _CNPJ;
                }
                set {
                    _CNPJ = value;
                }
            }

            private string _INF_COMP;
            [R(FieldType.Alphanumeric, 90, false)]
            public string INF_COMP {
                get { 
                    return _INF_COMP;
                }
                set {
                    _INF_COMP = value;
                }
            }

            /// <summary>
            /// Passes 8 names. INF_COMP is last, after the CNPJ.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("IND_ORI_DED");
                    linha.Add("IND_NAT_DED");
                    linha.Add("VL_DED_PIS");
                    linha.Add("VL_DED_COFINS");
                    linha.Add("VL_BC_OPER");
                    linha.Add("CNPJ");
                    linha.Add("INF_COMP");
                    return linha.ToString();
                }
            }

        }

        /// <summary>
        /// Codes, date and CNPJ are strings, the two credit values are non-nullable decimals, and
        /// the closing percentage is decimal?.
        /// </summary>
        public struct RF800 {
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG {
                get { return "F800"; }
            }
            public int FK { get; set; }
            public int PK { get; set; }
            private string _IND_NAT_EVEN;
            [R(FieldType.Numeric, 2, true)]
            public string IND_NAT_EVEN {
                get { 
                    return _IND_NAT_EVEN;
                }
                set {
                    _IND_NAT_EVEN = value;
                }
            }

            private string _DT_EVEN;
            [R(FieldType.Numeric, 8, true)]
            public string DT_EVEN {
                get { 
                    return _DT_EVEN;
                }
                set {
                    _DT_EVEN = value;
                }
            }

            private string _CNPJ_SUCED;
            [R(FieldType.Numeric, 14, true)]
            public string CNPJ_SUCED {
                get { 
                    return _CNPJ_SUCED;
                }
                set {
                    _CNPJ_SUCED = value;
                }
            }

            /// <summary>
            /// A string, so a six-character period value keeps leading zeros as given.
            /// </summary>
            private string _PA_CONT_CRED;
            [R(FieldType.Numeric, 6, true)]
            public string PA_CONT_CRED {
                get { 
                    return _PA_CONT_CRED;
                }
                set {
                    _PA_CONT_CRED = value;
                }
            }

            private string _COD_CRED;
            [R(FieldType.Numeric, 3, true)]
            public string COD_CRED {
                get { 
                    return _COD_CRED;
                }
                set {
                    _COD_CRED = value;
                }
            }

            /// <summary>
            /// Non-nullable, so an event row without credits reads 0m for both contributions.
            /// </summary>
            private decimal _VL_CRED_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_PIS {
                get { 
                    return _VL_CRED_PIS;
                }
                set {
                    _VL_CRED_PIS = value;
                }
            }

            private decimal _VL_CRED_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_COFINS {
                get { 
                    return _VL_CRED_COFINS;
                }
                set {
                    _VL_CRED_COFINS = value;
                }
            }

            /// <summary>
            /// Nullable, so null (not informed) is kept apart from 0%.
            /// </summary>
            private decimal? _PER_CRED_CIS;
            [R(FieldType.Numeric, 6, false, 2)]
            public decimal? PER_CRED_CIS {
                get { 
                    return _PER_CRED_CIS;
                }
                set {
                    _PER_CRED_CIS = value;
                }
            }

            /// <summary>
            /// Passes 9 names, with PER_CRED_CIS last. As with every LINHA here, the strings must
            /// keep matching the property names.
            /// </summary>
            public string LINHA {
                get {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("IND_NAT_EVEN");
                    linha.Add("DT_EVEN");
                    linha.Add("CNPJ_SUCED");
                    linha.Add("PA_CONT_CRED");
                    linha.Add("COD_CRED");
                    linha.Add("VL_CRED_PIS");
                    linha.Add("VL_CRED_COFINS");
                    linha.Add("PER_CRED_CIS");
                    return linha.ToString();
                }
            }

        }

    }

}

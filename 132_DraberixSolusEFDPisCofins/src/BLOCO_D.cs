/*
 * Builds the rows of block D of the EFD PIS/COFINS file. Each register has three parts: a static
 * list, a DAO whose Retrieve fills that list, and a row struct whose LINHA turns one row into text
 * through ArquivoDigital. The source data is the set of incoming notes (NFENTRADA) for the
 * company's store and the period in Globals.DtInicial to DtFinal; that set is filtered once and
 * then cached. PK and FK link the rows: D010 rows point at the D001 row, D500 rows at a D010 row,
 * and D501 and D505 rows at a D500 row, so the Retrieve calls must run in that order, with D990
 * last because it adds up the other lists. D001, D010, D500, D501, D505 and D990 have working
 * Retrieve bodies; the others have an empty try block and leave their lists as they are. Every
 * Retrieve logs a failure through Globals.gravaLog and then throws it again.
 */
using Draberix.Models;
using Draberix.Class;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using NFENTRADAITEM = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADAITEM;
using PLANO_CONTAS = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.PLANO_CONTAS;
using NFENTRADA = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADA;
using Draberix.Solus.Entity.Entities.DBSOLUS;

namespace Draberix.Solus.EFD.PisCofins
{
    #region Bloco D
    /// <summary>
    /// Holder for block D. Every register list, DAO and row struct is nested here, and the lists
    /// are static, so their contents last for the whole process and are shared by any code that
    /// reads BLOCO_D. Each Retrieve that builds rows calls Clear first, so running it again
    /// replaces its rows instead of adding to them.
    /// </summary>
    sealed class BLOCO_D
    {
        #region Propriedades Estáticas
        /// <summary>
        /// Backing field for the company query. It stays null until the EMPRESA getter first runs
        /// or a caller assigns a value.
        /// </summary>
        private static IQueryable<EMPRESA> _EMPRESA;
        /// <summary>
        /// Company rows for this block. The NFENTRADA filter compares each note's store with the
        /// CODLOJA of the first row here.
        /// </summary>
        public static IQueryable<EMPRESA> EMPRESA
        {
            get
            {
                // Lazy fallback: if nothing has been assigned, the first read copies
                // BLOCO_0.EMPRESA, so BLOCO_0 must have its company query ready before block D
                // reads this. If null is assigned later through the setter, the next read takes
                // BLOCO_0's value again.
                if (_EMPRESA == null)
                {
                    _EMPRESA = BLOCO_0.EMPRESA;
                }
                return _EMPRESA;
            }
            // Lets a caller point this block at another company query. The value is stored as
            // given, without any check.
            set { _EMPRESA = value; }
        }

        /// <summary>
        /// Cached result of the note filter in the getter below. Null means the filter has not been
        /// built yet, or was reset by assigning null.
        /// </summary>
        private static IQueryable<NFENTRADA> _NFENTRADA;
        /// <summary>
        /// Incoming notes that belong to block D. D001 reads this set to choose IND_MOV, D010 reads
        /// it for store codes, D500 writes one row per note, and D501 and D505 look notes up in it
        /// by number.
        /// </summary>
        public static IQueryable<NFENTRADA> NFENTRADA
        {
            get
            {
                // The filter is built only on a read that finds the cache empty. Later reads in
                // this run, and in any later run in the same process, return the stored query
                // until something assigns null to it.
                if (_NFENTRADA == null)
                {
                    // A note is kept only when all of these hold: its store matches the company's
                    // store; its entry date lies between Globals.DtInicial and Globals.DtFinal,
                    // with both ends included; its block marker equals "D"; its fiscal document
                    // type has code "21" or "22"; and operation type "C" appears on the note or on
                    // one of its items.
                    _NFENTRADA = Globals.DBSOLUSQueries.NFENTRADAQuery.FindAll(nota =>
                        {
                            // EMPRESA.FirstOrDefault() is called again for every note tested. The
                            // company's CODLOJA is turned into an int before it is compared with
                            // the note's store code. Example: a company CODLOJA of "3" admits only
                            // notes whose CODLOJA is 3.
                            return nota.CODLOJA == EMPRESA.FirstOrDefault().CODLOJA.ToInt32() &&
                                nota.DTENTRADA >= Globals.DtInicial &&
                                nota.DTENTRADA <= Globals.DtFinal &&
                                nota.bloco_efd_pis_cofins.Equals("D") &&
                                Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis => fis.cod_doc_icms == "21" || fis.cod_doc_icms == "22")
                                    .Exists(fis => fis.id_fis_doc_icms == nota.id_fis_doc_icms) && 
                                (nota.TIPOOPERACAO == "C" || Globals.DBSOLUSQueries.NFENTRADAITEMQuery
                                .Exists(item => item.TIPOOPERACAO == "C" && item.IDENF == nota.IDENF));
                        }
                    );
                    // Once the filtered set is stored, the global NFENTRADAQuery reference is set
                    // to null. From then on this block works from _NFENTRADA, and code reading the
                    // global gets null until something assigns it again.
                    Globals.DBSOLUSQueries.NFENTRADAQuery = null;
                }
                return _NFENTRADA;
            }
            // Assigning null here clears the cache. The next read then rebuilds the filter from
            // Globals.DBSOLUSQueries.NFENTRADAQuery as it stands at that moment.
            set { _NFENTRADA = value; }
        }
        #endregion

        #region Books
        #region D001 - Abertura do Bloco D

        /// <summary>
        /// Holds the opening row of the block. D010 reads that row's PK as its parent key, so
        /// RD001DAO.Retrieve has to run before RD010DAO.Retrieve.
        /// </summary>
        public static List<RD001> _RD001 = new List<RD001>();

        /// <summary>
        /// Builds the D001 row from the company's tax regime and from whether any note passed the
        /// block D filter.
        /// </summary>
        public class RD001DAO : IRegistroDAO
        {
            /// <summary>
            /// Clears _RD001 and adds exactly one row with PK 1 and an IND_MOV computed below.
            /// Nothing else in the row is set, so FK keeps its default.
            /// </summary>
            public void Retrieve()
            {
                try
                {
                    // The company is read from BLOCO_C.EMPRESA, taking its first row. If that
                    // query returns no rows, emp is null, the REGIME_TRIBUTACAO read below throws,
                    // and the catch logs the error and rethrows it.
                    EMPRESA emp = BLOCO_C.EMPRESA.FirstOrDefault();
                    // Clearing first keeps the list at one row when Retrieve runs more than once.
                    _RD001.Clear();
                    // IND_MOV is 0 only when REGIME_TRIBUTACAO equals 3, REGIME_INCIDENCIA equals
                    // "LRNC" and at least one note passed the filter; in every other case it is 1.
                    // Examples: regime 3 with "LRNC" and 4 notes gives 0; regime 3 with "LRNC" and
                    // no notes gives 1; regime 2 gives 1 without counting notes. Notes are counted
                    // only in the first branch, so only there can this line be the first read that
                    // builds the NFENTRADA cache.
                    _RD001.Add(new RD001
                        {
                            PK = 1,
                            IND_MOV = emp.REGIME_TRIBUTACAO.Equals(3) && emp.REGIME_INCIDENCIA.Equals("LRNC")  ? 
                                        NFENTRADA.Count() > 0 ? 0 : 1 : 1
                        }
                    );
                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// One D001 row. Like every row type in this block it is a struct, so reading it out of the
        /// list, or from a foreach variable, gives a copy.
        /// </summary>
        public struct RD001
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                // The register code is returned by the getter and has no backing field, so it is
                // the same for every row and cannot be changed.
                get { return "D001"; }
            }
            #endregion

            #region FK
            /// <summary>
            /// FK is not set when RD001DAO builds the row, so it keeps the int default of 0; D001
            /// has no parent row.
            /// </summary>
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            /// <summary>
            /// RD001DAO sets this to 1. Each D010 row copies it into its FK.
            /// </summary>
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion
            #region IND_MOV
            /// <summary>
            /// Holds the 0 or 1 chosen in RD001DAO.Retrieve. A row built without setting it gets
            /// the int default of 0.
            /// </summary>
            int _IND_MOV;
            [R(Models.FieldType.Alphanumeric, 1)]
            public int IND_MOV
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D001 text line. It creates a new ArquivoDigital for this row, passes the
            /// field names REG and IND_MOV as strings, and returns ToString. The names are plain
            /// strings, so the compiler does not check them against the properties. FK and PK are
            /// not passed; in this block they are used only to link rows.
            /// </summary>
            public String LINHA
            {
                get
                {
                    // `this` is passed without ref, so ArquivoDigital receives a copy of the
                    // struct as it is when LINHA is read.
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("IND_MOV");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D010 - Identificação dos estabelecimentos

        /// <summary>
        /// D010 rows, one for each company whose store code appears on a block D note, all placed
        /// under the D001 row. D500 reads this list to attach its note rows.
        /// </summary>
        public static List<RD010> _RD010 = new List<RD010>();

        /// <summary>
        /// Builds the establishment rows from the store codes found on the filtered notes.
        /// </summary>
        public class RD010DAO : IRegistroDAO
        {
            /// <summary>
            /// Needs _RD001 to be filled already: with an empty _RD001 the outer loop does not run
            /// and no D010 row is added. Steps: gather distinct store codes from the notes, find
            /// the company rows for them, then add one row per company.
            /// </summary>
            public void Retrieve()
            {
                try
                {
                    // Clearing first means a second run replaces the D010 rows, so D500 rows built
                    // later see only current PKs.
                    _RD010.Clear();

                    // Store codes seen on the notes, without repeats, in the order they are first
                    // met.
                    List<int> codlojas = new List<int>();
                    // Walks every note of the cached filter. If no earlier read built NFENTRADA,
                    // it is built here.
                    NFENTRADA.ForEach(nota =>
                        {
                            // ConvertValue.ToInt turns the note's store code into an int. Only
                            // values above zero are kept, so a code that converts to 0 or less is
                            // skipped.
                            int codloja = Draberix.Class.ConvertValue.ToInt(nota.CODLOJA);
                            if (codloja > 0)
                            {
                                // The Exists check keeps repeats out. Example: notes from stores
                                // 5, 5 and 8 leave codlojas as [5, 8].
                                if (!codlojas.Exists(cod => cod == codloja))
                                {
                                    codlojas.Add(codloja);
                                }
                            }
                        }
                    );

                    // Company rows are chosen by comparing the decimal text of each collected code
                    // exactly with EMPRESA.CODLOJA, so code 5 matches CODLOJA "5". The resulting
                    // query is walked again for each D001 row below.
                    IQueryable<EMPRESA> listaEmpresa = Globals.DBSOLUS.Tables.EMPRESA.FindAll(empresa => codlojas.Exists(cod => cod.ToString().Equals(empresa.CODLOJA)));
                    // pk counts across the whole D010 list, starting at 1.
                    int pk = 1;
                    // The outer loop covers the D001 rows (one, as RD001DAO builds them), and
                    // every matched company is added under it. Example: one D001 row with PK 1 and
                    // stores 5 and 8 give D010 rows with PK 1 and FK 1, and PK 2 and FK 1.
                    foreach (var regR001 in _RD001)
                    {
                        foreach (var emp in listaEmpresa)
                        {
                            // CNPJ is copied exactly as stored on the company row. No formatting
                            // or padding happens here.
                            _RD010.Add(new RD010
                                {
                                    CNPJ = emp.CNPJ,
                                    PK = pk++,
                                    FK = regR001.PK
                                }
                            );
                        }
                    }
                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// One establishment row: the register code, the company's CNPJ and the two link keys.
        /// </summary>
        public struct RD010
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D010"; }
            }
            #endregion

            #region FK
            /// <summary>
            /// Parent key: the PK of the D001 row this establishment sits under.
            /// </summary>
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            /// <summary>
            /// Sequence number within _RD010. D500 rows copy it into their FK to name the
            /// establishment they belong to.
            /// </summary>
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region CNPJ
            /// <summary>
            /// Company CNPJ, kept as a string as read from the EMPRESA row.
            /// </summary>
            String _CNPJ;
            [R(Models.FieldType.Numeric, 14, true)]
            public String CNPJ
            {
                get
                {
                    return _CNPJ;
                }
                set
                {
                    _CNPJ = value;
                }
            }
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D010 line from REG and CNPJ through ArquivoDigital; the link keys are
            /// left out of the text.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("CNPJ");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D100 - Nota Fiscal de Serviço de Transporte (código 07) e Conhecimentos de Transp. Rodoviário de Cargas (código 08), CT-e (código 57), Conhecimento de Transporte Aquaviário de Cargas (código 09), Conhecimento Aéreo (código 10), Conhecimento de Transporte Ferrovário de Cargas (código 11) e Nota Fiscal de Transporte Ferroviário de Cargas (código 27)   

        /// <summary>
        /// List for D100 rows. No code in this block adds to it, so D990 counts whatever it holds
        /// when D990 runs.
        /// </summary>
        public static List<RD100> _RD100 = new List<RD100>();

        /// <summary>
        /// DAO for D100 transport documents, with the same Retrieve shape as the other DAOs.
        /// </summary>
        public class RD100DAO : IRegistroDAO
        {
            /// <summary>
            /// The try block is empty, so calling this neither clears nor fills _RD100. Only the
            /// catch-and-rethrow frame is present.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// Row layout for a transport document: operation and issuer flags, participant, model,
        /// status, series, number, keys, dates, amounts, ICMS values and account.
        /// </summary>
        public struct RD100
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D100"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region IND_OPER
            /// <summary>
            /// Operation flag held as an int. It is not set anywhere in this block, so a new row
            /// has 0.
            /// </summary>
            int _IND_OPER;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_OPER
            {
                get
                {
                    return _IND_OPER;
                }
                set
                {
                    _IND_OPER = value;
                }
            }
            #endregion

            #region IND_EMIT
            int _IND_EMIT;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_EMIT
            {
                get
                {
                    return _IND_EMIT;
                }
                set
                {
                    _IND_EMIT = value;
                }
            }
            #endregion

            #region COD_PART
            int _COD_PART;
            [R(Models.FieldType.Alphanumeric, 60)]
            public int COD_PART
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
            #endregion

            #region COD_MOD
            /// <summary>
            /// Document model kept as text here, while D500 keeps its model as an int.
            /// </summary>
            String _COD_MOD;
            [R(Models.FieldType.Alphanumeric, 2, true)]
            public String COD_MOD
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
            #endregion

            #region COD_SIT
            int _COD_SIT;
            [R(Models.FieldType.Numeric, 2, true)]
            public int COD_SIT
            {
                get
                {
                    return _COD_SIT;
                }
                set
                {
                    _COD_SIT = value;
                }
            }
            #endregion

            #region SER
            String _SER;
            [R(Models.FieldType.Alphanumeric, 4)]
            public String SER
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
            #endregion

            #region SUB
            String _SUB;
            [R(Models.FieldType.Alphanumeric, 3)]
            public String SUB
            {
                get
                {
                    return _SUB;
                }
                set
                {
                    _SUB = value;
                }
            }
            #endregion

            #region NUM_DOC
            int _NUM_DOC;
            [R(Models.FieldType.Numeric, 9)]
            public int NUM_DOC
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
            #endregion

            #region CHV_CTE
            int? _CHV_CTE;
            [R(Models.FieldType.Alphanumeric, 44, true)]
            public int? CHV_CTE
            {
                get
                {
                    return _CHV_CTE;
                }
                set
                {
                    _CHV_CTE = value;
                }
            }
            #endregion

            #region DT_DOC
            /// <summary>
            /// A non-nullable DateTime, so a row that never sets it holds DateTime.MinValue rather
            /// than null.
            /// </summary>
            DateTime _DT_DOC;
            [R(Models.FieldType.Numeric, 8, true)]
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
            #endregion

            #region DT_A_P
            /// <summary>
            /// Entry or service date kept as a string, unlike DT_DOC, so no date conversion is done
            /// on it in the struct.
            /// </summary>
            String _DT_A_P;
            [R(Models.FieldType.Numeric, 8, true)]
            public String DT_A_P
            {
                get
                {
                    return _DT_A_P;
                }
                set
                {
                    _DT_A_P = value;
                }
            }
            #endregion

            #region TP_CT_E
            int _TP_CT_E;
            [R(Models.FieldType.Numeric, 1, true)]
            public int TP_CT_E
            {
                get
                {
                    return _TP_CT_E;
                }
                set
                {
                    _TP_CT_E = value;
                }
            }
            #endregion

            #region CHV_CTE_REF
            int? _CHV_CTE_REF;
            [R(Models.FieldType.Numeric, 44, true)]
            public int? CHV_CTE_REF
            {
                get
                {
                    return _CHV_CTE_REF;
                }
                set
                {
                    _CHV_CTE_REF = value;
                }
            }
            #endregion

            #region VL_DOC
            /// <summary>
            /// Non-nullable total: an unset row holds 0 here, while the nullable values such as
            /// VL_DESC hold null.
            /// </summary>
            decimal _VL_DOC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_DESC
            /// <summary>
            /// Nullable amount, so a row can leave it empty instead of 0.
            /// </summary>
            decimal? _VL_DESC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region IND_FRT
            int _IND_FRT;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_FRT
            {
                get
                {
                    return _IND_FRT;
                }
                set
                {
                    _IND_FRT = value;
                }
            }
            #endregion

            #region VL_SERV
            decimal _VL_SERV;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal VL_SERV
            {
                get
                {
                    return _VL_SERV;
                }
                set
                {
                    _VL_SERV = value;
                }
            }
            #endregion

            #region VL_BC_ICMS
            decimal? _VL_BC_ICMS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_ICMS
            decimal? _VL_ICMS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_NT
            decimal? _VL_NT;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal? VL_NT
            {
                get
                {
                    return _VL_NT;
                }
                set
                {
                    _VL_NT = value;
                }
            }
            #endregion

            #region COD_INF
            String _COD_INF;
            [R(Models.FieldType.Alphanumeric, 6)]
            public String COD_INF
            {
                get
                {
                    return _COD_INF;
                }
                set
                {
                    _COD_INF = value;
                }
            }
            #endregion

            #region COD_CTA
            String _COD_CTA;
            [R(Models.FieldType.Alphanumeric, 60)]
            public String COD_CTA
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D100 line by passing the field names to ArquivoDigital in the order
            /// listed here. FK and PK are not included.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("IND_OPER");
                    linha.Add("IND_EMIT");
                    linha.Add("COD_PART");
                    linha.Add("COD_MOD");
                    linha.Add("COD_SIT");
                    linha.Add("SER");
                    linha.Add("SUB");
                    linha.Add("NUM_DOC");
                    linha.Add("CHV_NCTE");
                    linha.Add("DT_DOC");
                    linha.Add("DT_A_P");
                    linha.Add("TP_CT_E");
                    linha.Add("CHV_CTE_REF");
                    linha.Add("VL_DOC");
                    linha.Add("VL_DESC");
                    linha.Add("IND_FRT");
                    linha.Add("VL_SERV");
                    linha.Add("VL_BC_ICMS");
                    linha.Add("VL_ICMS");
                    linha.Add("VL_NT");
                    linha.Add("COD_INF");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D101 - Complemento da Nota Fiscal de Serviço de Transporte (código 07) e Conhecimentos de Transp. Rodoviário de Cargas (código 08), CT-e (código 57) Conhecimento de Transporte Aquaviário de Cargas (código 9), Conhecimento Aéreo (código 10), Conhecimento de Transporte Ferroviário de Cargas (código 11), Conhecimento de Transporte (código 26) e Nota Fiscal de Transporte Ferroviário de Cargas (código 27)   

        /// <summary>
        /// List for D101 rows, which carry the PIS part of a D100 document. No code in this block
        /// fills it.
        /// </summary>
        public static List<RD101> _RD101 = new List<RD101>();

        /// <summary>
        /// DAO for D101. Its Retrieve has an empty try block.
        /// </summary>
        public class RD101DAO : IRegistroDAO
        {
            /// <summary>
            /// Leaves _RD101 unchanged. There is no Clear, so rows added elsewhere would remain
            /// across runs.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// PIS complement row: freight nature flag, item value, CST, credit base nature, and PIS
        /// base, rate and amount, plus account.
        /// </summary>
        public struct RD101
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D101"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region IND_NAT_FRT
            /// <summary>
            /// Freight nature flag as an int, defaulting to 0 when unset.
            /// </summary>
            int _IND_NAT_FRT;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_NAT_FRT
            {
                get
                {
                    return _IND_NAT_FRT;
                }
                set
                {
                    _IND_NAT_FRT = value;
                }
            }
            #endregion

            #region VL_ITEM
            decimal _VL_ITEM;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region CST_PIS
            /// <summary>
            /// PIS tax situation code as an int. In D501 the same field is filled from
            /// CST.GetCodCST.
            /// </summary>
            int _CST_PIS;
            [R(Models.FieldType.Numeric, 2, true)]
            public int CST_PIS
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
            #endregion

            #region NAT_BC_CRED
            /// <summary>
            /// Credit base nature kept as a string here, while D501 and D505 keep it as a nullable
            /// int.
            /// </summary>
            String _NAT_BC_CRED;
            [R(Models.FieldType.Alphanumeric, 2, true)]
            public String NAT_BC_CRED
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
            #endregion

            #region VL_BC_PIS
            decimal? _VL_BC_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region ALIQ_PIS
            /// <summary>
            /// Nullable rate: a row without a rate leaves it null.
            /// </summary>
            decimal? _ALIQ_PIS;
            [R(Models.FieldType.Numeric, 8, false, 4)]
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
            #endregion

            #region VL_PIS
            decimal? _VL_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region COD_CTA
            String _COD_CTA;
            [R(Models.FieldType.Alphanumeric, 60)]
            public String COD_CTA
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D101 line from REG and the PIS fields, in the order passed to
            /// ArquivoDigital.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("IND_NAT_FRT");
                    linha.Add("VL_ITEM");
                    linha.Add("CST_PIS");
                    linha.Add("NAT_BC_CRED");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_PIS");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D105 - Complemento da Nota Fiscal de Serviço de Transporte (código 07) e Conhecimentos de Transporte Rodoviário de Cargas (código 08), CT-e (código 57), Conhecimento de Transporte Aquaviário de Cargas (código 09), Conhecimento Aéreo (código 10), Conhecimento de Transporte Ferroviário de Cargas (código 11), Conhecimento de Transporte (código 26) e Nota Fiscal de Transporte Ferroviário de Cargas (código 27)   

        /// <summary>
        /// List for D105 rows, the COFINS part of a D100 document. No code here adds to it.
        /// </summary>
        public static List<RD105> _RD105 = new List<RD105>();

        /// <summary>
        /// DAO for D105. Its Retrieve does nothing beyond the catch frame.
        /// </summary>
        public class RD105DAO : IRegistroDAO
        {
            /// <summary>
            /// Empty try block: _RD105 keeps its current contents, and its Count goes into D990 as
            /// it is.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// COFINS complement row with the same layout as RD101, with the CST, base, rate and amount
        /// taken for COFINS instead of PIS.
        /// </summary>
        public struct RD105
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D105"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region IND_NAT_FRT
            int _IND_NAT_FRT;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_NAT_FRT
            {
                get
                {
                    return _IND_NAT_FRT;
                }
                set
                {
                    _IND_NAT_FRT = value;
                }
            }
            #endregion

            #region VL_ITEM
            decimal _VL_ITEM;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region CST_COFINS
            /// <summary>
            /// COFINS tax situation code as an int, defaulting to 0 when unset.
            /// </summary>
            int _CST_COFINS;
            [R(Models.FieldType.Numeric, 2, true)]
            public int CST_COFINS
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
            #endregion

            #region NAT_BC_CRED
            String _NAT_BC_CRED;
            [R(Models.FieldType.Alphanumeric, 2, true)]
            public String NAT_BC_CRED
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
            #endregion

            #region VL_BC_COFINS
            /// <summary>
            /// Nullable COFINS base, so an unset row carries null rather than 0.
            /// </summary>
            decimal? _VL_BC_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region ALIQ_COFINS
            decimal? _ALIQ_COFINS;
            [R(Models.FieldType.Numeric, 8, false, 4)]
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
            #endregion

            #region VL_COFINS
            decimal? _VL_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region COD_CTA
            String _COD_CTA;
            [R(Models.FieldType.Alphanumeric, 60)]
            public String COD_CTA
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D105 line; the field names are plain strings handed to ArquivoDigital,
            /// with FK and PK left out.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("IND_NAT_FRT");
                    linha.Add("VL_ITEM");
                    linha.Add("CST_COFINS");
                    linha.Add("NAT_BC_CRED");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_COFINS");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D111 - Processo Referenciado

        /// <summary>
        /// List for D111 rows, the process references under D100. Nothing here fills it.
        /// </summary>
        public static List<RD111> _RD111 = new List<RD111>();

        /// <summary>
        /// DAO for D111. Its Retrieve body is empty.
        /// </summary>
        public class RD111DAO : IRegistroDAO
        {
            /// <summary>
            /// Does not clear or add to _RD111.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// Process reference row: a process number and an indicator of the process origin.
        /// </summary>
        public struct RD111
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D111"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region NUM_PROC
            /// <summary>
            /// Process number as free text.
            /// </summary>
            String _NUM_PROC;
            [R(Models.FieldType.Alphanumeric, 20)]
            public String NUM_PROC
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
            #endregion

            #region IND_PROC
            /// <summary>
            /// Origin indicator as an int, 0 by default.
            /// </summary>
            int _IND_PROC;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_PROC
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D111 line from REG, NUM_PROC and IND_PROC.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D200 - Nota Fiscal/Conta de Energia Elétrica (código 06), Nota Fiscal de Serviço de Comunicação (código 21) e Nota Fiscal de Serviço de Telecomunicação (código 22)   

        /// <summary>
        /// List for D200 rows: the consolidated communication and telecom documents listed in the
        /// region title. No code here adds to it.
        /// </summary>
        public static List<RD200> _RD200 = new List<RD200>();

        /// <summary>
        /// DAO for D200. Its Retrieve is empty.
        /// </summary>
        public class RD200DAO : IRegistroDAO
        {
            /// <summary>
            /// Leaves _RD200 as it is. D990 still adds its Count.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// D200 row: model, status, series, a first and last document number range, CFOP, reference
        /// date, total and discount.
        /// </summary>
        public struct RD200
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D200"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region COD_MOD
            String _COD_MOD;
            [R(Models.FieldType.Alphanumeric, 2, true)]
            public String COD_MOD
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
            #endregion

            #region COD_SIT
            int _COD_SIT;
            [R(Models.FieldType.Numeric, 2, true)]
            public int COD_SIT
            {
                get
                {
                    return _COD_SIT;
                }
                set
                {
                    _COD_SIT = value;
                }
            }
            #endregion

            #region SER
            String _SER;
            [R(Models.FieldType.Alphanumeric, 4)]
            public String SER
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
            #endregion

            #region SUB
            String _SUB;
            [R(Models.FieldType.Alphanumeric, 3)]
            public String SUB
            {
                get
                {
                    return _SUB;
                }
                set
                {
                    _SUB = value;
                }
            }
            #endregion

            #region NUM_DOC_INI
            /// <summary>
            /// First number of the consolidated document range. NUM_DOC_FIN holds the last one, so
            /// a single document has equal values.
            /// </summary>
            int _NUM_DOC_INI;
            [R(Models.FieldType.Numeric, 9)]
            public int NUM_DOC_INI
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
            #endregion

            #region NUM_DOC_FIN
            int _NUM_DOC_FIN;
            [R(Models.FieldType.Numeric, 9)]
            public int NUM_DOC_FIN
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
            #endregion

            #region CFOP
            /// <summary>
            /// CFOP held as an int. It is not set in this block, so it is 0 by default.
            /// </summary>
            int _CFOP;
            [R(Models.FieldType.Numeric, 4, true)]
            public int CFOP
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
            #endregion

            #region DT_REF
            /// <summary>
            /// Reference date as a non-nullable DateTime, DateTime.MinValue when unset.
            /// </summary>
            DateTime _DT_REF;
            [R(Models.FieldType.Numeric, 8, true)]
            public DateTime DT_REF
            {
                get
                {
                    return _DT_REF;
                }
                set
                {
                    _DT_REF = value;
                }
            }
            #endregion

            #region VL_DOC
            decimal _VL_DOC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_DESC
            decimal? _VL_DESC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D200 line by handing ArquivoDigital the listed names in sequence.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_MOD");
                    linha.Add("COD_SIT");
                    linha.Add("SER");
                    linha.Add("SUB");
                    linha.Add("NUM_DOC_INI");
                    linha.Add("NUM_DIC_FIN");
                    linha.Add("CFOP");
                    linha.Add("DT_REF");
                    linha.Add("VL_DOC");
                    linha.Add("VL_DESC");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D201 - Complemento da Nota Fiscal/Conta de Energia Elétrica (código 06) e Nota Fiscal de Serviço de Comunicação (código 21)   

        /// <summary>
        /// List for D201 rows, the PIS complement of D200. Nothing here fills it.
        /// </summary>
        public static List<RD201> _RD201 = new List<RD201>();

        /// <summary>
        /// DAO for D201. Its Retrieve has an empty try block.
        /// </summary>
        public class RD201DAO : IRegistroDAO
        {
            /// <summary>
            /// No effect on _RD201 beyond what the catch frame adds, which is nothing on success.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// D201 row: PIS CST, item value, and PIS base, rate and amount, plus account.
        /// </summary>
        public struct RD201
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D201"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region CST_PIS
            /// <summary>
            /// PIS CST as an int. It comes before VL_ITEM in the line, as LINHA passes it first.
            /// </summary>
            int _CST_PIS;
            [R(Models.FieldType.Numeric, 2, true)]
            public int CST_PIS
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
            #endregion

            #region VL_ITEM
            decimal _VL_ITEM;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_BC_PIS
            decimal? _VL_BC_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region ALIQ_PIS
            decimal? _ALIQ_PIS;
            [R(Models.FieldType.Numeric, 8, false, 4)]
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
            #endregion

            #region VL_PIS
            decimal? _VL_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region COD_CTA
            String _COD_CTA;
            [R(Models.FieldType.Alphanumeric, 60)]
            public String COD_CTA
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D201 line from REG and the PIS fields.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("CST_PIS");
                    linha.Add("VL_ITEM");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_PIS");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D205 - Complemento da Nota Fiscal de Serviço de Comunicação (código 21)   

        /// <summary>
        /// List for D205 rows, the COFINS complement of D200. No code here fills it.
        /// </summary>
        public static List<RD205> _RD205 = new List<RD205>();

        /// <summary>
        /// DAO for D205. Its Retrieve body is empty.
        /// </summary>
        public class RD205DAO : IRegistroDAO
        {
            /// <summary>
            /// _RD205 is left untouched.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// D205 row: COFINS CST, item value, and COFINS base, rate and amount, plus account.
        /// </summary>
        public struct RD205
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D205"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region CST_COFINS
            /// <summary>
            /// COFINS CST as an int, 0 when unset.
            /// </summary>
            int _CST_COFINS;
            [R(Models.FieldType.Numeric, 2, true)]
            public int CST_COFINS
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
            #endregion

            #region VL_ITEM
            decimal _VL_ITEM;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_BC_COFINS
            decimal? _VL_BC_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region ALIQ_COFINS
            decimal? _ALIQ_COFINS;
            [R(Models.FieldType.Numeric, 8, false, 4)]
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
            #endregion

            #region VL_COFINS
            decimal? _VL_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region COD_CTA
            String _COD_CTA;
            [R(Models.FieldType.Alphanumeric, 60)]
            public String COD_CTA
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D205 line; the names are passed as strings, so the compiler checks none
            /// of them against the properties.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_ITEM");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("AIQ_COFINS");
                    linha.Add("VL_COFINS");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region RD209 - Processo Referenciado

        /// <summary>
        /// List for D209 process reference rows. Nothing here fills it.
        /// </summary>
        public static List<RD209> _RD209 = new List<RD209>();

        /// <summary>
        /// DAO for D209. Its Retrieve has an empty try block.
        /// </summary>
        public class RD209DAO : IRegistroDAO
        {
            /// <summary>
            /// _RD209 keeps whatever it holds.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// Process reference row with the same fields as RD111, under register code D209.
        /// </summary>
        public struct RD209
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D209"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region NUM_PROC
            String _NUM_PROC;
            [R(Models.FieldType.Alphanumeric, 20)]
            public String NUM_PROC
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
            #endregion

            #region IND_PROC
            int _IND_PROC;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_PROC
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D209 line from REG, NUM_PROC and IND_PROC.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D300 - Bilhete de Passagem Emitido por Empresa de Transporte Aquaviário/Bilhete de Transporte Ferroviário de Passageiro (código 13), Nota Fiscal de Serviço de Transporte de Passageiro - Ferroviário (código 27), Bilhete de Passagem Aquaviário (código 14), Bilhete de Passagem e Nota de Bagagem (código 15) e Bilhete de Passagem Ferroviário (código 16)   

        /// <summary>
        /// List for D300 rows: the ticket and passenger documents named in the region title. No
        /// code here adds to it.
        /// </summary>
        public static List<RD300> _RD300 = new List<RD300>();

        /// <summary>
        /// DAO for D300. Its Retrieve does nothing.
        /// </summary>
        public class RD300DAO : IRegistroDAO
        {
            /// <summary>
            /// Empty try block; _RD300 is neither cleared nor filled.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// D300 row, which carries document data and both the PIS and COFINS fields in one line.
        /// </summary>
        public struct RD300
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D300"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region COD_MOD
            String _COD_MOD;
            [R(Models.FieldType.Alphanumeric, 2, true)]
            public String COD_MOD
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
            #endregion

            #region SER
            String _SER;
            [R(Models.FieldType.Alphanumeric, 4)]
            public String SER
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
            #endregion

            #region SUB
            /// <summary>
            /// Subseries kept as a string here, while D500 and D600 keep it as a nullable int.
            /// </summary>
            String _SUB;
            [R(Models.FieldType.Numeric, 3)]
            public String SUB
            {
                get
                {
                    return _SUB;
                }
                set
                {
                    _SUB = value;
                }
            }
            #endregion

            #region NUM_DOC_INI
            /// <summary>
            /// Nullable first number of the range, so a row may leave the range empty.
            /// </summary>
            int? _NUM_DOC_INI;
            [R(Models.FieldType.Numeric, 6)]
            public int? NUM_DOC_INI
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
            #endregion

            #region NUM_DOC_FIN
            int? _NUM_DOC_FIN;
            [R(Models.FieldType.Numeric, 6)]
            public int? NUM_DOC_FIN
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
            #endregion

            #region CFOP
            int _CFOP;
            [R(Models.FieldType.Numeric, 4, true)]
            public int CFOP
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
            #endregion

            #region DT_REF
            DateTime _DT_REF;
            [R(Models.FieldType.Numeric, 8, true)]
            public DateTime DT_REF
            {
                get
                {
                    return _DT_REF;
                }
                set
                {
                    _DT_REF = value;
                }
            }
            #endregion

            #region VL_DOC
            decimal _VL_DOC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_DESC
            decimal? _VL_DESC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region CST_PIS
            /// <summary>
            /// PIS CST on the same row as COFINS CST below; D300 has no separate child rows for
            /// each tax.
            /// </summary>
            int _CST_PIS;
            [R(Models.FieldType.Numeric, 2, true)]
            public int CST_PIS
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
            #endregion

            #region VL_BC_PIS
            decimal? _VL_BC_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region ALIQ_PIS
            decimal? _ALIQ_PIS;
            [R(Models.FieldType.Numeric, 8, false, 4)]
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
            #endregion

            #region VL_PIS
            decimal? _VL_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region CST_COFINS
            int _CST_COFINS;
            [R(Models.FieldType.Numeric, 2, true)]
            public int CST_COFINS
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
            #endregion

            #region VL_BC_COFINS
            decimal? _VL_BC_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region ALIQ_COFINS
            decimal? _ALIQ_COFINS;
            [R(Models.FieldType.Numeric, 8, false, 4)]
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
            #endregion

            #region VL_COFINS
            decimal? _VL_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region COD_CTA
            String _COD_CTA;
            [R(Models.FieldType.Alphanumeric, 60)]
            public String COD_CTA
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D300 line: document fields first, then the PIS group, then the COFINS
            /// group, then the account.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_MOD");
                    linha.Add("SER");
                    linha.Add("SUB");
                    linha.Add("NUM_DOC_INI");
                    linha.Add("NUM_DOC_FIN");
                    linha.Add("CFOP");
                    linha.Add("DT_REF");
                    linha.Add("VL_DOC");
                    linha.Add("VL_DESC");
                    linha.Add("CST_PIS");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_PIS");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_COFINS");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D309 - Processo Referenciado

        /// <summary>
        /// List for D309 process reference rows. Nothing here fills it.
        /// </summary>
        public static List<RD309> _RD309 = new List<RD309>();

        /// <summary>
        /// DAO for D309. Its Retrieve is empty.
        /// </summary>
        public class RD309DAO : IRegistroDAO
        {
            /// <summary>
            /// _RD309 is left as it is.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// Process reference row under register code D309, with the same fields as RD111.
        /// </summary>
        public struct RD309
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D309"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region NUM_PROC
            String _NUM_PROC;
            [R(Models.FieldType.Alphanumeric, 20)]
            public String NUM_PROC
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
            #endregion

            #region IND_PROC
            int _IND_PROC;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_PROC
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D309 line from REG, NUM_PROC and IND_PROC.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D350 - ECF - Cupom Fiscal  

        /// <summary>
        /// List for D350 rows, the fiscal coupon summaries. No code here adds to it.
        /// </summary>
        public static List<RD350> _RD350 = new List<RD350>();

        /// <summary>
        /// DAO for D350. Its Retrieve has an empty try block.
        /// </summary>
        public class RD350DAO : IRegistroDAO
        {
            /// <summary>
            /// Leaves _RD350 unchanged.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// D350 row: equipment model and maker, document date, counters, totals, and PIS and COFINS
        /// values in both rate and quantity forms.
        /// </summary>
        public struct RD350
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D350"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region COD_MOD
            String _COD_MOD;
            [R(Models.FieldType.Alphanumeric, 2, true)]
            public String COD_MOD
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
            #endregion

            #region ECF_MOD
            String _ECF_MOD;
            [R(Models.FieldType.Alphanumeric, 20)]
            public String ECF_MOD
            {
                get
                {
                    return _ECF_MOD;
                }
                set
                {
                    _ECF_MOD = value;
                }
            }
            #endregion

            #region ECF_FAB
            String _ECF_FAB;
            [R(Models.FieldType.Alphanumeric, 20)]
            public String ECF_FAB
            {
                get
                {
                    return _ECF_FAB;
                }
                set
                {
                    _ECF_FAB = value;
                }
            }
            #endregion

            #region DT_DOC
            DateTime _DT_DOC;
            [R(Models.FieldType.Numeric, 8, true)]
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
            #endregion

            #region CRO
            /// <summary>
            /// Counter held as an int. CRZ and NUM_COO_FIN below are also ints, all 0 when unset.
            /// </summary>
            int _CRO;
            [R(Models.FieldType.Numeric, 3)]
            public int CRO
            {
                get
                {
                    return _CRO;
                }
                set
                {
                    _CRO = value;
                }
            }
            #endregion

            #region CRZ
            int _CRZ;
            [R(Models.FieldType.Numeric, 6)]
            public int CRZ
            {
                get
                {
                    return _CRZ;
                }
                set
                {
                    _CRZ = value;
                }
            }
            #endregion

            #region NUM_COO_FIN
            int _NUM_COO_FIN;
            [R(Models.FieldType.Numeric, 6)]
            public int NUM_COO_FIN
            {
                get
                {
                    return _NUM_COO_FIN;
                }
                set
                {
                    _NUM_COO_FIN = value;
                }
            }
            #endregion

            #region GT_FIN
            /// <summary>
            /// Final grand total as a non-nullable decimal, 0 when unset.
            /// </summary>
            decimal _GT_FIN;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal GT_FIN
            {
                get
                {
                    return _GT_FIN;
                }
                set
                {
                    _GT_FIN = value;
                }
            }
            #endregion

            #region VL_BRT
            decimal _VL_BRT;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal VL_BRT
            {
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

            #region CST_PIS
            int _CST_PIS;
            [R(Models.FieldType.Numeric, 2, true)]
            public int CST_PIS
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
            #endregion

            #region VL_BC_PIS
            decimal? _VL_BC_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region ALIQ_PIS
            decimal? _ALIQ_PIS;
            [R(Models.FieldType.Numeric, 8, false, 4)]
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
            #endregion

            #region QUANT_BC_PIS
            /// <summary>
            /// Quantity base for PIS, nullable. ALIQ_PIS_QUANT is the matching rate per quantity,
            /// so a rate-based row leaves both null.
            /// </summary>
            decimal? _QUANT_BC_PIS;
            [R(Models.FieldType.Numeric, -1, false, 3)]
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
            #endregion

            #region ALIQ_PIS_QUANT
            decimal? _ALIQ_PIS_QUANT;
            [R(Models.FieldType.Numeric, -1, false, 4)]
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
            #endregion

            #region VL_PIS
            decimal? _VL_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region CST_COFINS
            int _CST_COFINS;
            [R(Models.FieldType.Numeric, 2, true)]
            public int CST_COFINS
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
            #endregion

            #region VL_BC_COFINS
            decimal? _VL_BC_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region ALIQ_COFINS
            decimal? _ALIQ_COFINS;
            [R(Models.FieldType.Numeric, 8, false, 4)]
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
            #endregion

            #region QUANT_BC_COFINS
            decimal? _QUANT_BC_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 3)]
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
            #endregion

            #region ALIQ_COFINS_QUANT
            decimal? _ALIQ_COFINS_QUANT;
            [R(Models.FieldType.Numeric, -1, false, 4)]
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
            #endregion

            #region VL_COFINS
            decimal? _VL_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region COD_CTA
            String _COD_CTA;
            [R(Models.FieldType.Alphanumeric, 60)]
            public String COD_CTA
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D350 line: equipment and counter fields, then the PIS group, then the
            /// COFINS group, then the account.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_MOD");
                    linha.Add("ECF_MOD");
                    linha.Add("ECF_FAB");
                    linha.Add("DT_DOC");
                    linha.Add("CRO");
                    linha.Add("CRZ");
                    linha.Add("NUM_COO_FIN");
                    linha.Add("GT_FIN");
                    linha.Add("VL_BRT");
                    linha.Add("CST_PIS");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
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
            #endregion
        }
        #endregion

        #region D359 - Processo Referenciado

        /// <summary>
        /// List for D359 process reference rows. Nothing here fills it.
        /// </summary>
        public static List<RD359> _RD359 = new List<RD359>();

        /// <summary>
        /// DAO for D359. Its Retrieve is empty.
        /// </summary>
        public class RD359DAO : IRegistroDAO
        {
            /// <summary>
            /// _RD359 is neither cleared nor filled.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// Process reference row under register code D359.
        /// </summary>
        public struct RD359
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D359"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region NUM_PROC
            String _NUM_PROC;
            [R(Models.FieldType.Alphanumeric, 20)]
            public String NUM_PROC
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
            #endregion

            #region IND_PROC
            int _IND_PROC;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_PROC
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D359 line from REG, NUM_PROC and IND_PROC.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D500 - Nota Fiscal de Serviço Modelo "A" (código 29)   

        /// <summary>
        /// D500 rows, one per note of the block D filter for each D010 row. D501 and D505 read this
        /// list, and D990 counts it.
        /// </summary>
        public static List<RD500> _RD500 = new List<RD500>();
        /// <summary>
        /// Builds D500 rows from the filtered notes, marking cancelled notes and filling values
        /// only for notes that are not cancelled.
        /// </summary>
        public class RD500DAO : IRegistroDAO
        {
            /// <summary>
            /// Needs _RD010 to be filled: with no D010 rows the outer loop does not run and no D500
            /// row is added. BLOCO_0._R0150 must also be built already so supplier codes can be
            /// found.
            /// </summary>
            public void Retrieve()
            {
                try
                {
                    // Clearing first keeps a second run from adding repeats, and resets the PKs
                    // that D501 and D505 will reference.
                    _RD500.Clear();
                    // pk counts across all D500 rows, starting at 1. D501 and D505 store these
                    // values in their FK.
                    int pk = 1;
                    // Outer pass over the establishment rows. Every D500 row added in a pass gets
                    // that D010 row's PK as its FK.
                    foreach (var estab in _RD010)
                    {
                        // Takes the cached NFENTRADA query. If D010 ran first, the cache is
                        // already built and is not rebuilt here.
                        IQueryable<NFENTRADA> listaNotaFiscalEntrada = NFENTRADA;
                        // Walks every note that passed the block D filter, in the order the query
                        // returns them.
                        foreach (NFENTRADA nota in listaNotaFiscalEntrada)
                        {
                            #region Lógica da Situação
                            // cancelada is true when STATUS_NF, converted to upper case, equals
                            // "CA", so "ca" counts as well. A null STATUS_NF would throw on
                            // ToUpper, which the catch logs and rethrows.
                            bool cancelada = nota.STATUS_NF.ToUpper() == "CA";
                            #endregion

                            // Fields set for every note: operation 0 and issuer 1 as noted inline,
                            // COD_SIT 2 for a cancelled note and 0 otherwise, model, series,
                            // subseries and number. COD_MOD comes from the fiscal document type
                            // row with the note's id; the filter already required such a row, so
                            // one is found (a row with code "21" gives 21). SUB becomes null when
                            // SUBSERIE is null or converts to 0 or less; "1" gives 1 and "0" gives
                            // null.
                            RD500 r500 = new RD500
                                {
                                    PK = pk++,
                                    FK = estab.PK,
                                    IND_OPER = 0, // ENTRADA
                                    IND_EMIT = 1, // TERCEIROS
                                    COD_SIT = cancelada ? 2 : 0,
                                    COD_MOD = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(doc => doc.id_fis_doc_icms == nota.id_fis_doc_icms).cod_doc_icms.ToInt(),
                                    SER = nota.SERIE,
                                    SUB = nota.SUBSERIE != null ? nota.SUBSERIE.ToInt() > 0 ? nota.SUBSERIE.ToInt() : null : null,
                                    NUM_DOC = nota.CODNOTA
                                };

                            #region Dados de Entrada
                            // For a cancelled note the fields below are skipped: COD_PART, the
                            // dates and the nullable amounts stay null, leaving only the
                            // identifying fields set above.
                            if (!cancelada)
                            {
                                // Looks in BLOCO_0._R0150 for the entry whose CODCLI_FORN equals
                                // the note's supplier code and whose type is Fornecedor, and
                                // copies its COD_PART. If no entry matches, FirstOrDefault yields
                                // a default value, so the participant list has to include every
                                // supplier of these notes.
                                r500.COD_PART = BLOCO_0._R0150.FirstOrDefault(r => r.CODCLI_FORN == nota.CODFORN && r.TIPO_PARTICIPANTE == TipoParticipante.Fornecedor).COD_PART;
                                // Issue date and entry date are both converted to DateTime and
                                // stored in the nullable fields; DT_A_P takes the entry date.
                                r500.DT_DOC = nota.DTEMISSAO.ToDateTime();
                                r500.DT_A_P = nota.DTENTRADA.ToDateTime();
                                // TOTNOTA is converted to decimal for VL_DOC. VL_DESC takes
                                // VLRDESC directly.
                                r500.VL_DOC = nota.TOTNOTA.ToDecimal();
                                r500.VL_DESC = nota.VLRDESC;
                                r500.VL_SERV = nota.TOTSERVICO.ToDecimal();
                                // VL_SERV_NT and VL_TERC are set to null explicitly. They would be
                                // null anyway as struct defaults, so for a note that is not
                                // cancelled these two stay empty just as for a cancelled one.
                                r500.VL_SERV_NT = null;
                                r500.VL_TERC = null;
                                // Other charges come from VLRDESPACES, and the ICMS base and
                                // amount come from the note totals, all taken without conversion.
                                r500.VL_DA = nota.VLRDESPACES;
                                r500.VL_BC_ICMS = nota.TOTBASEICMS;
                                r500.VL_ICMS = nota.TOTICMS;
                                // COD_INF is the complementary information id converted to a
                                // string by ConvertValue.ToString.
                                r500.COD_INF = Draberix.Class.ConvertValue.ToString(nota.IDINFOCOMPLEMENTAR);
                                // PIS and COFINS come from the note header's credit totals,
                                // TOTPISCRED and TOTCOFINSCRED, not from the item groups that D501
                                // and D505 build.
                                r500.VL_PIS = nota.TOTPISCRED;
                                r500.VL_COFINS = nota.TOTCOFINSCRED;
                            }
                            #endregion

                            // r500 is a struct, so Add stores a copy. Every field is set before
                            // this line because any change made to r500 afterwards would not reach
                            // the list.
                            _RD500.Add(r500);
                        }
                    }
                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// D500 row for a note of the block D filter. Most value fields are nullable, so a
        /// cancelled note can carry only its identifying data.
        /// </summary>
        public struct RD500
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D500"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            /// <summary>
            /// Sequence number within _RD500. D501 and D505 copy it into their FK.
            /// </summary>
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region IND_OPER
            int _IND_OPER;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_OPER
            {
                get
                {
                    return _IND_OPER;
                }
                set
                {
                    _IND_OPER = value;
                }
            }
            #endregion

            #region IND_EMIT
            int _IND_EMIT;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_EMIT
            {
                get
                {
                    return _IND_EMIT;
                }
                set
                {
                    _IND_EMIT = value;
                }
            }
            #endregion

            #region COD_PART
            /// <summary>
            /// Participant code as a nullable int. It stays null for cancelled notes, whose
            /// participant is not looked up.
            /// </summary>
            int? _COD_PART;
            [R(Models.FieldType.Alphanumeric, 60)]
            public int? COD_PART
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
            #endregion

            #region COD_MOD
            /// <summary>
            /// Model held as an int converted from cod_doc_icms, where D100, D200, D300, D350 and
            /// D600 keep the model as a string.
            /// </summary>
            int _COD_MOD;
            [R(Models.FieldType.Alphanumeric, 2, true)]
            public int COD_MOD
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
            #endregion

            #region COD_SIT
            int _COD_SIT;
            [R(Models.FieldType.Numeric, 2, true)]
            public int COD_SIT
            {
                get
                {
                    return _COD_SIT;
                }
                set
                {
                    _COD_SIT = value;
                }
            }
            #endregion

            #region SER
            String _SER;
            [R(Models.FieldType.Alphanumeric, 4)]
            public String SER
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
            #endregion

            #region SUB
            /// <summary>
            /// Subseries as a nullable int. Null covers a missing subseries as well as one that
            /// converts to 0.
            /// </summary>
            int? _SUB;
            [R(Models.FieldType.Numeric, 3)]
            public int? SUB
            {
                get
                {
                    return _SUB;
                }
                set
                {
                    _SUB = value;
                }
            }
            #endregion

            #region NUM_DOC
            /// <summary>
            /// Note number copied from CODNOTA. D501 and D505 use it to find the note again.
            /// </summary>
            int _NUM_DOC;
            [R(Models.FieldType.Numeric, 9)]
            public int NUM_DOC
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
            #endregion

            #region DT_DOC
            /// <summary>
            /// Issue date, nullable so a cancelled note can leave it empty.
            /// </summary>
            DateTime? _DT_DOC;
            [R(Models.FieldType.Numeric, 8, true)]
            public DateTime? DT_DOC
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
            #endregion

            #region DT_A_P
            DateTime? _DT_A_P;
            [R(Models.FieldType.Numeric, 8, true)]
            public DateTime? DT_A_P
            {
                get
                {
                    return _DT_A_P;
                }
                set
                {
                    _DT_A_P = value;
                }
            }
            #endregion

            #region VL_DOC
            /// <summary>
            /// Nullable document total, filled from TOTNOTA only for notes that are not cancelled.
            /// </summary>
            decimal? _VL_DOC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DOC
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
            #endregion

            #region VL_DESC
            decimal? _VL_DESC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_SERV
            decimal? _VL_SERV;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal? VL_SERV
            {
                get
                {
                    return _VL_SERV;
                }
                set
                {
                    _VL_SERV = value;
                }
            }
            #endregion

            #region VL_SERV_NT
            /// <summary>
            /// Nullable value that Retrieve always sets to null, whether or not the note is
            /// cancelled.
            /// </summary>
            decimal? _VL_SERV_NT;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal? VL_SERV_NT
            {
                get
                {
                    return _VL_SERV_NT;
                }
                set
                {
                    _VL_SERV_NT = value;
                }
            }
            #endregion

            #region VL_TERC
            decimal? _VL_TERC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal? VL_TERC
            {
                get
                {
                    return _VL_TERC;
                }
                set
                {
                    _VL_TERC = value;
                }
            }
            #endregion

            #region VL_DA
            /// <summary>
            /// Other charges, filled from the note's VLRDESPACES.
            /// </summary>
            decimal? _VL_DA;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DA
            {
                get
                {
                    return _VL_DA;
                }
                set
                {
                    _VL_DA = value;
                }
            }
            #endregion

            #region VL_BC_ICMS
            decimal? _VL_BC_ICMS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_ICMS
            decimal? _VL_ICMS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region COD_INF
            /// <summary>
            /// Complementary information code, the note's IDINFOCOMPLEMENTAR as text.
            /// </summary>
            String _COD_INF;
            [R(Models.FieldType.Alphanumeric, 6)]
            public String COD_INF
            {
                get
                {
                    return _COD_INF;
                }
                set
                {
                    _COD_INF = value;
                }
            }
            #endregion

            #region VL_PIS
            /// <summary>
            /// PIS value taken from the note header's TOTPISCRED, filled only for notes that are
            /// not cancelled.
            /// </summary>
            decimal? _VL_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_COFINS
            decimal? _VL_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D500 line: identifying fields, dates, amounts, ICMS, information code,
            /// then PIS and COFINS, with FK and PK left out.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("IND_OPER");
                    linha.Add("IND_EMIT");
                    linha.Add("COD_PART");
                    linha.Add("COD_MOD");
                    linha.Add("COD_SIT");
                    linha.Add("SER");
                    linha.Add("SUB");
                    linha.Add("NUM_DOC");
                    linha.Add("DT_DOC");
                    linha.Add("DT_A_P");
                    linha.Add("VL_DOC");
                    linha.Add("VL_DESC");
                    linha.Add("VL_SERV");
                    linha.Add("VL_SERV_NT");
                    linha.Add("VL_TERC");
                    linha.Add("VL_DA");
                    linha.Add("VL_BC_ICMS");
                    linha.Add("VL_ICMS");
                    linha.Add("COD_INF");
                    linha.Add("VL_PIS");
                    linha.Add("VL_COFINS");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D501 - Complemento da Operação - PIS (código 01)   

        /// <summary>
        /// D501 rows, the PIS breakdown of each D500 note: one row per group of items that share a
        /// PIS CST, credit base nature and PIS credit rate.
        /// </summary>
        public static List<RD501> _RD501 = new List<RD501>();

        /// <summary>
        /// Groups the items of each D500 note for PIS and writes one D501 row per group.
        /// </summary>
        public class RD501DAO : IRegistroDAO
        {
            /// <summary>
            /// Needs _RD500 to be filled first. Cancelled notes and notes without items produce no
            /// D501 rows.
            /// </summary>
            public void Retrieve()
            {
                try
                {
                    // Clearing first means a second run rebuilds the list instead of adding to it.
                    _RD501.Clear();
                    // pk counts across every D501 row of all notes, so PKs are unique in the list,
                    // not just within one note.
                    int pk = 1;

                    // rd500 is a copy of each D500 row and is only read here; only its NUM_DOC and
                    // PK are used.
                    foreach (var rd500 in _RD500)
                    {
                        // Finds the note again by matching CODNOTA with NUM_DOC alone, taking the
                        // first note in the filtered set with that number.
                        NFENTRADA nota = NFENTRADA.FirstOrDefault(n => n.CODNOTA == rd500.NUM_DOC);
                        // Skips notes whose STATUS_NF is exactly "CA"; these D500 rows get no D501
                        // children.
                        if (nota != null && nota.STATUS_NF != "CA")
                        {
                            // Loads every item of the note by IDENF from the global item query.
                            IQueryable<NFENTRADAITEM> listaItens = Globals.DBSOLUSQueries.NFENTRADAITEMQuery
                                .FindAll(item => item.IDENF == nota.IDENF);
                            // A note with no items produces no D501 row and moves on to the next
                            // D500 row.
                            if (listaItens.Count() > 0)
                            {
                                // Generic.Distinct is given a comparer on three PIS fields. Each
                                // element it returns is used below as the key of one group of
                                // items.
                                var Agrupamento = Generic.Distinct(listaItens,
                                    (x, y) =>
                                    {
                                        // Two items fall into the same group when PIS CST, PIS
                                        // credit base nature and PIS credit rate are all equal;
                                        // any other difference, such as the item total, does not
                                        // split a group.
                                        return x.CSTPIS == y.CSTPIS && x.COD_NAT_BC_CRED_PIS == y.COD_NAT_BC_CRED_PIS &&
                                               x.PERCPISCRED == y.PERCPISCRED;
                                    }
                                );

                                // One pass per group key, with each pass producing at most one
                                // D501 row.
                                foreach (var consolidacao in Agrupamento)
                                {
                                    // Rebuilds the group by matching the same three fields as the
                                    // comparer. Example: items A (CST 50, nature "01", rate 1.65,
                                    // total 100), B (same keys, total 200) and C (CST 70, nature
                                    // "01", rate 0, total 50) form two groups, A+B and C.
                                    var itens = listaItens.FindAll(i => i.CSTPIS == consolidacao.CSTPIS && i.COD_NAT_BC_CRED_PIS == consolidacao.COD_NAT_BC_CRED_PIS &&
                                               i.PERCPISCRED == consolidacao.PERCPISCRED);

                                    // Guards the row creation: a group that comes back null or
                                    // empty adds nothing.
                                    if (itens != null && itens.Count() > 0)
                                    {
                                        // A fresh struct for each group, with its PK from the
                                        // shared counter and its FK from the D500 row.
                                        RD501 r501 = new RD501();
                                        r501.PK = pk++;
                                        r501.FK = rd500.PK;

                                        // The first item of the group stands in for the whole
                                        // group. Its PIS base and credit value are overwritten
                                        // with the group sums, so getCampoTratado below, which
                                        // takes a single item, sees group totals. This changes
                                        // that item object itself.
                                        NFENTRADAITEM cons = itens.FirstOrDefault();
                                        // Example: base 100 and 200 with credits 1.65 and 3.30
                                        // leave the first item with base 300 and credit 4.95.
                                        cons.BASEPISCRED = itens.Sum(it => it.BASEPISCRED);
                                        cons.VLRPISCRED = itens.Sum(it => it.VLRPISCRED);

                                        // CST.GetCodCST returns the PIS code as a string. It is
                                        // converted to int for CST_PIS and also passed unchanged
                                        // to getCampoTratado below.
                                        String codCST = CST.GetCodCST(cons.CSTPIS, CSTTipoPisCofins.PIS);
                                        r501.CST_PIS = codCST.ToInt();
                                        // VL_ITEM sums VLRTOTAL over the group and converts the
                                        // result to decimal; in the example above the A+B group
                                        // gives 300.
                                        r501.VL_ITEM = itens.Sum(it => it.VLRTOTAL).ToDecimal();
                                        // The credit base nature code is looked up through
                                        // NaturezaBCCredito and stored as an int.
                                        r501.NAT_BC_CRED = NaturezaBCCredito.GetCodBCCredito(cons.COD_NAT_BC_CRED_PIS).ToInt();

                                        // Rate, base and value are each asked of
                                        // CST.getCampoTratado with the same item and CST code, so
                                        // what gets filled depends on that method's handling of
                                        // the code; a null result leaves the field empty.
                                        decimal? Aliq = CST.getCampoTratado(CSTTipoPisCofins.PIS, CST.enmTipoCampo.ALIQUOTA, cons, codCST);
                                        decimal? Base = CST.getCampoTratado(CSTTipoPisCofins.PIS, CST.enmTipoCampo.BASE, cons, codCST);
                                        decimal? Valor = CST.getCampoTratado(CSTTipoPisCofins.PIS, CST.enmTipoCampo.VALOR, cons, codCST);

                                        // The three results are copied into the row in the order
                                        // base, rate, value; their order in the line is set by
                                        // LINHA.
                                        r501.VL_BC_PIS = Base;
                                        r501.ALIQ_PIS = Aliq;
                                        r501.VL_PIS = Valor;

                                        // Looks up the chart of accounts linked to the note's
                                        // financial entry, with "E" and the note's IDENF. Every
                                        // group of the same note gets the same account.
                                        IQueryable<PLANO_CONTAS> planoContas = FinanceiroBO.GetPLANO_CONTASByLANC_FINRef("E", nota.IDENF);
                                        // With no linked account, COD_CTA stays null.
                                        if (planoContas.Any())
                                        {
                                            // Takes the first linked account when there is more
                                            // than one.
                                            PLANO_CONTAS pc = planoContas.FirstOrDefault();
                                            if (pc != null)
                                                r501.COD_CTA = pc.CODPLANOCONTAS;
                                        }

                                        // Adds a copy of the finished struct; nothing changes r501
                                        // after this point.
                                        _RD501.Add(r501);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// One D501 row, the PIS data for a group of items of a D500 note.
        /// </summary>
        public struct RD501
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D501"; }
            }
            #endregion

            #region FK
            /// <summary>
            /// Parent key: the PK of the D500 row whose note these items belong to.
            /// </summary>
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region CST_PIS
            /// <summary>
            /// PIS CST as an int converted from the string code.
            /// </summary>
            int _CST_PIS;
            [R(Models.FieldType.Numeric, 2, true)]
            public int CST_PIS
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
            #endregion

            #region VL_ITEM
            /// <summary>
            /// Sum of item totals for the group, non-nullable, so 0 when the group totals are 0.
            /// </summary>
            decimal _VL_ITEM;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region NAT_BC_CRED
            /// <summary>
            /// Credit base nature as a nullable int converted from the NaturezaBCCredito code.
            /// </summary>
            int? _NAT_BC_CRED;
            [R(Models.FieldType.Alphanumeric, 2, true)]
            public int? NAT_BC_CRED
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
            #endregion

            #region VL_BC_PIS
            /// <summary>
            /// Base, rate and value are nullable, and hold whatever CST.getCampoTratado returned
            /// for the group.
            /// </summary>
            decimal? _VL_BC_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region ALIQ_PIS
            decimal? _ALIQ_PIS;
            [R(Models.FieldType.Numeric, 8, false, 4)]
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
            #endregion

            #region VL_PIS
            decimal? _VL_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region COD_CTA
            /// <summary>
            /// Account code from the first linked PLANO_CONTAS row, or null when there is none.
            /// </summary>
            String _COD_CTA;
            [R(Models.FieldType.Alphanumeric, 60)]
            public String COD_CTA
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D501 line: REG, CST, item value, credit nature, base, rate, value and
            /// account.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("CST_PIS");
                    linha.Add("VL_ITEM");
                    linha.Add("NAT_BC_CRED");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_PIS");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D505 - Complemento da Operação - COFINS (código 01)   

        /// <summary>
        /// D505 rows, the COFINS breakdown of each D500 note, grouped on the COFINS CST, COFINS
        /// credit base nature and COFINS credit rate.
        /// </summary>
        public static List<RD505> _RD505 = new List<RD505>();

        /// <summary>
        /// Same flow as RD501DAO, with the COFINS fields of the items in place of the PIS ones.
        /// </summary>
        public class RD505DAO : IRegistroDAO
        {
            /// <summary>
            /// Needs _RD500 to be filled first. Cancelled notes and notes without items add no D505
            /// rows.
            /// </summary>
            public void Retrieve()
            {
                try
                {
                    // Clearing and restarting pk at 1 makes D505 PKs independent of D501's
                    // numbering.
                    _RD505.Clear();
                    int pk = 1;

                    // Each D500 row is read by value; its NUM_DOC finds the note and its PK
                    // becomes FK.
                    foreach (var rd500 in _RD500)
                    {
                        // Finds the note by CODNOTA alone, taking the first match in the filtered
                        // set.
                        NFENTRADA nota = NFENTRADA.FirstOrDefault(n => n.CODNOTA == rd500.NUM_DOC);
                        // Notes with STATUS_NF exactly "CA" produce no D505 rows.
                        if (nota != null && nota.STATUS_NF != "CA")
                        {
                            // The note's items come from the global item query, filtered by IDENF.
                            IQueryable<NFENTRADAITEM> listaItens = Globals.DBSOLUSQueries.NFENTRADAITEMQuery
                                .FindAll(item => item.IDENF == nota.IDENF);
                            // A note without items adds nothing here.
                            if (listaItens.Count() > 0)
                            {
                                // Group keys for COFINS. The groups can differ from D501's for the
                                // same note when PIS and COFINS codes do not line up.
                                var Agrupamento = Generic.Distinct(listaItens,
                                    (x, y) =>
                                    {
                                        // Items share a group when COFINS CST, COFINS credit base
                                        // nature and COFINS credit rate are all equal.
                                        return x.CSTCOFINS == y.CSTCOFINS && x.COD_NAT_BC_CRED_COFINS == y.COD_NAT_BC_CRED_COFINS &&
                                               x.PERCCOFINSCRED == y.PERCCOFINSCRED;
                                    }
                                );

                                // One pass per distinct COFINS key, with at most one row each.
                                foreach (var consolidacao in Agrupamento)
                                {
                                    // Gathers every item with the same three COFINS values as the
                                    // key.
                                    var itens = listaItens.FindAll(i => i.CSTCOFINS == consolidacao.CSTCOFINS && i.COD_NAT_BC_CRED_COFINS == consolidacao.COD_NAT_BC_CRED_COFINS &&
                                               i.PERCCOFINSCRED == consolidacao.PERCCOFINSCRED);

                                    // An empty or null group is skipped.
                                    if (itens != null && itens.Count() > 0)
                                    {
                                        // New row for the group: PK from this list's counter and
                                        // FK from the D500 row.
                                        RD505 r505 = new RD505();
                                        r505.PK = pk++;
                                        r505.FK = rd500.PK;

                                        // The first item of the group receives the summed COFINS
                                        // base and credit, so it carries group totals into
                                        // getCampoTratado. Example: bases 100 and 200 with credits
                                        // 7.60 and 15.20 become 300 and 22.80.
                                        NFENTRADAITEM cons = itens.FirstOrDefault();
                                        cons.BASECOFINSCRED = itens.Sum(it => it.BASECOFINSCRED);
                                        cons.VLRCOFINSCRED = itens.Sum(it => it.VLRCOFINSCRED);

                                        // The COFINS code string is converted to int for the row
                                        // and passed as a string to getCampoTratado.
                                        String codCST = CST.GetCodCST(cons.CSTCOFINS, CSTTipoPisCofins.COFINS);
                                        r505.CST_COFINS = codCST.ToInt();
                                        // VL_ITEM is the sum of item totals, which is the same
                                        // figure D501 would give for the same grouping.
                                        r505.VL_ITEM = itens.Sum(it => it.VLRTOTAL).ToDecimal();
                                        // Credit base nature for COFINS, looked up and converted
                                        // to int.
                                        r505.NAT_BC_CRED = NaturezaBCCredito.GetCodBCCredito(cons.COD_NAT_BC_CRED_COFINS).ToInt();

                                        // Rate, base and value come from CST.getCampoTratado for
                                        // COFINS using the adjusted first item; a null result
                                        // leaves the field empty.
                                        decimal? Aliq = CST.getCampoTratado(CSTTipoPisCofins.COFINS, CST.enmTipoCampo.ALIQUOTA, cons, codCST);
                                        decimal? Base = CST.getCampoTratado(CSTTipoPisCofins.COFINS, CST.enmTipoCampo.BASE, cons, codCST);
                                        decimal? Valor = CST.getCampoTratado(CSTTipoPisCofins.COFINS, CST.enmTipoCampo.VALOR, cons, codCST);

                                        // The results are copied into the row's COFINS fields.
                                        r505.VL_BC_COFINS = Base;
                                        r505.ALIQ_COFINS = Aliq;
                                        r505.VL_COFINS = Valor;

                                        // The same "E" account lookup as in D501, keyed by the
                                        // note's IDENF, so D501 and D505 rows of one note share an
                                        // account.
                                        IQueryable<PLANO_CONTAS> planoContas = FinanceiroBO.GetPLANO_CONTASByLANC_FINRef("E", nota.IDENF);
                                        if (planoContas.Any())
                                        {
                                            PLANO_CONTAS pc = planoContas.FirstOrDefault();
                                            if (pc != null)
                                                r505.COD_CTA = pc.CODPLANOCONTAS;
                                        }

                                        // The struct is complete before Add copies it into the
                                        // list.
                                        _RD505.Add(r505);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// One D505 row, the COFINS data for a group of items of a D500 note.
        /// </summary>
        public struct RD505
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D505"; }
            }
            #endregion

            #region FK
            /// <summary>
            /// Parent key: the PK of the D500 row for this note.
            /// </summary>
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region CST_COFINS
            /// <summary>
            /// COFINS CST as an int converted from the string code.
            /// </summary>
            int _CST_COFINS;
            [R(Models.FieldType.Numeric, 2, true)]
            public int CST_COFINS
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
            #endregion

            #region VL_ITEM
            decimal _VL_ITEM;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region NAT_BC_CRED
            /// <summary>
            /// Credit base nature as a nullable int.
            /// </summary>
            int? _NAT_BC_CRED;
            [R(Models.FieldType.Alphanumeric, 2, true)]
            public int? NAT_BC_CRED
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
            #endregion

            #region VL_BC_COFINS
            /// <summary>
            /// Nullable COFINS base, filled from CST.getCampoTratado.
            /// </summary>
            decimal? _VL_BC_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region ALIQ_COFINS
            decimal? _ALIQ_COFINS;
            [R(Models.FieldType.Numeric, 8, false, 4)]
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
            #endregion

            #region VL_COFINS
            decimal? _VL_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region COD_CTA
            String _COD_CTA;
            [R(Models.FieldType.Alphanumeric, 60)]
            public String COD_CTA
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D505 line: REG, CST, item value, credit nature, base, rate, value and
            /// account.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_ITEM");
                    linha.Add("NAT_BC_CRED");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_COFINS");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D509 - Processo Referenciado

        /// <summary>
        /// List for D509 process reference rows under D500. Nothing here fills it.
        /// </summary>
        public static List<RD509> _RD509 = new List<RD509>();

        /// <summary>
        /// DAO for D509. Its Retrieve is empty.
        /// </summary>
        public class RD509DAO : IRegistroDAO
        {
            /// <summary>
            /// _RD509 is neither cleared nor filled.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// Process reference row under register code D509.
        /// </summary>
        public struct RD509
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D509"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region NUM_PROC
            String _NUM_PROC;
            [R(Models.FieldType.Alphanumeric, 20)]
            public String NUM_PROC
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
            #endregion

            #region IND_PROC
            int _IND_PROC;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_PROC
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D509 line from REG, NUM_PROC and IND_PROC.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D600 - Nota Fiscal Consolidada/Cupom Consolidado (código 02)   

        /// <summary>
        /// List for D600 rows, the consolidated documents named in the region title. No code here
        /// adds to it.
        /// </summary>
        public static List<RD600> _RD600 = new List<RD600>();

        /// <summary>
        /// DAO for D600. Its Retrieve has an empty try block.
        /// </summary>
        public class RD600DAO : IRegistroDAO
        {
            /// <summary>
            /// Leaves _RD600 as it is.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// D600 row: model, municipality, series, subseries, receipt indicator, count of
        /// consolidated documents, date range and totals.
        /// </summary>
        public struct RD600
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D600"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region COD_MOD
            String _COD_MOD;
            [R(Models.FieldType.Alphanumeric, 2, true)]
            public String COD_MOD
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
            #endregion

            #region COD_MUN
            /// <summary>
            /// Municipality code as a nullable int, so a row can leave it null.
            /// </summary>
            int? _COD_MUN;
            [R(Models.FieldType.Numeric, 7, true)]
            public int? COD_MUN
            {
                get
                {
                    return _COD_MUN;
                }
                set
                {
                    _COD_MUN = value;
                }
            }
            #endregion

            #region SER
            String _SER;
            [R(Models.FieldType.Alphanumeric, 4)]
            public String SER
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
            #endregion

            #region SUB
            int? _SUB;
            [R(Models.FieldType.Numeric, 3)]
            public int? SUB
            {
                get
                {
                    return _SUB;
                }
                set
                {
                    _SUB = value;
                }
            }
            #endregion

            #region IND_REC
            int _IND_REC;
            [R(Models.FieldType.Numeric, 1, true)]
            public int IND_REC
            {
                get
                {
                    return _IND_REC;
                }
                set
                {
                    _IND_REC = value;
                }
            }
            #endregion

            #region QTD_CONS
            /// <summary>
            /// Count of consolidated documents as a non-nullable int, 0 when unset.
            /// </summary>
            int _QTD_CONS;
            [R(Models.FieldType.Numeric)]
            public int QTD_CONS
            {
                get
                {
                    return _QTD_CONS;
                }
                set
                {
                    _QTD_CONS = value;
                }
            }
            #endregion

            #region DT_DOC_INI
            /// <summary>
            /// Start of the document date range; DT_DOC_FIN holds the end. Both are
            /// DateTime.MinValue when unset.
            /// </summary>
            DateTime _DT_DOC_INI;
            [R(Models.FieldType.Numeric, 8, true)]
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
            #endregion

            #region DT_DOC_FIN
            DateTime _DT_DOC_FIN;
            [R(Models.FieldType.Numeric, 8, true)]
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
            #endregion

            #region VL_DOC
            decimal _VL_DOC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_DESC
            decimal? _VL_DESC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_SERV
            decimal _VL_SERV;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal VL_SERV
            {
                get
                {
                    return _VL_SERV;
                }
                set
                {
                    _VL_SERV = value;
                }
            }
            #endregion

            #region VL_SERV_NT
            decimal? _VL_SERV_NT;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal? VL_SERV_NT
            {
                get
                {
                    return _VL_SERV_NT;
                }
                set
                {
                    _VL_SERV_NT = value;
                }
            }
            #endregion

            #region VL_TERC
            decimal? _VL_TERC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal? VL_TERC
            {
                get
                {
                    return _VL_TERC;
                }
                set
                {
                    _VL_TERC = value;
                }
            }
            #endregion

            #region VL_DA
            decimal? _VL_DA;
            [R(Models.FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DA
            {
                get
                {
                    return _VL_DA;
                }
                set
                {
                    _VL_DA = value;
                }
            }
            #endregion

            #region VL_BC_ICMS
            decimal? _VL_BC_ICMS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_ICMS
            decimal? _VL_ICMS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_PIS
            decimal? _VL_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_COFINS
            decimal? _VL_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D600 line from the document, range, amount, ICMS, PIS and COFINS fields,
            /// in the order passed.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_MOD");
                    linha.Add("COD_MUN");
                    linha.Add("SER");
                    linha.Add("SUB");
                    linha.Add("IND_REC");
                    linha.Add("QTD_CONS");
                    linha.Add("DT_DOC_INI");
                    linha.Add("DT_DOC_FIN");
                    linha.Add("VL_DOC");
                    linha.Add("VL_DESC");
                    linha.Add("VL_SERV");
                    linha.Add("VL_SERV_NT");
                    linha.Add("VL_TERC");
                    linha.Add("VL_DA");
                    linha.Add("VL_BC_ICMS");
                    linha.Add("VL_ICMS");
                    linha.Add("VL_PIS");
                    linha.Add("VL_COFINS");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D601 - Complemento da Operação - PIS (código 02)   

        /// <summary>
        /// List for D601 rows, the PIS complement of D600. Nothing here fills it.
        /// </summary>
        public static List<RD601> _RD601 = new List<RD601>();

        /// <summary>
        /// DAO for D601. Its Retrieve is empty.
        /// </summary>
        public class RD601DAO : IRegistroDAO
        {
            /// <summary>
            /// _RD601 keeps its contents.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// D601 row: item class, value, discount, and PIS CST, base, rate and amount, plus account.
        /// </summary>
        public struct RD601
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D601"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region COD_CLASS
            /// <summary>
            /// Item class code as a non-nullable int.
            /// </summary>
            int _COD_CLASS;
            [R(Models.FieldType.Numeric, 4, true)]
            public int COD_CLASS
            {
                get
                {
                    return _COD_CLASS;
                }
                set
                {
                    _COD_CLASS = value;
                }
            }
            #endregion

            #region VL_ITEM
            decimal _VL_ITEM;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_DESC
            decimal? _VL_DESC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region CST_PIS
            int _CST_PIS;
            [R(Models.FieldType.Numeric, 2, true)]
            public int CST_PIS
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
            #endregion

            #region VL_BC_PIS
            decimal? _VL_BC_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region ALIQ_PIS
            decimal? _ALIQ_PIS;
            [R(Models.FieldType.Numeric, 8, false, 4)]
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
            #endregion

            #region VL_PIS
            decimal? _VL_PIS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region COD_CTA
            String _COD_CTA;
            [R(Models.FieldType.Alphanumeric, 60)]
            public String COD_CTA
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D601 line from REG and the class, value and PIS fields.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_CLASS");
                    linha.Add("VL_ITEM");
                    linha.Add("VL_DESC");
                    linha.Add("CST_PIS");
                    linha.Add("VL_BC_PIS");
                    linha.Add("ALIQ_PIS");
                    linha.Add("VL_PIS");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D605 - Complemento da Operação - COFINS (código 02)   

        /// <summary>
        /// List for D605 rows, the COFINS complement of D600. No code here adds to it.
        /// </summary>
        public static List<RD605> _RD605 = new List<RD605>();

        /// <summary>
        /// DAO for D605. Its Retrieve has an empty try block.
        /// </summary>
        public class RD605DAO : IRegistroDAO
        {
            /// <summary>
            /// _RD605 is left unchanged.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// D605 row with the same layout as RD601, carrying COFINS values.
        /// </summary>
        public struct RD605
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D605"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region COD_CLASS
            /// <summary>
            /// Item class code, 0 when unset.
            /// </summary>
            int _COD_CLASS;
            [R(Models.FieldType.Numeric, 4, true)]
            public int COD_CLASS
            {
                get
                {
                    return _COD_CLASS;
                }
                set
                {
                    _COD_CLASS = value;
                }
            }
            #endregion

            #region VL_ITEM
            decimal _VL_ITEM;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region VL_DESC
            decimal? _VL_DESC;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region CST_COFINS
            int _CST_COFINS;
            [R(Models.FieldType.Numeric, 2, true)]
            public int CST_COFINS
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
            #endregion

            #region VL_BC_COFINS
            decimal? _VL_BC_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region ALIQ_COFINS
            decimal? _ALIQ_COFINS;
            [R(Models.FieldType.Numeric, 8, false, 4)]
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
            #endregion

            #region VL_COFINS
            decimal? _VL_COFINS;
            [R(Models.FieldType.Numeric, -1, false, 2)]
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
            #endregion

            #region COD_CTA
            String _COD_CTA;
            [R(Models.FieldType.Alphanumeric, 60)]
            public String COD_CTA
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D605 line from REG and the class, value and COFINS fields.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_CLASS");
                    linha.Add("VL_ITEM");
                    linha.Add("VL_DESC");
                    linha.Add("CST_COFINS");
                    linha.Add("VL_BC_COFINS");
                    linha.Add("ALIQ_COFINS");
                    linha.Add("VL_COFINS");
                    linha.Add("COD_CTA");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D609 - Processo Referenciado

        /// <summary>
        /// List for D609 process reference rows under D600. Nothing here fills it.
        /// </summary>
        public static List<RD609> _RD609 = new List<RD609>();

        /// <summary>
        /// DAO for D609. Its Retrieve is empty.
        /// </summary>
        public class RD609DAO : IRegistroDAO
        {
            /// <summary>
            /// _RD609 is neither cleared nor filled.
            /// </summary>
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// Process reference row under register code D609.
        /// </summary>
        public struct RD609
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D609"; }
            }
            #endregion

            #region FK
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region NUM_PROC
            String _NUM_PROC;
            [R(Models.FieldType.Alphanumeric, 20)]
            public String NUM_PROC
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
            #endregion

            #region IND_PROC
            int _IND_PROC;
            [R(Models.FieldType.Alphanumeric, 1, true)]
            public int IND_PROC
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
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D609 line from REG, NUM_PROC and IND_PROC.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NUM_PROC");
                    linha.Add("IND_PROC");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion

        #region D990 - Encerramento do Bloco D
        /// <summary>
        /// Holds the single closing row of the block.
        /// </summary>
        public static List<RD990> _RD990 = new List<RD990>();

        /// <summary>
        /// Counts the block's rows into the closing register. It must run after every other block D
        /// Retrieve, because it reads their list sizes at call time.
        /// </summary>
        public class RD990DAO : IRegistroDAO
        {
            /// <summary>
            /// Clears the list, then adds one row with PK 1 and the line total.
            /// </summary>
            public void Retrieve()
            {
                try
                {
                    // Clearing first keeps one closing row; it also means _RD990 itself is not
                    // part of the sum.
                    _RD990.Clear();
                    // QTD_LIN_D adds the Count of the other register lists and 1 for the closing
                    // row itself. Example: 1 D001, 1 D010, 3 D500, 3 D501 and 3 D505 rows, with
                    // the rest empty, give 11 + 1 = 12. A list left with rows from elsewhere is
                    // counted as it stands.
                    _RD990.Add(new RD990
                        {
                            PK = 1,
                            QTD_LIN_D = _RD001.Count + _RD010.Count + _RD100.Count + _RD101.Count + _RD105.Count + _RD111.Count +
                                        _RD200.Count + _RD201.Count + _RD205.Count + _RD209.Count + _RD300.Count + _RD309.Count +
                                        _RD350.Count + _RD359.Count + _RD500.Count + _RD501.Count + _RD505.Count + _RD509.Count +
                                        _RD600.Count + _RD601.Count + _RD605.Count + _RD609.Count + 1
                        }
                    );
                }
                catch (Exception e) { Globals.gravaLog(e); throw e; }
            }
        }

        /// <summary>
        /// The closing row: register code, keys and the block line count.
        /// </summary>
        public struct RD990
        {
            #region REG
            [R(Models.FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "D990"; }
            }
            #endregion

            #region FK
            /// <summary>
            /// FK is not set by RD990DAO, so it stays 0.
            /// </summary>
            int _FK;
            public int FK
            {
                get
                {
                    return _FK;
                }
                set
                {
                    _FK = value;
                }
            }
            #endregion

            #region PK
            int _PK;
            public int PK
            {
                get
                {
                    return _PK;
                }
                set
                {
                    _PK = value;
                }
            }
            #endregion

            #region QTD_LIN_D
            /// <summary>
            /// Total of block D lines, the closing line included, as computed in RD990DAO.Retrieve.
            /// </summary>
            int _QTD_LIN_D;
            [R(Models.FieldType.Numeric)]
            public int QTD_LIN_D
            {
                get
                {
                    return _QTD_LIN_D;
                }
                set
                {
                    _QTD_LIN_D = value;
                }
            }
            #endregion

            #region LINHA
            /// <summary>
            /// Builds the D990 line from REG and QTD_LIN_D; FK and PK are left out, as in every
            /// LINHA here.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("QTD_LIN_D");
                    return linha.ToString();
                }
            }
            #endregion
        }
        #endregion
        #endregion
    }
    #endregion
}

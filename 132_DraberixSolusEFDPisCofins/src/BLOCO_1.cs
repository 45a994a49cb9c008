/*
 * Holds Block 1 of an EFD Contribuições file as public static lists of record structs, one list
 * per record type from 1001 to 1990, plus three lazily built, cached queries over invoice and
 * client tables. Each nested DAO class implements IRegistroDAO and fills its own list through
 * Retrieve; only R1001DAO and R1990DAO add anything, each clearing its list and adding a single
 * record. R1990DAO derives its line count from _R1001 and links its FK to the PK R1001DAO assigns,
 * so R1001DAO.Retrieve has to run first. Each record struct turns itself into one line of text
 * through its LINHA property, which hands ArquivoDigital the record and a fixed sequence of
 * property names and returns its ToString result.
 */
using System;
using Draberix.Models;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using Draberix.Forms;
using System.Windows.Forms;
using INTTXT.ArquivoDigital;

namespace Draberix.Solus.EFD.PisCofins
{
    /// <summary>
    /// Only static members and nested types live here, so no instance of BLOCO_1 is ever needed.
    /// Every list and cached query below is one shared copy for the whole process, so a second run
    /// in the same process sees what the first left behind unless a Retrieve clears it first, as
    /// R1001DAO and R1990DAO do.
    /// </summary>
    sealed class BLOCO_1
    {
        /// <summary>
        /// Cache for the NFFAT query; null means either it has not been built yet or a caller reset
        /// it through the setter.
        /// </summary>
        private static IQueryable<NFFAT> _NFFAT;
        /// <summary>
        /// Lazily built query shared by all callers because it is static. The first read builds it
        /// through FindAll and stores the result; later reads return that same stored object until
        /// a new one is assigned.
        /// </summary>
        public static IQueryable<NFFAT> NFFAT
        {
            get
            {
                // The null test drives the lazy build: the first read enters the branch, later
                // reads skip it. Reading, assigning null, then reading again causes FindAll to run
                // twice in total.
                if (_NFFAT == null)
                {
                    // Keeps only rows whose CODCFOP equals the exact literal "5102". What is
                    // cached is the object FindAll returns, so changing this literal only affects
                    // queries built after the cache is empty again.
                    _NFFAT = Globals.DBSOLUSQueries.NFFATQuery.FindAll(nota => nota.CODCFOP.Equals("5102"));
                }
                return _NFFAT;
            }
            // The setter stores the given query as is, with no filtering or checks; later reads
            // return it unchanged, and assigning null makes the next read rebuild the default
            // query.
            set
            {
                _NFFAT = value;
            }
        }

        /// <summary>
        /// Cache for NFENTRADA, following the same null-means-unbuilt rule as _NFFAT but kept
        /// separately, so resetting one cache leaves the other untouched.
        /// </summary>
        private static IQueryable<NFENTRADA> _NFENTRADA;
        /// <summary>
        /// Lazily built query over entry invoices with the same life cycle as NFFAT: built on first
        /// read, reused afterwards, replaceable through the setter.
        /// </summary>
        public static IQueryable<NFENTRADA> NFENTRADA
        {
            get
            {
                if (_NFENTRADA == null)
                {
                    // Both conditions must hold: CODCFOP equal to "5102" and CODFORN equal to 2. A
                    // row with CODCFOP "5102" but CODFORN 3 is left out, as is a row with CODFORN
                    // 2 and any other CFOP.
                    _NFENTRADA = Globals.DBSOLUSQueries.NFENTRADAQuery.FindAll(nota => nota.CODCFOP.Equals("5102") && nota.CODFORN == 2);
                }
                return _NFENTRADA;
            }
            // Assigning here bypasses both filters above; the getter hands back exactly what was
            // set until it is set to null again.
            set
            {
                _NFENTRADA = value;
            }
        }

        /// <summary>
        /// Cache for the client query; null until the first read or after a reset through the
        /// setter.
        /// </summary>
        private static IQueryable<CDCLIENTES> _CDCLIENTES;
        /// <summary>
        /// Lazily built client query, same pattern as NFFAT and NFENTRADA: built once on first
        /// read, shared afterwards, replaceable through the setter.
        /// </summary>
        public static IQueryable<CDCLIENTES> CDCLIENTES
        {
            get
            {
                if (_CDCLIENTES == null)
                {
                    // Unlike the two invoice queries, this one starts from
                    // Globals.DBSOLUS.Tables.CDCLIENTES rather than Globals.DBSOLUSQueries. It
                    // keeps clients whose FANTASIA begins with "fe"; StartsWith without a
                    // comparison argument is case-sensitive when run in memory, while a database
                    // provider may apply its own collation, so whether "Fe" also matches depends
                    // on where the predicate is evaluated.
                    _CDCLIENTES = Globals.DBSOLUS.Tables.CDCLIENTES.FindAll(cliente => cliente.FANTASIA.StartsWith("fe"));
                }
                return _CDCLIENTES;
            }
            // Same replace-or-reset behaviour as the other two query setters; the stored value is
            // returned verbatim by later reads.
            set
            {
                _CDCLIENTES = value;
            }
        }

        /// <summary>
        /// Fills _R1001 with the single opening record of the block. The PK it assigns is the value
        /// R1990DAO writes into its own FK, and R1990DAO reads this list's size, so this Retrieve
        /// belongs before R1990DAO.Retrieve.
        /// </summary>
        public class R1001DAO : IRegistroDAO
        {
            /// <summary>
            /// Clears and then refills, so calling it twice in a row still leaves exactly one
            /// record in _R1001 rather than two.
            /// </summary>
            public void Retrieve()
            {
                try
                {
                    // Without this Clear, each run in the same process would append another
                    // opening record, and R1990DAO's line count would grow to 3, then 4, and so
                    // on.
                    _R1001.Clear();

                    // A freshly created struct has every member at its default: FK 0, PK 0 and
                    // IND_MOV 0 until the assignments below.
                    R1001 r951 = new R1001();

                    // PK 1 is the value R1990DAO uses as its FK, pairing the opening record with
                    // the closing one.
                    r951.PK = 1;
                    // IND_MOV is fixed at 1, the value the IND_MOV field comment gives for a block
                    // without data; FK is left at its default 0.
                    r951.IND_MOV = 1;

                    // R1001 is a struct, so Add stores a copy of r951; changing r951 after this
                    // line would not alter the element in the list.
                    _R1001.Add(r951);

                }
                catch (Exception caughtEx)
                {
                    // The exception is written through Globals.gravaLog before it leaves the
                    // method, so a failure here is both logged and seen by the caller.
                    Globals.gravaLog(caughtEx);
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve has an empty try block, so it neither clears nor adds to _R1010; the list holds
        /// after the call exactly what it held before. Its catch rethrows without calling
        /// Globals.gravaLog, unlike R1001DAO and R1990DAO.
        /// </summary>
        public class R1010DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1020 unchanged; any R1020 records present come from code that adds to
        /// the list directly.
        /// </summary>
        public class R1020DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1100 as it is; no R1100 record is built here.
        /// </summary>
        public class R1100DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve does not touch _R1101, so its contents persist across calls.
        /// </summary>
        public class R1101DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1102 unchanged.
        /// </summary>
        public class R1102DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1200 unchanged; no PIS adjustment records are produced here.
        /// </summary>
        public class R1200DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1210 unchanged.
        /// </summary>
        public class R1210DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1220 unchanged.
        /// </summary>
        public class R1220DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1300 unchanged.
        /// </summary>
        public class R1300DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1500 unchanged; its PIS counterpart R1100DAO behaves the same way.
        /// </summary>
        public class R1500DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1501 unchanged.
        /// </summary>
        public class R1501DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1502 unchanged.
        /// </summary>
        public class R1502DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1600 unchanged.
        /// </summary>
        public class R1600DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1610 unchanged.
        /// </summary>
        public class R1610DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1620 unchanged.
        /// </summary>
        public class R1620DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1700 unchanged.
        /// </summary>
        public class R1700DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1800 unchanged.
        /// </summary>
        public class R1800DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1809 unchanged.
        /// </summary>
        public class R1809DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Retrieve leaves _R1900 unchanged.
        /// </summary>
        public class R1900DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception caughtEx)
                {
                    throw caughtEx;
                }
            }
        }

        /// <summary>
        /// Builds the closing record of the block from what R1001DAO left in _R1001, so it must run
        /// after R1001DAO.Retrieve; run first, it counts an empty or stale list.
        /// </summary>
        public class R1990DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // Clearing keeps exactly one closing record per call, mirroring R1001DAO.
                    _R1990.Clear();

                    // Starts with FK, PK and QTD_LIN_1 all at 0 before the assignments below.
                    R1990 r991 = new R1990();

                    // PK 1, the same key R1001DAO gives its own record.
                    r991.PK = 1;
                    // FK 1 points at the R1001 record whose PK is 1, tying the close to the
                    // opening.
                    r991.FK = 1;
                    // Counts the records in _R1001 and adds one for this closing line itself.
                    // After R1001DAO.Retrieve the list holds one record, so 1 + 1 = 2; if this
                    // runs first on an empty list, 0 + 1 = 1. Records in the other Block 1 lists
                    // do not enter this sum.
                    r991.QTD_LIN_1 = _R1001.Count + 1;

                    // As with R1001DAO, Add stores a copy of the struct, so r991 and the list
                    // element are independent afterwards.
                    _R1990.Add(r991);
                }
                catch (Exception caughtEx)
                {
                    // Logged through Globals.gravaLog before the exception propagates to the
                    // caller.
                    Globals.gravaLog(caughtEx);
                    throw caughtEx;
                }
            }
        }

        //##############################################################################################################################################################################
        //##############################################################################################################################################################################
        //##############################################################################################################################################################################
        //REGISTROS
        public static List<R1001> _R1001 = new List<R1001>();

        /// <summary>
        /// Every list here is public, static and mutable, lives for the whole process, and can be
        /// changed by any code. Because the elements are structs, list[i].PK = 2 does not compile;
        /// a record has to be read out, changed, and written back with list[i] = record.
        /// </summary>
        public static List<R1010> _R1010 = new List<R1010>();
        /// <summary>
        /// Paired with R1020DAO, whose Retrieve adds nothing to it.
        /// </summary>
        public static List<R1020> _R1020 = new List<R1020>();

        /// <summary>
        /// Holds R1100 records; R1100DAO.Retrieve leaves it untouched.
        /// </summary>
        public static List<R1100> _R1100 = new List<R1100>();
        /// <summary>
        /// Holds R1101 records, one per detail entry if filled; no Retrieve here populates it.
        /// </summary>
        public static List<R1101> _R1101 = new List<R1101>();
        /// <summary>
        /// Holds R1102 records; nothing in this class adds to it.
        /// </summary>
        public static List<R1102> _R1102 = new List<R1102>();

        /// <summary>
        /// Holds R1200 records; R1200DAO leaves it as is.
        /// </summary>
        public static List<R1200> _R1200 = new List<R1200>();
        /// <summary>
        /// Holds R1210 records; R1210DAO leaves it as is.
        /// </summary>
        public static List<R1210> _R1210 = new List<R1210>();
        /// <summary>
        /// Holds R1220 records; R1220DAO leaves it as is.
        /// </summary>
        public static List<R1220> _R1220 = new List<R1220>();

        /// <summary>
        /// Holds R1300 records; R1300DAO leaves it as is.
        /// </summary>
        public static List<R1300> _R1300 = new List<R1300>();

        /// <summary>
        /// COFINS counterpart of _R1100, holding R1500 records; filled by no Retrieve here.
        /// </summary>
        public static List<R1500> _R1500 = new List<R1500>();
        /// <summary>
        /// COFINS counterpart of _R1101, holding R1501 records.
        /// </summary>
        public static List<R1501> _R1501 = new List<R1501>();
        /// <summary>
        /// COFINS counterpart of _R1102, holding R1502 records.
        /// </summary>
        public static List<R1502> _R1502 = new List<R1502>();

        /// <summary>
        /// COFINS counterpart of _R1200, holding R1600 records.
        /// </summary>
        public static List<R1600> _R1600 = new List<R1600>();
        /// <summary>
        /// COFINS counterpart of _R1210, holding R1610 records.
        /// </summary>
        public static List<R1610> _R1610 = new List<R1610>();
        /// <summary>
        /// COFINS counterpart of _R1220, holding R1620 records.
        /// </summary>
        public static List<R1620> _R1620 = new List<R1620>();

        /// <summary>
        /// COFINS counterpart of _R1300, holding R1700 records.
        /// </summary>
        public static List<R1700> _R1700 = new List<R1700>();

        /// <summary>
        /// Holds R1800 records; R1800DAO leaves it as is.
        /// </summary>
        public static List<R1800> _R1800 = new List<R1800>();
        /// <summary>
        /// Holds R1809 records; R1809DAO leaves it as is.
        /// </summary>
        public static List<R1809> _R1809 = new List<R1809>();

        /// <summary>
        /// Holds R1900 records; R1900DAO leaves it as is.
        /// </summary>
        public static List<R1900> _R1900 = new List<R1900>();

        /// <summary>
        /// Holds the closing record; R1990DAO clears it and adds one entry whose QTD_LIN_1 depends
        /// only on the size of _R1001.
        /// </summary>
        public static List<R1990> _R1990 = new List<R1990>();








        //#####################| 1001: ABERTURA DO BLOCO 1 |##################################################################
        public struct R1001
        {
            #region ATR
            /// <summary>
            /// Opening record of the block. REG has only a getter returning a constant, so no
            /// caller can change the code a record reports; LINHA names it first so it leads the
            /// line.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG          { get { return "1001"; } }             //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: ABERTURA DO BLOCO 1
            /// <summary>
            /// R1001DAO never assigns FK, so the record it builds keeps 0 here.
            /// </summary>
            public int FK              { get; set; }                          //FK a outro registro
            /// <summary>
            /// R1001DAO sets this to 1, and R1990DAO relies on that same value for its FK.
            /// </summary>
            public int PK              { get; set; }                          //PK deste registro
            /// <summary>
            /// Backing field for IND_MOV. As a struct member it starts at 0, which the IND_MOV
            /// comment reads as a block with data, so a record created without setting IND_MOV
            /// claims the block has data.
            /// </summary>
            private int _IND_MOV;
            /// <summary>
            /// Marked Numeric; R1001DAO stores 1 here.
            /// </summary>
            [RAttribute(FieldType.Numeric, 1, true)]
            public int IND_MOV 
            { 
                get 
                { 
                    return _IND_MOV; 
                } 
                // No range check: 5 or -1 is stored as given, so keeping the value to 0 or 1 is up
                // to the caller.
                set 
                {
                    _IND_MOV = value; 
                } 
            }       //0=BLOCO COM DADOS; 1=BLOCO SEM DADOS
            /// <summary>
            /// Builds this record's text line by handing ArquivoDigital the record and the names
            /// REG and IND_MOV, then returning its ToString. FK and PK are never named, so they
            /// never appear in the line. Each read creates a new ArquivoDigital; nothing is cached
            /// between reads.
            /// </summary>
            public string LINHA
            {
                get
                {
                    // The record itself is passed in so the names added below can be looked up on
                    // it. Names are plain strings, so renaming a property without editing the
                    // matching string is not caught when compiling.
                    ArquivoDigital arquivo = new ArquivoDigital(this);
                    arquivo.Add("REG");
                    arquivo.Add("IND_MOV");
                    // The result is whatever ArquivoDigital.ToString produces from the names added
                    // above.
                    return arquivo.ToString();
                }
            }
            #endregion
        }

        //##################| 1010: OPERAÇÕES EXERCIDAS POR MEIO DE PERMISSIVOS LEGAIS |##################################################################
        public struct R1010 {
                              #region ATR

                              /// <summary>
                              /// Record with six data fields after REG: strings for NUM_PROC,
                              /// ID_SEC_JUD and DESC_DEC_JUD, ints for ID_VARA and IND_NAT_ACAO,
                              /// and a nullable DateTime for DT_SEND_JUD. No Retrieve in this class
                              /// creates one, so its values come only from code that sets them
                              /// directly.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1010"; } }             //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: OPERAÇÕES EXERCIDAS POR MEIO DE PERMISSIVOS LEGAIS
                              /// <summary>
                              /// Neither FK nor PK is assigned anywhere in this class; both stay 0
                              /// on a default instance.
                              /// </summary>
                              public int FK { get; set; }                          //FK a outro registro
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// String members of a struct start as null, not as an empty string,
                              /// so an unset NUM_PROC is null when LINHA names it.
                              /// </summary>
                              private string _NUM_PROC;
                              /// <summary>
                              /// Same attribute arguments as NUM_PROC in R1020 and R1809.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 20, false)]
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
                              /// Also null until set; its attribute passes -1 where most string
                              /// fields here pass a positive number.
                              /// </summary>
                              private string _ID_SEC_JUD;
                              [RAttribute(FieldType.Alphanumeric, -1, false)]
                              public string ID_SEC_JUD
                              {
                                  get
                                  {
                                      return _ID_SEC_JUD;
                                  }
                                  set
                                  {
                                      _ID_SEC_JUD = value;
                                  }
                              }
                              /// <summary>
                              /// Declared int, so an unset ID_VARA is 0 rather than absent; this
                              /// type has no way to express a missing value.
                              /// </summary>
                              private int _ID_VARA;
                              [RAttribute(FieldType.Alphanumeric, 2, false)]
                              public int ID_VARA
                              {
                                  get
                                  {
                                      return _ID_VARA;
                                  }
                                  set
                                  {
                                      // No validation on assignment; any int, including negatives,
                                      // is stored.
                                      _ID_VARA = value;
                                  }
                              }
                              /// <summary>
                              /// Int, defaulting to 0; same declaration and attribute as
                              /// IND_NAT_ACAO in R1020.
                              /// </summary>
                              private int _IND_NAT_ACAO;
                              [RAttribute(FieldType.Alphanumeric, 2, true)]
                              public int IND_NAT_ACAO
                              {
                                  get
                                  {
                                      return _IND_NAT_ACAO;
                                  }
                                  set
                                  {
                                      _IND_NAT_ACAO = value;
                                  }
                              }
                              /// <summary>
                              /// Null until set, like the other strings in this record.
                              /// </summary>
                              private string _DESC_DEC_JUD;
                              [RAttribute(FieldType.Alphanumeric, 100, false)]
                              public string DESC_DEC_JUD
                              {
                                  get
                                  {
                                      return _DESC_DEC_JUD;
                                  }
                                  set
                                  {
                                      _DESC_DEC_JUD = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable date: null stands for no date, which a plain DateTime
                              /// member could not express. Reading DT_SEND_JUD.Value while it is
                              /// null throws InvalidOperationException.
                              /// </summary>
                              private DateTime? _DT_SEND_JUD;
                              [RAttribute(FieldType.Numeric, 8, true)]
                              public DateTime? DT_SEND_JUD
                              {
                                  get
                                  {
                                      return _DT_SEND_JUD;
                                  }
                                  set
                                  {
                                      _DT_SEND_JUD = value;
                                  }
                              }
                              /// <summary>
                              /// Names REG and all six data fields in declaration order; FK and PK
                              /// stay out. A property that exists but is not named here never
                              /// reaches the line, so new fields need a matching Add.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("NUM_PROC");
                                      arquivo.Add("ID_SEC_JUD");
                                      arquivo.Add("ID_VARA");
                                      arquivo.Add("IND_NAT_ACAO");
                                      arquivo.Add("DESC_DEC_JUD");
                                      arquivo.Add("DT_SEND_JUD");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //#####################| 1020: ID. DE NOT. FISCAIS REF. OPER. C/ PERMISSIVOS LEGAIS |#################################################
        public struct R1020 {
                              #region ATR

                              /// <summary>
                              /// Record with three data fields after REG: the process number as a
                              /// string, an int indicator and a non-nullable date.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1020"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: ID. DE NOT. FISCAIS REF. OPER. C/ PERMISSIVOS LEGAIS
                              public int FK { get; set; }                          //FK ao R0200
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Null until set; string members of a struct do not default to an
                              /// empty string.
                              /// </summary>
                              private string _NUM_PROC;
                              [RAttribute(FieldType.Alphanumeric, 20, false)]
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
                              /// Int, 0 on a default instance; the setter accepts any int.
                              /// </summary>
                              private int _IND_NAT_ACAO;
                              [RAttribute(FieldType.Alphanumeric, 2, true)]
                              public int IND_NAT_ACAO
                              {
                                  get
                                  {
                                      return _IND_NAT_ACAO;
                                  }
                                  set
                                  {
                                      _IND_NAT_ACAO = value;
                                  }
                              }
                              /// <summary>
                              /// Plain DateTime, so an unset value is DateTime.MinValue rather than
                              /// a missing date; compare DT_SEND_JUD in R1010, which is nullable
                              /// and can be left empty.
                              /// </summary>
                              private DateTime _DT_DEC_ADM;
                              [RAttribute(FieldType.Numeric, 8, true)]
                              public DateTime DT_DEC_ADM
                              {
                                  get
                                  {
                                      return _DT_DEC_ADM;
                                  }
                                  set
                                  {
                                      _DT_DEC_ADM = value;
                                  }
                              }
                              /// <summary>
                              /// Names REG plus the three data fields; FK and PK are left out, as
                              /// in every LINHA in this class.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("NUM_PROC");
                                      arquivo.Add("IND_NAT_ACAO");
                                      arquivo.Add("DT_DEC_ADM");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //####################| 1100: RESSARCIMENTO DE CRÉDITOS DE PIS/PASEP APURADOS EM OPER. DESC. PIS/PASEP, SUJ. A REGISTRO ANALÍTICO |##################################################################
        public struct R1100 {
                              #region ATR

                              /// <summary>
                              /// Record with 17 data fields after REG. Plain decimals are always
                              /// present and start at 0, while nullable decimals start as null, so
                              /// which values can be left empty is fixed by the declared type; none
                              /// of the setters check anything.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1100"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: RESSARCIMENTO DE CRÉDITOS DE PIS/PASEP APURADOS EM OPER. DESC. PIS/PASEP, SUJ. A REGISTRO ANALÍTICO
                              /// <summary>
                              /// Not assigned anywhere in this class; 0 on a default instance.
                              /// </summary>
                              public int FK { get; set; }                          //FK ao registro pai
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Plain DateTime, DateTime.MinValue until set.
                              /// </summary>
                              private DateTime _PER_APU_CRED;
                              [RAttribute(FieldType.Numeric, 6, false)]
                              public DateTime PER_APU_CRED
                              {
                                  get
                                  {
                                      return _PER_APU_CRED;
                                  }
                                  set
                                  {
                                      _PER_APU_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _ORIG_CRED;
                              [RAttribute(FieldType.Numeric, 2, true)]
                              public int ORIG_CRED
                              {
                                  get
                                  {
                                      return _ORIG_CRED;
                                  }
                                  set
                                  {
                                      _ORIG_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Kept as a string even though the attribute says Numeric, so digits
                              /// are stored exactly as the caller gives them, leading zeros
                              /// included.
                              /// </summary>
                              private string _CNPJ_SUC;
                              [RAttribute(FieldType.Numeric, 14, true)]
                              public string CNPJ_SUC
                              {
                                  get
                                  {
                                      return _CNPJ_SUC;
                                  }
                                  set
                                  {
                                      _CNPJ_SUC = value;
                                  }
                              }
                              /// <summary>
                              /// Int, 0 by default; no range check on assignment.
                              /// </summary>
                              private int _COD_CRED;
                              [RAttribute(FieldType.Numeric, 3, true)]
                              public int COD_CRED
                              {
                                  get
                                  {
                                      return _COD_CRED;
                                  }
                                  set
                                  {
                                      _COD_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CRED_APU;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CRED_APU
                              {
                                  get
                                  {
                                      return _VL_CRED_APU;
                                  }
                                  set
                                  {
                                      _VL_CRED_APU = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable: null when not given, distinct from an explicit 0.
                              /// </summary>
                              private decimal? _VL_CRED_EXT_APU;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_EXT_APU
                              {
                                  get
                                  {
                                      return _VL_CRED_EXT_APU;
                                  }
                                  set
                                  {
                                      _VL_CRED_EXT_APU = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set; nothing here computes it from the
                              /// other amounts, so the caller supplies it.
                              /// </summary>
                              private decimal _VL_TOT_CRED_APU;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_TOT_CRED_APU
                              {
                                  get
                                  {
                                      return _VL_TOT_CRED_APU;
                                  }
                                  set
                                  {
                                      _VL_TOT_CRED_APU = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CRED_DESC_PA_ANT;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CRED_DESC_PA_ANT
                              {
                                  get
                                  {
                                      return _VL_CRED_DESC_PA_ANT;
                                  }
                                  set
                                  {
                                      _VL_CRED_DESC_PA_ANT = value;
                                  }
                              }
                              private decimal? _VL_CRED_PER_PA_ANT;
                              public decimal? VL_CRED_PER_PA_ANT
                              {
                                  get
                                  {
                                      return _VL_CRED_PER_PA_ANT;
                                  }
                                  set
                                  {
                                      _VL_CRED_PER_PA_ANT = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_DCOMP_PA_ANT;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_DCOMP_PA_ANT
                              {
                                  get
                                  {
                                      return _VL_CRED_DCOMP_PA_ANT;
                                  }
                                  set
                                  {
                                      _VL_CRED_DCOMP_PA_ANT = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set; like the other totals, not derived by
                              /// any code in this record.
                              /// </summary>
                              private decimal _SD_CRED_DISP_EFD;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal SD_CRED_DISP_EFD
                              {
                                  get
                                  {
                                      return _SD_CRED_DISP_EFD;
                                  }
                                  set
                                  {
                                      _SD_CRED_DISP_EFD = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_DESC_EFD;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_DESC_EFD
                              {
                                  get
                                  {
                                      return _VL_CRED_DESC_EFD;
                                  }
                                  set
                                  {
                                      _VL_CRED_DESC_EFD = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_PER_EFD;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_PER_EFD
                              {
                                  get
                                  {
                                      return _VL_CRED_PER_EFD;
                                  }
                                  set
                                  {
                                      _VL_CRED_PER_EFD = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_DCOMP_EFD;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_DCOMP_EFD
                              {
                                  get
                                  {
                                      return _VL_CRED_DCOMP_EFD;
                                  }
                                  set
                                  {
                                      _VL_CRED_DCOMP_EFD = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_TRANS;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_TRANS
                              {
                                  get
                                  {
                                      return _VL_CRED_TRANS;
                                  }
                                  set
                                  {
                                      _VL_CRED_TRANS = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_OUT;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_OUT
                              {
                                  get
                                  {
                                      return _VL_CRED_OUT;
                                  }
                                  set
                                  {
                                      _VL_CRED_OUT = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal here, whereas SLD_CRED_FIM in R1500 is nullable, so
                              /// code shared between the two records has to handle null only on the
                              /// COFINS side.
                              /// </summary>
                              private decimal _SLD_CRED_FIM;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal SLD_CRED_FIM
                              {
                                  get
                                  {
                                      return _SLD_CRED_FIM;
                                  }
                                  set
                                  {
                                      _SLD_CRED_FIM = value;
                                  }
                              }
                              /// <summary>
                              /// Names REG and all 17 data fields in declaration order; R1500.LINHA
                              /// uses the same names in the same order. FK and PK stay out of the
                              /// line.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("PER_APU_CRED");
                                      arquivo.Add("ORIG_CRED");
                                      arquivo.Add("CNPJ_SUC");
                                      arquivo.Add("COD_CRED");
                                      arquivo.Add("VL_CRED_APU");
                                      arquivo.Add("VL_CRED_EXT_APU");
                                      arquivo.Add("VL_TOT_CRED_APU");
                                      arquivo.Add("VL_CRED_DESC_PA_ANT");
                                      arquivo.Add("VL_CRED_PER_PA_ANT");
                                      arquivo.Add("VL_CRED_DCOMP_PA_ANT");
                                      arquivo.Add("SD_CRED_DISP_EFD");
                                      arquivo.Add("VL_CRED_DESC_EFD");
                                      arquivo.Add("VL_CRED_PER_EFD");
                                      arquivo.Add("VL_CRED_DCOMP_EFD");
                                      arquivo.Add("VL_CRED_TRANS");
                                      arquivo.Add("VL_CRED_OUT");
                                      arquivo.Add("SLD_CRED_FIM");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //###########| 1101: DETALHAMENTO EXPORT. ORIGINADAS OPER. C/ DESCONTO DE PIS/PASEP - REGISTRO ANALÍTICO |################################################
        public struct R1101 {
                              #region ATR

                              /// <summary>
                              /// Detail record with 21 data fields after REG, mixing strings, ints,
                              /// nullable ints, decimals and dates. R1501 follows the same Add
                              /// order with COFINS fields in place of the PIS ones.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1101"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: DETALHAMENTO EXPORT. ORIGINADAS OPER. C/ DESCONTO DE PIS/PASEP - REGISTRO ANALÍTICO
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK a outro registro
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _COD_PART;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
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
                              /// <summary>
                              /// String here; the same position in R1501 is declared int?.
                              /// </summary>
                              private string _COD_ITEM;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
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
                              /// <summary>
                              /// String, null until set.
                              /// </summary>
                              private string _COD_MOD;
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
                              /// <summary>
                              /// String, null until set.
                              /// </summary>
                              private string _SER;
                              [RAttribute(FieldType.Alphanumeric, 4, false)]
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
                              /// <summary>
                              /// String, null until set.
                              /// </summary>
                              private string _SUB_SER;
                              [RAttribute(FieldType.Alphanumeric, 3, false)]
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
                              /// <summary>
                              /// Nullable int: null when no number is given, distinct from 0.
                              /// </summary>
                              private int? _NUM_DOC;
                              [RAttribute(FieldType.Numeric, 9, false)]
                              public int? NUM_DOC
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
                              /// <summary>
                              /// Plain DateTime, DateTime.MinValue until set; there is no empty
                              /// state.
                              /// </summary>
                              private DateTime _DT_OPER;
                              [RAttribute(FieldType.Numeric, 8, true)]
                              public DateTime DT_OPER
                              {
                                  get
                                  {
                                      return _DT_OPER;
                                  }
                                  set
                                  {
                                      _DT_OPER = value;
                                  }
                              }
                              /// <summary>
                              /// Stored as a string, so the key keeps every digit as given,
                              /// including leading zeros an int or long would drop.
                              /// </summary>
                              private string _CHV_NFE;
                              [RAttribute(FieldType.Numeric, 44, true)]
                              public string CHV_NFE
                              {
                                  get
                                  {
                                      return _CHV_NFE;
                                  }
                                  set
                                  {
                                      _CHV_NFE = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_OPER;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_OPER
                              {
                                  get
                                  {
                                      return _VL_OPER;
                                  }
                                  set
                                  {
                                      _VL_OPER = value;
                                  }
                              }
                              /// <summary>
                              /// Int, so a code is kept as a number without leading zeros; 0 on a
                              /// default instance.
                              /// </summary>
                              private int _CFOP;
                              [RAttribute(FieldType.Numeric, 4, true)]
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
                              /// <summary>
                              /// Int despite the Alphanumeric attribute; 1 and 01 are the same int
                              /// value, so any padding has to come from formatting.
                              /// </summary>
                              private int _NAT_BC_CRED;
                              [RAttribute(FieldType.Alphanumeric, 2, true)]
                              public int NAT_BC_CRED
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
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _IND_ORIG_CRED;
                              [RAttribute(FieldType.Alphanumeric, 1, true)]
                              public int IND_ORIG_CRED
                              {
                                  get
                                  {
                                      return _IND_ORIG_CRED;
                                  }
                                  set
                                  {
                                      _IND_ORIG_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _CST_PIS;
                              [RAttribute(FieldType.Numeric, 2, true)]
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
                              /// <summary>
                              /// Plain decimal; its attribute passes 3 as the last argument where
                              /// the money amounts pass 2.
                              /// </summary>
                              private decimal _VL_BC_PIS;
                              [RAttribute(FieldType.Numeric, -1, false, 3)]
                              public decimal VL_BC_PIS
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
                              /// Plain decimal; its attribute passes 4 as the last argument.
                              /// </summary>
                              private decimal _ALIQ_PIS;
                              [RAttribute(FieldType.Numeric, -1, false, 4)]
                              public decimal ALIQ_PIS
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
                              /// Plain decimal, 0 until set; not calculated from base and rate by
                              /// this record.
                              /// </summary>
                              private decimal _VL_PIS;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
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
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _COD_CTA;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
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
                              /// Null until set.
                              /// </summary>
                              private string _COD_CCUS;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
                              public string COD_CCUS
                              {
                                  get
                                  {
                                      return _COD_CCUS;
                                  }
                                  set
                                  {
                                      _COD_CCUS = value;
                                  }
                              }
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _DESC_COMPL;
                              [RAttribute(FieldType.Alphanumeric, -1, false)]
                              public string DESC_COMPL
                              {
                                  get
                                  {
                                      return _DESC_COMPL;
                                  }
                                  set
                                  {
                                      _DESC_COMPL = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable date, null until set.
                              /// </summary>
                              private DateTime? _PER_ESCRIT;
                              [RAttribute(FieldType.Numeric, 6, true)]
                              public DateTime? PER_ESCRIT
                              {
                                  get
                                  {
                                      return _PER_ESCRIT;
                                  }
                                  set
                                  {
                                      _PER_ESCRIT = value;
                                  }
                              }
                              /// <summary>
                              /// Stored as a string, so leading zeros are kept as given.
                              /// </summary>
                              private string _CNPJ;
                              [RAttribute(FieldType.Numeric, 14, true)]
                              public string CNPJ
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
                              /// <summary>
                              /// Names REG and all 21 data fields in declaration order; FK and PK
                              /// are not named and never appear in the line.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("COD_PART");
                                      arquivo.Add("COD_ITEM");
                                      arquivo.Add("COD_MOD");
                                      arquivo.Add("SER");
                                      arquivo.Add("SUB_SER");
                                      arquivo.Add("NUM_DOC");
                                      arquivo.Add("DT_OPER");
                                      arquivo.Add("CHV_NFE");
                                      arquivo.Add("VL_OPER");
                                      arquivo.Add("CFOP");
                                      arquivo.Add("NAT_BC_CRED");
                                      arquivo.Add("IND_ORIG_CRED");
                                      arquivo.Add("CST_PIS");
                                      arquivo.Add("VL_BC_PIS");
                                      arquivo.Add("ALIQ_PIS");
                                      arquivo.Add("VL_PIS");
                                      arquivo.Add("COD_CTA");
                                      arquivo.Add("COD_CCUS");
                                      arquivo.Add("DESC_COMPL");
                                      arquivo.Add("PER_ESCRIT");
                                      arquivo.Add("CNPJ");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //###################| 1102: AJUSTE ANALÍT. DO DETALHAMENTO EXPORT. OPER. C/ DESCONTO DE PIS/PASEP – REGISTRO ANALÍTICO |####################################
        public struct R1102 {
                #region ATR
                /// <summary>
                /// Record with three nullable decimal fields after REG, so a default instance has
                /// all three null.
                /// </summary>
                [RAttribute(FieldType.Alphanumeric, 4, true)]
                public string REG { get { return "1102"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: AJUSTE ANALÍT. DO DETALHAMENTO EXPORT. OPER. C/ DESCONTO DE PIS/PASEP – REGISTRO ANALÍTICO
                /// <summary>
                /// Not assigned in this class; 0 by default.
                /// </summary>
                public int FK { get; set; }                        //FK ao registro pai
                public int PK { get; set; }                        //PK deste registro
                /// <summary>
                /// Nullable, null until set.
                /// </summary>
                private decimal? _VL_CRED_PIS_TRIB_MI;
                [RAttribute(FieldType.Numeric, -1, false, 2)]
                public decimal? VL_CRED_PIS_TRIB_MI
                {
                    get
                    {
                        return _VL_CRED_PIS_TRIB_MI;
                    }
                    set
                    {
                        _VL_CRED_PIS_TRIB_MI = value;
                    }
                }
                /// <summary>
                /// Nullable, null until set.
                /// </summary>
                private decimal? _VL_CRED_PIS_NT_MI;
                [RAttribute(FieldType.Numeric, -1, false, 2)]
                public decimal? VL_CRED_PIS_NT_MI
                {
                    get
                    {
                        return _VL_CRED_PIS_NT_MI;
                    }
                    set
                    {
                        _VL_CRED_PIS_NT_MI = value;
                    }
                }
                /// <summary>
                /// Nullable, null until set.
                /// </summary>
                private decimal? _VL_CRED_PIS_EXP;
                [RAttribute(FieldType.Numeric, -1, false, 2)]
                public decimal? VL_CRED_PIS_EXP
                {
                    get
                    {
                        return _VL_CRED_PIS_EXP;
                    }
                    set
                    {
                        _VL_CRED_PIS_EXP = value;
                    }
                }
                /// <summary>
                /// Names REG and the three amounts; same shape as R1502.LINHA with COFINS in place
                /// of PIS.
                /// </summary>
                public string LINHA
                {
                    get
                    {
                        ArquivoDigital arquivo = new ArquivoDigital(this);
                        arquivo.Add("REG");
                        arquivo.Add("VL_CRED_PIS_TRIB_MI");
                        arquivo.Add("VL_CRED_PIS_NT_MI");
                        arquivo.Add("VL_CRED_PIS_EXP");
                        return arquivo.ToString();
                    }
                }
                #endregion
        }

        //######################| 1200: AJUSTES DA CONTRIBUIÇÃO PARA O PIS/PASEP DO PERÍODO DE APURAÇÃO SUJEITA A REGISTRO ANALÍTICO |####################################
        public struct R1200 {
                              #region ATR

                              /// <summary>
                              /// Record with ten data fields after REG: a period date, an int code,
                              /// five plain decimals, two nullable decimals and a nullable date.
                              /// R1600 has the same layout with VL_CRED_COFINS_DESC in place of
                              /// VL_CRED_PIS_DESC.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1200"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: AJUSTES DA CONTRIBUIÇÃO PARA O PIS/PASEP DO PERÍODO DE APURAÇÃO SUJEITA A REGISTRO ANALÍTICO
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK ao registro pai
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Plain DateTime, DateTime.MinValue until set.
                              /// </summary>
                              private DateTime _PER_APUR_ANT;
                              [RAttribute(FieldType.Numeric, 6, true)]
                              public DateTime PER_APUR_ANT
                              {
                                  get
                                  {
                                      return _PER_APUR_ANT;
                                  }
                                  set
                                  {
                                      _PER_APUR_ANT = value;
                                  }
                              }
                              /// <summary>
                              /// Int despite the Alphanumeric attribute; 0 by default.
                              /// </summary>
                              private int _NAT_CONT_REC;
                              [RAttribute(FieldType.Alphanumeric, 2, false)]
                              public int NAT_CONT_REC
                              {
                                  get
                                  {
                                      return _NAT_CONT_REC;
                                  }
                                  set
                                  {
                                      _NAT_CONT_REC = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CONT_APUR;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CONT_APUR
                              {
                                  get
                                  {
                                      return _VL_CONT_APUR;
                                  }
                                  set
                                  {
                                      _VL_CONT_APUR = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CRED_PIS_DESC;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CRED_PIS_DESC
                              {
                                  get
                                  {
                                      return _VL_CRED_PIS_DESC;
                                  }
                                  set
                                  {
                                      _VL_CRED_PIS_DESC = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set; no code here derives it from the other
                              /// amounts.
                              /// </summary>
                              private decimal _VL_CONT_DEV;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CONT_DEV
                              {
                                  get
                                  {
                                      return _VL_CONT_DEV;
                                  }
                                  set
                                  {
                                      _VL_CONT_DEV = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_OUT_DED;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_OUT_DED
                              {
                                  get
                                  {
                                      return _VL_OUT_DED;
                                  }
                                  set
                                  {
                                      _VL_OUT_DED = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CONT_EXT;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CONT_EXT
                              {
                                  get
                                  {
                                      return _VL_CONT_EXT;
                                  }
                                  set
                                  {
                                      _VL_CONT_EXT = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_MUL;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_MUL
                              {
                                  get
                                  {
                                      return _VL_MUL;
                                  }
                                  set
                                  {
                                      _VL_MUL = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_JUR;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_JUR
                              {
                                  get
                                  {
                                      return _VL_JUR;
                                  }
                                  set
                                  {
                                      _VL_JUR = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable date, null until set; DateTime? lets the line carry no
                              /// date at all.
                              /// </summary>
                              private DateTime? _DT_RECOL;
                              [RAttribute(FieldType.Numeric, 8, true)]
                              public DateTime? DT_RECOL
                              {
                                  get
                                  {
                                      return _DT_RECOL;
                                  }
                                  set
                                  {
                                      _DT_RECOL = value;
                                  }
                              }
                              /// <summary>
                              /// Names REG and all ten data fields in declaration order; FK and PK
                              /// stay out.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("PER_APUR_ANT");
                                      arquivo.Add("NAT_CONT_REC");
                                      arquivo.Add("VL_CONT_APUR");
                                      arquivo.Add("VL_CRED_PIS_DESC");
                                      arquivo.Add("VL_CONT_DEV");
                                      arquivo.Add("VL_OUT_DED");
                                      arquivo.Add("VL_CONT_EXT");
                                      arquivo.Add("VL_MUL");
                                      arquivo.Add("VL_JUR");
                                      arquivo.Add("DT_RECOL");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //##################| 1210: PAG. DA CONTRIB. PARA O PIS/PASEP NO PERÍODO DE APURAÇÃO SUJEITA A REGISTRO ANALÍTICO (01/04/2012) |##################################################################
        public struct R1210 {
                              #region ATR

                              /// <summary>
                              /// Record with ten data fields after REG; R1610 has the same layout
                              /// with COFINS fields in place of the PIS ones.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1210"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: PAG. DA CONTRIB. PARA O PIS/PASEP NO PERÍODO DE APURAÇÃO SUJEITA A REGISTRO ANALÍTICO (01/04/2012)
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK ao registro pai
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// String, so leading zeros are kept as given.
                              /// </summary>
                              private string _CNPJ;
                              [RAttribute(FieldType.Numeric, 14, true)]
                              public string CNPJ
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
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _CST_PIS;
                              [RAttribute(FieldType.Numeric, 2, true)]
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
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _COD_PART;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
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
                              /// <summary>
                              /// Plain DateTime, DateTime.MinValue until set.
                              /// </summary>
                              private DateTime _DT_OPER;
                              [RAttribute(FieldType.Numeric, 8, true)]
                              public DateTime DT_OPER
                              {
                                  get
                                  {
                                      return _DT_OPER;
                                  }
                                  set
                                  {
                                      _DT_OPER = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_OPER;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_OPER
                              {
                                  get
                                  {
                                      return _VL_OPER;
                                  }
                                  set
                                  {
                                      _VL_OPER = value;
                                  }
                              }
                              /// <summary>
                              /// Last attribute argument 3, matching VL_BC_PIS in R1101.
                              /// </summary>
                              private decimal _VL_BC_PIS;
                              [RAttribute(FieldType.Numeric, -1, false, 3)]
                              public decimal VL_BC_PIS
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
                              /// Last attribute argument 4, matching ALIQ_PIS in R1101.
                              /// </summary>
                              private decimal _ALIQ_PIS;
                              [RAttribute(FieldType.Numeric, -1, false, 4)]
                              public decimal ALIQ_PIS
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
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_PIS;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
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
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _COD_CTA;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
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
                              /// Null until set.
                              /// </summary>
                              private string _DESC_COMPL;
                              [RAttribute(FieldType.Alphanumeric, -1, false)]
                              public string DESC_COMPL
                              {
                                  get
                                  {
                                      return _DESC_COMPL;
                                  }
                                  set
                                  {
                                      _DESC_COMPL = value;
                                  }
                              }
                              /// <summary>
                              /// Names REG and all ten data fields in declaration order; FK and PK
                              /// stay out.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("CNPJ");
                                      arquivo.Add("CST_PIS");
                                      arquivo.Add("COD_PART");
                                      arquivo.Add("DT_OPER");
                                      arquivo.Add("VL_OPER");
                                      arquivo.Add("VL_BC_PIS");
                                      arquivo.Add("ALIQ_PIS");
                                      arquivo.Add("VL_PIS");
                                      arquivo.Add("COD_CTA");
                                      arquivo.Add("DESC_COMPL");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //###########| 1220: DET. DE BASES PARA CÁLC. DO CRÉD. VINCULADO À R. OBRIGATÓRIA E PROPORCIONAL - REGIME CAIXA (DESC. PIS) |################################################
        public struct R1220 {
                              #region ATR

                              /// <summary>
                              /// Record with four data fields after REG; R1620 uses the same names
                              /// and types.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1220"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: DET. DE BASES PARA CÁLC. DO CRÉD. VINCULADO À R. OBRIGATÓRIA E PROPORCIONAL - REGIME CAIXA (DESC. PIS)
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK ao registro pai
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Plain DateTime, DateTime.MinValue until set.
                              /// </summary>
                              private DateTime _PER_APU_CRED;
                              [RAttribute(FieldType.Numeric, 6, false)]
                              public DateTime PER_APU_CRED
                              {
                                  get
                                  {
                                      return _PER_APU_CRED;
                                  }
                                  set
                                  {
                                      _PER_APU_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _ORIG_CRED;
                              [RAttribute(FieldType.Numeric, 2, true)]
                              public int ORIG_CRED
                              {
                                  get
                                  {
                                      return _ORIG_CRED;
                                  }
                                  set
                                  {
                                      _ORIG_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _COD_CRED;
                              [RAttribute(FieldType.Numeric, 3, true)]
                              public int COD_CRED
                              {
                                  get
                                  {
                                      return _COD_CRED;
                                  }
                                  set
                                  {
                                      _COD_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CRED;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CRED
                              {
                                  get
                                  {
                                      return _VL_CRED;
                                  }
                                  set
                                  {
                                      _VL_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Names REG and the four data fields in declaration order.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("PER_APU_CRED");
                                      arquivo.Add("ORIG_CRED");
                                      arquivo.Add("COD_CRED");
                                      arquivo.Add("VL_CRED");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //###################| 1300: RETENÇÕES NA FONTE – PIS/PASEP |#################################################################
        public struct R1300 {
                #region ATR
                
                /// <summary>
                /// Record with seven data fields after REG: an int indicator, a period date and
                /// five plain decimals. R1700 uses the same names in the same order.
                /// </summary>
                [RAttribute(FieldType.Alphanumeric, 4, true)]
                public string REG { get { return "1300"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: RETENÇÕES NA FONTE – PIS/PASEP 
                /// <summary>
                /// Not assigned in this class; 0 by default.
                /// </summary>
                public int FK { get; set; }                        //FK ao registro pai
                public int PK { get; set; }                        //PK deste registro
                /// <summary>
                /// Int, 0 by default.
                /// </summary>
                private int _IND_NAT_RET;
                [RAttribute(FieldType.Numeric, 2, true)]
                public int IND_NAT_RET
                {
                    get
                    {
                        return _IND_NAT_RET;
                    }
                    set
                    {
                        _IND_NAT_RET = value;
                    }
                }
                /// <summary>
                /// Plain DateTime, DateTime.MinValue until set.
                /// </summary>
                private DateTime _PR_REC_RET;
                [RAttribute(FieldType.Numeric, 6, false)]
                public DateTime PR_REC_RET
                {
                    get
                    {
                        return _PR_REC_RET;
                    }
                    set
                    {
                        _PR_REC_RET = value;
                    }
                }
                /// <summary>
                /// Plain decimal, 0 until set.
                /// </summary>
                private decimal _VL_RET_APU;
                [RAttribute(FieldType.Numeric, -1, false, 2)]
                public decimal VL_RET_APU
                {
                    get
                    {
                        return _VL_RET_APU;
                    }
                    set
                    {
                        _VL_RET_APU = value;
                    }
                }
                /// <summary>
                /// Plain decimal, 0 until set.
                /// </summary>
                private decimal _VL_RET_DED;
                [RAttribute(FieldType.Numeric, -1, false, 2)]
                public decimal VL_RET_DED
                {
                    get
                    {
                        return _VL_RET_DED;
                    }
                    set
                    {
                        _VL_RET_DED = value;
                    }
                }
                /// <summary>
                /// Plain decimal, 0 until set.
                /// </summary>
                private decimal _VL_RET_PER;
                [RAttribute(FieldType.Numeric, -1, false, 2)]
                public decimal VL_RET_PER
                {
                    get
                    {
                        return _VL_RET_PER;
                    }
                    set
                    {
                        _VL_RET_PER = value;
                    }
                }
                /// <summary>
                /// Plain decimal, 0 until set.
                /// </summary>
                private decimal _VL_RET_DCOMP;
                [RAttribute(FieldType.Numeric, -1, false, 2)]
                public decimal VL_RET_DCOMP
                {
                    get
                    {
                        return _VL_RET_DCOMP;
                    }
                    set
                    {
                        _VL_RET_DCOMP = value;
                    }
                }
                /// <summary>
                /// Plain decimal, 0 until set; no code here derives it from the amounts above.
                /// </summary>
                private decimal _SLD_RET;
                [RAttribute(FieldType.Numeric, -1, false, 2)]
                public decimal SLD_RET
                {
                    get
                    {
                        return _SLD_RET;
                    }
                    set
                    {
                        _SLD_RET = value;
                    }
                }
                /// <summary>
                /// Names REG and the seven data fields in declaration order; FK and PK stay out.
                /// </summary>
                public string LINHA
                {
                    get
                    {
                        ArquivoDigital arquivo = new ArquivoDigital(this);
                        arquivo.Add("REG");
                        arquivo.Add("IND_NAT_RET");
                        arquivo.Add("PR_REC_RET");
                        arquivo.Add("VL_RET_APU");
                        arquivo.Add("VL_RET_DED");
                        arquivo.Add("VL_RET_PER");
                        arquivo.Add("VL_RET_DCOMP");
                        arquivo.Add("SLD_RET");
                        return arquivo.ToString();
                    }
                }
                #endregion
        }

        //#################| 1500: RESSARCIMENTO DE CRÉDITOS DE COFINS APURADOS EM OPER. DESC. COFINS, SUJ. A REGISTRO ANALÍTICO |###################################
        public struct R1500 {
                              #region ATR

                              /// <summary>
                              /// COFINS record with the same 17 data fields, in the same order, as
                              /// R1100; unlike R1100, SLD_CRED_FIM here is nullable.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1500"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: RESSARCIMENTO DE CRÉDITOS DE COFINS APURADOS EM OPER. DESC. COFINS, SUJ. A REGISTRO ANALÍTICO
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK ao registro pai
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Plain DateTime, DateTime.MinValue until set.
                              /// </summary>
                              private DateTime _PER_APU_CRED;
                              [RAttribute(FieldType.Numeric, 6, false)]
                              public DateTime PER_APU_CRED
                              {
                                  get
                                  {
                                      return _PER_APU_CRED;
                                  }
                                  set
                                  {
                                      _PER_APU_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _ORIG_CRED;
                              [RAttribute(FieldType.Numeric, 2, true)]
                              public int ORIG_CRED
                              {
                                  get
                                  {
                                      return _ORIG_CRED;
                                  }
                                  set
                                  {
                                      _ORIG_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// String, so leading zeros are kept as given.
                              /// </summary>
                              private string _CNPJ_SUC;
                              [RAttribute(FieldType.Numeric, 14, true)]
                              public string CNPJ_SUC
                              {
                                  get
                                  {
                                      return _CNPJ_SUC;
                                  }
                                  set
                                  {
                                      _CNPJ_SUC = value;
                                  }
                              }
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _COD_CRED;
                              [RAttribute(FieldType.Numeric, 3, true)]
                              public int COD_CRED
                              {
                                  get
                                  {
                                      return _COD_CRED;
                                  }
                                  set
                                  {
                                      _COD_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CRED_APU;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CRED_APU
                              {
                                  get
                                  {
                                      return _VL_CRED_APU;
                                  }
                                  set
                                  {
                                      _VL_CRED_APU = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_EXT_APU;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_EXT_APU
                              {
                                  get
                                  {
                                      return _VL_CRED_EXT_APU;
                                  }
                                  set
                                  {
                                      _VL_CRED_EXT_APU = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_TOT_CRED_APU;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_TOT_CRED_APU
                              {
                                  get
                                  {
                                      return _VL_TOT_CRED_APU;
                                  }
                                  set
                                  {
                                      _VL_TOT_CRED_APU = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CRED_DESC_PA_ANT;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CRED_DESC_PA_ANT
                              {
                                  get
                                  {
                                      return _VL_CRED_DESC_PA_ANT;
                                  }
                                  set
                                  {
                                      _VL_CRED_DESC_PA_ANT = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_PER_PA_ANT;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_PER_PA_ANT
                              {
                                  get
                                  {
                                      return _VL_CRED_PER_PA_ANT;
                                  }
                                  set
                                  {
                                      _VL_CRED_PER_PA_ANT = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_DCOMP_PA_ANT;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_DCOMP_PA_ANT
                              {
                                  get
                                  {
                                      return _VL_CRED_DCOMP_PA_ANT;
                                  }
                                  set
                                  {
                                      _VL_CRED_DCOMP_PA_ANT = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _SD_CRED_DISP_EFD;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal SD_CRED_DISP_EFD
                              {
                                  get
                                  {
                                      return _SD_CRED_DISP_EFD;
                                  }
                                  set
                                  {
                                      _SD_CRED_DISP_EFD = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_DESC_EFD;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_DESC_EFD
                              {
                                  get
                                  {
                                      return _VL_CRED_DESC_EFD;
                                  }
                                  set
                                  {
                                      _VL_CRED_DESC_EFD = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_PER_EFD;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_PER_EFD
                              {
                                  get
                                  {
                                      return _VL_CRED_PER_EFD;
                                  }
                                  set
                                  {
                                      _VL_CRED_PER_EFD = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_DCOMP_EFD;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_DCOMP_EFD
                              {
                                  get
                                  {
                                      return _VL_CRED_DCOMP_EFD;
                                  }
                                  set
                                  {
                                      _VL_CRED_DCOMP_EFD = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_TRANS;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_TRANS
                              {
                                  get
                                  {
                                      return _VL_CRED_TRANS;
                                  }
                                  set
                                  {
                                      _VL_CRED_TRANS = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_CRED_OUT;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_CRED_OUT
                              {
                                  get
                                  {
                                      return _VL_CRED_OUT;
                                  }
                                  set
                                  {
                                      _VL_CRED_OUT = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable here, so a default R1500 has no final balance at all,
                              /// whereas the same field in R1100 defaults to 0.
                              /// </summary>
                              private decimal? _SLD_CRED_FIM;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? SLD_CRED_FIM
                              {
                                  get
                                  {
                                      return _SLD_CRED_FIM;
                                  }
                                  set
                                  {
                                      _SLD_CRED_FIM = value;
                                  }
                              }
                              /// <summary>
                              /// Names REG and all 17 data fields, in the same order as
                              /// R1100.LINHA.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("PER_APU_CRED");
                                      arquivo.Add("ORIG_CRED");
                                      arquivo.Add("CNPJ_SUC");
                                      arquivo.Add("COD_CRED");
                                      arquivo.Add("VL_CRED_APU");
                                      arquivo.Add("VL_CRED_EXT_APU");
                                      arquivo.Add("VL_TOT_CRED_APU");
                                      arquivo.Add("VL_CRED_DESC_PA_ANT");
                                      arquivo.Add("VL_CRED_PER_PA_ANT");
                                      arquivo.Add("VL_CRED_DCOMP_PA_ANT");
                                      arquivo.Add("SD_CRED_DISP_EFD");
                                      arquivo.Add("VL_CRED_DESC_EFD");
                                      arquivo.Add("VL_CRED_PER_EFD");
                                      arquivo.Add("VL_CRED_DCOMP_EFD");
                                      arquivo.Add("VL_CRED_TRANS");
                                      arquivo.Add("VL_CRED_OUT");
                                      arquivo.Add("SLD_CRED_FIM");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //###########| 1501: DETALHAMENTO EXPORT ORIGINADAS OPER. C/ DESCONTO DE COFINS - REGISTRO ANALÍTICO |################################################
        public struct R1501 {
                              #region ATR

                              /// <summary>
                              /// COFINS detail record with 21 data fields after REG. Its Add order
                              /// follows R1101, with COFINS fields where R1101 has PIS ones and
                              /// CL_OPER at the position of VL_OPER; COD_ITEM, COD_MOD, SER and
                              /// SUB_SER are nullable ints here rather than strings.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1501"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: DETALHAMENTO EXPORT ORIGINADAS OPER. C/ DESCONTO DE COFINS - REGISTRO ANALÍTICO
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK a outro registro
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _COD_PART;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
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
                              /// <summary>
                              /// Nullable int, null until set.
                              /// </summary>
                              private int? _COD_ITEM;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
                              public int? COD_ITEM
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
                              /// <summary>
                              /// Nullable int, null until set.
                              /// </summary>
                              private int? _COD_MOD;
                              [RAttribute(FieldType.Alphanumeric, 2, true)]
                              public int? COD_MOD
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
                              /// Nullable int, null until set.
                              /// </summary>
                              private int? _SER;
                              [RAttribute(FieldType.Alphanumeric, 4, false)]
                              public int? SER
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
                              /// <summary>
                              /// Nullable int, null until set.
                              /// </summary>
                              private int? _SUB_SER;
                              [RAttribute(FieldType.Alphanumeric, 3, false)]
                              public int? SUB_SER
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
                              /// <summary>
                              /// Nullable int, null until set.
                              /// </summary>
                              private int? _NUM_DOC;
                              [RAttribute(FieldType.Numeric, 9, false)]
                              public int? NUM_DOC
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
                              /// <summary>
                              /// Plain DateTime, DateTime.MinValue until set.
                              /// </summary>
                              private DateTime _DT_OPER;
                              [RAttribute(FieldType.Numeric, 8, true)]
                              public DateTime DT_OPER
                              {
                                  get
                                  {
                                      return _DT_OPER;
                                  }
                                  set
                                  {
                                      _DT_OPER = value;
                                  }
                              }
                              /// <summary>
                              /// String, so every digit is kept as given.
                              /// </summary>
                              private string _CHV_NFE;
                              [RAttribute(FieldType.Numeric, 44, true)]
                              public string CHV_NFE
                              {
                                  get
                                  {
                                      return _CHV_NFE;
                                  }
                                  set
                                  {
                                      _CHV_NFE = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set; LINHA names it as CL_OPER.
                              /// </summary>
                              private decimal _CL_OPER;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal CL_OPER
                              {
                                  get
                                  {
                                      return _CL_OPER;
                                  }
                                  set
                                  {
                                      _CL_OPER = value;
                                  }
                              }
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _CFOP;
                              [RAttribute(FieldType.Numeric, 4, true)]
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
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _NAT_BC_CRED;
                              [RAttribute(FieldType.Alphanumeric, 2, true)]
                              public int NAT_BC_CRED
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
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _IND_ORIG_CRED;
                              [RAttribute(FieldType.Alphanumeric, 1, true)]
                              public int IND_ORIG_CRED
                              {
                                  get
                                  {
                                      return _IND_ORIG_CRED;
                                  }
                                  set
                                  {
                                      _IND_ORIG_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _CST_COFINS;
                              [RAttribute(FieldType.Numeric, 2, true)]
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
                              /// <summary>
                              /// Last attribute argument 3, as on VL_BC_PIS in R1101.
                              /// </summary>
                              private decimal _VL_BC_COFINS;
                              [RAttribute(FieldType.Numeric, -1, false, 3)]
                              public decimal VL_BC_COFINS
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
                              /// Last attribute argument 4, as on ALIQ_PIS in R1101.
                              /// </summary>
                              private decimal _ALIQ_COFINS;
                              [RAttribute(FieldType.Numeric, -1, false, 4)]
                              public decimal ALIQ_COFINS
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
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_COFINS;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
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
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _COD_CTA;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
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
                              /// Null until set.
                              /// </summary>
                              private string _COD_CCUS;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
                              public string COD_CCUS
                              {
                                  get
                                  {
                                      return _COD_CCUS;
                                  }
                                  set
                                  {
                                      _COD_CCUS = value;
                                  }
                              }
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _DESC_COMPL;
                              [RAttribute(FieldType.Alphanumeric, -1, false)]
                              public string DESC_COMPL
                              {
                                  get
                                  {
                                      return _DESC_COMPL;
                                  }
                                  set
                                  {
                                      _DESC_COMPL = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable date, null until set.
                              /// </summary>
                              private DateTime? _PER_ESCRIT;
                              [RAttribute(FieldType.Numeric, 6, true)]
                              public DateTime? PER_ESCRIT
                              {
                                  get
                                  {
                                      return _PER_ESCRIT;
                                  }
                                  set
                                  {
                                      _PER_ESCRIT = value;
                                  }
                              }
                              /// <summary>
                              /// String, leading zeros kept as given.
                              /// </summary>
                              private string _CNPJ;
                              [RAttribute(FieldType.Numeric, 14, true)]
                              public string CNPJ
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
                              /// <summary>
                              /// Names REG and all 21 data fields in declaration order; FK and PK
                              /// stay out.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("COD_PART");
                                      arquivo.Add("COD_ITEM");
                                      arquivo.Add("COD_MOD");
                                      arquivo.Add("SER");
                                      arquivo.Add("SUB_SER");
                                      arquivo.Add("NUM_DOC");
                                      arquivo.Add("DT_OPER");
                                      arquivo.Add("CHV_NFE");
                                      arquivo.Add("CL_OPER");
                                      arquivo.Add("CFOP");
                                      arquivo.Add("NAT_BC_CRED");
                                      arquivo.Add("IND_ORIG_CRED");
                                      arquivo.Add("CST_COFINS");
                                      arquivo.Add("VL_BC_COFINS");
                                      arquivo.Add("ALIQ_COFINS");
                                      arquivo.Add("VL_COFINS");
                                      arquivo.Add("COD_CTA");
                                      arquivo.Add("COD_CCUS");
                                      arquivo.Add("DESC_COMPL");
                                      arquivo.Add("PER_ESCRIT");
                                      arquivo.Add("CNPJ");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //###################| 1502: AJUSTE ANALÍT. DO DETALH. EXPORT. OPER. C/ DESC. DE COFINS – REGISTRO ANALÍTICO |####################################
        public struct R1502 {
                                 #region ATR
                                 /// <summary>
                                 /// Record with three nullable decimal fields after REG, mirroring
                                 /// R1102 for COFINS.
                                 /// </summary>
                                 [RAttribute(FieldType.Alphanumeric, 4, true)]
                                 public string REG { get { return "1502"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: AJUSTE ANALÍT. DO DETALH. EXPORT. OPER. C/ DESC. DE COFINS – REGISTRO ANALÍTICO
                                 /// <summary>
                                 /// Not assigned in this class; 0 by default.
                                 /// </summary>
                                 public int FK { get; set; }                        //FK ao registro pai
                                 public int PK { get; set; }                        //PK deste registro
                                 /// <summary>
                                 /// Nullable, null until set.
                                 /// </summary>
                                 private decimal? _VL_CRED_COFINS_TRIB_MI;
                                 [RAttribute(FieldType.Numeric, -1, false, 2)]
                                 public decimal? VL_CRED_COFINS_TRIB_MI
                                 {
                                     get
                                     {
                                         return _VL_CRED_COFINS_TRIB_MI;
                                     }
                                     set
                                     {
                                         _VL_CRED_COFINS_TRIB_MI = value;
                                     }
                                 }
                                 /// <summary>
                                 /// Nullable, null until set.
                                 /// </summary>
                                 private decimal? _VL_CRED_COFINS_NT_MI;
                                 [RAttribute(FieldType.Numeric, -1, false, 2)]
                                 public decimal? VL_CRED_COFINS_NT_MI
                                 {
                                     get
                                     {
                                         return _VL_CRED_COFINS_NT_MI;
                                     }
                                     set
                                     {
                                         _VL_CRED_COFINS_NT_MI = value;
                                     }
                                 }
                                 /// <summary>
                                 /// Nullable, null until set.
                                 /// </summary>
                                 private decimal? _VL_CRED_COFINS_EXP;
                                 [RAttribute(FieldType.Numeric, -1, false, 2)]
                                 public decimal? VL_CRED_COFINS_EXP
                                 {
                                     get
                                     {
                                         return _VL_CRED_COFINS_EXP;
                                     }
                                     set
                                     {
                                         _VL_CRED_COFINS_EXP = value;
                                     }
                                 }
                                 /// <summary>
                                 /// Names REG and the three amounts in declaration order.
                                 /// </summary>
                                 public string LINHA
                                 {
                                     get
                                     {
                                         ArquivoDigital arquivo = new ArquivoDigital(this);
                                         arquivo.Add("REG");
                                         arquivo.Add("VL_CRED_COFINS_TRIB_MI");
                                         arquivo.Add("VL_CRED_COFINS_NT_MI");
                                         arquivo.Add("VL_CRED_COFINS_EXP");
                                         return arquivo.ToString();
                                     }
                                 }
                                 #endregion
        }

        //###################| 1600: AJUSTES DA CONTRIBUIÇÃO PARA A COFINS DO PERÍODO DE APURAÇÃO SUJEITA A REGISTRO ANALÍTICO |###################
        public struct R1600 {
                              #region ATR

                              /// <summary>
                              /// COFINS record with the same ten-field layout as R1200,
                              /// VL_CRED_COFINS_DESC taking the place of VL_CRED_PIS_DESC.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1600"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: AJUSTES DA CONTRIBUIÇÃO PARA A COFINS DO PERÍODO DE APURAÇÃO SUJEITA A REGISTRO ANALÍTICO
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK ao registro pai
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Plain DateTime, DateTime.MinValue until set.
                              /// </summary>
                              private DateTime _PER_APUR_ANT;
                              [RAttribute(FieldType.Numeric, 6, true)]
                              public DateTime PER_APUR_ANT
                              {
                                  get
                                  {
                                      return _PER_APUR_ANT;
                                  }
                                  set
                                  {
                                      _PER_APUR_ANT = value;
                                  }
                              }
                              /// <summary>
                              /// Int despite the Alphanumeric attribute; 0 by default.
                              /// </summary>
                              private int _NAT_CONT_REC;
                              [RAttribute(FieldType.Alphanumeric, 2, false)]
                              public int NAT_CONT_REC
                              {
                                  get
                                  {
                                      return _NAT_CONT_REC;
                                  }
                                  set
                                  {
                                      _NAT_CONT_REC = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CONT_APUR;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CONT_APUR
                              {
                                  get
                                  {
                                      return _VL_CONT_APUR;
                                  }
                                  set
                                  {
                                      _VL_CONT_APUR = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CRED_COFINS_DESC;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CRED_COFINS_DESC
                              {
                                  get
                                  {
                                      return _VL_CRED_COFINS_DESC;
                                  }
                                  set
                                  {
                                      _VL_CRED_COFINS_DESC = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CONT_DEV;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CONT_DEV
                              {
                                  get
                                  {
                                      return _VL_CONT_DEV;
                                  }
                                  set
                                  {
                                      _VL_CONT_DEV = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_OUT_DED;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_OUT_DED
                              {
                                  get
                                  {
                                      return _VL_OUT_DED;
                                  }
                                  set
                                  {
                                      _VL_OUT_DED = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CONT_EXT;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CONT_EXT
                              {
                                  get
                                  {
                                      return _VL_CONT_EXT;
                                  }
                                  set
                                  {
                                      _VL_CONT_EXT = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_MUL;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_MUL
                              {
                                  get
                                  {
                                      return _VL_MUL;
                                  }
                                  set
                                  {
                                      _VL_MUL = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _VL_JUR;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? VL_JUR
                              {
                                  get
                                  {
                                      return _VL_JUR;
                                  }
                                  set
                                  {
                                      _VL_JUR = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable date, null until set.
                              /// </summary>
                              private DateTime? _DT_RECOL;
                              [RAttribute(FieldType.Numeric, 8, true)]
                              public DateTime? DT_RECOL
                              {
                                  get
                                  {
                                      return _DT_RECOL;
                                  }
                                  set
                                  {
                                      _DT_RECOL = value;
                                  }
                              }
                              /// <summary>
                              /// Names REG and all ten data fields, in the same order as
                              /// R1200.LINHA apart from the COFINS credit name.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("PER_APUR_ANT");
                                      arquivo.Add("NAT_CONT_REC");
                                      arquivo.Add("VL_CONT_APUR");
                                      arquivo.Add("VL_CRED_COFINS_DESC");
                                      arquivo.Add("VL_CONT_DEV");
                                      arquivo.Add("VL_OUT_DED");
                                      arquivo.Add("VL_CONT_EXT");
                                      arquivo.Add("VL_MUL");
                                      arquivo.Add("VL_JUR");
                                      arquivo.Add("DT_RECOL");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //######################| 1610: PAG. DA CONTRIB. PARA A COFINS DO PERÍODO DE APUR. SUJ. A REG. ANALÍTICO (01/04/2012) |#######################################
        public struct R1610 {
                              #region ATR

                              /// <summary>
                              /// COFINS record with the same ten-field layout as R1210, COFINS
                              /// fields in place of PIS ones.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1610"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: PAG. DA CONTRIB. PARA A COFINS DO PERÍODO DE APUR. SUJ. A REG. ANALÍTICO (01/04/2012)
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK ao registro pai
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// String, leading zeros kept as given.
                              /// </summary>
                              private string _CNPJ;
                              [RAttribute(FieldType.Numeric, 14, true)]
                              public string CNPJ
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
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _CST_COFINS;
                              [RAttribute(FieldType.Numeric, 2, true)]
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
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _COD_PART;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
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
                              /// <summary>
                              /// Plain DateTime, DateTime.MinValue until set.
                              /// </summary>
                              private DateTime _DT_OPER;
                              [RAttribute(FieldType.Numeric, 8, true)]
                              public DateTime DT_OPER
                              {
                                  get
                                  {
                                      return _DT_OPER;
                                  }
                                  set
                                  {
                                      _DT_OPER = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_OPER;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_OPER
                              {
                                  get
                                  {
                                      return _VL_OPER;
                                  }
                                  set
                                  {
                                      _VL_OPER = value;
                                  }
                              }
                              /// <summary>
                              /// Last attribute argument 3, as on VL_BC_PIS in R1210.
                              /// </summary>
                              private decimal _VL_BC_COFINS;
                              [RAttribute(FieldType.Numeric, -1, false, 3)]
                              public decimal VL_BC_COFINS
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
                              /// Last attribute argument 4, as on ALIQ_PIS in R1210.
                              /// </summary>
                              private decimal _ALIQ_COFINS;
                              [RAttribute(FieldType.Numeric, -1, false, 4)]
                              public decimal ALIQ_COFINS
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
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_COFINS;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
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
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _COD_CTA;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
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
                              /// Null until set.
                              /// </summary>
                              private string _DESC_COMPL;
                              [RAttribute(FieldType.Alphanumeric, -1, false)]
                              public string DESC_COMPL
                              {
                                  get
                                  {
                                      return _DESC_COMPL;
                                  }
                                  set
                                  {
                                      _DESC_COMPL = value;
                                  }
                              }
                              /// <summary>
                              /// Names REG and the ten data fields in declaration order.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("CNPJ");
                                      arquivo.Add("CST_COFINS");
                                      arquivo.Add("COD_PART");
                                      arquivo.Add("DT_OPER");
                                      arquivo.Add("VL_OPER");
                                      arquivo.Add("VL_BC_COFINS");
                                      arquivo.Add("ALIQ_COFINS");
                                      arquivo.Add("VL_COFINS");
                                      arquivo.Add("COD_CTA");
                                      arquivo.Add("DESC_COMPL");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //######################| 1620: DET. DE BASES PARA CÁLC. DO CRÉD. VINCULADO À R. OBRIGATÓRIA E PROPORCIONAL - REGIME CAIXA (DESC. COFINS) |#################
        public struct R1620 {
                              #region ATR

                              /// <summary>
                              /// Record with the same four field names and types as R1220.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1620"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: DET. DE BASES PARA CÁLC. DO CRÉD. VINCULADO À R. OBRIGATÓRIA E PROPORCIONAL - REGIME CAIXA (DESC. COFINS)
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK ao registro pai
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Plain DateTime, DateTime.MinValue until set.
                              /// </summary>
                              private DateTime _PER_APU_CRED;
                              [RAttribute(FieldType.Numeric, 6, false)]
                              public DateTime PER_APU_CRED
                              {
                                  get
                                  {
                                      return _PER_APU_CRED;
                                  }
                                  set
                                  {
                                      _PER_APU_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _ORIG_CRED;
                              [RAttribute(FieldType.Numeric, 2, true)]
                              public int ORIG_CRED
                              {
                                  get
                                  {
                                      return _ORIG_CRED;
                                  }
                                  set
                                  {
                                      _ORIG_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _COD_CRED;
                              [RAttribute(FieldType.Numeric, 3, true)]
                              public int COD_CRED
                              {
                                  get
                                  {
                                      return _COD_CRED;
                                  }
                                  set
                                  {
                                      _COD_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_CRED;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_CRED
                              {
                                  get
                                  {
                                      return _VL_CRED;
                                  }
                                  set
                                  {
                                      _VL_CRED = value;
                                  }
                              }
                              /// <summary>
                              /// Names REG and the four data fields in declaration order.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("PER_APU_CRED");
                                      arquivo.Add("ORIG_CRED");
                                      arquivo.Add("COD_CRED");
                                      arquivo.Add("VL_CRED");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //##################| 1700: DÉB. E CRÉD. RELATIVOS À RET. NA FONTE - COF |##################################################################
        public struct R1700 {
                              #region ATR

                              /// <summary>
                              /// Record with the same seven field names, types and Add order as
                              /// R1300.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1700"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: DÉB. E CRÉD. RELATIVOS À RET. NA FONTE - COF
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK ao registro pai
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Int, 0 by default.
                              /// </summary>
                              private int _IND_NAT_RET;
                              [RAttribute(FieldType.Numeric, 2, true)]
                              public int IND_NAT_RET
                              {
                                  get
                                  {
                                      return _IND_NAT_RET;
                                  }
                                  set
                                  {
                                      _IND_NAT_RET = value;
                                  }
                              }
                              /// <summary>
                              /// Plain DateTime, DateTime.MinValue until set.
                              /// </summary>
                              private DateTime _PR_REC_RET;
                              [RAttribute(FieldType.Numeric, 6, true)]
                              public DateTime PR_REC_RET
                              {
                                  get
                                  {
                                      return _PR_REC_RET;
                                  }
                                  set
                                  {
                                      _PR_REC_RET = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_RET_APU;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_RET_APU
                              {
                                  get
                                  {
                                      return _VL_RET_APU;
                                  }
                                  set
                                  {
                                      _VL_RET_APU = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_RET_DED;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_RET_DED
                              {
                                  get
                                  {
                                      return _VL_RET_DED;
                                  }
                                  set
                                  {
                                      _VL_RET_DED = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_RET_PER;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_RET_PER
                              {
                                  get
                                  {
                                      return _VL_RET_PER;
                                  }
                                  set
                                  {
                                      _VL_RET_PER = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_RET_DCOMP;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_RET_DCOMP
                              {
                                  get
                                  {
                                      return _VL_RET_DCOMP;
                                  }
                                  set
                                  {
                                      _VL_RET_DCOMP = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _SLD_RET;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal SLD_RET
                              {
                                  get
                                  {
                                      return _SLD_RET;
                                  }
                                  set
                                  {
                                      _SLD_RET = value;
                                  }
                              }
                              /// <summary>
                              /// Names REG and the seven data fields in declaration order.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("IND_NAT_RET");
                                      arquivo.Add("PR_REC_RET");
                                      arquivo.Add("VL_RET_APU");
                                      arquivo.Add("VL_RET_DED");
                                      arquivo.Add("VL_RET_PER");
                                      arquivo.Add("VL_RET_DCOMP");
                                      arquivo.Add("SLD_RET");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //#########| 1800: CRÉD. - TRANSFERÊNCIA DE SALDO SUSPENSO DA CONTRIB. RELATIVA A VENDA DE UNID. IMOBILIÁRIAS |####################################
        public struct R1800 {
                              #region ATR

                              /// <summary>
                              /// Record with eight data fields after REG: two strings, five decimal
                              /// amounts (one nullable) and a nullable date.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1800"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: CRÉD. - TRANSFERÊNCIA DE SALDO SUSPENSO DA CONTRIB. RELATIVA A VENDA DE UNID. IMOBILIÁRIAS
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK ao registro pai
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _INC_IMOB;
                              [RAttribute(FieldType.Alphanumeric, 90, false)]
                              public string INC_IMOB
                              {
                                  get
                                  {
                                      return _INC_IMOB;
                                  }
                                  set
                                  {
                                      _INC_IMOB = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _REC_RECEB_RET;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal REC_RECEB_RET
                              {
                                  get
                                  {
                                      return _REC_RECEB_RET;
                                  }
                                  set
                                  {
                                      _REC_RECEB_RET = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable, null until set.
                              /// </summary>
                              private decimal? _REC_FIN_RET;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? REC_FIN_RET
                              {
                                  get
                                  {
                                      return _REC_FIN_RET;
                                  }
                                  set
                                  {
                                      _REC_FIN_RET = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set; not derived from the amounts around it
                              /// by this record.
                              /// </summary>
                              private decimal _BC_RET;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal BC_RET
                              {
                                  get
                                  {
                                      return _BC_RET;
                                  }
                                  set
                                  {
                                      _BC_RET = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _ALIQ_RET;
                              [RAttribute(FieldType.Numeric, 6, false)]
                              public decimal ALIQ_RET
                              {
                                  get
                                  {
                                      return _ALIQ_RET;
                                  }
                                  set
                                  {
                                      _ALIQ_RET = value;
                                  }
                              }
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_REC_UNI;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_REC_UNI
                              {
                                  get
                                  {
                                      return _VL_REC_UNI;
                                  }
                                  set
                                  {
                                      _VL_REC_UNI = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable date, null until set.
                              /// </summary>
                              private DateTime? _DT_REC_UNI;
                              [RAttribute(FieldType.Numeric, 8, true)]
                              public DateTime? DT_REC_UNI
                              {
                                  get
                                  {
                                      return _DT_REC_UNI;
                                  }
                                  set
                                  {
                                      _DT_REC_UNI = value;
                                  }
                              }
                              /// <summary>
                              /// String, so leading zeros are kept as given.
                              /// </summary>
                              private string _COD_REC;
                              [RAttribute(FieldType.Alphanumeric, 4, false)]
                              public string COD_REC
                              {
                                  get
                                  {
                                      return _COD_REC;
                                  }
                                  set
                                  {
                                      _COD_REC = value;
                                  }
                              }
                              /// <summary>
                              /// Names REG and the eight data fields in declaration order; FK and
                              /// PK stay out.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("INC_IMOB");
                                      arquivo.Add("REC_RECEB_RET");
                                      arquivo.Add("REC_FIN_RET");
                                      arquivo.Add("BC_RET");
                                      arquivo.Add("ALIQ_RET");
                                      arquivo.Add("VL_REC_UNI");
                                      arquivo.Add("DT_REC_UNI");
                                      arquivo.Add("COD_REC");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //####################| 1809: CRÉD. - ID. DE DECISÃO JUDICIAL PROCEDENTE - TRANSF. DE SALDO SUSPENSO DA COF. RELATIVA A VENDA DE UNID. IMOBILIÁRIAS |##########################
        public struct R1809 {
                              #region ATR

                              /// <summary>
                              /// Record with two data fields after REG: the process number as a
                              /// string and an int indicator.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1809"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: CRÉD. - ID. DE DECISÃO JUDICIAL PROCEDENTE - TRANSF. DE SALDO SUSPENSO DA COF. RELATIVA A VENDA DE UNID. IMOBILIÁRIAS
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK ao registro pai
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _NUM_PROC;
                              [RAttribute(FieldType.Alphanumeric, 20, false)]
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
                              /// Int, 0 by default; the setter accepts any int.
                              /// </summary>
                              private int _IND_PROC;
                              [RAttribute(FieldType.Alphanumeric, 1, true)]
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
                              /// <summary>
                              /// Names REG, NUM_PROC and IND_PROC; FK and PK stay out.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("NUM_PROC");
                                      arquivo.Add("IND_PROC");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //##################| 1900: AJUSTES DE CRÉDITOS DO REGIME DE CAIXA |####################################################################
        public struct R1900 {
                              #region ATR
                              /// <summary>
                              /// Record with twelve data fields after REG, several of them nullable
                              /// ints, so a default instance has null for COD_MOD, COD_SIT,
                              /// CST_PIS, CST_COFINS and CFOP.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1900"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: AJUSTES DE CRÉDITOS DO REGIME DE CAIXA
                              /// <summary>
                              /// Not assigned in this class; 0 by default.
                              /// </summary>
                              public int FK { get; set; }                          //FK ao registro pai
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// String, leading zeros kept as given.
                              /// </summary>
                              private string _CNPJ;
                              [RAttribute(FieldType.Numeric, 14, true)]
                              public string CNPJ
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
                              /// <summary>
                              /// Nullable int, null until set.
                              /// </summary>
                              private int? _COD_MOD;
                              [RAttribute(FieldType.Alphanumeric, 2, true)]
                              public int? COD_MOD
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
                              /// Null until set.
                              /// </summary>
                              private string _SER;
                              [RAttribute(FieldType.Alphanumeric, 4, false)]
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
                              /// <summary>
                              /// String even though marked Numeric, so digits are kept as given.
                              /// </summary>
                              private string _SUB_SER;
                              [RAttribute(FieldType.Numeric, 20, false)]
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
                              /// <summary>
                              /// Nullable int, null until set.
                              /// </summary>
                              private int? _COD_SIT;
                              [RAttribute(FieldType.Numeric, 2, true)]
                              public int? COD_SIT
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
                              /// <summary>
                              /// Plain decimal, 0 until set.
                              /// </summary>
                              private decimal _VL_TOT_REC;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal VL_TOT_REC
                              {
                                  get
                                  {
                                      return _VL_TOT_REC;
                                  }
                                  set
                                  {
                                      _VL_TOT_REC = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable decimal, null until set.
                              /// </summary>
                              private decimal? _QUANT_DOC;
                              [RAttribute(FieldType.Numeric, -1, false, 2)]
                              public decimal? QUANT_DOC
                              {
                                  get
                                  {
                                      return _QUANT_DOC;
                                  }
                                  set
                                  {
                                      _QUANT_DOC = value;
                                  }
                              }
                              /// <summary>
                              /// Nullable int here, while CST_PIS in R1101 and R1210 is a plain
                              /// int.
                              /// </summary>
                              private int? _CST_PIS;
                              [RAttribute(FieldType.Numeric, 2, true)]
                              public int? CST_PIS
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
                              /// <summary>
                              /// Nullable int, null until set.
                              /// </summary>
                              private int? _CST_COFINS;
                              [RAttribute(FieldType.Numeric, 2, true)]
                              public int? CST_COFINS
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
                              /// <summary>
                              /// Nullable int here, while CFOP in R1101 and R1501 is a plain int.
                              /// </summary>
                              private int? _CFOP;
                              [RAttribute(FieldType.Numeric, 4, true)]
                              public int? CFOP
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
                              /// Null until set.
                              /// </summary>
                              private string _INF_COMPL;
                              [RAttribute(FieldType.Alphanumeric, -1, false)]
                              public string INF_COMPL
                              {
                                  get
                                  {
                                      return _INF_COMPL;
                                  }
                                  set
                                  {
                                      _INF_COMPL = value;
                                  }
                              }
                              /// <summary>
                              /// Null until set.
                              /// </summary>
                              private string _COD_CTA;
                              [RAttribute(FieldType.Alphanumeric, 60, false)]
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
                              /// Names REG and all twelve data fields in declaration order; FK and
                              /// PK stay out.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("CNPJ");
                                      arquivo.Add("COD_MOD");
                                      arquivo.Add("SER");
                                      arquivo.Add("SUB_SER");
                                      arquivo.Add("COD_SIT");
                                      arquivo.Add("VL_TOT_REC");
                                      arquivo.Add("QUANT_DOC");
                                      arquivo.Add("CST_PIS");
                                      arquivo.Add("CST_COFINS");
                                      arquivo.Add("CFOP");
                                      arquivo.Add("INF_COMPL");
                                      arquivo.Add("COD_CTA");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }

        //######################| 1990: ENCERRAMENTO DO BLOCO 1 |##################################################################
        public struct R1990 {
                              #region ATR

                              /// <summary>
                              /// Closing record of the block; R1990DAO is the only code in this
                              /// class that creates one.
                              /// </summary>
                              [RAttribute(FieldType.Alphanumeric, 4, true)]
                              public string REG { get { return "1990"; } }         //TEXTO FIXO da ESPECIFICAÇÃO DA EFD CONTRIBUIÇÕES: ENCERRAMENTO DO BLOCO 1
                              /// <summary>
                              /// R1990DAO sets this to 1, matching the PK of the opening record.
                              /// </summary>
                              public int FK { get; set; }                          //FK a outro registro
                              /// <summary>
                              /// R1990DAO sets this to 1.
                              /// </summary>
                              public int PK { get; set; }                          //PK deste registro
                              /// <summary>
                              /// Int, 0 on a default instance; R1990DAO sets it to the size of
                              /// _R1001 plus one.
                              /// </summary>
                              private int _QTD_LIN_1;
                              /// <summary>
                              /// Marked Numeric; R1990DAO stores 2 here after R1001DAO has added
                              /// its single record.
                              /// </summary>
                              [RAttribute(FieldType.Numeric, -1, false)]
                              public int QTD_LIN_1
                              {
                                  get
                                  {
                                      return _QTD_LIN_1;
                                  }
                                  set
                                  {
                                      _QTD_LIN_1 = value;
                                  }
                              }     //Quantidade de linhas do Bloco 1
                              /// <summary>
                              /// Names REG and QTD_LIN_1; FK and PK stay out, so the link between
                              /// opening and closing records exists only in memory.
                              /// </summary>
                              public string LINHA
                              {
                                  get
                                  {
                                      ArquivoDigital arquivo = new ArquivoDigital(this);
                                      arquivo.Add("REG");
                                      arquivo.Add("QTD_LIN_1");
                                      return arquivo.ToString();
                                  }
                              }
                              #endregion
        }
    }

}

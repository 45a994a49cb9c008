/*
 * Builds the records of block A of the EFD PIS/COFINS file from incoming invoices and keeps them
 * in static lists, one list per record type. Invoices and their items are read through lazily
 * cached queries that keep only the current store, entry dates inside the Globals date range,
 * block "A", a status other than "CA", and a "C" operation on the invoice or on one of its items.
 * Each DAO's Retrieve clears its own list and fills it from its parent's list, with PK numbering
 * the records and FK holding the parent's PK. The DAOs must therefore run in the order A001, A010,
 * A100, then A110 and A170, with A990 last. Each record struct turns itself into a text line
 * through its LINHA property.
 */
using System;
using Draberix.Models;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using NFENTRADA = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADA;
using NFENTRADAITEM = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADAITEM;

namespace Draberix.Solus.EFD.PisCofins
{
    internal sealed class BLOCO_A
    {
        /// <summary>
        /// Query caches stay null until their property is first read and are reused after that. A
        /// later change of store or dates is only seen after the setter puts null back.
        /// </summary>
        private static IQueryable<EMPRESA> _EMPRESA;
        private static IQueryable<NFENTRADA> _NFENTRADA;
        private static IQueryable<NFENTRADAITEM> _NFENTRADAITEM;
        /// <summary>
        /// These record lists are shared by the DAOs below and read when the file is written. PK
        /// and FK on each item link a child record to its parent in the list above it.
        /// </summary>
        public static List<BLOCO_A.RA001> _RA001 = new List<BLOCO_A.RA001>();
        public static List<BLOCO_A.RA010> _RA010 = new List<BLOCO_A.RA010>();
        public static List<BLOCO_A.RA100> _RA100 = new List<BLOCO_A.RA100>();
        public static List<BLOCO_A.RA110> _RA110 = new List<BLOCO_A.RA110>();
        public static List<BLOCO_A.RA111> _RA111 = new List<BLOCO_A.RA111>();
        public static List<BLOCO_A.RA120> _RA120 = new List<BLOCO_A.RA120>();
        public static List<BLOCO_A.RA170> _RA170 = new List<BLOCO_A.RA170>();
        public static List<BLOCO_A.RA990> _RA990 = new List<BLOCO_A.RA990>();

        public static IQueryable<EMPRESA> EMPRESA
        {
            get
            {
                // Unless a value was set here, this reuses the company query held by BLOCO_0.
                if (BLOCO_A._EMPRESA == null)
                {
                    BLOCO_A._EMPRESA = BLOCO_0.EMPRESA;
                }

                return BLOCO_A._EMPRESA;
            }
            // Assigning null here makes the next read take BLOCO_0's query again.
            set => BLOCO_A._EMPRESA = value;
        }

        public static IQueryable<NFENTRADA> NFENTRADA
        {
            get
            {
                if (BLOCO_A._NFENTRADA == null)
                {
                    // Keeps invoices whose store code, compared as text, equals the first
                    // company's CODLOJA, whose DTENTRADA lies inside Globals.DtInicial..DtFinal
                    // inclusive, which are marked for block "A" and whose status is not "CA". An
                    // invoice also needs TIPOOPERACAO "C" itself, or at least one item with
                    // TIPOOPERACAO "C".
                    BLOCO_A._NFENTRADA = Globals.DBSOLUSQueries.NFENTRADAQuery.FindAll((NFENTRADA nota) =>
                       nota.CODLOJA.ToString().Equals(EMPRESA.FirstOrDefault().CODLOJA)
                       && nota.DTENTRADA >= Globals.DtInicial
                       && nota.DTENTRADA <= Globals.DtFinal
                       && nota.bloco_efd_pis_cofins.Equals("A")
                       && nota.STATUS_NF != "CA"
                       && (nota.TIPOOPERACAO == "C" ||
                       Globals.DBSOLUSQueries.NFENTRADAITEMQuery.Exists((NFENTRADAITEM item) =>
                           item.TIPOOPERACAO == "C" && item.IDENF == nota.IDENF)));
                }

                return BLOCO_A._NFENTRADA;
            }
            set => BLOCO_A._NFENTRADA = value;
        }

        public static IQueryable<NFENTRADAITEM> NFENTRADAITEM
        {
            get
            {
                if (BLOCO_A._NFENTRADAITEM == null)
                {
                    // Items are limited to those whose IDENF belongs to an invoice of the
                    // NFENTRADA query; reading that property here loads the invoice cache if
                    // needed.
                    BLOCO_A._NFENTRADAITEM = Globals.DBSOLUSQueries.NFENTRADAITEMQuery.FindAll((NFENTRADAITEM item) =>
                               NFENTRADA.Exists((NFENTRADA nota) => nota.IDENF == item.IDENF));
                }
                return BLOCO_A._NFENTRADAITEM;
            }
            set => BLOCO_A._NFENTRADAITEM = value;
        }

        /// <summary>
        /// Retorna as infomações do registro A001 à variável _RA001
        /// </summary>
        /// <remarks></remarks>
        public class RA001DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // The company comes from BLOCO_C's query. If that query yields none, Empresa
                    // is null, the next lines throw, and the catch below logs the error.
                    EMPRESA Empresa = BLOCO_C.EMPRESA.FirstOrDefault();
                    // Clearing first means a second run replaces the A001 record instead of adding
                    // another.
                    BLOCO_A._RA001.Clear();
                    BLOCO_A.RA001 r = default;
                    // The movement indicator is 0 only when REGIME_TRIBUTACAO is 3,
                    // REGIME_INCIDENCIA is "LRNC" and at least one invoice passes the block A
                    // filter. Regime 3 with "LRNC" and 4 invoices gives 0, while regime 1 gives 1
                    // whatever the invoices. Reading NFENTRADA here also loads the invoice cache.
                    r.IND_MOV = Empresa.REGIME_TRIBUTACAO.Equals(3) && Empresa.REGIME_INCIDENCIA.Equals("LRNC") ? BLOCO_A.NFENTRADA.Count() > 0 ? 0 : 1 : 1;
                    // The single A001 record gets PK 1, which every A010 record stores as its FK.
                    r.PK = 1;
                    BLOCO_A._RA001.Add(r);
                }
                catch (Exception ex)
                {
                    // Errors are logged and then passed on to the caller.
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Retorna as infomações do registro A010 à variável _RA010
        /// </summary>
        /// <remarks></remarks>
        public class RA010DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // Clearing here means repeated generation replaces the A010 records rather
                    // than appending to them.
                    BLOCO_A._RA010.Clear();
                    var codlojas = new List<int>();
                    // This reads the property, so the invoice cache is loaded here if it has not
                    // been loaded yet.
                    BLOCO_A.NFENTRADA.ForEach((NFENTRADA nota) =>
                    {
                        // Store codes that convert to 0 or less are skipped, and each code is kept
                        // only once. Invoices with CODLOJA 5, 5, 7 and 0 give the list [5, 7].
                        int codloja = ConvertValue.ToInt(nota.CODLOJA);
                        if (codloja > 0)
                        {
                            if (!codlojas.Exists((int cod) => cod == codloja))
                            {
                                codlojas.Add(codloja);
                            }
                        }
                    });
                    // Companies are matched by comparing each store code as text with CODLOJA, so
                    // code 5 matches only a CODLOJA that is exactly "5".
                    var empresas = Globals.DBSOLUS.Tables.EMPRESA
                        .FindAll((EMPRESA empresa) => codlojas
                            .Exists((int cod) => cod.ToString().Equals(empresa.CODLOJA)));

                    // PK counts A010 records from 1 across the whole list. With one A001 and two
                    // companies the records get PK 1 and 2, both with FK 1.
                    var seq = 1;
                    foreach (BLOCO_A.RA001 ra001 in BLOCO_A._RA001)
                    {
                        foreach (var emp in empresas)
                        {
                            // Starting from default leaves every field of the struct unset except
                            // the ones assigned below.
                            BLOCO_A.RA010 r = default;
                            r.CNPJ = emp.CNPJ;
                            r.PK = seq++;
                            r.FK = ra001.PK;
                            BLOCO_A._RA010.Add(r);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Retorna as infomações do registro A100 à variável _RA100
        /// </summary>
        /// <remarks></remarks>
        public class RA100DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    BLOCO_A._RA100.Clear();
                    // PK runs from 1 across the A100 records of all companies, so the FK values
                    // stored by A110 and A170 each point to a single invoice.
                    int cod = 1;

                    foreach (BLOCO_A.RA010 ra010 in BLOCO_A._RA010)
                    {
                        // The company is found again by CNPJ. An A010 whose CNPJ matches no
                        // company produces no A100 records.
                        var empresa = Globals.DBSOLUS.Tables.EMPRESA.FirstOrDefault((emp) => emp.CNPJ.Equals(ra010.CNPJ));

                        if (!(empresa is null))
                        {
                            // This reads the cache field directly rather than the property, so the
                            // invoice query must already be loaded, which RA010DAO does when it
                            // reads NFENTRADA.
                            var notas = BLOCO_A._NFENTRADA.FindAll((NFENTRADA nota) => nota.CODLOJA.ToString().Equals(empresa.CODLOJA));

                            foreach (NFENTRADA nota in notas)
                            {
                                // These are the items of this invoice, used only to sum the PIS
                                // and COFINS credit bases below.
                                var itens = BLOCO_A.NFENTRADAITEM.FindAll((NFENTRADAITEM item) => item.IDENF == nota.IDENF);

                                // Status is compared in upper case. A record marked as cancelled
                                // gets code situation 2 and keeps only its identification fields,
                                // while the values inside the if block stay unset.
                                bool canc = nota.STATUS_NF.ToUpper() == "CA";

                                BLOCO_A.RA100 r = default;
                                // ID_TABELA keeps the invoice id so RA110DAO and RA170DAO can find
                                // the invoice again. LINHA does not write it.
                                r.ID_TABELA = nota.IDENF;
                                r.PK = cod++;
                                r.FK = ra010.PK;
                                r.IND_OPER = 0;
                                r.COD_SIT = canc ? 2 : 0;
                                r.SER = nota.SERIE;
                                r.SUB = nota.SUBSERIE;
                                r.NUM_DOC = ConvertValue.ToString(nota.CODNOTA);
                                // The participant code is looked up in block 0's participant list
                                // by supplier code, among participants of supplier type. Block 0's
                                // 0150 records must therefore be built before this runs.
                                r.COD_PART = BLOCO_0._R0150
                                    .FirstOrDefault((BLOCO_0.R0150 part) => part.CODCLI_FORN == nota.CODFORN && part.TIPO_PARTICIPANTE == TipoParticipante.Fornecedor).COD_PART;
                                if (!canc)
                                {
                                    r.IND_EMIT = 1;
                                    r.CHV_NFSE = nota.CHAVEACESSO;
                                    r.DT_DOC = ConvertValue.ToDateTime(nota.DTEMISSAO);
                                    r.DT_EXE_SERV = ConvertValue.ToDateTime(nota.DTEMISSAO);
                                    r.VL_DOC = ConvertValue.ToDecimal(nota.TOTNOTA);
                                    r.IND_PGTO = 0;
                                    r.VL_DESC = ConvertValue.ToDecimal(nota.VLRDESC);
                                    // Both tax bases are summed from the items, while the tax
                                    // amounts come from the invoice totals. Items with credit
                                    // bases 100.00 and 50.00 give VL_BC_PIS 150.00.
                                    r.VL_BC_PIS = itens.Sum(item => ConvertValue.ToDecimal(item.BASEPISCRED));
                                    r.VL_PIS = ConvertValue.ToDecimal(nota.TOTPISCRED);
                                    r.VL_BC_COFINS = itens.Sum(item => ConvertValue.ToDecimal(item.BASECOFINSCRED));
                                    r.VL_COFINS = ConvertValue.ToDecimal(nota.TOTCOFINSCRED);
                                    // Retained PIS and COFINS are always left null.
                                    r.VL_PIS_RET = null;
                                    r.VL_COFINS_RET = null;
                                    r.VL_ISS = ConvertValue.ToDecimal(nota.VLRISS);
                                }
                                BLOCO_A._RA100.Add(r);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Retorna as infomações do registro A110 à variável _RA110
        /// </summary>
        /// <remarks></remarks>
        public class RA110DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // The list is cleared so each run rebuilds A110 from the current A100 list.
                    BLOCO_A._RA110.Clear();
                    int cod = 1;
                    foreach (BLOCO_A.RA100 ra100 in BLOCO_A._RA100)
                    {
                        // The invoice is matched by its id and by CODNOTA as text equal to
                        // NUM_DOC, which RA100DAO filled through ConvertValue.ToString. Both
                        // conversions must give the same text for a match, and status "CA" is
                        // excluded.
                        NFENTRADA nota = BLOCO_A.NFENTRADA.FirstOrDefault(n => n.CODNOTA.ToString() == ra100.NUM_DOC && n.IDENF == ra100.ID_TABELA && n.STATUS_NF != "CA");
                        if (!(nota is null))
                        {
                            // The invoice's complementary-information id selects rows of
                            // CDINFOCOMPLEMENTAR. Each matching row becomes one A110 record under
                            // this A100.
                            int idComplementar = ConvertValue.ToInt(nota.IDINFOCOMPLEMENTAR);

                            var dsComplementos = Globals.DBSOLUS.Tables.CDINFOCOMPLEMENTAR
                                .FindAll((CDINFOCOMPLEMENTAR obs) => obs.IDINFOCOMPLEMENTAR == idComplementar);

                            foreach (CDINFOCOMPLEMENTAR row in dsComplementos)
                            {
                                BLOCO_A.RA110 r = default;
                                // PK keeps counting across all invoices, while FK ties the record
                                // to its A100.
                                r.PK = cod++;
                                r.FK = ra100.PK;
                                r.COD_INF = row.IDINFOCOMPLEMENTAR;
                                r.TXT_COMPL = row.INFO;
                                BLOCO_A._RA110.Add(r);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        public class RA111DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        public class RA120DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        public class RA170DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // Clearing first keeps a repeated run from duplicating item records.
                    _RA170.Clear();
                    int cod = 1;

                    foreach (RA100 ra100 in _RA100)
                    {
                        // Matching works as in RA110DAO: by id and by CODNOTA text. Here the
                        // cancelled status is checked separately on the next line.
                        NFENTRADA nota = NFENTRADA.FirstOrDefault(n => n.CODNOTA.ToString() == ra100.NUM_DOC && n.IDENF == ra100.ID_TABELA);
                        if (!(nota is null) && nota.STATUS_NF != "CA")
                        {
                            // NUM_ITEM restarts at 1 for each invoice, while PK keeps counting.
                            // Two invoices with 3 and 2 items give NUM_ITEM 1, 2, 3, 1, 2 and PK 1
                            // to 5.
                            int num = 1;
                            var dsItens = NFENTRADAITEM.FindAll(item => item.IDENF == nota.IDENF);
                            foreach (NFENTRADAITEM item in dsItens)
                            {
                                RA170 r = default;
                                r.PK = cod++;
                                r.FK = ra100.PK;
                                r.NUM_ITEM = num++;
                                r.COD_ITEM = ConvertValue.ToString(item.CODPROD);
                                r.DESCR_COMPL = item.DESCRNF;
                                r.VL_ITEM = ConvertValue.ToDecimal(item.VLRTOTAL);
                                r.VL_DESC = ConvertValue.ToDecimal(item.VLRDESC);
                                // The item's CST is converted through CST.GetCodCST with the tax
                                // kind, once for PIS here and once for COFINS below.
                                r.CST_PIS = ConvertValue.ToInt(CST.GetCodCST(item.CSTPIS, CSTTipoPisCofins.PIS));
                                r.VL_BC_PIS = ConvertValue.ToDecimal(item.BASEPISCRED);
                                r.ALIQ_PIS = ConvertValue.ToDecimal(item.PERCPISCRED);
                                r.VL_PIS = ConvertValue.ToDecimal(item.VLRPISCRED);
                                r.CST_COFINS = ConvertValue.ToInt(CST.GetCodCST(item.CSTCOFINS, CSTTipoPisCofins.COFINS));
                                r.VL_BC_COFINS = ConvertValue.ToDecimal(item.BASECOFINSCRED);
                                r.ALIQ_COFINS = ConvertValue.ToDecimal(item.PERCCOFINSCRED);
                                r.VL_COFINS = ConvertValue.ToDecimal(item.VLRCOFINSCRED);

                                // The credit base nature is set only when the PIS CST generates
                                // credit and the PIS rate is above 0. A null CSTPIS is checked as
                                // 0, and a PIS rate of 0 or null leaves NAT_BC_CRED null.
                                if (CST.CSTGeraCredito(item.CSTPIS ?? 0, CSTTipoPisCofins.PIS) && r.ALIQ_PIS.HasValue && r.ALIQ_PIS.Value > 0)
                                {
                                    r.NAT_BC_CRED = ConvertValue.ToInt(NaturezaBCCredito.GetCodBCCredito(item.COD_NAT_BC_CRED_PIS));
                                }
                                else
                                {
                                    r.NAT_BC_CRED = null;
                                }
                                // The credit origin is 1 when the entry CFOP text begins with "3",
                                // and 0 otherwise. CFOP 3102 gives 1, and 1102 gives 0.
                                r.IND_ORIG_CRED = (ConvertValue.ToString(item.CFOP_ENTRADA).StartsWith("3") ? 1 : 0);
                                // The account comes from the financial entries of type "E" linked
                                // to the invoice id, and the first one is used. Every item of the
                                // invoice gets the same account, and COD_CTA stays null when no
                                // entry is found.
                                var planoContas = FinanceiroBO.GetPLANO_CONTASByLANC_FINRef("E", nota.IDENF);
                                if (planoContas.Any())
                                {
                                    var plano = planoContas.FirstOrDefault();
                                    if (!(plano is null))
                                        r.COD_CTA = plano.CODPLANOCONTAS;
                                }

                                _RA170.Add(r);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        public class RA990DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // A990 is rebuilt on each run and must come after every other DAO of the
                    // block, since it counts their lists.
                    _RA990.Clear();

                    int cod = 1;

                    RA990 r = default;
                    r.PK = cod++;
                    // The count covers every block A record plus 1 for this A990 line itself. One
                    // A001, 2 A010, 5 A100, no A110, A111 or A120, and 12 A170 give 21.
                    r.QTD_LIN_A = (_RA001.Count + _RA010.Count + _RA100.Count + _RA110.Count + _RA111.Count
                        + _RA120.Count + _RA170.Count + 1);

                    _RA990.Add(r);
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// This is the opening record of block A. Only REG and IND_MOV go into its line; FK and PK
        /// only link records.
        /// </summary>
        public struct RA001
        {
            /// <summary>
            /// REG is fixed for each struct and is the first field LINHA adds.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG => "A001";

            public int FK { get; set; }

            public int PK { get; set; }

            private int _IND_MOV;
            [RAttribute(FieldType.Alphanumeric, 1)]
            public int IND_MOV { get => _IND_MOV; set => _IND_MOV = value; }

            /// <summary>
            /// ArquivoDigital builds the text line from this record. The order of the Add calls,
            /// given by property name, sets the order of the fields in the line.
            /// </summary>
            public string LINHA
            {
                get
                {
                    var line = new ArquivoDigital(this);
                    line.Add("REG");
                    line.Add("IND_MOV");
                    return line.ToString();
                }
            }
        }

        /// <summary>
        /// There is one A010 record per company found in the invoices, identified by CNPJ. Its FK
        /// points to A001 and its PK is the FK of that company's A100 records.
        /// </summary>
        public struct RA010
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG => "A010";

            public int FK { get; set; }

            public int PK { get; set; }

            private string _CNPJ;
            [RAttribute(FieldType.Numeric, 14, true)]
            public string CNPJ { get => _CNPJ; set => _CNPJ = value; }
            public string LINHA
            {
                get
                {
                    // Only REG and CNPJ go into the line; FK and PK stay out.
                    var line = new ArquivoDigital(this);
                    line.Add("REG");
                    line.Add("CNPJ");
                    return line.ToString();
                }
            }
        }

        /// <summary>
        /// This closing record holds the block's line count computed by RA990DAO.
        /// </summary>
        public struct RA990
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG => "A990";

            public int FK { get; set; }

            public int PK { get; set; }

            private int _QTD_LIN_A;
            [RAttribute(FieldType.Numeric)]
            public int QTD_LIN_A { get => _QTD_LIN_A; set => _QTD_LIN_A = value; }
            public string LINHA
            {
                get
                {
                    // The line carries REG and the count, in that order.
                    var line = new ArquivoDigital(this);
                    line.Add("REG");
                    line.Add("QTD_LIN_A");
                    return line.ToString();
                }
            }
        }

        /// <summary>
        /// There is one A100 record per invoice. ID_TABELA, FK and PK are not among the fields
        /// LINHA adds.
        /// </summary>
        public struct RA100
        {
            /// <summary>
            /// This holds the invoice IDENF so dependent DAOs can find the source invoice.
            /// </summary>
            public int ID_TABELA { get; set; }

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG => "A100";

            public int FK { get; set; }

            public int PK { get; set; }

            private int _IND_OPER;
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public int IND_OPER { get => _IND_OPER; set => _IND_OPER = value; }
            private int _IND_EMIT;
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public int IND_EMIT { get => _IND_EMIT; set => _IND_EMIT = value; }
            private int? _COD_PART;
            [RAttribute(FieldType.Alphanumeric, 60)]
            public int? COD_PART { get => _COD_PART; set => _COD_PART = value; }
            private int _COD_SIT;
            [RAttribute(FieldType.Numeric, 2, true)]
            public int COD_SIT { get => _COD_SIT; set => _COD_SIT = value; }
            private string _SER;
            [RAttribute(FieldType.Alphanumeric, 20)]
            public string SER { get => _SER; set => _SER = value; }
            private string _SUB;
            [RAttribute(FieldType.Alphanumeric, 20)]
            public string SUB { get => _SUB; set => _SUB = value; }
            private string _NUM_DOC;
            [RAttribute(FieldType.Alphanumeric, 60)]
            public string NUM_DOC { get => _NUM_DOC; set => _NUM_DOC = value; }
            private string _CHV_NFSE;
            [RAttribute(FieldType.Alphanumeric, 60)]
            public string CHV_NFSE { get => _CHV_NFSE; set => _CHV_NFSE = value; }
            private DateTime? _DT_DOC;
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime? DT_DOC { get => _DT_DOC; set => _DT_DOC = value; }
            private DateTime? _DT_EXE_SERV;
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime? DT_EXE_SERV { get => _DT_EXE_SERV; set => _DT_EXE_SERV = value; }
            private decimal? _VL_DOC;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DOC { get => _VL_DOC; set => _VL_DOC = value; }
            private int? _IND_PGTO;
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public int? IND_PGTO { get => _IND_PGTO; set => _IND_PGTO = value; }
            private decimal? _VL_DESC;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC { get => _VL_DESC; set => _VL_DESC = value; }
            private decimal? _VL_BC_PIS;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_PIS { get => _VL_BC_PIS; set => _VL_BC_PIS = value; }
            private decimal? _VL_PIS;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS { get => _VL_PIS; set => _VL_PIS = value; }
            private decimal? _VL_BC_COFINS;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_COFINS { get => _VL_BC_COFINS; set => _VL_BC_COFINS = value; }
            private decimal? _VL_COFINS;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS { get => _VL_COFINS; set => _VL_COFINS = value; }
            private decimal? _VL_PIS_RET;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS_RET { get => _VL_PIS_RET; set => _VL_PIS_RET = value; }
            private decimal? _VL_COFINS_RET;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS_RET { get => _VL_COFINS_RET; set => _VL_COFINS_RET = value; }
            private decimal? _VL_ISS;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_ISS { get => _VL_ISS; set => _VL_ISS = value; }
            public string LINHA
            {
                get
                {
                    // For a record marked as cancelled, the value fields that RA100DAO leaves
                    // unset hold their defaults here, null for the nullable ones.
                    var line = new ArquivoDigital(this);
                    line.Add("REG");
                    line.Add("IND_OPER");
                    line.Add("IND_EMIT");
                    line.Add("COD_PART");
                    line.Add("COD_SIT");
                    line.Add("SER");
                    line.Add("SUB");
                    line.Add("NUM_DOC");
                    line.Add("CHV_NFSE");
                    line.Add("DT_DOC");
                    line.Add("DT_EXE_SERV");
                    line.Add("VL_DOC");
                    line.Add("IND_PGTO");
                    line.Add("VL_DESC");
                    line.Add("VL_BC_PIS");
                    line.Add("VL_PIS");
                    line.Add("VL_BC_COFINS");
                    line.Add("VL_COFINS");
                    line.Add("VL_PIS_RET");
                    line.Add("VL_COFINS_RET");
                    line.Add("VL_ISS");
                    return line.ToString();
                }
            }
            private string _CNPJ_CPF;
            [RAttribute(FieldType.Alphanumeric, 20)]
            public string CNPJ_CPF { get => _CNPJ_CPF; set => _CNPJ_CPF = value; }
        }

        /// <summary>
        /// Each complementary-information record belongs to the A100 whose PK equals its FK.
        /// </summary>
        public struct RA110
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG => "A110";

            public int FK { get; set; }

            public int PK { get; set; }

            private int _COD_INF;
            [RAttribute(FieldType.Alphanumeric, 6)]
            public int COD_INF { get => _COD_INF; set => _COD_INF = value; }
            private string _TXT_COMPL;
            [RAttribute(FieldType.Alphanumeric)]
            public string TXT_COMPL { get => _TXT_COMPL; set => _TXT_COMPL = value; }
            public string LINHA
            {
                get
                {
                    // COD_INF and TXT_COMPL follow REG in the line, taken from the
                    // CDINFOCOMPLEMENTAR row.
                    var line = new ArquivoDigital(this);
                    line.Add("REG");
                    line.Add("COD_INF");
                    line.Add("TXT_COMPL");
                    return line.ToString();
                }
            }
        }

        /// <summary>
        /// This record holds a process number and its indicator, linked to a parent by FK.
        /// </summary>
        public struct RA111
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG => "A111";

            public int FK { get; set; }

            public int PK { get; set; }

            private string _NUM_PROC;
            [RAttribute(FieldType.Alphanumeric, 15)]
            public string NUM_PROC { get => _NUM_PROC; set => _NUM_PROC = value; }
            private int _IND_PROC;
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public int IND_PROC { get => _IND_PROC; set => _IND_PROC = value; }
            public string LINHA
            {
                get
                {
                    // The line holds REG, NUM_PROC and IND_PROC in that order.
                    var line = new ArquivoDigital(this);
                    line.Add("REG");
                    line.Add("NUM_PROC");
                    line.Add("IND_PROC");
                    return line.ToString();
                }
            }
        }
        /// <summary>
        /// This record holds service totals, PIS and COFINS bases and amounts, and payment dates,
        /// linked to a parent by FK.
        /// </summary>
        public struct RA120
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG => "A120";

            public int FK { get; set; }

            public int PK { get; set; }

            private decimal _VL_TOT_SERV;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_TOT_SERV { get => _VL_TOT_SERV; set => _VL_TOT_SERV = value; }
            private decimal _VL_BC_PIS;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_PIS { get => _VL_BC_PIS; set => _VL_BC_PIS = value; }
            private decimal? _VL_PIS_IMP;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS_IMP { get => _VL_PIS_IMP; set => _VL_PIS_IMP = value; }
            private DateTime? _DT_PAG_PIS;
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime? DT_PAG_PIS { get => _DT_PAG_PIS; set => _DT_PAG_PIS = value; }
            private decimal _VL_BC_COFINS;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_COFINS { get => _VL_BC_COFINS; set => _VL_BC_COFINS = value; }
            private decimal? _VL_COFINS_IMP;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS_IMP { get => _VL_COFINS_IMP; set => _VL_COFINS_IMP = value; }
            private DateTime? _DT_PAG_COFINS;
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime? DT_PAG_COFINS { get => _DT_PAG_COFINS; set => _DT_PAG_COFINS = value; }
            private int _LOC_EXE_SERV;
            [RAttribute(FieldType.Alphanumeric, 1)]
            public int LOC_EXE_SERV { get => _LOC_EXE_SERV; set => _LOC_EXE_SERV = value; }
            public string LINHA
            {
                get
                {
                    // Fields go into the line in the order of these Add calls, PIS values before
                    // COFINS values.
                    var line = new ArquivoDigital(this);
                    line.Add("REG");
                    line.Add("VL_TOT_SERV");
                    line.Add("VL_BC_PIS");
                    line.Add("VL_PIS_IMP");
                    line.Add("DT_PAG_PIS");
                    line.Add("VL_BC_COFINS");
                    line.Add("VL_COFINS_IMP");
                    line.Add("DT_PAG_COFINS");
                    line.Add("LOC_EXE_SERV");
                    return line.ToString();
                }
            }
        }
        /// <summary>
        /// This is one item of an A100 invoice. NUM_ITEM numbers items within their invoice, while
        /// PK is unique across the list.
        /// </summary>
        public struct RA170
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG => "A170";

            public int FK { get; set; }

            public int PK { get; set; }

            private int _NUM_ITEM;
            [RAttribute(FieldType.Numeric, 4)]
            public int NUM_ITEM { get => _NUM_ITEM; set => _NUM_ITEM = value; }
            private string _COD_ITEM;
            [RAttribute(FieldType.Alphanumeric, 60)]
            public string COD_ITEM { get => _COD_ITEM; set => _COD_ITEM = value; }
            private string _DESCR_COMPL;
            [RAttribute(FieldType.Alphanumeric)]
            public string DESCR_COMPL { get => _DESCR_COMPL; set => _DESCR_COMPL = value; }
            private decimal _VL_ITEM;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_ITEM { get => _VL_ITEM; set => _VL_ITEM = value; }
            private decimal? _VL_DESC;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC { get => _VL_DESC; set => _VL_DESC = value; }
            private int? _NAT_BC_CRED;
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public int? NAT_BC_CRED { get => _NAT_BC_CRED; set => _NAT_BC_CRED = value; }
            private int? _IND_ORIG_CRED;
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public int? IND_ORIG_CRED { get => _IND_ORIG_CRED; set => _IND_ORIG_CRED = value; }
            private int _CST_PIS;
            [RAttribute(FieldType.Numeric, 2, true)]
            public int CST_PIS { get => _CST_PIS; set => _CST_PIS = value; }
            private decimal? _VL_BC_PIS;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_PIS { get => _VL_BC_PIS; set => _VL_BC_PIS = value; }
            private decimal? _ALIQ_PIS;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? ALIQ_PIS { get => _ALIQ_PIS; set => _ALIQ_PIS = value; }
            private decimal? _VL_PIS;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS { get => _VL_PIS; set => _VL_PIS = value; }
            private int _CST_COFINS;
            [RAttribute(FieldType.Numeric, 2, true)]
            public int CST_COFINS { get => _CST_COFINS; set => _CST_COFINS = value; }
            private decimal _VL_BC_COFINS;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_COFINS { get => _VL_BC_COFINS; set => _VL_BC_COFINS = value; }
            private decimal _ALIQ_COFINS;
            [RAttribute(FieldType.Numeric, 6, false, 2)]
            public decimal ALIQ_COFINS { get => _ALIQ_COFINS; set => _ALIQ_COFINS = value; }
            private decimal _VL_COFINS;
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_COFINS { get => _VL_COFINS; set => _VL_COFINS = value; }
            private string _COD_CTA;
            [RAttribute(FieldType.Alphanumeric, 60)]
            public string COD_CTA { get => _COD_CTA; set => _COD_CTA = value; }
            private string _COD_CCUS;
            [RAttribute(FieldType.Alphanumeric, 60)]
            public string COD_CCUS { get => _COD_CCUS; set => _COD_CCUS = value; }
            public string LINHA
            {
                get
                {
                    // The Add calls put the credit nature and origin ahead of the PIS and COFINS
                    // fields, with the account and cost center last.
                    var line = new ArquivoDigital(this);
                    line.Add("REG");
                    line.Add("NUM_ITEM");
                    line.Add("COD_ITEM");
                    line.Add("DESCR_COMPL");
                    line.Add("VL_ITEM");
                    line.Add("VL_DESC");
                    line.Add("NAT_BC_CRED");
                    line.Add("IND_ORIG_CRED");
                    line.Add("CST_PIS");
                    line.Add("VL_BC_PIS");
                    line.Add("ALIQ_PIS");
                    line.Add("VL_PIS");
                    line.Add("CST_COFINS");
                    line.Add("VL_BC_COFINS");
                    line.Add("ALIQ_COFINS");
                    line.Add("VL_COFINS");
                    line.Add("COD_CTA");
                    line.Add("COD_CCUS");
                    return line.ToString();
                }
            }
        }
    }
}

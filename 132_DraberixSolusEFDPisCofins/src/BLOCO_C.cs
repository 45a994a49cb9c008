/*
 * Builds the data for the C records by caching static queries and filling one static list per
 * record type. The queries select entry notes, invoices, point-of-sale sales and summary maps,
 * mostly limited to Globals.DtInicial..DtFinal. Each DAO's Retrieve clears its list and refills
 * it. Each query is built on its first read and then kept; assigning null through a setter makes
 * the next read rebuild it, for example for a new period. The item queries read the note queries'
 * backing fields directly, so the matching note property must be read or set first, as
 * RC001DAO.Retrieve does by counting them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using NFENTRADA = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADA;
using NFFAT = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT;

namespace Draberix.Solus.EFD.PisCofins
{
    internal sealed partial class BLOCO_C
    {
        #region QUERYS 

        public static List<RalmefenItemMapaResumo> itensMapaResumoConsolidados;

        /// <summary>
        /// On first read this takes BLOCO_0.EMPRESA, so both blocks share the same company query
        /// unless a caller assigns another one through the setter.
        /// </summary>
        private static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.EMPRESA> _EMPRESA;
        public static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.EMPRESA> EMPRESA
        {
            get
            {
                if (_EMPRESA == null)
                {
                    _EMPRESA = BLOCO_0.EMPRESA;
                }
                return _EMPRESA;
            }
            set { _EMPRESA = value; }
        }

        private static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADA> _NFENTRADA_CREDITO;
        public static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADA> NFENTRADA_CREDITO
        {
            get
            {
                if (_NFENTRADA_CREDITO == null)
                {
                    // A note is included when its store code equals the first company row's
                    // CODLOJA as an integer, DTENTRADA falls in the inclusive period,
                    // bloco_efd_pis_cofins is "C" in any case, STATUS_NF is not "CA", and
                    // COD_DOC_ICMS is one of the eight listed codes. It must also have a header
                    // TIPOOPERACAO of "C" or at least one item marked "C". For example, a note
                    // with header "D" and one "C" item is still included.
                    _NFENTRADA_CREDITO = Globals.DBSOLUSQueries.NFENTRADAQuery.FindAll(nota => 
                            nota.CODLOJA == EMPRESA.FirstOrDefault().CODLOJA.ToInt32() &&
                            nota.DTENTRADA >= Globals.DtInicial && nota.DTENTRADA <= Globals.DtFinal &&
                            nota.bloco_efd_pis_cofins.ToUpper().Equals("C") && nota.STATUS_NF!="CA" &&
                            (nota.COD_DOC_ICMS=="01"     || nota.COD_DOC_ICMS=="1B" || nota.COD_DOC_ICMS=="04" ||
                             nota.COD_DOC_ICMS=="55"     || nota.COD_DOC_ICMS=="02" || nota.COD_DOC_ICMS=="06" ||
                             nota.COD_DOC_ICMS=="29"     || nota.COD_DOC_ICMS=="28") &&
                            (nota.TIPOOPERACAO == "C" || Globals.DBSOLUSQueries.NFENTRADAITEMQuery.Exists(item => item.TIPOOPERACAO == "C" && item.IDENF == nota.IDENF)));
                }
                return _NFENTRADA_CREDITO;
            }
            set { _NFENTRADA_CREDITO = value; }
        }

        private static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADAITEM> _NFENTRADAITEM_CREDITO;
        public static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADAITEM> NFENTRADAITEM_CREDITO
        {
            get
            {
                if (_NFENTRADAITEM_CREDITO == null)
                {
                    // Keeps only items whose note is in _NFENTRADA_CREDITO and which are
                    // themselves marked "C". A note admitted through its header "C" but having no
                    // "C" items contributes no items here. This depends on the field already
                    // holding the note query.
                    _NFENTRADAITEM_CREDITO = Globals.DBSOLUSQueries.NFENTRADAITEMQuery.FindAll(item =>
                            _NFENTRADA_CREDITO.Exists(nf => nf.IDENF == item.IDENF) &&
                            item.TIPOOPERACAO == "C");
                }
                return _NFENTRADAITEM_CREDITO;
            }
            set { _NFENTRADAITEM_CREDITO = value; }
        }

        private static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT> _NFFAT_CREDITO;
        public static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT> NFFAT_CREDITO
        {
            get
            {
                if (_NFFAT_CREDITO == null)
                {
                    // Selects output-type "E" invoices in the period. The document code is found
                    // by taking the first CDFORMULARIOS row for the invoice's CODFORM and matching
                    // its id_fis_doc_icms against the fis_doc_icms rows with one of the four
                    // listed codes. Inclusion also needs a header or item TIPOOPERACAO of "C".
                    // Unlike NFENTRADA_CREDITO, this query has no store-code condition.
                    _NFFAT_CREDITO = Globals.DBSOLUSQueries.NFFATQuery.FindAll(nota =>
                            nota.DTEMISSAO >= Globals.DtInicial && nota.DTEMISSAO <= Globals.DtFinal &&
                            nota.TIPOES.Equals("E") && Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis => fis.cod_doc_icms == "01" || fis.cod_doc_icms == "1B" || fis.cod_doc_icms == "04" || fis.cod_doc_icms == "55").Exists(fis => fis.id_fis_doc_icms == Globals.DBSOLUS.Tables.CDFORMULARIOS.Where(cdform => cdform.CODFORM == nota.CODFORM).FirstOrDefault().id_fis_doc_icms) &&
                            (nota.TIPOOPERACAO == "C" || Globals.DBSOLUSQueries.NFFATITEMQuery.Exists(item => item.TIPOOPERACAO == "C" && item.IDNFFAT == nota.IDNFFAT)));
                }
                return _NFFAT_CREDITO;
            }
            set { _NFFAT_CREDITO = value; }
        }

        private static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM> _NFFATITEM_CREDITO;
        public static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM> NFFATITEM_CREDITO
        {
            get
            {
                if (_NFFATITEM_CREDITO == null)
                {
                    // Same pairing as NFENTRADAITEM_CREDITO: only "C" items of invoices already in
                    // _NFFAT_CREDITO, so NFFAT_CREDITO must have been read first.
                    _NFFATITEM_CREDITO = Globals.DBSOLUSQueries.NFFATITEMQuery.FindAll(item =>
                            _NFFAT_CREDITO.Exists(nf => nf.IDNFFAT == item.IDNFFAT) &&
                            item.TIPOOPERACAO == "C");
                }
                return _NFFATITEM_CREDITO;
            }
            set { _NFFATITEM_CREDITO = value; }
        }

        private static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.VDAPDV> _VDAPDV_MOD2D;
        public static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.VDAPDV> VDAPDV_MOD2D
        {
            get
            {
                if (_VDAPDV_MOD2D == null)
                {
                   // The filter here is only on MODELO_DOC equal to "2D" in any case. Any period
                   // or store limit has to come from VDAPDVQuery itself.
                   _VDAPDV_MOD2D = Globals.DBSOLUSQueries.VDAPDVQuery.FindAll(v => v.MODELO_DOC.ToUpper()=="2D");

                }
                return _VDAPDV_MOD2D;
            }
            set { _VDAPDV_MOD2D = value; }
        }

        private static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.VDAPDV> _VDAPDV_MOD59;
        public static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.VDAPDV> VDAPDV_MOD59
        {
            get
            {
                if (_VDAPDV_MOD59 == null)
                {
                    // Keeps the rows of VDAPDVQuery59 whose trimmed CHAVE_ACESSO is not blank.
                    _VDAPDV_MOD59 = Globals.DBSOLUSQueries.VDAPDVQuery59.FindAll(v => v.CHAVE_ACESSO.Trim() != "");
                                               
                }
                return _VDAPDV_MOD59;
            }
            set { _VDAPDV_MOD59 = value; }
        }

        private static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.CDMAPARESUMO> _CDMAPARESUMO;
        public static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.CDMAPARESUMO> CDMAPARESUMO
        {
            get
            {
                if (_CDMAPARESUMO == null)
                {
                    // Summary maps whose DTMAPA lies in the inclusive period. The rows are read
                    // straight from the table rather than through a prepared query.
                    _CDMAPARESUMO = Globals.DBSOLUS.Tables.CDMAPARESUMO.FindAll(mapa => mapa.DTMAPA >= Globals.DtInicial && mapa.DTMAPA <= Globals.DtFinal);

                    
                }
                return _CDMAPARESUMO;
            }
            set { _CDMAPARESUMO = value; }
        }

        private static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT> _NFFAT_DEBITO;
        public static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT> NFFAT_DEBITO
        {
            get
            {
                if (_NFFAT_DEBITO == null)
                {
                    // Selects "S" invoices in the period whose form maps to one of five document
                    // codes; unlike the credit query, "02" is among them. An invoice qualifies
                    // through a header "D", any item "D", or a null header TIPOOPERACAO together
                    // with CODSTATUSNFE equal to 8.
                    _NFFAT_DEBITO = Globals.DBSOLUSQueries.NFFATQuery.FindAll(nota =>
                            nota.DTEMISSAO >= Globals.DtInicial && nota.DTEMISSAO <= Globals.DtFinal &&
                            nota.TIPOES.Equals("S") && Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis => fis.cod_doc_icms == "01" || fis.cod_doc_icms == "1B" || fis.cod_doc_icms == "04" || fis.cod_doc_icms == "55" || fis.cod_doc_icms == "02"  ).Exists(fis => fis.id_fis_doc_icms == Globals.DBSOLUS.Tables.CDFORMULARIOS.Where(cdform => cdform.CODFORM == nota.CODFORM).FirstOrDefault().id_fis_doc_icms) &&
                            (nota.TIPOOPERACAO == "D" || Globals.DBSOLUSQueries.NFFATITEMQuery.Exists(item => item.TIPOOPERACAO == "D" && item.IDNFFAT == nota.IDNFFAT) || (nota.TIPOOPERACAO == null && nota.CODSTATUSNFE == 8)));
                }
                return _NFFAT_DEBITO;
            }
            set { _NFFAT_DEBITO = value; }
        }

        private static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM> _NFFATITEM_DEBITO;
        public static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM> NFFATITEM_DEBITO
        {
            get
            {
                if (_NFFATITEM_DEBITO == null)
                {
                    // Only "D" items are kept. An invoice admitted solely through the
                    // null-operation, status-8 branch therefore contributes items only if some of
                    // them are marked "D".
                    _NFFATITEM_DEBITO = Globals.DBSOLUSQueries.NFFATITEMQuery.FindAll(item =>
                            _NFFAT_DEBITO.Exists(nf => nf.IDNFFAT == item.IDNFFAT) &&
                            item.TIPOOPERACAO == "D");
                }
                return _NFFATITEM_DEBITO;
            }
            set { _NFFATITEM_DEBITO = value; }
        }
        #endregion QUERYS


        #region REGISTROS
        /// <summary>
        /// These lists are static and shared by every caller of the class. Each DAO clears its own
        /// list before adding, so repeated Retrieve calls replace the content instead of piling it
        /// up.
        /// </summary>
        public static List<RC001> _RC001 = new List<RC001>();
        public static List<RC010> _RC010 = new List<RC010>();
        public static List<RC100> _RC100 = new List<RC100>();
        public static List<RC110> _RC110 = new List<RC110>();
        public static List<RC111> _RC111 = new List<RC111>();
        public static List<RC120> _RC120 = new List<RC120>();
        public static List<RC170> _RC170 = new List<RC170>();
        public static List<RC180> _RC180 = new List<RC180>();
        public static List<RC181> _RC181 = new List<RC181>();
        public static List<RC185> _RC185 = new List<RC185>();
        public static List<RC188> _RC188 = new List<RC188>();
        public static List<RC190> _RC190 = new List<RC190>();
        public static List<RC191> _RC191 = new List<RC191>();
        public static List<RC195> _RC195 = new List<RC195>();
        public static List<RC198> _RC198 = new List<RC198>();
        public static List<RC199> _RC199 = new List<RC199>();
        public static List<RC380> _RC380 = new List<RC380>();
        public static List<RC381> _RC381 = new List<RC381>();
        public static List<RC385> _RC385 = new List<RC385>();
        public static List<RC395> _RC395 = new List<RC395>();
        public static List<RC396> _RC396 = new List<RC396>();
        public static List<RC400> _RC400 = new List<RC400>();
        public static List<RC405> _RC405 = new List<RC405>();
        public static List<RC481> _RC481 = new List<RC481>();
        public static List<RC485> _RC485 = new List<RC485>();
        public static List<RC489> _RC489 = new List<RC489>();
        public static List<RC490> _RC490 = new List<RC490>();
        public static List<RC491> _RC491 = new List<RC491>();
        public static List<RC495> _RC495 = new List<RC495>();
        public static List<RC499> _RC499 = new List<RC499>();
        public static List<RC500> _RC500 = new List<RC500>();
        public static List<RC501> _RC501 = new List<RC501>();
        public static List<RC505> _RC505 = new List<RC505>();
        public static List<RC509> _RC509 = new List<RC509>();
        public static List<RC600> _RC600 = new List<RC600>();
        public static List<RC601> _RC601 = new List<RC601>();
        public static List<RC605> _RC605 = new List<RC605>();
        public static List<RC609> _RC609 = new List<RC609>();
        public static List<RC800> _RC800 = new List<RC800>();
        public static List<RC810> _RC810 = new List<RC810>();
        public static List<RC820> _RC820 = new List<RC820>();
        public static List<RC830> _RC830 = new List<RC830>();
        public static List<RC860> _RC860 = new List<RC860>();
        public static List<RC870> _RC870 = new List<RC870>();
        public static List<RC880> _RC880 = new List<RC880>();
        public static List<RC890> _RC890 = new List<RC890>();
        public static List<RC990> _RC990 = new List<RC990>();


        #endregion REGISTROS


        #region DAO REGISTROS


        #region C001
        /// <summary>
        /// Produces the single C001 record, whose IND_MOV depends on whether any of the block's
        /// sources has rows.
        /// </summary>
        public class RC001DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _RC001.Clear();

                    // The counts of the six source queries are added together. Counting also
                    // builds and caches each query, which sets the note fields that the item
                    // queries later read.
                    int relogem = 0;
                                                          
                    //C100
                    relogem += NFENTRADA_CREDITO.Count();

                    //C120
                    relogem += NFFAT_CREDITO.Count();

                    //C320- 2D
                    relogem += NFFAT_DEBITO.Count();

                    //C380-2D
                    relogem += VDAPDV_MOD2D.Count();

                    //C400-59
                    relogem += VDAPDV_MOD59.Count();

                    //C800-59
                    relogem += CDMAPARESUMO.Count();

                    RC001 c = new RC001();
                    // PK 1 is the key that the C010 record refers to through its FK.
                    c.PK = 1;
                    // Any positive total gives 0, and an empty total gives 1. For example, with 0
                    // entry notes, 0 invoices and 3 model-2D sales, the total is 3 and IND_MOV is
                    // 0.
                    c.IND_MOV = (relogem > 0 ? 0 : 1);
                    
                    _RC001.Add(c);
                }
                catch (Exception erro)
                {
                    // The error is logged before it is thrown again, so the caller still sees the
                    // failure after the log entry is written.
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
        }
        #endregion C001

        #region C010
        public class RC010DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _RC010.Clear();

                    // Exactly one C010 is produced, always linked to C001 by FK 1.
                    RC010 c = new RC010();
                    c.PK = 1;
                    c.FK = 1;
                    // The CNPJ is read from BLOCO_0.EMPRESA, not from this class's EMPRESA
                    // property, so a company query assigned through BLOCO_C.EMPRESA does not
                    // change it. If that query has no rows, FirstOrDefault returns null and
                    // reading CNPJ throws, which the catch below logs and rethrows.
                    c.CNPJ = BLOCO_0.EMPRESA.FirstOrDefault().CNPJ;
                    c.IND_ESCRI = 2;

                    _RC010.Add(c);

                }
                catch (Exception erro)
                {
                    // Same log-then-rethrow handling as C001, so a failing company lookup stops
                    // the caller.
                    Globals.gravaLog(erro);
                    throw erro;
                }

            }

        }
        #endregion C010

        #region C100
        public partial class RC100DAO : IRegistroDAO
        {
            /// <summary>
            /// Per-instance references to entry credit notes and debit invoices. Unlike the static
            /// queries above, their values are not shared between DAO instances.
            /// </summary>
            private IQueryable<NFENTRADA> _NFENTRADACREDITO_RC100;
            private IQueryable<NFFAT> _NFFATDEBITO_RC100;            
           
        }
        #endregion C100

        #endregion DAO REGISTROS
    }
}

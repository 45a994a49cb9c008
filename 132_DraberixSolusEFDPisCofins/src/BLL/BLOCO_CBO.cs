/*
 * Builds block C of the EFD PIS/Cofins digital file by loading each C record type through its DAO
 * into the shared static lists on BLOCO_C, then walking those lists into text lines. Gerar must
 * run first: it calls each DAO's Retrieve in a fixed order and clears some BLOCO_C static fields
 * between calls. ListBloco then reads only BLOCO_C's static lists, nesting each child record's
 * line under the parent whose PK equals its FK, and ArquivoDigitalBloco joins those lines into one
 * text. The constructor calls Dispose, so every new instance starts by replacing its DAOs and
 * nulling the BLOCO_C static fields that Dispose lists.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.EFD.PisCofins.BLL
{
    internal class BLOCO_CBO : IBlocoBO, IDisposable
    {
        #region Atributos
        /// <summary>
        /// Static, so all instances share it; it holds the line count from the most recent read of
        /// ListBloco, including the C001 and C990 lines, and is not updated by Gerar.
        /// </summary>
        public static Int32 contador;
        /// <summary>
        /// One DAO per record type, each created at construction and created again by Dispose;
        /// Gerar calls Retrieve on them, and the records they load are read back from the static
        /// lists on BLOCO_C, not through these fields.
        /// </summary>
        BLOCO_C.RC001DAO _RC001DAO = new BLOCO_C.RC001DAO();
        BLOCO_C.RC010DAO _RC010DAO = new BLOCO_C.RC010DAO();
        BLOCO_C.RC100DAO _RC100DAO = new BLOCO_C.RC100DAO();
        BLOCO_C.RC110DAO _RC110DAO = new BLOCO_C.RC110DAO();
        BLOCO_C.RC111DAO _RC111DAO = new BLOCO_C.RC111DAO();
        BLOCO_C.RC120DAO _RC120DAO = new BLOCO_C.RC120DAO();
        BLOCO_C.RC170DAO _RC170DAO = new BLOCO_C.RC170DAO();
        BLOCO_C.RC180DAO _RC180DAO = new BLOCO_C.RC180DAO();
        BLOCO_C.RC181DAO _RC181DAO = new BLOCO_C.RC181DAO();
        BLOCO_C.RC185DAO _RC185DAO = new BLOCO_C.RC185DAO();
        BLOCO_C.RC188DAO _RC188DAO = new BLOCO_C.RC188DAO();
        BLOCO_C.RC190DAO _RC190DAO = new BLOCO_C.RC190DAO();
        BLOCO_C.RC191DAO _RC191DAO = new BLOCO_C.RC191DAO();
        BLOCO_C.RC195DAO _RC195DAO = new BLOCO_C.RC195DAO();
        BLOCO_C.RC198DAO _RC198DAO = new BLOCO_C.RC198DAO();
        BLOCO_C.RC199DAO _RC199DAO = new BLOCO_C.RC199DAO();
        BLOCO_C.RC380DAO _RC380DAO = new BLOCO_C.RC380DAO();
        BLOCO_C.RC381DAO _RC381DAO = new BLOCO_C.RC381DAO();
        BLOCO_C.RC385DAO _RC385DAO = new BLOCO_C.RC385DAO();
        BLOCO_C.RC395DAO _RC395DAO = new BLOCO_C.RC395DAO();
        BLOCO_C.RC396DAO _RC396DAO = new BLOCO_C.RC396DAO();
        BLOCO_C.RC400DAO _RC400DAO = new BLOCO_C.RC400DAO();
        BLOCO_C.RC405DAO _RC405DAO = new BLOCO_C.RC405DAO();
        BLOCO_C.RC481DAO _RC481DAO = new BLOCO_C.RC481DAO();
        BLOCO_C.RC485DAO _RC485DAO = new BLOCO_C.RC485DAO();
        BLOCO_C.RC489DAO _RC489DAO = new BLOCO_C.RC489DAO();
        BLOCO_C.RC490DAO _RC490DAO = new BLOCO_C.RC490DAO();
        BLOCO_C.RC491DAO _RC491DAO = new BLOCO_C.RC491DAO();
        BLOCO_C.RC495DAO _RC495DAO = new BLOCO_C.RC495DAO();
        BLOCO_C.RC499DAO _RC499DAO = new BLOCO_C.RC499DAO();
        BLOCO_C.RC500DAO _RC500DAO = new BLOCO_C.RC500DAO();
        BLOCO_C.RC501DAO _RC501DAO = new BLOCO_C.RC501DAO();
        BLOCO_C.RC505DAO _RC505DAO = new BLOCO_C.RC505DAO();
        BLOCO_C.RC509DAO _RC509DAO = new BLOCO_C.RC509DAO();
        BLOCO_C.RC600DAO _RC600DAO = new BLOCO_C.RC600DAO();
        BLOCO_C.RC601DAO _RC601DAO = new BLOCO_C.RC601DAO();
        BLOCO_C.RC605DAO _RC605DAO = new BLOCO_C.RC605DAO();
        BLOCO_C.RC609DAO _RC609DAO = new BLOCO_C.RC609DAO();
        BLOCO_C.RC800DAO _RC800DAO = new BLOCO_C.RC800DAO();
        BLOCO_C.RC810DAO _RC810DAO = new BLOCO_C.RC810DAO();
        BLOCO_C.RC820DAO _RC820DAO = new BLOCO_C.RC820DAO();
        BLOCO_C.RC830DAO _RC830DAO = new BLOCO_C.RC830DAO();
        BLOCO_C.RC860DAO _RC860DAO = new BLOCO_C.RC860DAO();
        BLOCO_C.RC870DAO _RC870DAO = new BLOCO_C.RC870DAO();
        BLOCO_C.RC880DAO _RC880DAO = new BLOCO_C.RC880DAO();
        BLOCO_C.RC890DAO _RC890DAO = new BLOCO_C.RC890DAO();
        BLOCO_C.RC990DAO _RC990DAO = new BLOCO_C.RC990DAO();
        #endregion

        #region Construtor
        /// <summary>
        /// Constructing an instance also resets BLOCO_C's shared static fields through Dispose, so
        /// creating a second instance clears the fields that an earlier instance's Gerar may have
        /// left set.
        /// </summary>
        public BLOCO_CBO()
        {
            Dispose();
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// Static and read-only, so it reflects whatever the BLOCO_C lists hold from the last
        /// Gerar, and every read rebuilds the list and overwrites contador. Each child list is
        /// scanned in full once for every matching parent, so the work grows with parents times
        /// children. A child whose FK matches no parent's PK is left out; if several parents share
        /// a PK, a child is emitted under each of them.
        /// </summary>
        public static List<String> ListBloco
        {
            get
            {
                List<String> _ListRegistro = new List<String>();

                // Opening lines come first, in list order, before any C010 group.
                BLOCO_C._RC001.ForEach(item => _ListRegistro.Add(item.LINHA));

                // Within each C010 the groups follow a fixed order: C100, C180, C190, C380, C395,
                // C400, C490, C500, C600, C800 and C860, each parent line followed by its
                // children.
                BLOCO_C._RC010.ForEach(rc010 =>
                {
                    _ListRegistro.Add(rc010.LINHA);
                    BLOCO_C._RC100.ForEach(rc100 =>
                    {
                        // Example: one C010 with PK 1, two C100 with FK 1 each having one C170,
                        // plus one C001 and one C990, gives 1 + 1 + 2 + 2 + 1 = 7 lines, so
                        // contador becomes 7.
                        if (rc100.FK == rc010.PK)
                        {
                            // Forces a full garbage collection once for every C100 that matches
                            // the current C010, before its lines are added.
                            GC.Collect();
                            _ListRegistro.Add(rc100.LINHA);
                            BLOCO_C._RC110.ForEach(rc110 => { if (rc110.FK == rc100.PK) { _ListRegistro.Add(rc110.LINHA); } });
                            BLOCO_C._RC111.ForEach(rc111 => { if (rc111.FK == rc100.PK) { _ListRegistro.Add(rc111.LINHA); } });
                            BLOCO_C._RC120.ForEach(rc120 => { if (rc120.FK == rc100.PK) { _ListRegistro.Add(rc120.LINHA); } });
                            BLOCO_C._RC170.ForEach(rc170 => { if (rc170.FK == rc100.PK) { _ListRegistro.Add(rc170.LINHA); } });
                        }
                    });

                    BLOCO_C._RC180.ForEach(rc180 =>
                    {
                        if (rc180.FK == rc010.PK)
                        {
                            _ListRegistro.Add(rc180.LINHA);
                            BLOCO_C._RC181.ForEach(rc181 => { if (rc181.FK == rc180.PK) { _ListRegistro.Add(rc181.LINHA); } });
                            BLOCO_C._RC185.ForEach(rc185 => { if (rc185.FK == rc180.PK) { _ListRegistro.Add(rc185.LINHA); } });
                            BLOCO_C._RC188.ForEach(rc188 => { if (rc188.FK == rc180.PK) { _ListRegistro.Add(rc188.LINHA); } });
                        }
                    });

                    BLOCO_C._RC190.ForEach(rc190 =>
                    {
                        if (rc190.FK == rc010.PK)
                        {
                            _ListRegistro.Add(rc190.LINHA);
                            BLOCO_C._RC191.ForEach(rc191 => { if (rc191.FK == rc190.PK) { _ListRegistro.Add(rc191.LINHA); } });
                            BLOCO_C._RC195.ForEach(rc195 => { if (rc195.FK == rc190.PK) { _ListRegistro.Add(rc195.LINHA); } });
                            BLOCO_C._RC198.ForEach(rc198 => { if (rc198.FK == rc190.PK) { _ListRegistro.Add(rc198.LINHA); } });
                            BLOCO_C._RC199.ForEach(rc199 => { if (rc199.FK == rc190.PK) { _ListRegistro.Add(rc199.LINHA); } });
                        }
                    });

                    BLOCO_C._RC380.ForEach(rc380 =>
                    {
                        if (rc380.FK == rc010.PK)
                        {
                            _ListRegistro.Add(rc380.LINHA);
                            BLOCO_C._RC381.ForEach(rc381 => { if (rc381.FK == rc380.PK) { _ListRegistro.Add(rc381.LINHA); } });
                            BLOCO_C._RC385.ForEach(rc385 => { if (rc385.FK == rc380.PK) { _ListRegistro.Add(rc385.LINHA); } });
                        }
                    });

                    BLOCO_C._RC395.ForEach(rc395 =>
                    {
                        if (rc395.FK == rc010.PK)
                        {
                            _ListRegistro.Add(rc395.LINHA);
                            BLOCO_C._RC396.ForEach(rc396 => { if (rc396.FK == rc395.PK) { _ListRegistro.Add(rc396.LINHA); } });
                        }
                    });

                    // C400 nests two levels: each matching C405 is followed by its own C481 and
                    // C485 lines.
                    BLOCO_C._RC400.ForEach(rc400 =>
                    {
                        if (rc400.FK == rc010.PK)
                        {
                            _ListRegistro.Add(rc400.LINHA);
                            BLOCO_C._RC405.ForEach(rc405 =>
                            {
                                if (rc405.FK == rc400.PK)
                                {
                                    _ListRegistro.Add(rc405.LINHA);
                                    BLOCO_C._RC481.ForEach(rc481 => { if (rc481.FK == rc405.PK) { _ListRegistro.Add(rc481.LINHA); } });
                                    BLOCO_C._RC485.ForEach(rc485 => { if (rc485.FK == rc405.PK) { _ListRegistro.Add(rc485.LINHA); } });
                                }
                            });
                            // C489 lines come after all of this C400's C405 lines and their
                            // children, not between them.
                            BLOCO_C._RC489.ForEach(rc489 => { if (rc489.FK == rc400.PK) { _ListRegistro.Add(rc489.LINHA); } });
                        }
                    });

                    BLOCO_C._RC490.ForEach(rc490 =>
                    {
                        if (rc490.FK == rc010.PK)
                        {
                            _ListRegistro.Add(rc490.LINHA);
                            BLOCO_C._RC491.ForEach(rc491 => { if (rc491.FK == rc490.PK) { _ListRegistro.Add(rc491.LINHA); } });
                            BLOCO_C._RC495.ForEach(rc495 => { if (rc495.FK == rc490.PK) { _ListRegistro.Add(rc495.LINHA); } });
                            BLOCO_C._RC499.ForEach(rc499 => { if (rc499.FK == rc490.PK) { _ListRegistro.Add(rc499.LINHA); } });
                        }
                    });

                    BLOCO_C._RC500.ForEach(rc500 =>
                    {
                        if (rc500.FK == rc010.PK)
                        {
                            _ListRegistro.Add(rc500.LINHA);
                            BLOCO_C._RC501.ForEach(rc501 => { if (rc501.FK == rc500.PK) { _ListRegistro.Add(rc501.LINHA); } });
                            BLOCO_C._RC505.ForEach(rc505 => { if (rc505.FK == rc500.PK) { _ListRegistro.Add(rc505.LINHA); } });
                            BLOCO_C._RC509.ForEach(rc509 => { if (rc509.FK == rc500.PK) { _ListRegistro.Add(rc509.LINHA); } });
                        }
                    });

                    BLOCO_C._RC600.ForEach(rc600 =>
                    {
                        if (rc600.FK == rc010.PK)
                        {
                            _ListRegistro.Add(rc600.LINHA);
                            BLOCO_C._RC601.ForEach(rc601 => { if (rc601.FK == rc600.PK) { _ListRegistro.Add(rc601.LINHA); } });
                            BLOCO_C._RC605.ForEach(rc605 => { if (rc605.FK == rc600.PK) { _ListRegistro.Add(rc605.LINHA); } });
                            BLOCO_C._RC609.ForEach(rc609 => { if (rc609.FK == rc600.PK) { _ListRegistro.Add(rc609.LINHA); } });
                        }
                    });

                    BLOCO_C._RC800.ForEach(rc800 =>
                    {
                        if (rc800.FK == rc010.PK)
                        {
                            _ListRegistro.Add(rc800.LINHA);
                            BLOCO_C._RC810.ForEach(rc810 => { if (rc810.FK == rc800.PK) { _ListRegistro.Add(rc810.LINHA); } });
                            BLOCO_C._RC820.ForEach(rc820 => { if (rc820.FK == rc800.PK) { _ListRegistro.Add(rc820.LINHA); } });
                            BLOCO_C._RC830.ForEach(rc830 => { if (rc830.FK == rc800.PK) { _ListRegistro.Add(rc830.LINHA); } });
                        }
                    });

                    BLOCO_C._RC860.ForEach(rc860 =>
                    {
                        if (rc860.FK == rc010.PK)
                        {
                            _ListRegistro.Add(rc860.LINHA);
                            BLOCO_C._RC870.ForEach(rc870 => { if (rc870.FK == rc860.PK) { _ListRegistro.Add(rc870.LINHA); } });
                            BLOCO_C._RC880.ForEach(rc880 => { if (rc880.FK == rc860.PK) { _ListRegistro.Add(rc880.LINHA); } });
                            BLOCO_C._RC890.ForEach(rc890 => { if (rc890.FK == rc860.PK) { _ListRegistro.Add(rc890.LINHA); } });
                        }
                    });
                });

                // Closing lines always come last, outside the C010 loop, so they follow every
                // group even when C010 is empty.
                BLOCO_C._RC990.ForEach(item => _ListRegistro.Add(item.LINHA));

                contador = _ListRegistro.Count;

                return _ListRegistro;
            }
        }

        /// <summary>
        /// Reads ListBloco, so each access rebuilds the whole list and resets contador.
        /// </summary>
        public String ArquivoDigitalBloco
        {
            get
            {
                String _textFile = String.Empty;
                try
                {
                    GC.Collect();
                    // Join is handed Environment.NewLine as its argument; ListBloco is rebuilt
                    // here, so this access alone sets contador.
                    _textFile = ListBloco.Join(Environment.NewLine);
                    // A trailing line break is added only when the text is non-empty, so an empty
                    // block yields an empty string rather than a lone newline.
                    if (_textFile.Length > 0) { _textFile += Environment.NewLine; }
                    GC.Collect();
                }
                catch (Exception e) { throw e; }

                return _textFile;
            }
        }
        #endregion

        #region Interface
        /// <summary>
        /// Loads every record list for block C; call it before reading ListBloco or
        /// ArquivoDigitalBloco. Any exception is passed to Globals.gravaLog and then rethrown.
        /// </summary>
        public void Gerar()
        {
            try
            {
                // C001 is loaded first because its IND_MOV decides whether the rest of the block
                // is retrieved.
                _RC001DAO.Retrieve();

                // The detail records are loaded only when at least one C001 has IND_MOV 0;
                // otherwise Gerar touches only C001 and C990 and leaves the other BLOCO_C lists as
                // they are.
                if ((BLOCO_C._RC001.Count > 0) &&
                     BLOCO_C._RC001.Exists(C => C.IND_MOV == 0 /*0 - Bloco com dados informados*/))
                {
                    // Parents are retrieved before their children throughout, e.g. C010 before
                    // C100 and C100 before C110.
                    _RC010DAO.Retrieve();
                    _RC100DAO.Retrieve();
                    // Set between the C100 and C110 calls, so C110 and every later Retrieve see
                    // NFFAT_CREDITO as null, whatever C100's retrieval left there.
                    BLOCO_C.NFFAT_CREDITO = null;
                    _RC110DAO.Retrieve();
                    _RC111DAO.Retrieve();
                    _RC120DAO.Retrieve();
                    // Cleared after C120 and before C170, so the C170 retrieval starts with
                    // NFFATITEM_CREDITO null.
                    BLOCO_C.NFFATITEM_CREDITO = null;
                    _RC170DAO.Retrieve();
                    _RC180DAO.Retrieve();
                    _RC181DAO.Retrieve();
                    _RC185DAO.Retrieve();
                    _RC188DAO.Retrieve();
                    _RC190DAO.Retrieve();
                    _RC191DAO.Retrieve();
                    _RC195DAO.Retrieve();
                    _RC198DAO.Retrieve();
                    _RC199DAO.Retrieve();
                    _RC380DAO.Retrieve();
                    _RC381DAO.Retrieve();
                    _RC385DAO.Retrieve();
                    // Both debit fields are cleared after C385 and before C395 is retrieved.
                    BLOCO_C.NFFAT_DEBITO = null;
                    BLOCO_C.NFFATITEM_DEBITO = null;
                    _RC395DAO.Retrieve();
                    _RC396DAO.Retrieve();
                    _RC400DAO.Retrieve();
                    _RC405DAO.Retrieve();
                    // Cleared after C405 and before C481, so C481 and C485 start with CDMAPARESUMO
                    // null.
                    BLOCO_C.CDMAPARESUMO = null;
                    _RC481DAO.Retrieve();
                    _RC485DAO.Retrieve();
                    _RC489DAO.Retrieve();
                    _RC490DAO.Retrieve();
                    _RC491DAO.Retrieve();
                    _RC495DAO.Retrieve();
                    _RC499DAO.Retrieve();
                    _RC500DAO.Retrieve();
                    // Cleared after C500 and before C501, so the C501 retrieval starts with
                    // NFENTRADA_CREDITO null.
                    BLOCO_C.NFENTRADA_CREDITO = null;
                    _RC501DAO.Retrieve();
                    _RC505DAO.Retrieve();
                    _RC509DAO.Retrieve();
                    _RC600DAO.Retrieve();
                    _RC601DAO.Retrieve();
                    _RC605DAO.Retrieve();
                    _RC609DAO.Retrieve();
                    _RC800DAO.Retrieve();
                    _RC810DAO.Retrieve();
                    _RC820DAO.Retrieve();
                    _RC830DAO.Retrieve();
                    _RC860DAO.Retrieve();
                    _RC870DAO.Retrieve();
                    _RC880DAO.Retrieve();
                    _RC890DAO.Retrieve();
                }

                // Runs in both branches, so closing lines are retrieved even when the block has no
                // detail records.
                _RC990DAO.Retrieve();
            }
            catch (Exception e) { Globals.gravaLog(e); throw e; }
        }

        /// <summary>
        /// Releases nothing itself: it replaces every DAO with a new instance and nulls BLOCO_C
        /// static fields. Because the constructor calls it, these fields are cleared for all users
        /// of BLOCO_C each time an instance is created or disposed. The static record lists such as
        /// BLOCO_C._RC010 are not reset here.
        /// </summary>
        public void Dispose()
        {
            _RC001DAO = new BLOCO_C.RC001DAO();
            _RC010DAO = new BLOCO_C.RC010DAO();
            _RC100DAO = new BLOCO_C.RC100DAO();
            _RC110DAO = new BLOCO_C.RC110DAO();
            _RC111DAO = new BLOCO_C.RC111DAO();
            _RC120DAO = new BLOCO_C.RC120DAO();
            _RC170DAO = new BLOCO_C.RC170DAO();
            _RC180DAO = new BLOCO_C.RC180DAO();
            _RC181DAO = new BLOCO_C.RC181DAO();
            _RC185DAO = new BLOCO_C.RC185DAO();
            _RC188DAO = new BLOCO_C.RC188DAO();
            _RC190DAO = new BLOCO_C.RC190DAO();
            _RC191DAO = new BLOCO_C.RC191DAO();
            _RC195DAO = new BLOCO_C.RC195DAO();
            _RC198DAO = new BLOCO_C.RC198DAO();
            _RC199DAO = new BLOCO_C.RC199DAO();
            _RC380DAO = new BLOCO_C.RC380DAO();
            _RC381DAO = new BLOCO_C.RC381DAO();
            _RC385DAO = new BLOCO_C.RC385DAO();
            _RC395DAO = new BLOCO_C.RC395DAO();
            _RC396DAO = new BLOCO_C.RC396DAO();
            _RC400DAO = new BLOCO_C.RC400DAO();
            // VDAPDV_MOD2D is nulled here but not in Gerar; its place among the DAO assignments
            // has no effect on them.
            BLOCO_C.VDAPDV_MOD2D = null;
            _RC405DAO = new BLOCO_C.RC405DAO();
            _RC481DAO = new BLOCO_C.RC481DAO();
            _RC485DAO = new BLOCO_C.RC485DAO();
            _RC489DAO = new BLOCO_C.RC489DAO();
            _RC490DAO = new BLOCO_C.RC490DAO();
            _RC491DAO = new BLOCO_C.RC491DAO();
            _RC495DAO = new BLOCO_C.RC495DAO();
            _RC499DAO = new BLOCO_C.RC499DAO();
            _RC500DAO = new BLOCO_C.RC500DAO();
            _RC501DAO = new BLOCO_C.RC501DAO();
            _RC505DAO = new BLOCO_C.RC505DAO();
            _RC509DAO = new BLOCO_C.RC509DAO();
            _RC600DAO = new BLOCO_C.RC600DAO();
            _RC601DAO = new BLOCO_C.RC601DAO();
            _RC605DAO = new BLOCO_C.RC605DAO();
            _RC609DAO = new BLOCO_C.RC609DAO();
            _RC800DAO = new BLOCO_C.RC800DAO();
            _RC810DAO = new BLOCO_C.RC810DAO();
            _RC820DAO = new BLOCO_C.RC820DAO();
            _RC830DAO = new BLOCO_C.RC830DAO();
            _RC860DAO = new BLOCO_C.RC860DAO();
            _RC870DAO = new BLOCO_C.RC870DAO();
            _RC880DAO = new BLOCO_C.RC880DAO();
            _RC890DAO = new BLOCO_C.RC890DAO();
            _RC990DAO = new BLOCO_C.RC990DAO();
            BLOCO_C.CDMAPARESUMO = null;
            // EMPRESA, NFENTRADAITEM_CREDITO and VDAPDV_MOD59 are nulled only here, never in
            // Gerar, so within one instance they keep any value set during retrieval.
            BLOCO_C.EMPRESA = null;
            BLOCO_C.NFENTRADA_CREDITO = null;
            BLOCO_C.NFENTRADAITEM_CREDITO = null;
            BLOCO_C.NFFAT_CREDITO = null;
            BLOCO_C.NFFAT_DEBITO = null;
            BLOCO_C.NFFATITEM_CREDITO = null;
            BLOCO_C.NFFATITEM_DEBITO = null;
            BLOCO_C.VDAPDV_MOD59 = null;
        }
        #endregion
    }
}

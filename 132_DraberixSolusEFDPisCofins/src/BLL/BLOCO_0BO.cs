/*
 * Loads the records of block 0 and turns them into the block's text lines. Gerar calls Retrieve on
 * the DAO objects in a fixed order and skips the middle records unless the first 0001 record's
 * IND_MOV is 0. ListBloco does not use the DAOs: it reads the static lists held in BLOCO_0 and
 * flattens them into lines, with each child record placed right after its parent.
 * ArquivoDigitalBloco joins those lines into one string, so Gerar has to run before it. The static
 * lists, CDCONTABILISTAS, EMPRESA and contador are shared by every instance.
 */
using Draberix.Solus.EFD.PisCofins.BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.ExtensionMethods;
using Draberix.Solus.EFD.PisCofins.Services;

namespace Draberix.Solus.EFD.PisCofins.BLL
{
    class BLOCO_0BO : IBlocoBO, IDisposable
    {
        /// <summary>
        /// Only Gerar calls these; ListBloco never touches them and works solely on BLOCO_0's
        /// static lists.
        /// </summary>
        BLOCO_0.R0000DAO _R0000DAO = new BLOCO_0.R0000DAO();
        BLOCO_0.R0001DAO _R0001DAO = new BLOCO_0.R0001DAO();
        BLOCO_0.R0100DAO _R0100DAO = new BLOCO_0.R0100DAO();
        BLOCO_0.R0110DAO _R0110DAO = new BLOCO_0.R0110DAO();
        BLOCO_0.R0111DAO _R0111DAO = new BLOCO_0.R0111DAO();
        BLOCO_0.R0120DAO _R0120DAO = new BLOCO_0.R0120DAO();
        BLOCO_0.R0140DAO _R0140DAO = new BLOCO_0.R0140DAO();
        BLOCO_0.R0150DAO _R0150DAO = new BLOCO_0.R0150DAO();
        BLOCO_0.R0190DAO _R0190DAO = new BLOCO_0.R0190DAO();
        BLOCO_0.R0200DAO _R0200DAO = new BLOCO_0.R0200DAO();
        BLOCO_0.R0205DAO _R0205DAO = new BLOCO_0.R0205DAO();
        BLOCO_0.R0206DAO _R0206DAO = new BLOCO_0.R0206DAO();
        BLOCO_0.R0208DAO _R0208DAO = new BLOCO_0.R0208DAO();
        BLOCO_0.R0400DAO _R0400DAO = new BLOCO_0.R0400DAO();
        BLOCO_0.R0450DAO _R0450DAO = new BLOCO_0.R0450DAO();
        BLOCO_0.R0500DAO _R0500DAO = new BLOCO_0.R0500DAO();
        BLOCO_0.R0600DAO _R0600DAO = new BLOCO_0.R0600DAO();
        BLOCO_0.R0990DAO _R0990DAO = new BLOCO_0.R0990DAO();

        /// <summary>
        /// Line count of the most recent ListBloco result, written on every read of ListBloco,
        /// including reads through ArquivoDigitalBloco. It stays 0 until the first read, and
        /// because it is static any instance can overwrite it.
        /// </summary>
        public static int contador = 0;

        public BLOCO_0BO()
        {
            // Calling Dispose here recreates the DAOs and sets BLOCO_0.CDCONTABILISTAS and
            // BLOCO_0.EMPRESA to null, so just constructing an instance resets those shared
            // fields.
            Dispose();
        }

        /// <summary>
        /// Rebuilt from scratch on every read, in this order: 0000, 0001, 0100, each 0110 with its
        /// 0111 children, 0120, then each 0140 followed by its 0150, 0190, 0200 (each 0200 followed
        /// by its 0205, 0206 and 0208), 0400 and 0450 children, and finally 0500, 0600 and 0990.
        /// </summary>
        public static List<String> ListBloco
        {
            get
            {
                List<String> _ListRegistro = new List<String>();

                BLOCO_0._R0000.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_0._R0001.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_0._R0100.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_0._R0110.ForEach(r0110 => 
                {
                    _ListRegistro.Add(r0110.LINHA);
                    // Children are found by scanning the whole child list once per parent and
                    // matching FK to the parent's PK. For example, a 0110 with PK 7 is followed by
                    // every 0111 with FK 7, in list order. A child whose FK matches no parent is
                    // never written.
                    BLOCO_0._R0111.ForEach(r0111 => 
                    {
                        if(r0111.FK == r0110.PK)
                        {  _ListRegistro.Add(r0111.LINHA); }
                    });
                });
                BLOCO_0._R0120.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_0._R0140.ForEach(r0140 =>
                {
                    _ListRegistro.Add(r0140.LINHA);
                    // Within one 0140 the children are grouped by type: all of its 0150 lines,
                    // then all of its 0190 lines, and so on, never interleaved.
                    BLOCO_0._R0150.ForEach(r0150 => 
                    {
                        if (r0150.FK == r0140.PK)
                        { _ListRegistro.Add(r0150.LINHA); } 
                    });
                    BLOCO_0._R0190.ForEach(r0190 => 
                    {
                        if (r0190.FK == r0140.PK)
                        { _ListRegistro.Add(r0190.LINHA); }
                    });
                    BLOCO_0._R0200.ForEach(r0200 => 
                    {
                        if (r0200.FK == r0140.PK)
                        {
                            _ListRegistro.Add(r0200.LINHA);
                        
                            // Grandchildren are scanned only for a 0200 that belongs to the
                            // current 0140.
                            BLOCO_0._R0205.ForEach(r0205 => 
                            {
                                if (r0205.FK == r0200.PK)
                                { _ListRegistro.Add(r0205.LINHA); }
                            });
                            BLOCO_0._R0206.ForEach(r0206 => 
                            {
                                if (r0206.FK == r0200.PK)
                                { _ListRegistro.Add(r0206.LINHA); }
                            });
                            BLOCO_0._R0208.ForEach(r0208 => 
                            {
                                if (r0208.FK == r0200.PK)
                                { _ListRegistro.Add(r0208.LINHA); }
                            });
                        }
                    });
                    BLOCO_0._R0400.ForEach(r0400 =>
                    {
                        if (r0400.FK == r0140.PK)
                        { _ListRegistro.Add(r0400.LINHA); }
                    });
                    BLOCO_0._R0450.ForEach(r0450 =>
                    {
                        if (r0450.FK == r0140.PK)
                        { _ListRegistro.Add(r0450.LINHA); }
                    });
                });
                BLOCO_0._R0500.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_0._R0600.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_0._R0990.ForEach(item => _ListRegistro.Add(item.LINHA));

                contador = _ListRegistro.Count;
                return _ListRegistro;
            }
        }

        /// <summary>
        /// Joins the lines with Environment.NewLine and adds one more when there is any text. For
        /// example, lines A and B give A, newline, B, newline, so the next block's text starts on a
        /// fresh line. An empty list gives an empty string.
        /// </summary>
        public string ArquivoDigitalBloco
        {
            get
            {
                string conteudo = string.Empty;
                try
                {
                    GC.Collect();
                    conteudo = ListBloco.Join(Environment.NewLine);
                    if(conteudo.Length > 0)
                    {conteudo += Environment.NewLine; }
                    GC.Collect();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                return conteudo;
            }
        }

        public void Gerar()
        {
            try
            {
                _R0000DAO.Retrieve();
                _R0001DAO.Retrieve();
                // If no 0001 record was loaded, FirstOrDefault returns null and reading IND_MOV
                // throws; the catch below logs that exception and rethrows it. Records 0100 to
                // 0600 are retrieved only when IND_MOV is 0; otherwise only 0000, 0001 and 0990
                // are retrieved.
                if (BLOCO_0._R0001.FirstOrDefault().IND_MOV == 0)
                {   
                    _R0100DAO.Retrieve();
                    BLOCO_0.CDCONTABILISTAS = null;
                    _R0110DAO.Retrieve();
                    _R0111DAO.Retrieve();
                    _R0120DAO.Retrieve();
                    _R0140DAO.Retrieve();
                    _R0150DAO.Retrieve();
                    _R0190DAO.Retrieve();
                    _R0200DAO.Retrieve();
                    _R0205DAO.Retrieve();
                    _R0206DAO.Retrieve();
                    _R0208DAO.Retrieve();
                    _R0400DAO.Retrieve();
                    _R0450DAO.Retrieve();
                    _R0500DAO.Retrieve();
                    _R0600DAO.Retrieve();
                }
                // Retrieved on both branches, and always after every other block 0 record.
                _R0990DAO.Retrieve();
            }
            catch (Exception ex)
            {
                // Logs the error and passes it up, so PisCofins's catch for block 0 can set that
                // step's image to 1.
                Globals.gravaLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Replaces the DAO fields with new instances and nulls CDCONTABILISTAS and EMPRESA. It
        /// leaves the BLOCO_0 record lists and contador as they are.
        /// </summary>
        public void Dispose()
        {
            _R0000DAO = new BLOCO_0.R0000DAO();
            _R0001DAO = new BLOCO_0.R0001DAO();
            _R0100DAO = new BLOCO_0.R0100DAO();
            _R0110DAO = new BLOCO_0.R0110DAO();
            _R0111DAO = new BLOCO_0.R0111DAO();
            _R0140DAO = new BLOCO_0.R0140DAO();
            _R0150DAO = new BLOCO_0.R0150DAO();
            _R0190DAO = new BLOCO_0.R0190DAO();
            _R0200DAO = new BLOCO_0.R0200DAO();
            _R0205DAO = new BLOCO_0.R0205DAO();
            _R0206DAO = new BLOCO_0.R0206DAO();
            _R0208DAO = new BLOCO_0.R0208DAO();
            _R0400DAO = new BLOCO_0.R0400DAO();
            _R0450DAO = new BLOCO_0.R0450DAO();
            _R0500DAO = new BLOCO_0.R0500DAO();
            _R0600DAO = new BLOCO_0.R0600DAO();
            _R0990DAO = new BLOCO_0.R0990DAO();

            BLOCO_0.CDCONTABILISTAS = null;
            BLOCO_0.EMPRESA = null;
        }
    }
}

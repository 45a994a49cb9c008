/*
 * Assembles the text of register block 1 from register lines held in static lists on BLOCO_1 and
 * exposes it through the IBlocoBO members. Gerar asks two DAO fields to retrieve. ListBloco walks
 * the static lists in a fixed register order and records the line count in contador.
 * ArquivoDigitalBloco joins those lines into one newline-terminated string. The constructor and
 * Dispose share one reset that recreates every DAO and clears the BLOCO_1 references CDCLIENTES,
 * NFENTRADA and NFFAT.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Solus.EFD.PisCofins.BLL
{
    internal class BLOCO_1BO : IBlocoBO, IDisposable
    {
        /// <summary>
        /// Static, so every instance shares it; it holds the line count from the latest read of
        /// ListBloco and stays 0 until the first read. For example, one 1001 line and one 1990 line
        /// with every other list empty gives 2.
        /// </summary>
        public static int contador = 0;

        /// <summary>
        /// One DAO per register type; Gerar calls only the 1001 and 1990 DAOs, while the others are
        /// only created here and replaced by Dispose.
        /// </summary>
        private BLOCO_1.R1001DAO _R1001DAO = new BLOCO_1.R1001DAO();
        private BLOCO_1.R1010DAO _R1010DAO = new BLOCO_1.R1010DAO();
        private BLOCO_1.R1020DAO _R1020DAO = new BLOCO_1.R1020DAO();
        private BLOCO_1.R1100DAO _R1100DAO = new BLOCO_1.R1100DAO();
        private BLOCO_1.R1101DAO _R1101DAO = new BLOCO_1.R1101DAO();
        private BLOCO_1.R1102DAO _R1102DAO = new BLOCO_1.R1102DAO();
        private BLOCO_1.R1200DAO _R1200DAO = new BLOCO_1.R1200DAO();
        private BLOCO_1.R1210DAO _R1210DAO = new BLOCO_1.R1210DAO();
        private BLOCO_1.R1220DAO _R1220DAO = new BLOCO_1.R1220DAO();
        private BLOCO_1.R1300DAO _R1300DAO = new BLOCO_1.R1300DAO();
        private BLOCO_1.R1500DAO _R1500DAO = new BLOCO_1.R1500DAO();
        private BLOCO_1.R1501DAO _R1501DAO = new BLOCO_1.R1501DAO();
        private BLOCO_1.R1502DAO _R1502DAO = new BLOCO_1.R1502DAO();
        private BLOCO_1.R1600DAO _R1600DAO = new BLOCO_1.R1600DAO();
        private BLOCO_1.R1610DAO _R1610DAO = new BLOCO_1.R1610DAO();
        private BLOCO_1.R1620DAO _R1620DAO = new BLOCO_1.R1620DAO();
        private BLOCO_1.R1700DAO _R1700DAO = new BLOCO_1.R1700DAO();
        private BLOCO_1.R1800DAO _R1800DAO = new BLOCO_1.R1800DAO();
        private BLOCO_1.R1809DAO _R1809DAO = new BLOCO_1.R1809DAO();
        private BLOCO_1.R1900DAO _R1900DAO = new BLOCO_1.R1900DAO();
        private BLOCO_1.R1990DAO _R1990DAO = new BLOCO_1.R1990DAO();

        /// <summary>
        /// Runs the same reset as Dispose, so a new instance discards the shared BLOCO_1 references
        /// left by a previous run.
        /// </summary>
        public BLOCO_1BO()
        {
            Dispose();
        }

        /// <summary>
        /// Static and rebuilt on every read. Lines are copied in ascending register order from 1001
        /// to 1990, each list in its stored order, and empty lists add nothing. It reads the static
        /// lists on BLOCO_1, not the DAO fields.
        /// </summary>
        public static List<String> ListBloco
        {
            get
            {
                List<string> _ListRegistro = new List<string>();
                BLOCO_1._R1001.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1010.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1020.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1100.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1101.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1102.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1200.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1210.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1220.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1300.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1500.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1501.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1502.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1600.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1610.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1620.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1700.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1800.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1809.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1900.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_1._R1990.ForEach(item => _ListRegistro.Add(item.LINHA));

                // Updated as a side effect of each read, so reading ArquivoDigitalBloco also
                // refreshes it.
                contador = _ListRegistro.Count;

                return _ListRegistro;
            }
        }

        public string ArquivoDigitalBloco
        {
            get
            {
                string _ArquivoDigitalBloco = string.Empty;

                try {
                    GC.Collect();                 
                    _ArquivoDigitalBloco = ListBloco.Join(Environment.NewLine); 
                    // Appends a newline after the last line so every line ends with one; an empty
                    // block stays an empty string rather than a lone newline.
                    if (_ArquivoDigitalBloco.Length > 0) _ArquivoDigitalBloco += Environment.NewLine;                                         
                    GC.Collect();
                }
                catch (Exception e)
                {
                    throw e;
                }

                return _ArquivoDigitalBloco;
            }
        }
        
        /// <summary>
        /// Calls Retrieve on the 1001 DAO before the 1990 DAO. On failure the exception is logged
        /// through Globals.gravaLog and thrown again to the caller.
        /// </summary>
        public void Gerar()
        {
            try
            {
                _R1001DAO.Retrieve();
                _R1990DAO.Retrieve();
            }
            catch (Exception e)
            {
                Globals.gravaLog(e);
                throw e;
            }
        }

        /// <summary>
        /// Replaces each DAO with a new instance and nulls three shared BLOCO_1 references; the
        /// register lists read by ListBloco are not touched here.
        /// </summary>
        public void Dispose()
        {
            _R1001DAO = new BLOCO_1.R1001DAO();
            _R1010DAO = new BLOCO_1.R1010DAO();
            _R1020DAO = new BLOCO_1.R1020DAO();
            _R1100DAO = new BLOCO_1.R1100DAO();
            _R1101DAO = new BLOCO_1.R1101DAO();
            _R1102DAO = new BLOCO_1.R1102DAO();
            _R1200DAO = new BLOCO_1.R1200DAO();
            _R1210DAO = new BLOCO_1.R1210DAO();
            _R1220DAO = new BLOCO_1.R1220DAO();
            _R1300DAO = new BLOCO_1.R1300DAO();
            _R1500DAO = new BLOCO_1.R1500DAO();
            _R1501DAO = new BLOCO_1.R1501DAO();
            _R1502DAO = new BLOCO_1.R1502DAO();
            _R1600DAO = new BLOCO_1.R1600DAO();
            _R1610DAO = new BLOCO_1.R1610DAO();
            _R1620DAO = new BLOCO_1.R1620DAO();
            _R1700DAO = new BLOCO_1.R1700DAO();
            _R1800DAO = new BLOCO_1.R1800DAO();
            _R1809DAO = new BLOCO_1.R1809DAO();
            _R1900DAO = new BLOCO_1.R1900DAO();
            _R1990DAO = new BLOCO_1.R1990DAO();

            BLOCO_1.CDCLIENTES = null;
            BLOCO_1.NFENTRADA = null;
            BLOCO_1.NFFAT = null;
        }
    }
}

/*
 * Assembles the text of register block 9. Gerar retrieves the 9001, 9900 and 9990 DAOs. ListBloco
 * copies their static BLOCO_9 lists into lines and sets contador. ArquivoDigitalBloco joins those
 * lines, then retrieves the 9999 line and appends it last.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Solus.EFD.PisCofins.BLL
{
    internal class BLOCO_9BO : IBlocoBO, IDisposable
    {
        public static int contador = 0;

        private BLOCO_9.R9001DAO _R9001DAO = new BLOCO_9.R9001DAO();
        private BLOCO_9.R9900DAO _R9900DAO = new BLOCO_9.R9900DAO();
        private BLOCO_9.R9990DAO _R9990DAO = new BLOCO_9.R9990DAO();
        private BLOCO_9.R9999DAO _R9999DAO = new BLOCO_9.R9999DAO();

        public BLOCO_9BO()
        {
            Dispose();
        }

        /// <summary>
        /// The 9999 list is left out here, so contador counts only the 9001, 9900 and 9990 lines.
        /// </summary>
        public static List<String> ListBloco
        {
            get
            {
                List<string> _ListRegistro = new List<string>();
                BLOCO_9._R9001.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_9._R9900.ForEach(item => _ListRegistro.Add(item.LINHA));
                BLOCO_9._R9990.ForEach(item => _ListRegistro.Add(item.LINHA));                

                contador = _ListRegistro.Count;

                return _ListRegistro;
            }
        }

        public string ArquivoDigitalBloco
        {
            get
            {
                string _ArquivoDigitalBloco = string.Empty;

                try
                {
                    GC.Collect();
                    _ArquivoDigitalBloco = ListBloco.Join(Environment.NewLine);
                    if (_ArquivoDigitalBloco.Length > 0)
                        _ArquivoDigitalBloco += Environment.NewLine;

                    // Retrieved only here, after ListBloco has been read and contador updated, not
                    // in Gerar; reading ArquivoDigitalBloco twice runs this retrieval twice.
                    _R9999DAO.Retrieve();

                    // Only the first 9999 entry is used, and an empty list or empty line appends
                    // nothing. With one 9001, two 9900 and one 9990 line, the result is those four
                    // lines, each newline-terminated, followed by the 9999 line and a newline.
                    string _Linha9999 = BLOCO_9._R9999.Count > 0 ? BLOCO_9._R9999[0].LINHA : null;
                    if (!String.IsNullOrEmpty(_Linha9999))
                    {
                        _ArquivoDigitalBloco += _Linha9999 + Environment.NewLine;
                    }

                    GC.Collect();
                }
                catch (Exception e)
                {
                    throw e;
                }

                return _ArquivoDigitalBloco;
            }
        }

        public void Gerar()
        {
            try
            {
                _R9001DAO.Retrieve();
                _R9900DAO.Retrieve();
                _R9990DAO.Retrieve();
            }
            catch (Exception e)
            {
                Globals.gravaLog(e);
                throw e;
            }
        }

        /// <summary>
        /// Recreates the four DAOs; unlike blocks 1 and A, it clears no shared references.
        /// </summary>
        public void Dispose()
        {
            _R9001DAO = new BLOCO_9.R9001DAO();
            _R9900DAO = new BLOCO_9.R9900DAO();
            _R9990DAO = new BLOCO_9.R9990DAO();
            _R9999DAO = new BLOCO_9.R9999DAO();
        }
    }
}

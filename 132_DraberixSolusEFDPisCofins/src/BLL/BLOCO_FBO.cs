/*
 * Builds block F of the digital file from the static register lists on BLOCO_F. Unlike block D,
 * ListBloco copies each list's LINHA values in one fixed type order from F001 to F990 and does no
 * parent-child matching. ArquivoDigitalBloco joins those lines into a newline-terminated string.
 * Gerar calls Retrieve only on the F001 and F990 DAOs, so the other lists are written with
 * whatever they hold when read. The DAO fields belong to each instance, while the lists and the
 * line count are static and shared.
 */
using System;
using System.Collections.Generic;
using Draberix.Solus.EFD.PisCofins;
using Draberix.Solus.EFD.PisCofins.DAO;

namespace Draberix.Solus.EFD.PisCofins.BLL
{
    ///<summary>
    ///Classe responsável pelo Objeto de Negocio do sped 
    ///</summary>
    internal class BLOCO_FBO
        : IBlocoBO, System.IDisposable
    {
        /// <summary>
        /// Line count from the most recent read of ListBloco. It is static and shared by all
        /// instances, and any read, including the one in ArquivoDigitalBloco, overwrites it.
        /// </summary>
        public static int contador = 0;

        #region Classes

        /// <summary>
        /// Each DAO is created here and again by Dispose. Gerar retrieves only the F001 and F990
        /// ones.
        /// </summary>
        private BLOCO_F.RF001DAO _RF001DAO = new BLOCO_F.RF001DAO();
        private BLOCO_F.RF010DAO _RF010DAO = new BLOCO_F.RF010DAO();
        private BLOCO_F.RF100DAO _RF100DAO = new BLOCO_F.RF100DAO();
        private BLOCO_F.RF111DAO _RF111DAO = new BLOCO_F.RF111DAO();
        private BLOCO_F.RF120DAO _RF120DAO = new BLOCO_F.RF120DAO();
        private BLOCO_F.RF129DAO _RF129DAO = new BLOCO_F.RF129DAO();
        private BLOCO_F.RF130DAO _RF130DAO = new BLOCO_F.RF130DAO();
        private BLOCO_F.RF139DAO _RF139DAO = new BLOCO_F.RF139DAO();
        private BLOCO_F.RF150DAO _RF150DAO = new BLOCO_F.RF150DAO();
        private BLOCO_F.RF200DAO _RF200DAO = new BLOCO_F.RF200DAO();
        private BLOCO_F.RF205DAO _RF205DAO = new BLOCO_F.RF205DAO();
        private BLOCO_F.RF210DAO _RF210DAO = new BLOCO_F.RF210DAO();
        private BLOCO_F.RF211DAO _RF211DAO = new BLOCO_F.RF211DAO();
        private BLOCO_F.RF500DAO _RF500DAO = new BLOCO_F.RF500DAO();
        private BLOCO_F.RF509DAO _RF509DAO = new BLOCO_F.RF509DAO();
        private BLOCO_F.RF510DAO _RF510DAO = new BLOCO_F.RF510DAO();
        private BLOCO_F.RF519DAO _RF519DAO = new BLOCO_F.RF519DAO();
        private BLOCO_F.RF525DAO _RF525DAO = new BLOCO_F.RF525DAO();
        private BLOCO_F.RF550DAO _RF550DAO = new BLOCO_F.RF550DAO();
        private BLOCO_F.RF559DAO _RF559DAO = new BLOCO_F.RF559DAO();
        private BLOCO_F.RF560DAO _RF560DAO = new BLOCO_F.RF560DAO();
        private BLOCO_F.RF569DAO _RF569DAO = new BLOCO_F.RF569DAO();
        private BLOCO_F.RF600DAO _RF600DAO = new BLOCO_F.RF600DAO();
        private BLOCO_F.RF700DAO _RF700DAO = new BLOCO_F.RF700DAO();
        private BLOCO_F.RF800DAO _RF800DAO = new BLOCO_F.RF800DAO();
        private BLOCO_F.RF990DAO _RF990DAO = new BLOCO_F.RF990DAO();
        private List<string> _ListRegistro = new List<string>();
        #endregion

        /// <summary>
        /// Calls Dispose right away, which replaces the DAOs made by the field initializers. Unlike
        /// block D, no static BLOCO_F value is cleared.
        /// </summary>
        public BLOCO_FBO()
        {
            Dispose();
        }

        /// <summary>
        /// Rebuilds the list on every read by appending every record of one type before moving to
        /// the next, so all lines of a type come before any line of the following type, whatever
        /// their links. Example: F001, two F100, one F111 and F990 give F001, F100, F100, F111,
        /// F990, and contador becomes 5.
        /// </summary>
        public static List<string> ListBloco
        {
            get
            {
                List<string> _ListRegistro = new List<string>();
                BLOCO_F._RF001.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF010.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF100.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF111.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF120.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF129.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF130.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF139.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF150.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF200.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF205.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF210.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF211.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF500.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF509.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF510.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF519.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF525.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF550.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF559.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF560.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF569.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF600.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF700.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF800.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_F._RF990.ForEach((item) => _ListRegistro.Add(item.LINHA));


                contador = _ListRegistro.Count;
                return _ListRegistro;
                }
        }

        /// <summary>
        /// Joins ListBloco with Environment.NewLine and adds a final line break only when the text
        /// is non-empty, so an empty block gives an empty string.
        /// </summary>
        public string ArquivoDigitalBloco
        {
            get
            {
                string doc = string.Empty;
                try
                {
                    // Full garbage collections before and after the join add cost to every read of
                    // this property.
                    System.GC.Collect();
                    doc = ListBloco.Join(System.Environment.NewLine);
                    if (doc.Length > 0)
                    {
                        doc += System.Environment.NewLine;
                    }
                    System.GC.Collect();
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
                return doc;
            }
        }

        /// <summary>
        /// Retrieves F001 and then F990. A failure is logged through Globals.gravaLog and rethrown,
        /// so if F001 throws, F990 is not retrieved.
        /// </summary>
        public void Gerar()
        {
            try
            {

                _RF001DAO.Retrieve();
                _RF990DAO.Retrieve();
            }
            catch (System.Exception ex)
            {
                Globals.gravaLog(ex);
                throw ex;
            }
        }

        ///<summary>
        ///Método responsável por realizar o DISPOSE do sped e finalizar as classes utilizadas.
        ///</summary>
        public void Dispose()
        {
            # region Classes
            // Only reassigns the DAO fields. The static BLOCO_F lists keep their contents, so
            // ListBloco still returns the same lines after Dispose.
            _RF001DAO = new BLOCO_F.RF001DAO();
            _RF010DAO = new BLOCO_F.RF010DAO();
            _RF100DAO = new BLOCO_F.RF100DAO();
            _RF111DAO = new BLOCO_F.RF111DAO();
            _RF120DAO = new BLOCO_F.RF120DAO();
            _RF129DAO = new BLOCO_F.RF129DAO();
            _RF130DAO = new BLOCO_F.RF130DAO();
            _RF139DAO = new BLOCO_F.RF139DAO();
            _RF150DAO = new BLOCO_F.RF150DAO();
            _RF200DAO = new BLOCO_F.RF200DAO();
            _RF205DAO = new BLOCO_F.RF205DAO();
            _RF210DAO = new BLOCO_F.RF210DAO();
            _RF211DAO = new BLOCO_F.RF211DAO();
            _RF500DAO = new BLOCO_F.RF500DAO();
            _RF509DAO = new BLOCO_F.RF509DAO();
            _RF510DAO = new BLOCO_F.RF510DAO();
            _RF519DAO = new BLOCO_F.RF519DAO();
            _RF525DAO = new BLOCO_F.RF525DAO();
            _RF550DAO = new BLOCO_F.RF550DAO();
            _RF559DAO = new BLOCO_F.RF559DAO();
            _RF560DAO = new BLOCO_F.RF560DAO();
            _RF569DAO = new BLOCO_F.RF569DAO();
            _RF600DAO = new BLOCO_F.RF600DAO();
            _RF700DAO = new BLOCO_F.RF700DAO();
            _RF800DAO = new BLOCO_F.RF800DAO();
            _RF990DAO = new BLOCO_F.RF990DAO();
            # endregion
        }
    }
}

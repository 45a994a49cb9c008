/*
 * Builds block M of the digital file. ListBloco reads the static register lists on BLOCO_M type by
 * type, from M001 through M990, and collects each record's LINHA without linking parents and
 * children. ArquivoDigitalBloco turns that list into a single newline-terminated string. Gerar
 * calls Retrieve on the M001 and M990 DAOs only, and the other lists are written as they stand
 * when read. The DAO fields belong to each instance, while contador and the lists are static.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.EFD.PisCofins.BLL
{

    ///<summary>
    ///Classe responsável pelo Objeto de Negocio do sped 
    ///</summary>
    internal class BLOCO_MBO
        : IBlocoBO, System.IDisposable
    {
        /// <summary>
        /// Static count of lines from the latest ListBloco read. Every instance shares it, and
        /// every read replaces it.
        /// </summary>
        public static int contador = 0;

        #region Classes

        /// <summary>
        /// One DAO field per register type. Dispose recreates them all, and Gerar uses only the
        /// M001 and M990 DAOs.
        /// </summary>
        private BLOCO_M.RM001DAO _RM001DAO = new BLOCO_M.RM001DAO();
        private BLOCO_M.RM100DAO _RM100DAO = new BLOCO_M.RM100DAO();
        private BLOCO_M.RM105DAO _RM105DAO = new BLOCO_M.RM105DAO();
        private BLOCO_M.RM110DAO _RM110DAO = new BLOCO_M.RM110DAO();
        private BLOCO_M.RM200DAO _RM200DAO = new BLOCO_M.RM200DAO();
        private BLOCO_M.RM210DAO _RM210DAO = new BLOCO_M.RM210DAO();
        private BLOCO_M.RM211DAO _RM211DAO = new BLOCO_M.RM211DAO();
        private BLOCO_M.RM220DAO _RM220DAO = new BLOCO_M.RM220DAO();
        private BLOCO_M.RM230DAO _RM230DAO = new BLOCO_M.RM230DAO();
        private BLOCO_M.RM300DAO _RM300DAO = new BLOCO_M.RM300DAO();
        private BLOCO_M.RM350DAO _RM350DAO = new BLOCO_M.RM350DAO();
        private BLOCO_M.RM400DAO _RM400DAO = new BLOCO_M.RM400DAO();
        private BLOCO_M.RM410DAO _RM410DAO = new BLOCO_M.RM410DAO();
        private BLOCO_M.RM500DAO _RM500DAO = new BLOCO_M.RM500DAO();
        private BLOCO_M.RM505DAO _RM505DAO = new BLOCO_M.RM505DAO();
        private BLOCO_M.RM510DAO _RM510DAO = new BLOCO_M.RM510DAO();
        private BLOCO_M.RM600DAO _RM600DAO = new BLOCO_M.RM600DAO();
        private BLOCO_M.RM610DAO _RM610DAO = new BLOCO_M.RM610DAO();
        private BLOCO_M.RM611DAO _RM611DAO = new BLOCO_M.RM611DAO();
        private BLOCO_M.RM620DAO _RM620DAO = new BLOCO_M.RM620DAO();
        private BLOCO_M.RM630DAO _RM630DAO = new BLOCO_M.RM630DAO();
        private BLOCO_M.RM700DAO _RM700DAO = new BLOCO_M.RM700DAO();
        private BLOCO_M.RM800DAO _RM800DAO = new BLOCO_M.RM800DAO();
        private BLOCO_M.RM810DAO _RM810DAO = new BLOCO_M.RM810DAO();
        private BLOCO_M.RM990DAO _RM990DAO = new BLOCO_M.RM990DAO();
        #endregion

        /// <summary>
        /// Runs Dispose at construction, so the field-initialized DAOs are immediately swapped for
        /// new ones.
        /// </summary>
        public BLOCO_MBO()
        {
            Dispose();
        }

        /// <summary>
        /// Produces a new list on each read. Records appear grouped by type in the fixed sequence
        /// shown, each group in source-list order. Example: M001, three M100, two M105 and M990
        /// give 1+3+2+1 = 7 lines, with the M105 lines after all three M100 lines.
        /// </summary>
        public static List<string> ListBloco
        {
            get
            {
                List<string> _ListRegistro = new List<string>();
                BLOCO_M._RM001.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM100.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM105.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM110.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM200.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM210.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM211.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM220.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM230.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM300.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM350.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM400.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM410.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM500.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM505.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM510.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM600.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM610.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM611.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM620.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM630.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM700.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM800.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM810.ForEach((item) => _ListRegistro.Add(item.LINHA));
                BLOCO_M._RM990.ForEach((item) => _ListRegistro.Add(item.LINHA));


                contador = _ListRegistro.Count;
                return _ListRegistro;
                }
        }

        /// <summary>
        /// Joins the lines of ListBloco with Environment.NewLine and appends a trailing line break
        /// only when something was joined. It also updates contador as a side effect of reading
        /// ListBloco.
        /// </summary>
        public string ArquivoDigitalBloco
        {
            get
            {
                string doc = string.Empty;
                try
                {
                    // Collects garbage before the join and again after it, on every read.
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
        /// Retrieves M001 and then M990. An exception from either is logged with Globals.gravaLog
        /// and rethrown to the caller, and a failure in M001 leaves M990 unretrieved.
        /// </summary>
        public void Gerar()
        {
            try
            {

                _RM001DAO.Retrieve();
                _RM990DAO.Retrieve();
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
            // Resets only the DAO fields to new instances. No static BLOCO_M value is touched, so
            // the lines built earlier remain available after Dispose.
            _RM001DAO = new BLOCO_M.RM001DAO();
            _RM100DAO = new BLOCO_M.RM100DAO();
            _RM105DAO = new BLOCO_M.RM105DAO();
            _RM110DAO = new BLOCO_M.RM110DAO();
            _RM200DAO = new BLOCO_M.RM200DAO();
            _RM210DAO = new BLOCO_M.RM210DAO();
            _RM211DAO = new BLOCO_M.RM211DAO();
            _RM220DAO = new BLOCO_M.RM220DAO();
            _RM230DAO = new BLOCO_M.RM230DAO();
            _RM300DAO = new BLOCO_M.RM300DAO();
            _RM350DAO = new BLOCO_M.RM350DAO();
            _RM400DAO = new BLOCO_M.RM400DAO();
            _RM410DAO = new BLOCO_M.RM410DAO();
            _RM500DAO = new BLOCO_M.RM500DAO();
            _RM505DAO = new BLOCO_M.RM505DAO();
            _RM510DAO = new BLOCO_M.RM510DAO();
            _RM600DAO = new BLOCO_M.RM600DAO();
            _RM610DAO = new BLOCO_M.RM610DAO();
            _RM611DAO = new BLOCO_M.RM611DAO();
            _RM620DAO = new BLOCO_M.RM620DAO();
            _RM630DAO = new BLOCO_M.RM630DAO();
            _RM700DAO = new BLOCO_M.RM700DAO();
            _RM800DAO = new BLOCO_M.RM800DAO();
            _RM810DAO = new BLOCO_M.RM810DAO();
            _RM990DAO = new BLOCO_M.RM990DAO();
            # endregion
        }
    }
}

/*
 * Holds one loaded IBPT table as built by BsIbpt.carregarArquivoCsv: the validity dates, key and
 * version read from the file's first data row, plus one MdNcmIbpt per data row. Values are set
 * only through the constructor and exposed through getters alone.
 */
using System;
using System.Collections.Generic;
using Draberix.Framework.Data;

namespace Draberix.Solus.GT
{
    public class MdCsvIbpt
    {
        /// <summary>
        /// The empty form has minimum dates, a null key and version and no rows; it is what a
        /// failed load hands back.
        /// </summary>
        public MdCsvIbpt() { }

        public MdCsvIbpt(DateTime dtInicio, DateTime dtFim, string chave, string versao, List<MdNcmIbpt> ncms)
        {
            this.dtInicio = dtInicio;
            this.dtFim = dtFim;
            this.chave = chave;
            this.versao = versao;
            // The rows are copied into a new list, so later changes to the caller's list do not
            // reach this object, and a null ncms throws in AddRange. Ncms still returns the inner
            // list itself, so rows can be changed through it.
            this.ncms = new List<MdNcmIbpt>();
            this.ncms.AddRange(ncms);
        }

        #region Propriedades
        private DateTime dtInicio = new DateTime();
        public DateTime DtInicio
        {
            get
            {
                return dtInicio;
            }
        }

        private DateTime dtFim = new DateTime();
        public DateTime DtFim
        {
            get
            {
                return dtFim;
            }
        }

        private string chave = null;
        public string Chave
        {
            get
            {
                return chave;
            }
        }

        private string versao = null;
        public string Versao
        {
            get
            {
                return versao;
            }
        }

        private List<MdNcmIbpt> ncms = new List<MdNcmIbpt>();
        public List<MdNcmIbpt> Ncms
        {
            get 
            {
                return ncms;
            }
        }
        #endregion
    }
}

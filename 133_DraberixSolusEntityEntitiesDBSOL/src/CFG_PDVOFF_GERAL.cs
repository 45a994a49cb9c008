using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// General offline settings with no key field. Every value is a nullable int, so an unset
    /// setting reads null rather than 0. The class sets no units or limits on any of them.
    /// </summary>
    public class CFG_PDVOFF_GERAL : ICloneable
    {
        private Int32? _TMP_ENTRE_CICLOS;
        /// <summary>
        /// Retorna ou Define o TMP_ENTRE_CICLOS
        /// </summary>
        public Int32? TMP_ENTRE_CICLOS
        {
            get { return _TMP_ENTRE_CICLOS; }
            set { _TMP_ENTRE_CICLOS = value; }
        }

        private Int32? _TMP_BUFFER;
        /// <summary>
        /// Retorna ou Define o TMP_BUFFER
        /// </summary>
        public Int32? TMP_BUFFER
        {
            get { return _TMP_BUFFER; }
            set { _TMP_BUFFER = value; }
        }

        private Int32? _VEL_ATU;
        /// <summary>
        /// Retorna ou Define o VEL_ATU
        /// </summary>
        public Int32? VEL_ATU
        {
            get { return _VEL_ATU; }
            set { _VEL_ATU = value; }
        }

        private Int32? _VEL_PROC;
        /// <summary>
        /// Retorna ou Define o VEL_PROC
        /// </summary>
        public Int32? VEL_PROC
        {
            get { return _VEL_PROC; }
            set { _VEL_PROC = value; }
        }

        private Int32? _NR_CICLO_ATU_PARAM;
        /// <summary>
        /// Retorna ou Define o NR_CICLO_ATU_PARAM
        /// </summary>
        public Int32? NR_CICLO_ATU_PARAM
        {
            get { return _NR_CICLO_ATU_PARAM; }
            set { _NR_CICLO_ATU_PARAM = value; }
        }
        #region ICloneable Members

        /// <summary>
        /// Shallow copy. All fields are nullable value types, so the copy is fully independent.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}

/*
 * Row of VDA_FORMAFECHCX with five fields behind pass-through properties. IDFECHCX has the type of
 * the VDA_FECHCX key but is nullable, so a row may exist unlinked.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class VDA_FORMAFECHCX : ICloneable
    {
        private int _IDFORMAFECHCX;
        private int? _IDFECHCX;
        private decimal? _VLRFORMA;
        private int? _CODFORMA;
        private decimal? _VLRINFORMADO;

        public int IDFORMAFECHCX
        {
            get { return _IDFORMAFECHCX; }
            set { _IDFORMAFECHCX = value; }
        }
        public int? IDFECHCX
        {
            get { return _IDFECHCX; }
            set { _IDFECHCX = value; }
        }
        /// <summary>
        /// VLRFORMA and VLRINFORMADO are separate nullable decimals, and nothing in this class
        /// compares or totals them.
        /// </summary>
        public decimal? VLRFORMA
        {
            get { return _VLRFORMA; }
            set { _VLRFORMA = value; }
        }
        public int? CODFORMA
        {
            get { return _CODFORMA; }
            set { _CODFORMA = value; }
        }
        public decimal? VLRINFORMADO
        {
            get { return _VLRINFORMADO; }
            set { _VLRINFORMADO = value; }
        }

        #region ICloneable Members
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}

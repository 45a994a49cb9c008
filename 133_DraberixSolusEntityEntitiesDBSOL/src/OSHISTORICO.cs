/*
 * Holds one entry tied to an OS through the nullable CODOS, so an entry can exist with no OS set.
 * Many entries may carry the same CODOS, since nothing here enforces uniqueness, and Clone returns
 * a shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class OSHISTORICO : ICloneable
    {
        private int _CODOSHISTORICO;
        private int? _CODOS;
        private string _DESCRICAO;
        private DateTime? _DTHISTORICO;
        /// <summary>
        /// DTHISTORICO and DHHISTORICO are both DateTime? and fully independent; neither is derived
        /// from or checked against the other.
        /// </summary>
        private DateTime? _DHHISTORICO;

        public int CODOSHISTORICO
        {
            get { return _CODOSHISTORICO; }
            set { _CODOSHISTORICO = value; }
        }

        public int? CODOS
        {
            get { return _CODOS; }
            set { _CODOS = value; }
        }

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }

        public DateTime? DTHISTORICO
        {
            get { return _DTHISTORICO; }
            set { _DTHISTORICO = value; }
        }

        public DateTime? DHHISTORICO
        {
            get { return _DHHISTORICO; }
            set { _DHHISTORICO = value; }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

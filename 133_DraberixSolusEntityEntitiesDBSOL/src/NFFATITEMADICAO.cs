/*
 * Holds one record keyed by IDNFFATITEMADICAO, plus IDNFFATITEMIMPORTACAO, which is the same
 * property name NFFATITEMIMPORTACAO uses for its own key. It also carries two nullable numbers, a
 * text code and a nullable decimal, each passed straight through its property.
 */
using System;
using Draberix.Log_Events;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class NFFATITEMADICAO : ICloneable
    {
        /// <summary>
        /// The two Int32 IDs read 0 until set. NUMADICAO, NUMSEQADICAO and VLRDESCITEMDI stay null
        /// when unset, so only those can tell 0 apart from missing.
        /// </summary>
        private Int32 _IDNFFATITEMADICAO;
        private Int32 _IDNFFATITEMIMPORTACAO;
        private Nullable<Int32> _NUMADICAO;
        private Nullable<Int32> _NUMSEQADICAO;
        private String _CODFABRICESTRANG;
        private Nullable<Decimal> _VLRDESCITEMDI;

        public Int32 IDNFFATITEMADICAO
        {
            get { return _IDNFFATITEMADICAO; }
            set { _IDNFFATITEMADICAO = value; }
        }

        public Int32 IDNFFATITEMIMPORTACAO
        {
            get { return _IDNFFATITEMIMPORTACAO; }
            set { _IDNFFATITEMIMPORTACAO = value; }
        }

        public Nullable<Int32> NUMADICAO
        {
            get { return _NUMADICAO; }
            set { _NUMADICAO = value; }
        }

        public Nullable<Int32> NUMSEQADICAO
        {
            get { return _NUMSEQADICAO; }
            set { _NUMSEQADICAO = value; }
        }

        public String CODFABRICESTRANG
        {
            get { return _CODFABRICESTRANG; }
            set { _CODFABRICESTRANG = value; }
        }

        public Nullable<Decimal> VLRDESCITEMDI
        {
            get { return _VLRDESCITEMDI; }
            set { _VLRDESCITEMDI = value; }
        }

        public Object Clone()
        {
            return this.MemberwiseClone();
        }

    }
}

/*
 * Stores one record keyed by IDNFFATITEMIMPORTACAO, carrying IDNFFATITEM, four nullable decimal
 * amounts, text fields and two nullable DateTime values. Every property reads and writes its field
 * directly, with no rounding, range checks or link between fields, so callers own any consistency
 * among them. Clone gives a shallow MemberwiseClone copy.
 */
using System;
using Draberix.Log_Events;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class NFFATITEMIMPORTACAO : ICloneable
    {
        private Int32 _IDNFFATITEMIMPORTACAO;
        private Int32 _IDNFFATITEM;
        /// <summary>
        /// The decimals are Nullable, so null means no value was set and is distinct from 0m. No
        /// arithmetic is done on them here.
        /// </summary>
        private Nullable<Decimal> _VLRBASECALCULO;
        private Nullable<Decimal> _VLRDESPADUANA;
        private Nullable<Decimal> _VLRIMPIMPORTACAO;
        private Nullable<Decimal> _VLRIMPOPFINANC;
        private String _NUMDOCIMPORTACAO;
        /// <summary>
        /// DateTime values are kept exactly as given, including their Kind and time of day. Null
        /// marks an unset date.
        /// </summary>
        private Nullable<DateTime> _DATAREGDOCIMPORTACAO;
        private String _LOCALDESEMBARACO;
        /// <summary>
        /// UFDESEMBARACO and the other strings are not checked for length or format, so empty or
        /// oversized text passes through.
        /// </summary>
        private String _UFDESEMBARACO;
        private Nullable<DateTime> _DATADESEMBARACO;
        private String _CODEXPORTADOR;

        public Int32 IDNFFATITEMIMPORTACAO
        {
            get { return _IDNFFATITEMIMPORTACAO; }
            set { _IDNFFATITEMIMPORTACAO = value; }
        }

        public Int32 IDNFFATITEM
        {
            get { return _IDNFFATITEM; }
            set { _IDNFFATITEM = value; }
        }

        public Nullable<Decimal> VLRBASECALCULO
        {
            get { return _VLRBASECALCULO; }
            set { _VLRBASECALCULO = value; }
        }

        public Nullable<Decimal> VLRDESPADUANA
        {
            get { return _VLRDESPADUANA; }
            set { _VLRDESPADUANA = value; }
        }

        public Nullable<Decimal> VLRIMPIMPORTACAO
        {
            get { return _VLRIMPIMPORTACAO; }
            set { _VLRIMPIMPORTACAO = value; }
        }

        public Nullable<Decimal> VLRIMPOPFINANC
        {
            get { return _VLRIMPOPFINANC; }
            set { _VLRIMPOPFINANC = value; }
        }

        public String NUMDOCIMPORTACAO
        {
            get { return _NUMDOCIMPORTACAO; }
            set { _NUMDOCIMPORTACAO = value; }
        }

        public Nullable<DateTime> DATAREGDOCIMPORTACAO
        {
            get { return _DATAREGDOCIMPORTACAO; }
            set { _DATAREGDOCIMPORTACAO = value; }
        }

        public String LOCALDESEMBARACO
        {
            get { return _LOCALDESEMBARACO; }
            set { _LOCALDESEMBARACO = value; }
        }

        public String UFDESEMBARACO
        {
            get { return _UFDESEMBARACO; }
            set { _UFDESEMBARACO = value; }
        }

        public Nullable<DateTime> DATADESEMBARACO
        {
            get { return _DATADESEMBARACO; }
            set { _DATADESEMBARACO = value; }
        }

        public String CODEXPORTADOR
        {
            get { return _CODEXPORTADOR; }
            set { _CODEXPORTADOR = value; }
        }

        /// <summary>
        /// The copy holds only strings, ints and nullable value types, so editing the copy's
        /// properties never changes the original.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }

    }
}

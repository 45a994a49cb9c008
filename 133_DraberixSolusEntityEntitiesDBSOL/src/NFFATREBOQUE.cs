/*
 * Holds one record keyed by IDNFFATREBOQUE and carrying IDNFFAT, with five free-text fields passed
 * straight through to storage.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class NFFATREBOQUE : ICloneable
    {
        /// <summary>
        /// Both IDs are non-nullable Int32 and read 0 until assigned, so a 0 cannot be told apart
        /// from an unset key.
        /// </summary>
        private Int32 _IDNFFATREBOQUE;
        private Int32 _IDNFFAT;
        /// <summary>
        /// PLACA, UF, RNTC, VAGAO and BALSA start null and are stored without trimming or format
        /// checks.
        /// </summary>
        private String _PLACA;
        private String _UF;
        private String _RNTC;
        private String _VAGAO;
        private String _BALSA;

        public Int32 IDNFFATREBOQUE
        {
            get { return _IDNFFATREBOQUE; }
            set { _IDNFFATREBOQUE = value; }
        }

        public Int32 IDNFFAT
        {
            get { return _IDNFFAT; }
            set { _IDNFFAT = value; }
        }

        public String PLACA
        {
            get { return _PLACA; }
            set { _PLACA = value; }
        }

        public String UF
        {
            get { return _UF; }
            set { _UF = value; }
        }

        public String RNTC
        {
            get { return _RNTC; }
            set { _RNTC = value; }
        }

        public String VAGAO
        {
            get { return _VAGAO; }
            set { _VAGAO = value; }
        }

        public String BALSA
        {
            get { return _BALSA; }
            set { _BALSA = value; }
        }

        /// <summary>
        /// Shallow copy. Every field is an int or a string, so edits to the copy do not affect the
        /// original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}

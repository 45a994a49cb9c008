/*
 * Holds a text TIPO with two integer codes, CODMASTER and CODITEM. The integers are non-nullable
 * and read 0 until assigned, while TIPO starts null, and Clone returns a shallow MemberwiseClone
 * copy.
 */
using System;
using Draberix.Log_Events;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class NFFATIMPORTADOS : ICloneable
    {
        private String _TIPO;
        private Int32 _CODMASTER;
        private Int32 _CODITEM;

        public String TIPO
        {
            get { return _TIPO; }
            set { _TIPO = value; }
        }

        public Int32 CODMASTER
        {
            get { return _CODMASTER; }
            set { _CODMASTER = value; }
        }

        public Int32 CODITEM
        {
            get { return _CODITEM; }
            set { _CODITEM = value; }
        }

        public Object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

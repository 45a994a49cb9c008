/*
 * Holds an int key, a nullable int, a nullable date and a string as plain get/set properties, with
 * Clone giving an independent copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class HISTORICO_BOLETO : ICloneable
    {
        private int _IDHISTORICO_BOLETO;
        public int IDHISTORICO_BOLETO
        {
            get { return _IDHISTORICO_BOLETO; }
            set { _IDHISTORICO_BOLETO=value; }
        }
        /// <summary>
        /// IDBOLETO is nullable while the key is not, so a record may have no value here; check
        /// HasValue before reading .Value.
        /// </summary>
        private Nullable<int> _IDBOLETO;
        public Nullable<int> IDBOLETO
        {
            get { return _IDBOLETO; }
            set { _IDBOLETO=value; }
        }
        private Nullable<DateTime> _DTHISTORICO;
        public Nullable<DateTime> DTHISTORICO
        {
            get { return _DTHISTORICO; }
            set { _DTHISTORICO=value; }
        }
        private string _DESCRICAO;
        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO=value; }
        }
        
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

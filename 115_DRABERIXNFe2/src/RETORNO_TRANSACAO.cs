/*
 * Carries the outcome of a transaction for a note as a plain value holder with no database code of
 * its own. Its six values start at 0, an empty string and DateTime.MinValue, so an object never
 * filled still holds those values.
 */
using System;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe2
{
    public class RETORNO_TRANSACAO
    {
        private int _CODTRANSACAO = 0;
        private int _CODTPTRANSACAO = 0;
        private int _CODMOTIVO = 0;
        private string _MOTIVO = "";
        private DateTime _DTTRANSACAO = DateTime.MinValue;
        private int _IDNOTA = 0;
        public RETORNO_TRANSACAO()
        { }

        //---------------------------------
        // Propriedades
        //---------------------------------

        public int CODTRANSACAO { set { _CODTRANSACAO = value; } get { return _CODTRANSACAO; } }
        public int CODTPTRANSACAO { set { _CODTPTRANSACAO = value; } get { return _CODTPTRANSACAO; } }
        public int CODMOTIVO { set { _CODMOTIVO = value; } get { return _CODMOTIVO; } }
        public string MOTIVO { set { _MOTIVO = value; } get { return _MOTIVO; } }
        public DateTime DTTRANSACAO { set { _DTTRANSACAO = value; } get { return _DTTRANSACAO; } }
        public int IDNOTA { set { _IDNOTA = value; } get { return _IDNOTA; } }

        /// <summary>
        /// Copies all six values. DateTime is a value type, so the target holds its own copy of the
        /// timestamp.
        /// </summary>
        public void Assign(RETORNO_TRANSACAO tb)
        {
            CODTRANSACAO = tb.CODTRANSACAO;
            CODTPTRANSACAO = tb.CODTPTRANSACAO;
            CODMOTIVO = tb.CODMOTIVO;
            MOTIVO = tb.MOTIVO;
            DTTRANSACAO = tb.DTTRANSACAO;
            IDNOTA = tb.IDNOTA;
        }
    }
}

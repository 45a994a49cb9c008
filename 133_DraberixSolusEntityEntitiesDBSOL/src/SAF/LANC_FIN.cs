/*
 * Financial entry row in which IDLANCFIN is the only required value, and LANC_FIN_RATEIOS holds a
 * nullable IDLANCFIN of the same type. The dates, title value and codes are nullable, and
 * IDLANCTELAS is text rather than a number.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    public class LANC_FIN : ICloneable
    {
        public int IDLANCFIN { get; set; }
        public int? IDREF { get; set; }
        public string IDLANCTELAS { get; set; }
        public int? CODFORMA { get; set; }
        public string NRTITULO { get; set; }
        public DateTime? DTENTRADA { get; set; }
        public DateTime? DTVENC { get; set; }
        public DateTime? DTPGTO { get; set; }
        public decimal? VLRTITULO { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}

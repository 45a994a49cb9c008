/*
 * Row keyed by IDLANCRATEIOS with a nullable IDLANCFIN matching the LANC_FIN key. It also holds
 * cost and account links, an amount and change stamps.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    public class LANC_FIN_RATEIOS : ICloneable
    {
        public int IDLANCRATEIOS { get; set; }
        public int? IDLANCFIN { get; set; }
        public int? IDCUSTO { get; set; }
        public int? IDPLANOCONTAS { get; set; }
        public decimal? VLRRATEIO { get; set; }
        public DateTime? DTALTER { get; set; }
        /// <summary>
        /// Time of day is kept apart from DTALTER, so a full change moment needs both fields.
        /// </summary>
        public TimeSpan? HRALTER { get; set; }
        public int? IDSERVER { get; set; }
        public string ENVIADO { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}

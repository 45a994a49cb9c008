/*
 * Holds one MAPARESUMO_FALTANTE row as auto-properties: map id and date, PDV, ECF and reduction
 * numbers, counters and totals, with a shallow Clone.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class MAPARESUMO_FALTANTE : ICloneable
    {
        #region Propriedades
        public Int32? IDMAPA { get; set; }
        public DateTime? DTMAPA { get; set; }
        /// <summary>
        /// PDV is the only non-nullable property and reads 0 on a new instance; every other one
        /// reads null until set.
        /// </summary>
        public int PDV { get; set; }
        public Int32? NRECF { get; set; }
        public Int32? NRREDUC { get; set; }
        public Int32? COREINICIO { get; set; }
        public decimal? GTTOTAL { get; set; }
        public decimal? TOTBRUTO { get; set; }
        public Int32? COOFINAL { get; set; }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// The copy is independent, since all properties are value types.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}

/*
 * Holds an id_sat key with modelo and num_serie strings as auto-properties, with Clone giving a
 * shallow copy.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Draberix.Solus.Entity;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class cad_sat : ICloneable
    {
        /// <summary>
        /// id_sat is a non-nullable int, so it reads 0 until assigned.
        /// </summary>
        public int id_sat { get; set; }
		public string modelo { get; set; }
		public string num_serie { get; set; }
		
		public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

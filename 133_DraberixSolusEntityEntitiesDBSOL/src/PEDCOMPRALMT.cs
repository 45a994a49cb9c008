/*
 * Holds one record made of an int key, a date range and a decimal amount, each behind a
 * pass-through property, and can copy itself with Clone.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS {
    public  class PEDCOMPRALMT: System.ICloneable {
		#region [Atributos Encapsulados]
		
		/// <summary>
		/// This field is non-nullable, so a new instance reads 0 here rather than null.
		/// </summary>
		private int _IDPEDCOMPRALMT;
		/// <summary>
		/// DATADE and DATAATE are stored independently, and any pair is accepted, including one
		/// where DATADE falls after DATAATE.
		/// </summary>
		private System.Nullable<DateTime> _DATADE;
		private System.Nullable<DateTime> _DATAATE;
		private System.Nullable<decimal> _VLRLIMITE;

        #endregion
		
		#region [Propriedades]
		
		public int IDPEDCOMPRALMT {
			get {
				return _IDPEDCOMPRALMT;
			}
			set {
				_IDPEDCOMPRALMT = value;
			}
		}
		public System.Nullable<DateTime> DATADE {
			get {
				return _DATADE;
			}
			set {
				_DATADE = value;
			}
		}
		public System.Nullable<DateTime> DATAATE {
			get {
				return _DATAATE;
			}
			set {
				_DATAATE = value;
			}
		}
		public System.Nullable<decimal> VLRLIMITE {
			get {
				return _VLRLIMITE;
			}
			set {
				_VLRLIMITE = value;
			}
		}

        #endregion

        #region Membros de ICloneable

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}

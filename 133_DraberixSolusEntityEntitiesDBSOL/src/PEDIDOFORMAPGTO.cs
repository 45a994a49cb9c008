/*
 * Holds one record made of an int key, four nullable Int32 codes and a nullable decimal amount,
 * each behind a pass-through property, with Clone for a shallow copy that shares no mutable state.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS {
    public  class PEDIDOFORMAPGTO: System.ICloneable {
		#region [Atributos Encapsulados]
		
		private int _IDPEDIDOFORMAPGTO;
		/// <summary>
		/// This field is typed Int32?, while PEDIDO.CODPEDIDO is a plain int. Nothing here checks
		/// that the code matches an existing PEDIDO, or that amounts across several records add up
		/// to any total.
		/// </summary>
		private System.Nullable<Int32> _CODPEDIDO;
		private System.Nullable<Int32> _CODFORMA;
		private System.Nullable<Int32> _CODCOND;
		/// <summary>
		/// Any decimal is accepted, including 0 and negative amounts; null means the amount was
		/// never set.
		/// </summary>
		private System.Nullable<decimal> _VLRFORMAPGTO;
		private System.Nullable<Int32> _CODADMINISTRADORA;

        #endregion
		
		#region [Propriedades]
		
		public int IDPEDIDOFORMAPGTO {
			get {
				return _IDPEDIDOFORMAPGTO;
			}
			set {
				_IDPEDIDOFORMAPGTO = value;
			}
		}
		public System.Nullable<Int32> CODPEDIDO {
			get {
				return _CODPEDIDO;
			}
			set {
				_CODPEDIDO = value;
			}
		}
		public System.Nullable<Int32> CODFORMA {
			get {
				return _CODFORMA;
			}
			set {
				_CODFORMA = value;
			}
		}
		public System.Nullable<Int32> CODCOND {
			get {
				return _CODCOND;
			}
			set {
				_CODCOND = value;
			}
		}
		public System.Nullable<decimal> VLRFORMAPGTO {
			get {
				return _VLRFORMAPGTO;
			}
			set {
				_VLRFORMAPGTO = value;
			}
		}
		public System.Nullable<Int32> CODADMINISTRADORA {
			get {
				return _CODADMINISTRADORA;
			}
			set {
				_CODADMINISTRADORA = value;
			}
		}

        #endregion

        #region Membros de ICloneable

        /// <summary>
        /// Shallow copy via MemberwiseClone; the copy can be edited without changing the source.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}

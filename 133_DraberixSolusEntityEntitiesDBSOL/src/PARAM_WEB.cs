/*
 * Carries a set of settings as plain values: twelve private fields, each read and written through
 * a same-named property with no checks or side effects, plus a Clone that copies them all. Numeric
 * settings are nullable Int32 and text settings are strings, and both start out null.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS {
    public  class PARAM_WEB: System.ICloneable {
		#region [Atributos Encapsulados]
		
		/// <summary>
		/// No unit or minimum is applied; 0 or a negative value is stored as given, and null means
		/// never assigned.
		/// </summary>
		private System.Nullable<Int32> _TEMPOVERIFICA;
		private string _PATHIMGLOCAL;
		private string _PATHIMGWEB;
		private string _ARQCONFIGFORMAS;
		private System.Nullable<Int32> _CODVENDEDOR;
		private System.Nullable<Int32> _TIPOCLI;
		private string _VERIFAUTOMATICA;
		private string _NOTIFNOVOPED;
		private string _SOMNOVOPED;
		/// <summary>
		/// Kept as raw text; the setter does not parse it as a URI.
		/// </summary>
		private string _URLWEBSERVICE;
		/// <summary>
		/// The class never changes this value itself; it moves only when a caller assigns it.
		/// </summary>
		private System.Nullable<Int32> _ULTPEDIDO;
		private System.Nullable<Int32> _CODCOND;

        #endregion
		
		#region [Propriedades]
		
		public System.Nullable<Int32> TEMPOVERIFICA {
			get {
				return _TEMPOVERIFICA;
			}
			set {
				_TEMPOVERIFICA = value;
			}
		}
		public string PATHIMGLOCAL {
			get {
				return _PATHIMGLOCAL;
			}
			set {
				_PATHIMGLOCAL = value;
			}
		}
		public string PATHIMGWEB {
			get {
				return _PATHIMGWEB;
			}
			set {
				_PATHIMGWEB = value;
			}
		}
		public string ARQCONFIGFORMAS {
			get {
				return _ARQCONFIGFORMAS;
			}
			set {
				_ARQCONFIGFORMAS = value;
			}
		}
		public System.Nullable<Int32> CODVENDEDOR {
			get {
				return _CODVENDEDOR;
			}
			set {
				_CODVENDEDOR = value;
			}
		}
		public System.Nullable<Int32> TIPOCLI {
			get {
				return _TIPOCLI;
			}
			set {
				_TIPOCLI = value;
			}
		}
		public string VERIFAUTOMATICA {
			get {
				return _VERIFAUTOMATICA;
			}
			set {
				_VERIFAUTOMATICA = value;
			}
		}
		public string NOTIFNOVOPED {
			get {
				return _NOTIFNOVOPED;
			}
			set {
				_NOTIFNOVOPED = value;
			}
		}
		public string SOMNOVOPED {
			get {
				return _SOMNOVOPED;
			}
			set {
				_SOMNOVOPED = value;
			}
		}
		public string URLWEBSERVICE {
			get {
				return _URLWEBSERVICE;
			}
			set {
				_URLWEBSERVICE = value;
			}
		}
		public System.Nullable<Int32> ULTPEDIDO {
			get {
				return _ULTPEDIDO;
			}
			set {
				_ULTPEDIDO = value;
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

        #endregion

        #region Membros de ICloneable

        /// <summary>
        /// Shallow copy via MemberwiseClone. With only strings and nullable ints as fields, edits
        /// to the copy never show up in the source.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}

/*
 * Holds one record as a flat bag of values. It has an int key, codes as nullable Int32, money and
 * percentages as nullable decimal, dates and times of day in separate DateTime and TimeSpan
 * fields, and free text as strings. Every property returns and stores its field directly, so no
 * total is computed and no STATUS change is checked here. Callers may fill it in any order, and
 * Clone yields a copy that can be edited without affecting the source.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS {
    public  class PEDIDO: System.ICloneable {
		#region [Atributos Encapsulados]
		
		/// <summary>
		/// Only this field is a plain int, so a new instance has 0 here while every other numeric
		/// field is null. This class cannot tell a 0 key apart from one that was never assigned.
		/// </summary>
		private int _CODPEDIDO;
		private System.Nullable<DateTime> _DTEMISSAO;
		private System.Nullable<Int32> _CODCLI;
		private System.Nullable<Int32> _CODCOND;
		/// <summary>
		/// Totals, percentages and amounts are separate stored values with no formula between them.
		/// Setting PERDESC to 10 on a VLRTOTAL of 200 leaves VLRDESC untouched instead of making it
		/// 20, so a caller that changes one must update the related fields itself.
		/// </summary>
		private System.Nullable<decimal> _VLRTOTAL;
		private System.Nullable<decimal> _PERDESC;
		private System.Nullable<decimal> _PERACRES;
		private System.Nullable<decimal> _VLRDESC;
		private System.Nullable<decimal> _VLRACRES;
		private string _OBS;
		/// <summary>
		/// Any text is accepted, including null or empty; the setter does not limit it to a set of
		/// values or check a move from one value to another.
		/// </summary>
		private string _STATUS;
		private System.Nullable<Int32> _CODUSUARIO;
		private string _IMPORTACAO;
		private string _NOMECOMPT;
		private System.Nullable<Int32> _CODFORMA;
		private System.Nullable<Int32> _IDPEDPROPORIGEM;
		/// <summary>
		/// VLRPAGO and TROCO are not linked either. With VLRTOTAL 90 and VLRPAGO 100, TROCO stays
		/// whatever was last assigned rather than becoming 10.
		/// </summary>
		private System.Nullable<decimal> _VLRPAGO;
		private System.Nullable<decimal> _TROCO;
		private System.Nullable<decimal> _DESC_COMISSAO;
		private string _IDLANCTELAS;
		/// <summary>
		/// HREMISSAO and HRENTREGA are TimeSpan values kept apart from DTEMISSAO and DTENTREGA.
		/// Where one moment is needed, combine them as date.Value.Date + time.Value after checking
		/// both HasValue.
		/// </summary>
		private System.Nullable<System.TimeSpan> _HREMISSAO;
		private System.Nullable<Int32> _CODTPENTR;
		private System.Nullable<Int32> _CODTABPRECO;
		private System.Nullable<Int32> _CODPEDIDOWEB;
		private System.Nullable<DateTime> _DTBAIXA;
		private System.Nullable<DateTime> _DTENTREGA;
		private string _MODELO;
		private System.Nullable<System.TimeSpan> _HRENTREGA;
		private System.Nullable<Int32> _IDENTREGADOR;
		private System.Nullable<Int32> _CODZONA;
		private System.Nullable<decimal> _VLRPGTOTXENTREGA;
		private System.Nullable<Int32> _STATUSMOVIMENTACAO;
		/// <summary>
		/// Stored with any time part and Kind the caller passes; there is no matching time-of-day
		/// field in this class for this date.
		/// </summary>
		private System.Nullable<DateTime> _DTMOVTO;
		private string _DESCRICAO_MODELO;
		private System.Nullable<Int32> _CODTEMPLATE;
		private string _TIPODESCACRES;
		/// <summary>
		/// Kept alongside VLRTOTAL and not derived from it, from VLRDESC or from VLRACRES; the two
		/// can disagree if callers update only one.
		/// </summary>
		private System.Nullable<decimal> _VLRTOTALBRUTO;

        #endregion
		
		#region [Propriedades]
		
		/// <summary>
		/// Each property below is a plain pass-through: get returns the field and set overwrites
		/// it, with no range, sign or null checks.
		/// </summary>
		public int CODPEDIDO {
			get {
				return _CODPEDIDO;
			}
			set {
				_CODPEDIDO = value;
			}
		}
		public System.Nullable<DateTime> DTEMISSAO {
			get {
				return _DTEMISSAO;
			}
			set {
				_DTEMISSAO = value;
			}
		}
		public System.Nullable<Int32> CODCLI {
			get {
				return _CODCLI;
			}
			set {
				_CODCLI = value;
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
		public System.Nullable<decimal> VLRTOTAL {
			get {
				return _VLRTOTAL;
			}
			set {
				_VLRTOTAL = value;
			}
		}
		public System.Nullable<decimal> PERDESC {
			get {
				return _PERDESC;
			}
			set {
				_PERDESC = value;
			}
		}
		public System.Nullable<decimal> PERACRES {
			get {
				return _PERACRES;
			}
			set {
				_PERACRES = value;
			}
		}
		public System.Nullable<decimal> VLRDESC {
			get {
				return _VLRDESC;
			}
			set {
				_VLRDESC = value;
			}
		}
		public System.Nullable<decimal> VLRACRES {
			get {
				return _VLRACRES;
			}
			set {
				_VLRACRES = value;
			}
		}
		public string OBS {
			get {
				return _OBS;
			}
			set {
				_OBS = value;
			}
		}
		public string STATUS {
			get {
				return _STATUS;
			}
			set {
				_STATUS = value;
			}
		}
		public System.Nullable<Int32> CODUSUARIO {
			get {
				return _CODUSUARIO;
			}
			set {
				_CODUSUARIO = value;
			}
		}
		public string IMPORTACAO {
			get {
				return _IMPORTACAO;
			}
			set {
				_IMPORTACAO = value;
			}
		}
		public string NOMECOMPT {
			get {
				return _NOMECOMPT;
			}
			set {
				_NOMECOMPT = value;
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
		public System.Nullable<Int32> IDPEDPROPORIGEM {
			get {
				return _IDPEDPROPORIGEM;
			}
			set {
				_IDPEDPROPORIGEM = value;
			}
		}
		public System.Nullable<decimal> VLRPAGO {
			get {
				return _VLRPAGO;
			}
			set {
				_VLRPAGO = value;
			}
		}
		public System.Nullable<decimal> TROCO {
			get {
				return _TROCO;
			}
			set {
				_TROCO = value;
			}
		}
		public System.Nullable<decimal> DESC_COMISSAO {
			get {
				return _DESC_COMISSAO;
			}
			set {
				_DESC_COMISSAO = value;
			}
		}
		public string IDLANCTELAS {
			get {
				return _IDLANCTELAS;
			}
			set {
				_IDLANCTELAS = value;
			}
		}
		public System.Nullable<System.TimeSpan> HREMISSAO {
			get {
				return _HREMISSAO;
			}
			set {
				_HREMISSAO = value;
			}
		}
		public System.Nullable<Int32> CODTPENTR {
			get {
				return _CODTPENTR;
			}
			set {
				_CODTPENTR = value;
			}
		}
		public System.Nullable<Int32> CODTABPRECO {
			get {
				return _CODTABPRECO;
			}
			set {
				_CODTABPRECO = value;
			}
		}
		public System.Nullable<Int32> CODPEDIDOWEB {
			get {
				return _CODPEDIDOWEB;
			}
			set {
				_CODPEDIDOWEB = value;
			}
		}
		public System.Nullable<DateTime> DTBAIXA {
			get {
				return _DTBAIXA;
			}
			set {
				_DTBAIXA = value;
			}
		}
		public System.Nullable<DateTime> DTENTREGA {
			get {
				return _DTENTREGA;
			}
			set {
				_DTENTREGA = value;
			}
		}
		public string MODELO {
			get {
				return _MODELO;
			}
			set {
				_MODELO = value;
			}
		}
		public System.Nullable<System.TimeSpan> HRENTREGA {
			get {
				return _HRENTREGA;
			}
			set {
				_HRENTREGA = value;
			}
		}
		public System.Nullable<Int32> IDENTREGADOR {
			get {
				return _IDENTREGADOR;
			}
			set {
				_IDENTREGADOR = value;
			}
		}
		public System.Nullable<Int32> CODZONA {
			get {
				return _CODZONA;
			}
			set {
				_CODZONA = value;
			}
		}
		public System.Nullable<decimal> VLRPGTOTXENTREGA {
			get {
				return _VLRPGTOTXENTREGA;
			}
			set {
				_VLRPGTOTXENTREGA = value;
			}
		}
		public System.Nullable<Int32> STATUSMOVIMENTACAO {
			get {
				return _STATUSMOVIMENTACAO;
			}
			set {
				_STATUSMOVIMENTACAO = value;
			}
		}
		public System.Nullable<DateTime> DTMOVTO {
			get {
				return _DTMOVTO;
			}
			set {
				_DTMOVTO = value;
			}
		}
		public string DESCRICAO_MODELO {
			get {
				return _DESCRICAO_MODELO;
			}
			set {
				_DESCRICAO_MODELO = value;
			}
		}
		public System.Nullable<Int32> CODTEMPLATE {
			get {
				return _CODTEMPLATE;
			}
			set {
				_CODTEMPLATE = value;
			}
		}
		public string TIPODESCACRES {
			get {
				return _TIPODESCACRES;
			}
			set {
				_TIPODESCACRES = value;
			}
		}
		public System.Nullable<decimal> VLRTOTALBRUTO {
			get {
				return _VLRTOTALBRUTO;
			}
			set {
				_VLRTOTALBRUTO = value;
			}
		}

        #endregion

        #region Membros de ICloneable

        /// <summary>
        /// Returns a MemberwiseClone typed as object, so callers cast back to PEDIDO. Since every
        /// field is a string or a value type, changing VLRTOTAL on the copy from 10.5 to 20 leaves
        /// the source at 10.5.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}

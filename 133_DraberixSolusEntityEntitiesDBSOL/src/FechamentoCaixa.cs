/*
 * Represents one cash-register closing as mutable properties: a PDV number, closing and movement
 * dates, a series of nullable decimal totals, a cancellation count, a CODOPER code and two text
 * fields. Values pass straight to private fields with no checks and no derived figures, and Clone
 * offers a copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class FECHAMENTOCAIXA : System.ICloneable
	{
		private int _IDFECHAMENTO;
		private Nullable<int> _PDV;
		/// <summary>
		/// DTFECHAMENTO and DTMOVTO are separate nullable DateTime fields, so one can be set while
		/// the other stays null. Neither defaults to the current time.
		/// </summary>
		private Nullable<System.DateTime> _DTFECHAMENTO;
		/// <summary>
		/// None of the VLRTOTAL fields is computed from the others. VLRINFORMADO is stored
		/// alongside them, so any comparison between it and the totals must be done by the caller.
		/// </summary>
		private Nullable<decimal> _VLRTOTALVENDAS;
		private Nullable<decimal> _VLRTOTALSUPRIMENTO;
		private Nullable<decimal> _VLRTOTALABERTURA;
		private Nullable<decimal> _VLRTOTALSANGRIA;
		private Nullable<decimal> _VLRTOTALCONTRAVALE;
		private Nullable<decimal> _VLRTOTALDESCONTO;
		private Nullable<decimal> _VLRTOTALACRESCIMO;
		private Nullable<decimal> _VLRTOTALCANCELADOS;
		private Nullable<int> _NRCANCELAMENTOS;
		private Nullable<decimal> _VLRINFORMADO;
		private Nullable<int> _CODOPER;
		/// <summary>
		/// STATUS and PROCESSADO_SOLUSWEBSERVICE are free strings: the class defines no allowed
		/// values, so null, empty or any text is accepted.
		/// </summary>
		private string _STATUS;
		private Nullable<System.DateTime> _DTMOVTO;
		private string _PROCESSADO_SOLUSWEBSERVICE;
		public int IDFECHAMENTO {
			get { return  _IDFECHAMENTO; }
			set { _IDFECHAMENTO = value; }
		}
		public Nullable<int> PDV {
			get { return  _PDV; }
			set { _PDV = value; }
		}
		public Nullable<System.DateTime> DTFECHAMENTO {
			get { return  _DTFECHAMENTO; }
			set { _DTFECHAMENTO = value; }
		}
		public Nullable<decimal> VLRTOTALVENDAS {
			get { return  _VLRTOTALVENDAS; }
			set { _VLRTOTALVENDAS = value; }
		}
		public Nullable<decimal> VLRTOTALSUPRIMENTO {
			get { return  _VLRTOTALSUPRIMENTO; }
			set { _VLRTOTALSUPRIMENTO = value; }
		}
		public Nullable<decimal> VLRTOTALABERTURA {
			get { return  _VLRTOTALABERTURA; }
			set { _VLRTOTALABERTURA = value; }
		}
		public Nullable<decimal> VLRTOTALSANGRIA {
			get { return  _VLRTOTALSANGRIA; }
			set { _VLRTOTALSANGRIA = value; }
		}
		public Nullable<decimal> VLRTOTALCONTRAVALE {
			get { return  _VLRTOTALCONTRAVALE; }
			set { _VLRTOTALCONTRAVALE = value; }
		}
		public Nullable<decimal> VLRTOTALDESCONTO {
			get { return  _VLRTOTALDESCONTO; }
			set { _VLRTOTALDESCONTO = value; }
		}
		public Nullable<decimal> VLRTOTALACRESCIMO {
			get { return  _VLRTOTALACRESCIMO; }
			set { _VLRTOTALACRESCIMO = value; }
		}
		public Nullable<decimal> VLRTOTALCANCELADOS {
			get { return  _VLRTOTALCANCELADOS; }
			set { _VLRTOTALCANCELADOS = value; }
		}
		public Nullable<int> NRCANCELAMENTOS {
			get { return  _NRCANCELAMENTOS; }
			set { _NRCANCELAMENTOS = value; }
		}
		public Nullable<decimal> VLRINFORMADO {
			get { return  _VLRINFORMADO; }
			set { _VLRINFORMADO = value; }
		}
		public Nullable<int> CODOPER {
			get { return  _CODOPER; }
			set { _CODOPER = value; }
		}
		public string STATUS {
			get { return  _STATUS; }
			set { _STATUS = value; }
		}
		public Nullable<System.DateTime> DTMOVTO {
			get { return  _DTMOVTO; }
			set { _DTMOVTO = value; }
		}
		public string PROCESSADO_SOLUSWEBSERVICE {
			get { return  _PROCESSADO_SOLUSWEBSERVICE; }
			set { _PROCESSADO_SOLUSWEBSERVICE = value; }
		}
		
		
		/// <summary>
		/// The shallow MemberwiseClone copy shares only immutable strings, so edits to the copy do
		/// not reach the original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		public FECHAMENTOCAIXA () {}
	}
}

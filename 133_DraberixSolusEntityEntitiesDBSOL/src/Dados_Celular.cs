/*
 * Holds one record of phone-line identifiers as plain mutable properties, each passing straight to
 * a private field with no validation, and offers a copy through Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class DADOS_CELULAR : System.ICloneable
	{
		private int _IDDADOS_CELULAR;
		/// <summary>
		/// CODPACOTESVENDAS, CODPEDIDO and CODPEDIDOITEM are Nullable&lt;int&gt;, so an unset value
		/// reads as null rather than 0. IDDADOS_CELULAR is a plain int and starts at 0.
		/// </summary>
		private Nullable<int> _CODPACOTESVENDAS;
		private string _NUMERO;
		private string _IMEI;
		private string _ICCID;
		private string _CODBARRA;
		private Nullable<int> _CODPEDIDO;
		private Nullable<int> _CODPEDIDOITEM;
		public int IDDADOS_CELULAR {
			get { return  _IDDADOS_CELULAR; }
			set { _IDDADOS_CELULAR = value; }
		}
		public Nullable<int> CODPACOTESVENDAS {
			get { return  _CODPACOTESVENDAS; }
			set { _CODPACOTESVENDAS = value; }
		}
		public string NUMERO {
			get { return  _NUMERO; }
			set { _NUMERO = value; }
		}
		public string IMEI {
			get { return  _IMEI; }
			set { _IMEI = value; }
		}
		public string ICCID {
			get { return  _ICCID; }
			set { _ICCID = value; }
		}
		public string CODBARRA {
			get { return  _CODBARRA; }
			set { _CODBARRA = value; }
		}
		public Nullable<int> CODPEDIDO {
			get { return  _CODPEDIDO; }
			set { _CODPEDIDO = value; }
		}
		public Nullable<int> CODPEDIDOITEM {
			get { return  _CODPEDIDOITEM; }
			set { _CODPEDIDOITEM = value; }
		}
		
		
		/// <summary>
		/// MemberwiseClone gives a shallow copy, but the fields are only ints, nullable ints and
		/// immutable strings, so the copy shares no mutable state.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		public DADOS_CELULAR () {}
	}
}

/*
 * Holds one history entry keyed by IDHISTCOLET: a CODBARRA, a decimal QTDE, dates, a
 * TIPOMOVIMENTACAO, a store, a user and ESTOATU_ANTERIOR. All are mutable properties with no
 * validation, and Clone gives a shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class HISTCOLET : System.ICloneable
	{
		private int _IDHISTCOLET;
		private string _CODBARRA;
		private Nullable<decimal> _QTDE;
		private Nullable<System.DateTime> _DTIMPORTACAO;
		/// <summary>
		/// The moment is split between DTALTERESTOATU (a nullable DateTime) and HRALTERESTOATU (a
		/// nullable TimeSpan). They are set independently, so either can be null, and combining
		/// them, for example Value.Date plus the TimeSpan, is left to the caller.
		/// </summary>
		private Nullable<System.DateTime> _DTALTERESTOATU;
		private Nullable<System.TimeSpan> _HRALTERESTOATU;
		private string _TIPOMOVIMENTACAO;
		private string _CODLOJA;
		private Nullable<int> _IDUSER;
		/// <summary>
		/// Being nullable, ESTOATU_ANTERIOR tells an unrecorded value apart from a recorded 0.
		/// </summary>
		private Nullable<decimal> _ESTOATU_ANTERIOR;
		public int IDHISTCOLET {
			get { return  _IDHISTCOLET; }
			set { _IDHISTCOLET = value; }
		}
		public string CODBARRA {
			get { return  _CODBARRA; }
			set { _CODBARRA = value; }
		}
		public Nullable<decimal> QTDE {
			get { return  _QTDE; }
			set { _QTDE = value; }
		}
		public Nullable<System.DateTime> DTIMPORTACAO {
			get { return  _DTIMPORTACAO; }
			set { _DTIMPORTACAO = value; }
		}
		public Nullable<System.DateTime> DTALTERESTOATU {
			get { return  _DTALTERESTOATU; }
			set { _DTALTERESTOATU = value; }
		}
		public Nullable<System.TimeSpan> HRALTERESTOATU {
			get { return  _HRALTERESTOATU; }
			set { _HRALTERESTOATU = value; }
		}
		public string TIPOMOVIMENTACAO {
			get { return  _TIPOMOVIMENTACAO; }
			set { _TIPOMOVIMENTACAO = value; }
		}
		public string CODLOJA {
			get { return  _CODLOJA; }
			set { _CODLOJA = value; }
		}
		public Nullable<int> IDUSER {
			get { return  _IDUSER; }
			set { _IDUSER = value; }
		}
		public Nullable<decimal> ESTOATU_ANTERIOR {
			get { return  _ESTOATU_ANTERIOR; }
			set { _ESTOATU_ANTERIOR = value; }
		}
		
		
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		public HISTCOLET () {}
	}
}

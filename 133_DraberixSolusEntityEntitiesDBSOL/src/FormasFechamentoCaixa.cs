/*
 * Holds one line of nullable decimal amounts together with the IDFECHAMENTO and IDCONDFORMA keys,
 * as plain properties that store whatever they are given; Clone returns a shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class FORMASFECHAMENTOCAIXA : System.ICloneable
	{
		private int _IDFORMAFECHAMENTOCAIXA;
		/// <summary>
		/// IDFECHAMENTO is nullable, so an instance can exist with no value there at all, and the
		/// class never checks it against anything.
		/// </summary>
		private Nullable<int> _IDFECHAMENTO;
		private Nullable<decimal> _VLRFORMA;
		private string _DESCRICAO;
		private Nullable<int> _IDCONDFORMA;
		/// <summary>
		/// VLRINFORMADO, VLRSANGRIAFORMA and VLRSUPRIMENTOFORMA are stored separately and are not
		/// derived from VLRFORMA.
		/// </summary>
		private Nullable<decimal> _VLRINFORMADO;
		private Nullable<decimal> _VLRSANGRIAFORMA;
		private Nullable<decimal> _VLRSUPRIMENTOFORMA;
		public int IDFORMAFECHAMENTOCAIXA {
			get { return  _IDFORMAFECHAMENTOCAIXA; }
			set { _IDFORMAFECHAMENTOCAIXA = value; }
		}
		public Nullable<int> IDFECHAMENTO {
			get { return  _IDFECHAMENTO; }
			set { _IDFECHAMENTO = value; }
		}
		public Nullable<decimal> VLRFORMA {
			get { return  _VLRFORMA; }
			set { _VLRFORMA = value; }
		}
		public string DESCRICAO {
			get { return  _DESCRICAO; }
			set { _DESCRICAO = value; }
		}
		public Nullable<int> IDCONDFORMA {
			get { return  _IDCONDFORMA; }
			set { _IDCONDFORMA = value; }
		}
		public Nullable<decimal> VLRINFORMADO {
			get { return  _VLRINFORMADO; }
			set { _VLRINFORMADO = value; }
		}
		public Nullable<decimal> VLRSANGRIAFORMA {
			get { return  _VLRSANGRIAFORMA; }
			set { _VLRSANGRIAFORMA = value; }
		}
		public Nullable<decimal> VLRSUPRIMENTOFORMA {
			get { return  _VLRSUPRIMENTOFORMA; }
			set { _VLRSUPRIMENTOFORMA = value; }
		}
		
		
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		public FORMASFECHAMENTOCAIXA () {}
	}
}

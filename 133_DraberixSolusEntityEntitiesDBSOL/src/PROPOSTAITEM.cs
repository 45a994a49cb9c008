/*
 * Holds one record of twenty-three values as get/set properties over private fields, with a Clone
 * returning a shallow copy. Its members largely match those of PEDIDOITEM and add QTDERECEBIDA and
 * BAIXADO. The two classes share no base type and neither converts to the other, so callers copy
 * between them field by field.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PROPOSTAITEM : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _CODPROPOSTAITEM;
		private int? _CODPROPOSTA;
		private string _CODBARRA;
		private int? _CODPROD;
		private int? _CODGENERO;
		private int? _CODGRUPO;
		private int? _CODSUBGRUPO;
		private string _DESCRICAO;
		private decimal? _QTDE;
		private decimal? _PRECOCUST;
		private decimal? _PRECOVEND;
		/// <summary>
		/// TOTALITEM is stored rather than derived from QTDE and PRECOVEND: with QTDE 3 and
		/// PRECOVEND 4, it stays null on a new instance until a caller writes 12 or any other
		/// value.
		/// </summary>
		private decimal? _TOTALITEM;
		private string _OBS;
		private string _STATUS;
		private decimal? _PERDESC;
		private decimal? _VLRDESC;
		private decimal? _PERACRES;
		private decimal? _VLRACRES;
		private string _UNIDADE;
		private int? _CODVENDEDOR;
		/// <summary>
		/// QTDERECEBIDA is not bounded by QTDE, so a value of 5 against a QTDE of 3 is accepted as
		/// is.
		/// </summary>
		private decimal? _QTDERECEBIDA;
		/// <summary>
		/// BAIXADO is an unchecked string. Nothing here restricts its values or links it to
		/// QTDERECEBIDA.
		/// </summary>
		private string _BAIXADO;
		private decimal? _PRECOVENDORIG;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int CODPROPOSTAITEM { get { return _CODPROPOSTAITEM; } set { _CODPROPOSTAITEM = value; } }
		public int? CODPROPOSTA { get { return _CODPROPOSTA; } set { _CODPROPOSTA = value; } }
		public string CODBARRA { get { return _CODBARRA; } set { _CODBARRA = value; } }
		public int? CODPROD { get { return _CODPROD; } set { _CODPROD = value; } }
		public int? CODGENERO { get { return _CODGENERO; } set { _CODGENERO = value; } }
		public int? CODGRUPO { get { return _CODGRUPO; } set { _CODGRUPO = value; } }
		public int? CODSUBGRUPO { get { return _CODSUBGRUPO; } set { _CODSUBGRUPO = value; } }
		public string DESCRICAO { get { return _DESCRICAO; } set { _DESCRICAO = value; } }
		public decimal? QTDE { get { return _QTDE; } set { _QTDE = value; } }
		public decimal? PRECOCUST { get { return _PRECOCUST; } set { _PRECOCUST = value; } }
		public decimal? PRECOVEND { get { return _PRECOVEND; } set { _PRECOVEND = value; } }
		public decimal? TOTALITEM { get { return _TOTALITEM; } set { _TOTALITEM = value; } }
		public string OBS { get { return _OBS; } set { _OBS = value; } }
		public string STATUS { get { return _STATUS; } set { _STATUS = value; } }
		public decimal? PERDESC { get { return _PERDESC; } set { _PERDESC = value; } }
		public decimal? VLRDESC { get { return _VLRDESC; } set { _VLRDESC = value; } }
		public decimal? PERACRES { get { return _PERACRES; } set { _PERACRES = value; } }
		public decimal? VLRACRES { get { return _VLRACRES; } set { _VLRACRES = value; } }
		public string UNIDADE { get { return _UNIDADE; } set { _UNIDADE = value; } }
		public int? CODVENDEDOR { get { return _CODVENDEDOR; } set { _CODVENDEDOR = value; } }
		public decimal? QTDERECEBIDA { get { return _QTDERECEBIDA; } set { _QTDERECEBIDA = value; } }
		public string BAIXADO { get { return _BAIXADO; } set { _BAIXADO = value; } }
		public decimal? PRECOVENDORIG { get { return _PRECOVENDORIG; } set { _PRECOVENDORIG = value; } }
		#endregion

		/// <summary>
		/// Returns a shallow copy as object, so the caller must cast it back to PROPOSTAITEM, and
		/// edits to the copy do not reach the original.
		/// </summary>
		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}

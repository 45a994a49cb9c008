/*
 * Carries one record of thirty-one values as plain get/set properties over private backing fields,
 * plus a Clone that copies it. Nothing here reads, writes or checks the values: callers fill the
 * properties and read them back, and any rule between two values lives outside this class. Only
 * CODPEDIDOITEM is a non-nullable int, so it reads 0 on a new instance, while every other member
 * starts as null.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PEDIDOITEM : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _CODPEDIDOITEM;
		private int? _CODPEDIDO;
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
		/// TOTALITEM is stored, not derived. Setting QTDE to 2 and PRECOVEND to 5 leaves TOTALITEM
		/// at whatever was last assigned, which is null on a new instance, so whoever sets the
		/// inputs must also set the total.
		/// </summary>
		private decimal? _TOTALITEM;
		private string _OBS;
		/// <summary>
		/// PERDESC and VLRDESC, like PERACRES and VLRACRES, are independent fields. Assigning one
		/// never updates its partner, so the two can disagree unless the caller keeps them in step.
		/// </summary>
		private decimal? _PERDESC;
		private decimal? _VLRDESC;
		private decimal? _PERACRES;
		private decimal? _VLRACRES;
		private string _UNIDADE;
		private int? _CODVENDEDOR;
		private decimal? _PRECOVENDORIG;
		private decimal? _COMISSAO;
		private string _STATUS;
		private string _MONTAGEM;
		private decimal? _QTD_DEVOLVIDA;
		private string _NRSERIE;
		private string _RECEITA;
		private string _OBSITEM;
		private int? _IDMONTAGEM;
		private int? _CODTABPRECO;
		/// <summary>
		/// PRECOVENDBRUTO and TOTALITEMBRUTO sit beside PRECOVEND and TOTALITEM as separate
		/// storage, and none of the four is computed from another here.
		/// </summary>
		private decimal? _PRECOVENDBRUTO;
		private decimal? _TOTALITEMBRUTO;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		/// <summary>
		/// Each property is a bare pass-through to its field, with no validation or change
		/// notification, so negative, zero and null values are kept exactly as given.
		/// </summary>
		public int CODPEDIDOITEM { get { return _CODPEDIDOITEM; } set { _CODPEDIDOITEM = value; } }
		public int? CODPEDIDO { get { return _CODPEDIDO; } set { _CODPEDIDO = value; } }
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
		public decimal? PERDESC { get { return _PERDESC; } set { _PERDESC = value; } }
		public decimal? VLRDESC { get { return _VLRDESC; } set { _VLRDESC = value; } }
		public decimal? PERACRES { get { return _PERACRES; } set { _PERACRES = value; } }
		public decimal? VLRACRES { get { return _VLRACRES; } set { _VLRACRES = value; } }
		public string UNIDADE { get { return _UNIDADE; } set { _UNIDADE = value; } }
		public int? CODVENDEDOR { get { return _CODVENDEDOR; } set { _CODVENDEDOR = value; } }
		public decimal? PRECOVENDORIG { get { return _PRECOVENDORIG; } set { _PRECOVENDORIG = value; } }
		public decimal? COMISSAO { get { return _COMISSAO; } set { _COMISSAO = value; } }
		public string STATUS { get { return _STATUS; } set { _STATUS = value; } }
		public string MONTAGEM { get { return _MONTAGEM; } set { _MONTAGEM = value; } }
		public decimal? QTD_DEVOLVIDA { get { return _QTD_DEVOLVIDA; } set { _QTD_DEVOLVIDA = value; } }
		public string NRSERIE { get { return _NRSERIE; } set { _NRSERIE = value; } }
		public string RECEITA { get { return _RECEITA; } set { _RECEITA = value; } }
		public string OBSITEM { get { return _OBSITEM; } set { _OBSITEM = value; } }
		public int? IDMONTAGEM { get { return _IDMONTAGEM; } set { _IDMONTAGEM = value; } }
		public int? CODTABPRECO { get { return _CODTABPRECO; } set { _CODTABPRECO = value; } }
		public decimal? PRECOVENDBRUTO { get { return _PRECOVENDBRUTO; } set { _PRECOVENDBRUTO = value; } }
		public decimal? TOTALITEMBRUTO { get { return _TOTALITEMBRUTO; } set { _TOTALITEMBRUTO = value; } }
		#endregion

		/// <summary>
		/// Returns a shallow copy typed as object, so callers must cast it back to PEDIDOITEM.
		/// Every field is a value type, a nullable value type or an immutable string, so editing
		/// the copy never changes the original.
		/// </summary>
		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}

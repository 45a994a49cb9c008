/*
 * Holds two int keys, a string and two nullable decimals as get/set properties, with Clone
 * returning a shallow copy that shares no mutable state.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PRODUTOSFECHAMENTOCAIXA : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _IDPRODUTOSFECHAMENTOCAIXA;
		private int _IDFECHAMENTO;
		private string _CODBARRA;
		/// <summary>
		/// QTDEVENDIDO and QTDEINFORMADO are stored side by side and never compared here. Any
		/// difference, for example 10 and 8 giving 2, must be computed by the caller, and a null on
		/// either side makes decimal? subtraction yield null.
		/// </summary>
		private decimal? _QTDEVENDIDO;
		private decimal? _QTDEINFORMADO;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int IDPRODUTOSFECHAMENTOCAIXA { get { return _IDPRODUTOSFECHAMENTOCAIXA; } set { _IDPRODUTOSFECHAMENTOCAIXA = value; } }
		public int IDFECHAMENTO { get { return _IDFECHAMENTO; } set { _IDFECHAMENTO = value; } }
		public string CODBARRA { get { return _CODBARRA; } set { _CODBARRA = value; } }
		public decimal? QTDEVENDIDO { get { return _QTDEVENDIDO; } set { _QTDEVENDIDO = value; } }
		public decimal? QTDEINFORMADO { get { return _QTDEINFORMADO; } set { _QTDEINFORMADO = value; } }
		#endregion

		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}

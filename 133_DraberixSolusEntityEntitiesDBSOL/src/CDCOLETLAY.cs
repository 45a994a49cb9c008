/*
 * Holds one record of settings as plain get/set properties over private fields, with no
 * validation. Most members are nullable ints in POS_/TAM_ pairs plus a few strings. Clone returns
 * a shallow MemberwiseClone typed as object, which the caller must cast back to CDCOLETLAY.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS{
	
	/// <summary>
	/// CDCOLETLAY
	/// </summary>
	public class CDCOLETLAY : ICloneable
	{				
		/// <summary>
		/// Non-nullable key; a new instance reads 0 until it is assigned.
		/// </summary>
		private int _IDCDCOLETLAY;
		public int IDCDCOLETLAY
		{
			get { return _IDCDCOLETLAY; }
			set { _IDCDCOLETLAY = value;}
		}
		
		private string _DESCRICAO;
		public string DESCRICAO
		{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value;}
		}
		/// <summary>
		/// Each POS_ and TAM_ value is stored independently. Nothing keeps a value non-negative or
		/// checks one against its partner, so POS_CODLOJA = -1 with TAM_CODLOJA = null is kept as
		/// given.
		/// </summary>
		private int? _POS_CODLOJA;
		public int? POS_CODLOJA
		{
			get { return _POS_CODLOJA; }
			set { _POS_CODLOJA = value;}
		}
		private int? _TAM_CODLOJA;
		public int? TAM_CODLOJA
		{
			get { return _TAM_CODLOJA; }
			set { _TAM_CODLOJA = value;}
		}
		private int? _POS_CODBARRA;
		public int? POS_CODBARRA
		{
			get { return _POS_CODBARRA; }
			set { _POS_CODBARRA = value;}
		}
		private int? _TAM_CODBARRA;
		public int? TAM_CODBARRA
		{
			get { return _TAM_CODBARRA; }
			set { _TAM_CODBARRA = value;}
		}
		private int? _POS_QTDE;
		public int? POS_QTDE
		{
			get { return _POS_QTDE; }
			set { _POS_QTDE = value;}
		}
		private int? _TAM_QTDE;
		public int? TAM_QTDE
		{
			get { return _TAM_QTDE; }
			set { _TAM_QTDE = value;}
		}
		/// <summary>
		/// Both DELIMITA and DELIMITADOR are plain strings; nothing here ties one to the other.
		/// </summary>
		private string _DELIMITA;
		public string DELIMITA
		{
			get { return _DELIMITA; }
			set { _DELIMITA = value;}
		}
		private string _DELIMITADOR;
		public string DELIMITADOR
		{
			get { return _DELIMITADOR; }
			set { _DELIMITADOR = value;}
		}
		private string _INATIVO;
		public string INATIVO
		{
			get { return _INATIVO; }
			set { _INATIVO = value;}
		}
		private string _VIRGULA;
		public string VIRGULA
		{
			get { return _VIRGULA; }
			set { _VIRGULA = value;}
		}	
		#region ICloneable Members
		/// <summary>
		/// Clona a classe atual
		/// </summary>
		public object Clone()
		{
			// The fields are strings and nullable ints, so the shallow copy shares nothing that
			// can change: editing the clone leaves this instance as it was.
			return this.MemberwiseClone();
		}

		#endregion ICloneable Members
	}
}

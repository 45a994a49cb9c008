using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTEMPLATEPEDIDO
	/// </summary>
	public class CDTEMPLATEPEDIDO : ICloneable
	{
		#region Campos
		/// <summary>
		/// Order template. The four options after the name are strings, not bools, so each may be
		/// null. This class accepts any text for them.
		/// </summary>
		private int _CODTEMPLATE;
		private string _NOMETEMPLATE;
		private string _BAIXAESTOQUE;
		private string _LANCAFINANCEIRO;
		private string _EXIGESENHALANCFIN;
		private string _INATIVO;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// CODTEMPLATE
		/// </summary>
		public int CODTEMPLATE{
			get { return _CODTEMPLATE; }
			set { _CODTEMPLATE = value; }
		}
		/// <summary>
		/// NOMETEMPLATE
		/// </summary>
		public string NOMETEMPLATE{
			get { return _NOMETEMPLATE; }
			set { _NOMETEMPLATE = value; }
		}
		/// <summary>
		/// BAIXAESTOQUE
		/// </summary>
		public string BAIXAESTOQUE{
			get { return _BAIXAESTOQUE; }
			set { _BAIXAESTOQUE = value; }
		}
		/// <summary>
		/// LANCAFINANCEIRO
		/// </summary>
		public string LANCAFINANCEIRO{
			get { return _LANCAFINANCEIRO; }
			set { _LANCAFINANCEIRO = value; }
		}
		/// <summary>
		/// EXIGESENHALANCFIN
		/// </summary>
		public string EXIGESENHALANCFIN{
			get { return _EXIGESENHALANCFIN; }
			set { _EXIGESENHALANCFIN = value; }
		}
		/// <summary>
		/// INATIVO
		/// </summary>
		public string INATIVO{
			get { return _INATIVO; }
			set { _INATIVO = value; }
		}
		#endregion
		#region Métodos
		/// <summary>
		/// Clona objeto da classe atual
		/// </summary>
		public object Clone()
		{
			// Copy made field by field. Because strings are immutable, setting an option on the
			// copy leaves the original as it was.
			return this.MemberwiseClone();
		}
		#endregion
	}
}

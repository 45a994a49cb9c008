/*
 * Plain record for an IPI control seal: a text code, a description, an inactive mark and two
 * timestamps. No constructor is declared, so texts start null, Inativo false and dates
 * DateTime.MinValue, and MdIpi creates it in that state.
 */
using System;

namespace Draberix.Solus.GT
{
	public class MdSeloControleIpi
	{
		private string _Codigo;

		private string _Descricao;

		private bool _inativo;

		private DateTime _DH_Insercao;

		private DateTime _DH_Alteracao;

		public string Codigo
		{
			get
			{
				return this._Codigo;
			}
			set
			{
				this._Codigo = value;
			}
		}

		public string Descricao
		{
			get
			{
				return this._Descricao;
			}
			set
			{
				this._Descricao = value;
			}
		}

		public bool Inativo
		{
			get
			{
				return this._inativo;
			}
			set
			{
				this._inativo = value;
			}
		}

		public DateTime DH_Insercao
		{
			get
			{
				return this._DH_Insercao;
			}
			set
			{
				this._DH_Insercao = value;
			}
		}

		public DateTime DH_Alteracao
		{
			get
			{
				return this._DH_Alteracao;
			}
			set
			{
				this._DH_Alteracao = value;
			}
		}
	}
}

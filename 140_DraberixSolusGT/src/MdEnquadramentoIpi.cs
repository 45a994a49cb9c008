/*
 * Plain record for an IPI framing: a text code, a description, an inactive mark and two
 * timestamps, with setters that do no checking. Without a constructor, a new instance starts with
 * null texts, Inativo false and DateTime.MinValue dates, which is how MdIpi creates it.
 */
using System;

namespace Draberix.Solus.GT
{
	public class MdEnquadramentoIpi
	{
		private string _codigo;

		private string _descricao;

		private bool _inativo;

		private DateTime _DH_Insercao;

		private DateTime _DH_Alteracao;

		public string Codigo
		{
			get
			{
				return this._codigo;
			}
			set
			{
				this._codigo = value;
			}
		}

		public string Descricao
		{
			get
			{
				return this._descricao;
			}
			set
			{
				this._descricao = value;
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

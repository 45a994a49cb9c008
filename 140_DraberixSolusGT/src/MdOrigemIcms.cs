/*
 * Plain record for an ICMS origin: an integer code, a description, an inactive mark and two
 * timestamps, with no validation in the setters.
 */
using System;

namespace Draberix.Solus.GT
{
	public class MdOrigemIcms
	{
		private int _codigo;

		private string _descricao;

		private bool _Inativo;

		private DateTime _DH_Insercao;

		private DateTime _DH_Alteracao;

		public int Codigo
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
				return this._Inativo;
			}
			set
			{
				this._Inativo = value;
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

		/// <summary>
		/// Passing null leaves every field at its default, including code 0, and MdIcms uses this
		/// as an empty copy target. Otherwise codigo is converted to int with ConvertTo, Inativo is
		/// false, and both dates stay DateTime.MinValue.
		/// </summary>
		public MdOrigemIcms(object codigo = null)
		{
			bool flag = codigo == null;
			if (!flag)
			{
				this.Codigo = codigo.ConvertTo<int>();
				this.Descricao = null;
				this.Inativo = false;
				this.DH_Alteracao = default(DateTime);
				this.DH_Insercao = this.DH_Alteracao;
			}
		}
	}
}

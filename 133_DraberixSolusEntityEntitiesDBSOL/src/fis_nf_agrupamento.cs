/*
 * Maps a row of an integer id, a description and two flag-like strings onto mutable properties,
 * with a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class fis_nf_agrupamento : System.ICloneable
	{
		private int _id_nf_agrupamento;
		private string _descricao;
		/// <summary>
		/// obrigatorio_itens and bloco_efd_pis_cofins are plain strings, not bool or enum, so any
		/// text is accepted and the caller decides what it means.
		/// </summary>
		private string _obrigatorio_itens;
		private string _bloco_efd_pis_cofins;
		public int id_nf_agrupamento {
			get { return  _id_nf_agrupamento; }
			set { _id_nf_agrupamento = value; }
		}
		public string descricao {
			get { return  _descricao; }
			set { _descricao = value; }
		}
		public string obrigatorio_itens {
			get { return  _obrigatorio_itens; }
			set { _obrigatorio_itens = value; }
		}
		public string bloco_efd_pis_cofins {
			get { return  _bloco_efd_pis_cofins; }
			set { _bloco_efd_pis_cofins = value; }
		}
		
		
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		public fis_nf_agrupamento () {}
	}
}

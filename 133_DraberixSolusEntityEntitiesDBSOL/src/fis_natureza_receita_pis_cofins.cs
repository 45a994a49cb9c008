/*
 * Maps a lookup row of an integer id, a cst_ string, a cod_ string and a description onto mutable
 * properties, with a shallow Clone that shares only immutable strings.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class fis_natureza_receita_pis_cofins : System.ICloneable
	{
		private int _id_fis_natureza_receita_pis_cofins;
		/// <summary>
		/// cst_ and cod_ are separate strings. The class enforces no pairing or uniqueness between
		/// them, so duplicate combinations can exist across instances.
		/// </summary>
		private string _cst_fis_natureza_receita_pis_cofins;
		private string _cod_fis_natureza_receita_pis_cofins;
		private string _descricao;
		public int id_fis_natureza_receita_pis_cofins {
			get { return  _id_fis_natureza_receita_pis_cofins; }
			set { _id_fis_natureza_receita_pis_cofins = value; }
		}
		public string cst_fis_natureza_receita_pis_cofins {
			get { return  _cst_fis_natureza_receita_pis_cofins; }
			set { _cst_fis_natureza_receita_pis_cofins = value; }
		}
		public string cod_fis_natureza_receita_pis_cofins {
			get { return  _cod_fis_natureza_receita_pis_cofins; }
			set { _cod_fis_natureza_receita_pis_cofins = value; }
		}
		public string descricao {
			get { return  _descricao; }
			set { _descricao = value; }
		}
		
		
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		public fis_natureza_receita_pis_cofins () {}
	}
}

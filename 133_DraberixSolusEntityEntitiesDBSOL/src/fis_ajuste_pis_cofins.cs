/*
 * Maps a lookup row of an integer id, a text code and a description onto mutable properties. Clone
 * returns a shallow copy that shares only immutable strings.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class fis_ajuste_pis_cofins : System.ICloneable
	{
		private int _id_fis_ajuste_pis_cofins;
		/// <summary>
		/// The code is a string, so values compare as text, not by number.
		/// </summary>
		private string _cod_fis_ajuste_pis_cofins;
		private string _descricao;
		public int id_fis_ajuste_pis_cofins {
			get { return  _id_fis_ajuste_pis_cofins; }
			set { _id_fis_ajuste_pis_cofins = value; }
		}
		public string cod_fis_ajuste_pis_cofins {
			get { return  _cod_fis_ajuste_pis_cofins; }
			set { _cod_fis_ajuste_pis_cofins = value; }
		}
		public string descricao {
			get { return  _descricao; }
			set { _descricao = value; }
		}
		
		
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		public fis_ajuste_pis_cofins () {}
	}
}

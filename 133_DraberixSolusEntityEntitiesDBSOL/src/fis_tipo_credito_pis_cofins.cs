/*
 * Maps a lookup row of an integer id, a text code and a description onto mutable properties, with
 * a shallow Clone that shares only immutable strings.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class fis_tipo_credito_pis_cofins : System.ICloneable
	{
		private int _id_tipo_credito_pis_cofins;
		/// <summary>
		/// The code is kept as a string, so it compares as text and keeps any leading zeros.
		/// </summary>
		private string _cod_tipo_credito_pis_cofins;
		private string _descricao;
		public int id_tipo_credito_pis_cofins {
			get { return  _id_tipo_credito_pis_cofins; }
			set { _id_tipo_credito_pis_cofins = value; }
		}
		public string cod_tipo_credito_pis_cofins {
			get { return  _cod_tipo_credito_pis_cofins; }
			set { _cod_tipo_credito_pis_cofins = value; }
		}
		public string descricao {
			get { return  _descricao; }
			set { _descricao = value; }
		}
		
		
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		public fis_tipo_credito_pis_cofins () {}
	}
}

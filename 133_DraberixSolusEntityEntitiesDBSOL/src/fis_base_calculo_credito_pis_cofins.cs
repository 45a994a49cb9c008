/*
 * Maps a lookup row of an integer id, a text code and a description onto mutable properties. Clone
 * returns a shallow copy that shares only immutable strings.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class fis_base_calculo_credito_pis_cofins : System.ICloneable
	{
		private int _id_base_calculo_credito_pis_cofins;
		/// <summary>
		/// The cod_ value is a string, so a code such as 01 keeps its leading zero and compares as
		/// text.
		/// </summary>
		private string _cod_base_calculo_credito_pis_cofins;
		private string _descricao;
		public int id_base_calculo_credito_pis_cofins {
			get { return  _id_base_calculo_credito_pis_cofins; }
			set { _id_base_calculo_credito_pis_cofins = value; }
		}
		public string cod_base_calculo_credito_pis_cofins {
			get { return  _cod_base_calculo_credito_pis_cofins; }
			set { _cod_base_calculo_credito_pis_cofins = value; }
		}
		public string descricao {
			get { return  _descricao; }
			set { _descricao = value; }
		}
		
		
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		public fis_base_calculo_credito_pis_cofins () {}
	}
}

/*
 * Maps a lookup row of an integer id, a text code, a description and a modelo string onto mutable
 * properties, with a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class fis_doc_icms : System.ICloneable
	{
		private int _id_fis_doc_icms;
		private string _cod_doc_icms;
		private string _descricao;
		/// <summary>
		/// modelo is an independent string; the class enforces no link between it and cod_doc_icms.
		/// </summary>
		private string _modelo;
		public int id_fis_doc_icms {
			get { return  _id_fis_doc_icms; }
			set { _id_fis_doc_icms = value; }
		}
		public string cod_doc_icms {
			get { return  _cod_doc_icms; }
			set { _cod_doc_icms = value; }
		}
		public string descricao {
			get { return  _descricao; }
			set { _descricao = value; }
		}
		public string modelo {
			get { return  _modelo; }
			set { _modelo = value; }
		}
		
		
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		public fis_doc_icms () {}
	}
}

/*
 * Holds one record of identification, address and contact text as get/set properties over private
 * fields, storing whatever is assigned without format checks. Clone returns a shallow
 * MemberwiseClone as object, which the caller must cast back to CDCONTABILISTAS.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS{
	
	/// <summary>
	/// CDCONTABILISTAS
	/// </summary>
	public class CDCONTABILISTAS : ICloneable
	{				
		/// <summary>
		/// Non-nullable key; 0 until set.
		/// </summary>
		private int _IDCONTABILISTA;
		public int IDCONTABILISTA
		{
			get { return _IDCONTABILISTA; }
			set { _IDCONTABILISTA = value;}
		}
		
		private string _DESCRICAO;
		public string DESCRICAO
		{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value;}
		}
		/// <summary>
		/// Held as a string, so leading zeros and punctuation are kept exactly as given; no length
		/// or digit check is made.
		/// </summary>
		private string _CPF;
		public string CPF
		{
			get { return _CPF; }
			set { _CPF = value;}
		}
		private string _CRC;
		public string CRC
		{
			get { return _CRC; }
			set { _CRC = value;}
		}
		private string _CNPJ;
		public string CNPJ
		{
			get { return _CNPJ; }
			set { _CNPJ = value;}
		}
		private string _CEP;
		public string CEP
		{
			get { return _CEP; }
			set { _CEP = value;}
		}
		private string _ENDERECO;
		public string ENDERECO
		{
			get { return _ENDERECO; }
			set { _ENDERECO = value;}
		}
		/// <summary>
		/// NUMERO and COMPLEMENTO are strings, so values with letters or an empty text are
		/// accepted.
		/// </summary>
		private string _NUMERO;
		public string NUMERO
		{
			get { return _NUMERO; }
			set { _NUMERO = value;}
		}
		private string _COMPLEMENTO;
		public string COMPLEMENTO
		{
			get { return _COMPLEMENTO; }
			set { _COMPLEMENTO = value;}
		}
		private string _BAIRRO;
		public string BAIRRO
		{
			get { return _BAIRRO; }
			set { _BAIRRO = value;}
		}
		private string _FONE;
		public string FONE
		{
			get { return _FONE; }
			set { _FONE = value;}
		}
		private string _FAX;
		public string FAX
		{
			get { return _FAX; }
			set { _FAX = value;}
		}
		private string _EMAIL;
		public string EMAIL
		{
			get { return _EMAIL; }
			set { _EMAIL = value;}
		}
		/// <summary>
		/// A string rather than a number, so leading zeros survive and no numeric parsing happens
		/// here.
		/// </summary>
		private string _CODIBGE_MUNICIPIO;
		public string CODIBGE_MUNICIPIO
		{
			get { return _CODIBGE_MUNICIPIO; }
			set { _CODIBGE_MUNICIPIO = value;}
		}
		private string _INATIVO;
		public string INATIVO
		{
			get { return _INATIVO; }
			set { _INATIVO = value;}
		}	
		#region ICloneable Members
		/// <summary>
		/// Clona a classe atual
		/// </summary>
		public object Clone()
		{
			// All fields are strings plus one int, so the shallow copy shares no value that can be
			// changed in place.
			return this.MemberwiseClone();
		}

		#endregion ICloneable Members
	}
}

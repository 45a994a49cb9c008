/*
 * Holds one supplier row as a plain mutable object. Each public property reads and writes its own
 * private field with no validation, trimming or default, so every value, null included, is stored
 * exactly as given. The key is a non-nullable int, optional numbers are nullable ints, and flags
 * and text are strings. Clone returns a field-by-field copy of the instance.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Entidade CDFORNECEDOR (CDFORNECEDOR)
	/// </summary>
	public class CDFORNECEDOR   : ICloneable
	{
			
		#region Atributos(Propertys)

		/// <summary>
		/// Non-nullable, so a new instance reports 0 here until a key is assigned.
		/// </summary>
		private int _CODFORN;
		private string _TIPOJURFIS;
		private string _RAZAOSOCIAL;
		private string _FANTASIA;
		private string _CNPJ;
		private string _IE;
		private string _CPF;
		private string _RG;
		private string _ENDERECO;
		private string _BAIRRO;
		private string _ESTADO;
		private string _INATIVO;
		private string _NRCASA;
		private string _CODIBGE_MUNICIPIO;
		/// <summary>
		/// Null means no country was set; the setter stores any value, so the fixed value in the
		/// summary is whatever callers assign.
		/// </summary>
		private int? _CODPAIS;
		private int? _id_fis_doc_icms;
		private string _INSCRICAO_SUFRAMA;
		private string _CODBACEN;
		private int? _id_nf_agrupamento;
		public int CODFORN
		{
			get		{ return _CODFORN;	}
			set		{ _CODFORN = value;	}
		}
		public string TIPOJURFIS
		{
			get		{ return _TIPOJURFIS;	}
			set		{ _TIPOJURFIS = value;	}
		}
		public string RAZAOSOCIAL
		{
			get		{ return _RAZAOSOCIAL;	}
			set		{ _RAZAOSOCIAL = value;	}
		}
		public string FANTASIA
		{
			get		{ return _FANTASIA;	}
			set		{ _FANTASIA = value;	}
		}
		public string CNPJ
		{
			get		{ return _CNPJ;	}
			set		{ _CNPJ = value;	}
		}
		public string IE
		{
			get		{ return _IE;	}
			set		{ _IE = value;	}
		}
		public string CPF
		{
			get		{ return _CPF;	}
			set		{ _CPF = value;	}
		}
		public string RG
		{
			get		{ return _RG;	}
			set		{ _RG = value;	}
		}
		public string ENDERECO
		{
			get		{ return _ENDERECO;	}
			set		{ _ENDERECO = value;	}
		}
		public string BAIRRO
		{
			get		{ return _BAIRRO;	}
			set		{ _BAIRRO = value;	}
		}
		public string ESTADO
		{
			get		{ return _ESTADO;	}
			set		{ _ESTADO = value;	}
		}
		public string INATIVO
		{
			get		{ return _INATIVO;	}
			set		{ _INATIVO = value;	}
		}
		public string NRCASA
		{
			get		{ return _NRCASA;	}
			set		{ _NRCASA = value;	}
		}
		public string CODIBGE_MUNICIPIO
		{
			get		{ return _CODIBGE_MUNICIPIO;	}
			set		{ _CODIBGE_MUNICIPIO = value;	}
		}
		/// <summary>
		/// Código de Paìs do Brasil no CD_PAIS (sempre 1058)
		/// </summary>
		public int? CODPAIS
		{
			get		{ return _CODPAIS;	}
			set		{ _CODPAIS = value;	}
		}
		/// <summary>
		/// id da nota fiscal de debito ou credito do icms.
		/// </summary>
		public int? id_fis_doc_icms
		{
			get		{ return _id_fis_doc_icms;	}
			set		{ _id_fis_doc_icms = value;	}
		}
		public string INSCRICAO_SUFRAMA
		{
			get		{ return _INSCRICAO_SUFRAMA;	}
			set		{ _INSCRICAO_SUFRAMA = value;	}
		}
		public string CODBACEN
		{
			get		{ return _CODBACEN;	}
			set		{ _CODBACEN = value;	}
		}
		/// <summary>
		/// id da nota fiscal de agrupamento. Campo tipoagrupador do fisdoc deve ser igual a 2.
		/// </summary>
		public int? id_nf_agrupamento
		{
			// Stored as given; this property does not look up the linked record or check its type.
			get		{ return _id_nf_agrupamento;	}
			set		{ _id_nf_agrupamento = value;	}
		}

		#endregion
		
		#region Métodos Spy

		/// <summary>
		/// Efetua um clone a partir da atual CDFORNECEDOR .
		/// </summary>
		/// <returns>Object</returns>
		public object Clone()
		{
			// MemberwiseClone copies each field into a new object. The fields are strings and
			// nullable ints, so later setter calls on either instance do not change the other.
			return MemberwiseClone();
		}
		#endregion

	}

}

using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Entidade CDCLIENTES (CDCLIENTES)
	/// </summary>
	public class CDCLIENTES   : ICloneable
	{
			
		#region Atributos(Propertys)

		/// <summary>
		/// CODCLI is the only non-nullable field and is 0 until set. All other fields are null when
		/// unset.
		/// </summary>
		private int _CODCLI;
		/// <summary>
		/// Per the summaries, FANTASIA, CNPJ and IE go with J, and CPF and RG go with F. They are
		/// independent strings, and this class does not enforce the pairing.
		/// </summary>
		private string _TIPOJURFIS;
		private string _RAZAOSOCIAL;
		private string _FANTASIA;
		private string _CNPJ;
		private string _IE;
		private string _CPF;
		private string _RG;
		private string _ENDERECO;
		private string _COMPLEMENTO;
		private string _BAIRRO;
		private string _CIDADE;
		private string _ESTADO;
		private string _INATIVO;
		/// <summary>
		/// NRCASA is a string, so house numbers that are not pure digits can be stored.
		/// </summary>
		private string _NRCASA;
		/// <summary>
		/// CODPAIS is numeric, while CODIBGE_MUNICIPIO and CODBACEN are strings, so those codes
		/// keep their characters as entered.
		/// </summary>
		private int? _CODPAIS;
		private string _CODIBGE_MUNICIPIO;
		private string _INSCRICAO_SUFRAMA;
		private string _CODBACEN;
		/// <summary>
		/// PRODUTOR_RURAL holds S or N per its summary. Null is also possible, since nothing here
		/// sets a default.
		/// </summary>
		private string _PRODUTOR_RURAL;

		/// <summary>
		/// Código do cliente
		/// </summary>
		public int CODCLI
		{
			get		{ return _CODCLI;	}
			set		{ _CODCLI = value;	}
		}
		/// <summary>
		/// Tipo de empresa (J)uridica, (F)isica
		/// </summary>
		public string TIPOJURFIS
		{
			get		{ return _TIPOJURFIS;	}
			set		{ _TIPOJURFIS = value;	}
		}
		/// <summary>
		/// Nome ou Razão social do Cliente
		/// </summary>
		public string RAZAOSOCIAL
		{
			get		{ return _RAZAOSOCIAL;	}
			set		{ _RAZAOSOCIAL = value;	}
		}
		/// <summary>
		/// Nome Fantasia do Cliente caso seja pessoa Juridica
		/// </summary>
		public string FANTASIA
		{
			get		{ return _FANTASIA;	}
			set		{ _FANTASIA = value;	}
		}
		/// <summary>
		/// CNPJ do cliente caso ele seja pessoa Juridica
		/// </summary>
		public string CNPJ
		{
			get		{ return _CNPJ;	}
			set		{ _CNPJ = value;	}
		}
		/// <summary>
		/// Inscrição Estadual do cliente caso ele ou pessoa Juridica
		/// </summary>
		public string IE
		{
			get		{ return _IE;	}
			set		{ _IE = value;	}
		}
		/// <summary>
		/// CPF do cliente caso ele seja pessoa Física
		/// </summary>
		public string CPF
		{
			get		{ return _CPF;	}
			set		{ _CPF = value;	}
		}
		/// <summary>
		/// RG do cliente caso ele seja pessoa Física
		/// </summary>
		public string RG
		{
			get		{ return _RG;	}
			set		{ _RG = value;	}
		}
		/// <summary>
		/// Endereço do Cliente
		/// </summary>
		public string ENDERECO
		{
			get		{ return _ENDERECO;	}
			set		{ _ENDERECO = value;	}
		}
		/// <summary>
		/// Complemento do Endereço do cliente
		/// </summary>
		public string COMPLEMENTO
		{
			get		{ return _COMPLEMENTO;	}
			set		{ _COMPLEMENTO = value;	}
		}
		/// <summary>
		/// Bairro do Cliente
		/// </summary>
		public string BAIRRO
		{
			get		{ return _BAIRRO;	}
			set		{ _BAIRRO = value;	}
		}
		/// <summary>
		/// Cidade do Cliente
		/// </summary>
		public string CIDADE
		{
			get		{ return _CIDADE;	}
			set		{ _CIDADE = value;	}
		}
		/// <summary>
		/// Estado do Cliente
		/// </summary>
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
		/// <summary>
		/// Nº da Casa do cliente
		/// </summary>
		public string NRCASA
		{
			get		{ return _NRCASA;	}
			set		{ _NRCASA = value;	}
		}
		/// <summary>
		/// Código da País setado no ConfERP
		/// </summary>
		public int? CODPAIS
		{
			get		{ return _CODPAIS;	}
			set		{ _CODPAIS = value;	}
		}
		/// <summary>
		/// Código da Cidade retirado do IBGE
		/// </summary>
		public string CODIBGE_MUNICIPIO
		{
			get		{ return _CODIBGE_MUNICIPIO;	}
			set		{ _CODIBGE_MUNICIPIO = value;	}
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
		/// Se o cliente é produtor rural? (S/N).
		/// </summary>
		public string PRODUTOR_RURAL
		{
			get		{ return _PRODUTOR_RURAL;	}
			set		{ _PRODUTOR_RURAL = value;	}
		}

		#endregion
		
		#region Métodos Spy

		/// <summary>
		/// Efetua um clone a partir da atual CDCLIENTES .
		/// </summary>
		/// <returns>Object</returns>
		public object Clone()
		{
			// This is a shallow copy. All fields are values or immutable strings, so the copy is
			// independent.
			return MemberwiseClone();
		}
		#endregion

	}

}

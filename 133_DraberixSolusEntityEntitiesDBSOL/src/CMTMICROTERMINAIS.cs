using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela db2admin.CMTMICROTERMINAIS}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: CODPROGRAMA
    ///    - CODIGO DO PROGRAMA
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: CODTECLA
    ///    - CODTECLA
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: HABILITADO
    ///    - HABILITADO
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: IMPRESSORA
    ///    - IMPRESSORA OK
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: VENDAAUX
    ///    - VENDA AUX
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: PORTAIMPRESSORA
    ///    - PORTA DA IMPRESSORA
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: PORTATORRE
    ///    - PORTA DA TORRE
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: DRIVER
    ///    - DRIVER
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: ENDERECO
    ///    - Valor do endereço físico do relacionamento entre o PDV e sua balança/impressora. É também conhecido como chave remota.
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODCOMUTADORA
    ///    - CODIGO DA COMUTADORA
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: IDCDORIGEM
    ///    - CDORIGEM
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: DESCRICAO
    ///    - Descrição resumida da estação (PDC)
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
	/// </remarks>
	public class CMTMICROTERMINAIS : ICloneable {
        /// <summary>
        /// Propriedade mapeada no banco como CODMICROTERMINAL
        /// </summary>
		private int _CODMICROTERMINAL;
        /// <summary>
        /// CODIGO DO PROGRAMA
        /// </summary>
		private int? _CODPROGRAMA;
        /// <summary>
        /// CODTECLA
        /// </summary>
		private int? _CODTECLA;
        /// <summary>
        /// HABILITADO
        /// </summary>
		private string _HABILITADO;
        /// <summary>
        /// IMPRESSORA OK
        /// </summary>
		private string _IMPRESSORA;
        /// <summary>
        /// VENDA AUX
        /// </summary>
		private string _VENDAAUX;
        /// <summary>
        /// PORTA DA IMPRESSORA
        /// </summary>
		private string _PORTAIMPRESSORA;
        /// <summary>
        /// PORTA DA TORRE
        /// </summary>
		private string _PORTATORRE;
        /// <summary>
        /// DRIVER
        /// </summary>
		private string _DRIVER;
        /// <summary>
        /// Valor do endereço físico do relacionamento entre o PDV e sua balança/impressora. É também conhecido como chave remota.
        /// </summary>
		private string _ENDERECO;
        /// <summary>
        /// CODIGO DA COMUTADORA
        /// </summary>
		private int? _CODCOMUTADORA;
        /// <summary>
        /// CDORIGEM
        /// </summary>
		private int? _IDCDORIGEM;
        /// <summary>
        /// Descrição resumida da estação (PDC)
        /// </summary>
		private string _DESCRICAO;
		/// <summary>
		/// CODMICROTERMINAL is the key. It is 0 on a new instance until assigned.
		/// </summary>
		public int CODMICROTERMINAL
		{
			get
			{
				return this._CODMICROTERMINAL;
			}
			set
			{
				this._CODMICROTERMINAL = value;
			}
		}
		/// <summary>
		/// CODPROGRAMA, CODTECLA and CODCOMUTADORA share name and type with the keys of
		/// CMTPROGRAMAS, CMTTECLAS and CMTCOMUTADORAS, but here they are nullable. This class holds
		/// only the number, never the related object, and checks nothing against those tables.
		/// </summary>
		public int? CODPROGRAMA
		{
			get
			{
				return this._CODPROGRAMA;
			}
			set
			{
				this._CODPROGRAMA = value;
			}
		}
		public int? CODTECLA
		{
			get
			{
				return this._CODTECLA;
			}
			set
			{
				this._CODTECLA = value;
			}
		}
		/// <summary>
		/// HABILITADO, IMPRESSORA and VENDAAUX are text flags rather than bool. Any text or null is
		/// accepted, so comparisons must match the stored text exactly.
		/// </summary>
		public string HABILITADO
		{
			get
			{
				return this._HABILITADO;
			}
			set
			{
				this._HABILITADO = value;
			}
		}
		public string IMPRESSORA
		{
			get
			{
				return this._IMPRESSORA;
			}
			set
			{
				this._IMPRESSORA = value;
			}
		}
		public string VENDAAUX
		{
			get
			{
				return this._VENDAAUX;
			}
			set
			{
				this._VENDAAUX = value;
			}
		}
		public string PORTAIMPRESSORA
		{
			get
			{
				return this._PORTAIMPRESSORA;
			}
			set
			{
				this._PORTAIMPRESSORA = value;
			}
		}
		public string PORTATORRE
		{
			get
			{
				return this._PORTATORRE;
			}
			set
			{
				this._PORTATORRE = value;
			}
		}
		public string DRIVER
		{
			get
			{
				return this._DRIVER;
			}
			set
			{
				this._DRIVER = value;
			}
		}
		/// <summary>
		/// ENDERECO is a string here, while CMTPROGRAMAS declares a column of the same name as
		/// int?. A value cannot be assigned from one to the other without a conversion.
		/// </summary>
		public string ENDERECO
		{
			get
			{
				return this._ENDERECO;
			}
			set
			{
				this._ENDERECO = value;
			}
		}
		public int? CODCOMUTADORA
		{
			get
			{
				return this._CODCOMUTADORA;
			}
			set
			{
				this._CODCOMUTADORA = value;
			}
		}
		public int? IDCDORIGEM
		{
			get
			{
				return this._IDCDORIGEM;
			}
			set
			{
				this._IDCDORIGEM = value;
			}
		}
		public string DESCRICAO
		{
			get
			{
				return this._DESCRICAO;
			}
			set
			{
				this._DESCRICAO = value;
			}
		}
        /// <summary>
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.CMTMICROTERMINAIS
        /// </summary>		
        public object Clone()
        {
            // All fields are value types or immutable strings, so changing the copy never touches
            // the original. Callers cast back to CMTMICROTERMINAIS.
            return this.MemberwiseClone();
        }
		public CMTMICROTERMINAIS()
		{
		}
	}
}

using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela db2admin.CMTCOMANDAVDA}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: CODCOMANDA
    ///    - COMANDA (COMANDA DO CLIENTE)
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: CODBARRA
    ///    - CODIGO DE BARRAS
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODVENDEDOR
    ///    - VENDEDOR
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: DATA
    ///    - DATA
    ///    - **NotNull**: False
    ///    - **Python type**: DateTime
    ///    - **Database type**: DATE
    /// .. attribute:: TERMINAL
    ///    - TERMINAL
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: STATUS
    ///    - STATUS
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: QTDE
    ///    - QUANTIDADE
    ///    - **NotNull**: False
    ///    - **Python type**: float
    ///    - **Database type**: Float
    /// .. attribute:: VLRTOTAL
    ///    - VLRTOTAL
    ///    - **NotNull**: False
    ///    - **Python type**: float
    ///    - **Database type**: Numeric
    /// .. attribute:: HORA
    ///    - HORA
    ///    - **NotNull**: False
    ///    - **Python type**: TimeSpan
    ///    - **Database type**: TIME
    /// .. attribute:: PRECOVENDA
    ///    - PRECOVENDA
    ///    - **NotNull**: False
    ///    - **Python type**: float
    ///    - **Database type**: Float
    /// .. attribute:: LUGARMESA
    ///    - MESA
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: DTMOVTO
    ///    - DATA DO MOVIMENTO OPERACIONAL
    ///    - **NotNull**: False
    ///    - **Python type**: DateTime
    ///    - **Database type**: DATE
    /// .. attribute:: IDMONTAGEM
    ///    - ID MONTAGEM
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: NRPESSOAS
    ///    - NUMERO DE PESSOAS
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: HRPERMANENCIA
    ///    - HORA DE TOLERÂNCIA
    ///    - **NotNull**: False
    ///    - **Python type**: TimeSpan
    ///    - **Database type**: TIME
    /// .. attribute:: IDPDV
    ///    - CODIGO DO PDV
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: MOTIVO_CANCELAMENTO
    ///    - Motivo de Cancelamento de Venda
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: IDEMBALAGEM
    ///    - EMBALAGEM
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: CODBARRA_EMBALAGEM
    ///    - CODIGO CODBARRA EMBALAGEM
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODPDV
    ///    - CODIGO DO PDV (MAPEAMENTO)
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: DTFECHAMENTO
    ///    - DATA FECHAMENTO VENDA
    ///    - **NotNull**: False
    ///    - **Python type**: DateTime
    ///    - **Database type**: DATE
    /// .. attribute:: HRFECHAMENTO
    ///    - HORA FECHAMENTO VENDA
    ///    - **NotNull**: False
    ///    - **Python type**: TimeSpan
    ///    - **Database type**: TIME
    /// .. attribute:: DESCRNF
    ///    - DESCRICAO NF
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: DATAHORA
    ///    - Data Hora da venda
    ///    - **NotNull**: False
    ///    - **Python type**: DateTime
    ///    - **Database type**: Datetime
    /// .. attribute:: UNIDADE
    ///    - Unidade do item vendido em tickets do Solus.
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
	/// </remarks>
	public class CMTCOMANDAVDA : ICloneable {
        /// <summary>
        /// Propriedade mapeada no banco como ID
        /// </summary>
		private int _ID;
        /// <summary>
        /// COMANDA (COMANDA DO CLIENTE)
        /// </summary>
		private int? _CODCOMANDA;
        /// <summary>
        /// CODIGO DE BARRAS
        /// </summary>
		private string _CODBARRA;
        /// <summary>
        /// VENDEDOR
        /// </summary>
		private int? _CODVENDEDOR;
        /// <summary>
        /// DATA
        /// </summary>
		private DateTime? _DATA;
        /// <summary>
        /// TERMINAL
        /// </summary>
		private int? _TERMINAL;
        /// <summary>
        /// STATUS
        /// </summary>
		private int? _STATUS;
        /// <summary>
        /// QUANTIDADE
        /// </summary>
		private decimal? _QTDE;
        /// <summary>
        /// VLRTOTAL
        /// </summary>
		private decimal? _VLRTOTAL;
        /// <summary>
        /// HORA
        /// </summary>
		private TimeSpan? _HORA;
        /// <summary>
        /// PRECOVENDA
        /// </summary>
		private decimal? _PRECOVENDA;
        /// <summary>
        /// MESA
        /// </summary>
		private int? _LUGARMESA;
        /// <summary>
        /// DATA DO MOVIMENTO OPERACIONAL
        /// </summary>
		private DateTime? _DTMOVTO;
        /// <summary>
        /// ID MONTAGEM
        /// </summary>
		private int? _IDMONTAGEM;
        /// <summary>
        /// NUMERO DE PESSOAS
        /// </summary>
		private int? _NRPESSOAS;
        /// <summary>
        /// HORA DE TOLERÂNCIA
        /// </summary>
		private TimeSpan? _HRPERMANENCIA;
        /// <summary>
        /// CODIGO DO PDV
        /// </summary>
		private int? _IDPDV;
        /// <summary>
        /// Motivo de Cancelamento de Venda
        /// </summary>
		private string _MOTIVO_CANCELAMENTO;
        /// <summary>
        /// EMBALAGEM
        /// </summary>
		private int? _IDEMBALAGEM;
        /// <summary>
        /// CODIGO CODBARRA EMBALAGEM
        /// </summary>
		private string _CODBARRA_EMBALAGEM;
        /// <summary>
        /// CODIGO DO PDV (MAPEAMENTO)
        /// </summary>
		private int? _CODPDV;
        /// <summary>
        /// DATA FECHAMENTO VENDA
        /// </summary>
		private DateTime? _DTFECHAMENTO;
        /// <summary>
        /// HORA FECHAMENTO VENDA
        /// </summary>
		private TimeSpan? _HRFECHAMENTO;
        /// <summary>
        /// DESCRICAO NF
        /// </summary>
		private string _DESCRNF;
        /// <summary>
        /// Data Hora da venda
        /// </summary>
		private DateTime? _DATAHORA;
        /// <summary>
        /// Unidade do item vendido em tickets do Solus.
        /// </summary>
		private string _UNIDADE;
		/// <summary>
		/// ID is the only member that cannot be null. A new instance holds 0 here until a key is
		/// assigned, so a 0 cannot be told apart from a key that was never set.
		/// </summary>
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				this._ID = value;
			}
		}
		/// <summary>
		/// CODCOMANDA and every column after it is nullable, which matches NotNull False in the
		/// remarks. Null means the column is empty and is not the same as 0.
		/// </summary>
		public int? CODCOMANDA
		{
			get
			{
				return this._CODCOMANDA;
			}
			set
			{
				this._CODCOMANDA = value;
			}
		}
		public string CODBARRA
		{
			get
			{
				return this._CODBARRA;
			}
			set
			{
				this._CODBARRA = value;
			}
		}
		public int? CODVENDEDOR
		{
			get
			{
				return this._CODVENDEDOR;
			}
			set
			{
				this._CODVENDEDOR = value;
			}
		}
		/// <summary>
		/// DATA and HORA are kept apart from DATAHORA. No setter copies one into the others, so a
		/// caller that changes one must set the rest itself if they are to agree.
		/// </summary>
		public DateTime? DATA
		{
			get
			{
				return this._DATA;
			}
			set
			{
				this._DATA = value;
			}
		}
		public int? TERMINAL
		{
			get
			{
				return this._TERMINAL;
			}
			set
			{
				this._TERMINAL = value;
			}
		}
		public int? STATUS
		{
			get
			{
				return this._STATUS;
			}
			set
			{
				this._STATUS = value;
			}
		}
		/// <summary>
		/// QTDE, PRECOVENDA and VLRTOTAL are decimal even though the remarks list Float and Numeric
		/// columns. Decimal keeps base-10 amounts exact; for example 1.5 times 3.30 gives exactly
		/// 4.950.
		/// </summary>
		public decimal? QTDE
		{
			get
			{
				return this._QTDE;
			}
			set
			{
				this._QTDE = value;
			}
		}
		/// <summary>
		/// No setter computes or checks VLRTOTAL. It keeps whatever was stored, even when that
		/// differs from QTDE times PRECOVENDA.
		/// </summary>
		public decimal? VLRTOTAL
		{
			get
			{
				return this._VLRTOTAL;
			}
			set
			{
				this._VLRTOTAL = value;
			}
		}
		public TimeSpan? HORA
		{
			get
			{
				return this._HORA;
			}
			set
			{
				this._HORA = value;
			}
		}
		public decimal? PRECOVENDA
		{
			get
			{
				return this._PRECOVENDA;
			}
			set
			{
				this._PRECOVENDA = value;
			}
		}
		public int? LUGARMESA
		{
			get
			{
				return this._LUGARMESA;
			}
			set
			{
				this._LUGARMESA = value;
			}
		}
		public DateTime? DTMOVTO
		{
			get
			{
				return this._DTMOVTO;
			}
			set
			{
				this._DTMOVTO = value;
			}
		}
		public int? IDMONTAGEM
		{
			get
			{
				return this._IDMONTAGEM;
			}
			set
			{
				this._IDMONTAGEM = value;
			}
		}
		public int? NRPESSOAS
		{
			get
			{
				return this._NRPESSOAS;
			}
			set
			{
				this._NRPESSOAS = value;
			}
		}
		/// <summary>
		/// The TIME columns HORA, HRPERMANENCIA and HRFECHAMENTO map to TimeSpan. Nothing here
		/// keeps them within one day, so a span of 25 hours is stored as given.
		/// </summary>
		public TimeSpan? HRPERMANENCIA
		{
			get
			{
				return this._HRPERMANENCIA;
			}
			set
			{
				this._HRPERMANENCIA = value;
			}
		}
		/// <summary>
		/// IDPDV and CODPDV are two separate columns. Setting one leaves the other untouched.
		/// </summary>
		public int? IDPDV
		{
			get
			{
				return this._IDPDV;
			}
			set
			{
				this._IDPDV = value;
			}
		}
		public string MOTIVO_CANCELAMENTO
		{
			get
			{
				return this._MOTIVO_CANCELAMENTO;
			}
			set
			{
				this._MOTIVO_CANCELAMENTO = value;
			}
		}
		public int? IDEMBALAGEM
		{
			get
			{
				return this._IDEMBALAGEM;
			}
			set
			{
				this._IDEMBALAGEM = value;
			}
		}
		public string CODBARRA_EMBALAGEM
		{
			get
			{
				return this._CODBARRA_EMBALAGEM;
			}
			set
			{
				this._CODBARRA_EMBALAGEM = value;
			}
		}
		public int? CODPDV
		{
			get
			{
				return this._CODPDV;
			}
			set
			{
				this._CODPDV = value;
			}
		}
		/// <summary>
		/// DTFECHAMENTO and HRFECHAMENTO are independent of each other and of DATA and HORA. No
		/// setter fills them when STATUS changes.
		/// </summary>
		public DateTime? DTFECHAMENTO
		{
			get
			{
				return this._DTFECHAMENTO;
			}
			set
			{
				this._DTFECHAMENTO = value;
			}
		}
		public TimeSpan? HRFECHAMENTO
		{
			get
			{
				return this._HRFECHAMENTO;
			}
			set
			{
				this._HRFECHAMENTO = value;
			}
		}
		public string DESCRNF
		{
			get
			{
				return this._DESCRNF;
			}
			set
			{
				this._DESCRNF = value;
			}
		}
		public DateTime? DATAHORA
		{
			get
			{
				return this._DATAHORA;
			}
			set
			{
				this._DATAHORA = value;
			}
		}
		public string UNIDADE
		{
			get
			{
				return this._UNIDADE;
			}
			set
			{
				this._UNIDADE = value;
			}
		}
        /// <summary>
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.CMTCOMANDAVDA
        /// </summary>		
        public object Clone()
        {
            // Every field is a value type, a nullable value type or an immutable string. Changing
            // the copy therefore never changes the original. The result is typed object, so
            // callers cast it back to CMTCOMANDAVDA.
            return this.MemberwiseClone();
        }
		/// <summary>
		/// Sets no defaults: ID starts at 0 and every other member starts null.
		/// </summary>
		public CMTCOMANDAVDA()
		{
		}
	}
}

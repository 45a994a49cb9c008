using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela db2admin.CMTCOMANDAVDAAUX}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: CODCOMANDA
    ///    - COMANDA
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: CODBARRA
    ///    - COD BARRA
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODOPERADOR
    ///    - OPERADOR
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: CODCLIENTE
    ///    - CLIENTE
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: DATA
    ///    - DATA
    ///    - **NotNull**: False
    ///    - **Python type**: DateTime
    ///    - **Database type**: DATE
    /// .. attribute:: HORA
    ///    - HORA
    ///    - **NotNull**: False
    ///    - **Python type**: TimeSpan
    ///    - **Database type**: TIME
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
    ///    - QTDE DECIMAL
    ///    - **NotNull**: False
    ///    - **Python type**: float
    ///    - **Database type**: Float
    /// .. attribute:: PRECOVENDA
    ///    - PRECO VENDA
    ///    - **NotNull**: False
    ///    - **Python type**: float
    ///    - **Database type**: Float
    /// .. attribute:: VLRTOTAL
    ///    - VLR TOTAL
    ///    - **NotNull**: False
    ///    - **Python type**: float
    ///    - **Database type**: Numeric
    /// .. attribute:: BAIXADO
    ///    - BAIXADO
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODVENDEDOR
    ///    - Codigo do Vendedor
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: LUGARMESA
    ///    - MESA
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: MOTIVO_CANCELAMENTO
    ///    - Motivo de Cancelamento de Venda
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: UNIDADE
    ///    - Unidade do item vendido em tickets do Solus.
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: DESCRNF
    ///    - Descr NF
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
	/// </remarks>
	public class CMTCOMANDAVDAAUX : ICloneable {
        /// <summary>
        /// Propriedade mapeada no banco como ID
        /// </summary>
		private int _ID;
        /// <summary>
        /// COMANDA
        /// </summary>
		private int? _CODCOMANDA;
        /// <summary>
        /// COD BARRA
        /// </summary>
		private string _CODBARRA;
        /// <summary>
        /// OPERADOR
        /// </summary>
		private int? _CODOPERADOR;
        /// <summary>
        /// CLIENTE
        /// </summary>
		private int? _CODCLIENTE;
        /// <summary>
        /// DATA
        /// </summary>
		private DateTime? _DATA;
        /// <summary>
        /// HORA
        /// </summary>
		private TimeSpan? _HORA;
        /// <summary>
        /// TERMINAL
        /// </summary>
		private int? _TERMINAL;
        /// <summary>
        /// STATUS
        /// </summary>
		private int? _STATUS;
        /// <summary>
        /// QTDE DECIMAL
        /// </summary>
		private decimal? _QTDE;
        /// <summary>
        /// PRECO VENDA
        /// </summary>
		private decimal? _PRECOVENDA;
        /// <summary>
        /// VLR TOTAL
        /// </summary>
		private decimal? _VLRTOTAL;
        /// <summary>
        /// BAIXADO
        /// </summary>
		private string _BAIXADO;
        /// <summary>
        /// Codigo do Vendedor
        /// </summary>
		private int? _CODVENDEDOR;
        /// <summary>
        /// MESA
        /// </summary>
		private int? _LUGARMESA;
        /// <summary>
        /// Motivo de Cancelamento de Venda
        /// </summary>
		private string _MOTIVO_CANCELAMENTO;
        /// <summary>
        /// Unidade do item vendido em tickets do Solus.
        /// </summary>
		private string _UNIDADE;
        /// <summary>
        /// Descr NF
        /// </summary>
		private string _DESCRNF;
		/// <summary>
		/// Shares most columns with CMTCOMANDAVDA and adds CODOPERADOR, CODCLIENTE and BAIXADO.
		/// This class has no method that converts to or from CMTCOMANDAVDA. ID is 0 on a new
		/// instance.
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
		public int? CODOPERADOR
		{
			get
			{
				return this._CODOPERADOR;
			}
			set
			{
				this._CODOPERADOR = value;
			}
		}
		public int? CODCLIENTE
		{
			get
			{
				return this._CODCLIENTE;
			}
			set
			{
				this._CODCLIENTE = value;
			}
		}
		/// <summary>
		/// DATA and HORA are separate nullable values. This class has no combined DATAHORA column.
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
		/// QTDE, PRECOVENDA and VLRTOTAL are decimal, so base-10 amounts stay exact. The setters
		/// never check VLRTOTAL against QTDE times PRECOVENDA.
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
		/// <summary>
		/// BAIXADO is a text flag, not a bool. The setter accepts any text or null, so readers must
		/// compare against the exact stored text.
		/// </summary>
		public string BAIXADO
		{
			get
			{
				return this._BAIXADO;
			}
			set
			{
				this._BAIXADO = value;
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
        /// <summary>
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.CMTCOMANDAVDAAUX
        /// </summary>		
        public object Clone()
        {
            // All fields are value types or immutable strings, so the copy is fully independent.
            // Callers cast the object result back to CMTCOMANDAVDAAUX.
            return this.MemberwiseClone();
        }
		/// <summary>
		/// Sets no defaults: ID starts at 0 and the other members start null.
		/// </summary>
		public CMTCOMANDAVDAAUX()
		{
		}
	}
}

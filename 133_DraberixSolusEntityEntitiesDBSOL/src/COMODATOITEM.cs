using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela DB2ADMIN.COMODATOITEM}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: CODCOMODATOITEM
    ///    - Código do item do COMODATO
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: CODCOMODATO
    ///    - Código da Baixa
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: CODBARRA
    ///    - Código de barras do produto da Loja.
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: QTDE
    ///    - Quantidade do Produto
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: DTBAIXA
    ///    - Data da Devolução
    ///    - **NotNull**: False
    ///    - **Python type**: DateTime
    ///    - **Database type**: DATE
    /// .. attribute:: HRBAIXA
    ///    - Hora da Devolução
    ///    - **NotNull**: False
    ///    - **Python type**: TimeSpan
    ///    - **Database type**: TIME
    /// .. attribute:: OBSERVACAO
    ///    - NR Doc do Parceiro de Negócios para associar a Nota de Saída da Indústria.
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: STATUS
    ///    - Status do Comodato
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODUSER_BAIXA
    ///    - Código do operador que realizou a baixa do registro
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: DHESTORNO
    ///    - Data e hora em que o usuário realizou o estorno do registro
    ///    - **NotNull**: False
    ///    - **Python type**: DateTime
    ///    - **Database type**: Datetime
    /// .. attribute:: CODUSER_ESTORNO
    ///    - Código do operador que realizou o estorno do registro
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: DHCANCELAMENTO
    ///    - Data e hora em que o usuário realizou o cancelamento do registro
    ///    - **NotNull**: False
    ///    - **Python type**: DateTime
    ///    - **Database type**: Datetime
    /// .. attribute:: CODUSER_CANCELAMENTO
    ///    - Código do operador que realizou o cancelamento do registro
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
	/// </remarks>
	public class COMODATOITEM : ICloneable {
        /// <summary>
        /// Mapeamento da propriedade CODCOMODATOITEM
        /// </summary>
		private int _CODCOMODATOITEM;
        /// <summary>
        /// Código da Baixa
        /// </summary>
		private int? _CODCOMODATO;
        /// <summary>
        /// Código de barras do produto da Loja.
        /// </summary>
		private string _CODBARRA;
        /// <summary>
        /// Quantidade do Produto
        /// </summary>
		private int? _QTDE;
        /// <summary>
        /// Data da Devolução
        /// </summary>
		private DateTime? _DTBAIXA;
        /// <summary>
        /// Hora da Devolução
        /// </summary>
		private TimeSpan? _HRBAIXA;
        /// <summary>
        /// NR Doc do Parceiro de Negócios para associar a Nota de Saída da Indústria.
        /// </summary>
		private string _OBSERVACAO;
        /// <summary>
        /// Status do Comodato
        /// </summary>
		private string _STATUS;
        /// <summary>
        /// Código do operador que realizou a baixa do registro
        /// </summary>
		private int? _CODUSER_BAIXA;
        /// <summary>
        /// Data e hora em que o usuário realizou o estorno do registro
        /// </summary>
		private DateTime? _DHESTORNO;
        /// <summary>
        /// Código do operador que realizou o estorno do registro
        /// </summary>
		private int? _CODUSER_ESTORNO;
        /// <summary>
        /// Data e hora em que o usuário realizou o cancelamento do registro
        /// </summary>
		private DateTime? _DHCANCELAMENTO;
        /// <summary>
        /// Código do operador que realizou o cancelamento do registro
        /// </summary>
		private int? _CODUSER_CANCELAMENTO;
		/// <summary>
		/// CODCOMODATOITEM is the key. It is 0 on a new instance until assigned.
		/// </summary>
		public int CODCOMODATOITEM
		{
			get
			{
				return this._CODCOMODATOITEM;
			}
			set
			{
				this._CODCOMODATOITEM = value;
			}
		}
		/// <summary>
		/// CODCOMODATO ties the item to a COMODATO by number only. Because it is nullable, an item
		/// can exist with no parent value, and nothing here checks that the parent exists.
		/// </summary>
		public int? CODCOMODATO
		{
			get
			{
				return this._CODCOMODATO;
			}
			set
			{
				this._CODCOMODATO = value;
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
		/// <summary>
		/// QTDE is int?, so it holds whole units only and a quantity such as 2.5 cannot be stored.
		/// The QTDE columns in CMTCOMANDAVDA and COLETOR_IMPORT are decimal.
		/// </summary>
		public int? QTDE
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
		/// DTBAIXA and HRBAIXA are separate nullable values, and either can be set without the
		/// other.
		/// </summary>
		public DateTime? DTBAIXA
		{
			get
			{
				return this._DTBAIXA;
			}
			set
			{
				this._DTBAIXA = value;
			}
		}
		public TimeSpan? HRBAIXA
		{
			get
			{
				return this._HRBAIXA;
			}
			set
			{
				this._HRBAIXA = value;
			}
		}
		public string OBSERVACAO
		{
			get
			{
				return this._OBSERVACAO;
			}
			set
			{
				this._OBSERVACAO = value;
			}
		}
		/// <summary>
		/// STATUS is text here but int? in CMTCOMANDAVDA. The setter accepts any text or null.
		/// </summary>
		public string STATUS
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
		public int? CODUSER_BAIXA
		{
			get
			{
				return this._CODUSER_BAIXA;
			}
			set
			{
				this._CODUSER_BAIXA = value;
			}
		}
		/// <summary>
		/// DHESTORNO pairs with CODUSER_ESTORNO, and DHCANCELAMENTO pairs with
		/// CODUSER_CANCELAMENTO. Each setter works alone, so code that records a reversal or a
		/// cancellation has to set both members of the pair.
		/// </summary>
		public DateTime? DHESTORNO
		{
			get
			{
				return this._DHESTORNO;
			}
			set
			{
				this._DHESTORNO = value;
			}
		}
		public int? CODUSER_ESTORNO
		{
			get
			{
				return this._CODUSER_ESTORNO;
			}
			set
			{
				this._CODUSER_ESTORNO = value;
			}
		}
		public DateTime? DHCANCELAMENTO
		{
			get
			{
				return this._DHCANCELAMENTO;
			}
			set
			{
				this._DHCANCELAMENTO = value;
			}
		}
		public int? CODUSER_CANCELAMENTO
		{
			get
			{
				return this._CODUSER_CANCELAMENTO;
			}
			set
			{
				this._CODUSER_CANCELAMENTO = value;
			}
		}
        /// <summary>
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.COMODATOITEM
        /// </summary>		
        public object Clone()
        {
            // All fields are value types or immutable strings, so the copy is independent. Callers
            // cast back to COMODATOITEM.
            return this.MemberwiseClone();
        }
		public COMODATOITEM()
		{
		}
	}
}

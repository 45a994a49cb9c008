using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela DB2ADMIN.COMODATO}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: CODCOMODATO
    ///    - Código do COMODATO
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: CODCLIENTE
    ///    - Código do Cliente (Participante)
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: DTEMISSAO
    ///    - Data da Emissão
    ///    - **NotNull**: False
    ///    - **Python type**: DateTime
    ///    - **Database type**: DATE
    /// .. attribute:: HREMISSAO
    ///    - Hora da Emissão
    ///    - **NotNull**: False
    ///    - **Python type**: TimeSpan
    ///    - **Database type**: TIME
    /// .. attribute:: DTDEVOLUCAO
    ///    - Data Prevista da Devolução
    ///    - **NotNull**: False
    ///    - **Python type**: DateTime
    ///    - **Database type**: DATE
    /// .. attribute:: OBSERVACOES
    ///    - Campo de digitação livre
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODOPER
    ///    - Código do Operador que emitiu a baixa
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
	/// </remarks>
	public class COMODATO : ICloneable {
        /// <summary>
        /// Mapeamento da propriedade CODCOMODATO
        /// </summary>
		private int _CODCOMODATO;
        /// <summary>
        /// Código do Cliente (Participante)
        /// </summary>
		private int? _CODCLIENTE;
        /// <summary>
        /// Data da Emissão
        /// </summary>
		private DateTime? _DTEMISSAO;
        /// <summary>
        /// Hora da Emissão
        /// </summary>
		private TimeSpan? _HREMISSAO;
        /// <summary>
        /// Data Prevista da Devolução
        /// </summary>
		private DateTime? _DTDEVOLUCAO;
        /// <summary>
        /// Campo de digitação livre
        /// </summary>
		private string _OBSERVACOES;
        /// <summary>
        /// Código do Operador que emitiu a baixa
        /// </summary>
		private int? _CODOPER;
		/// <summary>
		/// CODCOMODATO is the key. It is 0 on a new instance, and COMODATOITEM points to it only by
		/// this number.
		/// </summary>
		public int CODCOMODATO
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
		/// DTEMISSAO and HREMISSAO are separate values. No member combines them into a single
		/// DateTime.
		/// </summary>
		public DateTime? DTEMISSAO
		{
			get
			{
				return this._DTEMISSAO;
			}
			set
			{
				this._DTEMISSAO = value;
			}
		}
		public TimeSpan? HREMISSAO
		{
			get
			{
				return this._HREMISSAO;
			}
			set
			{
				this._HREMISSAO = value;
			}
		}
		/// <summary>
		/// No setter checks that DTDEVOLUCAO falls on or after DTEMISSAO, and either may be null.
		/// </summary>
		public DateTime? DTDEVOLUCAO
		{
			get
			{
				return this._DTDEVOLUCAO;
			}
			set
			{
				this._DTDEVOLUCAO = value;
			}
		}
		public string OBSERVACOES
		{
			get
			{
				return this._OBSERVACOES;
			}
			set
			{
				this._OBSERVACOES = value;
			}
		}
		public int? CODOPER
		{
			get
			{
				return this._CODOPER;
			}
			set
			{
				this._CODOPER = value;
			}
		}
        /// <summary>
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.COMODATO
        /// </summary>		
        public object Clone()
        {
            // This class holds no collection of items, so cloning a COMODATO never copies its
            // COMODATOITEM rows. All fields are value types or immutable strings.
            return this.MemberwiseClone();
        }
		public COMODATO()
		{
		}
	}
}

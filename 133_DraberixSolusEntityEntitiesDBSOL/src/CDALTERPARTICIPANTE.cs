using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela db2admin.CDALTERPARTICIPANTE}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: IDREF
    ///    - Código do Cliente/Fornecedor que foram alterados
    ///    - **NotNull**: True
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: TIPO_PARTICIPANTE
    ///    - Tipo do participante (F-Fornecedor/C-Cliente).
    ///    - **NotNull**: True
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CAMPO_ALTERADO
    ///    - Campo que foi alterado
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CONTEUDO_ANTERIOR
    ///    - Conteúdo que vai ser gravado no banco de dados
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: DTALTER
    ///    - Data de alteração do conteudo
    ///    - **NotNull**: False
    ///    - **Python type**: DateTime
    ///    - **Database type**: Datetime
    /// .. attribute:: CODUSER
    ///    - Código do Operador que alterou os dados do participante
    ///    - **NotNull**: True
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
	/// </remarks>
	public class CDALTERPARTICIPANTE : ICloneable {
        /// <summary>
        /// Código da Alteração
        /// </summary>
		private int _IDALTERPARTICIPANTE;
        /// <summary>
        /// Código do Cliente/Fornecedor que foram alterados
        /// </summary>
		private int _IDREF;
        /// <summary>
        /// Tipo do participante (F-Fornecedor/C-Cliente).
        /// </summary>
		private string _TIPO_PARTICIPANTE;
        /// <summary>
        /// Campo que foi alterado
        /// </summary>
		private string _CAMPO_ALTERADO;
        /// <summary>
        /// Conteúdo que vai ser gravado no banco de dados
        /// </summary>
		private string _CONTEUDO_ANTERIOR;
        /// <summary>
        /// Data de alteração do conteudo
        /// </summary>
		private DateTime? _DTALTER;
        /// <summary>
        /// Código do Operador que alterou os dados do participante
        /// </summary>
		private int _CODUSER;
		/// <summary>
		/// IDALTERPARTICIPANTE is the key. It is 0 on a new instance until assigned.
		/// </summary>
		public int IDALTERPARTICIPANTE
		{
			get
			{
				return this._IDALTERPARTICIPANTE;
			}
			set
			{
				this._IDALTERPARTICIPANTE = value;
			}
		}
		/// <summary>
		/// IDREF and CODUSER are non-nullable ints, matching NotNull True in the remarks. A new
		/// instance holds 0 for both, so leaving one unset yields 0 rather than null or an error.
		/// </summary>
		public int IDREF
		{
			get
			{
				return this._IDREF;
			}
			set
			{
				this._IDREF = value;
			}
		}
		/// <summary>
		/// The remarks give F or C as the values of TIPO_PARTICIPANTE, but the setter accepts any
		/// string, including null, lowercase text or longer text.
		/// </summary>
		public string TIPO_PARTICIPANTE
		{
			get
			{
				return this._TIPO_PARTICIPANTE;
			}
			set
			{
				this._TIPO_PARTICIPANTE = value;
			}
		}
		public string CAMPO_ALTERADO
		{
			get
			{
				return this._CAMPO_ALTERADO;
			}
			set
			{
				this._CAMPO_ALTERADO = value;
			}
		}
		/// <summary>
		/// CAMPO_ALTERADO and CONTEUDO_ANTERIOR are held as text whatever the type of the changed
		/// column. A number or a date arrives here already turned into a string.
		/// </summary>
		public string CONTEUDO_ANTERIOR
		{
			get
			{
				return this._CONTEUDO_ANTERIOR;
			}
			set
			{
				this._CONTEUDO_ANTERIOR = value;
			}
		}
		public DateTime? DTALTER
		{
			get
			{
				return this._DTALTER;
			}
			set
			{
				this._DTALTER = value;
			}
		}
		public int CODUSER
		{
			get
			{
				return this._CODUSER;
			}
			set
			{
				this._CODUSER = value;
			}
		}
        /// <summary>
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.CDALTERPARTICIPANTE
        /// </summary>		
        public object Clone()
        {
            // All fields are value types or immutable strings, so the copy is independent. Callers
            // cast back to CDALTERPARTICIPANTE.
            return this.MemberwiseClone();
        }
		public CDALTERPARTICIPANTE()
		{
		}
	}
}

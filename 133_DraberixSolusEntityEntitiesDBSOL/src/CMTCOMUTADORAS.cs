using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela db2admin.CMTCOMUTADORAS}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: SCHEDULE
    ///    - SCHEDULE
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: DELAYRETORNO
    ///    - DELAYRETORNO
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: PORTA
    ///    - PORTA
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: TENTATIVAS_BAL
    ///    - Tentativas para realizar a pesagem
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: TENTATIVAS_IMP
    ///    - Tentativas para realizar a impressão de etiquetas
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
	/// </remarks>
	public class CMTCOMUTADORAS : ICloneable {
        /// <summary>
        /// Propriedade mapeada no banco como CODCOMUTADORA
        /// </summary>
		private int _CODCOMUTADORA;
        /// <summary>
        /// SCHEDULE
        /// </summary>
		private int? _SCHEDULE;
        /// <summary>
        /// DELAYRETORNO
        /// </summary>
		private int? _DELAYRETORNO;
        /// <summary>
        /// PORTA
        /// </summary>
		private string _PORTA;
        /// <summary>
        /// Senha de desligar o PDV.
        /// </summary>
		private string _SENHA_OFF;
        /// <summary>
        /// Tentativas para realizar a pesagem
        /// </summary>
		private int? _TENTATIVAS_BAL;
        /// <summary>
        /// Tentativas para realizar a impressão de etiquetas
        /// </summary>
		private int? _TENTATIVAS_IMP;
		/// <summary>
		/// CODCOMUTADORA is the key and the only non-nullable member. It starts at 0 on a new
		/// instance.
		/// </summary>
		public int CODCOMUTADORA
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
		public int? SCHEDULE
		{
			get
			{
				return this._SCHEDULE;
			}
			set
			{
				this._SCHEDULE = value;
			}
		}
		/// <summary>
		/// DELAYRETORNO, TENTATIVAS_BAL and TENTATIVAS_IMP accept any int, including zero and
		/// negative values. No range is enforced here.
		/// </summary>
		public int? DELAYRETORNO
		{
			get
			{
				return this._DELAYRETORNO;
			}
			set
			{
				this._DELAYRETORNO = value;
			}
		}
		public string PORTA
		{
			get
			{
				return this._PORTA;
			}
			set
			{
				this._PORTA = value;
			}
		}
		/// <summary>
		/// SENHA_OFF has no entry in the table remarks but is mapped like the other columns. It is
		/// a plain string and Clone copies it along with the rest.
		/// </summary>
		public string SENHA_OFF
		{
			get
			{
				return this._SENHA_OFF;
			}
			set
			{
				this._SENHA_OFF = value;
			}
		}
		public int? TENTATIVAS_BAL
		{
			get
			{
				return this._TENTATIVAS_BAL;
			}
			set
			{
				this._TENTATIVAS_BAL = value;
			}
		}
		public int? TENTATIVAS_IMP
		{
			get
			{
				return this._TENTATIVAS_IMP;
			}
			set
			{
				this._TENTATIVAS_IMP = value;
			}
		}
        /// <summary>
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.CMTCOMUTADORAS
        /// </summary>		
        public object Clone()
        {
            // All fields are value types or immutable strings, so the copy is independent. Callers
            // cast the object result back to CMTCOMUTADORAS.
            return this.MemberwiseClone();
        }
		public CMTCOMUTADORAS()
		{
		}
	}
}

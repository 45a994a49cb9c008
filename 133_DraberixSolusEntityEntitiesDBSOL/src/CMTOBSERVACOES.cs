using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela db2admin.CMTOBSERVACOES}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: CODOBS
    ///    - Identificador da Observação
    ///    - **NotNull**: True
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: DESCRICAO
    ///    - Descrição da Observação
    ///    - **NotNull**: True
    ///    - **Python type**: unicode
    ///    - **Database type**: String
	/// </remarks>
	public class CMTOBSERVACOES : ICloneable {
        /// <summary>
        /// Identificador da Observação
        /// </summary>
		private int _CODOBS;
        /// <summary>
        /// Descrição da Observação
        /// </summary>
		private string _DESCRICAO;
		/// <summary>
		/// CODOBS is the key. It is 0 on a new instance until assigned.
		/// </summary>
		public int CODOBS
		{
			get
			{
				return this._CODOBS;
			}
			set
			{
				this._CODOBS = value;
			}
		}
		/// <summary>
		/// The remarks mark DESCRICAO as NotNull True, but the setter does not reject null.
		/// </summary>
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
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.CMTOBSERVACOES
        /// </summary>		
        public object Clone()
        {
            // Only an int and an immutable string are copied, so the copy is independent.
            return this.MemberwiseClone();
        }
		public CMTOBSERVACOES()
		{
		}
	}
}

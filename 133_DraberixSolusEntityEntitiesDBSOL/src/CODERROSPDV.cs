using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela db2admin.CODERROSPDV}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: DESCRICAO
    ///    - Descrição do erro para devoluçãoem caso de falha no processo.
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
	/// </remarks>
	public class CODERROSPDV : ICloneable {
        /// <summary>
        /// Propriedade mapeada no banco como CODERRO
        /// </summary>
		private int _CODERRO;
        /// <summary>
        /// Descrição do erro para devoluçãoem caso de falha no processo.
        /// </summary>
		private string _DESCRICAO;
		/// <summary>
		/// CODERRO is the key and starts at 0 on a new instance, so an object that was never filled
		/// reads as error code 0.
		/// </summary>
		public int CODERRO
		{
			get
			{
				return this._CODERRO;
			}
			set
			{
				this._CODERRO = value;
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
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.CODERROSPDV
        /// </summary>		
        public object Clone()
        {
            // An int and an immutable string are copied, so the copy is independent.
            return this.MemberwiseClone();
        }
		public CODERROSPDV()
		{
		}
	}
}

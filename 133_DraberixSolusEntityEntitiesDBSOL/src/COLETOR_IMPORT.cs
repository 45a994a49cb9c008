using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela db2admin.COLETOR_IMPORT}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: CODBARRA
    ///    - COD BARRA
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: QTDE
    ///    - QTDE
    ///    - **NotNull**: False
    ///    - **Python type**: float
    ///    - **Database type**: Float
    /// .. attribute:: DTIMPORT
    ///    - DTIMPORT
    ///    - **NotNull**: False
    ///    - **Python type**: DateTime
    ///    - **Database type**: DATE
    /// .. attribute:: CODLOJA
    ///    - CODIGO DA LOJA
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
	/// </remarks>
	public class COLETOR_IMPORT : ICloneable {
        /// <summary>
        /// Propriedade mapeada no banco como ID
        /// </summary>
		private int _ID;
        /// <summary>
        /// COD BARRA
        /// </summary>
		private string _CODBARRA;
        /// <summary>
        /// QTDE
        /// </summary>
		private decimal? _QTDE;
        /// <summary>
        /// DTIMPORT
        /// </summary>
		private DateTime? _DTIMPORT;
        /// <summary>
        /// CODIGO DA LOJA
        /// </summary>
		private string _CODLOJA;
		/// <summary>
		/// ID is the key. It is 0 on a new instance until assigned.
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
		/// QTDE is decimal, so fractional counts are kept exactly. This differs from
		/// COMODATOITEM.QTDE, which holds whole numbers only.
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
		public DateTime? DTIMPORT
		{
			get
			{
				return this._DTIMPORT;
			}
			set
			{
				this._DTIMPORT = value;
			}
		}
		/// <summary>
		/// CODLOJA is text, not an int. Leading zeros such as "007" survive, and comparing it with
		/// a numeric store code needs a conversion first.
		/// </summary>
		public string CODLOJA
		{
			get
			{
				return this._CODLOJA;
			}
			set
			{
				this._CODLOJA = value;
			}
		}
        /// <summary>
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.COLETOR_IMPORT
        /// </summary>		
        public object Clone()
        {
            // All fields are value types or immutable strings, so the copy is independent. Callers
            // cast back to COLETOR_IMPORT.
            return this.MemberwiseClone();
        }
		public COLETOR_IMPORT()
		{
		}
	}
}

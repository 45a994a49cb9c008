using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela db2admin.CMTCOMPLEMENTOS}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: CODBARRA
    ///    - CODBARRA
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: COMANDA_DE
    ///    - COMANDA DE
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: COMANDA_ATE
    ///    - COMANDA ATE
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
	/// </remarks>
	public class CMTCOMPLEMENTOS : ICloneable {
        /// <summary>
        /// Propriedade mapeada no banco como ID
        /// </summary>
		private int _ID;
        /// <summary>
        /// CODBARRA
        /// </summary>
		private string _CODBARRA;
        /// <summary>
        /// COMANDA DE
        /// </summary>
		private int? _COMANDA_DE;
        /// <summary>
        /// COMANDA ATE
        /// </summary>
		private int? _COMANDA_ATE;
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
		/// COMANDA_DE and COMANDA_ATE read as a range of tab numbers. The setters do not check that
		/// COMANDA_DE is at most COMANDA_ATE, and either may be null, so a pair of 50 and 10 is
		/// kept as given.
		/// </summary>
		public int? COMANDA_DE
		{
			get
			{
				return this._COMANDA_DE;
			}
			set
			{
				this._COMANDA_DE = value;
			}
		}
		public int? COMANDA_ATE
		{
			get
			{
				return this._COMANDA_ATE;
			}
			set
			{
				this._COMANDA_ATE = value;
			}
		}
        /// <summary>
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.CMTCOMPLEMENTOS
        /// </summary>		
        public object Clone()
        {
            // Fields are ints and an immutable string, so changing the copy leaves the original
            // unchanged.
            return this.MemberwiseClone();
        }
		public CMTCOMPLEMENTOS()
		{
		}
	}
}

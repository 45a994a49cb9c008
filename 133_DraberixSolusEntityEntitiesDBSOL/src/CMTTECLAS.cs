using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela db2admin.CMTTECLAS}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: DESCRICAO
    ///    - DESCRICAO
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_A
    ///    - CODBARRA_A
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_B
    ///    - CODBARRA_B
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_C
    ///    - CODBARRA_C
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_D
    ///    - CODBARRA_D
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_E
    ///    - CODBARRA_E
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_F
    ///    - CODBARRA_F
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_G
    ///    - CODBARRA_G
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_H
    ///    - CODBARRA_H
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_I
    ///    - CODBARRA_I
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_J
    ///    - CODBARRA_J
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_K
    ///    - CODBARRA_K
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_L
    ///    - CODBARRA_L
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_M
    ///    - CODBARRA_M
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_N
    ///    - CODBARRA_N
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_O
    ///    - CODBARRA_O
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_P
    ///    - CODBARRA_P
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_Q
    ///    - CODBARRA_Q
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_R
    ///    - CODBARRA_R
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_S
    ///    - CODBARRA_S
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_T
    ///    - CODBARRA_T
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_U
    ///    - CODBARRA_U
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_V
    ///    - CODBARRA_V
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_W
    ///    - CODBARRA_W
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_X
    ///    - CODBARRA_X
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_Y
    ///    - CODBARRA_Y
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CODBARRA_Z
    ///    - CODBARRA_Z
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
	/// </remarks>
	public class CMTTECLAS : ICloneable {
        /// <summary>
        /// Propriedade mapeada no banco como CODTECLA
        /// </summary>
		private int _CODTECLA;
        /// <summary>
        /// DESCRICAO
        /// </summary>
		private string _DESCRICAO;
        /// <summary>
        /// CODBARRA_A
        /// </summary>
		private string _CODBARRA_A;
        /// <summary>
        /// CODBARRA_B
        /// </summary>
		private string _CODBARRA_B;
        /// <summary>
        /// CODBARRA_C
        /// </summary>
		private string _CODBARRA_C;
        /// <summary>
        /// CODBARRA_D
        /// </summary>
		private string _CODBARRA_D;
        /// <summary>
        /// CODBARRA_E
        /// </summary>
		private string _CODBARRA_E;
        /// <summary>
        /// CODBARRA_F
        /// </summary>
		private string _CODBARRA_F;
        /// <summary>
        /// CODBARRA_G
        /// </summary>
		private string _CODBARRA_G;
        /// <summary>
        /// CODBARRA_H
        /// </summary>
		private string _CODBARRA_H;
        /// <summary>
        /// CODBARRA_I
        /// </summary>
		private string _CODBARRA_I;
        /// <summary>
        /// CODBARRA_J
        /// </summary>
		private string _CODBARRA_J;
        /// <summary>
        /// CODBARRA_K
        /// </summary>
		private string _CODBARRA_K;
        /// <summary>
        /// CODBARRA_L
        /// </summary>
		private string _CODBARRA_L;
        /// <summary>
        /// CODBARRA_M
        /// </summary>
		private string _CODBARRA_M;
        /// <summary>
        /// CODBARRA_N
        /// </summary>
		private string _CODBARRA_N;
        /// <summary>
        /// CODBARRA_O
        /// </summary>
		private string _CODBARRA_O;
        /// <summary>
        /// CODBARRA_P
        /// </summary>
		private string _CODBARRA_P;
        /// <summary>
        /// CODBARRA_Q
        /// </summary>
		private string _CODBARRA_Q;
        /// <summary>
        /// CODBARRA_R
        /// </summary>
		private string _CODBARRA_R;
        /// <summary>
        /// CODBARRA_S
        /// </summary>
		private string _CODBARRA_S;
        /// <summary>
        /// CODBARRA_T
        /// </summary>
		private string _CODBARRA_T;
        /// <summary>
        /// CODBARRA_U
        /// </summary>
		private string _CODBARRA_U;
        /// <summary>
        /// CODBARRA_V
        /// </summary>
		private string _CODBARRA_V;
        /// <summary>
        /// CODBARRA_W
        /// </summary>
		private string _CODBARRA_W;
        /// <summary>
        /// CODBARRA_X
        /// </summary>
		private string _CODBARRA_X;
        /// <summary>
        /// CODBARRA_Y
        /// </summary>
		private string _CODBARRA_Y;
        /// <summary>
        /// CODBARRA_Z
        /// </summary>
		private string _CODBARRA_Z;
		/// <summary>
		/// CODTECLA is the key. CMTMICROTERMINAIS declares a nullable column of the same name. This
		/// class holds no link back to the terminals that carry that value.
		/// </summary>
		public int CODTECLA
		{
			get
			{
				return this._CODTECLA;
			}
			set
			{
				this._CODTECLA = value;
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
		/// The 26 barcode slots, CODBARRA_A through CODBARRA_Z, are separate properties with no
		/// indexer or list. Code that walks every slot must name all 26, and any slot may be null
		/// or empty independently of the others. The setters store any text and check no barcode
		/// format.
		/// </summary>
		public string CODBARRA_A
		{
			get
			{
				return this._CODBARRA_A;
			}
			set
			{
				this._CODBARRA_A = value;
			}
		}
		public string CODBARRA_B
		{
			get
			{
				return this._CODBARRA_B;
			}
			set
			{
				this._CODBARRA_B = value;
			}
		}
		public string CODBARRA_C
		{
			get
			{
				return this._CODBARRA_C;
			}
			set
			{
				this._CODBARRA_C = value;
			}
		}
		public string CODBARRA_D
		{
			get
			{
				return this._CODBARRA_D;
			}
			set
			{
				this._CODBARRA_D = value;
			}
		}
		public string CODBARRA_E
		{
			get
			{
				return this._CODBARRA_E;
			}
			set
			{
				this._CODBARRA_E = value;
			}
		}
		public string CODBARRA_F
		{
			get
			{
				return this._CODBARRA_F;
			}
			set
			{
				this._CODBARRA_F = value;
			}
		}
		public string CODBARRA_G
		{
			get
			{
				return this._CODBARRA_G;
			}
			set
			{
				this._CODBARRA_G = value;
			}
		}
		public string CODBARRA_H
		{
			get
			{
				return this._CODBARRA_H;
			}
			set
			{
				this._CODBARRA_H = value;
			}
		}
		public string CODBARRA_I
		{
			get
			{
				return this._CODBARRA_I;
			}
			set
			{
				this._CODBARRA_I = value;
			}
		}
		public string CODBARRA_J
		{
			get
			{
				return this._CODBARRA_J;
			}
			set
			{
				this._CODBARRA_J = value;
			}
		}
		public string CODBARRA_K
		{
			get
			{
				return this._CODBARRA_K;
			}
			set
			{
				this._CODBARRA_K = value;
			}
		}
		public string CODBARRA_L
		{
			get
			{
				return this._CODBARRA_L;
			}
			set
			{
				this._CODBARRA_L = value;
			}
		}
		public string CODBARRA_M
		{
			get
			{
				return this._CODBARRA_M;
			}
			set
			{
				this._CODBARRA_M = value;
			}
		}
		public string CODBARRA_N
		{
			get
			{
				return this._CODBARRA_N;
			}
			set
			{
				this._CODBARRA_N = value;
			}
		}
		public string CODBARRA_O
		{
			get
			{
				return this._CODBARRA_O;
			}
			set
			{
				this._CODBARRA_O = value;
			}
		}
		public string CODBARRA_P
		{
			get
			{
				return this._CODBARRA_P;
			}
			set
			{
				this._CODBARRA_P = value;
			}
		}
		public string CODBARRA_Q
		{
			get
			{
				return this._CODBARRA_Q;
			}
			set
			{
				this._CODBARRA_Q = value;
			}
		}
		public string CODBARRA_R
		{
			get
			{
				return this._CODBARRA_R;
			}
			set
			{
				this._CODBARRA_R = value;
			}
		}
		public string CODBARRA_S
		{
			get
			{
				return this._CODBARRA_S;
			}
			set
			{
				this._CODBARRA_S = value;
			}
		}
		public string CODBARRA_T
		{
			get
			{
				return this._CODBARRA_T;
			}
			set
			{
				this._CODBARRA_T = value;
			}
		}
		public string CODBARRA_U
		{
			get
			{
				return this._CODBARRA_U;
			}
			set
			{
				this._CODBARRA_U = value;
			}
		}
		public string CODBARRA_V
		{
			get
			{
				return this._CODBARRA_V;
			}
			set
			{
				this._CODBARRA_V = value;
			}
		}
		public string CODBARRA_W
		{
			get
			{
				return this._CODBARRA_W;
			}
			set
			{
				this._CODBARRA_W = value;
			}
		}
		public string CODBARRA_X
		{
			get
			{
				return this._CODBARRA_X;
			}
			set
			{
				this._CODBARRA_X = value;
			}
		}
		public string CODBARRA_Y
		{
			get
			{
				return this._CODBARRA_Y;
			}
			set
			{
				this._CODBARRA_Y = value;
			}
		}
		/// <summary>
		/// CODBARRA_Z is the last slot. A new slot would need its own field, property and entry in
		/// the remarks, because no loop or array covers them.
		/// </summary>
		public string CODBARRA_Z
		{
			get
			{
				return this._CODBARRA_Z;
			}
			set
			{
				this._CODBARRA_Z = value;
			}
		}
        /// <summary>
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.CMTTECLAS
        /// </summary>		
        public object Clone()
        {
            // All 28 fields are an int or immutable strings, so changing the copy never changes
            // the original. Callers cast back to CMTTECLAS.
            return this.MemberwiseClone();
        }
		/// <summary>
		/// Sets no defaults: CODTECLA starts at 0 and every slot starts null.
		/// </summary>
		public CMTTECLAS()
		{
		}
	}
}

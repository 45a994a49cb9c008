using System;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Mapeia a tabela db2admin.CMTPROGRAMAS}
	/// </summary>
	/// <remarks>
	/// Documentação do Banco de Dados
	/// =============================================================
    /// .. attribute:: DESCRICAO
    ///    - DESCRICAO
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: PEGAOPERADOR
    ///    - PEGAR OPERADOR
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: PEGACLIENTE
    ///    - CLIENTE
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: PEGAQTDE
    ///    - QTDE
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: PEGAMESA
    ///    - MESA
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: IMPRIMETICKET
    ///    - IMPRIMETICKET
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: IMPRESSAOLOCAL
    ///    - Informa se na impressão será feita na estação ou via Gestor.
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CABECALHOL1
    ///    - CABECALHOL1
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CABECALHOL2
    ///    - CABECALHOL2
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: CABECALHOL3
    ///    - CABECALHOL3
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: RODAPEL1
    ///    - RODAPEL1
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: RODAPEL2
    ///    - RODAPEL2
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: RODAPEL3
    ///    - RODAPEL3
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: SALTOPROXIMOTICKET
    ///    - SALTOPROXIMOTICKET
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
    /// .. attribute:: PESAVEL5DIGITOS
    ///    - PESAVEL5DIGITOS
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: ACEITAPRECOZERO
    ///    - ACEITAPRECOZERO
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: IMPRIMEPRECO
    ///    - IMPRIMEPRECO
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: IMPRIMERODAPE
    ///    - IMPRIMERODAPE
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: IMPRIMEINDIVIDUAL
    ///    - Informa se na impressão será emitido ticket com todos os itens ou emite ticket individual para cada produto.
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: IMPRIMEOBS
    ///    - Campo de parametrização que indica se as observações de cada item serão impressas ou não.
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: IMRPIMERODAPE
    ///    - Atributo que identifica se no ticket será impresso o rodapé.
    ///    - **NotNull**: False
    ///    - **Python type**: unicode
    ///    - **Database type**: String
    /// .. attribute:: ENDERECO
    ///    - Chave remota do PDV (MAC em hexa) - Solicitado por clientes do Paraná. Relacionado à Gestão de Hardware Remotamente.
    ///    - **NotNull**: False
    ///    - **Python type**: int_
    ///    - **Database type**: Integer
	/// </remarks>
	public class CMTPROGRAMAS : ICloneable {
        /// <summary>
        /// Propriedade mapeada no banco como CODPROGRAMA
        /// </summary>
		private int _CODPROGRAMA;
        /// <summary>
        /// DESCRICAO
        /// </summary>
		private string _DESCRICAO;
        /// <summary>
        /// PEGAR OPERADOR
        /// </summary>
		private string _PEGAOPERADOR;
        /// <summary>
        /// CLIENTE
        /// </summary>
		private string _PEGACLIENTE;
        /// <summary>
        /// QTDE
        /// </summary>
		private string _PEGAQTDE;
        /// <summary>
        /// MESA
        /// </summary>
		private string _PEGAMESA;
        /// <summary>
        /// IMPRIMETICKET
        /// </summary>
		private string _IMPRIMETICKET;
        /// <summary>
        /// Informa se na impressão será feita na estação ou via Gestor.
        /// </summary>
		private string _IMPRESSAOLOCAL;
        /// <summary>
        /// CABECALHOL1
        /// </summary>
		private string _CABECALHOL1;
        /// <summary>
        /// CABECALHOL2
        /// </summary>
		private string _CABECALHOL2;
        /// <summary>
        /// CABECALHOL3
        /// </summary>
		private string _CABECALHOL3;
        /// <summary>
        /// RODAPEL1
        /// </summary>
		private string _RODAPEL1;
        /// <summary>
        /// RODAPEL2
        /// </summary>
		private string _RODAPEL2;
        /// <summary>
        /// RODAPEL3
        /// </summary>
		private string _RODAPEL3;
        /// <summary>
        /// SALTOPROXIMOTICKET
        /// </summary>
		private int? _SALTOPROXIMOTICKET;
        /// <summary>
        /// PESAVEL5DIGITOS
        /// </summary>
		private string _PESAVEL5DIGITOS;
        /// <summary>
        /// ACEITAPRECOZERO
        /// </summary>
		private string _ACEITAPRECOZERO;
        /// <summary>
        /// IMPRIMEPRECO
        /// </summary>
		private string _IMPRIMEPRECO;
        /// <summary>
        /// IMPRIMERODAPE
        /// </summary>
		private string _IMPRIMERODAPE;
        /// <summary>
        /// Informa se na impressão será emitido ticket com todos os itens ou emite ticket individual para cada produto.
        /// </summary>
		private string _IMPRIMEINDIVIDUAL;
        /// <summary>
        /// Campo de parametrização que indica se as observações de cada item serão impressas ou não.
        /// </summary>
		private string _IMPRIMEOBS;
        /// <summary>
        /// Atributo que identifica se no ticket será impresso o rodapé.
        /// </summary>
		private string _IMRPIMERODAPE;
        /// <summary>
        /// Chave remota do PDV (MAC em hexa) - Solicitado por clientes do Paraná. Relacionado à Gestão de Hardware Remotamente.
        /// </summary>
		private int? _ENDERECO;
		/// <summary>
		/// CODPROGRAMA is the key. It is 0 on a new instance, and every other member starts null.
		/// </summary>
		public int CODPROGRAMA
		{
			get
			{
				return this._CODPROGRAMA;
			}
			set
			{
				this._CODPROGRAMA = value;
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
		/// PEGAOPERADOR, PEGACLIENTE, PEGAQTDE and PEGAMESA are text, not bool, like the other
		/// yes/no settings in this class. The setters accept any text or null, so readers must
		/// compare against the exact stored text.
		/// </summary>
		public string PEGAOPERADOR
		{
			get
			{
				return this._PEGAOPERADOR;
			}
			set
			{
				this._PEGAOPERADOR = value;
			}
		}
		public string PEGACLIENTE
		{
			get
			{
				return this._PEGACLIENTE;
			}
			set
			{
				this._PEGACLIENTE = value;
			}
		}
		public string PEGAQTDE
		{
			get
			{
				return this._PEGAQTDE;
			}
			set
			{
				this._PEGAQTDE = value;
			}
		}
		public string PEGAMESA
		{
			get
			{
				return this._PEGAMESA;
			}
			set
			{
				this._PEGAMESA = value;
			}
		}
		public string IMPRIMETICKET
		{
			get
			{
				return this._IMPRIMETICKET;
			}
			set
			{
				this._IMPRIMETICKET = value;
			}
		}
		public string IMPRESSAOLOCAL
		{
			get
			{
				return this._IMPRESSAOLOCAL;
			}
			set
			{
				this._IMPRESSAOLOCAL = value;
			}
		}
		/// <summary>
		/// The three header lines and three footer lines are separate properties, not a collection.
		/// Printing code must read each one by name, and any of them may be null on its own.
		/// </summary>
		public string CABECALHOL1
		{
			get
			{
				return this._CABECALHOL1;
			}
			set
			{
				this._CABECALHOL1 = value;
			}
		}
		public string CABECALHOL2
		{
			get
			{
				return this._CABECALHOL2;
			}
			set
			{
				this._CABECALHOL2 = value;
			}
		}
		public string CABECALHOL3
		{
			get
			{
				return this._CABECALHOL3;
			}
			set
			{
				this._CABECALHOL3 = value;
			}
		}
		public string RODAPEL1
		{
			get
			{
				return this._RODAPEL1;
			}
			set
			{
				this._RODAPEL1 = value;
			}
		}
		public string RODAPEL2
		{
			get
			{
				return this._RODAPEL2;
			}
			set
			{
				this._RODAPEL2 = value;
			}
		}
		public string RODAPEL3
		{
			get
			{
				return this._RODAPEL3;
			}
			set
			{
				this._RODAPEL3 = value;
			}
		}
		/// <summary>
		/// SALTOPROXIMOTICKET accepts any int, including zero and negative values. Nothing here
		/// limits it.
		/// </summary>
		public int? SALTOPROXIMOTICKET
		{
			get
			{
				return this._SALTOPROXIMOTICKET;
			}
			set
			{
				this._SALTOPROXIMOTICKET = value;
			}
		}
		public string PESAVEL5DIGITOS
		{
			get
			{
				return this._PESAVEL5DIGITOS;
			}
			set
			{
				this._PESAVEL5DIGITOS = value;
			}
		}
		public string ACEITAPRECOZERO
		{
			get
			{
				return this._ACEITAPRECOZERO;
			}
			set
			{
				this._ACEITAPRECOZERO = value;
			}
		}
		public string IMPRIMEPRECO
		{
			get
			{
				return this._IMPRIMEPRECO;
			}
			set
			{
				this._IMPRIMEPRECO = value;
			}
		}
		/// <summary>
		/// IMPRIMERODAPE and IMRPIMERODAPE are two distinct columns, each with its own field.
		/// Setting one never changes the other, so code must use the exact name of the column it
		/// means.
		/// </summary>
		public string IMPRIMERODAPE
		{
			get
			{
				return this._IMPRIMERODAPE;
			}
			set
			{
				this._IMPRIMERODAPE = value;
			}
		}
		public string IMPRIMEINDIVIDUAL
		{
			get
			{
				return this._IMPRIMEINDIVIDUAL;
			}
			set
			{
				this._IMPRIMEINDIVIDUAL = value;
			}
		}
		public string IMPRIMEOBS
		{
			get
			{
				return this._IMPRIMEOBS;
			}
			set
			{
				this._IMPRIMEOBS = value;
			}
		}
		public string IMRPIMERODAPE
		{
			get
			{
				return this._IMRPIMERODAPE;
			}
			set
			{
				this._IMRPIMERODAPE = value;
			}
		}
		/// <summary>
		/// ENDERECO is int? here but a string in CMTMICROTERMINAIS. A value from one needs a
		/// conversion before it can be stored in the other.
		/// </summary>
		public int? ENDERECO
		{
			get
			{
				return this._ENDERECO;
			}
			set
			{
				this._ENDERECO = value;
			}
		}
        /// <summary>
        /// Realiza uma cópia membro a membro do objeto Draberix.Solus.Entity.Entities.DBSOLUS.CMTPROGRAMAS
        /// </summary>		
        public object Clone()
        {
            // Every field is a value type or an immutable string, so changing the copy leaves the
            // original unchanged. Callers cast back to CMTPROGRAMAS.
            return this.MemberwiseClone();
        }
		public CMTPROGRAMAS()
		{
		}
	}
}

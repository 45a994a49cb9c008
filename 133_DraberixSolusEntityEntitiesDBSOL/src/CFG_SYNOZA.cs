using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Sync settings record with no key field. Its timestamps are separate nullable values, and no
    /// rule here ties one to another.
    /// </summary>
    public class CFG_SYNOZA : ICloneable
    {
        /// <summary>
        /// No ordering is enforced between DH_ANTERIOR and DH_ATUAL, and either may be null.
        /// </summary>
        private DateTime? _DH_ANTERIOR;
        /// <summary>
        /// Retorna ou Define o DH_ANTERIOR
        /// </summary>
        public DateTime? DH_ANTERIOR
        {
            get { return _DH_ANTERIOR; }
            set { _DH_ANTERIOR = value; }
        }

        private DateTime? _DH_ATUAL;
        /// <summary>
        /// Retorna ou Define o DH_ATUAL
        /// </summary>
        public DateTime? DH_ATUAL
        {
            get { return _DH_ATUAL; }
            set { _DH_ATUAL = value; }
        }

        /// <summary>
        /// Nullable ints with no units or bounds set here. Null means the value is unset, not 0.
        /// </summary>
        private Int32? _TMP_ENTRE_CICLOS;
        /// <summary>
        /// Retorna ou Define o TMP_ENTRE_CICLOS
        /// </summary>
        public Int32? TMP_ENTRE_CICLOS
        {
            get { return _TMP_ENTRE_CICLOS; }
            set { _TMP_ENTRE_CICLOS = value; }
        }

        private Int32? _NR_CICLO_ATU_PARAM;
        /// <summary>
        /// Retorna ou Define o NR_CICLO_ATU_PARAM
        /// </summary>
        public Int32? NR_CICLO_ATU_PARAM
        {
            get { return _NR_CICLO_ATU_PARAM; }
            set { _NR_CICLO_ATU_PARAM = value; }
        }

        /// <summary>
        /// String flag. The class neither acts on it nor limits its values.
        /// </summary>
        private string _REFAZER_ATU;
        /// <summary>
        /// Retorna ou Define o REFAZER_ATU
        /// </summary>
        public string REFAZER_ATU
        {
            get { return _REFAZER_ATU; }
            set { _REFAZER_ATU = value; }
        }

        private DateTime? _DH_ALTER_PROD;
        /// <summary>
        /// Retorna ou Define o DH_ALTER_PROD
        /// </summary>
        public DateTime? DH_ALTER_PROD
        {
            get { return _DH_ALTER_PROD; }
            set { _DH_ALTER_PROD = value; }
        }

        private string _PASTA_SERVER;
        /// <summary>
        /// Retorna ou Define o PASTA_SERVER
        /// </summary>
        public string PASTA_SERVER
        {
            get { return _PASTA_SERVER; }
            set { _PASTA_SERVER = value; }
        }

        /// <summary>
        /// DIAS_MANUT_DBPDV and DT_MANUT_DBPDV are stored separately. The class never adds one to
        /// the other, so any schedule derived from them is computed outside it.
        /// </summary>
        private Int32? _DIAS_MANUT_DBPDV;
        /// <summary>
        /// Retorna ou Define o DIAS_MANUT_DBPDV
        /// </summary>
        public Int32? DIAS_MANUT_DBPDV
        {
            get { return _DIAS_MANUT_DBPDV; }
            set { _DIAS_MANUT_DBPDV = value; }
        }

        private DateTime? _DT_MANUT_DBPDV;
        /// <summary>
        /// Retorna ou Define o DT_MANUT_DBPDV
        /// </summary>
        public DateTime? DT_MANUT_DBPDV
        {
            get { return _DT_MANUT_DBPDV; }
            set { _DT_MANUT_DBPDV = value; }
        }

        private Int32? _TMP_DLY_PROCESS;
        /// <summary>
        /// Retorna ou Define o TMP_DLY_PROCESS
        /// </summary>
        public Int32? TMP_DLY_PROCESS
        {
            get { return _TMP_DLY_PROCESS; }
            set { _TMP_DLY_PROCESS = value; }
        }

        private Int32? _NR_VENDAS_CACHE;
        /// <summary>
        /// Retorna ou Define o NR_VENDAS_CACHE
        /// </summary>
        public Int32? NR_VENDAS_CACHE
        {
            get { return _NR_VENDAS_CACHE; }
            set { _NR_VENDAS_CACHE = value; }
        }

        private DateTime? _DH_HISTORICO;
        /// <summary>
        /// Retorna ou Define o DH_HISTORICO
        /// </summary>
        public DateTime? DH_HISTORICO
        {
            get { return _DH_HISTORICO; }
            set { _DH_HISTORICO = value; }
        }

        /// <summary>
        /// Each last-send date is followed by a string flag. The class sets each one independently,
        /// and nothing keeps the date and the flag in step.
        /// </summary>
        private DateTime? _DTULTIMOENVIOPROD;
        /// <summary>
        /// Retorna ou Define o DTULTIMOENVIOPROD
        /// </summary>
        public DateTime? DTULTIMOENVIOPROD
        {
            get { return _DTULTIMOENVIOPROD; }
            set { _DTULTIMOENVIOPROD = value; }
        }

        private string _PROCESSAPROD;
        /// <summary>
        /// Retorna ou Define o PROCESSAPROD
        /// </summary>
        public string PROCESSAPROD
        {
            get { return _PROCESSAPROD; }
            set { _PROCESSAPROD = value; }
        }

        private DateTime? _DTULTIMOENVIODADO;
        /// <summary>
        /// Retorna ou Define o DTULTIMOENVIODADO
        /// </summary>
        public DateTime? DTULTIMOENVIODADO
        {
            get { return _DTULTIMOENVIODADO; }
            set { _DTULTIMOENVIODADO = value; }
        }

        private string _PROCESSADADO;
        /// <summary>
        /// Retorna ou Define o PROCESSADADO
        /// </summary>
        public string PROCESSADADO
        {
            get { return _PROCESSADADO; }
            set { _PROCESSADADO = value; }
        }
        #region ICloneable Members

        /// <summary>
        /// Shallow copy. Every field is a string or a value type, so the clone is independent.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}

/*
 * Carries one set of settings as plain properties: text values, a nullable integer FILIAL and a
 * nullable TimeSpan. Each property reads and writes its private field directly, with no
 * validation, trimming or defaults, so null and empty strings pass through unchanged. No member
 * reads another, so the properties may be set in any order. Clone gives a copy of the whole set.
 */
using System;
using Draberix.Log_Events;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class MULTI_GERAL : ICloneable
    {
        private System.String _HOST;
        private System.String _USUARIO;
        private System.String _SENHA;
        /// <summary>
        /// AUTO_CONECTAR, STATUS and GERA_LOG_DETALHADO are held as raw strings. Nothing in this
        /// class reads their contents, so any meaning is decided by the code that consumes them.
        /// </summary>
        private System.String _AUTO_CONECTAR;
        private System.String _STATUS;
        private Nullable<Int32> _FILIAL;
        private System.String _PASTA_HOST_ENVIAR;
        private System.String _PASTA_HOST_RECEBER;
        private System.String _PASTA_LOCAL_ARMAZENAGEM;
        /// <summary>
        /// Because this is Nullable, an unset value (null) stays distinct from TimeSpan.Zero.
        /// Nothing here converts or bounds it, so a negative span would be kept as given.
        /// </summary>
        private Nullable<System.TimeSpan> _TIMER_ENVIAR_RECEBER;
        private System.String _TIPO_TRANSFERENCIA;
        private System.String _SK;
        private System.String _SIV;
        private System.String _GERA_LOG_DETALHADO;

        public System.String HOST
        {
            get { return _HOST; }
            set { _HOST = value; }
        }

        public System.String USUARIO
        {
            get { return _USUARIO; }
            set { _USUARIO = value; }
        }

        public System.String SENHA
        {
            get { return _SENHA; }
            set { _SENHA = value; }
        }

        public System.String AUTO_CONECTAR
        {
            get { return _AUTO_CONECTAR; }
            set { _AUTO_CONECTAR = value; }
        }

        public System.String STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        public Nullable<Int32> FILIAL
        {
            get { return _FILIAL; }
            set { _FILIAL = value; }
        }

        public System.String PASTA_HOST_ENVIAR
        {
            get { return _PASTA_HOST_ENVIAR; }
            set { _PASTA_HOST_ENVIAR = value; }
        }

        public System.String PASTA_HOST_RECEBER
        {
            get { return _PASTA_HOST_RECEBER; }
            set { _PASTA_HOST_RECEBER = value; }
        }

        public System.String PASTA_LOCAL_ARMAZENAGEM
        {
            get { return _PASTA_LOCAL_ARMAZENAGEM; }
            set { _PASTA_LOCAL_ARMAZENAGEM = value; }
        }

        public Nullable<System.TimeSpan> TIMER_ENVIAR_RECEBER
        {
            get { return _TIMER_ENVIAR_RECEBER; }
            set { _TIMER_ENVIAR_RECEBER = value; }
        }

        public System.String TIPO_TRANSFERENCIA
        {
            get { return _TIPO_TRANSFERENCIA; }
            set { _TIPO_TRANSFERENCIA = value; }
        }

        public System.String SK
        {
            get { return _SK; }
            set { _SK = value; }
        }

        public System.String SIV
        {
            get { return _SIV; }
            set { _SIV = value; }
        }

        public System.String GERA_LOG_DETALHADO
        {
            get { return _GERA_LOG_DETALHADO; }
            set { _GERA_LOG_DETALHADO = value; }
        }

        /// <summary>
        /// Shallow copy via MemberwiseClone. Every field is a string or a nullable value type, so
        /// setting a property on the copy leaves the original untouched.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

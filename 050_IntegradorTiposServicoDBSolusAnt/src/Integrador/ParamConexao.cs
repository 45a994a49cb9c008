/*
 * Carries the six string settings of one database connection (type, server, name, user, password,
 * port), serializable with a public parameterless constructor so it can be loaded from XML;
 * ParamIntegrador passes these fields to DatabaseConnection in that order.
 */
using System;
using System.Xml.Serialization;
using Draberix.Framework.Core;

namespace Integrador
{
    [Serializable]
    public class ParamConexao
    {
        #region Campos de Instancia Privados

        private string _tipo;
        private string _servidor;
        private string _nome;
        private string _usuario;
        private string _senha;
        private string _porta;

        public string Tipo
        {
            get { return _tipo; }
            set { _tipo = value; }
        }

        public string Servidor
        {
            get { return _servidor; }
            set { _servidor = value; }
        }

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public string Usuario
        {
            get { return _usuario; }
            set { _usuario = value; }
        }

        /// <summary>
        /// Holds the password as given; values read from param_integrador are decrypted before
        /// being set here.
        /// </summary>
        public string Senha
        {
            get { return _senha; }
            set { _senha = value; }
        }

        public string Porta
        {
            get { return _porta; }
            set { _porta = value; }
        }


        #region Construtores
        public ParamConexao()
            : base()
        {
        }
        #endregion
        #endregion
    }
}

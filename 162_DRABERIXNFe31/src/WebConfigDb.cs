/*
 * Reads ten connection and service settings from the application's appSettings once, in the
 * constructor, and exposes them through read-only properties backed by public fields. The Cfg
 * group carries a database name, while the Nfe group has only type, server, user and password.
 * Because the fields are public, code can overwrite a value after construction, and the matching
 * property then returns the new one.
 */
using System;
using Draberix.Framework.Core;
using System.Configuration;

namespace DRABERIX.NFe31
{
    // Minha tipo para capturar os dados do Web config
    public class WebConfigDb
    {
        public string dbTypeCfg = "";
        public string serverCfg = "";
        public string databaseCfg = "";
        public string userCfg = "";
        public string passwordCfg = "";
        public string dbTypeNfe = "";
        public string serverNfe = "";
        public string userNfe = "";
        public string passwordNfe = "";
        public string consultaServico = "";

        public WebConfigDb()
        {
            // AppSettingsReader.GetValue throws InvalidOperationException when a key is absent, so
            // all ten keys must exist; they are read in the order below, and the first missing one
            // stops construction.
            AppSettingsReader appSettingsReader = new AppSettingsReader();
            // GetValue is asked for typeof(string), and ConvertTo<string> then turns the returned
            // object into the field's string type.
            dbTypeCfg = appSettingsReader.GetValue("DbTypeCfg", typeof(string)).ConvertTo<string>();
            serverCfg = appSettingsReader.GetValue("ServerCfg", typeof(string)).ConvertTo<string>();
            databaseCfg = appSettingsReader.GetValue("DatabaseCfg", typeof(string)).ConvertTo<string>();
            userCfg = appSettingsReader.GetValue("UserCfg", typeof(string)).ConvertTo<string>();
            passwordCfg = appSettingsReader.GetValue("PasswordCfg", typeof(string)).ConvertTo<string>();
            dbTypeNfe = appSettingsReader.GetValue("DbTypeNfe", typeof(string)).ConvertTo<string>();
            serverNfe = appSettingsReader.GetValue("ServerNfe", typeof(string)).ConvertTo<string>();
            userNfe = appSettingsReader.GetValue("UserNfe", typeof(string)).ConvertTo<string>();
            passwordNfe = appSettingsReader.GetValue("PasswordNfe", typeof(string)).ConvertTo<string>();
            consultaServico = appSettingsReader.GetValue("ConsultaServico", typeof(string)).ConvertTo<string>();
        }

        /// <summary>
        /// Each getter returns the public field as it is now, not a value captured at construction.
        /// </summary>
        public string DbTypeCfg
        {
            get { return dbTypeCfg; }
        }

        public string ServerCfg
        {
            get { return serverCfg; }
        }

        public string DatabaseCfg
        {
            get { return databaseCfg; }
        }


        public string UserCfg
        {
            get { return userCfg; }
        }

        public string PasswordCfg
        {
            get { return passwordCfg; }
        }

        public string DbTypeNfe
        {
            get { return dbTypeNfe; }
        }

        public string ServerNfe
        {
            get { return serverNfe; }
        }

        public string UserNfe
        {
            get { return userNfe; }
        }

        public string PasswordNfe
        {
            get { return passwordNfe; }
        }

        public string ConsultaServico
        {
            get { return consultaServico; }
        }
    }
}

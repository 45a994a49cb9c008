/*
 * Reads ten appSettings entries once, in the constructor, through AppSettingsReader: the type,
 * server, user and password for a configuration database and for an NF-e database, the
 * configuration database name, and a ConsultaServico value. Each read-only property returns the
 * field filled at construction, so an existing instance does not see later changes to the
 * configuration file.
 */
using System;
using System.Configuration;

namespace DRABERIX.NFe40.Classes.CRUD
{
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

        /// <summary>
        /// AppSettingsReader.GetValue throws InvalidOperationException when a key is absent, so one
        /// missing entry makes the whole constructor fail instead of leaving that field empty.
        /// </summary>
        public WebConfigDb()
        {
            System.Configuration.AppSettingsReader reader = new System.Configuration.AppSettingsReader();
            dbTypeCfg = reader.GetValue("DbTypeCfg", typeof(string)).ConvertTo<string>();
            serverCfg = reader.GetValue("ServerCfg", typeof(string)).ConvertTo<string>();
            databaseCfg = reader.GetValue("DatabaseCfg", typeof(string)).ConvertTo<string>();
            userCfg = reader.GetValue("UserCfg", typeof(string)).ConvertTo<string>();
            passwordCfg = reader.GetValue("PasswordCfg", typeof(string)).ConvertTo<string>();
            dbTypeNfe = reader.GetValue("DbTypeNfe", typeof(string)).ConvertTo<string>();
            serverNfe = reader.GetValue("ServerNfe", typeof(string)).ConvertTo<string>();
            userNfe = reader.GetValue("UserNfe", typeof(string)).ConvertTo<string>();
            passwordNfe = reader.GetValue("PasswordNfe", typeof(string)).ConvertTo<string>();
            consultaServico = reader.GetValue("ConsultaServico", typeof(string)).ConvertTo<string>();
        }

        /// <summary>
        /// The backing fields are public and writable, so these getters return whatever a caller
        /// last assigned to them.
        /// </summary>
        public string DbTypeCfg { get { return dbTypeCfg; } }
        public string ServerCfg { get { return serverCfg; } }
        public string DatabaseCfg { get { return databaseCfg; } }
        public string UserCfg { get { return userCfg; } }
        public string PasswordCfg { get { return passwordCfg; } }
        public string DbTypeNfe { get { return dbTypeNfe; } }       
        public string ServerNfe { get { return serverNfe; } }   
        public string UserNfe { get { return userNfe; } }        
        public string PasswordNfe { get { return passwordNfe; } }        
        public string ConsultaServico { get { return consultaServico; } }


    }
}

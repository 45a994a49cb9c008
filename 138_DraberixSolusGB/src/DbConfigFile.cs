/*
 * Serializable holder for the database connection settings kept in a configuration file: company
 * id, database name, user, server, port, provider and password.
 */
using System;

namespace Draberix.Solus.GB
{
    /// <summary>
    /// Classe que representa as informações a respeito de uma configuração a ser gravada em um arquivo
    /// de configuração. Ela representa os dados falores do arquivo XML e será manipulada pela controladora.
    /// O usuário poderá fazer operações diretas com esta classe.
    /// </summary>
    [Serializable()]
    public class DbConfigFile
    {
        /// <summary>
        /// Construtor padrão requerido pela implementação da serialização.
        /// </summary>
        public DbConfigFile() { }

        /// <summary>
        /// Parameter order is user, server, database name, password, provider, not the order of the
        /// properties; IdEmpresa stays 0 and DbServerPort stays null.
        /// </summary>
        public DbConfigFile(string p1, string p2, string p3, string p4, string p5)
        {
            DbUserName = p1;
            DbServerName = p2;
            DbName = p3;
            DbPassword = p4;
            DbProvider = p5;
        }

        public int IdEmpresa { get; set; }
        public string DbName { get; set; }
        public string DbUserName { get; set; }
        public string DbServerName { get; set; }
        public string DbServerPort { get; set; }
        public string DbProvider { get; set; }
        public string DbPassword { get; set; }
    }
}

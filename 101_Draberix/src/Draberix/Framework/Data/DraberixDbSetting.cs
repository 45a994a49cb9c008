/*
 * Holds the provider name, server, user, database and password strings for a database connection.
 */
namespace Draberix.Framework.Data
{
    public class DraberixDbSetting
    {
        public string Provider { get; set; }
        public string Server { get; set; }
        public string User { get; set; }
        public string Database { get; set; }
        public string Password { get; set; }
    }
}

namespace PDV.BL.SqlLiteModels
{
    /// <summary>
    /// General till settings kept in the local cache under the key "ConfiguracaoGeral".
    /// </summary>
    public class ConfiguracaoGeral
    {
        public bool BackupDbHabilitado { get; set; }
    }
}

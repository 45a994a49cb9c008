namespace Prilalin.IntegracaoXml.Properties
{
    /// <summary>
    /// The application settings of the top-up module (held by clsData and clsRetornoCargaTabelas).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
    }
}

namespace Prilalin.IntegracaoXml.Properties
{
    // The settings of the top-up integration; its readers only create it.
    public sealed class Settings
    {
    }
}

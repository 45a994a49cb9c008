namespace Draberix.Framework.Setup
{
    /// <summary>
    /// What a setup run does: a first install, an update over an installed version, or removal.
    /// </summary>
    public enum SetupType
    {
        New,
        Update,
        Uninstall
    }
}

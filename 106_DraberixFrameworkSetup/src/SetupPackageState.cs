namespace Draberix.Framework.Setup
{
    /// <summary>
    /// A package compared with the version registered on the machine: not installed (New), or
    /// newer, older or the same as the installed one.
    /// </summary>
    public enum SetupPackageState
    {
        New,
        Newer,
        Older,
        Same
    }
}

/*
 * Lists the display states: normal, error and warning.
 */
namespace PDV.UI.Helpers.Enumerates
{
    public enum DisplayMode
    {
        Normal = 0,
        Error = 1,
        Warning = 2,
    }
}

/*
 * Root hives that a WindowsRegistry instance switches on to pick its base key.
 */
namespace Draberix.Framework.Windows.Management
{
    public enum RegistryHKEYtype : int
    {
        CLASSES_ROOT = 0,
        CURRENT_USER = 1,
        LOCAL_MACHINE = 2,
        USERS = 3,
        CURRENT_CONFIG = 4
    }
}

/*
 * Names the Windows registry root keys, aliasing HKEY_LOCAL_MACHINE to LOCAL_MACHINE.
 */
using Microsoft.Win32;

namespace Draberix.Functions
{
    public enum enmTypeKeyRegistry { CLASSES_ROOT, CURRENT_USER, LOCAL_MACHINE, USERS, CURRENT_CONFIG, HKEY_LOCAL_MACHINE = LOCAL_MACHINE }
}

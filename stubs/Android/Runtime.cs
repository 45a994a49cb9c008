// Stands in for Android.Runtime.ResourceIdManager: the aapt resource classes call it to renumber the ids of
// referenced library resources; no library resources are merged here, so the ids stay as generated.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        private static bool _updated;

        public static void UpdateIdValues()
        {
            _updated = true;
        }
    }
}

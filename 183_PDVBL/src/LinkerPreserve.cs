
namespace PDV.BL {


    /// <summary>
    /// This prevents the linker from stripping unused references
    /// </summary>
    [Preserve]
    public static class LinkerPreserve
    {

        /// <summary>
        /// Only here to reference SQLitePersistentBlobCache; running it always throws.
        /// </summary>
        static LinkerPreserve ()
        {
            throw new System.Exception (typeof (Akavache.SQLitePersistentBlobCache).FullName);
        }
    }
}

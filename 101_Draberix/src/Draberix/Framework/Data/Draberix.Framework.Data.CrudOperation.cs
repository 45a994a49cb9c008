using System;

namespace Draberix.Framework.Data
{
    /// <summary>
    /// Operation in database.
    /// </summary>
    [Serializable]
    public enum CrudOperation
    {
        /// <summary>
        /// No operations or select.
        /// </summary>
        Select = 0,
        /// <summary>
        /// insert In database.
        /// </summary>
        Insert = 1,
        /// <summary>
        /// Update In database.
        /// </summary>
        Update = 2,

        /// <summary>
        /// Delete In database.
        /// </summary>
        Delete = 3
    }
}

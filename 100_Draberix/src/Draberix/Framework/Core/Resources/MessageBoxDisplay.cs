namespace Draberix.Framework.Core.Resources
{
    #region MessageBoxDisplay
    /// <summary>
    /// Type of MessageBox to display.
    /// </summary>
    public enum MessageBoxDisplay
    {
        /// <summary>
        /// Zero, so an unset field or default(MessageBoxDisplay) means None.
        /// </summary>
        None = 0,
        Error = 1,
        Success = 2,
        Question = 3,
        Warning = 4,
        Information=5
    }
    #endregion

}

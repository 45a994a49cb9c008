/*
 * Error, Question, Warning and Information codes, valued 16 to 64 like DialogBoxImage.
 */
using Draberix.Framework.Core.Properties;

namespace Draberix.Framework.Core
{
    public enum BllType
    {
        Error = 16,
        Question = 32,
        Warning = 48,
        Information = 64
    }
}

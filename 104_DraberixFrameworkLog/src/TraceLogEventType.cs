/*
 * Five categories a logged event can be tagged with.
 */
namespace Draberix.Framework.Log
{
    public enum TraceLogEventType
    {
        Error,
        Warning,
        Failure,
        Success,
        Information
    }
}

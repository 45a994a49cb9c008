/*
 * Stages and outcomes a LoadingMessage can report, from starting through error or closing.
 */
namespace Draberix.Solus.Pdv.Application.Messages
{
    public enum MessageType
    {
        Start,
        Finish,
        Initial,
        Final,
        Loaded,
        Saving,
        StartLoading,
        StopLoading,
        Success,
        Error,
        Closing
    }
}

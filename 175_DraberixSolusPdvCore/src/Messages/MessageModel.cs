/*
 * Holds a status text and its numeric code, as built by MessageResult.ReturnMessage.
 */
namespace Draberix.Solus.Pdv.Core.Messages
{
    public class MessageModel
    {
        public string Message { get; set; }
        public int Code { get; set; }
    }
}

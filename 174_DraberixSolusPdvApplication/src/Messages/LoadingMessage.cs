/*
 * Messenger message that reports a loading step, pairing a MessageType with the Entity involved.
 */
using MvvmCross.Plugin.Messenger;

namespace Draberix.Solus.Pdv.Application.Messages
{
    public class LoadingMessage : MvxMessage
    {
        public LoadingMessage(object sender) : base(sender)
        {
        }

        public MessageType MessageType { get; set; }

        public Entity Entity { get; set; } 
    }
}

/*
 * A message for the MvvmCross messenger that carries a MessageType, some text and an optional
 * payload. The type and payload are fixed at construction, but the text can be reassigned later.
 */
using MvvmCross.Plugins.Messenger;

namespace EvriRia.Core.Messages
{
  public class AuditEventMessage : MvxMessage
    {
        public AuditEventMessage(object sender, MessageType type, string message, object messagedata = null) : base(sender)
        {
            MessageType = type;
            Message = message;
            MessageData = messagedata;
        }

        public MessageType MessageType { get; private set; }

        public string Message { get; set; }

        public object MessageData { get; private set; }
    }
}

/*
 * Holds one validation result: the item that raised it, its severity and its text, all fixed at
 * construction. ToString puts the sender's name in front, for example "Conv3 - Simple convergence
 * is not connected."
 */
using SFC.Enumerators;
using SFCEditor;

namespace SFC
{
    public class ValidatingMessage
    {
        private Item sender;
        private string message;
        private MessageType messageType;

        #region INITIALIZE
        public ValidatingMessage(Item sender, MessageType type, string message)
        {
            this.sender = sender;
            this.messageType = type;
            this.message = message;
        }
        #endregion

        #region PROPERTIES

        public MessageType MessageType
        {
            get { return this.messageType; }
        }

        public string Message
        {
            get { return this.message; }
        }

        public Item Sender
        {
            get { return this.sender; }
        }

        #endregion

        #region PUBLIC METHODS
        public override string ToString()
        {
            // Reads sender.Name, so a message built with a null sender throws here.
            return sender.Name + " - " + message;
        }

        #endregion
    }
}

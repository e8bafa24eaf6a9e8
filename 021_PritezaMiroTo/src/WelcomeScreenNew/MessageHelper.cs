/*
 * Static wrapper that sends OperationManager commands, named by signature strings, to fetch, list
 * and remove messages. GetAllMessages never returns null. A non-list result becomes an empty list,
 * and a real list is sorted newest first, with messages of equal date ordered by header
 * descending.
 */
using System.Collections.Generic;
using Priteza.CommonInternet.TransferData;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    public class MessageHelper
    {
        public static PritezaMessage GetMessage(uint id)
        {
            return OperationManager.Execute("string InternetMessage::GetMessageByID(uint)", new object[] { id }) as PritezaMessage;
        }

        public static List<PritezaMessage> GetAllMessages()
        {
            object result = OperationManager.Execute("void InternetMessage::GetAllMessages(void)", null);
            List<PritezaMessage> messages = result as List<PritezaMessage>;
            if(messages == null)
            {
                return new List<PritezaMessage>();
            }
            // Comparing y to x reverses the order. For example, two messages with the same date
            // and headers A and B end up with B first.
            messages.Sort((x, y) => 
            {
                if(x.Date == y.Date)
                {
                    return y.Header.CompareTo(x.Header);
                }
                return y.Date.CompareTo(x.Date);
            });
            return messages;
        }

        internal static void RemoveMessage(PritezaMessage message)
        {
            OperationManager.Execute("string InternetMessage::RemoveMessage(PritezaMessage)", new object[] { message });
        }
    }
}

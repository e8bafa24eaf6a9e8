/*
 * Fault detail for update item operations: an error code and a message. Both are fixed at
 * construction because their setters are private.
 */
using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model
{
    [DataContract]
    public class UpdateItemFault
    {
        public UpdateItemFault(int errorCode, string message)
        {
            ErrorCode = errorCode;
            Message = message;
        }

        [DataMember]
        public int ErrorCode { get; private set; }

        [DataMember]
        public string Message { get; private set; }
    }
}

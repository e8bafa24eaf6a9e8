/*
 * Describes a failure as a data contract: where it happened, a message, and optional exception
 * details copied from an ErrorMessageItem. Every constructor stamps Date with the local current
 * time. The richest constructor chains to the location/message one, then layers exception data, a
 * translated message and a description on top.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Framework.Aspects;
using Priteza.Framework.Diagnostics;

namespace Priteza.Web.Services.Model
{
    [DataContract]
    public class ErrorInfo
    {
        public ErrorInfo()
        {
            Date = DateTime.Now;
        }

        public ErrorInfo(string location, string message)
        {
            Date = DateTime.Now;
            Location = location;
            Message = message;
        }

        /// <summary>
        /// Runs the chained constructor first, so Location, Message and Date are already set when
        /// the exception details are applied.
        /// </summary>
        public ErrorInfo(string location, string message, ErrorMessageItem item, string translatedExceptionMessage = "", string description = "")
            : this(location, message)
        {
            Date = DateTime.Now;

            if (item != null)
            {
                var innerException = item.GetInnerException();
                ExceptionName = item.GetExceptionTypeName();
                ExceptionMessage = innerException != null ? innerException.Message : null;
                ExceptionStackTrace = item.GetStackTrace();
                ExceptionSource = item.GetExceptionSource();

                // The translated text replaces the inner exception's message rather than being
                // added to it.
                if (!string.IsNullOrEmpty(translatedExceptionMessage))
                {
                    ExceptionMessage = translatedExceptionMessage;
                }

                // Only the message of a second-level inner exception is kept, appended to the
                // stack trace below a banner line.
                if (innerException != null && innerException.InnerException != null)
                {
                    ExceptionStackTrace += "\n\r************************ Inner Exception ********************** \n\r" + innerException.InnerException.Message;
                }
            }

            // Runs last, so the description is prepended to whatever message is left. For example,
            // "Upload failed" with "Timeout" gives "Upload failed\n  Timeout". With a null item,
            // the result is the description followed by the newline and spaces.
            if (!string.IsNullOrEmpty(description))
            {
                ExceptionMessage = description + "\n  " + ExceptionMessage;
            }
        }

        [DataMember]
        public string Location { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string ExceptionName { get; set; }

        [DataMember]
        public string ExceptionMessage { get; set; }

        [DataMember]
        public string ExceptionStackTrace { get; set; }

        [DataMember]
        public string ExceptionSource { get; set; }

        [DataMember]
        public string AdditionalData { get; set; }

        [DataMember]
        [IgnoreAspect]
        public DateTime Date { get; set; }
    }
}

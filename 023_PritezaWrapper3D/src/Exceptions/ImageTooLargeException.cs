/*
 * Declares an exception deriving from ApplicationException that adds no members; its four
 * constructors only pass a message, an inner exception or serialization data on to the base class.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Wrapper3D.Exceptions
{
	public class ImageTooLargeException : ApplicationException
	{
		public ImageTooLargeException()
		{
		}

		public ImageTooLargeException(string message) : base(message)
		{
		}

		public ImageTooLargeException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected ImageTooLargeException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}

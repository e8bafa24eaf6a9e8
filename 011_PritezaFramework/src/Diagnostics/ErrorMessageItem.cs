using System;
using System.Diagnostics;

namespace Priteza.Framework.Diagnostics
{
	/// <summary>
	/// What ErrorManager reports besides the message: the exception that occurred, or the stack
	/// trace of the place that reported, or neither.
	/// </summary>
	public class ErrorMessageItem
	{
		public ErrorMessageItem()
		{
		}

		public ErrorMessageItem(StackTrace stackTrace)
		{
			StackTrace = stackTrace;
		}

		public ErrorMessageItem(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception { get; private set; }

		public StackTrace StackTrace { get; private set; }

		/// <summary>
		/// The exception held by the item; null when it was made from a stack trace.
		/// </summary>
		public Exception GetInnerException()
		{
			return Exception;
		}

		public string GetExceptionTypeName()
		{
			return Exception == null ? null : Exception.GetType().FullName;
		}

		/// <summary>
		/// The exception's stack trace, or the reported stack trace when there is no exception.
		/// </summary>
		public string GetStackTrace()
		{
			if (Exception != null)
				return Exception.StackTrace;
			return StackTrace == null ? null : StackTrace.ToString();
		}

		public string GetExceptionSource()
		{
			return Exception == null ? null : Exception.Source;
		}
	}
}

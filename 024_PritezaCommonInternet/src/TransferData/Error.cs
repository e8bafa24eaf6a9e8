using System;

namespace Priteza.CommonInternet.TransferData
{
	/// <summary>
	/// An error report sent to the error-report service: where it happened, what was said and the
	/// exception behind it.
	/// </summary>
	[Serializable()]
	public class Error
	{
		public Error()
		{
			Date = DateTime.Now;
		}

		public Error(string location, string message, Exception exception)
			: this()
		{
			Location = location;
			Message = message;
			if (exception != null)
			{
				ExceptionName = exception.GetType().FullName;
				ExceptionMessage = exception.Message;
				ExceptionStackTrace = exception.StackTrace;
				ExceptionSource = exception.Source;
			}
		}

		public string Location { get; set; }

		public string Message { get; set; }

		public string ExceptionName { get; set; }

		public string ExceptionMessage { get; set; }

		public string ExceptionStackTrace { get; set; }

		public string ExceptionSource { get; set; }

		public DateTime Date { get; set; }
	}
}

/*
 * Reports an unhandled error through Priteza360Helper and raises SuccessReport only when the
 * report returns true; failed reports raise nothing.
 */
using System;
using Priteza.Framework.Diagnostics;

namespace Priteza.MiroTo.OnlineServices
{
	public class UnhandledExceptionReporter : IUnhandledExceptionReporter
	{
		public event EventHandler SuccessReport;

		public void ReportEmergencyError(DateTime date, string message)
		{
			var result = Priteza360Helper.ReportUnhandledError(date, message);
			if (result)
			{
				if (SuccessReport != null)
				{
					SuccessReport(this, new EventArgs());
				}
			}
		}
	}
}

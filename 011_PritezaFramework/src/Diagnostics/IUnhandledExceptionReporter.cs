using System;

namespace Priteza.Framework.Diagnostics
{
	/// <summary>
	/// Interface IUnhandledExceptionReporter definuje funkce a eventy pro vytvoreni eventu pro odeslani reportu neocekavane chyby.
	/// </summary>
	public interface IUnhandledExceptionReporter
	{
		/// <summary>
		/// Event SuccessReport se vola v pripade uspesneho odeslani reportu neocekavane chyby.
		/// </summary>
		event EventHandler SuccessReport;

		/// <summary>
		/// Funkce ReportEmergencyError vytvori zpravu programu o neocekavane chybe.
		/// </summary>
		/// <param name="date">Date of emergency error happened.</param>
		/// <param name="message">Emergency error information message.</param>
		void ReportEmergencyError(DateTime date, string message);
	}
}

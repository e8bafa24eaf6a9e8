namespace Priteza.Framework.Diagnostics
{
	/// <summary>
	/// Interface IErrorUploadService definuje funkce a eventy pro vytvoreni eventu pro odeslani reportu chyby.
	/// </summary>
	public interface IErrorUploadService
	{
		/// <summary>
		/// Funkce ReportError vytvori event, ktery odesle report chyby.
		/// </summary>
		/// <param name="errorInfo">Info o odesilane chybe.</param>
		/// <returns>True, pokud se podari event odeslat, jinak false.</returns>
		bool ReportError(object errorInfo);
	}
}

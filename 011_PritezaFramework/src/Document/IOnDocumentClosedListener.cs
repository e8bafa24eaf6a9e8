namespace Priteza.Framework.Document
{
	/// <summary>
	/// Interface pro komponenty implementujici Listener Pattern.
	/// Trida dcoumentu po uzavreni (tj. konci aplikace) upozorni implementujici komponenty na udalost.
	/// </summary>
	public interface IOnDocumentClosedListener
	{
		/// <summary>
		/// Called when document is closed.
		/// </summary>
		void OnDocumentClosed();
	}
}

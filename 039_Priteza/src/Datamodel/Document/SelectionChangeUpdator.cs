/*
 * Works as a dirty flag with an event: Invalidate marks a pending change, and FireChange raises
 * Change once and clears the mark. Any number of invalidations between two FireChange calls
 * therefore produce one event.
 */
namespace Priteza.Datamodel.Document
{
	public class SelectionChangeUpdator
	{
		public SelectionChangeUpdator(bool initialStateChanged)
		{
			m_hasChanges = initialStateChanged;
		}

		/// <summary>
		/// Starts dirty, so the first FireChange raises Change even if Invalidate was never called.
		/// </summary>
		public SelectionChangeUpdator() : this(true)
		{
		}
		
		/// <summary>
		/// The flag is static, so setting it stops Invalidate on every updator at once. FireChange
		/// is not affected, so marks set before blocking still fire.
		/// </summary>
		public static bool Blocked
		{
			get { return s_blocked; }
			set { s_blocked = value; }
		}

		public void Invalidate()
		{
			if (!s_blocked)
				m_hasChanges = true;
		}

		/// <summary>
		/// Returns true whenever a mark was pending, even with no handler attached, and Updator
		/// relies on that result to cascade. The mark is cleared after the handler runs, so an
		/// Invalidate made by the handler on this same updator is dropped.
		/// </summary>
		public bool FireChange()
		{
			if (m_hasChanges)
			{
				if (Change != null)
                    Change();
				m_hasChanges = false;
				return true;
			}
			return false;
		}

		public event SelChangeHandler Change;

		private bool m_hasChanges;
		private static bool s_blocked;
	}
}

namespace Toolbars
{
	using System.Collections;
	using Priteza.Datamodel.Architect.RoofDormers;
	using Priteza.Framework.Skin.Controls;

	/// <summary>
	/// Provides access to the collection of toolbars appropriate 
	/// for a give dormer window type
	/// </summary>
	public class DoubleLevelToolBarFactory
	{
		private DoubleLevelToolBarFactory()
		{
		}

		/// <summary>
		/// Returns a collection of all available dormer toolbars
		/// </summary>
		public static ArrayList GetAllToolBars()
		{
			// Each call returns a new list, but the list always holds the one shared toolbar
			// instance.
			return new ArrayList(new ArrayList() { m_doubleLevelToolbarUpDown });
		}

		/// <summary>
		/// Returns a toolbar appropriate for given 
		/// object controlled by the toolbar
		/// </summary>
		public static AdvancedToolBar GetToolBarFor(RoofDormerConstructor  constructor)
		{
			// Only DoubleLevelConstructor gets a toolbar. Any other constructor type, including
			// null, gets null.
			if ((constructor as DoubleLevelConstructor) != null)
				return m_doubleLevelToolbarUpDown;
			return null;
		}

		/// <summary>
		/// The single toolbar is created when the class is first used and shared by every caller.
		/// </summary>
		private static DoubleLevelToolBar m_doubleLevelToolbarUpDown = new DoubleLevelToolBar();
	}
}

/*
 * Declares more designer-made controls of the browser form: the main tab control, the object list,
 * the favorites tree with its group panel, the database navigator, five database menu items and
 * two buttons. InitializeComponent creates, lays out and wires them.
 */
namespace SanitaryBrowser {
	using System.Windows.Forms;
	using Priteza.Framework.Skin.Controls;

	partial class SanitaryBrowserForm
	{

		#region "Navigator controls"
		internal AdvancedTabControl mainTabs;
		private SanitaryBrowserControl objectListView;
		private SanitaryBrandTreeView favoritesTreeView;
		private AdvancedPanel panelFavoriteGroup;

		internal DatabaseNavigationControl databaseNavigator;

		#endregion

		#region std

		private ToolStripMenuItem menuItemUninstallDatabase;
		private ToolStripMenuItem menuItemGetLatestVersion;
		private ToolStripMenuItem menuItemPictureGenerator;
		private ToolStripMenuItem menuItemPrintQrCodeDb;
		private ToolStripMenuItem menuItemCreateDatabaseSingleSetup;
		private AdvancedButton buttonCopySaniWithoutVariations;
		private AdvancedButton buttonCloseObjectBrowser;
		#endregion
	}
}

/*
 * Supplies the settings the framework selection dialog needs to show door handle images: the
 * handles folder, the jpg extension, a 130 by 143 thumbnail size, a folder label and "Default" as
 * the first entry.
 */
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Framework.Forms;
using Priteza.Framework.Util;
using Priteza.LevelEditor;

namespace HandleLibrary
{
	public class HandleSelectionDialog : Priteza.Framework.Forms.SelectionDialog
	{
		private System.ComponentModel.Container components = null;

		public HandleSelectionDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// SelectHandleDialog
			// 
			this.Name = "SelectHandleDialog";
			this.Text = "Handles Library";
		}
		#endregion

		protected override string GetPath()
		{
			return Get.PritezaSettings.HandlesPath;
		}
		protected override string GetFileExtension()
		{
			return "jpg";
		}
		protected override Size GetListImageSize()
		{
			return new Size(130,143);
		}
		protected override string TranslateFileName(string str)
		{
			// Only the exact folder name "\DoorHandles" is replaced, by its localized label; any
			// other name is shown as it stands.
			if (str == @"\DoorHandles")
			{
				return LevelStrings.DOOR_HANDLES_FOLDER;
			}
			return str;
		}
		protected override string GetFirstItemName()
		{
			return "Default";
		}
	}
}

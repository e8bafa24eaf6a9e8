/*
 * Shape-library selection dialog whose overrides supply the base SelectionDialog with the folder,
 * the jpg extension, the thumbnail size and the default entry for one shape kind. ShapeKind sets
 * the caption and the folder. GetPath throws unless ShapeKind is Platband, Window or Profile.
 * After a choice is made, GetSelectedFilePath joins that folder with the chosen file name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using static Priteza.Framework.Get;
using Priteza.Framework.Forms;
using Priteza.LevelEditor;

namespace ApertureControls
{
	public class DataSource : SelectionDialog
	{
		private ViewMode2 _dialogType;
		private IContainer components = null;

		public DataSource () : base()
		{
			this.InitializeComponent();
		}

		public ViewMode2 ShapeKind
		{
			get
			{
				return _dialogType;
			}
			set
			{
				_dialogType = value;
				switch (this.ShapeKind)
				{
				case ViewMode2.Platband :
					this.Text = LevelStrings.PLATBAND_SHAPES_LIBRARY;
					break;

				case ViewMode2.Window:
					this.Text = LevelStrings.WINDOW_SHAPES_LIBRARY;
					break;

				case ViewMode2.Profile:
					this.Text = LevelStrings.PROFILE_SHAPES_LIBRARY;
					break;
				}
			}
		}

		protected override string GetPath ()
		{
			switch (ShapeKind)
			{
			case ViewMode2.Platband:
				return PritezaSettings.PlatbandShapesPath;
			case ViewMode2.Window:
				return PritezaSettings.DoorWindowShapesPath;
			case ViewMode2.Profile:
				return PritezaSettings.ProfileShapesPath;
			default:
				throw new System.NotImplementedException();
			}

		}

		protected override string GetFileExtension ()
		{
			return "jpg";
		}

		protected override System.Drawing.Size GetListImageSize ()
		{
			// Profile thumbnails are portrait, 100 wide by 150 high; every other kind is
			// landscape, 150 by 100.
			if (this.ShapeKind != ViewMode2.Profile)
			{
				return  new Size(150, 100);
			}
			return new Size(100, 150);
		}

		protected override string TranslateFileName (string str)
		{
			// Only the exact name "\\Default" gets a label, the localized default; any other name
			// maps to an empty string.
			if (str == "\\Default")
			{
				return LevelStrings.DEFAULT;
			}
			return string.Empty;
		}

		protected override string GetFirstItemName ()
		{
			return "Default";
		}

		public string GetSelectedFilePath ()
		{
			string fileName = this.GetResultFileName();
			if (!string.IsNullOrEmpty(fileName))
			{
				// The folder and name are joined by plain concatenation with no separator added; a
				// null or empty result name gives an empty string instead.
				return GetPath() + fileName;
			}
			return string.Empty;
		}

		#region Windows Form Designer generated code
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}

using System;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.MiroTo.ProjectBrowser;

namespace DralaVanLibrary.Commands.MenuToolsCommand
{
	/// <summary>
	/// The environment list's "Import new HDR or picture": the picture, the name of the new environment, its type as the
	/// sky manager imports it ("Spherical" around the whole scene, "Partial" seen through a window) and, for a partial
	/// one, the window of the current level it is turned to (none: it is not turned).
	/// </summary>
	public class ImportEnvironmentDlg : StandardDialog
	{
		private const string Spherical = "Spherical";
		private const string Partial = "Partial";

		private AdvancedLabel m_labelFile;
		private AdvancedTextBox m_textBoxFile;
		private AdvancedButton m_buttonBrowse;
		private AdvancedLabel m_labelName;
		private AdvancedTextBox m_textBoxName;
		private AdvancedLabel m_labelType;
		private ComboBox m_comboBoxType;
		private AdvancedLabel m_labelWindow;
		private ComboBox m_comboBoxWindow;

		public ImportEnvironmentDlg()
		{
			InitializeComponent();
		}

		/// <summary>The apertures offered as the window of a partial environment.</summary>
		public ApertureCollection Apertures
		{
			set
			{
				m_comboBoxWindow.Items.Clear();
				m_comboBoxWindow.Items.Add(FrameworkStrings.NONE);
				if (value != null)
				{
					foreach (Aperture aperture in value)
					{
						m_comboBoxWindow.Items.Add(new WindowItem(aperture));
					}
				}
				m_comboBoxWindow.SelectedIndex = 0;
			}
		}

		public string SkyFile
		{
			get { return m_textBoxFile.Text; }
			set { m_textBoxFile.Text = value; }
		}

		public string SkyName
		{
			get { return m_textBoxName.Text.Trim(); }
			set { m_textBoxName.Text = value; }
		}

		public string SkyType
		{
			get { return (string)m_comboBoxType.SelectedItem; }
		}

		/// <summary>The chosen window of a partial environment; null for none or a spherical environment.</summary>
		public Aperture BaseAperture
		{
			get { return SkyType == Partial ? (m_comboBoxWindow.SelectedItem as WindowItem)?.Aperture : null; }
		}

		/// <summary>
		/// The picture must exist, and the name must make a new folder among the user's environments.
		/// </summary>
		protected override bool CheckValidInputDataEx()
		{
			if (!File.Exists(SkyFile))
			{
				PritezaMessageBox.Show(SkyFile + " " + FrameworkStrings.NOT_FOUND, PritezaMessageBoxTypes.ERROR);
				return false;
			}
			if (!TextValidator.IsValidFolderName(SkyName, throwException: false))
			{
				PritezaMessageBox.Show(FrameworkStrings.INPT_STRING_IS_NOT_IN_CORRECT_FORMAT, PritezaMessageBoxTypes.ERROR);
				return false;
			}
			if (Directory.Exists(Path.Combine(Priteza.Framework.Util.SkyManager.GetPathToEnvironmentsInUserDataFolder(), SkyName)))
			{
				PritezaMessageBox.Show(FrameworkStrings.FOLDER_WITH_SUCH_NAME_ALREADY_EXISTS, PritezaMessageBoxTypes.ERROR);
				return false;
			}
			return true;
		}

		private void OnBrowseClick(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "HDR, EXR, JPEG|*.hdr;*.exr;*.jpg;*.jpeg";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					SkyFile = dialog.FileName;
					// The file's name is offered as the environment's name.
					if (string.IsNullOrEmpty(SkyName))
					{
						SkyName = Path.GetFileNameWithoutExtension(dialog.FileName);
					}
				}
			}
		}

		private void OnTypeChanged(object sender, EventArgs e)
		{
			m_comboBoxWindow.Enabled = SkyType == Partial;
		}

		private void InitializeComponent()
		{
			m_labelFile = new AdvancedLabel { Location = new System.Drawing.Point(20, 20), Size = new System.Drawing.Size(400, 13), Text = FrameworkStrings.IMPORT_NEW_HDR_OR_PICTURE };
			m_textBoxFile = new AdvancedTextBox { Location = new System.Drawing.Point(20, 38), Size = new System.Drawing.Size(400, 20), Name = "m_textBoxFile" };
			m_buttonBrowse = new AdvancedButton { Location = new System.Drawing.Point(426, 36), Size = new System.Drawing.Size(30, 24), Text = "...", Name = "m_buttonBrowse" };
			m_buttonBrowse.Click += OnBrowseClick;
			m_labelName = new AdvancedLabel { Location = new System.Drawing.Point(20, 70), Size = new System.Drawing.Size(400, 13), Text = FrameworkStrings.NAME };
			m_textBoxName = new AdvancedTextBox { Location = new System.Drawing.Point(20, 88), Size = new System.Drawing.Size(400, 20), Name = "m_textBoxName" };
			m_labelType = new AdvancedLabel { Location = new System.Drawing.Point(20, 120), Size = new System.Drawing.Size(400, 13), Text = FrameworkStrings.TYPE };
			m_comboBoxType = new ComboBox { Location = new System.Drawing.Point(20, 138), Size = new System.Drawing.Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, Name = "m_comboBoxType" };
			m_comboBoxType.Items.AddRange(new object[] { Spherical, Partial });
			m_comboBoxType.SelectedIndexChanged += OnTypeChanged;
			m_labelWindow = new AdvancedLabel { Location = new System.Drawing.Point(20, 170), Size = new System.Drawing.Size(400, 13), Text = FrameworkStrings.WINDOW };
			m_comboBoxWindow = new ComboBox { Location = new System.Drawing.Point(20, 188), Size = new System.Drawing.Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, Name = "m_comboBoxWindow" };
			Apertures = null;
			m_comboBoxType.SelectedIndex = 0;
			ClientSize = new System.Drawing.Size(480, 320);
			Controls.AddRange(new Control[] { m_labelFile, m_textBoxFile, m_buttonBrowse, m_labelName, m_textBoxName, m_labelType, m_comboBoxType, m_labelWindow, m_comboBoxWindow });
			Name = "ImportEnvironmentDlg";
			Text = FrameworkStrings.IMPORT_NEW_HDR_OR_PICTURE;
		}

		/// <summary>An aperture in the window list, under its name.</summary>
		private class WindowItem
		{
			public WindowItem(Aperture aperture)
			{
				Aperture = aperture;
			}

			public Aperture Aperture { get; }

			public override string ToString()
			{
				return string.IsNullOrEmpty(Aperture.Name) ? FrameworkStrings.WINDOW : Aperture.Name;
			}
		}
	}
}

/*
 * Edits the handles of a standard aperture, which are kept in one of two places. A window aperture
 * keeps its handle state in its own properties: an enabled flag, a texture file and a side or
 * bottom position. A door aperture keeps it in its DoorHandle elements. Reset reads the model into
 * the checkbox, the orientation buttons and the two preview picture boxes. The click handlers
 * write the user's choice back, refresh the previews and call NotifyPropertiesChanged. For doors,
 * each write goes to every handle, while each read and preview uses only the first handle. Type
 * and material are picked in dialogs that call back into the Selected handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Framework.Skin.Controls;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;
using Priteza.Framework.Document;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Framework.Materials;
using Priteza.Framework.UI;
using Priteza.LevelEditor;

namespace ApertureEditor
{
	public class HandleControl : ApertureControlBase<StandardAperture>
	{
		protected override void ApplyTranslations()
		{
			this.m_checkBoxHandlesEnabled.Text = Priteza.LevelEditor.LevelStrings.ENABLE;
			this.m_labelMaterial.Text = Priteza.LevelEditor.LevelStrings.MATERIAL;
			this.m_labelType.Text = Priteza.LevelEditor.LevelStrings.HANDLE_CONTROL_TYPE_OF_THE_HANDLE;
			this.m_labelOrientation.Text = Priteza.LevelEditor.LevelStrings.HANDLE_CONTROL_ORIENTATION;
			this.m_buttonSide.Text = Priteza.LevelEditor.LevelStrings.HANDLE_CONTROL_SIDE_ORIENTATION;
			this.m_buttonBottom.Text = Priteza.LevelEditor.LevelStrings.HANDLE_CONTROL_BOTTOM_ORIENTATION;
		}

		/// <summary>
		/// This is null when the aperture is not a DoorAperture, and each read calls
		/// GetElementsOfType again.
		/// </summary>
		private List<DoorHandle> DoorHandles => (this.Aperture as DoorAperture)?.GetElementsOfType<DoorHandle>();

		public override void Reset()
		{
			// UpdatingControls stays true for the whole refresh, and the finally clears it on each
			// early return too.
			try
			{
				this.UpdatingControls = true;
				// Without an inner frame, the handle settings show as unchecked and every editor
				// control is disabled. The method then returns before reading any handle data.
				if (!this.Aperture.InnerFrameEnable)
				{
					this.m_checkBoxHandlesEnabled.Checked = false;
					this.m_panelOrientation.Enabled = false;
					this.m_checkBoxHandlesEnabled.Enabled = false;
					this.m_labelType.Enabled = false;
					this.m_labelMaterial.Enabled = false;
					this.m_pictureBoxType.Enabled = false;
					this.m_pictureBoxMaterial.Enabled = false;
					this.m_labelOrientation.Enabled = false;
					return;
				}
				else
				{
					// Only direct children are re-enabled here. The orientation buttons and label
					// sit inside m_panelOrientation, whose state UpdateOrientationPanel sets at
					// the end.
					foreach (Control control in this.Controls)
					{
						control.Enabled = true;
					}
				}

				// Windows have no handle type image, so the type picture box is cleared and
				// disabled.
				if (this.Aperture is WindowAperture)
				{
					WindowAperture windowAperture = this.Aperture as WindowAperture;
					this.m_checkBoxHandlesEnabled.Checked = windowAperture.WindowHandleEnabled;
					this.m_buttonSide.Checked = (windowAperture.HandlePosition == WindowHandlePositions.Side);
					this.m_buttonBottom.Checked = (windowAperture.HandlePosition == WindowHandlePositions.Bottom);
					this.UpdateWindowHandleMaterialImage(windowAperture);
					this.m_pictureBoxType.Image = null;
					this.m_pictureBoxType.Enabled = false;
				}
				else
				{
					List<DoorHandle> handles;
					// When the aperture has no handle elements or is not a door, the controls keep
					// their current values and UpdateOrientationPanel is skipped.
					if ((handles = this.DoorHandles) == null || handles.Count == 0)
						return;

					DoorHandle doorHandle = handles[0];
					this.m_checkBoxHandlesEnabled.Checked = doorHandle.Enabled;
					HandleOrientation handleOrientation = doorHandle.HandleOrientation;
					this.m_buttonBottom.Checked = handleOrientation == HandleOrientation.Bottom;
					this.m_buttonSide.Checked = handleOrientation == HandleOrientation.Side;
					this.UpdateHandleMaterialImage(doorHandle);
					this.UpdateHandleTypeImage(doorHandle);
					this.m_pictureBoxType.Enabled = true;
				}
				this.UpdateOrientationPanel();
			}
			finally
			{
				this.UpdatingControls = false;
			}
		}

		private void UpdateWindowHandleMaterialImage(WindowAperture windowAperture)
		{
			// A Material is built from the window's HandlesTexture only to get a preview. When no
			// image comes back, the not-available image is shown.
			this.m_pictureBoxMaterial.Image = TextureImageManager.GetTextureImage(new Material(TextureSourceFactory.Application(windowAperture.HandlesTexture))) ??
			                 TextureImageManager.NAImage;
		}

		private void UpdateHandleTypeImage(DoorHandle handle)
		{
			// The type image is loaded from the handle's file name and scaled to the picture box
			// size.
			this.m_pictureBoxType.Image = ImageUtil.FitImageToScale(global::ApertureMaterialTools.ImageLoader.LoadDoorHandleImage(handle.HandleFileName), this.m_pictureBoxType.Size);
		}

		private void UpdateHandleMaterialImage(DoorHandle handle)
		{
			if (handle.Material == null)
			{
				this.m_pictureBoxMaterial.Image = TextureImageManager.NAImage;
			}
			else
			{
				this.m_pictureBoxMaterial.Image = global::ApertureMaterialTools.ApertureMaterialHelper.GetMaterialPreviewImage(handle.Material, this.m_pictureBoxMaterial.Size);
			}
		}

		private void UpdateOrientationPanel()
		{
			// Orientation is offered only for apertures that are none of these types, every IDoor
			// included, and even then only while the enabled checkbox is checked.
			bool canChooseOrientation = !(this.Aperture is IDoor) && !(this.Aperture is TopRoundedWindow) &&
			            !(this.Aperture is TopRoundedDoubleWindow) && !(this.Aperture is TopRoundedWindowEx) &&
			            !(this.Aperture is TriangularWindow) && !(this.Aperture is SemicircleWindow) &&
			            !(this.Aperture is DoubleWindow);
			if (canChooseOrientation)
			{
				this.m_panelOrientation.Enabled = (canChooseOrientation && this.m_checkBoxHandlesEnabled.Checked);
				this.m_labelOrientation.Enabled = this.m_panelOrientation.Enabled;
			}
			else
			{
				this.m_panelOrientation.Enabled = false;
				this.m_labelOrientation.Enabled = false;
			}
		}

		private void OnEnabledClick(object sender, EventArgs e)
		{
			// A window stores a single flag, while for a door every handle element gets the new
			// state. Any other aperture changes nothing in the model.
			WindowAperture windowAperture = this.Aperture as WindowAperture;
			if (windowAperture != null)
			{
				windowAperture.WindowHandleEnabled = this.m_checkBoxHandlesEnabled.Checked;
			}
			else
			{
				List<DoorHandle> handles = this.DoorHandles;
				if (handles != null)
				{
					foreach (DoorHandle doorHandle in handles)
					{
						doorHandle.SetEnabled(this.m_checkBoxHandlesEnabled.Checked, true);
					}
				}
			}

			this.UpdateEnabledStates();
			this.NotifyPropertiesChanged();
		}

		private void UpdateEnabledStates()
		{
			// The type and material controls follow the checkbox. Each line sets the picture box
			// first and then copies that value to its label.
			this.m_labelType.Enabled = (this.m_pictureBoxType.Enabled = this.m_checkBoxHandlesEnabled.Checked);
			this.m_labelMaterial.Enabled = (this.m_pictureBoxMaterial.Enabled = this.m_checkBoxHandlesEnabled.Checked);
			this.UpdateOrientationPanel();
		}

		private void OnHandleTypeClick(object sender, EventArgs e)
		{
			// Window handles have no selectable type, so the handle registry dialog opens only for
			// other apertures, with OnHandleTypeSelected as its callback.
			if (!(this.Aperture is WindowAperture))
			{
				App.Apertures.ViewInstances.BrushRegistryInstance.ShowDialog(new EventHandler(this.OnHandleTypeSelected));
			}
		}

		private void OnHandleTypeSelected(object sender, EventArgs e)
		{
			string resultFileName = App.Apertures.ViewInstances.BrushRegistryInstance.GetResultFileName();
			if (!string.IsNullOrEmpty(resultFileName))
			{
				// The picked name's last three characters are replaced by wrl, so both the
				// imported model and the stored name point at a 3D file in the same folder as the
				// picked image. For example, picking lever.png imports HandlesPath plus lever.wrl
				// and stores lever.wrl.
				string filename = PritezaSettings.HandlesPath + resultFileName;
				string importPath = filename.Substring(0, filename.Length - 3) + "wrl";
				string fileName = resultFileName.Substring(0, resultFileName.Length - 3) + "wrl";
				if (!string.IsNullOrEmpty(fileName))
				{
					if (this.Aperture is WindowAperture)
					{
						this.m_pictureBoxType.Image = null;
					}
					else
					{
						// When the import yields no object, each handle still gets the new file
						// name but keeps its previous HandleObject.
						Object3D object3D = HandleControl.ImportVrmlObject(importPath);
						List<DoorHandle> handles = this.DoorHandles;
						foreach (DoorHandle doorHandle in handles)
						{
							doorHandle.HandleFileName = fileName;
							if (object3D != null)
							{
								doorHandle.HandleObject = object3D;
							}
						}

						// This preview from the picked file is replaced straight away by the image
						// loaded for the first handle, when the door has one.
						this.m_pictureBoxType.Image = ImageUtil.FitImageToScale(new Bitmap(filename), this.m_pictureBoxType.Size);
						if (handles.Count > 0)
							this.UpdateHandleTypeImage(handles[0]);
					}

					this.NotifyPropertiesChanged();
				}
			}
		}

		private static Object3D ImportVrmlObject(string fileName)
		{
			Object3D result;
			if (OperationManager.Exist("Object3D ImportVRMLObject(string fileName)"))
			{
				result = (OperationManager.Execute("Object3D ImportVRMLObject(string fileName)", new object[] { fileName }) as Object3D);
			}
			else
			{
				result = null;
			}

			return result;
		}

		private void OnMaterialClick(object sender, EventArgs e)
		{
			// The browser receives the window's texture file, or the first door handle's material
			// texture, or null when there is none, together with the metal category.
			string changeTextureFile = (this.Aperture is WindowAperture) ? (this.Aperture as WindowAperture).HandlesTexture : (this.DoorHandles?.Count > 0 ? this.DoorHandles[0].Material?.TextureFileName : null);
			MaterialLibraryBrowser.ShowDialog(new EventHandler(this.OnMaterialSelected), changeTextureFile,
				MaterialTypeManager.Instance.GetMetalCategory());
		}

		private void OnMaterialSelected(object sender, EventArgs e)
		{
			// Windows take only a texture file name from the browser. Door handles take the whole
			// chosen Material, and every handle is given it.
			if (this.Aperture is WindowAperture)
			{
				string resultTextureFileName = MaterialLibraryBrowser.GetResultTextureFileName();
				if (!string.IsNullOrEmpty(resultTextureFileName))
				{
					WindowAperture windowAperture = this.Aperture as WindowAperture;
					windowAperture.HandlesTexture = resultTextureFileName;
					this.UpdateWindowHandleMaterialImage(windowAperture);
				}
			}
			else
			{
				Material resultRegionMaterial = MaterialLibraryBrowser.GetResultRegionMaterial();
				bool nothingPicked = resultRegionMaterial == null;
				if (!nothingPicked)
				{
					List<DoorHandle> handles = this.DoorHandles;
					foreach (DoorHandle doorHandle in handles)
					{
						doorHandle.Material = resultRegionMaterial;
					}
					if (handles.Count > 0)
						this.UpdateHandleMaterialImage(handles[0]);
				}
			}

			this.NotifyPropertiesChanged();
		}

		private void OnOrientationClick(object sender, EventArgs e)
		{
			// Both buttons have AutoCheck off, so these two lines keep exactly one of them
			// checked: the one that was clicked.
			this.m_buttonSide.Checked = (sender == this.m_buttonSide);
			this.m_buttonBottom.Checked = (sender == this.m_buttonBottom);
			if (this.Aperture is WindowAperture)
			{
				// A window stores one HandlePosition, while for a door every handle element gets
				// the matching HandleOrientation.
				this.Aperture.HandlePosition = ((!this.m_buttonSide.Checked) ? WindowHandlePositions.Bottom : WindowHandlePositions.Side);
			}
			else
			{
				foreach (DoorHandle doorHandle in this.DoorHandles)
				{
					doorHandle.HandleOrientation = (this.m_buttonSide.Checked ? HandleOrientation.Side : HandleOrientation.Bottom);
				}
			}
			this.NotifyPropertiesChanged();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			// Removing the handler from the global SkinThemeChanged event stops the skin manager
			// from keeping this control reachable and calling ApplySkin after disposal.
			if (disposing)
				Priteza.Framework.Get.SkinManager.SkinThemeChanged -= new EventHandler(this.OnSkinThemeChanged);
			base.Dispose(disposing);
		}

		public HandleControl(StandardAperture aperture) : base(aperture)
		{
			// ApplySkin must run after InitializeComponent, because it sets cursors and icons on
			// the controls created there, replacing the Hand cursors and null icons the designer
			// assigned.
			this.InitializeComponent();
			this.ApplySkin();
			Priteza.Framework.Get.SkinManager.SkinThemeChanged += new EventHandler(this.OnSkinThemeChanged);
		}

		private void OnSkinThemeChanged(object sender, EventArgs e)
		{
			this.ApplySkin();
		}

		private void ApplySkin()
		{
			this.m_pictureBoxMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
			this.m_pictureBoxType.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
			this.m_buttonSide.Icon = Priteza.Framework.Get.SkinManager.GetIconById("LevelEditor\\HandleSide.ico", 32);
			this.m_buttonBottom.Icon = Priteza.Framework.Get.SkinManager.GetIconById("LevelEditor\\HandleBottom.ico", 32);
		}

		private void InitializeComponent()
		{
			this.m_checkBoxHandlesEnabled = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			this.m_labelMaterial = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_pictureBoxMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
			this.m_buttonSide = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonBottom = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_labelOrientation = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_pictureBoxType = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
			this.m_labelType = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_panelOrientation = new System.Windows.Forms.Panel();


			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxType)).BeginInit();
			this.m_panelOrientation.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_checkBoxHandlesEnabled
			// 
			this.m_checkBoxHandlesEnabled.AutoSize = true;
			this.m_checkBoxHandlesEnabled.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxHandlesEnabled.Checked = true;
			this.m_checkBoxHandlesEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxHandlesEnabled.Location = new System.Drawing.Point(18, 17);
			this.m_checkBoxHandlesEnabled.Name = "m_checkBoxHandlesEnabled";
			this.m_checkBoxHandlesEnabled.Size = new System.Drawing.Size(65, 17);
			this.m_checkBoxHandlesEnabled.TabIndex = 25;
			this.m_checkBoxHandlesEnabled.Text = "Enabled";
			this.m_checkBoxHandlesEnabled.UseVisualStyleBackColor = false;
			this.m_checkBoxHandlesEnabled.Click += new System.EventHandler(this.OnEnabledClick);
			// 
			// m_labelMaterial
			// 
			this.m_labelMaterial.Location = new System.Drawing.Point(39, 152);
			this.m_labelMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
			this.m_labelMaterial.Name = "m_labelMaterial";
			this.m_labelMaterial.Size = new System.Drawing.Size(128, 101);
			this.m_labelMaterial.TabIndex = 23;
			this.m_labelMaterial.Text = "Material";
			this.m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// m_pictureBoxMaterial
			// 
			this.m_pictureBoxMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_pictureBoxMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_pictureBoxMaterial.Location = new System.Drawing.Point(173, 153);
			this.m_pictureBoxMaterial.MaximumSize = new System.Drawing.Size(1000, 200);
			this.m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
			this.m_pictureBoxMaterial.ShowDialogIndicator = false;
			this.m_pictureBoxMaterial.ShowSettingsIndicator = false;
			this.m_pictureBoxMaterial.Size = new System.Drawing.Size(100, 100);
			this.m_pictureBoxMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.m_pictureBoxMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.LightGlass;
			this.m_pictureBoxMaterial.TabIndex = 24;
			this.m_pictureBoxMaterial.TabStop = false;
			this.m_pictureBoxMaterial.Click += new System.EventHandler(this.OnMaterialClick);
			// 
			// m_buttonSide
			// 
			this.m_buttonSide.AdvancedMode = false;
			this.m_buttonSide.AutoCheck = false;
			this.m_buttonSide.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonSide.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonSide.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Empty;
			this.m_buttonSide.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Empty;
			this.m_buttonSide.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonSide.Checked = false;
			this.m_buttonSide.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonSide.Description = "";
			this.m_buttonSide.DisabledIcon = null;
			this.m_buttonSide.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonSide.Icon = null;
			this.m_buttonSide.IconMouseDown = null;
			this.m_buttonSide.IconMouseOver = null;
			this.m_buttonSide.Location = new System.Drawing.Point(126, 3);
			this.m_buttonSide.Name = "m_buttonSide";
			this.m_buttonSide.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonSide.ShowDialogIndicator = false;
			this.m_buttonSide.ShowSettingsIndicator = false;
			this.m_buttonSide.Size = new System.Drawing.Size(88, 36);
			this.m_buttonSide.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Glass;
			this.m_buttonSide.TabIndex = 22;
			this.m_buttonSide.Text = "Side";
			this.m_buttonSide.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonSide.TextAntiAlias = false;
			this.m_buttonSide.TextOffset = 0;
			this.m_buttonSide.UseVisualStyleBackColor = false;
			this.m_buttonSide.Click += new System.EventHandler(this.OnOrientationClick);
			// 
			// m_buttonBottom
			// 
			this.m_buttonBottom.AdvancedMode = false;
			this.m_buttonBottom.AutoCheck = false;
			this.m_buttonBottom.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonBottom.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonBottom.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Empty;
			this.m_buttonBottom.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Empty;
			this.m_buttonBottom.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonBottom.Checked = false;
			this.m_buttonBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonBottom.Description = "";
			this.m_buttonBottom.DisabledIcon = null;
			this.m_buttonBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonBottom.Icon = null;
			this.m_buttonBottom.IconMouseDown = null;
			this.m_buttonBottom.IconMouseOver = null;
			this.m_buttonBottom.Location = new System.Drawing.Point(218, 3);
			this.m_buttonBottom.Name = "m_buttonBottom";
			this.m_buttonBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonBottom.ShowDialogIndicator = false;
			this.m_buttonBottom.ShowSettingsIndicator = false;
			this.m_buttonBottom.Size = new System.Drawing.Size(88, 36);
			this.m_buttonBottom.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Glass;
			this.m_buttonBottom.TabIndex = 23;
			this.m_buttonBottom.Text = "Bottom";
			this.m_buttonBottom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonBottom.TextAntiAlias = false;
			this.m_buttonBottom.TextOffset = 0;
			this.m_buttonBottom.UseVisualStyleBackColor = false;
			this.m_buttonBottom.Click += new System.EventHandler(this.OnOrientationClick);
			// 
			// m_labelOrientation
			// 
			this.m_labelOrientation.Location = new System.Drawing.Point(5, 2);
			this.m_labelOrientation.Name = "m_labelOrientation";
			this.m_labelOrientation.Size = new System.Drawing.Size(114, 35);
			this.m_labelOrientation.TabIndex = 21;
			this.m_labelOrientation.Text = "Orientation";
			this.m_labelOrientation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_pictureBoxType
			// 
			this.m_pictureBoxType.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_pictureBoxType.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_pictureBoxType.Location = new System.Drawing.Point(173, 45);
			this.m_pictureBoxType.MaximumSize = new System.Drawing.Size(1000, 200);
			this.m_pictureBoxType.Name = "m_pictureBoxType";
			this.m_pictureBoxType.ShowDialogIndicator = false;
			this.m_pictureBoxType.ShowSettingsIndicator = false;
			this.m_pictureBoxType.Size = new System.Drawing.Size(100, 100);
			this.m_pictureBoxType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.m_pictureBoxType.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.LightGlass;
			this.m_pictureBoxType.TabIndex = 24;
			this.m_pictureBoxType.TabStop = false;
			this.m_pictureBoxType.Click += new System.EventHandler(this.OnHandleTypeClick);
			// 
			// m_labelType
			// 
			this.m_labelType.Location = new System.Drawing.Point(36, 45);
			this.m_labelType.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
			this.m_labelType.Name = "m_labelType";
			this.m_labelType.Size = new System.Drawing.Size(131, 100);
			this.m_labelType.TabIndex = 23;
			this.m_labelType.Text = "Type";
			this.m_labelType.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// m_panelOrientation
			// 
			this.m_panelOrientation.Controls.Add(this.m_buttonBottom);
			this.m_panelOrientation.Controls.Add(this.m_labelOrientation);
			this.m_panelOrientation.Controls.Add(this.m_buttonSide);
			this.m_panelOrientation.Location = new System.Drawing.Point(47, 259);
			this.m_panelOrientation.Name = "m_panelOrientation";
			this.m_panelOrientation.Size = new System.Drawing.Size(309, 44);
			this.m_panelOrientation.TabIndex = 26;
			// 
			// HandleControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.m_panelOrientation);
			this.Controls.Add(this.m_checkBoxHandlesEnabled);
			this.Controls.Add(this.m_labelType);
			this.Controls.Add(this.m_labelMaterial);
			this.Controls.Add(this.m_pictureBoxType);
			this.Controls.Add(this.m_pictureBoxMaterial);
			this.Name = "HandleControl";
			this.Size = new System.Drawing.Size(400, 420);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxType)).EndInit();
			this.m_panelOrientation.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private IContainer components;
		/// <summary>
		/// The enabled handler copies this box's Checked state into the model, and the same state
		/// gates the type, material and orientation controls.
		/// </summary>
		private CheckBox m_checkBoxHandlesEnabled;
		private AdvancedLabel m_labelMaterial;
		private AdvancedPictureBox m_pictureBoxMaterial;
		private AdvancedButton m_buttonSide;
		private AdvancedButton m_buttonBottom;
		private AdvancedLabel m_labelOrientation;
		private AdvancedPictureBox m_pictureBoxType;
		private AdvancedLabel m_labelType;
		private Panel m_panelOrientation;
	}
}

/*
 * A WinForms panel that edits a StandardAperture's width, height, mounting height, opening
 * direction, main material and corner-window flags, and for doors mirrors leaf, frame and platband
 * sizes through an embedded door schematic. Reset copies model values into the controls while
 * UpdatingControls is set, so the handlers that write back to the model ignore those programmatic
 * changes. User edits write straight to the aperture and then call NotifyPropertiesChanged, most
 * of them also refreshing the schematic. The schematic's change events come back into handlers
 * that update the door's specification table and the matching child elements. Material choice runs
 * through a callback handed to the material library browser.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ApertureMaterialTools;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.DinDoors;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Framework;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Framework.Materials;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;
using Priteza.LevelEditor;

namespace ApertureEditor
{
	internal class ApertureGeneralControl : ApertureControlBase<StandardAperture>
	{
		private IContainer components;
		private AdvancedLabel m_labelMaterial;
		private AdvancedLabel m_labelOpening;
		private NumericUpDownEx m_numericMountingHeight;
		private AdvancedLabel m_labelMountingHeight;
		private NumericUpDownEx m_numericHeight;
		private AdvancedLabel m_labelHeight;
		private AdvancedLabel m_labelWidth;
		private NumericUpDownEx m_numericWidth;
		private AdvancedPictureBox m_pictureBoxMaterial;
		private AdvancedButton m_buttonInside;
		private SeparatedGroupBox m_groupBoxCornerWindow;
		private CheckBox m_checkBoxLeftCornerEnabled;
		private CheckBox m_checkBoxRightCornerEnabled;
		/// <summary>
		/// Internal rather than private; its Show flags all start false in InitializeComponent, and
		/// this class only pushes values into it and listens to its four change events.
		/// </summary>
		internal DoorSchematicPresentationControl DoorSchematic;
		private AdvancedButton m_buttonOutside;

		public ApertureGeneralControl(StandardAperture aperture) : base(aperture)
		{
			InitializeComponent();
			m_pictureBoxMaterial.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
			m_buttonInside.Icon = Get.SkinManager.GetIconById("LevelEditor\\OpeningDirection_inside.ico", 32);
			m_buttonOutside.Icon = Get.SkinManager.GetIconById("LevelEditor\\OpeningDirection_outside.ico", 32);
			DoorSchematic.DoorLeafWidthChanged += new EventHandler<double>(OnDoorLeafWidthChanged);
			DoorSchematic.FrameWidthChanged += new Action<double>(OnFrameWidthChanged);
			DoorSchematic.PlatbandThicknessChanged += new Action<double>(OnPlatbandThicknessChanged);
			DoorSchematic.PlatbandWidthChanged += new Action<double>(OnPlatbandWidthChanged);
		}

		protected override void ApplyTranslations()
		{
			// Door apertures get an "(A)" suffix on the width label, which replaces the
			// design-time text for every aperture type.
			m_labelWidth.Text = (Aperture is DoorAperture ? string.Format("{0} (A)", LevelStrings.APERTURE_CONTROL_WIDTH) : LevelStrings.APERTURE_CONTROL_WIDTH);
			m_labelHeight.Text = LevelStrings.APERTURE_CONTROL_HEIGHT;
			m_labelMountingHeight.Text = LevelStrings.APERTURE_CONTROL_MOUNTING_HEIGHT;
			m_labelOpening.Text = LevelStrings.APERTURE_CONTROL_OPENING_DIRECTION;
			m_buttonInside.Text = LevelStrings.APERTURE_CONTROL_INSIDE_OPENING;
			m_buttonOutside.Text = LevelStrings.APERTURE_CONTROL_OUTSIDE_OPENING;
			m_labelMaterial.Text = LevelStrings.COMMON_MATERIAL;
			m_checkBoxLeftCornerEnabled.Text = LevelStrings.APERTURE_CONTROL_LEFT_CORNER;
			m_checkBoxRightCornerEnabled.Text = LevelStrings.APERTURE_CONTROL_RIGHT_CORNER;
			m_groupBoxCornerWindow.Text = LevelStrings.CORNER_WINDOW;
		}

		public override void Reset()
		{
			try
			{
				// While this flag is set, OnNumericValueChanged and the corner handlers return
				// early, so loading values does not write them back to the aperture; the finally
				// clears it even if loading throws.
				UpdatingControls = true;
				m_numericWidth.Value = Convert.ToDecimal(Aperture.Width);
				m_numericHeight.Value = Convert.ToDecimal(Aperture.Height);
				m_numericMountingHeight.Value = Convert.ToDecimal(Aperture.MountingHeight);
				m_checkBoxLeftCornerEnabled.Checked = Aperture.EnabledLeftCorner;
				m_checkBoxRightCornerEnabled.Checked = Aperture.EnabledRightCorner;
				// The corner group is shown only when at least one corner is already enabled on
				// the aperture.
				bool checkedCondition = Aperture.EnabledLeftCorner || Aperture.EnabledRightCorner;
				m_groupBoxCornerWindow.Visible = checkedCondition;
				UpdateOpeningDirectionButtons();
				UpdateMaterialPicture();
				UpdateDoorSchematic();
			}
			catch (Exception)
			{
			}
			finally
			{
				UpdatingControls = false;
			}
		}

		private void UpdateOpeningDirectionButtons()
		{
			// The enum maps the other way for doors. A door with Forward checks Inside, while a
			// non-door with Forward checks Outside. With None, neither button is checked.
			bool ifCondition = Aperture is IDoor;
			m_buttonInside.Checked = (ifCondition ? Aperture.OpeningDirection == OpeningDirections.Forward : Aperture.OpeningDirection == OpeningDirections.Backward);
			m_buttonOutside.Checked = (ifCondition ? Aperture.OpeningDirection == OpeningDirections.Backward : Aperture.OpeningDirection == OpeningDirections.Forward);
		}

		private void UpdateMaterialPicture()
		{
			// Cleared first so an aperture without a main material shows an empty box.
			m_pictureBoxMaterial.Image = null;
			Material material = Aperture.GetMainMaterial();
			if (material != null)
			{
				m_pictureBoxMaterial.Image = ApertureMaterialHelper.GetMaterialPreviewImage(material, m_pictureBoxMaterial.Size);
			}
			// The Tag keeps the Copy() result, or null, and OnMaterialPictureClick passes it to
			// the browser as the starting selection.
			m_pictureBoxMaterial.Tag = (material == null ? null : material.Copy());
		}

		/// <summary>
		/// Shared by all three numeric boxes; the sender picks which dimension is written, and the
		/// notify and schematic refresh run for any sender.
		/// </summary>
		private void OnNumericValueChanged(object sender, EventArgs e)
		{
			if (UpdatingControls)
			{
				return;
			}
			if (sender == m_numericWidth)
			{
				Aperture.Width = (double) m_numericWidth.Value;
			}
			else if (sender == m_numericHeight)
			{
				Aperture.Height = (double) m_numericHeight.Value;
			}
			else if (sender == m_numericMountingHeight)
			{
				Aperture.MountingHeight = (double) m_numericMountingHeight.Value;
			}
			NotifyPropertiesChanged();
			UpdateDoorSchematic();
		}

		/// <summary>
		/// Every leaf takes the new inner width, and the aperture grows by the summed change. For
		/// example, leaves at 800 and 850 set to 900 give a delta of 100 + 50 = 150. Non-door
		/// apertures throw.
		/// </summary>
		private void OnDoorLeafWidthChanged(object sender, double width)
		{
			DoorAperture door = Aperture as DoorAperture;
			if (door == null)
			{
				throw new NotImplementedException();
			}
			double widthDelta = 0.0d;
			foreach (Doorleaf doorleaf in door.GetElementsOfType<Doorleaf>())
			{
				widthDelta += width - doorleaf.InnerWidth;
				doorleaf.InnerWidth = width;
			}
			Aperture.Width += widthDelta;
			m_numericWidth.SetValue(Aperture.Width);
			NotifyPropertiesChanged();
			UpdateDoorSchematic();
		}

		private void OnMaterialPictureClick(object sender, EventArgs e)
		{
			Material material = m_pictureBoxMaterial.Tag as Material;
			// Opens the browser filtered to the wood category, and OnMaterialSelected handles the
			// result.
			MaterialLibraryBrowser.ShowDialog(new EventHandler(OnMaterialSelected), material, MaterialTypeManager.Instance.GetWoodCategory());
		}

		private void OnMaterialSelected(object sender, EventArgs e)
		{
			// A null result leaves the aperture and preview unchanged.
			Material material = MaterialLibraryBrowser.GetResultRegionMaterial();
			if (material == null)
			{
				return;
			}
			material.SetParameter("Ambient", 0.5f);
			Aperture.SetMainMaterial(material);
			// Runs after SetMainMaterial so the preview and Tag are rebuilt from the material the
			// aperture now returns.
			UpdateMaterialPicture();
			NotifyPropertiesChanged();
		}

		private void OnOpeningDirectionButtonClick(object sender, EventArgs e)
		{
			// Both buttons share this handler and it only toggles, so clicking the button that is
			// already checked also flips the direction. None stays None, and only the buttons are
			// refreshed.
			if (Aperture.OpeningDirection != OpeningDirections.None)
			{
				Aperture.OpeningDirection = (Aperture.OpeningDirection == OpeningDirections.Forward ? OpeningDirections.Backward : OpeningDirections.Forward);
			}
			UpdateOpeningDirectionButtons();
			NotifyPropertiesChanged();
		}

		private void OnLeftCornerClick(object sender, EventArgs e)
		{
			if (UpdatingControls)
			{
				return;
			}
			// Click fires after the checkbox has toggled, so Checked already holds the new state.
			Aperture.EnabledLeftCorner = m_checkBoxLeftCornerEnabled.Checked;
		}

		private void OnRightCornerClick(object sender, EventArgs e)
		{
			if (UpdatingControls)
			{
				return;
			}
			Aperture.EnabledRightCorner = m_checkBoxRightCornerEnabled.Checked;
		}

		/// <summary>
		/// DinDoor is tested first and returns, so it pushes frame and platband values but never a
		/// leaf width. Other DoorAperture types push only the first leaf's inner width, and any
		/// other aperture leaves the schematic untouched.
		/// </summary>
		private void UpdateDoorSchematic()
		{
			DinDoor dinDoor = Aperture as DinDoor;
			if (dinDoor != null)
			{
				DoorSchematic.SetFrameWidth(dinDoor.SpecificationTable.FrameWidth);
				DoorSchematic.SetPlatbandThickness(dinDoor.SpecificationTable.PlatbandThickness);
				DoorSchematic.SetPlatbandWidth(dinDoor.SpecificationTable.PlatbandWidth);
				return;
			}
			DoorAperture door = Aperture as DoorAperture;
			if (door != null)
			{
				List<Doorleaf> doorleaves = door.GetElementsOfType<Doorleaf>();
				if (doorleaves.Any<Doorleaf>())
				{
					DoorSchematic.SetDoorLeafWidth(doorleaves[0].InnerWidth);
				}
			}
		}

		private void OnFrameWidthChanged(double value)
		{
			DinDoor dinDoor = Aperture as DinDoor;
			if (dinDoor == null)
			{
				return;
			}
			// The cast truncates, so 45.7 is stored as 45; every DoorFrame element then takes that
			// stored integer.
			dinDoor.SpecificationTable.FrameWidth = (int) value;
			foreach (ApertureElement element in dinDoor.Elements)
			{
				DoorFrame frame = element as DoorFrame;
				if (frame == null)
				{
					continue;
				}
				frame.Width = dinDoor.SpecificationTable.FrameWidth;
			}
			NotifyPropertiesChanged();
		}

		private void OnPlatbandThicknessChanged(double value)
		{
			DinDoor dinDoor = Aperture as DinDoor;
			if (dinDoor == null)
			{
				return;
			}
			// Truncated like the frame width. The same value then goes to the platband, to the
			// first leaf's inner thickness and to that leaf's handles; any further leaves are not
			// changed.
			dinDoor.SpecificationTable.PlatbandThickness = (int) value;
			Platband platband = FindPlatband(dinDoor);
			if (platband != null)
			{
				platband.Thickness = dinDoor.SpecificationTable.PlatbandThickness;
			}
			List<Doorleaf> doorleaves = dinDoor.GetElementsOfType<Doorleaf>();
			if (doorleaves != null && doorleaves.Count > 0)
			{
				doorleaves[0].InnerThickness = dinDoor.SpecificationTable.PlatbandThickness;
				foreach (ApertureElement element in doorleaves[0].ChildElements)
				{
					DoorHandle handle = element as DoorHandle;
					if (handle == null)
					{
						continue;
					}
					handle.LeafInnerThickness = dinDoor.SpecificationTable.PlatbandThickness;
				}
			}
			NotifyPropertiesChanged();
		}

		/// <summary>
		/// Returns the first Platband child of the first DoorFrame that has one, or null when no
		/// frame holds a platband.
		/// </summary>
		private Platband FindPlatband(DinDoor dinDoor)
		{
			foreach (ApertureElement element in dinDoor.Elements)
			{
				if (element is DoorFrame)
				{
					foreach (ApertureElement child in element.ChildElements)
					{
						Platband platband = child as Platband;
						if (platband != null)
						{
							return platband;
						}
					}
				}
			}
			return null;
		}

		private void OnPlatbandWidthChanged(double value)
		{
			DinDoor dinDoor = Aperture as DinDoor;
			if (dinDoor == null)
			{
				return;
			}
			// Truncated to int, then copied to the platband if FindPlatband finds one; the leaves
			// are not touched.
			dinDoor.SpecificationTable.PlatbandWidth = (int) value;
			Platband platband = FindPlatband(dinDoor);
			if (platband != null)
			{
				platband.Width = dinDoor.SpecificationTable.PlatbandWidth;
			}
			NotifyPropertiesChanged();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// The base call disposes the child controls; the container only holds components such
			// as the corner group box.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: width and height accept 100 to 3000 and mounting height 0 to 5000, in
		/// millimetres with one decimal, and the ValueChanged and Click handlers wired here are the
		/// ones guarded by UpdatingControls.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			m_labelMaterial = new AdvancedLabel();
			m_labelOpening = new AdvancedLabel();
			m_numericMountingHeight = new NumericUpDownEx();
			m_labelMountingHeight = new AdvancedLabel();
			m_numericHeight = new NumericUpDownEx();
			m_labelHeight = new AdvancedLabel();
			m_labelWidth = new AdvancedLabel();
			m_numericWidth = new NumericUpDownEx();
			m_pictureBoxMaterial = new AdvancedPictureBox();
			m_buttonInside = new AdvancedButton();
			m_groupBoxCornerWindow = new SeparatedGroupBox(components);
			m_checkBoxLeftCornerEnabled = new AdvancedCheckBox();
			m_checkBoxRightCornerEnabled = new AdvancedCheckBox();
			DoorSchematic = new DoorSchematicPresentationControl();
			m_buttonOutside = new AdvancedButton();
			((System.ComponentModel.ISupportInitialize) m_pictureBoxMaterial).BeginInit();
			m_groupBoxCornerWindow.SuspendLayout();
			SuspendLayout();
			m_labelMaterial.Location = new System.Drawing.Point(34, 204);
			m_labelMaterial.Margin = new Padding(3, 5, 3, 0);
			m_labelMaterial.Name = "m_labelMaterial";
			m_labelMaterial.Size = new System.Drawing.Size(126, 100);
			m_labelMaterial.TabIndex = 18;
			m_labelMaterial.Text = "Common Material";
			m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.TopRight;
			m_labelOpening.Location = new System.Drawing.Point(33, 147);
			m_labelOpening.Name = "m_labelOpening";
			m_labelOpening.Size = new System.Drawing.Size(126, 39);
			m_labelOpening.TabIndex = 16;
			m_labelOpening.Text = "Opening";
			m_labelOpening.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_numericMountingHeight.BackColor = System.Drawing.Color.White;
			m_numericMountingHeight.BorderStyle = BorderStyle.Fixed3D;
			m_numericMountingHeight.DecimalPlaces = 1;
			m_numericMountingHeight.Empty = false;
			m_numericMountingHeight.Increment = new decimal(new int[] {10, 0, 0, 0});
			m_numericMountingHeight.IncrementImperial = new decimal(new int[] {1, 0, 0, 0});
			m_numericMountingHeight.ListIncrement = new decimal[] {new decimal(new int[] {1, 0, 0, 65536}), new decimal(new int[] {5, 0, 0, 65536}), new decimal(new int[] {1, 0, 0, 0}), new decimal(new int[] {5, 0, 0, 0}), new decimal(new int[] {10, 0, 0, 0}), new decimal(new int[] {50, 0, 0, 0}), new decimal(new int[] {100, 0, 0, 0})};
			m_numericMountingHeight.ListIncrementForImperialSystem = new string[] {"1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\""};
			m_numericMountingHeight.Location = new System.Drawing.Point(166, 115);
			m_numericMountingHeight.Maximum = new decimal(new int[] {5000, 0, 0, 0});
			m_numericMountingHeight.MeasurementSystem = MeasurementSystem.Metric;
			m_numericMountingHeight.Minimum = new decimal(new int[] {0, 0, 0, 0});
			m_numericMountingHeight.MinimumSize = new System.Drawing.Size(0, 20);
			m_numericMountingHeight.Name = "m_numericMountingHeight";
			m_numericMountingHeight.QuickMode = false;
			m_numericMountingHeight.ReadOnly = false;
			m_numericMountingHeight.Size = new System.Drawing.Size(136, 20);
			m_numericMountingHeight.SizeButtons = new System.Drawing.Size(20, 18);
			m_numericMountingHeight.TabIndex = 15;
			m_numericMountingHeight.TextAlign = HorizontalAlignment.Left;
			m_numericMountingHeight.UnitID = UnitID.Millimeter;
			m_numericMountingHeight.UseUnitsFromSettings = true;
			m_numericMountingHeight.Value = new decimal(new int[] {0, 0, 0, 0});
			m_numericMountingHeight.VisibleButtons = true;
			m_numericMountingHeight.VisibleIncrementButton = true;
			m_numericMountingHeight.VisibleUnit = true;
			m_numericMountingHeight.ValueChanged += new EventHandler(OnNumericValueChanged);
			m_labelMountingHeight.Location = new System.Drawing.Point(33, 110);
			m_labelMountingHeight.Name = "m_labelMountingHeight";
			m_labelMountingHeight.Size = new System.Drawing.Size(126, 29);
			m_labelMountingHeight.TabIndex = 14;
			m_labelMountingHeight.Text = "Mounting Height";
			m_labelMountingHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_numericHeight.BackColor = System.Drawing.Color.White;
			m_numericHeight.BorderStyle = BorderStyle.Fixed3D;
			m_numericHeight.DecimalPlaces = 1;
			m_numericHeight.Empty = false;
			m_numericHeight.Increment = new decimal(new int[] {10, 0, 0, 0});
			m_numericHeight.IncrementImperial = new decimal(new int[] {1, 0, 0, 0});
			m_numericHeight.ListIncrement = new decimal[] {new decimal(new int[] {1, 0, 0, 65536}), new decimal(new int[] {5, 0, 0, 65536}), new decimal(new int[] {1, 0, 0, 0}), new decimal(new int[] {5, 0, 0, 0}), new decimal(new int[] {10, 0, 0, 0}), new decimal(new int[] {50, 0, 0, 0}), new decimal(new int[] {100, 0, 0, 0})};
			m_numericHeight.ListIncrementForImperialSystem = new string[] {"1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\""};
			m_numericHeight.Location = new System.Drawing.Point(166, 80);
			m_numericHeight.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			m_numericHeight.MeasurementSystem = MeasurementSystem.Metric;
			m_numericHeight.Minimum = new decimal(new int[] {100, 0, 0, 0});
			m_numericHeight.MinimumSize = new System.Drawing.Size(0, 20);
			m_numericHeight.Name = "m_numericHeight";
			m_numericHeight.QuickMode = false;
			m_numericHeight.ReadOnly = false;
			m_numericHeight.Size = new System.Drawing.Size(136, 20);
			m_numericHeight.SizeButtons = new System.Drawing.Size(20, 18);
			m_numericHeight.TabIndex = 13;
			m_numericHeight.TextAlign = HorizontalAlignment.Left;
			m_numericHeight.UnitID = UnitID.Millimeter;
			m_numericHeight.UseUnitsFromSettings = true;
			m_numericHeight.Value = new decimal(new int[] {0, 0, 0, 0});
			m_numericHeight.VisibleButtons = true;
			m_numericHeight.VisibleIncrementButton = true;
			m_numericHeight.VisibleUnit = true;
			m_numericHeight.ValueChanged += new EventHandler(OnNumericValueChanged);
			m_labelHeight.Location = new System.Drawing.Point(33, 75);
			m_labelHeight.Name = "m_labelHeight";
			m_labelHeight.Size = new System.Drawing.Size(126, 29);
			m_labelHeight.TabIndex = 11;
			m_labelHeight.Text = "Height";
			m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_labelWidth.Location = new System.Drawing.Point(33, 42);
			m_labelWidth.Name = "m_labelWidth";
			m_labelWidth.Size = new System.Drawing.Size(126, 27);
			m_labelWidth.TabIndex = 10;
			m_labelWidth.Text = "Width (A)";
			m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_numericWidth.BackColor = System.Drawing.Color.White;
			m_numericWidth.BorderStyle = BorderStyle.Fixed3D;
			m_numericWidth.DecimalPlaces = 1;
			m_numericWidth.Empty = false;
			m_numericWidth.Increment = new decimal(new int[] {10, 0, 0, 0});
			m_numericWidth.IncrementImperial = new decimal(new int[] {1, 0, 0, 0});
			m_numericWidth.ListIncrement = new decimal[] {new decimal(new int[] {1, 0, 0, 65536}), new decimal(new int[] {5, 0, 0, 65536}), new decimal(new int[] {1, 0, 0, 0}), new decimal(new int[] {5, 0, 0, 0}), new decimal(new int[] {10, 0, 0, 0}), new decimal(new int[] {50, 0, 0, 0}), new decimal(new int[] {100, 0, 0, 0})};
			m_numericWidth.ListIncrementForImperialSystem = new string[] {"1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\""};
			m_numericWidth.Location = new System.Drawing.Point(166, 45);
			m_numericWidth.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			m_numericWidth.MeasurementSystem = MeasurementSystem.Metric;
			m_numericWidth.Minimum = new decimal(new int[] {100, 0, 0, 0});
			m_numericWidth.MinimumSize = new System.Drawing.Size(0, 20);
			m_numericWidth.Name = "m_numericWidth";
			m_numericWidth.QuickMode = false;
			m_numericWidth.ReadOnly = false;
			m_numericWidth.Size = new System.Drawing.Size(136, 20);
			m_numericWidth.SizeButtons = new System.Drawing.Size(20, 18);
			m_numericWidth.TabIndex = 12;
			m_numericWidth.TextAlign = HorizontalAlignment.Left;
			m_numericWidth.UnitID = UnitID.Millimeter;
			m_numericWidth.UseUnitsFromSettings = true;
			m_numericWidth.Value = new decimal(new int[] {0, 0, 0, 0});
			m_numericWidth.VisibleButtons = true;
			m_numericWidth.VisibleIncrementButton = true;
			m_numericWidth.VisibleUnit = true;
			m_numericWidth.ValueChanged += new EventHandler(OnNumericValueChanged);
			m_pictureBoxMaterial.Cursor = Cursors.Hand;
			m_pictureBoxMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			m_pictureBoxMaterial.Location = new System.Drawing.Point(166, 204);
			m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
			m_pictureBoxMaterial.ShowDialogIndicator = false;
			m_pictureBoxMaterial.ShowSettingsIndicator = false;
			m_pictureBoxMaterial.Size = new System.Drawing.Size(100, 100);
			m_pictureBoxMaterial.SizeMode = PictureBoxSizeMode.StretchImage;
			m_pictureBoxMaterial.Style = AdvancedPictureBoxStyle.Framed;
			m_pictureBoxMaterial.TabIndex = 19;
			m_pictureBoxMaterial.TabStop = false;
			m_pictureBoxMaterial.BorderStyle = BorderStyle.FixedSingle;
			m_pictureBoxMaterial.Click += new EventHandler(OnMaterialPictureClick);
			m_buttonInside.AdvancedMode = false;
			m_buttonInside.AutoCheck = false;
			m_buttonInside.BackColor = System.Drawing.Color.Transparent;
			m_buttonInside.BackColorGradient = System.Drawing.Color.White;
			m_buttonInside.BorderStyleLeft = BorderStyles.None;
			m_buttonInside.BorderStyleRight = BorderStyles.None;
			m_buttonInside.BottomColorGradient = System.Drawing.Color.Empty;
			m_buttonInside.Checked = false;
			m_buttonInside.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			m_buttonInside.Description = "";
			m_buttonInside.DisabledIcon = null;
			m_buttonInside.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
			m_buttonInside.Icon = null;
			m_buttonInside.IconMouseDown = null;
			m_buttonInside.IconMouseOver = null;
			m_buttonInside.Location = new System.Drawing.Point(166, 150);
			m_buttonInside.Name = "m_buttonInside";
			m_buttonInside.Orientation = Orientation.Horizontal;
			m_buttonInside.ShowDialogIndicator = false;
			m_buttonInside.ShowSettingsIndicator = false;
			m_buttonInside.Size = new System.Drawing.Size(88, 36);
			m_buttonInside.Style = ButtonStyles.CheckButton;
			m_buttonInside.TabIndex = 22;
			m_buttonInside.Text = "Inside";
			m_buttonInside.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_buttonInside.TextAntiAlias = false;
			m_buttonInside.TextOffset = 0;
			m_buttonInside.UseVisualStyleBackColor = false;
			m_buttonInside.Click += new EventHandler(OnOpeningDirectionButtonClick);
			m_groupBoxCornerWindow.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_groupBoxCornerWindow.BackColor = System.Drawing.Color.Transparent;
			m_groupBoxCornerWindow.BoldHeader = true;
			m_groupBoxCornerWindow.BottomBorderImage = null;
			m_groupBoxCornerWindow.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
			m_groupBoxCornerWindow.Controls.Add(m_checkBoxLeftCornerEnabled);
			m_groupBoxCornerWindow.Controls.Add(m_checkBoxRightCornerEnabled);
			m_groupBoxCornerWindow.DrawLeftLine = false;
			m_groupBoxCornerWindow.Location = new System.Drawing.Point(0, 319);
			m_groupBoxCornerWindow.Name = "m_groupBoxCornerWindow";
			m_groupBoxCornerWindow.Size = new System.Drawing.Size(400, 56);
			m_groupBoxCornerWindow.TabIndex = 23;
			m_groupBoxCornerWindow.TabStop = false;
			m_groupBoxCornerWindow.Text = "Corner Window";
			m_groupBoxCornerWindow.TopBorderImage = null;
			m_groupBoxCornerWindow.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
			m_checkBoxLeftCornerEnabled.BackColor = System.Drawing.Color.Transparent;
			m_checkBoxLeftCornerEnabled.Location = new System.Drawing.Point(136, 24);
			m_checkBoxLeftCornerEnabled.Name = "m_checkBoxLeftCornerEnabled";
			m_checkBoxLeftCornerEnabled.Size = new System.Drawing.Size(112, 30);
			m_checkBoxLeftCornerEnabled.TabIndex = 24;
			m_checkBoxLeftCornerEnabled.Text = "Left corner";
			m_checkBoxLeftCornerEnabled.UseVisualStyleBackColor = false;
			m_checkBoxLeftCornerEnabled.Click += new EventHandler(OnLeftCornerClick);
			m_checkBoxRightCornerEnabled.BackColor = System.Drawing.Color.Transparent;
			m_checkBoxRightCornerEnabled.Location = new System.Drawing.Point(272, 24);
			m_checkBoxRightCornerEnabled.Name = "m_checkBoxRightCornerEnabled";
			m_checkBoxRightCornerEnabled.Size = new System.Drawing.Size(112, 30);
			m_checkBoxRightCornerEnabled.TabIndex = 25;
			m_checkBoxRightCornerEnabled.Text = "Right corner";
			m_checkBoxRightCornerEnabled.UseVisualStyleBackColor = false;
			m_checkBoxRightCornerEnabled.Click += new EventHandler(OnRightCornerClick);
			DoorSchematic.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			DoorSchematic.Location = new System.Drawing.Point(10, 373);
			DoorSchematic.Name = "m_doorSchematicPresentationControl";
			DoorSchematic.ShowDoorleafWidth = false;
			DoorSchematic.ShowFrameWidth = false;
			DoorSchematic.ShowPlatbandThickness = false;
			DoorSchematic.ShowPlatbandWidth = false;
			DoorSchematic.Size = new System.Drawing.Size(380, 325);
			DoorSchematic.TabIndex = 26;
			m_buttonOutside.AdvancedMode = false;
			m_buttonOutside.AutoCheck = false;
			m_buttonOutside.BackColor = System.Drawing.Color.Transparent;
			m_buttonOutside.BackColorGradient = System.Drawing.Color.White;
			m_buttonOutside.BorderStyleLeft = BorderStyles.None;
			m_buttonOutside.BorderStyleRight = BorderStyles.None;
			m_buttonOutside.BottomColorGradient = System.Drawing.Color.Empty;
			m_buttonOutside.Checked = false;
			m_buttonOutside.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			m_buttonOutside.Description = "";
			m_buttonOutside.DisabledIcon = null;
			m_buttonOutside.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
			m_buttonOutside.Icon = null;
			m_buttonOutside.IconMouseDown = null;
			m_buttonOutside.IconMouseOver = null;
			m_buttonOutside.Location = new System.Drawing.Point(256, 150);
			m_buttonOutside.Name = "m_buttonOutside";
			m_buttonOutside.Orientation = Orientation.Horizontal;
			m_buttonOutside.ShowDialogIndicator = false;
			m_buttonOutside.ShowSettingsIndicator = false;
			m_buttonOutside.Size = new System.Drawing.Size(88, 36);
			m_buttonOutside.Style = ButtonStyles.CheckButton;
			m_buttonOutside.TabIndex = 23;
			m_buttonOutside.Text = "Outside";
			m_buttonOutside.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_buttonOutside.TextAntiAlias = false;
			m_buttonOutside.TextOffset = 0;
			m_buttonOutside.UseVisualStyleBackColor = false;
			m_buttonOutside.Click += new EventHandler(OnOpeningDirectionButtonClick);
			AutoScaleMode = AutoScaleMode.Inherit;
			BackColor = System.Drawing.Color.Transparent;
			Controls.Add(m_buttonOutside);
			Controls.Add(m_buttonInside);
			Controls.Add(DoorSchematic);
			Controls.Add(m_labelMaterial);
			Controls.Add(m_labelOpening);
			Controls.Add(m_numericMountingHeight);
			Controls.Add(m_labelMountingHeight);
			Controls.Add(m_numericHeight);
			Controls.Add(m_labelHeight);
			Controls.Add(m_labelWidth);
			Controls.Add(m_numericWidth);
			Controls.Add(m_pictureBoxMaterial);
			Controls.Add(m_groupBoxCornerWindow);
			Name = "GeneralControl";
			Size = new System.Drawing.Size(400, 706);
			((System.ComponentModel.ISupportInitialize) m_pictureBoxMaterial).EndInit();
			m_groupBoxCornerWindow.ResumeLayout(false);
			m_groupBoxCornerWindow.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

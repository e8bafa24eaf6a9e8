/*
 * Toolbar that drives a TransformObjectTool and keeps its controls in step with the tool's view.
 * Each button calls one tool operation, repaints the tool's view and moves focus back to it. When
 * the view raises ModifyingObjectEvent, the current segment's length and angle go into the numeric
 * fields and the segmentation block is recomputed. In the segmentation block, the read-only field
 * is derived from the editable one and the current shape, and the results are saved to user
 * settings. SetTool must run before any button handler or Show, because those use m_tool without a
 * null check.
 */
using System;
using System.Windows.Forms;

using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Tools.Transform;

namespace Priteza.Framework.UI
{
	public partial class TransformObjectToolBar : AdvancedToolBar
	{
		/// <summary>
		/// Stays null here, and the designer's Dispose skips it when it is null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Both mode icons are cached by UpdateIcons so that UpdateSwitchButton can pick one by the
		/// current TransformType.
		/// </summary>
		private System.Drawing.Icon m_iconSimpleEditMode;
		private System.Drawing.Icon m_iconFreeConstructionMode;
		private TransformObjectTool m_tool;
		/// <summary>
		/// Set while this code writes control values, so the TextChanged and CheckedChanged
		/// handlers return early instead of reacting to their own updates.
		/// </summary>
		private bool m_updating;

		public TransformObjectToolBar()
		{
			InitializeComponent();
			UpdateIcons();
			// Every skin theme change reloads all icons from the skin manager.
			Get.SkinManager.SkinThemeChanged += OnThemeChanged;
		}

		void OnThemeChanged(object sender, EventArgs e)
		{
			UpdateIcons();
		}

		private void UpdateIcons()
		{
			m_buttonInsert.Icon = Get.SkinManager.GetIconById(@"RoomEditor\Plus.ico", 32);
			m_buttonConvertToLine.Icon = Get.SkinManager.GetIconById(@"RoomEditor\Curve2Line.ico", 24);
			m_buttonConvertToQuad.Icon = Get.SkinManager.GetIconById(@"RoomEditor\Line2Curve.ico", 24);
			m_buttonConvertToArc.Icon = Get.SkinManager.GetIconById(@"RoomEditor\Line2Arc.ico", 24);
			m_buttonLinearize.Icon = Get.SkinManager.GetIconById(@"RoomEditor\LinearizeCurve.ico", 24);
			m_buttonRemove.Icon = Get.SkinManager.GetIconById(@"RoomEditor\Minus.ico", 32);

			m_iconFreeConstructionMode = Get.SkinManager.GetIconById(@"RoomEditor\FreeEdit.ico", 32);
			m_iconSimpleEditMode = Get.SkinManager.GetIconById(@"RoomEditor\StandardEdit.ico", 32);
			// This resets to the simple-edit icon whatever the current mode is; the next
			// UpdateSwitchButton call replaces it with the mode-specific icon.
			m_buttonSwitchMode.Icon = m_iconSimpleEditMode;
		}

		/// <summary>
		/// Disables everything first, then re-enables only the segmentation controls.
		/// </summary>
		public void SetCubicControlsEnabled()
		{
			SetAllControlsEnabled(false);
			m_numericSegmentsLength.Enabled = true;
			m_numericSegmentsNumber.Enabled = true;
			m_radioSegmentsLength.Enabled = true;
			m_radioSegmentsNumber.Enabled = true;
			m_buttonLinearize.Enabled = true;
		}

		public void SetAllControlsEnabled(bool enabled)
		{
			m_labelAngle.Enabled = enabled;
			m_labelLength.Enabled = enabled;
			m_buttonConvertToArc.Enabled = enabled;
			m_buttonConvertToLine.Enabled = enabled;
			m_buttonConvertToQuad.Enabled = enabled;
			m_buttonInsert.Enabled = enabled;
			m_buttonLinearize.Enabled = enabled;
			m_buttonRemove.Enabled = enabled;
			m_numericAngle.Enabled = enabled;
			m_numericLength.Enabled = enabled;
			m_numericSegmentsLength.Enabled = enabled;
			m_numericSegmentsNumber.Enabled = enabled;
			m_radioSegmentsLength.Enabled = enabled;
			m_radioSegmentsNumber.Enabled = enabled;
		}

		/// <summary>
		/// Applies the saved segmentation settings. Only the field of the unchosen option is made
		/// read-only; the other keeps its earlier ReadOnly state.
		/// </summary>
		private void UpdateVisualSettings()
		{
			m_updating = true;
																							
			m_numericSegmentsLength.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.SegmentationLength;
			m_numericSegmentsNumber.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.SegmentationNumber;

			if (Get.PritezaSettings.CurrentUserSettings.ApplySegmentationLength)
			{
				m_numericSegmentsNumber.ReadOnly = true;
				m_radioSegmentsLength.Checked = true;
			}
			else
			{
				m_numericSegmentsLength.ReadOnly = true;
				m_radioSegmentsNumber.Checked = true;
			}

			m_updating = false;
		}

		public void SetTool(TransformObjectTool tool)
		{
			// Detaches from the previous view so the old tool no longer drives this toolbar.
			if (m_tool != null)
				m_tool.View.ModifyingObjectEvent -= OnObjectChangedUI;

			m_tool = tool;

			m_tool.View.ModifyingObjectEvent += OnObjectChangedUI;
			// Each newly set tool starts with all conversion and edit buttons enabled.
			SetConversionEnabled(true);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Text = FrameworkStrings.FREE_CONSTRUCTION_OPTIONS;

			// Инициализация текста кнопок
			m_buttonInsert.Text = FrameworkStrings.INSERT_POINT;
			m_buttonConvertToLine.Text = FrameworkStrings.CURVE_TO_LINE;
			m_buttonConvertToQuad.Text = FrameworkStrings.LINE_TO_CURVE;
			m_buttonRemove.Text = FrameworkStrings.REMOVE_POINT;
			m_buttonSwitchMode.Text = FrameworkStrings.SWITCH_EDITING_MODE;

			UpdateVisualSettings();
		}

		void OnInsert(object sender, EventArgs e)
		{
			m_tool.Insert();
			OnObjectChanged();
			SetViewFocus();
		}

		void OnRemove(object sender, EventArgs e)
		{
			m_tool.Delete();
			OnObjectChanged();
			SetViewFocus();
		}

		void OnConvertToQuadClick(object sender, EventArgs e)
		{
			m_tool.ConvertToQuad();
			OnObjectChanged();
			SetViewFocus();
		}

		void OnConvertToLineClick(object sender, EventArgs e)
		{
			m_tool.ConvertToLine();
			UpdateSwitchButton();
			OnObjectChanged();
			SetViewFocus();
		}

		void OnConvertToArcClick(object sender, EventArgs e)
		{
			m_tool.ConvertToArc();
			UpdateSwitchButton();
			OnObjectChanged();
			SetViewFocus();
		}

		void OnObjectChangedUI()
		{
			// An invalid segment shows NaN in both fields instead of stale numbers.
			if (!m_tool.IsCurrentSegmentValid)
			{
				m_numericLength.SetValue(DoubleEx.NaN);
				m_numericAngle.SetValue(DoubleEx.NaN);
			}
			else
			{
				m_numericLength.SetValue(m_tool.CurrentSegmentLength);
				m_numericAngle.SetValue(m_tool.CurrentSegmentAngle);
			}

			UpdateLinearizationBlock();
		}

		void OnLengthValueChanged(object sender, EventArgs e)
		{
			// Writes the typed length straight into the tool's current segment, then repaints the
			// view.
			m_tool.CurrentSegmentLength = (double)m_numericLength.Value;

			OnObjectChanged();
			SetViewFocus();
		}

		void OnAngleValueChanged(object sender, EventArgs e)
		{
			m_tool.CurrentSegmentAngle = (double)m_numericAngle.Value;

			OnObjectChanged();
			SetViewFocus();
		}

		public void Show()
		{
			base.Show();
			// Moves keyboard focus within the active form before the fields are refreshed.
			if (Form.ActiveForm != null)
				Form.ActiveForm.SelectNextControl(Frame, false, true, true, false);

			OnObjectChangedUI();
			UpdateSwitchButton();
		}

		private void OnChooseSegmentType(object sender, EventArgs e)
		{
			if (m_updating)
				return;

			// Only the field whose radio button is checked stays editable;
			// UpdateLinearizationBlock recomputes the other one.
			m_numericSegmentsLength.ReadOnly = !m_radioSegmentsLength.Checked;
			m_numericSegmentsNumber.ReadOnly = !m_radioSegmentsNumber.Checked;

			SetViewFocus();
		}

		void Linearize(object sender, EventArgs e)
		{
			if (m_radioSegmentsLength.Checked)
			{
				// In length mode, the shape is split into parts of the given length.
				m_tool.LinearizeCurrentSegment(m_numericSegmentsLength.GetValue());
			}
			else if (m_radioSegmentsNumber.Checked)
			{
				// The cast drops the fraction, because the field allows one decimal place: 20.7
				// becomes 20 segments.
				m_tool.LinearizeCurrentSegment((int)m_numericSegmentsNumber.Value);
			}

			UpdateSwitchButton();
			OnObjectChanged();
			SetViewFocus();
		}

		void m_numericSegmentsLength_TextChanged(object sender, EventArgs e)
		{
			if (!m_updating)
				UpdateLinearizationBlock();
		}

		void OnSegmentsNumberChanged(object sender, EventArgs e)
		{
			if (!m_updating)
				UpdateLinearizationBlock();
		}

		void UpdateLinearizationBlock()
		{
			if (m_tool == null)
				return;

			if (m_tool.CurrentSegmentShape == null)
				return;

			m_updating = true;

			// The Maximum is set back to 100 on every recompute.
			m_numericSegmentsNumber.Maximum = (decimal)100;

			if (m_numericSegmentsNumber.ReadOnly)
			{
				// In length mode, the count shown is the number of points that Linearizer.Make
				// returns for that length.
				var points = (System.Collections.Generic.List<Priteza.Geom2D.Point2D>)Priteza.Geom2D.Shapes.Tools.Linearizer.Make(m_numericSegmentsLength.GetValue(), m_tool.CurrentSegmentShape);
				m_numericSegmentsNumber.SetValue(points.Count, true);
			}

			if (m_numericSegmentsLength.ReadOnly)
			{
				// In count mode, the field value plus one goes to GetPartLength: with 20 in the
				// field, 21 is passed.
				double value = Priteza.Geom2D.Shapes.Tools.Linearizer.GetPartLength((int)m_numericSegmentsNumber.GetValue() + 1, m_tool.CurrentSegmentShape);
				m_numericSegmentsLength.SetValue(value, true);
			}

			// The current values and chosen mode are stored so that UpdateVisualSettings restores
			// them on the next load.
			Get.PritezaSettings.CurrentUserSettings.SegmentationLength = (double)m_numericSegmentsLength.Value;
			Get.PritezaSettings.CurrentUserSettings.SegmentationNumber = (double)m_numericSegmentsNumber.Value;
			Get.PritezaSettings.CurrentUserSettings.ApplySegmentationLength = m_radioSegmentsLength.Checked;
			m_updating = false;
		}

		void OnObjectChanged()
		{
			m_tool.View.Invalidate();
		}

		void SetViewFocus()
		{
			m_tool.View.Focus();
		}

		public void SetQuadEnableState(bool enabled)
		{
			m_buttonConvertToLine.Enabled = enabled;
			m_buttonConvertToQuad.Enabled = enabled;
			m_buttonConvertToArc.Enabled = enabled;
		}

		public void SetConversionEnabled(bool enabled)
		{
			m_buttonConvertToArc.Enabled = enabled;
			m_buttonConvertToQuad.Enabled = enabled;
			m_buttonConvertToLine.Enabled = enabled;
			m_buttonInsert.Enabled = enabled;
			m_buttonLinearize.Enabled = enabled;
			m_buttonRemove.Enabled = enabled;
		}

		public void UpdateSwitchButton()
		{
			var isFreeConstructionMode = m_tool.TransformType == TransformTypes.Free;

			m_panelFreeConstructionProperties.Enabled = isFreeConstructionMode;
			// The description and icon name the mode a click would switch to, not the current one.
			m_buttonSwitchMode.Description = isFreeConstructionMode ? FrameworkStrings.SWITCH_TO_SIMPLE_EDIT_MODE : FrameworkStrings.SWITCH_TO_FREE_CONSTRUCTION_MODE;
			m_buttonSwitchMode.Icon = isFreeConstructionMode ? m_iconSimpleEditMode : m_iconFreeConstructionMode;
			m_buttonSwitchMode.Enabled = m_tool.EnabledSwitchingEditingMode();
			// Segmentation stays usable in free mode, or whenever the tool forbids switching
			// modes.
			m_panelSegmentation.Enabled = isFreeConstructionMode || !m_buttonSwitchMode.Enabled;
		}

		void SwitchEditingMode(object sender, EventArgs e)
		{
			// Passes the bitwise complement of the current TransformType; this flips the mode only
			// for enum values that are each other's complement.
			m_tool.SetTransformTypes(~m_tool.TransformType);
		}
	}
}

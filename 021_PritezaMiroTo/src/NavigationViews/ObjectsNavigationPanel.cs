/*
 * Drives a previous/next strip for stepping through building elements. UpdatePrevNextButtons reads
 * the UI manager's work and view modes to enable the buttons and choose the label. A click passes
 * a direction flag into switchObjects, which uses the same modes to pick a ViewNavigation or
 * PlanNavigation step. The label and the step are chosen by separate branch chains, so a mode
 * added to one chain needs adding to the other. Icons come from the skin manager through
 * UpdateSkin, which runs again on each theme change.
 */
using System;
using ApertureCommands;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.NavigationViews
{
	internal partial class ObjectsNavigationPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Reads and writes of Cursor go to this stored value, not to the base control's property,
		/// and it starts as Cursors.Default.
		/// </summary>
		public override System.Windows.Forms.Cursor Cursor { get; set; } = System.Windows.Forms.Cursors.Default;

		public ObjectsNavigationPanel()
		{
			InitializeComponent();
			// Outside design mode, the designer's placeholder letters are cleared so that only
			// icons show.
			if (!DesignMode)
			{
				m_buttonNext.Text = string.Empty;
				m_buttonPrev.Text = string.Empty;
			}
			// UpdateSkin is not called here, so the icons stay unset until UpdateSkin is called or
			// a theme change is raised.
			Get.SkinManager.SkinThemeChanged += this.SkinManager_SkinThemeChanged;
		}

		internal void UpdateSkin()
		{
			m_buttonNext.Icon = Get.SkinManager.GetIconById("Main\\arrow_ri.ico", 16);
			m_buttonPrev.Icon = Get.SkinManager.GetIconById("Main\\arrow_le.ico", 16);
		}

		private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
		{
			this.UpdateSkin();
		}

		/// <summary>
		/// This is recomputed from the current modes on each call, and nothing is kept between
		/// calls. A combination that matches no branch leaves the label's previous text in place.
		/// </summary>
		public void UpdatePrevNextButtons()
		{
			WorkModes curWorkMode = Get.UIManager.WorkMode;
			ViewModes curViewMode = Get.UIManager.ViewMode;
			// Only these four form-window modes disable the buttons. FormWindowDetail keeps them
			// enabled, although its label is cleared in the top views.
			if (curWorkMode == WorkModes.FormWindow
				|| curWorkMode == WorkModes.FormWindowAdv
				|| curWorkMode == WorkModes.FormWindowSection
				|| curWorkMode == WorkModes.FormWindowInterior)
			{
				m_buttonPrev.Enabled = m_buttonNext.Enabled = false;
			}
			else
			{
				m_buttonPrev.Enabled = m_buttonNext.Enabled = true;
			}

			if (curViewMode == ViewModes.Outside_Span)
			{
				m_label.Text = ControlsStrings.PREVNEXT_DOORWIN;
			}
			else if (curViewMode == ViewModes.Outside
				|| curViewMode == ViewModes.Outside_Rotate)
			{
				// In the outside views, work modes that handle doors, windows or objects get the
				// mural-faces label. Every other work mode gets the plain mural label.
				if (curWorkMode == WorkModes.Doorwin
					|| curWorkMode == WorkModes.Mural
					|| curWorkMode == WorkModes.Object
					|| curWorkMode == WorkModes.ObjectInWin
					|| curWorkMode == WorkModes.ObjectAdjust)
				{
					m_label.Text = ControlsStrings.PREVNEXT_MURAL_FACES;
				}
				else
				{
					m_label.Text = ControlsStrings.PREVNEXT_MURAL;
				}
			}
			else if (curViewMode == ViewModes.Wallspaces ||
				curViewMode == ViewModes.Wallspace_Rotate)
			{
				m_label.Text = ControlsStrings.PREVNEXT_WALL;
			}
			else if (curViewMode == ViewModes.RoofDormer)
			{
				m_label.Text = ControlsStrings.PREVNEXT_ROOFDORMER;
			}
			else if (curViewMode == ViewModes.Top
					|| curViewMode == ViewModes.Ceiling
					|| curViewMode == ViewModes.Top_Rotate)
			{
				// In the top and ceiling views the label follows the work mode. A work mode with
				// no case leaves the text unchanged.
				switch (Get.UIManager.WorkMode)
				{
					case WorkModes.Wall:
					case WorkModes.WallSection:
					case WorkModes.WallSectionDraftTools:
						m_label.Text = ControlsStrings.PREVNEXT_WALL;
						break;
					case WorkModes.Mural:
						m_label.Text = ControlsStrings.PREVNEXT_MURAL;
						break;
					case WorkModes.Doorwin:
						m_label.Text = ControlsStrings.PREVNEXT_DOORWIN;
						break;
					case WorkModes.Roof:
						m_label.Text = ControlsStrings.PREVNEXT_ROOF;
						break;
					case WorkModes.RoofDormer:
						m_label.Text = ControlsStrings.PREVNEXT_ROOFDORMER;
						break;
					case WorkModes.Object:
					case WorkModes.ObjectInWin:
					case WorkModes.ObjectAdjust:
						m_label.Text = ControlsStrings.PREVNEXT_OBJECT;
						break;
					// In room selection the label follows the view mode, for example floor for Top
					// and ceiling for Ceiling. A view mode without a case keeps the old text.
					case WorkModes.RoomSelection:

						switch (Get.UIManager.ViewMode)
						{

							case ViewModes.Top:
								m_label.Text = ControlsStrings.PREVNEXT_FLOOR;
								break;
							case ViewModes.Wallspaces:
								m_label.Text = ControlsStrings.PREVNEXT_WALL;
								break;

							case ViewModes.Outside_Rotate:
							case ViewModes.Outside:
								m_label.Text = ControlsStrings.PREVNEXT_MURAL;
								break;
							case ViewModes.Outside_Span:
								m_label.Text = ControlsStrings.PREVNEXT_DOORWIN;
								break;
							case ViewModes.Ceiling:
								m_label.Text = ControlsStrings.PREVNEXT_CEILING;
								break;
							case ViewModes.RoofDormer:
								m_label.Text = ControlsStrings.PREVNEXT_ROOFDORMER;
								break;
						}
						break;
					case WorkModes.FormWindow:
					case WorkModes.FormWindowAdv:
					case WorkModes.FormWindowSection:
					case WorkModes.FormWindowInterior:
					case WorkModes.FormWindowDetail:
						m_label.Text = string.Empty;
						break;
				}
			}
			else
			{
				// Only these view modes clear the label. Any other unlisted view mode keeps
				// whatever text was set before.
				if (curViewMode == ViewModes.Drag
					|| curViewMode == ViewModes.Freeze
					|| curViewMode == ViewModes.Inside
					|| curViewMode == ViewModes.PaintTexture
					|| curViewMode == ViewModes.Level_Objects
					|| curViewMode == ViewModes.Ortho)
				{
					m_label.Text = string.Empty;
				}
			}
		}

		private void OnPrevButtonClicked(object sender, EventArgs e)
		{
			switchObjects(false);
		}

		private void OnNextButtonClicked(object sender, EventArgs e)
		{
			switchObjects(true);
		}

		/// <summary>
		/// Here forward is true for Next and false for Prev. Each branch calls the matching Next or
		/// Previous method, and a mode with no branch or case does nothing.
		/// </summary>
		private void switchObjects(bool forward)
		{
			ViewModes curViewMode = Get.UIManager.ViewMode;

			if (curViewMode == ViewModes.Outside_Span)
			{
				if (forward)
				{
					ViewNavigation.NextDoorWinObject();
				}
				else
				{
					ViewNavigation.PreviousDoorWinObject();
				}
			}
			else if (curViewMode == ViewModes.Outside)
			{
				WorkModes curWorkMode = Get.UIManager.WorkMode;
				if (curWorkMode == WorkModes.Doorwin
					|| curWorkMode == WorkModes.Mural
					|| curWorkMode == WorkModes.Object
					|| curWorkMode == WorkModes.ObjectInWin
					|| curWorkMode == WorkModes.ObjectAdjust)
				{
					// When no mural face is current, the step moves between whole murals.
					// Otherwise it moves between the faces of the current mural.
					if (Get.CurrentMuralFace == null)
					{
						if (forward)
						{
							ViewNavigation.NextMurals();
						}
						else
						{
							ViewNavigation.PreviousMurals();
						}
					}
					else
					{
						if (forward)
						{
							ViewNavigation.NextMuralFaces();
						}
						else
						{
							ViewNavigation.PreviousMuralFaces();
						}
					}
				}
				else
				{
					if (forward)
					{
						ViewNavigation.NextMurals();
					}
					else
					{
						ViewNavigation.PreviousMurals();
					}
				}
			}
			else if (curViewMode == ViewModes.Outside_Rotate)
			{
				if (forward)
				{
					ViewNavigation.NextMurals();
				}
				else
				{
					ViewNavigation.PreviousMurals();
				}
			}
			else if (curViewMode == ViewModes.Wallspaces)
			{
				if (forward)
				{
					PlanNavigation.NextWall();
				}
				else
				{
					PlanNavigation.PreviousWall();
				}
			}
			else if (curViewMode == ViewModes.RoofDormer)
			{
				if (forward)
				{
					PlanNavigation.NextRoofDormer();
				}
				else
				{
					PlanNavigation.PreviousRoofDormer();
				}
			}
			else if (curViewMode == ViewModes.Top
				|| curViewMode == ViewModes.Ceiling
				|| curViewMode == ViewModes.Top_Rotate)
			{
				// The top and ceiling views step by work mode: wall modes step walls and object
				// modes step own objects. The form-window modes have no case, so a click does
				// nothing.
				WorkModes curWorkMode = Get.UIManager.WorkMode;
				switch (curWorkMode)
				{
					case WorkModes.Wall:
					case WorkModes.WallSection:
					case WorkModes.WallSectionDraftTools:
						if (forward)
						{
							PlanNavigation.NextWall();
						}
						else
						{
							PlanNavigation.PreviousWall();
						}
						break;
					case WorkModes.Mural:
						if (forward)
						{
							ViewNavigation.NextMurals();
						}
						else
						{
							ViewNavigation.PreviousMurals();
						}
						break;
					case WorkModes.Doorwin:
						if (forward)
						{
							PlanNavigation.NextDoorWin();
						}
						else
						{
							PlanNavigation.PreviousDoorWin();
						}
						break;
					case WorkModes.Roof:
						if (forward)
						{
							PlanNavigation.NextRoof();
						}
						else
						{
							PlanNavigation.PreviousRoof();
						}
						break;
					case WorkModes.RoofDormer:
						if (forward)
						{
							PlanNavigation.NextRoofDormer();
						}
						else
						{
							PlanNavigation.PreviousRoofDormer();
						}
						break;
					case WorkModes.Object:
					case WorkModes.ObjectInWin:
					case WorkModes.ObjectAdjust:
						if (forward)
						{
							ViewNavigation.NextOwnObject();
						}
						else
						{
							ViewNavigation.PreviousOwnObject();
						}
						break;
					case WorkModes.RoomSelection:
						switch (Get.UIManager.ViewMode)
						{
							case ViewModes.Outside:
							case ViewModes.Outside_Rotate:
								if (forward)
								{
									ViewNavigation.NextMurals();
								}
								else
								{
									ViewNavigation.PreviousMurals();
								}
								break;
							case ViewModes.Wallspaces:
								if (forward)
								{
									PlanNavigation.NextWall();
								}
								else
								{
									PlanNavigation.PreviousWall();
								}
								break;
							case ViewModes.Outside_Span:
								if (forward)
								{
									ViewNavigation.NextDoorWinObject();
								}
								else
								{
									ViewNavigation.PreviousDoorWinObject();
								}
								break;
							case ViewModes.RoofDormer:
								if (forward)
								{
									PlanNavigation.NextRoofDormer();
								}
								else
								{
									PlanNavigation.PreviousRoofDormer();
								}
								break;
						}
						break;
				}
			}
		}
	}
}

/*
 * Shows one explorer panel at a time under a header button, and keeps the button's caption in step
 * with it. The explorer is chosen either from the application's current work mode, through the
 * parameterless UpdateExplorerControl, or from the drop-down menu under the button, through
 * UpdateExplorerControl(ExplorerType). Both paths hide the previous explorer, store the new one in
 * m_currentExplorer and show it, or bring the empty panel forward when nothing matches. The button
 * caption doubles as state: in Walls mode it decides whether the walls or the project-variation
 * explorer is meant. Choosing from the menu can also switch the work mode when the auto-change
 * setting is on.
 */
using System;
using System.Windows;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Settings;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using WPFControls.Explorers;

namespace Priteza.MiroTo.Explorers
{
    public partial class ExplorerControl : UserControl
    {
        /// <summary>
        /// Explorer currently shown, or null while the empty panel is in front; every switch hides
        /// this one before replacing it.
        /// </summary>
        private IExplorer m_currentExplorer;
        /// <summary>
        /// Tooltip tied to the window handle: created when the handle is created and disposed when
        /// the handle is destroyed or the control is disposed.
        /// </summary>
        private ToolTip m_toolTip;
        /// <summary>
        /// Set only for the duration of the parameterless UpdateExplorerControl, so a nested call
        /// made while it runs returns at once.
        /// </summary>
        private bool m_updateInProgress = false;

        /// <summary>
        /// Lets subscribers react to a drag entering, for the WPF drag type; the handler below
        /// raises it.
        /// </summary>
        public event System.Windows.DragEventHandler WpfDragEnter;
        /// <summary>
        /// WinForms counterpart of WpfDragEnter, raised from ExplorerControl_DragEnter.
        /// </summary>
        public event System.Windows.Forms.DragEventHandler ExplorerDragEnter;

        public bool IsExplorerActiveInLeftPanel { get; set; }

        /// <summary>
        /// When true, UpdateExplorerControlIfInForm refreshes the explorer and DeactivateExplorer
        /// does nothing.
        /// </summary>
        public bool IsExplorerInForm { get; set; }

        /// <summary>
        /// One instance per explorer kind; the two resolve methods and UpdateExplorer hand these
        /// same objects out, so comparing with m_currentExplorer by reference tells whether a
        /// switch is needed.
        /// </summary>
        readonly KitchenElementExplorerControl m_kitchenExplorer;
        readonly RoomElementExplorerControl m_roomExplorer;
        readonly LightExplorerControl m_lightExplorer;
        readonly TileExplorerControl m_tileExplorer;
        readonly WallExplorerControl m_wallExplorer;
        readonly AperturesExplorerControl m_aperturesExplorer;
        readonly RoofExplorerControl m_roofExplorer;
        readonly ViewPointsExplorerControl m_viewPointsExplorer;
        readonly OutputPagesExplorerControl m_outputPagesExplorer;
        readonly EdgesExplorerControl m_edgesExplorer;
        readonly MaterialsExplorerControl m_materialExplorer;
        readonly ProjectVariationExplorerControl m_projectVariationExplorer;

        private void UpdateExplorerSkins(object sender, EventArgs e)
        {
            SkinChange();
        }

        /// <summary>
        /// Reskins the kitchen, room, tile, light and material explorers, then recolors this
        /// control and its button from ColorSchema and reloads the 16-pixel arrow icon from the
        /// skin manager.
        /// </summary>
        private void SkinChange()
        {
            m_kitchenExplorer.SkinChange();
            m_roomExplorer.SkinChange();
            m_tileExplorer.SkinChange();
            m_lightExplorer.SkinChange();
            m_materialExplorer.SkinChange();

            BackColor = ColorSchema.PanelBackgroundColor;
            m_buttonExplorer.Icon = Get.SkinManager.GetIconById("Main\\arrow_ri_2.ico", 16);
            m_buttonExplorer.ForeColor = ColorSchema.FontColor;
            m_buttonExplorer.BackColor = ColorSchema.ButtonBackColor;
        }

        /// <summary>
        /// Disposing and nulling the tooltip here and in the Disposed handler means whichever runs
        /// second sees null and skips the second Dispose.
        /// </summary>
        private void ExplorerControl_HandleDestroyed(object sender, EventArgs e)
        {
            if (m_toolTip != null)
            {
                m_toolTip.Dispose();
                m_toolTip = null;
            }
        }

        /// <summary>
        /// A fresh tooltip is made each time a handle is created, so a control whose handle is
        /// recreated gets a new one after the old was disposed.
        /// </summary>
        private void ExplorerControl_HandleCreated(object sender, EventArgs e)
        {
            m_toolTip = new ToolTip();
        }

        private void ExplorerControl_Disposed(object sender, EventArgs e)
        {
            if (m_toolTip != null)
            {
                m_toolTip.Dispose();
                m_toolTip = null;
            }
        }

        private void ExplorerControl_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Returns the control to its empty state: hides any current explorer, forgets it, resets
        /// the caption to the plain default and brings the empty panel forward.
        /// </summary>
        private void HideExplorerControl()
        {
            if (m_currentExplorer != null)
            {
                m_currentExplorer.HideExplorer();
            }
            m_currentExplorer = null;
            m_buttonExplorer.Text = FrameworkStrings.DEFAULT_EXPLORER;
            VoidExplorer();
        }

        private void ExplorerControl_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The null check keeps the raise from throwing when nobody has subscribed.
            if (ExplorerDragEnter != null)
            {
                ExplorerDragEnter(sender, e);
            }
        }

        private void ExplorerControl_WpfDragEnter(object sender, System.Windows.DragEventArgs e)
        {
            // Same forwarding as the WinForms drag handler, but for WPF drag arguments.
            if (WpfDragEnter != null)
            {
                WpfDragEnter(sender, e);
            }
        }

        private void UpdateExplorerControlIfInForm()
        {
            if (IsExplorerInForm)
                UpdateExplorerControl();
        }

        public void UpdateExplorerControl()
        {
            // I launched the explorer update from here
            // So have to check before

            if (m_updateInProgress)
                return;

            // The finally block below clears the flag even when ShowExplorer or HideExplorer
            // throws, so later updates are not blocked for good.
            m_updateInProgress = true;
            try
            {
                // Also rewrites the button caption as a side effect, so the caption matches the
                // mode even if no switch follows.
                IExplorer explorer = ResolveWorkMode();

                // No explorer for this mode: bring the empty panel forward and hide whatever was
                // showing.
                if (explorer == null)
                {
                    VoidExplorer();
                    if (m_currentExplorer != null)
                    {
                        m_currentExplorer.HideExplorer();
                    }
                    m_currentExplorer = null;
                    return;
                }
                else if (explorer == m_currentExplorer)
                {
                    // Same explorer already showing: return without hiding and re-showing it.
                    return;
                }
                // Hide the old explorer first so that only the new one is left visible.
                if (explorer != m_currentExplorer && m_currentExplorer != null)
                {
                    m_currentExplorer.HideExplorer();
                }
                m_currentExplorer = explorer;
                m_currentExplorer.ShowExplorer();
            }
            finally
            {
                m_updateInProgress = false;
            }
        }

        /// <summary>
        /// Maps UIManager.WorkMode to an explorer field and writes the caption as "DEFAULT_EXPLORER
        /// (section)" via string.Format; for example Lights2 gives the light explorer with the
        /// lights label in brackets. Modes without a case get the plain default caption and null,
        /// which makes the caller bring the empty panel forward.
        /// </summary>
        private IExplorer ResolveWorkMode()
        {
            switch (UIManager.WorkMode)
            {
                case Priteza.Framework.UI.WorkModes.Pick:
                case Priteza.Framework.UI.WorkModes.Select:
                case Priteza.Framework.UI.WorkModes.Pick2:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.OBJECTS);
                    return m_roomExplorer;
                case Priteza.Framework.UI.WorkModes.CompositionElement:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.KITCHEN);
                    return m_kitchenExplorer;
                case Priteza.Framework.UI.WorkModes.Lights:
                case Priteza.Framework.UI.WorkModes.Lights2:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.LIGHTS);
                    return m_lightExplorer;
                case Priteza.Framework.UI.WorkModes.Tiles:
                case Priteza.Framework.UI.WorkModes.Tiles2:
                case Priteza.Framework.UI.WorkModes.Mosaics:
                case Priteza.Framework.UI.WorkModes.Mosaics2:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.TILES);
                    return m_tileExplorer;
                case Priteza.Framework.UI.WorkModes.Walls:
                    // In Walls mode the current caption decides: if it ends with the
                    // project-variations label plus ")", as UpdateExplorer writes it for
                    // ProjectVariation, that explorer stays and the caption is left as it is.
                    // Otherwise the caption switches to walls. Because of this, the Walls mode
                    // that ChangeExplorer sets after Project variations is picked resolves back to
                    // the same explorer.
                    if (m_buttonExplorer.Text.EndsWith(FrameworkStrings.PROJECT_VARIATIONS + ")"))
                    {
                        return m_projectVariationExplorer;
                    }
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.WALLS);
                    return m_wallExplorer;
                case Priteza.Framework.UI.WorkModes.Aperture:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.APERTURES);
                    return m_aperturesExplorer;
                case Priteza.Framework.UI.WorkModes.Roofs:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.ROOFS);
                    return m_roofExplorer;
                case Priteza.Framework.UI.WorkModes.LightningPoint:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.VIEW_POINTS);
                    return m_viewPointsExplorer;
                case Priteza.Framework.UI.WorkModes.OutputPage:
                case Priteza.Framework.UI.WorkModes.Output2:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.OUTPUT_PAGES);
                    return m_outputPagesExplorer;
                case Priteza.Framework.UI.WorkModes.Edge:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.EDGES);
                    return m_edgesExplorer;
                case Priteza.Framework.UI.WorkModes.Colors:
                case Priteza.Framework.UI.WorkModes.RegionColors:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.MATERIALS);
                    return m_materialExplorer;
            }
            m_buttonExplorer.Text = FrameworkStrings.DEFAULT_EXPLORER;
            return null;
        }

        /// <summary>
        /// Same mode mapping as ResolveWorkMode, including the caption check for Walls, but it
        /// returns ExplorerType values, never touches the caption, and falls back to Objects
        /// instead of null.
        /// </summary>
        private ExplorerType ResolveWorkModeNewExplorer()
        {
            switch (UIManager.WorkMode)
            {
                case Priteza.Framework.UI.WorkModes.Pick:
                case Priteza.Framework.UI.WorkModes.Select:
                case Priteza.Framework.UI.WorkModes.Pick2:
                    return ExplorerType.Objects;
                case Priteza.Framework.UI.WorkModes.CompositionElement:
                    return ExplorerType.CompositionElement;
                case Priteza.Framework.UI.WorkModes.Lights:
                case Priteza.Framework.UI.WorkModes.Lights2:
                    return ExplorerType.Lights;
                case Priteza.Framework.UI.WorkModes.Tiles:
                case Priteza.Framework.UI.WorkModes.Tiles2:
                case Priteza.Framework.UI.WorkModes.Mosaics:
                case Priteza.Framework.UI.WorkModes.Mosaics2:
                    return ExplorerType.Tiles;
                case Priteza.Framework.UI.WorkModes.Walls:
                    if (m_buttonExplorer.Text.EndsWith(FrameworkStrings.PROJECT_VARIATIONS + ")"))
                    {
                        return ExplorerType.ProjectVariation;
                    }
                    return ExplorerType.Walls;
                case Priteza.Framework.UI.WorkModes.Aperture:
                    return ExplorerType.Apertures;
                case Priteza.Framework.UI.WorkModes.Roofs:
                    return ExplorerType.Roofs;
                case Priteza.Framework.UI.WorkModes.LightningPoint:
                    return ExplorerType.Viewpoints;
                case Priteza.Framework.UI.WorkModes.OutputPage:
                case Priteza.Framework.UI.WorkModes.Output2:
                    return ExplorerType.OutputPages;
                case Priteza.Framework.UI.WorkModes.Edge:
                    return ExplorerType.Edges;
                case Priteza.Framework.UI.WorkModes.Colors:
                case Priteza.Framework.UI.WorkModes.RegionColors:
                    return ExplorerType.Materials;
            }
            return ExplorerType.Objects;
        }

        private void m_toogleExplorerPosition_Click(object sender, EventArgs e)
        {
            // The returned flag becomes the new placement and is then pushed to the child
            // explorers.
            IsExplorerInForm = MainPritezaOperations.SwitchExplorerBetweenFormAndLeftPanel();
            SetExplorerInForm(IsExplorerInForm);
        }

        /// <summary>
        /// Only direct child controls that implement IExplorer are told; explorers nested deeper in
        /// other panels are not reached by this loop.
        /// </summary>
        public void SetExplorerInForm(bool value)
        {
            IsExplorerInForm = value;
            foreach (System.Windows.Forms.Control ctrl in this.Controls)
            {
                IExplorer explorer = ctrl as IExplorer;
                if (explorer != null)
                    explorer.SetExplorerInForm(value);
            }
        }

        /// <summary>
        /// The empty panel fills the area below the header, so bringing it to the front hides
        /// whatever explorer sits behind it.
        /// </summary>
        private void VoidExplorer()
        {
            m_panelVoidExplorer.BringToFront();
        }

        /// <summary>
        /// Only applies in the left-panel placement; an explorer shown in a form stays up. Unlike
        /// HideExplorerControl, it leaves the caption and the panel order unchanged.
        /// </summary>
        public void DeactivateExplorer()
        {
            if (IsExplorerInForm)
                return;

            if (m_currentExplorer == null)
                return;

            m_currentExplorer.HideExplorer();
            m_currentExplorer = null;
        }

        /// <summary>
        /// Button that keeps its highlight color when the mouse leaves; it is set on a button click
        /// and whenever an explorer is picked from the menu.
        /// </summary>
        AdvancedButton m_buttonActive = null;

        private void m_agComponents_Click(object sender, EventArgs e)
        {
            ShowExplorerMenu();
            m_buttonActive = m_buttonExplorer;
        }

        /// <summary>
        /// Drops the list of explorers down under the explorer button; the chosen one is shown
        /// (with its work mode when the auto-change setting is on) and the button stays marked.
        /// </summary>
        private void ShowExplorerMenu()
        {
            var menu = new ContextMenuStrip();
            AddExplorerMenuItem(menu, FrameworkStrings.OBJECTS, ExplorerType.Objects);
            AddExplorerMenuItem(menu, FrameworkStrings.KITCHEN, ExplorerType.CompositionElement);
            AddExplorerMenuItem(menu, FrameworkStrings.LIGHTS, ExplorerType.Lights);
            AddExplorerMenuItem(menu, FrameworkStrings.TILES, ExplorerType.Tiles);
            AddExplorerMenuItem(menu, FrameworkStrings.WALLS, ExplorerType.Walls);
            AddExplorerMenuItem(menu, FrameworkStrings.APERTURES, ExplorerType.Apertures);
            AddExplorerMenuItem(menu, FrameworkStrings.ROOFS, ExplorerType.Roofs);
            AddExplorerMenuItem(menu, FrameworkStrings.VIEW_POINTS, ExplorerType.Viewpoints);
            AddExplorerMenuItem(menu, FrameworkStrings.OUTPUT_PAGES, ExplorerType.OutputPages);
            AddExplorerMenuItem(menu, FrameworkStrings.PROJECT_VARIATIONS, ExplorerType.ProjectVariation);
            AddExplorerMenuItem(menu, FrameworkStrings.EDGES, ExplorerType.Edges);
            AddExplorerMenuItem(menu, FrameworkStrings.MATERIALS, ExplorerType.Materials);
            // The point is in button coordinates, so y equal to the button's height (32 in the
            // designer) drops the menu just below the button's bottom edge.
            menu.Show(m_buttonExplorer, new System.Drawing.Point(0, m_buttonExplorer.Height));
        }

        /// <summary>
        /// The lambda captures explorerType for each call, so each menu item switches to its own
        /// explorer and then marks the button as active.
        /// </summary>
        private void AddExplorerMenuItem(ContextMenuStrip menu, string text, ExplorerType explorerType)
        {
            menu.Items.Add(new Priteza.Framework.UI.AdvancedToolStripMenuItem(text, null, (sender, e) =>
            {
                UIUpdateExplorer(explorerType);
                OnExplorerChangedFromAny();
            }));
        }

        /// <summary>
        /// Keeps the button drawn in the active color; TheButton_MouseLeave will not reset it
        /// because it is now m_buttonActive.
        /// </summary>
        private void OnExplorerChangedFromAny()
        {
            m_buttonExplorer.ForeColor = ColorSchema.ActiveControlColor;
            m_buttonActive = m_buttonExplorer;
        }

        private void UIUpdateExplorer(ExplorerType explorerType)
        {
            UpdateExplorerControl(explorerType);
        }

        /// <summary>
        /// Menu-driven counterpart of the parameterless UpdateExplorerControl; it takes the type
        /// directly instead of reading the work mode and does not use the m_updateInProgress guard.
        /// </summary>
        public void UpdateExplorerControl(ExplorerType explorerType)
        {
            // Also sets the caption, which the Walls check in ResolveWorkMode reads later.
            IExplorer nexplorer = UpdateExplorer(explorerType);
            if (nexplorer == null)
            {
                VoidExplorer();
                if (m_currentExplorer != null)
                {
                    m_currentExplorer.HideExplorer();
                }
                m_currentExplorer = null;
                return;
            }
            else if (nexplorer == m_currentExplorer)
            {
                return;
            }
            if (nexplorer != m_currentExplorer && m_currentExplorer != null)
            {
                m_currentExplorer.HideExplorer();
            }

            // The new explorer is stored before ChangeExplorer switches the work mode. A
            // parameterless UpdateExplorerControl run during that switch then resolves to this
            // same explorer and returns early; this holds for ProjectVariation too, because the
            // caption was already set.
            m_currentExplorer = nexplorer;
            ChangeExplorer(m_currentExplorer.Type);

            m_currentExplorer.ShowExplorer();
        }

        /// <summary>
        /// Picks the explorer field for a menu choice and writes the caption as "DEFAULT_EXPLORER
        /// (section)"; a type without a case gets the plain default caption and null, and the
        /// caller then shows the empty panel.
        /// </summary>
        private IExplorer UpdateExplorer(ExplorerType workmode)
        {
            switch (workmode)
            {
                case ExplorerType.Objects:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.OBJECTS);
                    return m_roomExplorer;
                case ExplorerType.Lights:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.LIGHTS);
                    return m_lightExplorer;
                case ExplorerType.Tiles:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.TILES);
                    return m_tileExplorer;
                case ExplorerType.Walls:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.WALLS);
                    return m_wallExplorer;
                case ExplorerType.Apertures:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.APERTURES);
                    return m_aperturesExplorer;
                case ExplorerType.Roofs:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.ROOFS);
                    return m_roofExplorer;
                case ExplorerType.Viewpoints:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.VIEW_POINTS);
                    return m_viewPointsExplorer;
                case ExplorerType.OutputPages:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.OUTPUT_PAGES);
                    return m_outputPagesExplorer;
                case ExplorerType.ProjectVariation:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.PROJECT_VARIATIONS);
                    return m_projectVariationExplorer;
                case ExplorerType.Edges:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.EDGES);
                    return m_edgesExplorer;
                case ExplorerType.Materials:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.MATERIALS);
                    return m_materialExplorer;
                case ExplorerType.CompositionElement:
                    m_buttonExplorer.Text = string.Format("{0} ({1})", FrameworkStrings.DEFAULT_EXPLORER, FrameworkStrings.KITCHEN);
                    return m_kitchenExplorer;
            }
            m_buttonExplorer.Text = FrameworkStrings.DEFAULT_EXPLORER;
            return null;
        }

        /// <summary>
        /// When the auto-change setting is off, picking from the menu changes only the explorer,
        /// not the work mode. When it is on, each type maps to one representative mode; for example
        /// Tiles uses Tiles2 and OutputPages uses Output2. Walls and ProjectVariation share Walls
        /// mode, told apart later by the caption.
        /// </summary>
        private void ChangeExplorer(ExplorerType type)
        {
            if (!ModuleProperties.Instance.ExplorerSelectorAutoChangeMode)
                return;

            switch (type)
            {
                case ExplorerType.Objects:
                    SetExplorer((object)this, Priteza.Framework.UI.WorkModes.Pick);
                    break;
                case ExplorerType.CompositionElement:
                    SetExplorer((object)this, Priteza.Framework.UI.WorkModes.CompositionElement);
                    break;
                case ExplorerType.Lights:
                    SetExplorer((object)this, Priteza.Framework.UI.WorkModes.Lights);
                    break;
                case ExplorerType.Tiles:
                    SetExplorer((object)this, Priteza.Framework.UI.WorkModes.Tiles2);
                    break;
                case ExplorerType.Walls:
                case ExplorerType.ProjectVariation:
                    SetExplorer((object)this, Priteza.Framework.UI.WorkModes.Walls);
                    break;
                case ExplorerType.Apertures:
                    SetExplorer((object)this, Priteza.Framework.UI.WorkModes.Aperture);
                    break;
                case ExplorerType.Roofs:
                    SetExplorer((object)this, Priteza.Framework.UI.WorkModes.Roofs);
                    break;
                case ExplorerType.Viewpoints:
                    SetExplorer((object)this, Priteza.Framework.UI.WorkModes.LightningPoint);
                    break;
                case ExplorerType.OutputPages:
                    SetExplorer((object)this, Priteza.Framework.UI.WorkModes.Output2);
                    break;
                case ExplorerType.Edges:
                    SetExplorer((object)this, Priteza.Framework.UI.WorkModes.Edge);
                    break;
                case ExplorerType.Materials:
                    SetExplorer((object)this, Priteza.Framework.UI.WorkModes.Colors);
                    break;
            }
        }

        private void SetExplorer(object me, Priteza.Framework.UI.WorkModes mode)
        {
            // Sends the urgent mode-change message only when the mode actually differs, so picking
            // the explorer that already matches the mode sends nothing.
            if (mode != UIManager.WorkMode)
            {
                UIManager.SendMessageUrgent(new Priteza.Framework.UI.Messages.ChangeUIModeMessage(me, mode));
            }
        }

        private void TheButton_MouseEnter(object sender, EventArgs e)
        {
            AdvancedButton button = sender as AdvancedButton;

            if (button != null)
            {
                button.ForeColor = ColorSchema.ActiveControlColor;
            }
        }

        /// <summary>
        /// Restores the normal font color on leave, except for the active button, which keeps the
        /// highlight set on enter or by OnExplorerChangedFromAny.
        /// </summary>
        private void TheButton_MouseLeave(object sender, EventArgs e)
        {
            AdvancedButton button = sender as AdvancedButton;

            if (button != null && button != m_buttonActive)
            {
                button.ForeColor = ColorSchema.FontColor;
            }
        }
    }
}

/*
 * Builds the navigation area: each navigation view is wrapped in a named view panel and registered
 * with the shared view panel manager under a "NAV/..." key, and the blank panel is shown first.
 * ChangeNavigationView maps a work mode and a view mode to one of these keys and shows that panel.
 * It can also move a single shared objects navigation strip onto that panel, and it toggles height
 * strips. InitializeViewPanels must have run before ChangeNavigationView, because that method uses
 * the strips created during setup.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;
using Priteza.MiroTo.NavigationViews;

namespace Priteza.MiroTo
{
    public class NavigationPanelControl : UserControl
    {
        /// <summary>
        /// Height strip on the elevation panel; ChangeNavigationView shows or hides it in Elevation
        /// work mode.
        /// </summary>
        private Control m_elevationHeightPanel;
        /// <summary>
        /// Created on the first call that needs it, on the panel shown at that time; later calls
        /// only change its visibility and z-order.
        /// </summary>
        private Control m_pointsHeightPanel;
        /// <summary>
        /// Internal so NavigationViewPanel can expose it; registered directly as "NAV/3D" rather
        /// than wrapped in a new ViewPanel like the other views.
        /// </summary>
        internal Navigation3DPanel m_navigation3DPanel;
        /// <summary>
        /// One instance shared by all panels; AttachObjectsNavigationPanel moves it to whichever
        /// panel needs it.
        /// </summary>
        private ObjectsNavigationPanel m_objectsNavigationPanel;
        private System.ComponentModel.IContainer components;
        public NavigationPanelControl()
        {
            InitializeComponent();

            // Setup registers panels with the global view panel manager, so it is skipped when
            // hosted in the designer.
            if (!DesignMode)
            {
                InitializeViewPanels();

            }
        }
        /// <summary>
        /// The "NAV" container is registered before its child panels, and the "NAV/..." keys used
        /// here are the same strings ChangeNavigationView later passes to ShowViewPanel.
        /// </summary>
        private void InitializeViewPanels()
        {
            ViewPanelContainer container = new ViewPanelContainer();
            container.Parent = this;
            container.Name = "ViewPanelContainer";


            // Register the view panel container with the view panel manager
            Get.ViewPanelManager.RegisterViewPanelContainer("NAV", container);
            WallNavigationView wallView = new WallNavigationView();
            RoofNavigationView roofView = new RoofNavigationView();
            RoofDormerNavigationView roofDormerView = new RoofDormerNavigationView();
            MuralNavigationView muralView = new MuralNavigationView();
            ApertureNavigationView apertureView = new ApertureNavigationView();
            ElevationNavigationView elevationView = new ElevationNavigationView();
            CeilingElevationNavigationView ceilingElevationView = new CeilingElevationNavigationView();
            m_navigation3DPanel = new Navigation3DPanel();
            BlankNavigationView blankView = new BlankNavigationView();

            wallView.Name = "m_wallNavigationView";
            roofView.Name = "m_roofNavigationView";
            roofDormerView.Name = "m_roofDormerNavigationView"; ;
            muralView.Name = "m_muralNavigationView";
            apertureView.Name = "m_apertureNavigationView";
            elevationView.Name = "m_elevationNavigationView";
            ceilingElevationView.Name = "m_ceilingElevationNavigationView";
            m_navigation3DPanel.Name = "m_navigation3DPanel";
            blankView.Name = "m_blankNavigationView";

            // Fill docking lets each view take whatever space is left after any strips docked to
            // the bottom of its panel.
            wallView.Dock = DockStyle.Fill;
            roofView.Dock = DockStyle.Fill;
            roofDormerView.Dock = DockStyle.Fill;
            muralView.Dock = DockStyle.Fill;
            apertureView.Dock = DockStyle.Fill;
            elevationView.Dock = DockStyle.Fill;
            ceilingElevationView.Dock = DockStyle.Fill;
            m_navigation3DPanel.Dock = DockStyle.Fill;
            blankView.Dock = DockStyle.Fill;

            ViewPanel wallPanel = new ViewPanel();
            wallPanel.Name = "wall";
            wallView.Parent = wallPanel;

            ViewPanel roofPanel = new ViewPanel();
            roofPanel.Name = "roof";
            roofView.Parent = roofPanel;

            ViewPanel roofDormerPanel = new ViewPanel();
            roofDormerPanel.Name = "roofDormer";
            roofDormerView.Parent = roofDormerPanel;

            ViewPanel vp2 = new ViewPanel();
            vp2.Name = "mural";
            muralView.Parent = vp2;

            ViewPanel vp3 = new ViewPanel();
            vp3.Name = "aperture";
            apertureView.Parent = vp3;

            ViewPanel vp4 = new ViewPanel();
            vp4.Name = "elevation";
            elevationView.Parent = vp4;

            ViewPanel vp5 = new ViewPanel();
            vp5.Name = "ceilingElevation";
            ceilingElevationView.Parent = vp5;

            ViewPanel vp6 = new ViewPanel();
            vp6.Name = "blank";
            blankView.Parent = vp6;



            // Only the elevation strip is kept in a field because its visibility changes later;
            // the ceiling elevation strip is never touched again. The objects strip starts out on
            // the aperture panel.
            m_elevationHeightPanel = AddViewHeightPanel(vp4);
            AddViewHeightPanel(vp5);
            AttachObjectsNavigationPanel(vp3);

            Get.ViewPanelManager.RegisterViewPanel("NAV/WALL", wallPanel);
            Get.ViewPanelManager.RegisterViewPanel("NAV/ROOF", roofPanel);
            Get.ViewPanelManager.RegisterViewPanel("NAV/ROOFDORMER", roofDormerPanel);
            Get.ViewPanelManager.RegisterViewPanel("NAV/MURAL", vp2);
            Get.ViewPanelManager.RegisterViewPanel("NAV/APERTURE", vp3);
            Get.ViewPanelManager.RegisterViewPanel("NAV/ELEVATION", vp4);
            Get.ViewPanelManager.RegisterViewPanel("NAV/CEILINGELEVATION", vp5);
            Get.ViewPanelManager.RegisterViewPanel("NAV/3D", m_navigation3DPanel);
            Get.ViewPanelManager.RegisterViewPanel("NAV/BLANK", vp6);



            Get.ViewPanelManager.ShowViewPanel("NAV/BLANK");
        }

        /// <summary>
        /// Adds a bottom-docked ViewHeightPanel to the given panel, suspending layout on both while
        /// it is added, then applies the current skin to the strip with an empty type list.
        /// </summary>
        private Control AddViewHeightPanel(ViewPanel viewPanel)
        {
            ViewHeightPanel heightPanel = new ViewHeightPanel();
            heightPanel.SuspendLayout();
            viewPanel.SuspendLayout();
            heightPanel.Dock = DockStyle.Bottom;

            heightPanel.Name = "viewHeightPanel";
            heightPanel.TabIndex = 1;

            viewPanel.Controls.Add(heightPanel);

            heightPanel.ResumeLayout(false);
            viewPanel.ResumeLayout(false);
            Get.SkinManager.Skin.ProcessControlHirerarchy(heightPanel, new List<Type>());

            return heightPanel;
        }
        /// <summary>
        /// Height is not set here; AttachObjectsNavigationPanel sets it on every attach.
        /// </summary>
        private void CreateObjectsNavigationPanel()
        {

            m_objectsNavigationPanel = new ObjectsNavigationPanel();
            m_objectsNavigationPanel.Dock = DockStyle.Bottom;
            m_objectsNavigationPanel.Name = "objectsNavigationPanel";
            m_objectsNavigationPanel.TabIndex = 1;

            m_objectsNavigationPanel.UpdateSkin();


        }
        /// <summary>
        /// A control has one parent, so the strip is removed from its old panel before being added
        /// to the new one; passing null only detaches it. If it is already on the target panel, it
        /// is only sent to the back.
        /// </summary>
        private void AttachObjectsNavigationPanel(ViewPanel viewPanel)
        {

            if (m_objectsNavigationPanel == null) { CreateObjectsNavigationPanel(); }
            // 32 pixels at 96 DPI, scaled for the current display.
            m_objectsNavigationPanel.Height = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(32);

            if (m_objectsNavigationPanel.Parent == viewPanel)
            {
                // Sending it to the back makes WinForms dock it first, so it claims the bottom
                // edge before the Fill-docked view takes the rest.
                m_objectsNavigationPanel.SendToBack();
                return;
            }

            if (m_objectsNavigationPanel.Parent != null)
                m_objectsNavigationPanel.Parent.Controls.Remove(m_objectsNavigationPanel);

            if (viewPanel == null)
                return;

            viewPanel.Controls.Add(m_objectsNavigationPanel);
            m_objectsNavigationPanel.SendToBack();
        }

        /// <summary>
        /// While this control is hidden, only the "NAV" container is marked not current; the panel
        /// shown and the strips stay as they were.
        /// </summary>
        public void ChangeNavigationView(WorkModes workMode, ViewModes viewMode)
        {
            if (!this.Visible)  // if not visible then set current state to false and return
            {
                Get.ViewPanelManager.SetRootPanelContainerCurrentState("NAV", false);
                return;
            }

            // These defaults give the wall panel with no strips for Undefined and for any work
            // mode not listed below.
            bool showHeightPanel = false;
            bool showPointsHeightPanel = false;
            string navigationViewToShow = "NAV/WALL";

            // A 3D view mode overrides the work mode entirely.
            if (viewMode == ViewModes.View3D)
            {
                navigationViewToShow = "NAV/3D";
            }        
            else
            {
                // Example: Mural work mode with a 2D view mode selects "NAV/MURAL" and sets
                // showHeightPanel, so the objects strip moves from its current panel to the mural
                // panel.
                switch (workMode)
                {
                    case WorkModes.Undefined:
                        break;
                    case WorkModes.Measurement:
                        navigationViewToShow = "NAV/WALL";
                        break;
                    case WorkModes.Mural:
                        navigationViewToShow = "NAV/MURAL";
                        showHeightPanel = true;
                        break;
                    case WorkModes.Aperture:
                        navigationViewToShow = "NAV/APERTURE";
                        showHeightPanel = true;
                        break;
                    case WorkModes.Roof:
                        navigationViewToShow = "NAV/ROOF";
                        break;
                    case WorkModes.RoofDormer:
                        navigationViewToShow = "NAV/ROOFDORMER";
                        break;
                    case WorkModes.Measurement3D:
                    case WorkModes.Roof3D:
                    case WorkModes.Mural3D:
                    case WorkModes.Mural3DPlane:
                    case WorkModes.Mural3DPlanePoints:
                    case WorkModes.Aperture3D:
                    case WorkModes.Aperture3DPlane:
                    case WorkModes.RoofDormer3D:
                    case WorkModes.AgedLookPlane:
                        // In these 3D work modes the view mode picks the panel; a view mode not
                        // listed here keeps "NAV/WALL" with no strips.
                        switch (viewMode)
                        {
                            case ViewModes.Measurements:
                                navigationViewToShow = "NAV/WALL";
                                break;
                            case ViewModes.Roof:
                                navigationViewToShow = "NAV/ROOF";
                                showHeightPanel = true;
                                break;
                            case ViewModes.Mural:
                            case ViewModes.Mural3dPlane:
                                navigationViewToShow = "NAV/MURAL";
                                showHeightPanel = true;
                                break;
                            case ViewModes.Aperture:
                                navigationViewToShow = "NAV/APERTURE";
                                showHeightPanel = true;
                                break;
                            case ViewModes.RoofDormer:
                                navigationViewToShow = "NAV/ROOFDORMER";
                                showHeightPanel = true;
                                break;
                        }
                        break;

                    case WorkModes.FloorPlan3D:
                    case WorkModes.Defaults3D:
                        navigationViewToShow = "NAV/3D";
                        break;

                    case WorkModes.Measurement3DPlane:
                    case WorkModes.Measurement3DVertical:
                        navigationViewToShow = "NAV/WALL";
                        break;

                    // These modes always show the wall panel; the points-height strip is shown
                    // only for the Roof and Measurements view modes.
                    case WorkModes.CeilingElevationMure:
                    case WorkModes.CeilingElevation:
                    case WorkModes.CeilingElevationAperture:
                        navigationViewToShow = "NAV/WALL";
                        showPointsHeightPanel = (viewMode == ViewModes.Roof || viewMode == ViewModes.Measurements);
                        showHeightPanel = true;
                        break;

                    case WorkModes.Elevation:
                        {
                            switch (viewMode)
                            {
                                case ViewModes.Measurements:
                                    // With no associated mode, the elevation strip is hidden; it
                                    // is shown only when the associated category equals Mural or
                                    // Measurement.
                                    Priteza.Datamodel.DraftElements.AssociatedMode associatedMode = Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode();
                                    m_elevationHeightPanel.Visible = associatedMode != null && (associatedMode.WorkModeCategory == (int)WorkModes.Mural || associatedMode.WorkModeCategory == (int)WorkModes.Measurement);
                                    navigationViewToShow = "NAV/ELEVATION";
                                    break;

                                case ViewModes.CeilingElevation:
                                    navigationViewToShow = "NAV/CEILINGELEVATION";
                                    break;
                                default:
                                    // Elevation3DPlane reuses the elevation panel with its strip
                                    // hidden; other unlisted view modes fall back to the wall
                                    // panel.
                                    if (viewMode == ViewModes.Elevation3DPlane)
                                    {
                                        m_elevationHeightPanel.Visible = false;
                                        navigationViewToShow = "NAV/ELEVATION";
                                    }
                                    else
                                        navigationViewToShow = "NAV/WALL";
                                    break;
                            }
                        }
                        break;
                    case WorkModes.FloorPlan:
                        navigationViewToShow = "NAV/BLANK";
                        break;
                    default:
                        navigationViewToShow = "NAV/WALL";
                        break;
                }
            }

            // The panel is shown and "NAV" marked current before the strips are adjusted on that
            // same panel.
            Get.ViewPanelManager.ShowViewPanel(navigationViewToShow);
            Get.ViewPanelManager.SetRootPanelContainerCurrentState("NAV", true);

            // Only the ceiling elevation case sets showPointsHeightPanel, and always with
            // "NAV/WALL", so the strip is created on the wall panel and then stays there, hidden
            // whenever another case runs.
            if (showPointsHeightPanel && m_pointsHeightPanel == null)
            {
                ViewPanel vp = Get.ViewPanelManager.GetViewPanel(navigationViewToShow);
                m_pointsHeightPanel = AddViewHeightPanel(vp);
                m_pointsHeightPanel.SendToBack();
                m_pointsHeightPanel.Invalidate();
            }
            if (m_pointsHeightPanel != null)
            {
                m_pointsHeightPanel.Visible = showPointsHeightPanel;
                m_pointsHeightPanel.SendToBack();
                if (showPointsHeightPanel)
                    m_pointsHeightPanel.Invalidate();
            }
            // Without this, the objects strip stays on the last panel it was attached to, even if
            // that panel is no longer shown.
            if (showHeightPanel)
            {
                ViewPanel vp = Get.ViewPanelManager.GetViewPanel(navigationViewToShow);
                AttachObjectsNavigationPanel(vp);
            }

            // Runs on every visible call; the strip must already exist, which InitializeViewPanels
            // ensures through AttachObjectsNavigationPanel.
            m_objectsNavigationPanel.UpdatePrevNextButtons();

        }

        /// <summary>
        /// Releases the designer component container; child controls are disposed by the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "NavigationPanelControl";
            this.Size = new System.Drawing.Size(220, 220);
            this.ResumeLayout(false);

        }

    }
}

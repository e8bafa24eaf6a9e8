/*
 * A WinForms property page for the lighting work mode that shows the current or selected lights in
 * numeric, colour and check-box controls and turns user edits back into light commands. The
 * constructor subscribes to current-light, tool, document and 3D-translation events. A refresh
 * goes through OnUpdateControls, which fills the controls from the single current light or builds
 * a MultiselectedLightsWrapper when several lights are selected. Each value handler returns while
 * EditProtection is set, then sends the value to the 3D edit event, the local-editing model, the
 * wrapper or a single-light command, the first that applies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework;
using Priteza.Framework.DB;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.UI.Tools.Transform;

namespace App.Apertures
{
	/// <summary>
	/// Provides the control for editing properties of the light
	/// </summary>
	public partial class InsideLightTabPage : PritezaTabPage
    {
        #region Construction and initialization

        /// <summary>
        /// Set while several lights are selected; the page's values then go to all of them.
        /// </summary>
        private MultiselectedLightsPropertyWrapperHelper MultiselectedLightsWrapper { get; set; }

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public InsideLightTabPage()
        {
            // Creates the child controls and wires their ValueChanged and Click handlers; it runs
            // before the subscriptions below because those handlers read and write these controls.
            InitializeComponent();
            
            // event handler setting
            Priteza.Datamodel.Document.Updator.CurLight.Change += new Priteza.Datamodel.Document.SelChangeHandler(base.Updator.InvokeUpdate);
            // Handlers test this for null to choose between the multi-selection wrapper and the
            // single-light commands.
            MultiselectedLightsWrapper = null;
            // A tool switch refreshes the whole page, because the point and spot placement tools
            // make the light fields read-only in OnUpdateControls.
            Get.UIManager.CurrentToolChangedEvent += new CurrentToolChangedHandler(HandleCurrentToolChangedEvent);
            // Document edits refresh only the global highlight value, not the per-light fields.
            ChangeManager.ModifyingDocumentEvent += new ModifyingDocumentHandler(HandleModifyingDocumentEvent);
            // Dragging a light in 3D pushes its new position into the distance and height fields
            // through UIManager_LightObject3DTranslated.
            Get.UIManager.LightObject3DTranslated += new UIManager.LightObject3DTranslatedDelegate(UIManager_LightObject3DTranslated);
        }

        /// <summary>
        /// Invokes on current tool changing.
        /// </summary>
        private void HandleCurrentToolChangedEvent()
        {
            // Skipped while this page is not current, so a tool change does no control work here.
            if (!IsCurrent)
            {
                return;
            }

            UpdateAll();
        }

        /// <summary>
        /// Invokes on modifying document.
        /// </summary>
        private void HandleModifyingDocumentEvent()
        {
            if (!IsCurrent)
            {
                return;
            }
            UpdateGlobalHighlightProp();
        }

        /// <summary>
        /// WorkMode representation
        /// </summary>
        public override WorkModes RepresentedWorkMode => WorkModes.LightingMode;

        /// <summary>
        /// Initializes control.
        /// </summary>
        protected override void InitializeControl()
        {
            base.InitializeControl();
            try
            {
                
                // Setting Global Highlight
                double val = Get.Document.GlobalHighlight;
                // Shows the document's global highlight in a field limited to 0 through 100 with
                // no decimals.
                m_numericGlobalHighlight.SetValue(val / 1.0);

                m_buttonDelete.CanFocus = false;
                InitSkin();
                // Replaces the designer text with the localized label followed by an ellipsis.
                m_buttonTemplate.Text = FrameworkStrings.LIGHT_TEMPLATES + "…";
            }
            catch (Exception ex)
            {
                // Any failure while reading the document or loading icons is reported and not
                // rethrown, so the page still appears.
                ErrorManager.Report("InsideLightTabPage::InitializeControl", "", ex, "", true);
            }

            // Subscribed outside the try, so theme changes still reload icons even if setup above
            // failed; a second call of this method would add a second handler.
            Get.SkinManager.SkinThemeChanged += HandleSkinThemeChanged;
        }

        /// <summary>
        /// Handles the change of the skin theme.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleSkinThemeChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        /// <summary>
        /// Initializes skin.
        /// </summary>
        private void InitSkin()
        {
            // The tool buttons get icon IDs and load them through UpdateButtonIcons, while the
            // list buttons below receive loaded 24-pixel icons directly.
            m_buttonPointLight.IconID = "LevelEditor\\LightButton.ico";
            m_buttonSpotLight.IconID = "LevelEditor\\SpotLight.ico";
            m_toolButtonsPanel.UpdateButtonIcons();

            m_buttonDelete.Icon = Get.SkinManager.GetIconById("Main\\iDelete.ico", 24);
            m_buttonReset.Icon = Get.SkinManager.GetIconById("LevelEditor\\Reset.ico", 24);
            m_buttonAdvancedProperties.Icon = Get.SkinManager.GetIconById("LevelEditor\\AdvancedProperties.ico", 24);
            m_buttonTemplate.Icon = Get.SkinManager.GetIconById("LevelEditor\\LightTemplates.ico", 24);
        }

        /// <summary>
        /// Returns ModuleCommunication.PanelRefreshTypes for given object and spefic aspect
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="aspect"></param>
        /// <returns></returns>
        public override PanelRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
        {
            // Only Light objects refresh this page; the aspect argument is not consulted.
            if (obj is Light)
            {
                return PanelRefreshTypes.Lighting;
            }
            return PanelRefreshTypes.None;
        }

        #endregion Construction and initialization
        #region Implementation

        /// <summary>
        /// Called after panel is set as current
        /// </summary>
        protected override void OnSetCurrent()
        {
            base.OnSetCurrent();

            // With no current level, or a level without walls, every top-level control is
            // disabled; otherwise all are re-enabled.
            bool enabled = Get.CurLevel != null && Get.CurLevel.Walls.Count != 0;
            foreach (object control in Controls)
            {
                ((Control) control).Enabled = enabled;
            }
        }

        /// <summary>
        /// Called when the PerformUpdatePanel was invoked
        /// </summary>
        protected override void OnUpdateControls()
        {
            base.OnUpdateControls();

            // Enabling follows the current light first; later steps in this method override single
            // controls.
            UpdateControlsEnabling();

            // Cleared on every refresh so handlers fall back to single-light commands unless the
            // selection below still has more than one light.
            MultiselectedLightsWrapper = null;
            UpdateGlobalHighlightProp();
            // Shows again any value a previous multi-selection hid because the lights disagreed.
            m_numericBrightness.ValueHidden = false;
            m_numericMountingHeight.ValueHidden = false;

            var selected = Get.Document.Lights.Selected;
            // multiselected lights
            if (selected.Count > 1)
            {
                // Copies the selection into a new LightCollection that the wrapper and the helper
                // methods take.
                var lights = new LightCollection();
                lights.AddRange(selected);
                UpdateMultiselectedLights(lights);
                // Returns early, so the single-light fields, the placement-tool read-only switch
                // and the 3D toolbar update are skipped for a multi-selection.
                return;
            }

            // Single-light path: every field is read from Get.CurLight, which is dereferenced
            // without a null check.
            m_textPrevNextName.Text = global::ApertureCommands.LightCommands.GetCurrentLightName();
            m_numericBrightness.SetValue(Get.CurLight.IntensityLumen);
            m_numericRadius.SetValue(Get.CurLight.Radius);
            m_numericMountingHeight.SetValue(Get.CurLight.MountingHeight);
            m_numericDistanceX.SetValue(Get.CurLight.DistanceX);
            m_numericDistanceY.SetValue(Get.CurLight.DistanceY);
            m_checkBoxEnabled.Checked = Get.CurLight.IsEnabled;
            m_color.Color = Get.CurLight.Color;
            m_numericAngle.SetValue(global::ApertureCommands.LightCommands.GetSpotLightAngle());
            m_buttonDelete.Enabled = global::ApertureCommands.LightCommands.CanRemoveLight(Get.CurLight, false);

            // While a point or spot placement tool is active the fields show values but cannot be
            // edited; other tool types keep the state set earlier.
            switch (Get.UIManager.CurrentToolType)
            {
                case ToolTypes.LightPoint:
                case ToolTypes.LightSpot:
                    m_numericBrightness.ReadOnly = true;
                    m_numericRadius.ReadOnly = true;
                    m_numericMountingHeight.ReadOnly = true;
                    m_numericDistanceX.ReadOnly = true;
                    m_numericDistanceY.ReadOnly = true;
                    m_checkBoxEnabled.Enabled = false;
                    m_color.Enabled = false;
                    m_buttonChangeColor.Enabled = false;
                    m_numericAngle.ReadOnly = true;
                    break;
            }

            if (Get.UIManager.ViewMode == ViewModes.View3D)
            {
                Get.UIManager.StandardToolBar3D.UpdateToolBar();
            }
        }

        /// <summary>
        /// Updates controls enabling.
        /// </summary>
        private void UpdateControlsEnabling()
        {
            // Only the controls that need a current light follow its presence; the numeric fields
            // are not touched here.
            bool isCurLight = Get.CurLight != null;
            m_textPrevNextName.Enabled = isCurLight;
            m_color.Enabled = isCurLight;
            m_buttonChangeColor.Enabled = isCurLight;
            m_checkBoxEnabled.Enabled = isCurLight;
            m_buttonAdvancedProperties.Enabled = isCurLight;
        }

        /// <summary>
        /// Updates the multi-selected Lights
        /// </summary>
        /// <param name="lights">The multiselected Lights</param>
        private void UpdateMultiselectedLights(LightCollection lights)
        {
            // fill name
            MultiselectedLightsWrapper = new MultiselectedLightsPropertyWrapperHelper(lights);
            m_textPrevNextName.Text= String.Empty;

            // The second DoubleEx argument is true when the wrapper reports that value as not
            // modifiable for the selection.
            var distanceX = new DoubleEx(MultiselectedLightsWrapper.DistanceX, !MultiselectedLightsWrapper.CanModifyDistanceX);
            var distanceY = new DoubleEx(MultiselectedLightsWrapper.DistanceY, !MultiselectedLightsWrapper.CanModifyDistanceY);
            var mountingHeight = new DoubleEx(MultiselectedLightsWrapper.MountingHeight, !MultiselectedLightsWrapper.CanModifyMountingHeight);

            // If any selected light is a PortalLight, both distances and the height show
            // DoubleEx.NaN instead of a shared value.
            if (lights.Any(l => l is PortalLight))
            {
                distanceX = DoubleEx.NaN;
                distanceY = DoubleEx.NaN;
                mountingHeight = DoubleEx.NaN;
            }

            // Heights are compared exactly against the current light's: 2.4 and 2.4 keep the field
            // visible, 2.4 and 2.5 hide it.
            bool sameMountHeight = true;
            double myMountHeight = Get.CurLight.MountingHeight;
            foreach (Light light in (List<Light>)lights)
            {
                if (light.MountingHeight != myMountHeight)
                {
                    sameMountHeight = false;
                    break;
                }
            }

            m_numericDistanceX.SetValue(distanceX);
            m_numericDistanceY.SetValue(distanceY);
            // ValueHidden is set before SetValue and was reset to false at the start of
            // OnUpdateControls.
            if (!sameMountHeight)
            {
                m_numericMountingHeight.ValueHidden = true;
            }
            m_numericMountingHeight.SetValue(mountingHeight);
            m_numericRadius.SetValue(MultiselectedLightsWrapper.MultiselectedLightsRadius(lights));
            // The angle is shown as NaN for several lights; it is read only on the single-light
            // path.
            m_numericAngle.SetValue(Double.NaN);
            m_color.Color = MultiselectedLightsWrapper.MultiselectedLightsColor(lights);
            // These two calls fill the brightness field and the On/Off check box.
            UpdateBrightnessProp(lights);
            UpdateIntensityProp(lights);
            m_buttonDelete.Enabled = MultiselectedLightsWrapper.CanDeleteLights((List<Light>)lights);
        }

        /// <summary>
        /// Updates global highlight properties.
        /// </summary>
        private void UpdateGlobalHighlightProp()
        {
            double val = Get.Document.GlobalHighlight;
            m_numericGlobalHighlight.SetValue(val / 1.0);
        }

        /// <summary>
        /// Updates the brightness properties.
        /// </summary>
        /// <param name="lights">The lights.</param>
        private void UpdateBrightnessProp(LightCollection lights)
        {
            // Clears any read-only state a placement tool left on brightness in an earlier
            // single-light refresh.
            m_numericBrightness.ReadOnly = false;
            bool sameIntensity = true;
            double curIntensity = Get.CurLight.IntensityLumen;
            foreach (Light light in (List<Light>)lights)
            {
                // Intensities within 0.01 count as equal: 500 and 500.005 match, while 500 and
                // 500.02 hide the value.
                if (Math.Abs(light.IntensityLumen - curIntensity) >= 0.01)
                {
                    sameIntensity = false;
                    break;
                }
            }

            if (!sameIntensity)
            {
                m_numericBrightness.ValueHidden = true;
            }
            // The current light's intensity is written even when hidden, so increments in
            // HandleBrightnessChanged start from that light's value.
            m_numericBrightness.SetValue(curIntensity);
        }

        /// <summary>
        /// Updates the intensity properties.
        /// </summary>
        /// <param name="lights">The lights.</param>
        private void UpdateIntensityProp(LightCollection lights)
        {
            // Checked when at least one light is enabled; unchecked only when all are off or the
            // collection is empty.
            foreach (Light light in (List<Light>)lights)
            {
                if (light.IsEnabled)
                {
                    m_checkBoxEnabled.Checked = true;
                    return;
                }
            }
            m_checkBoxEnabled.Checked = false;
        }

        /// <summary>
        /// Called when UpdateControlsInLocalEditingMode invoked
        /// </summary>
        protected override void OnUpdateControlsInLocalEditingMode()
        { 
            base.OnUpdateControlsInLocalEditingMode();
            // In 3D edit mode the On/Off box is disabled and the angle read-only; room-object
            // lights also lock brightness, radius and colour.
            if (ActivatedEditModeIn3D)
            {
                m_checkBoxEnabled.Enabled = false;

                if (Get.CurLight != null && Get.CurLight.IsStandalone)
                {
                    // EditProtection keeps HandleEnabledChanged from firing a command while the
                    // box is set; IsStandalone is cleared around the IsEnabled read and restored
                    // to true afterwards.
                    EditProtection = true;
                    Get.CurLight.IsStandalone = false;
                    m_checkBoxEnabled.Checked = Get.CurLight.IsEnabled;
                    Get.CurLight.IsStandalone = true;
                    EditProtection = false;
                }

                m_numericAngle.ReadOnly = true;
                
                bool isRoomObject = Get.CurLight is RoomObjectLight;
                m_numericBrightness.ReadOnly = isRoomObject;
                m_numericRadius.ReadOnly = isRoomObject;
                m_color.Enabled = !isRoomObject;
                m_buttonChangeColor.Enabled = !isRoomObject;
            }
            else
            {
                // Outside 3D edit mode both distances come from the local-editing selection
                // through ModelUpdater.
                m_numericDistanceX.SetValue( ModelUpdater.LocalDWFront(GetLocalEditingSelection()) );
                m_numericDistanceY.SetValue( new DoubleEx(ModelUpdater.LocalDWFrontWidthY(GetLocalEditingSelection())) );

                if (Get.UIManager.ViewMode == ViewModes.Plane)
                {
                    // In plane view the mounting height copies the Y distance just written.
                    m_numericMountingHeight.SetValue(m_numericDistanceY.GetValue(), true);
                }
                
                m_color.Enabled = true;
                m_buttonChangeColor.Enabled = true;
                // Delete is disabled while the transformed object is a LightContainer.
                m_buttonDelete.Enabled = !(ToolManager.CurrentTransformedObject is LightContainer);
            }
        }

        /// <summary>
        /// Lights the object3 d translated.
        /// </summary>
        /// <param name="point">The destination.</param>
        private void UIManager_LightObject3DTranslated(Point3D point)
        {
            // Just to make sure it's only for 3DView, but should not occur in the plane mode
            if (!IsActive || !ActivatedEditModeIn3D)
            {
                return;
            }

            // The 3D point maps Z to mounting height and X and Y to the two distances; each write
            // passes false as the second argument.
            m_numericMountingHeight.SetValue(point.Z, false);
            m_numericDistanceX.SetValue(point.X, false);
            m_numericDistanceY.SetValue(point.Y, false);
        }

        /// <summary>
        /// Handles the ButtonPreviousClick and the ButtonNextClick events 
        /// of the control m_textPrevNextName.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleButtonPreviousClick(object sender, EventArgs e)
        {
            // Previous Light
            global::ApertureCommands.LightCommands.ApplyLightSecondaryDefaults();
        }
        /// <summary>
        /// Handles the ButtonPreviousClick and the ButtonNextClick events 
        /// of the control m_textPrevNextName.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleButtonNextClick(object sender, EventArgs e)
        {
            // Next Light
            global::ApertureCommands.LightCommands.ApplyLightDefaults();
        }

        /// <summary>
        /// Handles when brightness value changed.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleBrightnessChanged(object sender, EventArgs e)
        {
            // Every value handler starts with this guard, so values written while EditProtection
            // is set, as in OnUpdateControlsInLocalEditingMode, do not reach the lights.
            if (EditProtection) return;

            var changes = new List<Tuple<Light, double>>();
            double value = m_numericBrightness.GetValue();
            // In 3D edit mode the value goes only to the 3D modified event and no light command
            // runs.
            if (ActivatedEditModeIn3D)
            {
                Get.UIManager.PerformLightObject3DModifiedEvent(LightObject3DProperties.Brightness, value);
                return;
            }

            Light current = Get.Document.Lights.Current;
            // The current light always gets the shown value; other selected lights are added
            // depending on how the value changed.
            changes.Add(new Tuple<Light, double>(current, value));
            // Spinner steps move every other selected light by the same delta: current 800 to 900
            // gives delta 100, a light at 9950 reaches 10050 and is capped at 10000, and any
            // negative result becomes 1.
            if (m_numericBrightness.ValueChangedByIncrement)
            {
                if (Get.Document.Lights.Selected.Count > 1)
                {
                    double delta = value - current.IntensityLumen;
                    List<Light> others = Get.Document.Lights.Selected.Where(l => l != current).ToList();
                    foreach (Light light in others)
                    {
                        double intensity = light.IntensityLumen + delta;
                        if (intensity < 0.0)
                        {
                            intensity = 1;
                        }
                        if (intensity > 10000.0)
                        {
                            intensity = 10000;
                        }
                        changes.Add(new Tuple<Light, double>(light, intensity));
                    }
                }
            }
            else if (Get.Document.Lights.Selected.Count > 1)
            {
                // A typed value is copied unchanged to every other selected light.
                foreach (Light light in Get.Document.Lights.Selected.Where(l => l != current))
                {
                    changes.Add(new Tuple<Light, double>(light, value));
                }
            }

            // All pairs, the current light first, are applied in one SetLightsFromTuples call.
            global::ApertureCommands.LightCommands.SetLightsFromTuples(changes, false);
        }

        /// <summary>
        /// Handles when mounting height value changed.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleMountingHeightChanged(object sender, EventArgs e)
        {
            if (EditProtection) return;

            if (ActivatedEditModeIn3D)
            {
                Get.UIManager.PerformLightObject3DModifiedEvent(LightObject3DProperties.MountingHeight, m_numericMountingHeight.GetValue());
                return;
            }

            // Mounting height has no local-editing branch, unlike the two distance handlers.
            double value = m_numericMountingHeight.GetValue();
            if (MultiselectedLightsWrapper != null)
            {
                MultiselectedLightsWrapper.MountingHeight = value;
            }
            else
            {
                global::ApertureCommands.LightCommands.SetLightMountingHeight(value);
            }
        }

        /// <summary>
        /// Handles when shift in X value changed.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleDistanceXChanged(object sender, EventArgs e)
        {
            if (EditProtection) return;

            double value = m_numericDistanceX.GetValue();
            if (ActivatedEditModeIn3D)
            {
                Get.UIManager.PerformLightObject3DModifiedEvent(LightObject3DProperties.DistanceX, value);
                return;
            }
            
            if (IsLocalEditTabPage)
            {
                // On a local editing page the X value goes to the editing selection through
                // ModelUpdater, not to a light.
                ModelUpdater.SetLocalDWFrontWidthWidth(GetLocalEditingSelection(), value);
            }
            else if (MultiselectedLightsWrapper != null)
            {
                MultiselectedLightsWrapper.DistanceX = value;
            }
            else
            {
                global::ApertureCommands.LightCommands.SetLightXDistance(value);
            }
        }

        /// <summary>
        /// Handles when shift in Y value changed.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleDistanceYChanged(object sender, EventArgs e)
        {            
            if (EditProtection) return;

            double value = m_numericDistanceY.GetValue();
            if (ActivatedEditModeIn3D)
            {
                Get.UIManager.PerformLightObject3DModifiedEvent(LightObject3DProperties.DistanceY, value);
                return;
            }
            
            if (IsLocalEditTabPage)
            {
                // Counterpart of the LocalDWFrontWidthY value read in
                // OnUpdateControlsInLocalEditingMode.
                ModelUpdater.SetLocalDWFrontY(GetLocalEditingSelection(), value);
            }
            else if (MultiselectedLightsWrapper != null)
            {
                MultiselectedLightsWrapper.DistanceY = value;
            }
            else
            {
                global::ApertureCommands.LightCommands.SetLightYDistance(value);
            }
        }

        /// <summary>
        /// Handles when enabled changed.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleEnabledChanged(object sender, EventArgs e)
        {
            if (EditProtection)
            {
                return;
            }
            
            // The On/Off box has no 3D-edit branch; OnUpdateControlsInLocalEditingMode disables it
            // in that mode.
            if (MultiselectedLightsWrapper != null)
            {
                MultiselectedLightsWrapper.IsEnabled = m_checkBoxEnabled.Checked;
            }
            else
            {
                global::ApertureCommands.LightCommands.SetLightVisible(Get.CurLight, m_checkBoxEnabled.Checked);
            }
        }

        /// <summary>
        /// Handles when diffusion value changed.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleDiffusionChanged(object sender, EventArgs e)
        {
            if (EditProtection) return;

            if (ActivatedEditModeIn3D)
            {
                // The radius field drives the Radius 3D property here, and Diffusion or
                // SetLightPower below.
                Get.UIManager.PerformLightObject3DModifiedEvent(LightObject3DProperties.Radius, m_numericRadius.GetValue());
                return;
            }
            
            // An active TransformObjectTool is replaced by the default tool before the new value
            // is applied.
            if (WorkView != null && WorkView.ToolManager.ActiveTool is TransformObjectTool)
            {
                Get.UIManager.SetDefaultToolType();
            }

            if (MultiselectedLightsWrapper != null)
            {
                MultiselectedLightsWrapper.Diffusion = m_numericRadius.GetValue();
            }
            else
            {
                global::ApertureCommands.LightCommands.SetLightPower(m_numericRadius.GetValue());
            }
        }

        /// <summary>
        /// Handles when color changed.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleColorChanged(object sender, EventArgs e)
        {
            if (EditProtection)
            {
                return;
            }
            if (ActivatedEditModeIn3D)
            {
                // There is no return here; the else chain alone keeps the wrapper and single-light
                // paths from running.
                Get.UIManager.PerformLightObject3DModifiedEvent(LightObject3DProperties.Color, m_color.Color);
            }
            else if (MultiselectedLightsWrapper != null)
            {
                MultiselectedLightsWrapper.Color = m_color.Color;
            }
            else
            {
                global::ApertureCommands.LightCommands.SetLightColor(Get.CurLight, m_color.Color);
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonChangeColor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void HandleButtonChangeColorClick(object sender, EventArgs e)
        {
            // Forwards the click to the colour indicator, so a colour change still reaches
            // HandleColorChanged through its ColorChanged event.
            m_color.PerformClick();
        }

        /// <summary>
        /// Handles when angle changed.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleAngleChanged(object sender, EventArgs e)
        {
            if (EditProtection) return;

            if (WorkView != null && WorkView.ToolManager.ActiveTool is TransformObjectTool)
            {
                Get.UIManager.SetDefaultToolType();
            }

            // The angle always targets Get.CurLight at its present 2D location, even with several
            // lights selected, and has no 3D-edit branch.
            global::ApertureCommands.LightCommands.MoveLightTo(Get.CurLight, Get.CurLight.Location2D, m_numericAngle.GetValue());
        }

        /// <summary>
        /// Handles when resets values of the light.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleResetClick(object sender, EventArgs e)
        {
            // Any transformed object ends the transform tool before all lights are reset.
            if (ToolManager.CurrentTransformedObject != null)
            {
                Get.UIManager.SetDefaultToolType();
            }

            global::ApertureCommands.LightCommands.ResetLights();
        }

        /// <summary>
        /// Deletes the light.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleDeleteClick(object sender, EventArgs e)
        {
            // The wait cursor lasts for the removal and is restored when the using block ends.
            using (new WaitCursor())
            {
                global::ApertureCommands.LightCommands.RemoveSelectedLights();
            }
        }

        /// <summary>
        /// Handles when global highlight value changed.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void HandleHighlightChanged(object sender, EventArgs e)
        {
            if (EditProtection) return;

            // The field's value is passed to SetLightLevel as the document-wide light level.
            global::ApertureCommands.LightCommands.SetLightLevel(m_numericGlobalHighlight.GetValue() * 1.0);
        }

        /// <summary>
        /// Handles the Click event of the buttonAdvancedProperties control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonAdvancedProperties_Click(object sender, EventArgs e)
        {
            ViewInstances.ViewHelperInstance.Show();
        }

        /// <summary>
        /// Handles the Click event of the buttonTemplate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonTemplate_Click(object sender, EventArgs e)
        {
            // Only notifies the database manager that the light-template selection changed; the
            // page itself does nothing more.
            CommonDatabaseManager.Instance.NotifySelectionChanged(DatabaseTypes.LightTemplates);
        }
        #endregion Implementation

        #region Windows.Forms Designer generated code and components

        /// <summary>
        /// Holds components created with it, such as the two SeparatedGroupBox instances, and is
        /// disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Its ToolType selects the point placement tool; InitSkin reloads its icon on each theme
        /// change.
        /// </summary>
        private ToolButton m_buttonPointLight;
        private ToolButton m_buttonSpotLight;
        private SeparatedGroupBox m_groupBoxProperties;
        /// <summary>
        /// Shows the light name; its previous and next buttons call ApplyLightSecondaryDefaults and
        /// ApplyLightDefaults.
        /// </summary>
        private TextPrevNextControl m_textPrevNextName;
        private AdvancedCheckBox m_checkBoxEnabled;
        private AdvancedLabel m_labelAngle;
        private NumericUpDownEx m_numericAngle;
        private AdvancedLabel m_labelColor;
        private ColorIndicator m_color;
        private AdvancedLabel m_labelRadius;
        /// <summary>
        /// Labelled Radius; its edits go through HandleDiffusionChanged.
        /// </summary>
        private NumericUpDownEx m_numericRadius;
        private AdvancedLabel m_labelDistanceY;
        private NumericUpDownEx m_numericDistanceY;
        private AdvancedLabel m_labelName;
        private AdvancedLabel m_labelDistanceX;
        private NumericUpDownEx m_numericDistanceX;
        private AdvancedLabel m_labelBrightness;
        /// <summary>
        /// Whole units from 1 to 10000, the same upper bound used by the clamp in
        /// HandleBrightnessChanged.
        /// </summary>
        private NumericUpDownEx m_numericBrightness;
        private AdvancedLabel m_labelMountingHeight;
        private NumericUpDownEx m_numericMountingHeight;
        private AdvancedButton m_buttonChangeColor;
        private AdvancedButton m_buttonReset;
        private AdvancedButton m_buttonDelete;
        private AdvancedButton m_buttonTemplate;
        private SeparatedGroupBox m_groupBoxGlobalHighlight;
        private AdvancedLabel m_labelGlobalHighlight;
        /// <summary>
        /// Range 0 to 100; edits go through HandleHighlightChanged to SetLightLevel.
        /// </summary>
        private NumericUpDownEx m_numericGlobalHighlight;
        private AdvancedButton m_buttonAdvancedProperties;
        /// <summary>
        /// The three stacked panels hold the placement tools, the Delete, Properties and Reset
        /// list, and the template button.
        /// </summary>
        private ButtonsPanel m_toolButtonsPanel;
        private ButtonsPanel m_listButtonsPanel;
        private ButtonsPanel m_listButtonsPanel2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on explicit disposal, never from a finalizer pass where
            // disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method in the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            m_buttonSpotLight = new ToolButton();
            m_buttonPointLight = new ToolButton();
            m_groupBoxProperties = new SeparatedGroupBox(components);
            m_textPrevNextName = new TextPrevNextControl();
            m_checkBoxEnabled = new AdvancedCheckBox();
            m_labelAngle = new AdvancedLabel();
            m_numericAngle = new NumericUpDownEx();
            m_labelColor = new AdvancedLabel();
            m_color = new ColorIndicator();
            m_labelRadius = new AdvancedLabel();
            m_numericRadius = new NumericUpDownEx();
            m_labelDistanceY = new AdvancedLabel();
            m_numericDistanceY = new NumericUpDownEx();
            m_labelName = new AdvancedLabel();
            m_labelDistanceX = new AdvancedLabel();
            m_numericDistanceX = new NumericUpDownEx();
            m_labelBrightness = new AdvancedLabel();
            m_numericBrightness = new NumericUpDownEx();
            m_labelMountingHeight = new AdvancedLabel();
            m_numericMountingHeight = new NumericUpDownEx();
            m_buttonChangeColor = new AdvancedButton();
            m_buttonReset = new AdvancedButton();
            m_buttonDelete = new AdvancedButton();
            m_buttonTemplate = new AdvancedButton();
            m_groupBoxGlobalHighlight = new SeparatedGroupBox(components);
            m_labelGlobalHighlight = new AdvancedLabel();
            m_numericGlobalHighlight = new NumericUpDownEx();
            m_buttonAdvancedProperties = new AdvancedButton();
            m_toolButtonsPanel = new ButtonsPanel();
            m_listButtonsPanel = new ButtonsPanel();
            m_listButtonsPanel2 = new ButtonsPanel();
            m_groupBoxProperties.SuspendLayout();
            m_groupBoxGlobalHighlight.SuspendLayout();
            m_listButtonsPanel.SuspendLayout();
            m_toolButtonsPanel.SuspendLayout();
            m_listButtonsPanel2.SuspendLayout();
            SuspendLayout();
            // 
            // m_buttonPointLight
            // 
            m_buttonPointLight.AdvancedMode = false;
            m_buttonPointLight.AutoCheck = false;
            m_buttonPointLight.AutoScaleIcon = true;
            m_buttonPointLight.BackColor = Color.Transparent;
            m_buttonPointLight.BackColorGradient = Color.White;
            m_buttonPointLight.BorderStyleLeft = BorderStyles.Flat3D;
            m_buttonPointLight.BorderStyleRight = BorderStyles.Flat3D;
            m_buttonPointLight.BottomColorGradient = Color.Empty;
            m_buttonPointLight.Checked = false;
            m_buttonPointLight.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonPointLight.Description = "Place new point light";
            m_buttonPointLight.DisabledIcon = null;
            m_buttonPointLight.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            m_buttonPointLight.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonPointLight.Icon = null;
            m_buttonPointLight.IconMouseDown = null;
            m_buttonPointLight.IconMouseOver = null;
            m_buttonPointLight.IgnoreSkin = false;
            m_buttonPointLight.Location = new Point(54, 0);
            m_buttonPointLight.Name = "m_buttonPointLight";
            m_buttonPointLight.Orientation = Orientation.Horizontal;
            m_buttonPointLight.ShowDialogIndicator = false;
            m_buttonPointLight.ShowSettingsIndicator = false;
            m_buttonPointLight.Size = new Size(88, 88);
            m_buttonPointLight.Style = ButtonStyles.StandardButton;
            m_buttonPointLight.TabIndex = 0;
            m_buttonPointLight.Text = "Point Light";
            m_buttonPointLight.TextAlign = ContentAlignment.BottomCenter;
            m_buttonPointLight.TextAntiAlias = false;
            m_buttonPointLight.TextOffset = 0;
            m_buttonPointLight.ToolType = ToolTypes.LightPoint;
            m_buttonPointLight.UseVisualStyleBackColor = false;
            // 
            // m_buttonSpotLight
            // 
            m_buttonSpotLight.AdvancedMode = false;
            m_buttonSpotLight.AutoCheck = false;
            m_buttonSpotLight.AutoScaleIcon = true;
            m_buttonSpotLight.BackColor = Color.Transparent;
            m_buttonSpotLight.BackColorGradient = Color.White;
            m_buttonSpotLight.BorderStyleLeft = BorderStyles.Flat3D;
            m_buttonSpotLight.BorderStyleRight = BorderStyles.Flat3D;
            m_buttonSpotLight.BottomColorGradient = Color.Empty;
            m_buttonSpotLight.Checked = false;
            m_buttonSpotLight.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonSpotLight.Description = "Place new spot light";
            m_buttonSpotLight.DisabledIcon = null;
            m_buttonSpotLight.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            m_buttonSpotLight.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonSpotLight.Icon = null;
            m_buttonSpotLight.IconMouseDown = null;
            m_buttonSpotLight.IconMouseOver = null;
            m_buttonSpotLight.IgnoreSkin = false;
            m_buttonSpotLight.Location = new Point(158, 0);
            m_buttonSpotLight.Name = "m_buttonSpotLight";
            m_buttonSpotLight.Orientation = Orientation.Horizontal;
            m_buttonSpotLight.ShowDialogIndicator = false;
            m_buttonSpotLight.ShowSettingsIndicator = false;
            m_buttonSpotLight.Size = new Size(88, 88);
            m_buttonSpotLight.Style = ButtonStyles.StandardButton;
            m_buttonSpotLight.TabIndex = 1;
            m_buttonSpotLight.Text = "Spot Light";
            m_buttonSpotLight.TextAlign = ContentAlignment.BottomCenter;
            m_buttonSpotLight.TextAntiAlias = false;
            m_buttonSpotLight.TextOffset = 0;
            m_buttonSpotLight.ToolType = ToolTypes.LightSpot;
            m_buttonSpotLight.UseVisualStyleBackColor = false;
            // 
            // m_groupBoxProperties
            // 
            m_groupBoxProperties.BackColor = Color.FromArgb(250, 250, 250);
            m_groupBoxProperties.BoldHeader = true;
            m_groupBoxProperties.BottomBorderImage = null;
            m_groupBoxProperties.BottomBorderType = SeparatedGroupBoxBorderTypes.Single;
            m_groupBoxProperties.TopMarginDiference = 30;
            m_groupBoxProperties.Controls.Add(m_textPrevNextName);
            m_groupBoxProperties.Controls.Add(m_checkBoxEnabled);
            m_groupBoxProperties.Controls.Add(m_labelAngle);
            m_groupBoxProperties.Controls.Add(m_numericAngle);
            m_groupBoxProperties.Controls.Add(m_labelColor);
            m_groupBoxProperties.Controls.Add(m_color);
            m_groupBoxProperties.Controls.Add(m_labelRadius);
            m_groupBoxProperties.Controls.Add(m_numericRadius);
            m_groupBoxProperties.Controls.Add(m_labelDistanceY);
            m_groupBoxProperties.Controls.Add(m_numericDistanceY);
            m_groupBoxProperties.Controls.Add(m_labelName);
            m_groupBoxProperties.Controls.Add(m_numericMountingHeight);
            m_groupBoxProperties.Controls.Add(m_labelBrightness);
            m_groupBoxProperties.Controls.Add(m_numericBrightness);
            m_groupBoxProperties.Controls.Add(m_labelMountingHeight);
            m_groupBoxProperties.Controls.Add(m_labelDistanceX);
            m_groupBoxProperties.Controls.Add(m_numericDistanceX);
            m_groupBoxProperties.Controls.Add(m_buttonChangeColor);
            m_groupBoxProperties.DrawLeftLine = true;
            m_groupBoxProperties.Dock = DockStyle.Top;
            m_groupBoxProperties.Location = new Point(0, 100);
            m_groupBoxProperties.Name = "m_groupBoxProperties";
            m_groupBoxProperties.Size = new Size(300, 299);
            m_groupBoxProperties.TabIndex = 2;
            m_groupBoxProperties.TabStop = false;
            m_groupBoxProperties.Text = "Light Properties";
            m_groupBoxProperties.TextLocationX = 16;
            m_groupBoxProperties.TextLocationY = 10;
            m_groupBoxProperties.TopBorderImage = null;
            m_groupBoxProperties.TopBorderType = SeparatedGroupBoxBorderTypes.Tag;
            // 
            // m_textPrevNextName
            // 
            m_textPrevNextName.BackColor = SystemColors.Control;
            m_textPrevNextName.BorderStyle = BorderStyle.Fixed3D;
            m_textPrevNextName.ButtonNextDescription = "Next light";
            m_textPrevNextName.ButtonPrevDescription = "Previous light";
            m_textPrevNextName.Location = new Point(112, 40);
            m_textPrevNextName.MinimumSize = new Size(100, 20);
            m_textPrevNextName.Name = "m_textPrevNextName";
            m_textPrevNextName.Readonly = true;
            m_textPrevNextName.Size = new Size(136, 20);
            m_textPrevNextName.TabIndex = 1;
            m_textPrevNextName.TextAlign = HorizontalAlignment.Left;
            m_textPrevNextName.ButtonPrevClick += new EventHandler(HandleButtonPreviousClick);
            m_textPrevNextName.ButtonNextClick += new EventHandler(HandleButtonNextClick);
            // 
            // m_checkBoxEnabled
            // 
            m_checkBoxEnabled.Location = new Point(112, 272);
            m_checkBoxEnabled.Name = "m_checkBoxEnabled";
            m_checkBoxEnabled.Size = new Size(59, 17);
            m_checkBoxEnabled.TabIndex = 21;
            m_checkBoxEnabled.Text = "On/Off";
            m_checkBoxEnabled.CheckedChanged += new EventHandler(HandleEnabledChanged);
            // 
            // m_labelAngle
            // 
            m_labelAngle.Location = new Point(8, 247);
            m_labelAngle.Name = "m_labelAngle";
            m_labelAngle.Size = new Size(96, 16);
            m_labelAngle.TabIndex = 15;
            m_labelAngle.Text = "Angle";
            m_labelAngle.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericAngle
            // 
            m_numericAngle.BackColor = Color.White;
            m_numericAngle.BorderStyle = BorderStyle.Fixed3D;
            m_numericAngle.DecimalPlaces = 0;
            m_numericAngle.Empty = false;
            m_numericAngle.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericAngle.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericAngle.IsIncrementOnMouseWheel = true;
            m_numericAngle.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            m_numericAngle.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            m_numericAngle.Location = new Point(112, 244);
            m_numericAngle.Maximum = new decimal(new int[] {
            170,
            0,
            0,
            0});
            m_numericAngle.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            m_numericAngle.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericAngle.MinimumSize = new Size(0, 20);
            m_numericAngle.Name = "m_numericAngle";
            m_numericAngle.QuickMode = false;
            m_numericAngle.ReadOnly = false;
            m_numericAngle.Size = new Size(136, 20);
            m_numericAngle.SizeButtons = new Size(20, 18);
            m_numericAngle.TabIndex = 16;
            m_numericAngle.TextAlign = HorizontalAlignment.Left;
            m_numericAngle.UnitID = Priteza.Framework.Unit.UnitID.RoundMetric;
            m_numericAngle.UseUnitsFromSettings = false;
            m_numericAngle.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericAngle.ValueHidden = false;
            m_numericAngle.VisibleButtons = true;
            m_numericAngle.VisibleIncrementButton = true;
            m_numericAngle.VisibleUnit = false;
            m_numericAngle.ValueChanged += new EventHandler(HandleAngleChanged);
            // 
            // m_labelColor
            // 
            m_labelColor.Location = new Point(8, 71);
            m_labelColor.Name = "m_labelColor";
            m_labelColor.Size = new Size(96, 16);
            m_labelColor.TabIndex = 2;
            m_labelColor.Text = "Color";
            m_labelColor.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_color
            // 
            m_color.Color = Color.Green;
            m_color.Cursor = Cursors.Hand;
            m_color.Location = new Point(112, 68);
            m_color.Name = "m_color";
            m_color.Size = new Size(64, 20);
            m_color.TabIndex = 3;
            m_color.ColorChanged += new EventHandler(HandleColorChanged);
            // 
            // m_labelRadius
            // 
            m_labelRadius.Location = new Point(8, 219);
            m_labelRadius.Name = "m_labelRadius";
            m_labelRadius.Size = new Size(96, 16);
            m_labelRadius.TabIndex = 13;
            m_labelRadius.Text = "Radius";
            m_labelRadius.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericRadius
            // 
            m_numericRadius.BackColor = Color.White;
            m_numericRadius.BorderStyle = BorderStyle.Fixed3D;
            m_numericRadius.DecimalPlaces = 1;
            m_numericRadius.Empty = false;
            m_numericRadius.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericRadius.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericRadius.IsIncrementOnMouseWheel = true;
            m_numericRadius.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            m_numericRadius.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            m_numericRadius.Location = new Point(112, 216);
            m_numericRadius.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            m_numericRadius.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            m_numericRadius.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericRadius.MinimumSize = new Size(0, 20);
            m_numericRadius.Name = "m_numericRadius";
            m_numericRadius.QuickMode = false;
            m_numericRadius.ReadOnly = false;
            m_numericRadius.Size = new Size(136, 20);
            m_numericRadius.SizeButtons = new Size(20, 18);
            m_numericRadius.TabIndex = 14;
            m_numericRadius.TextAlign = HorizontalAlignment.Left;
            m_numericRadius.UnitID = Priteza.Framework.Unit.UnitID.RoundMetric;
            m_numericRadius.UseUnitsFromSettings = true;
            m_numericRadius.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericRadius.ValueHidden = false;
            m_numericRadius.VisibleButtons = true;
            m_numericRadius.VisibleIncrementButton = true;
            m_numericRadius.VisibleUnit = true;
            m_numericRadius.ValueChanged += new EventHandler(HandleDiffusionChanged);
            // 
            // m_labelDistanceY
            // 
            m_labelDistanceY.Location = new Point(8, 191);
            m_labelDistanceY.Name = "m_labelDistanceY";
            m_labelDistanceY.Size = new Size(96, 16);
            m_labelDistanceY.TabIndex = 11;
            m_labelDistanceY.Text = "Distance Y";
            m_labelDistanceY.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericDistanceY
            // 
            m_numericDistanceY.BackColor = Color.White;
            m_numericDistanceY.BorderStyle = BorderStyle.Fixed3D;
            m_numericDistanceY.DecimalPlaces = 1;
            m_numericDistanceY.Empty = false;
            m_numericDistanceY.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericDistanceY.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericDistanceY.IsIncrementOnMouseWheel = true;
            m_numericDistanceY.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            m_numericDistanceY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            m_numericDistanceY.Location = new Point(112, 188);
            m_numericDistanceY.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            m_numericDistanceY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            m_numericDistanceY.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            m_numericDistanceY.MinimumSize = new Size(0, 20);
            m_numericDistanceY.Name = "m_numericDistanceY";
            m_numericDistanceY.QuickMode = false;
            m_numericDistanceY.ReadOnly = false;
            m_numericDistanceY.Size = new Size(136, 20);
            m_numericDistanceY.SizeButtons = new Size(20, 18);
            m_numericDistanceY.TabIndex = 12;
            m_numericDistanceY.TextAlign = HorizontalAlignment.Left;
            m_numericDistanceY.UnitID = Priteza.Framework.Unit.UnitID.RoundMetric;
            m_numericDistanceY.UseUnitsFromSettings = true;
            m_numericDistanceY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericDistanceY.ValueHidden = false;
            m_numericDistanceY.VisibleButtons = true;
            m_numericDistanceY.VisibleIncrementButton = true;
            m_numericDistanceY.VisibleUnit = true;
            m_numericDistanceY.ValueChanged += new EventHandler(HandleDistanceYChanged);
            // 
            // m_labelName
            // 
            m_labelName.Location = new Point(8, 43);
            m_labelName.Name = "m_labelName";
            m_labelName.Size = new Size(96, 16);
            m_labelName.TabIndex = 0;
            m_labelName.Text = "Name";
            m_labelName.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_labelDistanceX
            // 
            m_labelDistanceX.Location = new Point(8, 163);
            m_labelDistanceX.Name = "m_labelDistanceX";
            m_labelDistanceX.Size = new Size(96, 16);
            m_labelDistanceX.TabIndex = 9;
            m_labelDistanceX.Text = "Distance X";
            m_labelDistanceX.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericDistanceX
            // 
            m_numericDistanceX.BackColor = Color.White;
            m_numericDistanceX.BorderStyle = BorderStyle.Fixed3D;
            m_numericDistanceX.DecimalPlaces = 1;
            m_numericDistanceX.Empty = false;
            m_numericDistanceX.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericDistanceX.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericDistanceX.IsIncrementOnMouseWheel = true;
            m_numericDistanceX.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            m_numericDistanceX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            m_numericDistanceX.Location = new Point(112, 160);
            m_numericDistanceX.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            m_numericDistanceX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            m_numericDistanceX.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            m_numericDistanceX.MinimumSize = new Size(0, 20);
            m_numericDistanceX.Name = "m_numericDistanceX";
            m_numericDistanceX.QuickMode = false;
            m_numericDistanceX.ReadOnly = false;
            m_numericDistanceX.Size = new Size(136, 20);
            m_numericDistanceX.SizeButtons = new Size(20, 18);
            m_numericDistanceX.TabIndex = 10;
            m_numericDistanceX.TextAlign = HorizontalAlignment.Left;
            m_numericDistanceX.UnitID = Priteza.Framework.Unit.UnitID.RoundMetric;
            m_numericDistanceX.UseUnitsFromSettings = true;
            m_numericDistanceX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericDistanceX.ValueHidden = false;
            m_numericDistanceX.VisibleButtons = true;
            m_numericDistanceX.VisibleIncrementButton = true;
            m_numericDistanceX.VisibleUnit = true;
            m_numericDistanceX.ValueChanged += new EventHandler(HandleDistanceXChanged);
            // 
            // m_labelBrightness
            // 
            m_labelBrightness.Location = new Point(8, 99);
            m_labelBrightness.Name = "m_labelBrightness";
            m_labelBrightness.Size = new Size(96, 16);
            m_labelBrightness.TabIndex = 5;
            m_labelBrightness.Text = "Brightness";
            m_labelBrightness.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericBrightness
            // 
            m_numericBrightness.BackColor = Color.White;
            m_numericBrightness.BorderStyle = BorderStyle.Fixed3D;
            m_numericBrightness.DecimalPlaces = 0;
            m_numericBrightness.Empty = false;
            m_numericBrightness.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            m_numericBrightness.IncrementImperial = new decimal(new int[] {
            100,
            0,
            0,
            0});
            m_numericBrightness.IsIncrementOnMouseWheel = true;
            m_numericBrightness.ListIncrement = new decimal[] {
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0}),
        new decimal(new int[] {
            500,
            0,
            0,
            0}),
        new decimal(new int[] {
            1000,
            0,
            0,
            0})};
            m_numericBrightness.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            m_numericBrightness.Location = new Point(112, 96);
            m_numericBrightness.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            m_numericBrightness.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            m_numericBrightness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericBrightness.MinimumSize = new Size(0, 20);
            m_numericBrightness.Name = "m_numericBrightness";
            m_numericBrightness.QuickMode = false;
            m_numericBrightness.ReadOnly = false;
            m_numericBrightness.Size = new Size(136, 20);
            m_numericBrightness.SizeButtons = new Size(20, 18);
            m_numericBrightness.TabIndex = 6;
            m_numericBrightness.TextAlign = HorizontalAlignment.Left;
            m_numericBrightness.UnitID = Priteza.Framework.Unit.UnitID.RoundMetric;
            m_numericBrightness.UseUnitsFromSettings = false;
            m_numericBrightness.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            m_numericBrightness.ValueHidden = false;
            m_numericBrightness.VisibleButtons = true;
            m_numericBrightness.VisibleIncrementButton = true;
            m_numericBrightness.VisibleUnit = false;
            m_numericBrightness.ValueChanged += new EventHandler(HandleBrightnessChanged);
            // 
            // m_labelMountingHeight
            // 
            m_labelMountingHeight.Location = new Point(8, 127);
            m_labelMountingHeight.Name = "m_labelMountingHeight";
            m_labelMountingHeight.Size = new Size(96, 32);
            m_labelMountingHeight.TabIndex = 7;
            m_labelMountingHeight.Text = "Mounting height";
            m_labelMountingHeight.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericMountingHeight
            // 
            m_numericMountingHeight.BackColor = Color.White;
            m_numericMountingHeight.BorderStyle = BorderStyle.Fixed3D;
            m_numericMountingHeight.DecimalPlaces = 1;
            m_numericMountingHeight.Empty = false;
            m_numericMountingHeight.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericMountingHeight.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericMountingHeight.IsIncrementOnMouseWheel = true;
            m_numericMountingHeight.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            m_numericMountingHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            m_numericMountingHeight.Location = new Point(112, 132);
            m_numericMountingHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            m_numericMountingHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            m_numericMountingHeight.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericMountingHeight.MinimumSize = new Size(0, 20);
            m_numericMountingHeight.Name = "m_numericMountingHeight";
            m_numericMountingHeight.QuickMode = false;
            m_numericMountingHeight.ReadOnly = false;
            m_numericMountingHeight.Size = new Size(136, 20);
            m_numericMountingHeight.SizeButtons = new Size(20, 18);
            m_numericMountingHeight.TabIndex = 8;
            m_numericMountingHeight.TextAlign = HorizontalAlignment.Left;
            m_numericMountingHeight.UnitID = Priteza.Framework.Unit.UnitID.RoundMetric;
            m_numericMountingHeight.UseUnitsFromSettings = true;
            m_numericMountingHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericMountingHeight.ValueHidden = false;
            m_numericMountingHeight.VisibleButtons = true;
            m_numericMountingHeight.VisibleIncrementButton = true;
            m_numericMountingHeight.VisibleUnit = true;
            m_numericMountingHeight.ValueChanged += new EventHandler(HandleMountingHeightChanged);
            // 
            // m_buttonChangeColor
            // 
            m_buttonChangeColor.AdvancedMode = false;
            m_buttonChangeColor.AutoCheck = false;
            m_buttonChangeColor.BackColor = Color.FromArgb(233, 229, 224);
            m_buttonChangeColor.BackColorGradient = Color.White;
            m_buttonChangeColor.BorderStyleLeft = BorderStyles.Flat3D;
            m_buttonChangeColor.BorderStyleRight = BorderStyles.Flat3D;
            m_buttonChangeColor.BottomColorGradient = Color.Empty;
            m_buttonChangeColor.Checked = false;
            m_buttonChangeColor.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonChangeColor.Description = "Change color of the light";
            m_buttonChangeColor.DisabledIcon = null;
            m_buttonChangeColor.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonChangeColor.Icon = null;
            m_buttonChangeColor.IconMouseDown = null;
            m_buttonChangeColor.IconMouseOver = null;
            m_buttonChangeColor.IgnoreSkin = false;
            m_buttonChangeColor.ImageAlign = ContentAlignment.MiddleRight;
            m_buttonChangeColor.Location = new Point(176, 68);
            m_buttonChangeColor.Name = "m_buttonChangeColor";
            m_buttonChangeColor.Orientation = Orientation.Horizontal;
            m_buttonChangeColor.ShowDialogIndicator = false;
            m_buttonChangeColor.ShowSettingsIndicator = false;
            m_buttonChangeColor.Size = new Size(72, 20);
            m_buttonChangeColor.Style = ButtonStyles.PopUpRounded;
            m_buttonChangeColor.TabIndex = 4;
            m_buttonChangeColor.Text = "...";
            m_buttonChangeColor.TextAntiAlias = false;
            m_buttonChangeColor.TextOffset = 0;
            m_buttonChangeColor.UseVisualStyleBackColor = false;
            m_buttonChangeColor.Click += new EventHandler(HandleButtonChangeColorClick);
            // 
            // m_buttonReset
            // 
            m_buttonReset.AdvancedMode = false;
            m_buttonReset.AutoCheck = false;
            m_buttonReset.BackColor = Color.Transparent;
            m_buttonReset.BackColorGradient = Color.White;
            m_buttonReset.BorderStyleLeft = BorderStyles.Flat3D;
            m_buttonReset.BorderStyleRight = BorderStyles.Flat3D;
            m_buttonReset.BottomColorGradient = Color.Empty;
            m_buttonReset.Checked = false;
            m_buttonReset.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonReset.Description = "Reset all automatic light";
            m_buttonReset.DisabledIcon = null;
            m_buttonReset.Dock = DockStyle.Top;
            m_buttonReset.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonReset.Icon = null;
            m_buttonReset.IconMouseDown = null;
            m_buttonReset.IconMouseOver = null;
            m_buttonReset.IgnoreSkin = false;
            m_buttonReset.Location = new Point(1, 80);
            m_buttonReset.Name = "m_buttonReset";
            m_buttonReset.Orientation = Orientation.Horizontal;
            m_buttonReset.Padding = new Padding(75, 0, 0, 0);
            m_buttonReset.ShowDialogIndicator = false;
            m_buttonReset.ShowSettingsIndicator = false;
            m_buttonReset.Size = new Size(298, 35);
            m_buttonReset.Style = ButtonStyles.PopUpControl;
            m_buttonReset.TabIndex = 2;
            m_buttonReset.Text = "Reset";
            m_buttonReset.TextAlign = ContentAlignment.MiddleLeft;
            m_buttonReset.TextAntiAlias = false;
            m_buttonReset.TextOffset = 0;
            m_buttonReset.UseOverline = false;
            m_buttonReset.UseRightLine = false;
            m_buttonReset.UseVisualStyleBackColor = false;
            m_buttonReset.Click += new EventHandler(HandleResetClick);
            // 
            // m_buttonDelete
            // 
            m_buttonDelete.AdvancedMode = false;
            m_buttonDelete.AutoCheck = false;
            m_buttonDelete.BackColor = Color.Transparent;
            m_buttonDelete.BackColorGradient = Color.White;
            m_buttonDelete.BorderStyleLeft = BorderStyles.Flat3D;
            m_buttonDelete.BorderStyleRight = BorderStyles.Flat3D;
            m_buttonDelete.BottomColorGradient = Color.Empty;
            m_buttonDelete.Checked = false;
            m_buttonDelete.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonDelete.Description = "Delete current light";
            m_buttonDelete.DisabledIcon = null;
            m_buttonDelete.Dock = DockStyle.Top;
            m_buttonDelete.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonDelete.Icon = null;
            m_buttonDelete.IconMouseDown = null;
            m_buttonDelete.IconMouseOver = null;
            m_buttonDelete.IgnoreSkin = false;
            m_buttonDelete.Location = new Point(1, 10);
            m_buttonDelete.Name = "m_buttonDelete";
            m_buttonDelete.Orientation = Orientation.Horizontal;
            m_buttonDelete.Padding = new Padding(75, 0, 0, 0);
            m_buttonDelete.ShowDialogIndicator = false;
            m_buttonDelete.ShowSettingsIndicator = false;
            m_buttonDelete.Size = new Size(298, 35);
            m_buttonDelete.Style = ButtonStyles.PopUpControl;
            m_buttonDelete.TabIndex = 0;
            m_buttonDelete.Text = "Delete";
            m_buttonDelete.TextAlign = ContentAlignment.MiddleLeft;
            m_buttonDelete.TextAntiAlias = false;
            m_buttonDelete.TextOffset = 0;
            m_buttonDelete.UseVisualStyleBackColor = false;
            m_buttonDelete.Click += new EventHandler(HandleDeleteClick);
            // 
            // m_buttonTemplate
            // 
            m_buttonTemplate.ActiveTextColor = false;
            m_buttonTemplate.AdvancedMode = false;
            m_buttonTemplate.AutoCheck = false;
            m_buttonTemplate.AutoScaleIcon = false;
            m_buttonTemplate.BackColor = Color.Transparent;
            m_buttonTemplate.BackColorGradient = Color.White;
            m_buttonTemplate.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonTemplate.BorderStyleLeft = BorderStyles.Flat3D;
            m_buttonTemplate.BorderStyleRight = BorderStyles.Flat3D;
            m_buttonTemplate.BottomColorGradient = Color.Empty;
            m_buttonTemplate.Checked = false;
            m_buttonTemplate.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonTemplate.Description = "Apply light template";
            m_buttonTemplate.DisabledIcon = null;
            m_buttonTemplate.Dock = DockStyle.Top;
            m_buttonTemplate.ForeColorGradient = Color.FromArgb(235, 235, 235);
            m_buttonTemplate.Icon = null;
            m_buttonTemplate.IconMouseDown = null;
            m_buttonTemplate.IconMouseOver = null;
            m_buttonTemplate.Id = null;
            m_buttonTemplate.IgnoreSkin = false;
            m_buttonTemplate.Location = new Point(1, 10);
            m_buttonTemplate.Name = "m_buttonTemplate";
            m_buttonTemplate.Orientation = Orientation.Horizontal;
            m_buttonTemplate.Padding = new Padding(75, 0, 0, 0);
            m_buttonTemplate.ShowDialogIndicator = false;
            m_buttonTemplate.ShowSettingsIndicator = false;
            m_buttonTemplate.Size = new Size(298, 35);
            m_buttonTemplate.Style = ButtonStyles.PopUpControl;
            m_buttonTemplate.TabIndex = 0;
            m_buttonTemplate.Text = "Apply Template";
            m_buttonTemplate.TextAlign = ContentAlignment.MiddleLeft;
            m_buttonTemplate.TextAntiAlias = false;
            m_buttonTemplate.TextOffset = 0;
            m_buttonTemplate.UseOverline = false;
            m_buttonTemplate.UseRightLine = false;
            m_buttonTemplate.UseVisualStyleBackColor = false;
            m_buttonTemplate.Click += new EventHandler(buttonTemplate_Click);
            // 
            // m_groupBoxGlobalHighlight
            // 
            m_groupBoxGlobalHighlight.BoldHeader = true;
            m_groupBoxGlobalHighlight.BottomBorderImage = null;
            m_groupBoxGlobalHighlight.BottomBorderType = SeparatedGroupBoxBorderTypes.Tag;
            m_groupBoxGlobalHighlight.Controls.Add(m_labelGlobalHighlight);
            m_groupBoxGlobalHighlight.Controls.Add(m_numericGlobalHighlight);
            m_groupBoxGlobalHighlight.DrawLeftLine = true;
            m_groupBoxGlobalHighlight.Dock = DockStyle.Top;
            m_groupBoxGlobalHighlight.Location = new Point(0, 424);
            m_groupBoxGlobalHighlight.Name = "m_groupBoxGlobalHighlight";
            m_groupBoxGlobalHighlight.Size = new Size(300, 48);
            m_groupBoxGlobalHighlight.TabIndex = 3;
            m_groupBoxGlobalHighlight.TabStop = false;
            m_groupBoxGlobalHighlight.TextLocationX = 16;
            m_groupBoxGlobalHighlight.TopBorderImage = null;
            m_groupBoxGlobalHighlight.TopBorderType = SeparatedGroupBoxBorderTypes.Tag;
            // 
            // m_labelGlobalHighlight
            // 
            m_labelGlobalHighlight.Location = new Point(8, 8);
            m_labelGlobalHighlight.Name = "m_labelGlobalHighlight";
            m_labelGlobalHighlight.Size = new Size(96, 32);
            m_labelGlobalHighlight.TabIndex = 0;
            m_labelGlobalHighlight.Text = "Global highlight";
            m_labelGlobalHighlight.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericGlobalHighlight
            // 
            m_numericGlobalHighlight.BackColor = Color.White;
            m_numericGlobalHighlight.BorderStyle = BorderStyle.Fixed3D;
            m_numericGlobalHighlight.DecimalPlaces = 0;
            m_numericGlobalHighlight.Empty = false;
            m_numericGlobalHighlight.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericGlobalHighlight.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericGlobalHighlight.IsIncrementOnMouseWheel = true;
            m_numericGlobalHighlight.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            m_numericGlobalHighlight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            m_numericGlobalHighlight.Location = new Point(112, 14);
            m_numericGlobalHighlight.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            m_numericGlobalHighlight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            m_numericGlobalHighlight.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericGlobalHighlight.MinimumSize = new Size(0, 20);
            m_numericGlobalHighlight.Name = "m_numericGlobalHighlight";
            m_numericGlobalHighlight.QuickMode = false;
            m_numericGlobalHighlight.ReadOnly = false;
            m_numericGlobalHighlight.Size = new Size(136, 20);
            m_numericGlobalHighlight.SizeButtons = new Size(20, 18);
            m_numericGlobalHighlight.TabIndex = 1;
            m_numericGlobalHighlight.TextAlign = HorizontalAlignment.Left;
            m_numericGlobalHighlight.UnitID = Priteza.Framework.Unit.UnitID.RoundMetric;
            m_numericGlobalHighlight.UseUnitsFromSettings = false;
            m_numericGlobalHighlight.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            m_numericGlobalHighlight.ValueHidden = false;
            m_numericGlobalHighlight.VisibleButtons = true;
            m_numericGlobalHighlight.VisibleIncrementButton = true;
            m_numericGlobalHighlight.VisibleUnit = false;
            m_numericGlobalHighlight.ValueChanged += new EventHandler(HandleHighlightChanged);
            // 
            // m_buttonAdvancedProperties
            // 
            m_buttonAdvancedProperties.AdvancedMode = false;
            m_buttonAdvancedProperties.AutoCheck = false;
            m_buttonAdvancedProperties.BackColor = Color.Transparent;
            m_buttonAdvancedProperties.BackColorGradient = Color.White;
            m_buttonAdvancedProperties.BorderStyleLeft = BorderStyles.Flat3D;
            m_buttonAdvancedProperties.BorderStyleRight = BorderStyles.Flat3D;
            m_buttonAdvancedProperties.BottomColorGradient = Color.Empty;
            m_buttonAdvancedProperties.Checked = false;
            m_buttonAdvancedProperties.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonAdvancedProperties.Description = "Opens advanced light properties dialog";
            m_buttonAdvancedProperties.DisabledIcon = null;
            m_buttonAdvancedProperties.Dock = DockStyle.Top;
            m_buttonAdvancedProperties.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonAdvancedProperties.Icon = null;
            m_buttonAdvancedProperties.IconMouseDown = null;
            m_buttonAdvancedProperties.IconMouseOver = null;
            m_buttonAdvancedProperties.IgnoreSkin = false;
            m_buttonAdvancedProperties.Location = new Point(1, 45);
            m_buttonAdvancedProperties.Name = "m_buttonAdvancedProperties";
            m_buttonAdvancedProperties.Orientation = Orientation.Horizontal;
            m_buttonAdvancedProperties.Padding = new Padding(75, 0, 0, 0);
            m_buttonAdvancedProperties.ShowDialogIndicator = false;
            m_buttonAdvancedProperties.ShowSettingsIndicator = false;
            m_buttonAdvancedProperties.Size = new Size(298, 35);
            m_buttonAdvancedProperties.Style = ButtonStyles.PopUpControl;
            m_buttonAdvancedProperties.TabIndex = 1;
            m_buttonAdvancedProperties.Text = "Properties";
            m_buttonAdvancedProperties.TextAlign = ContentAlignment.MiddleLeft;
            m_buttonAdvancedProperties.TextAntiAlias = false;
            m_buttonAdvancedProperties.TextOffset = 0;
            m_buttonAdvancedProperties.UseVisualStyleBackColor = false;
            m_buttonAdvancedProperties.Click += new EventHandler(buttonAdvancedProperties_Click);
            // 
            // m_listButtonsPanel
            // 
            m_listButtonsPanel.BackColor = Color.FromArgb(250, 250, 250);
            m_listButtonsPanel.BoldHeader = true;
            m_listButtonsPanel.BottomBorderImage = null;
            m_listButtonsPanel.BottomBorderType = SeparatedGroupBoxBorderTypes.Tag;
            m_listButtonsPanel.Controls.Add(m_buttonReset);
            m_listButtonsPanel.Controls.Add(m_buttonAdvancedProperties);
            m_listButtonsPanel.Controls.Add(m_buttonDelete);
            m_listButtonsPanel.DrawLeftLine = false;
            m_listButtonsPanel.Dock = DockStyle.Top;
            m_listButtonsPanel.Location = new Point(1, 472);
            m_listButtonsPanel.LayoutMode = Priteza.Framework.Skin.Controls.LayoutModes.ShowButtonsHideTitle;
            m_listButtonsPanel.Name = "m_listButtonsPanel";
            m_listButtonsPanel.Padding = new Padding(1, 10, 0, 0);
            m_listButtonsPanel.Size = new Size(299, 120);
            m_listButtonsPanel.TabIndex = 4;
            m_listButtonsPanel.TabStop = false;
            m_listButtonsPanel.TextLocationX = 16;
            m_listButtonsPanel.TextLocationY = 10;
            m_listButtonsPanel.TopBorderImage = null;
            m_listButtonsPanel.TopBorderType = SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_listButtonsPanel2
            // 
            m_listButtonsPanel2.BackColor = Color.FromArgb(250, 250, 250);
            m_listButtonsPanel2.BoldHeader = true;
            m_listButtonsPanel2.BottomBorderImage = null;
            m_listButtonsPanel2.BottomBorderType = SeparatedGroupBoxBorderTypes.Single;
            m_listButtonsPanel2.Controls.Add(m_buttonTemplate);
            m_listButtonsPanel2.DrawLeftLine = false;
            m_listButtonsPanel2.Dock = DockStyle.Top;
            m_listButtonsPanel2.Location = new Point(1, 599);
            m_listButtonsPanel2.LayoutMode = Priteza.Framework.Skin.Controls.LayoutModes.ShowButtonsHideTitle;
            m_listButtonsPanel2.Name = "m_listButtonsPanel2";
            m_listButtonsPanel2.Padding = new Padding(1, 10, 0, 0);
            m_listButtonsPanel2.Size = new Size(299, 50);
            m_listButtonsPanel2.TabIndex = 5;
            m_listButtonsPanel2.TabStop = false;
            m_listButtonsPanel2.TextLocationX = 16;
            m_listButtonsPanel2.TextLocationY = 10;
            m_listButtonsPanel2.TopBorderImage = null;
            m_listButtonsPanel2.TopBorderType = SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_toolButtonsPanel
            // 
            m_toolButtonsPanel.BackColor = Color.FromArgb(250, 250, 250);
            m_toolButtonsPanel.BoldHeader = true;
            m_toolButtonsPanel.BottomBorderImage = null;
            m_toolButtonsPanel.BottomBorderType = SeparatedGroupBoxBorderTypes.Single;
            m_toolButtonsPanel.Checked = false;
            m_toolButtonsPanel.Controls.Add(m_buttonSpotLight);
            m_toolButtonsPanel.Controls.Add(m_buttonPointLight);
            m_toolButtonsPanel.LayoutMode = Priteza.Framework.Skin.Controls.LayoutModes.ShowButtonsAndTitle;
            m_toolButtonsPanel.Dock = DockStyle.Top;
            m_toolButtonsPanel.DrawLeftLine = true;
            m_toolButtonsPanel.Location = new Point(0, 10);
            m_toolButtonsPanel.Name = "m_toolButtonsPanel";
            m_toolButtonsPanel.Padding = new Padding(1, 10, 0, 0);
            m_toolButtonsPanel.Size = new Size(300, 98);
            m_toolButtonsPanel.TabIndex = 20;
            m_toolButtonsPanel.TabStop = false;
            m_toolButtonsPanel.TextLocationX = 32;
            m_toolButtonsPanel.TextLocationY = 20;
            m_toolButtonsPanel.TopBorderImage = null;
            m_toolButtonsPanel.TopBorderType = SeparatedGroupBoxBorderTypes.Single;
            m_toolButtonsPanel.VisibleCheckbox = false;
            // 
            // InsideLightTabPage
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Controls.Add(m_listButtonsPanel2);
            Controls.Add(m_listButtonsPanel);
            Controls.Add(m_groupBoxGlobalHighlight);
            Controls.Add(m_groupBoxProperties);
            Controls.Add(m_toolButtonsPanel);
            Name = "InsideLightTabPage";
            Size = new Size(300, 694);
            Padding = new Padding(0, 10, 0, 0);
            Controls.SetChildIndex(m_toolButtonsPanel, 0);
            Controls.SetChildIndex(m_groupBoxProperties, 0);
            Controls.SetChildIndex(m_groupBoxGlobalHighlight, 0);
            Controls.SetChildIndex(m_listButtonsPanel, 0);
            Controls.SetChildIndex(m_listButtonsPanel2, 0);
            m_groupBoxProperties.ResumeLayout(false);
            m_groupBoxGlobalHighlight.ResumeLayout(false);
            m_listButtonsPanel.ResumeLayout(false);
            m_listButtonsPanel2.ResumeLayout(false);
            m_toolButtonsPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}

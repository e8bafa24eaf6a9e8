/*
 * Edits the shared parameters of a door or window aperture (width, height, mounting height,
 * distance, opening direction, main material) and hosts collapsible subpanels for its parts.
 * LoadValues copies Aperture into the controls, and the control handlers write edits back, raise
 * PropertiesChanged and PanelUpdated, then reload. InitializeApertureProperties sets the caption
 * and calls RebuildSubPanels. That method removes all subpanels and builds them again: windows get
 * a fixed frame and filling layout, while doors get one panel per element, mapped recursively by
 * CreatePanelForElement. Most subpanels are long-lived slot fields reused across rebuilds, handle
 * panels and some door panels are created anew each time, and subpanel change events are routed
 * into PropertiesChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.CollapsiblePanel;
using Priteza.LevelEditor;
using static Priteza.Framework.Unit;

using Priteza.Framework.Document;
using Priteza.Datamodel.Materials;
using static Priteza.Framework.Forms.CommonForms;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
namespace ApertureControls
{
    // This class creates ui for common properties - width, height, mounting height, distance, opening direction
    // and the main material. Apart from this the class creates subpanels which contain ui for adjustment
    // of particular elements (frames, filling, cross beams, handle, door elements).
    public class GeneralApertureControl : AperturePartControl
    {
        /// <summary>
        /// Slot panels live as long as this control and are reused by every rebuild instead of
        /// being recreated; a slot can appear only once in the tree per rebuild, so
        /// CreatePanelForElement hands out the same instance for a repeated element type.
        /// </summary>
        internal readonly DoorLeafPanel DoorElementSlot = new DoorLeafPanel();
        internal readonly SillControl WindowSashSlot = new SillControl();
        internal readonly FrameCaptionControl FrameElementSlot = new FrameCaptionControl();
        internal readonly ArchPanel ArchSlot = new ArchPanel();
        internal readonly SightWindowControl SillSlot = new SightWindowControl();
        internal readonly FillingControl FillingSlot = new FillingControl();
        /// <summary>
        /// OuterFrameSlot and InnerFrameSlot share a type and are told apart only by the Mode each
        /// is given in AddWindowSubPanels.
        /// </summary>
        internal readonly FrameControl OuterFrameSlot = new FrameControl();
        internal readonly FrameControl InnerFrameSlot = new FrameControl();
        internal readonly CrossbeamsControl CrossBeamsSlot = new CrossbeamsControl();
        internal readonly TopRoundedPanel TopRoundedSlot = new TopRoundedPanel();

        /// <summary>
        /// Order matters: the designer controls must exist before OnInitialized and
        /// UpdateOpeningIcons touch them.
        /// </summary>
        public GeneralApertureControl()
        {
            InitializeComponent();
            OnInitialized();
            UpdateOpeningIcons();

            // The theme can change at runtime, so the opening icons are reloaded from the skin
            // manager whenever it does.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        void OnSkinThemeChanged(object sender, EventArgs e)
        {
            UpdateOpeningIcons();
        }

        void UpdateOpeningIcons()
        {
            // Icons come from the current skin, which is why this is repeated on every theme
            // change rather than set once in the designer.
            m_buttonInsideOpening.Icon = Priteza.Framework.Get.SkinManager.GetIconById("LevelEditor\\OpeningDirection_inside.ico", 32);
            m_buttonOutsideOpening.Icon = Priteza.Framework.Get.SkinManager.GetIconById("LevelEditor\\OpeningDirection_outside.ico", 32);
        }

        /// <summary>
        /// Wires the event plumbing once per instance; rebuilds only touch per-panel subscriptions
        /// in the Add*SubPanels methods.
        /// </summary>
        private void OnInitialized()
        {
            // when a door or window is added the parent scrolls down
            DoorWindowRegistry.DoorWindowAdded += (s, e) =>
                {
                    // The handler is attached to a static event, so it runs for every added door
                    // or window, and it does nothing when this control is not hosted in a
                    // scrollable parent.
                    ScrollableControl parent = Parent as ScrollableControl;
                    if (parent == null) return;

                    // Y of 10000 is far past any realistic content height; WinForms clamps
                    // AutoScrollPosition to the scroll range, so the parent ends up scrolled to
                    // the bottom.
                    var screenPos = new Point(0, 10000);
                    parent.AutoScrollPosition = screenPos;
                };

            // handle UI changes
            DoorElementSlot.OnPropertiesChanged += PropertiesChanged;
            ArchSlot.OnPropertiesChanged += PropertiesChanged;
            SillSlot.OnPropertiesChanged += PropertiesChanged;
            WindowSashSlot.OnPropertiesChanged += PropertiesChanged;
            OuterFrameSlot.OnPropertiesChanged += PropertiesChanged;
            InnerFrameSlot.OnPropertiesChanged += PropertiesChanged;
            FillingSlot.OnPropertiesChanged += PropertiesChanged;
            TopRoundedSlot.OnPropertiesChanged += PropertiesChanged;
            CrossBeamsSlot.OnPropertiesChanged += PropertiesChanged;

            // All part panels report enable changes to OnChildEnableChanged, while the control's
            // own enable change goes to OnApertureEnableChanged.
            DoorElementSlot.OnEnableChanged += OnChildEnableChanged;
            ArchSlot.OnEnableChanged += OnChildEnableChanged;
            SillSlot.OnEnableChanged += OnChildEnableChanged;
            WindowSashSlot.OnEnableChanged += OnChildEnableChanged;
            OuterFrameSlot.OnEnableChanged += OnChildEnableChanged;
            InnerFrameSlot.OnEnableChanged += OnChildEnableChanged;
            FillingSlot.OnEnableChanged += OnChildEnableChanged;
            TopRoundedSlot.OnEnableChanged += OnChildEnableChanged;
            CrossBeamsSlot.OnEnableChanged += OnChildEnableChanged;
            OnEnableChanged += OnApertureEnableChanged;
        }

        /// <summary>
        /// Removes the PropertiesChanged subscription from each panel in ChildPanels so that panel
        /// edits stop reaching this control.
        /// </summary>
        public void DetachChildPanels()
        {
            foreach (AperturePartControl subpanel in ChildPanels)
            {
                subpanel.OnPropertiesChanged -= PropertiesChanged;
            }
        }

        /// <summary>
        /// Also called directly from LoadValues with a null sender, so it must not depend on sender
        /// or args.
        /// </summary>
        void OnApertureEnableChanged(object sender, EventArgs e)
        {
            WindowAperture wa = Aperture as WindowAperture;
            // Any aperture that is not a window (a door in practice) keeps both opening buttons
            // enabled and returns before the distance rule is reapplied.
            if (wa == null)
            {
                m_buttonInsideOpening.Enabled = m_buttonOutsideOpening.Enabled = true;
                return;
            }

            // Triangular and semicircle windows support a single opening direction, so both toggle
            // buttons are disabled for them.
            bool isSpecialType = wa is TriangularWindow || wa is SemicircleWindow;

            m_buttonInsideOpening.Enabled = !isSpecialType; // triangular window can have only one opening direction 
            m_buttonOutsideOpening.Enabled = !isSpecialType; // semicircle window can have only one opening direction 
            UpdateDistanceState();
        }

        /// <summary>
        /// Scrolls the hosting panel so that the changed child panel's top edge comes into view.
        /// </summary>
        protected override void OnPanelChanged(AperturePartControl childPanel)
        {
            if (childPanel == null) return;

            ScrollableControl parent = Parent as ScrollableControl;
            if (parent == null) return;

            // Converts the child's origin to the parent's client coordinates through screen space,
            // since the child may be nested several levels deep.
            var screenPoint = childPanel.PointToScreen(new Point(0, 0));

            var panelPos = parent.PointToClient(screenPoint);
            // AutoScrollPosition reads back as negative offsets but is set with positive ones;
            // e.g. scrolled 200 down (Y = -200) with the child at client Y 50 sets Y = 50 + 200 =
            // 250, the child's offset in the content.
            parent.AutoScrollPosition = new Point(panelPos.X - parent.AutoScrollPosition.X, panelPos.Y - parent.AutoScrollPosition.Y);
        }

        /// <summary>        
        /// Create user interface. Main panel contains common ui like width, height etc.
        /// </summary>
        protected override void InitializeApertureProperties(bool isNewAperture)
        {
            // Set the main panel top blue line label
            UpdateCaption();

            // rebuild sub panels according to aperture type
            RebuildSubPanels();

            // Stored before UpdateDistanceState, which reads it to decide whether distance is
            // editable.
            IsNewAperture = isNewAperture;
            UpdateDistanceState();
            // Swaps the hand cursor set in the designer for the skin's cursor, showing that
            // clicking the swatch opens the material browser.
            m_pictureBoxMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
        }

        /// <summary>
        /// Enable disable controls.
        /// </summary>
        protected override void EnableDisableContentControls(bool enabled)
        {
            // The distance rule is applied after the base call, so the distance controls end up
            // governed by IsNewAperture whatever the base has set.
            base.EnableDisableContentControls(enabled);

            UpdateDistanceState();
        }

        /// <summary>
        /// Imported doors can not change distance, so this panel can not be updated.
        /// </summary>
        private void UpdateDistanceState()
        {
            // Distance is editable only when IsNewAperture is false; the designer also starts the
            // numeric field disabled.
            m_numericDistance.Enabled = !IsNewAperture;
            m_labelDistance.Enabled = !IsNewAperture;
        }

        /// <summary>
        /// If imported then true.
        /// </summary>
        private bool IsNewAperture { get; set; }

        /// <summary>
        /// Here propagation means rebuilding the subpanels from the current aperture state.
        /// </summary>
        public override void PropagateToParent()
        {
            RebuildSubPanels();
        }

        /// <summary>
        /// Replaces the designer's default texts with localized strings.
        /// </summary>
        protected override void UpdateCaptions()
        {
            m_labelWidth.Text = LevelStrings.APERTURE_CONTROL_WIDTH;
            m_labelHeight.Text = LevelStrings.APERTURE_CONTROL_HEIGHT;
            m_labelMountingHeight.Text = LevelStrings.APERTURE_CONTROL_MOUNTING_HEIGHT;
            m_labelDistance.Text = LevelStrings.APERTURE_CONTROL_DISTANCE;
            m_labelOpeningDirection.Text = LevelStrings.APERTURE_CONTROL_OPENING_DIRECTION;
            m_buttonInsideOpening.Text = LevelStrings.APERTURE_CONTROL_INSIDE_OPENING;
            m_buttonOutsideOpening.Text = LevelStrings.APERTURE_CONTROL_OUTSIDE_OPENING;
        }

        protected override void LoadValues()
        {
            // The value assignments below raise ValueChanged, and OnDimensionsChanged returns
            // early while UpdatingControls is set, so loading does not write values back to
            // Aperture.
            BeginUpdatingControls();

            // switch between door and window common UI behavior
            bool isDoor = Aperture is DoorAperture;

            // swap min max values - doors and windows have different min max dims 
            m_numericWidth.Maximum = isDoor ? ApertureConstructor.MaximumDoorWidth : ApertureConstructor.MaximumWindowWidth;
            // Limits switch with the aperture kind because doors and windows have separate
            // constructor ranges; e.g. a window reuses this control after a door and must not keep
            // door limits.
            m_numericWidth.Minimum = isDoor ? ApertureConstructor.MinimumDoorWidth : ApertureConstructor.MinimumWindowWidth;

            m_numericHeight.Maximum = isDoor ? ApertureConstructor.MaximumDoorHeight : ApertureConstructor.MaximumWindowHeight;
            m_numericHeight.Minimum = isDoor ? ApertureConstructor.MinimumDoorHeight : ApertureConstructor.MinimumWindowHeight;

            m_numericMountingHeight.Maximum = isDoor ? ApertureConstructor.MaximumDoorMountingHeight : ApertureConstructor.MaximumWindowMountingHeight;
            m_numericMountingHeight.Minimum = isDoor ? ApertureConstructor.MinimumDoorMountingHeight : ApertureConstructor.MinimumWindowMountingHeight;

            // set current values
            m_numericWidth.Value = (decimal)Aperture.Width;
            // Model values are doubles and are cast to decimal for the numeric controls.
            m_numericHeight.Value = (decimal)Aperture.Height;
            m_numericDistance.Value = (decimal)Aperture.Distance;
            m_numericMountingHeight.Value = (decimal)Aperture.MountingHeight;

            // set opening direction
            m_buttonOutsideOpening.Checked = isDoor ? (Aperture.OpeningDirection == OpeningDirections.Inside) : (Aperture.OpeningDirection == OpeningDirections.Outside);
            // Door mapping is reversed relative to windows: a door whose direction is Inside
            // checks the Outside button and vice versa, and with direction None neither button is
            // checked.
            m_buttonInsideOpening.Checked = isDoor ? (Aperture.OpeningDirection == OpeningDirections.Outside) : (Aperture.OpeningDirection == OpeningDirections.Inside);

            UpdateMaterialPreview();
            // Reapplies the opening-button and distance enable rules for the newly loaded aperture
            // type.
            OnApertureEnableChanged(null, EventArgs.Empty);
            EndUpdatingControls();
        }

        private void UpdateMaterialPreview()
        {
            // Cleared first so that an aperture without a main material shows an empty swatch
            // instead of the previous texture.
            m_pictureBoxMaterial.Image = null;
            Material mat = Aperture.GetMainMaterial();

            if (mat != null)
            {
                m_pictureBoxMaterial.Image = TextureImageManager.GetTextureImage(mat, m_pictureBoxMaterial.Size);
            }

            // The Tag holds the result of mat.Copy, or null, and OnMaterialClick passes it to the
            // browser as the current selection.
            m_pictureBoxMaterial.Tag = mat == null ? null : mat.Copy();
        }

        /// <summary>
        /// Rebuilds subpanels - for instance door has a transom. 
        /// Transom has its own panel.
        /// The panels are destroyed and created again
        /// since UI must reflect the fact that element is disabled.
        /// </summary>
        private void RebuildSubPanels()
        {
            // Suspends the dimension handlers while panels are torn down and rebuilt.
            BeginUpdatingControls();

            // remember scroll position
            int  scrollPosition = this.VerticalScroll.Value;

            // remove panels
            base.RemoveSubPanels();

            // create new panels
            DoorAperture doorAperture = Aperture as DoorAperture;
            // The type test is a dispatch: doors come first, then windows, and any other aperture
            // type throws.
            if (doorAperture != null)
            {
                // IsNewAperture is passed down so that each subpanel can apply the same
                // imported/new distinction.
                AddDoorSubPanels(doorAperture, IsNewAperture);
            }
            else
            {
                WindowAperture windowAperture = Aperture as WindowAperture;
                if (windowAperture != null)
                {
                    AddWindowSubPanels(windowAperture, IsNewAperture);
                }
                else
                {
                    throw new NotImplementedException("Unknown type of aperture.");
                }
            }

            // restore scroll position
            this.VerticalScroll.Value = scrollPosition;

            // Refresh forces an immediate repaint so the rebuilt panel tree appears at once.
            EndUpdatingControls();
            this.Refresh();
        }

        /// <summary>
        /// Windows get a fixed layout: outer frame, filling (with cross beams nested inside), inner
        /// frame (with handle nested inside), and optionally a top-rounded panel.
        /// </summary>
        private void AddWindowSubPanels(WindowAperture wAperture, bool importedAperture)
        {
            // Mode is set before SetAperture because the same FrameControl type serves both outer
            // and inner frames.
            OuterFrameSlot.Mode = Visibility.Outer;
            OuterFrameSlot.SetAperture(wAperture, null, importedAperture);
            OuterFrameSlot.SetChecked(wAperture.OuterFrameEnable);
            // Removing before adding keeps exactly one subscription, since this slot was already
            // subscribed in OnInitialized and is re-added on every rebuild; removing a handler
            // that is not attached is a no-op.
            OuterFrameSlot.OnPropertiesChanged -= PropertiesChanged;
            OuterFrameSlot.OnPropertiesChanged += PropertiesChanged;

            if (!wAperture.OuterFrameEnable) 
            {
                // A disabled part is collapsed to its settings header state instead of being
                // removed, so the user can still switch it on.
                OuterFrameSlot.State = CollapsiblePanelState.Settings;
            }

            AddSubPanel(OuterFrameSlot);

            FillingSlot.SetAperture(wAperture, null, importedAperture);
            FillingSlot.SetChecked(wAperture.FillingEnable);
            FillingSlot.OnPropertiesChanged -= PropertiesChanged;
            FillingSlot.OnPropertiesChanged += PropertiesChanged;

            if (!wAperture.FillingEnable)
            {
                FillingSlot.State = CollapsiblePanelState.Settings;
            }

            AddSubPanel(FillingSlot);

            InnerFrameSlot.Mode = Visibility.Inner;
            InnerFrameSlot.SetAperture(wAperture, null, importedAperture);
            InnerFrameSlot.SetChecked(wAperture.InnerFrameEnable);
            InnerFrameSlot.OnPropertiesChanged -= PropertiesChanged;
            InnerFrameSlot.OnPropertiesChanged += PropertiesChanged;

            if (!wAperture.InnerFrameEnable)
            {
                InnerFrameSlot.State = CollapsiblePanelState.Settings;
            }

            AddSubPanel(InnerFrameSlot);

            // There is no cross beams settings for triangular apertures
            if (!(wAperture is TriangularWindowLeft || wAperture is TriangularWindowRight))
            {
                CrossBeamsSlot.SetAperture(wAperture, null, importedAperture);
                CrossBeamsSlot.SetChecked(wAperture.CrossBeamsEnable);
                CrossBeamsSlot.OnPropertiesChanged -= PropertiesChanged;
                CrossBeamsSlot.OnPropertiesChanged += PropertiesChanged;

                if (!wAperture.CrossBeamsEnable)
                {
                    CrossBeamsSlot.State = CollapsiblePanelState.Settings;
                }

                // Cross beams are nested under the filling panel, not added at the top level.
                FillingSlot.AddSubPanel(CrossBeamsSlot);
            }

            // only rectangular and round windows supports window handle. Yep, some types do not suppor it!
            if (!(wAperture is TriangularWindow || wAperture is SemicircleWindow))
            {
                // A new HandleControl is built on every rebuild; it subscribes here once and is
                // skinned manually because it was not created by the designer.
                var handleControl = new HandleControl()
                {
                    Enabled = true
                };

                handleControl.SetAperture(wAperture, null, importedAperture);
                handleControl.SetChecked(wAperture.WindowHandleEnabled);
                handleControl.OnPropertiesChanged += PropertiesChanged;

                if (!wAperture.WindowHandleEnabled)
                {
                    handleControl.State = CollapsiblePanelState.Settings;
                }

                SetupSkin(handleControl);

                // The handle panel is nested under the inner frame panel.
                InnerFrameSlot.AddSubPanel(handleControl);
            }

            // this is one of complicated window types. We need to add a panel
            // that supports rounded aperture parameters.
            if (wAperture is TopRoundedWindow || wAperture is TopRoundedDoubleWindow || wAperture is TopRoundedWindowEx)
            {
                TopRoundedSlot.SetAperture(wAperture, null, importedAperture);
                // The top-rounded parameters define the shape itself, so the panel is always
                // checked regardless of any enable flag.
                TopRoundedSlot.SetChecked(true); // always enabled!
                TopRoundedSlot.OnPropertiesChanged -= PropertiesChanged;
                TopRoundedSlot.OnPropertiesChanged += PropertiesChanged;

                AddSubPanel(TopRoundedSlot);
            }

            // Called last so the filling panel computes its enable state with the cross beams
            // child already attached.
            FillingSlot.UpdateEnableDisableState();
        }

        /// <summary>
        /// Creates one top-level panel per door element, in the order of Elements, skipping
        /// repeated transom-frame types.
        /// </summary>
        internal void AddDoorSubPanels(DoorAperture dAperture, bool importedAperture)
        {
            var knownTypes = new List<ElementType>();
            foreach (ApertureElement elem in dAperture.Elements)
            {
                // knownTypes is local to this call, so uniqueness is enforced only among siblings
                // at this level; CreatePanelForElement keeps its own list per parent.
                if (CheckUniqueness(elem.ElementType, knownTypes))
                {
                    knownTypes.Add(elem.ElementType);

                    AperturePartControl subpanel = CreatePanelForElement(elem);
                    subpanel.SetAperture(dAperture, elem, importedAperture);
                    subpanel.SetChecked(elem.Enabled);

                    // disabled panels should be partially hidden
                    if (!elem.Enabled)
                    {
                        subpanel.State = CollapsiblePanelState.Settings;
                    }

                    AddSubPanel(subpanel);
                }
            }
        }

        /// <summary>
        /// Returns false only for a transom-frame type (leaf, underframe or overframe) already in
        /// known; e.g. a second TransomFrameLeaf gives false, while a second Doorleaf or any first
        /// occurrence gives true.
        /// </summary>
        static bool CheckUniqueness(ElementType type, List<ElementType> known)
        {
            return !((type == ElementType.TransomFrameLeaf || type == ElementType.TransomFrameUnderframe || type == ElementType.TransomFrameOverframe) && known.Contains(type));
        }

        /// <summary>
        /// Map an aperture element type to a user control instance.
        /// </summary>
        /// <param name="element">Aperture element</param>
        /// <returns>Control for this element.</returns>
        private AperturePartControl CreatePanelForElement(ApertureElement element)
        {
            // Maps the element type to a panel: some types reuse a slot field, the rest get a
            // fresh control that is subscribed and skinned here; unknown types throw
            // NotImplementedException.
            ElementType elementType = element.ElementType;

            AperturePartControl controller = null;
            switch (elementType)
            {
                case ElementType.Doorleaf:
                    controller = DoorElementSlot;
                    break;
                case ElementType.TransomFrameLeaf:
                    // Fresh controls need their own PropertiesChanged subscription, since
                    // OnInitialized only covers the slot fields.
                    controller = new HandleControl();
                    controller.OnPropertiesChanged += PropertiesChanged;
                    SetupSkin(controller);
                    break;
                case ElementType.TriangularWindowRightDoor:
                    controller = new DoorWindowRegistry();
                    controller.OnPropertiesChanged += PropertiesChanged;
                    SetupSkin(controller);
                    break;
                case ElementType.Trim:
                    controller = WindowSashSlot;
                    break;
                case ElementType.TriangularWindowLeftDoor:
                    controller = new DoorWindowControl();
                    controller.OnPropertiesChanged += PropertiesChanged;
                    SetupSkin(controller);
                    break;
                case ElementType.FrameElement:
                    controller = FrameElementSlot;
                    break;
                case ElementType.TransomFrameUnderframe:
                    controller = new HingesControl();
                    controller.OnPropertiesChanged += PropertiesChanged;
                    SetupSkin(controller);
                    break;
                case ElementType.TransomFrameOverframe:
                    controller = ArchSlot;
                    break;
                case ElementType.Transom:
                    controller = SillSlot;
                    break;
                case ElementType.TransomLeaf:
                    controller = FillingSlot;
                    break;
                case ElementType.DoorHandle:
                    controller = new HandleControl();
                    controller.OnPropertiesChanged += PropertiesChanged;
                    SetupSkin(controller);
                    break;
                default:
                    throw new NotImplementedException();
            }

            // process child element
            bool processChildElements = elementType != ElementType.Transom;
            var knownTypes = new List<ElementType>();

            if (processChildElements)
            {
                foreach (ApertureElement child in element.ChildElements)
                {
                    if (CheckUniqueness(child.ElementType, knownTypes))
                    {
                        knownTypes.Add(child.ElementType);

                        AperturePartControl subpanel = CreatePanelForElement(child);
                        // Children use this.Aperture and IsNewAperture from the control itself
                        // rather than the values passed into AddDoorSubPanels.
                        subpanel.SetAperture(this.Aperture, child, IsNewAperture);
                        subpanel.SetChecked(child.Enabled);

                        // disabled panels should be partially hidden
                        if (!child.Enabled)
                        {
                            subpanel.State = CollapsiblePanelState.Settings;
                        }

                        // Child panels are nested under the controller, so the recursion builds a
                        // tree that mirrors the element hierarchy.
                        controller.AddSubPanel(subpanel);
                    }
                }
            }

            return controller;
        }

        /// <summary>
        /// Applies the current skin to a control and, recursively, to all its descendants; with no
        /// skin loaded it does nothing.
        /// </summary>
        private static void SetupSkin(Control control)
        {
            if (Priteza.Framework.Get.SkinManager.Skin == null)
            {
                return;
            }

            Priteza.Framework.Get.SkinManager.Skin.ProcessControl(control);

            // color children too
            foreach (Control child in control.Controls)
            {
                SetupSkin(child);
            }
        }

        private void OnChildEnableChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the header label from the aperture kind; any aperture that is neither door nor
        /// window throws.
        /// </summary>
        private void UpdateCaption()
        {
            if (Aperture is DoorAperture)
            {
                SetCaptionText(LevelStrings.DOOR, true);
            }
            else if (Aperture is WindowAperture)
            {
                SetCaptionText(LevelStrings.WINDOW, true);
            }
            else
            {
                throw new NotImplementedException("Unknown type of aperture");
            }
        }

        /// <summary>
        /// Wired to Resize in InitializeComponent so the control repaints after a size change.
        /// </summary>
        private void FireInvalidated(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Triggers when common parameters are changed.
        /// </summary>
        private void OnDimensionsChanged(object sender, EventArgs e)
        {
            // Guard against ValueChanged raised while LoadValues or RebuildSubPanels is filling
            // the controls.
            if (UpdatingControls) return;

            // All four dimensions are written back on any single change, because one handler
            // serves all four numeric fields.
            Aperture.Width = (double)m_numericWidth.Value;
            Aperture.Height = (double)m_numericHeight.Value;
            Aperture.MountingHeight = (double)m_numericMountingHeight.Value;
            Aperture.Distance = (double)m_numericDistance.Value;

            RaisePropertiesChanged();
            RaisePanelUpdated(this);

            // Reloading reapplies the door/window limits and re-reads the model, so the fields
            // show what Aperture actually stored.
            LoadValues();
        }

        /// <summary>
        /// Common sink for subpanel edits: the change is forwarded upward, and the sending panel is
        /// reported so OnPanelChanged can scroll it into view.
        /// </summary>
        private void PropertiesChanged(object sender, EventArgs e)
        {
            RaisePropertiesChanged();
            RaisePanelUpdated(sender as AperturePartControl);
        }

        /// <summary>
        /// Change opening direction.
        /// </summary>
        private void OnOpeningDirectionClick(object sender, EventArgs e)
        {
            // Both buttons share this handler and it toggles regardless of which one was clicked;
            // Outside becomes Inside, any other value except None becomes Outside, and None is
            // left unchanged.
            if (Aperture.OpeningDirection != OpeningDirections.None)
            {
                Aperture.OpeningDirection = (Aperture.OpeningDirection == OpeningDirections.Outside) ? OpeningDirections.Inside : OpeningDirections.Outside;
            }

            // Events are raised and values reloaded even when the direction stayed None, which
            // resynchronises the button check states.
            RaisePropertiesChanged();
            LoadValues();
        }

        /// <summary>
        /// Detaches the aperture from this control, from every slot and from every panel in
        /// ChildPanels.
        /// </summary>
        public void ResetAllPanels()
        {
            ClearAperture();

            DoorElementSlot.ClearAperture();
            WindowSashSlot.ClearAperture();
            FrameElementSlot.ClearAperture();
            ArchSlot.ClearAperture();
            SillSlot.ClearAperture();
            FillingSlot.ClearAperture();
            OuterFrameSlot.ClearAperture();
            InnerFrameSlot.ClearAperture();
            CrossBeamsSlot.ClearAperture();
            TopRoundedSlot.ClearAperture();

            foreach (AperturePartControl subpanel in ChildPanels)
            {
                subpanel.ClearAperture();
            }
        }

        private void OnMaterialClick(object sender, EventArgs e)
        {
            // The Tag copy stored by UpdateMaterialPreview serves as the browser's initial
            // selection; the browser is limited to the wood category.
            Material mat = m_pictureBoxMaterial.Tag as Material;
            MaterialLibraryBrowser.ShowDialog(OnMaterialSelected, mat, Priteza.Framework.Materials.MaterialTypeManager.Instance.GetWoodCategory());
        }

        /// <summary>
        /// Callback from MaterialLibraryBrowser; a null result (nothing chosen) leaves the aperture
        /// unchanged.
        /// </summary>
        private void OnMaterialSelected(object sender, EventArgs e)
        {
            Material mat = MaterialLibraryBrowser.GetResultRegionMaterial();
            if (mat == null) return;

            // The chosen material gets an Ambient value of 0.5 before it is assigned to the
            // aperture.
            mat.SetParameter("Ambient", (float)0.5f);

            Aperture.SetMainMaterial(mat);
            RaisePropertiesChanged();
            RaisePanelUpdated(this);

            LoadValues();

            // Subpanels are refreshed because changing the main material can affect the values
            // they display.
            foreach (AperturePartControl subpanel in ChildPanels)
            {
                subpanel.RefreshValues();
            }
        }

        #region component
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: components is disposed only when disposing, then the base
            // releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelWidth = new System.Windows.Forms.Label();
            this.m_numericWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelHeight = new System.Windows.Forms.Label();
            this.m_numericHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelMountingHeight = new System.Windows.Forms.Label();
            this.m_numericMountingHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelDistance = new System.Windows.Forms.Label();
            this.m_numericDistance = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelOpeningDirection = new System.Windows.Forms.Label();
            this.m_buttonInsideOpening = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOutsideOpening = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_pictureBoxMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_labelMaterial = new System.Windows.Forms.Label();
            this.m_contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).BeginInit();
            this.SuspendLayout();
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.Controls.Add(this.m_pictureBoxMaterial);
            this.m_contentPanel.Controls.Add(this.m_labelMaterial);
            this.m_contentPanel.Controls.Add(this.m_buttonOutsideOpening);
            this.m_contentPanel.Controls.Add(this.m_buttonInsideOpening);
            this.m_contentPanel.Controls.Add(this.m_numericDistance);
            this.m_contentPanel.Controls.Add(this.m_numericMountingHeight);
            this.m_contentPanel.Controls.Add(this.m_numericHeight);
            this.m_contentPanel.Controls.Add(this.m_numericWidth);
            this.m_contentPanel.Controls.Add(this.m_labelOpeningDirection);
            this.m_contentPanel.Controls.Add(this.m_labelDistance);
            this.m_contentPanel.Controls.Add(this.m_labelMountingHeight);
            this.m_contentPanel.Controls.Add(this.m_labelHeight);
            this.m_contentPanel.Controls.Add(this.m_labelWidth);
            this.m_contentPanel.Size = new System.Drawing.Size(462, 195);
            // 
            // m_separator
            // 
            this.m_separator.Size = new System.Drawing.Size(402, 38);
            // 
            // m_labelWidth
            // 
            this.m_labelWidth.Location = new System.Drawing.Point(6, 15);
            this.m_labelWidth.Name = "m_labelWidth";
            this.m_labelWidth.Size = new System.Drawing.Size(88, 20);
            this.m_labelWidth.TabIndex = 0;
            this.m_labelWidth.Text = "Width";
            this.m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericWidth
            // 
            this.m_numericWidth.BackColor = System.Drawing.Color.White;
            this.m_numericWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericWidth.DecimalPlaces = 1;
            this.m_numericWidth.Empty = false;
            this.m_numericWidth.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericWidth.ListIncrement = new decimal[] {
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
            this.m_numericWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericWidth.Location = new System.Drawing.Point(100, 15);
            this.m_numericWidth.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.m_numericWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Svg;
            this.m_numericWidth.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.m_numericWidth.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericWidth.Name = "m_numericWidth";
            this.m_numericWidth.QuickMode = false;
            this.m_numericWidth.ReadOnly = false;
            this.m_numericWidth.Size = new System.Drawing.Size(125, 20);
            this.m_numericWidth.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericWidth.TabIndex = 1;
            this.m_numericWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericWidth.UnitID = Priteza.Framework.Unit.UnitID.Undefined;
            this.m_numericWidth.UseUnitsFromSettings = true;
            this.m_numericWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericWidth.VisibleButtons = true;
            this.m_numericWidth.VisibleIncrementButton = true;
            this.m_numericWidth.VisibleUnit = true;
            this.m_numericWidth.ValueChanged += new System.EventHandler(this.OnDimensionsChanged);
            // 
            // m_labelHeight
            // 
            this.m_labelHeight.Location = new System.Drawing.Point(6, 39);
            this.m_labelHeight.Name = "m_labelHeight";
            this.m_labelHeight.Size = new System.Drawing.Size(88, 20);
            this.m_labelHeight.TabIndex = 0;
            this.m_labelHeight.Text = "Height";
            this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericHeight
            // 
            this.m_numericHeight.BackColor = System.Drawing.Color.White;
            this.m_numericHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericHeight.DecimalPlaces = 1;
            this.m_numericHeight.Empty = false;
            this.m_numericHeight.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericHeight.ListIncrement = new decimal[] {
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
            this.m_numericHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericHeight.Location = new System.Drawing.Point(100, 39);
            this.m_numericHeight.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.m_numericHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Svg;
            this.m_numericHeight.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.m_numericHeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericHeight.Name = "m_numericHeight";
            this.m_numericHeight.QuickMode = false;
            this.m_numericHeight.ReadOnly = false;
            this.m_numericHeight.Size = new System.Drawing.Size(125, 20);
            this.m_numericHeight.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericHeight.TabIndex = 2;
            this.m_numericHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericHeight.UnitID = Priteza.Framework.Unit.UnitID.Undefined;
            this.m_numericHeight.UseUnitsFromSettings = true;
            this.m_numericHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericHeight.VisibleButtons = true;
            this.m_numericHeight.VisibleIncrementButton = true;
            this.m_numericHeight.VisibleUnit = true;
            this.m_numericHeight.ValueChanged += new System.EventHandler(this.OnDimensionsChanged);
            // 
            // m_labelMountingHeight
            // 
            this.m_labelMountingHeight.Location = new System.Drawing.Point(227, 8);
            this.m_labelMountingHeight.Name = "m_labelMountingHeight";
            this.m_labelMountingHeight.Size = new System.Drawing.Size(91, 34);
            this.m_labelMountingHeight.TabIndex = 0;
            this.m_labelMountingHeight.Text = "Mounting height";
            this.m_labelMountingHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericMountingHeight
            // 
            this.m_numericMountingHeight.BackColor = System.Drawing.Color.White;
            this.m_numericMountingHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericMountingHeight.DecimalPlaces = 1;
            this.m_numericMountingHeight.Empty = false;
            this.m_numericMountingHeight.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericMountingHeight.ListIncrement = new decimal[] {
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
            this.m_numericMountingHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericMountingHeight.Location = new System.Drawing.Point(324, 15);
            this.m_numericMountingHeight.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.m_numericMountingHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Svg;
            this.m_numericMountingHeight.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericMountingHeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericMountingHeight.Name = "m_numericMountingHeight";
            this.m_numericMountingHeight.QuickMode = false;
            this.m_numericMountingHeight.ReadOnly = false;
            this.m_numericMountingHeight.Size = new System.Drawing.Size(125, 20);
            this.m_numericMountingHeight.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericMountingHeight.TabIndex = 3;
            this.m_numericMountingHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericMountingHeight.UnitID = Priteza.Framework.Unit.UnitID.Undefined;
            this.m_numericMountingHeight.UseUnitsFromSettings = true;
            this.m_numericMountingHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericMountingHeight.VisibleButtons = true;
            this.m_numericMountingHeight.VisibleIncrementButton = true;
            this.m_numericMountingHeight.VisibleUnit = true;
            this.m_numericMountingHeight.ValueChanged += new System.EventHandler(this.OnDimensionsChanged);
            // 
            // m_labelDistance
            // 
            this.m_labelDistance.Location = new System.Drawing.Point(227, 39);
            this.m_labelDistance.Name = "m_labelDistance";
            this.m_labelDistance.Size = new System.Drawing.Size(91, 20);
            this.m_labelDistance.TabIndex = 0;
            this.m_labelDistance.Text = "Distance";
            this.m_labelDistance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericDistance
            // 
            this.m_numericDistance.BackColor = System.Drawing.Color.White;
            this.m_numericDistance.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericDistance.DecimalPlaces = 1;
            this.m_numericDistance.Empty = false;
            this.m_numericDistance.Enabled = false;
            this.m_numericDistance.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericDistance.ListIncrement = new decimal[] {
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
            this.m_numericDistance.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericDistance.Location = new System.Drawing.Point(324, 39);
            this.m_numericDistance.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.m_numericDistance.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Svg;
            this.m_numericDistance.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            -2147483648});
            this.m_numericDistance.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericDistance.Name = "m_numericDistance";
            this.m_numericDistance.QuickMode = false;
            this.m_numericDistance.ReadOnly = false;
            this.m_numericDistance.Size = new System.Drawing.Size(125, 20);
            this.m_numericDistance.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericDistance.TabIndex = 4;
            this.m_numericDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericDistance.UnitID = Priteza.Framework.Unit.UnitID.Undefined;
            this.m_numericDistance.UseUnitsFromSettings = true;
            this.m_numericDistance.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericDistance.VisibleButtons = true;
            this.m_numericDistance.VisibleIncrementButton = true;
            this.m_numericDistance.VisibleUnit = true;
            this.m_numericDistance.ValueChanged += new System.EventHandler(this.OnDimensionsChanged);
            // 
            // m_labelOpeningDirection
            // 
            this.m_labelOpeningDirection.Location = new System.Drawing.Point(227, 76);
            this.m_labelOpeningDirection.Name = "m_labelOpeningDirection";
            this.m_labelOpeningDirection.Size = new System.Drawing.Size(91, 35);
            this.m_labelOpeningDirection.TabIndex = 0;
            this.m_labelOpeningDirection.Text = "Opening";
            this.m_labelOpeningDirection.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_buttonInsideOpening
            // 
            this.m_buttonInsideOpening.AdvancedMode = true;
            this.m_buttonInsideOpening.AutoCheck = false;
            this.m_buttonInsideOpening.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonInsideOpening.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonInsideOpening.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Sunken;
            this.m_buttonInsideOpening.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Sunken;
            this.m_buttonInsideOpening.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonInsideOpening.Checked = true;
            this.m_buttonInsideOpening.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonInsideOpening.Description = "";
            this.m_buttonInsideOpening.DisabledIcon = null;
            this.m_buttonInsideOpening.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonInsideOpening.Icon = null;
            this.m_buttonInsideOpening.IconMouseDown = null;
            this.m_buttonInsideOpening.IconMouseOver = null;
            this.m_buttonInsideOpening.Location = new System.Drawing.Point(240, 117);
            this.m_buttonInsideOpening.Name = "m_buttonInsideOpening";
            this.m_buttonInsideOpening.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonInsideOpening.ShowDialogIndicator = false;
            this.m_buttonInsideOpening.ShowSettingsIndicator = false;
            this.m_buttonInsideOpening.Size = new System.Drawing.Size(101, 33);
            this.m_buttonInsideOpening.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_buttonInsideOpening.TabIndex = 5;
            this.m_buttonInsideOpening.Text = "Inside";
            this.m_buttonInsideOpening.TextOffset = 0;
            this.m_buttonInsideOpening.UseVisualStyleBackColor = false;
            this.m_buttonInsideOpening.Click += new System.EventHandler(this.OnOpeningDirectionClick);
            // 
            // m_buttonOutsideOpening
            // 
            this.m_buttonOutsideOpening.AdvancedMode = true;
            this.m_buttonOutsideOpening.AutoCheck = false;
            this.m_buttonOutsideOpening.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOutsideOpening.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOutsideOpening.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Sunken;
            this.m_buttonOutsideOpening.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Sunken;
            this.m_buttonOutsideOpening.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOutsideOpening.Checked = false;
            this.m_buttonOutsideOpening.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOutsideOpening.Description = "";
            this.m_buttonOutsideOpening.DisabledIcon = null;
            this.m_buttonOutsideOpening.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOutsideOpening.Icon = null;
            this.m_buttonOutsideOpening.IconMouseDown = null;
            this.m_buttonOutsideOpening.IconMouseOver = null;
            this.m_buttonOutsideOpening.Location = new System.Drawing.Point(348, 117);
            this.m_buttonOutsideOpening.Name = "m_buttonOutsideOpening";
            this.m_buttonOutsideOpening.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOutsideOpening.ShowDialogIndicator = false;
            this.m_buttonOutsideOpening.ShowSettingsIndicator = false;
            this.m_buttonOutsideOpening.Size = new System.Drawing.Size(101, 33);
            this.m_buttonOutsideOpening.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_buttonOutsideOpening.TabIndex = 6;
            this.m_buttonOutsideOpening.Text = "Outside";
            this.m_buttonOutsideOpening.TextOffset = 0;
            this.m_buttonOutsideOpening.UseVisualStyleBackColor = false;
            this.m_buttonOutsideOpening.Click += new System.EventHandler(this.OnOpeningDirectionClick);
            // 
            // m_pictureBoxMaterial
            // 
            this.m_pictureBoxMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pictureBoxMaterial.Location = new System.Drawing.Point(100, 76);
            this.m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
            this.m_pictureBoxMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxMaterial.Size = new System.Drawing.Size(119, 101);
            this.m_pictureBoxMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Framed;
            this.m_pictureBoxMaterial.TabIndex = 9;
            this.m_pictureBoxMaterial.TabStop = false;
            this.m_pictureBoxMaterial.Click += new System.EventHandler(this.OnMaterialClick);
            // 
            // m_labelMaterial
            // 
            this.m_labelMaterial.Location = new System.Drawing.Point(3, 76);
            this.m_labelMaterial.Name = "m_labelMaterial";
            this.m_labelMaterial.Size = new System.Drawing.Size(91, 50);
            this.m_labelMaterial.TabIndex = 8;
            this.m_labelMaterial.Text = "Common material";
            this.m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // GeneralApertureControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "GeneralApertureControl";
            this.Size = new System.Drawing.Size(462, 235);
            this.Resize += new System.EventHandler(this.FireInvalidated);
            this.m_contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Created in InitializeComponent: all four numeric fields send ValueChanged to
        /// OnDimensionsChanged, both opening buttons send Click to OnOpeningDirectionClick, and the
        /// picture box opens the material browser.
        /// </summary>
        private NumericUpDownEx m_numericWidth;
        private Label m_labelWidth;
        private NumericUpDownEx m_numericMountingHeight;
        private Label m_labelMountingHeight;
        private NumericUpDownEx m_numericHeight;
        private Label m_labelHeight;
        private NumericUpDownEx m_numericDistance;
        private Label m_labelDistance;
        private Label m_labelOpeningDirection;
        private AdvancedButton m_buttonOutsideOpening;
        private AdvancedButton m_buttonInsideOpening;
        private AdvancedPictureBox m_pictureBoxMaterial;
        private Label m_labelMaterial;
    }
}

/*
 * Edits box texture mapping for a private copy of a 3D object and previews the result.
 * SetEditedObject stores a deep clone, and ResetToStartState or the Fit button sizes the mapping
 * box to that clone's bounding box. Each change in a size, rotation or translation editor builds a
 * BoxMapper from the current editor values, applies it to the clone's material objects and sends a
 * clone of the result to the preview. The lock button makes a size edit scale all three sizes by
 * one ratio, measured against the start sizes kept in the *Start fields. The Apply button only
 * raises ButtonApplyClicked, and the host then reads the Mapping* properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.PropertyGridInternal;

using Priteza.Datamodel.Priteza.Geom3D;
using static Priteza.Framework.Unit;
using Priteza.Framework.Skin.Controls;
using Priteza.Geom3D.Objects3d;


namespace Priteza.MiroTo.Modifiers3DForm.ModifiersControls
{
    public partial class SetupMappingModifierControl : UserControl
    {
        /// <summary>
        /// Pi divided by 180; multiplying degrees by it gives radians, so an editor value of 90
        /// becomes about 1.5708.
        /// </summary>
        private const double DEGREE_TO_RAD = 0.017453292519943295;

        /// <summary>
        /// Sizes recorded after the last fit or size edit; proportional resizing multiplies each of
        /// them by the ratio of the edited size's new value to its recorded value.
        /// </summary>
        private decimal MappingHeightStart;
        private decimal MappingLenghtStart;
        private decimal MappingWidthStart;

        /// <summary>
        /// True while this control sets the size editors itself, so their handlers return at once.
        /// </summary>
        private bool m_settingSizes;

        /// <summary>
        /// Working copy that mappings are written into; it is null until SetEditedObject gets a
        /// non-null object, and every method that uses it checks for null first.
        /// </summary>
        private Object3D ObjectToPrew;

        public double MappingLength
        {
            get
            {
                return (double)m_numericMapLenght.Value;
            }
        }

        public double MappingWidth
        {
            get
            {
                return (double)m_numericMapWidght.Value;
            }
        }

        public double MappingHeight
        {
            get
            {
                return (double)m_numericMapHeight.Value;
            }
        }

        /// <summary>
        /// Rotations are returned in degrees as entered; only the BoxMapper built in AssignMapping
        /// gets them in radians.
        /// </summary>
        public double MappingRotationX
        {
            get
            {
                return (double)m_numericRotationX.Value;
            }
        }

        public double MappingRotationY
        {
            get
            {
                return (double)m_numericRotationY.Value;
            }
        }

        public double MappingRotationZ
        {
            get
            {
                return (double)m_numericRotationZ.Value;
            }
        }

        public double MappingTranslationX
        {
            get
            {
                return (double)m_numericTranslationX.Value;
            }
        }

        public double MappingTranslationY
        {
            get
            {
                return (double)m_numericTranslationY.Value;
            }
        }

        public double MappingTranslationZ
        {
            get
            {
                return (double)m_numericTranslationZ.Value;
            }
        }

        /// <summary>
        /// Raised only by the Apply button; the control itself copies the mapping nowhere.
        /// </summary>
        public event EventHandler ButtonApplyClicked;
        private void RaiseButtonApplyClicked(EventArgs a)
        {
            // Copying the delegate to a local keeps the null check and the call on the same value,
            // even if a handler is removed in between.
            EventHandler handler = this.ButtonApplyClicked;
            if (handler != null)
            {
                handler(this, a);
            }
        }

        public SetupMappingModifierControl()
		{
			InitializeComponent();
			// Skin icons, the preview control and the theme subscription are set up only when the
			// edition-loaded event fires, not here.
			Priteza.Framework.Get.EditionManager.EditionLoadedEvent += new Priteza.Framework.Edition.EditionLoadedDelegate(OnApplicationStarted);
		}

        private void OnApplicationStarted()
        {
            InitializeVariables();
        }
		
		#region Initialization
		
		private void UpdateSkin()
        {
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            try
            {
                m_buttonApplyTilesetToBoards.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\apply_32_b.ico", 24);

                m_buttonLock.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\locked.ico", 16);
                m_buttonLock.DisabledIcon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\locked_.ico", 16);
            }
            catch (Exception ex)
            {
                // Any failure while loading icons is reported through ErrorManager and swallowed,
                // so it does not propagate out of skin updates.
                Priteza.Framework.Diagnostics.ErrorManager.Report("TextureBoxMappingDialog::Constructor", "",
                                                                 ex, "", true);
            }
        }

        private void InitializeVariables()
        {
            UpdateSkin();
            InitializePreviewControl();
            // Removed again in Dispose; each theme change reloads the button icons.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            UpdateSkin();
        }

		private void InitializePreviewControl()
        {
            // The preview fills the top panel, and ShowPreview casts m_previewControl back to
            // ModifiersPreview.
            m_previewControl = new ModifiersPreview(true);
            m_panelTop.Controls.Add(m_previewControl);
            m_previewControl.Dock = DockStyle.Fill;
        }
		
		#endregion

        /// <summary>
        /// A null argument is ignored and any earlier copy stays. Mappings are written into the
        /// stored DeepClone result, not into the object passed in.
        /// </summary>
        public void SetEditedObject(Priteza.Geom3D.Objects3d.Object3D object3D)
        {
            if (object3D != null)
            {
                ObjectToPrew = (Object3D)object3D.DeepClone();
            }
        }

        /// <summary>
        /// Zeroes rotations and translations, then refits the sizes and shows the preview; with no
        /// stored object, only the editors are reset.
        /// </summary>
        public void ResetToStartState()
        {
            ResetToStartState("Start");
            FitMappingToObject(ObjectToPrew);
            ShowPreview(ObjectToPrew);
        }

        /// <summary>
        /// Only the state "Start" does anything; any other string leaves the editors unchanged.
        /// </summary>
        private void ResetToStartState(string state)
        {
            if (state == "Start")
            {
                m_numericRotationX.Value = decimal.Zero;
                m_numericRotationY.Value = decimal.Zero;
                m_numericRotationZ.Value = decimal.Zero;
                m_numericTranslationX.Value = decimal.Zero;
                m_numericTranslationY.Value = decimal.Zero;
                m_numericTranslationZ.Value = decimal.Zero;
            }
        }
		
		/// <summary>
		/// The preview gets a Clone() of the working copy, not the working copy itself.
		/// </summary>
		private void ShowPreview(Object3D object3d)
        {
            if (object3d != null)
            {
                ((ModifiersPreview)m_previewControl).ShowPreview(object3d.Clone());
            }
        }

        /// <summary>
        /// Bounding-box Y goes to the length editor, X to width and Z to height. For example, a box
        /// measuring 600, 20 and 300 in X, Y and Z gives width 600, length 20 and height 300.
        /// </summary>
        private void FitMappingToObject(Object3D object3d)
        {
            if (object3d != null)
            {
                BoundingBox boundingBox = object3d.CalculateBoundingBox();

                // The guard makes the size handlers return at once, so fitting never triggers
                // proportional scaling from stale start sizes.
                m_settingSizes = true;
                try
                {
                    m_numericMapLenght.Value = (decimal)boundingBox.SizeY;
                    m_numericMapWidght.Value = (decimal)boundingBox.SizeX;
                    m_numericMapHeight.Value = (decimal)boundingBox.SizeZ;
                }
                finally
                {
                    m_settingSizes = false;
                }
                // Translations are zeroed after the sizes, but rotations are kept, so Fit alone
                // does not reset rotation.
                m_numericTranslationX.Value = decimal.Zero;
                m_numericTranslationY.Value = decimal.Zero;
                m_numericTranslationZ.Value = decimal.Zero;           
                
                // Recording the fitted sizes before mapping makes them the baseline for the next
                // proportional edit.
                UpdateEditorsStartState();

                AssignMapping(object3d);
            }
        }

        private void UpdateEditorsStartState()
        {
            MappingHeightStart = m_numericMapHeight.Value;
            MappingLenghtStart = m_numericMapLenght.Value;
            MappingWidthStart = m_numericMapWidght.Value;
        }

        /// <summary>
        /// Reads all nine editor values at call time, so it has to run after an editor change for
        /// the working copy to match the editors.
        /// </summary>
        private void AssignMapping(Object3D object3d)
        {
            if (object3d != null)
            {
                // A new BoxMapper per call carries the values into the ForeachMaterialObject
                // callback, which receives null as its unused state.
                BoxMapper boxMapper = new BoxMapper();
                boxMapper.lenght = (double)m_numericMapLenght.Value;
                boxMapper.widht = (double)m_numericMapWidght.Value;
                boxMapper.height = (double)m_numericMapHeight.Value;
                boxMapper.rotationX = (double)m_numericRotationX.Value * DEGREE_TO_RAD; ;
                boxMapper.rotationY = (double)m_numericRotationY.Value * DEGREE_TO_RAD; ;
                boxMapper.rotationZ = (double)m_numericRotationZ.Value * DEGREE_TO_RAD; ;
                boxMapper.translationX = (double)m_numericTranslationX.Value;
                boxMapper.translationY = (double)m_numericTranslationY.Value;
                boxMapper.translationZ = (double)m_numericTranslationZ.Value;
                // Create mapping and assign to object              
                object3d.ForeachMaterialObject<object>(boxMapper.ApplyBoxMapping, null);
            }
        }
		
		private void OnButtonFitMappingClick(object sender, EventArgs e)
        {
            FitMappingToObject(ObjectToPrew);
            ShowPreview(ObjectToPrew);
        }

        /// <summary>
        /// Shared by the three rotation and three translation editors; these need no baseline
        /// bookkeeping.
        /// </summary>
        private void OnMappingRotationChanged(object sender, EventArgs e)
        {
            AssignMapping(ObjectToPrew);
            ShowPreview(ObjectToPrew);
        }

        /// <summary>
        /// Worked case with the lock on: start sizes are width 50, length 50 and height 100, and
        /// the user sets length to 75. The ratio of 1.5 gives width 75, length 75 and height 150,
        /// and those become the new start sizes.
        /// </summary>
        private void OnMapLenghtChanged(object sender, EventArgs e)
        {
            if (m_settingSizes)
            {
                return;
            }

            if (m_buttonLock.Checked)
            {
                SetSizeProportional(MappingLenghtStart, m_numericMapLenght.Value);
            }

            // Updated on every user edit, locked or not, so the next ratio is taken against the
            // values just shown.
            UpdateEditorsStartState();

            AssignMapping(ObjectToPrew);
            ShowPreview(ObjectToPrew);
        }

        private void OnMapHeightChanged(object sender, EventArgs e)
        {
            if (m_settingSizes)
            {
                return;
            }

            if (m_buttonLock.Checked)
            {
                SetSizeProportional(MappingHeightStart, m_numericMapHeight.Value);
            }
            UpdateEditorsStartState();

            AssignMapping(ObjectToPrew);
            ShowPreview(ObjectToPrew);
        }

        private void OnMapWidghtChanged(object sender, EventArgs e)
        {
            if (m_settingSizes)
            {
                return;
            }

            if (m_buttonLock.Checked)
            {
                SetSizeProportional(MappingWidthStart, m_numericMapWidght.Value);
            }
            UpdateEditorsStartState();

            this.AssignMapping(ObjectToPrew);
            ShowPreview(ObjectToPrew);
        }

        /// <summary>
        /// A zero old value gives a ratio of one, which writes the three start values back,
        /// including the zero into the edited editor.
        /// </summary>
        private void SetSizeProportional(decimal oldValue, decimal newValue)
        {
            decimal propotion = decimal.One;

            if (oldValue != decimal.Zero)
            {
                propotion = newValue / oldValue;
            }

            SetSizeProportional(propotion);
        }

        /// <summary>
        /// Each size is its start value times the ratio. Setting an editor raises its own
        /// ValueChanged handler, which returns at once while the sizes are being set here.
        /// </summary>
        private void SetSizeProportional(decimal propotion)
        {
            m_settingSizes = true;
            try
            {
                // The edited editor is overwritten too, with its start value times the ratio.
                m_numericMapWidght.Value = MappingWidthStart * propotion;
                m_numericMapLenght.Value = MappingLenghtStart * propotion;
                m_numericMapHeight.Value = MappingHeightStart * propotion;
            }
            finally
            {
                m_settingSizes = false;
            }
        }

        private void OnButtonApplyClick(object sender, EventArgs e)
        {
            RaiseButtonApplyClicked(EventArgs.Empty);
        }

        /// <summary>
        /// Holds one set of mapping parameters, with rotations already in radians, and applies them
        /// to each material object it is handed.
        /// </summary>
        private sealed class BoxMapper
        {
            public double lenght;
            public double widht;
            public double height;
            public double rotationX;
            public double rotationY;
            public double rotationZ;
            public double translationX;
            public double translationY;
            public double translationZ;

            internal void ApplyBoxMapping(MaterialObejct3D materialObject, object state)
            {
                // Material objects whose geometry is not an IndexedFaceSet are skipped unchanged.
                IndexedFaceSet faceSet = materialObject.Geometry as IndexedFaceSet;
                if (faceSet != null)
                {
                    TextureCoordinateBuilder.ApplyBoxMapping(faceSet, lenght, widht, height, rotationX, rotationY, rotationZ, translationX, translationY, translationZ);
                }
            }
        }

        #region Disposing, Windows Forms designer

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing the theme handler stops the skin manager from calling UpdateSkin on a
                // disposed control.
                Priteza.Framework.Get.SkinManager.SkinThemeChanged -= OnSkinThemeChanged;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private NumericUpDownEx m_numericMapWidght;
        private Label m_labelWidght;
        private Label m_labelHeight;
        private Label m_labelLenght;
        private Label m_labelRotationZ;
        private Label m_labelRotationY;
        private Label m_labelRotationX;
        private NumericUpDownEx m_numericRotationZ;
        private NumericUpDownEx m_numericRotationY;
        private NumericUpDownEx m_numericRotationX;
        private Label m_labelTranslationZ;
        private Label m_labelTranslationY;
        private Label m_labelTranslationX;
        private NumericUpDownEx m_numericTranslationZ;
        private NumericUpDownEx m_numericTranslationY;
        private NumericUpDownEx m_numericTranslationX;
        private AdvancedButton m_buttonFitMapping;
        private Panel m_panelTop;
        private AdvancedButton m_buttonLock;
        private AdvancedButton m_buttonApplyTilesetToBoards;
        private NumericUpDownEx m_numericMapHeight;
        private NumericUpDownEx m_numericMapLenght;

        /// <summary>
        /// Size editors start at 50 and accept ±100000. Translations accept ±10000 with one decimal
        /// place. Rotations accept ±1000 in whole degrees, with the unit hidden and not taken from
        /// settings. The length editor is labelled Thickness.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelWidght = new Label();
            this.m_labelHeight = new Label();
            this.m_labelLenght = new Label();
            this.m_labelRotationZ = new Label();
            this.m_labelRotationY = new Label();
            this.m_labelRotationX = new Label();
            this.m_labelTranslationZ = new Label();
            this.m_labelTranslationY = new Label();
            this.m_labelTranslationX = new Label();
            this.m_panelTop = new Panel();
            this.m_buttonApplyTilesetToBoards = new AdvancedButton();
            this.m_buttonLock = new AdvancedButton();
            this.m_buttonFitMapping = new AdvancedButton();
            this.m_numericTranslationZ = new NumericUpDownEx();
            this.m_numericTranslationY = new NumericUpDownEx();
            this.m_numericTranslationX = new NumericUpDownEx();
            this.m_numericRotationZ = new NumericUpDownEx();
            this.m_numericRotationY = new NumericUpDownEx();
            this.m_numericRotationX = new NumericUpDownEx();
            this.m_numericMapWidght = new NumericUpDownEx();
            this.m_numericMapHeight = new NumericUpDownEx();
            this.m_numericMapLenght = new NumericUpDownEx();
            this.SuspendLayout();

            this.m_labelWidght.Location = new Point(9, 230);
            this.m_labelWidght.Name = "m_labelWidght";
            this.m_labelWidght.Size = new Size(98, 13);
            this.m_labelWidght.TabIndex = 1;
            this.m_labelWidght.Text = "Width";
            this.m_labelWidght.TextAlign = ContentAlignment.MiddleRight;

            this.m_labelHeight.Location = new Point(9, 282);
            this.m_labelHeight.Name = "m_labelHeight";
            this.m_labelHeight.Size = new Size(98, 13);
            this.m_labelHeight.TabIndex = 6;
            this.m_labelHeight.Text = "Height";
            this.m_labelHeight.TextAlign = ContentAlignment.MiddleRight;

            this.m_labelLenght.Location = new Point(6, 256);
            this.m_labelLenght.Name = "m_labelLenght";
            this.m_labelLenght.Size = new Size(101, 13);
            this.m_labelLenght.TabIndex = 4;
            this.m_labelLenght.Text = "Thickness";
            this.m_labelLenght.TextAlign = ContentAlignment.MiddleRight;

            this.m_labelRotationZ.Location = new Point(9, 370);
            this.m_labelRotationZ.Name = "m_labelRotationZ";
            this.m_labelRotationZ.Size = new Size(97, 13);
            this.m_labelRotationZ.TabIndex = 12;
            this.m_labelRotationZ.Text = "Rotation Z";
            this.m_labelRotationZ.TextAlign = ContentAlignment.MiddleRight;

            this.m_labelRotationY.Location = new Point(9, 344);
            this.m_labelRotationY.Name = "m_labelRotationY";
            this.m_labelRotationY.Size = new Size(97, 13);
            this.m_labelRotationY.TabIndex = 10;
            this.m_labelRotationY.Text = "Rotation Y";
            this.m_labelRotationY.TextAlign = ContentAlignment.MiddleRight;

            this.m_labelRotationX.Location = new Point(6, 318);
            this.m_labelRotationX.Name = "m_labelRotationX";
            this.m_labelRotationX.Size = new Size(100, 13);
            this.m_labelRotationX.TabIndex = 8;
            this.m_labelRotationX.Text = "Rotation X";
            this.m_labelRotationX.TextAlign = ContentAlignment.MiddleRight;

            this.m_labelTranslationZ.Location = new Point(6, 459);
            this.m_labelTranslationZ.Name = "m_labelTranslationZ";
            this.m_labelTranslationZ.Size = new Size(100, 13);
            this.m_labelTranslationZ.TabIndex = 18;
            this.m_labelTranslationZ.Text = "Translation Z";
            this.m_labelTranslationZ.TextAlign = ContentAlignment.MiddleRight;

            this.m_labelTranslationY.Location = new Point(6, 433);
            this.m_labelTranslationY.Name = "m_labelTranslationY";
            this.m_labelTranslationY.Size = new Size(100, 13);
            this.m_labelTranslationY.TabIndex = 16;
            this.m_labelTranslationY.Text = "Translation Y";
            this.m_labelTranslationY.TextAlign = ContentAlignment.MiddleRight;

            this.m_labelTranslationX.Location = new Point(6, 407);
            this.m_labelTranslationX.Name = "m_labelTranslationX";
            this.m_labelTranslationX.Size = new Size(100, 13);
            this.m_labelTranslationX.TabIndex = 14;
            this.m_labelTranslationX.Text = "Translation X";
            this.m_labelTranslationX.TextAlign = ContentAlignment.MiddleRight;

            this.m_panelTop.BorderStyle = BorderStyle.None;
            this.m_panelTop.Dock = DockStyle.Top;
            this.m_panelTop.Location = new Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new Size(289, 207);
            this.m_panelTop.TabIndex = 0;

            this.m_buttonApplyTilesetToBoards.AdvancedMode = false;
            this.m_buttonApplyTilesetToBoards.AutoCheck = false;
            this.m_buttonApplyTilesetToBoards.BackColor = Color.Transparent;
            this.m_buttonApplyTilesetToBoards.BackColorGradient = Color.White;
            this.m_buttonApplyTilesetToBoards.BorderStyleLeft = BorderStyles.None;
            this.m_buttonApplyTilesetToBoards.BorderStyleRight = BorderStyles.None;
            this.m_buttonApplyTilesetToBoards.BottomColorGradient = Color.Empty;
            this.m_buttonApplyTilesetToBoards.Checked = false;
            this.m_buttonApplyTilesetToBoards.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonApplyTilesetToBoards.Description = "";
            this.m_buttonApplyTilesetToBoards.DisabledIcon = null;
            this.m_buttonApplyTilesetToBoards.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonApplyTilesetToBoards.Icon = null;
            this.m_buttonApplyTilesetToBoards.IconMouseDown = null;
            this.m_buttonApplyTilesetToBoards.IconMouseOver = null;
            this.m_buttonApplyTilesetToBoards.Location = new Point(113, 523);
            this.m_buttonApplyTilesetToBoards.Name = "m_buttonApplyTilesetToBoards";
            this.m_buttonApplyTilesetToBoards.Orientation = Orientation.Horizontal;
            this.m_buttonApplyTilesetToBoards.ShowDialogIndicator = false;
            this.m_buttonApplyTilesetToBoards.ShowSettingsIndicator = false;
            this.m_buttonApplyTilesetToBoards.Size = new Size(133, 88);
            this.m_buttonApplyTilesetToBoards.Style = ButtonStyles.Normal;
            this.m_buttonApplyTilesetToBoards.TabIndex = 21;
            this.m_buttonApplyTilesetToBoards.Text = "Apply";
            this.m_buttonApplyTilesetToBoards.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonApplyTilesetToBoards.TextOffset = 0;
            this.m_buttonApplyTilesetToBoards.UseVisualStyleBackColor = false;
            this.m_buttonApplyTilesetToBoards.Click += new EventHandler(this.OnButtonApplyClick);

            this.m_buttonLock.AdvancedMode = true;
            this.m_buttonLock.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_buttonLock.AutoCheck = true;
            this.m_buttonLock.BackColor = Color.Transparent;
            this.m_buttonLock.BackColorGradient = Color.White;
            this.m_buttonLock.BorderStyleLeft = BorderStyles.None;
            this.m_buttonLock.BorderStyleRight = BorderStyles.None;
            this.m_buttonLock.BottomColorGradient = Color.Empty;
            this.m_buttonLock.Checked = false;
            this.m_buttonLock.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonLock.Description = "Proportional resizing";
            this.m_buttonLock.DisabledIcon = null;
            this.m_buttonLock.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonLock.Icon = null;
            this.m_buttonLock.IconMouseDown = null;
            this.m_buttonLock.IconMouseOver = null;
            this.m_buttonLock.Location = new Point(255, 226);
            this.m_buttonLock.Name = "m_buttonLock";
            this.m_buttonLock.Orientation = Orientation.Horizontal;
            this.m_buttonLock.ShowDialogIndicator = false;
            this.m_buttonLock.ShowSettingsIndicator = false;
            this.m_buttonLock.Size = new Size(22, 72);
            this.m_buttonLock.Style = ButtonStyles.Toggle;
            this.m_buttonLock.TabIndex = 70;
            this.m_buttonLock.TextOffset = 0;
            this.m_buttonLock.UseVisualStyleBackColor = false;

            this.m_buttonFitMapping.AdvancedMode = false;
            this.m_buttonFitMapping.AutoCheck = false;
            this.m_buttonFitMapping.BackColor = Color.FromArgb(233, 229, 224);
            this.m_buttonFitMapping.BackColorGradient = Color.White;
            this.m_buttonFitMapping.BorderStyleLeft = BorderStyles.None;
            this.m_buttonFitMapping.BorderStyleRight = BorderStyles.None;
            this.m_buttonFitMapping.BottomColorGradient = Color.Empty;
            this.m_buttonFitMapping.Checked = false;
            this.m_buttonFitMapping.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonFitMapping.Description = "";
            this.m_buttonFitMapping.DisabledIcon = null;
            this.m_buttonFitMapping.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonFitMapping.Icon = null;
            this.m_buttonFitMapping.IconMouseDown = null;
            this.m_buttonFitMapping.IconMouseOver = null;
            this.m_buttonFitMapping.Location = new Point(112, 481);
            this.m_buttonFitMapping.Name = "m_buttonFitMapping";
            this.m_buttonFitMapping.Orientation = Orientation.Horizontal;
            this.m_buttonFitMapping.ShowDialogIndicator = false;
            this.m_buttonFitMapping.ShowSettingsIndicator = false;
            this.m_buttonFitMapping.Size = new Size(134, 36);
            this.m_buttonFitMapping.Style = ButtonStyles.Flat;
            this.m_buttonFitMapping.TabIndex = 20;
            this.m_buttonFitMapping.Text = "Fit";
            this.m_buttonFitMapping.TextOffset = 0;
            this.m_buttonFitMapping.UseVisualStyleBackColor = false;
            this.m_buttonFitMapping.Click += new EventHandler(this.OnButtonFitMappingClick);

            this.m_numericTranslationZ.BackColor = Color.White;
            this.m_numericTranslationZ.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericTranslationZ.DecimalPlaces = 1;
            this.m_numericTranslationZ.Empty = false;
            this.m_numericTranslationZ.Increment = 10m;
            this.m_numericTranslationZ.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m, 10m, 50m, 100m };
            this.m_numericTranslationZ.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericTranslationZ.Location = new Point(112, 455);
            this.m_numericTranslationZ.Maximum = 10000m;
            this.m_numericTranslationZ.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericTranslationZ.Minimum = -10000m;
            this.m_numericTranslationZ.MinimumSize = new Size(0, 20);
            this.m_numericTranslationZ.Name = "m_numericTranslationZ";
            this.m_numericTranslationZ.QuickMode = false;
            this.m_numericTranslationZ.ReadOnly = false;
            this.m_numericTranslationZ.Size = new Size(134, 20);
            this.m_numericTranslationZ.SizeButtons = new Size(20, 18);
            this.m_numericTranslationZ.TabIndex = 19;
            this.m_numericTranslationZ.TextAlign = HorizontalAlignment.Left;
            this.m_numericTranslationZ.UnitID = UnitID.Millimeter;
            this.m_numericTranslationZ.UseUnitsFromSettings = true;
            this.m_numericTranslationZ.Value = 0m;
            this.m_numericTranslationZ.VisibleButtons = true;
            this.m_numericTranslationZ.VisibleIncrementButton = true;
            this.m_numericTranslationZ.VisibleUnit = true;
            this.m_numericTranslationZ.ValueChanged += new EventHandler(this.OnMappingRotationChanged);

            this.m_numericTranslationY.BackColor = Color.White;
            this.m_numericTranslationY.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericTranslationY.DecimalPlaces = 1;
            this.m_numericTranslationY.Empty = false;
            this.m_numericTranslationY.Increment = 10m;
            this.m_numericTranslationY.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m, 10m, 50m, 100m };
            this.m_numericTranslationY.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericTranslationY.Location = new Point(112, 429);
            this.m_numericTranslationY.Maximum = 10000m;
            this.m_numericTranslationY.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericTranslationY.Minimum = -10000m;
            this.m_numericTranslationY.MinimumSize = new Size(0, 20);
            this.m_numericTranslationY.Name = "m_numericTranslationY";
            this.m_numericTranslationY.QuickMode = false;
            this.m_numericTranslationY.ReadOnly = false;
            this.m_numericTranslationY.Size = new Size(134, 20);
            this.m_numericTranslationY.SizeButtons = new Size(20, 18);
            this.m_numericTranslationY.TabIndex = 17;
            this.m_numericTranslationY.TextAlign = HorizontalAlignment.Left;
            this.m_numericTranslationY.UnitID = UnitID.Millimeter;
            this.m_numericTranslationY.UseUnitsFromSettings = true;
            this.m_numericTranslationY.Value = 0m;
            this.m_numericTranslationY.VisibleButtons = true;
            this.m_numericTranslationY.VisibleIncrementButton = true;
            this.m_numericTranslationY.VisibleUnit = true;
            this.m_numericTranslationY.ValueChanged += new EventHandler(this.OnMappingRotationChanged);

            this.m_numericTranslationX.BackColor = Color.White;
            this.m_numericTranslationX.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericTranslationX.DecimalPlaces = 1;
            this.m_numericTranslationX.Empty = false;
            this.m_numericTranslationX.Increment = 10m;
            this.m_numericTranslationX.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m, 10m, 50m, 100m };
            this.m_numericTranslationX.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericTranslationX.Location = new Point(112, 403);
            this.m_numericTranslationX.Maximum = 10000m;
            this.m_numericTranslationX.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericTranslationX.Minimum = -10000m;
            this.m_numericTranslationX.MinimumSize = new Size(0, 20);
            this.m_numericTranslationX.Name = "m_numericTranslationX";
            this.m_numericTranslationX.QuickMode = false;
            this.m_numericTranslationX.ReadOnly = false;
            this.m_numericTranslationX.Size = new Size(134, 20);
            this.m_numericTranslationX.SizeButtons = new Size(20, 18);
            this.m_numericTranslationX.TabIndex = 15;
            this.m_numericTranslationX.TextAlign = HorizontalAlignment.Left;
            this.m_numericTranslationX.UnitID = UnitID.Millimeter;
            this.m_numericTranslationX.UseUnitsFromSettings = true;
            this.m_numericTranslationX.Value = 0m;
            this.m_numericTranslationX.VisibleButtons = true;
            this.m_numericTranslationX.VisibleIncrementButton = true;
            this.m_numericTranslationX.VisibleUnit = true;
            this.m_numericTranslationX.ValueChanged += new EventHandler(this.OnMappingRotationChanged);

            this.m_numericRotationZ.BackColor = Color.White;
            this.m_numericRotationZ.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericRotationZ.DecimalPlaces = 0;
            this.m_numericRotationZ.Empty = false;
            this.m_numericRotationZ.Increment = 10m;
            this.m_numericRotationZ.ListIncrement = new decimal[] { 1m, 5m, 10m, 30m, 45m, 90m, 180m };
            this.m_numericRotationZ.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericRotationZ.Location = new Point(112, 366);
            this.m_numericRotationZ.Maximum = 1000m;
            this.m_numericRotationZ.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericRotationZ.Minimum = -1000m;
            this.m_numericRotationZ.MinimumSize = new Size(0, 20);
            this.m_numericRotationZ.Name = "m_numericRotationZ";
            this.m_numericRotationZ.QuickMode = false;
            this.m_numericRotationZ.ReadOnly = false;
            this.m_numericRotationZ.Size = new Size(134, 20);
            this.m_numericRotationZ.SizeButtons = new Size(20, 18);
            this.m_numericRotationZ.TabIndex = 13;
            this.m_numericRotationZ.TextAlign = HorizontalAlignment.Left;
            this.m_numericRotationZ.UnitID = UnitID.Millimeter;
            this.m_numericRotationZ.UseUnitsFromSettings = false;
            this.m_numericRotationZ.Value = 0m;
            this.m_numericRotationZ.VisibleButtons = true;
            this.m_numericRotationZ.VisibleIncrementButton = true;
            this.m_numericRotationZ.VisibleUnit = false;
            this.m_numericRotationZ.ValueChanged += new EventHandler(this.OnMappingRotationChanged);

            this.m_numericRotationY.BackColor = Color.White;
            this.m_numericRotationY.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericRotationY.DecimalPlaces = 0;
            this.m_numericRotationY.Empty = false;
            this.m_numericRotationY.Increment = 10m;
            this.m_numericRotationY.ListIncrement = new decimal[] { 1m, 5m, 10m, 30m, 45m, 90m, 180m };
            this.m_numericRotationY.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericRotationY.Location = new Point(112, 340);
            this.m_numericRotationY.Maximum = 1000m;
            this.m_numericRotationY.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericRotationY.Minimum = -1000m;
            this.m_numericRotationY.MinimumSize = new Size(0, 20);
            this.m_numericRotationY.Name = "m_numericRotationY";
            this.m_numericRotationY.QuickMode = false;
            this.m_numericRotationY.ReadOnly = false;
            this.m_numericRotationY.Size = new Size(134, 20);
            this.m_numericRotationY.SizeButtons = new Size(20, 18);
            this.m_numericRotationY.TabIndex = 11;
            this.m_numericRotationY.TextAlign = HorizontalAlignment.Left;
            this.m_numericRotationY.UnitID = UnitID.Millimeter;
            this.m_numericRotationY.UseUnitsFromSettings = false;
            this.m_numericRotationY.Value = 0m;
            this.m_numericRotationY.VisibleButtons = true;
            this.m_numericRotationY.VisibleIncrementButton = true;
            this.m_numericRotationY.VisibleUnit = false;
            this.m_numericRotationY.ValueChanged += new EventHandler(this.OnMappingRotationChanged);

            this.m_numericRotationX.BackColor = Color.White;
            this.m_numericRotationX.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericRotationX.DecimalPlaces = 0;
            this.m_numericRotationX.Empty = false;
            this.m_numericRotationX.Increment = 10m;
            this.m_numericRotationX.ListIncrement = new decimal[] { 1m, 5m, 10m, 30m, 45m, 90m, 180m };
            this.m_numericRotationX.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericRotationX.Location = new Point(112, 314);
            this.m_numericRotationX.Maximum = 1000m;
            this.m_numericRotationX.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericRotationX.Minimum = -1000m;
            this.m_numericRotationX.MinimumSize = new Size(0, 20);
            this.m_numericRotationX.Name = "m_numericRotationX";
            this.m_numericRotationX.QuickMode = false;
            this.m_numericRotationX.ReadOnly = false;
            this.m_numericRotationX.Size = new Size(134, 20);
            this.m_numericRotationX.SizeButtons = new Size(20, 18);
            this.m_numericRotationX.TabIndex = 9;
            this.m_numericRotationX.TextAlign = HorizontalAlignment.Left;
            this.m_numericRotationX.UnitID = UnitID.Millimeter;
            this.m_numericRotationX.UseUnitsFromSettings = false;
            this.m_numericRotationX.Value = 0m;
            this.m_numericRotationX.VisibleButtons = true;
            this.m_numericRotationX.VisibleIncrementButton = true;
            this.m_numericRotationX.VisibleUnit = false;
            this.m_numericRotationX.ValueChanged += new EventHandler(this.OnMappingRotationChanged);

            this.m_numericMapWidght.BackColor = Color.White;
            this.m_numericMapWidght.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericMapWidght.DecimalPlaces = 1;
            this.m_numericMapWidght.Empty = false;
            this.m_numericMapWidght.Increment = 10m;
            this.m_numericMapWidght.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m, 10m, 50m, 100m };
            this.m_numericMapWidght.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericMapWidght.Location = new Point(113, 226);
            this.m_numericMapWidght.Maximum = 100000m;
            this.m_numericMapWidght.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericMapWidght.Minimum = -100000m;
            this.m_numericMapWidght.MinimumSize = new Size(0, 20);
            this.m_numericMapWidght.Name = "m_numericMapWidght";
            this.m_numericMapWidght.QuickMode = false;
            this.m_numericMapWidght.ReadOnly = false;
            this.m_numericMapWidght.Size = new Size(133, 20);
            this.m_numericMapWidght.SizeButtons = new Size(20, 18);
            this.m_numericMapWidght.TabIndex = 2;
            this.m_numericMapWidght.TextAlign = HorizontalAlignment.Left;
            this.m_numericMapWidght.UnitID = UnitID.Millimeter;
            this.m_numericMapWidght.UseUnitsFromSettings = true;
            this.m_numericMapWidght.Value = 50m;
            this.m_numericMapWidght.VisibleButtons = true;
            this.m_numericMapWidght.VisibleIncrementButton = true;
            this.m_numericMapWidght.VisibleUnit = true;
            this.m_numericMapWidght.ValueChanged += new EventHandler(this.OnMapWidghtChanged);

            this.m_numericMapHeight.BackColor = Color.White;
            this.m_numericMapHeight.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericMapHeight.DecimalPlaces = 1;
            this.m_numericMapHeight.Empty = false;
            this.m_numericMapHeight.Increment = 10m;
            this.m_numericMapHeight.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m, 10m, 50m, 100m };
            this.m_numericMapHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericMapHeight.Location = new Point(113, 278);
            this.m_numericMapHeight.Maximum = 100000m;
            this.m_numericMapHeight.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericMapHeight.Minimum = -100000m;
            this.m_numericMapHeight.MinimumSize = new Size(0, 20);
            this.m_numericMapHeight.Name = "m_numericMapHeight";
            this.m_numericMapHeight.QuickMode = false;
            this.m_numericMapHeight.ReadOnly = false;
            this.m_numericMapHeight.Size = new Size(133, 20);
            this.m_numericMapHeight.SizeButtons = new Size(20, 18);
            this.m_numericMapHeight.TabIndex = 7;
            this.m_numericMapHeight.TextAlign = HorizontalAlignment.Left;
            this.m_numericMapHeight.UnitID = UnitID.Millimeter;
            this.m_numericMapHeight.UseUnitsFromSettings = true;
            this.m_numericMapHeight.Value = 50m;
            this.m_numericMapHeight.VisibleButtons = true;
            this.m_numericMapHeight.VisibleIncrementButton = true;
            this.m_numericMapHeight.VisibleUnit = true;
            this.m_numericMapHeight.ValueChanged += new EventHandler(this.OnMapHeightChanged);

            this.m_numericMapLenght.BackColor = Color.White;
            this.m_numericMapLenght.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericMapLenght.DecimalPlaces = 1;
            this.m_numericMapLenght.Empty = false;
            this.m_numericMapLenght.Increment = 10m;
            this.m_numericMapLenght.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m, 10m, 50m, 100m };
            this.m_numericMapLenght.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericMapLenght.Location = new Point(113, 252);
            this.m_numericMapLenght.Maximum = 100000m;
            this.m_numericMapLenght.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericMapLenght.Minimum = -100000m;
            this.m_numericMapLenght.MinimumSize = new Size(0, 20);
            this.m_numericMapLenght.Name = "m_numericMapLenght";
            this.m_numericMapLenght.QuickMode = false;
            this.m_numericMapLenght.ReadOnly = false;
            this.m_numericMapLenght.Size = new Size(133, 20);
            this.m_numericMapLenght.SizeButtons = new Size(20, 18);
            this.m_numericMapLenght.TabIndex = 5;
            this.m_numericMapLenght.TextAlign = HorizontalAlignment.Left;
            this.m_numericMapLenght.UnitID = UnitID.Millimeter;
            this.m_numericMapLenght.UseUnitsFromSettings = true;
            this.m_numericMapLenght.Value = 50m;
            this.m_numericMapLenght.VisibleButtons = true;
            this.m_numericMapLenght.VisibleIncrementButton = true;
            this.m_numericMapLenght.VisibleUnit = true;
            this.m_numericMapLenght.ValueChanged += new EventHandler(this.OnMapLenghtChanged);

            this.AutoScaleDimensions = new SizeF(6.3F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_buttonApplyTilesetToBoards);
            this.Controls.Add(this.m_buttonLock);
            this.Controls.Add(this.m_panelTop);
            this.Controls.Add(this.m_buttonFitMapping);
            this.Controls.Add(this.m_labelTranslationZ);
            this.Controls.Add(this.m_labelTranslationY);
            this.Controls.Add(this.m_labelTranslationX);
            this.Controls.Add(this.m_numericTranslationZ);
            this.Controls.Add(this.m_numericTranslationY);
            this.Controls.Add(this.m_numericTranslationX);
            this.Controls.Add(this.m_labelRotationZ);
            this.Controls.Add(this.m_labelRotationY);
            this.Controls.Add(this.m_labelRotationX);
            this.Controls.Add(this.m_numericRotationZ);
            this.Controls.Add(this.m_numericRotationY);
            this.Controls.Add(this.m_numericRotationX);
            this.Controls.Add(this.m_numericMapWidght);
            this.Controls.Add(this.m_labelWidght);
            this.Controls.Add(this.m_labelHeight);
            this.Controls.Add(this.m_labelLenght);
            this.Controls.Add(this.m_numericMapHeight);
            this.Controls.Add(this.m_numericMapLenght);
            this.Name = "SetupMappingModifierControl";
            this.Size = new Size(289, 622);
            this.ResumeLayout(false);
        }
	
		#endregion        
    }
}

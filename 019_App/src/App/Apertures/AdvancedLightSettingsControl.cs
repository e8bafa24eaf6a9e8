/*
 * Shows the shared state of one or more lights and sends user edits to the ILightingSettings held
 * in Controller. Reading goes through FromLightmapProperties and its helpers, which collapse many
 * lights into single control values: a flag is ticked only when every light has it, and numbers
 * that differ become NaN, -1 or no selection. Writing goes the other way, through the change
 * handlers wired in InitializeComponent, each calling one Controller setter. m_isInternal is
 * raised while code fills controls so those handlers do not echo values back, and
 * m_isTemperatureEditing does the same for color changes raised during temperature calls. The IES
 * and temperature lists are filled on Load, and the IES list is rebuilt whenever the library
 * reports a new custom profile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace App.Apertures
{
	public partial class AdvancedLightSettingsControl : UserControl
	{
        /// <summary>
        /// Links the track bar position to the square root of a portal light's transparency
        /// intensity. At 1 the slider value is the root itself, so position 7 maps to intensity 49
        /// and the track bar maximum of 30 maps to 900.
        /// </summary>
        private const double TransparencyIntensityScale = 1d;

		public AdvancedLightSettingsControl()
		{
			InitializeComponent();
            Load += OnLoad;
            // Subscribing to the library singleton here means new custom IES profiles rebuild the
            // combo list through OnLibraryChanged, even before the control has loaded.
            IesLibraryManager.Instance.AddCustomIes += OnLightMapAdded;
            VisibleChanged += OnVisibleChanged;
		}

        private void OnVisibleChanged(object sender, EventArgs e)
        {
        }

        void OnLightMapAdded(object sender, EventArgs e)
        {
            OnLibraryChanged();
        }

		#region Public Properties

		/// <summary>
		/// Target of every user edit. It must be set before the user changes anything, because each
		/// handler calls it directly.
		/// </summary>
		public ILightingSettings Controller
		{
			get;
			set;
		}

		#endregion /Public Properties

        /// <summary>
        /// The IES and temperature lists exist only after this runs, so filling controls from
        /// lights before Load finds no temperature item to select.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
        	OnSkinThemeChanged();
            OnLibraryChanged();
            InitializeTemperatureComboBox();
            Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        void OnSkinThemeChanged(object sender, EventArgs e)
        {
        	OnSkinThemeChanged();
        }

		/// <summary>
		/// Re-reads the icon and cursors from the skin manager. It runs once at load and again each
		/// time SkinThemeChanged fires.
		/// </summary>
		void OnSkinThemeChanged()
		{
			m_openIesLibraryButton.Icon = Get.SkinManager.GetIconById("Main\\openCatalogue.ico", 32);
			m_pictureBoxIes.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
			m_colorTransparencyColor.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
		}

	    #region Update settings

	    public void DetachController()
	    {
	        Deinitialize();
	    }

	    /// <summary>
	    /// Guarded by m_isInitialized so that a second call does not add the handlers twice. The
	    /// document-modifying subscription is made only when Controller is a BasicLightController.
	    /// </summary>
	    private void Initialize()
	    {
	        if (m_isInitialized) return;

	        Controller.EditedLightChanged += OnFromLightProvider;
	        m_colorTransparencyColor.ColorChanged += OnChangeColor;

	        if (Controller is BasicLightController)
	        {
	            ChangeManager.ModifyingDocumentEvent += OnModifyingDocument;
	        }

	        m_isInitialized = true;
	    }

		/// <summary>
		/// True while code fills controls from lights or rebuilds lists. Every change handler
		/// returns early on it, so those programmatic changes are not written back to Controller.
		/// </summary>
		bool m_isInternal;
		private bool m_isInitialized;
		/// <summary>
		/// Starts true and is cleared only while SetDimmable or SetColorTemperature runs, so
		/// OnTemperatureChanged ignores any m_color.ColorChanged raised during those calls.
		/// </summary>
		private bool m_isTemperatureEditing = true;

	    /// <summary>
	    /// Undoes Initialize and clears m_isInitialized so that a later Initialize subscribes
	    /// again. The controller unsubscription is skipped when Controller is null.
	    /// </summary>
	    private void Deinitialize()
	    {
            if (Controller != null) Controller.EditedLightChanged -= OnFromLightProvider;
	        m_colorTransparencyColor.ColorChanged -= OnChangeColor;

            if(ChangeManager.ModifyingDocumentEvent != null)
                    ChangeManager.ModifyingDocumentEvent -= OnModifyingDocument;

	        m_isInitialized = false;
	    }

	    /// <summary>
	    /// Handles the transparency indicator's ColorChanged, which Initialize wires, and sends the
	    /// new color to SetLightColor.
	    /// </summary>
	    private void OnChangeColor(object sender, EventArgs e)
	    {
	        if (m_isInternal) return;

	        Controller.SetLightColor(m_colorTransparencyColor.Color);
	    }

	    /// <summary>
	    /// With null or empty input, every control keeps its current state. Otherwise m_isInternal
	    /// stays raised across all the helpers, so none of the assignments below reach Controller.
	    /// </summary>
	    private void FromLightmapProperties(List<ICommonLightPropertiesProvider> lights)
		{
			if(lights == null || lights.Count == 0)
				return;

			m_isInternal = true;
			m_groupBoxSpecialSettings.Visible = true;
            // Portal transparency is filled only for a single PortalLight. With several lights,
            // those controls keep their previous values.
            if (lights.Count == 1)
            {
                var light = lights[0] as PortalLight;
                if (light != null)
                {
                    m_colorTransparencyColor.Color = light.TransparencyColor;

                    // Inverse of OnIntensityChanged. Intensity 49 gives root 7 and slider 7, while
                    // intensity 50 gives 7.07, which the cast truncates to 7.
                    var value = Math.Sqrt(light.TransparencyIntensity);
                    value = value/TransparencyIntensityScale;

                    m_trackBarTransparencyIntensity.Value = (int)value;
                }
            }
            
            // Each flag starts true and is cleared by the first light that lacks it. A box is
            // ticked only when all lights agree on true, so a mix shows unchecked.
            var visible = true;
		    var xptLightSpecular = true;
		    var useAsGiSource = true;
		    var useAsRecessedSource = true;

            // Seeded from the first light. Any light with a different value turns it into NaN,
            // which then stays NaN because later comparisons are skipped: radii 10, 10, 12 give
            // NaN, while 10, 10, 10 give 10.
            double sourceRadius = lights[0].SourceRadius;
		    double sourceLength = lights[0].SourceLength;
            foreach(var light in lights)
            {
                if (!light.IsVisibleToRender) visible = false;

                if (!light.IsVisibleSpecularHighlights) xptLightSpecular = false;

                if (!light.IsGiSource) useAsGiSource = false;

                if (!light.IsRecessedSource) useAsRecessedSource = false;

                if (!double.IsNaN(sourceRadius))
                {
                    if (sourceRadius != light.SourceRadius)
                    {
                        sourceRadius = double.NaN;
                    }
                }

                if(!double.IsNaN(sourceLength))
                {
                    if(sourceLength != light.SourceLength)
                    {
                        sourceLength = double.NaN;
                    }
                }
            }

            m_checkBoxVisible.Checked = visible;
            m_checkBoxShowSpecularHighlights.Checked = xptLightSpecular;
            m_checkBoxGiSource.Checked = useAsGiSource;
            m_checkBoxUseRecessedLightSource.Checked = useAsRecessedSource;

            m_numericSourceLength.SetValue(sourceLength, false);
            m_numericSourceRadius.SetValue(sourceRadius, false);

            // FromLightmapIes reads m_groupBoxIesMap.Enabled, which FromLightmapPortal sets, so
            // the IES section follows whatever state that method last left.
            FromLightmapIes(lights);
			FromLightmapCommon(lights);
            m_isInternal = false;
		}

        /// <summary>
        /// Rebuilds the list with a None entry at index 0 followed by every library map;
        /// FromLightmapIes relies on index 0 to mean no profile. m_isInternal keeps the selection
        /// handler from sending the cleared selection to Controller.
        /// </summary>
        void OnLibraryChanged()
        {
            m_isInternal = true;

            m_comboBoxIes.Items.Clear();

            var item = new IesLightMap("None")
            {
                Name = FrameworkStrings.NONE,
            };
            m_comboBoxIes.Items.Add(item);

            foreach(var map in IesLibraryManager.Instance.GetIesMaps())
            {
                m_comboBoxIes.Items.Add(map);
            }

            m_isInternal = false;
        }

        /// <summary>
        /// When the IES group is disabled, the picture and selection stay as they were. Lights
        /// whose EnabledSetIesMap is false are ignored in the comparison.
        /// </summary>
        private void FromLightmapIes(List<ICommonLightPropertiesProvider> lights)
        {
            if(!m_groupBoxIesMap.Enabled) return;

            string currentIesKey = null;
            var sameIes = true;
            foreach(var light in lights)
            {
                if(!light.EnabledSetIesMap) continue;

                // A null key doubles as not yet seen, so a light without a map leaves it unset and
                // the next light's map becomes the reference. Maps (none, A) therefore resolve to
                // A, while (A, none) count as mixed.
                if(currentIesKey == null)
                {
                    var lightMap = light.IesMap;
                    currentIesKey = (lightMap != null) ? lightMap.UniqueId : null;
                }
                else
                {
                    var lightMap = light.IesMap;
                    var lightMapKey = (lightMap != null) ? lightMap.UniqueId : null;

                    if(currentIesKey != lightMapKey)
                    {
                        sameIes = false;
                        break;
                    }
                }
            }

            // When the lights agree, the map and its preview are shown; if GetIesByUniqueId
            // returns null, the None entry is selected instead. When they disagree, the selection
            // is set to -1 and the preview is cleared.
            if(sameIes)
            {
                var iesMap = IesLibraryManager.Instance.GetIesByUniqueId(currentIesKey);
                if(iesMap == null)
                {
                    m_pictureBoxIes.Image = null;
                    m_comboBoxIes.SelectedIndex = 0;
                }
                else
                {
                    m_pictureBoxIes.Image = IesLibraryManager.Instance.GetIesPreview(iesMap);
                    m_comboBoxIes.SelectedItem = iesMap;
                }
            }
            else
            {
                m_pictureBoxIes.Image = null;
                m_comboBoxIes.SelectedIndex = -1;
            }
        }

        //доп параметры для света
        private void FromLightmapCommon(List<ICommonLightPropertiesProvider> lights)
        {
            var allShadow = true;
            foreach(var light in lights)
            {
                if(!light.Shadow)
                {
                    allShadow = false;
                    break;
                }
            }
            m_checkBoxDropShadow.Checked = allShadow;

            var useTemperature = true;
            // Starts at the first light's temperature and becomes -1 once any light differs by
            // more than 0.001. The loop stops early only when the temperature is mixed and the use
            // flag is already false.
            var temperature = lights[0].Temperature;
            foreach(var light in lights)
            {
                if (Math.Abs(temperature - light.Temperature) > 0.001)
                    temperature = -1.0;

                if(!light.UseTemperature)
                {
                    useTemperature = false;
                }
                if (temperature < 0.0)
                {
                    if(!useTemperature) break;
                }
            }
            m_checkBoxUseTemperature.Checked = useTemperature;

            // Only a positive shared temperature is looked up among the int items 2500 to 8500.
            // 3000 selects its entry, while 3200 or -1 leave toSelect null, which clears the
            // selection.
            object toSelect = null;
            if (temperature > 0.0)
            {
                foreach (var item in m_comboBoxTemperature.Items)
                {
                    if (Math.Abs(int.Parse(item.ToString()) - temperature) < 0.001)
                    {
                        toSelect = item;
                        break;
                    }
                }
            }

           m_comboBoxTemperature.SelectedItem = toSelect;

            // Color is taken from the first light only, even when the selection is mixed.
            m_color.Color = lights[0].Color;

            // The temperature list is editable only when every light uses temperature.
            m_comboBoxTemperature.Enabled = useTemperature;
        }

        //параметры для порталлайта
        private void FromLightmapPortal(List<ICommonLightPropertiesProvider> lights)
        {
            // The portal group is shown only for exactly one PortalLight. With one light, the IES
            // group is enabled exactly when that light is not a portal; otherwise it needs all
            // lights to allow IES maps, and an empty list enables it because All is true on no
            // elements.
            var enabled = lights.Count == 1 && lights[0] is PortalLight;
            m_groupBoxPortalLightSettings.Visible = enabled;

            if (lights.Count == 1)
            {
                m_groupBoxIesMap.Enabled = !enabled;
            }
            else
            {
                m_groupBoxIesMap.Enabled = lights.All(g => g.EnabledSetIesMap);
            }
        }

	    #endregion //Update settings

		#region Update object

        //частичная прозрачность
        private void OnIntensityChanged(object sender, EventArgs e)
        {
            if (m_isInternal) return;

            // Squares the slider position to get the intensity sent to SetIntensity: position 7
            // gives 49, and position 30 gives 900.
            var value = (int)(m_trackBarTransparencyIntensity.Value*TransparencyIntensityScale);
            value *= value;

            Controller.SetIntensity(value);
        }

        void OnChangeTransparencyColorClick(object sender, EventArgs e)
        {
            // Forwards to the indicator's own click, so the button and the color swatch behave
            // alike.
            m_colorTransparencyColor.PerformClick();
        }

        void OnIesMapSelectedIndexChanged(object sender, EventArgs e)
		{
			if(m_isInternal) return;

            // Items are IesLightMap instances from OnLibraryChanged. A map with null AngleCandelas
            // is sent as null, and the preview is requested for that same null.
            var ies = (IesLightMap) m_comboBoxIes.SelectedItem;
            if(ies.AngleCandelas == null) ies = null;

			Controller.SetIesProfile(ies);

            m_pictureBoxIes.Image = IesLibraryManager.Instance.GetIesPreview(ies);
		}

        void OnGiSourceChanged(object sender, EventArgs e)
        {
            if (m_isInternal) return;

            // The GI source box state is sent through SetEnabled.
            Controller.SetEnabled(m_checkBoxGiSource.Checked);
        }

        void OnDropShadowColor(object sender, EventArgs e)
        {
            if (m_isInternal) return;

            // The drop shadow box state is sent through SetRecessed.
            Controller.SetRecessed(m_checkBoxDropShadow.Checked);
        }

        void OnUseTemperatureChanged(object sender, EventArgs e)
        {
            if (m_isInternal) return;

            // If SetDimmable raises m_color.ColorChanged, this guard stops OnTemperatureChanged
            // from unchecking the box and sending a tint.
            m_isTemperatureEditing = false;
            Controller.SetDimmable(m_checkBoxUseTemperature.Checked);
            m_isTemperatureEditing = true;
        }

		void OnChangeColorClick(object sender, EventArgs e)
		{
            m_color.PerformClick();
		}

        void OnTemperatureChanged(object sender, EventArgs e)
        {
            // This handler is wired to m_color.ColorChanged. A manual color turns temperature mode
            // off first: it calls SetDimmable(false), then unchecks the box, which raises
            // OnUseTemperatureChanged and calls SetDimmable(false) again before the tint is sent.
            if (!m_isTemperatureEditing) return;
            if (m_isInternal) return;
            if (m_checkBoxUseTemperature.Checked)
            {
                Controller.SetDimmable(false);
                m_checkBoxUseTemperature.Checked = false;
            }
            
            Controller.SetTint(m_color.Color);
        }


	    void OnTemperatureValueChanged(object sender, EventArgs e)
	    {
            if (m_isInternal) return;

	        int value;
	        // The text is empty or non-numeric when nothing is selected, and such changes are
	        // ignored. The guard below hides any ColorChanged raised during SetColorTemperature
	        // from OnTemperatureChanged.
	        if (!int.TryParse(m_comboBoxTemperature.Text, out value)) return;
            m_isTemperatureEditing = false;
	        Controller.SetColorTemperature(int.Parse(m_comboBoxTemperature.Text));
            m_isTemperatureEditing = true;
	    }

        void OnChangeSourceRadius(object sender, EventArgs e)
        {
            if (m_isInternal) return;

            // The radius box value goes to SetPower; InitializeComponent limits it to 5 through
            // 10000.
            Controller.SetPower((double)m_numericSourceRadius.Value);
        }

        void OnChangeSourceLength(object sender, EventArgs e)
        {
            if (m_isInternal) return;

            // The length value goes to SetOuterRadius, limited to 0 through 10000.
            Controller.SetOuterRadius((double)m_numericSourceLength.Value);
        }

		void OnUseRecessedLightSourceChanged(object sender, EventArgs e)
		{
			if(m_isInternal) return;

            // The recessed source box state is sent through SetFixed.
            Controller.SetFixed(m_checkBoxUseRecessedLightSource.Checked);
		}

	    #endregion //Update object

        /// <summary>
        /// Adds 13 boxed ints, 2500 to 8500 in steps of 500. FromLightmapCommon parses them back
        /// with int.Parse, and the draw handler matches their strings, so these values must stay in
        /// step with its case labels.
        /// </summary>
        private void InitializeTemperatureComboBox()
        {
            m_isInternal = true;

            m_comboBoxTemperature.Items.Clear();

            for (int temp = 2500; temp <= 8500; temp += 500)
            {
                m_comboBoxTemperature.Items.Add(temp);
            }

            m_isInternal = false;
        }

        private void OnDrawTemperatureComboBoxItem(object sender, DrawItemEventArgs e)
        {
            // The background is drawn before the index check, so an empty slot with index -1 is
            // still painted.
            e.DrawBackground();
            if (e.Index == -1) return;
            var combo = (ComboBox)sender;

            var item = combo.Items[e.Index].ToString();

            // Each known temperature is filled with its color from
            // BasicLightController.TemperatureToColor; any other item stays white.
            Brush brush = Brushes.White;
            switch (item)
            {
                case "2500":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(2500));
                    break;
                case "3000":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(3000));
                    break;
                case "3500":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(3500));
                    break;
                case "4000":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(4000));
                    break;
                case "4500":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(4500));
                    break;
                case "5000":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(5000));
                    break;
                case "5500":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(5500));
                    break;
                case "6000":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(6000));
                    break;
                case "6500":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(6500));
                    break;
                case "7000":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(7000));
                    break;
                case "7500":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(7500));
                    break;
                case "8000":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(8000));
                    break;
                case "8500":
                    brush = new SolidBrush(BasicLightController.TemperatureToColor(8500));
                    break;
            }


            var font = combo.Font;
            // The selected entry is drawn in bold; the others use the combo font.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                font = new Font(combo.Font, FontStyle.Bold);
            }

            var sF = new StringFormat();
            sF.Alignment = StringAlignment.Center;

            e.Graphics.FillRectangle(brush, e.Bounds);
            // Black text is drawn from the top-left corner of the item bounds, over the colored
            // fill.
            e.Graphics.DrawString(item, font, Brushes.Black, e.Bounds.X, e.Bounds.Y);
            
            e.DrawFocusRectangle();
        }
	}
}

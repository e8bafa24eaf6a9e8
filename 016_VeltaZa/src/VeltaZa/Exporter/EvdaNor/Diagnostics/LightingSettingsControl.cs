/*
 * A WinForms panel that shows the exporter's lighting settings and the parameters of the scene's
 * light entities, and writes user edits back into them. The constructor builds the controls,
 * subscribes to the settings' change event and fills every control through UpdateInfo, which runs
 * again each time the settings change. Global edits read the Lighting value, change one field and
 * assign it back. They then commit through one of two paths: UpdateParallaxMappingInScene, which
 * re-applies the technique and redraws, or RefreshAfterLightingSettingsChange, which invalidates
 * the current level. Per-light edits only set a parameter on the entity selected in the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin.Controls;
using Priteza.JALRILIO.Scene;
using GalmeRel;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
	using Scene = Priteza.JALRILIO.Scene.Scene;
	/// <summary>
	/// Built against an exporter and a scene. Per-light edits go straight into entity parameters,
	/// while global edits go through exporter.Settings.Lighting.
	/// </summary>
	public class LightingSettingsControl : UserControl
	{
		/// <summary>
		/// Supplies the settings and the rendering calls. Its SettingsChanged subscription is added
		/// in the constructor and removed in Dispose.
		/// </summary>
		private readonly BraraZo exporter;
		/// <summary>
		/// Searched again for light entities each time the list is rebuilt.
		/// </summary>
		private readonly Scene scene;
		/// <summary>
		/// Set to true while UpdateInfo fills the controls, so that the ValueChanged and
		/// CheckedChanged events raised by those assignments return early instead of writing back
		/// into settings and triggering refreshes.
		/// </summary>
		private bool ignoreEvent;

		private IContainer components;
		private GroupBox groupBox1;
		private AdvancedRadioButton m_radioButtonRenderingModeForward;
		private AdvancedRadioButton m_radioButtonRenderingModeDeferredPlus;
		private AdvancedRadioButton m_radioButtonRenderingModeDeferred;
		private NumericUpDown m_numericUpDownInsideColorMultiplier;
		private Label label1;
		private GroupBox m_groupBoxUELightProp;
		private NumericUpDown m_numericFalloffExponent;
		private Label m_labelFalloffExponent;
		private NumericUpDown m_numericSourceRadius;
		private Label m_labelSourceRadius;
		private NumericUpDown m_numericSourceLength;
		private Label m_labelSourceLength;
		private NumericUpDown m_numericMinRoughness;
		private Label m_labelMinRoughness;
		private NumericUpDown m_numericDistanceFadeMAD_X;
		private Label m_labelDistanceFadeMAD_X;
		private CheckBox m_checkBoxInversesquaredfallof;
		private ListBox m_listBoxLightEntities;
		private GroupBox m_groupBoxEnvironment;
		private Label m_labelPhysicalSkyCorrection;
		private Label m_labelEnvironmentMultiplier;
		private NumericUpDown m_numericPhysicalSkyCorrection;
		private NumericUpDown m_numericEnvironmentMultiplier;
		private NumericUpDown m_numericDistanceFadeMAD_Y;
		private Label m_labelDistanceFadeMAD_Y;
		private Label m_labelSunColorMultiplier;
		private NumericUpDown m_numericSunColorMultiplier;
		private Label m_levelInversesquaredfallof;
		private GroupBox m_groupBoxParallax;
		private NumericUpDown m_numericLODThreshold;
		private Label m_labelLODThreshold;
		private NumericUpDown m_numericParallaxMinSamples;
		private Label m_labelParallaxMinSamples;
		private NumericUpDown m_numericParallaxMaxSamples;
		private Label m_labelParallaxMaxSamples;
		private NumericUpDown m_numericParallaxFactorMultiplier;
		private Label m_labelParallaxFactorMultiplier;

		/// <summary>
		/// InitializeComponent must run before UpdateInfo, because UpdateInfo writes to the
		/// controls it creates.
		/// </summary>
		public LightingSettingsControl(BraraZo exporter, Scene scene)
		{
			InitializeComponent();
			this.exporter = exporter;
			this.exporter.Settings.SettingsChanged += Settings_SettingsChanged;
			this.scene = scene;

			UpdateInfo();
		}

		/// <summary>
		/// Unsubscribing here stops the exporter's settings from holding a reference to this
		/// control and calling UpdateInfo on disposed controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
				exporter.Settings.SettingsChanged -= Settings_SettingsChanged;
			}
			base.Dispose(disposing);
		}

		private void Settings_SettingsChanged(object sender, EventArgs e)
		{
			UpdateInfo();
		}

		/// <summary>
		/// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum. For
		/// example, a ParallaxMaxSamples of 31 cannot be shown, because that control's maximum is
		/// 30.
		/// </summary>
		private void UpdateInfo()
		{
			ignoreEvent = true;

			var settings = exporter.Settings.Lighting;
			// All three buttons are set explicitly rather than relying on radio grouping, so the
			// result does not depend on which button was checked before.
			switch (settings.RenderingTechnique)
			{
				case RenderingTechnique.Defered:
					m_radioButtonRenderingModeDeferred.Checked = true;
					m_radioButtonRenderingModeDeferredPlus.Checked = false;
					m_radioButtonRenderingModeForward.Checked = false;
					break;
				case RenderingTechnique.DeferedPlus:
					m_radioButtonRenderingModeDeferred.Checked = false;
					m_radioButtonRenderingModeDeferredPlus.Checked = true;
					m_radioButtonRenderingModeForward.Checked = false;
					break;
				case RenderingTechnique.Forward:
					m_radioButtonRenderingModeDeferred.Checked = false;
					m_radioButtonRenderingModeDeferredPlus.Checked = false;
					m_radioButtonRenderingModeForward.Checked = true;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			m_numericUpDownInsideColorMultiplier.Value = (decimal)settings.InsideLightColorMultiplier;
			m_numericSunColorMultiplier.Value = (decimal)settings.SunColorMultiplier;
			updateEngineSettingsUI();
			updateLightingUI();
			// Runs after the global fields. The first light's values are then loaded, and
			// updateField overwrites the distance-fade fields with the same settings values.
			updateLightListUI();
			updateParallaxUI();

			ignoreEvent = false;
		}

		private void updateEngineSettingsUI()
		{
			m_numericPhysicalSkyCorrection.Value = (decimal)exporter.Settings.Lighting.PhysicalSkyMultiplierCorrection;
		}

		private void updateLightingUI()
		{
			m_numericEnvironmentMultiplier.Value = (decimal)exporter.Settings.Lighting.EnvironmentMultiplier;
			m_numericDistanceFadeMAD_X.Value = (decimal)exporter.Settings.Lighting.SunDistanceFadeMAD.X;
			m_numericDistanceFadeMAD_Y.Value = (decimal)exporter.Settings.Lighting.SunDistanceFadeMAD.Y;
		}

		/// <summary>
		/// While ignoreEvent is true, SelectedIndexChanged returns early, so the first item's
		/// fields are loaded by the explicit updateField call. With no lights, the per-light fields
		/// keep whatever values they last had.
		/// </summary>
		private void updateLightListUI()
		{
			m_listBoxLightEntities.Items.Clear();
			foreach (var entity in GetLights())
			{
				LightEntityItem item = new LightEntityItem { Name = entity.Name, SceneEntity = entity };
				m_listBoxLightEntities.Items.Add(item);
			}
			if (m_listBoxLightEntities.Items.Count > 0)
			{
				m_listBoxLightEntities.SelectedItem = m_listBoxLightEntities.Items[0];
				updateField(((LightEntityItem)m_listBoxLightEntities.SelectedItem).SceneEntity);
			}
		}

		private void updateParallaxUI()
		{
			m_numericLODThreshold.Value = exporter.Settings.Lighting.ParallaxLODThreshold;
			m_numericParallaxMaxSamples.Value = exporter.Settings.Lighting.ParallaxMaxSamples;
			m_numericParallaxMinSamples.Value = exporter.Settings.Lighting.ParallaxMinSamples;
			m_numericParallaxFactorMultiplier.Value = (decimal)exporter.Settings.Lighting.ParallaxFactorMultiplier;
		}

		/// <summary>
		/// Keeps, in scene order, each entity whose LS_TYPE parameter equals one of the four listed
		/// codes. Entities without that parameter, or with any other value, are skipped.
		/// </summary>
		private List<SceneEntity> GetLights()
		{
			List<SceneEntity> lights = new List<SceneEntity>();
			string entityType = null;
			foreach (var entity in scene.Entities)
			{
				if (entity.Parameters.TryGetParameter("LS_TYPE", out entityType))
				{
					if (entityType == "LS_D" || entityType == "LS_P" || entityType == "LS_PR" || entityType == "LS_S")
					{
						lights.Add(entity);
					}
				}
			}
			return lights;
		}

		/// <summary>
		/// Shared by the rendering-technique and colour-multiplier handlers. It stores the edited
		/// settings, then applies the technique, updates the render view and draws the scene, in
		/// that order.
		/// </summary>
		private void UpdateParallaxMappingInScene(LightingSettings lightSettings)
		{
			exporter.Settings.Lighting = lightSettings;
			exporter.ApplyRenderingTechnique();
			exporter.UpdateRenderViewOnDemand();
			exporter.DrawScene(false);
		}

		/// <summary>
		/// CheckedChanged fires both on the button being unchecked and on the one being checked, so
		/// one click can run this twice. Each run reads all buttons, and Forward is chosen whenever
		/// neither deferred button is checked.
		/// </summary>
		private void OnRenderingTechniqueChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}
			var lightSettings = exporter.Settings.Lighting;
			if (m_radioButtonRenderingModeDeferred.Checked)
			{
				lightSettings.RenderingTechnique = RenderingTechnique.Defered;
			}
			else if (m_radioButtonRenderingModeDeferredPlus.Checked)
			{
				lightSettings.RenderingTechnique = RenderingTechnique.DeferedPlus;
			}
			else
			{
				lightSettings.RenderingTechnique = RenderingTechnique.Forward;
			}
			UpdateParallaxMappingInScene(lightSettings);
		}

		private void m_numericUpDownInsideColorMultiplier_ValueChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}
			var lightSettings = exporter.Settings.Lighting;
			lightSettings.InsideLightColorMultiplier = (float)m_numericUpDownInsideColorMultiplier.Value;
			UpdateParallaxMappingInScene(lightSettings);
		}

		private void m_numericSunColorMultiplier_ValueChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}
			var lightSettings = exporter.Settings.Lighting;
			lightSettings.SunColorMultiplier = (float)m_numericSunColorMultiplier.Value;
			UpdateParallaxMappingInScene(lightSettings);
		}

		/// <summary>
		/// The per-light handlers write only to the selected entity's parameters. They neither
		/// touch exporter settings nor refresh the scene. The null check makes the later ?.
		/// redundant.
		/// </summary>
		private void m_numericSourceRadius_ValueChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}
			if (m_listBoxLightEntities.SelectedItem == null)
			{
				return;
			}
			((LightEntityItem)m_listBoxLightEntities.SelectedItem)?.SceneEntity.Parameters.SetParameter("SourceRadius", (float)m_numericSourceRadius.Value);
		}

		private void m_numericSourceLength_ValueChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}
			if (m_listBoxLightEntities.SelectedItem == null)
			{
				return;
			}
			((LightEntityItem)m_listBoxLightEntities.SelectedItem)?.SceneEntity.Parameters.SetParameter("SourceLength", (float)m_numericSourceLength.Value);
		}

		private void m_numericFalloffExponent_ValueChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}
			if (m_listBoxLightEntities.SelectedItem == null)
			{
				return;
			}
			((LightEntityItem)m_listBoxLightEntities.SelectedItem)?.SceneEntity.Parameters.SetParameter("FalloffExponent", (float)m_numericFalloffExponent.Value);
		}

		/// <summary>
		/// Because ignoreEvent is false here, the Value assignments inside updateField raise the
		/// per-light handlers. Those handlers write the just-loaded values back onto the same
		/// entity, after a float-to-decimal-to-float round trip.
		/// </summary>
		private void m_listBoxLightEntities_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}

			var item = (LightEntityItem)m_listBoxLightEntities.SelectedItem;
			if (item != null)
			{
				updateField(item.SceneEntity);
			}
		}

		private void m_numericMinRoughness_ValueChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}

			if (m_listBoxLightEntities.SelectedItem == null)
			{
				return;
			}
			((LightEntityItem)m_listBoxLightEntities.SelectedItem)?.SceneEntity.Parameters.SetParameter("MinRoughness", (float)m_numericMinRoughness.Value);
		}

		private void m_numericDistanceFadeMAD_X_ValueChanged(object sender, EventArgs e)
		{
			applyDistanceFadeMAD();
		}

		private void m_numericDistanceFadeMAD_Y_ValueChanged(object sender, EventArgs e)
		{
			applyDistanceFadeMAD();
		}

		/// <summary>
		/// Shared by the X and Y handlers. Either edit rebuilds the whole Float2 from both
		/// controls, so the other component is taken from its control's current value.
		/// </summary>
		private void applyDistanceFadeMAD()
		{
			if (ignoreEvent)
			{
				return;
			}

			var lightSettings = exporter.Settings.Lighting;
			lightSettings.SunDistanceFadeMAD = new Float2((float)m_numericDistanceFadeMAD_X.Value, (float)m_numericDistanceFadeMAD_Y.Value);
			exporter.Settings.Lighting = lightSettings;
			RefreshAfterLightingSettingsChange();
		}

		private void OnCheckBoxInversesquaredfallofCheckedChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}

			if (m_listBoxLightEntities.SelectedItem == null)
			{
				return;
			}
			((LightEntityItem)m_listBoxLightEntities.SelectedItem)?.SceneEntity.Parameters.SetParameter("InverseSquaredFalloff", m_checkBoxInversesquaredfallof.Checked);
		}

		private void OnEnvironmentMultiplierChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}
			var lightSettings = exporter.Settings.Lighting;
			lightSettings.EnvironmentMultiplier = (float)m_numericEnvironmentMultiplier.Value;
			exporter.Settings.Lighting = lightSettings;
			RefreshAfterLightingSettingsChange();
		}

		private void OnPhysicalSkyCorrectionChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}
			var settings = exporter.Settings.Lighting;
			settings.PhysicalSkyMultiplierCorrection = (float)m_numericPhysicalSkyCorrection.Value;
			exporter.Settings.Lighting = settings;
			RefreshAfterLightingSettingsChange();
		}

		private void OnLODThresholdChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}

			LightingSettings lightSettings = exporter.Settings.Lighting;
			lightSettings.ParallaxLODThreshold = (int)m_numericLODThreshold.Value;
			exporter.Settings.Lighting = lightSettings;
			RefreshAfterLightingSettingsChange();
		}

		private void OnMinParallaxSamplesChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}

			LightingSettings lightSettings = exporter.Settings.Lighting;
			lightSettings.ParallaxMinSamples = (int)m_numericParallaxMinSamples.Value;
			exporter.Settings.Lighting = lightSettings;
			RefreshAfterLightingSettingsChange();
		}

		private void OnMaxParallaxSamplesChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}

			LightingSettings lightSettings = exporter.Settings.Lighting;
			lightSettings.ParallaxMaxSamples = (int)m_numericParallaxMaxSamples.Value;
			exporter.Settings.Lighting = lightSettings;
			RefreshAfterLightingSettingsChange();
		}

		private void OnParallaxFactorMultiplierChanged(object sender, EventArgs e)
		{
			if (ignoreEvent)
			{
				return;
			}

			LightingSettings lightSettings = exporter.Settings.Lighting;
			lightSettings.ParallaxFactorMultiplier = (float)m_numericParallaxFactorMultiplier.Value;
			exporter.Settings.Lighting = lightSettings;
			RefreshAfterLightingSettingsChange();
		}

		/// <summary>
		/// Invalidates the current level, runs the pending update at once, and then removes defects
		/// from the current document.
		/// </summary>
		private void RefreshAfterLightingSettingsChange()
		{
			ChangeManager.InvalidateLevel(Get.CurLevel);
			ChangeManager.PerformUpdate();
			DocumentManager.RemoveDefects(Get.Document, true);
		}

		/// <summary>
		/// A parameter missing from the entity leaves its control at the previous value, so the
		/// fields can show values from an earlier selection. The sun distance-fade fields are
		/// global and are re-read from settings regardless of which entity is passed.
		/// </summary>
		private void updateField(SceneEntity item)
		{
			float floatValue;
			if (item.Parameters.TryGetParameter("SourceRadius", out floatValue))
			{
				m_numericSourceRadius.Value = (decimal)floatValue;
			}
			if (item.Parameters.TryGetParameter("SourceLength", out floatValue))
			{
				m_numericSourceLength.Value = (decimal)floatValue;
			}
			if (item.Parameters.TryGetParameter("FalloffExponent", out floatValue))
			{
				m_numericFalloffExponent.Value = (decimal)floatValue;
			}
			if (item.Parameters.TryGetParameter("MinRoughness", out floatValue))
			{
				m_numericMinRoughness.Value = (decimal)floatValue;
			}
			bool boolValue;
			if (item.Parameters.TryGetParameter("InverseSquaredFalloff", out boolValue))
			{
				m_checkBoxInversesquaredfallof.Checked = boolValue;
			}

			LightingSettings settings = exporter.Settings.Lighting;
			m_numericDistanceFadeMAD_X.Value = (decimal)settings.SunDistanceFadeMAD.X;
			m_numericDistanceFadeMAD_Y.Value = (decimal)settings.SunDistanceFadeMAD.Y;
		}

		/// <summary>
		/// Decimal int-array arguments follow the System.Decimal layout {lo, mid, hi, flags}: bit
		/// 31 of flags is the sign and bits 16-23 are the scale. For example,
		/// {1000,0,0,-2147483648} is -1000, {1,0,0,131072} is 0.01 and {1,0,0,65536} is 0.1. So the
		/// parallax factor multiplier ranges from 0.01 to 0.1 in steps of 0.01, starting at 0.02.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new GroupBox();
			this.m_radioButtonRenderingModeForward = new AdvancedRadioButton();
			this.m_radioButtonRenderingModeDeferred = new AdvancedRadioButton();
			this.m_radioButtonRenderingModeDeferredPlus = new AdvancedRadioButton();
			this.m_numericUpDownInsideColorMultiplier = new NumericUpDown();
			this.label1 = new Label();
			this.m_groupBoxUELightProp = new GroupBox();
			this.m_levelInversesquaredfallof = new Label();
			this.m_labelSunColorMultiplier = new Label();
			this.m_numericSunColorMultiplier = new NumericUpDown();
			this.m_numericDistanceFadeMAD_Y = new NumericUpDown();
			this.m_labelDistanceFadeMAD_Y = new Label();
			this.m_listBoxLightEntities = new ListBox();
			this.m_checkBoxInversesquaredfallof = new CheckBox();
			this.m_numericDistanceFadeMAD_X = new NumericUpDown();
			this.m_labelDistanceFadeMAD_X = new Label();
			this.m_numericMinRoughness = new NumericUpDown();
			this.m_labelMinRoughness = new Label();
			this.m_numericSourceLength = new NumericUpDown();
			this.m_labelSourceLength = new Label();
			this.m_numericSourceRadius = new NumericUpDown();
			this.m_labelSourceRadius = new Label();
			this.m_numericFalloffExponent = new NumericUpDown();
			this.m_labelFalloffExponent = new Label();
			this.m_groupBoxEnvironment = new GroupBox();
			this.m_labelPhysicalSkyCorrection = new Label();
			this.m_labelEnvironmentMultiplier = new Label();
			this.m_numericPhysicalSkyCorrection = new NumericUpDown();
			this.m_numericEnvironmentMultiplier = new NumericUpDown();
			this.m_groupBoxParallax = new GroupBox();
			this.m_numericParallaxMaxSamples = new NumericUpDown();
			this.m_labelParallaxMaxSamples = new Label();
			this.m_numericParallaxMinSamples = new NumericUpDown();
			this.m_labelParallaxMinSamples = new Label();
			this.m_numericLODThreshold = new NumericUpDown();
			this.m_labelLODThreshold = new Label();
			this.m_numericParallaxFactorMultiplier = new NumericUpDown();
			this.m_labelParallaxFactorMultiplier = new Label();
			this.groupBox1.SuspendLayout();
			((ISupportInitialize)this.m_numericUpDownInsideColorMultiplier).BeginInit();
			this.m_groupBoxUELightProp.SuspendLayout();
			((ISupportInitialize)this.m_numericSunColorMultiplier).BeginInit();
			((ISupportInitialize)this.m_numericDistanceFadeMAD_Y).BeginInit();
			((ISupportInitialize)this.m_numericDistanceFadeMAD_X).BeginInit();
			((ISupportInitialize)this.m_numericMinRoughness).BeginInit();
			((ISupportInitialize)this.m_numericSourceLength).BeginInit();
			((ISupportInitialize)this.m_numericSourceRadius).BeginInit();
			((ISupportInitialize)this.m_numericFalloffExponent).BeginInit();
			this.m_groupBoxEnvironment.SuspendLayout();
			((ISupportInitialize)this.m_numericPhysicalSkyCorrection).BeginInit();
			((ISupportInitialize)this.m_numericEnvironmentMultiplier).BeginInit();
			this.m_groupBoxParallax.SuspendLayout();
			((ISupportInitialize)this.m_numericParallaxMaxSamples).BeginInit();
			((ISupportInitialize)this.m_numericParallaxMinSamples).BeginInit();
			((ISupportInitialize)this.m_numericLODThreshold).BeginInit();
			((ISupportInitialize)this.m_numericParallaxFactorMultiplier).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.m_radioButtonRenderingModeForward);
			this.groupBox1.Controls.Add(this.m_radioButtonRenderingModeDeferred);
			this.groupBox1.Controls.Add(this.m_radioButtonRenderingModeDeferredPlus);
			this.groupBox1.Location = new Point(3, 2);
			this.groupBox1.Margin = new Padding(3, 2, 3, 2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new Padding(3, 2, 3, 2);
			this.groupBox1.Size = new Size(271, 50);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Rendering Mode";
			// 
			// m_radioButtonRenderingModeForward
			// 
			this.m_radioButtonRenderingModeForward.AutoSize = true;
			this.m_radioButtonRenderingModeForward.Location = new Point(6, 18);
			this.m_radioButtonRenderingModeForward.Margin = new Padding(3, 2, 3, 2);
			this.m_radioButtonRenderingModeForward.Name = "m_radioButtonRenderingModeForward";
			this.m_radioButtonRenderingModeForward.Size = new Size(63, 17);
			this.m_radioButtonRenderingModeForward.TabIndex = 1;
			this.m_radioButtonRenderingModeForward.TabStop = true;
			this.m_radioButtonRenderingModeForward.Text = "Forward";
			this.m_radioButtonRenderingModeForward.UseVisualStyleBackColor = true;
			this.m_radioButtonRenderingModeForward.CheckedChanged += new EventHandler(this.OnRenderingTechniqueChanged);
			// 
			// m_radioButtonRenderingModeDeferred
			// 
			this.m_radioButtonRenderingModeDeferred.AutoSize = true;
			this.m_radioButtonRenderingModeDeferred.Location = new Point(86, 18);
			this.m_radioButtonRenderingModeDeferred.Margin = new Padding(3, 2, 3, 2);
			this.m_radioButtonRenderingModeDeferred.Name = "m_radioButtonRenderingModeDeferred";
			this.m_radioButtonRenderingModeDeferred.Size = new Size(66, 17);
			this.m_radioButtonRenderingModeDeferred.TabIndex = 0;
			this.m_radioButtonRenderingModeDeferred.TabStop = true;
			this.m_radioButtonRenderingModeDeferred.Text = "Deferred";
			this.m_radioButtonRenderingModeDeferred.UseVisualStyleBackColor = true;
			this.m_radioButtonRenderingModeDeferred.CheckedChanged += new EventHandler(this.OnRenderingTechniqueChanged);
			// 
			// m_radioButtonRenderingModeDeferredPlus
			// 
			this.m_radioButtonRenderingModeDeferredPlus.AutoSize = true;
			this.m_radioButtonRenderingModeDeferredPlus.Location = new Point(171, 18);
			this.m_radioButtonRenderingModeDeferredPlus.Margin = new Padding(3, 2, 3, 2);
			this.m_radioButtonRenderingModeDeferredPlus.Name = "m_radioButtonRenderingModeDeferredPlus";
			this.m_radioButtonRenderingModeDeferredPlus.Size = new Size(75, 17);
			this.m_radioButtonRenderingModeDeferredPlus.TabIndex = 0;
			this.m_radioButtonRenderingModeDeferredPlus.TabStop = true;
			this.m_radioButtonRenderingModeDeferredPlus.Text = "Deferred +";
			this.m_radioButtonRenderingModeDeferredPlus.UseVisualStyleBackColor = true;
			this.m_radioButtonRenderingModeDeferredPlus.CheckedChanged += new EventHandler(this.OnRenderingTechniqueChanged);
			// 
			// m_numericUpDownInsideColorMultiplier
			// 
			this.m_numericUpDownInsideColorMultiplier.DecimalPlaces = 2;
			this.m_numericUpDownInsideColorMultiplier.Increment = new decimal(new int[] { 10, 0, 0, 0 });
			this.m_numericUpDownInsideColorMultiplier.Location = new Point(168, 21);
			this.m_numericUpDownInsideColorMultiplier.Margin = new Padding(3, 2, 3, 2);
			this.m_numericUpDownInsideColorMultiplier.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.m_numericUpDownInsideColorMultiplier.Name = "m_numericUpDownInsideColorMultiplier";
			this.m_numericUpDownInsideColorMultiplier.Size = new Size(96, 20);
			this.m_numericUpDownInsideColorMultiplier.TabIndex = 5;
			this.m_numericUpDownInsideColorMultiplier.ValueChanged += new EventHandler(this.m_numericUpDownInsideColorMultiplier_ValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(1, 26);
			this.label1.Name = "label1";
			this.label1.Size = new Size(118, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Inside light color multipl.";
			// 
			// m_groupBoxUELightProp
			// 
			this.m_groupBoxUELightProp.Controls.Add(this.m_levelInversesquaredfallof);
			this.m_groupBoxUELightProp.Controls.Add(this.m_labelSunColorMultiplier);
			this.m_groupBoxUELightProp.Controls.Add(this.m_numericSunColorMultiplier);
			this.m_groupBoxUELightProp.Controls.Add(this.m_numericDistanceFadeMAD_Y);
			this.m_groupBoxUELightProp.Controls.Add(this.m_labelDistanceFadeMAD_Y);
			this.m_groupBoxUELightProp.Controls.Add(this.m_listBoxLightEntities);
			this.m_groupBoxUELightProp.Controls.Add(this.m_checkBoxInversesquaredfallof);
			this.m_groupBoxUELightProp.Controls.Add(this.m_numericDistanceFadeMAD_X);
			this.m_groupBoxUELightProp.Controls.Add(this.label1);
			this.m_groupBoxUELightProp.Controls.Add(this.m_labelDistanceFadeMAD_X);
			this.m_groupBoxUELightProp.Controls.Add(this.m_numericUpDownInsideColorMultiplier);
			this.m_groupBoxUELightProp.Controls.Add(this.m_numericMinRoughness);
			this.m_groupBoxUELightProp.Controls.Add(this.m_labelMinRoughness);
			this.m_groupBoxUELightProp.Controls.Add(this.m_numericSourceLength);
			this.m_groupBoxUELightProp.Controls.Add(this.m_labelSourceLength);
			this.m_groupBoxUELightProp.Controls.Add(this.m_numericSourceRadius);
			this.m_groupBoxUELightProp.Controls.Add(this.m_labelSourceRadius);
			this.m_groupBoxUELightProp.Controls.Add(this.m_numericFalloffExponent);
			this.m_groupBoxUELightProp.Controls.Add(this.m_labelFalloffExponent);
			this.m_groupBoxUELightProp.Location = new Point(4, 145);
			this.m_groupBoxUELightProp.Margin = new Padding(4);
			this.m_groupBoxUELightProp.Name = "m_groupBoxUELightProp";
			this.m_groupBoxUELightProp.Padding = new Padding(4);
			this.m_groupBoxUELightProp.Size = new Size(270, 616);
			this.m_groupBoxUELightProp.TabIndex = 7;
			this.m_groupBoxUELightProp.TabStop = false;
			this.m_groupBoxUELightProp.Text = "UE4 Light Properties";
			// 
			// m_levelInversesquaredfallof
			// 
			this.m_levelInversesquaredfallof.Location = new Point(9, 592);
			this.m_levelInversesquaredfallof.Name = "m_levelInversesquaredfallof";
			this.m_levelInversesquaredfallof.Size = new Size(154, 23);
			this.m_levelInversesquaredfallof.TabIndex = 17;
			this.m_levelInversesquaredfallof.Text = "Inverse squared falloff";
			// 
			// m_labelSunColorMultiplier
			// 
			this.m_labelSunColorMultiplier.AutoSize = true;
			this.m_labelSunColorMultiplier.Location = new Point(32, 68);
			this.m_labelSunColorMultiplier.Name = "m_labelSunColorMultiplier";
			this.m_labelSunColorMultiplier.Size = new Size(95, 13);
			this.m_labelSunColorMultiplier.TabIndex = 16;
			this.m_labelSunColorMultiplier.Text = "Sun color multiplier";
			// 
			// m_numericSunColorMultiplier
			// 
			this.m_numericSunColorMultiplier.DecimalPlaces = 2;
			this.m_numericSunColorMultiplier.Increment = new decimal(new int[] { 10, 0, 0, 0 });
			this.m_numericSunColorMultiplier.Location = new Point(168, 63);
			this.m_numericSunColorMultiplier.Margin = new Padding(3, 2, 3, 2);
			this.m_numericSunColorMultiplier.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.m_numericSunColorMultiplier.Name = "m_numericSunColorMultiplier";
			this.m_numericSunColorMultiplier.Size = new Size(96, 20);
			this.m_numericSunColorMultiplier.TabIndex = 15;
			this.m_numericSunColorMultiplier.ValueChanged += new EventHandler(this.m_numericSunColorMultiplier_ValueChanged);
			// 
			// m_numericDistanceFadeMAD_Y
			// 
			this.m_numericDistanceFadeMAD_Y.BackColor = Color.White;
			this.m_numericDistanceFadeMAD_Y.DecimalPlaces = 6;
			this.m_numericDistanceFadeMAD_Y.Location = new Point(168, 559);
			this.m_numericDistanceFadeMAD_Y.Margin = new Padding(4);
			this.m_numericDistanceFadeMAD_Y.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.m_numericDistanceFadeMAD_Y.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
			this.m_numericDistanceFadeMAD_Y.Name = "m_numericDistanceFadeMAD_Y";
			this.m_numericDistanceFadeMAD_Y.Size = new Size(96, 20);
			this.m_numericDistanceFadeMAD_Y.TabIndex = 14;
			this.m_numericDistanceFadeMAD_Y.ValueChanged += new EventHandler(this.m_numericDistanceFadeMAD_Y_ValueChanged);
			// 
			// m_labelDistanceFadeMAD_Y
			// 
			this.m_labelDistanceFadeMAD_Y.AutoSize = true;
			this.m_labelDistanceFadeMAD_Y.Location = new Point(11, 561);
			this.m_labelDistanceFadeMAD_Y.Margin = new Padding(4, 0, 4, 0);
			this.m_labelDistanceFadeMAD_Y.Name = "m_labelDistanceFadeMAD_Y";
			this.m_labelDistanceFadeMAD_Y.Size = new Size(113, 13);
			this.m_labelDistanceFadeMAD_Y.TabIndex = 13;
			this.m_labelDistanceFadeMAD_Y.Text = "Distance Fade MAD Y";
			// 
			// m_listBoxLightEntities
			// 
			this.m_listBoxLightEntities.FormattingEnabled = true;
			this.m_listBoxLightEntities.Location = new Point(9, 94);
			this.m_listBoxLightEntities.Margin = new Padding(4);
			this.m_listBoxLightEntities.Name = "m_listBoxLightEntities";
			this.m_listBoxLightEntities.Size = new Size(255, 303);
			this.m_listBoxLightEntities.TabIndex = 10;
			this.m_listBoxLightEntities.SelectedIndexChanged += new EventHandler(this.m_listBoxLightEntities_SelectedIndexChanged);
			// 
			// m_checkBoxInversesquaredfallof
			// 
			this.m_checkBoxInversesquaredfallof.AutoSize = true;
			this.m_checkBoxInversesquaredfallof.Location = new Point(168, 591);
			this.m_checkBoxInversesquaredfallof.Margin = new Padding(4);
			this.m_checkBoxInversesquaredfallof.Name = "m_checkBoxInversesquaredfallof";
			this.m_checkBoxInversesquaredfallof.Size = new Size(15, 14);
			this.m_checkBoxInversesquaredfallof.TabIndex = 12;
			this.m_checkBoxInversesquaredfallof.UseVisualStyleBackColor = true;
			this.m_checkBoxInversesquaredfallof.CheckedChanged += new EventHandler(this.OnCheckBoxInversesquaredfallofCheckedChanged);
			// 
			// m_numericDistanceFadeMAD_X
			// 
			this.m_numericDistanceFadeMAD_X.BackColor = Color.White;
			this.m_numericDistanceFadeMAD_X.DecimalPlaces = 6;
			this.m_numericDistanceFadeMAD_X.Location = new Point(168, 529);
			this.m_numericDistanceFadeMAD_X.Margin = new Padding(4);
			this.m_numericDistanceFadeMAD_X.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.m_numericDistanceFadeMAD_X.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
			this.m_numericDistanceFadeMAD_X.Name = "m_numericDistanceFadeMAD_X";
			this.m_numericDistanceFadeMAD_X.Size = new Size(96, 20);
			this.m_numericDistanceFadeMAD_X.TabIndex = 9;
			this.m_numericDistanceFadeMAD_X.ValueChanged += new EventHandler(this.m_numericDistanceFadeMAD_X_ValueChanged);
			// 
			// m_labelDistanceFadeMAD_X
			// 
			this.m_labelDistanceFadeMAD_X.AutoSize = true;
			this.m_labelDistanceFadeMAD_X.Location = new Point(11, 532);
			this.m_labelDistanceFadeMAD_X.Margin = new Padding(4, 0, 4, 0);
			this.m_labelDistanceFadeMAD_X.Name = "m_labelDistanceFadeMAD_X";
			this.m_labelDistanceFadeMAD_X.Size = new Size(113, 13);
			this.m_labelDistanceFadeMAD_X.TabIndex = 8;
			this.m_labelDistanceFadeMAD_X.Text = "Distance Fade MAD X";
			// 
			// m_numericMinRoughness
			// 
			this.m_numericMinRoughness.BackColor = Color.White;
			this.m_numericMinRoughness.DecimalPlaces = 2;
			this.m_numericMinRoughness.Location = new Point(168, 500);
			this.m_numericMinRoughness.Margin = new Padding(4);
			this.m_numericMinRoughness.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.m_numericMinRoughness.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
			this.m_numericMinRoughness.Name = "m_numericMinRoughness";
			this.m_numericMinRoughness.Size = new Size(96, 20);
			this.m_numericMinRoughness.TabIndex = 7;
			this.m_numericMinRoughness.ValueChanged += new EventHandler(this.m_numericMinRoughness_ValueChanged);
			// 
			// m_labelMinRoughness
			// 
			this.m_labelMinRoughness.AutoSize = true;
			this.m_labelMinRoughness.Location = new Point(56, 501);
			this.m_labelMinRoughness.Margin = new Padding(4, 0, 4, 0);
			this.m_labelMinRoughness.Name = "m_labelMinRoughness";
			this.m_labelMinRoughness.Size = new Size(81, 13);
			this.m_labelMinRoughness.TabIndex = 6;
			this.m_labelMinRoughness.Text = "Min Roughness";
			// 
			// m_numericSourceLength
			// 
			this.m_numericSourceLength.BackColor = Color.White;
			this.m_numericSourceLength.DecimalPlaces = 2;
			this.m_numericSourceLength.Location = new Point(168, 469);
			this.m_numericSourceLength.Margin = new Padding(4);
			this.m_numericSourceLength.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.m_numericSourceLength.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
			this.m_numericSourceLength.Name = "m_numericSourceLength";
			this.m_numericSourceLength.Size = new Size(96, 20);
			this.m_numericSourceLength.TabIndex = 5;
			this.m_numericSourceLength.ValueChanged += new EventHandler(this.m_numericSourceLength_ValueChanged);
			// 
			// m_labelSourceLength
			// 
			this.m_labelSourceLength.AutoSize = true;
			this.m_labelSourceLength.Location = new Point(61, 471);
			this.m_labelSourceLength.Margin = new Padding(4, 0, 4, 0);
			this.m_labelSourceLength.Name = "m_labelSourceLength";
			this.m_labelSourceLength.Size = new Size(77, 13);
			this.m_labelSourceLength.TabIndex = 4;
			this.m_labelSourceLength.Text = "Source Length";
			// 
			// m_numericSourceRadius
			// 
			this.m_numericSourceRadius.BackColor = Color.White;
			this.m_numericSourceRadius.DecimalPlaces = 2;
			this.m_numericSourceRadius.Location = new Point(168, 439);
			this.m_numericSourceRadius.Margin = new Padding(4);
			this.m_numericSourceRadius.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
			this.m_numericSourceRadius.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
			this.m_numericSourceRadius.Name = "m_numericSourceRadius";
			this.m_numericSourceRadius.Size = new Size(96, 20);
			this.m_numericSourceRadius.TabIndex = 3;
			this.m_numericSourceRadius.ValueChanged += new EventHandler(this.m_numericSourceRadius_ValueChanged);
			// 
			// m_labelSourceRadius
			// 
			this.m_labelSourceRadius.AutoSize = true;
			this.m_labelSourceRadius.Location = new Point(61, 442);
			this.m_labelSourceRadius.Margin = new Padding(4, 0, 4, 0);
			this.m_labelSourceRadius.Name = "m_labelSourceRadius";
			this.m_labelSourceRadius.Size = new Size(77, 13);
			this.m_labelSourceRadius.TabIndex = 2;
			this.m_labelSourceRadius.Text = "Source Radius";
			// 
			// m_numericFalloffExponent
			// 
			this.m_numericFalloffExponent.BackColor = Color.White;
			this.m_numericFalloffExponent.DecimalPlaces = 2;
			this.m_numericFalloffExponent.Location = new Point(168, 410);
			this.m_numericFalloffExponent.Margin = new Padding(4);
			this.m_numericFalloffExponent.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.m_numericFalloffExponent.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
			this.m_numericFalloffExponent.Name = "m_numericFalloffExponent";
			this.m_numericFalloffExponent.Size = new Size(96, 20);
			this.m_numericFalloffExponent.TabIndex = 1;
			this.m_numericFalloffExponent.ValueChanged += new EventHandler(this.m_numericFalloffExponent_ValueChanged);
			// 
			// m_labelFalloffExponent
			// 
			this.m_labelFalloffExponent.AutoSize = true;
			this.m_labelFalloffExponent.Location = new Point(53, 411);
			this.m_labelFalloffExponent.Margin = new Padding(4, 0, 4, 0);
			this.m_labelFalloffExponent.Name = "m_labelFalloffExponent";
			this.m_labelFalloffExponent.Size = new Size(83, 13);
			this.m_labelFalloffExponent.TabIndex = 0;
			this.m_labelFalloffExponent.Text = "Falloff Exponent";
			// 
			// m_groupBoxEnvironment
			// 
			this.m_groupBoxEnvironment.Controls.Add(this.m_labelPhysicalSkyCorrection);
			this.m_groupBoxEnvironment.Controls.Add(this.m_labelEnvironmentMultiplier);
			this.m_groupBoxEnvironment.Controls.Add(this.m_numericPhysicalSkyCorrection);
			this.m_groupBoxEnvironment.Controls.Add(this.m_numericEnvironmentMultiplier);
			this.m_groupBoxEnvironment.Location = new Point(4, 57);
			this.m_groupBoxEnvironment.Margin = new Padding(3, 2, 3, 2);
			this.m_groupBoxEnvironment.Name = "m_groupBoxEnvironment";
			this.m_groupBoxEnvironment.Padding = new Padding(3, 2, 3, 2);
			this.m_groupBoxEnvironment.Size = new Size(270, 81);
			this.m_groupBoxEnvironment.TabIndex = 8;
			this.m_groupBoxEnvironment.TabStop = false;
			this.m_groupBoxEnvironment.Text = "Environemt";
			// 
			// m_labelPhysicalSkyCorrection
			// 
			this.m_labelPhysicalSkyCorrection.AutoSize = true;
			this.m_labelPhysicalSkyCorrection.Location = new Point(5, 50);
			this.m_labelPhysicalSkyCorrection.Name = "m_labelPhysicalSkyCorrection";
			this.m_labelPhysicalSkyCorrection.Size = new Size(118, 13);
			this.m_labelPhysicalSkyCorrection.TabIndex = 1;
			this.m_labelPhysicalSkyCorrection.Text = "Physical Sky Correction";
			// 
			// m_labelEnvironmentMultiplier
			// 
			this.m_labelEnvironmentMultiplier.AutoSize = true;
			this.m_labelEnvironmentMultiplier.Location = new Point(99, 23);
			this.m_labelEnvironmentMultiplier.Name = "m_labelEnvironmentMultiplier";
			this.m_labelEnvironmentMultiplier.Size = new Size(48, 13);
			this.m_labelEnvironmentMultiplier.TabIndex = 1;
			this.m_labelEnvironmentMultiplier.Text = "Multiplier";
			// 
			// m_numericPhysicalSkyCorrection
			// 
			this.m_numericPhysicalSkyCorrection.DecimalPlaces = 3;
			this.m_numericPhysicalSkyCorrection.Location = new Point(168, 49);
			this.m_numericPhysicalSkyCorrection.Margin = new Padding(3, 2, 3, 2);
			this.m_numericPhysicalSkyCorrection.Name = "m_numericPhysicalSkyCorrection";
			this.m_numericPhysicalSkyCorrection.Size = new Size(96, 20);
			this.m_numericPhysicalSkyCorrection.TabIndex = 0;
			this.m_numericPhysicalSkyCorrection.ValueChanged += new EventHandler(this.OnPhysicalSkyCorrectionChanged);
			// 
			// m_numericEnvironmentMultiplier
			// 
			this.m_numericEnvironmentMultiplier.DecimalPlaces = 3;
			this.m_numericEnvironmentMultiplier.Location = new Point(168, 21);
			this.m_numericEnvironmentMultiplier.Margin = new Padding(3, 2, 3, 2);
			this.m_numericEnvironmentMultiplier.Name = "m_numericEnvironmentMultiplier";
			this.m_numericEnvironmentMultiplier.Size = new Size(96, 20);
			this.m_numericEnvironmentMultiplier.TabIndex = 0;
			this.m_numericEnvironmentMultiplier.ValueChanged += new EventHandler(this.OnEnvironmentMultiplierChanged);
			// 
			// m_groupBoxParallax
			// 
			this.m_groupBoxParallax.Controls.Add(this.m_numericParallaxFactorMultiplier);
			this.m_groupBoxParallax.Controls.Add(this.m_labelParallaxFactorMultiplier);
			this.m_groupBoxParallax.Controls.Add(this.m_numericParallaxMaxSamples);
			this.m_groupBoxParallax.Controls.Add(this.m_labelParallaxMaxSamples);
			this.m_groupBoxParallax.Controls.Add(this.m_numericParallaxMinSamples);
			this.m_groupBoxParallax.Controls.Add(this.m_labelParallaxMinSamples);
			this.m_groupBoxParallax.Controls.Add(this.m_numericLODThreshold);
			this.m_groupBoxParallax.Controls.Add(this.m_labelLODThreshold);
			this.m_groupBoxParallax.Location = new Point(4, 768);
			this.m_groupBoxParallax.Name = "m_groupBoxParallax";
			this.m_groupBoxParallax.Size = new Size(270, 152);
			this.m_groupBoxParallax.TabIndex = 9;
			this.m_groupBoxParallax.TabStop = false;
			this.m_groupBoxParallax.Text = "Parallax";
			// 
			// m_numericParallaxMaxSamples
			// 
			this.m_numericParallaxMaxSamples.BackColor = Color.White;
			this.m_numericParallaxMaxSamples.Location = new Point(167, 76);
			this.m_numericParallaxMaxSamples.Margin = new Padding(4);
			this.m_numericParallaxMaxSamples.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
			this.m_numericParallaxMaxSamples.Name = "m_numericParallaxMaxSamples";
			this.m_numericParallaxMaxSamples.Size = new Size(96, 20);
			this.m_numericParallaxMaxSamples.TabIndex = 23;
			this.m_numericParallaxMaxSamples.ValueChanged += new EventHandler(this.OnMaxParallaxSamplesChanged);
			// 
			// m_labelParallaxMaxSamples
			// 
			this.m_labelParallaxMaxSamples.AutoSize = true;
			this.m_labelParallaxMaxSamples.Location = new Point(63, 79);
			this.m_labelParallaxMaxSamples.Margin = new Padding(4, 0, 4, 0);
			this.m_labelParallaxMaxSamples.Name = "m_labelParallaxMaxSamples";
			this.m_labelParallaxMaxSamples.Size = new Size(70, 13);
			this.m_labelParallaxMaxSamples.TabIndex = 22;
			this.m_labelParallaxMaxSamples.Text = "Max Samples";
			// 
			// m_numericParallaxMinSamples
			// 
			this.m_numericParallaxMinSamples.BackColor = Color.White;
			this.m_numericParallaxMinSamples.Location = new Point(168, 48);
			this.m_numericParallaxMinSamples.Margin = new Padding(4);
			this.m_numericParallaxMinSamples.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
			this.m_numericParallaxMinSamples.Name = "m_numericParallaxMinSamples";
			this.m_numericParallaxMinSamples.Size = new Size(96, 20);
			this.m_numericParallaxMinSamples.TabIndex = 21;
			this.m_numericParallaxMinSamples.ValueChanged += new EventHandler(this.OnMinParallaxSamplesChanged);
			// 
			// m_labelParallaxMinSamples
			// 
			this.m_labelParallaxMinSamples.AutoSize = true;
			this.m_labelParallaxMinSamples.Location = new Point(64, 51);
			this.m_labelParallaxMinSamples.Margin = new Padding(4, 0, 4, 0);
			this.m_labelParallaxMinSamples.Name = "m_labelParallaxMinSamples";
			this.m_labelParallaxMinSamples.Size = new Size(67, 13);
			this.m_labelParallaxMinSamples.TabIndex = 20;
			this.m_labelParallaxMinSamples.Text = "Min Samples";
			// 
			// m_numericLODThreshold
			// 
			this.m_numericLODThreshold.BackColor = Color.White;
			this.m_numericLODThreshold.Location = new Point(168, 20);
			this.m_numericLODThreshold.Margin = new Padding(4);
			this.m_numericLODThreshold.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this.m_numericLODThreshold.Name = "m_numericLODThreshold";
			this.m_numericLODThreshold.Size = new Size(96, 20);
			this.m_numericLODThreshold.TabIndex = 19;
			this.m_numericLODThreshold.ValueChanged += new EventHandler(this.OnLODThresholdChanged);
			// 
			// m_labelLODThreshold
			// 
			this.m_labelLODThreshold.AutoSize = true;
			this.m_labelLODThreshold.Location = new Point(57, 24);
			this.m_labelLODThreshold.Margin = new Padding(4, 0, 4, 0);
			this.m_labelLODThreshold.Name = "m_labelLODThreshold";
			this.m_labelLODThreshold.Size = new Size(75, 13);
			this.m_labelLODThreshold.TabIndex = 18;
			this.m_labelLODThreshold.Text = "LOD threshold";
			// 
			// m_numericParallaxFactorMultiplier
			// 
			this.m_numericParallaxFactorMultiplier.BackColor = Color.White;
			this.m_numericParallaxFactorMultiplier.DecimalPlaces = 2;
			this.m_numericParallaxFactorMultiplier.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
			this.m_numericParallaxFactorMultiplier.Location = new Point(167, 104);
			this.m_numericParallaxFactorMultiplier.Margin = new Padding(4);
			this.m_numericParallaxFactorMultiplier.Maximum = new decimal(new int[] { 1, 0, 0, 65536 });
			this.m_numericParallaxFactorMultiplier.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
			this.m_numericParallaxFactorMultiplier.Name = "m_numericParallaxFactorMultiplier";
			this.m_numericParallaxFactorMultiplier.Size = new Size(96, 20);
			this.m_numericParallaxFactorMultiplier.TabIndex = 25;
			this.m_numericParallaxFactorMultiplier.Value = new decimal(new int[] { 2, 0, 0, 131072 });
			this.m_numericParallaxFactorMultiplier.ValueChanged += new EventHandler(this.OnParallaxFactorMultiplierChanged);
			// 
			// m_labelParallaxFactorMultiplier
			// 
			this.m_labelParallaxFactorMultiplier.AutoSize = true;
			this.m_labelParallaxFactorMultiplier.Location = new Point(17, 107);
			this.m_labelParallaxFactorMultiplier.Margin = new Padding(4, 0, 4, 0);
			this.m_labelParallaxFactorMultiplier.Name = "m_labelParallaxFactorMultiplier";
			this.m_labelParallaxFactorMultiplier.Size = new Size(117, 13);
			this.m_labelParallaxFactorMultiplier.TabIndex = 24;
			this.m_labelParallaxFactorMultiplier.Text = "Parallax factor multiplier";
			// 
			// LightingSettingsControl
			// 
			this.Controls.Add(this.m_groupBoxParallax);
			this.Controls.Add(this.m_groupBoxEnvironment);
			this.Controls.Add(this.m_groupBoxUELightProp);
			this.Controls.Add(this.groupBox1);
			this.Margin = new Padding(3, 2, 3, 2);
			this.Name = "LightingSettingsControl";
			this.Size = new Size(277, 923);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((ISupportInitialize)this.m_numericUpDownInsideColorMultiplier).EndInit();
			this.m_groupBoxUELightProp.ResumeLayout(false);
			this.m_groupBoxUELightProp.PerformLayout();
			((ISupportInitialize)this.m_numericSunColorMultiplier).EndInit();
			((ISupportInitialize)this.m_numericDistanceFadeMAD_Y).EndInit();
			((ISupportInitialize)this.m_numericDistanceFadeMAD_X).EndInit();
			((ISupportInitialize)this.m_numericMinRoughness).EndInit();
			((ISupportInitialize)this.m_numericSourceLength).EndInit();
			((ISupportInitialize)this.m_numericSourceRadius).EndInit();
			((ISupportInitialize)this.m_numericFalloffExponent).EndInit();
			this.m_groupBoxEnvironment.ResumeLayout(false);
			this.m_groupBoxEnvironment.PerformLayout();
			((ISupportInitialize)this.m_numericPhysicalSkyCorrection).EndInit();
			((ISupportInitialize)this.m_numericEnvironmentMultiplier).EndInit();
			this.m_groupBoxParallax.ResumeLayout(false);
			this.m_groupBoxParallax.PerformLayout();
			((ISupportInitialize)this.m_numericParallaxMaxSamples).EndInit();
			((ISupportInitialize)this.m_numericParallaxMinSamples).EndInit();
			((ISupportInitialize)this.m_numericLODThreshold).EndInit();
			((ISupportInitialize)this.m_numericParallaxFactorMultiplier).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The ListBox displays items through ToString, so each entry shows Name while keeping the
		/// entity for the edit handlers.
		/// </summary>
		private class LightEntityItem
		{
			public string Name { get; set; }
			public SceneEntity SceneEntity { get; set; }

			public override string ToString()
			{
				return Name;
			}
		}
	}
}

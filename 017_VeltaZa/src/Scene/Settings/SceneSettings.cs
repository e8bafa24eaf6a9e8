/*
 * Holds the scene-wide rendering settings of one SceneGraph. The tracked properties report through
 * the scene graph's NotifyChange with a property-specific ChangeKind and the old and new values.
 * They report only when the assigned value differs from the stored one, so assigning the same
 * value again sends nothing. The Draw flags and SanitaryTransparensy are plain auto-properties and
 * notify no one.
 */
namespace VeltaZa.Scene.Settings
{
	public class SceneSettings
	{
		/// <summary>
		/// Receives every change notification; it is set by the constructor and never replaced.
		/// </summary>
		private readonly SceneGraph m_sceneGraph;

		private VisualisationQuality m_visualisationQuality;

		public VisualisationQuality VisualisationQuality
		{
			get
			{
				return m_visualisationQuality;
			}
			set
			{
				if (m_visualisationQuality != value)
				{
					var oldVisualisationQuality = m_visualisationQuality;
					// The field is updated before NotifyChange, so listeners that read the
					// settings during the notification see the new value; every tracked setter
					// uses this order.
					m_visualisationQuality = value;
					m_sceneGraph.NotifyChange(new UpdateManagment.Change(m_sceneGraph, this, UpdateManagment.ChangeKind.SceneGraph_Settings_ImageQuality, oldVisualisationQuality, m_visualisationQuality));
				}
			}
		}

		private GalmeRel.Float4 m_globalAmbient;

		public GalmeRel.Float4 GlobalAmbient
		{
			get
			{
				return m_globalAmbient;
			}
			set
			{
				if (m_globalAmbient != value)
				{
					var oldGlobalAmbient = m_globalAmbient;
					m_globalAmbient = value;
					m_sceneGraph.NotifyChange(new UpdateManagment.Change(m_sceneGraph, this, UpdateManagment.ChangeKind.SceneGraph_Settings_GlobalAmbient, oldGlobalAmbient, m_globalAmbient));
				}
			}
		}

		private GalmeRel.Float4 m_clearColor;

		public GalmeRel.Float4 ClearColor
		{
			get
			{
				return m_clearColor;
			}
			set
			{
				if (m_clearColor != value)
				{
					var oldClearColor = m_clearColor;
					m_clearColor = value;
					m_sceneGraph.NotifyChange(new UpdateManagment.Change(m_sceneGraph, this, UpdateManagment.ChangeKind.SceneGraph_Settings_ClearColor, oldClearColor, m_clearColor));
				}
			}
		}

		private Reflection m_reflection;

		public Reflection Reflection
		{
			get { return m_reflection; }
			set
			{
				if (m_reflection != value)
				{
					var oldReflection = m_reflection;
					m_reflection = value;
					m_sceneGraph.NotifyChange(new UpdateManagment.Change(m_sceneGraph, this, UpdateManagment.ChangeKind.SceneGraph_Settings_Reflection, oldReflection, m_reflection));
				}
			}
		}

		private bool m_shadow;

		public bool Shadows
		{
			get { return m_shadow; }
			set
			{
				if (m_shadow != value)
				{
					var oldShadows = m_shadow;
					m_shadow = value;
					// Example: setting Shadows from false to true sends a Change with OldValue
					// false and NewValue true; setting true again sends nothing.
					m_sceneGraph.NotifyChange(new UpdateManagment.Change(m_sceneGraph, this, UpdateManagment.ChangeKind.SceneGraph_Settings_Shadows, oldShadows, m_shadow));
				}
			}
		}

		private float m_shadowsDensity;

		public float ShadowsDensity
		{
			get { return m_shadowsDensity; }
			set
			{
				if (m_shadowsDensity != value)
				{
					var oldShadowsDensity = m_shadowsDensity;
					m_shadowsDensity = value;
					m_sceneGraph.NotifyChange(new UpdateManagment.Change(m_sceneGraph, this, UpdateManagment.ChangeKind.SceneGraph_Settings_ShadowsDensity, oldShadowsDensity, m_shadowsDensity));
				}
			}
		}

		public bool DrawNormals { get; set; }

		public bool DrawPoints { get; set; }

		public bool DrawWireframe { get; set; }

		public bool DrawColor { get; set; }

		public bool DrawTransparentSanitary { get; set; }

		public float SanitaryTransparensy { get; set; }
			
		public bool DrawGrayConstructionFace { get; set; }

		/// <summary>
		/// Defaults are assigned without notifications: DrawColor starts true and
		/// SanitaryTransparensy starts at 0.1, while the tracked fields keep their type defaults.
		/// </summary>
		public SceneSettings(SceneGraph sceneGraph)
		{
			m_sceneGraph = sceneGraph;
			DrawColor = true;
			SanitaryTransparensy = 0.1f;
		}

	}
}

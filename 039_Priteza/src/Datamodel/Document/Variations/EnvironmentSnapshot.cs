/*
 * Captures a deep-cloned copy of a document's lighting state (the current lighting mode, the list
 * of lighting modes, the sun and the lights) and reads and writes that copy through custom
 * serialization. The cloning constructor passes the caller's map to every DeepClone call. It then
 * records which original light became which clone, so that the document's light containers can be
 * copied against the cloned lights. The deserializing constructor starts from two default lighting
 * modes and replaces them with whatever entries the stream contains.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Architect.Lights.LightContainers;

namespace Priteza.Datamodel.Document.Variations
{
	[Serializable]
	public sealed class EnvironmentSnapshot : System.Runtime.Serialization.ISerializable
	{
		#region Constructors

		/// <summary>
		/// Throws ArgumentNullException for a null document; the map itself is not checked and is
		/// handed unchanged to each DeepClone call.
		/// </summary>
		public EnvironmentSnapshot(Document document, IDictionary<DeepCloneable, DeepCloneable> map)
		{
			if (document == null)
				throw new ArgumentNullException("document");			

			// The current mode is cloned on its own, before the list of modes is cloned.
			this.CurrentLightingMode = (LightingMode)document.CurrentLightingMode.DeepClone(map);
			
			foreach (LightingMode mode in document.LightingModes)
			{
				m_lightingModes.Add((LightingMode)mode.DeepClone(map));
			}

			this.Sun = (Sun)document.Sun.DeepClone(map);
			this.Lights = new LightCollection();

			//store cloned light to update further light containers
			Dictionary<Light, Light> clonnedLights = new Dictionary<Light, Light>();
			foreach (Light light in document.Lights)
			{
				//force to detach a light, since it may be already added to a light container
				SelectionChangeUpdator.Blocked = true;
				Document lightDocument = light.Document;
				light.SetParent(null);

				Light newLight = (Light)light.DeepClone(map); 
				Lights.AddSilent(newLight);
				
				// for performance reasons we store NEW clonned light here and check further if clone exists
				if (!clonnedLights.ContainsKey(light))
				{
					clonnedLights.Add(light, newLight);
				}
				light.SetParent(lightDocument);
				SelectionChangeUpdator.Blocked = false;
			}

			//need to set new inner lights to copy of light containers
			SetLightContainers(document.LightContainers, clonnedLights);
		}

		#endregion

		#region Methods

		/// <summary>
		/// For each container, gathers the clones of those of its lights found in the map and skips
		/// lights missing from it. GetCopy is called only when more than one clone is found.
		/// Example: a container holding lights A, B and C, where only A and B were cloned, yields
		/// [A', B'] and is copied; one holding only A yields one clone and is left alone.
		/// </summary>
		public static void SetLightContainers(List<LightContainer> lightContainers, Dictionary<Light, Light> lights)
		{
			foreach (LightContainer lightContainer in lightContainers)
			{
				List<Light> newLights = new List<Light>();
				foreach (Light light in lightContainer.GetLights())
				{
					if (lights.ContainsKey(light))
					{
						newLights.Add(lights[light]);
					}
				}
								
				if (newLights.Count > 1)
				{
					lightContainer.GetCopy(newLights);
				}
			}
		} 

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets lighting mode.
		/// </summary>
		public LightingMode CurrentLightingMode
		{
			get
			{
				return m_currentLightingMode;
			}

			set
			{
				m_currentLightingMode = value;
			}
		}

		/// <summary>
		/// Replaces the list with two new modes, Nightlight then Daylight, and makes index 0
		/// (Nightlight) current. It is called only by the deserializing constructor, as the
		/// starting state before stored entries are applied.
		/// </summary>
		private void CreateDefaultLightingModes()
		{
			m_lightingModes = new LightingModeList()
			{
				new LightingMode(LightingModeTypes.Nightlight),
				new LightingMode(LightingModeTypes.Daylight),
			};

			CurrentLightingMode = LightingModes[0];
		}

		/// <summary>
		/// Gets lighting modes.
		/// </summary>
		public List<LightingMode> LightingModes
		{
			get
			{
				return m_lightingModes;
			}
		}

		/// <summary>
		/// Gets Sun object.
		/// </summary>
		public Sun Sun
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets Light object.
		/// </summary>
		public LightCollection Lights
		{
			get;
			private set;
		}

		#endregion

		#region Fields

		/// <summary>
		/// Stores current Lighting Mode.
		/// </summary>
		private LightingMode m_currentLightingMode;

		/// <summary>
		/// Starts as an empty list so that the cloning constructor can add to it directly.
		/// </summary>
		private List<LightingMode> m_lightingModes = new List<LightingMode>();

		#endregion

		#region ISerializable Members


		/// <summary>
		/// Entries are applied in order over the defaults: "LightingMode" replaces the current mode
		/// first, then "Sky" is copied onto each default mode and onto the current mode. If
		/// "m_lightingModes" is present, it replaces the whole list afterwards, so a sky set on the
		/// defaults is lost while the current mode keeps its own. "Sun" and "Lights" are read
		/// without an existence check and must be present.
		/// </summary>
		private EnvironmentSnapshot(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationInfoEx infoEx = new SerializationInfoEx(info);

			this.CreateDefaultLightingModes();
			
			//to keep compatibility
			if (infoEx.ContainsEntry("LightingMode"))
			{
				CurrentLightingMode = infoEx.GetValue<LightingMode>("LightingMode");
			}
			if (infoEx.ContainsEntry("Sky"))
			{
				foreach (LightingMode lightingMode in LightingModes)
				{
					lightingMode.Sky = infoEx.GetValue<Sky>("Sky", Sky.None);
				}
				CurrentLightingMode.Sky = infoEx.GetValue<Sky>("Sky", Sky.None);
			}
			if (infoEx.ContainsEntry("m_lightingModes"))
			{
				m_lightingModes = infoEx.GetValue<List<LightingMode>>("m_lightingModes", new List<LightingMode>());
			}

			this.Sun = (Sun)info.GetValue("Sun", typeof(Sun));
            this.Lights = (LightCollection)info.GetValue("Lights", typeof(LightCollection));
		}

		/// <summary>
		/// Writes four entries whose keys match those read by the deserializing constructor; "Sky"
		/// is only ever read, never written.
		/// </summary>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("LightingMode", this.CurrentLightingMode);
			info.AddValue("m_lightingModes", m_lightingModes);
			info.AddValue("Sun", this.Sun);
			info.AddValue("Lights", this.Lights);
		}

		#endregion
	}
}

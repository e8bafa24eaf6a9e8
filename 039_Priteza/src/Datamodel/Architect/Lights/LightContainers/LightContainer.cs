/*
 * An abstract group of at least two lights that keeps each light's Container back-reference
 * pointing at the group. SetLights, which the constructor also uses, detaches the old lights,
 * checks the new list, copies it and attaches each light. AddLight and InsertLight attach one
 * light and then call a subclass hook, and RemoveLight detaches one. Subclasses supply the ground
 * geometry, data copies and cloning. Serialization stores only the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Lights.LightContainers
{
	[Serializable]
	public abstract class LightContainer : ISerializable
	{
		private List<Light> m_lights;

		public abstract bool HaveLightsSameSpace();
		public abstract Shape GetShapeOnGround();

		// copies data without lights
		public abstract LightContainerData CopyData();

		// copies data without lights
		public abstract RoomObjectLightContainerData CopyData(RoomObject roomObject);

		public abstract LightContainer GetCopy(List<Light> newLights);

		protected LightContainer(List<Light> lights)
		{
			SetLights(lights);
		}

		protected List<Light> Lights
		{
			get
			{
				return m_lights;
			}
		}

		public int LightsCount
		{
			get
			{
				return m_lights.Count;
			}
		}

		/// <summary>
		/// Returns a new list, so callers cannot change the internal list, though the Light objects
		/// themselves are shared.
		/// </summary>
		public List<Light> GetLights()
		{
			List<Light> lights = new List<Light>();
			foreach(Light light in m_lights)
				{
				lights.Add(light);
				}
				return lights;
		}

		/// <summary>
		/// Throws IndexOutOfRangeException when the light is not in this container. The two-light
		/// minimum that SetLights enforces is not checked here.
		/// </summary>
		public void RemoveLight(Light light)
		{
			if (m_lights.IndexOf(light) < 0)
				throw new System.IndexOutOfRangeException();

			light.Container = null;
			m_lights.Remove(light);
		}

		public void SetLights(List<Light> lights)
		{
			// Clears the back-references of the current lights before the list is replaced. On the
			// first call from the constructor, m_lights is still null.
			if (m_lights != null && m_lights.Count != 0)
			{
				foreach (Light light in m_lights)
				{
					light.Container = null;
				}
			}

			if (lights == null)
				throw new System.ArgumentNullException("lights");

			if (lights.Count < 2)
				throw new System.ArgumentException("min count of lights is 2");

			// Copying the list means later changes to the caller's list do not affect the
			// container.
			m_lights = new List<Light>(lights);

			foreach (Light light in lights)
			{
				light.Container = this;
			}
		}

		public void InsertLight(Light light)
		{
			light.Container = this;
			// New lights go to the front of the list. AddLight appends them at the end instead.
			m_lights.Insert(0, light);
			OnInsertLight(light);
		}

		public void AddLight(Light light)
		{
			light.Container = this;
			m_lights.Add(light);
			OnAddLight(light);
		}

		protected virtual void OnInsertLight(Light light)
		{
		}
		protected virtual void OnAddLight(Light light)
		{
		}

		/// <summary>
		/// Copies the first light. RoomObjectLight copies throw NotImplementedException. With an
		/// empty list, indexing Lights[0] throws.
		/// </summary>
		protected Light CopyLight()
		{
			if (this.Lights.Count > 0 && this.Lights[0] is RoomObjectLight)
				throw new System.NotImplementedException();

			return this.Lights[0].Copy();
		}

		#region ISerializable
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_lights", m_lights);
		}

		/// <summary>
		/// The key must match the one GetObjectData writes. Only the list is restored here.
		/// </summary>
		protected LightContainer(SerializationInfo info, StreamingContext context)
		{
			m_lights = (List<Light>)info.GetValue("m_lights", typeof(List<Light>));
		}
		#endregion
	}
}

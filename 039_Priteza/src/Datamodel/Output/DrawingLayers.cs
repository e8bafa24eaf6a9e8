using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Output
{
	/// <summary>
	/// The set of drawing layers switched on in one view (level, room floor, ceiling, faces,
	/// tiles) or on one plan page element, with the settings of the parallel projection drawn
	/// under the plan.
	/// </summary>
	[Serializable]
	public class DrawingLayers
	{
		private HashSet<DrawingLayersTypes> m_types;

		[NonSerialized]
		private Action m_parallelProjectionSettingsChanged;

		public DrawingLayers(HashSet<DrawingLayersTypes> types)
		{
			m_types = types ?? new HashSet<DrawingLayersTypes>();
			DrawSaniObjects = true;
		}

		/// <summary>
		/// A new set with no layer switched on; every call gives its own instance, so switching
		/// a layer on one of them does not change the others.
		/// </summary>
		public static DrawingLayers Empty
		{
			get { return new DrawingLayers(new HashSet<DrawingLayersTypes>()); }
		}

		/// <summary>
		/// The layers switched on. Assigning null leaves an empty set.
		/// </summary>
		public HashSet<DrawingLayersTypes> Types
		{
			get { return m_types; }
			set { m_types = value ?? new HashSet<DrawingLayersTypes>(); }
		}

		/// <summary>
		/// Whether sanitary objects are drawn at all; their outline, texture and index layers
		/// refine what is drawn of them.
		/// </summary>
		public bool DrawSaniObjects { get; set; }

		/// <summary>
		/// Whether the electrical plan (electric symbols and their texts) is shown.
		/// </summary>
		public bool EnabledElectricalPlan { get; set; }

		/// <summary>
		/// Settings of the parallel projection (3D picture) drawn under the plan; null until the
		/// user first opens them.
		/// </summary>
		public View3DProperties View3DProperties { get; set; }

		/// <summary>
		/// Called when the parallel projection has to be drawn anew (settings changed or room
		/// elements hidden or shown). Not serialized.
		/// </summary>
		public Action ParallelProjectionSettingsChanged
		{
			get { return m_parallelProjectionSettingsChanged; }
			set { m_parallelProjectionSettingsChanged = value; }
		}

		public void PerformParallelProjectionSettingsChanged()
		{
			ParallelProjectionSettingsChanged?.Invoke();
		}

		public bool IsEnabled(DrawingLayersTypes type)
		{
			return m_types.Contains(type);
		}

		public void SetActive(DrawingLayersTypes type, bool active)
		{
			if (active)
			{
				m_types.Add(type);
			}
			else
			{
				m_types.Remove(type);
			}
		}

		/// <summary>
		/// True when no layer (other than None) is in the given set.
		/// </summary>
		public static bool AreEmptyTypes(HashSet<DrawingLayersTypes> types)
		{
			return types == null || types.All(type => type == DrawingLayersTypes.None);
		}

		/// <summary>
		/// Whether room objects of this type are drawn: accessories and decorations have their own
		/// layers (RoomAccessories, RoomDecorations, as the layer menu offers them), every other
		/// category (furniture too) and an object without type is always drawn. The view mode (or
		/// the layer of the caller's drawing pass) does not change the answer, the set already
		/// belongs to one view.
		/// </summary>
		public bool IsVisibleRoomObjectType(SanitaryObjectType objectType, int viewMode = 0)
		{
			SanitaryCategory category = objectType?.SubCategory?.Category;
			if (category == null)
			{
				return true;
			}
			switch (category.Type)
			{
				case SanitaryCategoryTypes.Accessory:
					return IsEnabled(DrawingLayersTypes.Accessories);
				case SanitaryCategoryTypes.Decoration:
					return IsEnabled(DrawingLayersTypes.Decorations);
				default:
					return true;
			}
		}

		public bool IsVisibleRoomObjectType(SanitaryObjectType objectType, DrawingLayersTypes drawingLayer)
		{
			return IsVisibleRoomObjectType(objectType);
		}

		/// <summary>
		/// A copy with its own layer set and its own projection settings; the change handler is
		/// not copied.
		/// </summary>
		public DrawingLayers Clone()
		{
			return new DrawingLayers(new HashSet<DrawingLayersTypes>(m_types))
			{
				DrawSaniObjects = DrawSaniObjects,
				EnabledElectricalPlan = EnabledElectricalPlan,
				View3DProperties = View3DProperties?.Clone()
			};
		}
	}
}

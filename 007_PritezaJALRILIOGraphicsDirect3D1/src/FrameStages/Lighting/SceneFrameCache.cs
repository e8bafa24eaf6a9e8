/*
 * Holds scene bounds and drawing data, where null means not yet set, as the Has methods report.
 * Clear resets both to null and sets NeedRecalculateGIVoxels back to its initial true.
 */
using System.Collections.Generic;
using Priteza.JALRILIO.Portals;
using Priteza.JALRILIO.Scene;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting {
	public class SceneFrameCache : ISceneCache {
		public bool NeedRecalculateGIVoxels { get; set; } = true;

		public class DrawingEntitiesData {
			public                       List<DrawingEntity>          DrawingEntities  { get; set; }
			public                       PlaneReflectionSetsCollection PlaneMirrorSets  { get; set; }

			/// <summary>
			/// Linear search that returns the first entity with an exactly equal name, or null.
			/// DrawingEntities must be set.
			/// </summary>
			public DrawingEntity GetDrawingEntityByName(string name)
			{
				foreach (var drawingEntity in DrawingEntities)
				{
					if (drawingEntity.Name == name)
						return drawingEntity;
				}

				return null;
			}
		}

		public SceneEntitiesBounds   SceneBounds { get; set; }
		public DrawingEntitiesData   DrawingData { get; set; }

		public void Clear()
		{
			SceneBounds           = null;
			DrawingData           = null;
			NeedRecalculateGIVoxels = true;
		}

		public bool HasSceneBounds()
		{
			return SceneBounds != null;
		}

		public bool HasDrawingData()
		{
			return DrawingData != null;
		}
	}
}

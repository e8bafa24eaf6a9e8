/*
 * Orders drawing entities by building an integer key for each side of a comparison. Pairs that are
 * opaque or mixed sort near to far by squared distance to their bounding-box centers. Pairs of
 * non-opaque entities sort far to near, using camera-facing box planes to find which box lies in
 * front. The constructor precomputes boxes, distances and planes once, so ordering reflects the
 * camera position at that time. GetPipelineRange builds a separate key from the diffuse map and
 * opacity.
 */
using System;
using System.Collections.Generic;
using Priteza.JALRILIO.Scene;
using GalmeRel;
using MathF = GalmeRel.MathF;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting {
	public class DrawingEntityRanger : IComparer<Tuple<ShaderFeatures, DrawingEntity>> {
		private readonly Dictionary<DrawingEntity, PlanesToCameraData> m_distanceCache;

		private sealed class PlanesToCameraData {
			public BoundingBoxN<Float3> BoundingBox;
			public  float                DistanceSqrToBoundingBoxCeneter;
			public  Plane[]              FacedToCameraPlanes;
		}

		public DrawingEntityRanger(IEnumerable<DrawingEntity> drawingEntities, BaseCamera camera, BoundingBoxN<Float3>[] entitiesBB)
		{
			m_distanceCache = GenerateBBPlanesDistanceToCamera(drawingEntities, camera, entitiesBB);
		}

		/// <summary>
		/// Returns left key minus right key, so the smaller key sorts first. Entities without a
		/// cache entry compare as equal.
		/// </summary>
		public int Compare(Tuple<ShaderFeatures, DrawingEntity> tleft,  Tuple<ShaderFeatures, DrawingEntity> tright)
		{
			var dentityLeft = tleft.Item2;
			var dentityRight = tright.Item2;

			if (dentityLeft == dentityRight)
				return 0;

			if (!m_distanceCache.ContainsKey(dentityLeft) || !m_distanceCache.ContainsKey(dentityRight))
				return 0;
			
			int left  = 0;
			int right = 0;
			
			var distLeft  = m_distanceCache[dentityLeft];
			var distRight = m_distanceCache[dentityRight];

			//Render transparent meshes from far to near
			if (!dentityLeft.IsOpaque && !dentityRight.IsOpaque && (left & 0xFFFF0000) == (right & 0xFFFF0000))
			{
				// For each camera-facing plane of the left box, count the right-box corners on the
				// camera side up to the first one that is not. If all 8 are on that side, the
				// right box lies wholly in front of that face and the scan stops.
				var floatCorners_Left = distLeft.BoundingBox.GetCorners();
				var floatCorners_Right = distRight.BoundingBox.GetCorners();

				var facedToCameraPlanesCount  = distLeft.FacedToCameraPlanes.Length;
				var distancedFromCameraPlanes = 0;

				int planeOutComplexity = 0;
				for (int j = 0; j < facedToCameraPlanesCount; j++)
				{
					distancedFromCameraPlanes = 0;
					for (var k = 0; k < 8; ++k)
					{
						var planeDist = Plane.DotCoordinate(distLeft.FacedToCameraPlanes[j], floatCorners_Right[k]);
						if (planeDist < 0)
						{
							break;
						}

						++distancedFromCameraPlanes;
					}

					if (distancedFromCameraPlanes == 8)
					{
						break;
					}

					planeOutComplexity += distancedFromCameraPlanes;
				}

				int distancedFromCameraPlanes_Right = 0;
				if (distancedFromCameraPlanes == 8)
				{
					// A box that is wholly in front gets bits 12 to 15 set, so it sorts later and
					// far-to-near order is kept.
					right |= 0x0000F000;
				}


				for (int j = 0; j < distRight.FacedToCameraPlanes.Length; j++)
				{
					distancedFromCameraPlanes = 0;
					for (var k = 0; k < 8; ++k)
					{
						if (Plane.DotCoordinate(distRight.FacedToCameraPlanes[j], floatCorners_Left[k]) < 0)
						{
							break;
						}

						++distancedFromCameraPlanes;
					}

					if (distancedFromCameraPlanes == 8)
					{
						break;
					}

					distancedFromCameraPlanes_Right += distancedFromCameraPlanes;
				}

				if (distancedFromCameraPlanes == 8)
				{
					left |= 0x0000F000;
				}
				
				// Partial counts are scaled to 0..7 and ORed at bit 12. Counts of 6 and 3 give 7
				// and 3.
				float planeCountMax = MathF.Max(planeOutComplexity, distancedFromCameraPlanes_Right);

				if (planeCountMax > 0)
				{
					left |= ((int) ((planeOutComplexity / (float) planeCountMax) * 7)) << 12;
					right |= ((int) ((distancedFromCameraPlanes_Right / (float) planeCountMax) * 7)) << 12;
				}

				var distToCamMax           = MathF.Max(distLeft.DistanceSqrToBoundingBoxCeneter, distRight.DistanceSqrToBoundingBoxCeneter);
				// The distance ratios are crossed, so the farther entity gets the smaller low
				// byte. Left at 100 and right at 25 give right 255 and left 63, so left sorts
				// first.
				right |= (byte) ((distLeft.DistanceSqrToBoundingBoxCeneter / distToCamMax) * 255);
				left  |= (byte) ((distRight.DistanceSqrToBoundingBoxCeneter / distToCamMax) * 255);
			}
			else
			{
				//Render opaque and non-opaque mesh on-th-fly
				//Front To Back
				float maxDistanceToCamera = System.Math.Max(distLeft.DistanceSqrToBoundingBoxCeneter, distRight.DistanceSqrToBoundingBoxCeneter);
				// Here each side takes its own ratio, so nearer sorts first: 25 and 100 give 63
				// and 255.
				left  |= (byte) ((distLeft.DistanceSqrToBoundingBoxCeneter / maxDistanceToCamera) * 255);
				right |= (byte) ((distRight.DistanceSqrToBoundingBoxCeneter / maxDistanceToCamera) * 255);
			}

			return left - right;
		}

		static Dictionary<DrawingEntity, PlanesToCameraData> GenerateBBPlanesDistanceToCamera(IEnumerable<DrawingEntity> drawingEntities, BaseCamera camera, BoundingBoxN<Float3>[] entitiesBB)
		{
			Dictionary<DrawingEntity, PlanesToCameraData> cache = new Dictionary<DrawingEntity, PlanesToCameraData>();

			var camPos = camera.Position;


			foreach (var basicRenderItem in drawingEntities)
			{
				// Entities whose Index falls outside entitiesBB get no entry.
				if ((basicRenderItem.Index < entitiesBB.Length))
				{
					var bb                 = entitiesBB[basicRenderItem.Index];
					var cacheEntry = new PlanesToCameraData() {BoundingBox                    = bb, DistanceSqrToBoundingBoxCeneter = Float3.DistanceSquared(camPos, bb.GetCenter())};

					// Opaque entries leave FacedToCameraPlanes null. Compare reads it only when
					// both sides are non-opaque.
					if (!basicRenderItem.IsOpaque)
					{
						var planes = bb.GetPlanes();
						var outputPlanes = new List<Plane>(planes.Length);
						foreach (var plane in planes)
						{
							var distance = Plane.DotCoordinate(plane, camPos);
							if (distance > 0)
								outputPlanes.Add(plane);
						}

						cacheEntry.FacedToCameraPlanes = outputPlanes.ToArray();
					}

					cache[basicRenderItem] = cacheEntry;
				}
			}

			return cache;
		}

		/// <summary>
		/// Puts the low byte of the diffuse name's hash in bits 8 to 15 and sets bit 24 when the
		/// entity is not opaque. A low byte of 0x3A on a non-opaque entity gives 0x01003A00.
		/// </summary>
		public static int GetPipelineRange(DrawingEntity entity)
		{
			int mapRange = 0;

			var diffuse = entity.DiffuseMap;
			if (diffuse != null)
				mapRange |= (diffuse.Name.GetHashCode() & 0xFF) << 8;

			mapRange &= 0xFFFF;

			mapRange |= (entity.IsOpaque ? 0 : 1) << 24;

			return mapRange;
		}
	}
}

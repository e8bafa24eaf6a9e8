/*
 * Builds the render targets, per-face view-projection matrices and frustums that a light's shadow
 * map is drawn with. The factory methods compute one view for a spot or directional light, or six
 * cube-face views for a point light, and all of them pass through the private constructor, which
 * allocates the textures. Six faces share two textures by channel: faces 0 to 3 use the four
 * channels of the first texture and faces 4 and 5 use two channels of the second, which
 * GetTextureByFace and GetColorChannelByFace look up together during rendering. Dispose releases
 * every texture in Maps.
 */
using System;
using SlimDX.Direct3D9;
using VeltaZa.Core.Rendering;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;
using VeltaZa.Tools;
using Light = VeltaZa.Scene.Light;

namespace VeltaZa.Rendering.ShadowMap
{
	public class ShadowMap : IDisposable
	{
		public Light LightSource { get; private set; }
		public Texture[] Maps { get; private set; }
		public float Density { get; private set; }
		public float LightSize { get; private set; }
		public const int SHADOW_MAP_SIZE = 2048;
		/// <summary>
		/// Target components strictly between these two bounds are replaced by
		/// UPPER_TARGET_FRACTION before a look-at matrix is built.
		/// </summary>
		private const float UPPER_TARGET_FRACTION = 0.001f;
		private const float LOWER_TARGET_FRACTION = -0.001f;
		private const float NEAR = 50.0f;
		private const float FAR = 30000.0f;
		public int NumberFaces { get; private set; }
		public GalmeRel.Float4x4[] ViewProjections { get; private set; }
		public ViewFrustum[] Frustums { get; private set; }

		private ShadowMap(Direct3D9Manager d3d9, Light light, GalmeRel.Float4x4[] views, GalmeRel.Float4x4 projection, float density, float lightSize)
		{
			int numViews = views.Length;
			// Only one view (spot or directional) or six views (cube) are accepted; any other
			// count throws before a texture is created.
			if (numViews != 1 && numViews != 6)
				throw new ArgumentException("views");
			this.LightSource = light;
			this.Density = density;
			this.LightSize = lightSize;
			this.NumberFaces = numViews;

			Texture colorTexture = null;
			Texture depthTexture = null;

			switch(numViews)
			{
				case 1:
					// A single face needs only one 16-bit float channel.
					colorTexture = d3d9.CreateRenderTargetTexture(SHADOW_MAP_SIZE, SHADOW_MAP_SIZE, Format.R16F);
				break;
				case 6:
					// Four channels here plus two in the second texture give each of the six cube
					// faces its own 16-bit float channel.
					colorTexture = d3d9.CreateRenderTargetTexture(SHADOW_MAP_SIZE, SHADOW_MAP_SIZE, Format.A16B16G16R16F);
					depthTexture = d3d9.CreateRenderTargetTexture(SHADOW_MAP_SIZE, SHADOW_MAP_SIZE, Format.G16R16F);
				break;
			}

			this.Maps = depthTexture == null
							? new[] { colorTexture }
							: new[] { colorTexture, depthTexture };

			this.Frustums = new ViewFrustum[this.NumberFaces];
			this.ViewProjections = new GalmeRel.Float4x4[this.NumberFaces];

			for (int i = 0; i < this.NumberFaces; ++i)
			{
				GalmeRel.Float4x4 vp;
				// Each face stores view × projection together with a frustum built from the same
				// pair, so culling for a face follows the matrix it renders with.
				GalmeRel.Float4x4.Multiply(ref views[i], ref projection, out vp);

				this.ViewProjections[i] = vp;

                this.Frustums[i] = new ViewFrustum();
				this.Frustums[i].Init(ref views[i], ref projection);
			}
		}

		public static ShadowMap FromPointLight(Direct3D9Manager d3d9, PointLight light, float density)
		{
			const int numCubeFaces = 6;
			GalmeRel.Float4x4 projection;
			GalmeRel.Float4x4.PerspectiveFovLH(1.5727963f, 1.0f, NEAR, FAR, out projection);
			var views = new GalmeRel.Float4x4[numCubeFaces];

			for (int i = 0; i < numCubeFaces; ++i)
			{
				GalmeRel.Float3 position = light.Position;
				GalmeRel.Float3 upVector, targetVector;
				Util.GetCubeFaceVectors(i, out targetVector, out upVector);
				// A component within ±0.001 becomes +0.001, so a face target of (0, 0, 1) becomes
				// (0.001, 0.001, 1) and never has an exactly zero axis.
				var correctedTargetVector = new GalmeRel.Float3(
					(targetVector.X < UPPER_TARGET_FRACTION && targetVector.X > LOWER_TARGET_FRACTION) ? UPPER_TARGET_FRACTION : targetVector.X,
					(targetVector.Y < UPPER_TARGET_FRACTION && targetVector.Y > LOWER_TARGET_FRACTION) ? UPPER_TARGET_FRACTION : targetVector.Y,
					(targetVector.Z < UPPER_TARGET_FRACTION && targetVector.Z > LOWER_TARGET_FRACTION) ? UPPER_TARGET_FRACTION : targetVector.Z);

				GalmeRel.Float3 addVector;
				GalmeRel.Float3.Add(ref position, ref correctedTargetVector, out addVector);
				GalmeRel.Float4x4.LookAtLH(ref position, ref addVector, ref upVector, out views[i]);
			}
			// The softness scale differs by light type: 1.5 here, 3.5 for spot lights and 0.1 for
			// directional lights.
			float lightSize = light.ShadowSoftness * 1.5f;
			return new ShadowMap(d3d9, light, views, projection, density, lightSize);
		}

		public static ShadowMap FromSpotLight(Direct3D9Manager d3d9, SpotLight light, float density)
		{
			float fovy = light.OuterConeAngle * 0.91024843f;
			GalmeRel.Float4x4 view;
			var position = light.Position;
			var direction = light.Direction;
			var updir = GalmeRel.Float3.UnitY;
			// With up fixed to UnitY, a straight-down direction (0, -1, 0) becomes (0.001, -1,
			// 0.001), so the look direction is never exactly parallel to the up vector.
			var corrTarget = new GalmeRel.Float3(
				(direction.X < UPPER_TARGET_FRACTION && direction.X > LOWER_TARGET_FRACTION) ? UPPER_TARGET_FRACTION : direction.X,
				(direction.Y < UPPER_TARGET_FRACTION && direction.Y > LOWER_TARGET_FRACTION) ? UPPER_TARGET_FRACTION : direction.Y,
				(direction.Z < UPPER_TARGET_FRACTION && direction.Z > LOWER_TARGET_FRACTION) ? UPPER_TARGET_FRACTION : direction.Z);

			GalmeRel.Float3 target;
			GalmeRel.Float3.Add(ref position, ref corrTarget, out target);
			GalmeRel.Float4x4.LookAtLH(ref position, ref target, ref updir, out view);

			GalmeRel.Float4x4 projection;
			GalmeRel.Float4x4.PerspectiveFovLH(fovy, 1.0f, NEAR, FAR, out projection);

			float lightSize = light.ShadowSoftness * 3.5f;
			return new ShadowMap(d3d9, light, new[] { view }, projection, density, lightSize);
		}

		public Texture GetTextureByFace(int faceIndex)
		{
			// A one-texture map has only face 0, so higher indices throw here; any index outside 0
			// to 5 throws below.
			if (faceIndex > 0 && Maps.Length == 1)
				throw new ArgumentOutOfRangeException("faceIndex");
			switch (faceIndex)
			{
				case 0:
				case 1:
				case 2:
				case 3:
					return this.Maps[0];

				case 4:
				case 5:
					return this.Maps[1];
			}
			throw new ArgumentOutOfRangeException("faceIndex");
		}

		public static ColorWriteEnable GetColorChannelByFace(int faceIndex)
		{
			// Works with GetTextureByFace: faces 0 to 3 write red, green, blue and alpha of the
			// first texture, and faces 4 and 5 write red and green of the second.
			switch (faceIndex)
			{
				case 0:
				case 4:
					return ColorWriteEnable.Red;
				case 1:
				case 5:
					return ColorWriteEnable.Green;
				case 2:
					return ColorWriteEnable.Blue;
				case 3:
					return ColorWriteEnable.Alpha;
			}
			throw new ArgumentOutOfRangeException("faceIndex");
		}

		public void Dispose()
		{
			foreach (var t in this.Maps)
				t.Dispose();
		}

		public static ShadowMap FromDirctionalLight(Direct3D9Manager d3d9, DirectionalLight light, float density, GalmeRel.BoundingSphere sceneBounds, Camera camera)
		{
			float center_to_nearest_point_distance = sceneBounds.Radius;
			center_to_nearest_point_distance *= 2f;
			// 2R · sin(a) / sin(b) / 2 reduces to the scene radius times a fixed ratio of two
			// sines, so the light's distance grows linearly with the size of the scene.
			float lightDistanceToCenter = (float)(Math.Sin(1.483529806137085) * center_to_nearest_point_distance / Math.Sin(0.0872664600610733) / 2d);

			GalmeRel.Float3 lightVector = -light.Direction * lightDistanceToCenter;

			GalmeRel.Float3 direction = light.Direction;
			direction = direction.Normalize();

			GalmeRel.Float3 upVector = GalmeRel.Float3.UnitY;
			GalmeRel.Float4x4 viewMatrix;

			// Aims at the scene centre dropped to height zero and places the light back along the
			// reversed light direction at that distance.
			var targetPoint = new GalmeRel.Float3(sceneBounds.Center.X, 0, sceneBounds.Center.Z);
			var lightPosition = GalmeRel.Float3.Add(targetPoint, lightVector);

			GalmeRel.Float4x4.LookAtLH(ref lightPosition, ref targetPoint, ref upVector, out viewMatrix);
			// Near and far first bracket the bounding sphere, then widen by 1000 on each side,
			// with near kept at least NEAR. Example: 5000 units to the centre with radius 1000
			// gives near 4000 → 3000 and far 6000 → 7000.
			float nearestPlaneDistance = GalmeRel.Float3.Distance(lightPosition, sceneBounds.Center) - sceneBounds.Radius;
			float farPlaneDistance = nearestPlaneDistance + sceneBounds.Radius * 2;
			nearestPlaneDistance = Math.Max(NEAR, nearestPlaneDistance - 1000.0f);
			farPlaneDistance += 1000.0f;
			GalmeRel.Float4x4 projMatrix;
			GalmeRel.Float4x4.PerspectiveFovLH(0.174532924F, // PI/18
				1.0f, nearestPlaneDistance, farPlaneDistance, out projMatrix);

			float lightSize = light.ShadowSoftness * 0.1f;
			return new ShadowMap(d3d9, light, new[] { viewMatrix }, projMatrix, density, lightSize);
		}
	}
}

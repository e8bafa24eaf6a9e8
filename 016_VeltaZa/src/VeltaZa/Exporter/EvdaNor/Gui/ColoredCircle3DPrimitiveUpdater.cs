/*
 * Turns a coloured circle or arc GUI primitive into a point list and one colour per point for the
 * lines base class. SpecifyEntity, which the base calls after setting the common parameters, then
 * places the entity to match the way those points were built.
 */
using Priteza.Framework.Skin;
using GalmeRel;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.JALRILIO.Scene;
using Priteza.Wrapper3D;
using System.Drawing;

namespace VeltaZa.Exporter.EvdaNor.Gui
{
	using Scene = Priteza.JALRILIO.Scene.Scene;
	/// <summary>
	/// Colorized 3D circle primitive updater.
	/// </summary>
	public class ColoredCircle3DPrimitiveUpdater : BaseLines3DUpdater
	{
		/// <summary>
		/// Colorized circle 3D primitive.
		/// </summary>
		private readonly ColoredCircle3DPrimitive circlePrimitive;

		/// <summary>
		/// Colorized circle 3D primitive updater.
		/// </summary>
		public ColoredCircle3DPrimitiveUpdater(ColoredCircle3DPrimitive coloredCircle3DPrimitive, Scene scene)
			: base(coloredCircle3DPrimitive, scene)
		{
			this.circlePrimitive = coloredCircle3DPrimitive;
		}

		/// <inheritdoc />
		protected override void GetData(out Float3[] points, out Float4[] colors)
		{
			// Camera-faced circles are built around the origin and moved into place by the entity
			// transform. Other circles are built directly at the world centre, and their transform
			// stays identity.
			var up = this.circlePrimitive.IsCameraFaced ? Float3.Zero : this.circlePrimitive.Center.ToGalmeRelFloat3RightUpForward();
			var color = this.circlePrimitive.Color.RemoveAlpha(Color.White).ToGalmeRelFloat4();
			// A positive arc length selects a partial arc. The arc reference point is offset from
			// the same origin as the circle, so both modes line up.
			if (this.circlePrimitive.ArcLenght > 0f)
				points = LinesBuilder.CreateArc(up,
					this.circlePrimitive.Normal.ToGalmeRelFloat3RightUpForward(), this.circlePrimitive.Radius, this.circlePrimitive.NumberSegments,
					up + (this.circlePrimitive.ArcCenter - this.circlePrimitive.Center).ToGalmeRelFloat3RightUpForward(),this.circlePrimitive.ArcLenght);
			else
				points = LinesBuilder.CreateCircle(up, this.circlePrimitive.Normal.ToGalmeRelFloat3RightUpForward(), this.circlePrimitive.Radius, this.circlePrimitive.NumberSegments);
			colors = new Float4[points.Length];
			for (int i = 0; i < colors.Length; i++)
				colors[i] = color;
		}

		/// <inheritdoc />
		protected override void SpecifyEntity()
		{
			var axis = Priteza.Geom3D.Vector3D.Zero;
			if (this.circlePrimitive.IsCameraFaced)
			{
				Entity.Transform = Float4x4.Translation(this.circlePrimitive.Center.ToGalmeRelFloat3RightUpForward());
				// Only camera-faced circles pass a rotation axis, the reversed normal; for other
				// circles the axis stays zero.
				axis = -this.circlePrimitive.Normal;
			}
			else
			{
				Entity.Transform = Float4x4.Identity;
			}

			Entity.Parameters.SetParameter("ZEnabled", !this.circlePrimitive.IsVisibleBehindObjectsInSpace);
			Entity.Parameters.SetParameter("IsCameraFaced", this.circlePrimitive.IsCameraFaced);
			Entity.Parameters.SetParameter("RotationAxis", axis.ToGalmeRelFloat3RightUpForward());
		}
	}
}

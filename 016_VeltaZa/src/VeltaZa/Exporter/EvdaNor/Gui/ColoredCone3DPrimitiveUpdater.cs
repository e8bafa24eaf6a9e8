/*
 * Builds a wireframe cone as start/end point pairs in a local frame: the base is centred at the
 * origin on the XZ plane and the apex lies on the Y axis at the apex-to-base distance. The lines
 * base class allocates these points. SpecifyEntity moves the entity to the base point and passes
 * the cone's direction.
 */
using System;
using System.Drawing;
using Priteza.Framework.Skin;
using GalmeRel;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.JALRILIO.Scene;
using Priteza.Wrapper3D;

namespace VeltaZa.Exporter.EvdaNor.Gui
{
	using Scene = Priteza.JALRILIO.Scene.Scene;
	/// <summary>
	/// Colorized 3D cone primitive updater.
	/// </summary>
	public class ColoredCone3DPrimitiveUpdater : BaseLines3DUpdater
	{
		/// <summary>
		/// Colorized cone 3D primitive.
		/// </summary>
		private readonly ColoredCone3DPrimitive conePrimitive;

		/// <summary>
		/// Colorized cone 3D primitive updater.
		/// </summary>
		public ColoredCone3DPrimitiveUpdater(ColoredCone3DPrimitive coloredCone3DPrimitive, Scene scene)
			: base(coloredCone3DPrimitive, scene)
		{
			this.conePrimitive = coloredCone3DPrimitive;
		}

		/// <inheritdoc />
		protected override void GetData(out Float3[] points, out Float4[] colors)
		{
			var color = this.conePrimitive.Color.RemoveAlpha(Color.White).ToGalmeRelFloat4();
			var segmentCount = this.conePrimitive.NumberSegments;
			// Each segment has four entries, which hold two rim-to-apex lines, the ring chords and
			// the remaining apex lines, all stored as pairs.
			points = new Float3[segmentCount * 4];
			colors = new Float4[segmentCount * 4];

			float r = this.conePrimitive.BaseRadius;
			float l = (float) this.conePrimitive.ApexPoint.Distance(this.conePrimitive.BasePoint);

			// Cone centers connection lines.
			points[0] = new Float3(0f, l, 0f); points[1] = new Float3(r, 0f, 0f);
			colors[0] = color; colors[1] = color;
			points[2] = new Float3(0f, l, 0f); points[3] = new Float3(-r, 0f, 0f);
			colors[2] = color; colors[3] = color;
			// The ring uses segmentCount - 2 chords, each alpha wide, which together make one full
			// turn. With 8 segments alpha is 60 degrees, and the chords at entries 4 to 15 run
			// from 120 to 480 degrees.
			float alpha = 2f * (float) Math.PI / (segmentCount - 2);

			for (int i = 2; i < segmentCount; i++)
			{
				float alpha1 = (i)*alpha;
				float x1 = (float) Math.Cos(alpha1)*r;
				float y1 = (float) Math.Sin(alpha1)*r;
				points[i*2] = new Float3(x1, 0f, y1);
				colors[i*2] = color;
				float alpha2 = (i + 1)*alpha;
				float x2 = (float) Math.Cos(alpha2)*r;
				float y2 = (float) Math.Sin(alpha2)*r;
				points[i*2 + 1] = new Float3(x2, 0f, y2);
				colors[i*2 + 1] = color;
			}
			// The index i + 2 is even, so with this step the apex lines spread evenly round the ring.
			float alphaDelta = 2f * (float) Math.PI/ (segmentCount*2);
			// Fills the second half with segmentCount apex lines. With 8 segments, i runs 16, 18,
			// … 30 and the rim angles step by 45 degrees.
			for(int i = segmentCount*2;i < segmentCount*4 - 1;i+= 2)
			{
				float alpha1 = (i+2)*alphaDelta;
				float x1 = (float) Math.Cos(alpha1) * r;
				float y1 = (float) Math.Sin(alpha1) * r;
				points[i] = new Float3(0f,l,0f);
				colors[i] = color;
				points[i+1] = new Float3(x1,0f,y1);
				colors[i+1] = color;
			}
		}

		/// <inheritdoc />
		protected override void SpecifyEntity()
		{
			var apex = this.conePrimitive.ApexPoint.ToGalmeRelFloat3RightUpForward();
			var basePnt = this.conePrimitive.BasePoint.ToGalmeRelFloat3RightUpForward();
			// The cone's height already comes from the apex-to-base distance, so only the
			// normalised direction is passed as RotationAxis.
			var axis = (apex - basePnt).Normalize();
			Entity.Transform = Float4x4.Translation(basePnt);
			Entity.Parameters.SetParameter("ZEnabled", !this.conePrimitive.IsVisibleBehindObjectsInSpace);
			Entity.Parameters.SetParameter("IsCameraFaced", false);
			Entity.Parameters.SetParameter("RotationAxis", axis);
		}
	}
}

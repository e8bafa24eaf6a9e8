/*
 * Creates a sun-type Light with fixed defaults: white, shadowed, auto-created and with a very
 * large radius. It is placed at (-DISTANCE, -DISTANCE, DISTANCE), and serialization and cloning
 * are left to Light.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Lights
{
	[Serializable]
	public sealed class SunLight : Light
	{
		/// <summary>
		/// A mutable static; each constructor call reads its current value. For example, 5000
		/// places the light at (-5000, -5000, 5000).
		/// </summary>
		public static double DISTANCE = 5000;

		public SunLight()
		{
			AutoSettings = true;
			AutoCreated = true;
			Color = Color.White;
			Connector.Location = new Point3D(-DISTANCE, -DISTANCE, DISTANCE);
			Shadow = true;
			IntensityLumen = DEFAULT_INTENSITY_LUMEN;
			Radius = 100000;
		}

		private SunLight(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new SunLight(this, mapDict);
		}

		private SunLight(SunLight s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
		}
	}
}

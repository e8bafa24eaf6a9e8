/*
 * Lets a property page edit several selected lights as if they were one. Getters fold the
 * per-light values into one shared value through Common. Setters pass each change to LightCommands
 * as a single command over the whole collection. Every getter reads lights[0] first, so the
 * collection must not be empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ApertureCommands;
using DralaVan;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Geom3D;

namespace App.Apertures
{
	/// <summary>
	/// The light page's values for several selected lights: a value they do not share reads as
	/// NaN; a new X or Y moves all of them by the current light's change, with undo.
	/// </summary>
	internal class MultiselectedLightsPropertyWrapperHelper
	{
		private readonly LightCollection lights;

		public MultiselectedLightsPropertyWrapperHelper(LightCollection lights)
		{
			this.lights = lights;
		}

		private double Common(Func<Light, double> value)
		{
			// Reads the first light as the reference value; an empty collection fails here.
			double first = value(lights[0]);
			// Values count as shared within 0.01. For example, 2.000 and 2.005 give 2.000, while
			// 2.0 and 2.02 give NaN. A NaN reference value also yields NaN, because no comparison
			// with NaN holds.
			return lights.All(l => Math.Abs(value(l) - first) < 0.01) ? first : double.NaN;
		}

		private void Move(Vector3D shift)
		{
			// One transform command moves every light in the set by the same vector.
			LightCommands.TransformLightsCommand(CommandsStrings.TRANSFORM_LIGTH, lights, shift);
		}

		/// <summary>
		/// Location editing is allowed only when every selected light permits it. The Y and
		/// mounting height checks reuse this rule.
		/// </summary>
		public bool CanModifyDistanceX { get { return lights.All(l => l.EnabledEditLocation); } }

		public bool CanModifyDistanceY { get { return CanModifyDistanceX; } }

		public bool CanModifyMountingHeight { get { return CanModifyDistanceX; } }

		public double DistanceX
		{
			get { return Common(l => l.DistanceX); }
			// The offset comes from the current light. If it sits at X 3 and 5 is entered, every
			// light shifts by (2, 0, 0), so a light at 4 ends at 6 and the spacing between lights
			// is kept.
			set { Move(new Vector3D(value - Get.CurLight.DistanceX, 0, 0)); }
		}

		public double DistanceY
		{
			get { return Common(l => l.DistanceY); }
			// Same relative move as DistanceX, applied along Y only.
			set { Move(new Vector3D(0, value - Get.CurLight.DistanceY, 0)); }
		}

		public double MountingHeight
		{
			get { return Common(l => l.MountingHeight); }
			// Mounting height is set to the same absolute value on all lights rather than shifted.
			set { LightCommands.SetLightsMountingHeight(lights, value); }
		}

		public double Diffusion
		{
			set { LightCommands.SetLightsRadius(lights, value); }
		}

		public bool IsEnabled
		{
			set { LightCommands.SetLightsFromTuples((List<Light>)lights, value); }
		}

		public Color Color
		{
			set { LightCommands.SetLightsColor((List<Light>)lights, value); }
		}

		/// <summary>
		/// Works on the collection passed in, not on the wrapped lights.
		/// </summary>
		public DoubleEx MultiselectedLightsRadius(LightCollection selected)
		{
			return LightCommands.GetCommonLightRadius(selected);
		}

		public Color MultiselectedLightsColor(LightCollection selected)
		{
			return LightCommands.GetCommonLightColor(selected);
		}

		public bool CanDeleteLights(List<Light> selected)
		{
			return LightCommands.CanRemoveLights(selected, false);
		}
	}
}

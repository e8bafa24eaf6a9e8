/*
 * Describes a border's adjustable settings. The Supports flags tell which of thickness, mounting
 * distance, orientation and corner type apply to the border, alongside its read-only tiling schema
 * and joint settings.
 */
using Priteza.Datamodel.Tiling;
using Priteza.Geom2D.Shapes;
using BorderTools = Priteza.Geom2D.Shapes.BorderTools;

namespace Priteza.Datamodel.Regions.Borders
{
	public interface IBorder
	{
		bool SupportsThickness { get; }
		bool SupportsMountingDistance { get; }
		bool SupportsOrientation { get; }
		bool SupportsCornerType { get; }
		double Thickness { get; set; }
		double MountingDistance { get; set; }

		/// <summary>
		/// Gets or sets the orientation.
		/// </summary>
		/// <value>The orientation.</value>
		BorderTools.CreatingTypes Orientation { get; set; }

		BorderTools.CornerTypes CornerType { get; set; }

		TilingSchema TilingSchema { get; }

		JointSettings JointSettings { get; }
	}
}

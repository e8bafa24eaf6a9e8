/*
 * Gives a door aperture its outline on a surface. When the door's first Platband exists and is
 * enabled, the outline is the platband's schematic shape mapped through this object's Matrix;
 * otherwise the base outline is used. Deep cloning goes through the private copy constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;


namespace Priteza.Framework.UI.Auxiliary
{
	    public sealed class DoorApertureOnFace : ApertureOnFace
		{
			public DoorApertureOnFace(HalfAperture halfAperture, Surface surface, Area shape)
				: base(halfAperture, surface, shape)
			{
			}

			public override Area GetOutlineShape()
			{
				// Aperture must be a DoorAperture; any other type makes the as-cast null and this
				// call throws.
				Platband platband = (Aperture as DoorAperture).GetElementsOfType<Platband>().FirstOrDefault();

				if (platband == null || !platband.Enabled)
				{
					return base.GetOutlineShape();
				}

				// The presentation's shape is copied into a new Area before the transform is
				// applied.
				ApertureSchematicPresentation ap = platband.GetSchematicPresentation(true);
				Area platbandShape = new Area(ap.Shape);

				return this.Matrix.CreateTransformedArea(platbandShape);
			}			

			protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
			{
				return new DoorApertureOnFace(this, mapDict);
			}

			#region -- Copy ctor --

			private DoorApertureOnFace(DoorApertureOnFace source, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(source, mapDict)
			{
				
			}

			#endregion

		}
}

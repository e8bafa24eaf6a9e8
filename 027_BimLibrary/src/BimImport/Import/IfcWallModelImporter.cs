/*
 * Holds wrapper types for imported IFC elements. BasicWall pairs a 2D inner line with a roof
 * covering and a Wall object. The covering and furniture types pass their Xbim shape instances to
 * AbstractBuildingElement, copy GlobalId, ObjectType and Name from the IFC entity, and return
 * their shape points with duplicates removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc2x3.SharedBldgElements;
using Xbim.IO;
using BimImport.Import;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D.Shapes;
using Xbim.Ifc2x3.SharedComponentElements;
using Xbim.Ifc4.Interfaces;
using CoveringInfo = BimImport.Import.CoveringInfo;

namespace BimImport.Import
{
    public class BasicWall
    {
        public BasicWall()
        {
        }

        public Line2D InnerLine { get; set; }
        public CoveringInfo Roof { get; set; }
        public Wall PritezaWall { get; set; }
        /// <summary>
        /// Returns null when InnerLine is not set.
        /// </summary>
        public override string ToString()
        {
            return InnerLine?.ToString();
        }
    }
    public class CoveringInfo : BimLibrary.AbstractBuildingElement
    {
        /// <summary>
        /// Unlike the furniture types, it does not assign m_shapePoints, so GetShapePoints reads
        /// whatever the base constructor leaves there.
        /// </summary>
        internal CoveringInfo(IIfcCovering covering, List<XbimShapeInstance> xbimShapeInstances)
            : base(xbimShapeInstances)
        {
            GlobalId = covering.GlobalId;

            Covering = covering;

            ObjectType = covering.ObjectType;
            Name = covering.Name;
        }

        public IIfcCovering Covering { get; private set; }

        /// <summary>
        /// These values are not set by the constructor; callers fill them in afterwards.
        /// </summary>
        public double Angle { get; set; }
        public double MountingHeight { get; set; }
        public double Depth { get; set; }

        /// <summary>
        /// Distinct relies on Point3D equality, so two equal corner points give one entry. A new
        /// list is returned on each call.
        /// </summary>
        public override List<Priteza.Geom3D.Point3D> GetShapePoints()
        {
            return
                m_shapePoints.Distinct().ToList();
        }

    }
}

namespace BimImport.Import
{
    class FurnitureInfo : BimLibrary.AbstractBuildingElement
    {
        public FurnitureInfo(List<Priteza.Geom3D.Point3D> m_shapePoints, IIfcFurniture furniture, List<XbimShapeInstance> xbimShapeInstances)
            : base(xbimShapeInstances)
        {
            this.Furniture = furniture;
            this.GlobalId = this.Furniture.GlobalId;
            // The caller's list is stored by reference, and a null list throws. Later changes the
            // caller makes to the list show up in GetShapePoints.
            this.m_shapePoints = m_shapePoints ?? throw new ArgumentNullException("m_shapePoints");

            this.Furniture = Furniture;

            ObjectType = this.Furniture.ObjectType;
            Name = Furniture.Name;
        }

        public IIfcFurniture Furniture { get; private set; }

        public override List<Priteza.Geom3D.Point3D> GetShapePoints()
        {
            return this.
                m_shapePoints.
                Distinct().
                ToList();
        }


    }

    class FurnishingElementInfo : BimLibrary.AbstractBuildingElement
    {
        /// <summary>
        /// Follows the same pattern as FurnitureInfo, but wraps an IIfcFurnishingElement.
        /// </summary>
        public FurnishingElementInfo(List<Priteza.Geom3D.Point3D> m_shapePoints, IIfcFurnishingElement furniture, List<XbimShapeInstance> xbimShapeInstances)
            : base(xbimShapeInstances)
        {
            this.FurnishingElement = furniture;
            this.GlobalId = this.FurnishingElement.GlobalId;
            this.m_shapePoints = m_shapePoints ?? throw new ArgumentNullException("m_shapePoints");

            ObjectType = FurnishingElement.ObjectType;
            Name = FurnishingElement.Name;
        }

        public IIfcFurnishingElement FurnishingElement { get; private set; }

        public override List<Priteza.Geom3D.Point3D> GetShapePoints()
        {
            return
                m_shapePoints.
                Distinct().
                ToList();
        }
    }
}

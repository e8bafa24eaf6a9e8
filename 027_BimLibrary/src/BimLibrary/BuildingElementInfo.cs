/*
 * Wraps an IFC building element proxy as an AbstractBuildingElement. The constructor passes the
 * shape instances to the base class, takes GlobalId, ObjectType and Name from the proxy, and keeps
 * the supplied point list. GetShapePoints returns those points with duplicates removed.
 */
using System.Collections.Generic;
using System.Linq;

using Priteza.Geom3D;

using Xbim.Common.Geometry;
using Xbim.Ifc4;
using Xbim.Ifc4.Interfaces;

namespace BimLibrary
{
    class BuildingElementInfo : AbstractBuildingElement
    {
        public IIfcBuildingElementProxy IfcBuildingElementProxy { get;private set; }

        public BuildingElementInfo(List<Point3D> m_shapePoints, IIfcBuildingElementProxy ifcBuildingElementProxy, List<XbimShapeInstance> xbimShapeInstances) : base(xbimShapeInstances)
        {
            this.GlobalId = ifcBuildingElementProxy.GlobalId;
            this.m_shapePoints = m_shapePoints;
            this.IfcBuildingElementProxy = ifcBuildingElementProxy;
            // Optional IFC labels become null when they have no value, and are cast to string
            // otherwise; the same applies to Name below.
            ObjectType = ifcBuildingElementProxy.ObjectType.HasValue ? (string)ifcBuildingElementProxy.ObjectType.Value : null;
            Name = ifcBuildingElementProxy.Name.HasValue ? (string)ifcBuildingElementProxy.Name.Value : null;
        }

        public override List<Point3D> GetShapePoints()
        {
            // Distinct compares with Point3D's default equality and keeps the first occurrence of
            // each point in order. A new list is built on every call.
            return m_shapePoints.Distinct().ToList();
        }
    }
}

/*
 * Holds the state shared by building elements read from an xBIM model: the GlobalId, ObjectType
 * and Name strings, the element's xBIM shape instances, and a point list. Each subclass fills the
 * point list and returns it through GetShapePoints.
 */
using System;
using System.Collections.Generic;
using Xbim.Common.Geometry;

namespace BimLibrary
{
    public abstract class AbstractBuildingElement
    {        
        protected List<Priteza.Geom3D.Point3D> m_shapePoints;
        public abstract List<Priteza.Geom3D.Point3D> GetShapePoints();
        internal List<XbimShapeInstance> xbimShapeInstances { get; set; }
        public string ObjectType { get; protected set; }
        public string Name { get; protected set; }
        public string GlobalId { get; protected set; }

        protected AbstractBuildingElement(List<XbimShapeInstance> xbimShapeInstances)
        {
            // A null shape-instance list throws here, so no element can be built without one.
            this.xbimShapeInstances = xbimShapeInstances ?? throw new ArgumentNullException(nameof(xbimShapeInstances));
        }
    }
}

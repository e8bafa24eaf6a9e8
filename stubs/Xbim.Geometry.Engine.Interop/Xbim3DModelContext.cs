// Stand-in for xbim's geometry engine (Xbim.ModelGeometry.Scene.Xbim3DModelContext): the native
// engine that meshes IFC geometry is not available, so creating the context meshes nothing and
// a model has no shape instances; callers then find no geometry for any product.
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Xbim.ModelGeometry.Scene
{
    public class Xbim3DModelContext
    {
        private readonly IModel model;
        private readonly List<XbimShapeInstance> shapeInstances = new List<XbimShapeInstance>();

        public Xbim3DModelContext(IModel model)
        {
            this.model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>Would mesh every product; without the engine nothing is meshed and false is returned.</summary>
        public bool CreateContext(ReportProgressDelegate progDelegate = null, bool adjustWcs = true)
        {
            progDelegate?.Invoke(100, "No geometry engine");
            return false;
        }

        public IEnumerable<XbimShapeInstance> ShapeInstances()
        {
            return shapeInstances;
        }

        public IEnumerable<XbimShapeInstance> ShapeInstancesOf(IIfcProduct product)
        {
            return shapeInstances.Where(s => s.IfcProductLabel == product.EntityLabel);
        }

        public XbimShapeGeometry ShapeGeometry(XbimShapeInstance shapeInstance)
        {
            throw new InvalidOperationException("The model context holds no shape geometry (no geometry engine).");
        }
    }
}

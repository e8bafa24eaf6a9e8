/*
 * Wraps an IFC flow controller together with its shape points and xBIM shape instances, copying
 * the controller's GlobalId, ObjectType and Name into the base-class properties when it is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace BimLibrary
{
    internal class FlowControllerInfo : AbstractBuildingElement
    {
        public IIfcFlowController FlowController { get; private set; }

        public FlowControllerInfo(List<Priteza.Geom3D.Point3D> m_shapePoints, IIfcFlowController flowController, List<XbimShapeInstance> xbimShapeInstances)
            : base(xbimShapeInstances)
        {
            GlobalId = flowController.GlobalId;
            // The list is stored by reference, so later changes the caller makes to it appear in
            // GetShapePoints.
            this.m_shapePoints = m_shapePoints ?? throw new ArgumentNullException(nameof(m_shapePoints));
            FlowController = flowController;
            ObjectType = flowController.ObjectType;
            Name = flowController.Name;
        }

        public override List<Priteza.Geom3D.Point3D> GetShapePoints()
        {
            // Distinct uses the default equality of Point3D and keeps first occurrences in order,
            // so [A, B, A] gives [A, B]; the stored list is left unchanged and a new list is
            // returned on each call.
            return m_shapePoints.Distinct().ToList();
        }


    }
}

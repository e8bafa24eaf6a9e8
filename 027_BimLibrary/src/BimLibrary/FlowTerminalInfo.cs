/*
 * Wraps an IFC flow terminal together with its shape points and xBIM shape instances. When it is
 * built, it copies the terminal's GlobalId, ObjectType and Name into the base-class properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace BimLibrary
{
    internal class FlowTerminalInfo : AbstractBuildingElement
    {
        public IIfcFlowTerminal FlowTerminal { get; private set; }

        public FlowTerminalInfo(List<Priteza.Geom3D.Point3D> m_shapePoints, IIfcFlowTerminal flowTerminal, List<XbimShapeInstance> xbimShapeInstances)
            : base(xbimShapeInstances)
        {
            GlobalId = flowTerminal.GlobalId;
            // The caller's list is kept as given rather than copied, so edits to it afterwards
            // change what GetShapePoints returns.
            this.m_shapePoints = m_shapePoints ?? throw new ArgumentNullException(nameof(m_shapePoints));
            FlowTerminal = flowTerminal;
            ObjectType = flowTerminal.ObjectType;
            Name = flowTerminal.Name;
        }

        public override List<Priteza.Geom3D.Point3D> GetShapePoints()
        {
            // Duplicates are removed with the default equality of Point3D, keeping first-seen
            // order, for example [P, Q, Q] gives [P, Q]; the stored list stays as it was.
            return m_shapePoints.Distinct().ToList();
        }

    }
}

/*
 * Shows one target object as its own group inside the viewer's wrapper, with a transform that can
 * be replaced. Assigning the target removes the previous target's group and adds the new one at
 * the origin through ApplyTransform, which rebuilds the group for whatever transform it is given.
 */
using System;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;
using Priteza.Wrapper3D;
using Priteza.Datamodel.Common;

namespace GeometryViewers
{
    public partial class PlacedObjectViewer : GeometryViewer
    {
        public PlacedObjectViewer(bool zoomExtend) : base(zoomExtend)
        {

        }

        public Object3D TargetObject
        {
            get
            {

                return targetObject;

            }
            // The viewer is initialized on first assignment, before GetWrapper is used. If the new
            // value is null, the old group is still removed and nothing is added.
            set
            {
                if (!(Initialized))
                {
                    Initialize();
                }
                if (targetObject != null && ((Priteza.Wrapper3D.AbstractWrapperObjectAccepter)GetWrapper()).Contains(targetObject))
                {
                    ((Priteza.Wrapper3D.AbstractWrapperObjectAccepter)GetWrapper()).RemoveObjectGroupByKey(targetObject);
                }
                targetObject = value;
                // A zero translation places the new target untransformed.
                Priteza.Geom3D.Matrix4D translationMatrix = Priteza.Geom3D.Matrix4D.BuildTranslation(0, 0, 0);
                ApplyTransform(translationMatrix);
            }
        }

        /// <summary>
        /// Each call replaces the previous transform instead of adding to it. The old group is
        /// removed by its key, and a new Active group carrying dq is added under the same key.
        /// Invalidate runs even when there is no target.
        /// </summary>
        public void ApplyTransform(ITransform3D dq)
        {
            if (TargetObject != null)
            {

                if (((Priteza.Wrapper3D.AbstractWrapperObjectAccepter)GetWrapper()).Contains(TargetObject))
                {
                    ((Priteza.Wrapper3D.AbstractWrapperObjectAccepter)GetWrapper()).RemoveObjectGroupByKey(TargetObject);
                }
                Priteza.Wrapper3D.WrapperObjectCollection GroupCollection = new Priteza.Wrapper3D.WrapperObjectCollection(Priteza.Wrapper3D.WrapperObjectType.Active);
                GroupCollection.Transform = dq;
                GroupCollection.Add(targetObject);

                ((Priteza.Wrapper3D.AbstractWrapperObjectAccepter)GetWrapper()).AddObjectGroup(GroupCollection, TargetObject);
            }
            Invalidate();

        }
    }
}

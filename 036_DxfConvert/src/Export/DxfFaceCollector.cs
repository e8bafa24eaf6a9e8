namespace DxfConvert.Export
{
    using System.Collections.Generic;
    using System.Linq;

    using Priteza.Datamodel.Architect.Lights;
    using Priteza.Datamodel.Common;
    using Priteza.Geom3D;
    using Priteza.Geom3D.Objects3d;
    using Priteza.Wrapper3D;

    /// <summary>
    /// Takes the faces that a LevelWrapper builds for the 3D view (of a level, a group or a mural) and
    /// hands them on as the meshes that the 3D DXF export writes: one per built part, on the layer of
    /// its room element, its points placed where the element stands. Lights, camera, sun and sky give
    /// no faces.
    /// </summary>
    public class DxfFaceCollector : AbstractWrapperObjectAccepter
    {
        private readonly Dictionary<AbstractChild, List<KeyValuePair<WrapperObject, Matrix4D>>> elements =
            new Dictionary<AbstractChild, List<KeyValuePair<WrapperObject, Matrix4D>>>();

        /// <summary>
        /// The collected parts as meshes.
        /// </summary>
        public List<Dxf3DObjects> Objects
        {
            get
            {
                var result = new List<Dxf3DObjects>();
                foreach (var element in elements)
                {
                    foreach (var part in element.Value)
                    {
                        // Export3D takes the wrapper's right-up-forward points (it writes X, Z, Y), as
                        // the DXF import reads them back (X, -Y, Z): placed in Geom3D, then turned back.
                        Point3DF[] points = part.Key.Points.Select(p => part.Value.Transform(p.ToGeom3DPoint3DRightBackwardUp()))
                            .Select(p => new Point3DF(p.X, p.Z, -p.Y)).ToArray();
                        result.Add(new Dxf3DObjects(element.Key.ToString(), points, part.Key.Indexes.ToArray()));
                    }
                }
                return result;
            }
        }

        public override bool Contains(AbstractChild key)
        {
            return elements.ContainsKey(key);
        }

        public override bool ContainsLight(ICommonLightPropertiesProvider light)
        {
            return false;
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
        {
            AddObjectGroup(geometry, association, IdentityTransform.Instance);
        }

        /// <summary>
        /// As the 3D view places them: the collection's transform, then the initial one.
        /// </summary>
        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform)
        {
            Matrix4D transform = geometry.Transform.BuildMatrix();
            if (!ReferenceEquals(initialTransform, IdentityTransform.Instance))
            {
                transform = transform * initialTransform.BuildMatrix();
            }

            foreach (WrapperObject part in geometry.Where(part => !part.IsEmpty))
            {
                if (!elements.TryGetValue(association, out var parts))
                {
                    elements[association] = parts = new List<KeyValuePair<WrapperObject, Matrix4D>>();
                }
                parts.Add(new KeyValuePair<WrapperObject, Matrix4D>(part, transform));
            }
        }

        public override void RemoveObjectGroupByKey(AbstractChild key)
        {
            elements.Remove(key);
        }

        public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visibile)
        {
            return false;
        }

        public override void AddLight(ICommonLightPropertiesProvider light)
        {
        }

        public override bool RemoveLight(ICommonLightPropertiesProvider light)
        {
            return false;
        }

        public override void RemoveAll()
        {
            elements.Clear();
        }

        public override void RemoveAllLights()
        {
        }

        public override bool CheckVisibility(AbstractChild key)
        {
            return elements.ContainsKey(key);
        }

        public override void SetCamera(Camera camera)
        {
        }

        public override void SetSun(Sun sun)
        {
        }

        public override void SetSky(Sky sky)
        {
        }

        /// <summary>
        /// The element's parts take the new transform in place of the one they were added with.
        /// </summary>
        public override void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform)
        {
            if (elements.TryGetValue(key, out var parts))
            {
                Matrix4D transform = initialTransform.BuildMatrix();
                elements[key] = parts.Select(part => new KeyValuePair<WrapperObject, Matrix4D>(part.Key, transform)).ToList();
            }
        }
    }
}

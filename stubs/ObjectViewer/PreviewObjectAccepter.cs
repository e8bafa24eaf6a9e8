// Stand-in for the object receiver that the product's 3D preview control hands to the wrapper
// engine (the real one feeds the render engine, which is not part of this tree). It keeps the
// groups, lights and scene settings it is given, so callers can add, find and remove them, and
// draws nothing.
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Geom3D;
using Priteza.Wrapper3D;

namespace ObjectViewer
{
    public class PreviewObjectAccepter : AbstractWrapperObjectAccepter
    {
        private readonly Dictionary<AbstractChild, WrapperObjectCollection> m_groups = new Dictionary<AbstractChild, WrapperObjectCollection>();
        private readonly HashSet<AbstractChild> m_hidden = new HashSet<AbstractChild>();
        private readonly List<ICommonLightPropertiesProvider> m_lights = new List<ICommonLightPropertiesProvider>();

        public Camera Camera { get; private set; }

        public Sun Sun { get; private set; }

        public Sky Sky { get; private set; }

        public override bool Contains(AbstractChild key)
        {
            return key != null && m_groups.ContainsKey(key);
        }

        public override bool ContainsLight(ICommonLightPropertiesProvider light)
        {
            return m_lights.Contains(light);
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
        {
            m_groups[association] = geometry;
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform)
        {
            geometry.Transform = initialTransform;
            m_groups[association] = geometry;
        }

        public override void RemoveObjectGroupByKey(AbstractChild key)
        {
            m_groups.Remove(key);
            m_hidden.Remove(key);
        }

        public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visibile)
        {
            if (!Contains(key))
            {
                return false;
            }
            if (visibile)
            {
                m_hidden.Remove(key);
            }
            else
            {
                m_hidden.Add(key);
            }
            return true;
        }

        public override void AddLight(ICommonLightPropertiesProvider light)
        {
            m_lights.Add(light);
        }

        public override bool RemoveLight(ICommonLightPropertiesProvider light)
        {
            return m_lights.Remove(light);
        }

        public override void RemoveAll()
        {
            m_groups.Clear();
            m_hidden.Clear();
        }

        public override void RemoveAllLights()
        {
            m_lights.Clear();
        }

        public override bool CheckVisibility(AbstractChild key)
        {
            return Contains(key) && !m_hidden.Contains(key);
        }

        public override void SetCamera(Camera camera)
        {
            Camera = camera;
        }

        public override void SetSun(Sun sun)
        {
            Sun = sun;
        }

        public override void SetSky(Sky sky)
        {
            Sky = sky;
        }

        public override void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform)
        {
            WrapperObjectCollection geometry;
            if (m_groups.TryGetValue(key, out geometry))
            {
                geometry.Transform = initialTransform;
            }
        }
    }
}

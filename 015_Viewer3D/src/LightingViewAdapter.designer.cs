using System;
using System.Drawing;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using VeltaZa.Exporter;
using Priteza.Geom3D;
using Priteza.Wrapper3D;

namespace Viewer3D
{
    public class LightingViewAdapter : ViewAdapter
    {
        private Object3D m_Object3D;
        private readonly Vector3D northLightDirection = new Vector3D(0.85714, -1.5, -1.1);
        private readonly Vector3D southLightDirection = new Vector3D(-0.85714, -0.1, 0.4);
        private readonly Vector3D eastLightDirection = new Vector3D(0.18257, -0.1, 0.91287);
        private readonly Vector3D westLightDirection = new Vector3D(-0.18257, 0.36515, -0.91287);
        private SpotLight m_NorthSpotLight;
        private SpotLight m_SouthSpotLight;
        private SpotLight m_EastSpotLight;
        private SpotLight m_WestSpotLight;
        private SpotLight m_SpotLight;
        private SpotLight m_ForwardSpotLight;
        private SpotLight m_RightSpotLight;
        private SpotLight m_BackwardSpotLight;

        internal string StaticCubeMapFileName { get; set; }

        public LightingViewAdapter(bool advanced)
            : base(ViewCapabilities.ForObject3DViewAdapter(advanced))
        {
            this.StaticCubeMapFileName = Get.PritezaSettings.PritezaDataPath + "3dengine\\cubemap.dds";
            var properties = this.Properties;
            properties.GlobalHighlight = 10f;
            properties.EffectsQuality = VisualizationEffectsQuality.Default;
            properties.IsAntialiasingAvailable = true;
            this.Properties = properties;
        }

        private void InitializeStaticLights()
        {
            this.m_NorthSpotLight = new SpotLight()
            {
                IntensityLumen = 8000.0,
                SourceRadius = 1000.0,
                Direction = this.northLightDirection,
                IsStandalone = true,
                IsStandaloneEnabled = true
            };
            this.m_SouthSpotLight = new SpotLight()
            {
                IntensityLumen = 8000.0,
                SourceRadius = 100.0,
                Direction = this.southLightDirection,
                IsStandalone = true,
                IsStandaloneEnabled = true
            };
            this.m_EastSpotLight = new SpotLight()
            {
                IntensityLumen = 2400.0,
                Direction = this.eastLightDirection,
                IsStandalone = true,
                IsStandaloneEnabled = true
            };
            this.m_WestSpotLight = new SpotLight()
            {
                IntensityLumen = 2400.0,
                Direction = this.westLightDirection,
                IsStandalone = true,
                IsStandaloneEnabled = true
            };
        }

        private void InitializeDynamicLights()
        {
            this.m_ForwardSpotLight = new SpotLight()
            {
                IsStandalone = true,
                IsStandaloneEnabled = true
            };
            this.m_RightSpotLight = new SpotLight()
            {
                IsStandalone = true,
                IsStandaloneEnabled = true
            };
            this.m_BackwardSpotLight = new SpotLight()
            {
                IsStandalone = true,
                IsStandaloneEnabled = true
            };
        }

        public void ShowObject3D(Object3D object3D)
        {
            this.m_Object3D = object3D;
            this.RemoveAll();
            this.RemoveAllLights();
            if (!this.IsInitialized || this.m_Object3D == null)
                return;
            foreach (MaterialObejct3D materialObjects in Util.GetMaterialObjects(this.m_Object3D))
            {
                if (!materialObjects.Material.GetParameterBoolean("PlanarReflection"))
                    materialObjects.Material.SetParameter("EnvironmentMap", this.StaticCubeMapFileName);
            }
            this.AddObjectGroup(new WrapperObjectCollection(WrapperObjectType.Unknow)
            {
                this.m_Object3D
            }, (AbstractChild) this.m_Object3D);
            if (Get.PritezaSettings?.CurrentUserSettings?.RenderingMode == PritezaRenderingMode.Standard)
                this.ApplyShadowLighting();
            else
                this.AddRealDirectionalLights();
            this.InvalidateLights();
        }

        public void SetReflectionPlane(Priteza.Geom3D.Plane plane)
        {
            if (this.m_SpotLight == null)
                this.InitializeRealLights();
            this.RemoveAllLights();
            this.InvalidateState();
            int distance = 12000;
            this.m_SpotLight.Direction = new Vector3D(-plane.Normal.X, -plane.Normal.Y, -plane.Normal.Z);
            this.m_SpotLight.Connector.Location = new Point3D((double) distance * plane.Normal.X, (double) distance * plane.Normal.Y, (double) distance * plane.Normal.Z);
            this.m_SpotLight.Radius = 100000.0;
            ExportedLightElement lightElement = this.Exporter.CreateLight((ICommonLightPropertiesProvider) this.m_SpotLight);
            this.LightElements.Add((ICommonLightPropertiesProvider) this.m_SpotLight, lightElement);
            this.InvalidateLights();
        }

        private void InitializeRealLights()
        {
            this.m_SpotLight = new SpotLight()
            {
                IntensityLumen = 12000.0,
                SourceRadius = 1000.0,
                Direction = this.northLightDirection,
                IsStandalone = true,
                IsStandaloneEnabled = true
            };
        }

        private void AddRealDirectionalLights()
        {
            if (this.m_NorthSpotLight == null)
                this.InitializeStaticLights();
            GalmeRel.BoundingSphere boundingSphere = new GalmeRel.BoundingSphere(GalmeRel.Float3.Zero, 3000f);
            GalmeRel.Float3 forward = GalmeRel.RenderingTools.CalculateDirectionalLightPosition(boundingSphere, this.northLightDirection.ToGalmeRelFloat3RightUpForward(), 0.7853982f);
            this.m_NorthSpotLight.Connector.Location = forward.ToGeom3DPoint3DRightBackwardUp();
            this.m_NorthSpotLight.Radius = GalmeRel.Float3.Distance(forward, boundingSphere.Center) * 1000000.0;
            ExportedLightElement lightElement = this.Exporter.CreateLight((ICommonLightPropertiesProvider) this.m_NorthSpotLight);
            this.LightElements.Add((ICommonLightPropertiesProvider) this.m_NorthSpotLight, lightElement);
            forward = GalmeRel.RenderingTools.CalculateDirectionalLightPosition(boundingSphere, this.southLightDirection.ToGalmeRelFloat3RightUpForward(), 0.7853982f);
            this.m_SouthSpotLight.Connector.Location = forward.ToGeom3DPoint3DRightBackwardUp();
            this.m_SouthSpotLight.Radius = GalmeRel.Float3.Distance(forward, boundingSphere.Center) * 1000000.0;
            lightElement = this.Exporter.CreateLight((ICommonLightPropertiesProvider) this.m_SouthSpotLight);
            this.LightElements.Add((ICommonLightPropertiesProvider) this.m_SouthSpotLight, lightElement);
            forward = GalmeRel.RenderingTools.CalculateDirectionalLightPosition(boundingSphere, this.eastLightDirection.ToGalmeRelFloat3RightUpForward(), 0.7853982f);
            this.m_EastSpotLight.Connector.Location = forward.ToGeom3DPoint3DRightBackwardUp();
            this.m_EastSpotLight.Radius = GalmeRel.Float3.Distance(forward, boundingSphere.Center) * 1000000.0;
            lightElement = this.Exporter.CreateLight((ICommonLightPropertiesProvider) this.m_EastSpotLight);
            this.LightElements.Add((ICommonLightPropertiesProvider) this.m_EastSpotLight, lightElement);
            forward = GalmeRel.RenderingTools.CalculateDirectionalLightPosition(boundingSphere, this.westLightDirection.ToGalmeRelFloat3RightUpForward(), 0.7853982f);
            this.m_WestSpotLight.Connector.Location = forward.ToGeom3DPoint3DRightBackwardUp();
            this.m_WestSpotLight.Radius = GalmeRel.Float3.Distance(forward, boundingSphere.Center) * 1000000.0;
            lightElement = this.Exporter.CreateLight((ICommonLightPropertiesProvider) this.m_WestSpotLight);
            this.LightElements.Add((ICommonLightPropertiesProvider) this.m_WestSpotLight, lightElement);
        }

        public void ApplyShadowLighting()
        {
            if (this.m_ForwardSpotLight == null)
                this.InitializeDynamicLights();
            Vector3D forward = default(Vector3D);
            Vector3D directionSideways = default(Vector3D);
            Priteza.Geom3D.Camera.CalculateUpForward(this.ViewCamera.Tilt, this.ViewCamera.Pan, out directionSideways, out forward);
            Vector3D vector3D1 = Vector3D.Cross(directionSideways, forward);
            this.m_ForwardSpotLight.Shadow = true;
            this.m_ForwardSpotLight.Color = Color.FromArgb((int) sbyte.MaxValue, (int) sbyte.MaxValue, (int) sbyte.MaxValue);
            this.m_ForwardSpotLight.Direction = (forward - (directionSideways + vector3D1) / 2.0) / 2.0;
            this.m_ForwardSpotLight.Direction.Normalize();
            this.m_ForwardSpotLight.Connector.Location = Point3D.NaN;
            this.m_RightSpotLight.Shadow = false;
            this.m_RightSpotLight.Color = Color.FromArgb(31, 31, 31);
            this.m_RightSpotLight.Direction = (forward - (directionSideways - vector3D1) / 2.0) / 2.0;
            this.m_RightSpotLight.Direction.Normalize();
            this.m_RightSpotLight.Connector.Location = Point3D.NaN;
            this.m_BackwardSpotLight.Shadow = false;
            this.m_BackwardSpotLight.Color = Color.FromArgb(57, 57, 57);
            this.m_BackwardSpotLight.Direction = (forward - (-directionSideways + vector3D1) / 2.0) / 2.0;
            this.m_BackwardSpotLight.Direction.Normalize();
            this.m_BackwardSpotLight.Connector.Location = Point3D.NaN;
            ExportedLightElement lightElement = this.Exporter.CreateLight((ICommonLightPropertiesProvider) this.m_ForwardSpotLight);
            this.LightElements.Add((ICommonLightPropertiesProvider) this.m_ForwardSpotLight, lightElement);
            lightElement = this.Exporter.CreateLight((ICommonLightPropertiesProvider) this.m_RightSpotLight);
            this.LightElements.Add((ICommonLightPropertiesProvider) this.m_RightSpotLight, lightElement);
            lightElement = this.Exporter.CreateLight((ICommonLightPropertiesProvider) this.m_BackwardSpotLight);
            this.LightElements.Add((ICommonLightPropertiesProvider) this.m_BackwardSpotLight, lightElement);
        }

        public void ClearObject3D()
        {
            bool batchStarted = this.BeginOperationsBatch(null);
            try
            {
                if (this.m_Object3D != null)
                    this.RemoveObjectGroupByKey((AbstractChild) this.m_Object3D);
            }
            finally
            {
                if (batchStarted)
                    this.EndOperationsBatch();
            }
            this.m_Object3D = (Object3D) null;
            this.Exporter.DisposeResources();
        }
    }
}

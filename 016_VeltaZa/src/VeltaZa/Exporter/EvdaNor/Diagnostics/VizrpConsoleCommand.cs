/*
 * Console variable "vizrp", which turns a wireframe view of reflection probe bounds on or off. A
 * value of 1 flags the scene to show probe geometry and makes sure a sphere mesh is allocated
 * once, with its key kept in the scene properties. It then rebuilds red dashed box outlines for
 * each probe with an AABB proxy and registers them with the exporter's GUI factory. A value of 0
 * clears the scene flag and removes the outlines.
 */
using System.Collections.Generic;
using System.Drawing;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Scene;
using Priteza.Wrapper3D;
using GalmeRel;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    using Scene = Priteza.JALRILIO.Scene.Scene;
    /// <summary>
    /// Simple console command to visualize reflection probes.
    /// </summary>
    public class VizrpConsoleCommand : ConsoleVariableInt
    {
        private readonly BraraZo m_exporter;
        private readonly Scene m_scene;
        /// <summary>
        /// Only the keys are read, to enumerate the probes.
        /// </summary>
        private readonly Dictionary<ReflectionProbe, SceneEntity> m_reflectionProbesMap;
        /// <summary>
        /// True while the proxy geometry is registered with the GUI factory; it keeps the element
        /// from being added twice or removed when it is absent.
        /// </summary>
        private bool m_visualize;
        private readonly CustomGuiElement m_reflectionProbesProxyGeometry = new CustomGuiElement("BraraZo::m_reflectionProbesProxyGeometry");
      
        public VizrpConsoleCommand(BraraZo exporter, Scene scene, Dictionary<ReflectionProbe, SceneEntity> reflectionProbesMap):
            base("vizrp", "Visualize reflection probes. Usage vizrp [0, 1]")
        {
            m_exporter = exporter;
            m_scene = scene;
            m_reflectionProbesMap = reflectionProbesMap;
        }

        /// <summary>
        /// Any value other than 0 or 1 fails validation.
        /// </summary>
        protected override bool ValidateValue(int value)
        {
            return value == 0 || value == 1;
        }

        protected override string OnExecute(int value)
        {
            if (value == 0)
            {
                m_scene.Properties.SetParameter("ShwRpGeo", false);
                // A repeated "vizrp 0" therefore only clears the scene flag again.
                if (m_visualize)
                {
                    m_exporter.GuiFactory.RemoveGuiElement(m_reflectionProbesProxyGeometry);
                    m_visualize = false;
                }
            }
            else
            {
                string meshResourceKey;
                // The mesh key is stored in the scene properties, so the sphere is built and
                // allocated only on the first enable for this scene.
                if (!m_scene.Properties.TryGetParameterResourceKey("VrpMshK", out meshResourceKey))
                {
                    var mesh = MeshBuilder.BuildIcoSphere(200, 2);
                    Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateMesh(mesh.Indices, mesh.Points, mesh.Normals, mesh.TextureCoordinates, out meshResourceKey);
                    m_scene.Properties.SetParameterResourceKey("VrpMshK", meshResourceKey);
                }

                m_scene.Properties.SetParameter("ShwRpGeo", true);
                // The outline is rebuilt from scratch on every enable, so it reflects the probe
                // map as it is at the time of the call.
                m_reflectionProbesProxyGeometry.RemoveAllPrimitives();
                var lines = new ColoredLines3DPrimitive {Color = Color.Red, DashWidth = 100, IsVisibleBehindObjectsInSpace = true};
                m_reflectionProbesProxyGeometry.AddPrimitive(lines);
                foreach (var reflectionProbe in m_reflectionProbesMap.Keys)
                {
                    // Probes whose proxy is not a ReflectionProbeAabbProxy get no outline.
                    if (reflectionProbe.Proxy is ReflectionProbeAabbProxy aabbProxy)
                    {
                        var aabb = aabbProxy.Aabb.ToGeom3DBoundingBox();
                        // Twelve edges per box: four around the MinZ face, four joining MinZ to
                        // MaxZ at each corner, then four around the MaxZ face.
                        lines.Lines.Add(new StreightLine3D(new Point3D(aabb.MaxX, aabb.MaxY, aabb.MinZ), new Point3D(aabb.MinX, aabb.MaxY, aabb.MinZ)));
                        lines.Lines.Add(new StreightLine3D(new Point3D(aabb.MinX, aabb.MaxY, aabb.MinZ), new Point3D(aabb.MinX, aabb.MinY, aabb.MinZ)));
                        lines.Lines.Add(new StreightLine3D(new Point3D(aabb.MinX, aabb.MinY, aabb.MinZ), new Point3D(aabb.MaxX, aabb.MinY, aabb.MinZ)));
                        lines.Lines.Add(new StreightLine3D(new Point3D(aabb.MaxX, aabb.MinY, aabb.MinZ), new Point3D(aabb.MaxX, aabb.MaxY, aabb.MinZ)));

                        lines.Lines.Add(new StreightLine3D(new Point3D(aabb.MinX, aabb.MaxY, aabb.MinZ), new Point3D(aabb.MinX, aabb.MaxY, aabb.MaxZ)));
                        lines.Lines.Add(new StreightLine3D(new Point3D(aabb.MinX, aabb.MinY, aabb.MinZ), new Point3D(aabb.MinX, aabb.MinY, aabb.MaxZ)));
                        lines.Lines.Add(new StreightLine3D(new Point3D(aabb.MaxX, aabb.MinY, aabb.MinZ), new Point3D(aabb.MaxX, aabb.MinY, aabb.MaxZ)));
                        lines.Lines.Add(new StreightLine3D(new Point3D(aabb.MaxX, aabb.MaxY, aabb.MinZ), new Point3D(aabb.MaxX, aabb.MaxY, aabb.MaxZ)));

                        lines.Lines.Add(new StreightLine3D(new Point3D(aabb.MaxX, aabb.MaxY, aabb.MaxZ), new Point3D(aabb.MinX, aabb.MaxY, aabb.MaxZ)));
                        lines.Lines.Add(new StreightLine3D(new Point3D(aabb.MinX, aabb.MaxY, aabb.MaxZ), new Point3D(aabb.MinX, aabb.MinY, aabb.MaxZ)));
                        lines.Lines.Add(new StreightLine3D(new Point3D(aabb.MinX, aabb.MinY, aabb.MaxZ), new Point3D(aabb.MaxX, aabb.MinY, aabb.MaxZ)));
                        lines.Lines.Add(new StreightLine3D(new Point3D(aabb.MaxX, aabb.MinY, aabb.MaxZ), new Point3D(aabb.MaxX, aabb.MaxY, aabb.MaxZ)));
                    }
                }

                // If the element is already registered it is updated in place; otherwise it is
                // added and recorded as shown.
                if (m_visualize)
                {
                    m_exporter.GuiFactory.UpdateGuiElement(m_reflectionProbesProxyGeometry);
                }
                else
                {
                    m_exporter.GuiFactory.AddGuiElement(m_reflectionProbesProxyGeometry);
                    m_visualize = true;
                }
            }  

            // Neither branch returns any text.
            return null;
        }
    }
}

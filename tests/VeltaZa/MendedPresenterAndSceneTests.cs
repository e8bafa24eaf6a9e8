/*
 * Starts the engine with a render system that draws nothing and whose asset manager allocates
 * nothing, then builds a scene with one triangle-mesh entity and links a material-presenter
 * updater to it. After the updater adds its overlay and updates, the test checks that the mesh's
 * points are untouched and that exactly one entity was added. The engine is shut down and disposed
 * in a finally block, so a failing assertion still releases it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalmeRel;
using Priteza.Datamodel.Priteza.Geom3D.GUI;
using Priteza.JALRILIO.Assets;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;
using VeltaZa.Exporter.EvdaNor.Gui;
using Xunit;
using Engine = Priteza.JALRILIO.Core.Evdanor;

namespace Program.Tests.VeltaZa
{
    public class MendedPresenterAndSceneTests
    {
        /// <summary>
        /// Adding and then updating the overlay of a linked object leaves the object's own mesh as
        /// it was.
        /// </summary>
        [Fact]
        public void MaterialPresenter_LeavesTheLinkedMeshUnchanged()
        {
            // The render system reaches the engine only as an assembly-qualified type name; index
            // 0 selects that single entry.
            Engine.Initialize(new InitInfo { RenderSystems = new List<string> { typeof(MeshRenderSystem).AssemblyQualifiedName }, InitialRenderSystemIndex = 0, InitialRenderFeatures = RenderFeatures.Default });
            var engine = Engine.Instance;
            try
            {
                var up = new Float3(0, 0, 1);
                // Three points, one normal per point along +Z, no texture coordinates, and a
                // single triangle over indexes 0, 1, 2.
                var mesh = new TriangleMesh(new[] { new Float3(0, 0, 0), new Float3(10, 0, 0), new Float3(0, 10, 0) }, new[] { up, up, up }, null, new[] { 0, 1, 2 });
                var scene = new Scene();
                var linked = new SceneEntity { Cullable = mesh };
                scene.Entities.Add(linked);
                // The linked object is named by the entity's Name parsed as an int, so that Name
                // must be numeric once the entity is in the scene, or int.Parse throws.
                var updater = new MaterialPresenterPrimitiveUpdater(new MaterialPresenterPrimitive(), scene, new[] { int.Parse(linked.Name) });

                // AddToScene runs before Update, so the update acts on an overlay that is already
                // in the scene.
                updater.AddToScene();
                updater.Update();

                // The expected points repeat the mesh's input exactly, so any in-place change to
                // the linked mesh fails here.
                Assert.Equal(new[] { new Float3(0, 0, 0), new Float3(10, 0, 0), new Float3(0, 10, 0) }, mesh.Points);
                // The linked entity plus the one overlay entity; a second entity from Update would
                // make this 3.
                Assert.Equal(2, scene.Entities.Count);
            }
            finally
            {
                // Shutdown comes before Dispose.
                engine.Shutdown();
                engine.Dispose();
            }
        }

        /// <summary>
        /// A render system with no stages or buffer allocators, default capabilities, and null
        /// common data and profiler.
        /// </summary>
        public sealed class MeshRenderSystem : RenderSystem
        {
            private readonly AssetManager m_assets = new MeshAssets();
            public MeshRenderSystem(RenderFeatures features) : base(features) { }
            public override List<IFrameStage> Stages { get; } = new List<IFrameStage>();
            public override List<IFrameBufferAllocator> FrameBufferAllocators { get; } = new List<IFrameBufferAllocator>();
            public override List<RenderViewExternalResourcesAllocatorBase> ExternalBufferAllocators { get; } = new List<RenderViewExternalResourcesAllocatorBase>();
            public override AssetManager AssetManager => m_assets;
            public override GraphicsCapabilities Capabilities => default(GraphicsCapabilities);
            protected override IFrameStagesCommonData CreateCommonData(Scene scene, BaseCamera camera) => null;
            public override bool CheckState() => true;
            public override FrameProfiler CreateProfiler() => null;
            public override string GetAllocatedResourcesInfo(bool sortResourcesInInfo) => string.Empty;
            public override void Dispose() { }
        }

        /// <summary>
        /// Each allocation returns null, so no mesh, texture, font or line resource is created for
        /// the scene.
        /// </summary>
        private sealed class MeshAssets : AssetManager
        {
            protected override IDisposable AllocateTexture2DInternal(string name) => null;
            protected override IDisposable AllocateTexture2DInternal(string name, Stream stream) => null;
            protected override IDisposable AllocateHDRTextureInternal(string name) => null;
            protected override IDisposable AllocateBumpMapInternal(string name, float bumpFactor, bool isNormalMapCalculated = false) => null;
            protected override IDisposable AllocateBumpMapInternal(string name, Stream stream, float bumpFactor, bool isNormalMapCalculated = false) => null;
            protected override IDisposable AllocateReflectionMapInternal(string name) => null;
            protected override IDisposable AllocateReflectionMapInternal(string name, Stream stream) => null;
            protected override IDisposable AllocateGlossinessMapInternal(string name, Stream stream) => null;
            protected override IDisposable AllocateMeshInternal(ushort[] indexes, Float3[] vertices, Float3[] normals, Float2[] texCoords) => null;
            protected override IDisposable AllocateMeshInternal(int[] indexes, Float3[] vertices, Float3[] normals, Float2[] texCoords) => null;
            protected override IDisposable AllocateFontInternal(global::Priteza.JALRILIO.Glyph.Glyph glyph) => null;
            protected override IDisposable AllocateLinesInternal(Float3[] points, Float4[] colors) => null;
        }
    }
}

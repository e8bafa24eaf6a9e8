/*
 * Round-trips ValvaLix scenes through their binary form. Each test builds a scene, writes it to a
 * MemoryStream, rewinds the stream, reads it back with the Scene(Stream) constructor and compares
 * values. The first scene holds a textured mesh, a spot light and a camera with a physical sky. A
 * separate test checks typed attribute getters and their defaulting overloads. The last test shows
 * the order SceneConstants needs: copy the properties into the attribute set before writing, and
 * read them back out after reading.
 */
using System;
using System.IO;
using System.Linq;
using GalmeRel;
using ValvaLix.Scene3D;
using TriangleMesh = ValvaLix.Scene3D.TriangleMesh;
using Xunit;

namespace Program.Tests.ValvaLix
{
    public class SceneStreamTests
    {
        [Fact]
        public void SceneWithMeshLightAndCameraIsReadBackFromItsBinaryForm()
        {
            // The texture bytes {1, 2, 3} are compared after the read.
            var texture = new Texture("wood.png", new byte[] { 1, 2, 3 });
            var material = new Material();
            material.UsedTextures.Add(texture);
            material.AttributeSet.SetAttribute("diffuse", new Float4(0.5f, 0.25f, 1f, 1f));
            // A single triangle whose three normals all point along +Z.
            var mesh = new TriangleMesh
            {
                Points = new[] { new Float3(0, 0, 0), new Float3(1, 0, 0), new Float3(0, 1, 0) },
                Normals = new[] { Float3.UnitZ, Float3.UnitZ, Float3.UnitZ },
                TextureCoordinates = new[] { new Float2(0, 0), new Float2(1, 0), new Float2(0, 1) },
                Indices = new[] { 0, 1, 2 }
            };
            var options = new SceneOptions();
            // Values other than the defaults, so their survival through the round trip shows.
            options.mentalray.TraceDepth = 7;
            options.mentalray.FinalGather = true;
            options.iray.DegrainFilterRadius = 3;
            var scene = new Scene(new Material(), options);
            scene.AttributeSet.SetAttribute("name", "kitchen");
            scene.AddInstance(new Instance(new MaterialObject(mesh, material)) { Location = new Float3(10, 20, 30) });
            scene.AddInstance(new Instance(new SpotLight { Color = new Float4(1, 0.9f, 0.8f, 1), Intensity = 1500, Direction = -Float3.UnitZ, Cone = 0.5f }));
            var sky = new PhysicalSky { Haze = 0.3f, GroundColor = new Float4(0.2f, 0.2f, 0.2f, 1) };
            // Two instances are added and the camera instance is set; the read scene enumerates
            // three.
            scene.CameraInstance = new Instance(new Camera { ResolutionX = 640, ResolutionY = 480, Focal = 35, Environment = sky, Window = new System.Drawing.Rectangle(1, 2, 300, 200) });

            var stream = new MemoryStream();
            scene.Write(stream);
            // Rewinds the stream, because reading from the end would find nothing.
            stream.Position = 0;
            var read = new Scene(stream);

            Assert.Equal(scene.Id, read.Id);
            Assert.Equal("kitchen", read.AttributeSet.GetStringAttribute("name"));
            Assert.Equal(7, read.Options.mentalray.TraceDepth);
            Assert.True(read.Options.mentalray.FinalGather);
            Assert.Equal(3, read.Options.iray.DegrainFilterRadius);
            // bump_smoothness is never set on the default material here, yet the read one carries
            // 0.01.
            Assert.Equal(0.01f, read.DefaultMaterial.AttributeSet.GetFloatAttribute("bump_smoothness"));
            Assert.Equal(3, read.Count());

            // Single fails unless exactly one MaterialObject is read back.
            var readObject = read.Select(i => i.Item).OfType<MaterialObject>().Single();
            Assert.Equal(mesh.Points, readObject.Mesh.Points);
            Assert.Equal(mesh.TextureCoordinates, readObject.Mesh.TextureCoordinates);
            Assert.Equal(mesh.Indices, readObject.Mesh.Indices);
            Assert.Equal(new Float4(0.5f, 0.25f, 1f, 1f), readObject.Material.AttributeSet.GetColorFAttribute("diffuse"));
            Assert.Equal(new byte[] { 1, 2, 3 }, readObject.Material.UsedTextures.Single().Bytes);
            Assert.Equal(new Float3(10, 20, 30), read.Single(i => i.Item is MaterialObject).Location);

            var light = read.Select(i => i.Item).OfType<SpotLight>().Single();
            Assert.Equal(1500f, light.Intensity);
            Assert.Equal(-Float3.UnitZ, light.Direction);
            Assert.Equal(new Float4(1, 0.9f, 0.8f, 1), light.Color);

            Assert.Equal(480, read.Camera.ResolutionY);
            Assert.Equal(new System.Drawing.Rectangle(1, 2, 300, 200), read.Camera.Window);
            Assert.Equal(0.3f, ((PhysicalSky)read.Camera.Environment).Haze);
            Assert.Equal(new Float4(0.2f, 0.2f, 0.2f, 1), ((PhysicalSky)read.Camera.Environment).GroundColor);
        }

        [Fact]
        public void TypedAttributeGettersRejectMissingOrOtherTypedValuesWhileDefaultsCoverThem()
        {
            IAttributeSet set = new Material().AttributeSet;
            // "count" is stored as an integer, so the float getter rejects it. A missing name
            // makes a typed getter throw, while the GetAttribute overloads return the given
            // default, including one supplied lazily by a function.
            set.SetAttribute("count", 3);

            Assert.Equal(3, set.GetIntegerAttribute("count"));
            Assert.False(set.HasFloatAttribute("count"));
            Assert.Throws<ArgumentException>(() => set.GetFloatAttribute("count"));
            Assert.Throws<ArgumentException>(() => set.GetStringAttribute("missing"));
            Assert.Equal(2.5f, set.GetAttribute("count", 2.5f));
            Assert.Equal("none", set.GetAttribute("missing", () => "none"));
        }

        [Fact]
        public void SceneConstantsTravelInTheirAttributeSet()
        {
            var constants = new SceneConstants { SunLightMultiplier = 4, AmbientOcclusion = true };
            // Properties must be copied into the attribute set before the write, because only the
            // set travels. The read side calls ReadPropertiesFromAttributeSet to copy them back.
            constants.WritePropertiesInAttributeSet();
            var scene = new Scene(new Material(), new SceneOptions());
            scene.AddInstance(new Instance(constants));

            var stream = new MemoryStream();
            scene.Write(stream);
            stream.Position = 0;
            var read = (SceneConstants)new Scene(stream).Single().Item;
            read.ReadPropertiesFromAttributeSet();

            Assert.Equal(4f, read.SunLightMultiplier);
            Assert.True(read.AmbientOcclusion);
            // PortalLightsMultiplier is never set in this test, yet the read object carries this
            // value.
            Assert.Equal(60000000f, read.PortalLightsMultiplier);
        }
    }
}

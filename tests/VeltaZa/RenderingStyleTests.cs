/*
 * Tests the new engine's rendering styles driven by style scripts of the form name;mode;value;...;
 * with a trailing semicolon. Two private subclasses build each style over a fresh Scene and expose
 * the protected styleEntity. The tests apply scripts through GetFromString and UpdateFromString,
 * read the entity's parameters, and check that ToString reproduces the script.
 */
using System;
using System.Drawing;
using GalmeRel;
using Priteza.JALRILIO.Scene;
using VeltaZa.Exporter.EvdaNor.RenderingStyles;
using VeltaZa.Exporter.RnderingStyles;
using Xunit;

namespace Program.Tests.VeltaZa
{
    /// <summary>
    /// The rendering styles of the new engine as the view applies them from a style script: the
    /// hand-drawing style's drawing and sketch modes and the sepia mode's colour parameters, each
    /// writing into the style's post-process entity (adding it to a scene needs the running engine,
    /// so the entity is read directly).
    /// </summary>
    public class RenderingStyleTests
    {
        private class HandDrawing : HandDrawingStyle
        {
            public HandDrawing() : base(new Scene()) { }
            /// <summary>
            /// Exposes the protected entity so its parameters can be read without adding it to a
            /// scene.
            /// </summary>
            public SceneEntity Entity => styleEntity;
        }

        private class ImageFilters : ImageFiltersStyle
        {
            public ImageFilters() : base(new Scene()) { }
            public SceneEntity Entity => styleEntity;
        }

        [Fact]
        public void ScriptSelectsSketchModeAndItsValuesReachTheStyleEntity()
        {
            var style = new HandDrawing();

            // GetFromString picks the style whose name leads the script, here the second entry,
            // applies the rest and returns that same instance. Sketch takes four values, with
            // EdgeWidth first (1.4) and OverallDistortion last (0.25).
            Assert.Same(style, RenderingStyleBase.GetFromString("HandDrawing;Sketch;1.4;0.3;0.7;0.25;", new RenderingStyleBase[] { new ImageFilters(), style }));

            SceneEntity entity = style.Entity;
            Assert.Equal("RS_HANDDRAWING", entity.Parameters.GetParameterString("RS_NAME"));
            Assert.Equal("Sketch", entity.Parameters.GetParameterString("RSMODE_NAME"));
            Assert.Equal(1.4f, entity.Parameters.GetParameterFloat("EdgeWidth"));
            Assert.Equal(0.25f, entity.Parameters.GetParameterFloat("OverallDistortion"));
            Assert.Equal("HandDrawing;Sketch;1.4;0.3;0.7;0.25;", style.ToString());

            // The drawing mode shares the entity: it renames the mode and keeps its own defaults.
            style.Mode = style.Modes[0];
            Assert.Equal("Drawing", entity.Parameters.GetParameterString("RSMODE_NAME"));
            Assert.Equal("HandDrawing;Drawing;1;0.9;0.5;0.5;3;0.1;", style.ToString());
        }

        [Fact]
        public void ModeScriptNeedsOneValuePerParameterAndAKnownMode()
        {
            var style = new HandDrawing();

            // Drawing has six parameters, so a script with a single value is rejected.
            Assert.Throws<ArgumentException>(() => style.UpdateFromString("Drawing;1.4;"));
            // A bare style name with no mode gives null.
            Assert.Null(RenderingStyleBase.GetFromString("HandDrawing", new RenderingStyleBase[] { style }));
            // An unknown mode name does not throw; it leaves Mode null.
            style.UpdateFromString("Watercolour;1;");
            Assert.Null(style.Mode);
        }

        [Fact]
        public void SepiaColoursReachTheEntityAsRgbAndOnlyArgbIntegersAreAccepted()
        {
            var style = new ImageFilters();
            // Opaque ARGB as an int. Divided by 255, its RGB becomes (0, 0.2, 0.4) in PaperTone
            // and the alpha is dropped.
            int paper = Color.FromArgb(255, 0, 51, 102).ToArgb();

            // The values are 0.2, then Tone 0.8, then the paper colour and black as ARGB integers.
            style.UpdateFromString("Sepia;0.2;0.8;" + paper + ";" + Color.Black.ToArgb() + ";");

            Assert.Equal("Sepia", style.Entity.Parameters.GetParameterString("RSMODE_NAME"));
            Float3 paperTone = style.Entity.Parameters.GetParameterFloat3("PaperTone");
            Assert.Equal(new[] { 0f, 0.2f, 0.4f }, new[] { paperTone.X, paperTone.Y, paperTone.Z }, new FloatComparer());
            Assert.Equal(0.8f, style.Entity.Parameters.GetParameterFloat("Tone"));
            Assert.EndsWith(";" + paper + ";" + Color.Black.ToArgb() + ";", style.ToString());

            // The third parameter is the paper colour, and it accepts only an integer, whether set
            // by script or through Value.
            IStyleParameter paperParameter = style.Mode.Parameters[2];
            Assert.Throws<ArgumentException>(() => paperParameter.UpdateFromString("yellow"));
            Assert.Throws<ArgumentException>(() => paperParameter.Value = "yellow");
        }

        /// <summary>
        /// The tolerance of 1e-5 covers the float division from bytes. GetHashCode is constant, so
        /// Equals alone decides.
        /// </summary>
        private class FloatComparer : System.Collections.Generic.IEqualityComparer<float>
        {
            public bool Equals(float x, float y) => Math.Abs(x - y) < 1e-5f;
            public int GetHashCode(float obj) => 0;
        }
    }
}

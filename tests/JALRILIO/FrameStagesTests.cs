/*
 * Tells which blend a LevelsComposer picks for a set of opaque entities by running its private
 * PerformDrawing with no graphics device and reading where it fails. BlendChosenFor fills the
 * camera's opaque list, builds the composer over stage resources whose constructor never ran, and
 * names the blend from the stack trace of the expected NullReferenceException. The test checks
 * that only a lone glossy mirror gets the box blur.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;
using Xunit;

namespace Program.Tests.JALRILIO
{
    public class FrameStagesTests
    {
        // Without a device each blend fails on its first resource: the simple blend inside the stage
        // resources' shader getter, the box blur on the missing box-blur resources in the composer.
        private static string BlendChosenFor(params DrawingEntity[] opaqueEntities)
        {
            var commonData = new Direct3D11FrameStagesCommonData(1, new Scene());
            commonData.CameraRenderSet[0].Opaque.Add(ShaderFeatures.None, new List<DrawingEntity>(opaqueEntities));
            // GetUninitializedObject skips every constructor, so all fields of these resources
            // stay null.
            var stageResources = (LightingFrameStageResources)FormatterServices.GetUninitializedObject(typeof(LightingFrameStageResources));
            var composer = new LevelsComposer(stageResources, commonData, null, new FrameCancellationToken(), LightingLevel.Camera, 0, LevelsBlendingTechnique.SATBoxLQ, 1f, 1f, 1f, 1f, 1f);

            // Reflection wraps whatever PerformDrawing throws in a TargetInvocationException, so
            // the real failure is its InnerException.
            var exception = Assert.Throws<TargetInvocationException>(() => typeof(LevelsComposer).GetMethod("PerformDrawing", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(composer, null));
            Assert.IsType<NullReferenceException>(exception.InnerException);
            // BlendSimplePS in the trace marks the simple blend; any other failure point counts as
            // the box blur.
            return exception.InnerException.StackTrace.Contains("BlendSimplePS") ? "Simple" : "SATBox";
        }

        private static DrawingEntity Mirror(int index, float glossiness) =>
            new DrawingEntity("mirror", "mirror", index) { Reflectivity = 1f, HasPlaneReflection = true, Glossiness = glossiness };

        private static DrawingEntity GlossyObject(int index) =>
            new DrawingEntity("glossy", "glossy", index) { Glossiness = 0.5f };

        [Fact]
        public void LevelsComposerBlursOnlyForAGlossyMirrorWhateverTheOrderOfEntities()
        {
            Assert.Equal("SATBox", BlendChosenFor(Mirror(0, 0.9f)));
            Assert.Equal("Simple", BlendChosenFor(GlossyObject(0), Mirror(1, 1f)));
            // The same two entities as the line before, reversed, so the choice cannot hang on
            // which entity comes last.
            Assert.Equal("Simple", BlendChosenFor(Mirror(0, 1f), GlossyObject(1)));
        }
    }
}

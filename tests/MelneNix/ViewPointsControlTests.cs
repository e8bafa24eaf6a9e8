/*
 * Runs the viewer's viewpoint panel over a small level. The panel is filled from the document's
 * two checked viewpoints, and its Play button is pressed. The test checks that the shared animator
 * reaches both viewpoints in order, leaves the camera at the last one and selects it in the list.
 * A second test drives a separate looping animator and stops it from its own event after five
 * viewpoints. Dispose stops the shared animator and unhooks the control from the document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MelneNix;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Geom3D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MelneNix
{
    /// <summary>
    /// The viewer's fly-through: the animation panel's Play button sends the camera through the checked
    /// viewpoints of the document, one after the other.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class ViewPointsControlTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ViewPointsControlTests-" + Guid.NewGuid().ToString("N"));

        public ViewPointsControlTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            SmallLevel.Build(out _, out _);
        }

        /// <summary>
        /// This is set only by the Play test, so Dispose unhooks the document's Change event only
        /// when a control was made.
        /// </summary>
        private ViewPointsControl control;

        public void Dispose()
        {
            // The animator is shared across tests, so it is stopped before the next test.
            VisualAnimatorInitializer.Current.VisualAnimator.Stop();
            // The control listens to the document's changes from its making on.
            if (control != null)
                global::Priteza.Datamodel.Document.Updator.CurDocument.Change -= (global::Priteza.Datamodel.Document.SelChangeHandler)Delegate.CreateDelegate(
                    typeof(global::Priteza.Datamodel.Document.SelChangeHandler), control, "CheckViewpoints");
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Assign copies the camera's settings; location and pan are then overwritten, and the
        /// viewpoint is checked so the tour includes it.
        /// </summary>
        private static Viewpoint Custom(string name, double x, double pan)
        {
            var viewpoint = new Viewpoint(name);
            viewpoint.Assign(Get.Camera);
            viewpoint.Location = new Point3D(x, 1500, 1600);
            viewpoint.Pan = pan;
            viewpoint.IsChecked = true;
            return viewpoint;
        }

        /// <summary>
        /// Reads a private instance field by name and casts it to T; a wrong name makes GetField
        /// return null and the call fail.
        /// </summary>
        private static T Field<T>(object control, string name) => (T)control.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);

        [Fact]
        public void PlayFliesThroughTheCheckedViewpoints_AndEndsAtTheLast()
        {
            Get.Document.Viewpoints.Clear();
            Viewpoint first = Custom("first", 1000, 0), second = Custom("second", 2000, Math.PI / 2);
            Get.Document.Viewpoints.Add(first);
            Get.Document.Viewpoints.Add(second);
            Get.PritezaSettings.CurrentUserSettings.ContiniousLoop = false;
            Get.PritezaSettings.CurrentUserSettings.UseRandomViewpointOrder = false;
            control = new ViewPointsControl();
            // The private CheckViewpoints fills the list from the document.
            typeof(ViewPointsControl).GetMethod("CheckViewpoints", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, null);
            var list = Field<AdvancedCheckedListBox>(control, "m_checkedListBoxViewpoints");
            // The list must hold the viewpoints themselves, in document order.
            Assert.Equal(new object[] { first, second }, list.Items.Cast<object>());
            var speed = Field<System.Windows.Forms.TrackBar>(control, "speedTrackBar");
            speed.Value = speed.Minimum;     // fastest
            var reached = new List<string>();
            VisualAnimatorInitializer.Current.VisualAnimator.PriteZaViewpointReached += v => reached.Add(v.Description);

            // Checking the Play button starts the flight, and the assertions below rely on it
            // having ended by the time the setter returns.
            Field<AdvancedButton>(control, "m_buttonPlay").Checked = true;

            Assert.Equal(new[] { "first", "second" }, reached);
            Assert.Equal(second.Location, Get.Camera.Location);
            Assert.Equal(second.Pan, Get.Camera.Pan, 6);
            // The last viewpoint reached is left selected in the list.
            Assert.Same(second, list.SelectedItem);
            // The Play button is enabled again once the flight ends.
            Assert.True(Field<AdvancedButton>(control, "m_buttonPlay").Enabled);
        }

        [Fact]
        public void ALoopRunsUntilStopped()
        {
            // A separate animator is used rather than the shared one; the huge velocities make
            // each move nearly instant.
            var animator = new VisualAnimator { Loop = true, VelocityCameraMovement = 1e9, VelocityCameraRotation = 1e9 };
            animator.Viewpoints.Add(Custom("a", 1000, 0));
            animator.Viewpoints.Add(Custom("b", 2000, 0));
            int reached = 0, ended = 0;
            animator.AnimationEnded += (s, e) => ended++;
            // With two viewpoints looping, the order is a, b, a, b, a, so stopping on the fifth
            // leaves the camera at a (x = 1000).
            animator.PriteZaViewpointReached += v => { if (++reached == 5) animator.Stop(); };

            animator.Start();

            Assert.Equal(5, reached);
            // Stopping a loop raises no AnimationEnded.
            Assert.Equal(0, ended);
            Assert.Equal(new Point3D(1000, 1500, 1600), Get.Camera.Location);
        }
    }
}

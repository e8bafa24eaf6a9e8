using System.Linq;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;

namespace ApertureEditor
{
    /// <summary>
    /// View control containing all the <see cref="ApertureTabPage"/>s.
    /// </summary>
    class ApertureTabFactory : ApertureTabBuilderBase<ConstructiveAperture>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureTabFactory"/> class.
        /// </summary>
        /// <param name="aperture">The aperture.</param>
        public ApertureTabFactory(ConstructiveAperture aperture)
        {
            // Aperture must be set before CreatePropertyPages runs, since every page reads it.
            Aperture = aperture;
        }

        /// <summary>
        /// Returns the list of <see cref="ApertureTabPage"/> entries that this control contains.
        /// </summary>
        /// <returns></returns>
        public override ApertureTabPage[] GetControls()
        {
            // Only FixedWindow is titled as a window; every other opening type gets the door
            // title.
            var windowOption = (Aperture.OpeningType == Priteza.Datamodel.Architect.Apertures.OpeningType.FixedWindow) ?
                Priteza.LevelEditor.LevelStrings.WINDOW : Priteza.LevelEditor.LevelStrings.DOOR;

            var windowPage = new ApertureTabPage { Text = windowOption };
            // Every page control gets the same aperture instance, so an edit made on one page is
            // seen by the others.
            var windowControl = new ConstructiveApertureControl(Aperture) { Dock = System.Windows.Forms.DockStyle.Fill };
            windowPage.Controls.Add(windowControl);

            var frameControlEntry = new ApertureTabPage { Text = Priteza.LevelEditor.LevelStrings.FRAME_CONTROL };
            var frameControl = new ConstructiveFramesControl(Aperture) { Dock = System.Windows.Forms.DockStyle.Fill };
            frameControlEntry.Controls.Add(frameControl);

            var glassControlEntry = new ApertureTabPage { Text = Priteza.LevelEditor.LevelStrings.WINDOW_CONTROL };
            var glassControl = new ConstructiveGlassControl(Aperture) { Dock = System.Windows.Forms.DockStyle.Fill };
            glassControlEntry.Controls.Add(glassControl);

            var handleControlEntry = new ApertureTabPage { Text = Priteza.LevelEditor.LevelStrings.HANDLE_CONTROL };
            var handleControl = new ConstructiveHandleControl(Aperture) { Dock = System.Windows.Forms.DockStyle.Fill };
            handleControlEntry.Controls.Add(handleControl);
            // The handle page is always built and returned, but hidden when the aperture has no
            // HandleElement.
            handleControlEntry.Visible = Aperture.GetElementsOfType<HandleElement>().Any(); //show the handle page only if the aperture has handles
            // The array order is the order the tabs appear in.
            return new[] {windowPage, frameControlEntry, glassControlEntry, handleControlEntry, };
        }
    }
}

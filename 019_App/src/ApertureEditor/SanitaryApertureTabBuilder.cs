/*
 * Builds the single tab used for sanitary apertures: one page holding a SanitaryApertureControl
 * docked to fill it.
 */
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures.Sanitary;
using Priteza.LevelEditor;

namespace ApertureEditor
{
    internal class SanitaryApertureTabBuilder : ApertureTabBuilderBase<SaniAperture>
    {
        public SanitaryApertureTabBuilder(SaniAperture aperture)
        {
            Aperture = aperture;
        }

        public override ApertureTabPage[] GetControls()
        {
            // Each call creates a new page and a new control around the same aperture.
            var saniTabPage = new ApertureTabPage {Text = LevelStrings.DOOR};
            var saniAperture = new SanitaryApertureControl(Aperture) {Dock = DockStyle.Fill};
            saniTabPage.Controls.Add(saniAperture);
            return new[] {saniTabPage};
        }
    }
}

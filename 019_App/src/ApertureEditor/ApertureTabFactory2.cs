/*
 * Picks the tab builder that matches the runtime type of an aperture and returns the tab pages
 * that builder creates.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.DinDoors;
using Priteza.Datamodel.Architect.Apertures.Sanitary;
using DoorAperture = Priteza.Datamodel.Architect.Apertures.DoorAperture;

namespace ApertureEditor
{
    internal sealed class ApertureTabFactory2
    {
        /// <summary>
        /// A null aperture is rejected here, so CreateTabs can rely on Aperture being set.
        /// </summary>
        public ApertureTabFactory2(Aperture aperture)
        {
            if(aperture == null)
            {
                throw new ArgumentNullException("aperture");
            }
            Aperture = aperture;
        }

        private Aperture Aperture { get; set; }

        /// <summary>
        /// The checks run in this order and the first match wins, so an aperture that passes
        /// several tests gets the earliest builder; an aperture that passes none throws
        /// NotImplementedException.
        /// </summary>
        public ApertureTabPage[] CreateTabs()
        {
            if (Aperture is SaniAperture)
            {
                return (new SanitaryApertureTabBuilder(Aperture as SaniAperture)).GetControls();
            }
            if (Aperture is DinDoor)
            {
                return new DinDoorTabs(Aperture as DinDoor).GetControls();
            }
            if (Aperture is IDoor)
            {
                return (new DoorApertureTabs(Aperture as DoorAperture)).GetControls();
            }
            if (Aperture is IWindow)
            {
                return (new WindowAperturePropertyTabs(Aperture as WindowAperture)).GetControls();
            }
            if (Aperture is ConstructiveAperture)
            {
                return new ApertureTabFactory(Aperture as ConstructiveAperture).GetControls();
            }
            throw new NotImplementedException("unknown type of aperture is used");
        }
    }
}

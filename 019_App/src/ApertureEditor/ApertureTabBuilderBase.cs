/*
 * Base for builders that turn one aperture of type T into tab pages; subclasses set Aperture.
 */
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures;

namespace ApertureEditor
{
    internal abstract class ApertureTabBuilderBase<T> where T : Aperture
    {
        protected T Aperture { get; set; }

        public abstract ApertureTabPage[] GetControls();

    }
}

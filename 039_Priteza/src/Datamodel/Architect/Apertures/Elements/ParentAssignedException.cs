/*
 * Aperture exception carrying a fixed message that a parent element is already assigned.
 */
namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    public class ParentAssignedException : ApertureException
    {
        public ParentAssignedException()
            : base( "Parent element is assigned already" )
        {
        }
    }
}

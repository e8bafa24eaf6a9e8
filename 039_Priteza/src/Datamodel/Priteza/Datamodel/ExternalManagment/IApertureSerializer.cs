/*
 * External manager contract that builds a ConstructiveAperture from the named file.
 */
using Priteza.Datamodel.Architect.Apertures.Constructive;

namespace Priteza.Datamodel.Priteza.Datamodel.ExternalManagment
{
    public interface IApertureSerializer : global::Priteza.Datamodel.ExternalManagment.IExternalManager
    {
        ConstructiveAperture LoadAperture(string fileName);
    }
}

using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Rendering
{
    /// <summary>
    /// None marks that no renderer is chosen.
    /// </summary>
    public enum RendererType
    {
        None,
        MentalRay,
        Iray,
        // Names MiroTo's panorama rendering uses: mental ray, Iray on CUDA, and RTX.
        MENTALRAY = MentalRay,
        GPUCUDA = Iray,
        GPURTX
    }

    /// <summary>
    /// VRay is 0 and therefore the default.
    /// </summary>
    public enum PhotoTuningRendererTypes
    {
        VRay,
        MentalRay,
        // Names MiroTo uses for the members above.
        Vray = VRay,
        Mental = MentalRay,
        MENTALRAY = MentalRay,
        // MiroTo's name for V-Ray: its branches for it call the VraySceneRenderer operations.
        GPU = VRay
    }
}

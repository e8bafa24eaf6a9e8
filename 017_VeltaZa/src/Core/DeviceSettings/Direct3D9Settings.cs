using SlimDX.Direct3D9;

namespace VeltaZa.Core.DeviceSettings
{
    /// <summary>
    /// The Direct3D 9 side of <see cref="DeviceSettings"/>: how the device is created and the
    /// parameters it presents with; swap chains of further windows start from a copy of them.
    /// </summary>
    public class Direct3D9Settings
    {
        public Direct3D9Settings()
        {
            PresentParameters = new PresentParameters();
        }

        public CreateFlags CreationFlags { get; set; }

        public PresentParameters PresentParameters { get; set; }

        public Direct3D9Settings Clone()
        {
            var clone = (Direct3D9Settings)MemberwiseClone();
            clone.PresentParameters = PresentParameters.Clone();
            return clone;
        }
    }
}

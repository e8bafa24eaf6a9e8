namespace VeltaZa.Core.Rendering
{
    // Summary:
    //     Type of graphics device
    public enum DeviceVersion
    {
        // Summary:
        //     Direct3D9
        Direct3D9 = 0,

        // Summary:
        //     Direct3D10
        Direct3D10 = 1
    }
}

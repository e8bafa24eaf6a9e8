namespace VeltaZa.Mediate
{
    // Summary:
    //     Type of image quality
    public enum ImageQuality
    {
        // Summary:
        //     No thumbails, one shadow layer
        Performance = 0,

        // Summary:
        //     Balanced thumbnails, two shadow layers
        Balanced = 1,

        // Summary:
        //     Max quality thumbnails, three shadow layers
        Quality = 2
    }
}

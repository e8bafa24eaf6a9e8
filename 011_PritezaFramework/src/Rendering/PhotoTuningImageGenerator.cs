namespace Priteza.Framework.Rendering
{
    /// <summary>
    /// PhotoTuning obrázkový generátor
    /// </summary>
    public class PhotoTuningImageGenerator
    {
        /// <summary>
        /// Obrázkový generátor
        /// </summary>
        public static IObjct3DImageGenerator Generator { get; private set; }

        /// <summary>
        /// PhotoTuning generátor obrázků
        /// </summary>
        public static void Init(IObjct3DImageGenerator imageGenerator)
        {
            // Later calls replace the generator for every user of this static property.
            Generator = imageGenerator;
        }
    }
}

namespace Priteza.Framework.Panorama
{
    /// <summary>
    /// Třída s info o panoramatu.
    /// </summary>
    public class AdditionalInfo
    {
        /// <summary>
        /// Informace o panoramatu.
        /// </summary>
        public string Info { get; set; }
    }
}

namespace Priteza.Web.Services.Model
{
    /// <summary>
    /// The values are spaced by ten and rise from private to public gallery.
    /// </summary>
    public enum SharedElementPrivacyTypes:int
    {
        Private=10,
        Protected=20,
        Public=30,
        PublicGallery=40
    }
}

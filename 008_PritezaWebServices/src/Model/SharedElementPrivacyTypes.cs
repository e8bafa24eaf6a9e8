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
        PublicGallery=40,
        // Names MiroTo's sharing dialogs use: only me, with a password, by link, everyone.
        OnlyMe=Private,
        PasswordProtected=Protected,
        PeopleWithPassword=Protected,
        ProtectedWithPassword=Protected,
        ByLink=Public,
        PeopleWithAvailableLink=Public,
        PublicWithLink=Public,
        Everyone=PublicGallery,
        PublicVisible=PublicGallery,
        PublicToEveryone=PublicGallery
    }
}

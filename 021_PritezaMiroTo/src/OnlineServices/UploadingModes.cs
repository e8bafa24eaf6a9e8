/*
 * The kinds of content that can be uploaded, numbered from 0.
 */
namespace Priteza.MiroTo.OnlineServices
{
    public enum UploadingModes
    {
        Panorama = 0,
        Picture = 1,
        Project = 2,
        VeltaZaObject = 3,
        Video = 4,
        ProjectModel3D = 5,
        Pdf = 6,
    }
}

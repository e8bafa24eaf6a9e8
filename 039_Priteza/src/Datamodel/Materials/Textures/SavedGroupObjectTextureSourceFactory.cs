
/*
 * Singleton backup factory that turns a backup-relative filename into a
 * SavedGroupObjectTextureSource, ignoring the original texture and the extra parameter.
 */
namespace Priteza.Datamodel.Materials.Textures
{
    public class SavedGroupObjectTextureSourceFactory : IBackupTextureSourceFactory
    {
        public static SavedGroupObjectTextureSourceFactory Instance = new SavedGroupObjectTextureSourceFactory();

        public IBackupTextureSource CreateTextureSource(string backupRelativeFilename, FileTextureSource originalTexture, object parameter)
        {
            return new SavedGroupObjectTextureSource(backupRelativeFilename);
        }
    }
}

using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Materials
{
	/// <summary>
	/// Represents a factory interface that provides a function to create a backup texture source for a given texture source.
	/// </summary>
	public interface IBackupTextureSourceFactory
	{
		/// <summary>
		/// Creates the texture source.
		/// </summary>
		/// <param name="backupRelativeFilename">The backup relative filename.</param>
		/// <param name="originalTexture">The original texture.</param>
		/// <param name="parameter">The parameter.</param>
		/// <returns></returns>
		IBackupTextureSource CreateTextureSource(string backupRelativeFilename, FileTextureSource originalTexture, object parameter);
	}
}

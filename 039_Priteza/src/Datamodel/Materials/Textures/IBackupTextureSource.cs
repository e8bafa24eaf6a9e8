using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
	/// <summary>
	/// Represents a backup of a original texture with those folder of the original texture will be copied and allows to restore this folder
	/// from disk even if the original file has been deleted
	/// </summary>
	public interface IBackupTextureSource : ITextureSource, IXmlSerializable
	{
		/// <summary>
		/// Gets the file name of the saved copy.
		/// </summary>
		string Filename { get; }

		/// <summary>
		/// Gets the original source.
		/// </summary>
		/// <value>The original source.</value>
		FileTextureSource OriginalSource { get; }
	}
}

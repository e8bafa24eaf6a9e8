namespace Priteza.Datamodel.Materials.Textures
{
	/// <summary>
	/// Represents an interface that can build (or create) a <see cref="FileTextureSource"/>.
	/// </summary>
	public interface ITextureSourceBuilde
	{
		/// <summary>
		/// Builds a texture source for the specified filename.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <returns></returns>
		FileTextureSource Build(string fileName);
	}
}

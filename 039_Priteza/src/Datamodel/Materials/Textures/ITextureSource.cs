using System;
using System.IO;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
	/// <summary>
	/// Represents an interface of a texture source.
	/// </summary>
	public interface ITextureSource : IXmlSerializable
	{
		/// <summary>
		/// Get a new stream to the underlying texture.
		/// </summary>
		/// <returns></returns>
		Stream GetStream();

		/// <summary>
		/// Gets a value that can be used to identify the generation (the time of the creation) of this texture - the time stamp could be compared with the time stamp
		/// of another texture to determine whether the referenced texture has changed.
		/// </summary>
		/// <returns>A generation time stamp.</returns>
		DateTime GetTimeStamp();
        /// <summary>
        /// Gets the preferred export filename.
        /// </summary>
        /// <returns></returns>
        string GetPreferredExportFilename();
	}
}

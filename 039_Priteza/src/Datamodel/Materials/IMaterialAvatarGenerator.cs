using System.Drawing;

namespace Priteza.Datamodel.Materials
{
	/// <summary>
	/// Interface that represents a service that can generate material avatars ("balls").
	/// </summary>
	public interface IMaterialAvatarGenerator
	{
		/// <summary>
		/// Generates the specified material.
		/// </summary>
		/// <param name="material">The material.</param>
		/// <returns></returns>
		Image Generate(Material material);

		/// <summary>
		/// Gets or sets the size of the image that should be rendered. Default is 64x64 pixels.
		/// </summary>
		/// <value>The size of the image.</value>
		Size ImageSize { get; set; }
	}
}

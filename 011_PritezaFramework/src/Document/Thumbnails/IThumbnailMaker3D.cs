using System.Drawing;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.Document.Thumbnails
{
	/// <summary>
	/// Thumbnail maker.
	/// </summary>
	public interface IThumbnailMaker3D
	{
		/// <summary>
		/// Gets a thumbnail.
		/// </summary>
		/// <param name="size">A thumbnail size.</param>
		/// <param name="viewpoint">A viewpoint.</param>
		/// Parametr resetRenderingStyle rika jestli se vynuti render, nebo se vyuzije jiz vyrendeny obrazek
		/// <param name="resetRenderingStyle">if set to <c>true</c> [reset rendering style].</param>
		/// <param name="useSetLevel">Set true if the new render will follow the last level cached cevel, default is false.</param>
		/// <param name="useFastestEffectsQuality">Sets render to life mode, since this mode can use other render than the last in con we cannot use sekeltalate render</param>
		/// <returns>A thumbnail.</returns>
		Image GetThumbnail(Size size, Viewpoint viewpoint, bool resetRenderingStyle, bool useFastestEffectsQuality = true, bool useSetLevel = false);
		
		/// <summary>
		/// Gets a thumbnail 3D view.
		/// </summary>
		/// <param name="previewSize">The size of the preview.</param>
		/// <param name="viewpoint">The viewpoint.</param>
		/// <param name="resetRenderingStyle">if set to <c>true</c> [reset rendering style].</param>
		/// <returns>A thumbnail.</returns>
		Image GetThumbnail3DView(Size previewSize, Viewpoint viewpoint, bool resetRenderingStyle = false);
		
		/// <summary>
		/// Gets the current 3D Image.
		/// </summary>
		/// <returns>A thumbnail.</returns>
		Image GetCurrent3DViewImage();
		
		/// <summary>
		/// Gets the current 3D Image with specified size.
		/// </summary>
		/// <param name="size">The size of the thumbnail.</param>
		/// <returns>A preview.</returns>
		Image GetCurrent3DViewImage(Size size);
		/// <summary>
		/// Gets the current 3D Image with specified size and AntiAliasing settings.
		/// </summary>
		/// <param name="size">The size of the thumbnail.</param>
		/// <param name="aax">Antialiasing in X axis.</param>
		/// <param name="aay">Antialiasing in Y axis.</param>
		/// <returns>A preview.</returns>
		Image GetCurrent3DViewImage(Size size, int aax, int aay, ProgressHandler progressHandler);

		/// <summary>
		/// Gets a value indicating whether the thumbnail is being created..
		/// </summary>
		/// <value><c>true</c> if creating; otherwise, <c>false</c>.</value>
		bool IsCreatingThumbnail { get; }

		/// <summary>
		/// Begins the rendering of more thumbnails sequentialy.
		/// </summary>
		/// <param name="viewWidth">The width of the view being thumbnailed.</param>
		/// <param name="viewHeight">The height of the view being thumbnailed.</param>
		void BeginMultipleThumbnailsRendering(int viewWidth, int viewHeight);

		/// <summary>
		/// Ends the rendering of more thumbnails sequentialy.
		/// </summary>
		void EndMultipleThumbnailsRendering();

		/// <summary>
		/// Gets the view proportional size.
		/// </summary>
		/// <param name="size">The size.</param>
		/// <returns></returns>
		Size GetViewProportionalSize(Size size);
	}
}

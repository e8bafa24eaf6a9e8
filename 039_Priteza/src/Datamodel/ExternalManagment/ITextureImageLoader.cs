using System;
using System.Drawing;
using System.IO;
using Priteza.Datamodel.Materials.Textures;

namespace Priteza.Datamodel.ExternalManagment
{
	/// <summary>
	/// Loads all texture images.
	/// </summary>
	public interface ITextureImageLoader : IExternalManager
	{
		/// <summary>
		/// Resolves paths like "#/Textures/...", "#/Data/...", "#\Textures\...", or "#\Data\..." in "{PritezaApp}"
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		/// <returns>The absolute path to the resource.</returns>
		string ResolveApplicationDataTexturePath(string relativePath);

		/// <summary>
		/// Resolves paths like "#/Textures/...", "#/Data/...", "#\Textures\...", or "#\Data\..." in "%LOCALAPPDATA%/Priteza/Architect"
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		/// <returns>The absolute path to the resource.</returns>
		string ResolvePathInProjectFolder(string relativePath);

		/// <summary>
		/// Resolves relative textures paths into "{PritezaApp}/Data/..." or "%LOCALAPPDATA%/Priteza/Architect/..."
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		/// <returns>The absolute path to the resource.</returns>
		string ResolveLegacyPath(string relativePath);

		/// <summary>
		/// Resolves paths like "Textures/...", "%Data%/...", "Textures/...", or "Data/..." in "{PritezaApp}"
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		/// <returns>The absolute path to the resource.</returns>
		string ResolveDrametroTexturePath(string relativePath);

		/// <summary>
		/// Resolves paths like "Textures/...", "%Data%/...", "Textures/...", or "Data/..." in "{PritezaApp}/Data/Tiles"
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		/// <returns>The absolute path to the resource.</returns>
		string ResolveTileTexturePath(string relativePath);

		/// <summary>
		/// Resolves paths like "Textures/...", "%Data%/...", "Textures/...", or "Data/..." in "{PritezaApp}/Data/Sani"
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		/// <returns>The absolute path to the resource.</returns>
		string ResolveSaniTexturePath(string relativePath);

		/// <summary>
		/// Resolves paths like "{SavedGroup}/..." in "%LOCALAPPDATA%/Priteza/Architect/{SavedGroup}"
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		/// <returns>The absolute path to the resource.</returns>
		string ResolveSavedGroupObjectTexturePath(string relativePath);

		/// <summary>
		/// Resolves the static basket folder.
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		/// <returns>The absolute basket path.</returns>
		string ResolveStaticBasketFolder(string relativePath);

		/// <summary>
		/// Resolves the static basket folder for the current user
		/// (used for migrating the old basket).
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		/// <returns>The absolute basket path.</returns>
		string ResolveCurrentUserStaticBasketFolder(string relativePath);

		/// <summary>
		/// Resolves the project basket folder.
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		/// <returns>The absolute basket path.</returns>
		string ResolveProjectBasketFolder(string relativePath);

		/// <summary>
		/// Resolves the material library texture path.
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		/// <returns>The absolute path to the resource.</returns>
		string ResolveMaterialLibraryTexturePath(string relativePath);

		/// <summary>
		/// Gets the texture image.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="useDefaultOnError">A value indicating whether a default image should be used on load-errors (in debug mode we always use an image indicator).</param>
		/// <param name="addToCache">Whether the loaded image should be added to the internal texture cache.</param>
		/// <returns></returns>
		Image GetTextureImage(ITextureSource source, bool useDefaultOnError = true, bool addToCache = true);

		/// <summary>
		/// Gets a preferred stream for the given image source.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="useDefaultOnError">A value indicating whether a default image should be used on load-errors (in debug mode we always use an image indicator).</param>
		/// <param name="addToCache">Whether the loaded image should be added to the internal texture cache.</param>
		/// <exception cref="ArgumentNullException">Throw if source is <code>null</code></exception>
		/// <exception cref="NotImplementedException">Throw if the type is not implemented yet</exception>
		/// <returns></returns>
		Stream GetDecodedTextureStream(ITextureSource source, bool useDefaultOnError = true, bool addToCache = true);

		/// <summary>
		/// Gets an encoded stream from the given unencoded stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <returns></returns>
		MemoryStream GetEncodedTextureStream(MemoryStream stream);

		/// <summary>
		/// Invalidates the given texture source.
		/// </summary>
		/// <param name="source"></param>
		void InvalidateTexture(ITextureSource source);

		/// <summary>
		/// Start a new, temporary session (default texture is not get cached -> when a session is finished the textures are unloaded
		/// To start caching call EndTemporarySession with mergeIntoGlobalCache set to true.
		/// </summary>
		/// <returns></returns>
		object StartTemporarySession();

		/// <summary>
		/// End the current texture session, and unload textures that are only referenced by this session.
		/// </summary>
		/// <param name="sessionId"></param>
		/// <param name="mergeIntoGlobalCache">If this flag is set (i.e. caching is activated) results in all texture references of previous sessions being erased but present.</param>
		void EndTemporarySession(object sessionId, bool mergeIntoGlobalCache = false);

		/// <summary>
		/// Get texture from cache if identifier is same.
		/// </summary>
		/// <returns></returns>
		ITextureSource GetTextureFromSkinImages(string imageID);
	}
}

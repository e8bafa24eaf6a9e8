using Priteza.Datamodel.Architect.Apertures;

namespace Priteza.Framework.Forms
{
	/// <summary>
	/// Representuje tridu pro prohlizeni a editaci vlastnosti otvoru.
	/// </summary>
	public interface IAperturePropertiesViewer
	{
		/// <summary>
		/// Show the properies of aperture.
		/// </summary>
		/// <param name="obj">Aperture from wich properties will be shown.</param>
		bool ShowProperties(Aperture obj);
	}
}

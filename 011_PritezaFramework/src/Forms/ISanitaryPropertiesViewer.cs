using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Framework.Forms
{
	/// <summary>
	/// Representuje tridu pro prohlizeni a editaci vlastnosti objektu na mistnosti.
	/// </summary>
	public interface ISanitaryPropertiesViewer
	{
		/// <summary>
		/// Show properties of objec.
		/// </summary>
		/// <param name="obj">Object which proprerties will show.</param>
		bool ShowProperties(RoomObject obj);

		/// <summary>
		/// Show properties of object.
		/// </summary>
		/// <param name="obj">Object which proprerties will show.</param>
		/// <param name="needRebuildObjectPreview">the object changed >> new preview is needed. The caller is reposible for refreshing the image.</param>
		bool ShowProperties(RoomObject obj, out bool needRebuildObjectPreview);

		/// <summary>
		/// Show properties of sanitary object.
		/// </summary>
		/// <param name="sanitaryObject">SanitaryObject object which proprerties will show.</param>
		/// <param name="needRebuildObjectPreview">the object changed >> new preview is needed. The caller is reposible for refreshing the image.</param>
		/// <param name="readOnlyMode">readonly mode</param>
		/// <param name="runFromBrowser">sanitary object from bowser</param>
		/// <returns></returns>
		bool ShowProperties(ISanitary sanitaryObject, out bool needRebuildObjectPreview, bool readOnlyMode = false, bool runFromBrowser = false);

		/// <summary>
		/// Show properties of objec.
		/// </summary>
		/// <param name="obj">Object which proprerties will show.</param>
		bool ShowObjectWithoutDbProperties(RoomObject obj);
	}
}

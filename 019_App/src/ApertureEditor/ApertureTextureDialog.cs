/*
 * Shows a selection dialog over the apertures texture folder under the data path, limited to jpg
 * files, and builds a material from the chosen file.
 */
using Priteza.Framework.UI;
using System.IO;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Details;
using Priteza;

namespace ApertureEditor
{
	internal sealed class ApertureTextureDialog : SelectionDialogEx
	{
		protected override string GetPath()
		{
			return Path.Combine(Priteza.Framework.Get.PritezaSettings.PritezaDataPath, "Apertures\\Textures\\");
		}

		protected override string GetFileExtension()
		{
			return "jpg";
		}

		public Material CreateMaterial()
		{
			string f = base.GetResultFileName();
			// Returns null when no file was chosen or the name is blank, so callers must check for
			// null.
			if (string.IsNullOrWhiteSpace(f))
				return null;
			// The material gets a path relative to the data folder, not the absolute folder
			// GetPath returns.
			f = Path.Combine("Apertures\\Textures", f);
			Material dsMat = (Material)Priteza.Framework.Materials.MaterialConstructor.Create(f, false, MaterialAssociation.None);
			MaterialDetails properties = new MaterialDetails();
			// The default reflection value is divided by 100, so 50 becomes 0.5.
			dsMat.Reflectivity = ((float)properties.Reflection) / 100f;
			dsMat.Transparency = 0.0f;
			dsMat.SetParameter("Ambient", 0.4f);
			return dsMat;
		}
	}
}

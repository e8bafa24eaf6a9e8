using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.Forms
{
	/// <summary>
	/// Representuje tridu pro prohlizeni a editaci vlastnosti parapetu.
	/// </summary>
	public interface IWindowSillPropertiesViewer
	{
		/// <summary>
		/// Show window sill properties preference.
		/// </summary>
		DialogResult ShowPreferences();

		/// <summary>
		/// Get result window mural.
		/// </summary>
		WindowSillMural GetResultWindowSill();
	}
}

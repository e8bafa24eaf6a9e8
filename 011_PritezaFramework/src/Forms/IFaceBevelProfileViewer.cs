using System;
using Priteza.Datamodel.Priteza.Datamodel.Architect;

namespace Priteza.Framework.Forms
{
	/// <summary>
	/// Dialog for choosing a face bevel profile. The result comes back through the handler passed
	/// to ShowProfiles, not through a return value.
	/// </summary>
	public interface IFaceBevelProfileViewer
	{
		/// <summary>
		/// Show preferences of face bevel profile.
		/// </summary>
		/// <param name="handler">Event handler of applyed face bevel profile.</param>
		/// <param name="selectedFaceBevelProfile">Selected form of face bevel profile.</param>
		void ShowProfiles(EventHandler handler, FaceBevel selectedFaceBevelProfile);

		/// <summary>
		/// Get selected face bevel profile.
		/// </summary>
		FaceBevel SelectedFaceBevel { get; }

		/// <summary>
		/// Get selected default bevel profile.
		/// </summary>
		FaceBevel GetDefaultBevelProfile { get; }

		/// <summary>
		/// Get selected default bevel profile by name.
		/// </summary>
		/// <param name="name">Name of bevel profile.</param>
		FaceBevel GetBevelProfileByName(string name);
	}
}

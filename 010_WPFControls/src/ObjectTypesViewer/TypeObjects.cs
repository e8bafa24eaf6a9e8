/*
 * Pairs one subcategory with its collection of sanitary objects; both are set once in the
 * constructor and cannot be changed from outside afterwards.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;

namespace WPFControls.ObjectTypesViewer
{
	/// <summary>
	/// Class representing subcategory and SaniObjects in ListBox
	/// </summary>
	internal sealed class TypeObjects
	{
		public TypeObjects(SanitarySubCategoryTypes subcategory, SanitaryCollection sanitaryObjects)
		{
			this.Subcategory = subcategory;
			this.SanitaryObjects = sanitaryObjects;
		}

		#region Properties
		public SanitarySubCategoryTypes Subcategory { get; private set; }
		public SanitaryCollection SanitaryObjects { get; private set; }
		#endregion Properties
	}
}

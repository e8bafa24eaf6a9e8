using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using System.Drawing;
using Priteza.Framework.Events;

#region Namespace

namespace SanitaryBrowser
{
	public class PartPreviewBuilder : IObjectPartPreviewBuilder
	{
		public PartPreviewBuilder() {}

		/// <summary>
		/// Plain auto-property; its default is an empty size until a caller sets it.
		/// </summary>
		public Size Size
		{
			get;
			set;
		}
	}
}
#endregion

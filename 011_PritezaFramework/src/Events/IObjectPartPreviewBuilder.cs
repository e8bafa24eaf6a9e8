using System.Drawing;
using System.Windows.Media;
using Priteza.Datamodel.Sani;

namespace Priteza.Framework.Events
{
	/// <summary>
	/// Renders the preview picture of one part of a sanitary object for the parts list: at the
	/// builder's own size, or at the size given (the larger tooltip preview).
	/// </summary>
	public interface IObjectPartPreviewBuilder
	{
		ImageSource Build(ObjectPart objectPart);

		ImageSource Build(ObjectPart objectPart, Size size);
	}
}

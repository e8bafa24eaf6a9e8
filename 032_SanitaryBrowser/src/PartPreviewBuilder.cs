using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using System.Drawing;
using Priteza.Framework.Events;
using Priteza.Utils.WPF;
using Priteza.Geom3D.Rendering;
using System.Windows.Media;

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

		/// <summary>
		/// At the builder's size; while none is set, at the 32 x 32 the parts list shows.
		/// </summary>
		public ImageSource Build(ObjectPart objectPart)
		{
			return Build(objectPart, Size.IsEmpty ? new Size(32, 32) : Size);
		}

		/// <summary>
		/// The part (its geometry in its material) seen from the front, a little from above.
		/// </summary>
		public ImageSource Build(ObjectPart objectPart, Size size)
		{
			using (Image image = ImageGenerator.GenerateImageByZoom(SanitaryGeometryBuilder.BuildObjectPart(objectPart), size, (float)System.Math.PI / 8, -(float)System.Math.PI / 8, 750))
			{
				return image.ToImageSource();
			}
		}
	}
}
#endregion

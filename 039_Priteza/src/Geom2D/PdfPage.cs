namespace Priteza.Geom2D
{
	/// <summary>
	/// PDF page.
	/// </summary>
	public class PdfPage
	{
	}
}

namespace WPFControls.PanoramaViewer
{
	/// <summary>
	/// How a preview picture is cut out of a cubic panorama: field of view in degrees, turn of the
	/// camera in radians, where the preview is cropped from -1 (top) to 1 (bottom), and the preview
	/// height as a share of the rendered snapshot's (the snapshot is height / Ratio tall).
	/// </summary>
	public class PreviewParameters
	{
		public float FOV { get; set; }
		public float PanShift { get; set; }
		public float HorizonShift { get; set; }
		public float Ratio { get; set; }
	}
}

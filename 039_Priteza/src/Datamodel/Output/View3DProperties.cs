using System;

namespace Priteza.Datamodel.Output
{
	/// <summary>
	/// Settings of the parallel projection (3D picture) of a plan view, edited by the
	/// IView3DPropertiesControl of the framework and kept with the view's DrawingLayers.
	/// </summary>
	[Serializable]
	public class View3DProperties
	{
		/// <summary>
		/// Transparency of the projection drawn under the plan, from 0 (opaque) to 1.
		/// </summary>
		public double Transparency { get; set; }

		public View3DProperties Clone()
		{
			return (View3DProperties)MemberwiseClone();
		}
	}
}

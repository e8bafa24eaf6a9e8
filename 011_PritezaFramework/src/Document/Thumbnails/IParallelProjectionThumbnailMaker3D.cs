using System;
using System.Drawing;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Viewpoints;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Auxiliary;
using System.Drawing.Drawing2D;
using Priteza.Framework.Skin.Controls;

namespace Priteza.Framework.Document.Thumbnails
{
	/// <summary>
	/// Thumbnail maker.
	/// </summary>
	public interface IParallelProjectionThumbnailMaker3D
	{
		/// <summary>
		/// Gets thumbnail from floor.
		/// </summary>
		Tuple<System.Drawing.Image, Area, AffineTransform> GetFloorThumbnail(Matrix transform, View3DProperties view3DProperties, bool incudeWalls);

		/// <summary>
		/// Gets thumbnail from ceiling.
		/// </summary>
		Tuple<System.Drawing.Image, Area, AffineTransform> GetCeilingThumbnail(Matrix transform, View3DProperties view3DProperties, bool incudeWalls);

		/// <summary>
		/// Gets thumbnail from faces.
		/// </summary>
		Tuple<Image, Area, AffineTransform> GetFaceThumbnail(Matrix transform, View3DProperties view3DProperties, ConstructionFace face, ICollection<RoomObjectOnFace> roomObjectsOnFace, ICollection<MuralOnFace> muralsOnFace, ICollection<MuralOnFaceEx> muralsOnFaceEx);

		/// <summary>
		/// Gets the roof bevel thumbnail.
		/// </summary>
		/// <param name="transform">The transform.</param>
		/// <param name="wall">The wall.</param>
		Tuple<Image, Area, AffineTransform> GetRoofBevelThumbnail(Matrix transform, View3DProperties view3DProperties, Priteza.Datamodel.Architect.Wall wall);

		/// <summary>
		/// Gets the region in view thumbnail.
		/// </summary>
		/// <param name="roomObjects"></param>
		/// <param name="regionInView">The region in view.</param>
		/// <returns></returns>
		Tuple<Image, Area, AffineTransform> GetRegionInViewThumbnail(Matrix transform, View3DProperties view3DProperties, RegionInView regionInView, RoomObjectCollection roomObjects);

		/// <summary>
		/// Gets thumbnail from side elevation.
		/// </summary>
		List<Tuple<Image, Area, AffineTransform>> GetSideElevationThumbnail(Matrix transform, View3DProperties view3DProperties, double shiftX, List<Segment2D> segments);

		/// <summary>
		/// Gets the properties3D control.
		/// </summary>
		/// <returns></returns>
		IView3DPropertiesControl GetProperties3DControl();

		/// <summary>
		/// Gets the current view3D properties.
		/// </summary>
		/// <returns></returns>
		View3DProperties GetCurrentView3DProperties();
	}
}

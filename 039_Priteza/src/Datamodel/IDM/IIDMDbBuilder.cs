using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.IDM
{
	/// <summary>
	/// Interface for creating IDM objects and for calculating required values for collision detection.
	/// </summary>
	public interface IIDMDbBuilder : IExternalManager
	{
		/// <summary>
		/// Returns file names as strings. A database manager can be fetched below either by its
		/// database info or by its brand ID alone.
		/// </summary>
		string GetThumbnailFileName(IDMObject idmObject);
		string GetBrandLogoFileName(IDMDatabaseInfo dbInfo);
		IIDMDatabaseManager GetIDMDatabaseManager(IDMDatabaseInfo dbInfo);
		IIDMDatabaseManager GetIDMDatabaseManager(string brandID);

		/// <summary>
		/// Builds the geometry for the specified IDM object.
		/// </summary>
		/// <param name="idmObject">The IDM object.</param>
		/// <returns>The built 3D-geometry for the IDM object.</returns>
		Object3D BuildGeometry(IDMObject idmObject, out System.Collections.Generic.List<TransformableObject3DPart> transformableParts);

		/// <summary>
		/// Calcutares the price.
		/// </summary>
		/// <param name="idmObject">The IDM object.</param>
		/// <returns>The price for the IDM-object.</returns>
		double CalcutarePrice(IDMObject idmObject);

		/// <summary>
		/// Gets the height of the mounting for the specified IDM-object.
		/// </summary>
		/// <param name="idmObject">The IDM object.</param>
		/// <returns>The height of the mounting for the IDM-object.</returns>
		double GetMountingHeight(IDMObject idmObject);

		/// <summary>
		/// Gets the height of the plinth for the specified IDM-object.
		/// </summary>
		/// <param name="idmObject">The IDM object.</param>
		/// <returns>The height of the plinth for the IDM-objects.</returns>
		double GetHeightOfPlinth(IDMObject idmObject);

		/// <summary>
		/// Gets the height of the worktop for the specified IDM-object.
		/// </summary>
		/// <param name="idmObject">The IDM object.</param>
		/// <returns>The height of the worktop for the IDM-object.</returns>
		double GetHeightOfWorktop(IDMObject idmObject);


		/// <summary>
		/// These return Object3D geometry for an IDM object. BuildSystemBox takes its size as whole
		/// numbers w, t and h, unlike the double-valued dimension getters in this interface.
		/// </summary>
		Object3D LoadDefault3DObject(IDMObject idmObject, string name);
		Object3D LoadDatabase3DObject(IDMObject idmObject);
		Object3D BuildSystemBox(int w, int t, int h, IDMObject iDMObject);

		/// <summary>
		/// Gets the oven mounting info. 
		/// </summary>
		/// <param name="idmObject">The IDM object.</param>
		/// <returns>
		/// Returns the specified mounting and fitting data with type: <c>(double Width, double Height)</c>.
		/// </returns>
		(double Width, double Height) GetOvenMountingInfo(IDMObject idmObject);


		/// <summary>
		/// Gets the microwave mounting info.
		/// </summary>
		/// <param name="idmObject">The IDM object.</param>
		/// <returns>
		/// Returns the specified mounting and fitting data with type: <c>(double Width, double Height)</c>.
		/// </returns>
		(double Width, double Height) GetMicrowaveMountingInfo(IDMObject idmObject);

		/// <summary>
		/// Gets the fridge mounting info.
		/// </summary>
		/// <param name="idmObject">The IDM object.</param>
		/// <returns>
		/// Returns the specified mounting and fitting data with type: <c>(double Width, double Height)</c>.
		/// </returns>
		(double Width, double Height) GetFridgeMountingInfo(IDMObject idmObject);


		/// <summary>
		/// Gets the dishwasher mounting info.
		/// </summary>
		/// <param name="idmObject">The IDM object.</param>
		/// <returns>
		/// Returns the specified mounting and fitting data with type: <c>(double Width, double Height)</c>.
		/// </returns>
		(double LocationZ, double Height) GetDishwasherMountingInfo(IDMObject idmObject);

		/// <summary>
		/// Gets the the bounding box of left or right side.
		/// </summary>
		/// <param name="idmObject">The IDM object.</param>
		/// <param name="right">if set to <c>true</c> the right side of the transform. Otherwise the left side will return.</param>
		/// <returns>
		/// Returns the bounding box of left or right side.
		/// </returns>
		BoundingBox GetBoundingBoxOfLeftOrRightSide(IDMObject idmObject, Matrix4D transform, bool right = true);

		/// <summary>
		/// Gets the IDM connector.
		/// </summary>
		/// <param name="idmObject">The IDM object.</param>
		/// <returns>
		/// Null or the IDM connector.
		/// </returns>
		AbstractConnector GetConnector(IDMObject idmObject);
		/// <summary>
		/// Maps a numeric type key id to its name.
		/// </summary>
		string GetTypeKeyName(uint typeKeyid);
		/// <summary>
		/// Carcase dimensions as doubles. Thickness is available overall and separately for the
		/// left and the right side.
		/// </summary>
		double GetCarcaseWidth(IDMObject idmObject);
		double GetCarcaseThickness(IDMObject idmObject);
		double GetCarcaseThicknessLeft(IDMObject idmObject);
		double GetCarcaseThicknessRight(IDMObject idmObject);
		double GetCarcaseHeight(IDMObject idmObject);
		/// <summary>
		/// The Range variants return an IDMProfileShapeParameter instead of a double, so they
		/// describe a range rather than a single current value.
		/// </summary>
		IDMProfileShapeParameter GetCarcaseThicknessRange(IDMObject iDMObject);
		IDMProfileShapeParameter GetCarcaseHeightRange(IDMObject iDMObject);
		IDMProfileShapeParameter GetCarcaseWidthRange(IDMObject iDMObject);
		/// <summary>
		/// Returns the basic worktop profile of the given object as an IDMBasicProfile.
		/// </summary>
		IDMBasicProfile GetWorktopBasicProfile(IDMObject idmObject);
	}
}

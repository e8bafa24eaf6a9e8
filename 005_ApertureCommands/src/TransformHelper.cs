/*
 * Connects view-bound value fields to the active TransformObjectTool. Getters find the tool
 * through GetTransformTool, which needs a non-null view in local editing mode whose active tool is
 * a TransformObjectTool, and return NaN when there is none. DoubleEx results also carry a
 * read-only flag taken from the tool's enable switches and, for the current room object, from its
 * IDM object or RoomElement. Each setter writes a tool property, then calls PerformUpdate and
 * invalidates the view so it repaints. Proportional scaling and connector snapping are built from
 * those same setters.
 */
using System;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using static Priteza.Datamodel.Architect.Lights.LightTemplateProperties;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;

namespace ApertureCommands;

public class TransformHelper
{
	/// <summary>
	/// Private constructor: the class is used only through its static members.
	/// </summary>
	private TransformHelper()
	{
	}

	/// <summary>
	/// Returns null for a null view, a view not in local editing mode, or an active tool of another
	/// type; the getters below treat null as nothing being transformed.
	/// </summary>
	public static TransformObjectTool GetTransformTool(PritezaView view)
	{
		if (view == null)
		{
			return null;
		}
		if (!view.IsLocalEditingMode)
		{
			return null;
		}
		return view.ToolManager.ActiveTool as TransformObjectTool;
	}

	/// <summary>
	/// Same checks as GetTransformTool, then asks the tool for its modified LightConstruction; null
	/// whenever any check fails.
	/// </summary>
	public static LightConstruction GetModifiedLightConstruction(PritezaView view)
	{
		if (view == null)
		{
			return null;
		}
		if (!view.IsLocalEditingMode)
		{
			return null;
		}
		if (view.ToolManager.ActiveTool is TransformObjectTool transformObjectTool)
		{
			return transformObjectTool.GetModifiedObject();
		}
		return null;
	}

	public static DoubleEx GetModifiedWidthValue(PritezaView view)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		if (transformObjectTool == null)
		{
			return DoubleEx.NaN;
		}
		// Read-only when resizing is off or the transform type is not Standard; for example,
		// EnableResize true with a Standard type gives an editable width.
		bool readOnly = !transformObjectTool.EnableResize || !(transformObjectTool.TransformType == TransformTypes.Standard);
		// When the tool is transforming the current room object, that object's rules replace the
		// flag above: an IDM object decides through EnabledResizeWidth, otherwise the object is
		// cast to RoomElement and its CanModifyWidth is used.
		if (Get.CurRoomObject != null && ToolManager.CurrentTransformedObject == Get.CurRoomObject)
		{
			readOnly = ((Get.CurRoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject) switch
			{
				var value when value != null => !value.EnabledResizeWidth(), 
				_ => !((RoomElement)Get.CurRoomObject).CanModifyWidth, 
			});
		}
		return new DoubleEx(transformObjectTool.ModifiedObjectWidth, readOnly);
	}

	public static DoubleEx GetModifiedThicknessValue(PritezaView view)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		if (transformObjectTool == null)
		{
			return DoubleEx.NaN;
		}
		bool readOnly = !transformObjectTool.EnableResize || !(transformObjectTool.TransformType == TransformTypes.Standard);
		// Same rule as for width, using the thickness switches.
		if (Get.CurRoomObject != null && ToolManager.CurrentTransformedObject == Get.CurRoomObject)
		{
			readOnly = ((Get.CurRoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject) switch
			{
				var value when value != null => !value.EnabledResizeThickness(), 
				_ => !((RoomElement)Get.CurRoomObject).CanModifyThickness, 
			});
		}
		return new DoubleEx(transformObjectTool.ModifiedObjectThickness, readOnly);
	}

	public static DoubleEx GetModifiedHeightValue(PritezaView view)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		if (transformObjectTool == null)
		{
			return DoubleEx.NaN;
		}
		// Height ignores EnableResize and the transform type: only an IDM object on the current
		// room object sets a read-only flag, otherwise the single-argument DoubleEx constructor is
		// used.
		if (Get.CurRoomObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject is { } iDMObject)
		{
			return new DoubleEx(transformObjectTool.ModifiedObjectHeight, !iDMObject.EnabledResizeHeight());
		}
		return new DoubleEx(transformObjectTool.ModifiedObjectHeight);
	}

	/// <summary>
	/// NaN when no LightConstruction is being modified.
	/// </summary>
	public static double GetConstructionMountingHeight(PritezaView view)
	{
		LightConstruction lightConstruction = GetModifiedLightConstruction(view);
		if (lightConstruction != null)
		{
			return lightConstruction.MountingHeight;
		}
		return double.NaN;
	}

	public static double GetUserMountingHeight(PritezaView view)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		if (transformObjectTool != null)
		{
			return transformObjectTool.UserMountingHeight;
		}
		return double.NaN;
	}

	/// <summary>
	/// Ignores the view and always returns NaN.
	/// </summary>
	public static double GetNaNValue(PritezaView view)
	{
		return double.NaN;
	}

	public static DoubleEx GetModifiedLocationXValue(PritezaView view)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		if (transformObjectTool != null)
		{
			// Shows the user location X, with the read-only flag taken from EnableChangeLocationX.
			return new DoubleEx(transformObjectTool.ModifiedObjectUserLocationX, !transformObjectTool.EnableChangeLocationX);
		}
		return DoubleEx.NaN;
	}

	/// <summary>
	/// Reads UserLocationY from the modified construction rather than from the tool.
	/// </summary>
	public static double GetConstructionLocationY(PritezaView view)
	{
		LightConstruction lightConstruction = GetModifiedLightConstruction(view);
		if (lightConstruction != null)
		{
			return lightConstruction.UserLocationY;
		}
		return double.NaN;
	}

	public static DoubleEx GetModifiedAngleValue(PritezaView view)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		if (transformObjectTool != null)
		{
			// Read-only when the tool does not allow rotation.
			return new DoubleEx(transformObjectTool.ModifiedObjectAngle, !transformObjectTool.EnableRotate);
		}
		return DoubleEx.NaN;
	}

	public static DoubleEx GetOriginalWidthValue(PritezaView view)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		if (transformObjectTool != null)
		{
			// Original values are read-only whenever the transform type is not Standard,
			// regardless of EnableResize.
			return new DoubleEx(transformObjectTool.OriginalWidth, !(transformObjectTool.TransformType == TransformTypes.Standard));
		}
		return DoubleEx.NaN;
	}

	public static DoubleEx GetOriginalAngleValue(PritezaView view)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		if (transformObjectTool != null)
		{
			return new DoubleEx(transformObjectTool.OriginalAngle, !(transformObjectTool.TransformType == TransformTypes.Standard));
		}
		return DoubleEx.NaN;
	}

	public static DoubleEx GetOriginalThicknessValue(PritezaView view)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		if (transformObjectTool != null)
		{
			return new DoubleEx(transformObjectTool.OriginalThickness, !(transformObjectTool.TransformType == TransformTypes.Standard));
		}
		return DoubleEx.NaN;
	}

	/// <summary>
	/// The modified setters do not check for a missing tool, so they must only be called while
	/// GetTransformTool returns one; a null tool raises a NullReferenceException.
	/// </summary>
	public static void SetModifiedWidth(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		transformObjectTool.ModifiedObjectWidth = value;
		// PerformUpdate is called on the tool first, then the view is invalidated so it repaints;
		// every setter here keeps this order.
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	public static void SetModifiedThickness(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		transformObjectTool.ModifiedObjectThickness = value;
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	public static void SetModifiedHeight(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		transformObjectTool.ModifiedObjectHeight = value;
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	public static void SetModifiedMountingHeight(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		transformObjectTool.ModifiedObjectMountingHeight = value;
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	public static void SetUserMountingHeight(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		transformObjectTool.UserMountingHeight = value;
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	public static void SetModifiedLocationX(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		transformObjectTool.ModifiedObjectLocationX = value;
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	public static void SetModifiedLocationY(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		transformObjectTool.ModifiedObjectLocationY = value;
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	public static void SetModifiedUserLocationX(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		transformObjectTool.ModifiedObjectUserLocationX = value;
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	public static void SetModifiedUserLocationY(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		transformObjectTool.ModifiedObjectUserLocationY = value;
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	public static void SetModifiedAngle(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		transformObjectTool.ModifiedObjectAngle = value;
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	/// <summary>
	/// Moves the object so that its rotated half extents line up with the original connector. For a
	/// top-face connector, X and Y both become minus the rotated half extents; for a side-face
	/// connector, only X is set, from the face's center point at the current mounting height.
	/// Example: width 100, thickness 40, angle 0 gives half extents (50, 20), so a top-face snap
	/// sets the location to (-50, -20).
	/// </summary>
	public static void SnapToConnector(PritezaView view)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		AbstractConnector originalConnector = transformObjectTool.GetOriginalConnector();
		Vector2D halfExtents = new Vector2D(transformObjectTool.ModifiedObjectWidth / 2.0, transformObjectTool.ModifiedObjectThickness / 2.0);
		// Degrees to radians, so an angle of 180 becomes PI.
		halfExtents = halfExtents.Rotate(transformObjectTool.ModifiedObjectAngle * System.Math.PI / 180.0);
		if (originalConnector is TopFaceConnector)
		{
			SetModifiedLocationX(view, -halfExtents.X);
			SetModifiedLocationY(view, -halfExtents.Y);
		}
		else if (originalConnector is SideFaceConnector sideFaceConnector)
		{
			double mountingHeight = transformObjectTool.ModifiedObjectMountingHeight;
			// The center point is asked for at the object's middle along the face (location X plus
			// the half extent) and at the mounting height; subtracting the half extent turns it
			// back into a location.
			double x = Priteza.Framework.ObjectShells.FaceShell.GetCenterPoint(sideFaceConnector.Face, null, transformObjectTool.ModifiedObjectHeight, new Point2D(transformObjectTool.ModifiedObjectLocationX + halfExtents.X, mountingHeight)).X;
			SetModifiedLocationX(view, x - halfExtents.X);
		}
		// Runs after the setters' own updates, so the tool is updated and the view redrawn even
		// when the connector matches neither type.
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	public static void ScaleToWidth(PritezaView view, double value, bool proportional)
	{
		if (!proportional)
		{
			SetModifiedWidth(view, value);
			return;
		}
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		double currentWidth = transformObjectTool.ModifiedObjectWidth;
		// Ratio of the target to the current width, written as relative change plus one: going
		// from 200 to 300 gives (300-200)/200+1 = 1.5, and all three dimensions are multiplied by
		// it. A current width of 0 makes the scale infinite or NaN.
		double scale = (value - currentWidth) / currentWidth + 1.0;
		transformObjectTool.ModifiedObjectWidth *= scale;
		transformObjectTool.ModifiedObjectThickness *= scale;
		transformObjectTool.ModifiedObjectHeight *= scale;
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	/// <summary>
	/// Unlike the modified setters, the original setters do nothing when there is no transform
	/// tool.
	/// </summary>
	public static void SetOriginalWidth(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		if (transformObjectTool != null)
		{
			transformObjectTool.OriginalWidth = value;
			transformObjectTool.PerformUpdate();
			view.Invalidate();
		}
	}

	public static void SetOriginalAngle(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		if (transformObjectTool != null)
		{
			transformObjectTool.OriginalAngle = value;
			transformObjectTool.PerformUpdate();
			view.Invalidate();
		}
	}

	public static void SetOriginalThickness(PritezaView view, double value)
	{
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		if (transformObjectTool != null)
		{
			transformObjectTool.OriginalThickness = value;
			transformObjectTool.PerformUpdate();
			view.Invalidate();
		}
	}

	/// <summary>
	/// Same proportional scaling as ScaleToWidth, with thickness as the reference dimension.
	/// </summary>
	public static void ScaleToThickness(PritezaView view, double value, bool proportional)
	{
		if (!proportional)
		{
			SetModifiedThickness(view, value);
			return;
		}
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		double currentThickness = transformObjectTool.ModifiedObjectThickness;
		double scale = (value - currentThickness) / currentThickness + 1.0;
		transformObjectTool.ModifiedObjectWidth *= scale;
		transformObjectTool.ModifiedObjectThickness *= scale;
		transformObjectTool.ModifiedObjectHeight *= scale;
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}

	/// <summary>
	/// Same proportional scaling, with height as the reference dimension.
	/// </summary>
	public static void ScaleToHeight(PritezaView view, double value, bool proportional)
	{
		if (!proportional)
		{
			SetModifiedHeight(view, value);
			return;
		}
		TransformObjectTool transformObjectTool = GetTransformTool(view);
		double currentHeight = transformObjectTool.ModifiedObjectHeight;
		double scale = (value - currentHeight) / currentHeight + 1.0;
		transformObjectTool.ModifiedObjectWidth *= scale;
		transformObjectTool.ModifiedObjectThickness *= scale;
		transformObjectTool.ModifiedObjectHeight *= scale;
		transformObjectTool.PerformUpdate();
		view.Invalidate();
	}
}

using ApertureCommands;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Extensions;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;

/// <summary>
/// The aperture and roof dormer steps of the level editor's tab pages and tools: the getters read
/// the current aperture or dormer, the setters run the matching command with undo.
/// </summary>
public static class ApertureEditor2
{
	/// <summary>
	/// The steps read the user settings each time they run, so a reload keeps nothing stale.
	/// </summary>
	public static void ReloadSettings()
	{
	}

	/// <summary>
	/// Rebuilds the apertures of the current level against the walls as they are now.
	/// </summary>
	public static void Refresh()
	{
		ApertureUtilities.UpdateApertures();
	}

	public static void ApplyAperture(Aperture aperture)
	{
		new ApertureReplaceCommand(CommandsStrings.CONSTRUCT_APERTURE, aperture).Invoke(true);
	}

	public static void SelectAperture(Aperture aperture, bool append)
	{
		ApertureUtilities.SelectAperture(aperture, append);
	}

	#region Current aperture

	public static double GetDistance()
	{
		return Get.CurAperture?.Distance ?? double.NaN;
	}

	public static double GetHeight()
	{
		return Get.CurAperture?.Height ?? double.NaN;
	}

	public static double GetMountingHeight()
	{
		return Get.CurAperture?.MountingHeight ?? double.NaN;
	}

	public static double GetWidth()
	{
		return Get.CurAperture?.Width ?? double.NaN;
	}

	public static DoubleEx GetDepth()
	{
		Aperture aperture = Get.CurAperture;
		return aperture == null ? DoubleEx.NaN : new DoubleEx(aperture.Depth);
	}

	public static string GetDescriptiveName()
	{
		return Get.CurAperture?.Name ?? string.Empty;
	}

	public static HingesDirections GetHingesDirection()
	{
		Aperture aperture = Get.CurAperture;
		if (aperture is StandardAperture standard)
		{
			return standard.HingesDirection;
		}
		if (aperture is ConstructiveAperture constructive)
		{
			return constructive.HingesDirection;
		}
		return HingesDirections.None;
	}

	public static OpeningDirections GetOpeningDirection()
	{
		return (Get.CurAperture as StandardAperture)?.OpeningDirection ?? OpeningDirections.None;
	}

	public static void SetDistance(double distance)
	{
		ApertureUtilities.SetDistance(distance);
	}

	public static void SetMountingHeight(double mountingHeight)
	{
		ApertureUtilities.SetMountingHeight(mountingHeight);
	}

	public static void SetWidth(double width)
	{
		ApertureUtilities.SetWidth(width);
	}

	public static void SetApertureWidth(double width)
	{
		ApertureUtilities.SetWidth(width);
	}

	public static void SetHeight(double height)
	{
		new ApertureHeightCommand(CommandsStrings.SET_APERTURE_HEIGHT, height).Invoke(true);
	}

	public static void SetDepth(double depth)
	{
		ApertureUtilities.SetHollowDepth(depth);
	}

	public static void SetHingesDirection(HingesDirections direction)
	{
		new ApertureHingesCommand(CommandsStrings.SET_APERTURE_HINGESDIRECTION, direction).Invoke(true);
	}

	public static void SetOpeningDirection(OpeningDirections direction)
	{
		new ApertureOpeningCommand(CommandsStrings.SET_APERTURE_OPENINGDIRECTION, direction).Invoke(true);
	}

	/// <summary>
	/// The greatest width an opening of the depth can have between the faces.
	/// </summary>
	public static double ReduceValueForDWFFMax(ConstructionFace frontSide, ConstructionFace backSide, double depth, double frameThickness)
	{
		return ApertureUtilities.GetMaxApertureWidth(frontSide, backSide, depth, frameThickness);
	}

	/// <summary>
	/// Width and depth shrunk together until both fit between the faces.
	/// </summary>
	public static void ReduceValueForDWFFMax(ConstructionFace frontSide, ConstructionFace backSide, double width, double depth, out double newWidth, out double newDepth)
	{
		ApertureUtilities.FitRoundAperture(frontSide, backSide, width, depth, out newWidth, out newDepth);
	}

	public static void CalcDepthAndWidth(ConstructionFace frontSide, ConstructionFace backSide, double width, double depth, out double newWidth, out double newDepth)
	{
		ApertureUtilities.FitRoundAperture(frontSide, backSide, width, depth, out newWidth, out newDepth);
	}

	/// <summary>
	/// The greatest depth an opening of the width can have between the faces.
	/// </summary>
	public static double ReduceDepthForDWFFMax(ConstructionFace frontSide, ConstructionFace backSide, double width, double frameThickness)
	{
		return ApertureUtilities.GetMaxApertureDepth(frontSide, backSide, width, frameThickness);
	}

	/// <summary>
	/// Moves the aperture on its face by dx along the face and dy upwards, with undo; the
	/// aperture becomes the current one.
	/// </summary>
	public static void MoveAperture(Aperture aperture, double dx, double dy)
	{
		ApertureTools.TransformApplier.MoveAperture(aperture, dx, dy);
	}

	/// <summary>
	/// Makes the next aperture of the current level the current one, from the last back to the
	/// first.
	/// </summary>
	public static void MoveNextDWComponentDescription()
	{
		SelectNeighbourAperture(1);
	}

	public static void MovePrevDWComponentDescription()
	{
		SelectNeighbourAperture(-1);
	}

	private static void SelectNeighbourAperture(int step)
	{
		Level level = Get.CurLevel;
		if (level == null || level.Apertures.Count == 0)
		{
			return;
		}
		int count = level.Apertures.Count;
		int index = level.Apertures.IndexOf(Get.CurAperture);
		index = index < 0 ? 0 : ((index + step) % count + count) % count;
		ApertureUtilities.SelectAperture(level.Apertures[index], false);
	}

	public static void DeleteCurrentDWComponent()
	{
		ApertureUtilities.DeleteCurrentAperture();
	}

	public static void DeleteAllDWComponentsInCurrentFace()
	{
		new DeleteAllAperturesCommand().Invoke(true);
	}

	/// <summary>
	/// Gives every aperture of the same kind on the level the settings of the aperture.
	/// </summary>
	public static void ApplyDoorWindowStyleToAllModules(Aperture aperture, bool skipCurrent)
	{
		new ApplyStyleToAllCommand(aperture, skipCurrent).Invoke(true);
	}

	/// <summary>
	/// Cuts a hole shaped by the faces into the face at the point.
	/// </summary>
	public static void FinishLightVerticalAperture(LightFaceCollection collection, Point2D position)
	{
		new HoleCreationCommand(collection, position).Invoke(true);
	}

	/// <summary>
	/// Only the two Present types are corner apertures.
	/// </summary>
	public static bool IsCornerWindow(ApertureTypes type)
	{
		return type == ApertureTypes.From_PresentDoor || type == ApertureTypes.From_PresentWindow;
	}

	#endregion

	#region Window sill

	/// <summary>
	/// Gives the sills of all windows the shape of the sill, each with its depth rebuilt from
	/// its own aperture and the ledge.
	/// </summary>
	public static void SetWindowSillMuralParameters(WindowSillMural windowSill, double ledgeFromWall)
	{
		new ApplyWindowSillToAllCommand(windowSill, ledgeFromWall).Invoke(true);
	}

	/// <summary>
	/// A sill goes under a window standing in a wall, not under a door or an opening in a floor
	/// or ceiling.
	/// </summary>
	public static bool CanApplySillAssistant(Aperture aperture)
	{
		return aperture != null && aperture.OpeningType == OpeningType.Window && !aperture.IsHorizontal();
	}

	public static WindowSillMural GetWindowSill(Aperture aperture)
	{
		return ConstructionShell.GetDependentWidowSill(aperture);
	}

	public static WindowSillMural GetWindowSillMural(Aperture aperture)
	{
		return ConstructionShell.GetDependentWidowSill(aperture);
	}

	public static bool IsSillOfAperture(WindowSillMural windowSill, Aperture aperture)
	{
		return windowSill != null && ConstructionShell.GetDependentWidowSill(aperture) == windowSill;
	}

	#endregion

	#region Roof dormer

	public static string GetRoofDormerName()
	{
		return Get.CurRoofDormer?.Name ?? string.Empty;
	}

	public static DoubleEx GetRoofDormerWidth()
	{
		RoofDormer dormer = Get.CurRoofDormer;
		return dormer == null ? DoubleEx.NaN : new DoubleEx(dormer.Width);
	}

	public static DoubleEx GetRoofDormerHeight()
	{
		RoofDormer dormer = Get.CurRoofDormer;
		return dormer == null ? DoubleEx.NaN : new DoubleEx(dormer.Height);
	}

	public static DoubleEx GetRoofDormerWallThickness()
	{
		RoofDormer dormer = Get.CurRoofDormer;
		return dormer == null ? DoubleEx.NaN : new DoubleEx(((Tube)dormer).WallThickness);
	}

	public static DoubleEx GetRoofDormerAngle()
	{
		RoofDormer dormer = Get.CurRoofDormer;
		return dormer == null ? DoubleEx.NaN : new DoubleEx(dormer.Angle);
	}

	public static DoubleEx GetRoofDormerDistanceX()
	{
		RoofDormer dormer = Get.CurRoofDormer;
		return dormer == null ? DoubleEx.NaN : new DoubleEx(dormer.DistanceX);
	}

	public static DoubleEx GetRoofDormerMountingHeight()
	{
		RoofDormer dormer = Get.CurRoofDormer;
		return dormer == null ? DoubleEx.NaN : new DoubleEx(dormer.UserMountingHeight);
	}

	public static void SetRoofDormerWidth(double width)
	{
		ApertureUtilities.SetRoofDormerWidth(width);
	}

	public static void SetRoofDormerHeight(double height)
	{
		ApertureUtilities.SetRoofDormerHeight(height);
	}

	public static void SetRoofDormerWallThickness(double wallThickness)
	{
		new DormerWallThicknessCommand(CommandsStrings.SET_ROOFDORMER_WALLTHICKNESS, wallThickness).Invoke(true);
	}

	public static void SetRoofDormerAngle(double angle)
	{
		new DormerAngleCommand(CommandsStrings.SET_ROOFDORMER_ANGLE, angle).Invoke(true);
	}

	public static void SetRoofDormerDistanceX(double distanceX)
	{
		ApertureUtilities.SetRoofDormerDistanceX(distanceX);
	}

	public static void SetRoofDormerMountingHeight(double mountingHeight)
	{
		ApertureUtilities.SetRoofDormerMountingHeight(mountingHeight);
	}

	/// <summary>
	/// The lower height of the current double-level dormer, NaN for other dormers.
	/// </summary>
	public static DoubleEx GetRoofDormerLowerHeight()
	{
		DoubleLevelConstructor constructor = Get.CurRoofDormer?.Constructor as DoubleLevelConstructor;
		return constructor == null ? DoubleEx.NaN : new DoubleEx(constructor.LowerHeight);
	}

	/// <summary>
	/// The upper height of the current double-level dormer, NaN for other dormers.
	/// </summary>
	public static DoubleEx GetRoofDormerUpperHeight()
	{
		DoubleLevelConstructor constructor = Get.CurRoofDormer?.Constructor as DoubleLevelConstructor;
		return constructor == null ? DoubleEx.NaN : new DoubleEx(constructor.UpperHeight);
	}

	public static void SetRoofDormerLowerHeight(double height)
	{
		new DormerLowerHeightCommand(CommandsStrings.SET_ROOFDORMER_HEIGHT, height).Invoke(true);
	}

	public static void SetRoofDormerUpperHeight(double height)
	{
		new DormerUpperHeightCommand(CommandsStrings.SET_ROOFDORMER_HEIGHT, height).Invoke(true);
	}

	/// <summary>
	/// Puts a roof bevel on the wall at the point, with undo.
	/// </summary>
	public static void CreateRoofBevel(Point2D position)
	{
		new AddRoofBevelCommand(CommandsStrings.CREATE_ROOFBEVEL, position).Invoke(true);
	}

	public static void SelectNextRoofDormer()
	{
		new SelectNextRoofDormerCommand(string.Empty).Invoke(true);
	}

	public static void SelectPreviousRoofDormer()
	{
		new SelectPreviousRoofDormerCommand(string.Empty).Invoke(true);
	}

	public static void DeleteRoofDormer()
	{
		ApertureUtilities.DeleteCurrentRoofDormer();
	}

	#endregion
}

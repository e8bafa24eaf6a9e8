namespace Priteza.Framework.UI
{
	/// <summary>
	/// Each mode is its own bit, from 0x1 up to 0x20000000, so modes can be tested by mask even though
	/// the enum has no Flags attribute.
	/// </summary>
	public enum ViewModes
	{
		none=0,
		Floor=0x1,
		Wall=0x2,
		Mural=0x4,
		MuralCaps=0x8,
		ApertureSide=0x10,
		RoofDormer=0x20,
		Ceiling=0x40,
		View3D=0x80,
		Mobile=0x100,
		OutputPartList=0x200,
		OutputPicture=0x400,
		RoomInfo=0x800,
		OutputPlan=0x1000,
        SideElevation=0x2000,
		Technical=0x4000,
		TileReuse=0x8000,
		DXF=0x10000,
		// none under the names other versions give it.
		None = none, Undefined = none, NotValid = none, First = none, Normal = none, SelectMode = none,
		// Floor under the names other versions give it.
		Top = Floor, FloorView = Floor, FloorPlanView = Floor, PLAN_VIEW = Floor, PlanView = Floor, Plan = Floor,
		top2D = Floor, TopDown = Floor, FromAbove = Floor, PlanCentralView = Floor, DF_FLOOR = Floor,
		PlaneTop = Floor, _2D = Floor, View2D = Floor, Free2D = Floor, Plane = Floor, RoomView = Floor,
		Room = Floor, DesignView = Floor, ArchitectMode = Floor, LevelMode = Floor, VIEW_LEVEL = Floor,
		ObjectMode = Floor, Level_Objects = Floor, Ortho = Floor, Drawing2D = Floor, UnWrappedGlobal = Floor,
		// Wall under the names other versions give it.
		Front = Wall, Wallspaces = Wall, WallView = Wall, FRONT_ELEVATION = Wall, Rooms = Wall,
		ViewModeWall = Wall, DF_WALLS = Wall, DF_WALL_FRONT = Wall, ElevationView = Wall, Elevation = Wall,
		ElevationMode = Wall, VIEW_FACE = Wall, FORWARD_WALL_MODE = Wall, Measurements = Wall, WallMode = Wall,
		WallEditor = Wall, SURFACE = Wall, Surface = Wall, ViewModeKitchenRegion = Wall, FacadeView = Wall,
		PlanogramView = Wall, Corneice = Wall, UnWrapped_2 = Wall,
		// Mural under the names other versions give it.
		Murals = Mural, Outside = Mural, MuralFullView = Mural, DF_MURAL = Mural, Muro = Mural,
		MuralViewMode = Mural, WALL_VIEW = Mural, Back = Mural, Face = Mural, FaceView = Mural,
		VIEW_MURAL_FACE = Mural, _3D_WALL_MODE = Mural, MuralElevationEdit = Mural,
		// MuralCaps under the names other versions give it.
		MuralTop = MuralCaps, MuralTopViewEdit = MuralCaps, MuralTopBottomView = MuralCaps,
		Mural3dPlane = MuralCaps,
		// ApertureSide under the names other versions give it.
		Aperture = ApertureSide, ApertureView = ApertureSide, ApertureSideView = ApertureSide,
		ApertureViewMode = ApertureSide, Apertures = ApertureSide, ApertureHalfView = ApertureSide,
		ModelView = ApertureSide, GlassView = ApertureSide, GlassFillView = ApertureSide,
		GlassFramesView = ApertureSide, Outside_Span = ApertureSide, OnlyAperturables = ApertureSide,
		Local = ApertureSide,
		// RoofDormer under the names other versions give it.
		Dormer = RoofDormer, DormerOnMuro = RoofDormer, RoofDormerView = RoofDormer,
		// Ceiling under the names other versions give it.
		Ceil = Ceiling, CEILING = Ceiling, CeilingView = Ceiling, CeilView = Ceiling, CeilingElevation = Ceiling,
		DF_CEILING = Ceiling, PlaneBottom = Ceiling, ObjectBottom = Ceiling,
		// View3D under the names other versions give it.
		Camera = View3D, opengl = View3D, PANORAMIC = View3D, DF_3D = View3D, ViewMode3D = View3D,
		ViewModePerspective3D = View3D, View3DWireframe = View3D, View3D_TopSelected = View3D,
		ExtendedPerspective = View3D, Region3D = View3D, MultiView = View3D, Mode3D = View3D, Scene3d = View3D,
		HorizontalView = View3D, Inside = View3D, Outside_Rotate = View3D, Top_Rotate = View3D,
		Wallspace_Rotate = View3D, RoomPerspective = View3D, View2DPerspective = View3D, View3DGallery = View3D,
		View3DInside = View3D, View3DNighttime = View3D, View3DOutside = View3D, View3DVirtualReality = View3D,
		GL = View3D, _3D = View3D, SceneView3D = View3D, Model = View3D, VIEW_COMPACT = View3D, Freeze = View3D,
		Drag = View3D, PaintTexture = View3D, MODE_FULL_3D = View3D, MODE_WALK_INSIDE = View3D,
		// OutputPicture under the names other versions give it.
		Render = OutputPicture,
		// OutputPlan under the names other versions give it.
		PRINT_LAYOUT = OutputPlan, PreviewView = OutputPlan, Preview = OutputPlan,
		OutputElevationView = OutputPlan,
		// RoomInfo under the names other versions give it.
		RoomInformationEdit = RoomInfo,
		// SideElevation under the names other versions give it.
		SideElevationView = SideElevation, ELEVATION_SIDE_VIEW = SideElevation, Hidden = SideElevation,
		Elevation3DPlane = SideElevation,
		// Technical under the names other versions give it.
		TechnicalPlanView = Technical, Structure = Technical,
		// Modes of their own that other versions use, one more bit each.
		Roof = 0x20000,
		Animation = 0x40000,
		Presentation = 0x80000,
		Region = 0x100000,
		ApertureElements = 0x200000,
		N3D = 0x400000,
		Lite = 0x800000,
		CleanEditing = 0x1000000,
		Editing = 0x2000000,
		Zoom = 0x4000000,
		Section = 0x8000000,
		ParameterDefinition = 0x10000000,
		RemoteDesign = 0x20000000,
		Full = 0x40000000,
		// Animation under the names other versions give it.
		Timeline = Animation,
		// Region under the names other versions give it.
		Region2D = Region,
		// The perspective, plan and aperture views taken together, as one mask.
		Perspective_Plane_PlaneAperture = View3D | Floor | ApertureSide,
	}
}

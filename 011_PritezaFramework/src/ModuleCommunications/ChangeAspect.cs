namespace Priteza.Framework.ModuleCommunications
{
	/// <summary>
	/// The values run in sequence from 1 to 9 and are not bits. Visible (3) equals
	/// Animation|Select, so aspects must not be OR-ed together.
	/// </summary>
	public enum ChangeAspect
	{
		Animation           = 0x00000001,
		Select                 = 0x00000002,
		Visible                = 0x00000003,
		Refresh                 = 0x00000004,
		Translate=   0x5, 
		Rotate=     0x6,
		Resize=     0x7,
		Create =    0x8,
        Remove = 0x9,
		// Names the views and the data model updator use: Update stands for Refresh and
		// ChangeInCollections for the first collection change, Create, so the ordered comparisons
		// on them keep the creation and removal of objects above them.
		Update = Refresh,
		ChangeInCollections = Create,
		Modify = 0xA,
		Shuffle = 0xB,
		State = 0xC,
		AdjustmentEnabled = 0xD,
		Topology = 0xE,
		Height = 0xF,
		Preselect = 0x10,
		// Names the object shells compare against. Material and image changes are as light as an
		// animation step; the terminator and counter thresholds stand at Visible, so Refresh and
		// larger pass them; Move is a translation, and a flip, a transform and Update6 stand at
		// Rotate, so a resize and everything after it count as larger.
		MaterialUpdate = Animation,
		ImageUpdate = Animation,
		UpdateTerminators = Visible,
		UpdateCounters = Visible,
		Move = Translate,
		Flip = Rotate,
		Transform = Rotate,
		Update6 = Rotate,
		// Names the commands use. Changes that only alter how an object looks weigh as an animation step.
		Material = MaterialUpdate, Appearance = Animation, Decoration = Animation, Draw = Animation, Graphic = Animation, Graphics = Animation,
		ImageModel = Animation, Painting = Animation, Pattern = Animation, Presentation = Animation,
		Redraw = Animation, Render = Animation, RENDER = Animation, Render3DData = Animation,
		Renderable = Animation, RenderedBillboard = Animation, RoomRendering = Animation, Texture = Animation,
		TEXTURES = Animation, Visual = Animation, VisualData = Animation, Visualisation = Animation,
		Visualization = Animation,
		// Selection changes.
		Selectable = Select, Selected = Select, Selection = Select, SiblingSelection = Select,
		// Showing and hiding.
		BackgroundLines = Visible, DisplayConstructionLine = Visible, Displayed = Visible,
		DisplayWallKont = Visible, DraftElementVisibility = Visible, Hidden = Visible, Visibility = Visible,
		// Views, menus, names and properties are only redrawn.
		ButtonHierarchy = Refresh, Calculation = Refresh, Channel = Refresh, ChangeProperty = Refresh,
		ContextualItems = Refresh, Data = Refresh, DimensionText = Refresh, Document = Refresh,
		DrawingData = Refresh, FrameView = Refresh, GO_TT = Refresh, HI = Refresh, IconProperty = Refresh,
		Invalidate = Refresh, Layers = Refresh, LH = Refresh, ListedProperties = Refresh, MenuItemsState = Refresh,
		Name = Refresh, ObjectName = Refresh, Other = Refresh, Others = Refresh, OutputCalculation = Refresh,
		ParameterChange = Refresh, PrintedView = Refresh, ProductName = Refresh, Properties = Refresh,
		Regeneration = Refresh, Register = Refresh, Registration = Refresh, Static = Refresh, UI = Refresh,
		UpdateEditObjType = Refresh, View = Refresh, View2D = Refresh, Views = Refresh,
		// Moving an object.
		Alignment = Translate, ChangeLocation = Translate, Distance = Translate, Location = Translate,
		Moved = Translate, Placement = Translate, Position = Translate, Positions = Translate,
		ReferencePoint = Translate, StartingPoint = Translate,
		// Changes of size, shape, construction, regions and tiling rebuild the geometry like a resize.
		Area = Resize, AreaChanged = Resize, Bevel = Resize, ConstructionGeometry = Resize, Construction = Resize,
		ConstructionRebuild = Resize, CoveredFloor = Resize, Dimension = Resize, Dimensions = Resize,
		Edges = Resize, ELEVATIONS = Resize, Extension = Resize, Faces = Resize, Figure = Resize,
		FMURAL_C_F_Changed = Resize, FollowingWallKnot = Resize, Geometry = Resize, GEOMETRY = Resize,
		GeometryChange = Resize, GeometryDisplayOnly = Resize, IsShapeChanged = Resize, Knot = Resize,
		Layout = Resize, LightConstruction = Resize, LocationSize = Resize, Mesh = Resize, Mounting = Resize,
		ObjectSize = Resize, PointFilter = Resize, RECTANGLE_SHAPE = Resize, Region = Resize, RegionLayout = Resize,
		Regions = Resize, REGIONS = Resize, RegionsStyle = Resize, RoomSetOfPoints = Resize, Roomregions = Resize,
		Shape = Resize, Size = Resize, Slicing = Resize, Surface = Resize, TileConstruction = Resize,
		Tiles = Resize, TilesLayout = Resize, Tiling = Resize, TilingSchema = Resize, TILE_PLACING = Resize,
		Trim = Resize, WallFace = Resize,
		// Objects added to the model.
		Added = Create, Construct = Create, Creation = Create, Existance = Create, Import = Create, Insert = Create,
		MURAL_Created = Create, New = Create, ObjectAdded = Create, RO_Created = Create,
		// Objects removed from the model.
		Delete = Remove, Deleted = Remove, Disassembly = Remove, ObjectRemoved = Remove, Removal = Remove,
		Removed = Remove,
		// Other changes of an object's data.
		Basic = Modify, Change = Modify, Changed = Modify, LigtSet = Modify, Modification = Modify,
		Modified = Modify, Object = Modify, RoomObject = Modify, SanitaryObject = Modify, SunSet = Modify,
		// Reordering.
		Order = Shuffle, RegionOrder = Shuffle, Stacking = Shuffle,
		// Enabling.
		EnableMove = AdjustmentEnabled,
		// Parents, children, groups and connections change the structure.
		Associations = Topology, Combination = Topology, Connection = Topology, Connector = Topology,
		Connexion = Topology, Container = Topology, Content = Topology, Dependents = Topology,
		GroupObject = Topology, Hierarchy = Topology, ManyToManyRelations = Topology, MassiveRelations = Topology,
		Parent = Topology, ParentChanged = Topology, ParentChild = Topology, Reparented = Topology,
		Sanitaryconnections = Topology, Similarity = Topology, Structure = Topology, STRUCTURE = Topology,
		StructureChange = Topology, Structural = Topology, StructurLogic = Topology, Substructure = Topology,
		// A change of everything stands above all others.
		All = 0x11, AllSANI = All, ChangeAll = All, Everything = All, MODEL = All,
	}
}

/*
 * Holds application-wide aperture defaults as mutable statics: size limits, door, window and
 * hollow dimensions, frame and glass settings, materials and 2D profile shapes, with the materials
 * and shapes filled once by the static constructor. An instance is bound to one aperture type and
 * an optional constructive file path. Construct chooses the concrete class by that type, takes
 * sizes from a prototype when one is given or from the statics otherwise, then resets mounting
 * height, and window depth, from the statics by opening type. Static helpers reset an aperture to
 * default sizes, report width limits and default mounting height, and rebuild geometry.
 */
using System;
using Priteza.Datamodel.Architect.Apertures.DinDoors;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Architect.Apertures.Util;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures {
	/// <summary>
	/// ¬ зависимости от заданного типа вырезов, это класс создает
	/// экземпл€ры соответствующих вырезов.
	/// </summary>
	public class ApertureConstructor {
		public static double HingesHeight = 80;
		public static double HingesDiameter = 14;
		/// <summary>
		/// The size limits are decimal, unlike the double default sizes below, so comparing them
		/// with aperture sizes needs an explicit conversion.
		/// </summary>
		public static decimal MaximumDoorHeight = 10000;
		public static decimal MaximumDoorWidth = 10000;
		public static decimal MaximumDoorMountingHeight = 10000;
		public static decimal MinimumDoorHeight = 500;
		public static decimal MinimumDoorWidth = 300;
		/// <summary>
		/// Has no initializer, so it starts at 0, as does MinimumWindowMountingHeight.
		/// </summary>
		public static decimal MinimumDoorMountingHeight;
		public static decimal MaximumWindowHeight = 10000;
		public static decimal MaximumWindowWidth = 10000;
		public static decimal MaximumWindowMountingHeight = 10000;
		public static decimal MinimumWindowHeight = 200;
		public static decimal MinimumWindowWidth = 200;
		public static decimal MinimumWindowMountingHeight;
		public static decimal MinimumHollowHeight = 50;
		public static decimal MinimumHollowWidth = 50;
		/// <summary>
		/// Selects the double-door width factor in Construct and SetDefaultProperties: 1.5 when
		/// true, 1.6 when false.
		/// </summary>
		public static bool IsImperialSystem = false;

		public static string WindowShapeFileName = "rectangularWindow.window";
		public static string ProfileShapeFileName = "rounded.profile";
		/// <summary>
		/// Filled by InitWindowProfileShape from the static constructor; as a public field, any
		/// caller can replace it.
		/// </summary>
		public static GeneralPath WindowProfileShape;

		/// <summary>
		/// Filled by InitPlatbandShape with a flattened copy of the platband profile.
		/// </summary>
		public static Shape PlatbandProfileShape;
		public static string PlatbandProfileFileName = "roundedPlatband.platband";

		public static global::Priteza.Datamodel.Materials.Material DefaultFrameMaterial { get; set; }

		public static global::Priteza.Datamodel.Materials.Material HingesMaterial { get; set; }

		public static DoorFramePosition DoorFramePosition = DoorFramePosition.Inner;

		public static OpeningDirections DoorOpeningDirection = OpeningDirections.none;
		public static bool DoorSightWindowEnabled = false;


		/// <summary>
		/// The door sizes start as NaN, and Construct and SetDefaultProperties copy them unchecked,
		/// so a door built before they are assigned has a NaN width, height or mounting height.
		/// </summary>
		public static double DoorWidth = Double.NaN;
		public static double DoorHeight = Double.NaN;
		public static double DoorMountingHeight = Double.NaN;
		public static double DoorFrameWidth = 50;
		public static double DoorleafWidthEnlargement = 10;
		public static double DoorFrameLedgeWidth = 7;
		public static double DoorFrameLedgeDepth = 15;
		public static double HiddenDoorFrameLedgeDepth = 15;
		public static double HiddenDoorFrameLedgeWidth = 7;
		public static double HiddenDoorFrameWidth = 10;
		
		public static string DoorHandleFileName = "\\DoorHandles\\Faro.wrl";
		public static double HandleLeftMargin = 50;

		public static double DoorWindowThickness = 15;
		public static double DoorWindowProfileThickness = 300;
		public static float DoorWindowTransparency = 0;
		public static double DoorSightWindowHeight = 300;
		public static double DoorSillHeight = 2;
		public static bool DoorTopWindow = false;
		public static bool DoorSill = false;

		public static double DefaultDoorThickness = 150;

        public static global::Priteza.Datamodel.Materials.Material DoorFrameMaterial { get; set; }
        public static global::Priteza.Datamodel.Materials.Material DoorleafMaterial { get; set; }
		public static global::Priteza.Datamodel.Materials.Material DoorHandlesMaterial { get; set; }
		public static global::Priteza.Datamodel.Materials.Material DoorWindowMaterial { get; set; }
		public static global::Priteza.Datamodel.Materials.Material DoorWindowProfileMaterial { get; set; }

        public static global::Priteza.Datamodel.Materials.Material DoorPlatbandMaterial { get; set; }
		public static global::Priteza.Datamodel.Materials.Material DoorSillMaterial { get; set; }

		public static global::Priteza.Geom2D.Shapes.Area DefaultDoorWindowShape { get; set; }
		/// <summary>
		/// Cache for DefaultDoorHandle; it stays null until a load returns an object.
		/// </summary>
		static Object3D m_doorHandle = null;
		public static Object3D DefaultDoorHandle
		{
			get
			{
				// Loading waits until the first read and is skipped while GeometryUtils.Loader3D
				// is null. In that case, or if the loader returns null, null is returned and the
				// load is tried again on the next read.
				if ( m_doorHandle == null && GeometryUtils.Loader3D != null )
				{
					m_doorHandle = GeometryUtils.Loader3D.LoadDoorHandle( DoorHandleFileName );
				}

				return m_doorHandle;
			}
		}

		public const string DefaultOldTextureName = "DoorWindow\\Wood2.jpg";
		/// <summary>
		/// The window and hollow defaults also start as NaN; Construct uses them whenever no
		/// prototype is passed.
		/// </summary>
		public static double DefaultWindowDepth = Double.NaN;
		public static double DefaultWindowWidth = Double.NaN;
		public static double DefaultWindowHeight = Double.NaN;
		public static double DefaultWindowMountingHeight = Double.NaN;
		public static string DefaultWindowHandleFileName = "handleWinStd.wrl";

		public static string WindowSillTextureName = DefaultOldTextureName;
		public static string WindowInnerFrameTextureName = DefaultOldTextureName;
		public static string WindowOuterFrameTextureName = DefaultOldTextureName;
		public static string WindowFillingTextureName = "Farb\\Blau Pastel.jpg";

        public static global::Priteza.Datamodel.Materials.Material WindowGlassMaterial { get; set; }
        public static global::Priteza.Datamodel.Materials.Material RubberSealantMaterial { get; set; }

		static Object3D m_windowHandle = null;
		public static Object3D DefaultWindowHandle
		{
			get
			{
				// Follows the same lazy load and retry rule as DefaultDoorHandle, using
				// DefaultWindowHandleFileName.
				if ( m_windowHandle == null && GeometryUtils.Loader3D != null )
				{
					m_windowHandle = GeometryUtils.Loader3D.LoadWindowHandle( DefaultWindowHandleFileName );
				}

				return m_windowHandle;
			}
		}

		public static double DefaultHollowWidth = Double.NaN;
		public static double DefaultHollowHeight = Double.NaN;
		public static double DefaultHollowMountingHeight = Double.NaN;
		public static double DefaultHollowDepth = Double.NaN;

		/// <summary>
		/// Runs once before the first use of any static member. The materials are set first and the
		/// three shapes are built last; each material is fetched by association and then given a
		/// diffuse texture file.
		/// </summary>
		static ApertureConstructor() {
			DefaultFrameMaterial = MaterialManager.GetAssociativeMaterial( MaterialAssociation.Wood );
			DefaultFrameMaterial.DiffuseMap = new ApplicationDataFileTextureSource( "DoorWindow\\Wood1.jpg" );

			DoorFrameMaterial = MaterialManager.GetAssociativeMaterial( MaterialAssociation.Wood );
			DoorFrameMaterial.DiffuseMap = new ApplicationDataFileTextureSource( "DoorWindow\\Wood1.jpg" );

			DoorleafMaterial = MaterialManager.GetAssociativeMaterial( MaterialAssociation.Wood );
			DoorleafMaterial.DiffuseMap = new ApplicationDataFileTextureSource( "DoorWindow\\Wood1.jpg" );

            DoorHandlesMaterial = MaterialManager.GetAssociativeMaterial(MaterialAssociation.ChromeMatte);
            DoorHandlesMaterial.DiffuseMap = new ApplicationDataFileTextureSource("EnviromentMaps\\light_chr.jpg");

            DoorWindowMaterial = MaterialManager.GetAssociativeMaterial( MaterialAssociation.GlassWindow );
			DoorWindowMaterial.DiffuseMap = new ApplicationDataFileTextureSource( "Farb\\Blau Pastel.jpg" ); ;

			DoorWindowProfileMaterial = MaterialManager.GetAssociativeMaterial( MaterialAssociation.Wood );
			DoorWindowProfileMaterial.DiffuseMap = new ApplicationDataFileTextureSource( "DoorWindow\\Wood1.jpg" );
			DoorPlatbandMaterial = MaterialManager.GetAssociativeMaterial( MaterialAssociation.Wood );
			DoorPlatbandMaterial.DiffuseMap = new ApplicationDataFileTextureSource( "DoorWindow\\wood1.jpg" ); ;

			DoorSillMaterial = MaterialManager.GetAssociativeMaterial( MaterialAssociation.Wood );
			DoorSillMaterial.DiffuseMap = new ApplicationDataFileTextureSource( "DoorWindow\\Wood1.jpg" );

			HingesMaterial = MaterialManager.GetAssociativeMaterial( MaterialAssociation.Steel );
			HingesMaterial.DiffuseMap = new ApplicationDataFileTextureSource( "DoorWindow\\iron1.jpg" );

			WindowGlassMaterial = MaterialManager.GetAssociativeMaterial( MaterialAssociation.GlassWindow );
			WindowGlassMaterial.DiffuseMap = new ApplicationDataFileTextureSource( "Farb\\Blau Pastel.jpg" ); ;

			// The sealant material gets no diffuse map, unlike every other material set here.
			RubberSealantMaterial = MaterialManager.GetAssociativeMaterial( MaterialAssociation.Steel ); ;

			InitDoorWindowShape();
			InitWindowProfileShape();
			InitPlatbandShape();
		}

		/// <summary>
		/// »нициализаци€ 2d сечени€ стекл€нной вставки двери.
		/// </summary>
		private static void InitDoorWindowShape() {
			DefaultDoorWindowShape = new Area( 100, 100, 200, 200 );
		}

		/// <summary>
		/// »нициализаци€ профил€ дверема€ окна с круглым заглушением углов.
		/// </summary>
		private static void InitWindowProfileShape() {
			// Builds a closed profile 10 wide and 40 tall. A flat edge lies on x = 0 from y = 20
			// to y = -20, short straight runs reach x = 5, and two cubic curves bulge out to x =
			// 10 at y = 0.
			var path = new GeneralPath();
			path.MoveTo( 0, 20 );
			path.LineTo( 5, 20 );
			path.CurveTo( 7.5, 20, 10, 10, 10, 0 );
			path.CurveTo( 10, -10, 7.5, -20, 5, -20 );
			path.LineTo( 0, -20 );
			path.ClosePath();
			// Rotating by pi negates both coordinates, so the bulge moves to the negative x side:
			// (10, 0) becomes (-10, 0) and (5, 20) becomes (-5, -20).
			path.Transform( AffineTransform.GetRotateInstance( Math.PI ) );
			WindowProfileShape = path;
		}
		/// <summary>
		/// ѕолучить минимальную ширину дл€ выреза.
		/// </summary>
		/// <param name="aperture">¬ырез.</param>
		/// <returns>Ўирина вырез.</returns>
		public static decimal GetMinWidth( Aperture aperture ) {
			// Door is checked first, then window. Any aperture that is neither a DoorAperture nor
			// a WindowAperture, null included, gets the hollow minimum.
			if ( aperture is DoorAperture ) {
				return MinimumDoorWidth;
			} else if ( aperture is WindowAperture ) {
				return MinimumWindowWidth;
			} else {
				return MinimumHollowWidth;
			}
		}

		/// <summary>
		/// ѕолучить максимальную ширину дл€ выреза.
		/// </summary>
		/// <param name="aperture">¬ырез.</param>
		/// <returns>Ўирина вырез.</returns>
		public static decimal GetMaxWidth( Aperture aperture ) {
			// Only a DoorAperture gets the door maximum; hollows and a null argument fall through
			// to the window maximum.
			if ( aperture is DoorAperture ) {
				return MaximumDoorWidth;
			} else {
				return MaximumWindowWidth;
			}
		}
		public static Object3D DefaultPlatbandShape3D { get; set; }

		/// <summary>
		/// RU:Inicializuet profil of the platbanda.
		/// </summary>


		private static void InitPlatbandShape() {
			// Builds a 40 by 10 profile lying on the x axis. From (0,0) a curve rounds up to
			// (8,10), a straight top runs to (32,10), and a second curve rounds down to (40,0).
			var path = new GeneralPath();
			path.MoveTo( 0, 0 );
			path.CurveTo( 0, 10, 0, 10, 8, 10 );
			path.LineTo( 32, 10 );
			path.CurveTo( 40, 10, 40, 10, 40, 0 );
			path.ClosePath();
			// Rotating by -pi/2 maps (x, y) to (y, -x), so (40, 0) becomes (0, -40). The bounds
			// become x 0..10 and y -40..0, and translating by their minimum corner moves the
			// profile to x 0..10, y 0..40 with its corner at the origin.
			path.Transform( AffineTransform.GetRotateInstance( -Math.PI / 2 ) );
			Rectangle2D rect = path.GetBounds();
			path.Transform( AffineTransform.GetTranslateInstance( -rect.MinX, -rect.MinY ) );
			// Appending through a path iterator with flatness 0.1 stores the curves in the new
			// path as short line segments.
			GeneralPath rotatedPath = new GeneralPath();
			rotatedPath.Append( path.GetPathIterator( null, 0.1 ), false );
			PlatbandProfileShape = rotatedPath;
		}

		/// <summary>
		/// Tests the IDoor interface and the Hollow class, whereas Construct decides by
		/// OpeningType. Any other aperture, and null, gets the window default.
		/// </summary>
		public static double GetDefaultMountingHeight( Aperture aperture ) {
			if ( aperture is IDoor ) {
				return DoorMountingHeight;
			} else if ( aperture is Hollow ) {
				return DefaultHollowMountingHeight;
			} else {
				return DefaultWindowMountingHeight;
			}
		}

		/// <summary>
		/// The path is read only for the two constructive types.
		/// </summary>
		public ApertureConstructor( ApertureTypes type, string constructivePath ) {
			ApertureType = type;
			ConstructiveApertureFileName = constructivePath;
		}

		private string ConstructiveApertureFileName {
			get;
			set;
		}

		protected ApertureTypes ApertureType {
			get;
			set;
		}

		/// <summary>
		/// Holds the last aperture built by Construct. Each call overwrites it, and the default
		/// branch returns null without clearing it.
		/// </summary>
		protected Aperture Aperture {
			get;
			set;
		}

		public Aperture Construct( Aperture prototype ) {
			// Window and door sizes are both computed up front. With a prototype they are the same
			// prototype Width and Height; without one they come from the window or door defaults.
			double swidth = prototype == null ? DefaultWindowWidth : prototype.Width;
			double sheight = prototype == null ? DefaultWindowHeight : prototype.Height;

			double dwidth = prototype == null ? DoorWidth : prototype.Width;
			double dheight = prototype == null ? DoorHeight : prototype.Height;

			switch ( ApertureType ) {
				case ApertureTypes.Hollow: {
						// Only hollows also take depth and mounting height from the prototype, and
						// the mounting height is replaced again after the switch.
						double width = prototype == null ? DefaultHollowWidth : prototype.Width;

						double height = prototype == null ? DefaultHollowHeight : prototype.Height;

						double depth = prototype == null ? DefaultHollowDepth : prototype.Depth;

						double mountingHeight = prototype == null ? DefaultHollowMountingHeight : prototype.MountingHeight;

						Aperture = new Hollow( width, height, depth ) {
							MountingHeight = mountingHeight,
						};
						break;
					}
				case ApertureTypes.StandardWindow: {
						Aperture = new StandardWindow( swidth, sheight );
						break;
					}
				case ApertureTypes.StandardDoor: {
						Aperture = new StandardDoor( dwidth, dheight, DoorOpeningDirection ) {
							SillEnabled = DoorSill
						};
						break;
					}
				case ApertureTypes.HiddenDoor: {
						Aperture = new global::Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.HiddenDoor( dwidth, dheight, DoorOpeningDirection ) {
							SillEnabled = DoorSill
						};
						break;
					}

				case ApertureTypes.DoubleDoor: {
						// Without a prototype the door width is scaled: a DoorWidth of 900 gives
						// 1440 metric or 1350 imperial. With a prototype, its width is kept
						// unchanged.
						double ff = IsImperialSystem ? 1.5 : 1.6;
						Aperture = new DoubleDoor( prototype == null ? dwidth * ff : dwidth, dheight, DoorOpeningDirection ) {
							SillEnabled = DoorSill
						};
						break;
					}

				case ApertureTypes.DinDoor610: {
						// A prototype here must be a DinDoor, or the cast throws
						// InvalidCastException. Its table is reused, so its norm takes precedence
						// over the norm of this case.
						DoorDinTable table = prototype == null ? new DoorDinTable( DoorDinNorm.Din610 ) : ( (DinDoor)prototype ).SpecificationTable;
						Aperture = new DinDoor( table, DoorOpeningDirection );
						break;
					}
				case ApertureTypes.DinDoor735: {
						DoorDinTable table = prototype == null ? new DoorDinTable( DoorDinNorm.Din735 ) : ( (DinDoor)prototype ).SpecificationTable;
						Aperture = new DinDoor( table, DoorOpeningDirection );
						break;
					}
				case ApertureTypes.DinDoor860: {
						DoorDinTable table = prototype == null ? new DoorDinTable( DoorDinNorm.Din860 ) : ( (DinDoor)prototype ).SpecificationTable;
						Aperture = new DinDoor( table, DoorOpeningDirection );
						break;
					}
				case ApertureTypes.DinDoor985: {
						DoorDinTable table = prototype == null ? new DoorDinTable( DoorDinNorm.Din985 ) : ( (DinDoor)prototype ).SpecificationTable;
						Aperture = new DinDoor( table, DoorOpeningDirection );
						break;
					}
				case ApertureTypes.RoundWindow: {
						Aperture = new RoundWindow( swidth, sheight );
						break;
					}
				case ApertureTypes.DoubleWindow: {
						Aperture = new DoubleWindow( swidth, sheight );
						break;
					}
				case ApertureTypes.TopRoundedWindow: {
						Aperture = new TopRoundedWindow( swidth, sheight );
						break;
					}
				case ApertureTypes.TopRoundedWindowEx: {
						Aperture = new TopRoundedWindowEx( swidth, sheight );
						break;
					}
				case ApertureTypes.TopRoundedDoubleWindow: {
						Aperture = new TopRoundedDoubleWindow( swidth, sheight );
						break;
					}
				case ApertureTypes.TriangularWindow: {
						Aperture = new TriangularWindow( swidth, sheight );
						break;
					}
				case ApertureTypes.TriangularWindowLeft: {
						Aperture = new TriangularWindowLeft( swidth, sheight );
						break;
					}
				case ApertureTypes.TriangularWindowRight: {
						Aperture = new TriangularWindowRight( swidth, sheight );
						break;
					}
				case ApertureTypes.SemicircleWindow: {
						Aperture = new SemicircleWindow( swidth, sheight );
						break;
					}
				case ApertureTypes.Hole: {
						// The prototype is cast and passed as is, so it must be a Hole or null;
						// the same holds for FreeHollow below.
						Aperture = new Hole( (Hole)prototype );
						break;
					}
				case ApertureTypes.FreeHollow: {
						Aperture = new FreeHollow( (FreeHollow)prototype );
						break;
					}
				case ApertureTypes.ConstructiveWindow:
				case ApertureTypes.ConstructiveDoor: {
						// A blank or whitespace path skips the load entirely.
						Aperture = null;
						if ( !string.IsNullOrWhiteSpace( ConstructiveApertureFileName ) ) {
							Aperture = ApertureManager.LoadAperture( ConstructiveApertureFileName );
						}

						// Aperture is cleared above, so each call with a blank path or a failed
						// load builds a new default here.
						if ( Aperture == null ) {
							if ( ApertureType == ApertureTypes.ConstructiveDoor ) {
								Aperture = new StandardDoor( dwidth, dheight, DoorOpeningDirection ) {
									SillEnabled = DoorSill
								};
							} else if ( ApertureType == ApertureTypes.ConstructiveWindow ) {
								Aperture = new StandardWindow( swidth, sheight );
							}
						}

						// Prototype sizes override both a loaded aperture and the default one.
						if ( Aperture != null && prototype != null ) {
							Aperture.Width = prototype.Width;
							Aperture.Height = prototype.Height;
							Aperture.Depth = prototype.Depth;
							Aperture.MountingHeight = prototype.MountingHeight;
						}

						break;
					}
				default: {
						return null;
					}
			}

			// Mounting height is replaced by opening type after every successful branch, including
			// one that copied prototype values. Windows also get DefaultWindowDepth, while custom
			// openings get the window mounting height but keep their depth.
			if ( Aperture != null ) {
				if ( Aperture.OpeningType == OpeningType.Door ) {
					Aperture.MountingHeight = DoorMountingHeight;
				} else if ( Aperture.OpeningType == OpeningType.Hollow ) {
					Aperture.MountingHeight = DefaultHollowMountingHeight;
				} else if ( Aperture.OpeningType == OpeningType.Window ) {
					Aperture.MountingHeight = DefaultWindowMountingHeight;
					Aperture.Depth = DefaultWindowDepth;
				} else if ( Aperture.OpeningType == OpeningType.Custom ) {
					Aperture.MountingHeight = DefaultWindowMountingHeight;
				}
			}

			return Aperture;
		}

		/// <summary>
		/// ”становка значений свойств по умолчанию дл€ вырезов.
		/// </summary>
		/// <param name="aperture">¬ырез.</param>
		public static void SetDefaultProperties( Aperture aperture ) {
			// Expects a non-null aperture; types not listed, such as Hole and FreeHollow, are left
			// untouched.
			switch ( aperture.Type ) {
				case ApertureTypes.StandardWindow:
				case ApertureTypes.RoundWindow:
				case ApertureTypes.DoubleWindow:
				case ApertureTypes.TopRoundedWindow:
				case ApertureTypes.TopRoundedWindowEx:
				case ApertureTypes.TopRoundedDoubleWindow:
				case ApertureTypes.TriangularWindow:
				case ApertureTypes.TriangularWindowLeft:
				case ApertureTypes.TriangularWindowRight:
				case ApertureTypes.SemicircleWindow: {
						aperture.Width = DefaultWindowWidth;
						aperture.Height = DefaultWindowHeight;
						aperture.MountingHeight = DefaultWindowMountingHeight;
						// Windows reset their depth too, whereas doors and hollows keep theirs.
						aperture.Depth = DefaultWindowDepth;
						break;
					}
				case ApertureTypes.DoubleDoor: {
						// Uses the same width factor as Construct: with DoorWidth 800 the width
						// becomes 1280 metric or 1200 imperial.
						aperture.Width = DoorWidth * ( IsImperialSystem ? 1.5 : 1.6 );
						aperture.Height = DoorHeight;
						aperture.MountingHeight = DoorMountingHeight;
						break;
					}
				case ApertureTypes.StandardDoor: {
						aperture.Width = DoorWidth;
						aperture.Height = DoorHeight;
						aperture.MountingHeight = DoorMountingHeight;
						break;
					}
				case ApertureTypes.HiddenDoor: {
						aperture.Width = DoorWidth;
						aperture.Height = DoorHeight;
						aperture.MountingHeight = DoorMountingHeight;
						break;
					}

				case ApertureTypes.Hollow: {
						aperture.Width = DefaultHollowWidth;
						aperture.Height = DefaultHollowHeight;
						aperture.MountingHeight = DefaultHollowMountingHeight;
						break;
					}

				case ApertureTypes.DinDoor610:
				case ApertureTypes.DinDoor735:
				case ApertureTypes.DinDoor860:
				case ApertureTypes.DinDoor985:
				// DIN and constructive apertures get only a mounting height; their width and
				// height are left as they are.
				case ApertureTypes.ConstructiveDoor: {
						aperture.MountingHeight = DoorMountingHeight;
						break;
					}
				case ApertureTypes.ConstructiveWindow: {
						aperture.MountingHeight = DefaultWindowMountingHeight;
						break;
					}
				default: {
						break;
					}
			}
		}

		/// <summary>
		/// ѕересоздаЄт геометрию выреза.
		/// </summary>
		/// <param name="aperture">¬ырез.</param>
		public static void RecreateGeometry( Aperture aperture ) {
			// Delegates to the aperture's own ConstructGeometry; a null aperture throws
			// NullReferenceException.
			aperture.ConstructGeometry();
		}

		/// <summary>
		/// ѕолучить тип выреза.
		/// </summary>
		/// <returns>“ип выреза.</returns>
		public ApertureTypes GetApertureType() {
			return ApertureType;
		}

		/// <summary>
		/// ѕровер€ет, что вырез из той же группы, что и тот, который будет создавать фабрика.
		/// </summary>
		/// <param name="aperture">¬ырез дл€ сравнени€.</param>
		/// <returns></returns>
		public bool IsSameApertureGroup( Aperture aperture ) {
			// Hollow, StandardDoor and HiddenDoor match only the same type, and the ten window
			// types match each other. Any other type, such as DoubleDoor, a DIN door or a
			// constructive aperture, returns false even when the factory builds that same type.
			if ( aperture.Type == ApertureTypes.Hollow ) {
				if ( this.ApertureType == ApertureTypes.Hollow ) {
					return true;
				}
			} else if ( aperture.Type == ApertureTypes.StandardDoor ) {
				if ( this.ApertureType == ApertureTypes.StandardDoor ) {
					return true;
				}
			} else if ( aperture.Type == ApertureTypes.HiddenDoor ) {
				if ( this.ApertureType == ApertureTypes.HiddenDoor ) {
					return true;
				}
			} else if ( aperture.Type == ApertureTypes.StandardWindow || aperture.Type == ApertureTypes.RoundWindow || aperture.Type == ApertureTypes.DoubleWindow
				|| aperture.Type == ApertureTypes.TopRoundedWindow || aperture.Type == ApertureTypes.TopRoundedWindowEx
				|| aperture.Type == ApertureTypes.TopRoundedDoubleWindow || aperture.Type == ApertureTypes.TriangularWindow
				|| aperture.Type == ApertureTypes.TriangularWindowLeft || aperture.Type == ApertureTypes.TriangularWindowRight
				|| aperture.Type == ApertureTypes.SemicircleWindow ) {
				if ( this.ApertureType == ApertureTypes.StandardWindow ||
					 this.ApertureType == ApertureTypes.RoundWindow ||
					 this.ApertureType == ApertureTypes.DoubleWindow ||
					 this.ApertureType == ApertureTypes.TopRoundedWindow ||
					 this.ApertureType == ApertureTypes.TopRoundedWindowEx ||
					 this.ApertureType == ApertureTypes.TopRoundedDoubleWindow ||
					 this.ApertureType == ApertureTypes.TriangularWindow ||
					 this.ApertureType == ApertureTypes.TriangularWindowLeft ||
					 this.ApertureType == ApertureTypes.TriangularWindowRight ||
					 this.ApertureType == ApertureTypes.SemicircleWindow ) {
					return true;
				}
			}

			return false;
		}
	}
}

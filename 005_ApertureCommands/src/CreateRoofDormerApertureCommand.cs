/*
 * Inserts an aperture into the bottom face of the current roof dormer, either built from a
 * template or supplied. It is sized from a rectangle or shaped from an area. The dormer becomes
 * the owner, using the bottom face's index and that face's opposite. With a rectangle,
 * ApplyRectangleToAperture copies position and size, and a negative mounting height is raised to
 * 0. With an area, the shape is set unless the aperture is constructive. The returned compound
 * command uses a detach step to undo the insertion.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;


namespace ApertureCommands
{
    class CreateRoofDormerApertureCommand : CreateApertureCommand2
    {
        private          Aperture    aperture;
        /// <summary>
        /// Null when the area constructor is used.
        /// </summary>
        private readonly Rectangle2D rectangle;
        /// <summary>
        /// When set, the rectangle is ignored and no mounting height correction is applied.
        /// </summary>
        private readonly Area        area;

        public CreateRoofDormerApertureCommand(ApertureConstructor _constructor, Rectangle2D _rectangle) : base(_constructor, Point2D.NaN)
        {
            rectangle = _rectangle;
        }

        public CreateRoofDormerApertureCommand(Aperture _aperture, Rectangle2D _rectangle) : base((ApertureConstructor)null, Point2D.NaN)
        {
            rectangle = _rectangle;
            aperture  = _aperture;
        }

        public CreateRoofDormerApertureCommand(Aperture _aperture, Area _area) : base((ApertureConstructor)null, Point2D.NaN)
        {
            rectangle = null;
            aperture  = _aperture;
            area      = _area;
        }

        protected override Command DoCommand()
        {
            RoofDormer dormer = CurrentLevel.CurrentRoofDormer;
            if (dormer == null)
            {
                return Command.DoNothing;
            }

            Aperture prewAperture = CurrentLevel.CurrentAperture;
            // Defaults are loaded before the template construction below.
            LoadApertureDefaults();

            Aperture newAperture = aperture;
            if (newAperture == null)
            {
                // Built once and stored, so a repeated execution reuses the same aperture.
                newAperture = ApertureConstructor.Construct((Aperture)null);
                aperture = newAperture;
            }

            int bottomIndex   = dormer.AllFaces.IndexOf(dormer.BottomFace);
            int oppositeIndex = dormer.GetOppositeFace(bottomIndex);
            newAperture.SetOwner(dormer, oppositeIndex, bottomIndex);

            MaterialsHelper.SetDefaultApertureHalfSurfaceMaterial(newAperture);

            if (area == null)
            {
                ApplyRectangleToAperture(rectangle, newAperture);
                if (newAperture.MountingHeight < 0)
                {
                    newAperture.MountingHeight = 0;
                }
            }

            if (area != null && !(newAperture is ConstructiveAperture))
            {
                newAperture.SetShape(area);
            }

            UpdateDoorHinges(newAperture as DoorAperture);
            CurrentLevel.CurrentAperture = newAperture;
            ChangeManager.Invalidate(newAperture, ChangeAspect.Geometry);

            UndoCumulativeCommand resCommand = new UndoCumulativeCommand(this);
            resCommand.Insert(new DetachApertureCommand(this, CurrentLevel, newAperture, prewAperture, false));
            resCommand.Insert(new CreatePortalLightCommand(newAperture).Perform());

            return resCommand;
        }

        /// <summary>
        /// Rectangle X becomes the distance and Y the mounting height, e.g. X 0.3 and Y 0.5 place
        /// the aperture 0.3 along and 0.5 up; width and height copy directly.
        /// </summary>
        public static void ApplyRectangleToAperture(Rectangle2D rect, Aperture target)
        {
            target.MountingHeight = rect.Y;
            target.Distance       = rect.X;
            target.Width          = rect.Width;
            target.Height         = rect.Height;
        }
    }
}

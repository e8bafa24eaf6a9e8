/*
 * Creates an aperture in a wall-type construction or a room floor and returns an undo command for
 * it. DoCommand finds the construction's bottom face and a top-face index, then takes the aperture
 * from one of two sources. It either builds the aperture from the light faces through the
 * createAperture hook, placing it by the faces' bounds, or it reuses an aperture prepared by the
 * caller. It makes the aperture the level's current one and may apply a texture. It restores the
 * room's current face and invalidates the aperture. Subclasses supply the concrete aperture type
 * by overriding createAperture.
 */
namespace ApertureCommands
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;

	using DralaVan;
	using Priteza.Datamodel.Architect;
	using Priteza.Datamodel.Architect.Apertures;
	using Priteza.Framework;
	using Priteza.Framework.Command;
	using Priteza.Framework.ModuleCommunications;
    using Priteza.Framework.UI.Tools.Transform;
    using Priteza.Geom2D.Shapes;
    using Priteza.Geom2D.Shapes.Tools;
    using Priteza.Framework.UI.Tools.Util;
    using Priteza.Datamodel.Architect.Murals;
    using Priteza.Datamodel.Regions;
    using Priteza.Datamodel.Materials;
    using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

	internal class ApertureFromFacesCommand : ApertureCommand
	{
        /// <summary>
        /// Read only when no prepared aperture was passed in, which is the case for the protected
        /// constructor.
        /// </summary>
        private readonly LightFaceCollection lightFaces;
		/// <summary>
		/// Set by the public constructor or created in DoCommand. Once set, a later DoCommand on
		/// the same instance takes the prepared-aperture branch.
		/// </summary>
		private Aperture newAperture;
		private readonly Construction construction;

		protected ApertureFromFacesCommand(LightFaceCollection lightFaces, Construction construction, String description) : base(description)
		{
			// An empty collection is rejected with the same exception as null.
			if(lightFaces == null || lightFaces.Count == 0)
			{
				throw new ArgumentNullException("lightFaces");
			}
            if (construction == null)
            {
                throw new ArgumentNullException("owner");
            }
			this.lightFaces = lightFaces;
			this.construction = construction;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ApertureFromFacesCommand"/> class.
		/// </summary>
		/// <param name="owner">Владелец создаваемого проёма</param>
		public ApertureFromFacesCommand(Aperture aperture, Mural owner)
			: base(CommandsStrings.CREATE_APERTURE)
		{
			if(aperture == null)
			{
				throw new ArgumentNullException("aperture");
			}
			if(owner == null)
			{
				throw new ArgumentNullException("owner");
			}
			newAperture = aperture;
			construction = owner;
		}

		#region Overrides of Command

		protected override Command DoCommand()
		{
            NaturalPlate plate = construction as NaturalPlate;
            // Captured only for murals so the room's current face can be put back after the
            // aperture is set up.
            ConstructionFace prevFace = (construction is Mural) ? construction.Room.CurrentFace : null;
            ConstructionFace bottomFace = null;

            if (construction is RoomFloor)
            {
                bottomFace = (construction as RoomFloor).Face;
            }
            else if (construction is Mural)
            {
                // For a NaturalPlate the bottom face is looked up by the plate's own index instead
                // of BottomFace.
                bottomFace = (plate == null) ? construction.BottomFace : construction.Faces[plate.IndexBottomFace];
            }

            if (bottomFace == null)
            {
                return Command.DoNothing;
            }

            // The aperture's owner is the construction behind the bottom face, and it must support
            // apertures.
            IAperturable planeObject = bottomFace.Construction as IAperturable;
            if (planeObject == null)
            {
                return Command.DoNothing;
            }

            // For a floor the top index is replaced by the bottom face's own index, so both
            // indexes given to SetOwner name the same face.
            int indexFace = (plate == null) ? bottomFace.Construction.TopFace.Index : plate.IndexTopFace;
            if (construction is RoomFloor)
            {
                indexFace = bottomFace.Index;
            }

            // An index of -1 means no usable face, so nothing is created.
            if(indexFace == -1)
            {
                return Command.DoNothing;
            }

            // Remembered before it is replaced so it can be handed to DetachApertureCommand with
            // the new aperture.
            Aperture currentAperture = CurrentLevel.CurrentAperture;
            double ApertureHeight = 0;
            double distToSide = 0;
            bool makeTexMaterial = true;

            if (newAperture == null)
            {
                // The bounds are read before NormalizeShapes. For example, faces spanning x
                // 1.2–2.0 and y 0.9–2.1 give Distance 1.2 and MountingHeight 0.9.
                List<Shape> shapes = FacesHelper.PrepareFacesShapes(lightFaces);
                Area area = ShapeTools.GetAreaFromFaces(shapes);
                ApertureHeight = area.GetBounds().MinY;
                distToSide = area.GetBounds().MinX;
                FacesHelper.NormalizeShapes(shapes);
                newAperture = createAperture(shapes, SurfaceOrientationType.Left);
            }
            else
            {
                // A prepared aperture keeps its own height and distance and gets no texture.
                makeTexMaterial = false;
                ApertureHeight = newAperture.MountingHeight;
                distToSide = newAperture.Distance;
            }
            
            // The height and distance are assigned after SetOwner.
            newAperture.SetOwner(planeObject, bottomFace.Index, indexFace);
            newAperture.MountingHeight = ApertureHeight;
            newAperture.Distance = distToSide;

            CurrentLevel.CurrentAperture = this.newAperture;
            // Collects the detach command and the optional texture command so they are undone as
            // one.
            UndoCumulativeCommand result = new UndoCumulativeCommand(this);
            result.Insert(new DetachApertureCommand(null, CurrentLevel, this.newAperture, currentAperture, false));

            if(makeTexMaterial)
            { 
                TexturedRegion region = null;

                // A street door in a floor uses the associated Dash material. Every other case
                // uses the top face's main fill region, and only if that region is textured.
                if ((this.newAperture.Type == ApertureTypes.StreetDoor) && (this.newAperture.Owner is RoomFloor)) 
                {
                    Material dashMaterial = MaterialManager.GetAssociativeMaterial(MaterialAssociation.Dash);
                    if (dashMaterial != null)
                    {
                        region = new TexturedRegion(new RegionMaterial(dashMaterial));
                    }
                }
                else
                {
                    region = this.construction.TopFace.Surface.MainRegion.FillRegion as TexturedRegion;
                }
                if (region != null)
                {
	                // A region whose texture size is empty gets no texture command.
	                if(!region.Material.TextureSize.IsEmpty)
	                {
                        // The texture size comes from the region's UV transform width and height,
                        // narrowed to float.
                        result.Insert((new ApplyApertureTextureCommand(String.Empty,
                            this.newAperture.CurrentHalf, region.Material,
                            new SizeF((float)region.UVTransform.Width, (float)region.UVTransform.Height))).InvokeWithUndo(true));
	                }
                }
            }
			
			if(prevFace != null)
			{
                construction.Room.CurrentFace = prevFace;
			}

			ChangeManager.Invalidate(newAperture, ChangeAspect.Invalidate);

            return result;
		}

        /// <summary>
        /// Hook for subclasses. The base version returns null.
        /// </summary>
        protected virtual Aperture createAperture(List<Shape> shapes, SurfaceOrientationType side)
        {
            return null;
        }
        #endregion
    }
}

/*
 * Holds the shared base and static helpers for commands that create, replace or reshape apertures.
 * LoadApertureDefaults copies the user's settings and door and window materials into
 * ApertureConstructor's static defaults. ConstructApertureFromTemplate calls it first, so each
 * aperture it builds starts from the current settings. Each concrete command implements DoCommand
 * and returns a Command, which other commands obtain through Execute. The public static
 * ApertureToPlace properties and ApertureConstructor's defaults are process-wide, so every
 * instance shares them.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.DinDoors;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.XmlSerialization;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Document;
using Priteza.Framework.Materials;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
	public abstract class ApertureCommand : Command
	{
		/// <summary>
		/// Static, so one value is shared by every aperture command rather than held per instance.
		/// </summary>
		public static Aperture ApertureToPlace { get; set; } = null;

		public static string ApertureToPlaceFileName { get; set; }

		/// <summary>
		/// Read from Get.CurLevel on each access, so it follows level changes between calls.
		/// </summary>
		protected static Level CurrentLevel => Get.CurLevel;

		protected ApertureCommand(string description)
			: base(description)
		{
		}

		/// <summary>
		/// Lets other commands in this assembly run DoCommand and collect its returned Command;
		/// ApertureReplaceCommand inserts the results into a CumulativeCommand.
		/// </summary>
		internal Command Execute()
		{
			return DoCommand();
		}

		protected static void RegisterAperture(Aperture ap)
		{
			Enumerator.RegisterNewInstance(ap);
		}

		/// <summary>
		/// Builds an aperture from the constructor and reuses newAp's settings only when oldAp is
		/// null, newAp is not null, both are doors or both are windows, and newAp has neither
		/// corner enabled. Every constructive result counts as a window, but a constructive newAp
		/// counts only if its Type is Loop2d. A constructor of Dormer type never counts as a
		/// window.
		/// </summary>
		public static Aperture ConstructApertureFromTemplate(Aperture oldAp, Aperture newAp, ApertureConstructor ah)
		{
			// Must run before Construct so the new aperture picks up the current user defaults.
			LoadApertureDefaults();
			Aperture aperture = ah.Construct(null);
			bool isConstructive = aperture is ConstructiveAperture;
			bool newIsConstructive = newAp is ConstructiveAperture;
			bool isDoor = !isConstructive && aperture is DoorAperture;
			bool isWindow = isConstructive || aperture is WindowAperture;
			if (ah.GetApertureType() == ApertureTypes.Dormer)
			{
				isWindow = false;
			}
			bool newIsWindow = (newIsConstructive && newAp.Type == ApertureTypes.Loop2d) || newAp is WindowAperture;
			bool newIsDoor = !newIsConstructive && newAp is DoorAperture;
			bool reuseNew = oldAp == null && newAp != null && ((isDoor && newIsDoor) || (isWindow && newIsWindow));
			if (reuseNew)
			{
				if (newAp.EnabledLeftCorner || newAp.EnabledRightCorner)
				{
					reuseNew = false;
				}
			}
			if (reuseNew)
			{
				OpeningType openingType = aperture.OpeningType;
				// For a full opening the constructed aperture is kept: CopyParameters is called on
				// newAp with it, and its width and height are then taken from newAp. Any other
				// opening type returns a copy of newAp instead.
				if (openingType == OpeningType.FullOpening)
				{
					newAp.CopyParameters(aperture);
					aperture.Width = newAp.Width;
					aperture.Height = newAp.Height;
				}
				else
				{
					aperture = newAp.Copy();
				}
			}
			return aperture;
		}

		/// <summary>
		/// Only door sills on a Mural site are turned off; other sites and non-door apertures are
		/// left as they are.
		/// </summary>
		public static void DisableMuralDoorSills(Aperture ap, IAperturable site)
		{
			if (!(site is Mural))
			{
				return;
			}
			DoorAperture doorAperture = ap as DoorAperture;
			if (doorAperture != null)
			{
				foreach (DoorSill item in doorAperture.GetElementsOfType<DoorSill>())
				{
					item.SetEnabled(false, false);
				}
			}
		}

		/// <summary>
		/// Puts the hinges on the right when the gap before the door is larger than the gap after
		/// it. Example: face length 500, Distance 300, Width 90 gives 110 after, and 300 &gt; 110
		/// picks RightHinges. Types other than StandardDoor and DinDoor are left alone.
		/// </summary>
		public static void UpdateDoorHinges(DoorAperture doorAperture)
		{
			if (!(doorAperture is StandardDoor) && !(doorAperture is DinDoor))
			{
				return;
			}
			ConstructionFace backAperturableFace = doorAperture.BackAperturableFace;
			double distance = doorAperture.Distance;
			double spaceAfter = backAperturableFace.Length - doorAperture.Distance - doorAperture.Width;
			((StandardAperture)doorAperture).HingesDirection = ((distance > spaceAfter) ? HingesDirections.RightHinges : HingesDirections.LeftHinges);
		}

		public static void LoadApertureDefaults()
		{
			ApertureConstructor.IsImperialSystem = Get.PritezaSettings.CurrentUserSettings.CurrentMeasurementSystem == MeasurementSystem.Imperial;
			ApertureConstructor.DefaultWindowWidth = Get.PritezaSettings.CurrentUserSettings.WindowWidth;
			ApertureConstructor.DefaultWindowHeight = Get.PritezaSettings.CurrentUserSettings.WindowHeight;
			ApertureConstructor.DefaultWindowDepth = Get.PritezaSettings.CurrentUserSettings.WindowDepth;
			ApertureConstructor.DefaultWindowMountingHeight = Get.PritezaSettings.CurrentUserSettings.WindowMountingHeight;
			ApertureConstructor.DoorWidth = Get.PritezaSettings.CurrentUserSettings.DoorWidth;
			ApertureConstructor.DoorHeight = Get.PritezaSettings.CurrentUserSettings.DoorHeight;
			ApertureConstructor.DoorMountingHeight = Get.PritezaSettings.CurrentUserSettings.DoorMountingHeight;
			// A true setting maps to Right and false to Left.
			ApertureConstructor.DoorOpeningDirection = (Get.PritezaSettings.CurrentUserSettings.DoorOpeningDirection ? OpeningDirections.Right : OpeningDirections.Left);
			ApertureConstructor.DoorTopWindow = Get.PritezaSettings.CurrentUserSettings.DoorTopWindow;
			ApertureConstructor.DoorSill = Get.PritezaSettings.CurrentUserSettings.DoorSill;
			ApertureConstructor.DefaultHollowWidth = Get.PritezaSettings.CurrentUserSettings.HollowWidth;
			ApertureConstructor.DefaultHollowHeight = Get.PritezaSettings.CurrentUserSettings.HollowHeight;
			ApertureConstructor.DefaultHollowMountingHeight = Get.PritezaSettings.CurrentUserSettings.HollowMountingHeight;
			ApertureConstructor.DefaultHollowDepth = Get.PritezaSettings.CurrentUserSettings.HollowDepth;
			string windowTextureName = Get.PritezaSettings.WindowTextureName;
			// An empty texture name, or the stored name DoorWindow\Wood2.jpg, is replaced by
			// DoorWindow\oak_diff.jpg.
			if (string.IsNullOrEmpty(windowTextureName) || windowTextureName == "DoorWindow\\Wood2.jpg")
			{
				windowTextureName = "DoorWindow\\oak_diff.jpg";
			}
			// A leading backslash is removed so the name stays relative.
			if (!string.IsNullOrEmpty(windowTextureName) && windowTextureName[0] == '\\')
			{
				windowTextureName = windowTextureName.Remove(0, 1);
			}
			// Inner frame, outer frame and sill all use the same texture name.
			ApertureConstructor.WindowInnerFrameTextureName = windowTextureName;
			ApertureConstructor.WindowOuterFrameTextureName = windowTextureName;
			ApertureConstructor.WindowSillTextureName = windowTextureName;
			LoadDoorMaterials();
		}

		/// <summary>
		/// Uses the "White oak2" template when the door texture is empty or one of the two default
		/// names. If that template is missing, or the texture is custom, it loads the material from
		/// the texture setting instead.
		/// </summary>
		private static void LoadDoorMaterials()
		{
			Material material = null;
			if (string.IsNullOrEmpty(Get.PritezaSettings.DoorTextureName) || Get.PritezaSettings.DoorTextureName == "DoorWindow\\Wood2.jpg" || Get.PritezaSettings.DoorTextureName == "DoorWindow\\oak_diff.jpg")
			{
				material = FindMaterialTemplate("White oak2");
			}
			if (material == null)
			{
				material = LoadRegionMaterial(Get.PritezaSettings.DoorTextureName);
			}
			// Each constructor slot gets the result of its own Copy() call on the chosen material.
			ApertureConstructor.DoorFrameMaterial = material.Copy();
			ApertureConstructor.DoorleafMaterial = material.Copy();
			ApertureConstructor.DoorWindowProfileMaterial = material.Copy();
			ApertureConstructor.DoorPlatbandMaterial = material.Copy();
			ApertureConstructor.DefaultFrameMaterial = material.Copy();
			ApertureConstructor.DoorSillMaterial = material.Copy();
			// Each material's TextureSize is set from its texture image when one is found.
			// DoorHandlesMaterial and DoorWindowMaterial are not assigned here, so they keep
			// whatever they already held.
			System.Drawing.Image textureImage = TextureImageManager.GetTextureImage(ApertureConstructor.DefaultFrameMaterial);
			if (textureImage != null)
			{
				ApertureConstructor.DefaultFrameMaterial.TextureSize = textureImage.Size;
			}
			System.Drawing.Image textureImage2 = TextureImageManager.GetTextureImage(ApertureConstructor.DoorFrameMaterial);
			if (textureImage2 != null)
			{
				ApertureConstructor.DoorFrameMaterial.TextureSize = textureImage2.Size;
			}
			System.Drawing.Image textureImage3 = TextureImageManager.GetTextureImage(ApertureConstructor.DoorleafMaterial);
			if (textureImage3 != null)
			{
				ApertureConstructor.DoorleafMaterial.TextureSize = textureImage3.Size;
			}
			System.Drawing.Image textureImage4 = TextureImageManager.GetTextureImage(ApertureConstructor.DoorHandlesMaterial);
			if (textureImage4 != null)
			{
				ApertureConstructor.DoorHandlesMaterial.TextureSize = textureImage4.Size;
			}
			System.Drawing.Image textureImage5 = TextureImageManager.GetTextureImage(ApertureConstructor.DoorWindowMaterial);
			if (textureImage5 != null)
			{
				ApertureConstructor.DoorWindowMaterial.TextureSize = textureImage5.Size;
			}
			System.Drawing.Image textureImage6 = TextureImageManager.GetTextureImage(ApertureConstructor.DoorWindowProfileMaterial);
			if (textureImage6 != null)
			{
				ApertureConstructor.DoorWindowProfileMaterial.TextureSize = textureImage6.Size;
			}
			System.Drawing.Image textureImage7 = TextureImageManager.GetTextureImage(ApertureConstructor.DoorPlatbandMaterial);
			if (textureImage7 != null)
			{
				ApertureConstructor.DoorPlatbandMaterial.TextureSize = textureImage7.Size;
			}
			System.Drawing.Image textureImage8 = TextureImageManager.GetTextureImage(ApertureConstructor.DoorSillMaterial);
			if (textureImage8 != null)
			{
				ApertureConstructor.DoorSillMaterial.TextureSize = textureImage8.Size;
			}
		}

		/// <summary>
		/// Returns a new Material from the first template whose name matches case-insensitively, or
		/// null when none does.
		/// </summary>
		private static Material FindMaterialTemplate(string name)
		{
			foreach (MaterialTemplate item in Get.MaterialsManager.TemplatesStorage)
			{
				if (string.Compare(item.Name, name, true) == 0)
				{
					Material material = new Material();
					item.Apply(material);
					return material;
				}
			}
			return null;
		}

		/// <summary>
		/// A string holding any character that Path.GetInvalidPathChars reports is passed to
		/// XmlSerializer.Deserialize with "material" rather than used as a name. Otherwise the
		/// string becomes an application texture source with glossiness 0.3.
		/// </summary>
		public static RegionMaterial LoadRegionMaterial(string materialPathOrFileName)
		{
			if (materialPathOrFileName.IndexOfAny(System.IO.Path.GetInvalidPathChars()) > -1)
			{
				return XmlSerializer.Deserialize<RegionMaterial>(materialPathOrFileName, "material");
			}
			if (!string.IsNullOrEmpty(materialPathOrFileName) && materialPathOrFileName[0] == '\\')
			{
				materialPathOrFileName = materialPathOrFileName.Remove(0, 1);
			}
			return new RegionMaterial(new Material(TextureSourceFactory.Application(materialPathOrFileName)))
			{
				Glossiness = 0.3f
			};
		}

		/// <summary>
		/// Returns a preview scaled to imageSize, or null when the material can't be deserialized
		/// or no texture file exists.
		/// </summary>
		public static System.Drawing.Image GetAperturePreviewImage(string materialPathOrFileName, System.Drawing.Size imageSize)
		{
			if (!string.IsNullOrEmpty(materialPathOrFileName) && materialPathOrFileName.IndexOfAny(System.IO.Path.GetInvalidPathChars()) > -1)
			{
				RegionMaterial regionMaterial = XmlSerializer.Deserialize<RegionMaterial>(materialPathOrFileName, "material");
				if (regionMaterial != null)
				{
					return ImageUtil.FitImageToScale(MaterialsHelper.GetMaterialPreview(regionMaterial), imageSize);
				}
			}
			else
			{
				if (string.IsNullOrEmpty(materialPathOrFileName) || materialPathOrFileName == "DoorWindow\\Wood2.jpg")
				{
					materialPathOrFileName = "DoorWindow\\oak_diff.jpg";
				}
				// Looks for the texture under TexturesPath, then under MaterialLibraryPath, then
				// under the material folder's textures subfolder. The last try uses only the file
				// name.
				string text = System.IO.Path.Combine(Get.PritezaSettings.TexturesPath, materialPathOrFileName);
				if (!System.IO.File.Exists(text))
				{
					text = System.IO.Path.Combine(Get.PritezaSettings.MaterialLibraryPath, materialPathOrFileName);
				}
				if (!System.IO.File.Exists(text))
				{
					text = System.IO.Path.Combine(Get.PritezaSettings.PathToMaterialFolder, "textures", System.IO.Path.GetFileName(materialPathOrFileName));
				}
				if (System.IO.File.Exists(text))
				{
					return ImageUtil.FitImageToScale(ImageUtil.DecodeVsJpeg(text, true), imageSize);
				}
			}
			return null;
		}

		/// <summary>
		/// Moves the shape so its bounding box's minimum corner lands at (Distance,
		/// MountingHeight). Example: min corner (-40, 10), Distance 100 and MountingHeight 90 give
		/// a net shift of (60, 80).
		/// </summary>
		protected static void PositionAperture(Aperture ap)
		{
			Rectangle2D bounds = ap.Shape.GetBounds();
			AffineTransform tx = AffineTransform.GetTranslateInstance(-bounds.MinX, -bounds.MinY);
			tx.Translate(ap.Distance, ap.MountingHeight);
			ap.Transform(tx, true);
		}

		protected RoomObject ToRoomObject(Aperture ap)
		{
			return MuralSizing.GetRoomObject(ap);
		}
	}
}

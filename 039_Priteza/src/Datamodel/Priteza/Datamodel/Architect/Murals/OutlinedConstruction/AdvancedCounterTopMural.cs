/*
 * Extends a countertop mural with per-side splash and bottom profile flags, profile texture
 * offsets, texture tile settings and per-face overrides. It assigns cloned bevel profiles to its
 * construction faces. RefreshAllFaceToBevelAssignments sets the outer top bevels first. Only when
 * the mural touches level walls does it then add the splash and front profiles, because the
 * front-profile step reads the top bevels that were just assigned. Equality, hashing, deep cloning
 * and serialization all cover the same added fields. Cloning briefly disconnects the source from
 * its neighbouring murals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;


namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction
{
	/// <summary>
	/// Instances are copied through DeepCloneHelper and persisted through GetObjectData and the
	/// matching SerializationInfo constructor, so any new property must be added to all three.
	/// </summary>
	[Serializable]
	public class AdvancedCounterTopMural : CounterTopMural
	{
		public AdvancedCounterTopMural(List<Shape> shapeList, bool isInverted, Mural baseFreeMural)
			: base(shapeList, isInverted, baseFreeMural)
		{  
		}

		public AdvancedCounterTopMural(List<Shape> shapeList, double height)
			: base(shapeList, height)
		{  
		}

		public double SplashProfileMapTranslationX { get; set; }
		public double SplashProfileMapTranslationY { get; set; }
		public double BottomProfileMapTranslationX { get; set; }
		public double BottomProfileMapTranslationY { get; set; }
		public uint? TextureTileID { get; set; }
		public double TextureTileAngle { get; set; }
		public FrontShapeTypes? FrontShapeType { get; set; }

		/// <summary>
		/// In ApplySplashProfileToThisCountertopMural, the left flag controls face 0 and the right
		/// flag controls face 2. The bottom flags below are only stored, compared, hashed, cloned
		/// and serialized in this class.
		/// </summary>
		public bool IsSplashLeftProfileEnabled { get; set; } = false;
		public bool IsSplashRightProfileEnabled { get; set; } = false;
		public bool IsBottomProfileEnabled { get; set; } = false;
		public bool IsBottomLeftProfileEnabled { get; set; } = false;
		public bool IsBottomRightProfileEnabled { get; set; } = false;

		public double BottomProfileMountingPivot { get; set; } = 0;
		public double BottomProfileDepth { get; set; } = 0;

		/// <summary>
		/// Maps a face index to a forced top-bevel state, where true means apply and false means
		/// clear. It is applied after the wall-based choice, so it wins over that choice. A null
		/// value means there are no overrides.
		/// </summary>
		public Dictionary<int, bool> FaceIndexes { get; set; }

		public override double MapWidth
		{
			get => base.MapWidth;
			set => base.MapWidth = value;
		}

		public override double MapHeight
		{
			get => base.MapHeight;
			set => base.MapHeight = value;
		}

		/// <summary>
		/// Always true, so GetHashCode always takes its field-based branch and the base.GetHashCode
		/// fallback is never reached for this type.
		/// </summary>
		protected override bool CheckSameTexture
		{
			get => true;
		}

		public string LeftMuralID { get; set; }
		public string RightMuralID { get; set; }
		public string BottomMuralID { get; set; }


		/// <summary>
		/// This method will takes the definition of the splash and bottom profile and apply it to all of that correct faces.
		/// This only needs to be done when a new mural is added to the level during placement for interactive placement.  Otherwise it
		/// should already be on the level when read from the database.
		/// </summary>
		public override void RefreshAllFaceToBevelAssignments(WallCollection levelWalls)
		{
			// Runs first because ApplySplashFrontProfile below gives a front profile only to faces
			// that already have a TopFaceBevel.
			ApplyOuterTopFaceBevelToThisCounterTopMural(GetSideTopFaceBevel(), levelWalls);
			
			if (IsConnectedToWalls(levelWalls))
			{
				// free counter tops shouldn't have the splash applied
				var splashProfileFaceBevel = GetSplashProfileFaceBevel();
				if (splashProfileFaceBevel != null)
				{
					ApplySplashProfileToThisCountertopMural(splashProfileFaceBevel, levelWalls);
				}

				var frontFaceBevel = GetFrontProfileFaceBevel();
				if (frontFaceBevel != null)
				{
					ApplySplashFrontProfile(frontFaceBevel, levelWalls);
				}
			}
			else
			{
				// Only the flag is cleared here. BuiltOnProfile values already on the faces are
				// left as they are.
				IsSplashProfileEnabled = false;
			}
		}


		/// <summary>
		/// One clone of the profile is shared by every face that receives it, and a null profile
		/// clears faces 0 to 3. Example with four faces, left flag on, right flag off, face 1
		/// touching a wall and face 3 not: faces 0 and 1 get the clone, while faces 2 and 3 get
		/// null. Faces past index 3 are never touched.
		/// </summary>
		public override void ApplySplashProfileToThisCountertopMural(FaceBevel splashProfileToApply, WallCollection levelWalls)
		{
			FaceBevel newSplashProfileBevel = null;

			if (splashProfileToApply != null)
			{
				newSplashProfileBevel = (FaceBevel)splashProfileToApply.DeepClone();
			}
			
			if (Faces.Count > 0)
			{
				Faces[0].BuiltOnProfile = IsSplashLeftProfileEnabled ? newSplashProfileBevel : null;
			}
			
			if (Faces.Count > 2)
			{
				Faces[2].BuiltOnProfile = IsSplashRightProfileEnabled ? newSplashProfileBevel : null;
			}

			// apply it to the first front face if it is connected to a wall
			if (Faces.Count > 1)
			{
				Faces[1].BuiltOnProfile = IsFaceConnectedToWalls(Faces[1], levelWalls) ? newSplashProfileBevel : null;
			}

			// apply it to the second front face if it is connected to a wall
			if (Faces.Count > 3)
			{
				Faces[3].BuiltOnProfile = IsFaceConnectedToWalls(Faces[3], levelWalls) ? newSplashProfileBevel : null;
			}
		}
	
		/// <summary>
		/// Every face that has a top bevel gets the same cloned front profile, and every other face
		/// gets null. The result therefore depends on top bevels having been assigned beforehand.
		/// </summary>
		public void ApplySplashFrontProfile(FaceBevel splashProfileToApply, WallCollection levelWalls)
		{
			FaceBevel newSplashProfileBevel = null;

			if (splashProfileToApply != null)
			{
				newSplashProfileBevel = (FaceBevel)splashProfileToApply.DeepClone();
			}
			
			foreach (var cf in Faces)
			{
				if (cf.TopFaceBevel == null)
				{
					cf.BuiltOnFrontProfile = null;
				}
				else
				{
					cf.BuiltOnFrontProfile = newSplashProfileBevel;
				}
			}
		}



		/// <summary>
		/// Applies the specified bevel to all of the faces on this countertop mural.  This simply applies it to the top faces,
		/// it does not add the bevel to the actual shape of the mural.
		/// </summary>
		public override void ApplyOuterTopFaceBevelToThisCounterTopMural(FaceBevel topFaceBevelToApply, WallCollection levelWalls)
		{
			// A null bevel leaves all existing top bevels unchanged instead of clearing them.
			if (topFaceBevelToApply == null)
			{
				return;
			}

			// A single clone is shared by every face assigned below, so all of those faces
			// reference the same bevel instance.
			var newOuterFaceBevel = (FaceBevel)topFaceBevelToApply.DeepClone();

			if (IsConnectedToWalls(levelWalls))
			{
				// When the mural touches walls, only the front face (Faces[1]) keeps a top bevel.
				// With fewer than two faces, every top bevel is set to null.
				foreach (var cf in Faces)
				{
					if (IsFrontFace(cf))
					{
						cf.TopFaceBevel = newOuterFaceBevel;
					}
					else
					{
						// the rest of the faces won't have anything on their top face
						cf.TopFaceBevel = null;
					}
				}
			}
			// if it isn't connected to any walls, then apply it to all of the top faces
			else
			{
				foreach (var cf in Faces)
				{
					cf.TopFaceBevel = newOuterFaceBevel;
				}
			}

			if (FaceIndexes != null)
			{
				// Keys at or beyond Faces.Count are skipped. Example: with three faces, an entry
				// {1: false} clears the front face's bevel, and an entry {5: true} is ignored.
				foreach (KeyValuePair<int, bool> kvp in FaceIndexes)
				{
					if (Faces.Count > kvp.Key)
					{
						var face = Faces[kvp.Key];
						if (kvp.Value)
						{
							face.TopFaceBevel = newOuterFaceBevel;
						}
						else
						{
							face.TopFaceBevel = null;
						}
					}
				}
			}
		}


		/// <summary>
		/// The front face is defined purely by position, as index 1 in Faces.
		/// </summary>
		private bool IsFrontFace(ConstructionFace face)
		{
			if (Faces.Count < 2)
			{
				return false;
			}
			return face == Faces[1];
		}

		/// <summary>
		/// GetHashCode folds a subset of these fields and leaves out TextureTileID and
		/// FrontShapeType. Equal objects therefore still produce equal hashes.
		/// </summary>
		private bool Equals(AdvancedCounterTopMural mural)
		{
			return InternalID == mural.InternalID &&  
				   Equals(Material, mural.Material) && 
				   MapTranslationX.Equals(mural.MapTranslationX) && 
				   MapTranslationY.Equals(mural.MapTranslationY) && 
				   MapWidth.Equals(mural.MapWidth) && 
				   MapHeight.Equals(mural.MapHeight) && 
				   IsSplashProfileEnabled == mural.IsSplashProfileEnabled &&
				   IsSplashLeftProfileEnabled == mural.IsSplashLeftProfileEnabled &&
				   IsSplashRightProfileEnabled == mural.IsSplashRightProfileEnabled && 
				   IsBottomProfileEnabled == mural.IsBottomProfileEnabled &&
				   IsBottomLeftProfileEnabled == mural.IsBottomLeftProfileEnabled &&
				   IsBottomRightProfileEnabled == mural.IsBottomRightProfileEnabled && 
				   BottomProfileMountingPivot == mural.BottomProfileMountingPivot &&
				   BottomProfileDepth == mural.BottomProfileDepth && 
				   SplashProfileMapTranslationX == mural.SplashProfileMapTranslationX && 
				   SplashProfileMapTranslationY == mural.SplashProfileMapTranslationY &&
				   BottomProfileMapTranslationX == mural.BottomProfileMapTranslationX && 
				   BottomProfileMapTranslationY == mural.BottomProfileMapTranslationY && 
				   TextureTileID == mural.TextureTileID && 
				   FrontShapeType == mural.FrontShapeType && 
				   ID == mural.ID;
		}

		/// <summary>
		/// Each step multiplies the running value by 397 and XORs in the next field. The unchecked
		/// block lets the multiplication wrap on overflow instead of throwing. A null Material
		/// starts the fold at 0.
		/// </summary>
		public override int GetHashCode()
		{
			if (CheckSameTexture)
			{
				unchecked
				{
					var hashCode = (Material != null ? Material.GetHashCode() : 0);
					hashCode = (hashCode * 397) ^ MapTranslationX.GetHashCode();
					hashCode = (hashCode * 397) ^ MapTranslationY.GetHashCode();
					hashCode = (hashCode * 397) ^ MapWidth.GetHashCode();
					hashCode = (hashCode * 397) ^ MapHeight.GetHashCode();
					hashCode = (hashCode * 397) ^ IsSplashProfileEnabled.GetHashCode();
					hashCode = (hashCode * 397) ^ IsSplashLeftProfileEnabled.GetHashCode();
					hashCode = (hashCode * 397) ^ IsSplashRightProfileEnabled.GetHashCode();
					hashCode = (hashCode * 397) ^ IsBottomProfileEnabled.GetHashCode();
					hashCode = (hashCode * 397) ^ IsBottomLeftProfileEnabled.GetHashCode();
					hashCode = (hashCode * 397) ^ IsBottomRightProfileEnabled.GetHashCode();
					hashCode = (hashCode * 397) ^ BottomProfileMountingPivot.GetHashCode();
					hashCode = (hashCode * 397) ^ BottomProfileDepth.GetHashCode();
					hashCode = (hashCode * 397) ^ SplashProfileMapTranslationX.GetHashCode();
					hashCode = (hashCode * 397) ^ SplashProfileMapTranslationY.GetHashCode();
					hashCode = (hashCode * 397) ^ BottomProfileMapTranslationX.GetHashCode();
					hashCode = (hashCode * 397) ^ BottomProfileMapTranslationY.GetHashCode();
					hashCode = (hashCode * 397) ^ ID.GetHashCode();
					hashCode = (hashCode * 397) ^ InternalID.GetHashCode();
					return hashCode;
				}
			}
			return base.GetHashCode();
			
		}


		/// <summary>
		/// The source's neighbour links are broken for the duration of the copy, and the private
		/// copy constructor restores them on the source. The clone is not reconnected.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			// break the mural connections so that they copy the neighboring counter tops properly
			DisconnectMural();

			// now we can deep clone everything else
			return new AdvancedCounterTopMural(this, mapDict);
		}

		/// <summary>
		/// The base copy runs before this body, so it sees the source while its mural connections
		/// are still disconnected.
		/// </summary>
		private AdvancedCounterTopMural(AdvancedCounterTopMural srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(srcObj, mapDict)
		{
			srcObj.RestoreMuralConnections();

			// Material gets its own copy through Clone instead of being shared with the source.
			Material = (Material)srcObj.Material.Clone();

			IsSplashProfileEnabled = srcObj.IsSplashProfileEnabled;
			IsSplashLeftProfileEnabled = srcObj.IsSplashLeftProfileEnabled;
			IsSplashRightProfileEnabled = srcObj.IsSplashRightProfileEnabled;
			IsBottomProfileEnabled = srcObj.IsBottomProfileEnabled;
			IsBottomLeftProfileEnabled = srcObj.IsBottomLeftProfileEnabled;
			IsBottomRightProfileEnabled = srcObj.IsBottomRightProfileEnabled;
			MapHeight = srcObj.MapHeight;
			MapWidth = srcObj.MapWidth;
			MapTranslationX = srcObj.MapTranslationX;
			MapTranslationY = srcObj.MapTranslationY;
			BottomProfileMountingPivot = srcObj.BottomProfileMountingPivot;
			BottomProfileDepth = srcObj.BottomProfileDepth;
			// The dictionary reference is assigned directly, so the source and the clone share one
			// FaceIndexes instance, and changes through either are seen by both.
			FaceIndexes = srcObj.FaceIndexes;
			SplashProfileMapTranslationX = srcObj.SplashProfileMapTranslationX;
			SplashProfileMapTranslationY = srcObj.SplashProfileMapTranslationY;
			BottomProfileMapTranslationX = srcObj.BottomProfileMapTranslationX;
			BottomProfileMapTranslationY = srcObj.BottomProfileMapTranslationY;
			TextureTileID = srcObj.TextureTileID;
			TextureTileAngle = srcObj.TextureTileAngle;
			FrontShapeType = srcObj.FrontShapeType;
			LeftMuralID = srcObj.LeftMuralID;
			RightMuralID = srcObj.RightMuralID;
			BottomMuralID = srcObj.BottomMuralID;
		}

		/// <summary>
		/// Any key missing from the stream falls back to a default. Flags become false, numbers
		/// become 0, nullable values and FaceIndexes become null, and the mural IDs become an empty
		/// string.
		/// </summary>
		private AdvancedCounterTopMural(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			SerializationInfoEx info2 = new SerializationInfoEx(info);

			IsSplashLeftProfileEnabled = info2.GetValue("IsSplashLeftProfileEnabled", false);
			IsSplashRightProfileEnabled = info2.GetValue("IsSplashRightProfileEnabled", false);
			IsBottomProfileEnabled = info2.GetValue("IsBottomProfileEnabled", false);
			IsBottomLeftProfileEnabled = info2.GetValue("IsBottomLeftProfileEnabled", false);
			IsBottomRightProfileEnabled = info2.GetValue("IsBottomRightProfileEnabled", false);
			BottomProfileMountingPivot = info2.GetValue("BottomProfileMountingPivot", 0d);
			BottomProfileDepth = info2.GetValue("BottomProfileDepth", 0d);
			SplashProfileMapTranslationX = info2.GetValue("SplashProfileMapTranslationX", 0d);
			SplashProfileMapTranslationY = info2.GetValue("SplashProfileMapTranslationY", 0d);
			BottomProfileMapTranslationX = info2.GetValue("BottomProfileMapTranslationX", 0d);
			BottomProfileMapTranslationY = info2.GetValue("BottomProfileMapTranslationY", 0d);
			TextureTileID = info2.GetValue<uint?>("TextureTileID", default(uint?)); 
			TextureTileAngle = info2.GetValue("TextureTileAngle", 0d); 
			FrontShapeType = info2.GetValue<FrontShapeTypes?>("FrontShapeType", default(FrontShapeTypes?));
			FaceIndexes = info2.GetValue<Dictionary<int, bool>>("FaceIndexes", default(Dictionary<int, bool>));

			LeftMuralID = info2.GetValue("LeftMuralID", string.Empty);
			RightMuralID = info2.GetValue("RightMuralID", string.Empty);
			BottomMuralID = info2.GetValue("BottomMuralID", string.Empty);
		}

		/// <summary>
		/// The key strings written here must match the ones read by the SerializationInfo
		/// constructor. The base data is written first, followed by this type's fields.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("IsSplashLeftProfileEnabled", IsSplashLeftProfileEnabled);
			info.AddValue("IsSplashRightProfileEnabled", IsSplashRightProfileEnabled);
			info.AddValue("IsBottomProfileEnabled", IsBottomProfileEnabled);
			info.AddValue("IsBottomLeftProfileEnabled", IsBottomLeftProfileEnabled);
			info.AddValue("IsBottomRightProfileEnabled", IsBottomRightProfileEnabled);
			info.AddValue("BottomProfileMountingPivot", BottomProfileMountingPivot);
			info.AddValue("BottomProfileDepth", BottomProfileDepth);
			info.AddValue("SplashProfileMapTranslationX", SplashProfileMapTranslationX);
			info.AddValue("SplashProfileMapTranslationY", SplashProfileMapTranslationY);
			info.AddValue("BottomProfileMapTranslationX", BottomProfileMapTranslationX);
			info.AddValue("BottomProfileMapTranslationY", BottomProfileMapTranslationY);

			info.AddValue("TextureTileID", TextureTileID);
			info.AddValue("TextureTileAngle", TextureTileAngle);
			info.AddValue("FrontShapeType", FrontShapeType);
			info.AddValue("FaceIndexes", FaceIndexes);

			info.AddValue("LeftMuralID", LeftMuralID);
			info.AddValue("RightMuralID", RightMuralID);
			info.AddValue("BottomMuralID", BottomMuralID);
		}
	}
}

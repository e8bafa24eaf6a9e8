/*
 * Builds one indexed face set for a countertop mural from helper-made pieces, gives it texture
 * coordinates by box mapping, and lifts it to the mural's mounting height. Top and bottom bevels
 * and caps go straight into the result without coordinates. Side walls and aperture extrusions are
 * gathered in a second set, which joins the result before or after mapping depending on mural type
 * and rotation. The outlines returned as out values by the first two helper calls feed the cap and
 * side builders, so those calls must come first. Optional splash and bottom profiles are each
 * mapped from the Z rotation and then added.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D
{
	public static class CountertopGeometryBuilder
	{
		/// <summary>
		/// boxMappingSize is used only when MapHeight or MapWidth is zero, as the single size for
		/// the fallback box mapping; the returned set is never null.
		/// </summary>
		public static IndexedFaceSet CreateCountertopGeometry(CounterTopMural countertopMural, double smoothThreshold = 45.3, double boxMappingSize = 350.0)
		{
			// First create ifs with no texture coordinates set
			// then compute texture coordinates --> done at the end
			// all child geometries must have texture coordinates
			IndexedFaceSet result = new IndexedFaceSet();
			result.AllowDoubleSide = false;

			// this list will collect all "internal" geometries
			// and at the end apply box mapping and add to result
			IndexedFaceSet internalGeometry = new IndexedFaceSet();
			// Holds side walls and aperture extrusions so they can be mapped apart from the result
			// or merged into it first, depending on the branch taken below.
			internalGeometry.AllowDoubleSide = false;

			// create outer top beveled geometry
			GeneralPath outerBevelTopPath;
			// Besides the outer top bevel, this returns through outerBevelTopPath the outline that
			// the top cap, side and bottom cap builders below take as input.
			IndexedFaceSet ifsBeveledTopOutside = CountertopGeometryHelper.CreateTopOutsideBeveledGeometry(countertopMural, out outerBevelTopPath);
			if (ifsBeveledTopOutside != null)
			{
				// add geometry without texture coordinate
				result.AddGeometryWithoutTextureCoords(ifsBeveledTopOutside);
			}

			// create internal top beveled geometry
			List<GeneralPath> internalBevelTopPathList;
			// Yields the inside top bevels of the apertures and their outlines in
			// internalBevelTopPathList, which both cap builders take alongside the outer outline.
			IndexedFaceSet ifsBeveledTopInside = CountertopGeometryHelper.CreateBeveledCornersOfApertures(countertopMural, BevelOrientationType.Inside,
				BevelPositionType.Top, out internalBevelTopPathList);
			// add geometry without texture coordinate
			result.AddGeometryWithoutTextureCoords(ifsBeveledTopInside);


			// create cap geometry
			IndexedFaceSet capGeometry = CountertopGeometryHelper.CreateTopCapGeometry(countertopMural, outerBevelTopPath, internalBevelTopPathList);
			result.AddGeometryWithoutTextureCoords(capGeometry);



			// create bottom outside geometry
			IndexedFaceSet ifsBottomBeveled = CountertopGeometryHelper.CreateBottomOutsideBevelGeometry(countertopMural);
			if (ifsBottomBeveled != null)
			{
				// add geometry without texture coordinate
				result.AddGeometryWithoutTextureCoords(ifsBottomBeveled);
			}

			// create side geometry

			// first rebuild the top shape path
			GeneralPath topShapePath = CountertopGeometryHelper.GetTopShapeFromMural(countertopMural);

			// create the geometry
			Geometry3D sideGeometry = CountertopGeometryHelper.CreateSideGeometry(countertopMural, outerBevelTopPath, topShapePath);
			// Side walls are built from both the bevel outline and the rebuilt top shape; a null
			// result just leaves the sides out.
			if (sideGeometry != null)
			{
				// add to internal geometry list, coords are generated at the end
				internalGeometry.AddGeometryWithoutTextureCoords(sideGeometry);
			}

			// create internal aperture geometry
			IndexedFaceSet internalApertureExtrusions = CountertopGeometryHelper.CreateAperturesInternalExtrusion(countertopMural);
			// Aperture walls go into the same internal set as the sides, so both get the same
			// mapping.
			if (internalApertureExtrusions != null)
			{
				// add to internal geometry list, coords are generated at the end
				internalGeometry.AddGeometryWithoutTextureCoords(internalApertureExtrusions);
			}

			// create bottom cap geometry
			Geometry3D bottomCapGeometry = CountertopGeometryHelper.CreateBottomCapGeometry(countertopMural, outerBevelTopPath, internalBevelTopPathList);
			// add without texture coordinate
			result.AddGeometryWithoutTextureCoords(bottomCapGeometry);

			// second compute texture coordinates
			// only for geometry with texture coordinates, these are internalGeometry and result
			if (countertopMural.MapHeight != 0 && countertopMural.MapWidth != 0)
			{
				// Mapping with explicit sizes runs only when both MapHeight and MapWidth are
				// nonzero; the Z rotation is converted from degrees, e.g. 30 becomes about 0.5236
				// rad.
				double angleRad = countertopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0;
				var baseMural = countertopMural as WindowSillMural;
				// Window sill murals get their own mapping paths; any other countertop merges the
				// internal geometry and maps everything in one pass.
				if (baseMural != null)
				{
					// The remainder test matches rotations that are whole multiples of 90 degrees:
					// 0, 90, -180 or 270 leave 0, while 45 leaves 45 and takes the else branch.
					if (System.Math.Abs(System.Math.Abs(countertopMural.GlobalConnector.RotationZ) % 90) < 0.01 )
					{
						// Merging first means one mapping covers sides, apertures and caps alike.
						result.AddGeometryWithoutTextureCoords(internalGeometry);
						// Moving the mural's location to the origin and undoing its Z rotation
						// lets the mapping run in the mural's own axes; the rotation and
						// translation after the mapping must stay in reverse order to put the
						// geometry back.
						result.ApplyTransform(new Matrix4D(
							-countertopMural.GlobalConnector.Location.X,
							-countertopMural.GlobalConnector.Location.Y, 0));
						result.ApplyTransform(Matrix4D.BuildRotationZ(-countertopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0));
						// With the rotation already removed, a fixed quarter turn in the second
						// angle argument is enough.
						TextureCoordinateBuilder.ApplyBoxMapping(result, countertopMural.MapHeight, countertopMural.MapWidth,
							countertopMural.MapHeight, 0, System.Math.PI / 2.0, 0, countertopMural.MapTranslationX,
							countertopMural.MapTranslationY, 0);
						result.ApplyTransform(Matrix4D.BuildRotationZ(countertopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0));
						result.ApplyTransform(new Matrix4D(
							countertopMural.GlobalConnector.Location.X,
							countertopMural.GlobalConnector.Location.Y, 0));
					}
					else
					{ 
						// Here the caps are mapped with the mural rotation plus a quarter turn in
						// the third angle argument; 30 degrees gives 120 degrees, about 2.0944
						// rad.
						TextureCoordinateBuilder.ApplyBoxMapping(result, countertopMural.MapHeight, countertopMural.MapWidth,
							countertopMural.MapHeight, 0, 0, angleRad + System.Math.PI / 2.0,
							countertopMural.MapTranslationX, countertopMural.MapTranslationY, 0);

						// Internal geometry gets its own mapping with a fixed quarter turn and no
						// map translation, whatever the mural's rotation.
						TextureCoordinateBuilder.ApplyBoxMapping(internalGeometry, countertopMural.MapHeight,
							countertopMural.MapWidth,
							countertopMural.MapHeight, 0, System.Math.PI / 2.0, 0,
							0, 0, 0);
						// Merged with Add after mapping, the call this method uses for pieces that
						// already have texture coordinates.
						result.Add(internalGeometry);
					}
				}
				else
				{
					// Non-sill murals map all merged geometry with the plain rotation angle and
					// the mural's map translations.
					result.AddGeometryWithoutTextureCoords(internalGeometry);
					TextureCoordinateBuilder.ApplyBoxMapping(result, countertopMural.MapHeight, countertopMural.MapWidth,
						countertopMural.MapHeight, 0, 0, angleRad, countertopMural.MapTranslationX,
						countertopMural.MapTranslationY, 0);
				}

			}
			else
			{
				result.AddGeometryWithoutTextureCoords(internalGeometry);
				// Without both map dimensions, a single box mapping of boxMappingSize, 350 by
				// default, is applied to the merged geometry.
				TextureCoordinateBuilder.ApplyBoxMapping(result, boxMappingSize);
			}


			// add mural specific extrusions 
			// each extrusion must have texture coordinates

			// built on extrusions ---> this list of extrusions stay on top of the mural and can be turned on or off
			if (countertopMural.IsSplashProfileEnabled)
			{
				// Splash map translations stay zero unless the mural is an
				// AdvancedCounterTopMural.
				double mapTranslationX = 0;
				double mapTranslationY = 0;
				AdvancedCounterTopMural customCounterTopObject =
					countertopMural as AdvancedCounterTopMural;
				if (customCounterTopObject != null)
				{
					mapTranslationX = customCounterTopObject.SplashProfileMapTranslationX;
					mapTranslationY = customCounterTopObject.SplashProfileMapTranslationY;
				}

				// The second argument tells the helper whether the mural is an
				// AdvancedCounterTopMural.
				IndexedFaceSet builtOnProfiles = CountertopGeometryHelper.CreateBuiltOnProfileGeometryForFaces(countertopMural, countertopMural is AdvancedCounterTopMural);
				if (builtOnProfiles != null)
				{
					// A rotation of magnitude under 91 degrees, including exactly 90 or -90, uses
					// this angle set: 45 gives (-45, -45, 45) degrees, -30 gives (-60, 30, -30)
					// and 90 gives (0, -90, 90), each then converted to radians.
					if (System.Math.Abs(System.Math.Abs(countertopMural.GlobalConnector.RotationZ)) < 91)
					{
						TextureCoordinateBuilder.ApplyBoxMapping(builtOnProfiles,
							countertopMural.MapHeight,
							countertopMural.MapWidth,
							countertopMural.MapHeight,
							(System.Math.Abs(countertopMural.GlobalConnector.RotationZ) - 90.0) * System.Math.PI / 180.0,
							-countertopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0,
							countertopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0,
							mapTranslationX,
							mapTranslationY,
							0);
					}
					else
					{
						// Larger rotations set the middle angle to zero and use the signed
						// rotation in the first one: 180 gives (90, 0, 180) degrees, while -180
						// gives (-270, 0, -180).
						TextureCoordinateBuilder.ApplyBoxMapping(builtOnProfiles,
							countertopMural.MapHeight,
							countertopMural.MapWidth,
							countertopMural.MapHeight,
							(countertopMural.GlobalConnector.RotationZ - 90.0) * System.Math.PI / 180.0,
							0,
							countertopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0,
							mapTranslationX,
							mapTranslationY,
							0);
					}

					// Profiles are mapped before they are added, so the earlier mapping of the
					// result never touches them.
					result.Add(builtOnProfiles);
				}
			}

			// bottom mural extrusions
			if (countertopMural is AdvancedCounterTopMural)
			{
				AdvancedCounterTopMural customCounterTopMural = countertopMural as AdvancedCounterTopMural;
				if (customCounterTopMural != null && customCounterTopMural.IsBottomProfileEnabled)
				{
					// The bottom profile's mounting pivot and depth come from the advanced mural
					// and are passed to the helper.
					IndexedFaceSet builtOnBottomProfileGeometry = CountertopGeometryHelper.CreateBuiltOnProfileBottomGeometryForFaces(
						customCounterTopMural,
						customCounterTopMural.BottomProfileMountingPivot,
						customCounterTopMural.BottomProfileDepth);

					if (builtOnBottomProfileGeometry != null)
					{
						// Uses the same rotation split as the splash profile, with the bottom
						// profile's own map translations.
						if (System.Math.Abs(System.Math.Abs(customCounterTopMural.GlobalConnector.RotationZ)) < 91)
						{
							TextureCoordinateBuilder.ApplyBoxMapping(builtOnBottomProfileGeometry,
								customCounterTopMural.MapHeight,
								customCounterTopMural.MapWidth,
								customCounterTopMural.MapHeight,
								(System.Math.Abs(countertopMural.GlobalConnector.RotationZ) - 90.0) * System.Math.PI / 180.0,
								-countertopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0,
								countertopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0,
								customCounterTopMural.BottomProfileMapTranslationX,
								customCounterTopMural.BottomProfileMapTranslationY,
								0);
						}
						else
						{
							TextureCoordinateBuilder.ApplyBoxMapping(builtOnBottomProfileGeometry,
								customCounterTopMural.MapHeight,
								customCounterTopMural.MapWidth,
								customCounterTopMural.MapHeight,
								(customCounterTopMural.GlobalConnector.RotationZ - 90.0) * System.Math.PI / 180.0,
								0,
								customCounterTopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0,
								customCounterTopMural.BottomProfileMapTranslationX,
								customCounterTopMural.BottomProfileMapTranslationY,
								0);
						}

						result.Add(builtOnBottomProfileGeometry);
					}
				}

				if (customCounterTopMural != null && customCounterTopMural.IsBottomLeftProfileEnabled)
				{
					// Left and right bottom profiles are built from the mural alone and mapped by
					// the same angle rule, with zero translation.
					IndexedFaceSet builtOnBottomLeftProfileGeometry = CountertopGeometryHelper.CreateBuiltOnProfileBottomLeftGeometryForFaces(countertopMural);
					if (builtOnBottomLeftProfileGeometry != null)
					{
						if (System.Math.Abs(System.Math.Abs(customCounterTopMural.GlobalConnector.RotationZ)) < 91)
						{
							TextureCoordinateBuilder.ApplyBoxMapping(builtOnBottomLeftProfileGeometry,
								customCounterTopMural.MapHeight,
								customCounterTopMural.MapWidth,
								customCounterTopMural.MapHeight,
								(System.Math.Abs(customCounterTopMural.GlobalConnector.RotationZ) - 90.0) * System.Math.PI / 180.0,
								-customCounterTopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0,
								customCounterTopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0,
								0,
								0,
								0);
						}
						else
						{
							TextureCoordinateBuilder.ApplyBoxMapping(builtOnBottomLeftProfileGeometry,
								customCounterTopMural.MapHeight,
								customCounterTopMural.MapWidth,
								customCounterTopMural.MapHeight,
									(customCounterTopMural.GlobalConnector.RotationZ - 90.0) * System.Math.PI / 180.0,
								0,
								customCounterTopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0,
								0,
								0,
								0);
						}

						result.Add(builtOnBottomLeftProfileGeometry);
					}
				}

				if (customCounterTopMural != null && customCounterTopMural.IsBottomRightProfileEnabled)
				{
					IndexedFaceSet builtOnBottomRightProfileGeometry = CountertopGeometryHelper.CreateBuiltOnProfileBottomRightGeometryForFaces(countertopMural);
					if (builtOnBottomRightProfileGeometry != null)
					{
						if (System.Math.Abs(System.Math.Abs(customCounterTopMural.GlobalConnector.RotationZ)) < 91)
						{
							TextureCoordinateBuilder.ApplyBoxMapping(builtOnBottomRightProfileGeometry,
								customCounterTopMural.MapHeight,
								customCounterTopMural.MapWidth,
								customCounterTopMural.MapHeight,
								(System.Math.Abs(customCounterTopMural.GlobalConnector.RotationZ) - 90.0) * System.Math.PI / 180.0,
								-customCounterTopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0,
								customCounterTopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0,
								0,
								0,
								0);
						}
						else
						{
							TextureCoordinateBuilder.ApplyBoxMapping(builtOnBottomRightProfileGeometry,
								customCounterTopMural.MapHeight,
								customCounterTopMural.MapWidth,
								customCounterTopMural.MapHeight,
								(customCounterTopMural.GlobalConnector.RotationZ - 90.0) * System.Math.PI / 180.0,
								0,
								customCounterTopMural.GlobalConnector.RotationZ * System.Math.PI / 180.0,
								0,
								0,
								0);
						}

						result.Add(builtOnBottomRightProfileGeometry);
					}
				}
			}

			// move zero terminal to global mounting height
			result.ApplyTransform(new Matrix4D(0,0, countertopMural.GlobalMountingHeight));

			// we are done, indexed face set result is the complete countertop geometry
			result.AllowDoubleSide = false;
			// Every piece, profiles included, has been raised by GlobalMountingHeight, after its
			// texture coordinates were computed at the unraised height.
			return result;
		}
	}
}

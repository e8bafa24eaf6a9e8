/*
 * Applies a drametro object's geometry variations to an Object3D by scaling, translating or
 * stretching it. The list-taking ApplyGeoVariation groups stretch variations by axis and passes
 * each one to the Object3D overload. That overload finds the matching variation item with
 * GetVariationItem and dispatches on the transformation type. Each amount comes from the object's
 * selected custom value for the item's variation, offset by the item's default value or lower
 * bound and divided by 1000. Within one axis group, each stretch is also applied through the
 * Point3D overload to the plane positions of the variations still waiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.drametro.Geo
{
    public class GeoGeometryTransformation
    {
        /// <summary>
        /// Entry point for a whole list. Every variation is cloned into one of four groups. "X",
        /// "Y" or "Z" hold the positive and negative stretches on that axis, and "Other" holds
        /// scaling, translation and any other type. Each group is then processed in turn and keeps
        /// the order of the input list.
        /// </summary>
        public static void ApplyGeoVariation(global::Priteza.Datamodel.Drametro.BuildData data, List<global::Priteza.Datamodel.drametro.Geo.GeoVariation> geoVariations, Object3D geometryToProcess)
        {
            var geoVarGroup = new Dictionary<string, List<global::Priteza.Datamodel.drametro.Geo.GeoVariation>>();

            foreach (var geoVariation in geoVariations)
            {
                switch (geoVariation.TransformationType)
                {
                    case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_X_axis:
                    case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_X_axis:
                        if (!geoVarGroup.ContainsKey("X"))
                        {
                            geoVarGroup.Add("X", new List<global::Priteza.Datamodel.drametro.Geo.GeoVariation> { geoVariation.Clone() });
                        }
                        else
                        {
                            geoVarGroup["X"].Add(geoVariation.Clone());
                        }
                        break;
                    case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_Y_axis:
                    case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_Y_axis:
                        if (!geoVarGroup.ContainsKey("Y"))
                        {
                            geoVarGroup.Add("Y", new List<global::Priteza.Datamodel.drametro.Geo.GeoVariation> { geoVariation.Clone() });
                        }
                        else
                        {
                            geoVarGroup["Y"].Add(geoVariation.Clone());
                        }

                        break;
                    case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_Z_axis:
                    case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_Z_axis:
                        if (!geoVarGroup.ContainsKey("Z"))
                        {
                            geoVarGroup.Add("Z", new List<global::Priteza.Datamodel.drametro.Geo.GeoVariation> { geoVariation.Clone() });
                        }
                        else
                        {
                            geoVarGroup["Z"].Add(geoVariation.Clone());
                        }

                        break;
                    default:
                        if (!geoVarGroup.ContainsKey("Other"))
                        {
                            geoVarGroup.Add("Other", new List<global::Priteza.Datamodel.drametro.Geo.GeoVariation> { geoVariation.Clone() });
                        }
                        else
                        {
                            geoVarGroup["Other"].Add(geoVariation.Clone());
                        }

                        break;
                }
            }

            // Each variation in a group is marked as processed and applied to the geometry. In the
            // axis groups, the variations not yet processed then have their position passed
            // through the same stretch. This way a later stretch plane keeps its place relative to
            // geometry already moved by an earlier one. "Other" skips this step, and the Point3D
            // overload would leave positions unchanged for scaling and translation anyway.
            foreach (var geoVarSubGroup in geoVarGroup)
            {
                var processedGeoVariation = new List<global::Priteza.Datamodel.drametro.Geo.GeoVariation>();

                foreach (var currGeoVariation in geoVarSubGroup.Value)
                {
                    processedGeoVariation.Add(currGeoVariation);
                    ApplyGeoVariation(data, currGeoVariation, geometryToProcess);

                    if (geoVarSubGroup.Key != "Other")
                    {
                        foreach (var subGeoVar in geoVarSubGroup.Value)
                        {
                            // Without this check, variations already applied, including the
                            // current one, would have their positions shifted again.
                            if (processedGeoVariation.Contains(subGeoVar)) continue;
                            subGeoVar.SetPosition(ApplyGeoVariation(data, currGeoVariation, subGeoVar.GetPosition()));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies one variation to the geometry and returns the same object. With no matching
        /// variation item, the geometry is returned untouched, unless the build data's DB short
        /// name is "DIV", in which case the switch is still entered. Types other than scaling,
        /// translation and stretch do nothing.
        /// </summary>
        public static Object3D ApplyGeoVariation(global::Priteza.Datamodel.Drametro.BuildData data, global::Priteza.Datamodel.drametro.Geo.GeoVariation currGeoVariation, Object3D geometryToProcess)
        {
            GeometryTransformationVariationItem variationItem = GetVariationItem(data, currGeoVariation);

            if (variationItem == null && data.DB.ShortName != "DIV")
            {
                return geometryToProcess;
            }

            switch (currGeoVariation.TransformationType)
            {
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInXDirection:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInYDirection:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInZDirection:
                    ApplyScaling(data, currGeoVariation, geometryToProcess, variationItem);
                    break;
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInXDirection:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInYDirection:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInZDirection:
                    ApplyTranslation(data, currGeoVariation, geometryToProcess, variationItem);
                    break;
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_X_axis:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_Y_axis:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_Z_axis:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_X_axis:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_Y_axis:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_Z_axis:
                    ApplyStretch(data, currGeoVariation, geometryToProcess, variationItem);
                    break;
                default:
                    break;
            }

            return geometryToProcess;
        }

        /// <summary>
        /// Counterpart for a single point. Only stretch types move it, using the same plane and
        /// magnitude as the geometry stretch. Every other type, including translation in Y, which
        /// is not listed, falls to default and returns the point unchanged.
        /// </summary>
        public static Point3D ApplyGeoVariation(global::Priteza.Datamodel.Drametro.BuildData data, global::Priteza.Datamodel.drametro.Geo.GeoVariation currGeoVariation, Point3D targetPoint3D)
        {
            GeometryTransformationVariationItem variationItem = GetVariationItem(data, currGeoVariation);

            switch (currGeoVariation.TransformationType)
            {
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_X_axis:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_Y_axis:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_Z_axis:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_X_axis:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_Y_axis:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_Z_axis:
                    return ApplyStretch(data, currGeoVariation, targetPoint3D, variationItem);
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInXDirection:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInZDirection:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInXDirection:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInYDirection:
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInZDirection:
                default:
                    return targetPoint3D;
            }
        }

        /// <summary>
        /// Collects the object's items whose variation property has a MerkmalsID equal to the
        /// variation's Type and a Version equal to its VarVersion. When VarAuswahl is set, the
        /// first of those with a matching Auswahl is returned, otherwise simply the first match.
        /// Returns null when nothing matches.
        /// </summary>
        private static GeometryTransformationVariationItem GetVariationItem(global::Priteza.Datamodel.Drametro.BuildData data, global::Priteza.Datamodel.drametro.Geo.GeoVariation currGeoVariation)
        {
            var variationItems = data.DrametroObject.GeometryTransformationVariationItems.Where((GeometryTransformationVariationItem v) => v.VariationProperty.MerkmalsID == currGeoVariation.Type && v.VariationProperty.Version == currGeoVariation.VarVersion).ToList();

            return !string.IsNullOrEmpty(currGeoVariation.VarAuswahl)
                ? variationItems?.Where((GeometryTransformationVariationItem v) => v.Auswahl == currGeoVariation.VarAuswahl).ToList()?.FirstOrDefault()
                : variationItems?.FirstOrDefault();
        }

        /// <summary>
        /// Scales along one axis by (difference + reference size) / reference size * correction
        /// factor. The difference is the selected value minus Standardwert. Nothing happens when no
        /// value is selected.
        /// </summary>
        private static void ApplyScaling(global::Priteza.Datamodel.Drametro.BuildData data, global::Priteza.Datamodel.drametro.Geo.GeoVariation currGeoVariation, Object3D geometryToProcess, GeometryTransformationVariationItem variationItem)
        {
            uint? selectedValue = data.DrametroObject.GetGeometryTransformationCustomWert(variationItem.VariationProperty.GetGeometryTransformationVariation());

            if (selectedValue == null) return;

            //adjust bb sizes if entered dimensionless
            double geoSize = currGeoVariation.VarSumme;
            double geoFactor = currGeoVariation.CorFactor;

            // The reference size is VarSumme. A zero VarSumme means the bounding box extent on the
            // scaled axis, times 1000, is used instead. A VarSumme up to 1 is read as whole units
            // and multiplied by 1000. In both cases a zero CorFactor is replaced by 1. A VarSumme
            // above 1 is used as given, and so is CorFactor.
            if (geoSize == 0)
            {
                BoundingBox bb = geometryToProcess.CalculateBoundingBox();
                geoSize = GetBoundingBoxSize(currGeoVariation, bb);
                geoFactor = geoFactor == 0 ? 1 : geoFactor;
            }
            else if (geoSize <= 1)
            {
                geoSize = geoSize * 1000;
                geoFactor = geoFactor == 0 ? 1 : geoFactor;
            }

            // Example: selected value 1200, Standardwert 1000, VarSumme 0 and bounding box SizeX
            // 0.5 give a reference of 500, so the factor is (200 + 500) / 500 * 1 = 1.4. The int
            // cast turns the unsigned difference into a signed one. With unchecked arithmetic, a
            // selected value of 900 then gives -100 rather than a huge positive number.
            double scalingFactor = (((int)(selectedValue.Value - variationItem.Standardwert)) + geoSize) / geoSize * geoFactor;

            // NaN comes from a zero reference size with a zero difference. Zero comes from a
            // difference equal to minus the reference size, or from a zero CorFactor. Neither
            // value is applied, since a zero scale would collapse the geometry.
            if (double.IsNaN(scalingFactor) || scalingFactor == 0) return;
            // Only the axis named by the transformation type gets the factor; the other two stay
            // at 1.
            geometryToProcess.Transform = Matrix4D.BuildScale(
                currGeoVariation.TransformationType == global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInXDirection ? scalingFactor : 1d,
                currGeoVariation.TransformationType == global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInYDirection ? scalingFactor : 1d,
                currGeoVariation.TransformationType == global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInZDirection ? scalingFactor : 1d);
            geometryToProcess.CompileTransform();
        }

        /// <summary>
        /// Returns the bounding box extent along the variation's axis, times 1000 to match the
        /// scale of the selected values. Types without an axis here, such as the translations, give
        /// 0.
        /// </summary>
        private static double GetBoundingBoxSize(global::Priteza.Datamodel.drametro.Geo.GeoVariation currGeoVariation, BoundingBox bb)
        {
            switch (currGeoVariation.TransformationType)
            {
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInXDirection:
                    return bb.SizeX * 1000;
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInYDirection:
                    return bb.SizeY * 1000;
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInZDirection:
                    return bb.SizeZ * 1000;
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_X_axis:
                    return bb.SizeX * 1000;
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_Y_axis:
                    return bb.SizeY * 1000;
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_Z_axis:
                    return bb.SizeZ * 1000;
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_X_axis:
                    return bb.SizeX * 1000;
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_Y_axis:
                    return bb.SizeY * 1000;
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_Z_axis:
                    return bb.SizeZ * 1000;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Moves the geometry along one axis by (selected value - Standardwert) * CorFactor / 1000.
        /// Nothing happens when no value is selected.
        /// </summary>
        private static void ApplyTranslation(global::Priteza.Datamodel.Drametro.BuildData data, global::Priteza.Datamodel.drametro.Geo.GeoVariation currGeoVariation, Object3D geometryToProcess, GeometryTransformationVariationItem variationItem)
        {
            uint? selectedValue = data.DrametroObject.GetGeometryTransformationCustomWert(variationItem.VariationProperty?.GetGeometryTransformationVariation());

            if (selectedValue == null) return;

            BoundingBox bb = geometryToProcess.CalculateBoundingBox();
            double geoFactor = currGeoVariation.CorFactor;

            // A positive correction factor takes the combined sign of the bounding box on the
            // moved axis, so geometry lying wholly on the negative side moves the other way. A
            // zero or negative factor is used as given.
            if (Math.Sign(geoFactor) > 0)
            {
                if (currGeoVariation.TransformationType == global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInXDirection)
                {
                    int signCombination = GetCombinedSign(bb.MinX, bb.MaxX);

                    if (signCombination != 0)
                    {
                        geoFactor *= signCombination;
                    }
                }
                else if (currGeoVariation.TransformationType == global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInYDirection)
                {
                    int signCombination = GetCombinedSign(bb.MinY, bb.MaxY);

                    if (signCombination != 0)
                    {
                        geoFactor *= signCombination;
                    }
                }
                else if (currGeoVariation.TransformationType == global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInZDirection)
                {
                    int signCombination = GetCombinedSign(bb.MinZ, bb.MaxZ);

                    if (signCombination != 0)
                    {
                        geoFactor *= signCombination;
                    }
                }
            }

            // Example: selected 1100, Standardwert 1000 and CorFactor 1, with a box from MinX -2
            // to MaxX -1, give a sign of -1 and a translation of -0.1 in X.
            double translationFactor = (((int)(selectedValue.Value - variationItem.Standardwert)) * geoFactor) / 1000d;

            geometryToProcess.Transform = Matrix4D.BuildTranslation(
                currGeoVariation.TransformationType == global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInXDirection ? translationFactor : 0d,
                currGeoVariation.TransformationType == global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInYDirection ? translationFactor : 0d,
                currGeoVariation.TransformationType == global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInZDirection ? translationFactor : 0d);
            geometryToProcess.CompileTransform();
        }

        /// <summary>
        /// Returns 0 when both values are zero. Returns -1 when both are at most zero and at least
        /// one is negative. Returns 1 otherwise, including for a range that straddles zero, such as
        /// -1 to 2.
        /// </summary>
        private static int GetCombinedSign(double a, double b)
        {
            if (a == 0 && b == 0)
            {
                return 0;
            }
            else if ((a < 0 && b < 0) || (a < 0 && b == 0) || (a == 0 && b < 0))
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Stretches the geometry across a plane through PosX, PosY, PosZ, with the axis normal for
        /// the type. The magnitude is measured from the item's lower bound Wert_UG, not from
        /// Standardwert.
        /// </summary>
        private static void ApplyStretch(global::Priteza.Datamodel.Drametro.BuildData data, global::Priteza.Datamodel.drametro.Geo.GeoVariation currGeoVariation, Object3D geometryToProccess, GeometryTransformationVariationItem variationItem)
        {
            uint? selectedValue = data.DrametroObject.GetGeometryTransformationCustomWert(variationItem.VariationProperty?.GetGeometryTransformationVariation());

            if (selectedValue == null) return;

            // The subtraction mixes int and uint, so it is done in long and stays signed. Example:
            // selected 1500, Wert_UG 1000 and CorFactor 2 give 500 / 1000 * 2 = 1.0.
            double magnitude = (int)selectedValue.Value - variationItem.Wert_UG;
            magnitude /= 1000;
            magnitude *= currGeoVariation.CorFactor;

            Point3DF stretchPlaneOrigin = new Point3DF((float)currGeoVariation.PosX, (float)currGeoVariation.PosY, (float)currGeoVariation.PosZ);
            Vector3DF stretchPlaneNormal = GetPlaneNormalInternal(currGeoVariation);

            geometryToProccess.Stretch(stretchPlaneOrigin, stretchPlaneNormal, (float)magnitude, 1e-6f);
            geometryToProccess.CompileTransform();
        }

        /// <summary>
        /// Point version of the stretch above, using the same origin, normal and magnitude. It
        /// returns the point unchanged when the item is missing or no value is selected, so an
        /// unmatched variation leaves waiting plane positions as they are.
        /// </summary>
        private static Point3D ApplyStretch(global::Priteza.Datamodel.Drametro.BuildData data, global::Priteza.Datamodel.drametro.Geo.GeoVariation currGeoVariation, Point3D targetPoint3D, GeometryTransformationVariationItem variationItem)
        {
            if (variationItem == null) return targetPoint3D;
            uint? selectedValue = data.DrametroObject.GetGeometryTransformationCustomWert(variationItem.VariationProperty?.GetGeometryTransformationVariation());

            if (selectedValue == null) return targetPoint3D;

            double magnitude = (int)selectedValue.Value - variationItem.Wert_UG;
            magnitude /= 1000;
            magnitude *= currGeoVariation.CorFactor;

            Point3DF stretchPlaneOrigin = new Point3DF((float)currGeoVariation.PosX, (float)currGeoVariation.PosY, (float)currGeoVariation.PosZ);
            Vector3DF stretchPlaneNormal = GetPlaneNormalInternal(currGeoVariation);

            return new Point3D(Geometry3D.StretchPoint3D(stretchPlaneOrigin, stretchPlaneNormal, (float)magnitude, new Point3DF(targetPoint3D), 1e-6f));
        }

        /// <summary>
        /// Returns a unit axis vector for each type. The negative stretch types point the opposite
        /// way, and unknown types fall back to +X.
        /// </summary>
        private static Vector3DF GetPlaneNormalInternal(global::Priteza.Datamodel.drametro.Geo.GeoVariation currGeoVariation)
        {
            switch (currGeoVariation.TransformationType)
            {
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInXDirection:
                    return new Vector3DF(1, 0, 0);
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInYDirection:
                    return new Vector3DF(0, 1, 0);
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.ScalingInZDirection:
                    return new Vector3DF(0, 0, 1);
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInXDirection:
                    return new Vector3DF(1, 0, 0);
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInYDirection:
                    return new Vector3DF(0, 1, 0);
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.TranslationInZDirection:
                    return new Vector3DF(0, 0, 1);
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_X_axis:
                    return new Vector3DF(1, 0, 0);
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_Y_axis:
                    return new Vector3DF(0, 1, 0);
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfPositive_Z_axis:
                    return new Vector3DF(0, 0, 1);
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_X_axis:
                    return new Vector3DF(-1, 0, 0);
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_Y_axis:
                    return new Vector3DF(0, -1, 0);
                case global::Priteza.Datamodel.drametro.Geo.TransformationTypes.StretchInDirectionOfNegative_Z_axis:
                    return new Vector3DF(0, 0, -1);
                default:
                    return new Vector3DF(1, 0, 0);
            }
        }

        /// <summary>
        /// Public double-precision copy of the same normal.
        /// </summary>
        public static Vector3D GetPlaneNormal(global::Priteza.Datamodel.drametro.Geo.GeoVariation geoVariation)
        {
            var vector = GetPlaneNormalInternal(geoVariation);
            return new Vector3D(vector.X, vector.Y, vector.Z);
        }

        /// <summary>
        /// Walks a group tree recursively. A group's own GeoVariation is stretched first, then each
        /// child is visited. A MaterialObejct3D leaf stretches its Geometry, and other object kinds
        /// are left as they are.
        /// </summary>
        private static void StrechGeometry(Object3D object3D, Point3DF planePoint, Vector3DF planeNormal, double magnitude)
        {
            if (object3D is Object3DGroup object3DGroup)
            {
                if (object3DGroup.GeoVariation != null)
                {
                    object3DGroup.GeoVariation.Stretch(planePoint, planeNormal, (float)magnitude);
                }

                foreach (var child in object3DGroup.Children)
                {
                    StrechGeometry(child, planePoint, planeNormal, magnitude);
                }
            }
            else if (object3D is MaterialObejct3D materialModel3D)
            {
                materialModel3D.Geometry.Stretch(planePoint, planeNormal, (float)magnitude, 1e-6f, true, false);
            }
        }
    }
}

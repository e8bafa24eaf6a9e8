/*
 * Sorts room objects on a technical floor view into per-category dimension lists, choosing the
 * list from each sanitary object type's category and, for worktops, its subcategory. Base, column,
 * top and pan objects may also join a shared base-and-column list, depending on their visible
 * connection points. Both enable checks read the type's technical-floor flag, and the shell adds
 * no extra dimensions of its own.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Framework.UI.Tools.Snaping;
using System;
using System.Collections.Generic;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    public class RoomFloorTechnicalShell : RoomFloorShell
    {
        public RoomFloorTechnicalShell(AssociatedMode associatedMode) : base(associatedMode)
        {
        }

        /// <summary>
        /// Returns a new empty collection, so this view adds no additional dimensions.
        /// </summary>
        protected override DimensionCollection BuildAdditionalDimensions()
        {
            DimensionCollection result = new DimensionCollection();
            return result;
        }

        /// <summary>
        /// Every key used here must already be present in objectsData, because the Dictionary
        /// indexer throws KeyNotFoundException for a missing key.
        /// </summary>
        protected override void FillObjectsData(Dictionary<DimensionCategories, System.Collections.Generic.List<RoomObject>> objectsData, RoomObject roomObject, Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType type)
        {
            switch (type.SubCategory.Category.Type)
            {
                case SanitaryCategoryTypes.Base:
                    objectsData[DimensionCategories.BaseNavDimension].Add(roomObject);
                    BaseAndColumnDimensions(objectsData, roomObject, type);
                    break;
                case SanitaryCategoryTypes.BaseToColumn:
                    objectsData[DimensionCategories.BaseToColumnNavDimension].Add(roomObject);
                    break;
                case SanitaryCategoryTypes.Column:
                    objectsData[DimensionCategories.ColumnNavDimension].Add(roomObject);
                    BaseAndColumnDimensions(objectsData, roomObject, type);
                    break;
                case SanitaryCategoryTypes.Worktop:
                    if (type.SubCategory.Type == SanitarySubCategoryTypes.Worktop)
                    {
                        objectsData[DimensionCategories.WorkTopNavDimension_WithDeformationAndRibbon].Add(roomObject);
                    }
                    else if (type.SubCategory.Type == SanitarySubCategoryTypes.IDMWorktop)
                    {
                        // The null-conditional chain passes null to IsWorktopConnection when the
                        // object has no sanitary object or IDM data. IDM worktops that it reports
                        // as connections get no worktop dimension at all.
                        if (!Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject.IsWorktopConnection(roomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject))
                        {
                            objectsData[DimensionCategories.WorkTopNavDimension_WithDeformationAndRibbon].Add(roomObject);
                        }
                    }
                    else if (type.SubCategory.Type == SanitarySubCategoryTypes.WorktopToSink)
                    {
                        // Sink worktops go into both worktop lists: the deformation-and-ribbon one
                        // and the ribbon-only one.
                        objectsData[DimensionCategories.WorkTopNavDimension_WithDeformationAndRibbon].Add(roomObject);
                        objectsData[DimensionCategories.WorkTopNavDimension_WithRibbon].Add(roomObject);
                    }
                    else if (type.SubCategory.Type == SanitarySubCategoryTypes.WorktopToColumn || type.SubCategory.Type == SanitarySubCategoryTypes.ColumnToWorktop)
                    {
                        objectsData[DimensionCategories.WorkTopNavDimension_WithRibbon].Add(roomObject);
                    }
                    else if (type.Description == FrameworkStrings.SINK)
                    {
                        objectsData[DimensionCategories.PanNavDimension].Add(roomObject);
                    }
                    else
                    {
                        // Any other worktop-category subtype falls back to the column list,
                        // without the base-and-column check.
                        objectsData[DimensionCategories.ColumnNavDimension].Add(roomObject);
                    }
                    break;
                case SanitaryCategoryTypes.Top:
                    objectsData[DimensionCategories.TopNavDimension].Add(roomObject);
                    BaseAndColumnDimensions(objectsData, roomObject, type);
                    break;
                case SanitaryCategoryTypes.Pan:
                    objectsData[DimensionCategories.PanNavDimension].Add(roomObject);
                    BaseAndColumnDimensions(objectsData, roomObject, type);
                    break;
                default:
                    // Every category not matched above goes to the general room-object list.
                    objectsData[DimensionCategories.RoomObjectNavDimension].Add(roomObject);
                    break;
            }
        }

        /// <summary>
        /// Adds the object to the shared base-and-column list when it has visible connection
        /// points. With none (null or empty), only a free-standing base is added. For example, a
        /// base of another subcategory with no visible points stays only in its own category list.
        /// </summary>
        private void BaseAndColumnDimensions(Dictionary<DimensionCategories, System.Collections.Generic.List<RoomObject>> objectsData, RoomObject roomObject, SanitaryObjectType type)
        {
            List<SanitaryConnectionPoint> connections = RoomFaceShell.GetVisibleSanitaryObjectConnectionPoints(roomObject, null);
            if (connections == null || connections.Count == 0)
            {
                if (type.SubCategory.Type == SanitarySubCategoryTypes.FreeStandingBase)
                {
                    objectsData[DimensionCategories.BaseAndColumnDimension].Add(roomObject);
                }
            }
            else
            {
                objectsData[DimensionCategories.BaseAndColumnDimension].Add(roomObject);
            }
        }

        /// <summary>
        /// Both overrides return the same technical-floor flag, so they always agree for a given
        /// type.
        /// </summary>
        protected override bool EnabledDimensionByType(SanitaryObjectType type)
        {
            return type.EnabledTechnicalFloorDimensions;
        }

        protected override bool EnabledDimensions(SanitaryObjectType type)
        {
            return type.EnabledTechnicalFloorDimensions;
        }
    }
}

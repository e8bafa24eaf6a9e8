/*
 * Describes one sanitary object type and works out how it is dimensioned from its sub-category,
 * that sub-category's category and its mounting type. The constructor picks a default
 * DimensioningType, then sets the six enable flags from computed rule properties. After that the
 * flags are plain settable state, and SetDefaultDimensioning recomputes them from the current
 * DimensioningType. DefaultDimensioningType always reads SubCategory.Category, so construction
 * needs a sub-category whose Category is set.
 */
namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public class SanitaryObjectType
    {
        protected uint m_objectTypeID;
        private string m_description;
        private SanitarySubCategory m_subCategory;
        private MountingTypes m_mountingType = MountingTypes.Floor;
        public SanitaryObjectType(uint id, string description, SanitarySubCategory subCategory, MountingTypes mountingType)
        {
            m_objectTypeID = id;
            m_description = description;
            m_subCategory = subCategory;
            m_mountingType = mountingType;
            
            // DimensioningType is assigned first because EnabledVerticalDimensioning reads it. The
            // floor and horizontal flags share one rule, and so do the two technical flags.
            this.DimensioningType = this.DefaultDimensioningType;
            this.EnabledDimensionsOnFloor = this.EnabledDimensioning;
            this.EnabledHorizontalDimensions = this.EnabledDimensioning;
            this.EnabledVerticalDimensions = this.EnabledVerticalDimensioning;
            this.EnabledDimensionsOnCeiling = this.EnabledDimensioningOnCeiling;
            this.EnabledTechnicalFloorDimensions = this.EnabledTechnicalDimensioning;
            this.EnabledTechnicalWallDimensions = this.EnabledTechnicalDimensioning;
        }

        public uint ObjectTypeID
        {
            get
            {
                return m_objectTypeID;
            }
        }

        public string Description
        {
            get { return m_description; }
        }

        public SanitarySubCategory SubCategory
        {
            get { return m_subCategory; }
        }

        public MountingTypes MountingType
        {
            get { return m_mountingType; }
        }

        public SanitaryDimensioningTypes DimensioningType { get; set; }

        public bool HasDimensionToCenter
        {
            get
            {
                // True for TopCenter, Midpoint and SidesAndTopCenter; false for Sides and any
                // other value.
                if (this.DimensioningType == SanitaryDimensioningTypes.TopCenter) return true;
                if (this.DimensioningType == SanitaryDimensioningTypes.Midpoint) return true;
                if (this.DimensioningType == SanitaryDimensioningTypes.SidesAndTopCenter) return true;

                return false;
            }
        }

        public bool EnabledDimensionsOnFloor { get; set; }

        public bool EnabledDimensionsOnCeiling { get; set; }

        public bool EnabledHorizontalDimensions { get; set; }

        public bool EnabledVerticalDimensions { get; set; }

        public bool EnabledTechnicalFloorDimensions { get; set; }

        public bool EnabledTechnicalWallDimensions { get; set; }

        public bool EnabledDimensioning
        {
            get
            {
                // Water connections are never dimensioned by this rule, whatever their category;
                // EnabledTechnicalDimensioning enables them instead.
                if (this.SubCategory.Type == SanitarySubCategoryTypes.WaterConnections) return false;

                switch(this.SubCategory.Category.Type)
                {
                    case SanitaryCategoryTypes.Construction:
                        return false;

                    case SanitaryCategoryTypes.Sanitary:
                        return true;

                    case SanitaryCategoryTypes.Electrical:
                        return true;

                    case SanitaryCategoryTypes.Furniture:
                        return true;

                    case SanitaryCategoryTypes.Armature:
                        return true;

                    // Kitchen items are dimensioned only for cabinets and worktops. A plinth blind
                    // gives false here, though EnabledVerticalDimensioning still enables it.
                    case SanitaryCategoryTypes.Kitchen:
                        if (this.SubCategory.Type == SanitarySubCategoryTypes.BaseCabinet ||
                            this.SubCategory.Type == SanitarySubCategoryTypes.WallCabinet ||
                            this.SubCategory.Type == SanitarySubCategoryTypes.TallCabinet ||
                            this.SubCategory.Type == SanitarySubCategoryTypes.WorktopTopCabinet ||
                            this.SubCategory.Type == SanitarySubCategoryTypes.Worktop)
                        {
                            return true;
                        }
                        return false;

                    default:
                        // Categories not listed above depend on mounting: wall-mounted gives true,
                        // floor or ceiling gives false.
                        if (this.MountingType == MountingTypes.Wall) return true;
                        return false;
                }
            }
        }

        public bool EnabledVerticalDimensioning
        {
            get
            {
                // Kitchen items follow EnabledDimensioning, except plinth blinds, which always get
                // vertical dimensions.
                if (this.SubCategory.Category.Type == SanitaryCategoryTypes.Kitchen)
                {
                    if (this.SubCategory.Type == SanitarySubCategoryTypes.PlinthBlind)
                    {
                        return true;
                    }

                    return this.EnabledDimensioning;
                }

                if (this.SubCategory.Type == SanitarySubCategoryTypes.WaterConnections) return false;

                if (this.DimensioningType == SanitaryDimensioningTypes.TopCenter ||
                    this.DimensioningType == SanitaryDimensioningTypes.SidesAndTopCenter) return true;

                // Midpoint gives vertical dimensions except for ceiling-mounted objects, and Sides
                // gives none. Because DimensioningType is settable, the result can change after
                // construction.
                if (this.DimensioningType == SanitaryDimensioningTypes.Midpoint && this.m_mountingType != MountingTypes.Ceiling) return true;

                return false;
            }
        }

        public bool EnabledDimensioningOnCeiling
        {
            get
            {
                // Any one of these is enough: ceiling mounting, an electrical category, or a light
                // sub-category.
                if (this.m_mountingType == MountingTypes.Ceiling) return true;

                if (this.SubCategory.Category.Type == SanitaryCategoryTypes.Electrical) return true;
                if (this.SubCategory.Type == SanitarySubCategoryTypes.Light) return true;
                if (this.SubCategory.Type == SanitarySubCategoryTypes.Lights) return true;

                return false;
            }
        }

        public bool EnabledTechnicalDimensioning
        {
            get
            {
                // Only electrical items and water connections get technical floor and wall
                // dimensions.
                if (this.SubCategory.Category.Type == SanitaryCategoryTypes.Electrical) return true;
                if (this.SubCategory.Type == SanitarySubCategoryTypes.WaterConnections) return true;

                return false;
            }
        }

        public SanitaryDimensioningTypes DefaultDimensioningType
        {
            get
            {
                // Whole categories are checked before sub-categories, so any Sanitary, Electrical
                // or Armature type is TopCenter whatever its sub-category.
                switch(this.SubCategory.Category.Type)
                {
                    case SanitaryCategoryTypes.Sanitary: return SanitaryDimensioningTypes.TopCenter;
                    case SanitaryCategoryTypes.Electrical: return SanitaryDimensioningTypes.TopCenter;
                    case SanitaryCategoryTypes.Armature: return SanitaryDimensioningTypes.TopCenter;
                }

                if (this.SubCategory.Type == SanitarySubCategoryTypes.Light) return SanitaryDimensioningTypes.TopCenter;
                if (this.SubCategory.Type == SanitarySubCategoryTypes.Lights)
                {
                    // Within Lights, only object type 304002 defaults to Midpoint; the rest use
                    // TopCenter.
                    if (this.ObjectTypeID == 304002)
                    {
                        return SanitaryDimensioningTypes.Midpoint;
                    }

                    return SanitaryDimensioningTypes.TopCenter;
                }

                if (this.SubCategory.Type == SanitarySubCategoryTypes.GlassHolder) return SanitaryDimensioningTypes.TopCenter;
                if (this.SubCategory.Type == SanitarySubCategoryTypes.SoapDish) return SanitaryDimensioningTypes.TopCenter;
                if (this.SubCategory.Type == SanitarySubCategoryTypes.ToilerPaperHolder) return SanitaryDimensioningTypes.TopCenter;
                if (this.SubCategory.Type == SanitarySubCategoryTypes.TowelHolder) return SanitaryDimensioningTypes.TopCenter;
                if (this.SubCategory.Type == SanitarySubCategoryTypes.TowelHook) return SanitaryDimensioningTypes.TopCenter;
                if (this.SubCategory.Type == SanitarySubCategoryTypes.ToiletBrush) return SanitaryDimensioningTypes.TopCenter;

                // Everything not matched above, e.g. a kitchen base cabinet, defaults to Sides.
                return SanitaryDimensioningTypes.Sides;
            }
        }

        public void SetDefaultDimensioning()
        {
            // Restores the six flags from the rules but leaves DimensioningType as it is, so the
            // vertical flag follows the current type. Setting Midpoint on a ceiling-mounted object
            // and then calling this turns vertical dimensions off.
            this.EnabledDimensionsOnFloor = this.EnabledDimensioning;
            this.EnabledHorizontalDimensions = this.EnabledDimensioning;
            this.EnabledVerticalDimensions = this.EnabledVerticalDimensioning;
            this.EnabledDimensionsOnCeiling = this.EnabledDimensioningOnCeiling;
            this.EnabledTechnicalFloorDimensions = this.EnabledTechnicalDimensioning;
            this.EnabledTechnicalWallDimensions = this.EnabledTechnicalDimensioning;
        }

        public override string ToString()
        {
            return this.Description;
        }
    }
}

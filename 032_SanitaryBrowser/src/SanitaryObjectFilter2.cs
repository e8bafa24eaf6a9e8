/*
 * Decides whether a sanitary object is kept by looking up its object type and testing that type's
 * subcategory against a fixed set of fixture kinds. ShouldIncludeObject dispatches on the database
 * type. Drametro objects resolve their type through SanitaryObjectTypeManager, and Internal
 * objects ask the object itself. Both paths end in IsSubCategoryIncluded, and the accepted field
 * holds the latest decision.
 */
using System.Windows;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom3D.Objects3d;
using Size = System.Drawing.Size;

namespace SanitaryBrowser
{
	public partial class SanitaryObjectFilter2
	{
		private int counter;
		private int Counter
		{
			get{return counter;}
			set{counter = value;}
		}
		/// <summary>
		/// Pulls each coordinate into the box's range one axis at a time; for X 12 with MinX 0 and
		/// MaxX 10 the result has X 10. The Min test runs after the Max test, so if a Min exceeds
		/// its Max the Min wins.
		/// </summary>
		private Priteza.Geom3D.Point3D ClampToBounds(Priteza.Geom3D.Point3D point, BoundingBox bounds)
		{
			Priteza.Geom3D.Point3D clamped = point;
			if (clamped.X > bounds.MaxX)
			{
				clamped.X = bounds.MaxX;
			}
			if (clamped.X < bounds.MinX)
			{
				clamped.X = bounds.MinX;
			}
			if (clamped.Y > bounds.MaxY)
			{
				clamped.Y = bounds.MaxY;
			}
			if (clamped.Y < bounds.MinY)
			{
				clamped.Y = bounds.MinY;
			}
			if (clamped.Z > bounds.MaxZ)
			{
				clamped.Z = bounds.MaxZ;
			}
			if (clamped.Z < bounds.MinZ)
			{
				clamped.Z = bounds.MinZ;
			}
			return clamped;
		}

	    public bool IsSubCategoryIncluded(SanitaryObjectType objectType)
	    {
	        // Only the five listed subcategories return true, and any other type falls through to
	        // false. SubCategory must be non-null, which both callers check first.
	        switch (objectType.SubCategory.Type)
	        {
                case SanitarySubCategoryTypes.Toilets:
                    return true;
                case SanitarySubCategoryTypes.Bidets:
                    return true;
                case SanitarySubCategoryTypes.Urinals:
                    return true;
                case SanitarySubCategoryTypes.Bathtubs:
                    return true;
                case SanitarySubCategoryTypes.Washbasins:
                    return true;   
            }
            return false;
	    }

        private bool enabled = false;
		public bool Enabled
		{
			get{return enabled;}
			set{enabled = value;}
		}
        private bool accepted = true;
        public SanitaryObjectFilter2()
		{
		}

	    public SceneModel Scene { get; }

	    /// <summary>
	    /// Internal and Drametro objects are checked by their own rules, and any other database type is
	    /// excluded.
	    /// </summary>
	    public bool ShouldIncludeObject(ISanitary sanitary)
        {
            // Reset before dispatch so an earlier call's result does not carry over.
            accepted = true;
            if (sanitary.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                // The as cast gives null when the Drametro object is not DrametroObjectData, and the next
                // line then throws.
                DrametroObjectData drametroData = sanitary as DrametroObjectData;
                return ShouldIncludeDrametroObject(drametroData.DrametroObject);
            }
            if (sanitary.DatabaseType == SanitaryDatabaseTypes.Internal)
            {
                return ShouldIncludeInternalObject(sanitary);
            }

            return false;
        }

        // The Drametro type (or the Sani type it is overridden with) must fall in one of the included subcategories.
        private bool ShouldIncludeDrametroObject(Priteza.Datamodel.Drametro.DrametroObject drametroObject)
        {
            var manager = Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance;
            uint? typeID = drametroObject.GetOverridedSaniObjectTypeID();
            // Null and zero both mean no override is set. In that case the object's own Drametro
            // type ID is converted to a sanitary one, and a missing ID is passed as 0.
            if (typeID == null || typeID == 0)
            {
                typeID = manager.ConvertDrametroTypeIDToSanitary(drametroObject.GetObjectTypeID() ?? 0);
            }
            SanitaryObjectType objectType = manager.GetObjectType(typeID.Value);
            // An unknown type or one without a subcategory is rejected here, and the && keeps
            // IsSubCategoryIncluded from reading SubCategory.Type on null.
            accepted = objectType?.SubCategory != null && IsSubCategoryIncluded(objectType);
            return accepted;
        }

        private bool ShouldIncludeInternalObject(ISanitary sanitary)
        {
            SanitaryObjectType objectType = sanitary.GetObjectType();
            accepted = objectType?.SubCategory != null && IsSubCategoryIncluded(objectType);
            return accepted;
        }
	}
}

/*
 * Static helpers that check whether a database may be changed and build material previews. The
 * check warns the user and returns true when a write must not happen. A preview is either a
 * 1024×1024 material image or a box model. The box is imported once through a named
 * OperationManager operation, cloned for each request, and given the material from
 * IDMMaterialBuilder. An empty material object is used when the import is unavailable or fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.UI;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
    public class SanitaryHelpers2
    {
        /// <summary>
        /// A database that is not an IDMSanitaryDatabase becomes null and is reported as "not
        /// selected".
        /// </summary>
        public static bool CheckDatabaseWritable(ISanitaryDatabase i)
        {
            return CheckDatabaseWritable((i as IDMSanitaryDatabase)?.Database);
        }

        /// <summary>
        /// Returns true after warning when the database is missing or read-only, so callers stop on
        /// true and go ahead on false. For example, null shows the "not selected" warning and
        /// returns true.
        /// </summary>
        public static bool CheckDatabaseWritable(IDMDatabaseInfo dm)
        {
            if (dm == null)
            {
                PritezaMessageBox.Show("Database is not selected", PritezaMessageBoxTypes.Warning, false, (List<string>)null);

                return true;
            }
            if (dm.Readonly)
            {
                PritezaMessageBox.Show("Current database is readonly!! You can't do changes.", PritezaMessageBoxTypes.Warning, false, (List<string>)null);
                
                return true;
            }

            return false;
        }

        public static Object3D BuildMaterialGeometry(IDMMaterial material)
        {
            if (material == null) return null;
            var m = IDMMaterialBuilder.Instance.GetMaterial(material, material?.BrandID);


            var g = GetBoxGeometry();

            ApplyMaterial(g, m);
            return g;
        }

        public static Image GetMaterialImage(IDMMaterial material)
        {
            if (material == null) return null;

            return ImageListViewItemIDMVariation.GetMaterialImage(material, 1, new Size(1024,1024) , material.BrandID);
        }
        
        private static Object3D GetBoxGeometry()
        {
            // Imported lazily on first use and cached in the static property for later calls.
            if(PriteZaBoxGeometry==null)
                PriteZaBoxGeometry= ImportObject3D(PritezaSettings.PritezaDataPath + "\\3dengine\\Box.obj");

            // Each caller receives the result of Clone, not the cached instance, before
            // ApplyMaterial changes it.
            return PriteZaBoxGeometry.Clone();
        }

        private static Object3D PriteZaBoxGeometry { get; set; }

        private static Object3D ImportObject3D(string filepath)
        {
            var model = new MaterialObejct3D(new Material(), new IndexedFaceSet());

            try
            {
                const string methodname = "void Irrlicht3DView::ImportObject3D(string)";
                // The operation is found by its exact signature string. If it is not registered,
                // the empty fallback model is returned.
                if (!OperationManager.Exist(methodname)) return model;

                // The as cast yields null when the operation returns something other than an
                // Object3D.
                return OperationManager.Execute(methodname, filepath) as Object3D;
            }
            catch (Exception)
            {
                return model;
            }
        }

        

        /// <summary>
        /// A material object receives the material directly. A group is walked, with nested groups
        /// handled recursively and direct material children set. Any other object type is left
        /// unchanged.
        /// </summary>
        private static void ApplyMaterial(Object3D object3D, Material material)
        {

            var materialObject = object3D as MaterialObejct3D; 
            
            if (materialObject != null)
            {
                materialObject.Material = material;
                return;
            }

            if (!(object3D is Object3DGroup group))  return;

            foreach (var child in group.Children)
            {
                var subGroup = child as Object3DGroup;

                if (subGroup != null)
                {
                    ApplyMaterial(subGroup, material);
                }
                
                var subMaterial = child as MaterialObejct3D;

                if (subMaterial != null)
                {
                    subMaterial.Material = material;
                }
            }

        }
    }
}

/*
 * Walks a tree of 3D objects and assigns materials to its material-bearing leaves.
 * SetEnviromentMaterial dispatches on the node type. Groups recurse into their children, and
 * material objects get a chrome-associated material with the given texture as diffuse map. Leaves
 * whose diffuse colour equals the excluded colour keep their material, and any other node type
 * throws. SetMaterialForObject3DGroup instead puts one given material, and optionally a tag, on
 * every material object in the tree.
 */
using System;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System.Drawing;

namespace Priteza.Datamodel.Architect.Apertures.Util
{
    internal static class FaceSetUtils
    {
        public static void SetEnviromentMaterial(Object3D obj3D, string texture, Color excludeColor)
        {
            if (obj3D is Object3DGroup)
            {
                SetEnviromentMaterial(obj3D as Object3DGroup, texture, excludeColor);
            }
            else
                if (obj3D is MaterialObejct3D)
                {
                    SetEnviromentMaterial(obj3D as MaterialObejct3D, texture, excludeColor);
                }
                else
                {
                    throw new NotImplementedException("Unknown type of Object3D");
                }
        }

        public static void SetEnviromentMaterial(MaterialObejct3D obj3D, string texture, Color excludeColor)
        {
            // A leaf whose diffuse colour equals excludeColor is left unchanged. WindowHandle
            // passes Color.Transparent here.
            if (obj3D.Material.Diffuse == excludeColor)
                return;
            Material mat = MaterialManager.GetAssociativeMaterial(MaterialAssociation.Chrome);
            mat.DiffuseMap = TextureSourceFactory.Application(texture);
            obj3D.Material = mat;
        }

        public static void SetEnviromentMaterial(Object3DGroup obj3D, string texture, Color excludeColor)
        {
            foreach (Object3D o in obj3D.Children)
            {
                SetEnviromentMaterial(o, texture, excludeColor);
            }
        }

        /// <summary>
        /// Unlike SetEnviromentMaterial, node types that are neither groups nor material objects
        /// are skipped without error. Every leaf receives the same material instance, and a null
        /// tag leaves existing tags alone.
        /// </summary>
        public static void SetMaterialForObject3DGroup(Object3D object3D, Material material, object tag = null)
        {
            if (object3D is Object3DGroup)
            {
                foreach (var VARIABLE in (object3D as Object3DGroup).Children)
                {
                    SetMaterialForObject3DGroup(VARIABLE, material, tag);
                }
            }

            if (object3D is MaterialObejct3D)
            {
                var objWithMaterial = (MaterialObejct3D)object3D;
                objWithMaterial.Material = material;
                if (tag != null)
                    objWithMaterial.Tag = tag;
            }
        }
    }
}

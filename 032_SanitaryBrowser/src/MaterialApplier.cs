/*
 * Assigns materials to a tree of 3D objects, where leaves are material objects and inner nodes are
 * Object3DGroup instances with children. ApplyMaterialByTag walks the tree looking for nodes whose
 * Tag equals a group name. It gives those subtrees a chosen material through
 * ApplyMaterialRecursive, and gives leaves outside them a grey, partly transparent default. Before
 * a leaf gets any material, its object light is switched off if it is a light material object.
 */
using Priteza.Datamodel.Materials;
using Priteza.Geom3D.Objects3d;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

namespace SanitaryBrowser
{
  internal class MaterialApplier
  {
    public void ApplyDefaultMaterial(MaterialObejct3D a_obj, object args)
    {
      if (a_obj is MaterialObejct3D)
      {
        MaterialObejct3D material3s = a_obj as MaterialObejct3D;

        if (material3s is LightMaterialObject3D)
        {
          ((LightMaterialObject3D)material3s).ObjectLight.IsEnabled = false;
        }

        // The association material is changed in place: grey diffuse and transparency 0.55 are
        // written onto the returned instance before it is assigned.
        Material eigenschaft = MaterialManager.GetAssociativeMaterial(MaterialAssociation.InvisibleObjectAssociation);
        eigenschaft.Diffuse = System.Drawing.Color.Gray;
        eigenschaft.Transparency = 0.55f;
        material3s.Material = eigenschaft;
      }
    }
    public void SetObjectMaterial(MaterialObejct3D a_obj, Material a_material)
    {
      if (a_obj is MaterialObejct3D)
      {
        MaterialObejct3D material3s = a_obj as MaterialObejct3D;

        if (material3s is LightMaterialObject3D)
        {
          ((LightMaterialObject3D)material3s).ObjectLight.IsEnabled = false;
        }

        material3s.Material = a_material;
      }
    }
    /// <summary>
    /// Example: a group tagged B holds a leaf and a subgroup tagged A, and the call passes A and
    /// material m. The leaf is reached by recursion and gets the grey default, while the subgroup
    /// and every leaf below it get m. With a null material, matching subtrees are left unchanged.
    /// </summary>
    public void ApplyMaterialByTag(Object3D a_obj, string a_groupName, Material a_material = null)
    {
      if (a_obj is MaterialObejct3D)
      {
        ApplyDefaultMaterial(a_obj as MaterialObejct3D, a_groupName);
      }
      else
      {
        Object3DGroup obj = a_obj as Object3DGroup;

        if (a_groupName != null && obj.Tag as string == a_groupName)
        {
          if (a_material != null)
          {
            ApplyMaterialRecursive(obj, a_material);
          }
        }
        else
        {
          foreach (Object3D child in obj.Children)
          {
            if (a_groupName != null && child.Tag as string == a_groupName)
            {
              if (a_material != null)
              {
                ApplyMaterialRecursive(child, a_material);
              }
            }
            else
            {
              ApplyMaterialByTag(child, a_groupName, a_material);
            }
          }
        }
      }
    }
    /// <summary>
    /// Leaves receive a_material exactly as passed, null included; groups hand it on to every
    /// child.
    /// </summary>
    public void ApplyMaterialRecursive(Object3D a_obj, Material a_material = null)
    {
      if (a_obj is MaterialObejct3D)
      {
        SetObjectMaterial(a_obj as MaterialObejct3D, a_material);
      }
      else
      {
        Object3DGroup obj = a_obj as Object3DGroup;
        foreach (Object3D child in obj.Children)
        {
          ApplyMaterialRecursive(child, a_material);
        }
      }
    }
  }
}

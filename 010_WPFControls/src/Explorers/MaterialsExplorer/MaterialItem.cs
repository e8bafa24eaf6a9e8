/*
 * Wraps a material, or any other object, as a selectable, expandable node for the materials
 * explorer. Items built from a MaterialInfo take their material, owner, name, thumbnail and a
 * composed description from it. Items built from a base object get only a name, a thumbnail and an
 * empty child list. Callers fill the observable child collection with AddChild or AddChildren and
 * empty it with RemoveChildren, and Dispose drops the material and thumbnail references.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Media;
using Priteza.Datamodel.Materials;
using Priteza.Framework;
using Priteza.Framework.Materials;
using Priteza.Framework.Materials.MaterialsInfo;
using WPFControls.Utils;
using ImageSource = System.Windows.Media.ImageSource;

namespace WPFControls.Explorers.MaterialsExplorer
{
    public class MaterialItem : INPCItem, IDisposable
    {
        private string m_name;
        private string m_description;
        private ImageSource m_thumbnail;
        private bool m_isSelected;
        private bool m_isExpandedItem;
        private ObservableCollection<MaterialItem> m_childrenElements;

      /// <summary>
      /// This constructor leaves the child collection null, so ChildrenElements must be assigned
      /// before AddChild, AddChildren or RemoveChildren is used on an item built this way.
      /// </summary>
      public MaterialItem(MaterialInfo materialInfo, ImageSource preview)
    {      
      InitializeProperties(materialInfo, preview);
    }

    public MaterialItem(object baseElement, string name, ImageSource preview)
    {
      Name = name;
      Thumbnail = preview;
      BaseElement = baseElement;
      m_childrenElements = new ObservableCollection<MaterialItem>();
    }

    public object BaseElement { get; private set; }

    /// <summary>
    /// This can be called again to refresh an existing item, and it leaves BaseElement and the
    /// children untouched. SourceType must be assigned before SetDescription runs, because
    /// SetDescription reads it.
    /// </summary>
    public void InitializeProperties(MaterialInfo materialInfo, ImageSource preview)
    {       
      SourceType = materialInfo.Material;
      MaterialOwner = materialInfo.MaterialOwner;
      // The hash is captured once here, so it keeps its old value after Dispose clears SourceType,
      // and it can also be overwritten through its public setter.
      SourceTypeHashCode = SourceType.GetHashCode();
      Thumbnail = preview;
      Name = materialInfo.Name;
      SetDescription();           
    }

    public Material SourceType { get; private set; }

    public MaterialOwner MaterialOwner { get; private set; }
    
    public int SourceTypeHashCode { get; set; }

    public string Name
    {
      get
      {
        return m_name;
      }
      private set
      {
        SetValue(ref m_name, value);
      }
    }
    public string Description
    {
      get
      {
        return m_description;
      }
      private set
      {
        SetValue(ref m_description, value);
      }
    }

    public ImageSource Thumbnail
    {
      get
      {
        return m_thumbnail;
      }
      set
      {
        SetValue(ref m_thumbnail, value);
      }
    }

    public bool IsSelectedItem
    {
      get
      {
        return m_isSelected;
      }
      set
      {
        SetValue(ref m_isSelected, value);
      }
    }

    public bool IsExpandedItem
    {
      get
      {
        return m_isExpandedItem;
      }
      set
      {
        SetValue(ref m_isExpandedItem, value);
      }
    }

    /// <summary>
    /// The description comes from the first non-empty source: the region detail name, then the
    /// translated template name, then the material's own name, and otherwise an empty string.
    /// </summary>
    private void SetDescription()
    {
      RegionMaterial region = SourceType as RegionMaterial;

      if (region != null && region.Details != null && !string.IsNullOrEmpty(region.Details.Name))
      {
        Description = region.Details.Name;
      }
      else if (!string.IsNullOrEmpty(SourceType.TemplateName))
      {
        Description = MaterialTranslator.GetTranslatedMaterialName(SourceType.TemplateName);
      }
      else
      {
        Description = !string.IsNullOrEmpty(SourceType.Name) ? SourceType.Name : string.Empty;
      }

      // Emissive is scaled to a percentage and appended with invariant formatting. For example,
      // Emissive 0.5 on a material described as Glass gives Glass, then a comma, the emissive
      // label and ": 50".
      if (SourceType.Emissive > 0f)
      {
        string emissiveDescription = FrameworkStrings.MATERIAL_PARAMETER_EMISSIVE + ": " + (SourceType.Emissive * 100).ToString(CultureInfo.InvariantCulture);
        Description += (string.IsNullOrEmpty(Description) ? emissiveDescription : ", " + emissiveDescription);
      }

    }

    public void AddChild(MaterialItem child)
    {
      m_childrenElements.Add(child);
    }

    public void AddChildren(ObservableCollection<MaterialItem> children)
    {
      foreach(MaterialItem materialItem in children) {
        m_childrenElements.Add(materialItem);
      }     
    }

    public void RemoveChildren()
    {
      m_childrenElements.Clear();
    }

    public ObservableCollection<MaterialItem> ChildrenElements
    {
      get 
      { 
        return m_childrenElements; 
      }
      set 
      {
        m_childrenElements = value;
      }
    }   

    /// <summary>
    /// Child items are left as they are and are not disposed.
    /// </summary>
    public virtual void Dispose()
    {
      SourceType = null;
      Thumbnail = null;      
    }
  }
}

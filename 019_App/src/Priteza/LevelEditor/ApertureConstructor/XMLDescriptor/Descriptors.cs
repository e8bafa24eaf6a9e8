/*
 * XML-serializable descriptors for aperture constructor data: element types, transformations, 3D
 * points, profile lengths and materials. Most types map XML attributes and elements to properties.
 * Element descriptors set their ConstructiveElementType in their constructors. MaterialDescription
 * also owns a static, name-keyed catalogue of materials, built once from associative materials and
 * named templates. It uses that catalogue to resolve a descriptor's Template and to sort materials
 * into categories.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Drawing;

using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.XmlSerialization;
using static Priteza.Framework.Get;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

using ApertureEditor;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
	#region elements
	#region Rubber
	/// <summary>
	/// Numeric attributes missing from the XML stay 0 after deserialization. ProfileShape is read
	/// from a child element rather than from an attribute.
	/// </summary>
	[XmlRoot("RubberElementDescriptor")]
	public sealed class RubberElementDescriptor : ElementDescriptor
	{
		[XmlAttribute("MaterialID")]
		public int MaterialID {get; set;}

		[XmlAttribute("ProfileWidth")]
		public double ProfileWidth {get; set;}

		[XmlAttribute("ProfileThickness")]
		public double ProfileThickness {get; set;}

		[XmlElement("ProfileShape")]
		public string ProfileShape {get; set;}

	}
	#endregion
	[XmlRoot("SingleProfileDescriptor")]
	public class SingleProfileDescriptor : ElementDescriptor
	{
		/// <summary>
		/// XmlSerializer calls this parameterless constructor before reading values, so every
		/// instance starts as SingleProfile.
		/// </summary>
		public SingleProfileDescriptor() : base()
		{
			ElementType = ConstructiveElementType.SingleProfile;
		}
		[XmlElement("Profile")]
		 public string Profile {get;set;}

		/// <summary>
		/// A nested element that is null when absent from the XML.
		/// </summary>
		[XmlElement("Length")]
		 public ProfileLengthDescriptor Length{get;set;}

		[XmlAttribute("MaterialID")]
		public int MaterialID {get; set;}

		[XmlAttribute("ProfileWidth")]
		public double ProfileWidth {get; set;}

		[XmlAttribute("ProfileThickness")]
		public double ProfileThickness {get; set;}

		/// <summary>
		/// Null when the XML has no Rotation element, so check it before calling GetPoint3D.
		/// </summary>
		[XmlElement("Rotation")]
		public Point3DDescriptor Rotation {get;set;}

		[XmlAttribute("ShiftZ")]
		public double ShiftZ {get; set;}

		[XmlAttribute("ShiftZRel")]
		public double ShiftZRel {get; set;}
	}

	#region Sanitary
	[XmlRoot("SanitaryElementDescriptor")]
	public sealed class SanitaryElementDescriptor : ElementDescriptor
	{
		public SanitaryElementDescriptor()
		{
			ElementType = ConstructiveElementType.Sanitary;
		}

		[XmlAttribute("ObjectID")]
		public uint ObjectID{get;set;}
	}
	#endregion

	#region Sanitary animated
	[XmlRoot("SanitaryAnimatedElementDescriptor")]
	public class SanitaryAnimatedElementDescriptor : ElementDescriptor
	{
		public SanitaryAnimatedElementDescriptor()
		{
			ElementType = ConstructiveElementType.SanitaryAnimated;
		}
		[XmlAttribute("ObjectID")]
		public uint ObjectID{get;set;}

		[XmlElement("BasePoint")]
		public Point3DDescriptor BasePoint {get; set;}
	}
	#endregion
	#endregion //elements

	#region transformations

	/// <summary>
	/// XmlInclude registers both subclasses, so XmlSerializer can write and read them through a
	/// TransformationDescriptor reference, marking the concrete type with xsi:type.
	/// </summary>
	[XmlRoot("TransformationDescriptor")]
	[XmlInclude(typeof(TranslateTransformDescriptor))]
	[XmlInclude(typeof(RotateTransformDescriptor))]
	public class TransformationDescriptor
	{
		
		[XmlAttribute("Orientation")]
		public string Orientation {get;set;}

	}

	#region TranslateTransform

	[XmlRoot("TranslateTransformDescriptor")]
	public sealed class TranslateTransformDescriptor : TransformationDescriptor
	{
		[XmlElement("ShiftVector")]
		public Point3DDescriptor ShiftVector {get; set;}

		[XmlAttribute("MaxShiftRel")]
		public double MaxShiftRel {get; set;}

		[XmlAttribute("MaxShiftAbs")]
		public double MaxShiftAbs {get; set;}
	}

	#endregion

	#region RotateTransform

	[XmlRoot("RotateTransformDescriptor")]
	public class RotateTransformDescriptor : TransformationDescriptor
	{

		[XmlElement("LocationPointAbs")]
		public Point3DDescriptor LocationPointAbs {get; set;}

		[XmlElement("LocationPointRel")]
		public Point3DDescriptor LocationPointRel {get; set;}

		[XmlElement("RotationVector")]
		public Point3DDescriptor RotationVector {get; set;}

		[XmlAttribute("MinAngle")]
		public double MinAngle {get; set;}

		[XmlAttribute("MaxAngle")]
		public double MaxAngle {get; set;}

		[XmlAttribute("MovablePartLengthRel")]
		public double MovablePartLengthRel {get; set;}

		[XmlAttribute("MovablePartLengthAbs")]
		public double MovablePartLengthAbs {get; set;}
	}

	#endregion
	#endregion //transformations

	[XmlRoot("PlaneOrientationDescriptor")]
	public sealed class PlaneOrientationDescriptor
	{
	}

	[XmlRoot("Point3DDescriptor")]
	public sealed class Point3DDescriptor
	{
		[XmlAttribute("X")]
		public double X {get; set;}

		[XmlAttribute("Y")]
		public double Y {get; set;}

		[XmlAttribute("Z")]
		public double Z {get; set;}

		/// <summary>
		/// Coordinates missing from the XML are 0.
		/// </summary>
		public Point3D GetPoint3D()
		{
			return new Point3D(X, Y, Z);
		}
	}
	
	#region MaterialDescriptor

	[XmlRoot("MaterialDescription")]
	public class MaterialDescription
	{
		[XmlAttribute("MaterialID")]
		public int MaterialID{get;set;}
		
		[XmlAttribute("Template")]
		public string Template{get;set;}

		[XmlElement("MaterialData")]
		public string MaterialData{get;set;}

		private	Material m_material = null;

		/// <summary>
		/// Resolved on first read and then cached. A non-blank Template is looked up by name in the
		/// catalogue; otherwise MaterialData is deserialized with "material" as the root name. A
		/// template name not in the catalogue yields null, which isn't cached, so each read repeats
		/// the lookup.
		/// </summary>
		public Material Material
		{
			get
			{
				if (m_material == null)
				{
					if (Template != null && Template.Trim() != string.Empty)
						m_material = AssignTemplatedMaterial(Template);
					else
						m_material = Priteza.Datamodel.XmlSerialization.XmlSerializer.Deserialize<Material>(MaterialData, "material");
				}

				return m_material;
			}
		}

		/// <summary>
		/// Scans every catalogue pair with a case-insensitive compare, so "Chrome" matches the
		/// "chrome" key. Returns null if no key matches.
		/// </summary>
		private Material AssignTemplatedMaterial(string name)
		{
			return (from pair in Materials
					where string.Compare(pair.Key, name, true) == 0 select pair.Value)
		           .FirstOrDefault();
		}

		/// <summary>
		/// Runs once, before the first use of any static member or instance. The catalogue
		/// therefore reflects whatever templates MaterialsManager holds at that moment.
		/// </summary>
		static MaterialDescription()
		{
			InitMaterials();
		}

		#region Static Members

		/// <summary>
		/// Returns a new list, so callers can change it without touching the catalogue.
		/// </summary>
		public static List<Material> GetMaterials()
		{
			return new List<Material>(Materials.Values);
		}

		/// <summary>
		/// The category comes from the key name; for example, "steel_red" gives Metal.
		/// </summary>
		public static List<Material> GetMaterials(Category category)
		{
			return (from pair in Materials where GetMaterialCategory(pair.Key) == category select pair.Value).ToList();
		}

		/// <summary>
		/// Finds the catalogue key whose material compares == to the argument and categorizes that
		/// key. A material not in the catalogue gives Unknown.
		/// </summary>
		public static Category GetMaterialCategory(Material material)
		{
			foreach (KeyValuePair<string, Material> pair in Materials)
			{
				if (pair.Value == material)
					return GetMaterialCategory(pair.Key);
			}

			return Category.Unknown;
		}

		/// <summary>
		/// Categories come from fixed name lists compared without case, so "White_Oak" gives Wood.
		/// Any other name gives Unknown.
		/// </summary>
		public static Category GetMaterialCategory(string name)
		{
			if ((string.Compare(name, "plastic", true) == 0
				|| string.Compare(name, "plastic_gray", true) == 0
				|| string.Compare(name, "plastic_black", true) == 0))
				return Category.Plastic;

			else if((string.Compare(name, "glass", true) == 0
				|| string.Compare(name, "glass_blue", true) == 0))
				return Category.Glass;

			else if((string.Compare(name, "beech", true) == 0
				|| string.Compare(name, "cherry", true) == 0
				|| string.Compare(name, "mahogany", true) == 0
				|| string.Compare(name, "nut", true) == 0
				|| string.Compare(name, "pear", true) == 0
				|| string.Compare(name, "pine", true) == 0
				|| string.Compare(name, "white_oak", true) == 0
				|| string.Compare(name, "yellow_pine", true) == 0))
				return Category.Wood;

			else if((string.Compare(name, "chrome", true) == 0
				|| string.Compare(name, "copper", true) == 0
				|| string.Compare(name, "gold", true) == 0
				|| string.Compare(name, "steel", true) == 0
				|| string.Compare(name, "steel_red", true) == 0))
				return Category.Metal;

			else return Category.Unknown;
		}

		/// <summary>
		/// Keyed by lowercase names with the default case-sensitive comparer. Template lookups use
		/// AssignTemplatedMaterial's case-insensitive scan instead.
		/// </summary>
		private static Dictionary<string, Material> Materials
		{
			get;
			set;
		}

		private static void InitMaterials()
		{
			// The three plastics come from associative materials and are always added, as is
			// steel_red. The other entries depend on templates and are skipped when a template is
			// missing.
			Materials = new Dictionary<string,Material>
			            	{
			            		{"plastic", MaterialManager.GetAssociativeMaterial(MaterialAssociation.SEMA_Plastic)},
			            		{"plastic_gray", MaterialManager.GetAssociativeMaterial(MaterialAssociation.SEMA_GrayPlastic)},
			            		{"plastic_black", MaterialManager.GetAssociativeMaterial(MaterialAssociation.SEMA_BlackPlastic)},
			            	};

			Material material = GetTemplatesMaterial("CHROME");
			if(material != null)
				Materials.Add("chrome", material);

			material = GetTemplatesMaterial("COPPER");
			if(material != null)
				Materials.Add("copper", material);

			material = GetTemplatesMaterial("GOLD");
			if(material != null)
				Materials.Add("gold", material);

			material = GetTemplatesMaterial("STEEL");
			if(material != null)
				Materials.Add("steel", material);

			// A copy of the associative steel with its diffuse colour set and reflectivity 70f/100
			// = 0.7, wrapped as a CustomizedMaterial.
			material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.SEMA_Steel).Copy();
			material.SetParameter("Diffuse", Color.FromArgb(255, 138, 35, 50));
			material.SetParameter("Reflectivity", 70f/100);

			var mat = new CustomizedMaterial(material);
			Materials.Add("steel_red", mat);

			material = GetTemplatesMaterial("WINDOW_GLASS");
			// Stored as a copy of the freshly built template material.
			if(material != null)
				Materials.Add("glass", material.Copy());

			// Like the other templates, a missing GLASS template is skipped, so the catalogue
			// then lacks glass_blue.
			material = GetTemplatesMaterial("GLASS");
			if(material != null)
			{
				// Copied before the diffuse colour and transparency 80f/100 = 0.8 are set, then
				// wrapped as a CustomizedMaterial.
				material = material.Copy();
				
				material.SetParameter("Diffuse", Color.FromArgb(255, 0, 128, 255));
				material.SetParameter("Transparency", 80f/100);
				Materials.Add("glass_blue", new CustomizedMaterial(material));
			}

			// Wood templates are looked up by mixed-case names such as "White oak", ignoring case,
			// and stored under lowercase underscore keys.
			material = GetTemplatesMaterial("Beech");
			if(material != null)
				Materials.Add("beech", material);

			material = GetTemplatesMaterial("Cherry");
			if(material != null)
				Materials.Add("cherry", material);

			material = GetTemplatesMaterial("Mahogany");
			if(material != null)
				Materials.Add("mahogany", material);

			material = GetTemplatesMaterial("Nut");
			if(material != null)
				Materials.Add("nut", material);

			material = GetTemplatesMaterial("Pear");
			if(material != null)
				Materials.Add("pear", material);

			material = GetTemplatesMaterial("Pine");
			if(material != null)
				Materials.Add("pine", material);

			material = GetTemplatesMaterial("White oak");
			if(material != null)
				Materials.Add("white_oak", material);

			material = GetTemplatesMaterial("Yellow pine");
			if(material != null)
				Materials.Add("yellow_pine", material);
		}

		/// <summary>
		/// Builds a new Material from the first template whose name matches ignoring case, so each
		/// call yields a separate instance. Returns null when no template matches.
		/// </summary>
		private static Material GetTemplatesMaterial(String name)
		{
			foreach(MaterialTemplate template in MaterialsManager.TemplatesStorage)
			{
				if(string.Compare(template.Name, name, true) == 0)
				{
					Material material = new Material();
					template.Apply(material);
					return material;
				}
			}

			return null;
		}
		#endregion
	}

	#endregion

	#region ProfileLengthDescriptor

	/// <summary>
	/// Attributes missing from the XML deserialize as 0.
	/// </summary>
	[XmlRoot("ProfileLengthDescriptor")]
	public sealed class ProfileLengthDescriptor
	{
		[XmlAttribute("WidthRelative")]
		public double WidthRelative {get; set;}

		[XmlAttribute("HeightRelative")]
		public double HeightRelative {get; set;}

		[XmlAttribute("LengthAbsolute")]
		public double LengthAbsolute {get; set;}
	}

	#endregion
}

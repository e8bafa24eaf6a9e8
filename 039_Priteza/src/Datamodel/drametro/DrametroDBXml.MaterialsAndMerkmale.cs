/*
 * Stores materials, material definitions and feature variations as elements of two XML documents,
 * Geo for materials and Var for Merkmal, Merkmalsversion and Auspraegung. Adds and deletes are
 * mirrored in in-memory collections (Materials, Materialdefinitions, Variations, a property's
 * Values). The affected document is then saved, unless a delete is called with saveToFile false.
 * Variation lookups descend Merkmal, then Merkmalsversion, then Auspraegung, each level found by
 * scanning the parent's children for a matching attribute; update and delete reuse these lookups.
 * Per-object normals and smoothing settings go through m_DbHelper, extended info goes through
 * InfoDB and an MDB adapter, and object type IDs are read from the Geo document once and cached.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using System.Xml.Schema;

namespace Priteza.Datamodel.Drametro
{
	public partial class DrametroDBXml : IDrametroDB
	{
		#region IDrametroDB Members

		/// <summary>
		/// Returns silently when the definition has no element. Transparency, AmbientIntensity,
		/// Shininess and IdealeReflexion follow one rule: zero removes the element, and any other
		/// value overwrites it or appends a new one, so zero is stored as absence rather than as
		/// "0".
		/// </summary>
		public void UpdateMaterialDefinition(Materialdefinition materialDefinition)
		{
			XmlNode node = GetMaterialDefinisionXmlNode(materialDefinition);

			if (node == null) return;

			SetStringToNode(node["INFOTEXT"], materialDefinition.Name);

			XmlElement transparency = node["Transparency"];
			if (transparency != null)
			{
				if (materialDefinition.Transparency == 0)
				{
					node.RemoveChild(transparency);
				}
				else
				{
					SetDoubleToNode(transparency, materialDefinition.Transparency);
				}
			}
			else
			{
				if (materialDefinition.Transparency != 0)
				{
					transparency = Geo.XmlDocument.CreateElement("Transparency");
					// ToString follows the current culture, so under a culture such as German 0.25
					// becomes "0,25"; the Replace turns it into "0.25" so the XML always carries a
					// dot as decimal separator.
					transparency.InnerText = materialDefinition.Transparency.ToString().Replace(",", ".");
					node.AppendChild(transparency);
				}
			}

			XmlElement ambientIntensity = node["AmbientIntensity"];
			if (ambientIntensity != null)
			{
				if (materialDefinition.AmbientIntensity == 0)
				{
					node.RemoveChild(ambientIntensity);
				}
				else
				{
					SetDoubleToNode(ambientIntensity, materialDefinition.AmbientIntensity);
				}
			}
			else
			{
				if (materialDefinition.AmbientIntensity != 0)
				{
					ambientIntensity = Geo.XmlDocument.CreateElement("AmbientIntensity");
					ambientIntensity.InnerText = materialDefinition.AmbientIntensity.ToString().Replace(",", ".");
					node.AppendChild(ambientIntensity);
				}
			}

			XmlElement shininess = node["Shininess"];
			if (shininess != null)
			{
				if (materialDefinition.Shininess == 0)
				{
					node.RemoveChild(shininess);
				}
				else
				{
					SetDoubleToNode(shininess, materialDefinition.Shininess);
				}
			}
			else
			{
				if (materialDefinition.Shininess != 0)
				{
					shininess = Geo.XmlDocument.CreateElement("Shininess");
					shininess.InnerText = materialDefinition.Shininess.ToString().Replace(",", ".");
					node.AppendChild(shininess);
				}
			}

			XmlElement idealeReflexion = node["IdealeReflexion"];
			if (idealeReflexion != null)
			{
				if (materialDefinition.IdealeReflexion == 0)
				{
					node.RemoveChild(idealeReflexion);
				}
				else
				{
					SetDoubleToNode(idealeReflexion, materialDefinition.IdealeReflexion);
				}
			}
			else
			{
				if (materialDefinition.IdealeReflexion != 0)
				{
					idealeReflexion = Geo.XmlDocument.CreateElement("IdealeReflexion");
					idealeReflexion.InnerText = materialDefinition.IdealeReflexion.ToString().Replace(",", ".");
					node.AppendChild(idealeReflexion);
				}
			}

			// Diffuse
			if (!materialDefinition.Diffuse.IsEmpty)
			{
				// Each channel is stored as a fraction of 255: R=128 gives 128/255f ≈ 0.5019608,
				// written as "0.5019608". Only IsEmpty is checked here, so a non-empty black
				// diffuse colour is still written as three "0" elements.
				var diffuseR = node["DiffuseR"];
				if (diffuseR != null)
				{
					var diffuseREl = node["DiffuseR"];
					SetStringToNode(diffuseREl, (materialDefinition.Diffuse.R / 255.0f).ToString().Replace(",", "."));
				}
				else
				{
					diffuseR = Geo.XmlDocument.CreateElement("DiffuseR");
					diffuseR.InnerText = (materialDefinition.Diffuse.R / 255.0f).ToString().Replace(",", ".");
					node.AppendChild(diffuseR);
				}

				var diffuseG = node["DiffuseG"];
				if (diffuseG != null)
				{
					var diffuseGEl = node["DiffuseG"];
					SetStringToNode(diffuseGEl, (materialDefinition.Diffuse.G / 255.0f).ToString().Replace(",", "."));
				}
				else
				{
					diffuseG = Geo.XmlDocument.CreateElement("DiffuseG");
					diffuseG.InnerText = (materialDefinition.Diffuse.G / 255.0f).ToString().Replace(",", ".");
					node.AppendChild(diffuseG);
				}

				var diffuseB = node["DiffuseB"];
				if (diffuseB != null)
				{
					var diffuseBEl = node["DiffuseB"];
					SetStringToNode(diffuseBEl, (materialDefinition.Diffuse.B / 255.0f).ToString().Replace(",", "."));
				}
				else
				{
					diffuseB = Geo.XmlDocument.CreateElement("DiffuseB");
					diffuseB.InnerText = (materialDefinition.Diffuse.B / 255.0f).ToString().Replace(",", ".");
					node.AppendChild(diffuseB);
				}
			}
			else
			{
				// An empty diffuse colour drops whichever of the three channel elements exist, so
				// a partial set is also cleared.
				var diffuseR = node["DiffuseR"];
				if (diffuseR != null)
				{
					node.RemoveChild(diffuseR);
				}

				var diffuseG = node["DiffuseG"];
				if (diffuseG != null)
				{
					node.RemoveChild(diffuseG);
				}

				var diffuseB = node["DiffuseB"];
				if (diffuseB != null)
				{
					node.RemoveChild(diffuseB);
				}
			}

			// Specular
			if (!materialDefinition.Specular.IsEmpty && (materialDefinition.Specular.R + materialDefinition.Specular.B + materialDefinition.Specular.G != 0))
			{
				// Specular is written only when the colour is non-empty and its channels do not
				// sum to zero; pure black, like an empty colour, removes all three elements in the
				// else branch.
				XmlElement specularR = node["SpecularR"];
				if (specularR != null)
				{
					SetStringToNode(specularR, (materialDefinition.Specular.R / 255.0f).ToString().Replace(",", "."));
				}
				else
				{
					CreateGeoNode("SpecularR", (materialDefinition.Specular.R / 255.0f).ToString().Replace(",", "."), node);
				}

				XmlElement specularG = node["SpecularG"];
				if (specularG != null)
				{
					SetStringToNode(specularG, (materialDefinition.Specular.G / 255.0f).ToString().Replace(",", "."));
				}
				else
				{
					CreateGeoNode("SpecularG", (materialDefinition.Specular.G / 255.0f).ToString().Replace(",", "."), node);
				}

				XmlElement specularB = node["SpecularB"];
				if (specularB != null)
				{
					SetStringToNode(specularB, (materialDefinition.Specular.B / 255.0f).ToString().Replace(",", "."));
				}
				else
				{
					CreateGeoNode("SpecularB", (materialDefinition.Specular.B / 255.0f).ToString().Replace(",", "."), node);
				}
			}
			else
			{
				var specularR = node["SpecularR"];
				if (specularR != null)
				{
					node.RemoveChild(specularR);
				}

				var specularG = node["SpecularG"];
				if (specularG != null)
				{
					node.RemoveChild(specularG);
				}

				var specularB = node["SpecularB"];
				if (specularB != null)
				{
					node.RemoveChild(specularB);
				}
			}

			// Emissive
			if (!materialDefinition.Emissive.IsEmpty && (materialDefinition.Emissive.R + materialDefinition.Emissive.B + materialDefinition.Emissive.G != 0))
			{
				// Emissive follows the same rule as specular: a black or empty colour is stored as
				// the absence of EmissiveR, EmissiveG and EmissiveB.
				XmlElement emissiveR = node["EmissiveR"];
				if (emissiveR != null)
				{
					SetStringToNode(emissiveR, (materialDefinition.Emissive.R / 255.0f).ToString().Replace(",", "."));
				}
				else
				{
					CreateGeoNode("EmissiveR", (materialDefinition.Emissive.R / 255.0f).ToString().Replace(",", "."), node);
				}

				XmlElement emissiveG = node["EmissiveG"];
				if (emissiveG != null)
				{
					SetStringToNode(emissiveG, (materialDefinition.Emissive.G / 255.0f).ToString().Replace(",", "."));
				}
				else
				{
					CreateGeoNode("EmissiveG", (materialDefinition.Emissive.G / 255.0f).ToString().Replace(",", "."), node);
				}

				XmlElement emissiveB = node["EmissiveB"];
				if (emissiveB != null)
				{
					SetStringToNode(emissiveB, (materialDefinition.Emissive.B / 255.0f).ToString().Replace(",", "."));
				}
				else
				{
					CreateGeoNode("EmissiveB", (materialDefinition.Emissive.B / 255.0f).ToString().Replace(",", "."), node);
				}
			}
			else
			{
				var emissiveR = node["EmissiveR"];
				if (emissiveR != null)
				{
					node.RemoveChild(emissiveR);
				}

				var emissiveG = node["EmissiveG"];
				if (emissiveG != null)
				{
					node.RemoveChild(emissiveG);
				}

				var emissiveB = node["EmissiveB"];
				if (emissiveB != null)
				{
					node.RemoveChild(emissiveB);
				}
			}


			// One save after all element changes, so the document on disk never holds a
			// half-updated definition from this method.
			Geo.Save();
		}

		/// <summary>
		/// Returns one more than the largest MaterialID in the cache: IDs 3 and 7 give 8, and an
		/// empty cache gives 1. Gaps left by deleted materials are not reused.
		/// </summary>
		public uint GetNextMaterialID()
		{
			uint maxID = 0;
			foreach (Material mat in Materials.Values)
			{
				if (maxID < mat.MaterialID)
				{
					maxID = mat.MaterialID;
				}
			}
			return ++maxID;
		}

		/// <summary>
		/// Appends a new Material element under Materialien with its ID attribute, a German
		/// Bezeichnung text, an optional texture and a reference to its definition. The material is
		/// then added to the Materials cache and the Geo document is saved.
		/// </summary>
		public void AddMaterial(Material material)
		{
			if (!Geo.IsLoaded)
			{
				Geo.LoadDocument();
			}

			XmlNode mats = GetGeoXmlNode("Materialien");
			XmlElement material_element = Geo.XmlDocument.CreateElement("Material");
			mats.AppendChild(material_element);

			XmlAttribute id_att = Geo.XmlDocument.CreateAttribute("Material_ID");
			id_att.InnerText = material.MaterialID.ToString();
			material_element.Attributes.Append(id_att);

			var bez = CreateGEO_Bezeichnung_Text(material.Bezeichnung, "de");
			material_element.AppendChild(bez);

			if (!string.IsNullOrEmpty(material.Texture))
			{
				// Only the file name is stored, so "C:\tex\wood.jpg" becomes "wood.jpg"; the
				// directory part is dropped.
				string fileName = Path.GetFileName(material.Texture);
				XmlElement texture = Geo.XmlDocument.CreateElement("TexturDatei");
				texture.InnerText = fileName;
				material_element.AppendChild(texture);
			}

			XmlElement element = Geo.XmlDocument.CreateElement("Materialdefinition_REF");

			XmlAttribute docAtt = Geo.XmlDocument.CreateAttribute("MaterialDef_ID");
			docAtt.InnerText = material.Definition.MaterialDefID.ToString();
			element.Attributes.Append(docAtt);

			material_element.AppendChild(element);

			// The cache is updated after the XML element is built, so both describe the same
			// material when Save runs.
			Materials.Add(material.MaterialID, material);

			Geo.Save();
		}

		/// <summary>
		/// Unlike AddMaterial, this does not load the Geo document first; it relies on
		/// GetMaterialXmlNode to find the element and returns if there is none.
		/// </summary>
		public void UpdateMaterial(Material material)
		{
			XmlNode materialNode = GetMaterialXmlNode(material);

			if (materialNode == null) return;

			Set_Bezeichnung_Text(materialNode, material.Bezeichnung);

			// A false result from SetStringToNode is treated as the TexturDatei element being
			// absent; it is then created, but only when a texture is set.
			if (!SetStringToNode(materialNode["TexturDatei"], Path.GetFileName(material.Texture)) && !string.IsNullOrEmpty(material.Texture))
			{
				CreateGeoNode("TexturDatei", Path.GetFileName(material.Texture), materialNode);
			}
			XmlElement def = materialNode["Materialdefinition_REF"];
			if (def != null)
			{
				SetStringToAttributeOfNode(def, "MaterialDef_ID", material.Definition.MaterialDefID.ToString());
				// MaterialTyp_ID is overwritten when the attribute exists; when it does not, the
				// attribute is created only for a non-zero type, so zero is left unwritten.
				if (!SetStringToAttributeOfNode(def, "MaterialTyp_ID", material.MaterialTyp_ID.ToString()))
				{
					if (material.MaterialTyp_ID != 0)
					{
						CreateGeoStringAttribute(def, "MaterialTyp_ID", material.MaterialTyp_ID.ToString());
					}
				}
			}
			else
			{
				// A material element without a definition reference gets one built here with the
				// same rules as in AddMaterial, plus the type attribute when it is non-zero.
				XmlElement element = Geo.XmlDocument.CreateElement("Materialdefinition_REF");
				materialNode.AppendChild(element);
				XmlAttribute docAtt = Geo.XmlDocument.CreateAttribute("MaterialDef_ID");
				docAtt.InnerText = material.Definition.MaterialDefID.ToString();
				element.Attributes.Append(docAtt);
				if (material.MaterialTyp_ID != 0)
				{
					CreateGeoStringAttribute(element, "MaterialTyp_ID", material.MaterialTyp_ID.ToString());
				}
			}

			Geo.Save();
		}

		/// <summary>
		/// Removes the element from its parent and the entry from the cache. Passing saveToFile
		/// false lets a caller delete several items and write once through SaveGeoDB.
		/// </summary>
		public void DeleteMaterial(Material material, bool saveToFile = true)
		{
			XmlNode materialNode = GetMaterialXmlNode(material);
			if (materialNode == null) return;

			// An element with no parent is left alone: neither the cache nor the file is touched
			// in that case.
			if (materialNode.ParentNode != null)
			{
				materialNode.ParentNode.RemoveChild(materialNode);

				if (Materials.Contains(material.MaterialID))
				{
					Materials.Remove(material.MaterialID);
				}

				if (saveToFile)
				{
					Geo.Save();
				}
			}
		}

		/// <summary>
		/// Same pattern as DeleteMaterial, applied to a material definition element and the
		/// Materialdefinitions cache.
		/// </summary>
		public void DeleteMaterialDefinishion(Materialdefinition materialdefinition, bool saveToFile = true)
		{
			XmlNode materialdefinitionNode = GetMaterialDefinisionXmlNode(materialdefinition);
			if (materialdefinitionNode == null) return;

			if (materialdefinitionNode.ParentNode != null)
			{
				materialdefinitionNode.ParentNode.RemoveChild(materialdefinitionNode);

				if (Materialdefinitions.Contains(materialdefinition.MaterialDefID))
				{
					Materialdefinitions.Remove(materialdefinition.MaterialDefID);
				}

				if (saveToFile)
				{
					Geo.Save();
				}
			}
		}

		public XmlNode GetMerkmalXmlNode(VariationProperty variation)
		{
			return GetMerkmalXmlNodeByID(variation.MerkmalsID);
		}

		/// <summary>
		/// Scans the direct children of Merkmale_Auspraegungen and returns the first Merkmal
		/// element whose Merkmal_ID equals the given ID exactly, case included. Returns null when
		/// the container or a match is missing.
		/// </summary>
		public XmlNode GetMerkmalXmlNodeByID(string Merkmal_ID)
		{
			if (!Var.IsLoaded)
			{
				Var.LoadDocument();
			}

			// The type pattern fails on null, so a missing container element falls through to the
			// null result instead of throwing.
			if (GetVarXmlNode("Merkmale_Auspraegungen") is XmlNode vars)
			{
				foreach (XmlNode node in vars.ChildNodes)
				{
					if (node.Name == "Merkmal")
					{
						if (GetStringAttribute(node, "Merkmal_ID") == Merkmal_ID)
						{
							return node;
						}
					}
				}
			}

			return null;
		}

		public XmlNode GetMerkmalXmlNode(string merkmal_ID)
		{
			if (!Var.IsLoaded)
			{
				Var.LoadDocument();
			}

			if (GetVarXmlNode("Merkmale_Auspraegungen") is XmlNode vars)
			{
				foreach (XmlNode node in vars.ChildNodes)
				{
					if (node.Name == "Merkmal")
					{
						if (GetStringAttribute(node, "Merkmal_ID") == merkmal_ID)
						{
							return node;
						}
					}
				}
			}


			return null;
		}

		/// <summary>
		/// Throws when the property is already in Variations. Otherwise it reuses the Merkmal
		/// element for the property's ID, or creates one, and appends a new Merkmalsversion to it.
		/// </summary>
		public void AddMerkmalsVersionVariation(VariationProperty variationProperty)
		{
			if (!Var.IsLoaded)
			{
				Var.LoadDocument();
			}

			if (Variations.Contains(variationProperty))
			{
				throw new ArgumentException("Variation group was added to db!!");
			}

			// Several versions share one Merkmal element, so a new Merkmal is created only when no
			// element with this Merkmal_ID exists yet.
			XmlNode node = GetMerkmalXmlNode(variationProperty);
			if (node == null)
			{
				XmlNode vars = GetVarXmlNode("Merkmale_Auspraegungen");

				node = Var.XmlDocument.CreateElement("Merkmal");
				vars.AppendChild(node);

				CreateVarStringAttribute(node, "Merkmal_ID", variationProperty.MerkmalsID);
			}

			XmlElement merkmalsversion = Var.XmlDocument.CreateElement("Merkmalsversion");

			node.AppendChild(merkmalsversion);

			CreateVarStringAttribute(merkmalsversion, "Version", variationProperty.Version);

			// An empty Description falls back to InternalDescription, so the German Bezeichnung
			// text is filled whenever either is set.
			string bez = variationProperty.Description;

			if (string.IsNullOrEmpty(bez))
			{
				bez = variationProperty.InternalDescription;
			}

			XmlNode b = CreateVAR_Bezeichnung_Text(bez, "de");
			merkmalsversion.AppendChild(b);

			if (!string.IsNullOrEmpty(variationProperty.Geometriegruppe))
			{
				CreateVarXmlNode(merkmalsversion, "Geometriegruppe", variationProperty.Geometriegruppe);
			}

			Variations.Add(variationProperty);

			Var.Save();
		}

		/// <summary>
		/// dbVersion is the version currently stored in the file and is used to find the element;
		/// the property's Version is then written over it. This allows a version to be renamed.
		/// Returns false without saving when no matching element exists.
		/// </summary>
		public bool UpdateMerkmalsVersionVariation(VariationProperty variationProperty, string dbVersion)
		{
			if (!Var.IsLoaded)
			{
				Var.LoadDocument();
			}

			XmlNode node = GetMerkmalsVersionXmlNode(variationProperty.MerkmalsID, dbVersion);

			if (node == null)
			{
				return false;
			}

			SetStringToAttributeOfNode(node, "Version", variationProperty.Version);

			Set_Bezeichnung_Text(node, variationProperty.Description);

			// An empty Geometriegruppe removes the element, and a non-empty one overwrites it or
			// creates it, so the element exists only when the value does.
			if (!string.IsNullOrEmpty(variationProperty.Geometriegruppe))
			{
				if (!SetStringToNode(node["Geometriegruppe"], variationProperty?.Geometriegruppe))
				{
					CreateVarNode("Geometriegruppe", variationProperty?.Geometriegruppe, node);
				}
			}
			else
			{
				XmlElement geometriegruppe = node["Geometriegruppe"];
				if (geometriegruppe != null)
				{
					node.RemoveChild(geometriegruppe);
				}
			}

			Var.Save();
			return true;
		}

		/// <summary>
		/// Finds the version element by the property's current MerkmalsID and Version, then removes
		/// the element and the Variations entry. The Merkmal parent stays in place even when it has
		/// no versions left.
		/// </summary>
		public void DeleteMerkmalsVersionVariation(VariationProperty variationProperty, bool saveToFile = true)
		{
			if (!Var.IsLoaded)
			{
				Var.LoadDocument();
			}

			XmlNode variantNode = GetMerkmalsVersionXmlNode(variationProperty);
			if (variantNode == null) return;

			if (variantNode.ParentNode != null)
			{
				variantNode.ParentNode.RemoveChild(variantNode);
				if (Variations.Contains(variationProperty))
				{
					Variations.Remove(variationProperty);
				}

				if (saveToFile)
				{
					Var.Save();
				}
			}
		}

		/// <summary>
		/// Returns the cached property from Variations, but only when a matching Merkmalsversion
		/// element exists in the file; otherwise it returns null.
		/// </summary>
		public VariationProperty GetMerkmalsVersionVariation(VariationProperty variationProperty)
		{
			if (!Var.IsLoaded)
			{
				Var.LoadDocument();
			}

			XmlNode node = GetMerkmalsVersionXmlNode(variationProperty);

			if (node == null)
			{
				return null;
			}

			return Variations.GetVariationProperty(variationProperty);
		}

		/// <summary>
		/// Finds the Merkmal by ID and then scans its Merkmalsversion children for an exact Version
		/// match. It returns null if either level is missing.
		/// </summary>
		public XmlNode GetMerkmalsVersionXmlNode(VariationProperty variation)
		{
			if (!Var.IsLoaded)
			{
				Var.LoadDocument();
			}

			XmlNode varNode = GetMerkmalXmlNode(variation);

			if (varNode != null)
			{
				foreach (XmlNode node in varNode.ChildNodes)
				{
					if (node.Name == "Merkmalsversion")
					{
						if (GetStringAttribute(node, "Version") == variation.Version)
						{
							return node;
						}
					}
				}
			}


			return null;
		}

		public XmlNode GetMerkmalsVersionXmlNode(string merkmal_ID, string versionID)
		{
			if (!Var.IsLoaded)
			{
				Var.LoadDocument();
			}

			XmlNode varNode = GetMerkmalXmlNode(merkmal_ID);

			if (varNode != null)
			{
				foreach (XmlNode node in varNode.ChildNodes)
				{
					if (node.Name == "Merkmalsversion")
					{
						if (GetStringAttribute(node, "Version") == versionID)
						{
							return node;
						}
					}
				}
			}


			return null;
		}

		/// <summary>
		/// Looks up a value under its property's version element. dbCode, when not empty, replaces
		/// the item's own Code, so an item whose code was edited can still be found under the code
		/// stored in the file.
		/// </summary>
		public XmlNode GetAuspraegungXmlNode(string dbCode, VariationPropertyItem variationPropertyItem)
		{
			if (!Var.IsLoaded)
			{
				Var.LoadDocument();
			}

			XmlNode mvNode = GetMerkmalsVersionXmlNode(variationPropertyItem.VariationProperty);
			if (mvNode == null)
			{
				return null;
			}

			string code = variationPropertyItem.Code;

			if (!string.IsNullOrEmpty(dbCode))
			{
				code = dbCode;
			}

			foreach (XmlNode node in mvNode.ChildNodes)
			{
				if (node.Name == "Auspraegung")
				{
					// The comparison ignores case: a stored "AB" matches a code of "ab".
					if (GetStringAttribute(node, "Code").ToLower() == code?.ToLower())
					{
						return node;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Nothing is written or saved when the property's version element is missing. Otherwise a
		/// new Auspraegung is appended without checking for an existing element with the same code.
		/// </summary>
		public void AddVariationItem(VariationPropertyItem variationPropertyItem)
		{
			if (!Var.IsLoaded)
			{
				Var.LoadDocument();
			}

			XmlNode mvNode = GetMerkmalsVersionXmlNode(variationPropertyItem.VariationProperty);
			if (mvNode == null)
			{
				return;
			}

			XmlElement auspraegung = Var.XmlDocument.CreateElement("Auspraegung");
			mvNode.AppendChild(auspraegung);
			CreateVarStringAttribute(auspraegung, "Code", variationPropertyItem.Code);


			string bez = variationPropertyItem.Description;

			if (string.IsNullOrEmpty(bez))
			{
				bez = variationPropertyItem.InternalDescription;
			}

			XmlNode b = Create_VAR_Wert_Text(bez, "de");
			auspraegung.AppendChild(b);

			CreateVarXmlNode(auspraegung, "Auswahl", variationPropertyItem.Auswahl);
			// Standard is "1" only for the item that is the Default of its property's Values;
			// every other item gets "0".
			bool isDefault = variationPropertyItem.VariationProperty.Values.Default == variationPropertyItem;
			CreateVarXmlNode(auspraegung, "Standard", isDefault ? "1" : "0");

			// A zero Key is not written, so zero is stored as absence in new elements.
			if (variationPropertyItem.Key != 0)
				CreateVarXmlNode(auspraegung, "Key", variationPropertyItem.Key.ToString());

			// Geometry transformation items also store their upper and lower bounds, interval and
			// default value.
			var geoTrans = variationPropertyItem as GeometryTransformationVariationItem;
			if (geoTrans != null)
			{
				CreateVarNode("Wert_OG", geoTrans.Wert_OG, auspraegung);
				CreateVarNode("Wert_UG", geoTrans.Wert_UG, auspraegung);
				CreateVarNode("Intervall", geoTrans.Intervall, auspraegung);
				CreateVarNode("Standardwert", geoTrans.Standardwert, auspraegung);
			}

			Var.Save();
		}

		/// <summary>
		/// Finds the element by dbCode (or the item's code when dbCode is empty), then rewrites the
		/// code, text, selection, default flag and key. Geometry values are set or created, and any
		/// secondary reference is rebuilt.
		/// </summary>
		public void UpdateVariationItem(string dbCode, VariationPropertyItem variationPropertyItem)
		{
			if (!Var.IsLoaded)
			{
				Var.LoadDocument();
			}

			XmlNode mapNode = GetAuspraegungXmlNode(dbCode, variationPropertyItem);

			if (mapNode == null)
			{
				return;
			}

			SetStringToAttributeOfNode(mapNode, "Code", variationPropertyItem.Code);

			Set_Wert_Text(mapNode, string.IsNullOrEmpty(variationPropertyItem.Description) ? variationPropertyItem.InternalDescription : variationPropertyItem.Description);

			// An empty Auswahl falls back to InternalAuswahl before being written.
			string tans = variationPropertyItem.Auswahl;
			if (string.IsNullOrEmpty(tans))
			{
				tans = variationPropertyItem.InternalAuswahl;
			}

			SetStringToNode(mapNode["Auswahl"], tans);
			string isDefault = variationPropertyItem.VariationProperty.Values.Default == variationPropertyItem ? "1" : "0";
			SetStringToNode(mapNode["Standard"], isDefault);
			// A missing Key element is created only for a non-zero key. An existing one is always
			// overwritten, so Key 0 with an existing element writes "0" rather than removing it.
			if (variationPropertyItem.Key != 0 && mapNode["Key"] == null)
			{
				CreateVarXmlNode(mapNode, "Key", variationPropertyItem.Key.ToString());
			}
			else
			{
				SetStringToNode(mapNode["Key"], variationPropertyItem.Key.ToString());
			}

			var geoTrans = variationPropertyItem as GeometryTransformationVariationItem;

			if (geoTrans != null)
			{
				// Each geometry value is overwritten when its element exists and created
				// otherwise.
				if (!SetStringToNode(mapNode["Wert_OG"], geoTrans.Wert_OG.ToString()))
				{
					CreateVarNode("Wert_OG", geoTrans.Wert_OG, mapNode);
				}

				if (!SetStringToNode(mapNode["Wert_UG"], geoTrans.Wert_UG.ToString()))
				{
					CreateVarNode("Wert_UG", geoTrans.Wert_UG, mapNode);
				}

				if (!SetStringToNode(mapNode["Intervall"], geoTrans.Intervall.ToString()))
				{
					CreateVarNode("Intervall", geoTrans.Intervall, mapNode);
				}
				if (!SetStringToNode(mapNode["Standardwert"], geoTrans.Standardwert.ToString()))
				{
					CreateVarNode("Standardwert", geoTrans.Standardwert, mapNode);
				}
			}

			// The old reference is removed and rebuilt, so at most one Auspraegung_REF remains.
			// When Secondary is null, any existing reference is left unchanged.
			if (variationPropertyItem.Secondary != null)
			{
				XmlElement sekundarNode = mapNode["Auspraegung_REF"];

				if (sekundarNode != null)
				{
					mapNode.RemoveChild(sekundarNode);
				}

				sekundarNode = Var.XmlDocument.CreateElement("Auspraegung_REF");
				mapNode.AppendChild(sekundarNode);

				CreateVarStringAttribute(sekundarNode, "SekMerkmal_ID", variationPropertyItem.Secondary.VariationProperty.MerkmalsID);
				CreateVarStringAttribute(sekundarNode, "SekVersion", variationPropertyItem.Secondary.VariationProperty.Version);
				CreateVarStringAttribute(sekundarNode, "SekCode", variationPropertyItem.Secondary.Code);
			}

			Var.Save();
		}

		/// <summary>
		/// Locates the element by the item's own code, removes it and drops the code from the
		/// property's Values. Saving can be deferred with saveToFile false.
		/// </summary>
		public void DeleteVariationItem(VariationPropertyItem variationPropertyItem, bool saveToFile = true)
		{
			if (!Var.IsLoaded)
			{
				Var.LoadDocument();
			}

			XmlNode mapNode = GetAuspraegungXmlNode(variationPropertyItem.Code, variationPropertyItem);
			if (mapNode == null) return;

			if (mapNode.ParentNode != null)
			{
				mapNode.ParentNode.RemoveChild(mapNode);

				if (variationPropertyItem.VariationProperty.Values.Contains(variationPropertyItem.Code))
				{
					variationPropertyItem.VariationProperty.Values.Remove(variationPropertyItem.Code);
				}

				if (saveToFile)
				{
					Var.Save();
				}
			}
		}

		public void SaveGeoDB()
		{
			Geo.Save();
		}

		public void SaveVarDB()
		{
			Var.Save();
		}

		/// <summary>
		/// Applies to both documents, Var and then Geo; UnLockSaveToFile releases them in the same
		/// order.
		/// </summary>
		public void LockSaveToFile()
		{
			Var.LockSaveToFile();
			Geo.LockSaveToFile();
		}

		public void UnLockSaveToFile()
		{
			Var.UnLockSaveToFile();
			Geo.UnLockSaveToFile();
		}

		#endregion

		#region IDrametroDB Members

		public void ReadTypesFromDB(System.Collections.IDictionary typesList)
		{

		}

		/// <summary>
		/// Builds the cached list of distinct object type IDs on first use; once the list exists,
		/// later calls return at once.
		/// </summary>
		public void ReadObjectTypes()
		{
			if (m_ObjectTypes != null)
				return;

			Geo.LoadDocument();
			try
			{
				XmlNodeList objs = Geo.XmlDocument.GetElementsByTagName("Objekt");
				// With no Objekt elements the list stays null, so the next call reads the document
				// again.
				if (objs.Count == 0)
				{
					return;
				}

				m_ObjectTypes = new List<uint>();
				foreach (XmlNode node in objs)
				{
					uint objtypeID = 0;
					// A missing Objekt_REFS, ObjektTyp_REF or attribute, or unparsable text,
					// leaves objtypeID at 0, so such objects are recorded as type 0.
					uint.TryParse(node["Objekt_REFS"]?["ObjektTyp_REF"]?.Attributes["ObjektTyp_ID"]?.InnerText, out objtypeID);

					if (!m_ObjectTypes.Contains(objtypeID))
					{
						m_ObjectTypes.Add(objtypeID);
					}
				}
			}
			finally
			{
				// The document is unloaded in finally, so it is released even when reading throws.
				Geo?.UnLoadDocument();
			}
		}

		/// <summary>
		/// Returns true as soon as any requested ID is among the cached types. An empty request, or
		/// a file with no Objekt elements, gives false.
		/// </summary>
		public bool HasObjectsOfTypes(List<uint> objectTypeIDs)
		{
			if (m_ObjectTypes == null)
			{
				ReadObjectTypes();
			}

			if (m_ObjectTypes == null)
			{
				return false;
			}

			foreach (uint objectType in objectTypeIDs)
			{
				if (m_ObjectTypes.Contains(objectType))
				{
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Converts the MDB adapter's structure when one exists, then always converts InfoDB.
		/// </summary>
		public void ConvertExtendedInfoDBToLatestVersion()
		{
			var infoDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);

			if(infoDB != null)
			{
				infoDB.ConvertDBStructureToLastVersion();
			}

			InfoDB.ConvertDBStructureToLastVersion();
		}

		/// <summary>
		/// After each conversion the brand ID and name are set on the DBInfo and written back
		/// through UpdateInfo, first for the MDB adapter if there is one, then for InfoDB.
		/// </summary>
		public void ConvertExtendedInfoDBToLatestVersion(string dbName, string id)
		{
			var mdbAdapter = AdditionalInfoDBAdapter.GetMDBAdapter(this);

			if(mdbAdapter != null)
			{
				mdbAdapter.ConvertDBStructureToLastVersion();
				mdbAdapter.DBInfo.SetBrandID(id);
				mdbAdapter.DBInfo.BrandName = dbName;
				mdbAdapter.UpdateInfo(mdbAdapter.DBInfo);
			}

			InfoDB.ConvertDBStructureToLastVersion();
			InfoDB.DBInfo.SetBrandID(id);
			InfoDB.DBInfo.BrandName = dbName;
			InfoDB.UpdateInfo(InfoDB.DBInfo);
		}

		/// <summary>
		/// Updates each object through m_DbHelper, then clears the geometry cache once after the
		/// loop rather than once per object.
		/// </summary>
		public void SetAsNormalsRebuildObjects(List<string> saniObjectIds, bool isNormalsRebuild, double? parameter)
		{
			foreach (string objectId in saniObjectIds)
			{
				m_DbHelper.SetAsNormalsRebuildObject(objectId, parameter, isNormalsRebuild);
			}

			ClearGeometryCache();
		}

		public void SetAsNormalsFlipObjects(List<string> saniObjectIds, bool isNormalsFlip)
		{
			foreach (string objectId in saniObjectIds)
			{
				m_DbHelper.SetAsNormalsFlipObject(objectId, isNormalsFlip);
			}

			ClearGeometryCache();
		}

		public void SetAsAllowDoubleSideObjects(List<string> saniObjectIds, bool isAllow)
		{
			foreach (string objectId in saniObjectIds)
			{
				m_DbHelper.SetAsAllowDoubleSideObject(objectId, isAllow);
			}

			ClearGeometryCache();
		}

		public bool NeedRebuildNormals(string objectID)
		{
			return m_DbHelper.NeedRebuildNormals(objectID);
		}

		public bool NeedFlipNormalsAndFaces(string objectID)
		{
			return m_DbHelper.NeedFlipNormalsAndFaces(objectID);
		}

		public bool AllowDoubleSide(string objectID)
		{
			return m_DbHelper.AllowDoubleSide(objectID);
		}

		public double? GetSmoothingParameter(string objectId)
		{
			return m_DbHelper.GetSmoothingParameter(objectId);
		}

		public void SetSmoothingParameter(string objectId, double? smoothingParameter)
		{
			m_DbHelper.SetSmoothingParameter(objectId, smoothingParameter);
		}


		public bool HasAdditionaInfoDB { get { return InfoDB != null; } }

		public bool InfoDB_HasLatestStructure
		{
			get
			{
				// System.Version compares components numerically, so a stored 1.10 counts as newer
				// than 1.9.
				return InfoDB.DBInfo.Version >=
						 AdditionalInfoDBAdapter.SupportedVersion;
			}
		}

		public bool InfoDB_SupportMaterialTemplate
		{
			// Versions 1.4 and higher support material templates: 1.3 gives false, 1.4 and 1.10
			// give true.
			get { return InfoDB.DBInfo.Version >= new Version(1, 4); }
		}

		/// <summary>
		/// A fixed value that identifies this implementation as the XML-backed store.
		/// </summary>
		public string DBFormat { get { return "xml"; } }
		public DrametroAdditionalInfoTypes DrametroAdditionalInfoType { get { return InfoDB.DrametroAdditionalInfoType; } }

		public PunktCollection ReadConnectionPoints(string objectID)
		{
			return InfoDB.ReadConnectionPoints(objectID);
		}

		#endregion
	}
}
